using Xamarin.Forms;
using XLabs.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace TorvaDor.ViewModel
{
    /// <summary>
    /// Bookmarks screen. The icon flags decide which action a row tap performs.
    /// </summary>
    public class VmPreferiti : VmBase
    {
		public VmPreferiti()
		{
			// Starts empty rather than null, so the bound list works before any data loads.
			Preferiti = new ObservableCollection<VmPreferito>();
		}

		private bool _goToActionListIconIsVisible;
		/// <summary>
		/// While this is false, selecting a bookmark only updates the selection and does not
		/// navigate.
		/// </summary>
		public bool GoToActionListIconIsVisible
        {
            get
            {
                return _goToActionListIconIsVisible;
            }
            set
            {
                SetProperty(ref _goToActionListIconIsVisible, value);
            }
        }
		private bool _deleteActionListIconIsVisible;
		public bool DeleteActionListIconIsVisible
		{
			get
			{
				return _deleteActionListIconIsVisible;
			}
			set
			{
				SetProperty(ref _deleteActionListIconIsVisible, value);
			}
		}

		private bool _deleteTabBarActionIsVisible;
		public bool DeleteTabBarActionIsVisible
		{
			get
			{
				return _deleteTabBarActionIsVisible;
			}
			set
			{
				SetProperty(ref _deleteTabBarActionIsVisible, value);
			}
		}

		private ObservableCollection<VmPreferito> _preferiti;
		/// <summary>
		/// Replacing the whole collection raises a change notification, so the bound list can pick
		/// up the new instance.
		/// </summary>
		public ObservableCollection<VmPreferito> Preferiti
		{
			get
			{
				return _preferiti;
			}
			set
			{
				SetProperty(ref _preferiti, value);
			}
		}

		private VmPreferito _preferitoSelezionato;
		public VmPreferito PreferitoSelezionato
		{
			get
			{
				return _preferitoSelezionato;

			}
			set
			{
				bool isNewSelection = SetProperty(ref _preferitoSelezionato, value);
				// The command runs only when it has been assigned, the selection is new and not null,
				// and the go-to icon is visible. Each bookmarks page built on this view model echoes a
				// selection back through its list, and the echo is not new.
				if (isNewSelection && !object.ReferenceEquals(PreferitoSelezionatoCommand, null) && !object.ReferenceEquals(_preferitoSelezionato, null) && GoToActionListIconIsVisible)
				{
					PreferitoSelezionatoCommand.Execute(_preferitoSelezionato);
				}
			}
		}

        public System.Windows.Input.ICommand PreferitoSelezionatoCommand { get; set; } = null;

		public System.Windows.Input.ICommand RimuoviDaPreferitiItemSelezionatoCommand { get; set; }  = null;

		public ICommand ChangeActionListCommand { get; set; }
	}
}
