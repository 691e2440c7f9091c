using System;
using System.Collections.Generic;
using SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using Android.OS;
using Android.Widget;
using TorvaDor.Droid;
using TorvaDor.Manager;
using TorvaDor.Ux.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace TorvaDor.Tests
{
    /// <summary>
    /// The API stand-in, started as its own process on a free loopback port with the test's data.
    /// </summary>
    public sealed class Api : IDisposable
    {
        private readonly Process _process;

        public Api(JsonObject data = null)
        {
            DataFile = Path.Combine(Run.NewFolder(), "data.json");
            Write(data ?? Data());
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "BribeNorApi.dll"), DataFile, "--urls", "http://127.0.0.1:0" })
                start.ArgumentList.Add(arg);
            _process = Process.Start(start);
            string line;
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.Contains("Now listening on: "))
            {
            }
            Root = line.Substring(line.IndexOf("http://", StringComparison.Ordinal)).Trim();
        }

        public string Root { get; }
        public string DataFile { get; }

        /// <summary>The tests' own rows (data.json), to change before they are served.</summary>
        public static JsonObject Data()
        {
            return JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"))).AsObject();
        }

        public void Write(JsonObject data)
        {
            File.WriteAllText(DataFile, data.ToJsonString());
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }

    /// <summary>
    /// The app started as the host program starts it, in a temporary home folder.
    /// </summary>
    public static class Run
    {
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "torvador-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The Personal folder of the last start, where the databases are.</summary>
        public static string Personal { get; private set; }

        /// <summary>The activity of the last start.</summary>
        public static MainActivity Activity { get; private set; }

        public static MainActivity Start(Api api, string home = null)
        {
            home = home ?? NewFolder();
            Personal = Path.Combine(home, "Documents");
            Directory.CreateDirectory(Personal);
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("BRIBENOR_API_ROOT", api.Root);
            Looper.PrepareMainLooper();
            Activity = new MainActivity();
            Activity.PerformCreate(new Bundle());
            return Activity;
        }

        /// <summary>Starts the app on its own data and waits for the first page after the sync.</summary>
        public static MainActivity Started<TPage>(Api api, string home = null) where TPage : Page
        {
            var activity = Start(api, home);
            Shows<TPage>();
            return activity;
        }

        /// <summary>Enters the home page as the managers do and waits for it.</summary>
        public static HomeSearchPage Home()
        {
            SearchHomeManager.Instance.EnterContext();
            return Shows<HomeSearchPage>();
        }

        public static TPage Page<TPage>() where TPage : Page
        {
            return (TPage)Application.Current.MainPage;
        }

        /// <summary>Runs the main loop until the app shows a page of this type.</summary>
        public static TPage Shows<TPage>() where TPage : Page
        {
            Until(() => Application.Current.MainPage is TPage, typeof(TPage).Name);
            return Page<TPage>();
        }

        public static void Until(Func<bool> condition, string what)
        {
            if (!Looper.RunUntil(condition, Timeout))
                throw new TimeoutException("not reached: " + what);
        }

        /// <summary>Lets the queued work of the main loop run for a moment.</summary>
        public static void Settle(int millis = 300)
        {
            Looper.RunUntil(() => false, TimeSpan.FromMilliseconds(millis));
        }

        /// <summary>
        /// Holds the main loop for a moment while the app's other threads go on: the state that the
        /// page binds to is still what it was before the user's step, since it changes only on the
        /// main thread.
        /// </summary>
        public static void Hold(string before, Func<string> state)
        {
            Thread.Sleep(500);
            Assert.Equal(before, state());
        }

        /// <summary>The views of this type on a page.</summary>
        public static List<T> Find<T>(Element element) where T : Element
        {
            return element.Descendants().OfType<T>().ToList();
        }

        /// <summary>
        /// The user types in a view through the native control of its renderer, then presses the
        /// keyboard's action key with the action that the renderer set (unless action is false).
        /// </summary>
        public static void Type(View view, string text, bool action = true)
        {
            IVisualElementRenderer renderer = Platform.GetRenderer(view);
            TextView control = renderer is EntryRenderer entry ? entry.Control
                : renderer is EditorRenderer editor ? editor.Control
                : (TextView)((ViewRenderer)renderer).Control;
            control.Text = text;
            if (action)
                control.OnEditorAction(control.ImeOptions);
        }

        /// <summary>Reads a value from one of the app's databases.</summary>
        public static T Query<T>(string database, string sql, params object[] args)
        {
            using (var db = new SQLiteConnection(Path.Combine(Personal, database)))
                return db.ExecuteScalar<T>(sql, args);
        }

        public static List<string> Alerts(MainActivity activity)
        {
            return activity.Shown.Where(l => l.StartsWith("alert: ", StringComparison.Ordinal)).ToList();
        }
    }
}
