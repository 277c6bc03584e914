using GalroNo.ViewModel;
using IreneMVVMExtensions.Commands;

namespace GalroNo.Command
{
	/// <summary>
	/// Ein Command wird aus der XAML über einen Button gerufen, um auf der Basis von IreneMVVMExtensions.Commands.CommandBase Events auszulösen
	/// </summary>
	internal class ListBoxPropertiesDoubleClickCommand : CommandBase
	{
		private readonly MarkQueriesViewModel _markQueriesViewModel;

		public ListBoxPropertiesDoubleClickCommand(MarkQueriesViewModel markQueriesViewModel)
		{
			_markQueriesViewModel = markQueriesViewModel;
		}

		/// <summary>
		/// The parameter is ignored. The view model alone decides which property is added.
		/// </summary>
		public override void Execute(object parameter)
		{
			_markQueriesViewModel.AddProperty();
		}

	}
}
