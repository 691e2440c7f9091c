/*
 * Defines two bindable types. VmPreferito is a flat record of an Id plus NomeFarmaco, CosaE,
 * CosaContiene and AnteprimaNotaUtente texts, with no logic beyond change notification.
 * VmMedications holds a Medications list created in its constructor, a MolecolaSelezionata value,
 * and a MedicationSelected selection that passes the chosen VmMedicationDetail to
 * MedicationSelectedCommand.
 */
using Xamarin.Forms;
using XLabs.Data;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace TorvaDor.ViewModel
{
    public class VmPreferito : ObservableObject
    {
		private int _id;
		private string _nomeFarmaco;
		private string _cosaE;
		private string _cosaContiene;
		private string _anteprimaNotaUtente;

		public VmPreferito()
        { }

		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				SetProperty(ref _id, value);
			}
		}

		public string NomeFarmaco
		{
			get
			{
				return _nomeFarmaco;
			}
			set
			{
				SetProperty(ref _nomeFarmaco, value);
			}
		}

		public string CosaE
		{
			get
			{
				return _cosaE;
			}
			set
			{
				SetProperty(ref _cosaE, value);
			}
		}

		public string CosaContiene
		{
			get
			{
				return _cosaContiene;
			}
			set
			{
				SetProperty(ref _cosaContiene, value);
			}
		}

		public string AnteprimaNotaUtente
		{
			get
			{
				return _anteprimaNotaUtente;
			}
			set
			{
				SetProperty(ref _anteprimaNotaUtente, value);
			}

		}
	}



	public class VmMedications: ObservableObject
    {
		private VmMedicationDetail _medicationSelected;
		public VmMedicationDetail MedicationSelected
		{
			get
			{
				return _medicationSelected;
			}

			set
			{
				SetProperty(ref _medicationSelected, value);
				// Unlike the selection setters that check the result of SetProperty, this one runs
				// the command with the item on every non-null assignment, even when the same item
				// is set again. With a null item or an unassigned command, it only stores the
				// value and notifies.
				if (!object.ReferenceEquals(MedicationSelectedCommand, null) && !object.ReferenceEquals(_medicationSelected, null) )
				{
					MedicationSelectedCommand.Execute(_medicationSelected);
				}
			}
		}

		private VmMolecola _molecolaSelezionata;
		public VmMolecola MolecolaSelezionata
		{
			get
			{
				return _molecolaSelezionata;
			}

			set
			{
				// Stored and notified only; setting it runs no command.
				SetProperty(ref _molecolaSelezionata, value);
			}
		}

		public ObservableCollection<VmMedicationDetail> Medications { get; set; }

		public VmMedications()
		{
			this.Medications = new ObservableCollection<VmMedicationDetail>();
		}

		public System.Windows.Input.ICommand GoToHomeCommand { get; set; }
		public System.Windows.Input.ICommand MedicationSelectedCommand { get; set; }
		public System.Windows.Input.ICommand GoDirectlyToHome { get; set; }
	}
}
