/*
 * Backs a dialog that joins one subgrid of the service's grid into another. The constructor copies
 * the grid's subgrids into both pick lists and preselects different defaults. The join command is
 * enabled only while the two selections differ. When run, it asks for confirmation, then awaits
 * FenceUtils.JoinSubGrids with the chosen state-matching mode and case flag. Progress messages
 * flow into ProgressMessage, and the dialog result is set once the join succeeds.
 */
using ZaldeRex;
using irenewpf.Services;
using System.Collections.Generic;

namespace irenewpf.ViewModel
{
    using IreneServices;
    using GalroNo.ViewModel;
    using Properties = GalroNo.Properties;
    using irenewpf.Utilities;
    using IreneMVVMExtensions.Commands;
    using System.Threading.Tasks;
    using System.Windows;
    using static irenewpf.Utilities.FenceUtils;

    public class JoinSubGridViewModel : DialogViewModelBase
    {
        private readonly IreneService _service;
        private ISubGrid _selectedFrom, _selectedTo;
        /// <summary>
        /// Multicast delegate handed to the join routine; the constructor subscribes ShowProgress
        /// so progress reports update the bound message.
        /// </summary>
        private ProgressUpdateDelegate progressCallback;

        private JoinSubGridState _selectedState = JoinSubGridState.JoinStateName;
        private bool _isJoinStateByName = true;
        private bool _useCaseSensitive = false;

        public IList<ISubGrid> ToList { get; } = new List<ISubGrid>();

        public IList<ISubGrid> FromList { get; } = new List<ISubGrid>();

        public JoinSubGridViewModel(IreneService service)
        {
            this._service = service;

            progressCallback += ShowProgress;

            foreach (var sg in _service.Grid.SubGrids)
            {
                ToList.Add(sg);
                FromList.Add(sg);
            }
            // Defaults From to the second subgrid and To to the first so the join command starts
            // enabled; the grid must hold at least two subgrids, otherwise the index 1 lookup
            // throws.
            this._selectedFrom = FromList[1];
            this._selectedTo = ToList[0];

            this.CloseCommand = new RelayCommand(this.Ok_Executed);
            // The can-execute predicate prevents joining a subgrid into itself.
            this.JoinCommand = new AsyncCommand(
                 this.JoinSubgrids,
                () => SelectedFrom != SelectedTo
            );
        }

        private string _progressMessage = string.Empty;

        /// <summary>
        /// Only the message is surfaced; the progress fraction is not shown anywhere.
        /// </summary>
        private void ShowProgress(string message, double progress)
        {
            ProgressMessage = message;
        }

        public string ProgressMessage
        {
            get => _progressMessage;
            set => this.SetProperty(ref _progressMessage, value);
        }

        /// <summary>
        /// Close command should validate the view model and return the result
        /// </summary>
        public RelayCommand CloseCommand { get; private set; }

        public IreneMVVMExtensions.Interface.IAsyncCommand JoinCommand { get; private set; }

        public ISubGrid SelectedFrom
        {
            get => _selectedFrom;
            set => SetProperty(ref _selectedFrom, value);
        }

        public ISubGrid SelectedTo
        {
            get => _selectedTo;
            set => SetProperty(ref _selectedTo, value);
        }

        public JoinSubGridState SelectedState
        {
            get => _selectedState;
            set
            {
                // SetProperty reports whether the value changed, so IsJoinStateByName is
                // recomputed only on a real change; choosing any state other than JoinStateName
                // sets it false.
                if (SetProperty(ref _selectedState, value))
                    IsJoinStateByName =  _selectedState == JoinSubGridState.JoinStateName;
            }
        }

        public bool IsJoinStateByName
        {
            get => _isJoinStateByName;
            set => SetProperty(ref _isJoinStateByName, value);
        }

        public bool UseCaseSensitive
        {
            get => _useCaseSensitive;
            set => SetProperty(ref _useCaseSensitive, value);
        }

        private async Task JoinSubgrids()
        {
            var messageBoxResult = MessageBox.Show(
                Properties.Resources.JoinSubGrids_Message, 
                Properties.Resources.JoinSubGrids_Title, 
                MessageBoxButton.OKCancel, 
                MessageBoxImage.Information
            );

            // Cancel leaves the dialog open with no result; DialogResultValue becomes true only
            // after the awaited join completes without throwing.
            if (messageBoxResult == MessageBoxResult.OK)
            {
                await FenceUtils.JoinSubGrids(_service, this.SelectedFrom, this.SelectedTo, SelectedState, UseCaseSensitive, progressCallback);
                DialogResultValue = true;
            }
        }
    }
}
