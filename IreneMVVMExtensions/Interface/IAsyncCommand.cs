using System.Windows.Input;

namespace IreneMVVMExtensions.Interface
{
    /// <summary>
    /// A command whose work is a task.
    /// </summary>
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();

        bool CanExecute();
    }
}
