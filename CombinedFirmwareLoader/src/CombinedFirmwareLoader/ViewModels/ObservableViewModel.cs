namespace CombinedFirmwareLoader.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// A view model that provides support for property change notifications.
    /// </summary>
    public abstract class ObservableViewModel : INotifyPropertyChanged
    {
        private Control control;

        /// <summary>
        /// Initializes a new instance of the ObservableViewModel class.
        /// </summary>
        /// <param name="control">The control.</param>
        protected ObservableViewModel(Control control)
        {
            // A null control makes notifications fire directly on the calling thread.
            this.control = control;
        }

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // Handlers run inline when there is no control or the caller is already on the
                // control's thread. Otherwise they are marshalled.
                if ((this.control == null) || (!this.control.InvokeRequired))
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
                else
                {
                    // Invoke blocks the caller until the UI thread has run the handlers, so a busy
                    // UI thread holds up the caller as well.
                    this.control.Invoke(new System.Action(() =>
                    {
                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }));
                }
            }
        }
    }
}
