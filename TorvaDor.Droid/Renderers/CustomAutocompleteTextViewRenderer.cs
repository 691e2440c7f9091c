/*
 * Renders the shared autocomplete control on Android as a native AutoCompleteTextView. When an
 * element is attached, it builds the view with a suggestion list from the element's options,
 * copies typed text back to the element, and picks the keyboard action button from the element's
 * KeyboardButton setting. When the element's SubmitAction is OnComplete, pressing that action
 * button unfocuses the element, hides the soft keyboard and raises the element's done
 * notification. The native view is handed to the framework only after this setup.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using TorvaDor.Controls;
using TorvaDor.Droid.Renderers;
using Android.Widget;
using Android;
using Android.Views.InputMethods;

[assembly: ExportRenderer(typeof(CustomAutocompleteTextView), typeof(CustomAutocompleteTextViewRenderer))]

namespace TorvaDor.Droid.Renderers
{
    public class CustomAutocompleteTextViewRenderer : ViewRenderer
    {
        /// <summary>
        /// The element is stored when attached, and the text and editor-action handlers read it, so
        /// it must be set before they can run.
        /// </summary>
        CustomAutocompleteTextView _element;
        AutoCompleteTextView _nativeControl;
        public CustomAutocompleteTextViewRenderer()
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            // A detach (NewElement null) builds nothing and leaves the existing native control
            // untouched.
            if (e.NewElement != null)
            {

                _element = (CustomAutocompleteTextView)e.NewElement;

                // Each option appears in the suggestion dropdown using the platform's one-line
                // list item layout.
                ArrayAdapter adapter = new ArrayAdapter(Context, Android.Resource.Layout.SimpleListItem1, ((CustomAutocompleteTextView)e.NewElement).AutocompleteOptions);

                _nativeControl = new AutoCompleteTextView(Context);

                // Single-line mode lets the keyboard show the action button set below instead of a
                // newline key.
                _nativeControl.SetSingleLine(true);

                // The transparent background and the zero-radius transparent shadow strip the
                // default native styling.
                _nativeControl.SetBackgroundColor(Xamarin.Forms.Color.Transparent.ToAndroid());

                _nativeControl.SetShadowLayer(0F, 0F, 0F, Xamarin.Forms.Color.Transparent.ToAndroid());

                _nativeControl.Adapter = adapter;

                // The editor-action handlers capture this to close the keyboard.
                InputMethodManager imm = (InputMethodManager)this.Context.GetSystemService(Context.InputMethodService);

                // Every native edit is pushed into the element's Text, so the shared property
                // follows the native field.
                _nativeControl.TextChanged += (sender, e2) =>
                {
                    _element.Text = e2.Text.ToString();
                };

               
                switch(_element.KeyboardButton)
                {
                    case Controls.AutocompleteKeyboardButtonType.Next:
                        // The Next setting shows the Done key, and the handler below responds only
                        // to ImeAction.Done.
                        _nativeControl.ImeOptions = ImeAction.Done;
                        if (_element.SubmitAction==AutocompleteSubmitActionType.OnComplete)
                        {
                            _nativeControl.EditorAction += (sender, e2) =>
                            {
                                if (e2.ActionId == ImeAction.Done)
                                {
                                    _element.Unfocus();
                                    // The native view's window token ties the hide request to this
                                    // field's window.
                                    imm.HideSoftInputFromWindow(_nativeControl.WindowToken, HideSoftInputFlags.None);
                                    _element.OnRaiseDone();
                                }
                            };


                        }
                        break;
                    case Controls.AutocompleteKeyboardButtonType.Done:
                        // The Done setting shows the Go key, and its handler responds only to
                        // ImeAction.Go.
                        _nativeControl.ImeOptions = ImeAction.Go;
                        if (_element.SubmitAction == AutocompleteSubmitActionType.OnComplete)
                        {
                            _nativeControl.EditorAction += (sender, e2) =>
                            {
                                if (e2.ActionId == ImeAction.Go)
                                {
                                    _element.Unfocus();
                                    imm.HideSoftInputFromWindow(_nativeControl.WindowToken, HideSoftInputFlags.None);
                                    _element.OnRaiseDone();
                                }
                            };
                        }
                        break;
                    default:
                        // Any other KeyboardButton value falls back to the Done key, handled the
                        // same way as Next.
                        _nativeControl.ImeOptions = ImeAction.Done;
                        if (_element.SubmitAction == AutocompleteSubmitActionType.OnComplete)
                        {
                            _nativeControl.EditorAction += (sender, e2) =>
                            {
                                if (e2.ActionId == ImeAction.Done)
                                {
                                    _element.Unfocus();
                                    imm.HideSoftInputFromWindow(_nativeControl.WindowToken, HideSoftInputFlags.None);
                                    _element.OnRaiseDone();
                                }
                            };


                        }
                        break;
                }


                // The fully configured view becomes the renderer's native control.
                SetNativeControl(_nativeControl);
                
            }
        }


        /// <summary>
        /// Property changes are forwarded to the base renderer, and a Text change adds no handling
        /// here.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            switch (e.PropertyName)
            {
                case "Text":
                    break;
            }
        }
    }
}
