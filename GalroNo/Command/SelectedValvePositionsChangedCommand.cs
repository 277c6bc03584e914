/*
 * Assigns the elements of the IList parameter, each a double array, to
 * RegulatorVM.SelectedValvePositions.
 */
using System.Collections.Generic;
using System.Linq;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	class SelectedValvePositionsChangedCommand : CommandBase
	{
		RegulatorVM _regulatorViewModel;

		public SelectedValvePositionsChangedCommand(RegulatorVM regulatorViewModel)
		{
			_regulatorViewModel = regulatorViewModel;
		}

		public override void Execute(object parameter)
		{
			// Each element must be a double[]; any other array type, such as int[], fails the cast
			// during enumeration.
			var items = ((System.Collections.IList)parameter).Cast<double[]>();
			_regulatorViewModel.SelectedValvePositions = items;
		}
	}
}
