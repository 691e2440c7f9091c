/*
 * Drives a search screen with three inputs (by name, by type and by molecule), each with its own
 * text, placeholder flag and focus flag. Setting a search text shows its placeholder label when
 * the text is null or empty and hides it otherwise. Setting a focus flag runs the matching focus
 * command if one has been assigned. The three groups share no state, so each works on its own.
 */
namespace TorvaDor.ViewModel
{
	using TorvaDor.Model;
	using XLabs.Data;
	using XLabs.Data.Repository;
	using XLabs.Forms.Mvvm;
	using TorvaDor.ViewModel;
	using Xamarin.Forms;

	public class VmSearchHome	: VmBase
	{
		/// <summary>
		/// Public fields rather than properties, so they cannot be bound and must be assigned in
		/// code; the focus setters below check them for null before running them.
		/// </summary>
		public Command SearchMedicationByNameIsFocusedCommand;
		public Command SearchMedicationByTypeIsFocusedCommand;
		public Command SearchMedicationByMoleculeIsFocusedCommand;

		private string _textForSearchByName;
		private string _textForSearchByType;
		private string _textForSearchByMolecola;

		/// <summary>
		/// These start false, so a placeholder stays hidden until its text property is first set,
		/// even while the text is null.
		/// </summary>
		private bool _searchMedicationsByNameLabelPlaceholderIsVisible;
		private bool _searchMedicationsByTypeLabelPlaceholderIsVisible;
		private bool _searchMedicationsByMoleculeLabelPlaceholderIsVisible;

		private bool _searchMedicationByNameIsFocused;
		private bool _searchMedicationByTypeIsFocused;
		private bool _searchMedicationByMoleculeIsFocused;

		public string TextForSearchByName
		{
			get{ return _textForSearchByName; }
			set 
			{
				SetProperty (ref _textForSearchByName, value);
				// Only null and "" count as empty: a text of "  " hides the placeholder though it
				// looks blank. The flag is recomputed on every assignment, even one that leaves
				// the text unchanged.
				if (value == null || value == string.Empty)
				{
					SearchMedicationsByNameLabelPlaceholderIsVisible = true;
				}
				else
				{
					SearchMedicationsByNameLabelPlaceholderIsVisible = false;
				}        
			}
		}

		public string TextForSearchByType
		{
			get{ return _textForSearchByType; }
			set 
			{
				SetProperty (ref _textForSearchByType, value);
				// Same placeholder rule as TextForSearchByName, applied to the type input.
				if (value == null || value == string.Empty)
				{
					SearchMedicationsByTypeLabelPlaceholderIsVisible = true;
				}
				else
				{
					SearchMedicationsByTypeLabelPlaceholderIsVisible = false;
				}        
			}
		}

		public string TextForSearchByMolecola
		{
			get{ return _textForSearchByMolecola; }
			set 
			{
				SetProperty (ref _textForSearchByMolecola, value);
				// Same placeholder rule, applied to the molecule input.
				if (value == null || value == string.Empty)
				{
					SearchMedicationsByMoleculeLabelPlaceholderIsVisible = true;
				}
				else
				{
					SearchMedicationsByMoleculeLabelPlaceholderIsVisible = false;
				}        
			}
		}

		public bool SearchMedicationsByNameLabelPlaceholderIsVisible
		{
			get { return _searchMedicationsByNameLabelPlaceholderIsVisible; }
			set { SetProperty (ref _searchMedicationsByNameLabelPlaceholderIsVisible, value); }
		}

		public bool SearchMedicationsByTypeLabelPlaceholderIsVisible
		{
			get { return _searchMedicationsByTypeLabelPlaceholderIsVisible; }
			set { SetProperty (ref _searchMedicationsByTypeLabelPlaceholderIsVisible, value); }
		}

		public bool SearchMedicationsByMoleculeLabelPlaceholderIsVisible
		{
			get { return _searchMedicationsByMoleculeLabelPlaceholderIsVisible; }
			set { SetProperty (ref _searchMedicationsByMoleculeLabelPlaceholderIsVisible, value); }
		}

		public bool SearchMedicationByNameIsFocused
		{
			get { return _searchMedicationByNameIsFocused; }
			set 
			{
				// The command runs on every assignment: on gaining and on losing focus alike, and
				// even when the value is unchanged, since SetProperty's result is ignored. It
				// receives null, so its handler must read this flag to tell which case occurred.
				SetProperty (ref _searchMedicationByNameIsFocused, value);
				if (SearchMedicationByNameIsFocusedCommand != null)
				{
					SearchMedicationByNameIsFocusedCommand.Execute (null);
				}
			}
		}

		public bool SearchMedicationByTypeIsFocused
		{
			get { return _searchMedicationByTypeIsFocused; }
			set 
			{
				SetProperty (ref _searchMedicationByTypeIsFocused, value);
				if (SearchMedicationByTypeIsFocusedCommand != null)
				{
					SearchMedicationByTypeIsFocusedCommand.Execute (null);
				}		
			}
		}

		public bool SearchMedicationByMoleculeIsFocused
		{
			get { return _searchMedicationByMoleculeIsFocused; }
			set 
			{
				SetProperty (ref _searchMedicationByMoleculeIsFocused, value);
				if (SearchMedicationByMoleculeIsFocusedCommand != null)
				{
					SearchMedicationByMoleculeIsFocusedCommand.Execute (null);
				}
			}
		}

	}
}
