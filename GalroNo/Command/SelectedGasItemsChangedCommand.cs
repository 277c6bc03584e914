/*
 * Forwards a selection to GasesVM by assigning the elements of the IList parameter, typed as IGas,
 * to SelectedDefinitions.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	public class SelectedGasItemsChangedCommand : CommandBase
	{
		private GasesVM _gasesViewModel;

		public SelectedGasItemsChangedCommand(GasesVM gasesViewModel)
		{
			_gasesViewModel = gasesViewModel;
		}

		public override void Execute(object parameter)
		{
			// Cast is deferred, so each element is cast only when the sequence is enumerated.
			var gases = ((System.Collections.IList)parameter).Cast<IGas>();
			_gasesViewModel.SelectedDefinitions = gases;
		}
	}
}
