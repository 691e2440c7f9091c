using XLabs.Data;
using System.Collections.ObjectModel;

namespace TorvaDor.ViewModel
{
    /// <summary>
    /// List of drug types. Selecting one runs TipoFarmacoSelezionatoCommand with the chosen item.
    /// </summary>
    public class VmTipoFarmacoCollection : ObservableObject
    {
		public VmTipoFarmacoCollection()
		{
			this.CollectionTipiFarmaco = new ObservableCollection<VmTipoFarmaco>();
		}

		public System.Windows.Input.ICommand TipoFarmacoSelezionatoCommand { get; set; }
		public System.Windows.Input.ICommand GoToHomeCommand { get; set; }
		public System.Windows.Input.ICommand GoDirectlyToHome { get; set; }

		public ObservableCollection<VmTipoFarmaco> CollectionTipiFarmaco { get; set; }

		private VmTipoFarmaco _tipoFarmacoSelezionato;
		public VmTipoFarmaco TipoFarmacoSelezionato
		{
			get
			{
				return _tipoFarmacoSelezionato;
			}
			set
			{
				bool isNewSelection = SetProperty(ref _tipoFarmacoSelezionato, value);
				// Runs after the change notification, and only for a new non-null selection with a
				// command assigned: each page built on this view model echoes a selection back.
				if (isNewSelection && !object.ReferenceEquals(TipoFarmacoSelezionatoCommand, null) && !object.ReferenceEquals(_tipoFarmacoSelezionato, null))
				{
					TipoFarmacoSelezionatoCommand.Execute(_tipoFarmacoSelezionato);
				}
			}
		}
	}
}
