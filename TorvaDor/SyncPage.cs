/*
 * Builds a sync screen in code: a full-page orange layout holds a stretched background image, with
 * a stack of message, progress bar and current-item label pinned near the bottom. The page sets no
 * BindingContext, so its bindings resolve only once a source with Progress, SyncMessage and
 * ObjectInSync is assigned to the page, which its children inherit.
 */
namespace TorvaDor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xamarin.Forms;
    using TorvaDor.Controls;

    /// <summary>
    /// Vista de sincronización de información
    /// </summary>
    public class SyncPage : ContentPage
    {
        /// <summary>
        /// Inicializa una nueva instancia de clase <see cref="SyncPage"/>
        /// </summary>
        public SyncPage()
        {
            var absoluteLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#f18905")
            };

            Image image = new Image
            {
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.Center,
            };

            // OnPlatform takes its iOS, Android and Windows Phone values in that order: iOS loads
            // the image from an Images folder, Android by bare file name, and Windows Phone gets
            // no image, leaving only the orange background.
            image.Source = Device.OnPlatform(
                ImageSource.FromFile("Images/SyncBackground.jpg"),
                ImageSource.FromFile("SyncBackground.jpg"),
                null);


            // Proportional bounds with all flags stretch the image over the whole layout, and
            // Aspect.Fill distorts it to fit.
            absoluteLayout.Children.Add(image, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            // Stack con el mensaje de actividad de sincronización
            StackLayout syncStackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 15
            };

            ProgressBar syncProgressLoad = new ProgressBar();
            // Progress is read as a fraction from 0 to 1.
            syncProgressLoad.SetBinding(ProgressBar.ProgressProperty, "Progress");

            CustomLabel syncActivityLable = new CustomLabel
            {
                FontSize = 16,
                TextColor = Color.White,
                FontFamily = "EncodeSans-Regular"
            };
            syncActivityLable.SetBinding(Label.TextProperty, "SyncMessage");

            CustomLabel syncActualStep = new CustomLabel
            {
                FontSize = 13,
                TextColor = Color.White,
                FontFamily = "EncodeSans-Regular"
            };
            syncActualStep.SetBinding(Label.TextProperty, "ObjectInSync");

            // Children stack top to bottom in the order they are added: message, then bar, then
            // current item.
            syncStackLayout.Children.Add(syncActivityLable);
            syncStackLayout.Children.Add(syncProgressLoad);
            syncStackLayout.Children.Add(syncActualStep);

            // With proportional bounds, x 0.5 centres the stack, y 1 anchors it to the bottom
            // edge, and it takes 95% of the width and 30% of the height. It is added after the
            // image, so it draws on top.
            absoluteLayout.Children.Add(syncStackLayout, new Rectangle(0.5, 1, 0.95, 0.3), AbsoluteLayoutFlags.All);

            this.Content = absoluteLayout;
        }
    }  // Fin de la clase SyncPage
}  // Fin del namespace TorvaDor
