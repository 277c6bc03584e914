/*
 * Forwards the elements of the IList parameter, as IWorkplan from ZaldeRex.Operations, to
 * WorkplansVM.SelectedDefinitions.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex.Operations;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	public class SelectedWorkplanItemsChangedCommand : CommandBase
	{
		private readonly WorkplansVM _wpViewModel;

		public SelectedWorkplanItemsChangedCommand(WorkplansVM wpViewModel)
		{
			_wpViewModel = wpViewModel;
		}

		public override void Execute(object parameter)
		{
			// A null or non-IList parameter throws here, while a wrong element type throws only
			// during enumeration.
			var workplans = ((System.Collections.IList)parameter).Cast<IWorkplan>();
			_wpViewModel.SelectedDefinitions = workplans;
		}
	}
}
