/*
 * Forwards the elements of the IList parameter, cast to IRegulator, to
 * RegulatorsVM.SelectedRegulators; with no access modifier the class is internal to its assembly.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	class SelectedRegulatorItemsChangedCommand : CommandBase
	{
		private readonly RegulatorsVM _regulatorsViewModel;

		public SelectedRegulatorItemsChangedCommand(RegulatorsVM regulatorsViewModel)
		{
			_regulatorsViewModel = regulatorsViewModel;
		}

		public override void Execute(object parameter)
		{
			// Nothing is cast until SelectedRegulators is enumerated.
			var items = ((System.Collections.IList)parameter).Cast<IRegulator>();
			_regulatorsViewModel.SelectedRegulators = items;
		}

	}
}
