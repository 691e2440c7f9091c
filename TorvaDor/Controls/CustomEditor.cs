/*
 * Extends the Xamarin.Forms Editor with extra font, keyboard and submit settings, and a RaiseDone
 * event that callers fire via OnRaiseDone.
 */
using System;
using Xamarin.Forms;

namespace TorvaDor.Controls
{
    public class CustomEditor : Editor
    {

        public CustomEditor()
        {
        }

        public event EventHandler RaiseDone;

        #region Custom Attributes

        /// <summary>
        /// Plain auto-properties, not bindable ones, so setting them raises no change notification.
        /// </summary>
        public Color FontColor { get; set; }
        public string FontFamily { get; set; }
        public int FontSize { get; set; }
        public KeyboardButtonType KeyboardButton { get; set; }
        public SubmitActionType SubmitAction { get; set; }
        public bool IsSingleLine { get; set; }

        #endregion

        #region Events

        public void OnRaiseDone()
        {
            // With no subscriber the event is null, so nothing is raised.
            if (RaiseDone != null)
                RaiseDone(this, new EventArgs());
        }

        #endregion
    }
}
