/*
 * Runs a paged walkthrough of instruction images named "i{n}.jpg", where n runs from 1 to
 * Settings.Settings.NumberOfItemsInInstruction. One lazily created shared instance keeps the
 * current index and a single view model across calls. EnterContext wires the view model's
 * commands, sets arrow opacity and visibility for the current index, and then replaces the app's
 * main page on the UI thread. The previous and next handlers step the index and swap the page
 * image. At the last item the right arrow gives way to a go-to button, whose handler leaves to
 * search home when offline or to sync otherwise.
 */
using TorvaDor.Service.Core;
using TorvaDor.Settings;
using TorvaDor.Walkthrough;
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Services;

namespace TorvaDor.Manager
{
    public class WalkthroughManager
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards, so CurrentItemInstruction
        /// survives repeated EnterContext calls.
        /// </summary>
        private static WalkthroughManager _instance;
       
        public WalkthroughManager()
        {
            // The view model is built once per manager, and every page created by EnterContext
            // binds to this same object.
            OwnedViewModel = new VmWalkthrough();
        }

        public static WalkthroughManager Instance
        {
            get
            {
                return _instance ?? (_instance = new WalkthroughManager());
            }
        }
    

        private WalkthroughPage ContextPage
        {
            get;
            set;
        }

        private VmWalkthrough OwnedViewModel
        {
            get;
            set;
        }


        /// <summary>
        /// This is a 1-based index of the shown item; it stays 0 until the first EnterContext.
        /// </summary>
        private int CurrentItemInstruction
        {
            get;
            set;
        }

        //#####################################################
        // Metodi pubblici
        //#####################################################
        #region "Metodi pubblici"

        public void EnterContext()
        {
            OwnedViewModel.ShowPrevInstructionItemCommand = new Command(HandleShowPrevInstructionItemCommand);
            OwnedViewModel.ShowNextInstructionItemCommand = new Command(HandleShowNextInstructionItemCommand);
            OwnedViewModel.GoToBribeNorCommand = new Command(HandleGoToBribeNorCommand);
            
            // A value of 0 means nothing has been shown yet, so the walkthrough starts at item 1;
            // otherwise re-entering resumes at the last viewed item.
            if (CurrentItemInstruction == 0)
            {
                CurrentItemInstruction = 1;
            }
            // For example, index 3 gives "i3.jpg".
            string imageSource = "i" + (CurrentItemInstruction).ToString() + ".jpg";

            
            if (CurrentItemInstruction == 1)
            {
                OwnedViewModel.LeftArrowOpacity = 0.4;
            }
            else
            {
                OwnedViewModel.LeftArrowOpacity = 1;
            }  

            // On the last item the right arrow is hidden and the go-to button takes its place.
            if (CurrentItemInstruction == Settings.Settings.NumberOfItemsInInstruction)
            {
                OwnedViewModel.RightArrowOpacity = 0.4;
                OwnedViewModel.RightArrowIsVisible = false;
                OwnedViewModel.GoToBribeNorIsVisible = true;

            }
            else
            {
                OwnedViewModel.GoToBribeNorIsVisible = false;
                OwnedViewModel.RightArrowIsVisible = true;
                OwnedViewModel.RightArrowOpacity = 1;

            }

            // The page is built and assigned on the main thread, so ContextPage is set only after
            // this queued action runs, not when EnterContext returns.
            Device.BeginInvokeOnMainThread(() =>
            {
                ContextPage = new WalkthroughPage(imageSource);
                ContextPage.BindingContext = OwnedViewModel;



                Application.Current.MainPage = ContextPage;
            });
        }

        #endregion "Metodi pubblici"

        //#####################################################
        // Metodi privati
        //#####################################################
        #region "Metodi privati"

        private void ExitContext()
        {

            // Only the two arrow commands are cleared; GoToBribeNorCommand stays assigned.
            OwnedViewModel.ShowPrevInstructionItemCommand = null;
            OwnedViewModel.ShowNextInstructionItemCommand = null;
        }

        private void HandleGoToBribeNorCommand()
        {
            ExitContext();

            // Connectivity is re-read at each press rather than cached.
            NetworkStatus networkStatus = Resolver.Resolve<INetworkConnectionProvider>().RefreshNetworkConnectionStatus();
            if (networkStatus == NetworkStatus.NotReachable)
            {
                SearchHomeManager.Instance.EnterContext(true, false);
            }
            else
            {
                SyncManager.Instance.InitAppSync(false, true, true,false);
            }
           
        }
        private void HandleShowPrevInstructionItemCommand()
        {
            // This guard keeps the index at 1 or above; a press on item 1 only re-dims the left
            // arrow.
            if (CurrentItemInstruction > 1)
            {
                OwnedViewModel.LeftArrowOpacity = 1;
                OwnedViewModel.RightArrowOpacity = 1;
                // Stepping back from the last item restores the right arrow and hides the go-to
                // button.
                OwnedViewModel.GoToBribeNorIsVisible = false;
                OwnedViewModel.RightArrowIsVisible = true;

                CurrentItemInstruction--;

                string imageSource = "i" + (CurrentItemInstruction).ToString() + ".jpg";

                ContextPage.SetItemIstruzioni(imageSource);
                if (CurrentItemInstruction == 1)
                {
                    OwnedViewModel.LeftArrowOpacity = 0.4;
                }
            }
            else
            {
                OwnedViewModel.LeftArrowOpacity = 0.4;
            }
        }

        private void HandleShowNextInstructionItemCommand()
        {
            // For example, with 5 items, stepping from 4 to 5 shows "i5.jpg", hides the right
            // arrow and shows the go-to button; at 5 a press only re-dims the arrow.
            if (CurrentItemInstruction < Settings.Settings.NumberOfItemsInInstruction)
            {
                OwnedViewModel.RightArrowOpacity = 1;
                OwnedViewModel.LeftArrowOpacity = 1;
            

                CurrentItemInstruction++;
                string imageSource = "i" + (CurrentItemInstruction).ToString() +".jpg";
               
                ContextPage.SetItemIstruzioni(imageSource);

               
                if (CurrentItemInstruction == Settings.Settings.NumberOfItemsInInstruction)
                {
                    OwnedViewModel.RightArrowOpacity = 0.4;
                    OwnedViewModel.RightArrowIsVisible = false;
                    OwnedViewModel.GoToBribeNorIsVisible = true;

                         }
            }
            else
            {
                OwnedViewModel.RightArrowOpacity = 0.4;
            }
        }
        #endregion "Metodi privati"
    }
}
