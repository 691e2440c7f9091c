/*
 * Builds the bookmarks screen entirely in code as one page-filling AbsoluteLayout with three
 * stacked bands: an orange top bar, a scrolling center with a title and the bookmark list, and a
 * bottom tab bar of five navigation icons. All tap actions and visibility switches are bindings by
 * property name. The constructor sets no BindingContext, so nothing responds until one is assigned
 * whose properties carry those names. An edit-mode bar sharing the tab bar's slot and two
 * overlapping top-right controls are switched on and off only through their bound visibility
 * flags.
 */
#region "Using"

using System.Linq;
using Xamarin.Forms;
using TorvaDor.Controls;

#endregion

namespace TorvaDor.Ux.Pages
{
    public partial class BookmarksPage : ContentPage
    {
        
        /// <summary>
        /// Every child below is added with AbsoluteLayoutFlags.All, so each Rectangle's x, y, width
        /// and height are fractions of the parent. A proportional x places the child's left edge at
        /// (parentWidth − childWidth) × x, so 0 is flush left, 1 is flush right and 0.5 is
        /// centered; y works the same way vertically.
        /// </summary>
        public BookmarksPage()
        {
            #region "Layout"
            /*
             * Main layout
             */

            var absoluteLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            #region "TopBar"

            var topBar = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f18905")
            };

            #region "Logo"

            // Device.OnPlatform takes the iOS value first, then Android, then Windows Phone. Here
            // the third is null, so the image has no source on that platform.
            var logoImageView = new Image
            {
                Source = Device.OnPlatform(ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
                                           ImageSource.FromFile("NavigationBar_TextLogo.png"),
                                           null)
            };

            #endregion

            #region "Home"

            // Empty, transparent layout used only as a tap target. It is laid over the logo later,
            // so tapping the logo area runs the bound home command.
            var homeLayout = new AbsoluteLayout();

            var homeGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };

            homeGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
            homeLayout.GestureRecognizers.Add(homeGestureRecognizer);

            #endregion

            #region "MenuIcon"

            // As with home, the menu image and this tap area are separate siblings in the top bar,
            // not nested, which lets the tap area be larger than the icon.
            var menuIconLayout = new AbsoluteLayout();

            var menuIconGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };

            menuIconGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ShowDispatchContextCommand");
            menuIconLayout.GestureRecognizers.Add(menuIconGestureRecognizer);

            var menuIconImageView = new Image
            {
                Source = Device.OnPlatform(ImageSource.FromFile("Icons/MenuIcon.png"),
                                           ImageSource.FromFile("MenuIcon.png"),
                                           null)
            };

            #endregion

            #region "ManageBookmarksTabBarIcon"

            // The edit control is a label plus a separate invisible tap layer rather than one
            // view, so the text and the touch area can be sized independently.
            var goToActionListIcon = new AbsoluteLayout();

            var goToActionListIconLabel = new Label
            {

                TextColor = Color.White,
                Text = "Modifica",
                FontSize = 14,

                FontFamily = "EncodeSans-Regular",
                XAlign = TextAlignment.End,
                YAlign = TextAlignment.Center
            };

            // Both the label and its tap layer bind to the same flag. If only the label were
            // bound, a hidden label would leave a visible transparent layer that still catches
            // taps.
            goToActionListIconLabel.SetBinding(IsVisibleProperty, "GoToActionListIconIsVisible");
            goToActionListIcon.SetBinding(IsVisibleProperty, "GoToActionListIconIsVisible");

            var goToActionListIconGestureRecognizer = new TapGestureRecognizer();
            goToActionListIconGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeActionListCommand");
            goToActionListIcon.GestureRecognizers.Add(goToActionListIconGestureRecognizer);

            #endregion

            #region "DeleteBookmarksTabBarIcon"

            var deleteActionListIcon = new AbsoluteLayout();

            var deleteActionListIconLabel = new Label
            {

                TextColor = Color.White,
                Text = "Annulla",
                FontSize = 14,

                FontFamily = "EncodeSans-Regular",
                XAlign = TextAlignment.End,
                YAlign = TextAlignment.Center
            };

            deleteActionListIconLabel.SetBinding(IsVisibleProperty, "DeleteActionListIconIsVisible");
            deleteActionListIcon.SetBinding(IsVisibleProperty, "DeleteActionListIconIsVisible");

            var deleteActionListIconGestureRecognizer = new TapGestureRecognizer();
            // Uses the same ChangeActionListCommand as the edit control, so tapping either runs
            // one command. The two controls differ only in their text and in which visibility flag
            // governs them.
            deleteActionListIconGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeActionListCommand");
            deleteActionListIcon.GestureRecognizers.Add(deleteActionListIconGestureRecognizer);

            #endregion

            // Logo: width 0.6 centered puts its left edge at (1 − 0.6) × 0.5 = 0.2 of the bar
            // width. A y of 0.725 with height 0.3 puts its top at (1 − 0.3) × 0.725 ≈ 0.51, in the
            // lower half of the bar.
            topBar.Children.Add(logoImageView, new Rectangle(0.5, 0.725, 0.6, 0.3), AbsoluteLayoutFlags.All);
            // Added after the logo, the home tap layer is drawn above it and receives taps across
            // the middle 0.45 of the bar, from 0.275 to 0.725 of its width, over the full height.
            topBar.Children.Add(homeLayout, new Rectangle(0.5, 0.725, 0.45, 1), AbsoluteLayoutFlags.All);
            // The menu icon's left edge lands at (1 − 0.11) × 0.04 ≈ 0.036. Its tap layer, added
            // next, spans 0 to 0.19 of the width over the full height, so taps around the icon
            // also count.
            topBar.Children.Add(menuIconImageView, new Rectangle(0.04, 0.725, 0.11, 0.35), AbsoluteLayoutFlags.All);
            topBar.Children.Add(menuIconLayout, new Rectangle(0, 0, 0.19, 1), AbsoluteLayoutFlags.All);
            // The label's rectangle covers about (1 − 0.22) × 0.96 ≈ 0.75 to 0.97 of the bar
            // width, with its text right-aligned. The tap layer at x 1 with width 0.3 spans 0.7 to
            // 1, enclosing the label.
            topBar.Children.Add(goToActionListIconLabel, new Rectangle(0.96, 0.8, 0.22, 0.55), AbsoluteLayoutFlags.All);
            topBar.Children.Add(goToActionListIcon, new Rectangle(1, 0, 0.3, 1), AbsoluteLayoutFlags.All);

            // The cancel pair occupies exactly the same rectangles as the edit pair, so only the
            // two bound flags decide which one appears. If both flags are true, both texts draw on
            // top of each other and the later-added cancel layer takes the taps.
            topBar.Children.Add(deleteActionListIconLabel, new Rectangle(0.96, 0.8, 0.22, 0.55), AbsoluteLayoutFlags.All);
            topBar.Children.Add(deleteActionListIcon, new Rectangle(1, 0, 0.3, 1), AbsoluteLayoutFlags.All);

            #endregion

            #region "Center Layout"

            // The center band's only child, the scroll view, fills it completely at (0, 0, 1, 1),
            // so the lighter background shows wherever the list is transparent.
            var centerLayout = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f2a003"),
            };

            var scrollView = new ScrollView();

            // Thickness(10, 16, 10, 16) is left, top, right, bottom. This gives 10 at the sides
            // and 16 above and below the title and list, with 20 between them.
            var firstElementStackLayout = new StackLayout
            {
                Padding = new Thickness(10, 16, 10, 16),
                Spacing = 20,
                Orientation = StackOrientation.Vertical
            };
            var titlePageLabel = new CustomLabel
            {
                TextColor = Color.White,
                Text = "Preferiti",
                FontFamily = "EncodeSans-Thin",
                FontSize = 28,
                XAlign = TextAlignment.Center
            };

            // Each row is built from CustomCell, whose label bindings resolve against that row's
            // item. HasUnevenRows lets each row take the height its four labels need instead of
            // one fixed row height.
            var preferitiList = new ListView
            {
                HasUnevenRows = true,
                BackgroundColor = Color.Transparent,
                SeparatorColor = Color.FromRgba(255, 255, 255, 0.75),
                ItemTemplate = new DataTemplate(typeof(CustomCell)),
                
            };

            preferitiList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Preferiti");
            // TwoWay, so a tapped row is written back into PreferitoSelezionato, and a value set
            // there by the bound object changes the highlighted row.
            preferitiList.SetBinding(ListView.SelectedItemProperty, "PreferitoSelezionato",BindingMode.TwoWay);

            firstElementStackLayout.Children.Add(titlePageLabel);
            firstElementStackLayout.Children.Add(preferitiList);
            scrollView.Content = firstElementStackLayout;

            centerLayout.Children.Add(scrollView, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            #endregion

            #region "TabBar"

            var tabBar = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f18905")
            };

            #region "IconTabBar"

            var buttonSearchIcon = new AbsoluteLayout();
            var buttonSearchIconImageView = new Image
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform(ImageSource.FromFile("Icons/Search-TabBarIcon.png"),
                    ImageSource.FromFile("Search_TabBarIcon.png"),
                    null)
            };
            // Each tab icon fills its cell's width and 0.55 of its height, vertically centered
            // with its top at (1 − 0.55) × 0.5 = 0.225. AspectFit keeps the image's proportions
            // inside that box.
            buttonSearchIcon.Children.Add(buttonSearchIconImageView, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

            var buttonProfileIcon = new AbsoluteLayout();
            var buttonProfileIconImageView = new Image
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform(ImageSource.FromFile("Icons/Profile-TabBarIcon.png"),
                    ImageSource.FromFile("Profile_TabBarIcon.png"),
                    null)
            };
            buttonProfileIcon.Children.Add(buttonProfileIconImageView, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

            var buttonAppuntiIcon = new AbsoluteLayout();
            var buttonAppuntiIconImageView = new Image
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform(ImageSource.FromFile("Icons/Appunti-TabBarIcon.png"),
                    ImageSource.FromFile("Appunti_TabBarIcon.png"),
                    null)
            };
            buttonAppuntiIcon.Children.Add(buttonAppuntiIconImageView, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

            var buttonPreferitiIcon = new AbsoluteLayout();
            // This tab alone uses the ActiveContext image, marking bookmarks as the current tab.
            var buttonPreferitiIconImageView = new Image
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform(ImageSource.FromFile("Icons/Preferiti-TabBarIcon-ActiveContext.png"),
                    ImageSource.FromFile("Preferiti_TabBarIcon_ActiveContext.png"),
                    null)
            };
            buttonPreferitiIcon.Children.Add(buttonPreferitiIconImageView, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

            var buttonFarmawordIcon = new AbsoluteLayout();
            var buttonFarmawordIconImageView = new Image
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform(ImageSource.FromFile("Icons/FarmaWorld-TabBarIcon.png"),
                    ImageSource.FromFile("FarmaWorld_TabBarIcon.png"),
                    null)
            };
            buttonFarmawordIcon.Children.Add(buttonFarmawordIconImageView, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);


            var buttonSearchIconGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            buttonSearchIconGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoToSearchPageCommand");
            // The recognizer goes on the wrapping layout, not the image, so the tab's whole
            // 0.2-wide cell reacts to taps, not just the drawn icon.
            buttonSearchIcon.GestureRecognizers.Add(buttonSearchIconGestureRecognizer);

            var buttonProfileIconGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            buttonProfileIconGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoToUserProfilePageCommand");
            buttonProfileIcon.GestureRecognizers.Add(buttonProfileIconGestureRecognizer);

            var buttonAppuntiIconGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            buttonAppuntiIconGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoToUserNotesPageCommand");
            buttonAppuntiIcon.GestureRecognizers.Add(buttonAppuntiIconGestureRecognizer);


            var buttonPreferitiIconGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };

            buttonPreferitiIconGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoToBookmarksPageCommand");

            var buttonFarmawordIconGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            buttonFarmawordIconGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoToFarmaWorldPageCommand");
            buttonFarmawordIcon.GestureRecognizers.Add(buttonFarmawordIconGestureRecognizer);
            #endregion

            #region "DeleteTabBarIcon"

            // Edit-mode bar in the same orange as the tab bar. It is given the tab bar's rectangle
            // and added after it, so when its flag is true it covers all five tab icons with a
            // single delete icon.
            var deleteActionListTabBarLayout = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f18905")
            };

            deleteActionListTabBarLayout.SetBinding(IsVisibleProperty, "DeleteTabBarActionIsVisible");

            var deleteActionListTabBarAbsoluteLayout = new AbsoluteLayout();
            var deleteActionListTabBarImageView = new Image
            {
                Aspect = Aspect.AspectFit,
                Source = Device.OnPlatform(ImageSource.FromFile("Icons/TabBar-DeleteIcon.png"),
                    ImageSource.FromFile("TabBar_DeleteIcon.png"),
                    null),
            };

            // The delete icon is taller than the tab icons: 0.85 of the bar height, with its top
            // at (1 − 0.85) × 0.5 = 0.075.
            deleteActionListTabBarAbsoluteLayout.Children.Add(deleteActionListTabBarImageView, new Rectangle(0, 0.5, 1, 0.85), AbsoluteLayoutFlags.All);
            deleteActionListTabBarLayout.Children.Add(deleteActionListTabBarAbsoluteLayout, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            var deleteFavouriteFromTabBarGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };


            deleteFavouriteFromTabBarGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "RimuoviDaPreferitiItemSelezionatoCommand");
            // The recognizer sits on the inner layout, which fills the whole bar, so a tap
            // anywhere on the bar runs the bound removal command.
            deleteActionListTabBarAbsoluteLayout.GestureRecognizers.Add(deleteFavouriteFromTabBarGestureRecognizer);

            #endregion

            // Five tabs of width 0.2 at x 0, 0.25, 0.5, 0.75 and 1 get left edges (1 − 0.2) × x =
            // 0, 0.2, 0.4, 0.6 and 0.8, tiling the bar with no gaps. Adding or removing a tab
            // means recomputing both the widths and these x values.
            tabBar.Children.Add(buttonSearchIcon, new Rectangle(0, 0, 0.2, 1), AbsoluteLayoutFlags.All);
            tabBar.Children.Add(buttonProfileIcon, new Rectangle(0.25, 0, 0.2, 1), AbsoluteLayoutFlags.All);
            tabBar.Children.Add(buttonAppuntiIcon, new Rectangle(0.5, 0, 0.2, 1), AbsoluteLayoutFlags.All);
            tabBar.Children.Add(buttonPreferitiIcon, new Rectangle(0.75, 0, 0.2, 1), AbsoluteLayoutFlags.All);
            tabBar.Children.Add(buttonFarmawordIcon, new Rectangle(1, 0, 0.2, 1), AbsoluteLayoutFlags.All);

            #endregion

            // The three band heights, 0.1140625 + 0.7921875 + 0.09375, sum to 1. The top bar at y
            // 0 is flush with the top, and the tab bar at y 1 is flush with the bottom, starting
            // at 0.90625 of the page height.
            absoluteLayout.Children.Add(topBar, new Rectangle(0, 0, 1, 0.1140625), AbsoluteLayoutFlags.All);
            // With y 0.55, the center band's top lands at (1 − 0.7921875) × 0.55 ≈ 0.1143 of the
            // page height, just under the top bar's edge at 0.1141. Changing its height means
            // recomputing this y to keep the bands aligned.
            absoluteLayout.Children.Add(centerLayout, new Rectangle(0, 0.55, 1, 0.7921875), AbsoluteLayoutFlags.All);
            absoluteLayout.Children.Add(tabBar, new Rectangle(0, 1, 1, 0.09375), AbsoluteLayoutFlags.All);
            // Added last, so it draws above the tab bar in the same slot. Child order alone
            // decides which of the two is on top and receives taps.
            absoluteLayout.Children.Add(deleteActionListTabBarLayout, new Rectangle(0, 1, 1, 0.09375), AbsoluteLayoutFlags.All);
            
            Content = absoluteLayout;
            #endregion

        }

    }

}
