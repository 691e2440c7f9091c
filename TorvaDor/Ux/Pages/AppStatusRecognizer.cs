/*
 * Builds a full-screen splash page. The display height, read from the IDevice that the XLabs
 * resolver supplies, picks an image file name, and the running platform decides which name is
 * loaded into an image that covers the whole page.
 */
using Xamarin.Forms;
using XLabs.Platform.Device;
using XLabs.Ioc;

namespace TorvaDor.Ux.Pages
{
    public class AppStatusRecognizer : ContentPage
    {
        public AppStatusRecognizer()
        {
            var device = Resolver.Resolve<IDevice>();

            var height = device.Display.Height;

            var absoluteLayout = new AbsoluteLayout();

            var splashImage = new Image() { Aspect = Aspect.AspectFill };

            var phoneLyt = string.Empty;
            var tabLyt = string.Empty;

            // Each height band selects the iOS file; for example, a height of 1334 falls in the
            // fourth band and picks the 667h file. The Android file is the same in every band.
            if (height <= 480)
            {
                phoneLyt = "Default.png";
                tabLyt = "Default2x.jpg";
            }
            else if (height > 480 && height <= 960)
            {
                phoneLyt = "Default@2x.png";
                tabLyt = "Default2x.jpg";
            }
            else if (height > 960 && height <= 1136)
            {
                phoneLyt = "Default-568h@2x.png";
                tabLyt = "Default2x.jpg";
            }
            else if (height > 1136 && height <= 1334)
            {
                phoneLyt = "Default-667h@2x.png";
                tabLyt = "Default2x.jpg";
            }
            else if (height > 1334 && height <= 1920)
            {
                phoneLyt = "Default-736h@3x.png";
                tabLyt = "Default2x.jpg";
            }
            else if (height > 1920)
            {
                phoneLyt = "Default-736h@3x.png";
                tabLyt = "Default2x.jpg";
            }

            // OnPlatform takes the iOS, Android and Windows Phone values in that order, so Windows
            // Phone gets no image.
            splashImage.Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile(phoneLyt),
                                                            ImageSource.FromFile(tabLyt),
                                                            null);

            // With All flags the rectangle is proportional, so 0,0,1,1 covers the full layout.
            absoluteLayout.Children.Add(splashImage, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            Content = absoluteLayout;
        }
    }
}
