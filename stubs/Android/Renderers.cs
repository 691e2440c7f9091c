// Stands in for the renderer types of Xamarin.Forms' Android platform (ViewRenderer, EntryRenderer,
// EditorRenderer, LabelRenderer, ElementChangedEventArgs, IVisualElementRenderer) and its ToAndroid()
// colour conversion. The project's renderers compile against these; they run only on a device,
// where the platform creates them and their native controls.
using System.ComponentModel;
using global::Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer
    {
    }

    public class ElementChangedEventArgs<TElement> : System.EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            this.NewElement = newElement;
        }

        public TElement NewElement { get; }
    }

    public class ViewRenderer<TView, TNativeView> : global::Android.Views.View, IVisualElementRenderer
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer() : base(Forms.Context)
        {
        }

        public TNativeView Control { get; private set; }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected void SetNativeControl(TNativeView control)
        {
            this.Control = control;
        }
    }

    public class ViewRenderer : ViewRenderer<View, global::Android.Views.View>
    {
    }

    public class EntryRenderer : ViewRenderer<Entry, EditText>
    {
    }

    public class EditorRenderer : ViewRenderer<Editor, EditText>
    {
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self)
        {
            return new global::Android.Graphics.Color((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G),
                (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));
        }
    }
}
