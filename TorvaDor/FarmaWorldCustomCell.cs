/*
 * List row showing one white, vertically centred label bound to the item's Name property, inside a
 * vertical stack with 10 units of top and bottom padding.
 */
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using Xamarin.Forms.Xaml;
using TorvaDor.Controls;

namespace TorvaDor
{
	public class FarmaWorldCustomCell : ViewCell
	{
		public FarmaWorldCustomCell ()
		{
			var name = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize = 17,
				YAlign = TextAlignment.Center
			};
			name.SetBinding (Label.TextProperty, "Name");

			var cellWrapper = new StackLayout { 
				Orientation = StackOrientation.Vertical,
				Spacing = 0,
				Padding = new Thickness (0, 10)
			};

			cellWrapper.Children.Add (name);

			View = cellWrapper;
		}
	}
}
