using TorvaDor.Provider.Core;
using TorvaDor.Ux.Pages;
using Xamarin.Forms;
using XLabs;
using XLabs.Ioc;
using XLabs.Platform.Device;
using XLabs.Platform.Services;

namespace TorvaDor.Ux
{
	/// <summary>
	/// Xamarin.Forms application root; all UI starts from the page set in the constructor.
	/// </summary>
	public class App : Application
	{
		public App ()
		{
			// AppStatusRecognizer is always the first page shown, so any startup routing happens
			// there.
			MainPage = new AppStatusRecognizer ();
		}

		protected override void OnStart ()
		{
			// Handle when your app starts
		}

		protected override void OnSleep ()
		{
			// Handle when your app sleeps
		}

		protected override void OnResume ()
		{
			// Handle when your app resumes
		}
	}
}
