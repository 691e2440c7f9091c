/*
 * Shows the medication-type result list and routes the user on from a chosen type. EnterContext
 * refills this manager's single long-lived view model, rebuilds its commands and makes a new page
 * the app's main page. Picking a type queries medications of that type in the background. Then, on
 * the main thread, it opens an empty list, the one matching detail page or the full list. Before
 * that it points the next manager's back targets at MedicationtTypesResultList, which
 * MedicationsManager resolves by calling ResumeContext here. Leaving by command or back button
 * runs ExitContext and then enters the page named by BackContext or AndroidBackContext.
 */
using System;
using System.Collections.Generic;
using TorvaDor.Model;
using TorvaDor.Provider.Local;
using TorvaDor.Settings;
using TorvaDor.Transformer;
using TorvaDor.ViewModel;
using Xamarin.Forms;

namespace TorvaDor.Manager
{
    public class TipoFarmacoCollectionManager
    {
        #region properties

        private static TipoFarmacoCollectionManager _instance;

        /// <summary>
        /// Creates the shared manager on first use. Other managers resume this page through the
        /// same object, which keeps the page and view model alive between visits.
        /// </summary>
        public static TipoFarmacoCollectionManager Instance
        {
            get { return _instance ?? (_instance = new TipoFarmacoCollectionManager()); }
        }

        private TipoFarmacoCollectionPage ContextPage { get; set; }

        private VmTipoFarmacoCollection OwnedViewModel { get; set; }

        public Settings.Settings.Context BackContext { get; set; }

        public Settings.Settings.AndroidContext AndroidBackContext { get; set; }

        #endregion

        #region constructors

        /// <summary>
        /// The single view model is created here, so CollectionTipiFarmaco exists before the first
        /// EnterContext and keeps its items across calls.
        /// </summary>
        public TipoFarmacoCollectionManager()
        {
            OwnedViewModel = new VmTipoFarmacoCollection();
        }

        #endregion

        #region public methods

        /// <summary>
        /// With a list, old items are cleared and each type is converted and appended in order, so
        /// two types arriving after an earlier four leave exactly two. An empty list clears
        /// everything. With null, the items, selection and selection command stay from the last
        /// call, and the page only gets the flag.
        /// </summary>
        public void EnterContext(List<TipoFarmaco> tipiFarmaco, string chiaveRicerca)
        {
            bool bTipoFarmacoNull = ReferenceEquals(tipiFarmaco, null);
            //setto dati vm
            if (!bTipoFarmacoNull)
            {
                var transformer = new TipoFarmacoTransformer();
                if (OwnedViewModel.CollectionTipiFarmaco.Count > 0)
                {
                    OwnedViewModel.CollectionTipiFarmaco.Clear();
                }
                foreach (var tipoFarmaco in tipiFarmaco)
                {
                    OwnedViewModel.CollectionTipiFarmaco.Add(transformer.TransformToViewModel(tipoFarmaco));
                }

                // Starting with no selection means the list opens with nothing chosen.
                if (!ReferenceEquals(OwnedViewModel.TipoFarmacoSelezionato, null))
                {
                    OwnedViewModel.TipoFarmacoSelezionato = null;
                }

                //setto comando gotoFarmacoSelected
                OwnedViewModel.TipoFarmacoSelezionatoCommand = new Command<VmTipoFarmaco>(param => HandleTipoFarmacoSelezionato(param));

            }

            //setto comando gotohome
            OwnedViewModel.GoToHomeCommand = new Command(HandleGoToHome);
            // Both commands are recreated on each entry because ExitContext sets them to null.
            OwnedViewModel.GoDirectlyToHome = new Command(HandleGoDirectlyToHome);

            //costruisco vista
            ContextPage = new TipoFarmacoCollectionPage(bTipoFarmacoNull, chiaveRicerca) { BindingContext = OwnedViewModel };
            // The new page gets its back handler here. ExitContext detaches it from whichever page
            // is stored at that time.
            ContextPage.RaiseBackButtonPressed += OnRaiseBackButtonPressed;

            Application.Current.MainPage = ContextPage;
        }

        /// <summary>
        /// Reuses the page from the last EnterContext without rebuilding it, after clearing the old
        /// selection. Called before any EnterContext, it would set a null main page.
        /// </summary>
        public void ResumeContext()
        {
            if (!ReferenceEquals(OwnedViewModel.TipoFarmacoSelezionato, null))
            {
                OwnedViewModel.TipoFarmacoSelezionato = null;
            }
            Application.Current.MainPage = ContextPage;
        }
        #endregion

        #region private methods

        private void OnRaiseBackButtonPressed(object sender, EventArgs e)
        {
            ExitContext();

            // The hardware back button follows AndroidBackContext. Any value without a case leaves
            // the page unchanged once ExitContext has cleared the commands.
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

        /// <summary>
        /// This method is only reached from handlers wired in EnterContext, so ContextPage is set.
        /// Setting the commands to null keeps the abandoned page's bindings from calling back here.
        /// </summary>
        private void ExitContext()
        {
            //clean old context
            ContextPage.RaiseBackButtonPressed -= OnRaiseBackButtonPressed;

            OwnedViewModel.TipoFarmacoSelezionato = null;
            OwnedViewModel.GoToHomeCommand = null;
            OwnedViewModel.GoDirectlyToHome = null;

            if (!ReferenceEquals(OwnedViewModel.TipoFarmacoSelezionatoCommand, null))
            {
                OwnedViewModel.TipoFarmacoSelezionatoCommand = null;
            }
        }

        private void HandleGoDirectlyToHome()
        {
            ExitContext();
            SearchHomeManager.Instance.EnterContext(false, true);
        }

        private void HandleTipoFarmacoSelezionato(VmTipoFarmaco tipoFarmacoSelezionato)
        {
            // This handler leaves the page wired, so ResumeContext can bring it back when the next
            // page returns. The medications are fetched by type name and handled in a
            // continuation.
            FarmacoProvider.Instance.RetrieveMedicationsByType(tipoFarmacoSelezionato.Nome).ContinueWith(medicationsResult =>
            {
                var farmacoResult = medicationsResult.Result;
                // No matches still open the medication list. Passing null builds it with its null
                // flag and the type name as the search key.
                if (farmacoResult.Count == 0)
                {
                    // Pages change inside BeginInvokeOnMainThread because the continuation may run
                    // off the UI thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MedicationsManager.Instance.BackContext = Settings.Settings.Context.ReturnTipiFarmacoResultList;
                        MedicationsManager.Instance.AndroidBackContext = Settings.Settings.AndroidContext.MedicationtTypesResultList;
                        MedicationsManager.Instance.EnterContext(null, tipoFarmacoSelezionato.Nome);
                    });
                }
                else if (farmacoResult.Count == 1)
                {
                    // Exactly one match goes straight to its detail page.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MedicationDetailManager.Instance.BackContext = Settings.Settings.Context.ReturnTipiFarmacoResultList;
                        MedicationDetailManager.Instance.AndroidBackContext = Settings.Settings.AndroidContext.MedicationtTypesResultList;
                        MedicationDetailManager.Instance.EnterContext(farmacoResult[0]);
                    });
                }
                else if (farmacoResult.Count > 1)
                {
                    // Several matches open the list without the molecule flag, so
                    // isMoleculesContext stays false and no molecule is stored.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MedicationsManager.Instance.BackContext = Settings.Settings.Context.ReturnTipiFarmacoResultList;
                        MedicationsManager.Instance.AndroidBackContext = Settings.Settings.AndroidContext.MedicationtTypesResultList;
                        MedicationsManager.Instance.EnterContext(farmacoResult, tipoFarmacoSelezionato.Nome);
                    });
                }
            });
        }

        private void HandleGoToHome()
        {
            ExitContext();

            // The go-home command follows BackContext. Unmatched values, such as the result-list
            // contexts, switch no page.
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
