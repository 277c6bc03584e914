/*
 * Casts the elements of the IList parameter to ISmallCustomerDefinition and stores the sequence in
 * SmallCustomerDefinitionsVM.SelectedDefinitions, in the same way as the large customer command.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	/// <summary>
	/// Command um die ausgewählten Kundendefinitionen aus der GUI zu übergeben
	/// </summary>
	public class SelectedSmallCustomerDefinitionItemsChangedCommand : CommandBase
	{
		private readonly SmallCustomerDefinitionsVM _scdefViewModel;

		public SelectedSmallCustomerDefinitionItemsChangedCommand(SmallCustomerDefinitionsVM scdefViewModel)
		{
			_scdefViewModel = scdefViewModel;
		}

		public override void Execute(object parameter)
		{
			// Casting a null parameter to IList yields null, and Cast then throws
			// ArgumentNullException.
			var defs = ((System.Collections.IList)parameter).Cast<ISmallCustomerDefinition>();
			_scdefViewModel.SelectedDefinitions = defs;
		}
	}
}
