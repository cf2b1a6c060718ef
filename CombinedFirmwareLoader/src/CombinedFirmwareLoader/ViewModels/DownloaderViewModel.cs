/*
 * Holds the bindable state of the downloader form: the chosen file, port name, busy and cancel
 * flags, messages, title and percentage. Download tasks report through a DownloadContext owned
 * here. Its PropertyChanged handler copies Message and IsCancelled into this model, rebuilds Title
 * from the task name, index and count, and re-raises PercentComplete, which reads straight from
 * the context. Initialize loads the defaults, SendFile checks the inputs and runs
 * ProcessFileAndPerformTasks, and Cancel or Dispose set the cancel flags. Failures in SendFile are
 * reported through ErrorMessage instead of being thrown.
 */
using System;
using CombinedFirmwareLoader.Services;
using ObleMex;
using CombinedFirmwareLoader.Properties;
using System.ComponentModel;
using System.IO;
using System.Globalization;
using CombinedFirmwareLoader.Views;
using CombinedFirmwareLoader.Entities;

namespace CombinedFirmwareLoader.ViewModels
{
    class DownloaderViewModel : ObservableViewModel, IDisposable
    {
        private bool disposed = false;
        private bool changeFileEnabled;
        private string portName;
        private bool cancelled;
        private string fileName;
        private string fileTitle;
        private bool busy;
        private string message;
        private string title;
        private string errorMessage;
        /// <summary>
        /// Created once per model and reused by every SendFile, which first resets its cancel flag
        /// and percentage.
        /// </summary>
        private DownloadContext downloaderContext;

        /// <summary>
        /// Subscribing here, before any download, means every context change reaches
        /// DownloadContext_PropertyChanged.
        /// </summary>
        public DownloaderViewModel(System.Windows.Forms.Control control)
            : base(control)
        {
            this.downloaderContext = new DownloadContext();
            this.downloaderContext.PropertyChanged += new PropertyChangedEventHandler(DownloadContext_PropertyChanged);
        }

        public bool IsChangeFileEnabled
        {
            get { return this.changeFileEnabled; }
            set
            {
                if (this.changeFileEnabled != value)
                {
                    this.changeFileEnabled = value;
                    OnPropertyChanged("IsChangeFileEnabled");
                }
            }
        }

        /// <summary>
        /// Holds only the local choice; SendFile copies it into the shared port name provider.
        /// </summary>
        public string PortName
        {
            get { return this.portName; }
            set
            {
                if (this.portName != value)
                {
                    this.portName = value;
                    OnPropertyChanged("PortName");
                }
            }
        }

        public string ErrorMessage
        {
            get { return this.errorMessage; }
            private set
            {
                if (this.errorMessage != value)
                {
                    this.errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }

        public string FileName
        {
            get
            {
                // A null field is replaced with an empty string, so readers and IsValidFileName
                // never see null.
                if (this.fileName == null)
                {
                    this.fileName = string.Empty;
                }

                return this.fileName;
            }

            set
            {
                if (this.fileName != value)
                {
                    this.fileName = value;
                    OnPropertyChanged("FileName");
                    // FileTitle follows FileName without its directory, for example
                    // \Storage\fw\a.cff gives a.cff.
                    this.FileTitle = Path.GetFileName(FileName);
                }
            }
        }

        public string FileTitle
        {
            get { return this.fileTitle; }
            private set
            {
                if (this.fileTitle != value)
                {
                    this.fileTitle = value;
                    OnPropertyChanged("FileTitle");
                }
            }
        }

        public string Message
        {
            get { return this.message; }
            private set
            {
                if (this.message != value)
                {
                    this.message = value;
                    OnPropertyChanged("Message");
                }
            }
        }

        /// <summary>
        /// Has no field of its own: it reads and writes the context, and its change notice comes
        /// from DownloadContext_PropertyChanged rather than from this setter.
        /// </summary>
        public int PercentComplete
        {
            get { return this.downloaderContext.PercentComplete; }
            private set
            {
                this.downloaderContext.PercentComplete = value;
            }
        }

        public string Title
        {
            get { return this.title; }
            private set
            {
                if (this.title != value)
                {
                    this.title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public bool IsBusy
        {
            get { return this.busy; }
            private set
            {
                if (this.busy != value)
                {
                    this.busy = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        public bool IsCancelled
        {
            get { return this.cancelled; }
            private set
            {
                if (this.cancelled != value)
                {
                    this.cancelled = value;
                    OnPropertyChanged("IsCancelled");
                }
            }
        }

        public bool IsValidFileName()
        {
            return IsValidFileName(FileName, ".CFF");
        }

        /// <summary>
        /// The checks run in order: empty name, missing file, wrong extension. The extension
        /// compare ignores case, so fw.cff passes for .CFF when the file exists.
        /// </summary>
        public bool IsValidFileName(string fileName, string extension)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            if (!File.Exists(fileName))
            {
                return false;
            }

            if (!Path.GetExtension(fileName).Equals(extension, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the context flag, on the object that is passed to the download run, and also the
        /// local IsCancelled property.
        /// </summary>
        public void Cancel()
        {
            this.downloaderContext.IsCancelled = true;
            this.IsCancelled = true;
        }

        /// <summary>
        /// Loads the title, the version message, the port name and the first downloader file. The
        /// file choice stays locked when that file's title starts with 1138 in any letter case. It
        /// is open otherwise, or when no file is found.
        /// </summary>
        public void Initialize()
        {
            var info = ApplicationInformation.Create();
            this.Title = info.Name;
            this.Message = info.NameWithVersion;
            this.PortName = Service.Get<IPortNameProvider>().PortName;
            var file = DownloadHelper.FirstDownloaderFile();
            if (!String.IsNullOrEmpty(file))
            {
                FileName = file;
                IsChangeFileEnabled = (FileTitle.StartsWith("1138", StringComparison.OrdinalIgnoreCase) == false);
            }
            else
            {
                IsChangeFileEnabled = true;
            }

            IsBusy = false;
        }

        /// <summary>
        /// Clears the previous run's message, error, cancel flags and percentage before checking
        /// anything. The port name goes to the shared provider before ProcessFileAndPerformTasks,
        /// since the radio tasks read the port from there. Every exception, including the
        /// DownloadExceptions from the input checks, becomes ErrorMessage, and finally clears
        /// IsBusy whatever the outcome.
        /// </summary>
        public void SendFile()
        {
            try
            {
                Message = string.Empty;
                ErrorMessage = string.Empty;
                IsCancelled = false;
                this.downloaderContext.IsCancelled = false;
                IsBusy = true;
                PercentComplete = 0;

                if (!IsValidFileName())
                {
                    throw new DownloadException(Resources.ErrorInvalidFirmwareFile);
                }

                if (string.IsNullOrEmpty(PortName))
                {
                    throw new DownloadException(Resources.ErrorNoPortNameSelected);
                }

                Service.Get<IPortNameProvider>().PortName = PortName;
                DownloadService.ProcessFileAndPerformTasks(FileName, downloaderContext);
            }
            catch (Exception exception)
            {
                ErrorMessage = string.Format(CultureInfo.CurrentUICulture, Resources.ErrorUpdateFailedVal0, exception.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #region IDisposable Pattern

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing sets the cancel flags through Cancel; the disposed flag makes later calls do
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    Cancel();
                }

                disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// IsCancelled and Message are copied only when they differ. PercentComplete is re-raised,
        /// since that property reads through to the context. TaskName rebuilds Title with a
        /// one-based index, so task Update at index 0 of 3 shows Update 1/3. Any other property
        /// name, TaskIndex and TaskCount included, changes nothing, so the title shows index and
        /// count as they were at the last TaskName change.
        /// </summary>
        private void DownloadContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var context = sender as IDownloadContext;

            switch (e.PropertyName)
            {
                case "IsCancelled":
                    if (this.IsCancelled != context.IsCancelled)
                    {
                        this.IsCancelled = context.IsCancelled;
                    }

                    break;
                case "Message":
                    if (this.Message != context.Message)
                    {
                        this.Message = context.Message;
                    }

                    break;
                case "PercentComplete":
                    OnPropertyChanged("PercentComplete");
                    break;
                case "TaskName":
                    this.Title = string.Format(CultureInfo.CurrentUICulture, "{0} {1}/{2}", context.TaskName, context.TaskIndex + 1, context.TaskCount);
                    break;
            }
        }
    }
}
