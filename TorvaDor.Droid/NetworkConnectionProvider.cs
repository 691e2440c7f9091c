/*
 * Reports internet reachability from the XLabs Reachability helper and keeps the latest status in
 * a public field that is filled at construction and again on each refresh.
 */
using TorvaDor.Service.Core;
using XLabs.Platform.Services;

namespace TorvaDor.Droid
{
    public class NetworkConnectionProvider : INetworkConnectionProvider
    {
        public NetworkStatus _networkConnectionStatus;
        public NetworkConnectionProvider() {
            this._networkConnectionStatus = XLabs.Platform.Services.Reachability.InternetConnectionStatus();
        }

        public NetworkStatus RefreshNetworkConnectionStatus()
        {
            // The cached field is overwritten first, so it always matches the value this call
            // returns.
            this._networkConnectionStatus = XLabs.Platform.Services.Reachability.InternetConnectionStatus();
            return this._networkConnectionStatus;
        }

    }

}
