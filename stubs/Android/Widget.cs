// Stands in for Android.Widget's text views and ArrayAdapter, and Android.Text.TextChangedEventArgs.
// Nothing is drawn and no keyboard types into them, so their events are never raised here.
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

        public ImeAction ImeOptions { get; set; }
        public string Hint { get; set; }
        public float TextSize { get; set; }
        public Typeface Typeface { get; set; }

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
