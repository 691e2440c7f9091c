/*
 * A bindable record with Id, Nome, Prefix and an IsActive flag, each raising change notification
 * through SetProperty. Until assigned, IsActive is false, Id is 0 and the strings are null.
 */
using XLabs.Data;

namespace TorvaDor.ViewModel
{
	public class VmPaese : ObservableObject
	{
		public VmPaese()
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

		private string _prefix;
		public string Prefix
		{
			get
			{
				return _prefix;
			}
			set
			{
				SetProperty(ref _prefix, value);
			}
		}

		private bool _isActive;
		public bool IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				SetProperty(ref _isActive, value);
			}
		}
	}
}
