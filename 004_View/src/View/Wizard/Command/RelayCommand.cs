using System;
using System.Windows.Input;

namespace View.Wizard.Command
{
    /// <summary>
    /// A command that runs an action, enabled while its condition holds.
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
            : base(parameter => execute(), canExecute == null ? (Predicate<object>)null : parameter => canExecute())
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
        }
    }

    /// <summary>
    /// A command that runs an action on its parameter, enabled while its condition holds for it.
    /// CanExecuteChanged goes through CommandManager.RequerySuggested, so
    /// CommandManager.InvalidateRequerySuggested asks every command again.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
