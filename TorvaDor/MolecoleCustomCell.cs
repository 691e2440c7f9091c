/*
 * List row for a molecule: its Nome in a SemiBold 17-point label over its Funzione in a Thin
 * 14-point label, stacked with 1 unit of spacing and 8 units of padding above and below.
 */
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Platform.Device;
using Xamarin.Forms.Xaml;
using TorvaDor.Controls;

namespace TorvaDor
{
	public class MolecoleCustomCell : ViewCell
	{
		public MolecoleCustomCell ()
		{
			var name = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize = 17,
				YAlign = TextAlignment.Center
			};
			name.SetBinding (Label.TextProperty, "Nome");

			var type = new CustomLabel {
				TextColor = Color.White,
				FontFamily = "EncodeSans-Thin",
				FontSize = 14,
				YAlign = TextAlignment.Center
			};
			type.SetBinding (Label.TextProperty, "Funzione");

			var cellWrapper = new StackLayout { 
				Orientation = StackOrientation.Vertical,
				Spacing = 1,
				Padding = new Thickness (0, 8)
			};

			cellWrapper.Children.Add (name);
			cellWrapper.Children.Add (type);

			View = cellWrapper;
		}
	}
}
