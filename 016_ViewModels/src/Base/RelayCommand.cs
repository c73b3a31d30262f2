/*
 * Adapts delegates to ICommand so view models can bind buttons to methods. When no predicate is
 * given, the command can always execute. Listeners re-query CanExecute only when RefreshCanExecute
 * raises CanExecuteChanged.
 */
using System;
using System.Windows.Input;

namespace ViewModels.Base
{
    public class RelayCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute ?? (o => true);
        }

        /// <summary>
        /// Wraps both parameterless delegates so they ignore the command parameter; a null
        /// canExecute makes the wrapped predicate return true.
        /// </summary>
        public RelayCommand(Action execute, Func<bool> canExecute = null)
            : this(o => execute(), o => canExecute?.Invoke() ?? true)
        {
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void RefreshCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
