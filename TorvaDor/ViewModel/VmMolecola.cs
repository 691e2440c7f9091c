/*
 * Holds an active ingredient's id, name and function as observable properties; each setter goes
 * through SetProperty, so views bound to it are told when a value changes.
 */
namespace TorvaDor.ViewModel
{
	using XLabs.Data;
	using XLabs.Data.Repository;
	using XLabs.Forms.Mvvm;
	using TorvaDor.ViewModel;
	using Xamarin.Forms;

	/// <summary>
	/// Active ingredient with its name and function; a plain observable data holder.
	/// </summary>
	public class VmMolecola	: ObservableObject
	{
		#region Properties

		private int _id;
		private string _nome;
		private string _funzione;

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

		public string Funzione
		{
			get { return _funzione; }
			set { SetProperty (ref _funzione, value); }
		}

		#endregion

		#region Constructor
		/// <summary>
		/// The empty constructor leaves Id at 0 and Nome and Funzione null until callers assign
		/// them.
		/// </summary>
		public VmMolecola()
		{}
		#endregion
	}
}
