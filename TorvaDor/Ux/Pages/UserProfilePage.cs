/*
 * Builds a scrollable user-profile screen in Xamarin.Forms whose fields, tap targets and lists are
 * all bound by property name to the page's BindingContext, which nothing in this class assigns.
 * The constructor stacks three bands in one root AbsoluteLayout, _layout: a top bar, the profile
 * form and a five-slot tab strip. For blood group, current and past conditions and allergies, a
 * Show method builds a full-page picker overlay and adds it as the last child of _layout, so it
 * covers everything; the matching Hide method takes it off again and clears the fields. Each Show
 * must be followed by its Hide before it runs again. Text completion, focus changes and
 * back-button presses flow out through events and OneWayToSource bindings, while UnfocusElement
 * and DisplayPremiumVersionRequired let the caller act on the page.
 */
using System;
using Xamarin.Forms;

using TorvaDor.Controls;

using XLabs.Ioc;
using XLabs.Platform;
using XLabs.Platform.Device;
using XLabs.Platform.Services;

namespace TorvaDor.Ux.Pages
{
    /// <summary>
    /// Apart from the constructor, the page only reacts to what happens to it. It raises its events
    /// when an input finishes or the back key is pressed. Its public Show, Hide, UnfocusElement and
    /// DisplayPremiumVersionRequired methods are there for outside callers once the page exists.
    /// </summary>
    public class UserProfilePage : ContentPage
    {
        /// <summary>
        /// Builds the whole visible page in one pass and assigns Content only at the end, so every
        /// child must be attached before that. Every rectangle uses AbsoluteLayoutFlags.All, so X
        /// and Y are proportional anchors, not offsets: a child's left edge is (parentWidth −
        /// childWidth) × X. For example, X = 0.5 with width 0.6 puts the left edge at 0.2 and
        /// centres the child, while X = 1.0 lines its right edge up with the parent's.
        /// </summary>
        public UserProfilePage()
        {
        	// Ottiene alcuni parametri del dispositivo allo scopo di predisporre la corretta visualizzazione degli elementi
        	var device = Resolver.Resolve<IDevice>();
        	// device.Display is dereferenced at once, so the resolver must be able to supply an
        	// IDevice by the time the page is created.
        	var deviceHeight = device.Display.Height;
        	var deviceWidth = device.Display.Width;
			
			// _layout is the root that the picker overlays are later added to and removed from, so
			// it is kept in a field rather than a local.
			_layout = new AbsoluteLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			
			// The top bar uses the same orange as the tab strip and as the bars rebuilt inside
			// each picker overlay.
			var _navigationBar = new AbsoluteLayout
        	{
	        	BackgroundColor = Color.FromHex("#f18905")
        	};
			
        	// Logo dell'applicazione
	     	var _navigationTextLogo = new Image
			{
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
	        		Android: ImageSource.FromFile("NavigationBar_TextLogo.png"),
	        		WinPhone: null)
			};
			
			// Creazione dell'icona del menu
			_menuIcon = new Image
			{
				Source = Device.OnPlatform(
				        iOS: ImageSource.FromFile("Icons/MenuIcon.png"),
				        Android: ImageSource.FromFile("MenuIcon.png"),
				        WinPhone: null)
			};
			
			// Creazione dell'area posta attorno all'icona del menu adibita alla
	     	// ricezione dell'evento di invocazione del menu
	     	_menuIconTappableArea = new AbsoluteLayout();
	     	
	     	var _menuIconTappableAreaTapRecognizer = new TapGestureRecognizer
	     	{
	     		NumberOfTapsRequired = 1
	     	};
	     	
			// The command is found by name on the binding context. A missing property leaves the
			// command null, so the tap does nothing rather than failing.
			_menuIconTappableAreaTapRecognizer.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"ShowDispatchContextCommand");
				
	     	// The recognizer sits on the transparent area, not on _menuIcon, so the hit zone is
	     	// wider than the small icon itself.
	     	_menuIconTappableArea.GestureRecognizers.Add(_menuIconTappableAreaTapRecognizer);
			
			var _homeIconTappableArea = new AbsoluteLayout();
        	
        	// Pulsante invisibile posto sul logo adibito alla
        	// ricezione dell'evento di navigazione alla home page
        	var _homeIconTappableAreaTapRecognizer = new TapGestureRecognizer 
        	{ 
        		NumberOfTapsRequired = 1
        	};
        	
        	// The logo areas in every picker overlay bind the same command name, so a tap on the
        	// logo in any of these bars asks for the same action.
        	_homeIconTappableAreaTapRecognizer.SetBinding(
        		TapGestureRecognizer.CommandProperty, 
        		"GoDirectlyToHome");
        		
        	_homeIconTappableArea.GestureRecognizers.Add(
        		_homeIconTappableAreaTapRecognizer);
        	
        	// Inclusione degli elementi all'interno della barra di navigazione
        	_navigationBar.Children.Add(_navigationTextLogo, new Rectangle(
        		0.5, 
        		0.725, 
        		0.6, 
        		0.3), AbsoluteLayoutFlags.All);
        		
        	// Width 0.45 centred puts the area at 0.275 to 0.725 of the bar, inside the logo's 0.2
        	// to 0.8. Height 1.0 makes the Y anchor irrelevant: (1 − 1.0) × 0.725 = 0, so it spans
        	// the full bar height.
        	_navigationBar.Children.Add(_homeIconTappableArea, new Rectangle(
        		0.5, 
        		0.725, 
        		0.45, 
        		1.0), AbsoluteLayoutFlags.All);
        		
        	// Left edge at (1 − 0.11) × 0.04 ≈ 0.036 of the bar width. Top at (1 − 0.35) × 0.725 ≈
        	// 0.47 of its height, so the icon sits low in the bar, level with the logo.
        	_navigationBar.Children.Add(_menuIcon, new Rectangle(
        		0.04, 
        		0.725, 
        		0.11, 
        		0.35), AbsoluteLayoutFlags.All);
        		
        	// Covers the left 0.19 of the bar at full height. It is added after the icon, which
        	// ends at about 0.146, so it is drawn above the icon and takes every tap on it.
        	_navigationBar.Children.Add(_menuIconTappableArea, new Rectangle(
        		0.0, 
        		0.0, 
        		0.19, 
        		1.0), AbsoluteLayoutFlags.All);
        		
			// Contenitore del profilo utente
			var _profileContainer = new AbsoluteLayout
			{
				BackgroundColor = Color.FromHex("#f2a003")
			};
			
			// The scroll view lets the title and the ten sections below run taller than the band
			// the profile gets on screen.
			var _profileScrollView = new ScrollView();
			
			// Thickness runs left, top, right, bottom: 10 at the sides, 16 above and below. Each
			// section is separated from the next by 25.
			var _profileStackLayout = new StackLayout
			{
				Padding     = new Thickness(10.0, 16.0, 10.0, 16.0),
				Spacing     = 25.0,
				Orientation = StackOrientation.Vertical
			};
			
			// The title is the first child of the stack, so it scrolls away with the sections
			// rather than staying fixed.
			var _profileTitleLabel = new CustomLabel
			{
				TextColor  = Color.White,
				Text       = "Profilo",
				FontFamily = "EncodeSans-Thin",
				FontSize   = 28.0,
				XAlign     = TextAlignment.Center
			};
			
			// Sezione relativa al nome e cognome dell'utente
			var _nomeECognomeContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 8.0
			};
			
			var _nomeECognomeLabel = new CustomLabel
			{
				Text       = "Nome e Cognome",
				TextColor  = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize   = 17.0
			};
			
			// The fixed height of 38 gives the proportional children something to scale against.
			// The 0.02 rules above and below each come out at about 0.76 units.
			var _nomeECognomeInputContainer = new AbsoluteLayout
			{
				HeightRequest = 38.0
			};
			
			var _nomeECognomeTopLine = new BoxView { Color = Color.White };
			var _nomeECognomeBottomLine = new BoxView { Color = Color.White };
			
			var _nomeECognomeIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/User-Icon.png"),
	        		Android: ImageSource.FromFile("User_Icon.png"),
	        		WinPhone: null)
			};
			
			// Alpha 0.4 makes the hint a faded white, set apart from the full-white typed text
			// drawn over the same spot.
			var _nomeECognomePlaceholder = new CustomLabel
			{
				TextColor       = Color.FromRgba(255, 255, 255, .4),
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16.0,
				Text            = "Nome e Cognome",
				YAlign          = TextAlignment.Center
			};
			
			// Nothing in this class hides the hint when text is typed. It disappears only when
			// NomeECognomePlaceholderIsVisible turns false on the view model.
			_nomeECognomePlaceholder.SetBinding(
				VisualElement.IsVisibleProperty,
				"NomeECognomePlaceholderIsVisible");
			
			// Corner, border, shadow and background are all cleared, so the field is framed only
			// by the white rules of its container.
			_nomeECognomeInput = new CustomEntry
			{
				CornerRadius    = 0,
				BorderColor     = Color.Transparent,
				BorderWidth     = 0,
				ShadowColor     = Color.Transparent,
				TextColor       = Color.White,
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16.0,
				SubmitAction    = EntrySubmitActionType.None,
				KeyboardButton  = EntryKeyboardButtonType.Done
			};
			
			// IsFocused is read-only, so the binding only writes outward: each focus change lands
			// in NomeCognomeInputIsFocused. The view model cannot move focus through it;
			// UnfocusElement does that instead.
			_nomeECognomeInput.SetBinding(
				VisualElement.IsFocusedProperty,
				"NomeCognomeInputIsFocused",
				BindingMode.OneWayToSource);
			
			// Completed is routed through OnRaiseFirstAndLastNameUpdateCompleted, which re-raises
			// it as the public event with this entry as sender.
			_nomeECognomeInput.Completed += OnRaiseFirstAndLastNameUpdateCompleted;
			
			// Typing writes NomeECognome, and a change on the view model replaces the text shown.
			_nomeECognomeInput.SetBinding(
				Entry.TextProperty,
				"NomeECognome",
				BindingMode.TwoWay);
			
			// Y = 0 with height 0.02 pins a thin full-width rule to the top edge of the row.
			_nomeECognomeInputContainer.Children.Add(_nomeECognomeTopLine, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				0.02), AbsoluteLayoutFlags.All);
				
			// The icon takes the left 8% of the row and is vertically centred: its top is at (1 −
			// 0.6) × 0.5 = 0.2 of the row height.
			_nomeECognomeInputContainer.Children.Add(_nomeECognomeIcon, new Rectangle(
				0.0, 
				0.5, 
				0.08, 
				0.6), AbsoluteLayoutFlags.All);
				
			// X = 1.0 with width 0.9 puts the left edge at 0.1, which leaves a 0.02 gap after the
			// icon's 0.08. The entry below uses exactly the same rectangle.
			_nomeECognomeInputContainer.Children.Add(_nomeECognomePlaceholder, new Rectangle(
				1.0, 
				0.5, 
				0.9, 
				0.96), AbsoluteLayoutFlags.All);
				
			// The entry is added after the placeholder, so it is drawn above it and receives the
			// touch. Its transparent background lets the hint show through.
			_nomeECognomeInputContainer.Children.Add(_nomeECognomeInput, new Rectangle(
				1.0, 
				0.5, 
				0.9, 
				0.96), AbsoluteLayoutFlags.All);
				
			// Y = 1.0 anchors the rule to the bottom edge, mirroring the top one.
			_nomeECognomeInputContainer.Children.Add(_nomeECognomeBottomLine, new Rectangle(
				0.0, 
				1.0, 
				1.0, 
				0.02), AbsoluteLayoutFlags.All);
			
			_nomeECognomeContainer.Children.Add(_nomeECognomeLabel);
			_nomeECognomeContainer.Children.Add(_nomeECognomeInputContainer);
			
			// Sezione relativa al contatto telefonico dell'utente
			var _contattoUtenteContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 8.0
			};
			
			// The phone section repeats the name section's layout exactly: caption, 38-high row,
			// icon on the left, hint and entry overlaid on the right 90%.
			var _contattoUtenteLabel = new CustomLabel
			{
				Text       = "Se sto male, chiamare:",
				TextColor  = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize   = 17.0
			};
			
			var _contattoUtenteInputContainer = new AbsoluteLayout
			{
				HeightRequest = 38.0
			};
			
			var _contattoUtenteTopLine = new BoxView { Color = Color.White };
			var _contattoUtenteBottomLine = new BoxView { Color = Color.White };
			
			var _contattoUtenteIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/UserContact-Icon.png"),
	        		Android: ImageSource.FromFile("UserContact_Icon.png"),
	        		WinPhone: null)
			};
			
			var _contattoUtentePlaceholder = new CustomLabel
			{
				TextColor       = Color.FromRgba(255, 255, 255, .4),
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16.0,
				Text            = "Telefono",
				YAlign          = TextAlignment.Center
			};
			
			// The hint is shown or hidden only by TelefonoPlaceholderIsVisible on the view model.
			_contattoUtentePlaceholder.SetBinding(
				VisualElement.IsVisibleProperty,
				"TelefonoPlaceholderIsVisible");
			
			_contattoUtenteInput = new CustomEntry
			{
				CornerRadius    = 0,
				BorderColor     = Color.Transparent,
				BorderWidth     = 0,
				ShadowColor     = Color.Transparent,
				TextColor       = Color.White,
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16.0,
				SubmitAction    = EntrySubmitActionType.None,
				KeyboardButton  = EntryKeyboardButtonType.Done
			};
			
			// Focus changes for this entry go outward to ContattoUtenteInputIsFocused, just as for
			// the name entry.
			_contattoUtenteInput.SetBinding(
				VisualElement.IsFocusedProperty,
				"ContattoUtenteInputIsFocused",
				BindingMode.OneWayToSource);
			
			// Completion is routed through OnRaiseTelephoneUpdateCompleted to the
			// RaiseTelephoneUpdateCompleted event.
			_contattoUtenteInput.Completed += OnRaiseTelephoneUpdateCompleted;
			
			// The entry's text is kept in step with Telefono in both directions.
			_contattoUtenteInput.SetBinding(
				Entry.TextProperty,
				"Telefono",
				BindingMode.TwoWay);
			
			_contattoUtenteInputContainer.Children.Add(_contattoUtenteTopLine, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				0.02), AbsoluteLayoutFlags.All);
				
			_contattoUtenteInputContainer.Children.Add(_contattoUtenteIcon, new Rectangle(
				0.0, 
				0.5, 
				0.08, 
				0.6), AbsoluteLayoutFlags.All);
				
			_contattoUtenteInputContainer.Children.Add(_contattoUtentePlaceholder, new Rectangle(
				1.0, 
				0.5, 
				0.9, 
				0.96), AbsoluteLayoutFlags.All);
				
			// Added after the placeholder so the entry is on top and takes the touch.
			_contattoUtenteInputContainer.Children.Add(_contattoUtenteInput, new Rectangle(
				1.0, 
				0.5, 
				0.9, 
				0.96), AbsoluteLayoutFlags.All);
				
			_contattoUtenteInputContainer.Children.Add(_contattoUtenteBottomLine, new Rectangle(
				0.0, 
				1.0, 
				1.0, 
				0.02), AbsoluteLayoutFlags.All);
			
			_contattoUtenteContainer.Children.Add(_contattoUtenteLabel);
			_contattoUtenteContainer.Children.Add(_contattoUtenteInputContainer);
			
			// Sezione relativa al medico di famiglia dell'utente
			var _contattoMedicoUtenteContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 8.0
			};
			
			var _contattoMedicoUtenteLabel = new CustomLabel
			{
				Text       = "Il mio medico di famiglia è:",
				TextColor  = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize   = 17.0
			};
			
			var _contattoMedicoUtenteInputContainer = new AbsoluteLayout
			{
				HeightRequest = 38.0
			};
			
			var _contattoMedicoUtenteTopLine = new BoxView { Color = Color.White };
			var _contattoMedicoUtenteBottomLine = new BoxView { Color = Color.White };
			
			var _contattoMedicoUtenteIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/MedicoUtenteIcon.png"),
	        		Android: ImageSource.FromFile("MedicoUtenteIcon.png"),
	        		WinPhone: null)
			};
			
			// The hint asks for a name and a number together, and both end up in the single
			// TelefonoMedico string bound below.
			var _contattoMedicoUtentePlaceholder = new CustomLabel
			{
				TextColor       = Color.FromRgba(255, 255, 255, .4),
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16.0,
				Text            = "Inserisci nome e numero di telefono",
				YAlign          = TextAlignment.Center
			};
			
			_contattoMedicoUtentePlaceholder.SetBinding(
				VisualElement.IsVisibleProperty,
				"TelefonoMedicoPlaceholderIsVisible");
			
			_contattoMedicoUtenteInput = new CustomEntry
			{
				CornerRadius    = 0,
				BorderColor     = Color.Transparent,
				BorderWidth     = 0,
				ShadowColor     = Color.Transparent,
				TextColor       = Color.White,
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16.0,
				SubmitAction    = EntrySubmitActionType.None,
				KeyboardButton  = EntryKeyboardButtonType.Done
			};
			
			// Focus goes outward to ContattoMedicoUtenteInputIsFocused.
			_contattoMedicoUtenteInput.SetBinding(
				VisualElement.IsFocusedProperty,
				"ContattoMedicoUtenteInputIsFocused",
				BindingMode.OneWayToSource);
			
			// Completion is routed through OnRaiseMedicTelephoneUpdateCompleted.
			_contattoMedicoUtenteInput.Completed += OnRaiseMedicTelephoneUpdateCompleted;
			
			// The doctor field's text is kept in step with TelefonoMedico in both directions.
			_contattoMedicoUtenteInput.SetBinding(
				Entry.TextProperty,
				"TelefonoMedico",
				BindingMode.TwoWay);
			
			_contattoMedicoUtenteInputContainer.Children.Add(_contattoMedicoUtenteTopLine, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				0.02), AbsoluteLayoutFlags.All);
				
			_contattoMedicoUtenteInputContainer.Children.Add(_contattoMedicoUtenteIcon, new Rectangle(
				0.0, 
				0.5, 
				0.08, 
				0.6), AbsoluteLayoutFlags.All);
				
			_contattoMedicoUtenteInputContainer.Children.Add(_contattoMedicoUtentePlaceholder, new Rectangle(
				1.0, 
				0.5, 
				0.9, 
				0.96), AbsoluteLayoutFlags.All);
				
			_contattoMedicoUtenteInputContainer.Children.Add(_contattoMedicoUtenteInput, new Rectangle(
				1.0, 
				0.5, 
				0.9, 
				0.96), AbsoluteLayoutFlags.All);
				
			_contattoMedicoUtenteInputContainer.Children.Add(_contattoMedicoUtenteBottomLine, new Rectangle(
				0.0, 
				1.0, 
				1.0, 
				0.02), AbsoluteLayoutFlags.All);
			
			_contattoMedicoUtenteContainer.Children.Add(_contattoMedicoUtenteLabel);
			_contattoMedicoUtenteContainer.Children.Add(_contattoMedicoUtenteInputContainer);
			
			// Sezione relativa al gruppo sanguigno dell'utente
			var _gruppoSanguignoContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 8.0
			};
			
			// Unlike the three sections above, the blood-group row has no input. It shows a bound
			// label, and the value is chosen in the picker overlay instead.
			var _gruppoSanguignoLabel = new CustomLabel
			{
				Text       = "Gruppo sanguigno:",
				TextColor  = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize   = 17.0
			};
			
			var _gruppoSanguignoValueContainer = new AbsoluteLayout
			{
				HeightRequest = 38.0
			};
			
			var _gruppoSanguignoTopLine = new BoxView { Color = Color.White };
			var _gruppoSanguignoBottomLine = new BoxView { Color = Color.White };
			
			var _gruppoSanguignoIcon = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/GruppoSanguignoUtenteIcon.png"),
	        		Android: ImageSource.FromFile("GruppoSanguignoUtenteIcon.png"),
	        		WinPhone: null)
			};
			
			var _gruppoSanguignoPlaceholder = new CustomLabel
			{
				TextColor       = Color.FromRgba(255, 255, 255, .4),
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16.0,
				Text            = "Il mio gruppo sanguigno",
				YAlign          = TextAlignment.Center
			};
			
			_gruppoSanguignoPlaceholder.SetBinding(
				VisualElement.IsVisibleProperty,
				"GruppoSanguignoPlaceholderIsVisible");
			
			// Read-only text. It can change only when the view model changes
			// GruppoSanguignoUtente.
			var _gruppoSanguignoValueLabel = new CustomLabel
			{
				TextColor       = Color.White,
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16.0,
				XAlign          = TextAlignment.Start,
				YAlign          = TextAlignment.Center
			};
			
			// A Label's text binding flows only from the view model to the screen.
			_gruppoSanguignoValueLabel.SetBinding(
				Label.TextProperty,
				"GruppoSanguignoUtente");
			
			_gruppoSanguignoValueContainer.Children.Add(_gruppoSanguignoTopLine, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				0.02), AbsoluteLayoutFlags.All);
				
			_gruppoSanguignoValueContainer.Children.Add(_gruppoSanguignoIcon, new Rectangle(
				0.0, 
				0.5, 
				0.08, 
				0.6), AbsoluteLayoutFlags.All);
				
			_gruppoSanguignoValueContainer.Children.Add(_gruppoSanguignoPlaceholder, new Rectangle(
				1.0, 
				0.5, 
				0.9, 
				0.96), AbsoluteLayoutFlags.All);
				
			// Same rectangle as the placeholder and added after it, so the value is drawn over the
			// hint. Which of the two is seen depends on GruppoSanguignoPlaceholderIsVisible.
			_gruppoSanguignoValueContainer.Children.Add(_gruppoSanguignoValueLabel, new Rectangle(
				1.0, 
				0.5, 
				0.9, 
				0.96), AbsoluteLayoutFlags.All);
				
			_gruppoSanguignoValueContainer.Children.Add(_gruppoSanguignoBottomLine, new Rectangle(
				0.0, 
				1.0, 
				1.0, 
				0.02), AbsoluteLayoutFlags.All);
			
			_gruppoSanguignoContainer.Children.Add(_gruppoSanguignoLabel);
			_gruppoSanguignoContainer.Children.Add(_gruppoSanguignoValueContainer);
			
			var _gruppoSanguignoTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			_gruppoSanguignoTapRecognizer.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"GruppoSanguignoUtenteTappedCommand");
			
			// The recognizer sits on the whole section, so a tap on the caption or on the value
			// row fires GruppoSanguignoUtenteTappedCommand.
			_gruppoSanguignoContainer.GestureRecognizers.Add(_gruppoSanguignoTapRecognizer);
			
			// Sezione relativa alle malattie attuali dell'utente
			var _sintomatologieAttualiContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 8.0
			};
			
			var _sintomatologieAttualiHeader = new AbsoluteLayout();
			
			var _sintomatologieAttualiLabel = new CustomLabel
			{
				Text       = "Ho le seguenti malattie:",
				TextColor  = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize   = 17.0
			};
			
			// HeightRequest 25 caps the icon's size. The header gives it the right-hand tenth of
			// its width.
			var _sintomatologieAttualiAddIcon = new Image
			{
				Aspect        = Aspect.AspectFit,
				HeightRequest = 25.0,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/AddUserProfileItem-Icon.png"),
	        		Android: ImageSource.FromFile("AddUserProfileItem_Icon.png"),
	        		WinPhone: null)
			};
			
			// Disabled: the list can't be typed into. Its text comes only from
			// SintomatologieAttualiUtenteStr and is changed through the pick-list that the header
			// tap opens. OneWay, as for the other two lists: the editor's default TwoWay would
			// write a half-built list back over the one the manager is still building.
			var _sintomatologieAttualiEditor = new CustomEditor
			{
				IsSingleLine    = false,
				IsEnabled       = false,
				FontColor       = Color.White,
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16,
				SubmitAction    = SubmitActionType.None,
				KeyboardButton  = KeyboardButtonType.Done
			};
			
			_sintomatologieAttualiEditor.SetBinding(
				Editor.TextProperty,
				"SintomatologieAttualiUtenteStr",
				BindingMode.OneWay);
			
			// A transparent layer over the whole header. The disabled editor below has no
			// recognizer, so only the header opens the picker.
			var _sintomatologieAttualiTappableArea = new AbsoluteLayout();
			
			var _sintomatologieAttualiTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// This command name is how the view model learns that the current-conditions header
			// was tapped.
			_sintomatologieAttualiTapRecognizer.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"SintomatologieUtenteAttualiTappedCommand");
			
			_sintomatologieAttualiTappableArea.GestureRecognizers.Add(_sintomatologieAttualiTapRecognizer);
			
			// The caption fills the left 0.9 of the header.
			_sintomatologieAttualiHeader.Children.Add(_sintomatologieAttualiLabel, new Rectangle(
				0.0, 
				0.0, 
				0.9, 
				1.0), AbsoluteLayoutFlags.All);
				
			// X = 1.0 with width 0.1 puts the add icon at 0.9 to 1.0, right after the caption.
			_sintomatologieAttualiHeader.Children.Add(_sintomatologieAttualiAddIcon, new Rectangle(
				1.0, 
				0.0, 
				0.1, 
				1.0), AbsoluteLayoutFlags.All);
				
			// Added last and covering the whole header, so taps on the caption or the icon land on
			// this area.
			_sintomatologieAttualiHeader.Children.Add(_sintomatologieAttualiTappableArea, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				1.0), AbsoluteLayoutFlags.All);
			
			_sintomatologieAttualiContainer.Children.Add(_sintomatologieAttualiHeader);
			// The editor sits under the header and grows with the list text it shows.
			_sintomatologieAttualiContainer.Children.Add(_sintomatologieAttualiEditor);
			
			// Sezione relativa alle malattie passate dell'utente
			var _sintomatologiePassateContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 8.0
			};
			
			var _sintomatologiePassateHeader = new AbsoluteLayout();
			
			var _sintomatologiePassateLabel = new CustomLabel
			{
				Text       = "In passato ho avuto:",
				TextColor  = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize   = 17.0
			};
			
			var _sintomatologiePassateAddIcon = new Image
			{
				Aspect        = Aspect.AspectFit,
				HeightRequest = 25.0,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/AddUserProfileItem-Icon.png"),
	        		Android: ImageSource.FromFile("AddUserProfileItem_Icon.png"),
	        		WinPhone: null)
			};
			
			// Built with the same settings as the current-conditions editor, including IsEnabled
			// false, so past conditions are changed only through their picker.
			var _sintomatologiePassateEditor = new CustomEditor
			{
				IsSingleLine    = false,
				IsEnabled       = false,
				FontColor       = Color.White,
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16,
				SubmitAction    = SubmitActionType.None,
				KeyboardButton  = KeyboardButtonType.Done
			};
			
			// OneWay, as for the current-conditions editor.
			_sintomatologiePassateEditor.SetBinding(
				Editor.TextProperty,
				"SintomatologiePassateUtenteStr",
				BindingMode.OneWay);
			
			var _sintomatologiePassateTappableArea = new AbsoluteLayout();
			
			var _sintomatologiePassateTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// The past-conditions header fires its own command,
			// SintomatologieUtentePassateTappedCommand, even though it later opens a picker that
			// shares fields with the current-conditions one.
			_sintomatologiePassateTapRecognizer.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"SintomatologieUtentePassateTappedCommand");
			
			_sintomatologiePassateTappableArea.GestureRecognizers.Add(_sintomatologiePassateTapRecognizer);
			
			_sintomatologiePassateHeader.Children.Add(_sintomatologiePassateLabel, new Rectangle(
				0.0, 
				0.0, 
				0.9, 
				1.0), AbsoluteLayoutFlags.All);
				
			_sintomatologiePassateHeader.Children.Add(_sintomatologiePassateAddIcon, new Rectangle(
				1.0, 
				0.0, 
				0.1, 
				1.0), AbsoluteLayoutFlags.All);
				
			// Added last, over the whole header, so the caption and icon both forward their taps
			// to it.
			_sintomatologiePassateHeader.Children.Add(_sintomatologiePassateTappableArea, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				1.0), AbsoluteLayoutFlags.All);
			
			_sintomatologiePassateContainer.Children.Add(_sintomatologiePassateHeader);
			_sintomatologiePassateContainer.Children.Add(_sintomatologiePassateEditor);
			
			// Sezione relativa alle allergie dell'utente
			var _allergieContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 8.0
			};
			
			var _allergieHeader = new AbsoluteLayout();
			
			var _allergieLabel = new CustomLabel
			{
				Text       = "Sono allergico a:",
				TextColor  = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize   = 17.0
			};
			
			var _allergieAddIcon = new Image
			{
				Aspect        = Aspect.AspectFit,
				HeightRequest = 25.0,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/AddUserProfileItem-Icon.png"),
	        		Android: ImageSource.FromFile("AddUserProfileItem_Icon.png"),
	        		WinPhone: null)
			};
			
			// Disabled like the two condition editors; allergies are changed only through their
			// picker.
			var _allergieEditor = new CustomEditor
			{
				IsSingleLine    = false,
				IsEnabled       = false,
				FontColor       = Color.White,
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16,
				SubmitAction    = SubmitActionType.None,
				KeyboardButton  = KeyboardButtonType.Done
			};
			
			// The allergy text comes one way from AllergieUtenteStr.
			_allergieEditor.SetBinding(
				Editor.TextProperty,
				"AllergieUtenteStr",
				BindingMode.OneWay);
			
			var _allergieTappableArea = new AbsoluteLayout();
			
			var _allergieTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// The allergy header is tied to AllergieUtenteTappedCommand.
			_allergieTapRecognizer.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"AllergieUtenteTappedCommand");
			
			_allergieTappableArea.GestureRecognizers.Add(_allergieTapRecognizer);
			
			_allergieHeader.Children.Add(_allergieLabel, new Rectangle(
				0.0, 
				0.0, 
				0.9, 
				1.0), AbsoluteLayoutFlags.All);
				
			_allergieHeader.Children.Add(_allergieAddIcon, new Rectangle(
				1.0, 
				0.0, 
				0.1, 
				1.0), AbsoluteLayoutFlags.All);
				
			// The full-header tap layer is added after the caption and icon so it sits on top of
			// both.
			_allergieHeader.Children.Add(_allergieTappableArea, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				1.0), AbsoluteLayoutFlags.All);
			
			_allergieContainer.Children.Add(_allergieHeader);
			_allergieContainer.Children.Add(_allergieEditor);
			
			// Sezione relativa ai farmaci assunti abitualmente
			var _farmaciCheAssumoContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 8.0
			};
			
			var _farmaciCheAssumoLabel = new CustomLabel
			{
				Text       = "Abitualmente prendo questi farmaci:",
				TextColor  = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize   = 17.0
			};
			
			// The medication blocks use a StackLayout rather than a fixed-height AbsoluteLayout.
			// The multi-line editor can grow with its text, and the 1-unit rules stay above and
			// below it.
			var _farmaciCheAssumoInputContainer = new StackLayout
			{
				Spacing     = 1.0,
				Orientation = StackOrientation.Vertical
			};
			
			var _farmaciCheAssumoTopLine = new BoxView { HeightRequest = 1.0, Color = Color.White };
			var _farmaciCheAssumoBottomLine = new BoxView { HeightRequest = 1.0, Color = Color.White };
			
			// Unlike the three list editors this one is enabled, so the user types the medication
			// text directly.
			_farmaciCheAssumoInput = new CustomEditor
			{
				IsSingleLine    = false,
				FontColor       = Color.White,
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16,
				SubmitAction    = SubmitActionType.None,
				KeyboardButton  = KeyboardButtonType.Done
			};
			
			// Focus goes outward to FarmaciCheAssumoInputIsFocused.
			_farmaciCheAssumoInput.SetBinding(
				VisualElement.IsFocusedProperty,
				"FarmaciCheAssumoInputIsFocused",
				BindingMode.OneWayToSource);
			
			// The editor's Completed is routed through OnRaiseFarmaciCheAssumoCompleted.
			_farmaciCheAssumoInput.Completed += OnRaiseFarmaciCheAssumoCompleted;
			
			// Typing writes FarmaciAbituali, and a view-model change replaces the text shown.
			_farmaciCheAssumoInput.SetBinding(
				Editor.TextProperty,
				"FarmaciAbituali",
				BindingMode.TwoWay);
			
			// The caption goes straight into the section; the rules and editor go into the inner
			// stack, which is attached last.
			_farmaciCheAssumoContainer.Children.Add(_farmaciCheAssumoLabel);
			_farmaciCheAssumoInputContainer.Children.Add(_farmaciCheAssumoTopLine);
			_farmaciCheAssumoInputContainer.Children.Add(_farmaciCheAssumoInput);
			_farmaciCheAssumoInputContainer.Children.Add(_farmaciCheAssumoBottomLine);
			_farmaciCheAssumoContainer.Children.Add(_farmaciCheAssumoInputContainer);
			
			// Sezione relativa ai farmaci assunti in passato senza alcun disturbo
			var _farmaciPassatiSenzaDisturbiContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 8.0
			};
			
			var _farmaciPassatiSenzaDisturbiLabel = new CustomLabel
			{
				Text       = "Farmaci assunti in passato senza alcun disturbo:",
				TextColor  = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize   = 17.0
			};
			
			var _farmaciPassatiSenzaDisturbiInputContainer = new StackLayout
			{
				Spacing     = 1.0,
				Orientation = StackOrientation.Vertical
			};
			
			var _farmaciPassatiSenzaDisturbiTopLine = new BoxView { HeightRequest = 1.0, Color = Color.White };
			var _farmaciPassatiSenzaDisturbiBottomLine = new BoxView { HeightRequest = 1.0, Color = Color.White };
			
			// Same editable multi-line setup as the regular-medication editor.
			_farmaciPassatiSenzaDisturbiInput = new CustomEditor
			{
				IsSingleLine    = false,
				FontColor       = Color.White,
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16,
				SubmitAction    = SubmitActionType.None,
				KeyboardButton  = KeyboardButtonType.Done
			};
			
			// Focus goes outward to FarmaciPassatiSenzaDisturbiInputIsFocused.
			_farmaciPassatiSenzaDisturbiInput.SetBinding(
				VisualElement.IsFocusedProperty,
				"FarmaciPassatiSenzaDisturbiInputIsFocused",
				BindingMode.OneWayToSource);
			
			// Completion is routed through OnRaiseFarmaciAssuntiSenzaDisturbiCompleted.
			_farmaciPassatiSenzaDisturbiInput.Completed += OnRaiseFarmaciAssuntiSenzaDisturbiCompleted;
			
			// The text is kept in step with FarmaciPassatiSenzaDisturbi in both directions.
			_farmaciPassatiSenzaDisturbiInput.SetBinding(
				Editor.TextProperty,
				"FarmaciPassatiSenzaDisturbi",
				BindingMode.TwoWay);
			
			_farmaciPassatiSenzaDisturbiContainer.Children.Add(_farmaciPassatiSenzaDisturbiLabel);
			_farmaciPassatiSenzaDisturbiInputContainer.Children.Add(_farmaciPassatiSenzaDisturbiTopLine);
			_farmaciPassatiSenzaDisturbiInputContainer.Children.Add(_farmaciPassatiSenzaDisturbiInput);
			_farmaciPassatiSenzaDisturbiInputContainer.Children.Add(_farmaciPassatiSenzaDisturbiBottomLine);
			_farmaciPassatiSenzaDisturbiContainer.Children.Add(_farmaciPassatiSenzaDisturbiInputContainer);
			
			// Sezione relativa ai farmaci assunti in passato con disturbi
			var _farmaciPassatiConDisturbiContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 8.0
			};
			
			var _farmaciPassatiConDisturbiLabel = new CustomLabel
			{
				Text       = "Farmaci assunti in passato con disturbi:",
				TextColor  = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize   = 17.0
			};
			
			var _farmaciPassatiConDisturbiInputContainer = new StackLayout
			{
				Spacing     = 1.0,
				Orientation = StackOrientation.Vertical
			};
			
			var _farmaciPassatiConDisturbiTopLine = new BoxView { HeightRequest = 1.0, Color = Color.White };
			var _farmaciPassatiConDisturbiBottomLine = new BoxView { HeightRequest = 1.0, Color = Color.White };
			
			// Third editable medication editor, built the same way as the other two.
			_farmaciPassatiConDisturbiInput = new CustomEditor
			{
				IsSingleLine    = false,
				FontColor       = Color.White,
				BackgroundColor = Color.Transparent,
				FontFamily      = "EncodeSans-Regular",
				FontSize        = 16,
				SubmitAction    = SubmitActionType.None,
				KeyboardButton  = KeyboardButtonType.Done
			};
			
			// Focus goes outward to FarmaciPassatiConDisturbiInputIsFocused.
			_farmaciPassatiConDisturbiInput.SetBinding(
				VisualElement.IsFocusedProperty,
				"FarmaciPassatiConDisturbiInputIsFocused",
				BindingMode.OneWayToSource);
			
			// Completion is routed through OnRaiseFarmaciAssuntiConDisturbiCompleted.
			_farmaciPassatiConDisturbiInput.Completed += OnRaiseFarmaciAssuntiConDisturbiCompleted;
			
			// The text is kept in step with FarmaciPassatiConDisturbi in both directions.
			_farmaciPassatiConDisturbiInput.SetBinding(
				Editor.TextProperty,
				"FarmaciPassatiConDisturbi",
				BindingMode.TwoWay);
			
			_farmaciPassatiConDisturbiContainer.Children.Add(_farmaciPassatiConDisturbiLabel);
			_farmaciPassatiConDisturbiInputContainer.Children.Add(_farmaciPassatiConDisturbiTopLine);
			_farmaciPassatiConDisturbiInputContainer.Children.Add(_farmaciPassatiConDisturbiInput);
			_farmaciPassatiConDisturbiInputContainer.Children.Add(_farmaciPassatiConDisturbiBottomLine);
			_farmaciPassatiConDisturbiContainer.Children.Add(_farmaciPassatiConDisturbiInputContainer);
			
			// Inclusione delle sezioni all'interno del contenitore del profilo
			_profileStackLayout.Children.Add(_profileTitleLabel);
			// The on-screen order comes from these Add calls, not from the order things were
			// built. The blood group shows right after the name, and the three list sections,
			// built earlier, appear last.
			_profileStackLayout.Children.Add(_nomeECognomeContainer);
			_profileStackLayout.Children.Add(_gruppoSanguignoContainer);
			_profileStackLayout.Children.Add(_contattoUtenteContainer);
			_profileStackLayout.Children.Add(_contattoMedicoUtenteContainer);
			_profileStackLayout.Children.Add(_farmaciCheAssumoContainer);
			_profileStackLayout.Children.Add(_farmaciPassatiSenzaDisturbiContainer);
			_profileStackLayout.Children.Add(_farmaciPassatiConDisturbiContainer);
			_profileStackLayout.Children.Add(_sintomatologieAttualiContainer);
			_profileStackLayout.Children.Add(_sintomatologiePassateContainer);
			_profileStackLayout.Children.Add(_allergieContainer);
			
			// The stack becomes the scroll view's only content; the scroll view measures it to
			// decide how far scrolling goes.
			_profileScrollView.Content = _profileStackLayout;
			
			// The scroll view fills the profile container completely, so the orange background
			// shows only behind the padding.
			_profileContainer.Children.Add(_profileScrollView, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				1.0), AbsoluteLayoutFlags.All);
				
			// Inclusione della navigation bar e dei tabbed buttons
			var _searchContainerLayout = new AbsoluteLayout();
			
			var _searchContainerLayoutImage = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/Search-TabBarIcon.png"),
	        		Android: ImageSource.FromFile("Search_TabBarIcon.png"),
	        		WinPhone: null)
			};
			
			// Each tab icon spans its slot's full width at 55% of its height, centred: top at (1 −
			// 0.55) × 0.5 = 0.225.
			_searchContainerLayout.Children.Add(_searchContainerLayoutImage, new Rectangle(
				0.0, 
				0.5, 
				1.0, 
				0.55), AbsoluteLayoutFlags.All);
			
			var _profileContainerLayout = new AbsoluteLayout();
			
			var _profileContainerLayoutImage = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/Profile-TabBarIcon-ActiveContext.png"),
	        		Android: ImageSource.FromFile("Profile_TabBarIcon_ActiveContext.png"),
	        		WinPhone: null)
			};
			
			_profileContainerLayout.Children.Add(_profileContainerLayoutImage, new Rectangle(
				0.0, 
				0.5, 
				1.0, 
				0.55), AbsoluteLayoutFlags.All);
			
			var _appuntiContainerLayout = new AbsoluteLayout();
			
			var _appuntiContainerLayoutImage = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/Appunti-TabBarIcon.png"),
	        		Android: ImageSource.FromFile("Appunti_TabBarIcon.png"),
	        		WinPhone: null)
			};
			
			_appuntiContainerLayout.Children.Add(_appuntiContainerLayoutImage, new Rectangle(
				0.0, 
				0.5, 
				1.0, 
				0.55), AbsoluteLayoutFlags.All);
			
			var _preferitiContainerLayout = new AbsoluteLayout();
			
			var _preferitiContainerLayoutImage = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/Preferiti-TabBarIcon.png"),
	        		Android: ImageSource.FromFile("Preferiti_TabBarIcon.png"),
	        		WinPhone: null)
			};
			
			_preferitiContainerLayout.Children.Add(_preferitiContainerLayoutImage, new Rectangle(
				0.0, 
				0.5, 
				1.0, 
				0.55), AbsoluteLayoutFlags.All);
			
			var _farmaworldContainerLayout = new AbsoluteLayout();
			
			var _farmaworldContainerLayoutImage = new Image
			{
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Icons/FarmaWorld-TabBarIcon.png"),
	        		Android: ImageSource.FromFile("FarmaWorld_TabBarIcon.png"),
	        		WinPhone: null)
			};
			
			_farmaworldContainerLayout.Children.Add(_farmaworldContainerLayoutImage, new Rectangle(
				0.0, 
				0.5, 
				1.0, 
				0.55), AbsoluteLayoutFlags.All);
			
			// Eventi di click per ognuno dei tabs
			var _search_tap = new TapGestureRecognizer
			{
			     NumberOfTapsRequired = 1
			};
			
			// The search tab asks for navigation through GoToSearchPageCommand on the binding
			// context.
			_search_tap.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"GoToSearchPageCommand");
			
			// The recognizer is on the slot's layout, so taps anywhere in the slot count, not only
			// on the icon.
			_searchContainerLayout.GestureRecognizers.Add(_search_tap);
			
			var _profile_tap = new TapGestureRecognizer
			{
			     NumberOfTapsRequired = 1
			};
			
			_profile_tap.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"GoToUserProfilePageCommand");
			
			var _appunti_tap = new TapGestureRecognizer
			{
			     NumberOfTapsRequired = 1
			};
			
			// The notes tab is bound to GoToUserNotesPageCommand.
			_appunti_tap.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"GoToUserNotesPageCommand");
				
			_appuntiContainerLayout.GestureRecognizers.Add(_appunti_tap);
			
			var _preferiti_tap = new TapGestureRecognizer
			{
			     NumberOfTapsRequired = 1
			};
			
			// The bookmarks tab is bound to GoToBookmarksPageCommand.
			_preferiti_tap.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"GoToBookmarksPageCommand");
				
			_preferitiContainerLayout.GestureRecognizers.Add(_preferiti_tap);
			
			var _farmaworld_tap = new TapGestureRecognizer
			{
			     NumberOfTapsRequired = 1
			};
			
			// The last tab is bound to GoToFarmaWorldPageCommand.
			_farmaworld_tap.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"GoToFarmaWorldPageCommand");
				
			_farmaworldContainerLayout.GestureRecognizers.Add(_farmaworld_tap);
			
			// Inclusione dei tabs all'interno del layout di base
			var _tabsLayout = new AbsoluteLayout
			{
				BackgroundColor = Color.FromHex("#f18905")
			};
			
			// Five slots of width 0.2 with X at 0, 0.25, 0.5, 0.75 and 1.0. Since the left edge is
			// 0.8 × X, they start at 0, 0.2, 0.4, 0.6 and 0.8 and fill the strip edge to edge with
			// no gaps.
			_tabsLayout.Children.Add(_searchContainerLayout, new Rectangle(
				0.0, 
				0.0, 
				0.2, 
				1.0), AbsoluteLayoutFlags.All);
				
			_tabsLayout.Children.Add(_profileContainerLayout, new Rectangle(
				0.25, 
				0.0, 
				0.2, 
				1.0), AbsoluteLayoutFlags.All);
				
			_tabsLayout.Children.Add(_appuntiContainerLayout, new Rectangle(
				0.5, 
				0.0, 
				0.2, 
				1.0), AbsoluteLayoutFlags.All);
				
			_tabsLayout.Children.Add(_preferitiContainerLayout, new Rectangle(
				0.75, 
				0.0, 
				0.2, 
				1.0), AbsoluteLayoutFlags.All);
				
			// X = 1.0 aligns the last slot's right edge with the strip's, giving the 0.8 to 1.0
			// slot.
			_tabsLayout.Children.Add(_farmaworldContainerLayout, new Rectangle(
				1.0, 
				0.0, 
				0.2, 
				1.0), AbsoluteLayoutFlags.All);
			
			// Inclusione della navigation bar e del profilo all'interno del layout di base
			_layout.Children.Add(_navigationBar, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				0.1140625), AbsoluteLayoutFlags.All);
				
			// The three bands add up to the whole page: 0.1140625 + 0.7921875 + 0.09375 = 1.0.
			// With Y = 0.55 the profile's top lands at (1 − 0.7921875) × 0.55 ≈ 0.1143 of the page
			// height, right under the top bar, which ends at 0.1140625.
			_layout.Children.Add(_profileContainer, new Rectangle(
				0.0, 
				0.55, 
				1.0, 
				0.7921875), AbsoluteLayoutFlags.All);
				
			// Inclusione dei tabbed icons all'interno del layout di base
			_layout.Children.Add(_tabsLayout, new Rectangle(
				0.0, 
				1.0, 
				1.0, 
				0.09375), AbsoluteLayoutFlags.All);
			
        	// Content is set only after every band is attached, so the page is shown complete.
        	Content = _layout;
        }
        
        // Elemento principale sullo stack layout
        private AbsoluteLayout _layout;
        
        // Layout adibito alla gestione dell'elenco delle sintomatologie selezionabili dall'utente
        private AbsoluteLayout _containerSintomatologieSelezionabili;
		/// <summary>
		/// The two condition lists are shared by the current- and past-condition pickers; whichever
		/// Show ran last owns them.
		/// </summary>
		private ListView _sintomatologieSelezionabili;
		/// <summary>
		/// The upper list of the open condition picker, showing what is already chosen.
		/// </summary>
		private ListView _sintomatologieSelezionate;
		
		// Layout adibito alla gestione dell'elenco delle allergie selezionabili dall'utente
        private AbsoluteLayout _containerAllergieSelezionabili;
		/// <summary>
		/// Set only while the allergy picker is open, and nulled by HideAllergieUtente.
		/// </summary>
		private ListView _allergieSelezionabili;
		private ListView _allergieSelezionate;
		
		// Layout adibito alla gestione dell'elenco dei gruppi sanguigni selezionabili dall'utente
        private AbsoluteLayout _containerGruppiSanguigniSelezionabili;
		/// <summary>
		/// Set while the blood-group picker is open and nulled by HideGruppoSanguignoUtente; its
		/// null check is what makes a repeated Hide do nothing.
		/// </summary>
		private ListView _gruppiSanguigniSelezionabili;
		/// <summary>
		/// The upper blood-group list. No Hide method touches it; it is dropped along with its
		/// overlay.
		/// </summary>
		private ListView _gruppoSanguignoSelezionato;
		
		// Icona relativa al menu superiore
		private Image _menuIcon;
		
		// Area tappaable per l'icona relativa al menu superiore
		private AbsoluteLayout _menuIconTappableArea;
		
        // Input di testo relativi all'utente
		private CustomEntry _nomeECognomeInput;
		/// <summary>
		/// The six inputs are kept as fields, unlike the other controls, so UnfocusElement can
		/// reach them after construction.
		/// </summary>
		private CustomEntry _contattoUtenteInput;
		private CustomEntry _contattoMedicoUtenteInput;
		private CustomEditor _farmaciCheAssumoInput;
		private CustomEditor _farmaciPassatiSenzaDisturbiInput;
		private CustomEditor _farmaciPassatiConDisturbiInput;
		
    	// Evento per abilitare l'invocazione di comandi dal ViewModel
    	// della pagina dopo il termine della compilazione dell'input first and last name
    	public event EventHandler RaiseFirstAndLastNameUpdateCompleted;
    	
    	// Evento per abilitare l'invocazione di comandi dal ViewModel
    	// della pagina dopo il termine della compilazione dell'input telepholo
    	public event EventHandler RaiseTelephoneUpdateCompleted;
    	
    	// Evento per abilitare l'invocazione di comandi dal ViewModel
    	// della pagina dopo il termine della compilazione dell'input telepholo del medico del cliente
    	public event EventHandler RaiseMedicTelephoneUpdateCompleted;
    	
    	// Evento per abilitare l'invocazione di comandi dal ViewModel
    	// della pagina dopo il termine della compilazione dell'input farmaci di cui abbisogna l'utente
    	public event EventHandler RaiseFarmaciCheAssumoCompleted;
    	
    	// Evento per abilitare l'invocazione di comandi dal ViewModel
    	// della pagina dopo il termine della compilazione dell'input
    	// farmaci passati senza alcun disturbo
    	public event EventHandler RaiseFarmaciAssuntiSenzaDisturbiCompleted;
    	
    	// Evento per abilitare l'invocazione di comandi dal ViewModel
    	// della pagina dopo il termine della compilazione dell'input
    	// farmaci passati con disturbi
    	public event EventHandler RaiseFarmaciAssuntiConDisturbiCompleted;
    	
        // Evento per abilitare il ViewModel della pagina a ricevere
        // il segnale di click sul tasto back dello smartphone
        public event EventHandler RaiseBackButtonPressed;
        
        /// <summary>
        /// Returning true tells Xamarin.Forms the press was handled and stops the default back
        /// navigation. With no subscriber it returns false, and the platform goes back as usual.
        /// Any subscriber runs synchronously before the value is returned.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
        	// Inizializza la variabile di hook per il focus dell'utente
        	var _isHandled = false;
        	
        	// Segnala al ViewModel di eliminare il focus corrente
        	if (RaiseBackButtonPressed != null)
	        {
	        	// The page itself is passed as sender, with empty arguments.
	        	RaiseBackButtonPressed(this, new EventArgs());
	        	
	        	_isHandled = true;
	        }
        	
        	// The result is true only when the event had at least one subscriber.
        	return _isHandled;
        }
        
        /// <summary>
        /// Builds a fresh blood-group overlay on every call. It has a top bar with Annulla and
        /// Salva, an upper 35% list bound to GruppiSanguigniSelezionati and a lower 65% list whose
        /// SelectedItem is tied to GruppoSanguignoSelezionato. Call HideGruppoSanguignoUtente
        /// before calling this again: a second call replaces the field while the first overlay
        /// stays in _layout, where Hide can no longer reach it.
        /// </summary>
        public void ShowGruppoSanguignoUtente()
        {
			// Costruzione della barra di navigazione dell'elenco dei gruppi sanguigni selezionabili
			var _containerGruppiSanguigniSelezionabiliNavigationBar = new AbsoluteLayout
			{
	        	BackgroundColor = Color.FromHex("#f18905")
			};
			
     	// Logo dell'applicazione
			var _navigationTextLogo = new Image
			{
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
	        		Android: ImageSource.FromFile("NavigationBar_TextLogo.png"),
	        		WinPhone: null)
			};

			// Creazione dell'area posta attorno al logo adibita alla
     	// ricezione dell'evento di invocazione della navigazione alla home page
     	var _navigationTextLogoTappableArea = new AbsoluteLayout();
     	
     	var _navigationTextLogoTappableAreaTapRecognizer = new TapGestureRecognizer
     	{
     		NumberOfTapsRequired = 1
     	};
     	
		// Tapping the logo in the overlay asks for the same home action as the main bar.
		_navigationTextLogoTappableAreaTapRecognizer.SetBinding(
			TapGestureRecognizer.CommandProperty,
			"GoDirectlyToHome");
			
     	_navigationTextLogoTappableArea.GestureRecognizers.Add(_navigationTextLogoTappableAreaTapRecognizer);
			
			var _confirmGruppiSanguigniSelezionabiliLabel = new CustomLabel 
			{ 
				Text       = "Salva", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Regular",
        		FontSize   = 14.0,
        		YAlign     = TextAlignment.Center,
        		XAlign     = TextAlignment.End
			};
			
			var _cancelGruppiSanguigniSelezionabiliAbsoluteLayout = new AbsoluteLayout();
			
			// OneWayToSource writes this element's own IsVisible to GruppoSanguignoListIsVisible.
			// Nothing here changes that value, so the view model sees true once the overlay joins
			// _layout and inherits the binding context.
			_cancelGruppiSanguigniSelezionabiliAbsoluteLayout.SetBinding(
				VisualElement.IsVisibleProperty,
				"GruppoSanguignoListIsVisible",
				BindingMode.OneWayToSource);
				
			var _cancelGruppiSanguigniSelezionabiliAbsoluteLayoutTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// Annulla is handled inside the page: the tap calls
			// CancelGruppoSanguignoUtenteContext, which hides the overlay without going through
			// any bound command.
			_cancelGruppiSanguigniSelezionabiliAbsoluteLayoutTapRecognizer.Command = new Command(() => 
			{
				CancelGruppoSanguignoUtenteContext();
			});
			
			_cancelGruppiSanguigniSelezionabiliAbsoluteLayout.GestureRecognizers.Add(
				_cancelGruppiSanguigniSelezionabiliAbsoluteLayoutTapRecognizer);
			
			var _cancelGruppiSanguigniSelezionabiliLabel = new CustomLabel 
			{ 
				Text       = "Annulla", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Regular",
        		FontSize   = 14.0,
        		YAlign     = TextAlignment.Center,
        		XAlign     = TextAlignment.Start
			};
			
			var _confirmGruppiSanguigniSelezionabiliLabelContainer = new AbsoluteLayout();
			
			var _confirmGruppiSanguigniSelezionabiliLabelContainerTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// Salva goes to SalvaGruppoSanguignoUtenteCommand on the view model. The page does not
			// close the overlay itself on this path.
			_confirmGruppiSanguigniSelezionabiliLabelContainerTapRecognizer.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"SalvaGruppoSanguignoUtenteCommand");
			
			_confirmGruppiSanguigniSelezionabiliLabelContainer.GestureRecognizers.Add(
				_confirmGruppiSanguigniSelezionabiliLabelContainerTapRecognizer);
			
			// Inclusione degli elementi all'interno della barra di navigazione
			_containerGruppiSanguigniSelezionabiliNavigationBar.Children.Add(_navigationTextLogo, new Rectangle(
				0.5, 
				0.725, 
				0.6, 
				0.3), AbsoluteLayoutFlags.All);
				
			_containerGruppiSanguigniSelezionabiliNavigationBar.Children.Add(_navigationTextLogoTappableArea, new Rectangle(
				0.5, 
				0.725, 
				0.45, 
				1.0), AbsoluteLayoutFlags.All);
				
			// The Annulla label's left edge is at (1 − 0.2) × 0.04 = 0.032 of the bar width.
			_containerGruppiSanguigniSelezionabiliNavigationBar.Children.Add(_cancelGruppiSanguigniSelezionabiliLabel, new Rectangle(
				0.04, 
				0.725, 
				0.2, 
				0.3), AbsoluteLayoutFlags.All);
				
			// The left quarter of the bar at full height. It is added after the label, so it sits
			// on top and takes the tap.
			_containerGruppiSanguigniSelezionabiliNavigationBar.Children.Add(_cancelGruppiSanguigniSelezionabiliAbsoluteLayout, new Rectangle(
				0.0, 
				0.0, 
				0.25,
				1.00), AbsoluteLayoutFlags.All);
				
			// X = 0.96 with width 0.15 puts Salva at 0.816 to 0.966 of the bar.
			_containerGruppiSanguigniSelezionabiliNavigationBar.Children.Add(_confirmGruppiSanguigniSelezionabiliLabel, new Rectangle(
				0.96, 
				0.725, 
				0.15,
				0.3), AbsoluteLayoutFlags.All);
				
			// X = 1.0 with width 0.25 covers the right quarter, 0.75 to 1.0. It is added after the
			// Salva label, so it receives the tap.
			_containerGruppiSanguigniSelezionabiliNavigationBar.Children.Add(_confirmGruppiSanguigniSelezionabiliLabelContainer, new Rectangle(
				1.0, 
				0.0, 
				0.25,
				1.00), AbsoluteLayoutFlags.All);
				
   			// Costruzione dell'elenco dei gruppi sanguigni selezionabili dall'utente
   			_containerGruppiSanguigniSelezionabili = new AbsoluteLayout
   			{
   				BackgroundColor = Color.FromHex("#f2a003")
   			};
   			
			var _gruppiSanguigniSelezionatiLabelContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 15.0,
				Padding     = new Thickness(16.0, 10.0, 16.0, 10.0)
			};

			var _gruppiSanguigniSelezionatiLabel = new CustomLabel 
			{ 
				Text       = "Gruppo Sanguigno Selezionato", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Thin",
        		FontSize   = 20.0,
        		XAlign     = TextAlignment.Center
			};
			
			// Creazione della vista dedicata al gruppo sanguigno selezionato
			_gruppoSanguignoSelezionato = new ListView
			{
				BackgroundColor         = Color.Transparent,
				SeparatorColor          = Color.FromRgba(255, 255, 255, .75),
				HasUnevenRows           = true,
				ItemTemplate            = new DataTemplate(typeof(CustomGruppoSanguignoCell))
			};
			
			// The upper list only displays GruppiSanguigniSelezionati. It has no SelectedItem
			// binding, so a tap on its rows is not passed to the view model.
			_gruppoSanguignoSelezionato.SetBinding(
				ItemsView<Cell>.ItemsSourceProperty,
				"GruppiSanguigniSelezionati");
			
			_gruppiSanguigniSelezionatiLabelContainer.Children.Add(_gruppiSanguigniSelezionatiLabel);
			_gruppiSanguigniSelezionatiLabelContainer.Children.Add(_gruppoSanguignoSelezionato);
			
			// Contenitore dell'elenco dei gruppi sanguigni selezionabili
			var _gruppiSanguigniSelezionabiliContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 15.0,
				Padding     = new Thickness(16.0, 10.0, 16.0, 10.0)
			};
				
			var _gruppiSanguigniSelezionabiliContainerLabel = new CustomLabel 
			{ 
				Text       = "Gruppi Sanguigni Selezionabili", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Thin",
        		FontSize   = 20.0,
        		XAlign     = TextAlignment.Center
			};
			
			// Creazione della vista dedicata all'elenco dei gruppi sanguigni selezionabili
			_gruppiSanguigniSelezionabili = new ListView
			{
				BackgroundColor         = Color.Transparent,
				SeparatorColor          = Color.FromRgba(255, 255, 255, .75),
				HasUnevenRows           = true,
				ItemTemplate            = new DataTemplate(typeof(CustomGruppoSanguignoCell))
			};
        	
			_gruppiSanguigniSelezionabili.SetBinding(
				ItemsView<Cell>.ItemsSourceProperty,
				"GruppiSanguigniSelezionabili");
				
			// ListView's SelectedItem by default only writes outward. TwoWay also lets the view
			// model set or clear the highlighted row through GruppoSanguignoSelezionato.
			_gruppiSanguigniSelezionabili.SetBinding(
				ListView.SelectedItemProperty,
				"GruppoSanguignoSelezionato",
				BindingMode.TwoWay);
			
			_gruppiSanguigniSelezionabiliContainer.Children.Add(
				_gruppiSanguigniSelezionabiliContainerLabel);
				
			_gruppiSanguigniSelezionabiliContainer.Children.Add(
				_gruppiSanguigniSelezionabili);
			
			var _gruppiSanguigniSelezionabiliCompleteContainer = new AbsoluteLayout();
			
			// The chosen list takes the top 35% of the area below the bar.
			_gruppiSanguigniSelezionabiliCompleteContainer.Children.Add(
				_gruppiSanguigniSelezionatiLabelContainer,
				new Rectangle(
					0.0,
					0.0, 
					1.0, 
					0.35), AbsoluteLayoutFlags.All);
				
			// Y = 1.0 with height 0.65 puts the top at 0.35, so the selectable list starts exactly
			// where the chosen list ends.
			_gruppiSanguigniSelezionabiliCompleteContainer.Children.Add(
				_gruppiSanguigniSelezionabiliContainer,
				new Rectangle(
					0.0, 
					1.0,
					1.0,
					.65), AbsoluteLayoutFlags.All);
        	
        	_containerGruppiSanguigniSelezionabili.Children.Add(
        		_containerGruppiSanguigniSelezionabiliNavigationBar,
        		new Rectangle(
        			0.0, 
        			0.0, 
        			1.0, 
        			0.1140625), AbsoluteLayoutFlags.All);
				
			// 0.1140625 for the bar plus 0.8859375 here fill the overlay exactly, matching the
			// main page's bar height.
			_containerGruppiSanguigniSelezionabili.Children.Add(
				_gruppiSanguigniSelezionabiliCompleteContainer, 
				new Rectangle(
					0.0, 
					1.0, 
					1.0, 
					0.8859375), AbsoluteLayoutFlags.All);
				
			// Added last and at full size, the overlay is drawn over the bar, the profile and the
			// tabs, and takes every tap until it is removed.
			_layout.Children.Add(_containerGruppiSanguigniSelezionabili, 
				new Rectangle(
					0.0, 
					0.0, 
					1.0, 
					1.0), AbsoluteLayoutFlags.All);
        }
        
        /// <summary>
        /// Undoes ShowGruppoSanguignoUtente. With nothing shown both fields are null and the call
        /// does nothing, so repeating it is harmless.
        /// </summary>
        public void HideGruppoSanguignoUtente()
        {
        	if (_gruppiSanguigniSelezionabili != null)
        	{
        		// Only the selectable list's ItemsSource binding is removed here; its SelectedItem
        		// binding and the upper list's binding stay on controls dropped with the overlay.
        		_gruppiSanguigniSelezionabili.RemoveBinding(ItemsView<Cell>.ItemsSourceProperty);
        		
        		_gruppiSanguigniSelezionabili = null;
        	}
        	
        	if (_containerGruppiSanguigniSelezionabili != null)
        	{
        		_containerGruppiSanguigniSelezionabili.IsVisible = false;
        		
        		// Removing the overlay from _layout uncovers the profile page underneath.
        		_layout.Children.Remove(_containerGruppiSanguigniSelezionabili);
        		
        		// Clearing the field lets the next Show build a new overlay and turns a second
        		// Hide into a no-op.
        		_containerGruppiSanguigniSelezionabili = null;
        	}
        }
        
        /// <summary>
        /// Builds the current-conditions picker in the shared _containerSintomatologieSelezionabili
        /// and the two shared lists. Its lists bind the same view-model properties as the
        /// past-conditions picker, so the rows shown depend entirely on what the view model holds
        /// there. It differs only in SintomatologieAttualiListIsVisible and
        /// SalvaSintomatologieAttualiCommand. As with the other pickers, a Hide must come before
        /// the next Show.
        /// </summary>
        public void ShowSintomatologieAttualiUtente()
        {
   			// Costruzione dell'elenco delle sintomatologie selezionabili dall'utente
   			_containerSintomatologieSelezionabili = new AbsoluteLayout
   			{
   				BackgroundColor = Color.FromHex("#f2a003")
   			};

			var _containerSintomatologieSelezionabiliNavigationBar = new AbsoluteLayout
			{
	        	BackgroundColor = Color.FromHex("#f18905")
			};
			
     	// Logo dell'applicazione
			var _navigationTextLogo = new Image
			{
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
	        		Android: ImageSource.FromFile("NavigationBar_TextLogo.png"),
	        		WinPhone: null)
			};
			
			// Creazione dell'area posta attorno al logo adibita alla
     	// ricezione dell'evento di invocazione della navigazione alla home page
     	var _navigationTextLogoTappableArea = new AbsoluteLayout();
     	
     	var _navigationTextLogoTappableAreaTapRecognizer = new TapGestureRecognizer
     	{
     		NumberOfTapsRequired = 1
     	};
     	
		_navigationTextLogoTappableAreaTapRecognizer.SetBinding(
			TapGestureRecognizer.CommandProperty,
			"GoDirectlyToHome");
			
     	_navigationTextLogoTappableArea.GestureRecognizers.Add(_navigationTextLogoTappableAreaTapRecognizer);
			
			var _confirmSintomatologieAttualiSelezionabiliLabel = new CustomLabel 
			{ 
				Text       = "Salva", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Regular",
        		FontSize   = 14.0,
        		YAlign     = TextAlignment.Center,
        		XAlign     = TextAlignment.End
			};

			var _cancelSintomatologieAttualiSelezionabiliAbsoluteLayout = new AbsoluteLayout();
			
			// Pushes this element's visibility, true once bound, to
			// SintomatologieAttualiListIsVisible.
			_cancelSintomatologieAttualiSelezionabiliAbsoluteLayout.SetBinding(
				VisualElement.IsVisibleProperty,
				"SintomatologieAttualiListIsVisible",
				BindingMode.OneWayToSource);
				
			var _cancelSintomatologieAttualiSelezionabiliAbsoluteLayoutTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// Annulla closes this picker directly through CancelSintomatologieAttualiContext.
			_cancelSintomatologieAttualiSelezionabiliAbsoluteLayoutTapRecognizer.Command = new Command(() => 
			{
				CancelSintomatologieAttualiContext();
			});
			
			_cancelSintomatologieAttualiSelezionabiliAbsoluteLayout.GestureRecognizers.Add(
				_cancelSintomatologieAttualiSelezionabiliAbsoluteLayoutTapRecognizer);
			
			var _cancelSintomatologieAttualiSelezionabiliLabel = new CustomLabel 
			{ 
				Text       = "Annulla", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Regular",
        		FontSize   = 14.0,
        		YAlign     = TextAlignment.Center,
        		XAlign     = TextAlignment.Start
			};
			
			var _confirmSintomatologieAttualiSelezionabiliLabelContainer = new AbsoluteLayout();
			
			var _confirmSintomatologieAttualiSelezionabiliLabelContainerTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// Salva for current conditions is handled by SalvaSintomatologieAttualiCommand.
			_confirmSintomatologieAttualiSelezionabiliLabelContainerTapRecognizer.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"SalvaSintomatologieAttualiCommand");
			
			_confirmSintomatologieAttualiSelezionabiliLabelContainer.GestureRecognizers.Add(
				_confirmSintomatologieAttualiSelezionabiliLabelContainerTapRecognizer);
			
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_navigationTextLogo, new Rectangle(
				0.5, 
				0.725, 
				0.6, 
				0.3), AbsoluteLayoutFlags.All);
				
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_navigationTextLogoTappableArea, new Rectangle(
				0.5, 
				0.725, 
				0.45, 
				1.0), AbsoluteLayoutFlags.All);
				
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_cancelSintomatologieAttualiSelezionabiliLabel, new Rectangle(
				0.04, 
				0.725, 
				0.2, 
				0.3), AbsoluteLayoutFlags.All);
				
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_cancelSintomatologieAttualiSelezionabiliAbsoluteLayout, new Rectangle(
				0.0, 
				0.0, 
				0.25,
				1.0), AbsoluteLayoutFlags.All);
				
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_confirmSintomatologieAttualiSelezionabiliLabel, new Rectangle(
				0.96, 
				0.725, 
				0.15,
				0.3), AbsoluteLayoutFlags.All);
				
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_confirmSintomatologieAttualiSelezionabiliLabelContainer, new Rectangle(
				1.0, 
				0.0, 
				0.25,
				1.0), AbsoluteLayoutFlags.All);
				
        	// Contenitore dell'elenco delle sintomatologie selezionate
			var _sintomatologieSelezionateContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 15.0,
				Padding     = new Thickness(16.0, 10.0, 16.0, 10.0)
			};
			
			var _sintomatologieSelezionateLabelContainer = new StackLayout 
			{ 
				Spacing     = 5.0, 
				Orientation = StackOrientation.Vertical 
			};
			
			var _sintomatologieAttualiSelezionateLabel = new CustomLabel 
			{ 
				Text       = "Patologie Selezionate", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Thin",
        		FontSize   = 20.0,
        		XAlign     = TextAlignment.Center
			};
			
			// The hint tells the user that tapping a chosen row removes it, which works through
			// the SelectedItem binding on the upper list.
			var _sintomatologieAttualiSelezionateHintLabel = new CustomLabel 
			{ 
				Text       = "Clicca per eliminare", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Light",
        		FontSize   = 14.0,
        		XAlign     = TextAlignment.Center
			};
			
			_sintomatologieSelezionateLabelContainer.Children.Add(_sintomatologieAttualiSelezionateLabel);
			_sintomatologieSelezionateLabelContainer.Children.Add(_sintomatologieAttualiSelezionateHintLabel);
			
        	// The chosen rows use CustomUserProfileSelectedItemCell, while the selectable rows
        	// below use CustomUserProfileCell.
        	_sintomatologieSelezionate = new ListView
        	{
				BackgroundColor         = Color.Transparent,
				SeparatorColor          = Color.FromRgba(255, 255, 255, .75),
				HasUnevenRows           = true,
				ItemTemplate            = new DataTemplate(typeof(CustomUserProfileSelectedItemCell))
			};
        	
			_sintomatologieSelezionate.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SintomatologieSelezionate");
			// Tapping a chosen row writes it to SintomatologiaDaEscludere; TwoWay lets the view
			// model clear the highlight afterwards.
			_sintomatologieSelezionate.SetBinding(ListView.SelectedItemProperty, "SintomatologiaDaEscludere", BindingMode.TwoWay);
			
			_sintomatologieSelezionateContainer.Children.Add(_sintomatologieSelezionateLabelContainer);
			_sintomatologieSelezionateContainer.Children.Add(_sintomatologieSelezionate);
			
			// Contenitore dell'elenco delle sintomatologie selezionabili
			var _sintomatologieSelezionabiliContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 15.0,
				Padding     = new Thickness(16.0, 10.0, 16.0, 10.0)
			};
				
			var _sintomatologieSelezionabiliContainerLabel = new CustomLabel 
			{ 
				Text       = "Patologie Selezionabili", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Thin",
        		FontSize   = 20.0,
        		XAlign     = TextAlignment.Center
			};
			
			// Creazione della vista dedicata all'elenco delle sintomatologie selezionabili
			_sintomatologieSelezionabili = new ListView
			{
				BackgroundColor         = Color.Transparent,
				SeparatorColor          = Color.FromRgba(255, 255, 255, .75),
				HasUnevenRows           = true,
				ItemTemplate            = new DataTemplate(typeof(CustomUserProfileCell))
			};
        	
			_sintomatologieSelezionabili.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SintomatologieSelezionabili");
			// Tapping a selectable row writes it to SintomatologiaSelezionata, the view model's
			// cue to add it.
			_sintomatologieSelezionabili.SetBinding(ListView.SelectedItemProperty, "SintomatologiaSelezionata", BindingMode.TwoWay);
			
			_sintomatologieSelezionabiliContainer.Children.Add(_sintomatologieSelezionabiliContainerLabel);
			_sintomatologieSelezionabiliContainer.Children.Add(_sintomatologieSelezionabili);
			
			var _sintomatologieAttualiSelezionabiliCompleteContainer = new AbsoluteLayout();
			
			_sintomatologieAttualiSelezionabiliCompleteContainer.Children.Add(_sintomatologieSelezionateContainer, new Rectangle(
				0.0,
				0.0, 
				1.0, 
				0.35), AbsoluteLayoutFlags.All);
				
			// Top at 0.35, directly under the chosen list, just as in the blood-group overlay.
			_sintomatologieAttualiSelezionabiliCompleteContainer.Children.Add(_sintomatologieSelezionabiliContainer, new Rectangle(
				0.0, 
				1.0,
				1.0,
				.65), AbsoluteLayoutFlags.All);
        	
        	_containerSintomatologieSelezionabili.Children.Add(_containerSintomatologieSelezionabiliNavigationBar, new Rectangle(
        		0.0,
        		0.0,
        		1.0,
        		0.1140625), AbsoluteLayoutFlags.All);
			
			_containerSintomatologieSelezionabili.Children.Add(_sintomatologieAttualiSelezionabiliCompleteContainer, new Rectangle(
				0.0, 
				1.0, 
				1.0, 
				0.8859375), AbsoluteLayoutFlags.All);
				
			// The full-size overlay goes on top of everything in _layout.
			_layout.Children.Add(_containerSintomatologieSelezionabili, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				1.0), AbsoluteLayoutFlags.All);
        }
        
        /// <summary>
        /// Works on the same fields as HideSintomatologiePassateUtente, so either method closes
        /// whichever condition picker is open.
        /// </summary>
        public void HideSintomatologieAttualiUtente()
        {
        	if (_sintomatologieSelezionabili != null)
        	{
        		_sintomatologieSelezionabili.RemoveBinding(ItemsView<Cell>.ItemsSourceProperty);
        		
        		_sintomatologieSelezionabili = null;
        	}
        	
        	if (_containerSintomatologieSelezionabili != null)
        	{
        		_containerSintomatologieSelezionabili.IsVisible = false;
        		
        		_layout.Children.Remove(_containerSintomatologieSelezionabili);
        		
        		_containerSintomatologieSelezionabili = null;
        	}
        }
        
        /// <summary>
        /// Builds the same overlay shape as the current-conditions picker, in the same fields and
        /// bound to the same list properties. Only SintomatologiePassateListIsVisible and
        /// SalvaSintomatologiePassateCommand differ. Opening it while the current-conditions picker
        /// is shown overwrites the shared fields, so close one before opening the other.
        /// </summary>
        public void ShowSintomatologiePassateUtente()
        {
   			// Costruzione dell'elenco delle sintomatologie selezionabili dall'utente
   			_containerSintomatologieSelezionabili = new AbsoluteLayout
   			{
   				BackgroundColor = Color.FromHex("#f2a003")
   			};

   			var _containerSintomatologieSelezionabiliNavigationBar = new AbsoluteLayout
   			{
   				BackgroundColor = Color.FromHex("#f18905")
   			};

     	// Logo dell'applicazione
			var _navigationTextLogo = new Image
			{
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
	        		Android: ImageSource.FromFile("NavigationBar_TextLogo.png"),
	        		WinPhone: null)
			};

			// Creazione dell'area posta attorno al logo adibita alla
     	// ricezione dell'evento di invocazione della navigazione alla home page
     	var _navigationTextLogoTappableArea = new AbsoluteLayout();
     	
     	var _navigationTextLogoTappableAreaTapRecognizer = new TapGestureRecognizer
     	{
     		NumberOfTapsRequired = 1
     	};
     	
		_navigationTextLogoTappableAreaTapRecognizer.SetBinding(
			TapGestureRecognizer.CommandProperty,
			"GoDirectlyToHome");
			
     	_navigationTextLogoTappableArea.GestureRecognizers.Add(_navigationTextLogoTappableAreaTapRecognizer);
			
			var _confirmSintomatologiePassateSelezionabiliLabel = new CustomLabel 
			{ 
				Text       = "Salva", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Regular",
        		FontSize   = 14.0,
        		YAlign     = TextAlignment.Center,
        		XAlign     = TextAlignment.End
			};
			
			var _cancelSintomatologiePassateSelezionabiliAbsoluteLayout = new AbsoluteLayout();
			
			// Pushes this element's visibility to SintomatologiePassateListIsVisible.
			_cancelSintomatologiePassateSelezionabiliAbsoluteLayout.SetBinding(
				VisualElement.IsVisibleProperty,
				"SintomatologiePassateListIsVisible",
				BindingMode.OneWayToSource);
			
			var _cancelSintomatologiePassateSelezionabiliAbsoluteLayoutTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// Annulla closes the past-conditions picker through
			// CancelSintomatologiePassateContext.
			_cancelSintomatologiePassateSelezionabiliAbsoluteLayoutTapRecognizer.Command = new Command(() => 
			{
				CancelSintomatologiePassateContext();
			});
			
			_cancelSintomatologiePassateSelezionabiliAbsoluteLayout.GestureRecognizers.Add(
				_cancelSintomatologiePassateSelezionabiliAbsoluteLayoutTapRecognizer);
			
			var _cancelSintomatologiePassateSelezionabiliLabel = new CustomLabel 
			{ 
				Text       = "Annulla", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Regular",
        		FontSize   = 14.0,
        		YAlign     = TextAlignment.Center,
        		XAlign     = TextAlignment.Start
			};
			
			var _confirmSintomatologiePassateSelezionabiliLabelContainer = new AbsoluteLayout();
			
			var _confirmSintomatologiePassateSelezionabiliLabelContainerTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// Saving past conditions goes to SalvaSintomatologiePassateCommand.
			_confirmSintomatologiePassateSelezionabiliLabelContainerTapRecognizer.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"SalvaSintomatologiePassateCommand");
			
			_confirmSintomatologiePassateSelezionabiliLabelContainer.GestureRecognizers.Add(
				_confirmSintomatologiePassateSelezionabiliLabelContainerTapRecognizer);
			
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_navigationTextLogo, new Rectangle(
				0.5, 
				0.725, 
				0.6, 
				0.3), AbsoluteLayoutFlags.All);
				
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_navigationTextLogoTappableArea, new Rectangle(
				0.5, 
				0.725, 
				0.45, 
				1.0), AbsoluteLayoutFlags.All);
				
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_cancelSintomatologiePassateSelezionabiliLabel, new Rectangle(
				0.04, 
				0.725, 
				0.2, 
				0.3), AbsoluteLayoutFlags.All);
				
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_cancelSintomatologiePassateSelezionabiliAbsoluteLayout, new Rectangle(
				0.0, 
				0.0, 
				0.25,
				1.0), AbsoluteLayoutFlags.All);
				
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_confirmSintomatologiePassateSelezionabiliLabel, new Rectangle(
				0.96, 
				0.725, 
				0.15,
				0.3), AbsoluteLayoutFlags.All);
				
			_containerSintomatologieSelezionabiliNavigationBar.Children.Add(_confirmSintomatologiePassateSelezionabiliLabelContainer, new Rectangle(
				1.0, 
				0.0, 
				0.25,
				1.0), AbsoluteLayoutFlags.All);
				
        	// Contenitore dell'elenco delle sintomatologie selezionate
			var _sintomatologieSelezionateContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 15.0,
				Padding     = new Thickness(16.0, 10.0, 16.0, 10.0)
			};
			
			var _sintomatologieSelezionateLabelContainer = new StackLayout 
			{ 
				Spacing     = 5.0, 
				Orientation = StackOrientation.Vertical 
			};
			
			var _sintomatologiePassateSelezionateLabel = new CustomLabel 
			{ 
				Text       = "Patologie Selezionate", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Thin",
        		FontSize   = 20.0,
        		XAlign     = TextAlignment.Center
			};
			
			var _sintomatologiePassateSelezionateHintLabel = new CustomLabel 
			{ 
				Text       = "Clicca per eliminare", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Light",
        		FontSize   = 14.0,
        		XAlign     = TextAlignment.Center
			};
			
			_sintomatologieSelezionateLabelContainer.Children.Add(_sintomatologiePassateSelezionateLabel);
			_sintomatologieSelezionateLabelContainer.Children.Add(_sintomatologiePassateSelezionateHintLabel);
			
        	_sintomatologieSelezionate = new ListView
        	{
				BackgroundColor         = Color.Transparent,
				SeparatorColor          = Color.FromRgba(255, 255, 255, .75),
				HasUnevenRows           = true,
				ItemTemplate            = new DataTemplate(typeof(CustomUserProfileSelectedItemCell))
			};
        	
			// Same chosen-list property as the current-conditions picker,
			// SintomatologieSelezionate.
			_sintomatologieSelezionate.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SintomatologieSelezionate");
			_sintomatologieSelezionate.SetBinding(ListView.SelectedItemProperty, "SintomatologiaDaEscludere", BindingMode.TwoWay);
			
			_sintomatologieSelezionateContainer.Children.Add(_sintomatologieSelezionateLabelContainer);
			_sintomatologieSelezionateContainer.Children.Add(_sintomatologieSelezionate);
			
			// Contenitore dell'elenco delle sintomatologie selezionabili
			var _sintomatologieSelezionabiliContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 15.0,
				Padding     = new Thickness(16.0, 10.0, 16.0, 10.0)
			};
				
			var _sintomatologieSelezionabiliContainerLabel = new CustomLabel 
			{ 
				Text       = "Patologie Selezionabili", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Thin",
        		FontSize   = 20.0,
        		XAlign     = TextAlignment.Center
			};
			
			// Creazione della vista dedicata all'elenco delle sintomatologie selezionabili
			_sintomatologieSelezionabili = new ListView
			{
				BackgroundColor         = Color.Transparent,
				SeparatorColor          = Color.FromRgba(255, 255, 255, .75),
				HasUnevenRows           = true,
				ItemTemplate            = new DataTemplate(typeof(CustomUserProfileCell))
			};
        	
			_sintomatologieSelezionabili.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SintomatologieSelezionabili");
			// Selection goes to the same SintomatologiaSelezionata as in the current-conditions
			// picker.
			_sintomatologieSelezionabili.SetBinding(ListView.SelectedItemProperty, "SintomatologiaSelezionata", BindingMode.TwoWay);
			
			_sintomatologieSelezionabiliContainer.Children.Add(_sintomatologieSelezionabiliContainerLabel);
			_sintomatologieSelezionabiliContainer.Children.Add(_sintomatologieSelezionabili);
			
			var _sintomatologiePassateSelezionabiliCompleteContainer = new AbsoluteLayout();
			
			_sintomatologiePassateSelezionabiliCompleteContainer.Children.Add(_sintomatologieSelezionateContainer, new Rectangle(
				0.0,
				0.0, 
				1.0, 
				0.35), AbsoluteLayoutFlags.All);
				
			_sintomatologiePassateSelezionabiliCompleteContainer.Children.Add(_sintomatologieSelezionabiliContainer, new Rectangle(
				0.0, 
				1.0,
				1.0,
				.65), AbsoluteLayoutFlags.All);
        	
        	_containerSintomatologieSelezionabili.Children.Add(_containerSintomatologieSelezionabiliNavigationBar, new Rectangle(
        		0.0,
        		0.0,
        		1.0,
        		0.1140625), AbsoluteLayoutFlags.All);
			
			_containerSintomatologieSelezionabili.Children.Add(_sintomatologiePassateSelezionabiliCompleteContainer, new Rectangle(
				0.0, 
				1.0, 
				1.0, 
				0.8859375), AbsoluteLayoutFlags.All);
				
			// The overlay covers the whole page until Hide removes it.
			_layout.Children.Add(_containerSintomatologieSelezionabili, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				1.0), AbsoluteLayoutFlags.All);
        }
        
        /// <summary>
        /// Identical in effect to HideSintomatologieAttualiUtente, since both act on the shared
        /// condition fields.
        /// </summary>
        public void HideSintomatologiePassateUtente()
        {
        	if (_sintomatologieSelezionabili != null)
        	{
        		_sintomatologieSelezionabili.RemoveBinding(ItemsView<Cell>.ItemsSourceProperty);
        		
        		_sintomatologieSelezionabili = null;
        	}
        	
        	if (_containerSintomatologieSelezionabili != null)
        	{
        		_containerSintomatologieSelezionabili.IsVisible = false;
        		
        		_layout.Children.Remove(_containerSintomatologieSelezionabili);
        		
        		_containerSintomatologieSelezionabili = null;
        	}
        }
        
        /// <summary>
        /// Builds the allergy picker in its own fields, separate from the condition pickers. An
        /// allergy overlay and a condition overlay can therefore both be in _layout at once, with
        /// the later one drawn on top. The chosen list binds SostanzeAllergizzantiSelezionate and
        /// the selectable list binds SostanzeAllergizzantiSelezionabili.
        /// </summary>
        public void ShowAllergieUtente()
        {
   			// Costruzione dell'elenco delle allergie selezionabili dall'utente
   			_containerAllergieSelezionabili = new AbsoluteLayout
   			{
   				BackgroundColor = Color.FromHex("#f2a003")
   			};

   			var _containerAllergieSelezionabiliNavigationBar = new AbsoluteLayout
   			{
   				BackgroundColor = Color.FromHex("#f18905")
   			};

     	// Logo dell'applicazione
			var _navigationTextLogo = new Image
			{
				Source = Device.OnPlatform(
	        		iOS: ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
	        		Android: ImageSource.FromFile("NavigationBar_TextLogo.png"),
	        		WinPhone: null)
			};

			// Creazione dell'area posta attorno al logo adibita alla
     	// ricezione dell'evento di invocazione della navigazione alla home page
     	var _navigationTextLogoTappableArea = new AbsoluteLayout();
     	
     	var _navigationTextLogoTappableAreaTapRecognizer = new TapGestureRecognizer
     	{
     		NumberOfTapsRequired = 1
     	};
     	
		_navigationTextLogoTappableAreaTapRecognizer.SetBinding(
			TapGestureRecognizer.CommandProperty,
			"GoDirectlyToHome");
			
     	_navigationTextLogoTappableArea.GestureRecognizers.Add(_navigationTextLogoTappableAreaTapRecognizer);
			
			var _confirmAllergieSelezionabiliLabel = new CustomLabel 
			{ 
				Text       = "Salva", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Regular",
        		FontSize   = 14.0,
        		YAlign     = TextAlignment.Center,
        		XAlign     = TextAlignment.End
			};
			
			var _cancelAllergieSelezionabiliAbsoluteLayout = new AbsoluteLayout();
			
			// Pushes this element's visibility to AllergieListIsVisible.
			_cancelAllergieSelezionabiliAbsoluteLayout.SetBinding(
				VisualElement.IsVisibleProperty,
				"AllergieListIsVisible",
				BindingMode.OneWayToSource);
			
			var _cancelAllergieSelezionabiliAbsoluteLayoutTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// Annulla closes the allergy picker through CancelAllergieUtenteContext.
			_cancelAllergieSelezionabiliAbsoluteLayoutTapRecognizer.Command = new Command(() => 
			{
				CancelAllergieUtenteContext();
			});
			
			_cancelAllergieSelezionabiliAbsoluteLayout.GestureRecognizers.Add(
				_cancelAllergieSelezionabiliAbsoluteLayoutTapRecognizer);
			
			var _cancelAllergieSelezionabiliLabel = new CustomLabel 
			{ 
				Text       = "Annulla", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Regular",
        		FontSize   = 14.0,
        		YAlign     = TextAlignment.Center,
        		XAlign     = TextAlignment.Start
			};
			
			var _confirmAllergieSelezionabiliLabelContainer = new AbsoluteLayout();
			
			var _confirmAllergieSelezionabiliLabelContainerTapRecognizer = new TapGestureRecognizer
			{
				NumberOfTapsRequired = 1
			};
			
			// Saving allergies goes to SalvaAllergieUtenteCommand.
			_confirmAllergieSelezionabiliLabelContainerTapRecognizer.SetBinding(
				TapGestureRecognizer.CommandProperty,
				"SalvaAllergieUtenteCommand");
			
			_confirmAllergieSelezionabiliLabelContainer.GestureRecognizers.Add(
				_confirmAllergieSelezionabiliLabelContainerTapRecognizer);
			
			_containerAllergieSelezionabiliNavigationBar.Children.Add(_navigationTextLogo, new Rectangle(
				0.5, 
				0.725, 
				0.6, 
				0.3), AbsoluteLayoutFlags.All);
				
			_containerAllergieSelezionabiliNavigationBar.Children.Add(_navigationTextLogoTappableArea, new Rectangle(
				0.5, 
				0.725, 
				0.45, 
				1.0), AbsoluteLayoutFlags.All);
				
			_containerAllergieSelezionabiliNavigationBar.Children.Add(_cancelAllergieSelezionabiliLabel, new Rectangle(
				0.04, 
				0.725, 
				0.2, 
				0.3), AbsoluteLayoutFlags.All);
				
			_containerAllergieSelezionabiliNavigationBar.Children.Add(_cancelAllergieSelezionabiliAbsoluteLayout, new Rectangle(
				0.0, 
				0.0, 
				0.25,
				1.0), AbsoluteLayoutFlags.All);
				
			_containerAllergieSelezionabiliNavigationBar.Children.Add(_confirmAllergieSelezionabiliLabel, new Rectangle(
				0.96, 
				0.725, 
				0.15,
				0.3), AbsoluteLayoutFlags.All);
				
			_containerAllergieSelezionabiliNavigationBar.Children.Add(_confirmAllergieSelezionabiliLabelContainer, new Rectangle(
				1.0, 
				0.0, 
				0.25,
				1.0), AbsoluteLayoutFlags.All);
				
        	// Contenitore dell'elenco delle allergie selezionate
			var _allergieSelezionateContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 15.0,
				Padding     = new Thickness(16.0, 10.0, 16.0, 10.0)
			};
			
			var _allergieSelezionateLabelContainer = new StackLayout 
			{ 
				Spacing     = 5.0, 
				Orientation = StackOrientation.Vertical 
			};
			
			var _allergieSelezionateLabel = new CustomLabel 
			{ 
				Text       = "Allergie Selezionate", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Thin",
        		FontSize   = 20.0,
        		XAlign     = TextAlignment.Center
			};
			
			var _allergieSelezionateHintLabel = new CustomLabel 
			{ 
				Text       = "Clicca per eliminare", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Light",
        		FontSize   = 14.0,
        		XAlign     = TextAlignment.Center
			};
			
			_allergieSelezionateLabelContainer.Children.Add(_allergieSelezionateLabel);
			_allergieSelezionateLabelContainer.Children.Add(_allergieSelezionateHintLabel);
			
        	_allergieSelezionate = new ListView
        	{
				BackgroundColor         = Color.Transparent,
				SeparatorColor          = Color.FromRgba(255, 255, 255, .75),
				HasUnevenRows           = true,
				ItemTemplate            = new DataTemplate(typeof(CustomUserProfileSelectedItemCell))
			};
        	
			_allergieSelezionate.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SostanzeAllergizzantiSelezionate");
			// Tapping a chosen allergy writes it to SostanzaAllergizzanteDaEscludere.
			_allergieSelezionate.SetBinding(ListView.SelectedItemProperty, "SostanzaAllergizzanteDaEscludere", BindingMode.TwoWay);
			
			_allergieSelezionateContainer.Children.Add(_allergieSelezionateLabelContainer);
			_allergieSelezionateContainer.Children.Add(_allergieSelezionate);
			
			// Contenitore dell'elenco delle allergie selezionabili
			var _allergieSelezionabiliContainer = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing     = 15.0,
				Padding     = new Thickness(16.0, 10.0, 16.0, 10.0)
			};
				
			var _allergieSelezionabiliContainerLabel = new CustomLabel 
			{ 
				Text       = "Allergie Selezionabili", 
				TextColor  = Color.White,
        		FontFamily = "EncodeSans-Thin",
        		FontSize   = 20.0,
        		XAlign     = TextAlignment.Center
			};
			
			// Creazione della vista dedicata all'elenco delle allergie selezionabili
			_allergieSelezionabili = new ListView
			{
				BackgroundColor         = Color.Transparent,
				SeparatorColor          = Color.FromRgba(255, 255, 255, .75),
				HasUnevenRows           = true,
				ItemTemplate            = new DataTemplate(typeof(CustomUserProfileCell))
			};
        	
			_allergieSelezionabili.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SostanzeAllergizzantiSelezionabili");
			// Tapping a selectable allergy writes it to SostanzaAllergizzanteSelezionata; TwoWay
			// lets the view model reset the highlight.
			_allergieSelezionabili.SetBinding(ListView.SelectedItemProperty, "SostanzaAllergizzanteSelezionata", BindingMode.TwoWay);
			
			_allergieSelezionabiliContainer.Children.Add(_allergieSelezionabiliContainerLabel);
			_allergieSelezionabiliContainer.Children.Add(_allergieSelezionabili);
			
			var _allergieSelezionabiliCompleteContainer = new AbsoluteLayout();
			
			_allergieSelezionabiliCompleteContainer.Children.Add(_allergieSelezionateContainer, new Rectangle(
				0.0,
				0.0, 
				1.0, 
				0.35), AbsoluteLayoutFlags.All);
				
			_allergieSelezionabiliCompleteContainer.Children.Add(_allergieSelezionabiliContainer, new Rectangle(
				0.0, 
				1.0,
				1.0,
				.65), AbsoluteLayoutFlags.All);
        	
        	_containerAllergieSelezionabili.Children.Add(_containerAllergieSelezionabiliNavigationBar, new Rectangle(
        		0.0,
        		0.0,
        		1.0,
        		0.1140625), AbsoluteLayoutFlags.All);
			
			_containerAllergieSelezionabili.Children.Add(_allergieSelezionabiliCompleteContainer, new Rectangle(
				0.0, 
				1.0, 
				1.0, 
				0.8859375), AbsoluteLayoutFlags.All);
				
			// As in the other pickers, the full-size overlay is added last, so it covers and
			// blocks the page.
			_layout.Children.Add(_containerAllergieSelezionabili, new Rectangle(
				0.0, 
				0.0, 
				1.0, 
				1.0), AbsoluteLayoutFlags.All);
        }
        
        /// <summary>
        /// Closes the allergy picker. When it is not open both fields are null and nothing happens.
        /// </summary>
        public void HideAllergieUtente()
        {
        	if (_allergieSelezionabili != null)
        	{
        		_allergieSelezionabili.RemoveBinding(ItemsView<Cell>.ItemsSourceProperty);
        		
        		_allergieSelezionabili = null;
        	}
        	
        	if (_containerAllergieSelezionabili != null)
        	{
        		_containerAllergieSelezionabili.IsVisible = false;
        		
        		_layout.Children.Remove(_containerAllergieSelezionabili);
        		
        		_containerAllergieSelezionabili = null;
        	}
        }
        
        /// <summary>
        /// The six fields are assigned in the constructor, so none is null here. Every input is
        /// checked, not just the first focused one. Each Unfocus also flows to its IsFocused
        /// view-model property through the OneWayToSource bindings.
        /// </summary>
        public void UnfocusElement()
        {
        	if (this._nomeECognomeInput.IsFocused)
        	{
        		this._nomeECognomeInput.Unfocus();
        	}
        	
        	if (this._contattoUtenteInput.IsFocused)
        	{
        		this._contattoUtenteInput.Unfocus();
        	}
        	
        	if (this._contattoMedicoUtenteInput.IsFocused)
        	{
        		this._contattoMedicoUtenteInput.Unfocus();
        	}
        	
        	if (this._farmaciCheAssumoInput.IsFocused)
        	{
        		this._farmaciCheAssumoInput.Unfocus();
        	}
        	
        	if (this._farmaciPassatiSenzaDisturbiInput.IsFocused)
        	{
        		this._farmaciPassatiSenzaDisturbiInput.Unfocus();
        	}
        	
        	if (this._farmaciPassatiConDisturbiInput.IsFocused)
        	{
        		this._farmaciPassatiConDisturbiInput.Unfocus();
        	}
        }
        
    	public void DisplayPremiumVersionRequired()
    	{
    		// The Task from DisplayAlert is not awaited, so the method returns as soon as the
    		// alert is requested, before the user presses OK.
    		DisplayAlert("Azione non consentita", "L'azione che stai cercando di effettuare non è consentita dalla versione gratuita di BribeNor, per poter utilizzare questa funzione prego scarica la versione \"premium\" di BribeNor.", "OK");
    	}
    	
    	/// <summary>
    	/// Closing does not reverse values the TwoWay SelectedItem bindings have already written to
    	/// the view model.
    	/// </summary>
    	private void CancelGruppoSanguignoUtenteContext()
    	{
    		HideGruppoSanguignoUtente();
    	}
    	
    	private void CancelSintomatologieAttualiContext()
    	{
    		HideSintomatologieAttualiUtente();
    	}
    	
    	/// <summary>
    	/// Calls the past-conditions Hide, which clears the same shared fields as the
    	/// current-conditions one.
    	/// </summary>
    	private void CancelSintomatologiePassateContext()
    	{
    		HideSintomatologiePassateUtente();
    	}
    	
    	private void CancelAllergieUtenteContext()
    	{
    		HideAllergieUtente();
    	}
    	
    	// Gestione degli eventi di avvenuta completa compilazione
    	// dell'entry di testo 'first and last name'
    	private void OnRaiseFirstAndLastNameUpdateCompleted(object sender, EventArgs e)
    	{
    		// Verifica se il ViewModel è in ascolto delle modifiche apportate
    		if (this.RaiseFirstAndLastNameUpdateCompleted != null)
    		{
    			// Passes on the entry's own sender and arguments, so subscribers see the
    			// CustomEntry, not the page, as sender.
    			this.RaiseFirstAndLastNameUpdateCompleted(sender, e);
    		}
    	}

    	// Gestione degli eventi di avvenuta completa compilazione
    	// dell'entry di testo 'telephone'
    	private void OnRaiseTelephoneUpdateCompleted(object sender, EventArgs e)
    	{
    		// Verifica se il ViewModel è in ascolto delle modifiche apportate
    		if (this.RaiseTelephoneUpdateCompleted != null)
    		{
    			// The sender here is the phone CustomEntry.
    			this.RaiseTelephoneUpdateCompleted(sender, e);
    		}
    	}
    	
    	// Gestione degli eventi di avvenuta completa compilazione
    	// dell'entry di testo 'medic telephone'
    	private void OnRaiseMedicTelephoneUpdateCompleted(object sender, EventArgs e)
    	{
    		// Verifica se il ViewModel è in ascolto delle modifiche apportate
    		if (this.RaiseMedicTelephoneUpdateCompleted != null)
    		{
    			// The sender is the doctor-contact entry.
    			this.RaiseMedicTelephoneUpdateCompleted(sender, e);
    		}
    	}
    	
    	// Gestione degli eventi di avvenuta completa compilazione
    	// dell'editor di testo 'farmaci che assumo'
    	private void OnRaiseFarmaciCheAssumoCompleted(object sender, EventArgs e)
    	{
    		// Verifica se il ViewModel è in ascolto delle modifiche apportate
    		if (this.RaiseFarmaciCheAssumoCompleted != null)
    		{
    			// The sender here is a CustomEditor, not an entry, so subscribers should not
    			// assume one control type across these events.
    			this.RaiseFarmaciCheAssumoCompleted(sender, e);
    		}
    	}
    	
    	// Gestione degli eventi di avvenuta completa compilazione
    	// dell'editor di testo 'farmaci passati senza disturbi'
    	private void OnRaiseFarmaciAssuntiSenzaDisturbiCompleted(object sender, EventArgs e)
    	{
    		// Verifica se il ViewModel è in ascolto delle modifiche apportate
    		if (this.RaiseFarmaciAssuntiSenzaDisturbiCompleted != null)
    		{
    			// The editor for past medications without problems is passed through as sender.
    			this.RaiseFarmaciAssuntiSenzaDisturbiCompleted(sender, e);
    		}
    	}
    	
    	// Gestione degli eventi di avvenuta completa compilazione
    	// dell'editor di testo 'farmaci passati con disturbi'
    	private void OnRaiseFarmaciAssuntiConDisturbiCompleted(object sender, EventArgs e)
    	{
    		// Verifica se il ViewModel è in ascolto delle modifiche apportate
    		if (this.RaiseFarmaciAssuntiConDisturbiCompleted != null)
    		{
    			// The sender is the editor for past medications with problems.
    			this.RaiseFarmaciAssuntiConDisturbiCompleted(sender, e);
    		}
    	}
    }
}
