using Android.OS;
using TorvaDor.Droid;

namespace TorvaDor.Host
{
    /// <summary>
    /// Does what Android does to start the app, and no more: this thread becomes the main thread,
    /// MainActivity is created and its OnCreate called, then the main loop runs for good. Each page
    /// shown and each alert is printed by the Android stand-in.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Looper.PrepareMainLooper();

            var activity = new MainActivity();
            activity.PerformCreate(new Bundle());

            Looper.Loop();
        }
    }
}
