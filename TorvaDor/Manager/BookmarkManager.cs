namespace TorvaDor.Manager
{
    #region Using Directives

    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;

    using TorvaDor.Model;
    using TorvaDor.Provider.Local;
    using TorvaDor.Transformer;
    using static TorvaDor.Settings.Settings;
    using TorvaDor.ViewModel;
    using TorvaDor.Ux.Pages;

    using Xamarin.Forms;

    #endregion

    /// <summary>
    /// Controller for the bookmarks screen: lists bookmarked medications with a preview of the
    /// user's note, removes one, or opens its detail. Unlike the notes screen, the page is built
    /// only after the bookmark list has loaded.
    /// </summary>
    public class BookmarkManager
    {
        #region Fields

        private static BookmarkManager _instance;

        #endregion

        public BookmarkManager()
        {
            //Create the ViewModel for this context and store it in a temporary internal manager
            this.OwnedViewModel = new VmPreferiti();
        }

        public static BookmarkManager Instance => _instance ?? (_instance = new BookmarkManager());

        #region Properties

        /// <summary>
        /// Gets or sets the context page.
        /// </summary>
        /// <value>The context page.</value>
        private BookmarksPage ContextPage { get; set; }

        /// <summary>
        /// Gets or sets the owned view model.
        /// </summary>
        /// <value>The owned view model.</value>
        private VmPreferiti OwnedViewModel { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Enters the context.
        /// </summary>
        public void EnterContext()
        {
            //Prepare the ViewModel's data for the incoming context
            this.OwnedViewModel.DeleteActionListIconIsVisible = false;
            // Every entry starts in go-to mode, which HandleChangeActionListCommand toggles from.
            this.OwnedViewModel.GoToActionListIconIsVisible = true;
            this.OwnedViewModel.DeleteTabBarActionIsVisible = false;

            // Clean the previous context
            if (!ReferenceEquals(this.OwnedViewModel.PreferitoSelezionato, null))
            {
                // Clears a selection left over from the previous visit.
                this.OwnedViewModel.PreferitoSelezionato = null;
            }

            /** Navigation responders **/
            this.OwnedViewModel.GoToBookmarksPageCommand = new Command(this.HandleGoToBookmarksPage);
            this.OwnedViewModel.GoToFarmaWorldPageCommand = new Command(this.HandleGoToFarmaWorldPage);
            this.OwnedViewModel.GoToSearchPageCommand = new Command(this.HandleGoToSearchPage);
            this.OwnedViewModel.GoToUserNotesPageCommand = new Command(this.HandleGoToUserNotesPage);
            this.OwnedViewModel.GoToUserProfilePageCommand = new Command(this.HandleGoToUserProfilePage);
            /** Navigation responders **/

            this.OwnedViewModel.PreferitoSelezionatoCommand = new Command<VmPreferito>(param =>
            {
                this.HandlePreferredSelected(param);
            });

            this.OwnedViewModel.ShowDispatchContextCommand = new Command(this.HandleShowDispatchContext);

            this.OwnedViewModel.RimuoviDaPreferitiItemSelezionatoCommand = new Command(this.HandleRimuoviDaPreferitiItemSelezionatoCommand);
            this.OwnedViewModel.ChangeActionListCommand = new Command(this.HandleChangeActionListCommand);
            this.OwnedViewModel.GoDirectlyToHome = new Command(this.HandleGoDirectlyToHome);

            //After a cleaning complete the Model data retrieval
            PreferitiProvider.Instance.RetrievePreferredCollection()
                .ContinueWith(result =>
                {
                    //Add the Collection to the owned ViewModel
                    List<Model.Preferito> collectionResult = result.Result;
                    // Result rethrows if the retrieval task faulted. The list is emptied here,
                    // inside the continuation, so each entry rebuilds it from scratch.
                    PreferitiTransformer collectionTransformer = new PreferitiTransformer();

                    if (!ReferenceEquals(this.OwnedViewModel.Preferiti, null))
                    {
                        this.OwnedViewModel.Preferiti.Clear();
                    }

                    foreach (Model.Preferito preferito in collectionResult)
                    {
                        this.OwnedViewModel.Preferiti.Add(collectionTransformer.TransformToViewModel(preferito));
                    }

                    //Retrieve the note of the user if any
                    foreach (VmPreferito item in this.OwnedViewModel.Preferiti)
                    {
                        //Access the preferred collection and foreach item verify if there is an enclosed note
                        NotaProvider.Instance.RetrieveNoteOfMedication(item.NomeFarmaco)
                            .ContinueWith(noteResult =>
                            {
                                Nota enclosedNote = noteResult.Result;

                                // A null result means the medication has no note. The item then
                                // keeps whatever preview the transformer gave it.
                                if (ReferenceEquals(enclosedNote, null) == false)
                                {
                                    //Note enclosed
                                    item.AnteprimaNotaUtente = enclosedNote.nota;
                                }
                            });
                    }

                    // The page is created only after the bookmark list is filled, though note
                    // previews may still be loading.
                    Device.BeginInvokeOnMainThread(
                        () =>
                        {
                            this.ContextPage = new BookmarksPage();
                            this.ContextPage.BindingContext = this.OwnedViewModel;
                            // The back handler does nothing, so hardware back keeps the user on
                            // the bookmarks page.
                            this.ContextPage.RaiseBackButtonPressed += this.OnRaiseBackButtonPressed;

                            Application.Current.MainPage = this.ContextPage;
                        });
                });
        }

        private void HandleChangeActionListCommand()
        {
            if (!ReferenceEquals(this.OwnedViewModel.PreferitoSelezionato, null))
            {
                this.OwnedViewModel.PreferitoSelezionato = null;
            }

            this.OwnedViewModel.DeleteActionListIconIsVisible = !this.OwnedViewModel.DeleteActionListIconIsVisible;
            this.OwnedViewModel.DeleteTabBarActionIsVisible = this.OwnedViewModel.DeleteActionListIconIsVisible;
            this.OwnedViewModel.GoToActionListIconIsVisible = !this.OwnedViewModel.GoToActionListIconIsVisible;
        }

        private void OnRaiseBackButtonPressed(object sender, EventArgs e)
        {
            // Do nothing
        }

        /// <summary>
        /// Resumes the context.
        /// </summary>
        public void ResumeContext()
        {
            //Since the state of the page has to be preserved, swap the cached one
            Application.Current.MainPage = this.ContextPage;
        }

        /// <summary>
        /// Exits the context.
        /// </summary>
        public void ExitContext()
        {
            /** Context cleaning **/
            if (!ReferenceEquals(this.OwnedViewModel.PreferitoSelezionato, null))
            {
                this.OwnedViewModel.PreferitoSelezionato = null;
            }

            if (!ReferenceEquals(this.OwnedViewModel.Preferiti, null))
            {
                this.OwnedViewModel.Preferiti.Clear();
            }

            this.OwnedViewModel.GoToBookmarksPageCommand = null;
            this.OwnedViewModel.GoToFarmaWorldPageCommand = null;
            this.OwnedViewModel.GoToSearchPageCommand = null;
            this.OwnedViewModel.GoToUserNotesPageCommand = null;
            this.OwnedViewModel.GoToUserProfilePageCommand = null;

            this.OwnedViewModel.PreferitoSelezionatoCommand = null;
            this.OwnedViewModel.ShowDispatchContextCommand = null;

            this.OwnedViewModel.RimuoviDaPreferitiItemSelezionatoCommand = null;
            this.OwnedViewModel.ChangeActionListCommand = null;
            this.OwnedViewModel.GoDirectlyToHome = null;

            this.ContextPage.RaiseBackButtonPressed -= this.OnRaiseBackButtonPressed;
            /** Context cleaning **/
        }

        #endregion

        #region Command Action

        private void HandleGoDirectlyToHome()
        {
            this.ExitContext();
            SearchHomeManager.Instance.EnterContext(false, true);
        }

        /// <summary>
        /// Handles the show dispatch context.
        /// </summary>
        private void HandleShowDispatchContext()
        {
            //Setup the single back context
            DispatchManager.Instance.BackContext = Settings.Settings.Context.PreferredPage;
            // The dispatch screen reads these two values to come back to the bookmarks screen.
            DispatchManager.Instance.AndroidBackContext = AndroidContext.PreferitiPage;

            DispatchManager.Instance.EnterContext();
        }

        /// <summary>
        /// Handles the go to search page.
        /// </summary>
        private void HandleGoToSearchPage()
        {
            //Notify the common action
            this.ExitContext();
            SearchHomeManager.Instance.EnterContext(false, true);
        }

        /// <summary>
        /// Handles the go to user profile page.
        /// </summary>
        private void HandleGoToUserProfilePage()
        {
            //Notify the common action
            this.ExitContext();
            UserProfileManager.Instance.EnterContext();
        }

        /// <summary>
        /// Handles the go to user notes page.
        /// </summary>
        private void HandleGoToUserNotesPage()
        {
            //Notify the common action
            this.ExitContext();
            NoteManager.Instance.EnterContext();
        }

        /// <summary>
        /// Handles the go to bookmarks page.
        /// </summary>
        private void HandleGoToBookmarksPage()
        {
            //Notify the common action
            this.ExitContext();
            // Re-entering reloads the bookmarks from the provider and builds a new page.
            BookmarkManager.Instance.EnterContext();
        }

        /// <summary>
        /// Handles the go to farma world page.
        /// </summary>
        private void HandleGoToFarmaWorldPage()
        {
            //Notify the common action
            this.ExitContext();
            FarmaWorldManager.Instance.EnterContext();
        }

        #endregion

        #region Actions

        /// <summary>
        /// Removes the selected bookmark by medication name. The shown list changes only when the
        /// provider reports true, on the main thread, and loses the bookmark selected at the tap.
        /// </summary>
        private void HandleRimuoviDaPreferitiItemSelezionatoCommand()
        {
            var preferitoSelezionato = this.OwnedViewModel.PreferitoSelezionato;
            if (!ReferenceEquals(preferitoSelezionato, null))
            {
                PreferitiProvider.Instance.DeleteFromPreferred(preferitoSelezionato.NomeFarmaco)
                    .ContinueWith(result =>
                    {
                        bool operationResult = result.Result;

                        if (operationResult)
                        {
                            //Execute the operation only if succeeded
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                this.OwnedViewModel.Preferiti.Remove(preferitoSelezionato);
                                this.OwnedViewModel.PreferitoSelezionato = null;
                            });
                        }
                    });
            }
            else
            {
                // With nothing selected, the only effect is an alert on the bookmarks page.
                this.ContextPage.DisplayNoItemSelected();
            }
        }

        /// <summary>
        /// The preferred selected command.
        /// </summary>
        /// <param name="preferitoSelezionato">The preferido selezionato.</param>
        private void HandlePreferredSelected(VmPreferito preferitoSelezionato)
        {
            // Search if there is a medication that match the exact name and if so deliver to the Ux
            FarmacoProvider.Instance.RetrieveMedicationsByExactName(preferitoSelezionato.NomeFarmaco)
                .ContinueWith(result =>
                {
                    // Parse the result 
                    Model.Farmaco resultFarmaco = result.Result;
                    Device.BeginInvokeOnMainThread(() => this.OwnedViewModel.PreferitoSelezionato = null);

                    // An id greater than -1 counts as a match, so an id of 0 opens the detail
                    // page.
                    if (resultFarmaco.id > -1)
                    {
                        // There is a match in the result
                        Device.BeginInvokeOnMainThread(
                            () =>
                            {
                                this.ExitContext();

                                //Go to the medication page

                                MedicationDetailManager.Instance.BackContext = Settings.Settings.Context.PreferredPage;
                                MedicationDetailManager.Instance.AndroidBackContext = AndroidContext.PreferitiPage;

                                MedicationDetailManager.Instance.EnterContext(resultFarmaco);
                            });
                    }
                    else
                    {
                        // With no match, the user stays on the bookmarks page and is shown an
                        // alert.
                        Device.BeginInvokeOnMainThread(
                            () =>
                            {
                                //Show an alert dialog
                                this.ContextPage.DisplayMedicationNotMatchAlert();
                            });
                    }
                });
        }
        #endregion
    }
}
