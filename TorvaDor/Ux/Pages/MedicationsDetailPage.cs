/*
 * Builds a medication detail screen entirely in code, as a full-page AbsoluteLayout with three
 * stacked bands: a top bar, a scrollable block of labels bound to medication fields, and a bottom
 * bar of three icon buttons. Taps and visibility are bound by name to commands and flags on the
 * page's binding context, which the constructor does not set, so the creator of the page must
 * supply it. A hidden PopUp overlay holding molecule information is built once by
 * BuildMoleculeDetail and then shown, hidden or torn down through the public methods. A green
 * banner inside the content area briefly confirms a clipboard copy.
 */
using System;
using TorvaDor.Controls;
using XLabs.Ioc;
using XLabs.Platform.Device;
using Xamarin.Forms;

namespace TorvaDor.Ux.Pages
{
	public class MedicationsDetailPage : ContentPage
	{
		/// <summary>
		/// Root of the page; the constructor assigns it to Content, and DestroyMoleculeDetails
		/// removes PopUp from its children.
		/// </summary>
		public AbsoluteLayout Layout { get; set; }
		/// <summary>
		/// Middle band holding the scroll view and the copy banner; later children draw on top of
		/// earlier ones.
		/// </summary>
		public AbsoluteLayout ContentLayout { get; set; }
		/// <summary>
		/// Molecule overlay; set to null by DestroyMoleculeDetails, after which ShowInfoMolecola
		/// and HideInfoMolecola do nothing and BuildMoleculeDetail must not be called.
		/// </summary>
		public AbsoluteLayout PopUp { get; set; }
		/// <summary>
		/// Copy confirmation banner, created hidden and toggled by ShowCopiedDialog and
		/// HideCopiedDialog.
		/// </summary>
		private CustomLabel CopiaEffettuata;

		public MedicationsDetailPage ()
		{
			IDevice DeviceP;

			DeviceP = Resolver.Resolve<IDevice> ();
			var height = DeviceP.Display.Height;
			var width = DeviceP.Display.Width;

			Layout = new AbsoluteLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			AbsoluteLayout breadcrumb = new AbsoluteLayout {
				BackgroundColor = Color.FromHex ("#f18905")
			};
			// Device.OnPlatform takes the iOS, Android and Windows Phone values in that order, so
			// on Windows Phone this and every similar image gets a null source and shows nothing.
			Image goBackToHomeImage = new Image {
				Source = Device.OnPlatform (ImageSource.FromFile 
					("Icons/GoBackToHome.png"), 
					ImageSource.FromFile 
					("GoBackToHome.png"), null) 
				
			};
			// Empty transparent layout that acts only as a tap target; it is added after the back
			// icon so it sits above it and catches taps over a wider area.
			AbsoluteLayout gotohome = new AbsoluteLayout ();
			TapGestureRecognizer gotohomeGestureRecognizer = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			// Binds the command by name, so the tap does nothing until the binding context exposes
			// GoToHomeCommand.
			gotohomeGestureRecognizer.SetBinding (TapGestureRecognizer.CommandProperty, "GoToHomeCommand");
			gotohome.GestureRecognizers.Add (gotohomeGestureRecognizer);
			Image textLogoImage = new Image {
				Source = Device.OnPlatform (ImageSource.FromFile 
					("Images/NavigationBar-TextLogo.png"), 
					ImageSource.FromFile 
					("NavigationBar_TextLogo.png"), null)
				
			};
			AbsoluteLayout gotohomedirect = new AbsoluteLayout ();
			TapGestureRecognizer gotohomedirectGestureRecognizer = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			gotohomedirectGestureRecognizer.SetBinding (
				TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
			gotohomedirect.GestureRecognizers.Add (gotohomedirectGestureRecognizer);
			Image copyTextImage = new Image {
				Source = Device.OnPlatform (ImageSource.FromFile 
					("Icons/CopyTextToClipboard-Icon.png"), 
					ImageSource.FromFile 
					("CopyTextToClipboard_Icon.png"), null) 
				
			};
			AbsoluteLayout copytext = new AbsoluteLayout ();
			TapGestureRecognizer copytextGestureRecognizer = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			copytextGestureRecognizer.SetBinding (
				TapGestureRecognizer.CommandProperty, "CopyTextToClipboardCommand");
			copytext.GestureRecognizers.Add (copytextGestureRecognizer);

			// With AbsoluteLayoutFlags.All every value is proportional and a position places the
			// child within the space left over, so x 0.5 centres it; e.g. a 0.5-wide logo at x 0.5
			// starts at (1 - 0.5) * 0.5 = 0.25 of the bar width.
			breadcrumb.Children.Add (textLogoImage,
				new Rectangle (0.5, 
					0.725, 
					0.5, 
					0.3), 
				AbsoluteLayoutFlags.All); 
		
			
			// Added after the logo so this invisible 0.45-wide, full-height target lies over it
			// and receives the taps.
			breadcrumb.Children.Add (gotohomedirect,
				new Rectangle (0.5,
					0.725,
					0.45,
					1.0),
				AbsoluteLayoutFlags.All);

			breadcrumb.Children.Add (goBackToHomeImage,
				new Rectangle (0.04, 
					0.725, 
					0.2, 
					0.3), 
				AbsoluteLayoutFlags.All);
			// Tap target over the back icon: x 0 pins it to the left edge, covering the left 30
			// percent at full bar height.
			breadcrumb.Children.Add (gotohome,
				new Rectangle (0,
					0,
					0.3,
					1),
				AbsoluteLayoutFlags.All);

			breadcrumb.Children.Add (copyTextImage,
				new Rectangle (0.96,
					0.8,
					0.19,
					0.55),
				AbsoluteLayoutFlags.All);
			// x 1 pins this 0.35-wide target to the right edge, over the copy icon.
			breadcrumb.Children.Add (copytext,
				new Rectangle (1,
					0,
					0.35,
					1),
				AbsoluteLayoutFlags.All);

			ContentLayout = new AbsoluteLayout {
				BackgroundColor = Color.FromHex ("#f2a003")
			};
			ScrollView scrollView = new ScrollView ();
			// OnPlatform yields 16 on every platform, so top and bottom padding are both 16.
			StackLayout stackLayout = new StackLayout {
				Padding = new Thickness (0, Device.OnPlatform (16, 16, 16), 0, Device.OnPlatform (16, 16, 16)),
				Spacing = 20,
				Orientation = StackOrientation.Vertical
			};

			// nome
			CustomLabel labelNome = new CustomLabel { TextColor = Color.White,
				FontFamily = Device.OnPlatform ("EncodeSans-Thin",
					"EncodeSans-Thin",
					"EncodeSans-Thin"),
				FontSize = 28,
				XAlign = TextAlignment.Center };
			// Binds to Nome on the inherited binding context; every value label below binds the
			// same way to its own property.
			labelNome.SetBinding (CustomLabel.TextProperty, "Nome");

			// cos'e
			StackLayout cos_eStack = new StackLayout () { Orientation = StackOrientation.Vertical, Spacing = 2, Padding = new Thickness (10, 0) };
			cos_eStack.Children.Add (new CustomLabel () { 
				FontFamily = Device.OnPlatform ("EncodeSans-Bold",
					"EncodeSans-Bold",
					"EncodeSans-Bold"),
				TextColor = Color.White, 
				FontSize = 16, 
				Text = "Cosa è" 
			});
			CustomLabel cos_eValue = new CustomLabel () { 
				FontFamily = Device.OnPlatform ("EncodeSans-Regular",
					"EncodeSans-Regular",
					"EncodeSans-Regular"),
				TextColor = Color.White, 
				FontSize = 16 
			};
			cos_eValue.SetBinding (CustomLabel.TextProperty, "CosaE");
			cos_eStack.Children.Add (cos_eValue);

			// usatoper
			StackLayout serviperStack = new StackLayout () { Orientation = StackOrientation.Vertical, Spacing = 2, Padding = new Thickness (10, 0) };
			serviperStack.Children.Add (new CustomLabel () { 
				FontFamily = Device.OnPlatform ("EncodeSans-Bold",
					"EncodeSans-Bold",
					"EncodeSans-Bold"),
				TextColor = Color.White, 
				FontSize = 16, 
				Text = "A che serve" });
			CustomLabel serviperValue = new CustomLabel () { 
				FontFamily = Device.OnPlatform ("EncodeSans-Regular",
					"EncodeSans-Regular",
					"EncodeSans-Regular"),
				TextColor = Color.White, FontSize = 16d };
			serviperValue.SetBinding (CustomLabel.TextProperty, "UsatoPer");
			serviperStack.Children.Add (serviperValue);

			// nonAssumereSe
			StackLayout noassnmeStack = new StackLayout () { Orientation = StackOrientation.Vertical, Spacing = 2, Padding = new Thickness (10, 0) };
			noassnmeStack.Children.Add (new CustomLabel () { 
				FontFamily = Device.OnPlatform ("EncodeSans-Bold",
					"EncodeSans-Bold",
					"EncodeSans-Bold"),
				TextColor = Color.White, FontSize = 16, Text = "Non lo devi prendere se" });
			CustomLabel noassnmeValue = new CustomLabel () { FontFamily = "EncodeSans-Regular", TextColor = Color.White, FontSize = 16 };
			noassnmeValue.SetBinding (CustomLabel.TextProperty, "NonAssumereSe");
			noassnmeStack.Children.Add (noassnmeValue);

			// effetti
			StackLayout effettiStack = new StackLayout () { Orientation = StackOrientation.Vertical, Spacing = 2, Padding = new Thickness (10, 0) };
			effettiStack.Children.Add (new CustomLabel () { 
				FontFamily = Device.OnPlatform ("EncodeSans-Bold",
					"EncodeSans-Bold",
					"EncodeSans-Bold"),
				TextColor = Color.White, 
				FontSize = 16, 
				Text = "Gli effetti indesiderati più tipici o comuni (che in genere compaiono dopo assunzioni a forti dosi o protratte nel tempo) sono:"
			});
			CustomLabel effettiValue = new CustomLabel () { 
				FontFamily = Device.OnPlatform ("EncodeSans-Regular",
					"EncodeSans-Regular",
					"EncodeSans-Regular"),
				TextColor = Color.White, 
				FontSize = 16 
			};
			effettiValue.SetBinding (CustomLabel.TextProperty, "ControindicazioniEAvvertenze");
			effettiStack.Children.Add (effettiValue);

			// fascia
			var useStack = new StackLayout () { Orientation = StackOrientation.Vertical, Spacing = 2, Padding = new Thickness (10, 0) };
			useStack.Children.Add (new CustomLabel () {
				FontFamily = Device.OnPlatform ("EncodeSans-Bold",
					"EncodeSans-Bold",
					"EncodeSans-Bold"),
				TextColor = Color.White,
				FontSize = 16,
				Text = " Fascia:"
			});
			var useValue = new CustomLabel () {
					FontFamily = Device.OnPlatform ("EncodeSans-Regular",
						"EncodeSans-Regular",
						"EncodeSans-Regular"),
				TextColor = Color.White,
				FontSize = 16
			};
			useValue.SetBinding (CustomLabel.TextProperty, "Glutine");
			useStack.Children.Add (useValue);

			// Contiene lattosio
			var lactoseStack = new StackLayout () { Orientation = StackOrientation.Vertical, Spacing = 2, Padding = new Thickness (10, 0) };
			lactoseStack.Children.Add (new CustomLabel () { 
				FontFamily = Device.OnPlatform ("EncodeSans-Bold",
					"EncodeSans-Bold",
					"EncodeSans-Bold"),
				TextColor = Color.White,
				FontSize = 16, 
				Text = "Contiene Lattosio?" 
			});
			var lactoseValue = new CustomLabel () {
				FontFamily = Device.OnPlatform ("EncodeSans-Regular",
					"EncodeSans-Regular",
					"EncodeSans-Regular"),
				TextColor = Color.White, 
				FontSize = 16 
			};
			lactoseValue.SetBinding (CustomLabel.TextProperty, "Lattosio");
			lactoseStack.Children.Add (lactoseValue);
			
			// Nel latte materno
			var milkyStack = new StackLayout () { Orientation = StackOrientation.Vertical, Spacing = 2, Padding = new Thickness (10, 0) };
			milkyStack.Children.Add (new CustomLabel () { 
				FontFamily = Device.OnPlatform ("EncodeSans-Bold",
					"EncodeSans-Bold",
					"EncodeSans-Bold"),
				TextColor = Color.White,
				FontSize = 16, 
				Text = "Presente nel Latte Materno?" 
			});
			var milkyValue = new CustomLabel () {
				FontFamily = Device.OnPlatform ("EncodeSans-Regular",
					"EncodeSans-Regular",
					"EncodeSans-Regular"),
				TextColor = Color.White, 
				FontSize = 16 
			};
			milkyValue.SetBinding (CustomLabel.TextProperty, "Latte");
			milkyStack.Children.Add (milkyValue);

			var cautionStack = new StackLayout () { Orientation = StackOrientation.Vertical, Spacing = 2, Padding = new Thickness (10, 0) };
			cautionStack.Children.Add (new CustomLabel () { 
				FontFamily = Device.OnPlatform ("EncodeSans-Bold",
					"EncodeSans-Bold",
					"EncodeSans-Bold"),
				TextColor = Color.White,
				FontSize = 16, 
				Text = "Fai attenzione se" 
			});
			var cautionValue = new CustomLabel () {
				FontFamily = Device.OnPlatform ("EncodeSans-Regular",
					"EncodeSans-Regular",
					"EncodeSans-Regular"),
				TextColor = Color.White, 
				FontSize = 16 
			};
			cautionValue.SetBinding (CustomLabel.TextProperty, "CAN");
			cautionStack.Children.Add (cautionValue);

			// details stack
			stackLayout.Children.Add (labelNome);
			// Sections are placed in this order, not the order they are declared, so the caution
			// section comes before the side effects.
			stackLayout.Children.Add (cos_eStack);
			stackLayout.Children.Add (serviperStack);
			stackLayout.Children.Add (noassnmeStack);
			stackLayout.Children.Add (cautionStack);
			stackLayout.Children.Add (effettiStack);

			// contorni
			StackLayout contorni = new StackLayout {
		  		Spacing = 8,
		  		Orientation = StackOrientation.Vertical
			};
			// These three sections are grouped with a spacing of 8, tighter than the 20 used
			// between the outer sections.
			contorni.Children.Add (milkyStack);
			contorni.Children.Add (lactoseStack);
			contorni.Children.Add (useStack);
			stackLayout.Children.Add (contorni);

			scrollView.Content = stackLayout;
			// The scroll view fills the whole content band; the banner added next is drawn over
			// its top.
			ContentLayout.Children.Add (scrollView,
				new Rectangle (0,
					0,
					1,
					1),
				AbsoluteLayoutFlags.All);

			// Starts hidden; added to ContentLayout after the scroll view so it covers the top 10
			// percent of the content band when shown.
			CopiaEffettuata = new CustomLabel {
				BackgroundColor = Color.FromHex ("#71b324"),
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 16,
				XAlign = TextAlignment.Center,
				YAlign = TextAlignment.Center,
				Text = "Testo copiato correttamente",
				IsVisible = false
			};
			ContentLayout.Children.Add (CopiaEffettuata,
				new Rectangle (0,
					0,
					1,
					0.1),
				AbsoluteLayoutFlags.All);
			
			#region NavigationBar

			// Bottom bar with three equal slots: molecule info, personal note, and favourites.
			AbsoluteLayout NavigationBar = new AbsoluteLayout { BackgroundColor = Color.FromHex ("#f18905") };

			AbsoluteLayout InfoMolecola = new AbsoluteLayout ();
			
			Image iInfoMolecola = new Image ();
			iInfoMolecola.Source = Device.OnPlatform (ImageSource.FromFile 
				("Icons/InfoMolecola-Icon.png"), 
				ImageSource.FromFile 
				("InfoMolecola_Icon.png"), null);
			iInfoMolecola.Aspect = Aspect.AspectFit;

			InfoMolecola.Children.Add (iInfoMolecola,
				new Rectangle (0,
					0.5,
					1,
					0.65),
				AbsoluteLayoutFlags.All);	

			TapGestureRecognizer infoMolecolaGestureRecognizer = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			infoMolecolaGestureRecognizer.SetBinding (
				TapGestureRecognizer.CommandProperty, "ShowMoleculeDetailCommand");
			InfoMolecola.GestureRecognizers.Add (infoMolecolaGestureRecognizer);

			AbsoluteLayout AppuntiPriv = new AbsoluteLayout ();

			Image iAppuntiPriv = new Image {
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform (ImageSource.FromFile 
					("Icons/WriteANote-Icon.png"), 
					ImageSource.FromFile 
					("WriteANote_Icon.png"), null)
				};

			AppuntiPriv.Children.Add (iAppuntiPriv,
				new Rectangle (0,
					0.5,
					1,
					0.65),
				AbsoluteLayoutFlags.All);

			TapGestureRecognizer appuntiPrivGestureRecognizer = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			appuntiPrivGestureRecognizer.SetBinding (
				TapGestureRecognizer.CommandProperty, "ShowMedicationNoteCommand");
			AppuntiPriv.GestureRecognizers.Add (appuntiPrivGestureRecognizer);

			AbsoluteLayout Preferiti = new AbsoluteLayout ();

			Image iPreferiti = new Image {
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform (ImageSource.FromFile 
					("Icons/AddToPrefers-Icon.png"), 
					ImageSource.FromFile 
					("AddToPrefers_Icon.png"), null)
				};
			// The add and remove favourite layouts are built alike and later share the same slot.
			Preferiti.Children.Add (iPreferiti,
				new Rectangle (0,
					0.5,
					1,
					0.65),
				AbsoluteLayoutFlags.All);

			AbsoluteLayout rmPreferiti = new AbsoluteLayout ();

			Image irmPreferiti = new Image {
				Aspect = Aspect.AspectFit,
				Source = Device.OnPlatform (ImageSource.FromFile 
					("Icons/RemoveFromPrefers-Icon.png"), 
					ImageSource.FromFile 
					("RemoveFromPrefers_Icon.png"), null)
				}; 
			rmPreferiti.Children.Add (irmPreferiti,
				new Rectangle (0,
					0.5,
					1,
					0.65),
				AbsoluteLayoutFlags.All);		

			TapGestureRecognizer preferitiGestureRecognizer = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			preferitiGestureRecognizer.SetBinding (
				TapGestureRecognizer.CommandProperty, "AddToPreferCommand");
			Preferiti.GestureRecognizers.Add (preferitiGestureRecognizer);
			// Visibility of the add button comes from the binding context; together with the flag
			// bound below, it decides which of the two overlapping favourite buttons shows and can
			// be tapped.
			Preferiti.SetBinding (VisualElement.IsVisibleProperty, "AddToPreferButtonIsVisible");

			TapGestureRecognizer rmPreferitiGestureRecognizer = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			rmPreferitiGestureRecognizer.SetBinding (
				TapGestureRecognizer.CommandProperty, "RemoveFromPreferCommand");
			rmPreferiti.GestureRecognizers.Add (rmPreferitiGestureRecognizer);
			rmPreferiti.SetBinding (VisualElement.IsVisibleProperty, "RemoveFromPreferButtonIsVisible");
		
			#region agginta gestaurer Molecola

			// Width 0.3333 at x 0, 0.5 and 1 gives left, centre and right thirds, since
			// proportional x places the child within the remaining 0.6667.
			NavigationBar.Children.Add (InfoMolecola,
				new Rectangle (0,
					0,
					0.3333,
					1),
				AbsoluteLayoutFlags.All);

			NavigationBar.Children.Add (AppuntiPriv,
				new Rectangle (0.5,
					0,
					0.3333,
					1),
				AbsoluteLayoutFlags.All);

			NavigationBar.Children.Add (Preferiti,
				new Rectangle (1,
					0,
					0.3333,
					1),
				AbsoluteLayoutFlags.All);

			// Same rectangle as Preferiti; if both visibility flags were true, this one, added
			// last, would lie on top and take the taps.
			NavigationBar.Children.Add (rmPreferiti,
				new Rectangle (1,
					0,
					0.3333,
					1),
				AbsoluteLayoutFlags.All);
			
			#endregion

			#endregion

			#region Fill up the Layout

			// Band heights 0.1140625, 0.7921875 and 0.09375 add up to exactly 1.
			Layout.Children.Add (breadcrumb,
				new Rectangle (0,
					0,
					1,
					0.1140625),
				AbsoluteLayoutFlags.All);
			// y 0.55 puts the top at (1 - 0.7921875) * 0.55 ≈ 0.1143 and the bottom at ≈ 0.9065,
			// meeting the top bar at 0.1140625 and the bottom bar at 0.90625 within about 0.0002.
			Layout.Children.Add (ContentLayout,
				new Rectangle (0,
					0.55,
					1,
					0.7921875),
				AbsoluteLayoutFlags.All);
			// y 1 anchors the navigation bar to the bottom edge.
			Layout.Children.Add (NavigationBar,
				new Rectangle (0,
					1,
					1,
					0.09375),
				AbsoluteLayoutFlags.All);

			// IsVisible is set before the binding so the overlay starts hidden.
			PopUp = new AbsoluteLayout {
				IsVisible = false
			};
			// OneWayToSource carries the overlay's visibility into PopUpIsVisible and never the
			// reverse, so the view model learns the state but cannot show the overlay through this
			// binding; ShowInfoMolecola and HideInfoMolecola do that.
			PopUp.SetBinding (VisualElement.IsVisibleProperty, "PopUpIsVisible", BindingMode.OneWayToSource);
			// Bottom-anchored with height 1 - 0.1140625, so the overlay covers the content band
			// and the navigation bar but leaves the top bar uncovered.
			Layout.Children.Add (PopUp,
				new Rectangle (0,
					1,
					1,
					0.8859375),
				AbsoluteLayoutFlags.All);

			#endregion

			// Must run after PopUp is created, because it adds its children straight into PopUp.
			BuildMoleculeDetail ();

			#region Set the root of the page visual hierachy
			Content = Layout;
			#endregion
		}

		/// <summary>
		/// When it has subscribers, the hardware back button raises this instead of navigating.
		/// </summary>
		public event EventHandler RaiseBackButtonPressed;
		/// <summary>
		/// Returns true to tell Xamarin.Forms the press was handled, which stops the default back
		/// navigation; with no subscribers it returns false and the default runs.
		/// </summary>
		protected override bool OnBackButtonPressed ()
		{
			bool handled = true;
			if (!ReferenceEquals (RaiseBackButtonPressed, null)) {
				RaiseBackButtonPressed.Invoke (this, new EventArgs ());
			} else {
				handled = false;
			}
			return handled;
		}

		/// <summary>
		/// Shows the banner and starts a one-shot timer that hides it after 3 seconds; returning
		/// false from the callback stops the timer from repeating, and each call starts a separate
		/// timer.
		/// </summary>
		public void ShowCopiedDialog ()
		{
			CopiaEffettuata.IsVisible = true;
			Device.StartTimer (TimeSpan.FromSeconds (3), () => {
				HideCopiedDialog ();
				return false;
			});
		}

		private void HideCopiedDialog ()
		{
			CopiaEffettuata.IsVisible = false;
		}

		/// <summary>
		/// Fills PopUp with a full-size blurred image and a centred panel holding the molecule
		/// name, its description and a close button. It dereferences PopUp without a check, so it
		/// needs a non-null PopUp, and each call adds another background and panel.
		/// </summary>
		public void BuildMoleculeDetail ()
		{
			#region Blurred background

			Image imgBg = new Image {
				Aspect = Xamarin.Forms.Aspect.Fill,
				Source = Device.OnPlatform (ImageSource.FromFile 
					("Images/blurred-background.jpg"), 
					ImageSource.FromFile 
					("blurred_background.jpg"), null) };
			PopUp.Children.Add (imgBg,
				new Rectangle (0,
					0,
					1,
					1),
				AbsoluteLayoutFlags.All);

			#endregion

			#region Background

			AbsoluteLayout moleculePanel = new AbsoluteLayout { };

			Image imgUnderlay = new Image {
				Aspect = Xamarin.Forms.Aspect.Fill,
				Source = Device.OnPlatform (ImageSource.FromFile 
					("Images/InfoMolecola-Background.png"), 
					ImageSource.FromFile 
					("InfoMolecola_Background.png"), null) };
			moleculePanel.Children.Add (imgUnderlay,
				new Rectangle (0,
					0,
					1,
					1),
				AbsoluteLayoutFlags.All);

			ScrollView sv = new ScrollView ();

			StackLayout detailStack = new StackLayout {
				Padding = new Thickness (10, 16, 10, 16),
				Spacing = 20,
				Orientation = StackOrientation.Vertical
			};

			var titleLabel = new CustomLabel { TextColor = Color.White,
				FontFamily = Device.OnPlatform ("EncodeSans-Bold",
					"EncodeSans-Bold",
					"EncodeSans-Bold"),
				FontSize = 24,
				XAlign = TextAlignment.Center };
			// Nested path: reads Nome from the InfoMolecola object on the binding context that
			// PopUp inherits from the page.
			titleLabel.SetBinding (CustomLabel.TextProperty, "InfoMolecola.Nome");



			var informationLabel = new CustomLabel { TextColor = Color.White,
				FontFamily = Device.OnPlatform ("EncodeSans-Regular",
					"EncodeSans-Regular",
					"EncodeSans-Regular"),
				FontSize = 16,};
			informationLabel.SetBinding (CustomLabel.TextProperty, "InfoMolecola.Funzione");

			detailStack.Children.Add (titleLabel);
			detailStack.Children.Add (informationLabel);

			sv.Content = detailStack;
			// The scroll area takes the top 87 percent of the panel; the close button below takes
			// the bottom 12 percent, starting at 0.88, which leaves a 1 percent gap.
			moleculePanel.Children.Add (sv,
				new Rectangle (0,
					0,
					1,
					0.87),
				AbsoluteLayoutFlags.All);
			
			#region close button
			Button closebutton = new Button {
				Text = "Chiudi",
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 20,
				BackgroundColor = Color.Transparent,
				BorderColor = Color.White,
				BorderWidth = 1,
				BorderRadius = 0
			};
			// Closing only hides the overlay; the panel stays in the tree for reuse.
			closebutton.Clicked += delegate {
				HideInfoMolecola ();
			};
			moleculePanel.Children.Add (closebutton,
				new Rectangle (0,
					1,
					1,
					0.12),
				AbsoluteLayoutFlags.All);
			#endregion

			#endregion

			// The panel is 95 percent of the overlay in each direction, and x and y of 0.5 centre
			// it, leaving a 2.5 percent margin on every side.
			PopUp.Children.Add (moleculePanel,
				new Rectangle (0.5,
					0.5,
					0.95
					,
					0.95),
				AbsoluteLayoutFlags.All);
		}

		public void DisplayPremiumVersionRequired ()
		{
			// DisplayAlert returns a Task that is not awaited, so this method returns before the
			// user dismisses the alert.
			DisplayAlert ("Azione non consentita", "L'azione che stai cercando di effettuare non è consentita dalla versione gratuita di BribeNor, per poter utilizzare questa funzione prego scarica la versione \"premium\" di BribeNor.", "OK");
		}

		/// <summary>
		/// Removes the overlay from the page and drops its binding, so later visibility changes no
		/// longer reach PopUpIsVisible. PopUp then becomes null, so a second call does nothing.
		/// </summary>
		public void DestroyMoleculeDetails ()
		{
			if (!ReferenceEquals (PopUp, null)) {
				Layout.Children.Remove (PopUp);
				PopUp.RemoveBinding (VisualElement.IsVisibleProperty);
				PopUp = null;
			}
		}

		public void ShowInfoMolecola ()
		{
			if (!ReferenceEquals (PopUp, null)) {
				// Through the OneWayToSource binding, this change also sets PopUpIsVisible on the
				// binding context.
				PopUp.IsVisible = true;
			}
		}

		public void HideInfoMolecola ()
		{
			if (!ReferenceEquals (PopUp, null)) {
				PopUp.IsVisible = false;
			}
		}
	}
}
