// Stands in for Xamarin.Forms.Forms (Init, Context) and ExportRendererAttribute, which Xamarin.Forms'
// Android platform declares, and for the platform services that Forms.Init installs. Init makes
// Xamarin.Forms usable: Device.PlatformServices (runtime platform "Android"; main-thread work and
// timers go to the main loop, Android.OS.Looper), the ISystemResourcesProvider that
// `new Application()` asks DependencyService for, and the renderers that ExportRenderer names.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.SetIdiom(TargetIdiom.Phone);
            Device.PlatformServices = new AndroidPlatformServices();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResourcesProvider());
            // As the platform does: the renderers named by ExportRenderer in the loaded assemblies.
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        private sealed class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !Looper.IsMainThread;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action)
            {
                Looper.Post(action);
            }

            public Ticker CreateTicker()
            {
                return new MainLoopTicker();
            }

            public Assembly[] GetAssemblies()
            {
                return AppDomain.CurrentDomain.GetAssemblies();
            }

            public string GetHash(string input)
            {
                return GetMD5Hash(input);
            }

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
            }

            /// <summary>
            /// Android's default text sizes, in scaled pixels.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Medium: return 18;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Header: return 96;
                    case NamedSize.Title: return 24;
                    case NamedSize.Subtitle: return 16;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name)
            {
                return Color.Default;
            }

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                return new HttpClient().GetStreamAsync(uri);
            }

            public IIsolatedStorageFile GetUserStoreForApplication()
            {
                throw new NotSupportedException("This stand-in has no isolated storage.");
            }

            public void OpenUriAction(Uri uri)
            {
                Console.WriteLine("open: " + uri);
            }

            /// <summary>
            /// As on Android: the callback runs on the main thread after the interval, and again
            /// after each interval while it returns true.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Looper.PostDelayed(() =>
                {
                    if (callback())
                        StartTimer(interval, callback);
                }, (long)interval.TotalMilliseconds);
            }

            public void QuitApplication()
            {
                throw new NotSupportedException("This stand-in does not quit the app.");
            }

            /// <summary>
            /// Nothing is drawn, so a native view measures nothing.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                return new SizeRequest();
            }
        }

        /// <summary>
        /// Sends Xamarin.Forms' animation signals from the main loop, about 60 times a second while enabled.
        /// </summary>
        private sealed class MainLoopTicker : Ticker
        {
            private int _run;

            protected override void EnableTimer()
            {
                int run = ++this._run;
                Looper.PostDelayed(() => Tick(run), 16);
            }

            protected override void DisableTimer()
            {
                this._run++;
            }

            private void Tick(int run)
            {
                if (run != this._run)
                    return;
                SendSignals(-1);
                Looper.PostDelayed(() => Tick(run), 16);
            }
        }

        private sealed class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                return new ResourceDictionary();
            }
        }
    }

    /// <summary>
    /// Names the renderer of a control; Forms.Init registers it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}
