namespace TorvaDor.Manager
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    using TorvaDor.Model;
    using TorvaDor.Provider.Local;
    using TorvaDor.Transformer;
    using static TorvaDor.Settings.Settings;
    using TorvaDor.ViewModel;

    using Xamarin.Forms;

    #endregion

    /// <summary>
    /// Controller for the user-notes screens: a search page, and a result list where notes can be
    /// deleted or opened as a medication. One VmNote is shared by both pages and kept across every
    /// enter and exit.
    /// </summary>
    public class NoteManager
    {
        #region Fields

        /// <summary>
        /// Created on the first read of Instance and kept for the rest of the app's run.
        /// </summary>
        private static NoteManager _instance;

        #endregion

        /// <summary>
        /// The view model is built once here and reused. ExitContext clears it in place rather than
        /// replacing it, so each page built later binds to this same object.
        /// </summary>
        public NoteManager()
        {
            //Create the ViewModel for this context and store it in a temporary internal manager
            this.OwnedViewModel = new VmNote();
        }

        /// <summary>
        /// Other managers navigate back here through this property, so they all reach the same
        /// manager and view model.
        /// </summary>
        public static NoteManager Instance => _instance ?? (_instance = new NoteManager());

        #region Properties

        /// <summary>
        /// Gets or sets the context page.
        /// </summary>
        /// <value>The context page.</value>
        private Ux.Pages.CercaNote ContextPage { get; set; }

        /// <summary>
        /// Gets or sets the result page.
        /// </summary>
        /// <value>The result page.</value>
        private Ux.Pages.RisultatoRicercaNote ResultPage { get; set; }

        /// <summary>
        /// Gets or sets the owned view model.
        /// </summary>
        /// <value>The owned view model.</value>
        private VmNote OwnedViewModel { get; set; }

        /// <summary>
        /// A generic back context.
        /// </summary>
        /// <value>The back context.</value>
        public Settings.Settings.Context BackContext { get; set; }

        /// <summary>
        /// The android back context.
        /// </summary>
        /// <value>The android back context.</value>
        public Settings.Settings.AndroidContext AndroidBackContext { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Enters the context.
        /// </summary>
        public void EnterContext()
        {
            //Prepare the ViewModel's data for the incoming context
            this.OwnedViewModel.DeleteActionListIconIsVisible = false;
            // Every entry starts in go-to mode: the delete icon is hidden and the go-to icon is
            // shown. HandleChangeActionListCommand relies on these two starting out opposite.
            this.OwnedViewModel.GoToActionListIconIsVisible = true;
            this.OwnedViewModel.DeleteTabBarActionIsVisible = false;

            /** Navigation responders **/
            this.OwnedViewModel.GoToBookmarksPageCommand = new Command(this.HandleGoToBookmarksPage);
            // Commands are recreated on every entry because ExitContext sets them all to null.
            this.OwnedViewModel.GoToFarmaWorldPageCommand = new Command(this.HandleGoToFarmaWorldPage);
            this.OwnedViewModel.GoToSearchPageCommand = new Command(this.HandleGoToSearchPage);
            this.OwnedViewModel.GoToUserNotesPageCommand = new Command(this.HandleGoToUserNotesPage);
            this.OwnedViewModel.GoToUserProfilePageCommand = new Command(this.HandleGoToUserProfilePage);
            /** Navigation responders **/

            this.OwnedViewModel.ShowAllUserNotesCommand = new Command(this.HandleShowAllNotes);
            this.OwnedViewModel.GoToHomeCommand = new Command(this.HandleGoToHome);
            this.OwnedViewModel.DeleteSelectedNoteCommand = new Command(this.HandleDeleteSelectedNote);
            this.OwnedViewModel.GoToMedicationDetailCommand = new Command(this.HandleGoToMedicationDetail);
            this.OwnedViewModel.ShowDispatchContextCommand = new Command(this.HandleShowDispatchContext);
            this.OwnedViewModel.ChangeActionListCommand = new Command(this.HandleChangeActionListCommand);
            this.OwnedViewModel.GoDirectlyToHome = new Command(this.HandleGoDirectlyToHome);

            // A fresh search page is built on each entry. ResumeContext instead shows the page
            // from the last entry, keeping its state.
            this.ContextPage = new Ux.Pages.CercaNote();
            this.ContextPage.BindingContext = this.OwnedViewModel;
            // ExitContext removes these subscriptions from ContextPage, so that ExitContext runs
            // before ContextPage is replaced by another entry.
            this.ContextPage.RaiseSearchNote += this.HandleSearchNote;
            this.ContextPage.RaiseBackButtonPressed += this.OnRaiseSearchNoteBackButtonPressed;

            Application.Current.MainPage = this.ContextPage;
        }

        /// <summary>
        /// Toggles between delete mode and go-to mode. The selection is cleared first, so an item
        /// picked in one mode is never acted on in the other.
        /// </summary>
        private void HandleChangeActionListCommand()
        {
            if (!ReferenceEquals(this.OwnedViewModel.NoteSelected, null))
            {
                this.OwnedViewModel.NoteSelected = null;
            }

            this.OwnedViewModel.DeleteActionListIconIsVisible = !this.OwnedViewModel.DeleteActionListIconIsVisible;
            // The tab-bar delete action always mirrors the delete icon. Since EnterContext starts
            // the two icons opposite (false/true), each toggle keeps them opposite: true/false,
            // then false/true.
            this.OwnedViewModel.DeleteTabBarActionIsVisible = this.OwnedViewModel.DeleteActionListIconIsVisible;
            this.OwnedViewModel.GoToActionListIconIsVisible = !this.OwnedViewModel.GoToActionListIconIsVisible;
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
            if (!ReferenceEquals(this.OwnedViewModel.NoteSelected, null))
            {
                this.OwnedViewModel.NoteSelected = null;
            }

            // The collection object is kept and only emptied, so the bindings on the next page see
            // the same instance.
            if (!ReferenceEquals(this.OwnedViewModel.NoteCollection, null))
            {
                this.OwnedViewModel.NoteCollection.Clear();
            }

            // With the commands nulled, controls still bound to the page being left no longer call
            // back into this manager.
            this.OwnedViewModel.GoDirectlyToHome = null;

            this.OwnedViewModel.GoToBookmarksPageCommand = null;
            this.OwnedViewModel.GoToFarmaWorldPageCommand = null;
            this.OwnedViewModel.GoToSearchPageCommand = null;
            this.OwnedViewModel.GoToUserNotesPageCommand = null;
            this.OwnedViewModel.GoToUserProfilePageCommand = null;

            this.OwnedViewModel.ShowAllUserNotesCommand = null;
            this.OwnedViewModel.GoToHomeCommand = null;
            this.OwnedViewModel.DeleteSelectedNoteCommand = null;
            this.OwnedViewModel.GoToMedicationDetailCommand = null;
            this.OwnedViewModel.ShowDispatchContextCommand = null;
            this.OwnedViewModel.ChangeActionListCommand = null;

            this.ContextPage.RaiseSearchNote -= this.HandleSearchNote;
            this.ContextPage.RaiseBackButtonPressed -= this.OnRaiseSearchNoteBackButtonPressed;
            /** Context cleaning **/
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Hardware back on the search page only takes focus off the search field. It never leaves
        /// this screen.
        /// </summary>
        private void OnRaiseSearchNoteBackButtonPressed(object sender, EventArgs e)
        {
            if (this.OwnedViewModel.SearchNoteInputViewIsFocused)
            {
                this.ContextPage.UnfocusSearchNote();
            }
        }

        private void HandleGoDirectlyToHome()
        {
            this.ExitContext();
            SearchHomeManager.Instance.EnterContext(false, true);
        }

        /// <summary>
        /// Hardware back on the result page leaves this context, then goes to the screen that
        /// AndroidBackContext names. The search and show-all flows set it to NotesPage,
        /// which means back from the results lands on a new search page.
        /// </summary>
        private void OnRaiseResultPageBackButtonPressed(object sender, EventArgs e)
        {
            this.ExitContext();

            switch (this.AndroidBackContext)
            {
                case AndroidContext.FarmaWorldPage:

                    FarmaWorldManager.Instance.EnterContext();
                    break;

                case AndroidContext.HomePage:

                    SearchHomeManager.Instance.EnterContext(false, true);
                    break;

                case AndroidContext.NotesPage:

                    //Remove responder
                    if (!ReferenceEquals(this.ResultPage, null))
                    {
                        // The subscription on the result page being left is dropped, since the
                        // next search or show-all builds and subscribes a new result page.
                        this.ResultPage.RaiseBackButtonPressed -= this.OnRaiseResultPageBackButtonPressed;
                    }

                    // Re-entering resets the view model modes and commands, and builds a new
                    // search page.
                    Instance.EnterContext();
                    break;

                case AndroidContext.PreferitiPage:

                    BookmarkManager.Instance.EnterContext();
                    break;

                case AndroidContext.ProfilePage:

                    UserProfileManager.Instance.EnterContext();
                    break;
            }
        }

        /// <summary>
        /// Handles the show dispatch context.
        /// </summary>
        private void HandleShowDispatchContext()
        {
            //Setup the single back context
            DispatchManager.Instance.BackContext = Settings.Settings.Context.NotesPage;
            // The dispatch screen reads these two values to come back to the notes screen.
            DispatchManager.Instance.AndroidBackContext = AndroidContext.NotesPage;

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
            // Exiting and then re-entering the notes context resets it, as if it were opened from
            // elsewhere.
            Instance.EnterContext();
        }

        /// <summary>
        /// Handles the go to bookmarks page.
        /// </summary>
        private void HandleGoToBookmarksPage()
        {
            //Notify the common action
            this.ExitContext();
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

        /// <summary>
        /// The target here is whatever screen BackContext names. It is not fixed to the home
        /// screen.
        /// </summary>
        private void HandleGoToHome()
        {
            this.ExitContext();
            switch (this.BackContext)
            {
                case Settings.Settings.Context.FarmaWorldPage:

                    FarmaWorldManager.Instance.EnterContext();
                    break;

                case Settings.Settings.Context.HomePage:

                    SearchHomeManager.Instance.EnterContext(false, true);
                    break;

                case Settings.Settings.Context.NotesPage:

                    //Remove responder
                    if (!ReferenceEquals(this.ResultPage, null))
                    {
                        this.ResultPage.RaiseBackButtonPressed -= this.OnRaiseResultPageBackButtonPressed;
                    }

                    Instance.EnterContext();
                    break;

                case Settings.Settings.Context.PreferredPage:

                    BookmarkManager.Instance.EnterContext();
                    break;

                case Settings.Settings.Context.ProfilePage:

                    UserProfileManager.Instance.EnterContext();
                    break;
            }
        }

        /// <summary>
        /// Shows every note. The selection and the old list are cleared first, so results from an
        /// earlier search never mix with this list.
        /// </summary>
        private void HandleShowAllNotes()
        {
            if (!ReferenceEquals(this.OwnedViewModel.NoteSelected, null))
            {
                this.OwnedViewModel.NoteSelected = null;
            }

            if (!ReferenceEquals(this.OwnedViewModel.NoteCollection, null))
            {
                this.OwnedViewModel.NoteCollection.Clear();
            }

            // Result rethrows if the retrieval task faulted. The notes are added inside this
            // continuation, and only the page creation and swap are posted to the main thread.
            NotaProvider.Instance.RetrieveAllNotes()
                .ContinueWith(result =>
                              {
                                  //Transform the result to a viewmodel and deliver it to the ViewModel
                                  List<Nota> resultCollection = result.Result;

                                  NotaTransformer transformer = new NotaTransformer();
                                  foreach (Nota singleNote in resultCollection)
                                  {
                                      this.OwnedViewModel.NoteCollection.Add(transformer.TransformToViewModel(singleNote));
                                  }

                                  Device.BeginInvokeOnMainThread(
                                      () =>
                                      {
                                          // NotesPage sends both back paths
                                          // from the result list to a new search page.
                                          Instance.BackContext = Settings.Settings.Context.NotesPage;
                                          //Setup the back context for android devices
                                          Instance.AndroidBackContext = AndroidContext.NotesPage;

                                          // Each result list gets its own new page, and this
                                          // manager subscribes to that page's back button.
                                          this.ResultPage = new Ux.Pages.RisultatoRicercaNote();
                                          this.ResultPage.BindingContext = this.OwnedViewModel;
                                          this.ResultPage.RaiseBackButtonPressed += this.OnRaiseResultPageBackButtonPressed;

                                          Application.Current.MainPage = this.ResultPage;
                                      });
                              });
        }

        /// <summary>
        /// Deletes the selected note. The shown list changes only when the provider reports true.
        /// On false, both the list and the selection stay as they were. The note removed from the
        /// list is the one selected at the tap.
        /// </summary>
        private void HandleDeleteSelectedNote()
        {
            var noteSelected = this.OwnedViewModel.NoteSelected;
            if (!ReferenceEquals(noteSelected, null))
            {
                NotaTransformer singleNoteTransformer = new NotaTransformer();
                Nota singleNote = singleNoteTransformer.TransformFromViewModel(noteSelected);

                NotaProvider.Instance.DeleteNote(singleNote)
                    .ContinueWith(operationResult =>
                                  {
                                      if (operationResult.Result)
                                      {
                                          Device.BeginInvokeOnMainThread(
                                              () =>
                                              {
                                                  // The list and selection are changed on the main
                                                  // thread because the result page is bound to them.
                                                  this.OwnedViewModel.NoteCollection.Remove(noteSelected);
                                                  this.OwnedViewModel.NoteSelected = null;
                                              });
                                      }
                                  });
            }
            else
            {
                this.ResultPage.DisplayNoItemSelected();
            }
        }

        /// <summary>
        /// Opens the medication whose name exactly equals the note's medication name. When no
        /// medication matches, an alert is shown and the user stays on the list.
        /// </summary>
        private void HandleGoToMedicationDetail()
        {
            NotaTransformer singleNoteTransformer = new NotaTransformer();
            Nota singleNote = singleNoteTransformer.TransformFromViewModel(this.OwnedViewModel.NoteSelected);

            //Search if there is a medication that match the note otherwise display an alert.
            FarmacoProvider.Instance.RetrieveMedicationsByExactName(singleNote.nomeFarmaco)
                .ContinueWith(result =>
                              {
                                  Model.Farmaco resultFarmaco = result.Result;

                                  // The selection is cleared whether or not a match is found, so
                                  // after the alert the user has to pick the note again.
                                  Device.BeginInvokeOnMainThread(() => this.OwnedViewModel.NoteSelected = null);
                                  // An id greater than -1 counts as a match, so an id of 0 opens
                                  // the detail page.
                                  if (resultFarmaco.id > -1)
                                  {
                                      //There is a match in the result
                                      Device.BeginInvokeOnMainThread(
                                          () =>
                                          {
                                              //Clean out the context and go to the medication page
                                              this.ExitContext();

                                              // The detail page returns to the notes screen
                                              // through these values.
                                              MedicationDetailManager.Instance.BackContext = Settings.Settings.Context.NotesPage;
                                              MedicationDetailManager.Instance.AndroidBackContext = AndroidContext.NotesPage;

                                              MedicationDetailManager.Instance.EnterContext(resultFarmaco);
                                          });
                                  }
                                  else
                                  {
                                      //Remain silent but display the alert dialog
                                      Device.BeginInvokeOnMainThread(
                                          () =>
                                          {
                                              //Show an alert dialog
                                              this.ResultPage.DisplayMedicationNotMatchAlert();
                                          });
                                  }
                              });
        }

        /// <summary>
        /// Handles the search note.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void HandleSearchNote(object sender, EventArgs e)
        {
            //Clean the SelectedItem if it is selected
            if (!ReferenceEquals(this.OwnedViewModel.NoteSelected, null))
            {
                this.OwnedViewModel.NoteSelected = null;
            }

            if (!ReferenceEquals(this.OwnedViewModel.NoteCollection, null))
            {
                this.OwnedViewModel.NoteCollection.Clear();
            }

            // A null search text is replaced with an empty string before the query. What an empty
            // string matches is left to the provider.
            if (ReferenceEquals(this.OwnedViewModel.NoteToSearch, null))
            {
                this.OwnedViewModel.NoteToSearch = string.Empty;
            }

            NotaProvider.Instance.RetrieveNoteThatContains(this.OwnedViewModel.NoteToSearch)
                .ContinueWith(result =>
                              {
                                  //Transform the result to a viewmodel and deliver it to the ViewModel
                                  List<Nota> resultCollection = result.Result;

                                  NotaTransformer transformer = new NotaTransformer();
                                  foreach (Nota singleNote in resultCollection)
                                  {
                                      this.OwnedViewModel.NoteCollection.Add(transformer.TransformToViewModel(singleNote));
                                  }

                                  Device.BeginInvokeOnMainThread(
                                      () =>
                                      {
                                          // These are the same back targets as in
                                          // HandleShowAllNotes, so both kinds of result list go
                                          // back to the same place.
                                          Instance.BackContext = Settings.Settings.Context.NotesPage;
                                          //Setup the back context for android devices
                                          Instance.AndroidBackContext = AndroidContext.NotesPage;

                                          this.ResultPage = new Ux.Pages.RisultatoRicercaNote();
                                          this.ResultPage.BindingContext = this.OwnedViewModel;
                                          this.ResultPage.RaiseBackButtonPressed += this.OnRaiseResultPageBackButtonPressed;

                                          Application.Current.MainPage = this.ResultPage;
                                      });
                              });
        }

        #endregion
    }
}
