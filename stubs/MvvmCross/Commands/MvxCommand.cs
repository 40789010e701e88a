// Stand-in for MvvmCross.Commands (MvvmCross 6.x): commands with CanExecute and RaiseCanExecuteChanged.
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute();
        bool CanExecute();
    }

    public interface IMvxCommand<in T> : IMvxCommand
    {
        void Execute(T parameter);
        bool CanExecute(T parameter);
    }

    public abstract class MvxCommandBase
    {
        /// <summary>
        /// CanExecuteChanged keeps its handlers through strong references in this stub, while
        /// MvvmCross's default command helper holds them weakly, so a handler here keeps its
        /// subscriber alive until it is removed.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        readonly Action _execute;
        readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute() => _canExecute == null || _canExecute();
        public bool CanExecute(object parameter) => CanExecute();

        public void Execute()
        {
            if (CanExecute()) _execute();
        }

        public void Execute(object parameter) => Execute();
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand<T>
    {
        readonly Action<T> _execute;
        readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => _canExecute == null || _canExecute(parameter);
        public bool CanExecute(object parameter) => CanExecute((T)(parameter ?? default(T)));
        public bool CanExecute() => CanExecute(default(T));

        public void Execute(T parameter)
        {
            if (CanExecute(parameter)) _execute(parameter);
        }

        public void Execute(object parameter) => Execute((T)(parameter ?? default(T)));
        public void Execute() => Execute(default(T));
    }

    public interface IMvxAsyncCommand : IMvxCommand
    {
        Task ExecuteAsync(object parameter = null);
        void Cancel();
        bool IsRunning { get; }
    }

    public interface IMvxAsyncCommand<in T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);
        void Cancel();
    }

    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        readonly bool _allowConcurrentExecutions;
        CancellationTokenSource _cancellationTokenSource;
        int _concurrentExecutions;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => _concurrentExecutions > 0;

        public void Cancel() => _cancellationTokenSource?.Cancel();

        protected bool CanRunAgain => _allowConcurrentExecutions || !IsRunning;

        protected async Task RunAsync(Func<CancellationToken, Task> execution)
        {
            if (!CanRunAgain) return;
            if (Interlocked.Increment(ref _concurrentExecutions) == 1) _cancellationTokenSource = new CancellationTokenSource();
            RaiseCanExecuteChanged();
            try
            {
                await execution(_cancellationTokenSource.Token);
            }
            finally
            {
                Interlocked.Decrement(ref _concurrentExecutions);
                RaiseCanExecuteChanged();
            }
        }
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        readonly Func<CancellationToken, Task> _execute;
        readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(_ => execute(), canExecute, allowConcurrentExecutions)
        {
        }

        public MvxAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute() => (_canExecute == null || _canExecute()) && CanRunAgain;
        public bool CanExecute(object parameter) => CanExecute();

        public Task ExecuteAsync(object parameter = null) => CanExecute() ? RunAsync(_execute) : Task.CompletedTask;

        public void Execute() => _ = ExecuteAsync();
        public void Execute(object parameter) => _ = ExecuteAsync(parameter);
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxAsyncCommand<T>
    {
        readonly Func<T, CancellationToken, Task> _execute;
        readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this((p, _) => execute(p), canExecute, allowConcurrentExecutions)
        {
        }

        public MvxAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(T parameter) => (_canExecute == null || _canExecute(parameter)) && CanRunAgain;
        public bool CanExecute(object parameter) => CanExecute((T)(parameter ?? default(T)));
        public bool CanExecute() => CanExecute(default(T));

        public Task ExecuteAsync(T parameter) => CanExecute(parameter) ? RunAsync(token => _execute(parameter, token)) : Task.CompletedTask;

        public void Execute(T parameter) => _ = ExecuteAsync(parameter);
        public void Execute(object parameter) => Execute((T)(parameter ?? default(T)));
        public void Execute() => Execute(default(T));
    }
}
