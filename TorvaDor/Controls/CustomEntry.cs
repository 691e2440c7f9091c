/*
 * An Entry subclass that adds styling values (font family and size, corner radius, border,
 * placeholder and shadow colors, text alignment) and keyboard button and submit-action choices. It
 * also exposes a RaiseDone event that calling OnRaiseDone fires. Only FontSize is a bindable
 * property; the others are plain auto-properties, so changing them raises no property-changed
 * notification.
 */
using System;
using System.Linq.Expressions;
using Xamarin.Forms;

namespace TorvaDor.Controls
{
	public class CustomEntry : Entry
	{
		public CustomEntry () { }

		public string FontFamily { get; set; }

		/// <summary>
		/// Default of 0 is the value FontSize reports until a size is set or bound.
		/// </summary>
		public static readonly BindableProperty FontSizeProperty = BindableProperty.Create<CustomEntry, double>(p => p.FontSize, 0);

		public double FontSize
		{
			get
			{
				return (double)GetValue(FontSizeProperty);
			}
			set
			{
				SetValue(FontSizeProperty, value);
			}
		}

		public int CornerRadius { get; set; }

		public Color BorderColor { get; set; }

		public int BorderWidth { get; set; }

		public EntryKeyboardButtonType KeyboardButton { get; set; }

		public EntrySubmitActionType SubmitAction { get; set; }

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
					// Retries until no other thread has changed the field between the read and the
					// swap, so each handler added concurrently is kept.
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
					// Delegate.Remove returns the list unchanged if the handler was never added.
					handler = System.Threading.Interlocked.CompareExchange(ref _doneTapped, (EventHandler)Delegate.Remove(tempHandler, value), handler);
				}
				while(handler != tempHandler);
			}
		}

		/// <summary>
		/// Handlers receive this entry and an empty EventArgs; nothing happens when no handler is
		/// attached.
		/// </summary>
		public void OnRaiseDone()
		{
			if (_doneTapped != null)
			{
				_doneTapped(this, new EventArgs());
			}
		}

        public Color PlaceholderTextColor { get; set; }

        public Color ShadowColor { get; set; }

        public TextAlignment XAlign { get; set; }
	}
}
