/*
 * Bindable progress state: a numeric Progress plus SyncMessage and ObjectInSync texts. The class
 * neither bounds Progress nor derives the texts from it, so callers must set all three.
 */
using System;
using XLabs.Data;

namespace TorvaDor.ViewModel
{
    public class VmSync : ObservableObject
    {
		public VmSync()
		{
		}

		private double _progress;
		public double Progress
		{
			get
			{
				return _progress;
			}
			set
			{
				SetProperty(ref _progress, value);
			}
		}

		private string _syncMessage;
		public string SyncMessage
		{
			get
			{
				return _syncMessage;
			}
			set
			{
				SetProperty(ref _syncMessage, value);
			}
		}

		private string _objectInSync;
		public string ObjectInSync
		{
			get
			{
				return _objectInSync;
			}
			set
			{
				SetProperty(ref _objectInSync, value);
			}
		}
	}
}
