/*
 * Defines two list row layouts that differ only in size. Each shows one white label bound to the
 * row item's Nome property: the selected-item variant at 14 points with 6 padding above and below,
 * the other at 17 points with 10.
 */
#region "Using"

using Xamarin.Forms;
using TorvaDor.Controls;

#endregion

namespace TorvaDor.Ux.Pages
{
	public class CustomUserProfileSelectedItemCell : ViewCell
	{

		public CustomUserProfileSelectedItemCell()
		{
			CustomLabel nomeLabelCell = new CustomLabel
			{
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 14,
				YAlign = TextAlignment.Center
			};

			// As in the other cells, this binding resolves against the row item the list sets as
			// BindingContext, so an item without Nome shows an empty row.
			nomeLabelCell.SetBinding(Label.TextProperty, "Nome");

			var stackLayoutNomeCell = new StackLayout { Spacing = 0, Padding = new Thickness(0, 6) };
			stackLayoutNomeCell.Children.Add(nomeLabelCell);

			View = stackLayoutNomeCell;
		}


	}


	public class CustomUserProfileCell : ViewCell
	{

		public CustomUserProfileCell()
		{

			CustomLabel nomeLabelCell = new CustomLabel
			{
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 17,
				YAlign = TextAlignment.Center
			};

			nomeLabelCell.SetBinding(Label.TextProperty, "Nome");

			var stackLayoutNomeCell = new StackLayout { Spacing = 0, Padding = new Thickness(0,10) };
			stackLayoutNomeCell.Children.Add(nomeLabelCell);

			View = stackLayoutNomeCell;
		}
	}
}
