/*
 * Styles the native Android text view behind a CustomEditor when the renderer gets its element. It
 * sets single-line mode, background and text colors, text size and a typeface loaded from an app
 * asset named after FontFamily. It then sets the keyboard action key and, for the OnComplete
 * submit action, forwards the matching key press to the element's OnRaiseDone.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using TorvaDor.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomEditor), typeof(TorvaDor.Droid.Renderers.CustomEditorRenderer))]

namespace TorvaDor.Droid.Renderers
{
    public class CustomEditorRenderer : EditorRenderer
    {
        private CustomEditor _element;

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            // When the renderer is detached, NewElement is null, and the check below then skips
            // all styling.
            this._element = (CustomEditor)e.NewElement;
            if (this.Control != null && this._element != null)
            {
                this.Control.SetSingleLine(this._element.IsSingleLine);
                this.Control.SetBackgroundColor(this._element.BackgroundColor.ToAndroid());
                this.Control.SetTextColor(this._element.FontColor.ToAndroid());
                // FontSize is a double that is turned into a float through its string form, so 14
                // becomes "14" and then 14f.
                this.Control.TextSize = Single.Parse(this._element.FontSize.ToString());
                // The asset name is FontFamily plus ".ttf", so a FontFamily of "Title" loads
                // "Title.ttf", which must exist in the app's assets.
                this.Control.Typeface = Android.Graphics.Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, this._element.FontFamily + ".ttf");
                // Each case sets the keyboard button and, when SubmitAction is OnComplete, hooks a
                // handler that raises Done only for the matching action id; any other key action
                // is ignored.
                switch (this._element.KeyboardButton)
                {
                    case KeyboardButtonType.Done:
                        this.Control.ImeOptions = ImeAction.Done;
                        // The handler captures the renderer, so it reads whichever element
                        // _element holds when the key is pressed.
                        if (this._element.SubmitAction == SubmitActionType.OnComplete)
                            this.Control.EditorAction += (object sender, TextView.EditorActionEventArgs e2) =>
                            {
                                if (e2.ActionId == ImeAction.Done)
                                {
                                    this._element.OnRaiseDone();
                                }
                            };
                        break;

                    case KeyboardButtonType.Search:
                        // The Search key raises the same Done event as the Done key, so
                        // subscribers cannot tell which button was pressed.
                        this.Control.ImeOptions = ImeAction.Search;
                        if (this._element.SubmitAction == SubmitActionType.OnComplete)
                            this.Control.EditorAction += (object sender, TextView.EditorActionEventArgs e2) =>
                            {
                                if (e2.ActionId == ImeAction.Search)
                                {
                                    this._element.OnRaiseDone();
                                }
                            };
                        break;

                    // Any other button type falls back to the Done key, like the Done button.
                    default:
                        this.Control.ImeOptions = ImeAction.Done;
                        if (this._element.SubmitAction == SubmitActionType.OnComplete)
                            this.Control.EditorAction += (object sender, TextView.EditorActionEventArgs e2) =>
                            {
                                if (e2.ActionId == ImeAction.Done)
                                {
                                    this._element.OnRaiseDone();
                                }
                            };
                        break;
                }
            }
        }
    }
}
