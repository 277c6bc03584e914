using System.Windows.Input;
using IreneMVVMExtensions.Commands;
using ZaldeRex;

namespace IreneMVVMExtensions
{
    /// <summary>
    /// Base of the view models behind a dialog or a side dock panel: Ok and Cancel commands, and
    /// the dialog result that the window binds to close itself.
    /// </summary>
    public abstract class DialogViewModelBase : NotifyPropertyChanges
    {
        private bool? _dialogResultValue;

        protected DialogViewModelBase()
        {
            OkCommand = new RelayCommand(Ok_Executed, OnOkCanExecute);
            CancelCommand = new RelayCommand(OnCancelExecute);
        }

        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }

        /// <summary>
        /// True after Ok, false after Cancel; null while the dialog is open.
        /// </summary>
        public bool? DialogResultValue
        {
            get => _dialogResultValue;
            set => SetProperty(ref _dialogResultValue, value);
        }

        protected virtual void Ok_Executed() => DialogResultValue = true;

        protected virtual bool OnOkCanExecute() => true;

        protected virtual void OnCancelExecute() => DialogResultValue = false;

        /// <summary>
        /// Called before the view that shows this view model goes away; unhooks what it hooked.
        /// </summary>
        public virtual void CleanUpBeforeDestruction()
        {
        }
    }
}
