/*
 * Casts the elements of the IList parameter to ILargeCustomerDefinition and hands the resulting
 * sequence to LargeCustomerDefinitionsVM.SelectedDefinitions.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	/// <summary>
	/// Command um die ausgewählten Großkundendefinitionen aus der GUI zu übergeben
	/// </summary>
	public class SelectedLargeCustomerDefinitionItemsChangedCommand : CommandBase
	{
		private readonly LargeCustomerDefinitionsVM _lcdefViewModel;

		public SelectedLargeCustomerDefinitionItemsChangedCommand(LargeCustomerDefinitionsVM lcdefViewModel)
		{
			_lcdefViewModel = lcdefViewModel;
		}

		public override void Execute(object parameter)
		{
			// A null parameter makes Cast throw ArgumentNullException, and a parameter that is not
			// an IList throws InvalidCastException.
			var defs = ((System.Collections.IList)parameter).Cast<ILargeCustomerDefinition>();
      _lcdefViewModel.SelectedDefinitions = defs;
		}
	}
}
