/*
 * Serves both as the model of a note list screen and as each note in it: NoteCollection holds
 * further VmNote instances, and NoteSelected receives the one the user picks. Picking a new note
 * runs GoToMedicationDetailCommand only while GoToActionListIconIsVisible is true, so the icon
 * flags decide what a tap does. Commands are assigned from outside.
 */
namespace TorvaDor.ViewModel
{
	using System.Collections.ObjectModel;
	using System.Windows.Input;
	using TorvaDor.Model;
	using XLabs.Data;
	using XLabs.Data.Repository;
	using XLabs.Forms.Mvvm;
	using XLabs.Platform.Mvvm;
	using TorvaDor.ViewModel;
	using Xamarin.Forms;

	public class VmNote	: VmBase
	{
		#region Properties

		private int _id;
		private string _nomeFarmaco;
		private string _cosaE;
		private string _cosaContiene;
		private string _nota;
		private string _noteToSearch;
		private bool _searchNoteInputViewIsFocused;
		/// <summary>
		/// Flags for the list's action modes; nothing here keeps them exclusive, so whoever
		/// switches modes must set each of them.
		/// </summary>
		private bool _goToActionListIconIsVisible;
		private bool _deleteActionListIconIsVisible;
		private bool _deleteTabBarActionIsVisible;

		public ICommand GoToHomeCommand { get; set; }
		public ICommand ShowAllUserNotesCommand { get; set; }
		public ICommand DeleteSelectedNoteCommand { get; set; }
		public ICommand GoToMedicationDetailCommand { get; set; }
		public ICommand ChangeActionListCommand { get; set; }

		public bool SearchNoteInputViewIsFocused
		{
			get { return _searchNoteInputViewIsFocused; }
			set 
			{
				SetProperty (ref _searchNoteInputViewIsFocused, value);
			}
		}

		public bool GoToActionListIconIsVisible
		{
			get { return _goToActionListIconIsVisible; }
			set { SetProperty (ref _goToActionListIconIsVisible, value); }
		}

		public bool DeleteActionListIconIsVisible
		{
			get { return _deleteActionListIconIsVisible; }
			set { SetProperty (ref _deleteActionListIconIsVisible, value); }
		}

		public bool DeleteTabBarActionIsVisible
		{
			get { return _deleteTabBarActionIsVisible; }
			set { SetProperty (ref _deleteTabBarActionIsVisible, value); }
		}

		private VmNote _noteSelected;
		public VmNote NoteSelected
		{
			get { return _noteSelected; }
			set
			{
				// Each result page built on this view model echoes a selection back through its
				// list; only the set that changes the value acts.
				bool isNewSelection = SetProperty(ref _noteSelected, value);

				// Null is skipped, so clearing the selection does nothing; when
				// GoToActionListIconIsVisible is false the pick is only stored.
				if (value != null && isNewSelection)
				{
					if (GoToActionListIconIsVisible)
					{
						// The command must be assigned before a selection arrives in this mode; it
						// receives null, so the chosen note is available only through
						// NoteSelected.
						GoToMedicationDetailCommand.Execute (null);
					} 

				}
			}
		}

		public ObservableCollection<VmNote> NoteCollection { get; set; }

		public int Id
		{
			get { return _id; }
			set { SetProperty (ref _id, value); }
		}

		public string NomeFarmaco
		{
			get { return _nomeFarmaco; }
			set { SetProperty (ref _nomeFarmaco, value); }
		}

		public string CosaE
		{
			get { return _cosaE; }
			set { SetProperty (ref _cosaE, value); }
		}

		public string CosaContiene
		{
			get { return _cosaContiene; }
			set { SetProperty (ref _cosaContiene, value); }
		}

		public string Nota
		{
			get { return _nota; }
			set { SetProperty (ref _nota, value); }
		}

		public string NoteToSearch
		{
			get { return _noteToSearch; }
			set { SetProperty (ref _noteToSearch, value); }
		}

		#endregion

		#region Constructor
		public VmNote()
		{
			// Every VmNote, including those placed in this list, gets its own empty collection
			// from this constructor, so code can add to it at once.
			NoteCollection = new ObservableCollection<VmNote>();
		}
		#endregion
	}
}
