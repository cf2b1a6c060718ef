/*
 * Main window that connects to a reader and reads, verifies and writes its regulatory region
 * through two view models. Both view models report through one PropertyChanged handler, which
 * copies their state into combo boxes, the message label and enabled flags. Each click queues its
 * command on the thread pool, so the UI thread stays free while reader work runs. The form is
 * handed to each view model's constructor; RegionViewModel uses it to raise its events on the UI
 * thread. On load, a splash dialog must return OK, and then region enumeration, device enumeration
 * and connection run in that order on one pool thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using RatelChangeRegion.ViewModels;
using ObleMex.ViewModel;

namespace RatelChangeRegion.Views
{
	public class MainForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.ComboBox devicesComboBox;
		private System.Windows.Forms.Button connectButton;
		private System.Windows.Forms.ComboBox regionsComboBox;
		private System.Windows.Forms.MenuItem actionMenuItem;
		private System.Windows.Forms.MenuItem readRegionMenuItem;
		private System.Windows.Forms.MenuItem verifyRegionMenuItem;
		private System.Windows.Forms.MenuItem writeRegionMenuItem;
		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.MenuItem separatorMenuItem;
		private System.Windows.Forms.MenuItem enumerateRegionMenuItem;
		private System.Windows.Forms.MenuItem refreshPortsMenuItem;
		private System.Windows.Forms.MenuItem disconnectMenuItem;
		private System.Windows.Forms.Button readRegionButton;
		private System.Windows.Forms.Button writeRegionButton;
		private System.Windows.Forms.Button verifyRegionButton;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		
		private RegionViewModel ViewModel { get; set; }
		
		private ConnectViewModel ConnectionViewModel { get; set; }
		
		public MainForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// Because the form is the synchronizing control, RegionViewModel's events reach
			// ViewModel_PropertyChanged on the UI thread even when raised from a pool thread.
			this.ViewModel = new RegionViewModel(this);
			this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
			this.ConnectionViewModel = new ConnectViewModel(this);
			// Both view models feed the same handler, which tells them apart by property name or,
			// for ErrorMessage, by sender.
			this.ConnectionViewModel.PropertyChanged += ViewModel_PropertyChanged;
			
			this.Load += Form_Load;
		}
		
		/// <summary>
		/// Busy state has no field of its own: it is read back from whether the Action menu is
		/// enabled.
		/// </summary>
		public bool IsBusy
		{
			get { return !actionMenuItem.Enabled; }
			set
			{
				bool enabled = !value;
				actionMenuItem.Enabled = enabled;

				// Each command's CanExecute is asked again on every change; for RegionViewModel's
				// commands it is false while busy or before a firmware signature is known.
				connectButton.Enabled = this.ConnectionViewModel.ConnectAction.CanExecute(null);
				disconnectMenuItem.Enabled = this.ConnectionViewModel.DisconnectAction.CanExecute(null);
				refreshPortsMenuItem.Enabled = this.ConnectionViewModel.EnumerateAction.CanExecute(null);
				readRegionButton.Enabled = this.ViewModel.ReadAction.CanExecute(null);
				verifyRegionButton.Enabled = this.ViewModel.VerifyAction.CanExecute(null);
				writeRegionButton.Enabled = this.ViewModel.WriteAction.CanExecute(null);
				
				if (value == true)
				{
					System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				}
				else
				{
					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}
			}
		}
		
		/// <summary>
		/// Sets the error message displayed to the operator
		/// </summary>
		private string ErrorMessage
		{
			set
			{
				messageLabel.ForeColor = System.Drawing.Color.Red;
				messageLabel.Text = value;
			}
		}
		
		/// <summary>
		/// Additional informational message displayed to the operator
		/// </summary>
		private string Message
		{
			set
			{
				messageLabel.ForeColor = System.Drawing.SystemColors.ControlText;
				messageLabel.Text = value;
			}
		}
		
		void Form_Load(object sender, EventArgs e)
		{
			using (SplashForm frm = new SplashForm())
			{
				// Any result other than OK closes the application without touching the reader.
				DialogResult result = frm.ShowDialog();
				if (result != System.Windows.Forms.DialogResult.OK)
				{
					Application.Exit();
					return;
				}
			}
			
			// RegionViewModel reads the region once IsConnectedChanged reports a connection and
			// matches it against RegionNames, so enumerating regions comes before connecting.
			System.Threading.ThreadPool.QueueUserWorkItem(
				state =>
				{
					this.ViewModel.EnumerateAction.Execute(null);
					this.ConnectionViewModel.EnumerateAction.Execute(null);
					this.ConnectionViewModel.ConnectAction.Execute(null);
				});
		}
		
		/// <summary>
		/// Every click handler below hands its command to Async instead of running it on the UI
		/// thread.
		/// </summary>
		void ReadRegionMenuItem_Click(object sender, EventArgs e)
		{
			Async(this.ViewModel.ReadAction);
		}

		void ReadRegionButton_Click(object sender, EventArgs e)
		{
			Async(this.ViewModel.ReadAction);
		}

		void EnumerateRegionMenuItem_Click(object sender, EventArgs e)
		{
			Async(this.ViewModel.EnumerateAction);
		}
		
		void VerifyRegionMenuItem_Click(object sender, EventArgs e)
		{
			Async(this.ViewModel.VerifyAction);
		}
		
		void VerifyRegionButton_Click(object sender, EventArgs e)
		{
			Async(this.ViewModel.VerifyAction);
		}
		
		void WriteRegionMenuItem_Click(object sender, EventArgs e)
		{
			Async(this.ViewModel.WriteAction);
		}
		
		void WriteRegionButton_Click(object sender, EventArgs e)
		{
			Async(this.ViewModel.WriteAction);
		}
		
		void ConnectButton_Click(object sender, EventArgs e)
		{
			Async(this.ConnectionViewModel.ConnectAction);
		}
		
		void RefreshPortsMenuItem_Click(object sender, EventArgs e)
		{
			Async(this.ConnectionViewModel.EnumerateAction);
		}
		
		void DisconnectMenuItem_Click(object sender, EventArgs e)
		{
			Async(this.ConnectionViewModel.DisconnectAction);
		}
		
		void AboutMenuItem_Click(object sender, EventArgs e)
		{
			Async(this.ViewModel.AboutAction);
		}
		
		void DevicesComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedValue is null when nothing is selected, for example while the list is being
			// rebound, so no selection is pushed then.
			object selectedValue = this.devicesComboBox.SelectedValue;
			if (selectedValue != null)
			{
				this.ConnectionViewModel.SelectedDeviceName = selectedValue.ToString();
			}
		}
		
		void RegionsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			object selectedValue = this.regionsComboBox.SelectedValue;
			if (selectedValue != null)
			{
				this.ViewModel.SelectedRegion = (RegionCountryCode)selectedValue;
			}
		}
		
		void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				
				// The form counts as busy while either view model is: region busy and connection
				// idle still gives true.
				case RegionViewModel.PropertyNameIsBusy:
					this.IsBusy = this.ViewModel.IsBusy || this.ConnectionViewModel.IsBusy;
					break;
					
				// Both models report under this name, so the sender decides which error text is
				// shown in red.
				case RegionViewModel.PropertyNameErrorMessage:
					if (object.ReferenceEquals(sender, this.ViewModel))
					{
						this.ErrorMessage = this.ViewModel.ErrorMessage;
					}
					else if (object.ReferenceEquals(sender, this.ConnectionViewModel))
					{
						this.ErrorMessage = this.ConnectionViewModel.ErrorMessage;
					}
					break;

				case ConnectViewModel.PropertyNameDeviceNames:
					this.devicesComboBox.DataSource = this.ConnectionViewModel.DeviceNames;
					break;

				case RegionViewModel.PropertyNameRegionNames:
					this.regionsComboBox.DataSource = this.ViewModel.RegionNames;
					break;

				case ConnectViewModel.PropertyNameSelectedDeviceName:
					// Only a differing value is written back, so a change that came from the combo
					// box itself does not reset it.
					if (this.ConnectionViewModel.SelectedDeviceName != (string)this.devicesComboBox.SelectedItem)
					{
						this.devicesComboBox.SelectedItem = this.ConnectionViewModel.SelectedDeviceName;
					}
					break;
					
				case RegionViewModel.PropertyNameSelectedRegion:
					if (!(this.ViewModel.SelectedRegion.Equals(this.regionsComboBox.SelectedItem)))
					{
						this.regionsComboBox.SelectedItem = this.ViewModel.SelectedRegion;
					}
					break;
						
				// Only RegionViewModel's messages reach the label; the sender is not checked.
				case RegionViewModel.PropertyNameMessage:
					this.Message = this.ViewModel.Message;
					break;
			}
		}

		static void Async(ICommand command)
		{
			// Execute fits the WaitCallback signature, so it runs on a pool thread with a null
			// parameter.
			System.Threading.ThreadPool.QueueUserWorkItem(command.Execute);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose, not from finalization.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.actionMenuItem = new System.Windows.Forms.MenuItem();
			this.aboutMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.readRegionMenuItem = new System.Windows.Forms.MenuItem();
			this.enumerateRegionMenuItem = new System.Windows.Forms.MenuItem();
			this.verifyRegionMenuItem = new System.Windows.Forms.MenuItem();
			this.writeRegionMenuItem = new System.Windows.Forms.MenuItem();
			this.separatorMenuItem = new System.Windows.Forms.MenuItem();
			this.refreshPortsMenuItem = new System.Windows.Forms.MenuItem();
			this.disconnectMenuItem = new System.Windows.Forms.MenuItem();
			this.devicesComboBox = new System.Windows.Forms.ComboBox();
			this.connectButton = new System.Windows.Forms.Button();
			this.regionsComboBox = new System.Windows.Forms.ComboBox();
			this.messageLabel = new System.Windows.Forms.Label();
			this.readRegionButton = new System.Windows.Forms.Button();
			this.writeRegionButton = new System.Windows.Forms.Button();
			this.verifyRegionButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// mainMenu1
			//
			this.mainMenu1.MenuItems.Add(this.actionMenuItem);
			//
			// actionMenuItem
			//
			this.actionMenuItem.MenuItems.Add(this.aboutMenuItem);
			this.actionMenuItem.MenuItems.Add(this.menuItem2);
			this.actionMenuItem.MenuItems.Add(this.readRegionMenuItem);
			this.actionMenuItem.MenuItems.Add(this.enumerateRegionMenuItem);
			this.actionMenuItem.MenuItems.Add(this.verifyRegionMenuItem);
			this.actionMenuItem.MenuItems.Add(this.writeRegionMenuItem);
			this.actionMenuItem.MenuItems.Add(this.separatorMenuItem);
			this.actionMenuItem.MenuItems.Add(this.refreshPortsMenuItem);
			this.actionMenuItem.MenuItems.Add(this.disconnectMenuItem);
			resources.ApplyResources(this.actionMenuItem, "actionMenuItem");
			//
			// aboutMenuItem
			//
			resources.ApplyResources(this.aboutMenuItem, "aboutMenuItem");
			this.aboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
			//
			// menuItem2
			//
			resources.ApplyResources(this.menuItem2, "menuItem2");
			//
			// readRegionMenuItem
			//
			resources.ApplyResources(this.readRegionMenuItem, "readRegionMenuItem");
			this.readRegionMenuItem.Click += new System.EventHandler(this.ReadRegionMenuItem_Click);
			//
			// enumerateRegionMenuItem
			//
			resources.ApplyResources(this.enumerateRegionMenuItem, "enumerateRegionMenuItem");
			this.enumerateRegionMenuItem.Click += new System.EventHandler(this.EnumerateRegionMenuItem_Click);
			//
			// verifyRegionMenuItem
			//
			resources.ApplyResources(this.verifyRegionMenuItem, "verifyRegionMenuItem");
			this.verifyRegionMenuItem.Click += new System.EventHandler(this.VerifyRegionMenuItem_Click);
			//
			// writeRegionMenuItem
			//
			resources.ApplyResources(this.writeRegionMenuItem, "writeRegionMenuItem");
			this.writeRegionMenuItem.Click += new System.EventHandler(this.WriteRegionMenuItem_Click);
			//
			// separatorMenuItem
			//
			resources.ApplyResources(this.separatorMenuItem, "separatorMenuItem");
			//
			// refreshPortsMenuItem
			//
			resources.ApplyResources(this.refreshPortsMenuItem, "refreshPortsMenuItem");
			this.refreshPortsMenuItem.Click += new System.EventHandler(this.RefreshPortsMenuItem_Click);
			//
			// disconnectMenuItem
			//
			resources.ApplyResources(this.disconnectMenuItem, "disconnectMenuItem");
			this.disconnectMenuItem.Click += new System.EventHandler(this.DisconnectMenuItem_Click);
			//
			// devicesComboBox
			//
			resources.ApplyResources(this.devicesComboBox, "devicesComboBox");
			this.devicesComboBox.Name = "devicesComboBox";
			this.devicesComboBox.SelectedIndexChanged += new System.EventHandler(this.DevicesComboBox_SelectedIndexChanged);
			//
			// connectButton
			//
			resources.ApplyResources(this.connectButton, "connectButton");
			this.connectButton.Name = "connectButton";
			this.connectButton.Click += new System.EventHandler(this.ConnectButton_Click);
			//
			// regionsComboBox
			//
			resources.ApplyResources(this.regionsComboBox, "regionsComboBox");
			this.regionsComboBox.Name = "regionsComboBox";
			this.regionsComboBox.SelectedIndexChanged += new System.EventHandler(this.RegionsComboBox_SelectedIndexChanged);
			//
			// messageLabel
			//
			resources.ApplyResources(this.messageLabel, "messageLabel");
			this.messageLabel.Name = "messageLabel";
			//
			// readRegionButton
			//
			resources.ApplyResources(this.readRegionButton, "readRegionButton");
			this.readRegionButton.Name = "readRegionButton";
			this.readRegionButton.Click += new System.EventHandler(this.ReadRegionButton_Click);
			//
			// writeRegionButton
			//
			resources.ApplyResources(this.writeRegionButton, "writeRegionButton");
			this.writeRegionButton.Name = "writeRegionButton";
			this.writeRegionButton.Click += new System.EventHandler(this.WriteRegionButton_Click);
			//
			// verifyRegionButton
			//
			resources.ApplyResources(this.verifyRegionButton, "verifyRegionButton");
			this.verifyRegionButton.Name = "verifyRegionButton";
			this.verifyRegionButton.Click += new System.EventHandler(this.VerifyRegionButton_Click);
			//
			// MainForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.verifyRegionButton);
			this.Controls.Add(this.writeRegionButton);
			this.Controls.Add(this.readRegionButton);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.regionsComboBox);
			this.Controls.Add(this.connectButton);
			this.Controls.Add(this.devicesComboBox);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.ResumeLayout(false);
		}
	}
}
