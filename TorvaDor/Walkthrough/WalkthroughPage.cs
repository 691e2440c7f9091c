/*
 * Builds a walkthrough screen in code from absolute layouts: a full-size instruction image, left
 * and right arrow images, and an orange label at the bottom. All sizes and positions are
 * proportional. Arrow state, label visibility and all three tap commands come from bindings by
 * property name, so they resolve against whatever BindingContext the page is given.
 * SetItemIstruzioni swaps only the instruction image.
 */
using TorvaDor.Controls;
using Xamarin.Forms;

namespace TorvaDor.Walkthrough
{
    public class WalkthroughPage : ContentPage
    {
        #region Parent Layouts

        AbsoluteLayout IstruzioniContentLayout;    
        AbsoluteLayout IstruzioniLayout;

        #endregion

        #region Children

        Image itemIstruzioni;   

        #endregion

        /// <summary>
        /// This prefix is prepended only on iOS; Android uses the bare file name.
        /// </summary>
        const string INSTRUCTION_ITEMS_FOLDER = "Istruzioni/";

        public WalkthroughPage(string imageSource)
        {
            #region Assigments
            IstruzioniLayout = new AbsoluteLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            IstruzioniContentLayout = new AbsoluteLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            itemIstruzioni = new Image { Aspect = Aspect.Fill };          

            // Device.OnPlatform takes its arguments in the order iOS, Android, Windows Phone, so
            // on Windows Phone the source is null.
            itemIstruzioni.Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile(INSTRUCTION_ITEMS_FOLDER + imageSource), ImageSource.FromFile(imageSource), null);
            #endregion

            // With AbsoluteLayoutFlags.All every value is proportional. Because the width is 1,
            // the offset is (1 - 1) * 0.5 = 0, so the image fills the content layout exactly.
            IstruzioniContentLayout.Children.Add(itemIstruzioni, new Rectangle(0, 0.5, 1, 1), AbsoluteLayoutFlags.All);

            var leftArrow = new Image { Aspect = Aspect.AspectFit };
            leftArrow.Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Images/left-arrow.png"), ImageSource.FromFile("left_arrow.png"), null);
            // Binding paths are plain strings, so renaming a view model property breaks the
            // binding silently, without a compile error.
            leftArrow.SetBinding(OpacityProperty, "LeftArrowOpacity");
            var tapRecognizerLeftArrow = new TapGestureRecognizer();
            tapRecognizerLeftArrow.SetBinding(TapGestureRecognizer.CommandProperty, "ShowPrevInstructionItemCommand");
            leftArrow.GestureRecognizers.Add(tapRecognizerLeftArrow);


            var rightArrow = new Image { Aspect = Aspect.AspectFit };
            rightArrow.Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile("Images/right-arrow.png"), ImageSource.FromFile("right_arrow.png"), null);
            rightArrow.SetBinding(OpacityProperty, "RightArrowOpacity");
            // Only the right arrow can be hidden; the left arrow is only dimmed through its
            // opacity.
            rightArrow.SetBinding(IsVisibleProperty, "RightArrowIsVisible");
            var tapRecognizerRightArrow = new TapGestureRecognizer();
            tapRecognizerRightArrow.SetBinding(TapGestureRecognizer.CommandProperty, "ShowNextInstructionItemCommand");
            rightArrow.GestureRecognizers.Add(tapRecognizerRightArrow);


            #region Bottone di accesso

            var initializationButtonBounds = new Rectangle(0, 1, 1, 0.1);

            #endregion

            var GoToBribeNorFinalPage = new CustomLabel
            {
                BackgroundColor = Color.FromHex("#f18905"),
                FontSize = 18,
                FontFamily = "EncodeSans-Bold",
                TextColor = Color.White,
                Text = "Inizia ad usare BribeNor",
                XAlign = TextAlignment.Center,
                YAlign = TextAlignment.Center
            };

            GoToBribeNorFinalPage.SetBinding(IsVisibleProperty, "GoToBribeNorIsVisible");

            var tapRecognizerGoToBribeNorButton = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };

            tapRecognizerGoToBribeNorButton.SetBinding(TapGestureRecognizer.CommandProperty, "GoToBribeNorCommand");
            GoToBribeNorFinalPage.GestureRecognizers.Add(tapRecognizerGoToBribeNorButton);

            #region Assemblaggio della pagina walkthrough

            IstruzioniLayout.Children.Add(IstruzioniContentLayout, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            // The box is 12% by 20% of the layout. Its top is at (1 - 0.2) * 0.94 = 0.752 of the
            // height, e.g. from 752 to 952 of 1000 units. An x of 0 pins it to the left edge,
            // while the next line's x of 1 pins the right arrow to the right edge.
            IstruzioniLayout.Children.Add(leftArrow, new Rectangle(0, 0.94, 0.12, 0.2), AbsoluteLayoutFlags.All);
            IstruzioniLayout.Children.Add(rightArrow, new Rectangle(1, 0.94, 0.12, 0.2), AbsoluteLayoutFlags.All);

            // This label is added last, so it draws above the arrows wherever its bottom band (900
            // to 1000 of 1000) overlaps them.
            IstruzioniLayout.Children.Add(GoToBribeNorFinalPage, initializationButtonBounds, AbsoluteLayoutFlags.All);

            Content = IstruzioniLayout;

            #endregion
        }

        /// <summary>
        /// Setta le immagini dell'elemento delle istruzioni, rimuove l'attuale istanza di 
        /// Image itemIstruzioni.
        /// </summary>
        public void SetItemIstruzioni(string imageSource)
        {
            // The old image is removed before the new one is added, which keeps exactly one
            // instruction image. Because the content layout was added first to the outer layout,
            // the replacement still renders beneath the arrows and the label.
            if (!ReferenceEquals(itemIstruzioni, null))
            {
                IstruzioniContentLayout.Children.Remove(itemIstruzioni);
                itemIstruzioni = null;
            }

            itemIstruzioni = new Image { Aspect = Aspect.Fill };
            itemIstruzioni.Source = Device.OnPlatform<ImageSource>(ImageSource.FromFile(INSTRUCTION_ITEMS_FOLDER + imageSource), ImageSource.FromFile(imageSource), null);

            IstruzioniContentLayout.Children.Add(itemIstruzioni, new Rectangle(0, 0.5, 1, 1), AbsoluteLayoutFlags.All);
        }
    }
}
