using XLabs.Platform.Services;

namespace TorvaDor.Service.Core
{
    /// <summary>
    /// Reads the device's internet reachability again on each call.
    /// </summary>
    public interface INetworkConnectionProvider
    {
        NetworkStatus RefreshNetworkConnectionStatus();
    }
}
