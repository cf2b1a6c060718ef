/*
 * Main window showing the channel table with check boxes. Menu clicks queue the view model's Read
 * or Update on the thread pool, and changes come back through bindings and a PropertyChanged
 * handler. Checking an item edits the channel object stored in its Tag, which is the same object
 * the view model later writes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using ChannelSelect.Entities;
using ChannelSelect.Services;
using ChannelSelect.ViewModels;

namespace ChannelSelect.Views
{
	public partial class MainForm : Form
	{
		public MainForm()
		{
			this.InitializeComponent();
			// The form is passed as the control the view model uses to marshal changes onto this
			// thread.
			this.ViewModel = new MainViewModel(this);

			this.Load += new EventHandler(Form_Load);
			this.channelsListView.ItemCheck += new ItemCheckEventHandler(Channels_ItemCheck);
		}

		public bool IsBusy
		{
			get
			{
				// Busy state is read back from the read menu item, which the setter enables or
				// disables together with the other two controls.
				return !readMenuItem.Enabled;
			}

			set
			{
				if (IsBusy != value)
				{
					bool enable = !value;
					readMenuItem.Enabled = enable;
					updateMenuItem.Enabled = enable;
					channelsListView.Enabled = enable;

					Cursor.Current = value ? Cursors.WaitCursor : Cursors.Default;
				}
			}
		}

		public MainViewModel ViewModel { get; private set; }

		private IEnumerable<OemFrequencyConfiguration> Channels
		{
			set
			{
				this.channelsListView.SuspendLayout();
				this.channelsListView.Items.Clear();

				if (value != null)
				{
					foreach (OemFrequencyConfiguration channel in value)
					{
						// Empty records are not listed. Each item's Tag keeps its channel so that
						// check changes reach the view model's objects.
						if (!channel.IsEmpty)
						{
							ListViewItem item = new ListViewItem(channel.Name);
							item.Checked = channel.IsEnabled;
							item.Tag = channel;
							this.channelsListView.Items.Add(item);
						}
					}
				}

				this.channelsListView.ResumeLayout();
			}
		}

		private void Form_Load(object sender, EventArgs e)
		{
			this.errorMessageLabel.DataBindings.Add("Text", this.ViewModel, "ErrorMessage", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, string.Empty);
			this.messageLabel.DataBindings.Add("Text", this.ViewModel, "Message", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, string.Empty);

			this.DataBindings.Add("IsBusy", this.ViewModel, "IsBusy");

			// Clears the designer's placeholder item before the first read fills the list.
			this.Channels = new OemFrequencyConfiguration[] { };

			this.ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
			// Subscribing first lets the handler also see the changes Initialize makes.
			this.ViewModel.Initialize();

			// Read channel configuration after the UI has been completely loaded.
			ReadMenuItem_Click(sender, e);
		}

		private void ReadMenuItem_Click(object sender, EventArgs e)
		{
			Focus();

			// Read runs off the UI thread, so the window stays responsive during device I/O.
			ThreadPool.QueueUserWorkItem(new WaitCallback((state) => ViewModel.Read()));
		}

		private void UpdateMenuItem_Click(object sender, EventArgs e)
		{
			Focus();

			ThreadPool.QueueUserWorkItem(new WaitCallback((state) => ViewModel.Update()));
		}

		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if ("Channels".Equals(e.PropertyName))
			{
				this.Channels = ViewModel.Channels;
			}
			else
			{
				// Mono's Binding follows only <Property>Changed events, not PropertyChanged, so the
				// bound values are read again here.
				foreach (Control control in new Control[] { this, this.messageLabel, this.errorMessageLabel })
				{
					foreach (Binding binding in control.DataBindings)
					{
						binding.ReadValue();
					}
				}
			}
		}

		private void Channels_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			OemFrequencyConfiguration channel = this.channelsListView.Items[e.Index].Tag as OemFrequencyConfiguration;
			// ItemCheck fires before the check state changes, so the new state is taken from
			// NewValue.
			channel.IsEnabled = e.NewValue == CheckState.Checked;
		}
	}
}
