/*
 * Builds a full-screen page in code from three stacked bands: a top bar with back, home and two
 * alternating action labels, a list of notes drawn with NotesCustomCell, and a bottom tab bar that
 * a delete bar can cover. The page keeps no state of its own. Every tap command, visibility flag,
 * list item and selected note is a binding by name, so the page does nothing useful until a
 * BindingContext supplying those paths is set. Each tappable area is an empty AbsoluteLayout
 * placed over its image. The hardware back button is handed to subscribers of
 * RaiseBackButtonPressed, and two methods show fixed alerts.
 */
using System;

using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using TorvaDor.Controls;
using TorvaDor.ViewModel;


namespace TorvaDor.Ux.Pages
{
    public class RisultatoRicercaNote : ContentPage
    {
        /// <summary>
        /// While any handler is attached, the page hands the back press to that handler and does
        /// not run the default back navigation.
        /// </summary>
        public event EventHandler RaiseBackButtonPressed;

        /// <summary>
        /// Returning true tells Xamarin.Forms the press was handled; with no subscribers it returns
        /// false and the platform's default back behavior runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            bool retValue = false;

            if (!ReferenceEquals(RaiseBackButtonPressed, null))
            {
                this.RaiseBackButtonPressed(this, new EventArgs());
                retValue = true;
            }
            return retValue;
        }

        public RisultatoRicercaNote()
        {
            var device = Resolver.Resolve<IDevice>();
            var screenHeight = device.Display.Height;
            var screenWidth = device.Display.Width;

            AbsoluteLayout mainLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var layoutTopBar = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f18905")
            };

            // Device.OnPlatform takes the iOS, Android and Windows Phone values in that order, so
            // iOS loads from the Icons folder, Android loads by a plain name, and Windows Phone
            // gets no image.
            var imgGoBackBtn = new Image
            {
                Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/GoBackToHome.png"), ImageSource.FromFile("GoBackToHome.png"), null)
            };


            // Empty layout that serves as the tap area for going back; its size comes only from
            // the rectangle it is given when added to the top bar.
            AbsoluteLayout alGoBackBtn = new AbsoluteLayout();
            TapGestureRecognizer tgGoBackBtn = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            // Bound by name, so a BindingContext without GoToHomeCommand leaves the command null
            // and the tap does nothing.
            tgGoBackBtn.SetBinding(TapGestureRecognizer.CommandProperty, "GoToHomeCommand");
            alGoBackBtn.GestureRecognizers.Add(tgGoBackBtn);

            var imgGoDirectlyToHome = new Image
            {
                Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Images/NavigationBar-TextLogo.png"), ImageSource.FromFile("NavigationBar_TextLogo.png"), null)
            };


            AbsoluteLayout alGoDirectlyToHome = new AbsoluteLayout();
            TapGestureRecognizer tgGoToHome = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            tgGoToHome.SetBinding(TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
            alGoDirectlyToHome.GestureRecognizers.Add(tgGoToHome);

            // Modifica and its tap area use the same rectangles as Annulla, and both invoke
            // ChangeActionListCommand. The two visibility flags decide which label shows, and an
            // invisible element is neither drawn nor tapped. If both flags were true, Annulla,
            // which is added later, would lie on top.
            AbsoluteLayout alModifica = new AbsoluteLayout();
            Label lblModifica = new Label
            {
                TextColor = Color.White,
                Text = "Modifica",
                FontSize = 14,
                FontFamily = "EncodeSans-Regular",
                XAlign = TextAlignment.End,
                YAlign = TextAlignment.Center
            };
            lblModifica.SetBinding(VisualElement.IsVisibleProperty, "GoToActionListIconIsVisible");
            alModifica.SetBinding(VisualElement.IsVisibleProperty, "GoToActionListIconIsVisible");
            TapGestureRecognizer tgGoToModifica = new TapGestureRecognizer();
            tgGoToModifica.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeActionListCommand");
            alModifica.GestureRecognizers.Add(tgGoToModifica);


            AbsoluteLayout alAnnulla = new AbsoluteLayout();
            Label lblAnnulla = new Label
            {
                TextColor = Color.White,
                Text = "Annulla",
                FontSize = 14,
                FontFamily = "EncodeSans-Regular",
                XAlign = TextAlignment.End,
                YAlign = TextAlignment.Center
            };
            lblAnnulla.SetBinding(VisualElement.IsVisibleProperty, "DeleteActionListIconIsVisible");
            alAnnulla.SetBinding(VisualElement.IsVisibleProperty, "DeleteActionListIconIsVisible");
            TapGestureRecognizer tgGoToAnnulla = new TapGestureRecognizer();
            tgGoToAnnulla.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeActionListCommand");
            alAnnulla.GestureRecognizers.Add(tgGoToAnnulla);


            // With AbsoluteLayoutFlags.All every value is a fraction of the bar, and x or y of 0,
            // 0.5 and 1 mean flush start, centred and flush end. In a 360-wide bar, lblModifica is
            // 0.22 × 360 = 79.2 wide and starts at (360 - 79.2) × 0.96 ≈ 269.6.
            layoutTopBar.Children.Add(imgGoDirectlyToHome, new Rectangle(0.5, 0.725, 0.5, 0.3),
                AbsoluteLayoutFlags.All);
            // Each tap layout is added after its image, so it is drawn above it and its rectangle,
            // which is larger than the image, takes the taps over that area.
            layoutTopBar.Children.Add(alGoDirectlyToHome, new Rectangle(0.5, 0.725, 0.45, 1),
                AbsoluteLayoutFlags.All);
            layoutTopBar.Children.Add(imgGoBackBtn, new Rectangle(0.04, 0.725, 0.2, 0.3),
                AbsoluteLayoutFlags.All);
            // The back tap area covers the left 30% of the bar at full height, much more than the
            // icon placed at x 0.04.
            layoutTopBar.Children.Add(alGoBackBtn, new Rectangle(0, 0, 0.3, 1),
                AbsoluteLayoutFlags.All);
            layoutTopBar.Children.Add(lblModifica, new Rectangle(0.96, 0.8, 0.22, 0.55),
                AbsoluteLayoutFlags.All);
            layoutTopBar.Children.Add(alModifica, new Rectangle(1, 0, 0.3, 1),
                AbsoluteLayoutFlags.All);
            layoutTopBar.Children.Add(lblAnnulla, new Rectangle(0.96, 0.8, 0.22, 0.55),
                           AbsoluteLayoutFlags.All);
            layoutTopBar.Children.Add(alAnnulla, new Rectangle(1, 0, 0.3, 1),
                   AbsoluteLayoutFlags.All);

            var layoutMainView = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f2a003")
            };

            var mainStack = new StackLayout
            {
                Padding = new Thickness(10, 16, 10, 16),
                Spacing = 20,
                Orientation = StackOrientation.Vertical
            };

            var paginaAppuntiLabel = new CustomLabel
            {
                TextColor = Color.White,
                FontFamily = "EncodeSans-Thin",
                FontSize = 28,
                XAlign = TextAlignment.Center,
                Text = "Appunti",
            };

            mainStack.Children.Add(paginaAppuntiLabel);

            // HasUnevenRows lets each NotesCustomCell take the height of its content, which
            // changes with the length of the note text.
            ListView listView = new ListView
            {
                BackgroundColor = Color.Transparent,
                SeparatorColor = Color.FromRgba(255, 255, 255, 0.75),
                HasUnevenRows = true
            };

            listView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "NoteCollection");
            // A DataTemplate built from a type creates a new NotesCustomCell for each row, and the
            // ListView sets each cell's BindingContext to its item from NoteCollection.
            listView.ItemTemplate = new DataTemplate(typeof(NotesCustomCell));
            mainStack.Children.Add(listView);
            // TwoWay writes the row the user taps into NoteSelected, and it also lets the view
            // model change or clear which row is highlighted.
            listView.SetBinding(ListView.SelectedItemProperty, "NoteSelected", BindingMode.TwoWay);


            var layoutThirdEnabled = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f18905")
            };

            var imgSearchTabBarIcon = new Image()
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/Search-TabBarIcon.png"), ImageSource.FromFile("Search_TabBarIcon.png"), null)
            };


            // Each tab cell spans its full width and 55% of the bar height, centred vertically;
            // AspectFit keeps the icon's proportions inside that box.
            AbsoluteLayout layoutClickToSearch = new AbsoluteLayout();
            layoutClickToSearch.Children.Add(imgSearchTabBarIcon, new Rectangle(0, 0.5, 1, 0.55),
                 AbsoluteLayoutFlags.All);


            var imgProfileTabBarIcon = new Image()
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/Profile-TabBarIcon.png"), ImageSource.FromFile("Profile_TabBarIcon.png"), null)
            };

            AbsoluteLayout layoutClickToUserProfile = new AbsoluteLayout();
            layoutClickToUserProfile.Children.Add(imgProfileTabBarIcon, new Rectangle(0, 0.5, 1, 0.55),
                AbsoluteLayoutFlags.All);


            var imgAppuntiTabBarIcon = new Image()
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/Appunti-TabBarIcon-ActiveContext.png"), ImageSource.FromFile("Appunti_TabBarIcon_ActiveContext.png"), null)
            };

            AbsoluteLayout layoutClickToUserNotes = new AbsoluteLayout();
            layoutClickToUserNotes.Children.Add(imgAppuntiTabBarIcon, new Rectangle(0, 0.5, 1, 0.55),
                AbsoluteLayoutFlags.All);


            var imgPreferitiTabBarIcon = new Image()
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/Preferiti-TabBarIcon.png"), ImageSource.FromFile("Preferiti_TabBarIcon.png"), null)
            };

            AbsoluteLayout layoutClickToBookmarks = new AbsoluteLayout();
            layoutClickToBookmarks.Children.Add(imgPreferitiTabBarIcon, new Rectangle(0, 0.5, 1, 0.55),
                AbsoluteLayoutFlags.All);


            var imgFarmaWorldTabBarIcon = new Image()
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/FarmaWorld-TabBarIcon.png"), ImageSource.FromFile("FarmaWorld_TabBarIcon.png"), null)
            };

            AbsoluteLayout layoutClickToFarmaWorld = new AbsoluteLayout();
            layoutClickToFarmaWorld.Children.Add(imgFarmaWorldTabBarIcon, new Rectangle(0, 0.5, 1, 0.55),
                AbsoluteLayoutFlags.All);

            TapGestureRecognizer tgGoToSearchPage = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };

            tgGoToSearchPage.SetBinding(TapGestureRecognizer.CommandProperty, "GoToSearchPageCommand");
            layoutClickToSearch.GestureRecognizers.Add(tgGoToSearchPage);

            TapGestureRecognizer tgGoToUserProfilePage = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };

            tgGoToUserProfilePage.SetBinding(TapGestureRecognizer.CommandProperty, "GoToUserProfilePageCommand");
            layoutClickToUserProfile.GestureRecognizers.Add(tgGoToUserProfilePage);

            TapGestureRecognizer tgGoToUserNotesPage = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };

            tgGoToUserNotesPage.SetBinding(TapGestureRecognizer.CommandProperty, "GoToUserNotesPageCommand");

            TapGestureRecognizer tgGoToBookmarksPage = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };

            tgGoToBookmarksPage.SetBinding(TapGestureRecognizer.CommandProperty, "GoToBookmarksPageCommand");
            layoutClickToBookmarks.GestureRecognizers.Add(tgGoToBookmarksPage);

            TapGestureRecognizer tgGoToFarmaWorldPage = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };

            tgGoToFarmaWorldPage.SetBinding(TapGestureRecognizer.CommandProperty, "GoToFarmaWorldPageCommand");
            layoutClickToFarmaWorld.GestureRecognizers.Add(tgGoToFarmaWorldPage);

            // The five cells are 0.2 wide, at x 0, 0.25, 0.5, 0.75 and 1. Each lands at (1 - 0.2)
            // × x of the bar width, that is at 0, 0.2, 0.4, 0.6 and 0.8, so they tile the bar in
            // equal fifths with no gaps.
            layoutThirdEnabled.Children.Add(layoutClickToSearch, new Rectangle(0, 0, 0.2, 1),
                AbsoluteLayoutFlags.All);
            layoutThirdEnabled.Children.Add(layoutClickToUserProfile, new Rectangle(0.25, 0, 0.2, 1),
                AbsoluteLayoutFlags.All);
            layoutThirdEnabled.Children.Add(layoutClickToUserNotes, new Rectangle(0.5, 0, 0.2, 1),
                AbsoluteLayoutFlags.All);
            layoutThirdEnabled.Children.Add(layoutClickToBookmarks, new Rectangle(0.75, 0, 0.2, 1),
                AbsoluteLayoutFlags.All);
            layoutThirdEnabled.Children.Add(layoutClickToFarmaWorld, new Rectangle(1, 0, 0.2, 1),
                AbsoluteLayoutFlags.All);


            // The delete bar uses the same rectangle as the tab bar and is added after it, so
            // whenever DeleteTabBarActionIsVisible is true it covers the tab bar and takes its
            // taps.
            var layoutBottomBar = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f18905")
            };

            layoutBottomBar.SetBinding(VisualElement.IsVisibleProperty, "DeleteTabBarActionIsVisible");

            AbsoluteLayout layoutDeleteTabBarActionButton = new AbsoluteLayout();
            var imgDeleteActionItem = new Image()
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/TabBar-DeleteIcon.png"), ImageSource.FromFile("TabBar_DeleteIcon.png"), null)
            };

            // The delete icon is 85% of the bar height and centred vertically, while its tap area
            // fills the whole bar.
            layoutDeleteTabBarActionButton.Children.Add(imgDeleteActionItem, new Rectangle(0, 0.5, 1, 0.85),
                 AbsoluteLayoutFlags.All);
            layoutBottomBar.Children.Add(layoutDeleteTabBarActionButton, new Rectangle(0, 0, 1, 1),
                 AbsoluteLayoutFlags.All);

            TapGestureRecognizer tgDeleteSelectedNote = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };

            tgDeleteSelectedNote.SetBinding(TapGestureRecognizer.CommandProperty, "DeleteSelectedNoteCommand");
            layoutDeleteTabBarActionButton.GestureRecognizers.Add(tgDeleteSelectedNote);


            layoutMainView.Children.Add(mainStack, new Rectangle(0, 0, 1, 1),
                AbsoluteLayoutFlags.All);

            // The band heights 0.1140625, 0.7921875 and 0.09375 add up to exactly 1. The top bar
            // sits at y 0 and the tab bar at y 1, flush with the bottom edge.
            mainLayout.Children.Add(layoutTopBar, new Rectangle(0, 0, 1, 0.1140625),
                AbsoluteLayoutFlags.All);
            // A y of 0.55 places the top of the list area at (1 - 0.7921875) × 0.55 ≈ 0.1143 of
            // the page height, just below where the top bar ends at 0.1141.
            mainLayout.Children.Add(layoutMainView, new Rectangle(0, 0.55, 1, 0.7921875),
                AbsoluteLayoutFlags.All);
            mainLayout.Children.Add(layoutThirdEnabled, new Rectangle(0, 1, 1, 0.09375),
                AbsoluteLayoutFlags.All);

            mainLayout.Children.Add(layoutBottomBar, new Rectangle(0, 1, 1, 0.09375),
                AbsoluteLayoutFlags.All);

            Content = mainLayout;
        }

        /// <summary>
        /// DisplayAlert returns a Task that is not awaited here, so the method returns as soon as
        /// the alert is requested, before the user dismisses it.
        /// </summary>
        public void DisplayMedicationNotMatchAlert()
        {
            DisplayAlert("Dettagli Farmaco Assenti",
                "Attenzione! Non sono state reperite informazioni, i dettagli del farmaco potrebbero non essere più presenti nell'applicazione.", "OK");
        }

        /// <summary>
        /// Shows a fixed alert with a single OK button, again without waiting for it to close.
        /// </summary>
        public void DisplayNoItemSelected()
        {
            DisplayAlert("Nessun Item Selezionato",
                "Per favore seleziona prima la nota da eliminare.", "OK");
        }

    }
}
