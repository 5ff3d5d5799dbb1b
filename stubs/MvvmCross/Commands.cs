// Stand-in for MvvmCross's commands (MvvmCross.Commands): the synchronous and asynchronous commands
// the app's view models expose and its pages execute.
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute();
        bool CanExecute();
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
    }

    public interface IMvxCommand<T> : ICommand
    {
        void Execute(T parameter);
        bool CanExecute(T parameter);
    }

    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);
    }

    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Raises the event at once on the calling thread with strong handlers; MvvmCross holds
        /// handlers weakly and can raise the event on the UI thread.
        /// </summary>
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute() => _canExecute?.Invoke() ?? true;
        public bool CanExecute(object parameter) => CanExecute();

        public void Execute()
        {
            if (CanExecute())
                _execute();
        }

        public void Execute(object parameter) => Execute();
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => _canExecute?.Invoke(parameter) ?? true;
        public bool CanExecute(object parameter) => CanExecute((T)parameter);

        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
                _execute(parameter);
        }

        public void Execute(object parameter) => Execute((T)parameter);
    }

    /// <summary>
    /// Runs its task when executed. Unless concurrent runs are allowed, an execution while one is
    /// still running is ignored, so a double click submits once.
    /// </summary>
    public class MvxAsyncCommand : MvxCommandBase, IMvxAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;
        private readonly bool _allowConcurrentExecutions;
        private int _running;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
        {
            _execute = execute;
            _canExecute = canExecute;
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => _running > 0;

        public bool CanExecute() => (_allowConcurrentExecutions || !IsRunning) && (_canExecute?.Invoke() ?? true);
        public bool CanExecute(object parameter) => CanExecute();

        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute())
                return;
            // No CanExecuteChanged is raised as a run starts or ends, so bound controls stay
            // enabled during the run; MvvmCross raises it at both points when concurrent runs are
            // off.
            _running++;
            try
            {
                await _execute();
            }
            finally
            {
                _running--;
            }
        }

        public void Execute() => _ = ExecuteAsync();
        public void Execute(object parameter) => _ = ExecuteAsync(parameter);
    }

    public class MvxAsyncCommand<T> : MvxCommandBase, IMvxAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;
        private int _running;

        /// <summary>
        /// This stub takes no allowConcurrentExecutions flag, so an execution while one is running
        /// is always ignored, unlike MvvmCross, where the flag can allow it.
        /// </summary>
        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => _running == 0 && (_canExecute?.Invoke(parameter) ?? true);
        public bool CanExecute(object parameter) => CanExecute((T)parameter);

        public async Task ExecuteAsync(T parameter)
        {
            if (!CanExecute(parameter))
                return;
            _running++;
            try
            {
                await _execute(parameter);
            }
            finally
            {
                _running--;
            }
        }

        public void Execute(T parameter) => _ = ExecuteAsync(parameter);
        public void Execute(object parameter) => Execute((T)parameter);
    }
}
