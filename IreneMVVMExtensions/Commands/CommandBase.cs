using System.Windows.Input;

namespace IreneMVVMExtensions.Commands
{
    /// <summary>
    /// Base of the commands that the XAML calls with a parameter; always executable.
    /// </summary>
    public abstract class CommandBase : ICommand
    {
        public event EventHandler? CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public virtual bool CanExecute(object? parameter) => true;

        public abstract void Execute(object parameter);
    }
}
