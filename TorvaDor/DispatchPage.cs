/*
 * Builds a full-screen menu page in code. It has a title row holding a close tap target and a
 * content row of five tappable entries, all placed with proportional AbsoluteLayout rectangles.
 * The disclaimer, map, instruction and version/contact screens are built on demand as overlays.
 * Each overlay is appended to the same root layout, covers it completely, and is taken out again
 * by the matching Hide method. Some taps call the Show methods directly, while others, along with
 * the instruction gallery controls, bind to commands and properties looked up on the page's
 * BindingContext, which this code never sets. Each overlay writes its visibility into a
 * BindingContext property through a OneWayToSource binding.
 */
using System;

using PCLStorage;

using Xamarin.Forms;

using XLabs;
using XLabs.Ioc;
using XLabs.Platform.Device;


using TorvaDor.Controls;
using TorvaDor.Provider.Core;
using TorvaDor.ViewModel;

namespace TorvaDor
{
	public class DispatchPage : ContentPage
	{
		/// <summary>
		/// Builds the tree bottom-up: leaf views first, then each entry's layout, then the entry
		/// container, then the title and content rows inside Layout, and finally Layout becomes the
		/// page Content. Layout must be assigned here before any Show method runs, because every
		/// overlay is added to its Children.
		/// </summary>
		public DispatchPage ()
		{
			// Compute some values for platform-related stuff
			IDevice device = Resolver.Resolve<IDevice> ();

			// Get device display size
			int device_width = device.Display.Width;

			// Create main layout
			Layout = new AbsoluteLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			// Create menu section label layout (title row of this page)
			AbsoluteLayout DispatchPageTitleLayout = new AbsoluteLayout {
				BackgroundColor = Color.FromHex ("#f18905")
			};

			// The text sits left-aligned in its box and is centered vertically; the box itself is
			// placed in the lower part of the title row.
			CustomLabel DispatchPageMainTitle = new CustomLabel {
				Text = "MENU",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Bold",
				FontSize = 13,
				XAlign = TextAlignment.Start,
				YAlign = TextAlignment.Center
			};

			// Device.OnPlatform picks one source per platform: a file under the Icons folder on
			// iOS, a flat resource name on Android, and null on Windows Phone, where no image is
			// drawn.
			Image DispatchPageCloseIcon = new Image {
				Source = Device.OnPlatform<ImageSource> (
					iOS: ImageSource.FromFile ("Icons/CloseDispatchPage-Icon.png"),
					Android: ImageSource.FromFile ("CloseDispatchPage_Icon.png"),
					WinPhone: null
				)
			};

			// Has no Source, so it draws nothing. It serves only as a larger invisible hit area
			// for closing, wider than the icon it covers.
			Image DispatchPageClose = new Image ();

			// A single tap is enough.
			TapGestureRecognizer DispatchPageCloseGesture = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			// Command is resolved from CloseDispatchContextCommand on the BindingContext. Until a
			// context exposing that property is present, Command stays null and the tap does
			// nothing.
			DispatchPageCloseGesture.SetBinding (TapGestureRecognizer.CommandProperty, "CloseDispatchContextCommand");
			// The gesture goes on the empty image rather than on the icon, so the whole wide hit
			// area responds.
			DispatchPageClose.GestureRecognizers.Add (DispatchPageCloseGesture);

			// With AbsoluteLayoutFlags.All, every value is a fraction of the parent, and the left
			// edge is (parentWidth − childWidth) × x. Here the left edge is (1 − 0.18) × 0.04 =
			// 0.0328 of the row width, and the top is (1 − 0.3) × 0.725 = 0.5075 of the row
			// height.
			DispatchPageTitleLayout.Children.Add (DispatchPageMainTitle, new Rectangle (0.04, 0.725, 0.18, 0.3), AbsoluteLayoutFlags.All);
			// Left edge = (1 − 0.06) × 0.96 = 0.9024 and right edge = 0.9624, so the icon ends
			// just short of the right side, with the same vertical band as the title.
			DispatchPageTitleLayout.Children.Add (DispatchPageCloseIcon, new Rectangle (0.96, 0.725, 0.06, 0.3), AbsoluteLayoutFlags.All);
			// x = 1 with width 0.15 gives a left edge of 0.85 × 1 = 0.85, flush with the right
			// side, at full height. It is added after the icon, so it is drawn above it and
			// receives taps over the icon's whole 0.9024–0.9624 span.
			DispatchPageTitleLayout.Children.Add (DispatchPageClose, new Rectangle (1, 0, 0.15, 1), AbsoluteLayoutFlags.All);

			// Create menu section content layout (content row of this page)
			StackLayout DispatchPageContentLayout = new StackLayout {
				Spacing = 0,
				Padding = new Thickness (16, 0),
				BackgroundColor = Color.FromHex ("#f18905"),
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			// Holds the five entry layouts, which are positioned inside it by proportional
			// rectangles once their tap handlers are attached.
			AbsoluteLayout MenuItemsLayout = new AbsoluteLayout ();

			// Create menu items
			// Istruzioni
			AbsoluteLayout HIstruzioniLayout = new AbsoluteLayout ();

			// Only the first entry has a white top line. Later entries use a transparent top, so
			// the white bottom line of the entry above is the only line between neighbours.
			BoxView TopSeparatorIstruzioni = new BoxView {
				Color = Color.White,
				MinimumHeightRequest = 1
			};

			// MinimumHeightRequest is only a floor. The drawn height comes from the 0.02
			// proportional rectangle given when the separator is added.
			BoxView BottomSeparatorIstruzioni = new BoxView {
				Color = Color.White,
				MinimumHeightRequest = 1
			};

			// Holds the icon on the left and the title on the right, and sits between the two
			// separators.
			AbsoluteLayout IstruzioniItemLayout = new AbsoluteLayout ();

			// AspectFit keeps the picture's ratio inside the box it is given, so it may leave
			// empty space instead of stretching.
			Image IstruzioniIcon = new Image { 
				Source = Device.OnPlatform<ImageSource> (
					iOS: ImageSource.FromFile ("Icons/DispatchPageIstruzioni-Icon.png"),
					Android: ImageSource.FromFile ("DispatchPageIstruzioni_Icon.png"),
					WinPhone: null
				),
				Aspect = Aspect.AspectFit 
			};

			// No XAlign is set, so the text keeps the label's default horizontal alignment. Only
			// vertical centering is forced.
			CustomLabel IstruzioniTitle = new CustomLabel {
				Text = "Istruzioni",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Light",
				FontSize = 16,
				YAlign = TextAlignment.Center
			};

			// Width 0.13 at x = 0 puts the icon on the left edge. Height 0.52 at y = 0.5 gives a
			// top of (1 − 0.52) × 0.5 = 0.24, so the icon is centered vertically.
			IstruzioniItemLayout.Children.Add (IstruzioniIcon, new Rectangle (0, 0.5, 0.13, 0.52), AbsoluteLayoutFlags.All);
			// x = 1 with width 0.84 gives a left edge of 0.16, leaving a 0.03 gap after the icon's
			// 0.13, and the label runs to the right edge.
			IstruzioniItemLayout.Children.Add (IstruzioniTitle, new Rectangle (1, 0.5, 0.84, 1), AbsoluteLayoutFlags.All);

			// The top separator takes 0–0.02 of the entry height.
			HIstruzioniLayout.Children.Add (TopSeparatorIstruzioni, new Rectangle (0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
			// Height 0.96 at y = 0.5 gives a top of (1 − 0.96) × 0.5 = 0.02, so the item fills
			// exactly 0.02–0.98, between the two lines.
			HIstruzioniLayout.Children.Add (IstruzioniItemLayout, new Rectangle (0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
			// At y = 1 the bottom separator occupies 0.98–1.
			HIstruzioniLayout.Children.Add (BottomSeparatorIstruzioni, new Rectangle (0, 1, 1, 0.02), AbsoluteLayoutFlags.All);

			// Mappa
			AbsoluteLayout HMappaLayout = new AbsoluteLayout ();

			// Transparent because the white bottom line of the previous entry already marks the
			// boundary.
			BoxView TopSeparatorMappa = new BoxView {
				Color = Color.Transparent,
				MinimumHeightRequest = 1
			};

			// This white bottom line is the divider above the next entry.
			BoxView BottomSeparatorMappa = new BoxView {
				Color = Color.White,
				MinimumHeightRequest = 1
			};

			// Same icon-plus-title arrangement as the first entry.
			AbsoluteLayout MappaItemLayout = new AbsoluteLayout ();

			Image MappaIcon = new Image { 
				Source = Device.OnPlatform<ImageSource> (
					iOS: ImageSource.FromFile ("Icons/DispatchPageMappa-Icon.png"),
					Android: ImageSource.FromFile ("DispatchPageMappa_Icon.png"),
					WinPhone: null
				),
				Aspect = Aspect.AspectFit
			};

			CustomLabel MappaTitle = new CustomLabel {
				Text = "Mappa",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Light",
				FontSize = 16,
				YAlign = TextAlignment.Center
			};

			// Same geometry as the first entry: icon box 0–0.13, title 0.16–1.
			MappaItemLayout.Children.Add (MappaIcon, new Rectangle (0, 0.5, 0.13, 0.52), AbsoluteLayoutFlags.All);
			MappaItemLayout.Children.Add (MappaTitle, new Rectangle (1, 0.5, 0.84, 1), AbsoluteLayoutFlags.All);

			// Same three-band split: line, item, line.
			HMappaLayout.Children.Add (TopSeparatorMappa, new Rectangle (0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
			HMappaLayout.Children.Add (MappaItemLayout, new Rectangle (0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
			HMappaLayout.Children.Add (BottomSeparatorMappa, new Rectangle (0, 1, 1, 0.02), AbsoluteLayoutFlags.All);

			// Disclaimer
			AbsoluteLayout HDisclaimerLayout = new AbsoluteLayout ();

			// Uses HeightRequest rather than MinimumHeightRequest. Under AbsoluteLayoutFlags.All
			// the proportional height given below decides the drawn size either way.
			BoxView TopSeparatorDisclaimer = new BoxView {
				Color = Color.Transparent,
				HeightRequest = 1
			};

			// White bottom line dividing this entry from the next.
			BoxView BottomSeparatorDisclaimer = new BoxView {
				Color = Color.White,
				HeightRequest = 1
			};

			// Same icon-plus-title arrangement.
			AbsoluteLayout DisclaimerItemLayout = new AbsoluteLayout ();

			Image DisclaimerIcon = new Image { 
				Source = Device.OnPlatform<ImageSource> (
					iOS: ImageSource.FromFile ("Icons/DispatchPageDisclaimer-Icon.png"),
					Android: ImageSource.FromFile ("DispatchPageDisclaimer_Icon.png"),
					WinPhone: null
				),
				Aspect = Aspect.AspectFit 
			};

			CustomLabel DisclaimerTitle = new CustomLabel {
				Text = "Disclaimer",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Light",
				FontSize = 16,
				YAlign = TextAlignment.Center
			};

			// Same geometry as the other entries.
			DisclaimerItemLayout.Children.Add (DisclaimerIcon, new Rectangle (0, 0.5, 0.13, 0.52), AbsoluteLayoutFlags.All);
			DisclaimerItemLayout.Children.Add (DisclaimerTitle, new Rectangle (1, 0.5, 0.84, 1), AbsoluteLayoutFlags.All);

			// Same three-band split.
			HDisclaimerLayout.Children.Add (TopSeparatorDisclaimer, new Rectangle (0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
			HDisclaimerLayout.Children.Add (DisclaimerItemLayout, new Rectangle (0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
			HDisclaimerLayout.Children.Add (BottomSeparatorDisclaimer, new Rectangle (0, 1, 1, 0.02), AbsoluteLayoutFlags.All);

			// Sincronizza
			AbsoluteLayout HSincronizzaLayout = new AbsoluteLayout ();

			// White at the top because this entry sits apart from the others near the bottom, so
			// no neighbour's bottom line is drawn above it.
			BoxView TopSeparatorSincronizza = new BoxView {
				Color = Color.White,
				HeightRequest = 1
			};

			// Not placed in the same band as the other bottom lines; it goes into the lower half
			// container below.
			BoxView BottomSeparatorSincronizza = new BoxView {
				Color = Color.White,
				HeightRequest = 1
			};

			// Same icon-plus-title arrangement as the other entries.
			AbsoluteLayout SincronizzaItemLayout = new AbsoluteLayout ();

			Image SincronizzaIcon = new Image { 
				Source = Device.OnPlatform<ImageSource> (
					iOS: ImageSource.FromFile ("Icons/DispatchPageSync-Icon.png"),
					Android: ImageSource.FromFile ("DispatchPageSync_Icon.png"),
					WinPhone: null
				),
				Aspect = Aspect.AspectFit
			};

			CustomLabel SincronizzaTitle = new CustomLabel {
				Text = "Sincronizza",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Light",
				FontSize = 16,
				YAlign = TextAlignment.Center
			};

			// Same geometry as the other entries.
			SincronizzaItemLayout.Children.Add (SincronizzaIcon, new Rectangle (0, 0.5, 0.13, 0.52), AbsoluteLayoutFlags.All);
			SincronizzaItemLayout.Children.Add (SincronizzaTitle, new Rectangle (1, 0.5, 0.84, 1), AbsoluteLayoutFlags.All);

			// Upper half of the entry: top line plus icon and title.
			AbsoluteLayout SincronizzaTitleLayout = new AbsoluteLayout ();

			// Lower half of the entry: holds only the bottom line at its lower edge.
			AbsoluteLayout SincronizzaLabelLayout = new AbsoluteLayout ();

			// A plain Label rather than CustomLabel, smaller than the titles, carrying fixed
			// explanatory text under the entry.
			Label SincronizzaLabel = new Label {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Light",
				FontSize = 13,
				XAlign = TextAlignment.Start,
				YAlign = TextAlignment.Center,
				Text = "La sincronizzazione della base dati potrebbe richiedere alcuni minuti."
			};

			// Top line at 0–0.02 of the upper half.
			SincronizzaTitleLayout.Children.Add (TopSeparatorSincronizza, new Rectangle (0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
			// Height 0.98 at y = 1 gives a top of 0.02, so the item fills the rest of the upper
			// half under the line.
			SincronizzaTitleLayout.Children.Add (SincronizzaItemLayout, new Rectangle (0, 1, 1, 0.98), AbsoluteLayoutFlags.All);
			// At y = 1 with height 0.02, the line lies on the bottom edge of the lower half, which
			// is the bottom of the whole entry.
			SincronizzaLabelLayout.Children.Add (BottomSeparatorSincronizza, new Rectangle (0, 1, 1, 0.02), AbsoluteLayoutFlags.All);
			// Upper half, 0–0.5 of the entry height.
			HSincronizzaLayout.Children.Add (SincronizzaTitleLayout, new Rectangle (0, 0, 1, 0.5), AbsoluteLayoutFlags.All);
			// Lower half, 0.5–1.
			HSincronizzaLayout.Children.Add (SincronizzaLabelLayout, new Rectangle (0, 1, 1, 0.5), AbsoluteLayoutFlags.All);
			// Height 0.65 at y = 1 gives a top of 0.35, so the text box spans 0.35–1 and overlaps
			// the bottom of the upper half. It is added last, so it is drawn above both halves,
			// with its text centered around 0.675.
			HSincronizzaLayout.Children.Add (SincronizzaLabel, new Rectangle (0, 1, 1, 0.65), AbsoluteLayoutFlags.All);

			// Versione e Contatti
			AbsoluteLayout HCreditsLayout = new AbsoluteLayout ();

			// Transparent for the same reason as the other middle entries: the entry above
			// supplies the dividing line.
			BoxView TopSeparatorCredits = new BoxView {
				Color = Color.Transparent,
				HeightRequest = 1
			};

			// White bottom line closing the group of four entries.
			BoxView BottomSeparatorCredits = new BoxView {
				Color = Color.White,
				HeightRequest = 1
			};

			// Same icon-plus-title arrangement.
			AbsoluteLayout CreditsItemLayout = new AbsoluteLayout ();

			Image CreditsIcon = new Image { 
				Source = Device.OnPlatform<ImageSource> (
					iOS: ImageSource.FromFile ("Icons/DispatchPageCredits-Icon.png"),
					Android: ImageSource.FromFile ("DispatchPageCredits_Icon.png"),
					WinPhone: null
				),
				Aspect = Aspect.AspectFit 
			};

			CustomLabel CreditsTitle = new CustomLabel {
				Text = "Versione e Contatti",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Light",
				FontSize = 16,
				YAlign = TextAlignment.Center
			};

			// Same geometry as the other entries.
			CreditsItemLayout.Children.Add (CreditsIcon, new Rectangle (0, 0.5, 0.13, 0.52), AbsoluteLayoutFlags.All);
			CreditsItemLayout.Children.Add (CreditsTitle, new Rectangle (1, 0.5, 0.84, 1), AbsoluteLayoutFlags.All);

			// Same three-band split.
			HCreditsLayout.Children.Add (TopSeparatorCredits, new Rectangle (0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
			HCreditsLayout.Children.Add (CreditsItemLayout, new Rectangle (0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
			HCreditsLayout.Children.Add (BottomSeparatorCredits, new Rectangle (0, 1, 1, 0.02), AbsoluteLayoutFlags.All);

			// Istruzioni command
			TapGestureRecognizer HIstruzioniTap = new TapGestureRecognizer ();
			// Bound to ShowInstructionPageCommand on the BindingContext, so what this tap does
			// depends on the context object.
			HIstruzioniTap.SetBinding (TapGestureRecognizer.CommandProperty, "ShowInstructionPageCommand");
			// The gesture sits on the whole entry layout, so taps on the separators, icon or title
			// all count.
			HIstruzioniLayout.GestureRecognizers.Add (HIstruzioniTap);

			// Mappa command
			TapGestureRecognizer HMappaTap = new TapGestureRecognizer ();
			// Handled inside the page: the command simply calls ShowMappa, with no BindingContext
			// lookup.
			HMappaTap.Command = new Command (() => {
				ShowMappa ();
			});
			// Attached to the whole map entry.
			HMappaLayout.GestureRecognizers.Add (HMappaTap);

			// Disclaimer command
			TapGestureRecognizer HDisclaimerTap = new TapGestureRecognizer ();
			// Also handled locally, through ShowDisclaimer.
			HDisclaimerTap.Command = new Command (() => {
				ShowDisclaimer ();
			});
			// Attached to the whole disclaimer entry.
			HDisclaimerLayout.GestureRecognizers.Add (HDisclaimerTap);

			// Credits command
			TapGestureRecognizer HCreditsTap = new TapGestureRecognizer ();
			// Bound to GoToCreditsPageCommand on the BindingContext rather than calling
			// ShowCredits here.
			HCreditsTap.SetBinding (TapGestureRecognizer.CommandProperty, "GoToCreditsPageCommand");
			// Attached to the whole credits entry.
			HCreditsLayout.GestureRecognizers.Add (HCreditsTap);

			// Sincronizza command
			TapGestureRecognizer HSincronizzaTap = new TapGestureRecognizer ();
			// Bound to GoToSyncPageCommand on the BindingContext.
			HSincronizzaTap.SetBinding (TapGestureRecognizer.CommandProperty, "GoToSyncPageCommand");
			// Attached to the entry's outer layout, so taps on the explanatory text below the
			// title also fire it.
			HSincronizzaLayout.GestureRecognizers.Add (HSincronizzaTap);

			// Add menu items
			MenuItemsLayout.Children.Add (HIstruzioniLayout, new Rectangle (0, 0, 1, 0.09), AbsoluteLayoutFlags.All);
			// Each entry is 0.09 tall. At y = 0.1 the top is (1 − 0.09) × 0.1 = 0.091, one
			// thousandth below the first entry's bottom at 0.09.
			MenuItemsLayout.Children.Add (HMappaLayout, new Rectangle (0, 0.1, 1, 0.09), AbsoluteLayoutFlags.All);
			// Top = 0.91 × 0.2 = 0.182, again just below the previous entry, which ends at 0.181.
			MenuItemsLayout.Children.Add (HDisclaimerLayout, new Rectangle (0, 0.2, 1, 0.09), AbsoluteLayoutFlags.All);
			// Top = 0.91 × 0.3 = 0.273, and the entry ends at 0.363.
			MenuItemsLayout.Children.Add (HCreditsLayout, new Rectangle (0, 0.3, 1, 0.09), AbsoluteLayoutFlags.All);
			// Twice as tall, to hold the explanatory text. Top = (1 − 0.18) × 0.92 = 0.7544 and
			// bottom = 0.9344, leaving this entry detached near the foot of the list.
			MenuItemsLayout.Children.Add (HSincronizzaLayout, new Rectangle (0, 0.92, 1, 0.18), AbsoluteLayoutFlags.All);

			// Add menu items layout to content layout
			DispatchPageContentLayout.Children.Add (MenuItemsLayout);

			// Add title and content layout to main layout
			Layout.Children.Add (DispatchPageTitleLayout, new Rectangle (0, 0, 1, SECTION_TITLE_HEIGHT), AbsoluteLayoutFlags.All);
			// The title row takes 0–0.1140625 of the page. The content row at y = 1 with height
			// 0.8859375 has a top of (1 − 0.8859375) × 1 = 0.1140625, so the two rows meet exactly
			// with no gap or overlap.
			Layout.Children.Add (DispatchPageContentLayout, new Rectangle (0, 1, 1, SECTION_CONTENT_HEIGHT), AbsoluteLayoutFlags.All);

			// Add to page
			Content = Layout;
		}

		private const int SEPARATOR_WIDTH = 2;

		/// <summary>
		/// Under AbsoluteLayoutFlags.All, 1 means the full parent size. These two values make each
		/// overlay cover the whole root layout.
		/// </summary>
		private const double SCREEN_WIDTH = 1;
		private const double SCREEN_HEIGHT = 1;
		/// <summary>
		/// Fraction of the page height used by every title bar, on the menu and on each overlay
		/// alike.
		/// </summary>
		private const double SECTION_TITLE_HEIGHT = 0.1140625;
		/// <summary>
		/// The complement of the title height, 1 − 0.1140625 = 0.8859375. Because it is derived,
		/// changing SECTION_TITLE_HEIGHT keeps title and content tiling the page.
		/// </summary>
		private const double SECTION_CONTENT_HEIGHT = SCREEN_HEIGHT - SECTION_TITLE_HEIGHT;

		/// <summary>
		/// The root of the page. It is assigned in the constructor and shared by every Show and
		/// Hide method. Children added later are drawn above earlier ones, which is how overlays
		/// cover the menu.
		/// </summary>
		AbsoluteLayout Layout;

		/// <summary>
		/// Raised when the hardware back button is pressed, provided at least one handler is
		/// attached.
		/// </summary>
		public event EventHandler RaiseBackButtonPressed;

		/// <summary>
		/// Returning true tells Xamarin.Forms the press was handled, which suppresses the default
		/// back action. With no subscriber it returns false, so the platform default applies.
		/// </summary>
		protected override bool OnBackButtonPressed ()
		{
			bool ret = false;

			// Only raise the event if someone's actually listening.
			if (RaiseBackButtonPressed != null) {
				// The page itself is passed as the sender, with empty EventArgs.
				RaiseBackButtonPressed (this, new EventArgs ());
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Holds the disclaimer overlay while it is shown and is null otherwise. HideDisclaimer
		/// uses it to find what to take out.
		/// </summary>
		AbsoluteLayout DisclaimerLayout;

		/// <summary>
		/// Builds a full-page overlay: a title bar with a back tap target above a scrollable block
		/// of title, image and fixed text. The overlay is added to Layout last, so it covers the
		/// menu and inherits Layout's BindingContext for its visibility binding.
		/// </summary>
		public void ShowDisclaimer ()
		{
			// Create disclaimer layout
			DisclaimerLayout = new AbsoluteLayout ();

			// OneWayToSource makes the overlay's IsVisible flow into DisclaimerIsVisible on the
			// BindingContext. Nothing flows back, so the context cannot show or hide the overlay
			// through that property.
			DisclaimerLayout.SetBinding (IsVisibleProperty, "DisclaimerIsVisible", BindingMode.OneWayToSource);
			// Marks the overlay as shown; this is the value the binding reports to the source.
			DisclaimerLayout.IsVisible = true;

			// Create disclaimer page titlebar
			AbsoluteLayout TitleLayout = new AbsoluteLayout {
				BackgroundColor = Color.FromHex ("#f18905")
			};

			// Create back button for disclaimer page
			CustomLabel HideDisclaimerLabel = new CustomLabel {
				Text = "< Indietro",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 16,
				XAlign = TextAlignment.Start,
				YAlign = TextAlignment.Center
			};

			// An empty layout used as an invisible hit area over the left 30 percent of the bar.
			// Added after the label, it sits above it and catches taps on the label and the space
			// around it.
			AbsoluteLayout HideDisclaimerLayout = new AbsoluteLayout ();

			// One tap is enough.
			TapGestureRecognizer HideDisclaimerTap = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			// Calls HideDisclaimer on this page directly rather than a BindingContext command.
			HideDisclaimerTap.Command = new Command (() => {
				HideDisclaimer ();
			});
			HideDisclaimerLayout.GestureRecognizers.Add (HideDisclaimerTap);

			// Left edge = (1 − 0.3) × 0.04 = 0.028 and top = (1 − 0.35) × 0.725 = 0.47125, which
			// keeps the back text in the same band as the menu title.
			TitleLayout.Children.Add (HideDisclaimerLabel, new Rectangle (0.04, 0.725, 0.3, 0.35), AbsoluteLayoutFlags.All);
			// x = 0, width 0.3, full height: the hit area described above.
			TitleLayout.Children.Add (HideDisclaimerLayout, new Rectangle (0, 0, 0.3, 1), AbsoluteLayoutFlags.All);

			// Lets the fixed text scroll when it is taller than the content region. Its background
			// hex differs from the title bar's.
			ScrollView DisclaimerContentScrollView = new ScrollView {
				BackgroundColor = Color.FromHex ("#f2a003")
			};

			// Spacing of 20 between the title, image and text, with 16 units of padding on every
			// side.
			StackLayout DisclaimerContentLayout = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Spacing = 20,
				Padding = new Thickness (16)
			};

			// Centered heading of the overlay.
			CustomLabel DisclaimerPageTitle = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Light",
				FontSize = 28,
				Text = "Disclaimer",
				XAlign = TextAlignment.Center
			};

			// HeightRequest 150 limits the height, AspectFit keeps the ratio inside it, and Center
			// keeps the image horizontally centered.
			Image DisclaimerPageImage = new Image { 
				Source = Device.OnPlatform<ImageSource> (
					iOS: ImageSource.FromFile ("Images/DisclaimerImage.png"),
					Android: ImageSource.FromFile ("DisclaimerImage.png"),
					WinPhone: null
				),
				Aspect = Aspect.AspectFit,
				HeightRequest = 150,
				HorizontalOptions = LayoutOptions.Center
			};

			// Fixed text; each \n\n produces a blank line between paragraphs.
			CustomLabel DisclaimerPageText = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Light",
				FontSize = 16,
				Text = "BribeNor offre un servizio di diffusione informativa dei foglietti illustrativi dei farmaci contenuti nella banca dati dell' AIFA (Agenzia Italiana del Farmaco) e in nessun modo deve essere usato per sostituire l'esperienza e il parere del medico.\n\nPrima di assumere un farmaco ti consigliamo comunque di leggere con attenzione il foglietto illustrativo.\n\nBribeNor non comprende creme emollienti o protettive, vaccini, insetticidi, ricostituenti, integratori, tonici e stimolanti dell'appetito."
			};

			// The order of adding sets the top-to-bottom order: heading, image, then text.
			DisclaimerContentLayout.Children.Add (DisclaimerPageTitle);
			DisclaimerContentLayout.Children.Add (DisclaimerPageImage);
			DisclaimerContentLayout.Children.Add (DisclaimerPageText);

			// Add content to scroll view
			DisclaimerContentScrollView.Content = DisclaimerContentLayout;

			// Add title and content to layout
			DisclaimerLayout.Children.Add (TitleLayout, new Rectangle (0, 0, 1, SECTION_TITLE_HEIGHT), AbsoluteLayoutFlags.All);
			// The same title/content split as the menu, so the overlay's bar lines up with the one
			// it covers.
			DisclaimerLayout.Children.Add (DisclaimerContentScrollView, new Rectangle (0, 1, 1, SECTION_CONTENT_HEIGHT), AbsoluteLayoutFlags.All);

			// Add disclaimer layout to main layout
			Layout.Children.Add (DisclaimerLayout, new Rectangle (0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), AbsoluteLayoutFlags.All);
		}

		/// <summary>
		/// The order matters. IsVisible goes false while the binding is still attached, so false
		/// reaches DisclaimerIsVisible. Only then is the binding removed and the overlay taken out
		/// of Layout. Clearing the field makes a second call a no-op and lets the next
		/// ShowDisclaimer build a fresh overlay.
		/// </summary>
		public void HideDisclaimer ()
		{
			if (DisclaimerLayout != null) {
				DisclaimerLayout.IsVisible = false;
				DisclaimerLayout.RemoveBinding (IsVisibleProperty);
				Layout.Children.Remove (DisclaimerLayout);
				DisclaimerLayout = null;
			}
		}

		/// <summary>
		/// Holds the map overlay while it is shown and is null otherwise.
		/// </summary>
		AbsoluteLayout MappaLayout;

		/// <summary>
		/// Builds the map overlay around a WebView. The HTML comes from one of two sources. When
		/// the device reports the manufacturer "Apple", the file Mappa/mappa.html is read
		/// asynchronously and the overlay is attached later on the main thread. Otherwise the
		/// inline HTML from GetHtmlMappa is used and the overlay is attached before this method
		/// returns.
		/// </summary>
		public void ShowMappa ()
		{
			// Resolved again here because the manufacturer decides how the HTML is loaded.
			IDevice device = Resolver.Resolve<IDevice> ();
			int device_width = device.Display.Width;

			// Create mappa layout
			MappaLayout = new AbsoluteLayout ();

			// The overlay's IsVisible is written into MappaIsVisible on the BindingContext; the
			// value never flows back.
			MappaLayout.SetBinding (IsVisibleProperty, "MappaIsVisible", BindingMode.OneWayToSource);
			// Marks the overlay as shown for the binding's source.
			MappaLayout.IsVisible = true;

			// Create mappa page titlebar
			AbsoluteLayout NavigationBar = new AbsoluteLayout {
				BackgroundColor = Color.FromHex ("#f18905")
			};

			// Create back button for mappa page
			CustomLabel HideMappaLabel = new CustomLabel {
				Text = "< Indietro",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 16,
				XAlign = TextAlignment.Start,
				YAlign = TextAlignment.Center
			};

			// Invisible hit area over the left 30 percent of the bar, the same as in the
			// disclaimer overlay.
			AbsoluteLayout HideMappaLayout = new AbsoluteLayout ();

			TapGestureRecognizer HideMappaTap = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			// Calls HideMappa on this page directly.
			HideMappaTap.Command = new Command (() => {
				HideMappa ();
			});
			HideMappaLayout.GestureRecognizers.Add (HideMappaTap);

			// Same back-label geometry as the other overlays: left 0.028, top 0.47125.
			NavigationBar.Children.Add (HideMappaLabel, new Rectangle (0.04, 0.725, 0.3, 0.35), AbsoluteLayoutFlags.All);
			NavigationBar.Children.Add (HideMappaLayout, new Rectangle (0, 0, 0.3, 1), AbsoluteLayoutFlags.All);

			// Region below the bar that will hold the WebView at full size.
			AbsoluteLayout ContentLayout = new AbsoluteLayout ();

			// Created before the branch so both paths fill the same view.
			WebView webView = new WebView ();
			// An exact, case-sensitive string comparison: only the value "Apple" takes the file
			// path.
			if (device.Manufacturer == "Apple") {
				// The continuations use this call's overlay, even when another ShowMappa has
				// replaced the field before the file is read.
				AbsoluteLayout mappaLayout = MappaLayout;
				// PCLStorage first resolves the file. ContinueWith without a scheduler argument
				// uses TaskScheduler.Current, so the continuations may run off the UI thread; this
				// is why the view changes below are marshalled.
				FileSystem.Current.GetFileFromPathAsync ("Mappa/mappa.html").ContinueWith ((result) => {
					// result.Result is the file found by the lookup. The text read is chained
					// inside, so it starts only after the lookup has finished.
					result.Result.ReadAllTextAsync ().ContinueWith ((textResult) => {
						// The loaded text becomes the WebView's HTML content.
						var htmlSource = new HtmlWebViewSource ();
						htmlSource.Html = textResult.Result;
						webView.Source = htmlSource;

						// Adding children must happen on the UI thread. The work is queued, so the
						// overlay appears only after both reads finish, possibly well after
						// ShowMappa has returned.
						Device.BeginInvokeOnMainThread(() => {
							ContentLayout.Children.Add (webView, new Rectangle (0, 0, 1, 1), AbsoluteLayoutFlags.All);

							// Add title and content to layout
							mappaLayout.Children.Add (NavigationBar, new Rectangle (0, 0, 1, SECTION_TITLE_HEIGHT), AbsoluteLayoutFlags.All);
							// Uses the captured overlay, as the comment above explains.
							mappaLayout.Children.Add (ContentLayout, new Rectangle (0, 1, 1, SECTION_CONTENT_HEIGHT), AbsoluteLayoutFlags.All);

							// Add mappa layout to main layout
							Layout.Children.Add (mappaLayout, new Rectangle (0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), AbsoluteLayoutFlags.All);
						});
					});
				});
			} else {
				// The synchronous path: the HTML is built in memory, so nothing waits.
				var htmlSource = new HtmlWebViewSource ();
				htmlSource.Html = GetHtmlMappa ();
				// Sets the inline HTML as the WebView's content.
				webView.Source = htmlSource;
				// The WebView fills its content region.
				ContentLayout.Children.Add (webView, new Rectangle (0, 0, 1, 1), AbsoluteLayoutFlags.All);

				// Add title and content to layout
				MappaLayout.Children.Add (NavigationBar, new Rectangle (0, 0, 1, SECTION_TITLE_HEIGHT), AbsoluteLayoutFlags.All);
				// Same title/content split as the menu.
				MappaLayout.Children.Add (ContentLayout, new Rectangle (0, 1, 1, SECTION_CONTENT_HEIGHT), AbsoluteLayoutFlags.All);

				// Add mappa layout to main layout
				Layout.Children.Add (MappaLayout, new Rectangle (0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), AbsoluteLayoutFlags.All);
			}
		}

		/// <summary>
		/// Returns a constant verbatim string, where each doubled quote stands for one quote
		/// character in the HTML. The markup holds an intro block followed by a left and a right
		/// container of categoria blocks. Each block has an image and a list of items separated by
		/// &lt;br /&gt;. Their look comes from the linked stylesheet, and the final clear div ends
		/// the floated columns.
		/// </summary>
		private string GetHtmlMappa ()
		{
			// Accented letters are written as HTML entities such as &ograve;, so the text depends
			// only on the WebView decoding entities.
			return
				@"<html>
				    <head>
				        <link rel=""stylesheet"" href=""styleMappa.css"" />
				    </head>
				    <body>
				        <div class=""introduzione"">
				            I tipi di farmaci contenuti in <b>BribeNor</b> sono classificati secondo un criterio standard e
				            professionale (ATC) che pu&ograve; risultare rigido e poco intuitivo. Perci&ograve; per eseguire nel modo
				            migliore la tua <b>ricerca per tipo</b> aiutati con questa mappa che contiene tutte le tipologie dei
				            farmaci suddivise <b>per organi ed argomenti</b>.
				        </div>
				        
				        <div class=""left-area"">
				            
				            <div class=""categoria"">
				                <img src=""FarmaciPressione.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    adrenergico ad azione centrale<br />
				                    alfa-bloccante<br />
				                    antagonista angiotensina<br />
				                    antagonista angiotensina + diuretico<br />
				                    antagonista dell aldosterone<br />
				                    antiipertensivo<br />
				                    antiipertensivo (ACE inibitore)<br />
				                    antiipertensivo (ACE inibitore + diuretico)<br />
				                    antiipertensivo ad azione periferica, alfa-bloccante<br />
				                    antiipertensivo calcio antagonista<br />
				                    antiipertensivo calcio antagonista (prevalente effetto cardiaco)<br />
				                    antiipertensivo calcio antagonista (prevalente effetto vascolare)<br />
				                    antiipertensivo diuretico<br />
				                    beta-bloccante<br />
				                    diuretico<br />
				                    diuretico risparmiatore di potassio<br />
				                    diuretico sulfonamidico<br />
				                    diuretico tiazidico<br />
				                    inibitore della renina<br />
				                    ipotensivo<br />
				                    ipotensivo alfa e beta-bloccante<br />
				                    ipotensivo beta-bloccante<br />
				                    ipotensivo beta-bloccante non selettivo<br />
				                    ipotensivo beta-bloccante selettivo
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""MetabolismoNutrizione.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    analogo dell'insulina<br />
				                    antiacido gastrico<br />
				                    antibiotico intestinale<br />
				                    antidiarroico<br />
				                    antiemetico<br />
				                    antifungino intestinale<br />
				                    antiinfiammatorio intestinale<br />
				                    antiinfiammatorio stomatologico<br />
				                    antinausea<br />
				                    antisettico orale<br />
				                    antispastico intestinale<br />
				                    contro le alterazioni metaboliche<br />
				                    enzimatico<br />
				                    inibitore della lipasi<br />
				                    inibitore della pompa protonica<br />
				                    ipoglicemizzante<br />
				                    ipoglicemizzante orale<br />
				                    ipolipemizzante<br />
				                    fibrato<br />
				                    lassativo<br />
				                    per i disturbi intestinali<br />
				                    per la cura di iperkaliemia e iperfosfatemia<br />
				                    per la terapia biliare<br />
				                    procinetico<br />
				                    statina<br />
				                    sulfanilurea<br />
				                    vitamina
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""OcchioOrecchio.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    antibiotico per l'occhio<br />
				                    antiglaucoma<br />
				                    antiglaucoma parasimpaticomimetico<br />
				                    antiglaucoma simpaticomimetico<br />
				                    antiinfiammatorio antibiotico per l'occhio<br />
				                    antiinfiammatorio per l'occhio<br />
				                    antineovascolarizzazione<br />
				                    anestetico per l'occhio<br />
				                    antiallergico e decongestionante per l'occhio<br />
				                    antibiotico antiinfiammatorio per l'orecchio<br />
				                    antibiotico per l'orecchio<br />
				                    antiglaucoma<br />
				                    antiglaucoma analogo delle prostaglandine<br />
				                    antiglaucoma beta-bloccante<br />
				                    antiglaucoma inibitore dell'anidrasi carbonica<br />
				                    antiglaucoma simpaticomimetico<br />
				                    antivirale per l'occhio<br />
				                    midiratico cicloplegico
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""FarmaciCuore.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    adrenergico<br />
				                    altri preparati cardiaci<br />
				                    antiaritmico<br />
				                    antiaritmico (classe Ia)<br />
				                    antiaritmico (classe Ia - III)<br />
				                    antiaritmico (classe Ib)<br />
				                    antiaritmico (classe Ic)<br />
				                    antiaritmico (classe II)<br />
				                    antiaritmico (classe III)<br />
				                    antiaritmico (classe IV)<br />
				                    calcio antagonista (prevalente effetto cardiaco)<br />
				                    cardiaco<br />
				                    cardiaco adrenergico<br />
				                    digitalico<br />
				                    glicoside<br />
				                    nitrato<br />
				                    per terapia cardiaca<br />
				                    prostaglandina<br />
				                    vasodilatatore coronarico
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""SistemaRespiratorio.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    antiasmatico adrenergico per aereosol<br />
				                    anticolinergico antiasmatico<br />
				                    agonista beta 2 adrenergico antiasmatico<br />
				                    antiasmatico<br />
				                    antiasmatico adrenergico<br />
				                    antistaminico sistemico<br />
				                    antitosse<br />
				                    broncodilatatore<br />
				                    broncodilatatore antiasmatico<br />
				                    decongestionante nasale<br />
				                    disinfettante per gola e bocca<br />
				                    espettorante<br />
				                    glucocorticoide antiasmatico<br />
				                    per aereosol<br />
				                    stimolante respiratorio<br />
				                    xantina
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""OssaMuscoli.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    anti osteoporosi<br />
				                    antigottoso<br />
				                    difosfonato<br />
				                    integratore del calcio<br />
				                    miorilassante<br />
				                    miorilassante ad azione diretta<br />
				                    miorilassante centrale<br />
				                    miorilassante periferico
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""ImmunologiciAntitumorali.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    analogo dell'ormone di liberazione delle gonadotropine [GnRH]<br />
				                    antiandrogeno<br />
				                    antiestrogenico<br />
				                    antimetabolita<br />
				                    antireumatico che modifica la malattia (DMARD)<br />
				                    antitumorale<br />
				                    chemioterapico<br />
				                    citostatico<br />
				                    citotossico<br />
				                    derivato del progesterone<br />
				                    immunosoppressore<br />
				                    inibitore dell aromatasi<br />
				                    ormonale
				                </div>
				            </div>
				        </div>
				        
				        <div class=""separator""></div>
				        
				        <div class=""right-area"">
				            
				            <div class=""categoria"">
				                <img src=""AntibioticiAntivirali.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    antibiotico<br />
				                    amfenicolo<br />
				                    aminoglicoside<br />
				                    analogo purinico<br />
				                    antielmintico<br />
				                    antimalarico<br />
				                    antimicotico<br />
				                    antimicotico per uso locale<br />
				                    antimicotico per uso sistemico<br />
				                    antimicobatterico<br />
				                    antiprotozoario<br />
				                    antivirale sistemico<br />
				                    beta-lattamico<br />
				                    cefalosporina<br />
				                    chinolonico<br />
				                    delle vie urinarie<br />
				                    fluorochinolone<br />
				                    glicopeptidico<br />
				                    inibitore della neuraminidasi<br />
				                    inibitore della trascrittasi inversa<br />
				                    inibitore delle proteasi<br />
				                    lincosamide<br />
				                    macrolide<br />
				                    penicillina<br />
				                    per il trattamento delle infezioni da HIV<br />
				                    polimixina<br />
				                    sulfamidico<br />
				                    tetraciclina<br />
				                    triazolico
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""SistemaNervoso.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    agonista della benzodiazepina<br />
				                    agonista della melatonina<br />
				                    agonista della serotonina<br />
				                    anestetico generale<br />
				                    ansiolitico<br />
				                    ansiolitico (benzodiazepina)<br />
				                    anticolinergico<br />
				                    antidemenza<br />
				                    antidepressivo<br />
				                    antidolorifico oppioide<br />
				                    antiemicranico<br />
				                    antiepilettico<br />
				                    antiparkinson<br />
				                    antipsicotico<br />
				                    antivertigine<br />
				                    barbiturico<br />
				                    benzodiazepina<br />
				                    contro la dipendenza<br />
				                    derivato dell ergot<br />
				                    derivato dell idantoina<br />
				                    dopaminergico<br />
				                    fenotiazina<br />
				                    GABAergico<br />
				                    idrocarburo<br />
				                    inibitore della MAO<br />
				                    inibitore della ricaptazione della serotonina<br />
				                    inibitore non selettivo della MAO<br />
				                    ipnotico e sedativo<br />
				                    oppioide<br />
				                    parasimpaticomimetico<br />
				                    per il sistema nervoso<br />
				                    pseudobenzodiazepina<br />
				                    psicostimolante<br />
				                    salicilato<br />
				                    triptano<br />
				                    vasodilatatore cerebrale
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""UrologiciGinecologici.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    agonista dell ossitocina<br />
				                    androgeno<br />
				                    antagonista alfa adrenergico<br />
				                    antiandrogeno<br />
				                    anti-estrogenico<br />
				                    antibiotico ginecologico<br />
				                    anticoncezionale<br />
				                    anticoncezionale ad uso topico<br />
				                    anticoncezionale sistemico<br />
				                    antisettico ginecologico<br />
				                    antispastico urologico<br />
				                    contro la disfunzione erettile<br />
				                    contro la ipertrofia prostatica<br />
				                    derivato imidazolico<br />
				                    estrogenico<br />
				                    estrogeno<br />
				                    ginecologico<br />
				                    inibitore della prolattina<br />
				                    inibitore della testosterone 5 alfa reduttasi<br />
				                    inibitore dell aromatasi<br />
				                    ossitocico<br />
				                    per la menopausa<br />
				                    progestinico<br />
				                    progestinico ed estrogeno (per la menopausa)<br />
				                    stimolante l'ovulazione<br />
				                    urologico
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""AntinfiammatoriDermatologici.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    anestetico locale<br />
				                    antiacne<br />
				                    antibiotico per uso locale<br />
				                    antidolorifico<br />
				                    antidolorifico non steroideo<br />
				                    antidolorifico oppioide<br />
				                    antidoto<br />
				                    antiinfiammatorio corticosteroideo<br />
				                    antiinfiammatorio corticosteroideo per uso locale<br />
				                    antiinfiammatorio non steroideo<br />
				                    antiinfiammatorio locale<br />
				                    antimicotico<br />
				                    antimicotico per uso locale<br />
				                    antipruriginoso<br />
				                    antipsoriasico<br />
				                    antireumatico che modifica la malattia (DMARD)<br />
				                    antivirale locale<br />
				                    chelante del ferro<br />
				                    cicatrizzante<br />
				                    dermatologico<br />
				                    per uso locale
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""FarmaciOrmonali.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    analogo della somatostatina<br />
				                    antiparatiroideo<br />
				                    contro l'ipertiroidismo<br />
				                    contro l'ipotiroidismo<br />
				                    inibitore del fattore della crescita<br />
				                    ormone di rilascio delle gonadotropine<br />
				                    ormone paratiroideo<br />
				                    ormone tiroideo
				                </div>
				            </div>
				            <div class=""categoria"">
				                <img src=""FarmaciSangueVasi.png"" />
				                <div style=""clear: both;""></div>
				                <div class=""items"">
				                    antianemico<br />
				                    antiemorragico<br />
				                    antiemorroidale<br />
				                    antivaricoso<br />
				                    antiaggregante<br />
				                    antitrombotico<br />
				                    antitrombotico antiaggregante<br />
				                    correlato al sangue<br />
				                    derivato dell eparina<br />
				                    ematologico<br />
				                    emostatico<br />
				                    fibrinolitico<br />
				                    vasodilatatore<br />
				                    vasodilatatore periferico<br />
				                    vasoprotettore
				                </div>
				            </div>
				            
				        </div>
				        <div style=""clear: both;""></div>
				    </body>
				</html>";
		}

		/// <summary>
		/// The same sequence as HideDisclaimer. False is written to MappaIsVisible before the
		/// binding is dropped, then the overlay leaves Layout and the field is cleared, so a
		/// repeated call does nothing.
		/// </summary>
		public void HideMappa ()
		{
			if (MappaLayout != null) {
				MappaLayout.IsVisible = false;
				MappaLayout.RemoveBinding (IsVisibleProperty);
				Layout.Children.Remove (MappaLayout);
				MappaLayout = null;
			}
		}

		/// <summary>
		/// The instruction overlay while shown, null after HideIstruzioni.
		/// </summary>
		AbsoluteLayout IstruzioniLayout;
		/// <summary>
		/// The gallery area inside the overlay where SetItemIstruzioni places the current picture.
		/// ShowIstruzioni assigns it.
		/// </summary>
		AbsoluteLayout IstruzioniContentLayout;
		/// <summary>
		/// The picture currently shown in the gallery, or null when none has been set.
		/// </summary>
		Image itemIstruzioni;

		/// <summary>
		/// Builds the instruction overlay. Here the back tap, both arrow taps and both arrow
		/// opacities are all bound to the BindingContext instead of to methods of this page. The
		/// gallery starts empty and shows a picture only after SetItemIstruzioni is called.
		/// </summary>
		public void ShowIstruzioni ()
		{
			// Create instruction layout
			IstruzioniLayout = new AbsoluteLayout ();

			// The overlay's IsVisible is written into IstruzioniIsVisible on the BindingContext.
			IstruzioniLayout.SetBinding (IsVisibleProperty, "IstruzioniIsVisible", BindingMode.OneWayToSource);
			// Marks the overlay as shown for the binding's source.
			IstruzioniLayout.IsVisible = true;

			// Create instruction page titlebar
			AbsoluteLayout TitleLayout = new AbsoluteLayout {
				BackgroundColor = Color.FromHex ("#f18905")
			};

			// Create back button for instruction page
			CustomLabel HideIstruzioniLabel = new CustomLabel {
				Text = "< Indietro",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 16,
				XAlign = TextAlignment.Start,
				YAlign = TextAlignment.Center
			};

			// Invisible hit area over the left 30 percent of the bar.
			AbsoluteLayout HideIstruzioniLayout = new AbsoluteLayout ();

			TapGestureRecognizer HideIstruzioniTap = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			// Unlike the other overlays, the back tap goes through HideInstructionPageCommand on
			// the BindingContext rather than calling HideIstruzioni directly.
			HideIstruzioniTap.SetBinding (TapGestureRecognizer.CommandProperty, "HideInstructionPageCommand");
			HideIstruzioniLayout.GestureRecognizers.Add (HideIstruzioniTap);
		
			// Same back-label geometry as the other overlays.
			TitleLayout.Children.Add (HideIstruzioniLabel, new Rectangle (0.04, 0.725, 0.3, 0.35), AbsoluteLayoutFlags.All);
			TitleLayout.Children.Add (HideIstruzioniLayout, new Rectangle (0, 0, 0.3, 1), AbsoluteLayoutFlags.All);

			// Create instruction page gallery
			IstruzioniContentLayout = new AbsoluteLayout {
				BackgroundColor = Color.FromHex ("#f2a003")
			};

			// Left arrow; its image source is chosen per platform like the icons.
			Image PrevIstruzioniArrow = new Image { 
				Source = Device.OnPlatform<ImageSource> (
					iOS: ImageSource.FromFile ("Images/left-arrow.png"),
					Android: ImageSource.FromFile ("left_arrow.png"),
					WinPhone: null
				),
				Aspect = Aspect.AspectFit
			};
			// The BindingContext controls this arrow's opacity through LeftArrowOpacity.
			PrevIstruzioniArrow.SetBinding (OpacityProperty, "LeftArrowOpacity");

			TapGestureRecognizer PrevIstruzioniArrowTap = new TapGestureRecognizer ();
			// A tap asks the BindingContext, through ShowPrevInstructionItemCommand, for the
			// previous item.
			PrevIstruzioniArrowTap.SetBinding (TapGestureRecognizer.CommandProperty, "ShowPrevInstructionItemCommand");
			PrevIstruzioniArrow.GestureRecognizers.Add (PrevIstruzioniArrowTap);

			// Right arrow, mirroring the left one.
			Image NextIstruzioniArrow = new Image { 
				Source = Device.OnPlatform<ImageSource> (
					iOS: ImageSource.FromFile ("Images/right-arrow.png"),
					Android: ImageSource.FromFile ("right_arrow.png"),
					WinPhone: null
				),
				Aspect = Aspect.AspectFit
			};
			// Opacity comes from RightArrowOpacity.
			NextIstruzioniArrow.SetBinding (OpacityProperty, "RightArrowOpacity");

			TapGestureRecognizer NextIstruzioniArrowTap = new TapGestureRecognizer ();
			// A tap invokes ShowNextInstructionItemCommand on the BindingContext.
			NextIstruzioniArrowTap.SetBinding (TapGestureRecognizer.CommandProperty, "ShowNextInstructionItemCommand");
			NextIstruzioniArrow.GestureRecognizers.Add (NextIstruzioniArrowTap);

			// Title bar over the top band, the same as the menu.
			IstruzioniLayout.Children.Add (TitleLayout, new Rectangle (0, 0, 1, SECTION_TITLE_HEIGHT), AbsoluteLayoutFlags.All);
			// The gallery fills the region below the bar.
			IstruzioniLayout.Children.Add (IstruzioniContentLayout, new Rectangle (0, 1, 1, SECTION_CONTENT_HEIGHT), AbsoluteLayoutFlags.All);
			// Added after the gallery, so the arrows are drawn over the picture. Height 0.2 at y =
			// 0.94 gives a top of 0.8 × 0.94 = 0.752 and a bottom of 0.952. Width 0.12 at x = 0
			// pins the arrow to the left edge.
			IstruzioniLayout.Children.Add (PrevIstruzioniArrow, new Rectangle (0, 0.94, 0.12, 0.2), AbsoluteLayoutFlags.All);
			// x = 1 pins the right arrow to the right edge at the same height.
			IstruzioniLayout.Children.Add (NextIstruzioniArrow, new Rectangle (1, 0.94, 0.12, 0.2), AbsoluteLayoutFlags.All);

			// Added last to Layout, so the overlay covers everything shown before it.
			Layout.Children.Add (IstruzioniLayout, new Rectangle (0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), AbsoluteLayoutFlags.All);
		}

		/// <summary>
		/// Prefix used only for the iOS path.
		/// </summary>
		private const string INSTRUCTION_ITEMS_FOLDER = "Istruzioni/";

		/// <summary>
		/// Requires ShowIstruzioni to have run, because IstruzioniContentLayout is dereferenced;
		/// while it is null, the Children access throws. The iOS source gets the folder prefix and
		/// the Android one does not: for "a.png", iOS loads "Istruzioni/a.png" and Android loads
		/// "a.png".
		/// </summary>
		public void SetItemIstruzioni (string imageSource)
		{
			// Removes the previous picture first, so at most one picture is in the gallery at a
			// time.
			if (itemIstruzioni != null) {
				IstruzioniContentLayout.Children.Remove (itemIstruzioni);
				itemIstruzioni = null;
			}

			itemIstruzioni = new Image { 
				Source = Device.OnPlatform<ImageSource> (
					iOS: ImageSource.FromFile (INSTRUCTION_ITEMS_FOLDER + imageSource),
					Android: ImageSource.FromFile (imageSource),
					WinPhone: null
				),
				Aspect = Aspect.AspectFit
			};

			// Fills the whole gallery. With height 1 the y value of 0.5 has no effect, and
			// AspectFit keeps the picture's ratio.
			IstruzioniContentLayout.Children.Add (itemIstruzioni, new Rectangle (0, 0.5, 1, 1), AbsoluteLayoutFlags.All);
		}

		/// <summary>
		/// Tears down in three guarded steps, each safe to repeat. Visibility false is written to
		/// IstruzioniIsVisible before that binding is removed, the picture reference is dropped,
		/// and then the overlay leaves Layout and its field is cleared.
		/// </summary>
		public void HideIstruzioni ()
		{
			if (IstruzioniLayout != null) {
				IstruzioniLayout.IsVisible = false;
				IstruzioniLayout.RemoveBinding (IsVisibleProperty);
			}

			// Clearing the reference means a later SetItemIstruzioni does not try to remove a
			// picture that belongs to an overlay already discarded.
			if (itemIstruzioni != null) {
				itemIstruzioni.RemoveBinding (Image.SourceProperty);
				itemIstruzioni = null;
			}

			// Checked again because the field is cleared only in this step.
			if (IstruzioniLayout != null) {
				Layout.Children.Remove (IstruzioniLayout);
				IstruzioniLayout = null;
			}
		}

		/// <summary>
		/// Holds the version/contact overlay while it is shown and is null otherwise.
		/// </summary>
		AbsoluteLayout CreditsLayout;

		/// <summary>
		/// Builds the version/contact overlay: a title bar with a back target above a scrollable
		/// column. The column shows three labelled values bound to the BindingContext, a white
		/// rule, and two fixed text blocks. The values resolve once the overlay is added to Layout
		/// and inherits its BindingContext.
		/// </summary>
		public void ShowCredits ()
		{
			// Create credits layout
			CreditsLayout = new AbsoluteLayout ();

			// The overlay's IsVisible is written into VersionAndContactIsVisible on the
			// BindingContext.
			CreditsLayout.SetBinding (IsVisibleProperty, "VersionAndContactIsVisible", BindingMode.OneWayToSource);
			// Marks the overlay as shown for the binding's source.
			CreditsLayout.IsVisible = true;

			// Create credits page titlebar
			AbsoluteLayout TitleLayout = new AbsoluteLayout {
				BackgroundColor = Color.FromHex ("#f18905")
			};

			// Create back button for credits page
			CustomLabel HideCreditsLabel = new CustomLabel {
				Text = "< Indietro",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 16,
				XAlign = TextAlignment.Start,
				YAlign = TextAlignment.Center
			};

			// Invisible hit area over the left 30 percent of the bar.
			AbsoluteLayout HideCreditsLayout = new AbsoluteLayout ();

			TapGestureRecognizer HideCreditsTap = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			// Calls HideCredits on this page directly.
			HideCreditsTap.Command = new Command (() => {
				HideCredits ();
			});
			HideCreditsLayout.GestureRecognizers.Add (HideCreditsTap);

			// Same back-label geometry as the other overlays.
			TitleLayout.Children.Add (HideCreditsLabel, new Rectangle (0.04, 0.725, 0.3, 0.35), AbsoluteLayoutFlags.All);
			TitleLayout.Children.Add (HideCreditsLayout, new Rectangle (0, 0, 0.3, 1), AbsoluteLayoutFlags.All);

			ScrollView CreditsContentScrollView = new ScrollView {
				BackgroundColor = Color.FromHex ("#f2a003")
			};

			// Spacing of 30 separates the heading, the three value blocks, the rule and the info
			// block.
			StackLayout CreditsContentLayout = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Spacing = 30,
				Padding = new Thickness (16)
			};

			CustomLabel CreditsPageTitle = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Light",
				FontSize = 28,
				Text = "Versione e Contatti",
				XAlign = TextAlignment.Center
			};

			// Version
			StackLayout VersionContentLayout = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Spacing = 5
			};

			CustomLabel VersionLabel = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Bold",
				FontSize = 16,
				Text = "Versione:"
			};

			CustomLabel VersionDetailLabel = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 16
			};
			// The version text is not fixed here; it comes from AppVersion on the BindingContext.
			VersionDetailLabel.SetBinding (Label.TextProperty, "AppVersion");

			VersionContentLayout.Children.Add (VersionLabel);
			VersionContentLayout.Children.Add (VersionDetailLabel);

			// Update date
			StackLayout UpdateDateContentLayout = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Spacing = 5
			};

			CustomLabel UpdateDateLabel = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Bold",
				FontSize = 16,
				Text = "Data ultimo aggiornamento:"
			};

			CustomLabel UpdateDateDetailLabel = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 16
			};
			// The update date text comes from UpdatingData.
			UpdateDateDetailLabel.SetBinding (Label.TextProperty, "UpdatingData");

			UpdateDateContentLayout.Children.Add (UpdateDateLabel);
			UpdateDateContentLayout.Children.Add (UpdateDateDetailLabel);

			// Update detail
			StackLayout UpdateDetailContentLayout = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Spacing = 5
			};

			CustomLabel UpdateDetailLabel = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Bold",
				FontSize = 16,
				Text = "Dettaglio ultimo aggiornamento:"
			};

			CustomLabel UpdateInfoDetailLabel = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 16
			};
			// The update detail text comes from UpdateMessage.
			UpdateInfoDetailLabel.SetBinding (Label.TextProperty, "UpdateMessage");

			UpdateDetailContentLayout.Children.Add (UpdateDetailLabel);
			UpdateDetailContentLayout.Children.Add (UpdateInfoDetailLabel);

			// The order of adding is the display order: heading, version, update date, update
			// detail.
			CreditsContentLayout.Children.Add (CreditsPageTitle);
			CreditsContentLayout.Children.Add (VersionContentLayout);
			CreditsContentLayout.Children.Add (UpdateDateContentLayout);
			CreditsContentLayout.Children.Add (UpdateDetailContentLayout);

			// Line
			BoxView Line = new BoxView {
				HeightRequest = 1,
				MinimumHeightRequest = 1,
				Color = Color.White
			};

			CreditsContentLayout.Children.Add (Line);

			// Contacts and Dev
			StackLayout InfoContentLayout = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Spacing = 40
			};

			// Contatti
			StackLayout ContatciContentLayout = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Spacing = 5
			};

			CustomLabel ContattiLabel = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Bold",
				FontSize = 16,
				Text = "Contatti"
			};

			// The verbatim literal keeps its embedded line breaks, so the subject list appears
			// after a blank line.
			CustomLabel ContattiTextLabel = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 16,
				Text = @"Puoi contattarci per avere chiarimenti sulla descrizione di un farmaco, per chiedere assistenza tecnica sulle funzioni dell'app, per segnalarci un bug, per inviarci un commento, o per collaborare con noi. Scrivici a contatti@app-farmaci.example indicando all'oggetto uno dei seguenti cinque argomenti:

CHIARIMENTI | ASSISTENZA TECNICA | BUG | COLLABORAZIONE | COMMENTI."
			};

			ContatciContentLayout.Children.Add (ContattiLabel);
			ContatciContentLayout.Children.Add (ContattiTextLabel);

			// Sviluppata da
			StackLayout SviluppataContentLayout = new StackLayout {
				Orientation = StackOrientation.Vertical,
				Spacing = 15
			};

			CustomLabel SviluppataLabel = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Bold",
				FontSize = 16,
				Text = "Sviluppata da:"
			};

			CustomLabel SviluppataTextLabel = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 16,
				Text = "Studio Esempio srls - www.studio-esempio.example\nhello@studio-esempio.example"
			};

			SviluppataContentLayout.Children.Add (SviluppataLabel);
			SviluppataContentLayout.Children.Add (SviluppataTextLabel);

			// The contacts block comes before the second fixed block.
			InfoContentLayout.Children.Add (ContatciContentLayout);
			InfoContentLayout.Children.Add (SviluppataContentLayout);

			CreditsContentLayout.Children.Add (InfoContentLayout);

			// Add content to scroll view
			CreditsContentScrollView.Content = CreditsContentLayout;

			// Add title and content to layout
			CreditsLayout.Children.Add (TitleLayout, new Rectangle (0, 0, 1, SECTION_TITLE_HEIGHT), AbsoluteLayoutFlags.All);
			// Same title/content split as the menu.
			CreditsLayout.Children.Add (CreditsContentScrollView, new Rectangle (0, 1, 1, SECTION_CONTENT_HEIGHT), AbsoluteLayoutFlags.All);

			// Add credits layout to main layout
			Layout.Children.Add (CreditsLayout, new Rectangle (0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), AbsoluteLayoutFlags.All);
		}

		/// <summary>
		/// The same sequence as the other Hide methods. False reaches VersionAndContactIsVisible
		/// before the binding is removed, then the overlay leaves Layout and the field is cleared,
		/// so a repeated call does nothing.
		/// </summary>
		public void HideCredits ()
		{
			if (CreditsLayout != null) {
				CreditsLayout.IsVisible = false;
				CreditsLayout.RemoveBinding (IsVisibleProperty);
				Layout.Children.Remove (CreditsLayout);
				CreditsLayout = null;
			}
		}
	}
}
