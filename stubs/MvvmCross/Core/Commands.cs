// Stands in for MvvmCross 5's commands (MvvmCross.Core.ViewModels): Execute runs only when CanExecute allows it.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxCommand : ICommand
    {
        void Execute();
    }

    public class MvxCommand<T> : IMvxCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action<T> execute) : this(execute, null)
        {
        }

        protected MvxCommand(Action<T> execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        // the code never raises it: commands are built anew on each read
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute();

        public void Execute() => Execute(null);

        public void Execute(object parameter)
        {
            if (!CanExecute(parameter))
                return;
            _execute(parameter == null ? default(T)
                : parameter is T value ? value
                : (T)Convert.ChangeType(parameter, typeof(T), CultureInfo.InvariantCulture));
        }
    }

    /// <summary>A command without parameter; a parameter passed to Execute is ignored.</summary>
    public class MvxCommand : MvxCommand<object>
    {
        public MvxCommand(Action execute, Func<bool> canExecute = null) : base(_ => execute(), canExecute)
        {
        }
    }

    /// <summary>Runs the task without waiting; while it runs the command cannot execute again.</summary>
    public class MvxAsyncCommand : IMvxCommand
    {
        private readonly Func<Task> _execute;
        private int _running;

        public MvxAsyncCommand(Func<Task> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => Volatile.Read(ref _running) == 0;

        public void Execute() => Execute(null);

        public void Execute(object parameter)
        {
            if (Interlocked.CompareExchange(ref _running, 1, 0) == 0)
                _ = Run();
        }

        private async Task Run()
        {
            try
            {
                await _execute();
            }
            finally
            {
                Volatile.Write(ref _running, 0);
            }
        }
    }
}
