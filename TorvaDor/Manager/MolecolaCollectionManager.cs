/*
 * Shows the molecule result list and sends the user on from a chosen molecule. EnterContext
 * refills the one view model this manager keeps for its lifetime, wires its commands and replaces
 * the app's main page. Choosing a molecule fetches its medications in the background. Then, on the
 * main thread, it opens an empty medication list, a single detail page or a full list, depending
 * on how many came back. Before that it sets the next manager's back targets to
 * MoleculeResultList, which MedicationsManager maps to ResumeContext here. Leaving by command or
 * back button runs ExitContext first and then follows BackContext or AndroidBackContext.
 */
using System;
using System.Collections.Generic;
using TorvaDor.Provider.Local;
using TorvaDor.Model;
using TorvaDor.Settings;
using TorvaDor.Transformer;
using TorvaDor.ViewModel;
using Xamarin.Forms;

namespace TorvaDor.Manager
{
    public class MolecolaCollectionManager
    {
        #region properties

        private static MolecolaCollectionManager _instance;

        /// <summary>
        /// Creates the shared manager lazily. MedicationsManager calls ResumeContext on this same
        /// object, so the stored page survives between visits.
        /// </summary>
        public static MolecolaCollectionManager Instance
        {
            get { return _instance ?? (_instance = new MolecolaCollectionManager()); }
        }

        private MolecolaCollectionPage ContextPage { get; set; }

        private VmMolecolaCollection OwnedViewModel { get; set; }

        public Settings.Settings.Context BackContext { get; set; }

        public Settings.Settings.AndroidContext AndroidBackContext { get; set; }

        #endregion

        #region constructors

        /// <summary>
        /// The view model is made once here and reused, unlike in MedicationsManager, which swaps
        /// in a new one on each entry. Its collection therefore carries items over from earlier
        /// visits.
        /// </summary>
        public MolecolaCollectionManager()
        {
            OwnedViewModel = new VmMolecolaCollection();
        }

        #endregion

        #region public methods

        /// <summary>
        /// A null list leaves the previous items, selection and selection command in place and only
        /// passes the flag to the page. A non-null list replaces all items, and an empty list
        /// clears them. For example, three molecules arriving after an earlier five leave exactly
        /// three entries.
        /// </summary>
        public void EnterContext(List<Molecola> molecole, string chiaveRicerca)
        {
            bool bMoleculeNull = ReferenceEquals(molecole, null);
            //setto dati vm
            if (!bMoleculeNull)
            {
                var transformer = new MolecolaTransformer();
                //se la lista è popolata (cioè vado indietro e non premo il bottone) la svuoto perchè la lista viene ogni volta ricreata
                if (OwnedViewModel.CollectionMolecole.Count > 0)
                {
                    OwnedViewModel.CollectionMolecole.Clear();
                }
                foreach (var molecola in molecole)
                {
                    OwnedViewModel.CollectionMolecole.Add(transformer.TransformToViewModel(molecola));
                }

                // Clearing the selection keeps the new list from opening with an item already
                // chosen.
                if (!ReferenceEquals(OwnedViewModel.MolecolaSelezionata, null))
                {
                    OwnedViewModel.MolecolaSelezionata = null;
                }

                //setto comando gotoFarmacoSelected
                OwnedViewModel.MolecolaSelezionataCommand = new Command<VmMolecola>(param => HandleMolecolaSelezionata(param));

            }

            //setto comando gotohome
            OwnedViewModel.GoToHomeCommand = new Command(HandleGoToHome);
            // Both commands are rebuilt on every entry because ExitContext sets them to null.
            OwnedViewModel.GoDirectlyToHome = new Command(HandleGoDirectlyToHome);

            //costruisco vista
            ContextPage = new MolecolaCollectionPage(bMoleculeNull, chiaveRicerca) { BindingContext = OwnedViewModel };
            ContextPage.RaiseBackButtonPressed += OnRaiseBackButtonPressed;

            Application.Current.MainPage = ContextPage;
        }

        public void ResumeContext()
        {
            // Shows the stored page again with no selection and with its items, commands and back
            // targets as they were. It needs a prior EnterContext; otherwise ContextPage is null.
            if (!ReferenceEquals(OwnedViewModel.MolecolaSelezionata, null))
            {
                OwnedViewModel.MolecolaSelezionata = null;
            }
            Application.Current.MainPage = ContextPage;
        }

        #endregion

        #region private methods

        /// <summary>
        /// ContextPage is always set here, because only handlers wired by EnterContext call this
        /// method. Setting the commands to null stops the abandoned page's bindings from calling
        /// into this manager.
        /// </summary>
        private void ExitContext()
        {
            //clean old context
            ContextPage.RaiseBackButtonPressed -= OnRaiseBackButtonPressed;

            OwnedViewModel.MolecolaSelezionata = null;
            OwnedViewModel.GoDirectlyToHome = null;
            OwnedViewModel.GoToHomeCommand = null;

            if (!ReferenceEquals(OwnedViewModel.MolecolaSelezionataCommand, null))
            {
                OwnedViewModel.MolecolaSelezionataCommand = null;
            }
        }

        private void HandleGoDirectlyToHome()
        {
            ExitContext();

            SearchHomeManager.Instance.EnterContext(false, true);
        }

        private void OnRaiseBackButtonPressed(object sender, EventArgs e)
        {
            ExitContext();

            // Handles the hardware back button through AndroidBackContext. Values with no case,
            // including the result-list ones, change no page after ExitContext has run.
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
                default:
                    break;
            }
        }

        private void HandleMolecolaSelezionata(VmMolecola molecolaSelezionata)
        {
            // This handler does not call ExitContext, so the page keeps its wiring and can be
            // resumed later. The query runs by molecule name, and its result is read in a
            // continuation.
            FarmacoProvider.Instance.RetrieveMedicationsByMolecola(molecolaSelezionata.Nome).ContinueWith(medicationsResult =>
            {
                var farmacoResult = medicationsResult.Result;
                // Zero results still open the medication list. Passing null builds that page with
                // its null flag and the molecule name as the search key.
                if (farmacoResult.Count == 0)
                {
                    // Every branch changes pages inside BeginInvokeOnMainThread because the
                    // continuation may run off the UI thread, and the main page is replaced there.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MedicationsManager.Instance.BackContext = Settings.Settings.Context.ReturnMolecoleResultList;
                        MedicationsManager.Instance.AndroidBackContext = Settings.Settings.AndroidContext.MoleculeResultList;
                        MedicationsManager.Instance.EnterContext(null, molecolaSelezionata.Nome);
                    });
                }
                else if (farmacoResult.Count == 1)
                {
                    // A single match skips the list and opens farmacoResult[0] directly.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MedicationDetailManager.Instance.BackContext = Settings.Settings.Context.ReturnMolecoleResultList;
                        MedicationDetailManager.Instance.AndroidBackContext = Settings.Settings.AndroidContext.MoleculeResultList;
                        MedicationDetailManager.Instance.EnterContext(farmacoResult[0]);
                    });
                }
                else if (farmacoResult.Count > 1)
                {
                    // Two or more matches open the list in molecule mode. The molecule is passed
                    // along so the list's view model stores it as MolecolaSelezionata.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MedicationsManager.Instance.BackContext = Settings.Settings.Context.ReturnMolecoleResultList;
                        MedicationsManager.Instance.AndroidBackContext = Settings.Settings.AndroidContext.MoleculeResultList;
                        MedicationsManager.Instance.EnterContext(farmacoResult, molecolaSelezionata.Nome, true, molecolaSelezionata);
                    });
                }
            });
        }

        private void HandleGoToHome()
        {
            this.ExitContext();

            // The go-home command follows BackContext. Unmatched values leave the current page
            // shown.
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
                default:
                    break;
            }
        }

        #endregion
    }
}
