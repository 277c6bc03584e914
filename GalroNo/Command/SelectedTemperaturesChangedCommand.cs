/*
 * Passes the IList parameter, each element as IYearTemperatureValue from ZaldeRex.Green, to
 * AnnualTemperatureVM.SelectedTemperatures.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex.Green;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	class SelectedTemperaturesChangedCommand : CommandBase
	{
		private readonly AnnualTemperatureVM _annualTemperatureVM;

		public SelectedTemperaturesChangedCommand(AnnualTemperatureVM vm)
		{
			_annualTemperatureVM = vm;
		}

		public override void Execute(object parameter)
		{
			// The assigned sequence is deferred and shows the list as it is when enumerated, not
			// as it was when Execute ran.
			var temperatures = ((System.Collections.IList)parameter).Cast<IYearTemperatureValue>();
			_annualTemperatureVM.SelectedTemperatures = temperatures;
		}
	}
}
