/*
 * Defines the row layout of the bookmarks list: each row is a vertical stack of four white or
 * brown labels whose texts bind by name to properties of the row's item.
 */
#region "Using"

using Xamarin.Forms;
using TorvaDor.Controls;

#endregion

namespace TorvaDor.Ux.Pages
{
	public class CustomCell : ViewCell
	{
		public CustomCell()
		{

			// The font weight steps down from semibold to light to thin across the first three
			// labels, and only the fourth label uses brown text.
			CustomLabel nomeFarmacoLabel = new CustomLabel
			{
				TextColor = Color.White,
				FontFamily = "EncodeSans-SemiBold",
				FontSize = 17,

				YAlign = TextAlignment.Center
			};

			CustomLabel cosaELabel = new CustomLabel
			{
				TextColor = Color.White,
				FontFamily = "EncodeSans-Light",
				FontSize = 15,

				YAlign = TextAlignment.Center
			};

			CustomLabel cosaContieneLabel = new CustomLabel
			{
				TextColor = Color.White,
				FontFamily = "EncodeSans-Thin",
				FontSize = 15,

				YAlign = TextAlignment.Center
			};

			CustomLabel anteprimaNotaLabel = new CustomLabel
			{
				TextColor = Color.FromHex("#855842"),
				FontFamily = "EncodeSans-Regular",
				FontSize = 15,

				YAlign = TextAlignment.Center
			};



			// These bindings name no source. A ListView assigns each cell its row item as
			// BindingContext, so an item lacking one of these properties leaves that label empty.
			nomeFarmacoLabel.SetBinding(Label.TextProperty, "NomeFarmaco");
			cosaELabel.SetBinding(Label.TextProperty, "CosaE");
			cosaContieneLabel.SetBinding(Label.TextProperty, "CosaContiene");
			anteprimaNotaLabel.SetBinding(Label.TextProperty, "AnteprimaNotaUtente");


			// The stack is vertical, so the four labels sit one below another.
			var stackLayoutVertical = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 1, Padding = new Thickness(0, 8) };

			// Thickness(0, 8) gives 8 above and below the stack and none at the sides, and Spacing
			// 1 keeps the four labels nearly touching.
			stackLayoutVertical.Children.Add(nomeFarmacoLabel);
			stackLayoutVertical.Children.Add(cosaELabel);
			stackLayoutVertical.Children.Add(cosaContieneLabel);
			stackLayoutVertical.Children.Add(anteprimaNotaLabel);
			View = stackLayoutVertical;
		}
	}
}
