using XLabs.Data;
using System.Collections.ObjectModel;

namespace TorvaDor.ViewModel
{
    /// <summary>
    /// List of active ingredients. Selecting one runs MolecolaSelezionataCommand with the chosen
    /// item.
    /// </summary>
    public class VmMolecolaCollection: ObservableObject
    {
		public VmMolecolaCollection()
		{
			this.CollectionMolecole = new ObservableCollection<VmMolecola>();
		}

		public System.Windows.Input.ICommand MolecolaSelezionataCommand { get; set; }
		public System.Windows.Input.ICommand GoToHomeCommand { get; set; }
		public System.Windows.Input.ICommand GoDirectlyToHome { get; set; }

		public ObservableCollection<VmMolecola> CollectionMolecole { get; set; }

		private VmMolecola _molecolaSelezionata;
		public VmMolecola MolecolaSelezionata
		{
			get
			{
				return _molecolaSelezionata;
			}
			set
			{
				bool isNewSelection = SetProperty(ref _molecolaSelezionata, value);
				// A null selection or an unassigned command does nothing beyond the change
				// notification, nor does the echo of a selection from another page on this view
				// model.
				if (isNewSelection && !object.ReferenceEquals(MolecolaSelezionataCommand, null) && !object.ReferenceEquals(_molecolaSelezionata, null))
				{
					MolecolaSelezionataCommand.Execute(_molecolaSelezionata);
				}
			}
		}
    }
}
