using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using CombinedFirmwareLoader.ViewModels;

namespace CombinedFirmwareLoader.Views
{
	public partial class DownloaderForm : Form
	{
		public DownloaderForm()
		{
			this.InitializeComponent();
			// Passing the form lets the view model marshal property changes onto the UI thread.
			this.ViewModel = new DownloaderViewModel(this);

			this.Load += new EventHandler(Form_Load);
		}

		/// <summary>
		/// The menu state is the busy flag itself. Form_Load binds it to ViewModel.IsBusy.
		/// </summary>
		public bool IsBusy
		{
			get
			{
				return !sendMenuItem.Enabled;
			}

			set
			{
				sendMenuItem.Enabled = !value;
				cancelMenuItem.Enabled = value;
				fileMenuItem.Enabled = !value && ViewModel.IsChangeFileEnabled;

				Cursor.Current = value ? Cursors.WaitCursor : Cursors.Default;
			}
		}

		/// <summary>
		/// The file can be changed only while no file is being sent.
		/// </summary>
		public bool IsChangeFileEnabled
		{
			get
			{
				return fileMenuItem.Enabled;
			}

			set
			{
				fileMenuItem.Enabled = value && !ViewModel.IsBusy;
			}
		}

		/// <summary>
		/// The context starts at -1 before the first task; the bar shows that as empty.
		/// </summary>
		public int PercentComplete
		{
			get
			{
				return progressBar.Value;
			}

			set
			{
				progressBar.Value = Math.Max(0, value);
			}
		}

		internal DownloaderViewModel ViewModel { get; private set; }

		private void Form_Load(object sender, EventArgs e)
		{
			this.titleLabel.DataBindings.Add("Text", this.ViewModel, "Title", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
			this.messageLabel.DataBindings.Add("Text", this.ViewModel, "Message", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
			this.errorMessageLabel.DataBindings.Add("Text", this.ViewModel, "ErrorMessage", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
			this.fileTitleLabel.DataBindings.Add("Text", this.ViewModel, "FileTitle", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
			this.portNameLabel.DataBindings.Add("Text", this.ViewModel, "PortName", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);

			this.DataBindings.Add("PercentComplete", this.ViewModel, "PercentComplete");
			this.DataBindings.Add("IsBusy", this.ViewModel, "IsBusy");
			this.DataBindings.Add("IsChangeFileEnabled", this.ViewModel, "IsChangeFileEnabled");

			this.ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
			this.ViewModel.Initialize();
		}

		private void SendMenuItem_Click(object sender, EventArgs e)
		{
			Focus();

			// Runs off the UI thread. While it works, IsBusy disables Send and File and enables
			// Cancel.
			ThreadPool.QueueUserWorkItem(new WaitCallback((state) => ViewModel.SendFile()));
		}

		private void FileMenuItem_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Combined firmware (*.cff)|*.cff";
				dialog.FileName = ViewModel.FileName;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					ViewModel.FileName = dialog.FileName;
				}
			}
		}

		private void CancelMenuItem_Click(object sender, EventArgs e)
		{
			// Stops the send before its next task.
			ViewModel.Cancel();
		}

		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Mono's Binding follows only <Property>Changed events, not PropertyChanged, so the
			// bound values are read again here.
			foreach (Control control in new Control[] { this, this.titleLabel, this.messageLabel, this.errorMessageLabel, this.fileTitleLabel, this.portNameLabel })
			{
				foreach (Binding binding in control.DataBindings)
				{
					binding.ReadValue();
				}
			}
		}
	}
}
