/*
 * Exposes the given capacity options and a close command that sets DialogResultValue to false; a
 * change notification is raised only when the value actually changes.
 */
using ZaldeRex;
using IreneMVVMExtensions.Commands;
using System.Windows.Input;

namespace GalroNo.ViewModel
{
	public class OperationsCapacityOptionsViewModel : ViewModelBase
	{
		private bool? _dialogResult;

		public OperationsCapacityOptionsViewModel(ICapacityOptions capacityOptions)
		{
			this.CapacityOptions = capacityOptions;
		}

		public ICommand CloseCapacityOptionsCommand { get
			{
				// A new RelayCommand is created on every read of the property.
				return new RelayCommand(() => CloseCapacityOptions());
			}
		}

		public ICapacityOptions CapacityOptions { get; }

		public bool? DialogResultValue
		{
			get
			{
				return this._dialogResult;
			}
			set
			{
				if (this._dialogResult != value)
				{
					this._dialogResult = value;
					RaisePropertyChanged("DialogResultValue");
				}
			}
		}

		private void CloseCapacityOptions()
		{
			DialogResultValue = false;
		}
	}
}
