/*
 * Passes the IList given as command parameter to MaterialsViewModel.SelectedMaterialDiameters,
 * with each element typed as IMaterialDiameter.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	public class SelectedMaterialItemsChangedCommand : CommandBase
	{
		private readonly MaterialsViewModel _materialsViewModel;

		public SelectedMaterialItemsChangedCommand(MaterialsViewModel materialsViewModel)
		{
			_materialsViewModel = materialsViewModel;
		}

		public override void Execute(object parameter)
		{
			// An element that is not an IMaterialDiameter throws InvalidCastException only when
			// the sequence is enumerated, not here.
			var materialDiameters = ((System.Collections.IList)parameter).Cast<IMaterialDiameter>();
			_materialsViewModel.SelectedMaterialDiameters = materialDiameters;
		}
	}
}
