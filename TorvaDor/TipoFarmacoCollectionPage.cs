/*
 * Builds in code a search-result page for drug types, laid out like the molecule page: an orange
 * header with home icon and logo, then a title, the echoed search key, and either a list bound to
 * CollectionTipiFarmaco or a no-result message. Nothing here sets the BindingContext, so the
 * caller must supply one that exposes the commands and collections named in the bindings. Back
 * presses go to RaiseBackButtonPressed subscribers.
 */
using System;
using System.Linq;
using TorvaDor.ViewModel;
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using Xamarin.Forms.Xaml;
using TorvaDor.Controls;

namespace TorvaDor
{
	public class TipoFarmacoCollectionPage : ContentPage
	{
		public TipoFarmacoCollectionPage (bool noResult = true, string chiaveRicerca = "")
		{
			var clientDisplayInfo = Resolver.Resolve<IDevice>();
			int height = clientDisplayInfo.Display.Height;
			int width = clientDisplayInfo.Display.Width;

			
			var principalMask = new AbsoluteLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			//HEADER
			var header = new AbsoluteLayout () {
				BackgroundColor = Color.FromHex ("#f18905")
			};

			// The first argument is the iOS image, the second Android, and the third Windows
			// Phone, where null leaves the icon blank.
			var goToHomeIcon = new Image() {
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Icons/GoBackToHome.png"), ImageSource.FromFile("GoBackToHome.png"), null)
			};
			// Invisible layout used only as a hit area; its bounds, not the icon's, decide where a
			// tap counts.
			var goToHomeTouch = new AbsoluteLayout ();
			var goToHomeTap = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			goToHomeTap.SetBinding (TapGestureRecognizer.CommandProperty, "GoToHomeCommand");
			goToHomeTouch.GestureRecognizers.Add (goToHomeTap);

			var goToHomeLogo = new Image () {
				Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Images/NavigationBar-TextLogo.png"), ImageSource.FromFile("NavigationBar_TextLogo.png"), null)
			};
			var goToHomeLogoTouch = new AbsoluteLayout ();
			var goToHomeLogoTap = new TapGestureRecognizer {
				NumberOfTapsRequired = 1
			};
			goToHomeLogoTap.SetBinding (TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
			goToHomeLogoTouch.GestureRecognizers.Add (goToHomeLogoTap);


			// Proportional placement: the logo is centred horizontally and sits 72.5% down the
			// header's free height; the touch area below shares its position but spans the full
			// height at 45% width.
			header.Children.Add (goToHomeLogo, 
				new Rectangle (.5, .725, .5, .3),
				AbsoluteLayoutFlags.All);

			header.Children.Add (goToHomeLogoTouch, 
				new Rectangle (.5, .725, .45, 1),
				AbsoluteLayoutFlags.All);

			header.Children.Add (goToHomeIcon, 
				new Rectangle (.04, .725, .2, .3),
				AbsoluteLayoutFlags.All);

			// Added last so it is topmost; it covers the header's left 30% at full height.
			header.Children.Add (goToHomeTouch, 
				new Rectangle (0, 0, .3, 1),
				AbsoluteLayoutFlags.All);

			//CONTENT
			var content = new AbsoluteLayout () {
				BackgroundColor = Color.FromHex ("#f2a003")
			};

			var contentWrapper = new StackLayout () {
				Padding = new Thickness (10, 16, 10, 16),
				Spacing = 20,
				Orientation = StackOrientation.Vertical
			};

			var titleWrapper = new StackLayout () {
				Orientation = StackOrientation.Vertical,
				Spacing = 3
			};


			var title = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Thin",
				FontSize = 28,
				XAlign = TextAlignment.Center,
				Text = "Tipi di Farmaco"
			};
			// An empty chiaveRicerca, the default, shows as empty quotes in both lines.
			var description = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 14,
				XAlign = TextAlignment.Center,
				Text = "Hai cercato: \"" + chiaveRicerca + "\"\n" 
						+ "Questi sono i tipi di farmaco che contengono \"" + chiaveRicerca + "\""
			};

			titleWrapper.Children.Add (title);
			titleWrapper.Children.Add (description);
			contentWrapper.Children.Add (titleWrapper);

			if (!noResult) 
			{
				//result
				var list = new ListView () {   
					SeparatorColor = Color.FromRgba (255, 255, 255, 0.75),
					BackgroundColor = Color.Transparent,
					HasUnevenRows = true
				};
				list.SetBinding (ListView.ItemsSourceProperty, "CollectionTipiFarmaco");
				// HasUnevenRows lets each TipiFarmacoCustomCell row size to its content.
				list.ItemTemplate = new DataTemplate (typeof(TipiFarmacoCustomCell));

				contentWrapper.Children.Add (list);

				// Selecting a row sets TipoFarmacoSelezionato through this two-way binding.
				list.SetBinding (ListView.SelectedItemProperty, "TipoFarmacoSelezionato", BindingMode.TwoWay);

			} 
			else 
			{
				var noResultText = new CustomLabel {
					Text = "La ricerca non ha prodotto risultati. \n Per favore torna alla home e prova un nuovo criterio di ricerca.",
					TextColor = Color.White,
					FontFamily = "EncodeSans-Regular",
					FontSize = 20,
					XAlign = TextAlignment.Center,
					YAlign = TextAlignment.Center
				};

				contentWrapper.Children.Add (noResultText);
			}

			content.Children.Add (contentWrapper, 
				new Rectangle (0, 0, 1, 1),
				AbsoluteLayoutFlags.All);

			//PUTTING IT TOGETHER
			principalMask.Children.Add (header, new Rectangle (0, 0, 1, .1140625),
				AbsoluteLayoutFlags.All);
			// Header height .1140625 plus content height 1 - .1140625 fill the page exactly; y = 1
			// pins the content to the bottom edge.
			principalMask.Children.Add (content, new Rectangle (0, 1, 1, 1 - .1140625),
				AbsoluteLayoutFlags.All);

			Content = principalMask;
		}

		public event EventHandler RaiseBackButtonPressed;

		protected override bool OnBackButtonPressed ()
		{
			var isDealingWith = false;

			// Only a subscribed handler makes this return true and suppress the default back
			// navigation.
			if (RaiseBackButtonPressed != null) {
				RaiseBackButtonPressed (this, new EventArgs ());

				isDealingWith = true;
			}

			return isDealingWith;
		}
	}
}
