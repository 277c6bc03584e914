/*
 * Forwards the elements of the IList parameter, as IWorkplanActionWrapper, to SelectedDefinitions
 * of the WorkplanVM given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using GalroNo.Wrapper;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	public class SelectedWorkplanActionItemsChangedCommand : CommandBase
	{
		private readonly WorkplanVM _wpaViewModel;

		public SelectedWorkplanActionItemsChangedCommand(WorkplanVM wpViewModel)
		{
			_wpaViewModel = wpViewModel;
		}
		
		public override void Execute(object parameter)
		{
			// Cast is deferred, so no element is type-checked until the view model enumerates the
			// sequence.
			var actions = ((System.Collections.IList)parameter).Cast<IWorkplanActionWrapper>();
			_wpaViewModel.SelectedDefinitions = actions;
		}
	}
}
