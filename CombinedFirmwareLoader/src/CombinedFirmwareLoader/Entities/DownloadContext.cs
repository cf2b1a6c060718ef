/*
 * Holds the shared progress state of one download run: the cancel flag, status message, percent
 * done, task count, task index and task name. It raises PropertyChanged only when a value actually
 * changes, so a bound view can follow progress. DownloadService.PerformTasks sets the task fields
 * before each task, tasks write Message and PercentComplete, and CheckCancelled reads IsCancelled
 * between tasks. Every instance shares one static log4net logger.
 */
namespace CombinedFirmwareLoader.Entities
{
    using System.ComponentModel;
	using log4net;
	using log4net.Appender;
	using log4net.Config;
	using log4net.Layout;
	using ObleMex.Rfid.Indy;

    /// <summary>
    /// Provides information necessary to download context.
    /// </summary>
	public class DownloadContext : IDownloadContext, INotifyPropertyChanged
	{
		/// <summary>
		/// Static, so every context writes to the same logger, keyed by this type.
		/// </summary>
		private static ILog log = LogManager.GetLogger(typeof(DownloadContext));

		private bool cancelled;
		private string message;
		/// <summary>
		/// Starts at -1 rather than 0, so the first task's reset to 0 in PerformTasks counts as a
		/// change and raises a notification.
		/// </summary>
		private int percent = -1;
		private int taskCount;
		private int taskIndex;
        private string taskName;

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <inheritdoc/>
		public bool IsCancelled
        {
            get
            {
                return this.cancelled;
            }

            set
            {
                // This equality guard recurs in every setter. Assigning the current value raises
                // no event. For example, resetting PercentComplete to 0 when it is already 0 stays
                // silent.
                if (this.cancelled != value)
                {
                    this.cancelled = value;
                    this.OnPropertyChanged("IsCancelled");
                }
            }
        }
        
        /// <inheritdoc/>
        public ILog Log
        {
            get { return log; }
        }
        
        /// <inheritdoc/>
        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                // String inequality compares contents, so assigning an equal but separate string
                // raises nothing.
                if (this.message != value)
                {
                    this.message = value;
                    this.OnPropertyChanged("Message");
                }
            }
        }
		
		/// <inheritdoc/>
		public int PercentComplete
		{
            get
            {
                return this.percent;
            }

            set
            {
                if (this.percent != value)
                {
                    this.percent = value;
                    this.OnPropertyChanged("PercentComplete");
                }
            }
		}
		
		/// <inheritdoc/>
		public int TaskCount
		{
            get
            {
                return this.taskCount;
            }

            set
            {
                if (this.taskCount != value)
                {
                    this.taskCount = value;
                    this.OnPropertyChanged("TaskCount");
                }
            }
		}
		
		/// <inheritdoc/>
		public int TaskIndex
		{
            get
            {
                return this.taskIndex;
            }

            set
            {
                if (this.taskIndex != value)
                {
                    this.taskIndex = value;
                    this.OnPropertyChanged("TaskIndex");
                }
            }
		}
		
		/// <inheritdoc/>
        public string TaskName
        {
            get
            {
                return this.taskName;
            }

            set
            {
                if (this.taskName != value)
                {
                    this.taskName = value;
                    this.OnPropertyChanged("TaskName");
                }
            }
		}		

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot cause a NullReferenceException. Handlers
            // run synchronously on whatever thread set the property, and nothing here marshals the
            // call to a UI thread.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
	        }
        }
    }
}
