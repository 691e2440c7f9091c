// Stands in for Android.Views (View, Window and their enums) and Android.Views.InputMethods. No view
// is drawn or attached to a window: a view keeps what it is given, and the keyboard is never shown.
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
            this.Context = context;
        }

        public Context Context { get; }

        /// <summary>
        /// Null, as for a view that is not attached to a window.
        /// </summary>
        public IBinder WindowToken => null;

        public TextAlignment TextAlignment { get; set; }

        public void SetBackgroundColor(Color color)
        {
        }
    }

    public class Window
    {
        private WindowManagerFlags _flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            this._flags = (this._flags & ~mask) | (flags & mask);
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128
    }

    [Flags]
    public enum SoftInput
    {
        AdjustPan = 32
    }

    public enum TextAlignment
    {
        Center = 4, ViewStart = 5, ViewEnd = 6
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Go = 2, Search = 3, Done = 6
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0
    }

    public class InputMethodManager
    {
        /// <summary>
        /// False: no keyboard is shown, so none is hidden.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            return false;
        }
    }
}
