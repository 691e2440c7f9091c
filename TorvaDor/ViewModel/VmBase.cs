/*
 * A base view model holding the navigation commands that pages share. It gets change notification
 * from ObservableObject but raises none itself. Every command stays null until code outside
 * assigns it, and nothing here runs any of them.
 */
using Xamarin.Forms;
using XLabs.Data;
using System.Windows.Input;

namespace TorvaDor.ViewModel
{
    public class VmBase : ObservableObject
    {
		public VmBase()
		{
		}

		public System.Windows.Input.ICommand GoToSearchPageCommand { get; set; }

		public System.Windows.Input.ICommand GoToUserProfilePageCommand { get; set; }

		public System.Windows.Input.ICommand GoToUserNotesPageCommand { get; set; }

		public System.Windows.Input.ICommand GoToBookmarksPageCommand { get; set; }

		public System.Windows.Input.ICommand GoToFarmaWorldPageCommand { get; set; }

		public System.Windows.Input.ICommand ShowDispatchContextCommand { get; set; }

		public ICommand GoDirectlyToHome { get; set; }
	}
}
