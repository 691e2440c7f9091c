// Stands in for Android.Widget's text views and ArrayAdapter, and Android.Text.TextChangedEventArgs.
// Nothing is drawn. Typing reaches a text view as it does on a device: its Text changes, which
// raises TextChanged, and the keyboard's action key calls OnEditorAction, which raises EditorAction.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Context context) : base(context)
        {
        }

        public event EventHandler<EditorActionEventArgs> EditorAction;
        public event EventHandler<TextChangedEventArgs> TextChanged;

        private string _text = string.Empty;

        public string Text
        {
            get { return this._text; }
            set
            {
                this._text = value;
                this.TextChanged?.Invoke(this, new TextChangedEventArgs(value));
            }
        }

        public ImeAction ImeOptions { get; set; }
        public string Hint { get; set; }
        public float TextSize { get; set; }
        public Typeface Typeface { get; set; }

        /// <summary>
        /// The keyboard's action key, with the action it shows.
        /// </summary>
        public void OnEditorAction(ImeAction actionCode)
        {
            this.EditorAction?.Invoke(this, new EditorActionEventArgs(actionCode));
        }

        public void SetSingleLine(bool singleLine)
        {
        }

        public void SetTextColor(Color color)
        {
        }

        public void SetHighlightColor(Color color)
        {
        }

        public void SetHintTextColor(Color color)
        {
        }

        public void SetShadowLayer(float radius, float dx, float dy, Color color)
        {
        }

        /// <summary>
        /// Unlike Xamarin.Android's, these arguments have no Handled flag or KeyEvent, so a handler
        /// can't mark the action as consumed.
        /// </summary>
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(ImeAction actionId)
            {
                this.ActionId = actionId;
            }

            public ImeAction ActionId { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public IListAdapter Adapter { get; set; }
    }

    public interface IListAdapter
    {
    }

    public class ArrayAdapter : IListAdapter
    {
        /// <summary>
        /// The list is dropped, so the adapter holds nothing, where Android's ArrayAdapter keeps
        /// the items and serves them by position.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList objects)
        {
        }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text)
        {
            this.Text = text;
        }

        public IEnumerable<char> Text { get; }
    }
}
