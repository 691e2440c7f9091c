/*
 * Puts text on the Android clipboard through the clipboard manager given at construction, which
 * each ClipText call writes to.
 */
using TorvaDor.Service.Core;
using Android.Text;
using Android.Content;
using XLabs.Ioc;

namespace TorvaDor.Droid
{
    public class ClipboardProvider : IClipboardProvider
    {
        private Android.Content.ClipboardManager _clipboard;
        public ClipboardProvider(Android.Content.ClipboardManager manager) {
            this._clipboard = manager;
        }

        public void ClipText(string text) {
            this._clipboard.Text = text;
        }
    }
}
