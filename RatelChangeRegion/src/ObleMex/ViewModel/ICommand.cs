namespace ObleMex.ViewModel
{
    using System;

    /// <summary>
    /// Raise CanExecuteChanged whenever CanExecute may give a different answer, so bound controls
    /// query it again.
    /// </summary>
    public interface ICommand
    {
        event EventHandler CanExecuteChanged;

        /// <summary>
        /// Execute the command.
        /// </summary>
        void Execute(object parameter);

        /// <summary>
        /// Determine whether the command can execute in its current state.
        /// </summary>
        /// <returns>True if the command can execute.  False otherwise.</returns>
        bool CanExecute(object parameter);
    }
}
