// Stands in for Android.OS's Bundle (the saved state handed to OnCreate; the app keeps none) and
// IBinder (a window token; no view is attached to a window here).
namespace Android.OS
{
    public class Bundle
    {
    }

    public interface IBinder
    {
    }
}
