/*
 * Builds and shows the medication result list page, binds it to a view model made from the given
 * medications, and routes the user onward from it. EnterContext sets up the view model and its
 * commands, replaces the app's main page, then fetches each listed medication's user note in the
 * background. Picking a medication opens its detail page. Leaving through a command or the back
 * button first runs ExitContext, then enters the page chosen by BackContext or AndroidBackContext.
 * One shared instance keeps the current page and view model between calls, so ResumeContext can
 * show the same page again.
 */
using System;
using System.Collections.Generic;
using TorvaDor.Model;
using TorvaDor.Settings;
using TorvaDor.Transformer;
using TorvaDor.Ux;
using TorvaDor.ViewModel;
using TorvaDor.Provider.Local;
using Xamarin.Forms;

namespace TorvaDor.Manager
{
    public class MedicationsManager
    {
        #region private members

        private static MedicationsManager _instance;

        #endregion

        #region constructors

        /// <summary>
        /// The constructor makes an empty view model, so OwnedViewModel is not null even when the
        /// first EnterContext call passes a null list.
        /// </summary>
        public MedicationsManager()
        {
            OwnedViewModel = new VmMedications();
        }

        #endregion

        #region properties

        /// <summary>
        /// Creates the shared manager on first access and returns that same object afterwards.
        /// </summary>
        public static MedicationsManager Instance
        {
            get { return _instance ?? (_instance = new MedicationsManager()); }
        }

        /// <summary>
        /// Holds the page built by the last EnterContext. ResumeContext shows it again and
        /// ExitContext detaches from it, so both need EnterContext to have run first.
        /// </summary>
        private MedicationsPage ContextPage { get; set; }

        private VmMedications OwnedViewModel { get; set; }

        /// <summary>
        /// Sets where the go-home command leads. Callers set it before EnterContext, as the
        /// molecule and type managers do, together with AndroidBackContext.
        /// </summary>
        public Settings.Settings.Context BackContext { get; set; }

        public Settings.Settings.AndroidContext AndroidBackContext { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// A non-null list replaces the view model entirely, so old items and the old selection go
        /// away. A null list keeps the previous view model and its selection command, and only the
        /// page is told, through its flag. For example, a molecule with no medications arrives here
        /// as null, with the molecule name as the search key.
        /// </summary>
        public void EnterContext(List<Farmaco> farmaci, string chiaveRicerca, bool isMoleculesContext = false,
            VmMolecola molecola = null)
        {
            //settaggi dati della vm
            bool bIsMedicationNull = ReferenceEquals(farmaci, null);
            if (!bIsMedicationNull)
            {
                FarmaciCollectionTransformer transformer = new FarmaciCollectionTransformer();
                OwnedViewModel = transformer.TransformToViewModel(farmaci);
                if (!ReferenceEquals(OwnedViewModel.MedicationSelected, null))
                {
                    OwnedViewModel.MedicationSelected = null;
                }
                //setto comando gotoMedicationSelected
                OwnedViewModel.MedicationSelectedCommand = new Command<VmMedicationDetail>(param => HandleMedicationSelected(param));
            }
            //setto comando gotohome
            OwnedViewModel.GoToHomeCommand = new Command(HandleGoToHome);
            // Both navigation commands are rebuilt on every entry because ExitContext sets them to
            // null.
            OwnedViewModel.GoDirectlyToHome = new Command(HandleGoDirectlyToHome);

            if (isMoleculesContext)
            {
                OwnedViewModel.MolecolaSelezionata = molecola;
            }

            //costruzione view
            ContextPage = new MedicationsPage(bIsMedicationNull, chiaveRicerca, isMoleculesContext) { BindingContext = OwnedViewModel };
            // The handler is attached to the newly built page and removed again in ExitContext, so
            // each visit adds one subscription to its own page.
            ContextPage.RaiseBackButtonPressed += OnRaiseBackButtonPressed;
            Application.Current.MainPage = ContextPage;

            //retrieves note
            foreach (var medicine in OwnedViewModel.Medications)
            {
                // Each request runs asynchronously and the loop does not wait for it, so previews
                // fill in one by one after the page is already shown. A missing note leaves the
                // preview unchanged.
                NotaProvider.Instance.RetrieveNoteOfMedication(medicine.Nome).ContinueWith(noteResult =>
                {
                    var nota = noteResult.Result;
                    if (!ReferenceEquals(nota, null))
                    {
                        // The preview is bound to the shown list, so it changes on the main thread.
                        Device.BeginInvokeOnMainThread(() => medicine.AnteprimaNotaUtente = nota.nota);
                    }
                });
            }
        }

        public void ResumeContext()
        {
            // Clears the selection left from before leaving, then shows the stored page without
            // rebuilding it, so the list and its loaded notes stay as they were.
            if (!ReferenceEquals(OwnedViewModel.MedicationSelected, null))
            {
                OwnedViewModel.MedicationSelected = null;
            }
            Application.Current.MainPage = this.ContextPage;
        }
        
        #endregion

        #region private methods

        private void HandleGoDirectlyToHome()
        {
            ExitContext();
            SearchHomeManager.Instance.EnterContext(false, true);
        }

        /// <summary>
        /// HandleMedicationSelected does not call this, so the page stays wired for ResumeContext.
        /// Clearing the commands stops the abandoned page's bindings from reaching this manager.
        /// </summary>
        private void ExitContext()
        {
            //clean old context
            ContextPage.RaiseBackButtonPressed -= OnRaiseBackButtonPressed;

            OwnedViewModel.MedicationSelected = null;
            OwnedViewModel.GoDirectlyToHome = null;
            OwnedViewModel.GoToHomeCommand = null;

            if (!ReferenceEquals(OwnedViewModel.MedicationSelectedCommand, null))
            {
                OwnedViewModel.MedicationSelectedCommand = null;
            }
        }

        private void HandleMedicationSelected(VmMedicationDetail farmacoSelezionato)
        {
            // Converts the chosen item back to a model and opens its detail page, after first
            // pointing that manager's back targets at this result list.
            FarmacoTransformer transformer = new FarmacoTransformer();
            MedicationDetailManager.Instance.BackContext = Settings.Settings.Context.ReturnMedicationResultList;
            MedicationDetailManager.Instance.AndroidBackContext = Settings.Settings.AndroidContext.MedicationsResultList;
            MedicationDetailManager.Instance.EnterContext(transformer.TransformFromViewModel(farmacoSelezionato));
        }

        private void OnRaiseBackButtonPressed(object sender, EventArgs e)
        {
            ExitContext();

            // Hardware back navigation follows AndroidBackContext. For MoleculeResultList and
            // MedicationtTypesResultList, the earlier list page is resumed rather than rebuilt.
            // Any value not listed switches no page, after ExitContext has already cleared the
            // commands.
            switch (AndroidBackContext)
            {
                case Settings.Settings.AndroidContext.FarmaWorldPage:
                    FarmaWorldManager.Instance.EnterContext();
                    break;
                case Settings.Settings.AndroidContext.HomePage:
                    SearchHomeManager.Instance.EnterContext(false, true);
                    break;
                case Settings.Settings.AndroidContext.NotesPage:
                    NoteManager.Instance.EnterContext();
                    break;
                case Settings.Settings.AndroidContext.PreferitiPage:
                    BookmarkManager.Instance.EnterContext();
                    break;
                case Settings.Settings.AndroidContext.ProfilePage:
                    UserProfileManager.Instance.EnterContext();
                    break;
                case Settings.Settings.AndroidContext.MoleculeResultList:
                    MolecolaCollectionManager.Instance.ResumeContext();
                    break;
                case Settings.Settings.AndroidContext.MedicationtTypesResultList:
                    TipoFarmacoCollectionManager.Instance.ResumeContext();
                    break;
            }
        }

        private void HandleGoToHome()
        {
            ExitContext();

            // Mirrors the back-button switch but reads BackContext, whose enum uses its own member
            // names such as PreferredPage and ReturnMolecoleResultList.
            switch (BackContext)
            {
                case Settings.Settings.Context.FarmaWorldPage:
                    FarmaWorldManager.Instance.EnterContext();
                    break;
                case Settings.Settings.Context.HomePage:
                    SearchHomeManager.Instance.EnterContext(false, true);
                    break;
                case Settings.Settings.Context.NotesPage:
                    NoteManager.Instance.EnterContext();
                    break;
                case Settings.Settings.Context.PreferredPage:
                    BookmarkManager.Instance.EnterContext();
                    break;
                case Settings.Settings.Context.ProfilePage:
                    UserProfileManager.Instance.EnterContext();
                    break;
                case Settings.Settings.Context.ReturnMolecoleResultList:
                    MolecolaCollectionManager.Instance.ResumeContext();
                    break;
                case Settings.Settings.Context.ReturnTipiFarmacoResultList:
                    TipoFarmacoCollectionManager.Instance.ResumeContext();
                    break;
            }
        }

        #endregion
    }
}
