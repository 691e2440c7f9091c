/*
 * A bindable record with an integer Id and one text per suffix: Ita, Usa, Ger, Uk, Fr, Rus, Cub,
 * Rom, Tur and Spa. Every setter goes through SetProperty, so a view bound to any one of the ten
 * texts refreshes when it changes. Nothing here chooses which text to show or falls back between
 * them.
 */
using XLabs.Data;

namespace TorvaDor.ViewModel
{
    public class VmDisturbo : ObservableObject
    {
		public VmDisturbo()
		{
		}

		/// <summary>
		/// Starts at 0 until assigned; nothing here checks that it is unique.
		/// </summary>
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

		/// <summary>
		/// Each text starts null until assigned, so a binding on an unset suffix gets null, not
		/// another suffix's text.
		/// </summary>
		private string _disturboIta;
		public string DisturboIta
		{
			get
			{
				return _disturboIta;
			}
			set
			{
				SetProperty(ref _disturboIta, value);
			}
		}

		private string _disturboUsa;
		public string DisturboUsa
		{
			get
			{
				return _disturboUsa;
			}
			set
			{
				SetProperty(ref _disturboUsa, value);
			}
		}

		private string _disturboGer;
		public string DisturboGer
		{
			get
			{
				return _disturboGer;
			}
			set
			{
				SetProperty(ref _disturboGer, value);
			}
		}

		private string _disturboUk;
		public string DisturboUk
		{
			get
			{
				return _disturboUk;
			}
			set
			{
				SetProperty(ref _disturboUk, value);
			}
		}

		private string _disturboFr;
		public string DisturboFr
		{
			get
			{
				return _disturboFr;
			}
			set
			{
				SetProperty(ref _disturboFr, value);
			}
		}

		private string _disturboRus;
		public string DisturboRus
		{
			get
			{
				return _disturboRus;
			}
			set
			{
				SetProperty(ref _disturboRus, value);
			}
		}

		private string _disturboCub;
		public string DisturboCub
		{
			get
			{
				return _disturboCub;
			}
			set
			{
				SetProperty(ref _disturboCub, value);
			}
		}

		private string _disturboRom;
		public string DisturboRom
		{
			get
			{
				return _disturboRom;
			}
			set
			{
				SetProperty(ref _disturboRom, value);
			}
		}

		private string _disturboTur;
		public string DisturboTur
		{
			get
			{
				return _disturboTur;
			}
			set
			{
				SetProperty(ref _disturboTur, value);
			}
		}

		private string _disturboSpa;
		public string DisturboSpa
		{
			get
			{
				return _disturboSpa;
			}
			set
			{
				SetProperty(ref _disturboSpa, value);
			}
		}

	}
}
