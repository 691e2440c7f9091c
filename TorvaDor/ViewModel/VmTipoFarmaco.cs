/*
 * A bindable pair of an Id and a Nome; VmTipoFarmacoCollection keeps these in a list and runs its
 * selection command with the chosen one.
 */
using XLabs.Data;


namespace TorvaDor.ViewModel
{
    public class VmTipoFarmaco : ObservableObject
    {
		public VmTipoFarmaco()
		{
		}

		private int _id;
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

		private string _nome;
		public string Nome
		{
			get
			{
				return _nome;
			}
			set
			{
				SetProperty(ref _nome, value);
			}
		}
	}
}
