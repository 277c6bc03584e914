/*
 * Forwards the elements of the IList parameter, as SmallConsumerWrapper, to SelectedSmallConsumers
 * of the SDPipeLineViewModel passed to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using ZaldeRex;
using GalroNo.Dock;
using GalroNo.Wrapper;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	public class SelectedSmallConsumersChangedCommand : CommandBase
	{
		private readonly SDPipeLineViewModel _pipelineViewModel;

		public SelectedSmallConsumersChangedCommand(SDPipeLineViewModel pipelineViewModel)
		{
			_pipelineViewModel = pipelineViewModel;
		}

		public override void Execute(object parameter)
		{
			// Every element must be a SmallConsumerWrapper, or enumeration throws
			// InvalidCastException.
			var consumers = ((System.Collections.IList)parameter).Cast<SmallConsumerWrapper>();
			_pipelineViewModel.SelectedSmallConsumers = consumers;
		}
	}
}
