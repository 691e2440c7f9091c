/*
 * Defines a list row with one 17-point white label whose text binds to the row item's Gruppo
 * property, padded 10 above and below.
 */
#region "Using"

using Xamarin.Forms;
using TorvaDor.Controls;

#endregion

namespace TorvaDor.Ux.Pages
{
	public class CustomGruppoSanguignoCell : ViewCell
	{

		public CustomGruppoSanguignoCell()
		{

			CustomLabel gruppoSanguignoLabel = new CustomLabel
			{
				TextColor = Color.White,
				FontFamily = "EncodeSans-Regular",
				FontSize = 17,
				YAlign = TextAlignment.Center
			};

			// Resolves against the row item that the list assigns as the cell's BindingContext.
			gruppoSanguignoLabel.SetBinding(Label.TextProperty, "Gruppo");

			var stackLayoutGruppoSanguigno = new StackLayout { Spacing = 0, Padding = new Thickness(0, 10) };
			stackLayoutGruppoSanguigno.Children.Add(gruppoSanguignoLabel);

			View = stackLayoutGruppoSanguigno;
		}
	}
}
