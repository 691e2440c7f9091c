/*
 * A Xamarin.Forms view carrying a bindable Text value, a list of autocomplete options and settings
 * for the keyboard's button and submit action. It also exposes a RaiseDone event: subscribers
 * attach through lock-free accessors, and calling OnRaiseDone notifies them.
 */
using System;
using Xamarin.Forms;
using System.Collections.Generic;

namespace TorvaDor.Controls
{
	public class CustomAutocompleteTextView:View
	{
		public CustomAutocompleteTextView () {
		}

        /// <summary>
        /// Defaults to an empty string, so Text is never null unless set to null.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create<CustomAutocompleteTextView, string>(p => p.Text, string.Empty);

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

		private EventHandler _doneTapped;
		public event EventHandler RaiseDone
		{
			add
			{
				EventHandler handler = _doneTapped;
				EventHandler tempHandler;
				do
				{
					tempHandler = handler;
                    // CompareExchange stores the combined delegate only if the field still holds
                    // the snapshot; otherwise it returns the newer value and the loop retries, so
                    // concurrent subscriptions are not lost.
                    handler = System.Threading.Interlocked.CompareExchange(ref _doneTapped, (EventHandler)Delegate.Combine(tempHandler, value), handler);
				}
                while (handler != tempHandler);
			}
			remove
			{
				EventHandler handler = _doneTapped;
				EventHandler tempHandler;
				do
				{
					tempHandler = handler;
                    handler = System.Threading.Interlocked.CompareExchange(ref _doneTapped, (EventHandler)Delegate.Remove(tempHandler, value), handler);
				}
				while (handler != tempHandler);
			}
		}
        
		/// <summary>
		/// Sends this control as sender; does nothing when no handler is attached.
		/// </summary>
		public void OnRaiseDone()
		{
			if (_doneTapped != null)
			{
				_doneTapped(this, new EventArgs());
			}
		}

		/// <summary>
		/// Plain property without change notification; null until assigned.
		/// </summary>
		public List<string> AutocompleteOptions { get; set; }

        public AutocompleteKeyboardButtonType KeyboardButton { get; set; }
        
        public AutocompleteSubmitActionType SubmitAction { get; set; }
	}
}
