/*
 * A bindable pair of an Id and a Nome whose setters raise change notification through SetProperty.
 * Until assigned, Id is 0 and Nome is null.
 */
using XLabs.Data;

namespace TorvaDor.ViewModel
{
    public class VmSostanzaAllergizzante : ObservableObject
    {
		public VmSostanzaAllergizzante()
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
