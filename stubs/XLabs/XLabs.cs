// Stand-in for XLabs (XLabs.Ioc, XLabs.Platform, XLabs.Data), which is not served:
// only the members that the project's files call, written from their callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

// Namespaces that the files only import: a namespace reaches another assembly only with a type in it.
namespace XLabs { internal static class Imported { } }
namespace XLabs.Platform { internal static class Imported { } }
namespace XLabs.Forms.Mvvm { internal static class Imported { } }
namespace XLabs.Data.Repository { internal static class Imported { } }
namespace XLabs.Platform.Mvvm { internal static class Imported { } }
namespace XLabs.Platform.Services.Geolocation { internal static class Imported { } }

namespace XLabs.Ioc
{
    public interface IResolver
    {
        T Resolve<T>() where T : class;
    }

    public static class Resolver
    {
        private static IResolver _resolver;

        public static void SetResolver(IResolver resolver)
        {
            _resolver = resolver;
        }

        public static T Resolve<T>() where T : class
        {
            if (_resolver == null)
            {
                throw new InvalidOperationException("Resolver not set");
            }
            return _resolver.Resolve<T>();
        }
    }

    public class SimpleContainer : IResolver
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public SimpleContainer Register<T>(T instance) where T : class
        {
            _instances[typeof(T)] = instance;
            return this;
        }

        public T Resolve<T>() where T : class
        {
            object instance;
            return _instances.TryGetValue(typeof(T), out instance) ? (T)instance : null;
        }

        public IResolver GetResolver()
        {
            return this;
        }
    }
}

namespace XLabs.Platform.Device
{
    public interface IDisplay
    {
        int Height { get; }
        int Width { get; }
    }

    public interface IDevice
    {
        IDisplay Display { get; }
        string Manufacturer { get; }
    }

    /// <summary>A plain device: a phone-sized portrait display, not made by Apple.</summary>
    public class AndroidDevice : IDevice, IDisplay
    {
        private static AndroidDevice _currentDevice;

        public static IDevice CurrentDevice
        {
            get { return _currentDevice ?? (_currentDevice = new AndroidDevice()); }
        }

        public IDisplay Display { get { return this; } }
        /// <summary>
        /// The maker and both sizes are fixed here, where XLabs' AndroidDevice reads them from the
        /// running device's build and display metrics.
        /// </summary>
        public string Manufacturer { get { return "Android"; } }
        public int Height { get { return 1920; } }
        public int Width { get { return 1080; } }
    }
}

namespace XLabs.Platform.Services
{
    public enum NetworkStatus
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaWiFiNetwork
    }

    public static class Reachability
    {
        /// <summary>Reads the machine's network state: reachable when any interface other than loopback is up.</summary>
        public static NetworkStatus InternetConnectionStatus()
        {
            foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    return NetworkStatus.ReachableViaWiFiNetwork;
                }
            }
            return NetworkStatus.NotReachable;
        }
    }
}

namespace XLabs.Data
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }
    }
}
