 /*
  * Styles the native Android entry behind a CustomEntry when the renderer gets its element. It
  * sets the background, a transparent highlight, forced single-line mode, a typeface from an
  * asset, the text size, an optional placeholder, the shadow color, the horizontal alignment and
  * the text color. It then sets the keyboard action key and, for the OnComplete submit action,
  * hooks a handler that calls the element's OnRaiseDone for the matching key.
  */
 using System;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Widget;
using TorvaDor.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Views;

[assembly: ExportRenderer (typeof (CustomEntry), typeof (BribeNor.Droid.Renderers.CustomEntryRenderer))]

namespace BribeNor.Droid.Renderers
{
    public class CustomEntryRenderer : EntryRenderer
    {
        private CustomEntry _element;
        /// <param name="e">E.</param>
		protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
		{
			base.OnElementChanged(e);
            // Detaching passes a null NewElement, so styling runs only for an attached element
            // that has a native control.
            this._element = (CustomEntry)e.NewElement;

            if (this._element != null && this.Control != null)
            {

                this.Control.SetBackgroundColor(this._element.BackgroundColor.ToAndroid());
                this.Control.SetHighlightColor(Android.Graphics.Color.Transparent);
                this.Control.SetSingleLine(true);
                // This white does not last, because the text color is set again from TextColor
                // after alignment and that later call wins.
                this.Control.SetTextColor(Android.Graphics.Color.White);
                this.Control.Typeface = Android.Graphics.Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, this._element.FontFamily + ".ttf");
                // The size goes through a string, so a FontSize of 16.5 prints as "16.5" and
                // parses back to 16.5f.
                this.Control.TextSize = Single.Parse(this._element.FontSize.ToString());
                // Without a placeholder, neither the hint nor its color is set, and the control
                // keeps its defaults.
                if (!object.ReferenceEquals(this._element.Placeholder, null))
                {
                    this.Control.Hint = this._element.Placeholder;
                    this.Control.SetHintTextColor(this._element.PlaceholderTextColor.ToAndroid());
                }
                // The radius and both offsets are zero, and only the color comes from the
                // element's ShadowColor.
                this.Control.SetShadowLayer(0f, 0f, 0f, this._element.ShadowColor.ToAndroid());
                // Start and End map to the view-relative ViewStart and ViewEnd, which follow the
                // layout direction, so in a right-to-left layout Start aligns the text to the
                // right.
                switch (this._element.XAlign)
                {
                    case Xamarin.Forms.TextAlignment.Center:
                        this.Control.TextAlignment = Android.Views.TextAlignment.Center;
                        break;
                    case Xamarin.Forms.TextAlignment.End:
                        this.Control.TextAlignment = Android.Views.TextAlignment.ViewEnd;
                        break;
                    case Xamarin.Forms.TextAlignment.Start:
                        this.Control.TextAlignment = Android.Views.TextAlignment.ViewStart;
                        break;
                }
                this.Control.SetTextColor(this._element.TextColor.ToAndroid());
                // With SubmitAction OnComplete, a handler raises Done only when the key's action id
                // matches the button set here.
                switch (this._element.KeyboardButton)
                {
                    case EntryKeyboardButtonType.Done:
                        this.Control.ImeOptions = ImeAction.Done;
                        if (this._element.SubmitAction == EntrySubmitActionType.OnComplete)
                            this.Control.EditorAction += (object sender, TextView.EditorActionEventArgs e2) =>
                            {
                                if (e2.ActionId == ImeAction.Done)
                                {
                                    this._element.OnRaiseDone();
                                }
                            };
                        break;

                    case EntryKeyboardButtonType.Search:
                        // The Search key raises the same Done event as the Done key.
                        this.Control.ImeOptions = ImeAction.Search;
                        if (this._element.SubmitAction == EntrySubmitActionType.OnComplete)
                            this.Control.EditorAction += (object sender, TextView.EditorActionEventArgs e2) =>
                            {
                                if (e2.ActionId == ImeAction.Search)
                                {
                                    this._element.OnRaiseDone();
                                }
                            };
                        break;

                    default:
                        // Any other button type gets the Done key and Done handling.
                        this.Control.ImeOptions = ImeAction.Done;
                        if (this._element.SubmitAction == EntrySubmitActionType.OnComplete)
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
