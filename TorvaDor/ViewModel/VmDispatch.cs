/*
 * Bindable state for a page with instruction, map, disclaimer and version/contact panels, update
 * texts and the opacities of two instruction arrows. It derives from ObservableObject rather than
 * VmBase, so it has none of the shared navigation commands. Its own commands are assigned from
 * outside, and nothing here runs them. Every setter goes through SetProperty, so bound views
 * refresh when a value changes.
 */
using Xamarin.Forms;
using XLabs.Data;
using System.Windows.Input;

namespace TorvaDor.ViewModel
{
    public class VmDispatch : ObservableObject
    {
		

		public VmDispatch()
		{
		}


		public System.Windows.Input.ICommand CloseDispatchContextCommand { get; set; }

		public System.Windows.Input.ICommand GoToSyncPageCommand { get; set; }

		public System.Windows.Input.ICommand GoToCreditsPageCommand { get; set; }

		public System.Windows.Input.ICommand ShowInstructionPageCommand { get; set; }

		public System.Windows.Input.ICommand HideInstructionPageCommand { get; set; }

		public System.Windows.Input.ICommand ShowPrevInstructionItemCommand { get; set; }

		public System.Windows.Input.ICommand ShowNextInstructionItemCommand { get; set; }


		/// <summary>
		/// Defaults to false, like the other visibility flags below, so every panel starts hidden
		/// until a caller sets its flag.
		/// </summary>
		private bool _istruzioniIsVisible;
		public bool IstruzioniIsVisible
		{
			get
			{
				return _istruzioniIsVisible;
			}
			set
			{
				SetProperty(ref _istruzioniIsVisible, value);
			}
		}

		private bool _mappaIsVisible;
		public bool MappaIsVisible
		{
			get
			{
				return _mappaIsVisible;
			}
			set
			{
				SetProperty(ref _mappaIsVisible, value);
			}
		}

		private bool _disclaimerIsVisible;
		public bool DisclaimerIsVisible
		{
			get
			{
				return _disclaimerIsVisible;
			}
			set
			{
				SetProperty(ref _disclaimerIsVisible, value);
			}
		}

		private bool _versionAndContactIsVisible;
		public bool VersionAndContactIsVisible
		{
			get
			{
				return _versionAndContactIsVisible;
			}
			set
			{
				SetProperty(ref _versionAndContactIsVisible, value);
			}
		}

		private string _updatingData;
        public string UpdatingData
        {
            get
            {
                return _updatingData;
            }
            set
            {
                SetProperty(ref _updatingData, value);
            }
        }

		private string _appVersion;
		public string AppVersion
		{
			get
			{
				return _appVersion;
			}
			set
			{
				SetProperty(ref _appVersion, value);
			}
		}

		private string _updateMessage;
		public string UpdateMessage
		{
			get
			{
				return _updateMessage;
			}
			set
			{
				SetProperty(ref _updateMessage, value);
			}
		}

		/// <summary>
		/// Both arrow opacities start at 0.0, which is fully transparent, until a caller sets them.
		/// Nothing in this class ties them to an instruction position.
		/// </summary>
		private double _leftArrowOpacity;
		public double LeftArrowOpacity
		{
			get
			{
				return _leftArrowOpacity;
			}
			set
			{
				SetProperty(ref _leftArrowOpacity, value);
			}
		}

		private double _rightArrowOpacity;
		public double RightArrowOpacity
		{
			get
			{
				return _rightArrowOpacity;
			}
			set
			{
				SetProperty(ref _rightArrowOpacity, value);
			}
		}
	}
}
