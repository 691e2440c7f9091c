/*
 * A bindable record with Id, Nome and Periodo. Periodo is plain text, and nothing here parses,
 * validates or orders it.
 */
using XLabs.Data;

namespace TorvaDor.ViewModel
{
    public class VmSintomatologia : ObservableObject
    {
		public VmSintomatologia()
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

		private string _periodo;
		public string Periodo
		{
			get
			{
				return _periodo;
			}
			set
			{
				SetProperty(ref _periodo, value);
			}
		}
	}
}
