/*
 * A bindable pair of an Id and a Gruppo. The Gruppo setter passes its property name to SetProperty
 * explicitly, while the Id setter does not.
 */
using XLabs.Data;

namespace TorvaDor.ViewModel
{
	public class VmGruppoSanguigno : ObservableObject
	{
		public VmGruppoSanguigno() { }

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

		private string _gruppo;
		public string Gruppo
		{
			get
			{
				return _gruppo;
			}
			set
			{
				SetProperty(ref _gruppo, value, "Gruppo");
			}
		}
	}
}
