/*
 * Turns an execute delegate and an optional can-execute predicate into a command. CanExecute
 * caches the last predicate result and raises CanExecuteChanged only when that result flips, so
 * the event fires from inside CanExecute calls rather than on its own.
 */
namespace ObleMex.ViewModel
{
    using System;

    public class DelegateCommand: ICommand
    {
        private Action<object> executeAction;
        private Func<object, bool> canExecute;

        /// <summary>
        /// Starts false, so the first CanExecute that returns true raises CanExecuteChanged.
        /// </summary>
        private bool canExecuteCache;
        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action<object> action, Func<object, bool> canExecute)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            this.executeAction = action;
            // With no predicate the command can always execute.
            this.canExecute = canExecute ?? ((object parameter) => {return true;});
        }
        
        public void Execute(object parameter)
        {
            this.executeAction(parameter);
        }

        public bool CanExecute(object parameter)
        {
            bool temp = this.canExecute(parameter);

            // A handler that calls CanExecute again gets the same result and does not raise the
            // event a second time, because the cache already matches.
            if (this.canExecuteCache != temp)
            {
                this.canExecuteCache = temp;
                this.OnCanExecuteChanged();
            }
            return this.canExecuteCache;
        }

        protected virtual void OnCanExecuteChanged()
        {
            var handler = this.CanExecuteChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
