/*
 * Holds the state of a search form with three inputs that clear one another: FarmacoIta, given as
 * text or as a SelectedFarmaIta item, FarmacoEstero text, and a disturbo list item. The form also
 * has a country item and result texts. Each input setter first stores the value through
 * SetProperty, then toggles its placeholder flag and empties the other inputs, so filling one
 * input clears the rest. Setting a country or disturbo item with a non-empty Name runs the
 * matching hide-list command. Choosing a SelectedFarmaIta runs SelectedFarmaItaCommand. All
 * commands are assigned from outside.
 */
using System;
using Xamarin.Forms;
using XLabs.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace TorvaDor.ViewModel
{
    public class VmFarmaWorld : VmBase
    {
		/// <summary>
		/// Only FarmaciItaFiltrati is created here. Every flag starts false, so the placeholders
		/// stay hidden, even though all inputs are null, until an input setter first runs.
		/// </summary>
		public VmFarmaWorld()
		{
			FarmaciItaFiltrati = new ObservableCollection<VmFarmaWorldListItem>();
		}


		public ICommand SearchInFarmaWorldCommand { get; set; }
		public ICommand SearchInFarmaWorldByFarmacoItaCommand { get; set; }
		public ICommand SearchInFarmaWorldByFarmacoEsteroCommand { get; set; }
		public ICommand SearchInFarmaWorldByDisturboCommand { get; set; }
		public ICommand CloseInfoFarmaWorldCommand { get; set; }
		public ICommand CloseInfoDisturboCommand { get; set; }
		public ICommand ShowPaeseListSelectionCommand { get; set; }
		public ICommand HidePaeseListSelectionCommand { get; set; }
		public ICommand ShowDisturboListSelectionCommand { get; set; }
		public ICommand HideDisturboListSelectionCommand { get; set; }
		public ICommand FilterByNameCommand { get; set; }
		public ICommand SelectedFarmaItaCommand { get; set; }
		public ICommand ShowFarmaciItaSelectionListCommand { get; set; }


		private bool _paesePlaceholderIsVisible;
		public bool PaesePlaceholderIsVisible
		{
			get
			{
				return _paesePlaceholderIsVisible;
			}
			set
			{
				SetProperty(ref _paesePlaceholderIsVisible, value);
			}
		}

		private VmFarmaWorldListItem _paeseInputText;
		public VmFarmaWorldListItem PaeseInputText
		{
			get
			{
				return _paeseInputText;
			}
			// The placeholder shows for a null item or for an item whose Name is null or empty.
			// Example: setting an item with Name "" stores it, shows the placeholder and skips the
			// hide-list command.
			set
			{
				SetProperty(ref _paeseInputText, value);
				if (value == null)
				{
					PaesePlaceholderIsVisible = true;
				}
				else
				{
					if (value.Name == null || value.Name == String.Empty)
					{
						PaesePlaceholderIsVisible = true;
					}
					else
					{
						PaesePlaceholderIsVisible = false;
					}
				}

				// Reads the field that SetProperty just stored. Only an empty-string Name is
				// excluded, so an item whose Name is null still runs
				// HidePaeseListSelectionCommand, with a null parameter, whenever that command is
				// assigned.
				if (!object.ReferenceEquals(HidePaeseListSelectionCommand, null) && !object.ReferenceEquals(_paeseInputText, null) && _paeseInputText.Name != String.Empty)
				{
					HidePaeseListSelectionCommand.Execute(null);
				}
			}
		}


		private bool _farmacoItaPlaceholderIsVisible;
		public bool FarmacoItaPlaceholderIsVisible
		{
			get
			{
				return _farmacoItaPlaceholderIsVisible;
			}
			set
			{
				SetProperty(ref _farmacoItaPlaceholderIsVisible, value);
			}
		}

		public ObservableCollection<VmFarmaWorldListItem> FarmaciItaFiltrati { get; set; }


		private string _farmacoItaInputText;
		public string FarmacoItaInputText
		{
			get
			{
				return _farmacoItaInputText;
			}
			// Non-empty text clears FarmacoEstero and resets a non-null DisturboInputText to an
			// item with an empty Name; SelectedFarmaIta is left as it is. The cleared setters take
			// their empty branches, so the clearing does not cascade back here.
			set
			{
				SetProperty(ref _farmacoItaInputText, value);
				if (value == null || value == String.Empty)
				{
					FarmacoItaPlaceholderIsVisible = true;
				}
				else
				{
					FarmacoItaPlaceholderIsVisible = false;
					FarmacoEsteroInputText = String.Empty;

					if (!object.ReferenceEquals(DisturboInputText, null))
					{
						DisturboInputText = new VmFarmaWorldListItem { Name = String.Empty };
					}
				}
			}
		}


		private bool _farmacoEsteroPlaceholderIsVisible;
		public bool FarmacoEsteroPlaceholderIsVisible
		{
			get
			{
				return _farmacoEsteroPlaceholderIsVisible;
			}
			set
			{
				SetProperty(ref _farmacoEsteroPlaceholderIsVisible, value);
			}
		}


		private string _farmacoEsteroInputText;
		public string FarmacoEsteroInputText
		{
			get
			{
				return _farmacoEsteroInputText;
			}
			// Non-empty text clears the FarmacoIta text, sets SelectedFarmaIta to null and resets
			// a non-null disturbo. Trace for "x": FarmacoEsteroPlaceholderIsVisible becomes false.
			// FarmacoItaPlaceholderIsVisible becomes true through both cleared setters.
			// SelectedFarmaItaCommand does not run, because the new selection is null.
			set
			{
				SetProperty(ref _farmacoEsteroInputText, value);
				if (value == null || value == String.Empty)
				{
					FarmacoEsteroPlaceholderIsVisible = true;
				}
				else
				{
					FarmacoEsteroPlaceholderIsVisible = false;
					FarmacoItaInputText = String.Empty;
					SelectedFarmaIta = null;

					if (!object.ReferenceEquals(DisturboInputText, null))
					{
						DisturboInputText = new VmFarmaWorldListItem { Name = String.Empty };
					}
				}
			}
		}

		private bool _disturboPlaceholderIsVisible;
		public bool DisturboPlaceholderIsVisible
		{
			get
			{
				return _disturboPlaceholderIsVisible;
			}
			set
			{
				SetProperty(ref _disturboPlaceholderIsVisible, value);
			}
		}

		private VmFarmaWorldListItem _disturboInputText;
		public VmFarmaWorldListItem DisturboInputText
		{
			get
			{
				return _disturboInputText;
			}
			// A non-empty Name clears both drug texts and SelectedFarmaIta, and their setters then
			// only show their placeholders. A null item, or one whose Name is null or empty, just
			// shows the disturbo placeholder and clears nothing.
			set
			{
				SetProperty(ref _disturboInputText, value);
				if (value == null)
				{
					DisturboPlaceholderIsVisible = true;
				}
				else
				{
					if (value.Name == String.Empty || value.Name == null)
					{
						DisturboPlaceholderIsVisible = true;
					}
					else
					{
						DisturboPlaceholderIsVisible = false;
						FarmacoItaInputText = String.Empty;
						FarmacoEsteroInputText = String.Empty;
						SelectedFarmaIta = null;
					}
				}


				// As with the country item, only an empty-string Name is excluded, so an item
				// whose Name is null also runs HideDisturboListSelectionCommand when that command
				// is assigned. The resets made by the other setters use an empty Name, so they
				// never trigger it.
				if (!object.ReferenceEquals(HideDisturboListSelectionCommand, null) && !object.ReferenceEquals(_disturboInputText, null) && _disturboInputText.Name != String.Empty)
				{
					HideDisturboListSelectionCommand.Execute(null);
				}
			}
		}


		private string _titleRisultatoFarmaco;
		public string TitleRisultatoFarmaco
		{
			get
			{
				return _titleRisultatoFarmaco;
			}
			set
			{
				SetProperty(ref _titleRisultatoFarmaco, value);
			}
		}


		private string _risultatoFarmaco;
		public string RisultatoFarmaco
		{
			get
			{
				return _risultatoFarmaco;
			}
			set
			{
				SetProperty(ref _risultatoFarmaco, value);
			}
		}


		private string _nomeFarmacoIta;
		public string NomeFarmacoIta
		{
			get
			{
				return _nomeFarmacoIta;
			}
			set
			{
				SetProperty(ref _nomeFarmacoIta, value);
			}
		}


		private string _nomeMolecolaIta;
		public string NomeMolecolaIta
		{
			get
			{
				return _nomeMolecolaIta;
			}
			set
			{
				SetProperty(ref _nomeMolecolaIta, value);
			}
		}


		private string _nomeFarmacoEstero;
		public string NomeFarmacoEstero
		{
			get
			{
				return _nomeFarmacoEstero;
			}
			set
			{
				SetProperty(ref _nomeFarmacoEstero, value);
			}
		}


		private string _nomeMolecolaEstero;
		public string NomeMolecolaEstero
		{
			get
			{
				return _nomeMolecolaEstero;
			}
			set
			{
				SetProperty(ref _nomeMolecolaEstero, value);
			}
		}


		private string _disturboIta;
		public string DisturboIta
		{
			get
			{
				return _disturboIta;
			}
			set
			{
				SetProperty(ref _disturboIta, value);
			}
		}


		private string _disturboEstero;
		public string DisturboEstero
		{
			get
			{
				return _disturboEstero;
			}
			set
			{
				SetProperty(ref _disturboEstero, value);
			}
		}


		private bool _farmaWorldPopUpIsVisible;
		public bool FarmaWorldPopUpIsVisible
		{
			get
			{
				return _farmaWorldPopUpIsVisible;
			}
			set
			{
				SetProperty(ref _farmaWorldPopUpIsVisible, value);
			}
		}


		private bool _disturboPopUpIsVisible;
		public bool DisturboPopUpIsVisible
		{
			get
			{
				return _disturboPopUpIsVisible;
			}
			set
			{
				SetProperty(ref _disturboPopUpIsVisible, value);
			}
		}

		private bool _farmacoItaIsFocused;
		public bool FarmacoItaIsFocused
		{
			get
			{
				return _farmacoItaIsFocused;
			}
			set
			{
				SetProperty(ref _farmacoItaIsFocused, value);
			}
		}

		private bool _farmacoEsteroIsFocused;
		public bool FarmacoEsteroIsFocused
		{
			get
			{
				return _farmacoEsteroIsFocused;
			}
			set
			{
				SetProperty(ref _farmacoEsteroIsFocused, value);
			}
		}

		private bool _paeseListIsVisible;
		public bool PaeseListIsVisible
		{
			get
			{
				return _paeseListIsVisible;
			}
			set
			{
				SetProperty(ref _paeseListIsVisible, value);
			}
		}


		private bool _farmaciItaListIsVisible;
		public bool FarmaciItaListIsVisible
		{
			get
			{
				return _farmaciItaListIsVisible;
			}
			set
			{
				SetProperty(ref _farmaciItaListIsVisible, value);
			}
		}


		private bool _disturboListIsVisible;
		public bool DisturboListIsVisible
		{
			get
			{
				return _disturboListIsVisible;
			}
			set
			{
				SetProperty(ref _disturboListIsVisible, value);
			}
		}

		private string _filterByName;
		public string FilterByName
		{
			get
			{
				return _filterByName;
			}
			set
			{
				SetProperty(ref _filterByName, value);
			}
		}

		public VmFarmaWorldListItem _selectedFarmaIta;
		public VmFarmaWorldListItem SelectedFarmaIta
		{
			get
			{
				return _selectedFarmaIta;
			}
			// A non-null item empties the FarmacoEstero text and resets a non-null disturbo, but
			// leaves the FarmacoIta text as it is. Null just shows the FarmacoIta placeholder.
			set
			{
				SetProperty(ref _selectedFarmaIta, value);
				if (value == null)
				{
					FarmacoItaPlaceholderIsVisible = true;
				}
				else
				{
					FarmacoItaPlaceholderIsVisible = false;
					FarmacoEsteroInputText = String.Empty;
					if (!object.ReferenceEquals(DisturboInputText, null))
					{
						DisturboInputText = new VmFarmaWorldListItem { Name = String.Empty };
					}
				}

				// The result of SetProperty is not checked, so the command runs on every non-null
				// assignment, including when the same item is set again. SelectedFarmaItaCommand
				// must be assigned before any non-null item is set here, because it is called
				// without a null check.
				if (!object.ReferenceEquals(_selectedFarmaIta, null))
				{
					SelectedFarmaItaCommand.Execute(null);
				}
			}
		}
	}
}
