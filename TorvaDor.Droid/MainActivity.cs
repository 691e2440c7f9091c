/*
 * Starts the Android app: it initialises Xamarin.Forms, registers platform services in a global
 * resolver, loads the shared App and keeps the screen on. It then opens the SQLite-backed
 * providers over two database files in the personal folder, and starts synchronisation once they
 * are ready. InitProviders compares a stored table-status marker with a constant to decide whether
 * some tables in the shared file are rebuilt. A first-launch flag kept in the default shared
 * preferences is passed on to the sync.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using SQLite.Net.Platform.XamarinAndroid;
using XLabs.Ioc;
using BribeNor.Droid.Provider;
using TorvaDor.Provider;
using TorvaDor.Provider.Local;
using TorvaDor.Ux;
using Xamarin.Forms;
using XLabs.Platform.Device;
using TorvaDor.Manager;
using Android.Preferences;
using TorvaDor.Service.Core;
using XLabs.Platform.Services;
using Android.Content;

namespace TorvaDor.Droid
{
    [Activity (Label = "BribeNor Lite", ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation|Android.Content.PM.ConfigChanges.ScreenSize,
		Icon = "@drawable/icon", MainLauncher = true,ScreenOrientation=ScreenOrientation.Portrait, WindowSoftInputMode=SoftInput.AdjustPan)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsApplicationActivity
    {
		/// <summary>
		/// Holds the per-user tables; providers on this file never receive the rebuild flag.
		/// </summary>
		private const string USER_DB_FILENAME = "bribenoruser.db3";
		private const string DB_FILENAME = "bribenor.db3";
		/// <summary>
		/// The stored status row is compared with this value, and any different stored value
		/// triggers a rebuild of the flagged tables on the next start. After that rebuild, this
		/// value is written back.
		/// </summary>
		private const string GUID_FOR_LOCAL_DB_TABLE_REBUILD = "DEDBEC49-88C5-4A7B-BFAE-1DB8C7CAC6C6"; //change only if it is really need to rebuild the local db and if there's data also in the local db table status

		public MainActivity()
		{
		}

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate(bundle);

			Xamarin.Forms.Forms.Init (this, bundle);
			// Services are registered before LoadApplication, so the App finds them when it
			// resolves them.
			this.SetResolver();

			LoadApplication(new TorvaDor.Ux.App());

			Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);

			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences(this);
			ISharedPreferencesEditor editor = prefs.Edit();

			// Reachability is read once here. The continuation captures this value, so the sync
			// sees the network state at launch, not the state when the providers finish.
			NetworkStatus internetConnectionStatus = Reachability.InternetConnectionStatus();

			bool isInternetConnectionReachable = false;

			if(internetConnectionStatus != NetworkStatus.NotReachable) 
			{
				isInternetConnectionReachable = true;
			}

			// The continuation runs only after all providers are initialised, so synchronisation
			// never starts against unopened databases. A failed initialisation starts no sync: it
			// is rethrown on the main thread, where it ends the app as any uncaught error does.
			InitProviders().ContinueWith((result) =>
				{
					if (result.IsFaulted)
					{
						Device.BeginInvokeOnMainThread(() => { throw result.Exception.InnerException; });
						return;
					}

					// A missing key reads as false, so only the first launch takes this branch and
					// passes true as the first argument. Apply stores the flag asynchronously.
					if(!prefs.GetBoolean("LaunchedBeforeKey",false))
					{
						editor.PutBoolean("LaunchedBeforeKey",true);
						editor.Apply();

						TorvaDor.Manager.SyncManager.Instance.InitAppSync(true, isInternetConnectionReachable, true, true);
					} else 
					{
						TorvaDor.Manager.SyncManager.Instance.InitAppSync(false, isInternetConnectionReachable, true, true);
					}
				});

		}

		/// <summary>
		/// Opens the table-status provider first, because its stored row decides the rebuild. The
		/// other providers are then awaited one at a time. Any exception ends the method and faults
		/// the returned task, which OnCreate checks.
		/// </summary>
		private async Task<bool> InitProviders()
		{
			string userDbPath = Path.Combine(
				System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), USER_DB_FILENAME);

			string bribenorDbPath = Path.Combine(
				System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), DB_FILENAME);

			bool rebuildBribeNorLocalDb = false; 

			await LocalDbTableStatusProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath);

			TorvaDor.Storable.StorableLocalDbTableStatus dbStatus = await LocalDbTableStatusProvider.Instance.RetrieveTableStatus();

			TorvaDor.Storable.StorableLocalDbTableStatus newDBStatus = new Storable.StorableLocalDbTableStatus();
			newDBStatus.id = 1;
			newDBStatus.status = GUID_FOR_LOCAL_DB_TABLE_REBUILD;

			// Traced cases: a stored id of -1 gives a rebuild, and so does id 1 with a different
			// status. Id 1 with the same GUID gives no rebuild.
			if (dbStatus.id != -1 && dbStatus.status != newDBStatus.status)
			{
				rebuildBribeNorLocalDb = true;
			}
			else if (dbStatus.id == -1)
			{
				rebuildBribeNorLocalDb = true;
			}

			await FarmacoProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath, needToRebuild: rebuildBribeNorLocalDb);
			await FarmaWorldProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath, needToRebuild: rebuildBribeNorLocalDb);

			await MolecolaProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath, needToRebuild: rebuildBribeNorLocalDb);
			// These providers share the same file but get no rebuild flag, so their tables open
			// unchanged whatever the status says.
			await SintomatologieProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath);
			await SostanzeAllergizzantiProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath);
			await DisturboProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath, needToRebuild: rebuildBribeNorLocalDb);
			await TipoFarmacoProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath, needToRebuild: rebuildBribeNorLocalDb);

			await AppStatusProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath);
			await AppSyncProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath);
			await GruppiSanguigniProvider.Instance.InitProvider(new SQLitePlatformAndroid(),bribenorDbPath);

			await AllergieUtenteProvider.Instance.InitProvider(new SQLitePlatformAndroid(),userDbPath);
			await NotaProvider.Instance.InitProvider(new SQLitePlatformAndroid(),userDbPath);
			await PreferitiProvider.Instance.InitProvider(new SQLitePlatformAndroid(),userDbPath);
			await SintomatologieAttualiUtenteProvider.Instance.InitProvider(new SQLitePlatformAndroid(),userDbPath);
			await SintomatologiePassateUtenteProvider.Instance.InitProvider(new SQLitePlatformAndroid(),userDbPath);
			await UtenteProvider.Instance.InitProvider(new SQLitePlatformAndroid(),userDbPath);
			await GruppoSanguignoUtenteProvider.Instance.InitProvider(new SQLitePlatformAndroid(),userDbPath);
			await PaeseLocalProvider.Instance.InitProvider(new SQLitePlatformAndroid (), userDbPath);

			// The marker is written last. If any provider throws before this line, the old status
			// stays stored and the rebuild is attempted again on the next launch.
			if (rebuildBribeNorLocalDb)
			{
				await LocalDbTableStatusProvider.Instance.UpdateTableStatus(newDBStatus);
			}

            return true;
		}

        /// <summary>
        /// Builds a SimpleContainer with the device, animation, network, clipboard and
        /// database-data implementations, then installs it as the global resolver. Failures are
        /// only written to the console, and startup continues without that resolver being set.
        /// </summary>
        private void SetResolver()
        {
            try
            {
                var resolver = new SimpleContainer();
                resolver.Register<IDevice>(AndroidDevice.CurrentDevice);
                resolver.Register<TorvaDor.Provider.Core.INativeAnimationProvider>(new BribeNor.Droid.Provider.NativeAnimationProvider());
                resolver.Register<TorvaDor.Service.Core.INetworkConnectionProvider>(new NetworkConnectionProvider());
                // The clipboard provider receives the system ClipboardManager obtained through
                // this activity's context.
                resolver.Register<TorvaDor.Service.Core.IClipboardProvider>(new ClipboardProvider((ClipboardManager)GetSystemService(Context.ClipboardService)));
                resolver.Register<TorvaDor.Service.Core.IBribeNorDbDataProvider>(new BribeNorDbDataProvider());

                Resolver.SetResolver(resolver.GetResolver());
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

    }
}
