// Stands in for Android.Content's Context, ClipboardManager and shared preferences, and
// Android.Preferences.PreferenceManager. The clipboard is one for the whole process, as the system's
// is; the default shared preferences persist to a small file in the app's folder
// (Environment.SpecialFolder.Personal), so a second start is not a first launch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content.Res;
using Android.Views.InputMethods;

namespace Android.Content
{
    public class Context
    {
        public const string ClipboardService = "clipboard";
        public const string InputMethodService = "input_method";

        private static readonly ClipboardManager _clipboard = new ClipboardManager();

        public AssetManager Assets { get; } = new AssetManager();

        /// <summary>
        /// Null for a service that Android does not have under that name, as on Android.
        /// </summary>
        public object GetSystemService(string name)
        {
            switch (name)
            {
                case ClipboardService:
                    return _clipboard;
                case InputMethodService:
                    return new InputMethodManager();
                default:
                    return null;
            }
        }
    }

    public class ClipboardManager
    {
        public string Text { get; set; }
    }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        void Apply();
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// The app's bundled files; Typeface reads fonts through it.
    /// </summary>
    public class AssetManager
    {
    }
}

namespace Android.Preferences
{
    using Android.Content;

    public static class PreferenceManager
    {
        private const string FILE_NAME = "shared_prefs.txt";

        /// <summary>
        /// Reads the file anew on each call, so each start sees what the last one applied.
        /// </summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return new FileSharedPreferences(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal), FILE_NAME));
        }

        /// <summary>
        /// One "key=value" line per entry. As on Android, an editor's changes are seen only once applied.
        /// </summary>
        private sealed class FileSharedPreferences : ISharedPreferences
        {
            private readonly string _path;
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

            public FileSharedPreferences(string path)
            {
                this._path = path;
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0)
                            this._values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                }
            }

            public bool GetBoolean(string key, bool defValue)
            {
                lock (this._values)
                {
                    string value;
                    return this._values.TryGetValue(key, out value) ? bool.Parse(value) : defValue;
                }
            }

            public ISharedPreferencesEditor Edit()
            {
                return new Editor(this);
            }

            private sealed class Editor : ISharedPreferencesEditor
            {
                private readonly FileSharedPreferences _preferences;
                private readonly Dictionary<string, string> _changes = new Dictionary<string, string>();

                public Editor(FileSharedPreferences preferences)
                {
                    this._preferences = preferences;
                }

                public ISharedPreferencesEditor PutBoolean(string key, bool value)
                {
                    this._changes[key] = value.ToString();
                    return this;
                }

                public void Apply()
                {
                    lock (this._preferences._values)
                    {
                        foreach (var change in this._changes)
                            this._preferences._values[change.Key] = change.Value;
                        File.WriteAllLines(this._preferences._path, this._preferences._values.Select(v => v.Key + "=" + v.Value));
                    }
                }
            }
        }
    }
}
