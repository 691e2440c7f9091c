/*
 * A bindable holder of one display name; VmFarmaWorld uses it for list items and for its selected
 * inputs.
 */
using XLabs.Data;

namespace TorvaDor.ViewModel
{
    public class VmFarmaWorldListItem : ObservableObject
    {
		public VmFarmaWorldListItem()
		{
		}

		private string _name;
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				SetProperty(ref _name, value);
			}
		}
	}
}
