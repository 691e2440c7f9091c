/*
 * Builds the home search screen of a medication lookup app entirely in code, using Xamarin.Forms
 * proportional absolute layouts and bindings whose paths name properties on the page's
 * BindingContext. The main constructor stacks a navigation bar, a content area with a logo and
 * three search rows (by name, type and molecule), and a five-icon footer. When isAndroidContext is
 * true, each row gets an autocomplete control fed with a suggestion list; otherwise it gets a
 * plain entry. When a field's RaiseDone fires, the matching private handler unfocuses that field
 * and then forwards the call to a public event. Focus and unfocus animations, back-button handling
 * and two alert dialogs are exposed for the page's owner to call.
 */
namespace TorvaDor.Ux.Pages
{
	using TorvaDor.Controls;
	using TorvaDor.Provider.Core;
	using System;
	using System.Collections.Generic;
	using Xamarin.Forms;
    using XLabs.Ioc;

	/// <summary>
	/// A ContentPage whose whole tree is built in its constructors, so there is no XAML and no
	/// later rebuilding of controls.
	/// </summary>
	public class HomeSearchPage : ContentPage
	{
		/// <summary>
		/// Plain-entry search fields. They are assigned only when isAndroidContext is false;
		/// otherwise they stay null, which is why every use below checks them for null first.
		/// </summary>
		private CustomEntry _cercaPerMolecola;
		private CustomEntry _cercaPerNome;
		private CustomEntry _cercaPerTipo;

		/// <summary>
		/// Autocomplete counterparts of the three entries. They are assigned only when
		/// isAndroidContext is true, so for any row exactly one of the pair is non-null after the
		/// main constructor.
		/// </summary>
		private CustomAutocompleteTextView _cercaPerNomeAutocomplete;
		private CustomAutocompleteTextView _cercaPerTipoAutocomplete;
		private CustomAutocompleteTextView _cercaPerMolecolaAutocomplete;

		/// <summary>
		/// Lighter constructor that shows only one autocomplete control over the bottom half of an
		/// orange page, with no bars, fields or event wiring; it never assigns ContentLayout.
		/// </summary>
		public HomeSearchPage(bool ok, List<string> medicationsForAutocomplete)
		{
			AbsoluteLayout parentViewLayout = new AbsoluteLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.FromHex("#f2a003")
			};

			// The caller's list becomes the control's suggestion source exactly as given; it is
			// not filtered or checked for null here.
			CustomAutocompleteTextView medicationsAutocomplete = new CustomAutocompleteTextView
			{
				AutocompleteOptions = medicationsForAutocomplete
			};

			// Rectangle (0, 1, 1, 0.5) is the bottom half, because a Y of 1 with height 0.5 puts
			// the top at 1 * (1 - 0.5) = 0.5, then the box fills down to the bottom edge.
			parentViewLayout.Children.Add(medicationsAutocomplete, new Rectangle(0.0, 1, 1, 0.5), AbsoluteLayoutFlags.All);

			Content = parentViewLayout;
		}

		/// <summary>
		/// Every argument is optional. With the defaults, the plain-entry controls are built and
		/// the three suggestion lists stay null.
		/// </summary>
		public HomeSearchPage(List<string> medicationsForAutocomplete = null,
								List<string> moleculeForAutocomplete = null,
								List<string> medicationTypesForAutocomplete = null,
								bool isAndroidContext = false)
		{
            AbsoluteLayout parentViewLayout = new AbsoluteLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.FromHex("#f2a003")
			};

			// The navigation bar gets a darker orange than the page background so it stands out as
			// a band across the top.
			AbsoluteLayout navigationBar = new AbsoluteLayout { BackgroundColor = Color.FromHex("#f18905") };
			// Device.OnPlatform takes the iOS, Android and Windows Phone values in that order. iOS
			// loads from bundle folders, Android loads flat drawable names that use underscores
			// instead of hyphens, and Windows Phone gets no image.
			Image navigationBarImage = new Image { Source = Device.OnPlatform(ImageSource.FromFile("Icons/MenuIcon.png"), ImageSource.FromFile("MenuIcon.png"), null) };
			AbsoluteLayout navigationBarShowMenuButton = new AbsoluteLayout();
			TapGestureRecognizer showMenuViewBoxViewCommandTapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			// The command comes from the BindingContext by path name, so renaming that property on
			// the context silently leaves the tap doing nothing.
			showMenuViewBoxViewCommandTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "ShowDispatchContextCommand");
			navigationBarShowMenuButton.GestureRecognizers.Add(showMenuViewBoxViewCommandTapGestureRecognizer);
			Image navigationBarTextImage = new Image { Source = Device.OnPlatform(ImageSource.FromFile("Images/NavigationBar-TextLogo.png"), ImageSource.FromFile("NavigationBar_TextLogo.png"), null) };
			AbsoluteLayout navigationBarButton = new AbsoluteLayout();
			TapGestureRecognizer goDirectlyToHomeCommandTapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			goDirectlyToHomeCommandTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
			navigationBarButton.GestureRecognizers.Add(goDirectlyToHomeCommandTapGestureRecognizer);
			// Children are added in draw order, so a later child sits above an earlier one. The
			// transparent tap layouts are added after the images they cover so they receive the
			// taps. The text logo is centred horizontally: X 0.5 with width 0.6 gives a left edge
			// of 0.5 * (1 - 0.6) = 0.2.
			navigationBar.Children.Add(navigationBarTextImage, new Rectangle(0.5, 0.725, 0.6, 0.3), AbsoluteLayoutFlags.All);
			navigationBar.Children.Add(navigationBarButton, new Rectangle(0.5, 0.725, 0.45, 1), AbsoluteLayoutFlags.All);
			navigationBar.Children.Add(navigationBarImage, new Rectangle(0.04, 0.725, 0.11, 0.35), AbsoluteLayoutFlags.All);
			// The menu tap area covers the left 19% of the bar at full height, larger than the
			// icon, whose left edge is 0.04 * (1 - 0.11) = 0.0356.
			navigationBar.Children.Add(navigationBarShowMenuButton, new Rectangle(0, 0, 0.19, 1), AbsoluteLayoutFlags.All);

			// ContentLayout is stored in the public property because OnRaiseEntryFocused and
			// OnRaiseEntryUnfocused animate this same instance.
			ContentLayout = new AbsoluteLayout { BackgroundColor = Color.FromHex("#f2a003") };
			Image searchMedicationsPageTopImage = new Image
			{
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.Center
			};
			searchMedicationsPageTopImage.Source = Device.OnPlatform(
				ImageSource.FromFile("Images/HomePage_Logo.png"),
				ImageSource.FromFile("HomePage_Logo.png"),
				null);
			// The label sits above the three rows and introduces them all, despite its variable
			// name.
			CustomLabel searchMedicationsByNameLabel = new CustomLabel
			{
				Text = "Cerca farmaco per:",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Thin",
				FontSize = 25,
				XAlign = TextAlignment.Center,
				YAlign = TextAlignment.Center
			};

			StackLayout searchMedicationsByNameLayout = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = 0
			};
			BoxView searchMedicationsByNameTopBorderLayout = new BoxView { Color = Color.White };
			BoxView searchMedicationsByNameBottomBorderLayout = new BoxView { Color = Color.White };
			Image searchMedicationsByNameLabelPlaceholder = new Image { Aspect = Aspect.AspectFit };
			searchMedicationsByNameLabelPlaceholder.Source = Device.OnPlatform(
				ImageSource.FromFile("Images/SearchMedicationsByNameLabelPlaceholder.png"),
				ImageSource.FromFile("SearchMedicationsByNameLabelPlaceholder.png"),
				null);
			// The placeholder image covers the whole row. Its visibility is driven by the context,
			// so the context decides when the hint is hidden.
			searchMedicationsByNameLabelPlaceholder.SetBinding(Image.IsVisibleProperty, "SearchMedicationsByNameLabelPlaceholderIsVisible");

			AbsoluteLayout midLayerByName = new AbsoluteLayout();

			// This flag picks which control type fills the row. The same choice is made
			// independently for the type and molecule rows below.
			if (!isAndroidContext)
			{
				// The entry has no border, shadow or background of its own, so the white BoxViews
				// and the orange page behind it form its visible frame.
				this._cercaPerNome = new CustomEntry
				{
					CornerRadius = 0,
					BorderColor = Color.Transparent,
					BorderWidth = 0,
					ShadowColor = Color.Transparent,
					BackgroundColor = Color.Transparent,
					FontFamily = "EncodeSans-Regular",
					FontSize = 15,
					TextColor = Color.White,
					KeyboardButton = EntryKeyboardButtonType.Next,
					SubmitAction = EntrySubmitActionType.OnComplete
				};

				// RaiseDone goes through the private handler rather than straight to the public
				// event, so the field loses focus before subscribers run.
				this._cercaPerNome.RaiseDone += this.OnRaiseSearchMedicationsByName;
				// TwoWay lets the context both read what the user types and clear or prefill the
				// field.
				this._cercaPerNome.SetBinding(CustomEntry.TextProperty, "TextForSearchByName", BindingMode.TwoWay);
				// The two white bars are 2% of the row's height, one at the top edge (Y 0) and one
				// at the bottom edge (Y 1). The control at Y 0.5 with height 0.96 starts at 0.5 *
				// 0.04 = 0.02, so it fills exactly the gap between them.
				midLayerByName.Children.Add(searchMedicationsByNameTopBorderLayout, new Rectangle(0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByName.Children.Add(searchMedicationsByNameBottomBorderLayout, new Rectangle(0, 1, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByName.Children.Add(searchMedicationsByNameLabelPlaceholder, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
				midLayerByName.Children.Add(this._cercaPerNome, new Rectangle(0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
				searchMedicationsByNameLayout.Children.Add(midLayerByName);
			}
			else
			{
				// Keyboard button and submit action use the autocomplete control's own enum types,
				// which are separate from the entry's types.
				this._cercaPerNomeAutocomplete = new CustomAutocompleteTextView
				{
					KeyboardButton = AutocompleteKeyboardButtonType.Next,
					SubmitAction = AutocompleteSubmitActionType.OnComplete
				};

				// A null list from the default argument is passed on unchanged.
				this._cercaPerNomeAutocomplete.AutocompleteOptions = medicationsForAutocomplete;
				this._cercaPerNomeAutocomplete.RaiseDone += this.OnRaiseSearchMedicationsByName;
				// OneWayToSource only pushes typed text into the context. Unlike the entry branch,
				// the context cannot write text back into this control.
				this._cercaPerNomeAutocomplete.SetBinding(
					CustomAutocompleteTextView.TextProperty,
					"TextForSearchByName",
					BindingMode.OneWayToSource);
				midLayerByName.Children.Add(searchMedicationsByNameTopBorderLayout, new Rectangle(0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByName.Children.Add(searchMedicationsByNameBottomBorderLayout, new Rectangle(0, 1, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByName.Children.Add(searchMedicationsByNameLabelPlaceholder, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
				midLayerByName.Children.Add(this._cercaPerNomeAutocomplete, new Rectangle(0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
				searchMedicationsByNameLayout.Children.Add(midLayerByName);
			}

			// The type row repeats the name row's structure. Only the placeholder image, binding
			// paths, suggestion list and handler differ.
			StackLayout searchMedicationsByTypeLayout = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = 0
			};
			BoxView searchMedicationsByTypelTopBorderLayout = new BoxView { Color = Color.White };
			BoxView searchMedicationsByTypeBottomBorderLayout = new BoxView { Color = Color.White };
			Image searchMedicationsByTypeLabelPlaceholder = new Image { Aspect = Aspect.AspectFit };
			searchMedicationsByTypeLabelPlaceholder.Source = Device.OnPlatform(
				ImageSource.FromFile("Images/SearchMedicationsByTypeLabelPlaceholder.png"),
				ImageSource.FromFile("SearchMedicationsByTypeLabelPlaceholder.png"),
				null);
			searchMedicationsByTypeLabelPlaceholder.SetBinding(Image.IsVisibleProperty, "SearchMedicationsByTypeLabelPlaceholderIsVisible");

			AbsoluteLayout midLayerByType = new AbsoluteLayout();

			// Same platform choice as for the name row, so the three rows always use the same
			// control type.
			if (!isAndroidContext)
			{
				this._cercaPerTipo = new CustomEntry
				{
					CornerRadius = 0,
					BorderColor = Color.Transparent,
					BorderWidth = 0,
					ShadowColor = Color.Transparent,
					BackgroundColor = Color.Transparent,
					FontFamily = "EncodeSans-Regular",
					FontSize = 15,
					TextColor = Color.White,
					KeyboardButton = EntryKeyboardButtonType.Next,
					SubmitAction = EntrySubmitActionType.OnComplete
				};

				this._cercaPerTipo.RaiseDone += this.OnRaiseMedicationsByType;
				this._cercaPerTipo.SetBinding(CustomEntry.TextProperty, "TextForSearchByType", BindingMode.TwoWay);
				midLayerByType.Children.Add(searchMedicationsByTypelTopBorderLayout, new Rectangle(0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByType.Children.Add(searchMedicationsByTypeBottomBorderLayout, new Rectangle(0, 1, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByType.Children.Add(searchMedicationsByTypeLabelPlaceholder, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
				midLayerByType.Children.Add(this._cercaPerTipo, new Rectangle(0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
				searchMedicationsByTypeLayout.Children.Add(midLayerByType);
			}
			else
			{
				this._cercaPerTipoAutocomplete = new CustomAutocompleteTextView
				{
					KeyboardButton = AutocompleteKeyboardButtonType.Next,
					SubmitAction = AutocompleteSubmitActionType.OnComplete
				};

				// Type suggestions come from the third constructor argument, not the second.
				this._cercaPerTipoAutocomplete.AutocompleteOptions = medicationTypesForAutocomplete;
				this._cercaPerTipoAutocomplete.RaiseDone += this.OnRaiseMedicationsByType;
				this._cercaPerTipoAutocomplete.SetBinding(CustomAutocompleteTextView.TextProperty, "TextForSearchByType", BindingMode.OneWayToSource);
				midLayerByType.Children.Add(searchMedicationsByTypelTopBorderLayout, new Rectangle(0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByType.Children.Add(searchMedicationsByTypeBottomBorderLayout, new Rectangle(0, 1, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByType.Children.Add(searchMedicationsByTypeLabelPlaceholder, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
				midLayerByType.Children.Add(this._cercaPerTipoAutocomplete, new Rectangle(0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
				searchMedicationsByTypeLayout.Children.Add(midLayerByType);
			}

			StackLayout searchMedicationsByMoleculaLayout = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = 0
			};
			BoxView searchMedicationsByMolecolaTopBorderLayout = new BoxView { Color = Color.White };
			BoxView searchMedicationsByMoleculaBottomBorderLayout = new BoxView { Color = Color.White };
			Image searchMedicationsByMolecolaLabelPlaceholder = new Image { Aspect = Aspect.AspectFit };
			searchMedicationsByMolecolaLabelPlaceholder.Source = Device.OnPlatform(
				ImageSource.FromFile("Images/SearchMedicationsByMoleculeLabelPlaceholder.png"),
				ImageSource.FromFile("SearchMedicationsByMoleculeLabelPlaceholder.png"),
				null);
			searchMedicationsByMolecolaLabelPlaceholder.SetBinding(Image.IsVisibleProperty, "SearchMedicationsByMoleculeLabelPlaceholderIsVisible");
			AbsoluteLayout midLayerByMolecola = new AbsoluteLayout();

			// Molecule row, built like the other two and bound to the TextForSearchByMolecola
			// path.
			if (!isAndroidContext)
			{
				this._cercaPerMolecola = new CustomEntry
				{
					CornerRadius = 0,
					BorderColor = Color.Transparent,
					BorderWidth = 0,
					ShadowColor = Color.Transparent,
					BackgroundColor = Color.Transparent,
					FontFamily = "EncodeSans-Regular",
					FontSize = 15,
					TextColor = Color.White,
					KeyboardButton = EntryKeyboardButtonType.Next,
					SubmitAction = EntrySubmitActionType.OnComplete
				};

				this._cercaPerMolecola.RaiseDone += this.OnRaiseMedicationsByMolecola;
				this._cercaPerMolecola.SetBinding(CustomEntry.TextProperty, "TextForSearchByMolecola", BindingMode.TwoWay);
				midLayerByMolecola.Children.Add(searchMedicationsByMolecolaTopBorderLayout, new Rectangle(0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByMolecola.Children.Add(searchMedicationsByMoleculaBottomBorderLayout, new Rectangle(0, 1, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByMolecola.Children.Add(searchMedicationsByMolecolaLabelPlaceholder, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
				midLayerByMolecola.Children.Add(this._cercaPerMolecola, new Rectangle(0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
				searchMedicationsByMoleculaLayout.Children.Add(midLayerByMolecola);
			}
			else
			{
				this._cercaPerMolecolaAutocomplete = new CustomAutocompleteTextView
				{
					KeyboardButton = AutocompleteKeyboardButtonType.Next,
					SubmitAction = AutocompleteSubmitActionType.OnComplete
				};

				// Molecule suggestions come from the second constructor argument.
				this._cercaPerMolecolaAutocomplete.AutocompleteOptions = moleculeForAutocomplete;
				this._cercaPerMolecolaAutocomplete.RaiseDone += this.OnRaiseMedicationsByMolecola;
				this._cercaPerMolecolaAutocomplete.SetBinding(CustomAutocompleteTextView.TextProperty, "TextForSearchByMolecola", BindingMode.OneWayToSource);
				midLayerByMolecola.Children.Add(searchMedicationsByMolecolaTopBorderLayout, new Rectangle(0, 0, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByMolecola.Children.Add(searchMedicationsByMoleculaBottomBorderLayout, new Rectangle(0, 1, 1, 0.02), AbsoluteLayoutFlags.All);
				midLayerByMolecola.Children.Add(searchMedicationsByMolecolaLabelPlaceholder, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
				midLayerByMolecola.Children.Add(this._cercaPerMolecolaAutocomplete, new Rectangle(0, 0.5, 1, 0.96), AbsoluteLayoutFlags.All);
				searchMedicationsByMoleculaLayout.Children.Add(midLayerByMolecola);
			}

			// Whichever control was built for a row reports its focus state into the context. All
			// three rows write to the same SearchMedicationByNameIsFocused path, so that property
			// reflects focus in any of them. The null checks skip the control that was not
			// created.
			if (!object.ReferenceEquals(this._cercaPerNome, null))
				this._cercaPerNome.SetBinding(VisualElement.IsFocusedProperty, "SearchMedicationByNameIsFocused", BindingMode.OneWayToSource);
			if (!object.ReferenceEquals(this._cercaPerNomeAutocomplete, null))
				this._cercaPerNomeAutocomplete.SetBinding(VisualElement.IsFocusedProperty, "SearchMedicationByNameIsFocused", BindingMode.OneWayToSource);
			if (!object.ReferenceEquals(this._cercaPerTipo, null))
				this._cercaPerTipo.SetBinding(VisualElement.IsFocusedProperty, "SearchMedicationByNameIsFocused", BindingMode.OneWayToSource);
			if (!object.ReferenceEquals(this._cercaPerTipoAutocomplete, null))
				this._cercaPerTipoAutocomplete.SetBinding(VisualElement.IsFocusedProperty, "SearchMedicationByNameIsFocused", BindingMode.OneWayToSource);
			if (!object.ReferenceEquals(this._cercaPerMolecola, null))
				this._cercaPerMolecola.SetBinding(VisualElement.IsFocusedProperty, "SearchMedicationByNameIsFocused", BindingMode.OneWayToSource);
			if (!object.ReferenceEquals(this._cercaPerMolecolaAutocomplete, null))
				this._cercaPerMolecolaAutocomplete.SetBinding(VisualElement.IsFocusedProperty, "SearchMedicationByNameIsFocused", BindingMode.OneWayToSource);

			// Vertical positions follow top = Y * (1 - height). For the logo, 0.045 * 0.7 = 0.0315
			// of the content height, and it spans about 30% of it.
			ContentLayout.Children.Add(searchMedicationsPageTopImage, new Rectangle(0, 0.045, 1, 0.3), AbsoluteLayoutFlags.All);
			ContentLayout.Children.Add(searchMedicationsByNameLabel, new Rectangle(0, 0.38, 1, 0.1), AbsoluteLayoutFlags.All);
			// Each row is 95% wide and centred, since 0.5 * (1 - 0.95) = 0.025 on each side. The
			// name row's top is 0.52 * 0.91 = 0.4732, and the type and molecule rows follow at
			// 0.632 * 0.91 ≈ 0.575 and 0.745 * 0.91 ≈ 0.678, leaving a small gap below each
			// 0.09-high row.
			ContentLayout.Children.Add(searchMedicationsByNameLayout, new Rectangle(0.5, 0.52, 0.95, 0.09), AbsoluteLayoutFlags.All);
			ContentLayout.Children.Add(searchMedicationsByTypeLayout, new Rectangle(0.5, 0.632, 0.95, 0.09), AbsoluteLayoutFlags.All);
			ContentLayout.Children.Add(searchMedicationsByMoleculaLayout, new Rectangle(0.5, 0.745, 0.95, 0.09), AbsoluteLayoutFlags.All);

			// The footer bar shares the navigation bar's darker orange.
			AbsoluteLayout footerBar = new AbsoluteLayout { BackgroundColor = Color.FromHex("#f18905") };
			AbsoluteLayout searchButtonLayout = new AbsoluteLayout();
			Image searchButtonIcon = new Image { Aspect = Aspect.AspectFit };
			searchButtonIcon.Source = Device.OnPlatform(
				ImageSource.FromFile("Icons/Search-TabBarIcon-ActiveContext.png"),
				ImageSource.FromFile("Search_TabBarIcon_ActiveContext.png"),
				null);
			// Each icon takes 55% of its slot's height, vertically centred, and AspectFit keeps
			// its proportions inside that box.
			searchButtonLayout.Children.Add(searchButtonIcon, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

			AbsoluteLayout userProfileButtonLayout = new AbsoluteLayout();
			Image userProfileButtonIcon = new Image { Aspect = Aspect.AspectFit };
			userProfileButtonIcon.Source = Device.OnPlatform(
				ImageSource.FromFile("Icons/Profile-TabBarIcon.png"),
				ImageSource.FromFile("Profile_TabBarIcon.png"),
				null);
			userProfileButtonLayout.Children.Add(userProfileButtonIcon, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

			AbsoluteLayout userNotesButtonLayout = new AbsoluteLayout();
			Image userNotesButtonIcon = new Image { Aspect = Aspect.AspectFit };
			userNotesButtonIcon.Source = Device.OnPlatform(
				ImageSource.FromFile("Icons/Appunti-TabBarIcon.png"),
				ImageSource.FromFile("Appunti_TabBarIcon.png"),
				null);
			userNotesButtonLayout.Children.Add(userNotesButtonIcon, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

			AbsoluteLayout bookmarksButtonLayout = new AbsoluteLayout();
			Image bookmarksButtonIcon = new Image { Aspect = Aspect.AspectFit };
			bookmarksButtonIcon.Source = Device.OnPlatform(
				ImageSource.FromFile("Icons/Preferiti-TabBarIcon.png"),
				ImageSource.FromFile("Preferiti_TabBarIcon.png"),
				null);
			bookmarksButtonLayout.Children.Add(bookmarksButtonIcon, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

			AbsoluteLayout farmaWorldButtonLayout = new AbsoluteLayout();
			Image farmaWorldButtonIcon = new Image { Aspect = Aspect.AspectFit };
			farmaWorldButtonIcon.Source = Device.OnPlatform(
				ImageSource.FromFile("Icons/FarmaWorld-TabBarIcon.png"),
				ImageSource.FromFile("FarmaWorld_TabBarIcon.png"),
				null);
			farmaWorldButtonLayout.Children.Add(farmaWorldButtonIcon, new Rectangle(0, 0.5, 1, 0.55), AbsoluteLayoutFlags.All);

			// The tab commands are looked up on the context by these path names, in the same way
			// as the navigation bar commands.
			TapGestureRecognizer goToSearchPageCommandTapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			goToSearchPageCommandTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoToSearchPageCommand");
			TapGestureRecognizer goToUserProfilePageCommandTapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			goToUserProfilePageCommandTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoToUserProfilePageCommand");
			userProfileButtonLayout.GestureRecognizers.Add(goToUserProfilePageCommandTapGestureRecognizer);
			TapGestureRecognizer goToUserNotesPageCommandTapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			goToUserNotesPageCommandTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoToUserNotesPageCommand");
			userNotesButtonLayout.GestureRecognizers.Add(goToUserNotesPageCommandTapGestureRecognizer);
			TapGestureRecognizer goToBookmarksPageCommandTapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			goToBookmarksPageCommandTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoToBookmarksPageCommand");
			bookmarksButtonLayout.GestureRecognizers.Add(goToBookmarksPageCommandTapGestureRecognizer);
			TapGestureRecognizer goToFarmaWorldPageCommandTapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			goToFarmaWorldPageCommandTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoToFarmaWorldPageCommand");
			farmaWorldButtonLayout.GestureRecognizers.Add(goToFarmaWorldPageCommandTapGestureRecognizer);
			// Five slots of width 0.2 with X 0, 0.25, 0.5, 0.75 and 1.0 have left edges of X * 0.8
			// = 0, 0.2, 0.4, 0.6 and 0.8, so they tile the bar edge to edge with no gaps.
			footerBar.Children.Add(searchButtonLayout, new Rectangle(0.0, 0, 0.2, 1), AbsoluteLayoutFlags.All);
			footerBar.Children.Add(userProfileButtonLayout, new Rectangle(0.25, 0, 0.2, 1), AbsoluteLayoutFlags.All);
			footerBar.Children.Add(userNotesButtonLayout, new Rectangle(0.5, 0, 0.2, 1), AbsoluteLayoutFlags.All);
			footerBar.Children.Add(bookmarksButtonLayout, new Rectangle(0.75, 0, 0.2, 1), AbsoluteLayoutFlags.All);
			footerBar.Children.Add(farmaWorldButtonLayout, new Rectangle(1.0, 0, 0.2, 1), AbsoluteLayoutFlags.All);

			// The three heights sum to exactly 1 (0.1140625 + 0.7921875 + 0.09375). The content's
			// top is 0.55 * 0.2078125 ≈ 0.1143 and its bottom ≈ 0.9065, so it nearly exactly fills
			// the space between the navigation bar (ending at 0.1140625) and the footer (starting
			// at 0.90625).
			parentViewLayout.Children.Add(ContentLayout, new Rectangle(0, 0.55, 1, 0.7921875), AbsoluteLayoutFlags.All);
			parentViewLayout.Children.Add(navigationBar, new Rectangle(0, 0, 1, 0.1140625), AbsoluteLayoutFlags.All);
			parentViewLayout.Children.Add(footerBar, new Rectangle(0, 1, 1, 0.09375), AbsoluteLayoutFlags.All);

			// Assigning Content last attaches the fully built tree in one step.
			this.Content = parentViewLayout;
		}

		/// <summary>
		/// Raised by the private handlers below, after the field has been unfocused. The sender is
		/// the input control, not the page.
		/// </summary>
		public event EventHandler RaiseSearchMedicationsByName;
		public event EventHandler RaiseMedicationsByType;
		public event EventHandler RaiseMedicationsByMolecola;
		public event EventHandler RaiseBackButtonPressed;

		/// <summary>
		/// Only the main constructor assigns this property, and the animation methods use whatever
		/// value it holds when they are called.
		/// </summary>
		public AbsoluteLayout ContentLayout { get; set; }

		/// <summary>
		/// Returning true tells Xamarin.Forms the back press was handled, which suppresses the
		/// default navigation. With no subscriber, the method returns false and the platform
		/// default applies.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			bool isHandled = false;

			if (!object.ReferenceEquals(this.RaiseBackButtonPressed, null))
			{
				// The event is invoked directly after the null check, and any subscriber is enough
				// to count the press as handled.
				this.RaiseBackButtonPressed(this, new EventArgs());
				isHandled = true;
			}

			return isHandled;
		}


		/// <summary>
		/// Displays the premium version required.
		/// </summary>
		public void DisplayPremiumVersionRequired()
		{
			// DisplayAlert returns a task that is not awaited, so this method returns as soon as
			// the Italian-language alert has been requested.
			this.DisplayAlert("Azione non consentita", "L'azione che stai cercando di effettuare non è consentita dalla versione gratuita di BribeNor, per poter utilizzare questa funzione prego scarica la versione \"premium\" di BribeNor.", "OK");
		}

		/// <summary>
		/// Unfocuses all visible input elements.
		/// </summary>
		public void UnfocusInputElement()
		{
			// Checks all six fields because only three of them exist for any instance. Only
			// focused controls are asked to unfocus.
			if (!object.ReferenceEquals(this._cercaPerNomeAutocomplete, null) && this._cercaPerNomeAutocomplete.IsFocused)
				this._cercaPerNomeAutocomplete.Unfocus();
			if (!object.ReferenceEquals(this._cercaPerTipoAutocomplete, null) && this._cercaPerTipoAutocomplete.IsFocused)
				this._cercaPerTipoAutocomplete.Unfocus();
			if (!object.ReferenceEquals(this._cercaPerMolecolaAutocomplete, null) && this._cercaPerMolecolaAutocomplete.IsFocused)
				this._cercaPerMolecolaAutocomplete.Unfocus();

			if (!object.ReferenceEquals(this._cercaPerNome, null) && this._cercaPerNome.IsFocused)
				this._cercaPerNome.Unfocus();
			if (!object.ReferenceEquals(this._cercaPerTipo, null) && this._cercaPerTipo.IsFocused)
				this._cercaPerTipo.Unfocus();
			if (!object.ReferenceEquals(this._cercaPerMolecola, null) && this._cercaPerMolecola.IsFocused)
				this._cercaPerMolecola.Unfocus();
		}

		/// <summary>
		/// Displays the alert network connection message.
		/// </summary>
		public void DisplayAlertNetworkConnection()
		{
			// Same fire-and-forget alert call as the premium message, with a single OK button.
			this.DisplayAlert("Connessione Internet Assente", "Attenzione! Non è stata rilevata alcuna connessione alla rete, le informazioni sui farmaci potrebbero non essere correttamente sincronizzate o totalmente assenti se si tratta del primo avvio dell'applicazione.", "OK");
		}

		/// <summary>
		/// Handles the raise entry focused event.
		/// </summary>
		public void OnRaiseEntryFocused()
		{
            // The animation provider is resolved from the XLabs container on every call, and the
            // named animation is applied to the shared content layout. OnRaiseEntryUnfocused
            // applies a second named animation to the same layout.
            Resolver.Resolve<INativeAnimationProvider>().Animate(this.ContentLayout, "SlideToUpOnFocus", 0.75, 0);
		}

		/// <summary>
		/// Handles the raise entry unfocused event.
		/// </summary>
		public void OnRaiseEntryUnfocused()
		{
            Resolver.Resolve<INativeAnimationProvider>().Animate(this.ContentLayout, "SlideToDownOnFocus", 0.75, 0);
		}

		/// <summary>
		/// Handles the raise search medications by name event.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The <see cref="EventArgs"/> instance containing the event data.
		/// </param>
		private void OnRaiseSearchMedicationsByName(object sender, EventArgs e)
		{
			// With no subscriber the handler returns early, before unfocusing, so the field keeps
			// focus and the keyboard stays up.
			if (object.ReferenceEquals(this.RaiseSearchMedicationsByName, null))
				return;

			// Both controls of the row are checked because either one may be the one that exists.
			// Unfocusing first dismisses the keyboard before the search starts.
			if (!object.ReferenceEquals(this._cercaPerNome, null) && this._cercaPerNome.IsFocused)
				this._cercaPerNome.Unfocus();
			if (!object.ReferenceEquals(this._cercaPerNomeAutocomplete, null) && this._cercaPerNomeAutocomplete.IsFocused)
				this._cercaPerNomeAutocomplete.Unfocus();

			// The original sender and arguments are passed on, so subscribers can read the text
			// from the control that raised the event.
			this.RaiseSearchMedicationsByName(sender, e);
		}

		/// <summary>
		/// Handles the raise medications by type event.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The <see cref="EventArgs"/> instance containing the event data.
		/// </param>
		private void OnRaiseMedicationsByType(object sender, EventArgs e)
		{
			// Same order as the name handler: check for a subscriber, unfocus the type field, then
			// forward the call.
			if (object.ReferenceEquals(this.RaiseMedicationsByType, null)) 
				return;
			
			if (!object.ReferenceEquals(this._cercaPerTipo, null) && this._cercaPerTipo.IsFocused)
				this._cercaPerTipo.Unfocus();
			if (!object.ReferenceEquals(this._cercaPerTipoAutocomplete, null) && this._cercaPerTipoAutocomplete.IsFocused)
				this._cercaPerTipoAutocomplete.Unfocus();
				
			this.RaiseMedicationsByType(sender, e);
		}

		/// <summary>
		/// Handles the raise medications by molecola event.
		/// </summary>
		/// <param name="sender">
		/// The sender.
		/// </param>
		/// <param name="e">
		/// The <see cref="EventArgs"/> instance containing the event data.
		/// </param>
		private void OnRaiseMedicationsByMolecola(object sender, EventArgs e)
		{
			// Molecule variant of the same pattern, using the molecule fields and event.
			if (object.ReferenceEquals(this.RaiseMedicationsByMolecola, null)) 
				return;
			
			if (!object.ReferenceEquals(this._cercaPerMolecola, null) && this._cercaPerMolecola.IsFocused)
				this._cercaPerMolecola.Unfocus();
			if (!object.ReferenceEquals(this._cercaPerMolecolaAutocomplete, null) && this._cercaPerMolecolaAutocomplete.IsFocused)
				this._cercaPerMolecolaAutocomplete.Unfocus();

			this.RaiseMedicationsByMolecola(sender, e);
		}
	}
}
