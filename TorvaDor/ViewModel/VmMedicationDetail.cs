/*
 * Holds the bindable state of one medication's detail screen: descriptive text fields, the related
 * VmMolecola and VmNote view models, and flags that show or hide parts of the screen. Every
 * property setter goes through SetProperty from ObservableObject, so bound views are notified when
 * a value is assigned. The class has no behaviour of its own. Its commands are public settable
 * slots that whoever builds the object fills in.
 */
namespace TorvaDor.ViewModel
{
	using System.Windows.Input;
	using TorvaDor.Model;
	using XLabs.Data;
	using XLabs.Data.Repository;
	using XLabs.Forms.Mvvm;
	using XLabs.Platform.Mvvm;
	using TorvaDor.ViewModel;
	using Xamarin.Forms;

	/// <summary>
	/// Derives from ObservableObject directly rather than from VmBase, unlike the other view models
	/// alongside it.
	/// </summary>
	public class VmMedicationDetail	: ObservableObject
	{
		#region Properties

		/// <summary>
		/// Backing fields for the bound properties below; in this class each is written only
		/// through its property's SetProperty call, so every change reaches the bindings.
		/// </summary>
		private int _id;
		private string _nome;
		private string _cosaContiene;
		private string _cosaE;
		private string _forma;
		private string _nonAssumereSe;
		private string _usatoPer;
		private string _controindicazioniEAvvertenze;
		private string _can;
		private string _glutine;
		private string _lattosio;
		private string _latte;
		private string _anteprimaNotaUtente;

		private bool _anteprimaNotaUtenteIsVisible;

		/// <summary>
		/// Nested view models are null until assigned, so bindings that reach into them show
		/// nothing before then.
		/// </summary>
		private VmMolecola _infoMolecola;
		private VmNote _dettaglioNota;

		/// <summary>
		/// AddToPrefer and RemoveFromPrefer buttons have separate flags; nothing here keeps them
		/// opposite, so whoever toggles one must set the other too.
		/// </summary>
		private bool _addToPreferButtonIsVisible;
		private bool _removeFromPreferButtonIsVisible;

		private bool _noteInputViewIsFocused;
		private bool _addNoteBoxIsVisible;

		private bool _popUpIsVisible;

		/// <summary>
		/// None of these commands is assigned in this class; each stays null until set from
		/// outside, so a control bound to one has nothing to run before then.
		/// </summary>
		public ICommand ShowMoleculeDetailCommand { get; set; }
		public ICommand ShowMedicationNoteCommand { get; set; }
		public ICommand GoToHomeCommand { get; set; }
		public ICommand CopyTextToClipboardCommand { get; set; }
		public ICommand CancelNoteActionCommand { get; set; }
		public ICommand SaveNoteCommand { get; set; }
		public ICommand AddToPreferCommand { get; set; }
		public ICommand RemoveFromPreferCommand { get; set; }
		public ICommand GoDirectlyToHome { get; set; }

		public bool NoteInputViewIsFocused
		{
			get { return _noteInputViewIsFocused; }
			set { SetProperty(ref _noteInputViewIsFocused, value); }
		}

		public bool AddNoteBoxIsVisible
		{
			get { return _addNoteBoxIsVisible; }
			set { SetProperty(ref _addNoteBoxIsVisible, value); }
		}

		public bool PopUpIsVisible
		{
			get { return _popUpIsVisible; }
			set { SetProperty(ref _popUpIsVisible, value); }		            
		}

		public int Id
		{
			get { return _id; }
			set { SetProperty (ref _id, value); }
		}

		public string Nome
		{
			get { return _nome; }
			set { SetProperty (ref _nome, value); }
		}

		public string CosaContiene
		{
			get { return _cosaContiene; }
			set { SetProperty (ref _cosaContiene, value); }
		}

		public string CosaE
		{
			get { return _cosaE; }
			set { SetProperty (ref _cosaE, value); }
		}

		public string Forma
		{
			get { return _forma; }
			set { SetProperty (ref _forma, value); }
		}

		public string NonAssumereSe
		{
			get { return _nonAssumereSe; }
			set { SetProperty (ref _nonAssumereSe, value); }
		}

		public string UsatoPer
		{
			get { return _usatoPer; }
			set { SetProperty (ref _usatoPer, value); }
		}

		public string ControindicazioniEAvvertenze
		{
			get { return _controindicazioniEAvvertenze; }
			set { SetProperty (ref _controindicazioniEAvvertenze, value); }
		}

		public string CAN
		{
			get { return _can; }
			set { SetProperty (ref _can, value); }
		}

		public string Glutine
		{
			get { return _glutine; }
			set { SetProperty (ref _glutine, value); }
		}

		public string Lattosio
		{
			get { return _lattosio; }
			set { SetProperty (ref _lattosio, value); }
		}

		public string Latte
		{
			get { return _latte; }
			set { SetProperty (ref _latte, value); }
		}

		public string AnteprimaNotaUtente
		{
			get { return _anteprimaNotaUtente; }
			set { SetProperty (ref _anteprimaNotaUtente, value); }
		}

		/// <summary>
		/// Backed by _anteprimaNotaUtenteIsVisible; bindings must use the property name exactly as
		/// written here, which differs in spelling from the field.
		/// </summary>
		public bool AnteprimaNotaUtenteIsVisibile
		{
			get { return _anteprimaNotaUtenteIsVisible; }
			set { SetProperty (ref _anteprimaNotaUtenteIsVisible, value); }
		}

		public VmMolecola InfoMolecola
		{
			get { return _infoMolecola; }
			set {SetProperty (ref _infoMolecola, value); }
		}

		public VmNote DettaglioNota
		{
			get { return _dettaglioNota; }
			set {SetProperty (ref _dettaglioNota, value); }
		}

		public bool AddToPreferButtonIsVisible
		{
			get { return _addToPreferButtonIsVisible; }
			set { SetProperty (ref _addToPreferButtonIsVisible, value); }
		}

		public bool RemoveFromPreferButtonIsVisible
		{
			get { return _removeFromPreferButtonIsVisible; }
			set { SetProperty (ref _removeFromPreferButtonIsVisible, value); }
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Leaves every field at its default: strings and nested view models null, flags false, Id
		/// zero.
		/// </summary>
		public VmMedicationDetail()
		{}
		#endregion
	}
}
