/*
 * Lets the bookmarks page hand the hardware back button to subscribers of its back event, and
 * shows two fixed alert dialogs that outside code can call.
 */
using System;
using Xamarin.Forms;
using TorvaDor.Controls;
using TorvaDor.ViewModel;

namespace TorvaDor.Ux.Pages
{
    public partial class BookmarksPage
    {
        public event EventHandler RaiseBackButtonPressed;

        protected override bool OnBackButtonPressed()
        {
            bool isBackPressEvent = false;

            // With a subscriber, the press is reported and true is returned, which tells
            // Xamarin.Forms the press was handled, so the page is not popped. With no subscriber,
            // false keeps the default back navigation.
            if(!ReferenceEquals(RaiseBackButtonPressed, null))
            {
                RaiseBackButtonPressed(this, new EventArgs());
                isBackPressEvent = true;
            }

            return isBackPressEvent;
        }
        #region "DisplayAlertMethods"

        public void DisplayMedicationNotMatchAlert()
        {
            DisplayAlert("Dettagli Farmaco Assenti", "Attenzione! Non sono state reperite informazioni, i dettagli del farmaco potrebbero non essere più presenti nell'applicazione.", "OK");
        }
        public void DisplayNoItemSelected()
        {
            DisplayAlert("Nessun Item Selezionato", "Per favore seleziona prima il preferito da eliminare.", "OK");
        }
        #endregion
    }
}
