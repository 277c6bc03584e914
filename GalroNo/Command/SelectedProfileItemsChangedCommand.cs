/*
 * Assigns the elements of the IList parameter, as IProfile, to SelectedProfiles of the IProfilesVM
 * given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	public class SelectedProfileItemsChangedCommand : CommandBase
	{
		private readonly IProfilesVM _profilesViewModel;

		public SelectedProfileItemsChangedCommand(IProfilesVM vm)
		{
			_profilesViewModel = vm;
		}

		public override void Execute(object parameter)
		{
			// The sequence stays bound to the passed list rather than to a snapshot of it.
			var definitions = ((System.Collections.IList)parameter).Cast<IProfile>();
      _profilesViewModel.SelectedProfiles = definitions;
		}
	}
}
