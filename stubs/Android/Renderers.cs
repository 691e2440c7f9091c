// Stands in for the renderer types of Xamarin.Forms' Android platform (ViewRenderer, EntryRenderer,
// EditorRenderer, LabelRenderer, ElementChangedEventArgs, IVisualElementRenderer, Platform.GetRenderer)
// and its ToAndroid() colour conversion. FormsApplicationActivity creates the registered renderer of
// each view it shows and hands it its element, as the platform does on a device. The entry, editor
// and label renderers create their native control and do the platform's part: native text goes to
// the element's Text, and the keyboard's action key on an Entry raises its Completed. Nothing draws.
using System.ComponentModel;
using global::Android.Views.InputMethods;
using global::Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer : IRegisterable
    {
        void SetElement(VisualElement element);
    }

    public static class Platform
    {
        public static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer",
            typeof(IVisualElementRenderer), typeof(Platform), null);

        public static IVisualElementRenderer GetRenderer(BindableObject bindable)
        {
            return (IVisualElementRenderer)bindable.GetValue(RendererProperty);
        }

        public static void SetRenderer(BindableObject bindable, IVisualElementRenderer renderer)
        {
            bindable.SetValue(RendererProperty, renderer);
        }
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

        public TView Element { get; private set; }

        public TNativeView Control { get; private set; }

        /// <summary>
        /// Runs OnElementChanged with the element, then passes each of its property changes to
        /// OnElementPropertyChanged.
        /// </summary>
        public void SetElement(VisualElement element)
        {
            this.Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(null, this.Element));
            element.PropertyChanged += this.OnElementPropertyChanged;
        }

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
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            var control = new EditText(this.Context);
            control.TextChanged += (sender, args) => this.Element.Text = control.Text;
            // The action key finishes the entry: Done, or the action that the control's ImeOptions show.
            control.EditorAction += (sender, args) =>
            {
                if (args.ActionId == ImeAction.Done || args.ActionId == control.ImeOptions)
                    this.Element.SendCompleted();
            };
            SetNativeControl(control);
        }
    }

    /// <summary>
    /// On Android an Editor's Completed comes when it loses focus, not from the action key.
    /// </summary>
    public class EditorRenderer : ViewRenderer<Editor, EditText>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            var control = new EditText(this.Context);
            control.TextChanged += (sender, args) => this.Element.Text = control.Text;
            SetNativeControl(control);
        }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            SetNativeControl(new TextView(this.Context));
        }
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
