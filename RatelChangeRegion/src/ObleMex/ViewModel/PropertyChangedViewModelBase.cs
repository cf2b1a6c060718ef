using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace ObleMex.ViewModel
{
    /// <summary>
    /// Property changed View-Model base class
    /// </summary>
    internal abstract class PropertyChangedViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the PropertyChangedViewModelBase class.
        /// </summary>
        /// <param name="synchronizeInvoke">Control to synchronize PropertyChanged events</param>
        protected PropertyChangedViewModelBase(Control synchronizeInvoke)
        {
            // This may be null. Events are then raised on whichever thread changed the property.
            this.SynchronizeInvoke = synchronizeInvoke;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets a control to synchronize PropertyChanged events
        /// </summary>
        private Control SynchronizeInvoke { get; set; }

        /// <summary>
        /// Invokes the PropertyChanged event
        /// </summary>
        /// <param name="propertyName">The property that has changed</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Called off the UI thread, this re-enters itself on the control's thread. Invoke
            // blocks the caller until the handlers have run.
            if (SynchronizeInvoke != null && SynchronizeInvoke.InvokeRequired)
            {
                SynchronizeInvoke.Invoke(new Action<string>(OnPropertyChanged), new object[] { propertyName });
                return;
            }

            // A local copy keeps a handler removed after the null check from causing a
            // NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

            Thread.Sleep(10);
        }
    }
}
