/*
 * List row for a drug type: a single white 16-point label bound to the item's Nome, with 8 units
 * of vertical padding and no spacing.
 */
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using Xamarin.Forms.Xaml;
using TorvaDor.Controls;

namespace TorvaDor
{
	public class TipiFarmacoCustomCell : ViewCell
	{
		public TipiFarmacoCustomCell ()
		{
			var name = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize = 16,
				YAlign = TextAlignment.Center
			};
			name.SetBinding (Label.TextProperty, "Nome");

			var cellWrapper = new StackLayout { 
				Padding = new Thickness(0, 8),
				Spacing = 0
			};

			cellWrapper.Children.Add (name);

			View = cellWrapper;
		}
	}
}
