/*
 * Builds a drug search screen in code with Xamarin.Forms: an orange header, a palette of four
 * search rows (country, Italian drug, foreign drug, disorder) with an error label, and a five-icon
 * tab bar, all placed with proportional AbsoluteLayout bounds. Nearly every tap and value is wired
 * by property name to the binding context, so commands and properties such as
 * SearchInFarmaWorldCommand or PaeseInputText live there and the page holds little state itself.
 * Public Show and Hide pairs add and remove full-screen overlays on the root Layout: the three
 * selection lists share the single SelectionListContainer field, and the two info popups must be
 * built before they are shown and are discarded when hidden. Several overlay roots bind IsVisible
 * OneWayToSource so the view model learns when they open or close. Alert helpers and event
 * forwarders let outside code react to the back button and to the Done key of the foreign-drug
 * entry.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

namespace TorvaDor
{
	/// <summary>
	/// The whole base screen is built in the constructor; the fields keep only the views that later
	/// methods must reach again, while everything else stays local to the method that builds it.
	/// </summary>
	public class FarmaWorldPage : ContentPage
	{
		/// <summary>
		/// Each search event is raised only through its matching private forwarder at the end of
		/// the class, which passes on the original sender and arguments unchanged.
		/// </summary>
		public event EventHandler RaiseSearchInFarmaWorld;
		public event EventHandler RaiseSearchInFarmaWorldByFarmacoIta;
		public event EventHandler RaiseSearchInFarmaWorldByFarmacoEstero;
		public event EventHandler RaiseSearchInFarmaWorldByDisturbo;
		/// <summary>
		/// Root of the page and its Content; every overlay and popup is added to and removed from
		/// this layout, so later methods depend on it being the same instance the constructor
		/// created.
		/// </summary>
		AbsoluteLayout Layout;
		/// <summary>
		/// Each of the three list fields is non-null only while its overlay is open; the Hide
		/// methods treat null as "already closed", which makes a second Hide call a no-op.
		/// </summary>
		ListView PaeseSelectionList;
		ListView DisturboSelectionList;
		ListView FarmaciItaSelectionList;
        Image MenuIcon;
        /// <summary>
        /// One container reference is shared by all three selection lists, so only one overlay is
        /// tracked at a time; the matching Hide must run before another list is shown, because each
        /// Show overwrites this reference.
        /// </summary>
        AbsoluteLayout SelectionListContainer;
        /// <summary>
        /// Created once in the constructor and never cleared, which is why ShowInfoFarmaWorld,
        /// ShowInfoDisturbo and UnfocusObject read it without a null check.
        /// </summary>
        Controls.CustomEntry FarmacoEsteroInput;
        /// <summary>
        /// Created only inside ShowFarmaciItaSelectionList, so it stays null until that list has
        /// been opened once; HideFarmaciItaSelectionList checks for that.
        /// </summary>
        Controls.CustomEntry FilterByName;
        /// <summary>
        /// Both popups are null until their Build method runs and become null again after their
        /// Hide method, so Show on a popup that was never built does nothing.
        /// </summary>
        public AbsoluteLayout FarmaWorldPopUp { get; set; }
        public AbsoluteLayout DisturboPopUp { get; set;}
        AbsoluteLayout MenuIconTappableArea;
        /// <summary>
        /// Starts hidden; it is public so outside code can set its text and visibility, and it
        /// occupies the bottom 45 percent of the search palette.
        /// </summary>
        public Controls.CustomLabel MessageError { get; set; }

        /// <summary>
        /// Builds three vertical bands (header, search palette, tab bar) and sets them as the page
        /// content; no bindings are resolved here, they take effect once a binding context is
        /// present.
        /// </summary>
        public FarmaWorldPage()
		{
            Layout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            // Header band; the same orange is reused for the tab bar and for the inner headers of
            // the list overlays.
            var Menu = new AbsoluteLayout { BackgroundColor = Color.FromHex("#f18905")};

            MenuIcon = new Image
			{
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Icons/MenuIcon.png"),
					Android: ImageSource.FromFile("MenuIcon.png"),
					WinPhone: null
				)
			};

            // Invisible tap target spanning the left 19 percent of the header at full height,
            // larger than the icon it covers so a tap near the icon still counts.
            MenuIconTappableArea = new AbsoluteLayout();
            var MenuIconTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            // The command is looked up by name on the binding context, so the menu behaviour is
            // decided there rather than in this page.
            MenuIconTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "ShowDispatchContextCommand");
            MenuIconTappableArea.GestureRecognizers.Add(MenuIconTapGesture);

            var headerLogoImage = new Image
            {
                Source = Device.OnPlatform(
												iOS: ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
												Android: ImageSource.FromFile("NavigationBar_TextLogo.png"),
												WinPhone: null
											)
				
			};

            // Transparent tap target centred on the logo; it is narrower than the image (0.45
            // against 0.6) but full header height.
            AbsoluteLayout HeaderLogoImageContainer = new AbsoluteLayout();

            var HeaderLogoTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            HeaderLogoTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
            HeaderLogoImageContainer.GestureRecognizers.Add(HeaderLogoTapGesture);

            // With AbsoluteLayoutFlags.All every value is a fraction of the parent, and x and y
            // place the child within the space left over: y 0.725 with height 0.3 puts the top at
            // 0.725 × (1 − 0.3) = 0.5075 of the header height, and x 0.5 centres it.
            Menu.Children.Add(headerLogoImage, new Rectangle(0.5, 0.725, 0.6, 0.3), AbsoluteLayoutFlags.All);
            Menu.Children.Add(HeaderLogoImageContainer, new Rectangle(0.5, 0.725, 0.45, 1), AbsoluteLayoutFlags.All);
            Menu.Children.Add(MenuIcon, new Rectangle(0.04, 0.725, 0.11, 0.35), AbsoluteLayoutFlags.All);
            // Added after the icon so it sits above it in the layout and receives the tap instead
            // of the image.
            Menu.Children.Add(MenuIconTappableArea, new Rectangle(0, 0, 0.19, 1), AbsoluteLayoutFlags.All);

            // Vertical stack: the title first, then the palette of search rows below it with 20
            // units between them.
            var MenuPalette = new StackLayout()
            {
                BackgroundColor = Color.FromHex("#f2a003"),
                Spacing = 20,
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(16, 20, 16, 25)
            };

            // Holds the four search rows and the error label, each placed with proportional bounds
            // inside the stack's remaining space.
            var FarmaWorldPalette = new AbsoluteLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

			var FarmaWorldTitle = new Controls.CustomLabel
			{
				TextColor = Color.White,
				Text = "FarmaWorld",
				FontFamily = "EncodeSans-Thin",
				FontSize = 28,
				XAlign = TextAlignment.Center
			};

			// Every row has the same shape: a container with a white line at top and bottom and an
			// inner layout between them holding icon, text and search icon.
			var FirstRowContainer = new AbsoluteLayout();

            var FirstUpperSeparator = new BoxView
			{
				Color = Color.White,
                MinimumHeightRequest = 1
			};

			var FirstLowerSeparator = new BoxView
			{
				Color = Color.White,
                MinimumHeightRequest = 1

			};

            // Inner row layout: field icon at the left edge, placeholder and value text in the
            // centre 78 percent, search icon and its tap target at the right edge.
            var FirstRowlayout = new AbsoluteLayout();

			var FirstRowIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Icons/FarmaWorld-PaeseIcon.png"),
					Android: ImageSource.FromFile("FarmaWorld_PaeseIcon.png"),
					WinPhone: null)
			};

			var FirstRowSearchIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Icons/FarmaWorld-SearchIcon.png"),
					Android: ImageSource.FromFile("FarmaWorld_SearchIcon.png"),
					WinPhone: null)
			};

            // Transparent tap target over the first row's search icon; the same recognizer
            // instance is also added to the foreign-drug and disorder rows, so all three run
            // SearchInFarmaWorldCommand.
            var FarmaWorldSurfaceTouchView = new AbsoluteLayout();

            var FarmaWorldSurfaceTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            FarmaWorldSurfaceTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "SearchInFarmaWorldCommand");
            FarmaWorldSurfaceTouchView.GestureRecognizers.Add(FarmaWorldSurfaceTapGesture);

            // Placeholder and value label share identical bounds; the view model decides through
            // PaesePlaceholderIsVisible whether the grey hint shows behind an empty value.
            var FirstRowTextPlaceholder = new Controls.CustomLabel
			{
				FontFamily = "EncodeSans-Regular",
				TextColor = Color.FromRgba(255, 255, 255, 0.4),
				BackgroundColor = Color.Transparent,
				FontSize = 17,
                YAlign = TextAlignment.Center,
				Text = "Paese",

			};

            FirstRowTextPlaceholder.SetBinding(Controls.CustomLabel.IsVisibleProperty, "PaesePlaceholderIsVisible");

			var FirstRowText = new Controls.CustomLabel
			{
				FontFamily = "EncodeSans-Regular",
				TextColor = Color.White,
				BackgroundColor = Color.Transparent,
				FontSize = 17,
                YAlign = TextAlignment.Center
			};

			// The tap is attached to the value label, which is added after the placeholder and so
			// lies on top of it; that keeps the row tappable even while its text is still empty.
			var FirstRowTapableArea = new TapGestureRecognizer();
			FirstRowTapableArea.SetBinding(TapGestureRecognizer.CommandProperty, "ShowPaeseListSelectionCommand");
			FirstRowText.GestureRecognizers.Add(FirstRowTapableArea);
            
			// Shows the Name of whatever object sits in PaeseInputText; the country list pushes
			// its selected VmFarmaWorldListItem into that property, so choosing a row changes this
			// label through the view model.
			FirstRowText.SetBinding(Controls.CustomLabel.TextProperty, "PaeseInputText.Name");

			// Worked example: y 0.5 with height 0.6 gives a top of 0.5 × 0.4 = 0.2, so the icon is
			// centred vertically; x 0 pins it to the left edge and x 1 pins the search icon to the
			// right edge.
			FirstRowlayout.Children.Add(FirstRowIcon, new Rectangle(0, 0.5, 0.09, 0.6), AbsoluteLayoutFlags.All);
			FirstRowlayout.Children.Add(FirstRowTextPlaceholder, new Rectangle(0.5, 0, 0.78, 1), AbsoluteLayoutFlags.All);
            FirstRowlayout.Children.Add(FirstRowText, new Rectangle(0.5, 0, 0.78, 1), AbsoluteLayoutFlags.All);
			FirstRowlayout.Children.Add(FirstRowSearchIcon, new Rectangle(1, 0.5, 0.09, 0.6), AbsoluteLayoutFlags.All);
			FirstRowlayout.Children.Add(FarmaWorldSurfaceTouchView, new Rectangle(1, 0, 0.1, 1), AbsoluteLayoutFlags.All);

			// Separators sit at y 0 and y 1 with height 0.02, pinned to the top and bottom edges;
			// the inner layout at y 0.5 with height 0.96 starts at 0.02 and fills exactly the
			// space between them.
			FirstRowContainer.Children.Add(FirstUpperSeparator, new Rectangle(0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
			FirstRowContainer.Children.Add(FirstRowlayout, new Rectangle(0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
			FirstRowContainer.Children.Add(FirstLowerSeparator, new Rectangle(0, 1, 1, 0.02), AbsoluteLayoutFlags.All);

			// Second row, the Italian drug field, built the same way as the first.
			var SecondRowContainer = new AbsoluteLayout();

            var SecondUpperSeparator = new BoxView
			{
				Color = Color.White,
                MinimumHeightRequest = 1
			};

			var SecondLowerSeparator = new BoxView
			{
				Color = Color.White,
                MinimumHeightRequest = 1
			};

			var SecondRowlayout = new AbsoluteLayout();

			var SecondRowIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Icons/FarmaWorld-FarmacoItaIcon.png"),
					Android: ImageSource.FromFile("FarmaWorld_FarmacoItaIcon.png"),
					WinPhone: null)
			};

			var SecondRowSearchIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Icons/FarmaWorld-SearchIcon.png"),
					Android: ImageSource.FromFile("FarmaWorld_SearchIcon.png"),
					WinPhone: null)
			};

            // Separate tap target for this row's search icon, with its own recognizer bound to the
            // same SearchInFarmaWorldCommand as the first row.
            var SecondSearchIconContainer = new AbsoluteLayout();

            var SecondSearchIconTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            SecondSearchIconTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "SearchInFarmaWorldCommand");
            SecondSearchIconContainer.GestureRecognizers.Add(SecondSearchIconTapGesture);

            var SecondRowTextPlaceholder = new Controls.CustomLabel
			{
				FontFamily = "EncodeSans-Regular",
				TextColor = Color.FromRgba(255, 255, 255, 0.4),
				BackgroundColor = Color.Transparent,
				FontSize = 17,
                YAlign = TextAlignment.Center,
				Text = "Farmaco Italiano",

			};

            // Hint visibility is driven by FarmacoItaPlaceholderIsVisible in the view model, as in
            // the first row.
            SecondRowTextPlaceholder.SetBinding(Controls.CustomLabel.IsVisibleProperty, "FarmacoItaPlaceholderIsVisible");

			var SecondRowText = new Controls.CustomLabel
			{
				FontFamily = "EncodeSans-Regular",
				TextColor = Color.White,
				BackgroundColor = Color.Transparent,
				YAlign = TextAlignment.Center,
				FontSize = 17,
			};

			var SecondRowTapableArea = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1,
			};
			// Tapping the value label asks the view model to open the Italian drug list through
			// ShowFarmaciItaSelectionListCommand.
			SecondRowTapableArea.SetBinding(TapGestureRecognizer.CommandProperty, "ShowFarmaciItaSelectionListCommand");
			SecondRowText.GestureRecognizers.Add(SecondRowTapableArea);
			// OneWayToSource only reports the label's focus state into FarmacoItaIsFocused; the
			// view model cannot set focus through this binding.
			SecondRowText.SetBinding(Controls.CustomLabel.IsFocusedProperty, "FarmacoItaIsFocused", BindingMode.OneWayToSource);
			// Filled from SelectedFarmaIta, which the Italian drug list writes when a row is
			// picked.
			SecondRowText.SetBinding(Controls.CustomLabel.TextProperty, "SelectedFarmaIta.Name");	
            
			SecondRowlayout.Children.Add(SecondRowIcon, new Rectangle(0, 0.5, 0.09, 0.6), AbsoluteLayoutFlags.All);
			SecondRowlayout.Children.Add(SecondRowTextPlaceholder, new Rectangle(0.5, 0, 0.78, 1), AbsoluteLayoutFlags.All);
            SecondRowlayout.Children.Add(SecondRowText, new Rectangle(0.5, 0, 0.78, 1), AbsoluteLayoutFlags.All);
			SecondRowlayout.Children.Add(SecondRowSearchIcon, new Rectangle(1, 0.5, 0.09, 0.6), AbsoluteLayoutFlags.All);
			SecondRowlayout.Children.Add(SecondSearchIconContainer, new Rectangle(1, 0, 0.1, 1), AbsoluteLayoutFlags.All);

			SecondRowContainer.Children.Add(SecondUpperSeparator, new Rectangle(0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
			SecondRowContainer.Children.Add(SecondRowlayout, new Rectangle(0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
			SecondRowContainer.Children.Add(SecondLowerSeparator, new Rectangle(0, 1, 1, 0.02), AbsoluteLayoutFlags.All);

            //3 Row

			var ThirdRowContainer = new AbsoluteLayout();

            // Third row, the foreign drug field; unlike the other rows it holds a free-text entry
            // instead of a tappable label.
            var ThirdUpperSeparator = new BoxView
			{
				Color = Color.White,
                MinimumHeightRequest = 1
			};

			var ThirdLowerSeparator = new BoxView
			{
				Color = Color.White,
                MinimumHeightRequest = 1
			};

			var ThirdRowlayout = new AbsoluteLayout();

			var ThirdRowIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Icons/FarmaWorld-FarmacoEsteroIcon.png"),
					Android: ImageSource.FromFile("FarmaWorld_FarmacoEsteroIcon.png"),
					WinPhone: null)
			};

			var ThirdRowSearchIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Icons/FarmaWorld-SearchIcon.png"),
					Android: ImageSource.FromFile("FarmaWorld_SearchIcon.png"),
					WinPhone: null)
			};

            var ThirdRowSearchIconContainer = new AbsoluteLayout();

            // Reuses the recognizer created for the first row, so a tap here runs the same
            // SearchInFarmaWorldCommand.
            ThirdRowSearchIconContainer.GestureRecognizers.Add(FarmaWorldSurfaceTapGesture);

            var ThirdRowTextPlaceholder = new Controls.CustomLabel
			{
				FontFamily = "EncodeSans-Regular",
				TextColor = Color.FromRgba(255, 255, 255, 0.4),
				BackgroundColor = Color.Transparent,
				FontSize = 17,
                YAlign = TextAlignment.Center,
				Text = "Farmaco Estero",
			};

            // The hint is not tied to the entry's own text; the view model must switch
            // FarmacoEsteroPlaceholderIsVisible as the user types or clears the field.
            ThirdRowTextPlaceholder.SetBinding(Controls.CustomLabel.IsVisibleProperty, "FarmacoEsteroPlaceholderIsVisible");

            // Borderless, transparent entry so only the row's separators frame it; its keyboard
            // shows a Done key.
            FarmacoEsteroInput = new Controls.CustomEntry
            {
                CornerRadius = 0,
                BorderColor = Color.Transparent,
                BorderWidth = 0,
                ShadowColor = Color.Transparent,
                FontFamily = "EncodeSans-Regular",
                TextColor = Color.White,
                BackgroundColor = Color.Transparent,
                FontSize = 17,
                KeyboardButton = Controls.EntryKeyboardButtonType.Done,
                SubmitAction = Controls.EntrySubmitActionType.OnComplete,
            };

			// Focus is reported to FarmacoEsteroIsFocused; the page itself drops focus through
			// Unfocus in the popup and UnfocusObject methods.
			FarmacoEsteroInput.SetBinding(Controls.CustomEntry.IsFocusedProperty, "FarmacoEsteroIsFocused", BindingMode.OneWayToSource);
			// Pressing Done forwards through OnRaiseSearchInFarmaWorldByFarmacoEstero to
			// RaiseSearchInFarmaWorldByFarmacoEstero, a path separate from the search icon's bound
			// command.
			FarmacoEsteroInput.RaiseDone += OnRaiseSearchInFarmaWorldByFarmacoEstero;
			// TwoWay lets the view model both read what was typed and clear or replace the text.
			FarmacoEsteroInput.SetBinding(Controls.CustomEntry.TextProperty, "FarmacoEsteroInputText", BindingMode.TwoWay);
            
			ThirdRowlayout.Children.Add(ThirdRowIcon, new Rectangle(0, 0.5, 0.09, 0.6), AbsoluteLayoutFlags.All);
			ThirdRowlayout.Children.Add(ThirdRowTextPlaceholder, new Rectangle(0.5, 0, 0.78, 1), AbsoluteLayoutFlags.All);
            // Added after the placeholder with the same bounds so the entry lies on top and
            // receives touches.
            ThirdRowlayout.Children.Add(FarmacoEsteroInput, new Rectangle(0.5, 0, 0.78, 1), AbsoluteLayoutFlags.All);
			ThirdRowlayout.Children.Add(ThirdRowSearchIcon, new Rectangle(1, 0.5, 0.09, 0.6), AbsoluteLayoutFlags.All);
			ThirdRowlayout.Children.Add(ThirdRowSearchIconContainer, new Rectangle(1, 0, 0.1, 1), AbsoluteLayoutFlags.All);

			ThirdRowContainer.Children.Add(ThirdUpperSeparator, new Rectangle(0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
			ThirdRowContainer.Children.Add(ThirdRowlayout, new Rectangle(0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
			ThirdRowContainer.Children.Add(ThirdLowerSeparator, new Rectangle(0, 1, 1, 0.02), AbsoluteLayoutFlags.All);

            //Disturbo Row
			var DisturboRowContainer = new AbsoluteLayout();

            var DisturboUpperSeparator = new BoxView
            {
                Color = Color.White,
                MinimumHeightRequest = 1
            };

			var DisturboLowerSeparator = new BoxView
			{
				Color = Color.White,
                MinimumHeightRequest = 1
			};

			var DisturboRowlayout = new AbsoluteLayout();

			var DisturboRowIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Icons/FarmaWorld-DisturboIcon.png"),
					Android: ImageSource.FromFile("FarmaWorld_DisturboIcon.png"),
					WinPhone: null)
			};

			var DisturboRowSearchIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Icons/FarmaWorld-SearchIcon.png"),
					Android: ImageSource.FromFile("FarmaWorld_SearchIcon.png"),
					WinPhone: null)
			};

            var DisturboRowSearchIconConatiner = new AbsoluteLayout();
            // Same shared recognizer as the first and third rows.
            DisturboRowSearchIconConatiner.GestureRecognizers.Add(FarmaWorldSurfaceTapGesture);

            var DisturboRowTextPlaceholder = new Controls.CustomLabel
            {
                FontFamily = "EncodeSans-Regular",
                TextColor = Color.FromRgba(255, 255, 255, 0.4),
                BackgroundColor = Color.Transparent,
                FontSize = 17,
                YAlign = TextAlignment.Center,
                Text = "Disturbo",
            };

            DisturboRowTextPlaceholder.SetBinding(Controls.CustomLabel.IsVisibleProperty, "DisturboPlaceholderIsVisible");

            var DisturboRowText = new Controls.CustomLabel
            {
                FontFamily = "EncodeSans-Regular",
                TextColor = Color.White,
                BackgroundColor = Color.Transparent,
                FontSize = 17,
                YAlign = TextAlignment.Center,
            };

            var DisturboRowTapableArea = new TapGestureRecognizer();
            // Tapping the value label opens the disorder list through
            // ShowDisturboListSelectionCommand.
            DisturboRowTapableArea.SetBinding(TapGestureRecognizer.CommandProperty, "ShowDisturboListSelectionCommand");
            DisturboRowText.GestureRecognizers.Add(DisturboRowTapableArea);
            // Filled from DisturboInputText, which the disorder list writes with its selected
            // item.
            DisturboRowText.SetBinding(Controls.CustomLabel.TextProperty, "DisturboInputText.Name");
            
			DisturboRowlayout.Children.Add(DisturboRowIcon, new Rectangle(0, 0.5, 0.09, 0.6), AbsoluteLayoutFlags.All);
			DisturboRowlayout.Children.Add(DisturboRowTextPlaceholder, new Rectangle(0.5, 0, 0.78, 1), AbsoluteLayoutFlags.All);
            DisturboRowlayout.Children.Add(DisturboRowText, new Rectangle(0.5, 0, 0.78, 1), AbsoluteLayoutFlags.All);
			DisturboRowlayout.Children.Add(DisturboRowSearchIcon, new Rectangle(1, 0.5, 0.09, 0.6), AbsoluteLayoutFlags.All);
			DisturboRowlayout.Children.Add(DisturboRowSearchIconConatiner, new Rectangle(1, 0, 0.1, 1), AbsoluteLayoutFlags.All);

			DisturboRowContainer.Children.Add(DisturboUpperSeparator, new Rectangle(0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
			DisturboRowContainer.Children.Add(DisturboRowlayout, new Rectangle(0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
			DisturboRowContainer.Children.Add(DisturboLowerSeparator, new Rectangle(0, 1, 1, 0.02), AbsoluteLayoutFlags.All);

            // Dark red text, hidden at start; outside code toggles it since the page never changes
            // it after creation.
            MessageError = new Controls.CustomLabel()
            {
                TextColor = Color.FromHex("#6b0000"),
                FontSize = 15,
                FontFamily = "EncodeSans-Light",
                IsVisible = false,
            };

			// The title goes into the stack first so it stays above the palette.
			MenuPalette.Children.Add(FarmaWorldTitle);

			// Rows use height 0.10 and y 0, 0.15, 0.30, 0.45; with free space 0.90 their tops land
			// at 0, 0.135, 0.27 and 0.405, leaving a 0.035 gap between neighbours. The error label
			// at y 1 with height 0.45 covers the bottom 0.55 to 1.
			FarmaWorldPalette.Children.Add(FirstRowContainer, new Rectangle(0, 0, 1, 0.10), AbsoluteLayoutFlags.All);
            FarmaWorldPalette.Children.Add(SecondRowContainer, new Rectangle(0, 0.15, 1, 0.10), AbsoluteLayoutFlags.All);
			FarmaWorldPalette.Children.Add(ThirdRowContainer, new Rectangle(0, 0.30, 1, 0.10), AbsoluteLayoutFlags.All);
			FarmaWorldPalette.Children.Add(DisturboRowContainer, new Rectangle(0, 0.45, 1, 0.10), AbsoluteLayoutFlags.All);
            FarmaWorldPalette.Children.Add(MessageError, new Rectangle(0, 1, 1, 0.45), AbsoluteLayoutFlags.All);

			MenuPalette.Children.Add(FarmaWorldPalette);

            // Bottom tab bar with five icon cells, each running its own navigation command from
            // the binding context.
            var TabBarRootLayout = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f18905")
            };

			var SearchIconRoot = new AbsoluteLayout();
			// Each icon fills its cell's width and 55 percent of its height, centred vertically by
			// y 0.5.
			var SearchIcon = new Image { Aspect = Aspect.AspectFit, Source = Device.OnPlatform(iOS: ImageSource.FromFile("Icons/Search-TabBarIcon.png"), Android: ImageSource.FromFile("Search_TabBarIcon.png"), WinPhone: null) };
			SearchIconRoot.Children.Add(SearchIcon, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

            var ProfileIconRoot = new AbsoluteLayout();
			var ProfileIcon = new Image { Aspect = Aspect.AspectFit, Source = Device.OnPlatform(iOS: ImageSource.FromFile("Icons/Profile-TabBarIcon.png"), Android: ImageSource.FromFile("Profile_TabBarIcon.png"), WinPhone: null) };
			ProfileIconRoot.Children.Add(ProfileIcon, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

            var NotesIconRoot = new AbsoluteLayout();
			var NotesIcon = new Image { Aspect = Aspect.AspectFit, Source = Device.OnPlatform(iOS: ImageSource.FromFile("Icons/Appunti-TabBarIcon.png"), Android: ImageSource.FromFile("Appunti_TabBarIcon.png"), WinPhone: null) };
			NotesIconRoot.Children.Add(NotesIcon, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

            var BookmarkIconRoot = new AbsoluteLayout();
			var BookmarkIcon = new Image { Aspect = Aspect.AspectFit, Source = Device.OnPlatform(iOS: ImageSource.FromFile("Icons/Preferiti-TabBarIcon.png"), Android: ImageSource.FromFile("Preferiti_TabBarIcon.png"), WinPhone: null) };
			BookmarkIconRoot.Children.Add(BookmarkIcon, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);
            
            var FarmaWorldIconRoot = new AbsoluteLayout();
			// This page's own tab uses the "ActiveContext" image variant, unlike the other four
			// icons.
			var FarmaWorldIcon = new Image { Aspect = Aspect.AspectFit, Source = Device.OnPlatform(iOS: ImageSource.FromFile("Icons/FarmaWorld-TabBarIcon-ActiveContext.png"), Android: ImageSource.FromFile("FarmaWorld_TabBarIcon_ActiveContext.png"), WinPhone: null) };
			FarmaWorldIconRoot.Children.Add(FarmaWorldIcon, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

            var SearchIconTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            SearchIconTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "GoToSearchPageCommand");
            SearchIconRoot.GestureRecognizers.Add(SearchIconTapGesture);

            var ProfileIconTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            ProfileIconTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "GoToUserProfilePageCommand");
            ProfileIconRoot.GestureRecognizers.Add(ProfileIconTapGesture);

            var NotesIconTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            NotesIconTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "GoToUserNotesPageCommand");
            NotesIconRoot.GestureRecognizers.Add(NotesIconTapGesture);

            var BookmarkIconTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            BookmarkIconTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "GoToBookmarksPageCommand");
            BookmarkIconRoot.GestureRecognizers.Add(BookmarkIconTapGesture);

            var FarmaWorldIconTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            FarmaWorldIconTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "GoToFarmaWorldPageCommand");

            // Five cells of width 0.2 at x 0, 0.25, 0.5, 0.75 and 1 have their left edges at x ×
            // 0.8, i.e. 0, 0.2, 0.4, 0.6 and 0.8, so they tile the bar with no gaps.
            TabBarRootLayout.Children.Add(SearchIconRoot, new Rectangle(0, 0, 0.2, 1), AbsoluteLayoutFlags.All);
            TabBarRootLayout.Children.Add(ProfileIconRoot, new Rectangle(0.25, 0, 0.2, 1), AbsoluteLayoutFlags.All);
            TabBarRootLayout.Children.Add(NotesIconRoot, new Rectangle(0.5, 0, 0.2, 1), AbsoluteLayoutFlags.All);
            TabBarRootLayout.Children.Add(BookmarkIconRoot, new Rectangle(0.75, 0, 0.2, 1), AbsoluteLayoutFlags.All);
            TabBarRootLayout.Children.Add(FarmaWorldIconRoot, new Rectangle(1, 0, 0.2, 1), AbsoluteLayoutFlags.All);

            // Header height 0.1140625, palette 0.7921875 and tab bar 0.09375 add up to exactly 1;
            // the palette's top is 0.55 × (1 − 0.7921875) ≈ 0.1143, just under the header. The
            // complement 1 − 0.1140625 = 0.8859375 reappears below as the height below the header.
            Layout.Children.Add(Menu, new Rectangle(0, 0, 1, 0.1140625), AbsoluteLayoutFlags.All);
            Layout.Children.Add(MenuPalette, new Rectangle(0, 0.55, 1, 0.7921875), AbsoluteLayoutFlags.All);
            Layout.Children.Add(TabBarRootLayout, new Rectangle(0, 1, 1, 0.09375), AbsoluteLayoutFlags.All);

			// The root layout becomes the page content; overlays added to it later appear above
			// these three bands.
			Content = Layout;
        }

		/// <summary>
		/// Lets outside code take over the hardware back button for this page.
		/// </summary>
		public event EventHandler RaiseBackButtonPressed;

		/// <summary>
		/// Returns true when at least one handler is attached, which tells Xamarin.Forms the press
		/// was handled and suppresses the default back navigation; with no handler it returns false
		/// and the platform's default behaviour runs.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			var handled = false;

			if (RaiseBackButtonPressed != null)
			{
				RaiseBackButtonPressed(this, new EventArgs());
				handled = true;
			}

			return handled;
		}

		/// <summary>
		/// Adds a full-screen overlay with its own header, where an "Annulla" label replaces the
		/// menu icon, a name filter bar and the list of Italian drugs from FarmaciItaFiltrati; it
		/// is added last to Layout so it lies above everything, including the tab bar.
		/// </summary>
		public void ShowFarmaciItaSelectionList()
		{
			//Going Full screen
			var MenuInner = new AbsoluteLayout { BackgroundColor = Color.FromHex("#f18905") };

			var headerLogoImage = new Image
			{
				Source = Device.OnPlatform(
												iOS: ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
												Android: ImageSource.FromFile("NavigationBar_TextLogo.png"),
												WinPhone: null
											)
			};

            // The header logo keeps its home command even inside the overlay.
            AbsoluteLayout HeaderLogoImageContainer = new AbsoluteLayout();

            var HeaderLogoTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            HeaderLogoTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
            HeaderLogoImageContainer.GestureRecognizers.Add(HeaderLogoTapGesture);

            var BackButton = new Controls.CustomLabel()
            {
				Text = "Annulla",
                TextColor = Color.White,
                FontFamily = "EncodeSans-Regular",
                FontSize = 14,
                YAlign = TextAlignment.Center,
                XAlign = TextAlignment.Start,
            };

			// The cancel command calls HideFarmaciItaSelectionList on this page directly instead
			// of going through the binding context.
			var BackButtonTapGestureRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1,
				Command = new Command(() => { HideFarmaciItaSelectionList(); })
			};

            BackButton.GestureRecognizers.Add(BackButtonTapGestureRecognizer);

            MenuInner.Children.Add(headerLogoImage, new Rectangle(0.5, 0.725, 0.6, 0.3), AbsoluteLayoutFlags.All);
            MenuInner.Children.Add(HeaderLogoImageContainer, new Rectangle(0.5, 0.725, 0.45, 1), AbsoluteLayoutFlags.All);
			MenuInner.Children.Add(BackButton, new Rectangle(0.04, 0.725, 0.22, 0.30), AbsoluteLayoutFlags.All);

			// A new container is created on every call and stored in the shared field, replacing
			// any earlier reference.
			SelectionListContainer = new AbsoluteLayout
			{
				BackgroundColor = Color.FromHex("#f2a003")
			};
			// OneWayToSource pushes the container's visibility into FarmaciItaListIsVisible, so the
			// view model learns the list is open from the view.
			SelectionListContainer.SetBinding(AbsoluteLayout.IsVisibleProperty, "FarmaciItaListIsVisible", BindingMode.OneWayToSource);

			// Fixed 44-unit rows here, while the country and disorder lists use uneven rows.
			FarmaciItaSelectionList = new ListView
			{
				RowHeight = 44
			};

			// ItemsSource is bound, so the view model can replace the filtered collection while
			// the overlay is open and the list follows it.
			FarmaciItaSelectionList.SetBinding(ListView.ItemsSourceProperty, "FarmaciItaFiltrati");
			// OneWayToSource pushes a picked row into SelectedFarmaIta, which the second row's
			// label reads; the list never reads the value back, so a freshly built list shows no
			// row selected.
			FarmaciItaSelectionList.SetBinding(ListView.SelectedItemProperty, "SelectedFarmaIta", BindingMode.OneWayToSource);
			// The cell type is shared by all three lists, so each item type must offer whatever
			// FarmaWorldCustomCell binds to.
			FarmaciItaSelectionList.ItemTemplate = new DataTemplate(typeof(FarmaWorldCustomCell));
			FarmaciItaSelectionList.BackgroundColor = Color.Transparent;
			FarmaciItaSelectionList.SeparatorColor = Color.FromRgba(255, 255, 255, 0.75);

			SelectionListContainer.Children.Add(MenuInner, new Rectangle(0, 0, 1, 0.1140625), AbsoluteLayoutFlags.All);

			//SEARCH BAR
            AbsoluteLayout SearchListContainer = new AbsoluteLayout();

			FilterByName = new Controls.CustomEntry
			{
				CornerRadius = 0,
				BorderColor = Color.Transparent,
				BorderWidth = 0,
				ShadowColor = Color.Transparent,
                BackgroundColor = Color.Transparent,
                FontFamily = "EncodeSans-Regular",
				FontSize = 14,
                TextColor = Color.White,
                KeyboardButton = Controls.EntryKeyboardButtonType.Search,
                SubmitAction = Controls.EntrySubmitActionType.None,
                Placeholder = "Cerca per Nome",
				PlaceholderTextColor = Color.FromRgba(255, 255, 255, 0.75),
				XAlign = TextAlignment.Center
			};

			// Typed text is pushed into FilterByName on the view model; this page does no
			// filtering, the list shows whatever FarmaciItaFiltrati holds.
			FilterByName.SetBinding(Controls.CustomEntry.TextProperty, "FilterByName", BindingMode.OneWayToSource);

			var FilterByNameUpperBoderLine = new BoxView
			{
                Color = Color.White,
                MinimumHeightRequest = 1
			};

			var FilterByNameLowerBoderLine = new BoxView
			{
                Color = Color.White,
                MinimumHeightRequest = 1
			};

			// The entry takes 97 percent of the bar's height, centred, with 1.5 percent border
			// lines pinned to its top and bottom edges.
			SearchListContainer.Children.Add(FilterByName, new Rectangle(0, 0.5, 1, 0.97), AbsoluteLayoutFlags.All);
			SearchListContainer.Children.Add(FilterByNameUpperBoderLine, new Rectangle(0, 0, 1, 0.015), AbsoluteLayoutFlags.All);
			SearchListContainer.Children.Add(FilterByNameLowerBoderLine, new Rectangle(0, 1, 1, 0.015), AbsoluteLayoutFlags.All);

			var FilterByNameSearchIcon = new Image
			{
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Icons/SearchIcon.png"),
					Android: ImageSource.FromFile("SearchIcon.png"),
					WinPhone: null),
				Aspect = Aspect.AspectFit
			};

			SearchListContainer.Children.Add(FilterByNameSearchIcon, new Rectangle(1, 0.5, 0.1, 0.55), AbsoluteLayoutFlags.All);


			// Tap target 12 percent wide over the 10 percent search icon, running
			// FilterByNameCommand.
			var FilterByNameSearchIconConatiner = new AbsoluteLayout();

			var FilterByNameSearchIconTapGesture = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1,
			};
			FilterByNameSearchIconTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "FilterByNameCommand");
			FilterByNameSearchIconConatiner.GestureRecognizers.Add(FilterByNameSearchIconTapGesture);

			SearchListContainer.Children.Add(FilterByNameSearchIconConatiner, new Rectangle(1, 0, 0.12, 1), AbsoluteLayoutFlags.All);
            //END SEARCH BAR

			//Add Components
			SelectionListContainer.Children.Add(FarmaciItaSelectionList, new Rectangle(0.5, 1, 0.95, 0.77), AbsoluteLayoutFlags.All);
			// The search bar at y 0.15 with height 0.065 starts at 0.15 × 0.935 ≈ 0.140 and ends
			// near 0.205; the list at y 1 with height 0.77 starts at 0.23, so the bar sits between
			// the header (ending at 0.114) and the list.
			SelectionListContainer.Children.Add(SearchListContainer, new Rectangle(0.5, 0.15, 0.92, 0.065),AbsoluteLayoutFlags.All);

            // Bounds of the whole page, so the overlay covers the header, palette and tab bar
            // alike.
            Layout.Children.Add(SelectionListContainer, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
		}

		/// <summary>
		/// Tears down the Italian drug overlay; the null checks make repeated calls harmless, and
		/// the list branch relies on SelectionListContainer still holding the container built with
		/// this list.
		/// </summary>
		public void HideFarmaciItaSelectionList()
		{
			// Focus is dropped first so the filter entry releases the keyboard before its view is
			// taken off the page.
			if (FilterByName != null && FilterByName.IsFocused)
			{
				FilterByName.Unfocus();
			}


			// The list is detached and cleared before its container, so the field returns to the
			// closed state even though the container is discarded right after.
			if (FarmaciItaSelectionList != null)
			{
				SelectionListContainer.Children.Remove(FarmaciItaSelectionList);
				FarmaciItaSelectionList = null;
			}

			if (SelectionListContainer != null)
			{
				// Setting IsVisible to false first lets the OneWayToSource-bound container report
				// false before it is detached.
				SelectionListContainer.IsVisible = false;
				Layout.Children.Remove(SelectionListContainer);
				SelectionListContainer = null;
			}
		}

		/// <summary>
		/// Drops the first "Italia" entry from the caller's own list, then shows the remaining
		/// names in a full-screen overlay; for example ["Francia", "Italia", "Spagna"] leaves the
		/// caller holding ["Francia", "Spagna"] and two rows shown. An empty list produces an empty
		/// overlay with no error.
		/// </summary>
		public void ShowPaeseSelectionList(List<string> items)
		{
            items.Remove("Italia");

			var MenuInner = new AbsoluteLayout { BackgroundColor = Color.FromHex("#f18905") };

			var headerLogoImage = new Image
			{
				Source = Device.OnPlatform(
												iOS: ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
												Android: ImageSource.FromFile("NavigationBar_TextLogo.png"),
												WinPhone: null
											)
			};

            AbsoluteLayout HeaderLogoImageContainer = new AbsoluteLayout();

            var HeaderLogoTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            HeaderLogoTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
            HeaderLogoImageContainer.GestureRecognizers.Add(HeaderLogoTapGesture);


            var BackButton = new Controls.CustomLabel()
            {
				Text = "Annulla",
                TextColor = Color.White,
                FontFamily = "EncodeSans-Regular",
                FontSize = 14,
                YAlign = TextAlignment.Center,
                XAlign = TextAlignment.Start,
            };

			// The cancel label closes this overlay directly through HidePaeseSelectionList.
			var BackButtonTapGestureRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1,
				Command = new Command(() => { HidePaeseSelectionList(); })
			};

            BackButton.GestureRecognizers.Add(BackButtonTapGestureRecognizer);

            MenuInner.Children.Add(headerLogoImage, new Rectangle(0.5, 0.725, 0.6, 0.3), AbsoluteLayoutFlags.All);
			MenuInner.Children.Add(HeaderLogoImageContainer, new Rectangle(0.5, 0.725, 0.45, 1), AbsoluteLayoutFlags.All);
			MenuInner.Children.Add(BackButton, new Rectangle(0.04, 0.725, 0.22, 0.30), AbsoluteLayoutFlags.All);

			// Each name is wrapped in a VmFarmaWorldListItem so the cell template and the first
			// row's PaeseInputText.Name binding both read the same Name property.
			var PaeseSelectionItems = new List<ViewModel.VmFarmaWorldListItem>();

			foreach (string paese in items)
			{
				var item = new ViewModel.VmFarmaWorldListItem();
				item.Name = paese;
				PaeseSelectionItems.Add(item);
			}

			SelectionListContainer = new AbsoluteLayout
			{
				BackgroundColor = Color.FromHex("#f2a003")
			};
			// Hiding the container, not the back label, pushes false to PaeseListIsVisible.
			SelectionListContainer.SetBinding(AbsoluteLayout.IsVisibleProperty, "PaeseListIsVisible", BindingMode.OneWayToSource);

			// ItemsSource is assigned rather than bound, so the rows stay fixed for the life of
			// this overlay.
			PaeseSelectionList = new ListView
			{
                HasUnevenRows = true,
                ItemsSource = PaeseSelectionItems
			};

			PaeseSelectionList.ItemTemplate = new DataTemplate(typeof(FarmaWorldCustomCell));
			PaeseSelectionList.BackgroundColor = Color.Transparent;
			PaeseSelectionList.SeparatorColor = Color.FromRgba(255, 255, 255, 0.75);
			// A pick is pushed into PaeseInputText, which drives the first row's label through its
			// Name.
			PaeseSelectionList.SetBinding(ListView.SelectedItemProperty, "PaeseInputText", BindingMode.OneWayToSource);

            SelectionListContainer.Children.Add(MenuInner, new Rectangle(0, 0, 1, 0.1140625), AbsoluteLayoutFlags.All);
			// Height 0.8859375 is 1 − 0.1140625, so the list fills exactly the space below the
			// overlay's header.
			SelectionListContainer.Children.Add(PaeseSelectionList, new Rectangle(0.5, 1, 0.95, 0.8859375), AbsoluteLayoutFlags.All);

            Layout.Children.Add(SelectionListContainer, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
		}

		/// <summary>
		/// Same teardown as the Italian drug list, minus the focus step because this overlay has no
		/// entry; the list branch again assumes the shared container is the one built with this
		/// list.
		/// </summary>
		public void HidePaeseSelectionList()
		{
			if (PaeseSelectionList != null)
			{
				SelectionListContainer.Children.Remove(PaeseSelectionList);
				PaeseSelectionList = null;
			}

			if (SelectionListContainer != null)
			{
				// Setting IsVisible to false before removal lets the OneWayToSource binding push
				// false to PaeseListIsVisible.
				SelectionListContainer.IsVisible = false;
				Layout.Children.Remove(SelectionListContainer);
				SelectionListContainer = null;
			}
		}

		/// <summary>
		/// Same overlay as the country list, filled with disorder names; unlike the country list it
		/// leaves the caller's list untouched.
		/// </summary>
		public void ShowDisturboSelectionList(List<string> items)
		{
			var MenuInner = new AbsoluteLayout { BackgroundColor = Color.FromHex("#f18905") };

			var headerLogoImage = new Image
			{
				Source = Device.OnPlatform(
												iOS: ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
												Android: ImageSource.FromFile("NavigationBar_TextLogo.png"),
												WinPhone: null
											)
			};

            AbsoluteLayout HeaderLogoImageContainer = new AbsoluteLayout();

            var HeaderLogoTapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
            };
            HeaderLogoTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
            HeaderLogoImageContainer.GestureRecognizers.Add(HeaderLogoTapGesture);


            var BackButton = new Controls.CustomLabel()
            {
				Text = "Annulla",
                TextColor = Color.White,
                FontFamily = "EncodeSans-Regular",
                FontSize = 14,
                YAlign = TextAlignment.Center,
                XAlign = TextAlignment.Start,
            };

			// The cancel label closes this overlay directly through HideDisturboSelectionList.
			var BackButtonTapGestureRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1,
				Command = new Command(() => { HideDisturboSelectionList(); })
			};

            BackButton.GestureRecognizers.Add(BackButtonTapGestureRecognizer);

            MenuInner.Children.Add(headerLogoImage, new Rectangle(0.5, 0.725, 0.6, 0.3), AbsoluteLayoutFlags.All);
			MenuInner.Children.Add(HeaderLogoImageContainer, new Rectangle(0.5, 0.725, 0.45, 1), AbsoluteLayoutFlags.All);
			MenuInner.Children.Add(BackButton, new Rectangle(0.04, 0.725, 0.22, 0.30), AbsoluteLayoutFlags.All);


			// Names are wrapped as VmFarmaWorldListItem objects for the shared cell template and
			// the DisturboInputText.Name binding.
			var DisturboSelectionItems = new List<ViewModel.VmFarmaWorldListItem>();

			foreach (string disturbo in items)
			{
				var item = new ViewModel.VmFarmaWorldListItem();
				item.Name = disturbo;
				DisturboSelectionItems.Add(item);
			}

			SelectionListContainer = new AbsoluteLayout
			{
				BackgroundColor = Color.FromHex("#f2a003")
			};
			// Hiding the container, not the back label, pushes false to DisturboListIsVisible.
			SelectionListContainer.SetBinding(AbsoluteLayout.IsVisibleProperty, "DisturboListIsVisible", BindingMode.OneWayToSource);

			DisturboSelectionList = new ListView
			{
				HasUnevenRows = true,
				ItemsSource = DisturboSelectionItems
			};

			DisturboSelectionList.ItemTemplate = new DataTemplate(typeof(FarmaWorldCustomCell));
			DisturboSelectionList.BackgroundColor = Color.Transparent;
			DisturboSelectionList.SeparatorColor = Color.FromRgba(255, 255, 255, 0.75);
			// A pick is pushed into DisturboInputText, which the fourth row's label displays.
			DisturboSelectionList.SetBinding(ListView.SelectedItemProperty, "DisturboInputText", BindingMode.OneWayToSource);

			SelectionListContainer.Children.Add(MenuInner, new Rectangle(0, 0, 1, 0.1140625), AbsoluteLayoutFlags.All);
			SelectionListContainer.Children.Add(DisturboSelectionList, new Rectangle(0.5, 1, 0.95, 0.8859375), AbsoluteLayoutFlags.All);

            Layout.Children.Add(SelectionListContainer, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
		}

		/// <summary>
		/// Mirrors HidePaeseSelectionList for the disorder overlay, with the same null checks and
		/// the same visibility-before-removal order.
		/// </summary>
		public void HideDisturboSelectionList()
		{
			if (DisturboSelectionList != null)
			{
				SelectionListContainer.Children.Remove(DisturboSelectionList);
				DisturboSelectionList = null;
			}

			if (SelectionListContainer != null)
			{
				// Hiding before detaching pushes false to DisturboListIsVisible through its
				// binding.
				SelectionListContainer.IsVisible = false;
				Layout.Children.Remove(SelectionListContainer);
				SelectionListContainer = null;
			}
		}

		/// <summary>
		/// Builds the drug result popup hidden and adds it to Layout at once; ShowInfoFarmaWorld
		/// only toggles visibility, so this must run first, and it must not run twice before a Hide
		/// because a second build overwrites FarmaWorldPopUp.
		/// </summary>
		public void BuildInfoFarmaWorld()
		{
            FarmaWorldPopUp = new AbsoluteLayout { IsVisible = false };
            // Any later change to the popup's IsVisible is pushed into FarmaWorldPopUpIsVisible on
            // the view model.
            FarmaWorldPopUp.SetBinding(Xamarin.Forms.AbsoluteLayout.IsVisibleProperty, "FarmaWorldPopUpIsVisible", BindingMode.OneWayToSource);
            
            // A blurred image fills the popup's whole area behind the content panel.
            var BackgroundImage = new Image
            {
                Aspect = Aspect.Fill,
                Source = Device.OnPlatform(
                    iOS: ImageSource.FromFile("Images/blurred-background.jpg"),
                    Android: ImageSource.FromFile("blurred_background.jpg"),
                    WinPhone: null
                )
            };
            FarmaWorldPopUp.Children.Add(BackgroundImage, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            
			// Inner panel holding the background art, a scrolling text area in the top 85 percent
			// and the close button in the bottom 15 percent.
			var PopupLayout = new AbsoluteLayout();
			var PopupBackground = new Image
			{
				Aspect = Aspect.Fill,
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Images/InfoMolecola-Background.png"),
					Android: ImageSource.FromFile("InfoMolecola_Background.png"),
					WinPhone: null)
			};
            PopupLayout.Children.Add(PopupBackground, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            
			//Popup Content..
			var PopupContainer = new AbsoluteLayout();

			// The title and result text scroll inside the 85 percent area, so long results do not
			// push the close button out of view.
			var ScrollContainer = new ScrollView();

			var DescriptionContainer = new StackLayout()
			{
				Padding = new Thickness(10, 16, 10, 16),
				Spacing = 20,
				Orientation = StackOrientation.Vertical
			};

			var Title = new Controls.CustomLabel
			{
				TextColor = Color.White,
				FontFamily = "EncodeSans-Bold",
				FontSize = 24,
				XAlign = TextAlignment.Center
			};

            // Title and body come from TitleRisultatoFarmaco and RisultatoFarmaco, so the view
            // model must fill those before the popup is shown.
            Title.SetBinding(Controls.CustomLabel.TextProperty, "TitleRisultatoFarmaco");

			var Description = new Controls.CustomLabel
			{
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 17,
			};
            
            Description.SetBinding(Controls.CustomLabel.TextProperty, "RisultatoFarmaco");

			DescriptionContainer.Children.Add(Title);
			DescriptionContainer.Children.Add(Description);

			ScrollContainer.Content = DescriptionContainer;
            
            PopupContainer.Children.Add(ScrollContainer, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            PopupLayout.Children.Add(PopupContainer, new Rectangle(0, 0, 1, 0.85), AbsoluteLayoutFlags.All);
            
			var CloseButton = new Button
			{
				Text = "Chiudi",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 20,
                BackgroundColor = Color.Transparent,
                BorderColor = Color.White,
                BorderWidth = 1,
                BorderRadius = 0,
			};
            
            // The close button runs CloseInfoFarmaWorldCommand on the binding context; the page
            // does not call HideInfoFarmaWorld itself.
            CloseButton.SetBinding(Button.CommandProperty, "CloseInfoFarmaWorldCommand");
            PopupLayout.Children.Add(CloseButton, new Rectangle(0, 1, 1, 0.15), AbsoluteLayoutFlags.All);
            
            // The panel takes 95 percent of the popup in each direction, centred, leaving a thin
            // blurred border around it.
            FarmaWorldPopUp.Children.Add(PopupLayout, new Rectangle(0.5, 0.5, 0.95, 0.95), AbsoluteLayoutFlags.All);
            
            // y 1 with height 0.8859375 places the popup top at 0.1140625, just under the header,
            // covering the palette and tab bar but leaving the header uncovered.
            Layout.Children.Add(FarmaWorldPopUp, new Rectangle(0, 1, 1, 0.8859375), AbsoluteLayoutFlags.All);
		}

        /// <summary>
        /// Drops focus from the foreign-drug entry, then reveals the popup if it was built; the
        /// visibility change also reaches FarmaWorldPopUpIsVisible.
        /// </summary>
        public void ShowInfoFarmaWorld()
        {
            if (FarmacoEsteroInput.IsFocused)
            {
                FarmacoEsteroInput.Unfocus();
            }

            if (FarmaWorldPopUp != null)
            {
				FarmaWorldPopUp.IsVisible = true;
			}
		}

        /// <summary>
        /// Sets IsVisible to false first so the false reaches the view model, then removes the
        /// binding so the detached popup no longer writes to it, then detaches and clears the
        /// field; ShowInfoFarmaWorld stays a no-op until BuildInfoFarmaWorld runs again.
        /// </summary>
        public void HideInfoFarmaWorld()
		{
            if (FarmaWorldPopUp != null)
            {
                FarmaWorldPopUp.IsVisible = false;
                FarmaWorldPopUp.RemoveBinding(AbsoluteLayout.IsVisibleProperty);
                Layout.Children.Remove(FarmaWorldPopUp);
                FarmaWorldPopUp = null;
            }
		}

        /// <summary>
        /// Same popup structure as BuildInfoFarmaWorld for disorder details, with its own
        /// visibility property and close command; it must run before ShowInfoDisturbo.
        /// </summary>
        public void BuildInfoDisturbo()
        {
            DisturboPopUp = new AbsoluteLayout { IsVisible = false };
			DisturboPopUp.SetBinding(Xamarin.Forms.AbsoluteLayout.IsVisibleProperty, "DisturboPopUpIsVisible", BindingMode.OneWayToSource);

            var BackgroundImage = new Image
            {
                Aspect = Aspect.Fill,
                Source = Device.OnPlatform(
                    iOS: ImageSource.FromFile("Images/blurred-background.jpg"),
					Android: ImageSource.FromFile("blurred_background.jpg"),
					WinPhone: null
                )
            };

            DisturboPopUp.Children.Add(BackgroundImage, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

			var PopupLayout = new AbsoluteLayout();
			var PopupBackground = new Image
			{
				Aspect = Aspect.Fill,
				Source = Device.OnPlatform(
					iOS: ImageSource.FromFile("Images/InfoMolecola-Background.png"),
					Android: ImageSource.FromFile("InfoMolecola_Background.png"),
					WinPhone: null)
			};
			PopupLayout.Children.Add(PopupBackground, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            //Popup Content..
			var PopupContainer = new AbsoluteLayout();

			var ScrollContainer = new ScrollView();

			var DescriptionContainer = new StackLayout()
			{
				Padding = new Thickness(10, 16, 10, 16),
				Spacing = 20,
				Orientation = StackOrientation.Vertical
			};

			var Title = new Controls.CustomLabel
			{
				TextColor = Color.White,
				FontFamily = "EncodeSans-Bold",
				FontSize = 24,
				XAlign = TextAlignment.Center
			};

            // Title and body come from DisturboIta and DisturboEstero on the binding context.
            Title.SetBinding(Controls.CustomLabel.TextProperty, "DisturboIta");

			var Description = new Controls.CustomLabel
			{
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 17,
			};

            Description.SetBinding(Controls.CustomLabel.TextProperty, "DisturboEstero");

			DescriptionContainer.Children.Add(Title);
			DescriptionContainer.Children.Add(Description);

			ScrollContainer.Content = DescriptionContainer;
            
			PopupContainer.Children.Add(ScrollContainer, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            PopupLayout.Children.Add(PopupContainer, new Rectangle(0, 0, 1, 0.85), AbsoluteLayoutFlags.All);

            var CloseButton = new Button
            {
                Text = "Chiudi",

                TextColor = Color.White,
                FontFamily = "EncodeSans-Regular",
                FontSize = 20,
                BackgroundColor = Color.Transparent,
                BorderColor = Color.White,
                BorderWidth = 1,
                BorderRadius = 0,
            };

            // Closing goes through CloseInfoDisturboCommand on the binding context, not through
            // this page.
            CloseButton.SetBinding(Button.CommandProperty, "CloseInfoDisturboCommand");
            PopupLayout.Children.Add(CloseButton, new Rectangle(0, 1, 1, 0.15), AbsoluteLayoutFlags.All);
            
            DisturboPopUp.Children.Add(PopupLayout, new Rectangle(0.5, 0.5, 0.95, 0.95), AbsoluteLayoutFlags.All);
            
            // Same bounds as the drug popup, covering everything below the header.
            Layout.Children.Add(DisturboPopUp, new Rectangle(0, 1, 1, 0.8859375), AbsoluteLayoutFlags.All);
        }

        /// <summary>
        /// Same sequence as ShowInfoFarmaWorld: unfocus the foreign-drug entry, then show the
        /// disorder popup if it exists.
        /// </summary>
        public void ShowInfoDisturbo()
        {
            if (FarmacoEsteroInput.IsFocused)
            {
                FarmacoEsteroInput.Unfocus();
            }

            if (DisturboPopUp != null)
            {
                DisturboPopUp.IsVisible = true;
            }
        }

        /// <summary>
        /// Same ordering as HideInfoFarmaWorld: hide so false reaches DisturboPopUpIsVisible,
        /// remove the binding, detach, then clear the field.
        /// </summary>
        public void HideInfoDisturbo()
        {
            if (DisturboPopUp != null)
            {
                DisturboPopUp.IsVisible = false;
                DisturboPopUp.RemoveBinding(Xamarin.Forms.AbsoluteLayout.IsVisibleProperty);
				Layout.Children.Remove(DisturboPopUp);
                DisturboPopUp = null;
            }
        }

        /// <summary>
        /// Touches only the foreign-drug entry; when it is not focused the call does nothing.
        /// </summary>
        public void UnfocusObject()
        {
			if (FarmacoEsteroInput.IsFocused)
			{
				FarmacoEsteroInput.Unfocus();
			}
        }

        /// <summary>
        /// DisplayAlert returns a task that is not awaited here, so this method returns before the
        /// user dismisses the alert.
        /// </summary>
        public void DisplayPremiumVersionRequired()
        {
			DisplayAlert("Azione non consentita", "L'azione che stai cercando di effettuare non è consentita dalla versione gratuita di BribeNor, per poter utilizzare questa funzione prego scarica la versione \"premium\" di BribeNor.", "OK");
        }

        /// <summary>
        /// Same non-awaited alert pattern, telling the user the country list is empty.
        /// </summary>
        public void DisplayCountryEmpty()
        {
			DisplayAlert("Lista paesi vuota", "La lista dei paesi disponibili sembra essere vuota sul tuo dispositivo, prova a sincronizzare BribeNor dalla voce di menu.", "OK");
        }

        /// <summary>
        /// Same non-awaited alert pattern, telling the user search for the chosen country is not
        /// available.
        /// </summary>
        public void DisplayCountryNotImplemented()
        {
			DisplayAlert("Azione non implementata", "Siamo spiacenti la ricerca per il paese selezionato non è stata rilasciata per questa versione, provare ad aggiornare BribeNor", "OK");
		}

        /// <summary>
        /// Each forwarder passes on the original sender, such as the entry whose Done key fired,
        /// rather than the page; with no subscriber it does nothing.
        /// </summary>
        void OnRaiseSearchInFarmaWorld(object sender, EventArgs e)
        {
            if (RaiseSearchInFarmaWorld != null)
            {
                RaiseSearchInFarmaWorld(sender, e);
            }
        }

        void OnRaiseSearchInFarmaWorldByFarmacoIta(object sender, EventArgs e)
        {
            if (RaiseSearchInFarmaWorldByFarmacoIta != null)
            {
                RaiseSearchInFarmaWorldByFarmacoIta(sender, e);
            }
        }

        void OnRaiseSearchInFarmaWorldByFarmacoEstero(object sender, EventArgs e)
        {
            if (RaiseSearchInFarmaWorldByFarmacoEstero != null)
            {
                RaiseSearchInFarmaWorldByFarmacoEstero(sender, e);
            }
        }

        void OnRaiseSearchInFarmaWorldByDisturbo(object sender, EventArgs e)
        {
            if (RaiseSearchInFarmaWorldByDisturbo != null)
            {
                RaiseSearchInFarmaWorldByDisturbo(sender, e);
            }
        }
    }
}
