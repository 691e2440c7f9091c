/*
 * Sets the typeface of the native Android label behind a CustomLabel from an app asset named
 * FontFamily plus ".ttf" each time the renderer receives an element.
 */
using TorvaDor.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;


[assembly: ExportRenderer(typeof(CustomLabel), typeof(TorvaDor.Droid.Renderers.CustomLabelRenderer))]

namespace TorvaDor.Droid.Renderers
{
    public class CustomLabelRenderer : LabelRenderer
    {
        private CustomLabel _element;

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            this._element = (CustomLabel)e.NewElement;
            // A FontFamily of "Title" loads the asset "Title.ttf".
            this.Control.Typeface = Android.Graphics.Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, this._element.FontFamily + ".ttf");
        }
    }
}
