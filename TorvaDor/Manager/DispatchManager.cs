/*
 * Runs the dispatch screen. A single lazily created instance keeps one view model, and
 * EnterContext wires that view model's commands to the handlers here, builds a new DispatchPage
 * bound to it and makes that page the application's main page. ExitContext undoes that wiring, and
 * it runs before control passes to another manager: either to resume the screen recorded in
 * BackContext or AndroidBackContext, or to leave that screen as well and start a sync. The back
 * button first closes whichever overlay is visible, and leaves the screen only when none is. The
 * instruction viewer pages through numbered images and dims the arrow at either end.
 */
using System;
using TorvaDor.Model;
using TorvaDor.Service.Core;
using TorvaDor.Provider.Local;
using Xamarin.Forms;
using TorvaDor.Settings;
using XLabs.Ioc;
using XLabs.Platform.Services;
using TorvaDor.Controls;
namespace TorvaDor.Manager
{
	public class DispatchManager
	{
		/// <summary>
		/// Created on the first read of Instance, then reused, so later EnterContext calls bind the
		/// same view model again.
		/// </summary>
		private static DispatchManager _instance;

		public DispatchManager ()
		{
			// The view model is built once per instance, so values set on it, such as arrow
			// opacities and credit fields, persist across leaving and re-entering the screen.
			this.OwnedViewModel = new TorvaDor.ViewModel.VmDispatch();
		}

		public static DispatchManager Instance {
			get {
				return _instance ?? (_instance = new DispatchManager ());
			}
		}

		/// <summary>
		/// Replaced by each EnterContext call; every handler below dereferences it, so they rely on
		/// EnterContext having run first.
		/// </summary>
		private DispatchPage ContextPage { get; set; }

		private TorvaDor.ViewModel.VmDispatch OwnedViewModel { get; set; }

		/// <summary>
		/// BackContext picks the destination for the close and sync commands, while
		/// AndroidBackContext picks where the hardware back button returns.
		/// </summary>
		public Settings.Settings.Context BackContext { get; set; }

		public Settings.Settings.AndroidContext AndroidBackContext { get;set; } 

		/// <summary>
		/// The 1-based index of the instruction image on screen, kept between 1 and
		/// NumberOfItemsInInstruction by the navigation handlers; index 3 shows "i3.jpg".
		/// </summary>
		private int CurrentItemInstruction { get; set; }


		/// <summary>
		/// The commands are assigned before the page is created and bound, so the page sees them
		/// when its binding is first applied.
		/// </summary>
		public void EnterContext(){
			this.OwnedViewModel.CloseDispatchContextCommand = new Command (HandleCloseDispatchContext);
			this.OwnedViewModel.GoToSyncPageCommand = new Command (HandleGoToSyncPageCommand);
			this.OwnedViewModel.GoToCreditsPageCommand = new Command (HandleGoToCreditsPageCommand);
			this.OwnedViewModel.ShowInstructionPageCommand = new Command (HandleShowInstructionPageCommand);
			this.OwnedViewModel.HideInstructionPageCommand = new Command (HandleHideInstructionPageCommand);
			this.OwnedViewModel.ShowPrevInstructionItemCommand = new Command (HandleShowPrevInstructionItemCommand);
			this.OwnedViewModel.ShowNextInstructionItemCommand = new Command (HandleShowNextInstructionItemCommand);
			this.ContextPage = new DispatchPage{
				BindingContext = this.OwnedViewModel
			};
			// Removed again in ExitContext, so this page stops routing back presses here once
			// another manager takes over.
			this.ContextPage.RaiseBackButtonPressed+= OnRaiseBackButtonPressed;
			Application.Current.MainPage = this.ContextPage;		
		}

		private void OnRaiseBackButtonPressed (object sender, EventArgs e)
		{
			// Overlays are checked in a fixed order (disclaimer, instructions, map, credits), and
			// each press hides only the first visible one.
			if (this.OwnedViewModel.DisclaimerIsVisible)
				this.ContextPage.HideDisclaimer ();
			else if (this.OwnedViewModel.IstruzioniIsVisible)
				this.ContextPage.HideIstruzioni ();
			else if (this.OwnedViewModel.MappaIsVisible)
				this.ContextPage.HideMappa ();
			else if (this.OwnedViewModel.VersionAndContactIsVisible)
				this.ContextPage.HideCredits ();
			else {
				// With no overlay open, the screen is left and the page named by
				// AndroidBackContext is resumed; any value not listed resumes nothing.
				this.ExitContext();
				switch (this.AndroidBackContext) {
				case Settings.Settings.AndroidContext.HomePage:
					SearchHomeManager.Instance.ResumeContext();
					break;
				case Settings.Settings.AndroidContext.ProfilePage:
					UserProfileManager.Instance.ResumeContext();
					break;
				case Settings.Settings.AndroidContext.NotesPage:
					NoteManager.Instance.ResumeContext();
					break;
				case Settings.Settings.AndroidContext.PreferitiPage:
					BookmarkManager.Instance.ResumeContext ();
					break;
				case Settings.Settings.AndroidContext.FarmaWorldPage:
					FarmaWorldManager.Instance.ResumeContext ();
					break;
				}	
			}
		}

		/// <summary>
		/// Always restarts at item 1, so the left arrow starts dimmed; with
		/// NumberOfItemsInInstruction = 5 the right arrow stays at full opacity, and it is dimmed
		/// only when there is a single item.
		/// </summary>
		private void HandleShowInstructionPageCommand(){
			this.CurrentItemInstruction = 1;
			this.ContextPage.ShowIstruzioni();
			var source = "i"+this.CurrentItemInstruction+".jpg";
			this.ContextPage.SetItemIstruzioni(source);
			if(this.CurrentItemInstruction == 1){
				this.OwnedViewModel.LeftArrowOpacity = .4;
			}else{
				this.OwnedViewModel.LeftArrowOpacity = 1;
			}
			if(this.CurrentItemInstruction == Settings.Settings.NumberOfItemsInInstruction){
				this.OwnedViewModel.RightArrowOpacity = .4; 
			}else{
				this.OwnedViewModel.RightArrowOpacity = 1;
			}
		}

		private void HandleHideInstructionPageCommand(){
			this.ContextPage.HideIstruzioni ();
		}

		/// <summary>
		/// Going back from item 2 shows "i1.jpg" and dims the left arrow; pressing again at item 1
		/// only keeps it dimmed.
		/// </summary>
		private void HandleShowPrevInstructionItemCommand(){
			if (this.CurrentItemInstruction > 1) {
				this.OwnedViewModel.LeftArrowOpacity = 1;
				this.OwnedViewModel.RightArrowOpacity = 1; 
				this.CurrentItemInstruction--;
				var source = "i"+this.CurrentItemInstruction+".jpg";
				this.ContextPage.SetItemIstruzioni(source);
				if(this.CurrentItemInstruction == 1){
					this.OwnedViewModel.LeftArrowOpacity = .4;
				}
			}else{
				this.OwnedViewModel.LeftArrowOpacity = .4;
			}
		}

		/// <summary>
		/// With 5 items, moving forward from item 4 shows "i5.jpg" and dims the right arrow;
		/// further presses change nothing else.
		/// </summary>
		private void HandleShowNextInstructionItemCommand(){
			if (this.CurrentItemInstruction < Settings.Settings.NumberOfItemsInInstruction) {
				this.OwnedViewModel.RightArrowOpacity = 1;
				this.OwnedViewModel.LeftArrowOpacity = 1; 
				this.CurrentItemInstruction++;
				var source = "i"+this.CurrentItemInstruction+".jpg";
				this.ContextPage.SetItemIstruzioni(source);
				if(this.CurrentItemInstruction == Settings.Settings.NumberOfItemsInInstruction){
					this.OwnedViewModel.RightArrowOpacity = .4; 
				}
			}else{
				this.OwnedViewModel.RightArrowOpacity = .4;
			}
		}

		private void ExitContext(){
			this.OwnedViewModel.CloseDispatchContextCommand = null;
			this.OwnedViewModel.GoToSyncPageCommand = null;
			this.OwnedViewModel.GoToCreditsPageCommand = null;
			this.OwnedViewModel.ShowInstructionPageCommand = null;
			this.OwnedViewModel.HideInstructionPageCommand = null;
			this.ContextPage.RaiseBackButtonPressed-= OnRaiseBackButtonPressed;
		}

		private void HandleGoToCreditsPageCommand(){
			// The view model fields and ShowCredits are marshalled to the main thread, where the
			// page is bound to them. result.Result rethrows if the status task faulted.
			AppStatusProvider.Instance.RetrieveAppStatus().ContinueWith(result =>{
				var appStatus = result.Result;
				Device.BeginInvokeOnMainThread(()=>
					{
						// An id below zero is treated as no status, and each displayed field then
						// gets "NO_DATA".
						if(appStatus.id > -1){
							this.OwnedViewModel.UpdatingData = appStatus.data;
							this.OwnedViewModel.AppVersion = appStatus.versione;
							this.OwnedViewModel.UpdateMessage = appStatus.dettaglio;
						}else{
							this.OwnedViewModel.UpdatingData = "NO_DATA";
							this.OwnedViewModel.AppVersion = "NO_DATA";
							this.OwnedViewModel.UpdateMessage = "NO_DATA";
						}
						this.ContextPage.ShowCredits ();
					});
			});

		}

		/// <summary>
		/// Unlike closing, this calls ExitContext rather than ResumeContext on the previous
		/// screen's manager, so that screen is left as well before the sync starts.
		/// </summary>
		private void HandleGoToSyncPageCommand(){
			this.ExitContext ();
			switch (this.BackContext) {
			case Settings.Settings.Context.HomePage:
				SearchHomeManager.Instance.ExitContext();
				break;
			case Settings.Settings.Context.ProfilePage:
				UserProfileManager.Instance.ExitContext();
				break;
			case Settings.Settings.Context.NotesPage:
				NoteManager.Instance.ExitContext();
				break;
			case Settings.Settings.Context.PreferredPage:
				BookmarkManager.Instance.ExitContext ();
				break;
			case Settings.Settings.Context.FarmaWorldPage:
				FarmaWorldManager.Instance.ExitContext ();
				break;
			}
			// The connection status only decides the second InitAppSync argument: true when the
			// network is reachable, false otherwise.
			var status = Resolver.Resolve<INetworkConnectionProvider> ().RefreshNetworkConnectionStatus ();
			if(status != NetworkStatus.NotReachable){
				SyncManager.Instance.InitAppSync(false,true,false,false);	
			}else{
				SyncManager.Instance.InitAppSync(false,false,false,false);
			}
		}

		/// <summary>
		/// Returns to the screen named by BackContext without syncing; a value not listed in the
		/// switch resumes nothing.
		/// </summary>
		private void HandleCloseDispatchContext(){
			this.ExitContext ();
			switch (this.BackContext) {
			case Settings.Settings.Context.HomePage:
				SearchHomeManager.Instance.ResumeContext();
				break;
			case Settings.Settings.Context.ProfilePage:
				UserProfileManager.Instance.ResumeContext();
				break;
			case Settings.Settings.Context.NotesPage:
				NoteManager.Instance.ResumeContext();
				break;
			case Settings.Settings.Context.PreferredPage:
				BookmarkManager.Instance.ResumeContext ();
				break;
			case Settings.Settings.Context.FarmaWorldPage:
				FarmaWorldManager.Instance.ResumeContext ();
				break;
			}
		}
	}
}
