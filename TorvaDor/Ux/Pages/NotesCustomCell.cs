/*
 * Builds the row shown for each note in a list: three bound text lines (NomeFarmaco, CosaE,
 * CosaContiene) stacked above a wider line bound to Nota. Widths come from the display width of
 * the IDevice resolved through the XLabs container, so an IDevice must be registered before any
 * cell is created. Every binding resolves against the cell's BindingContext, which a ListView sets
 * to the item that row shows.
 */
using Xamarin.Forms;
using TorvaDor.Controls;
using XLabs.Ioc;
using XLabs.Platform.Device;

namespace TorvaDor.Ux.Pages
{
    public class NotesCustomCell : ViewCell
    {
        public NotesCustomCell()
        {
            var device = Resolver.Resolve<IDevice>();
            var screenHeight = device.Display.Height;
            var screenWidth = device.Display.Width;

            int imageWidthHeight = 40;
            // With a display width of 360, rowWidth is 340 and textWidth is 340 - 40 = 300, so the
            // three-line text block requests 40 units less width than the note line below it.
            int rowWidth = screenWidth - 20;
            int textWidth = rowWidth - imageWidthHeight;

            // mainStack holds only viewStack, so its rowWidth request bounds the row while the
            // inner column asks for textWidth.
            StackLayout mainStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                WidthRequest = rowWidth
            };

            StackLayout viewStack = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 1,
                WidthRequest = textWidth,
            };

            CustomLabel nomeFarmacoLabel = new CustomLabel()
            {
                TextColor = Color.White,
                FontFamily = "EncodeSans-SemiBold",
                FontSize = 17,
                YAlign = TextAlignment.Center,
            };
            // intercettato nomeFarmaco
            nomeFarmacoLabel.SetBinding(Label.TextProperty, "NomeFarmaco");

            CustomLabel cosaELabel = new CustomLabel
            {
                TextColor = Color.White,
                FontFamily = "EncodeSans-Light",
                FontSize = 15,
                YAlign = TextAlignment.Center,
            };
            cosaELabel.SetBinding(Label.TextProperty, "CosaE");

            CustomLabel cosaContieneLabel = new CustomLabel
            {
                TextColor = Color.White,
                FontFamily = "EncodeSans-Thin",
                FontSize = 15,
                YAlign = TextAlignment.Center,
            };
            cosaContieneLabel.SetBinding(Label.TextProperty, "CosaContiene");

            viewStack.Children.Add(nomeFarmacoLabel);
            viewStack.Children.Add(cosaELabel);
            viewStack.Children.Add(cosaContieneLabel);


            CustomLabel noteLabel = new CustomLabel
            {
                BackgroundColor = Color.Transparent,
                FontFamily = "EncodeSans-Regular",
                FontSize = 15,
                TextColor = Color.FromHex("#855842"),
                WidthRequest = rowWidth
            };
            //intercettato campo Nota
            noteLabel.SetBinding(Label.TextProperty, "Nota", BindingMode.TwoWay);

            // Spacing 6 separates the text block from the note line, and the 6 top and 8 bottom
            // padding set the row's margins; the row's height follows its content.
            StackLayout mainVerticalStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 6,
                Padding = new Thickness(0, 6, 0, 8),
            };

            mainStack.Children.Add(viewStack);
            mainVerticalStack.Children.Add(mainStack);
            mainVerticalStack.Children.Add(noteLabel);

            View = mainVerticalStack;
        }
    }
}
