// Stands in for Xamarin.Forms.Platform.Android.FormsApplicationActivity, the activity that shows a
// Xamarin.Forms app. Nothing is drawn: each page that becomes the app's MainPage is written as one
// line "page: <type's full name>", and each alert (Page.DisplayAlert) as one line
// "alert: <title> | <message> | [<accept>] [<cancel>]" (no [<accept>] for a one-button alert; a line
// break in the title or message is written as \n), then answered with its cancel button. The lines
// also go to Shown. As the platform does, each view of a shown page, and each view added to it later,
// gets the renderer registered for its type (Platform.GetRenderer answers it).
using System.Collections.Generic;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : global::Android.App.Activity
    {
        private readonly List<string> _shown = new List<string>();
        private Application _application;

        /// <summary>
        /// The lines written so far, in order.
        /// </summary>
        public IReadOnlyList<string> Shown
        {
            get
            {
                lock (this._shown)
                    return this._shown.ToArray();
            }
        }

        protected void LoadApplication(Application application)
        {
            this._application = application;
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    ShowPage(application.MainPage);
            };
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                if (IsInThisApplication(page))
                    ShowAlert(alert);
            });
            if (application.MainPage != null)
                ShowPage(application.MainPage);
        }

        private void ShowPage(Page page)
        {
            Write("page: " + page.GetType().FullName);
            // As Android's platform does for the page it shows: the page now sends what it held back,
            // such as an alert asked for before it was shown.
            page.IsPlatformEnabled = true;
            foreach (Element element in page.Descendants())
                CreateRenderer(element);
            // Once per page, however often it is shown.
            page.DescendantAdded -= OnDescendantAdded;
            page.DescendantAdded += OnDescendantAdded;
        }

        private static void OnDescendantAdded(object sender, ElementEventArgs e)
        {
            CreateRenderer(e.Element);
        }

        private static void CreateRenderer(Element element)
        {
            if (!(element is VisualElement view) || Platform.GetRenderer(view) != null)
                return;
            IVisualElementRenderer renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(view);
            if (renderer == null)
                return;
            Platform.SetRenderer(view, renderer);
            renderer.SetElement(view);
        }

        /// <summary>
        /// The user taps the cancel button, later, on the main thread.
        /// </summary>
        private void ShowAlert(AlertArguments alert)
        {
            Write("alert: " + OneLine(alert.Title) + " | " + OneLine(alert.Message) + " | "
                + (alert.Accept == null ? "" : "[" + alert.Accept + "] ") + "[" + alert.Cancel + "]");
            Looper.Post(() => alert.SetResult(false));
        }

        /// <summary>
        /// As on Android, a page that is no longer shown (its parent is gone) shows no alert.
        /// </summary>
        private bool IsInThisApplication(Element element)
        {
            while (element != null && !(element is Application))
                element = element.Parent;
            return element == this._application;
        }

        private static string OneLine(string text)
        {
            return text?.Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        private void Write(string line)
        {
            lock (this._shown)
            {
                this._shown.Add(line);
                System.Console.WriteLine(line);
            }
        }
    }
}
