/*
 * Builds the notes-search page in code, with a coloured header, a centre panel holding a search
 * field and a "show all notes" strip, and a five-tab footer. Taps are routed to commands bound by
 * name against the page's BindingContext, which this class never sets. The search field's text and
 * focus state flow to that context through bindings. The field's done action and the hardware back
 * button are re-raised as the page's own events, so the page itself performs no search or
 * navigation.
 */
using TorvaDor.Controls;
using TorvaDor.ViewModel;
using Xamarin.Forms;
using XLabs.Ioc;
using System;
using XLabs.Platform.Device;

namespace TorvaDor.Ux.Pages
{
	public class CercaNote : ContentPage
	{
		/// <summary>
		/// The single-line search editor, kept as a field so that UnfocusSearchNote can reach it
		/// after construction.
		/// </summary>
		CustomEditor CercaPer;

		public CercaNote ()
		{
			IDevice device = Resolver.Resolve<IDevice> ();
			int height = device.Display.Height;
			int width = device.Display.Width;
			// Every child below is placed with AbsoluteLayoutFlags.All, so each rectangle is
			// proportional to its parent. A proportional X or Y places the child at value ×
			// (parent size − child size), so 0.5 centres it and 1 aligns it to the far edge.
			AbsoluteLayout mainContainer = new AbsoluteLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			AbsoluteLayout header = new AbsoluteLayout {
				BackgroundColor = Color.FromHex("#f18905")
			};
			Image menuIcon = new Image
			{
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/MenuIcon.png"), ImageSource.FromFile("MenuIcon.png"), null)
			};
			AbsoluteLayout menuTapArea = new AbsoluteLayout ();
			TapGestureRecognizer menuTap = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			// If the context has no property with this name, the binding leaves Command null and a
			// tap does nothing.
			menuTap.SetBinding (TapGestureRecognizer.CommandProperty, "ShowDispatchContextCommand");
			menuTapArea.GestureRecognizers.Add (menuTap);
			Image textLogo = new Image
			{
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Images/NavigationBar-TextLogo.png"), ImageSource.FromFile("NavigationBar_TextLogo.png"), null)
			};
			AbsoluteLayout textLogoTapArea = new AbsoluteLayout ();
			TapGestureRecognizer homeTap = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			homeTap.SetBinding (TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
			textLogoTapArea.GestureRecognizers.Add (homeTap);
			header.Children.Add(textLogo, new Xamarin.Forms.Rectangle(0.5, 0.725, 0.6, 0.3), AbsoluteLayoutFlags.All);
			// The transparent tap area is added after the logo and is taller than it (full header
			// height, 0.45 wide), so it sits on top and catches taps meant for the logo.
			header.Children.Add(textLogoTapArea, new Xamarin.Forms.Rectangle(0.5, 0.725, 0.45, 1), AbsoluteLayoutFlags.All);
			header.Children.Add(menuIcon, new Xamarin.Forms.Rectangle(0.04, 0.725, 0.11, 0.35), AbsoluteLayoutFlags.All);
			// Covers the left 19% of the header at full height, a larger target than the icon's
			// 11% × 35%.
			header.Children.Add(menuTapArea, new Xamarin.Forms.Rectangle(0, 0, 0.19, 1), AbsoluteLayoutFlags.All);

			StackLayout mainPage = new StackLayout {
				Spacing = 25,
				Orientation = StackOrientation.Vertical,
				BackgroundColor = Color.FromHex("#f2a003"),
				Padding = new Thickness(10, 16, 10, 16)
			};
			AbsoluteLayout searchContainer = new AbsoluteLayout ();
			CustomLabel title = new CustomLabel {
				TextColor = Color.White,
				Text = "Appunti",
				FontFamily = "EncodeSans-Thin",
				FontSize = 28,
				XAlign = TextAlignment.Center
			};
			AbsoluteLayout searchBox = new AbsoluteLayout ();
			Image searchBackground = new Image {
				Aspect = Aspect.Fill,
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Images/FindInNotesBackground.png"), ImageSource.FromFile("FindInNotesBackground.png"), null)
			};
			Image CercaPerPlaceholderText = new Image {
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Images/FindInNotesText.png"), ImageSource.FromFile("FindInNotesText.png"), null)
			};
			CercaPer = new CustomEditor { 
				IsSingleLine = true, 
				BackgroundColor = Color.Transparent,
				FontSize = 15,
				FontFamily = "EncodeSans-Regular",
				FontColor = Color.White,
				KeyboardButton = KeyboardButtonType.Search,
				SubmitAction = SubmitActionType.OnComplete
			};
			// OneWayToSource pushes the editor's focus state into the view model and never reads
			// it back.
			CercaPer.SetBinding (VisualElement.IsFocusedProperty, "SearchNoteInputViewIsFocused", BindingMode.OneWayToSource);
			CercaPer.TextChanged += (sender, e) => {
				// The placeholder is an image beneath the editor, so it must be hidden by hand:
				// visible for null or "", hidden once any character is typed or a bound value
				// arrives.
				CercaPerPlaceholderText.IsVisible = string.IsNullOrEmpty (e.NewTextValue);
			};
			// Fired on the keyboard's search/complete action; the handler forwards it as
			// RaiseSearchNote.
			CercaPer.RaiseDone += OnRaiseSearchNoteThatContains;
			CercaPer.SetBinding (Editor.TextProperty, "NoteToSearch", BindingMode.TwoWay);
			searchBox.Children.Add(searchBackground, new Xamarin.Forms.Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
			searchBox.Children.Add(CercaPerPlaceholderText, new Xamarin.Forms.Rectangle(0, 0.5, 1, 0.5), AbsoluteLayoutFlags.All);
			// The editor is added last so it lies above the placeholder image and receives the
			// touches.
			searchBox.Children.Add(CercaPer, new Xamarin.Forms.Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

			AbsoluteLayout showAllNotes = new AbsoluteLayout ();
			BoxView topLine = new BoxView {
				Color = Color.White
			};
			BoxView bottomLine = new BoxView {
				Color = Color.White
			};
			Image showAllNotesImage = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Images/ShowAllNotes.png"), ImageSource.FromFile("ShowAllNotes.png"), null)
			};
			TapGestureRecognizer showAllNotesTap = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			showAllNotesTap.SetBinding (TapGestureRecognizer.CommandProperty, "ShowAllUserNotesCommand");
			showAllNotesImage.GestureRecognizers.Add (showAllNotesTap);
			showAllNotes.Children.Add(topLine, new Xamarin.Forms.Rectangle(0, 0, 1, 0.015), AbsoluteLayoutFlags.All);
			// The image fills the middle 97% of the strip, leaving the 1.5% white rules drawn at
			// the top and bottom edges.
			showAllNotes.Children.Add(showAllNotesImage, new Xamarin.Forms.Rectangle(0, 0.5, 1, 0.97), AbsoluteLayoutFlags.All);
			showAllNotes.Children.Add(bottomLine, new Xamarin.Forms.Rectangle(0, 1, 1, 0.015), AbsoluteLayoutFlags.All);
			searchContainer.Children.Add(searchBox, new Xamarin.Forms.Rectangle(0, 0, 1, 0.1), AbsoluteLayoutFlags.All);
			// With height 0.12, Y 0.2 puts the strip's top at 0.2 × 0.88 = 0.176 of the container,
			// below the search box's top 10%.
			searchContainer.Children.Add(showAllNotes, new Xamarin.Forms.Rectangle(0, 0.2, 1, 0.12), AbsoluteLayoutFlags.All);
			mainPage.Children.Add(title);
			mainPage.Children.Add(searchContainer);

			AbsoluteLayout footer = new AbsoluteLayout
			{
				BackgroundColor = Color.FromHex("#f18905")
			};
			AbsoluteLayout searchTab = new AbsoluteLayout ();
			Image searchTabImage = new Image {
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/Search-TabBarIcon.png"), ImageSource.FromFile("Search_TabBarIcon.png"), null)
			};
			searchTab.Children.Add(searchTabImage, new Xamarin.Forms.Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);
			AbsoluteLayout profileTab = new AbsoluteLayout ();
			Image profileTabImage = new Image {
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/Profile-TabBarIcon.png"), ImageSource.FromFile("Profile_TabBarIcon.png"), null)
			};
			profileTab.Children.Add(profileTabImage, new Xamarin.Forms.Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);
			AbsoluteLayout notesTab = new AbsoluteLayout ();
			// The notes tab shows the active-context icon and, unlike the other four tabs, gets no
			// tap recognizer below.
			Image notesTabImage = new Image {
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/Appunti-TabBarIcon-ActiveContext.png"), ImageSource.FromFile("Appunti_TabBarIcon_ActiveContext.png"), null)
			};
			notesTab.Children.Add(notesTabImage, new Xamarin.Forms.Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);
			AbsoluteLayout bookmarksTab = new AbsoluteLayout ();
			Image bookmarksTabImage = new Image {
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/Preferiti-TabBarIcon.png"), ImageSource.FromFile("Preferiti_TabBarIcon.png"), null)
			};
			bookmarksTab.Children.Add(bookmarksTabImage, new Xamarin.Forms.Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);
			AbsoluteLayout farmaWorldTab = new AbsoluteLayout ();
			Image farmaWorldTabImage = new Image {
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/FarmaWorld-TabBarIcon.png"), ImageSource.FromFile("FarmaWorld_TabBarIcon.png"), null)
			};
			farmaWorldTab.Children.Add(farmaWorldTabImage, new Xamarin.Forms.Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

			TapGestureRecognizer searchTabTap = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			searchTabTap.SetBinding (TapGestureRecognizer.CommandProperty, "GoToSearchPageCommand");
			searchTab.GestureRecognizers.Add (searchTabTap);
			TapGestureRecognizer profileTabTap = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			profileTabTap.SetBinding (TapGestureRecognizer.CommandProperty, "GoToUserProfilePageCommand");
			profileTab.GestureRecognizers.Add (profileTabTap);
			TapGestureRecognizer bookmarksTabTap = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			bookmarksTabTap.SetBinding (TapGestureRecognizer.CommandProperty, "GoToBookmarksPageCommand");
			bookmarksTab.GestureRecognizers.Add (bookmarksTabTap);
			TapGestureRecognizer farmaWorldTabTap = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			farmaWorldTabTap.SetBinding (TapGestureRecognizer.CommandProperty, "GoToFarmaWorldPageCommand");
			farmaWorldTab.GestureRecognizers.Add (farmaWorldTabTap);

			// Five tabs of width 0.2 start at X × 0.8 of the footer: 0, 0.2, 0.4, 0.6 and 0.8, so
			// they tile the width with no gap or overlap.
			footer.Children.Add(searchTab, new Xamarin.Forms.Rectangle(0, 0, 0.2, 1), AbsoluteLayoutFlags.All);
			footer.Children.Add(profileTab, new Xamarin.Forms.Rectangle(0.25, 0, 0.2, 1), AbsoluteLayoutFlags.All);
			footer.Children.Add(notesTab, new Xamarin.Forms.Rectangle(0.5, 0, 0.2, 1), AbsoluteLayoutFlags.All);
			footer.Children.Add(bookmarksTab, new Xamarin.Forms.Rectangle(0.75, 0, 0.2, 1), AbsoluteLayoutFlags.All);
			footer.Children.Add(farmaWorldTab, new Xamarin.Forms.Rectangle(1, 0, 0.2, 1), AbsoluteLayoutFlags.All);

			// The three heights sum to 1 (0.1140625 + 0.7921875 + 0.09375). The centre panel's Y
			// of 0.55 puts its top at 0.55 × 0.2078125 ≈ 0.1143, next to the header's bottom.
			mainContainer.Children.Add(header, new Xamarin.Forms.Rectangle(0, 0, 1, 0.1140625), AbsoluteLayoutFlags.All);
			mainContainer.Children.Add(mainPage, new Xamarin.Forms.Rectangle(0, 0.55, 1, 0.7921875), AbsoluteLayoutFlags.All);
			mainContainer.Children.Add(footer, new Xamarin.Forms.Rectangle(0, 1, 1, 0.09375), AbsoluteLayoutFlags.All);
			Content = mainContainer;
		}

		/// <summary>
		/// Raised when the search editor reports done. The sender passed on is the editor, not the
		/// page.
		/// </summary>
		public event EventHandler RaiseSearchNote;
		protected override bool OnBackButtonPressed ()
		{
			// Returning true tells the platform the press was handled and suppresses its default
			// back navigation. That happens only when something has subscribed to
			// RaiseBackButtonPressed, otherwise false lets the platform proceed.
			bool isHandled = false;
			if (RaiseBackButtonPressed != null) 
			{
				RaiseBackButtonPressed (this, new EventArgs());
				isHandled = true;
			}
			return isHandled;
		}

		public event EventHandler RaiseBackButtonPressed;
		public void UnfocusSearchNote()
		{
			// Guarded by IsFocused so Unfocus is only requested while the editor actually holds
			// focus. The focus change then reaches the view model through the OneWayToSource
			// binding.
			if (CercaPer.IsFocused)
			{
				CercaPer.Unfocus ();
			}
		}

		void OnRaiseSearchNoteThatContains(object sender, EventArgs e)
		{
			// The null check skips the call when nobody is subscribed, since invoking a null
			// delegate would throw.
			if (RaiseSearchNote != null)
			{
				RaiseSearchNote (sender, e);
			}
		}
	}
}
