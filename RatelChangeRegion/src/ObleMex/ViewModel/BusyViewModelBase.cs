using System;
using System.Windows.Forms;

namespace ObleMex.ViewModel
{
    /// <summary>
    /// Business Processes View-Model base class
    /// </summary>
    internal abstract class BusyViewModelBase : PropertyChangedViewModelBase
    {
        /// <summary>
        /// IsBusy property
        /// </summary>
        public const string PropertyNameIsBusy = "IsBusy";

        /// <summary>
        /// ErrorMessage property
        /// </summary>
        public const string PropertyNameErrorMessage = "ErrorMessage";
        
        /// <summary>
        /// busy flag
        /// </summary>
        private bool busy;

        /// <summary>
        /// Error message
        /// </summary>
        private string errorMessage;

        /// <summary>
        /// Initializes a new instance of the BusyViewModelBase class.
        /// </summary>
        /// <param name="synchronizeInvoke">Control to synchronize PropertyChanged events</param>
        protected BusyViewModelBase(Control synchronizeInvoke) : base(synchronizeInvoke)
        {
        }
        
        /// <summary>
        /// Gets a value indicating whether a business process is executing or not
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this.busy;
            }

            protected set
            {
                // Raises IsBusy only on a real transition, so setting the same value twice sends
                // one notification.
                if (this.busy != value)
                {
                    this.busy = value;
                    this.OnPropertyChanged(PropertyNameIsBusy);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the error message that occurred while executing a business process.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }

            set
            {
                // Setting the same text again raises nothing, so a repeated identical error does
                // not notify again.
                if (this.errorMessage != value)
                {
                    this.errorMessage = value;
                    this.OnPropertyChanged(PropertyNameErrorMessage);
                }
            }
        }

        /// <summary>
        /// Executes the specified business process
		/// </summary>
        /// <param name="command">The business process to execute</param>
        /// <param name="parameter">Optional Business process parameter</param>
        public void Execute(Action<object> command, object parameter)
		{
			try
			{
                // The error is cleared first so a stale error does not remain visible during a new
                // run.
                this.ErrorMessage = string.Empty;
                this.IsBusy = true;
                // A null command throws here and is reported as an error message like any other
                // failure.
                command.Invoke(parameter);
            }
			catch (Exception ex)
			{
                // Exceptions stop here. Callers only ever see ErrorMessage, never the exception
                // itself.
                this.ErrorMessage = ex.Message;
			}
			finally
			{
                // Runs on both success and failure, so controls are always re-enabled.
                this.IsBusy = false;
			}
		}
    }
}
