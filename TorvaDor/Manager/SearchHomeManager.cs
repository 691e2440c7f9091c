/*
 * Runs the home search screen: it builds a HomeSearchPage bound to a VmSearchHome, makes it the
 * application's main page, and routes the page's search requests and navigation commands to other
 * managers. EnterContext wires commands and page events, ExitContext unwires them, and Dispose
 * drops the page reference; each handler that leaves the page calls ExitContext before another
 * manager takes over. When the device manufacturer is not "Apple", the page gets three
 * autocomplete string lists that are loaded through the providers and cached on the instance. Each
 * search turns an empty text into null, asks a provider, and picks the next screen from how many
 * items come back.
 */
namespace TorvaDor.Manager
{
    using TorvaDor.Model;
    using TorvaDor.Provider.Local;
    using TorvaDor.Settings;
    using TorvaDor.Transformer;
    using TorvaDor.Ux.Pages;
    using TorvaDor.ViewModel;
    using System;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using XLabs.Ioc;
    using XLabs.Platform.Device;

    /// <summary>
    /// Search home manager.
    /// </summary>
    public class SearchHomeManager: IDisposable
    {
        #region Static Fields

        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static SearchHomeManager _instance;

        /// <summary>
        /// The collection of medications name for autocomplete.
        /// </summary>
        private List<string> _medicationsForAutocomplete;

        /// <summary>
        /// The collection of molecule name for autocomplete.
        /// </summary>
        private List<string> _moleculeForAutocomplete;

        /// <summary>
        /// The collection of medications type for autocomplete.
        /// </summary>
        private List<string> _medicationTypesForAutocomplete;

        /// <summary>
        /// Indicates that the page was built with autocomplete.
        /// </summary>
        private bool isAndroidAutocompleteContext;

        #endregion

        //**************************************************************************

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TorvaDor.Manager.SearchHomeManager"/> class.
        /// </summary>
        public SearchHomeManager() : base()
        {
            // The three autocomplete caches start empty. EnterContext treats an empty list as not
            // yet loaded, so the first entry on a non-Apple device fetches all three from the
            // providers. Later entries reuse them for as long as this instance lives.
            this._medicationsForAutocomplete = new List<string>();
            this._moleculeForAutocomplete = new List<string>();
            this._medicationTypesForAutocomplete = new List<string>();

            // One view model is created per manager and kept across entries. EnterContext and
            // ExitContext only reset its texts and swap its commands, so any other state bound to
            // it carries over between visits.
            this.OwnedViewModel = new ViewModel.VmSearchHome();
        }

        #endregion 

        #region other methods

        /// <summary>
        /// Release instance resources.
        /// </summary>
        public void Dispose()
        {
            // Only drops the page reference. Commands and page events are not detached here, and
            // the autocomplete caches and view model are kept for the next EnterContext.
            // ExitContext must run before this because it reads ContextPage without a null check.
            this.ContextPage = null;
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>the singleton search home manager instance.</value>
        public static SearchHomeManager Instance
        {
            // The instance is created on first access and the same one is returned afterwards.
            // Handlers that leave the page call ExitContext and Dispose on it but never replace
            // it, so its caches and view model are reused on the next visit.
            get { return _instance ?? ( _instance = new SearchHomeManager() ); }
        }

        #endregion

        //**************************************************************************

        #region Public Properties

        /// <summary>
        /// Gets or sets the context page.
        /// </summary>
        /// <value>The context page.</value>
        private HomeSearchPage ContextPage { get; set; }

        /// <summary>
        /// Gets or sets the owned view model.
        /// </summary>
        /// <value>The owned view model.</value>
        private VmSearchHome OwnedViewModel { get; set;}
        #endregion

        #region Public Methods

        /// <summary>
        /// Enters the context.
        /// </summary>
        /// <param name="isFirstStatusAppWorkflow">Indicates that we are in a first status app workflow.</param>
        /// <param name="isInternetConnectionReachable">Is internet connection reachable.</param>
        public void EnterContext(bool isFirstStatusAppWorkflow = false, bool isInternetConnectionReachable = true)
        {
            // Clears the three search texts so each entry starts with empty fields, even when the
            // same view model is reused after a search.
            this.OwnedViewModel.TextForSearchByName = string.Empty;
            this.OwnedViewModel.TextForSearchByType = string.Empty;
            this.OwnedViewModel.TextForSearchByMolecola = string.Empty;

            // Commands are recreated on every entry because ExitContext sets them all to null.
            // They are assigned before the page is built, and on the asynchronous paths the page
            // comes later on the main thread, so the focus and back handlers check ContextPage for
            // null.
            this.OwnedViewModel.GoToBookmarksPageCommand = new Command(this.HandleGoToBookmarksPage);
            this.OwnedViewModel.GoToFarmaWorldPageCommand = new Command(this.HandleGoToFarmaWorldPage);
            this.OwnedViewModel.GoToSearchPageCommand = new Command(this.HandleGoToSearchPage);
            this.OwnedViewModel.GoToUserNotesPageCommand = new Command(this.HandleGoToUserNotesPage);
            this.OwnedViewModel.GoToUserProfilePageCommand = new Command(this.HandleGoToUserProfilePage);
            this.OwnedViewModel.ShowDispatchContextCommand = new Command(this.HandleShowDispatchContext);
            this.OwnedViewModel.GoDirectlyToHome = new Command(this.HandleGoDirectlyToHome);
            // The three focus commands share one handler, which reads all three focus flags rather
            // than relying on which field raised the command.
            this.OwnedViewModel.SearchMedicationByNameIsFocusedCommand = new Command(this.HandleEntryFieldIsFocused);
            this.OwnedViewModel.SearchMedicationByTypeIsFocusedCommand = new Command(this.HandleEntryFieldIsFocused);
            this.OwnedViewModel.SearchMedicationByMoleculeIsFocusedCommand = new Command(this.HandleEntryFieldIsFocused);

            // Resolves the XLabs device service to choose the layout: any manufacturer other than
            // "Apple" gets the autocomplete page, and Apple devices get a page built with no
            // lists.
            IDevice device = Resolver.Resolve<IDevice>();
            if(device.Manufacturer != "Apple")
            {
                // The cache counts as ready only when all three lists are non-empty. For example,
                // with 1200 medication names, 300 molecule names and 0 types, this test fails and
                // all three lists are fetched again on every entry, not only the empty one.
                if(this._medicationsForAutocomplete.Count > 0 && this._moleculeForAutocomplete.Count > 0 && this._medicationTypesForAutocomplete.Count > 0)
                {
                    this.isAndroidAutocompleteContext = true;
                    // Unlike the other two branches, this page is built and set as the main page
                    // directly on the calling thread, without BeginInvokeOnMainThread. The final
                    // argument true selects the autocomplete layout.
                    this.ContextPage = new HomeSearchPage(this._medicationsForAutocomplete, this._moleculeForAutocomplete, this._medicationTypesForAutocomplete, true);
                    this.ContextPage.BindingContext = this.OwnedViewModel;

                    //Subscribe page event
                    this.ContextPage.RaiseBackButtonPressed += this.OnRaiseBackButtonPressed;
                    // Each entry builds a new page, so these four handlers are attached to that
                    // page only. ExitContext detaches the same four before the manager moves on.
                    this.ContextPage.RaiseSearchMedicationsByName += this.OnRaiseSearchMedicationsByName;
                    this.ContextPage.RaiseMedicationsByType += this.OnRaiseSearchMedicationsByType;
                    this.ContextPage.RaiseMedicationsByMolecola += this.OnRaiseSearchMedicationsByMolecola;

                    //Esegui la push in prima persona
                    Application.Current.MainPage = this.ContextPage;

                    // The network alert appears only when both conditions hold: the caller marks
                    // the first-status workflow and reports no connection. With the default
                    // arguments it is never shown.
                    if(isFirstStatusAppWorkflow && !isInternetConnectionReachable)
                    {
                        this.ContextPage.DisplayAlertNetworkConnection();
                    }

                }
                else
                {
                    // The three lists are fetched one after another, each request started from the
                    // previous task's continuation, so the page is not built until all three have
                    // arrived. The continuations may run off the UI thread, which is why the page
                    // work below is marshalled with Device.BeginInvokeOnMainThread.
                    FarmacoProvider.Instance.RetrieveMedicationStringCollection().ContinueWith(medicationForAutocomplete => 
                    {
                        // Reading Result on a faulted task throws inside this continuation. The
                        // following requests are then never started and no page is shown, while
                        // the caches keep whatever was stored before the failure.
                        this._medicationsForAutocomplete = medicationForAutocomplete.Result;
                        MolecolaProvider.Instance.RetrieveMolecoleStringCollection().ContinueWith(moleculeForAutocomplete => 
                        {
                            this._moleculeForAutocomplete = moleculeForAutocomplete.Result;
                            TipoFarmacoProvider.Instance.RetrieveTipiFarmacoStringCollection().ContinueWith(medicationTypeForAutocomplete =>
                            {
                                this._medicationTypesForAutocomplete = medicationTypeForAutocomplete.Result;

                                // Everything that touches the page or Application.Current.MainPage
                                // runs here on the main thread. The rest of this block repeats the
                                // synchronous branch above step for step.
                                Device.BeginInvokeOnMainThread(() => {
                                    this.isAndroidAutocompleteContext = true;
                                    this.ContextPage = new HomeSearchPage(this._medicationsForAutocomplete, this._moleculeForAutocomplete, this._medicationTypesForAutocomplete, true);
                                    this.ContextPage.BindingContext = this.OwnedViewModel;

                                    //Subscribe page event
                                    this.ContextPage.RaiseBackButtonPressed += this.OnRaiseBackButtonPressed;
                                    this.ContextPage.RaiseSearchMedicationsByName += this.OnRaiseSearchMedicationsByName;
                                    this.ContextPage.RaiseMedicationsByType += this.OnRaiseSearchMedicationsByType;
                                    this.ContextPage.RaiseMedicationsByMolecola += this.OnRaiseSearchMedicationsByMolecola;

                                    //Esegui la push in prima persona
                                    Application.Current.MainPage = this.ContextPage;

                                    if(isFirstStatusAppWorkflow && !isInternetConnectionReachable)
                                    {
                                        this.ContextPage.DisplayAlertNetworkConnection();
                                    }

                                    return;
                                });

                                return;
                            });

                            return;
                        });

                        return;
                    });
                }
            }
            else
            {
                // Apple devices skip the autocomplete caches entirely, so nothing is fetched. The
                // page is still built through BeginInvokeOnMainThread, which means EnterContext
                // can return before it is shown.
                Device.BeginInvokeOnMainThread(() => 
                {
                    // Null lists with false select the layout without autocomplete.
                    // isAndroidAutocompleteContext is left unchanged on this path.
                    this.ContextPage = new HomeSearchPage(null, null, null, false);
                    this.ContextPage.BindingContext = this.OwnedViewModel;

                    //Subscribe page event
                    this.ContextPage.RaiseBackButtonPressed += this.OnRaiseBackButtonPressed;
                    this.ContextPage.RaiseSearchMedicationsByName += this.OnRaiseSearchMedicationsByName;
                    this.ContextPage.RaiseMedicationsByType += this.OnRaiseSearchMedicationsByType;
                    this.ContextPage.RaiseMedicationsByMolecola += this.OnRaiseSearchMedicationsByMolecola;

                    //Esegui la push in prima persona
                    Application.Current.MainPage = this.ContextPage;

                    if(isFirstStatusAppWorkflow && !isInternetConnectionReachable)
                    {
                        this.ContextPage.DisplayAlertNetworkConnection();
                    }

                    return;
                });
            }    
        }

        /// <summary>
        /// Handles the entry field is focused.
        /// </summary>
        private void HandleEntryFieldIsFocused()
        {
            // ContextPage is null before the first page is built and after Dispose, so a focus
            // change arriving then is ignored.
            if(!object.ReferenceEquals(this.ContextPage, null))
            {
                // The page is told about focus as a whole: focused while any of the three fields
                // has focus, unfocused only when none has. The else-if test is the exact negation
                // of the first, so one of the two page calls always runs when a page exists.
                if(this.OwnedViewModel.SearchMedicationByNameIsFocused || this.OwnedViewModel.SearchMedicationByTypeIsFocused || this.OwnedViewModel.SearchMedicationByMoleculeIsFocused)
                {
                    //Raise page event
                    this.ContextPage.OnRaiseEntryFocused();
                }
                else if (!this.OwnedViewModel.SearchMedicationByNameIsFocused && !this.OwnedViewModel.SearchMedicationByTypeIsFocused && !this.OwnedViewModel.SearchMedicationByMoleculeIsFocused)
                {
                    //Raise page event
                    this.ContextPage.OnRaiseEntryUnfocused();
                }

            }
        }

        /// <summary>
        /// Resumes the context.
        /// </summary>
        public void ResumeContext()
        {
            // Shows the page kept from the last EnterContext again, without rebuilding it or
            // rebinding commands. It relies on ExitContext and Dispose not having run since then.
            Application.Current.MainPage = this.ContextPage;
        }

        /// <summary>
        /// Exits the context.
        /// </summary>
        public void ExitContext()
        {
            // Clearing the commands stops the page's bindings from reaching this manager's
            // handlers once another screen has taken over; EnterContext creates fresh ones next
            // time. The search texts are left as they are, so the asynchronous search handlers can
            // still read them after this runs.
            this.OwnedViewModel.GoToBookmarksPageCommand = null;
            this.OwnedViewModel.GoToFarmaWorldPageCommand= null;
            this.OwnedViewModel.GoToSearchPageCommand = null;
            this.OwnedViewModel.GoToUserNotesPageCommand = null;
            this.OwnedViewModel.GoToUserProfilePageCommand = null;
            this.OwnedViewModel.ShowDispatchContextCommand = null;
            this.OwnedViewModel.GoDirectlyToHome = null;
            this.OwnedViewModel.SearchMedicationByNameIsFocusedCommand = null;
            this.OwnedViewModel.SearchMedicationByTypeIsFocusedCommand = null;
            this.OwnedViewModel.SearchMedicationByMoleculeIsFocusedCommand = null;

            //Unsubscribe page events
            this.ContextPage.RaiseSearchMedicationsByName -= this.OnRaiseSearchMedicationsByName;
            // ContextPage is dereferenced without a null check, so this must follow an
            // EnterContext whose page has already been built and must come before Dispose.
            this.ContextPage.RaiseMedicationsByType -= this.OnRaiseSearchMedicationsByType;
            this.ContextPage.RaiseMedicationsByMolecola -= this.OnRaiseSearchMedicationsByMolecola;

            //Unsubscribe page event
            this.ContextPage.RaiseBackButtonPressed -= this.OnRaiseBackButtonPressed;

        }

        /// <summary>
        /// Handles the show dispatch context.
        /// </summary>
        private void HandleShowDispatchContext()
        {
            // Hands control to the dispatch screen and records the home page as the place its back
            // navigation returns to. Unlike the other handlers that leave the page, this one calls
            // neither ExitContext nor Dispose, so the page's commands and events stay wired.
            DispatchManager.Instance.BackContext = Settings.Context.HomePage;
            // Every search on this page sets HomePage as the Android back context, whichever
            // field was used.
            DispatchManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
            DispatchManager.Instance.EnterContext();

        }

        /// <summary>
        /// Handles the go to search page.
        /// </summary>
        private void HandleGoToSearchPage()
        {
            // Leaving and re-entering through Instance rebuilds the page from scratch with empty
            // search texts. The cached autocomplete lists survive Dispose, so on non-Apple devices
            // the rebuild is synchronous once all three are loaded.
            this.ExitContext();
            this.Dispose();

            //First entry for push and gestion of main page
            Instance.EnterContext();
        }

        /// <summary>
        /// Handles the go to user profile page.
        /// </summary>
        private void HandleGoToUserProfilePage()
        {
            // Here the next manager is entered before Dispose, the reverse of the search and home
            // handlers. Dispose only clears this manager's page reference, after ExitContext has
            // already detached it.
            this.ExitContext();
            UserProfileManager.Instance.EnterContext();
            this.Dispose();
        }

        /// <summary>
        /// Handles the go to user notes page.
        /// </summary>
        private void HandleGoToUserNotesPage()
        {
            //Raise page event.
            this.ContextPage.DisplayPremiumVersionRequired();

        }

        /// <summary>
        /// Handles the go to bookmarks page.
        /// </summary>
        private void HandleGoToBookmarksPage()
        {
            //Raise page event.
            this.ContextPage.DisplayPremiumVersionRequired();

        }

        /// <summary>
        /// Handles the go to farma world page.
        /// </summary>
        private void HandleGoToFarmaWorldPage()
        {
            // Same order as the user profile handler: detach, let the other manager take the main
            // page, then drop the page reference.
            this.ExitContext();
            FarmaWorldManager.Instance.EnterContext();
            this.Dispose();
        }

        /// <summary>
        /// Handles the go directly to home.
        /// </summary>
        private void HandleGoDirectlyToHome()
        {
            // Works like HandleGoToSearchPage: the page is rebuilt by leaving and re-entering with
            // default arguments, so the network alert is not shown again.
            this.ExitContext();
            this.Dispose();

            //First entry for push and gestion of main page
            Instance.EnterContext();
        }

        /// <summary>
        /// Ons the raise back button pressed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void OnRaiseBackButtonPressed(object sender, EventArgs e)
        {
            // A back press is only used as an unfocus request. If any search field has focus the
            // page is asked to unfocus it; otherwise this handler does nothing.
            if(!object.ReferenceEquals(this.ContextPage, null))
            {
                if(this.OwnedViewModel.SearchMedicationByMoleculeIsFocused || this.OwnedViewModel.SearchMedicationByNameIsFocused || this.OwnedViewModel.SearchMedicationByTypeIsFocused)
                {
                    //Raise page event
                    this.ContextPage.UnfocusInputElement();
                }
            }
        }

        /// <summary>
        /// Ons the raise search by name medication event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void OnRaiseSearchMedicationsByName(object sender, EventArgs e)
        {
            // An empty text is turned into null before searching, and that null is also what gets
            // passed on to the next manager. A null text stays null, and any other text is used as
            // typed.
            if(!object.ReferenceEquals(this.OwnedViewModel.TextForSearchByName, null))
            {
                if(this.OwnedViewModel.TextForSearchByName.Equals(string.Empty))
                {
                    this.OwnedViewModel.TextForSearchByName = null;
                }
            }

            // The continuation may run off the UI thread, so each branch marshals its screen
            // change with BeginInvokeOnMainThread. A faulted task or a null list would throw
            // inside the continuation, and no screen change would happen.
            FarmacoProvider.Instance.RetrieveMedicationsByName(this.OwnedViewModel.TextForSearchByName).ContinueWith(result => 
            {
                List<Farmaco> farmacoResult = result.Result;

                // The match count picks the next screen. 0 opens the medications list with no
                // items and the search text, 1 opens that medication's detail directly, and more
                // than 1 opens the list with all of them. Count cannot be negative, so every
                // non-null result reaches one branch.
                if(farmacoResult.Count == 0)
                {
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        // disposes resources
                        this.ExitContext();

                        // Enables MedicationsManager context
                        MedicationsManager.Instance.BackContext = Settings.Context.HomePage;
                        MedicationsManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                        // In every branch ExitContext runs before the next manager enters and
                        // Dispose runs after it. The text is read from the view model at this
                        // point and is still set, because ExitContext leaves the texts alone.
                        MedicationsManager.Instance.EnterContext(null, this.OwnedViewModel.TextForSearchByName, false);
                        this.Dispose();
                    });
                }
                else if(farmacoResult.Count == 1)
                {
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        // disposes resources
                        this.ExitContext();

                        // Enables the MedicationDetailManager context
                        MedicationDetailManager.Instance.BackContext = Settings.Context.HomePage;
                        MedicationDetailManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                        // With exactly one match the list screen is skipped and the item is handed
                        // straight to the detail manager.
                        MedicationDetailManager.Instance.EnterContext(farmacoResult[0]);
                        this.Dispose();
                    });
                }
                else if(farmacoResult.Count > 1)
                {
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        // disposes resources
                        this.ExitContext();

                        // Enables the MedicationsManager context
                        MedicationsManager.Instance.BackContext = Settings.Context.HomePage;
                        MedicationsManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                        MedicationsManager.Instance.EnterContext(farmacoResult, this.OwnedViewModel.TextForSearchByName, false);
                        this.Dispose();
                    });
                }

                return;
            });

        }

        /// <summary>
        /// Ons the raise search medications by type.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void OnRaiseSearchMedicationsByType(object sender, EventArgs e)
        {
            // Same empty-to-null rule as the name search, applied to the type text.
            if(!object.ReferenceEquals(this.OwnedViewModel.TextForSearchByType, null))
            {
                if(this.OwnedViewModel.TextForSearchByType.Equals(string.Empty))
                {
                    this.OwnedViewModel.TextForSearchByType = null;
                }
            }

            // The type search has two stages: first the medication types whose name contains the
            // text, then the medications of that type, but only when exactly one type matches.
            TipoFarmacoProvider.Instance.RetrieveTipoFarmacoThatContainsName(this.OwnedViewModel.TextForSearchByType).ContinueWith(result => 
            {
                List<TipoFarmaco> tipoFarmacoResult = result.Result;

                // When no type matches, the type collection screen opens with a null list and the
                // search text, so that screen receives the query but has nothing to show.
                if(tipoFarmacoResult.Count == 0)
                {
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        // disposes resources
                        this.ExitContext();

                        // Enables the TipoFarmacoCollectionManager context
                        TipoFarmacoCollectionManager.Instance.BackContext = Settings.Context.HomePage;
                        TipoFarmacoCollectionManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                        TipoFarmacoCollectionManager.Instance.EnterContext(null, this.OwnedViewModel.TextForSearchByType);
                        this.Dispose();
                    });
                    
                }
                else if(tipoFarmacoResult.Count == 1)
                {
                    // The second query uses the typed text, not the name of the single type found.
                    // For example, a fragment that matches one type name is sent unchanged to
                    // RetrieveMedicationsByType.
                    FarmacoProvider.Instance.RetrieveMedicationsByType(this.OwnedViewModel.TextForSearchByType).ContinueWith(medicationsResult => 
                    {
                        List<Farmaco> farmacoResult = medicationsResult.Result;

                        // From here the medication count is handled as in the name search: 0 and
                        // more than 1 go to the medications list, and 1 goes to the detail screen.
                        // A fault or null result in this inner task stops the chain without a
                        // screen change.
                        if(farmacoResult.Count == 0)
                        {
                            Device.BeginInvokeOnMainThread(() => 
                            {
                                // disposes resources
                                this.ExitContext();

                                // Enables the MedicationsManager context
                                MedicationsManager.Instance.BackContext = Settings.Context.HomePage;
                                MedicationsManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                                MedicationsManager.Instance.EnterContext(null, this.OwnedViewModel.TextForSearchByType, false);
                                this.Dispose();
                            });
                        }
                        else if(farmacoResult.Count == 1)
                        {
                            Device.BeginInvokeOnMainThread(() => 
                            {
                                // disposes resources
                                this.ExitContext();

                                // Enables the MedicationDetailManager context
                                MedicationDetailManager.Instance.BackContext = Settings.Context.HomePage;
                                MedicationDetailManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                                MedicationDetailManager.Instance.EnterContext(farmacoResult[0]);
                                this.Dispose();
                            });
                        }
                        else if(farmacoResult.Count > 1)
                        {
                            Device.BeginInvokeOnMainThread(() => 
                            {
                                // disposes resources
                                this.ExitContext();

                                // Enables the MedicationsManager context
                                MedicationsManager.Instance.BackContext = Settings.Context.HomePage;
                                MedicationsManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                                MedicationsManager.Instance.EnterContext(farmacoResult, this.OwnedViewModel.TextForSearchByType, false);
                                this.Dispose();
                            });
                        }

                        return;
                    });

                }
                else if(tipoFarmacoResult.Count > 1)
                {
                    // When several types match, the type collection screen opens with all of them,
                    // and no medication query is made.
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        // disposes resources
                        this.ExitContext();

                        // Enables the TipoFarmacoCollectionManager context
                        TipoFarmacoCollectionManager.Instance.BackContext = Settings.Context.HomePage;
                        TipoFarmacoCollectionManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                        TipoFarmacoCollectionManager.Instance.EnterContext(tipoFarmacoResult, this.OwnedViewModel.TextForSearchByType);
                        this.Dispose();
                    });

                }

                return;
            });
        }

        /// <summary>
        /// Ons the raise search medications by molecola.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void OnRaiseSearchMedicationsByMolecola(object sender, EventArgs e)
        {
            // Same empty-to-null rule, applied to the molecule text.
            if(!object.ReferenceEquals(this.OwnedViewModel.TextForSearchByMolecola, null))
            {
                if(this.OwnedViewModel.TextForSearchByMolecola.Equals(string.Empty))
                {
                    this.OwnedViewModel.TextForSearchByMolecola = null;
                }
            }

            // Follows the type search: it first finds the molecules whose name contains the text,
            // then queries medications only when exactly one molecule matches.
            MolecolaProvider.Instance.RetrieveMolecolaThatContainsName(this.OwnedViewModel.TextForSearchByMolecola).ContinueWith(result => 
            {
                List<Molecola> molecolaResult = result.Result;

                if(molecolaResult.Count == 0)
                {
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        // disposes resources
                        this.ExitContext();

                        // Enables the MolecolaCollectionManager context
                        MolecolaCollectionManager.Instance.BackContext = Settings.Context.HomePage;
                        MolecolaCollectionManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                        MolecolaCollectionManager.Instance.EnterContext(null, this.OwnedViewModel.TextForSearchByMolecola);
                        this.Dispose();
                    });
                }
                else if(molecolaResult.Count == 1)
                {
                    // As in the type search, the medications are requested with the typed text
                    // rather than the name of the molecule found.
                    FarmacoProvider.Instance.RetrieveMedicationsByMolecola(this.OwnedViewModel.TextForSearchByMolecola).ContinueWith(medicationsResult => 
                    {
                        List<Farmaco> farmacoResult = medicationsResult.Result;

                        if(farmacoResult.Count == 0)
                        {
                            Device.BeginInvokeOnMainThread(() => 
                            {
                                // disposes resources
                                this.ExitContext();

                                // Enables the MedicationsManager context
                                MedicationsManager.Instance.BackContext = Settings.Context.HomePage;
                                MedicationsManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                                // The zero-result case passes false and no molecule, so the list
                                // screen gets no molecule view model even though one molecule
                                // matched.
                                MedicationsManager.Instance.EnterContext(null, this.OwnedViewModel.TextForSearchByMolecola, false);
                                this.Dispose();
                            });
                        }
                        else if(farmacoResult.Count == 1)
                        {
                            Device.BeginInvokeOnMainThread(() => 
                            {
                                // disposes resources
                                this.ExitContext();

                                // Enables the MedicationDetailManager context
                                MedicationDetailManager.Instance.BackContext = Settings.Context.HomePage;
                                MedicationDetailManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                                MedicationDetailManager.Instance.EnterContext(farmacoResult[0]);
                                this.Dispose();
                            });
                        }
                        else if(farmacoResult.Count > 1)
                        {
                            Device.BeginInvokeOnMainThread(() => 
                            {
                                // disposes resources
                                this.ExitContext();

                                // Enables the MedicationsManager context
                                MedicationsManager.Instance.BackContext = Settings.Context.HomePage;
                                MedicationsManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                                // Only this branch builds a view model from the single matched
                                // molecule and passes true, so the medications list receives that
                                // molecule alongside several medications. With exactly one
                                // medication the detail screen opens instead, and the molecule is
                                // not passed on.
                                MolecolaTransformer transformer = new MolecolaTransformer();
                                MedicationsManager.Instance.EnterContext(farmacoResult, this.OwnedViewModel.TextForSearchByMolecola, true, transformer.TransformToViewModel(molecolaResult[0]));
                                this.Dispose();
                            });
                        }

                        return;
                    });
                }
                else if(molecolaResult.Count > 1)
                {
                    Device.BeginInvokeOnMainThread(() => 
                    {
                        // disposes resources
                        this.ExitContext();

                        // Enables the MolecolaCollectionManager context
                        MolecolaCollectionManager.Instance.BackContext = Settings.Context.HomePage;
                        MolecolaCollectionManager.Instance.AndroidBackContext = Settings.AndroidContext.HomePage;
                        // When several molecules match, the molecule collection screen opens with
                        // all of them, and no medication query is made, as in the type search.
                        MolecolaCollectionManager.Instance.EnterContext(molecolaResult, this.OwnedViewModel.TextForSearchByMolecola);
                        this.Dispose();
                    });
                }
                
                return;
            });
        }
        #endregion
    }
}
