/*
 * Runs the page for looking up drugs and ailments abroad: it resets a shared view model, binds
 * commands to it, builds a new page, and shows that page once the country names have loaded.
 * Button commands and page events all lead into SearchInFarmaWorld. That method checks the inputs
 * and runs one of three provider lookups. It writes the result text into the view model and opens
 * the matching popup on the main thread. EnterContext must run before ResumeContext or
 * ExitContext, because it creates the page they use. ExitContext detaches the handlers before
 * control moves to another manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaDor.Model;
using TorvaDor.Provider.Local;
using TorvaDor.Settings;
using TorvaDor.Transformer;
using TorvaDor.ViewModel;
using TorvaDor.Ux;
using Xamarin.Forms;
using XLabs.Platform.Services.Geolocation;
using XLabs.Ioc;
using TorvaDor.Walkthrough;
using System.Collections.ObjectModel;

namespace TorvaDor.Manager
{
	/// <summary>
	/// Holds one view model for its whole life and builds a new page on each entry; Instance gives
	/// the shared object.
	/// </summary>
	public class FarmaWorldManager
	{
        /// <summary>
        /// Backing field for Instance, created on first access.
        /// </summary>
        private static FarmaWorldManager _instance;

		/// <summary>
		/// Full Italian drug list, cached after the first time the selection list is opened; it
		/// stays null until then, and HandleFilterByNameCommand searches it.
		/// </summary>
		private ObservableCollection<VmFarmaWorldListItem> AllMedications;

		/// <summary>
		/// Replaced by every EnterContext; ResumeContext and ExitContext act on whichever page was
		/// built last.
		/// </summary>
		private FarmaWorldPage ContextPage { get; set; } 

		/// <summary>
		/// Created once in the constructor and reused on every entry, so text fields and results
		/// persist between visits except for what EnterContext resets.
		/// </summary>
		private TorvaDor.ViewModel.VmFarmaWorld OwnedViewModel { get; set; }

		/// <summary>
		/// Country names loaded by EnterContext; null until that load completes.
		/// </summary>
		private List<string> Paesi { get; set; }

        public static FarmaWorldManager Instance
        {
            get
            {
				return _instance ?? (_instance = new FarmaWorldManager());
            }
        }

        /// <summary>
        /// Only the view model is created here; commands, page and event wiring wait for
        /// EnterContext.
        /// </summary>
        public FarmaWorldManager()
        {
			OwnedViewModel = new VmFarmaWorld();
        }

		public void EnterContext()
		{
			// Country and ailment selections are replaced with an item whose Name is empty on
			// every entry, so SearchInFarmaWorld treats them as unset.
			if (object.ReferenceEquals(OwnedViewModel.PaeseInputText, null)) 
			{
				OwnedViewModel.PaeseInputText = new VmFarmaWorldListItem { Name = string.Empty };
			}
			else
			{
				OwnedViewModel.PaeseInputText = new VmFarmaWorldListItem { Name = string.Empty };
			}

			// The two drug text fields are only initialised when null, so text typed on an earlier
			// visit is kept; SelectedFarmaIta is not touched here either.
			if (object.ReferenceEquals(OwnedViewModel.FarmacoItaInputText, null)) 
			{
				OwnedViewModel.FarmacoItaInputText = string.Empty;
			}

			if (object.ReferenceEquals(OwnedViewModel.FarmacoEsteroInputText, null)) 
			{
				OwnedViewModel.FarmacoEsteroInputText = string.Empty;
			}

			if (object.ReferenceEquals(OwnedViewModel.DisturboInputText, null)) 
			{
				OwnedViewModel.DisturboInputText = new VmFarmaWorldListItem { Name = string.Empty };
			}
			else
			{
				OwnedViewModel.DisturboInputText = new VmFarmaWorldListItem { Name = string.Empty };
			}

			// The new page is built with its lists and popups closed.
			OwnedViewModel.PaeseListIsVisible = false;
			OwnedViewModel.DisturboListIsVisible = false;
			OwnedViewModel.FarmaciItaListIsVisible = false;
			OwnedViewModel.DisturboPopUpIsVisible = false;
			OwnedViewModel.FarmaWorldPopUpIsVisible = false;

			// Commands are created again on each entry because ExitContext sets most of them to
			// null.
			OwnedViewModel.GoToBookmarksPageCommand = new Command(HandleGoToBookmarksPage);
			OwnedViewModel.GoToFarmaWorldPageCommand = new Command(HandleGoToFarmaWorldPage);
			OwnedViewModel.GoToSearchPageCommand = new Command(HandleGoToSearchPage);
			OwnedViewModel.GoToUserNotesPageCommand = new Command(HandleGoToUserNotesPage);
			OwnedViewModel.GoToUserProfilePageCommand = new Command(HandleGoToUserProfilePage);

			OwnedViewModel.SearchInFarmaWorldCommand = new Command(HandleSearchInFarmaWorld);
			OwnedViewModel.SearchInFarmaWorldByFarmacoItaCommand = new Command(HandleSearchInFarmaWorldByFarmacoIta);
			OwnedViewModel.SearchInFarmaWorldByFarmacoEsteroCommand = new Command(HandleSearchInFarmaWorldByFarmacoEstero);
			OwnedViewModel.SearchInFarmaWorldByDisturboCommand = new Command(HandleSearchInFarmaWorldByDisturbo);
			OwnedViewModel.CloseInfoFarmaWorldCommand = new Command(HandleCloseInfoFarmaWorldCommand);
			OwnedViewModel.CloseInfoDisturboCommand = new Command(HandleCloseInfoDisturboCommand);

			OwnedViewModel.ShowPaeseListSelectionCommand = new Command(HandleShowPaeseListSelectionCommand);
			OwnedViewModel.HidePaeseListSelectionCommand = new Command(HandleHidePaeseListSelectionCommand);
			OwnedViewModel.ShowDisturboListSelectionCommand = new Command(HandleShowDisturboListSelectionCommand);
			OwnedViewModel.HideDisturboListSelectionCommand = new Command(HandleHideDisturboListSelectionCommand);
			OwnedViewModel.ShowDispatchContextCommand = new Command(HandleShowDispatchContext);
			OwnedViewModel.GoDirectlyToHome = new Command(HandleGoDirectlyToHome);

			OwnedViewModel.FilterByNameCommand = new Command(HandleFilterByNameCommand);
			OwnedViewModel.SelectedFarmaItaCommand = new Command(HandleSelectedFarmaItaCommand);
			OwnedViewModel.ShowFarmaciItaSelectionListCommand = new Command(HandleShowFarmaciItaSelectionListCommand);

            // A new page is built on each entry and bound to the same view model, so bindings pick
            // up the values reset above.
            ContextPage = new FarmaWorldPage { BindingContext = OwnedViewModel };

			// Page events lead to the same search as the commands; ExitContext removes these
			// subscriptions.
			ContextPage.RaiseSearchInFarmaWorld += OnRaiseSearchInFarmaWorld;
			ContextPage.RaiseSearchInFarmaWorldByFarmacoIta += OnRaiseSearchInFarmaWorldByFarmacoIta;
			ContextPage.RaiseSearchInFarmaWorldByFarmacoEstero += OnRaiseSearchInFarmaWorldByFarmacoEstero;
			ContextPage.RaiseSearchInFarmaWorldByDisturbo += OnRaiseSearchInFarmaWorldByDisturbo;
			ContextPage.RaiseBackButtonPressed += OnRaiseBackButtonPressed;

			// The continuation may run off the UI thread, so only the MainPage swap is posted to
			// the main thread. Paesi is assigned before the page appears. If the load task faults,
			// reading Result throws and MainPage is not switched.
			PaeseLocalProvider.Instance.RetrieveStringCollectionPaesi ().ContinueWith (result => {
				Paesi = result.Result;
				Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
					{
						Xamarin.Forms.Application.Current.MainPage = ContextPage;
					});
			});
		}

		/// <summary>
		/// Each press closes one layer only, in priority order: country list, ailment list, Italian
		/// drug list, focused drug field, ailment popup, drug popup. If nothing is open, nothing
		/// happens.
		/// </summary>
		private void OnRaiseBackButtonPressed (object sender, EventArgs e)
		{
			if (OwnedViewModel.PaeseListIsVisible) 
			{
				ContextPage.HidePaeseSelectionList ();
			}
			else if (OwnedViewModel.DisturboListIsVisible) 
			{
				ContextPage.HideDisturboSelectionList ();
			}
			else if (OwnedViewModel.FarmaciItaListIsVisible) 
			{
				ContextPage.HideFarmaciItaSelectionList ();
			}
			else if (OwnedViewModel.FarmacoEsteroIsFocused || OwnedViewModel.FarmacoItaIsFocused) 
			{
				ContextPage.UnfocusObject ();
			}
			else if (OwnedViewModel.DisturboPopUpIsVisible) 
			{
				ContextPage.HideInfoDisturbo ();
			}
			else if (OwnedViewModel.FarmaWorldPopUpIsVisible) 
			{
				ContextPage.HideInfoFarmaWorld ();
			}
		}

		/// <summary>
		/// The first call loads all medications and opens the list once the load completes; later
		/// calls reuse the cached AllMedications and open the list at once.
		/// </summary>
		private void HandleShowFarmaciItaSelectionListCommand ()
		{
			if (object.ReferenceEquals (null, AllMedications)) 
			{
				FarmacoProvider.Instance.RetrieveAllMedications ().ContinueWith (result => {
					AllMedications = new ObservableCollection<VmFarmaWorldListItem> (result.Result);
					Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
						{
							ContextPage.ShowFarmaciItaSelectionList();
						});
				});
			}
			else
			{
				ContextPage.ShowFarmaciItaSelectionList ();
			}
		}

		/// <summary>
		/// Rebuilds FarmaciItaFiltrati from the cache with a case-insensitive substring match. For
		/// example, the filter "asp" matches a name "Aspirina", because both sides are lowercased
		/// first.
		/// </summary>
		private void HandleFilterByNameCommand ()
		{
			OwnedViewModel.FarmaciItaFiltrati.Clear ();
			// A null filter, or one that is the same reference as string.Empty, leaves the
			// filtered list cleared.
			if (!object.ReferenceEquals (null, OwnedViewModel.FilterByName) && !object.ReferenceEquals (string.Empty, OwnedViewModel.FilterByName)) 
			{
				// Caps the visible results at 500 items. The full match list is still built first,
				// and items beyond the cap are skipped.
				int maxLength = 500;
				List<VmFarmaWorldListItem> filteredEnumerable = AllMedications.Where (s => s.Name.ToLower ().Contains (OwnedViewModel.FilterByName.ToLower ())).ToList ();
				foreach (VmFarmaWorldListItem item in filteredEnumerable)
				{
					if (OwnedViewModel.FarmaciItaFiltrati.Count < maxLength) 
					{
						OwnedViewModel.FarmaciItaFiltrati.Add (item);
					}
				}
			}
		}

		/// <summary>
		/// Only closes the list; the chosen drug is read later through SelectedFarmaIta in
		/// SearchInFarmaWorld.
		/// </summary>
		private void HandleSelectedFarmaItaCommand ()
		{
			ContextPage.HideFarmaciItaSelectionList ();
		}

		/// <summary>
		/// ExitContext runs first so this page stops handling events before the home page takes
		/// over.
		/// </summary>
		private void HandleGoDirectlyToHome ()
		{
			this.ExitContext();

			SearchHomeManager.Instance.EnterContext(false, true);
		}

		/// <summary>
		/// Shows the page built by the last EnterContext without rebinding anything, so
		/// EnterContext must have run before.
		/// </summary>
		public void ResumeContext()
		{
			Xamarin.Forms.Application.Current.MainPage = ContextPage;
		}

		/// <summary>
		/// Clears the navigation, field-search and list commands and unsubscribes the page events.
		/// The page and view model are kept, so ResumeContext can show them again.
		/// </summary>
		public void ExitContext()
		{
			OwnedViewModel.GoToBookmarksPageCommand = null;
			OwnedViewModel.GoToFarmaWorldPageCommand = null;
			OwnedViewModel.GoToSearchPageCommand = null;
			OwnedViewModel.GoToUserNotesPageCommand = null;
			OwnedViewModel.GoToUserProfilePageCommand = null;

			OwnedViewModel.SearchInFarmaWorldByFarmacoItaCommand = null;
			OwnedViewModel.SearchInFarmaWorldByFarmacoEsteroCommand = null;
			OwnedViewModel.SearchInFarmaWorldByDisturboCommand = null;
			OwnedViewModel.CloseInfoFarmaWorldCommand = null;

			OwnedViewModel.ShowPaeseListSelectionCommand = null;
			OwnedViewModel.HidePaeseListSelectionCommand = null;
			OwnedViewModel.ShowDisturboListSelectionCommand = null;
			OwnedViewModel.HideDisturboListSelectionCommand = null;
			OwnedViewModel.ShowDispatchContextCommand = null;
			OwnedViewModel.GoDirectlyToHome = null;

			OwnedViewModel.FilterByNameCommand = null;
			OwnedViewModel.SelectedFarmaItaCommand = null;
			OwnedViewModel.ShowFarmaciItaSelectionListCommand = null;

			// Unsubscribing stops this page from calling into the manager once another context is
			// active.
			ContextPage.RaiseSearchInFarmaWorld -= OnRaiseSearchInFarmaWorld;
			ContextPage.RaiseSearchInFarmaWorldByFarmacoIta -= OnRaiseSearchInFarmaWorldByFarmacoIta;
			ContextPage.RaiseSearchInFarmaWorldByFarmacoEstero -= OnRaiseSearchInFarmaWorldByFarmacoEstero;
			ContextPage.RaiseSearchInFarmaWorldByDisturbo -= OnRaiseSearchInFarmaWorldByDisturbo;
			ContextPage.RaiseBackButtonPressed -= OnRaiseBackButtonPressed;
		}

		/// <summary>
		/// Shows the country list only when the names have loaded and there is at least one. A null
		/// list (not loaded yet) and an empty list both show the empty-country notice.
		/// </summary>
		private void HandleShowPaeseListSelectionCommand ()
		{
			if (!object.ReferenceEquals (Paesi, null)) 
			{
				if (Paesi.Count > 0) 
				{
					ContextPage.ShowPaeseSelectionList (Paesi);
				}
				else
				{
					ContextPage.DisplayCountryEmpty ();
				}
			}
			else
			{
				ContextPage.DisplayCountryEmpty ();
			}
		}

		private void HandleHidePaeseListSelectionCommand ()
		{
			ContextPage.HidePaeseSelectionList ();
		}

		/// <summary>
		/// Fetches the ailments on every call, with no cache, and passes only their Italian names
		/// to the page; the page call is posted to the main thread.
		/// </summary>
		private void HandleShowDisturboListSelectionCommand ()
		{
			DisturboProvider.Instance.RetrieveDisturbi().ContinueWith(result =>
				{
					List<Disturbo> disturbi = result.Result;
					List<string> items = disturbi.Select(s => s.disturboIta).ToList();

					Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
						{
							ContextPage.ShowDisturboSelectionList(items);
						});
				});
		}

		private void HandleHideDisturboListSelectionCommand ()
		{
			ContextPage.HideDisturboSelectionList ();
		}

		/// <summary>
		/// Records this page as the return target for both back contexts before opening the
		/// dispatch page. ExitContext is not called, so this page's handlers stay subscribed.
		/// </summary>
		private void HandleShowDispatchContext ()
		{
			DispatchManager.Instance.BackContext = Settings.Settings.Context.FarmaWorldPage;
			DispatchManager.Instance.AndroidBackContext = Settings.Settings.AndroidContext.FarmaWorldPage;
			DispatchManager.Instance.EnterContext ();
		}

		private void HandleCloseInfoFarmaWorldCommand ()
		{
			ContextPage.HideInfoFarmaWorld ();
		}

		private void HandleCloseInfoDisturboCommand ()
		{
			ContextPage.HideInfoDisturbo ();
		}

		/// <summary>
		/// Each field-specific command runs the same search; which lookup runs depends on the field
		/// contents, not on which trigger fired.
		/// </summary>
		private void HandleSearchInFarmaWorld()
		{
			SearchInFarmaWorld ();
		}

		private void HandleSearchInFarmaWorldByFarmacoIta ()
		{
			SearchInFarmaWorld ();
		}

		private void HandleSearchInFarmaWorldByFarmacoEstero ()
		{
			SearchInFarmaWorld ();
		}

		private void HandleSearchInFarmaWorldByDisturbo ()
		{
			SearchInFarmaWorld ();
		}

		/// <summary>
		/// The page events behave the same as the commands above.
		/// </summary>
		private void OnRaiseSearchInFarmaWorld(object sender, EventArgs e)
		{
			SearchInFarmaWorld ();
		}

		private void OnRaiseSearchInFarmaWorldByFarmacoIta(object sender, EventArgs e)
		{
			SearchInFarmaWorld ();
		}

		private void OnRaiseSearchInFarmaWorldByFarmacoEstero(object sender, EventArgs e)
		{
			SearchInFarmaWorld ();
		}

		private void OnRaiseSearchInFarmaWorldByDisturbo(object sender, EventArgs e)
		{
			SearchInFarmaWorld ();
		}

		/// <summary>
		/// A country is required. Then only the first filled criterion is used, in this order:
		/// selected Italian drug, foreign drug text, ailment. For example, with country "Francia",
		/// a selected Italian drug and foreign text both set, only the Italian drug lookup runs.
		/// </summary>
		private void SearchInFarmaWorld()
		{
			string messageError = string.Empty;
			// Created here and captured by the continuations below.
			FarmaWorldTransformer xfm = new FarmaWorldTransformer ();

			// The Italian drug counts as set when an item is selected, not by its text field; the
			// other criteria count when their text is non-empty.
			bool userSetCountry = OwnedViewModel.PaeseInputText != null ? OwnedViewModel.PaeseInputText.Name != string.Empty : false;
			bool searchByDisturbi = OwnedViewModel.DisturboInputText != null ? OwnedViewModel.DisturboInputText.Name != string.Empty : false;
			bool searchByFarmacoEstero = OwnedViewModel.FarmacoEsteroInputText != null ? OwnedViewModel.FarmacoEsteroInputText != string.Empty : false;
			bool searchByFarmacoItaliano = OwnedViewModel.SelectedFarmaIta != null;

			if (userSetCountry) 
			{
				if (!searchByDisturbi && !searchByFarmacoItaliano && !searchByFarmacoEstero) 
				{
					// This branch runs on the caller's thread, so the page is updated directly
					// without posting.
					messageError = "Inserisci un valore in almeno uno degli altri campi (Farmaco Italiano, Farmaco Estero o Disturbo).";
					ContextPage.MessageError.Text = messageError;
					ContextPage.MessageError.IsVisible = true;
				}
				// SearchByFarmacoItaliano
				else if (searchByFarmacoItaliano)
				{
					// Any earlier error is cleared before the lookup starts, so a stale message
					// does not stay visible during the search.
					ContextPage.MessageError.Text = string.Empty;
					ContextPage.MessageError.IsVisible = false;

					// Result properties are set inside the continuation, off the UI thread; only
					// the page calls are posted to the main thread.
					FarmaWorldProvider.Instance.RetrieveInfoFarmaWorldByNomeFarmacoIta(OwnedViewModel.SelectedFarmaIta.Name).ContinueWith(result => {
						FarmaWorld farmaWorld = result.Result;
						// An id greater than -1 means a record was found; otherwise a no-result
						// message is shown.
						if (farmaWorld.id > -1) 
						{
							// For an unknown country, InputPaeseToEnum posts its own notice, and
							// this branch shows nothing more.
							if (InputPaeseToEnum(OwnedViewModel.PaeseInputText.Name) != Settings.Settings.Paesi.NotImplemented) 
							{
								VmFarmaWorld vmFarmaWorld = xfm.TransformToViewModel(farmaWorld, InputPaeseToEnum(OwnedViewModel.PaeseInputText.Name));
								// With drug "X" and country "Francia", the title becomes "X in
								// Francia".
								OwnedViewModel.TitleRisultatoFarmaco = OwnedViewModel.SelectedFarmaIta.Name + " in " + OwnedViewModel.PaeseInputText.Name;
                                OwnedViewModel.RisultatoFarmaco = OwnedViewModel.SelectedFarmaIta.Name + " contiene " + vmFarmaWorld.NomeMolecolaIta + " che in " + OwnedViewModel.PaeseInputText.Name + " si scrive " + vmFarmaWorld.NomeMolecolaEstero + "\nI farmaci in " + OwnedViewModel.PaeseInputText.Name + " che contengono " + vmFarmaWorld.NomeMolecolaIta + " (" + vmFarmaWorld.NomeMolecolaEstero + ") sono: \n" + vmFarmaWorld.NomeFarmacoEstero;
								Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
									{
										// BuildInfoFarmaWorld runs before ShowInfoFarmaWorld, so
										// the popup is filled with the values just set on the view
										// model.
										ContextPage.BuildInfoFarmaWorld();
										ContextPage.ShowInfoFarmaWorld();
									});
							}
							else
							{
								// error on input field Paese
							}
						}
						else
						{
							messageError = "La ricerca non ha prodotto nessun risultato";
							Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
								{
									ContextPage.MessageError.Text = messageError;
									ContextPage.MessageError.IsVisible = true;
								});
						}
					});
				}
				// SearchByFarmacoEstero
				else if (searchByFarmacoEstero)
				{
					ContextPage.MessageError.Text = string.Empty;
					ContextPage.MessageError.IsVisible = false;

					// Here the country is checked before the lookup, whereas the Italian-drug
					// branch checks it after the lookup has returned.
					if (InputPaeseToEnum(OwnedViewModel.PaeseInputText.Name) != Settings.Settings.Paesi.NotImplemented) 
					{
						// The free text the user typed is passed as it stands, together with the
						// country enum.
						FarmaWorldProvider.Instance.RetrieveInfoFarmaWorldByNomeFarmacoEstero(OwnedViewModel.FarmacoEsteroInputText, InputPaeseToEnum(OwnedViewModel.PaeseInputText.Name)).ContinueWith(result => {
							FarmaWorld farmaWorld = result.Result;
							if (farmaWorld.id > -1) 
							{
								VmFarmaWorld vmFarmaWorld = xfm.TransformToViewModel(farmaWorld, InputPaeseToEnum(OwnedViewModel.PaeseInputText.Name));
								OwnedViewModel.TitleRisultatoFarmaco = OwnedViewModel.FarmacoEsteroInputText + " in " + OwnedViewModel.PaeseInputText.Name;
								// Italy's name in the text comes from the enum's ToString, so it
								// reads "Italia".
								OwnedViewModel.RisultatoFarmaco = OwnedViewModel.FarmacoEsteroInputText + " è un farmaco commercializzato in " + OwnedViewModel.PaeseInputText.Name + " che contiene " + vmFarmaWorld.NomeMolecolaEstero + " che in " + Settings.Settings.Paesi.Italia.ToString() + " si scrive " + vmFarmaWorld.NomeMolecolaIta + "\nI farmaci in " + Settings.Settings.Paesi.Italia.ToString() + " che contengono " + vmFarmaWorld.NomeMolecolaEstero + " (" + vmFarmaWorld.NomeMolecolaIta + ") sono: \n" + vmFarmaWorld.NomeFarmacoIta;
								Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
									{
										ContextPage.BuildInfoFarmaWorld();
										ContextPage.ShowInfoFarmaWorld();
									});
							}
							else
							{
								messageError = "La ricerca non ha prodotto nessun risultato";
								Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
									{
										ContextPage.MessageError.Text = messageError;
										ContextPage.MessageError.IsVisible = true;
									});
							}
						});
					}
					else
					{
						// error on input field Paese
					}
				}
				// SearchByDisturbi
				else if (searchByDisturbi)
				{
					ContextPage.MessageError.Text = string.Empty;
					ContextPage.MessageError.IsVisible = false;

					DisturboTransformer xfmD = new DisturboTransformer();

					// Looks up the ailment by the Italian name chosen from the list.
					DisturboProvider.Instance.RetrieveDisturboByIta(OwnedViewModel.DisturboInputText.Name).ContinueWith(result => {
						Disturbo disturbo = result.Result;
						if (disturbo.id > -1) 
						{
							if (InputPaeseToEnum(OwnedViewModel.PaeseInputText.Name) != Settings.Settings.Paesi.NotImplemented) 
							{
								// The transformer returns a VmFarmaWorld, and only the two ailment
								// names are copied into the shared view model.
								VmFarmaWorld vmDisturbo = xfmD.TransformToViewModel(disturbo, InputPaeseToEnum(OwnedViewModel.PaeseInputText.Name));
								OwnedViewModel.DisturboIta = vmDisturbo.DisturboIta;
								OwnedViewModel.DisturboEstero = vmDisturbo.DisturboEstero;
								Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
									{
										ContextPage.BuildInfoDisturbo();
										ContextPage.ShowInfoDisturbo();
									});
							}
							else
							{
								// error on input field Paese
							}
						}
						else
						{
							messageError = "La ricerca non ha prodotto nessun risultato";
							Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
								{
									ContextPage.MessageError.Text = messageError;
									ContextPage.MessageError.IsVisible = true;
								});
						}
					});
				}
			}
			else
			{
				// With no country, the message also asks for another field when all three criteria
				// are empty.
				messageError = "Specifica un paese.";
				if (!searchByDisturbi && !searchByFarmacoItaliano && !searchByFarmacoEstero) 
				{
					messageError = "Specifica un paese ed inserisci un valore in uno degli altri campi (Farmaco Italiano, Farmaco Estero o Disturbo).";
				}
				ContextPage.MessageError.Text = messageError;
				ContextPage.MessageError.IsVisible = true;
			}
		}

		/// <summary>
		/// Matches the Italian country names exactly, ignoring case. For example, "Gran Bretagna"
		/// and "gran bretagna" both give Gran_Bretagna, but "Inghilterra" gives NotImplemented. The notice for
		/// an unknown name is posted to the main thread, so the background continuations in
		/// SearchInFarmaWorld can call this.
		/// </summary>
		private Settings.Settings.Paesi InputPaeseToEnum(string paese)
		{
			Settings.Settings.Paesi paeseEnum = Settings.Settings.Paesi.Italia;
			// paese must not be null; lowercasing gives the case-insensitive match.
			switch (paese.ToLower()) 
			{
				case "italia":
					paeseEnum = Settings.Settings.Paesi.Italia;
					break;
				case "usa":
					paeseEnum = Settings.Settings.Paesi.Usa;
					break;
				case "francia":
					paeseEnum = Settings.Settings.Paesi.Francia;
					break;
				case "germania":
					paeseEnum = Settings.Settings.Paesi.Germania;
					break;
				case "gran bretagna":
					paeseEnum = Settings.Settings.Paesi.Gran_Bretagna;
					break;
				case "spagna":
					paeseEnum = Settings.Settings.Paesi.Spagna;
					break;
				case "russia":
					paeseEnum = Settings.Settings.Paesi.Russia;
					break;
				case "turchia":
					paeseEnum = Settings.Settings.Paesi.Turchia;
					break;
				case "cuba":
					paeseEnum = Settings.Settings.Paesi.Cuba;
					break;
				// Unknown names post the notice on every call, and callers may call this more than
				// once for the same name.
				default:
					paeseEnum = Settings.Settings.Paesi.NotImplemented;
					Xamarin.Forms.Device.BeginInvokeOnMainThread(() => {
						ContextPage.DisplayCountryNotImplemented();
					});
					break;
			}

			return paeseEnum;
		}

		private void HandleGoToSearchPage()
		{
			this.ExitContext();

			SearchHomeManager.Instance.EnterContext(false, true);
		}

		private void HandleGoToUserProfilePage()
		{
			this.ExitContext();

			UserProfileManager.Instance.EnterContext();
		}

		/// <summary>
		/// Notes and bookmarks only show the premium notice; the page does not change.
		/// </summary>
		private void HandleGoToUserNotesPage()
		{
			ContextPage.DisplayPremiumVersionRequired();
		}

		private void HandleGoToBookmarksPage()
		{
			ContextPage.DisplayPremiumVersionRequired();
		}

		/// <summary>
		/// Selecting this page again rebuilds it: ExitContext detaches the old page, and
		/// EnterContext resets the inputs and builds a new page.
		/// </summary>
		private void HandleGoToFarmaWorldPage()
		{
			this.ExitContext();

			Instance.EnterContext();
		}
	}
}
