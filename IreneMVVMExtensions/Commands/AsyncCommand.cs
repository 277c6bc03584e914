using System.Windows.Input;
using IreneMVVMExtensions.Interface;

namespace IreneMVVMExtensions.Commands
{
    /// <summary>
    /// Runs a task; not executable while it runs, nor when canExecute says no.
    /// </summary>
    public class AsyncCommand : IAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool>? _canExecute;
        private bool _isExecuting;

        public AsyncCommand(Func<Task> execute, Func<bool>? canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler? CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute() => !_isExecuting && (_canExecute == null || _canExecute());

        public async Task ExecuteAsync()
        {
            if (!CanExecute())
            {
                return;
            }

            try
            {
                _isExecuting = true;
                CommandManager.InvalidateRequerySuggested();
                await _execute();
            }
            finally
            {
                _isExecuting = false;
                CommandManager.InvalidateRequerySuggested();
            }
        }

        bool ICommand.CanExecute(object? parameter) => CanExecute();

        // The binding's Execute returns at the first await; a fault of the task is raised on the
        // dispatcher like one of a plain command.
        async void ICommand.Execute(object? parameter) => await ExecuteAsync();
    }
}
