namespace CombinedFirmwareLoader.Views
{
	partial class DownloaderForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem sendMenuItem;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem cancelMenuItem;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label fileCaptionLabel;
		private System.Windows.Forms.Label fileTitleLabel;
		private System.Windows.Forms.Label portCaptionLabel;
		private System.Windows.Forms.Label portNameLabel;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.Label errorMessageLabel;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The view model goes with the form; disposing it cancels a running send.
				this.ViewModel.Dispose();

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.sendMenuItem = new System.Windows.Forms.MenuItem();
			this.fileMenuItem = new System.Windows.Forms.MenuItem();
			this.cancelMenuItem = new System.Windows.Forms.MenuItem();
			this.titleLabel = new System.Windows.Forms.Label();
			this.fileCaptionLabel = new System.Windows.Forms.Label();
			this.fileTitleLabel = new System.Windows.Forms.Label();
			this.portCaptionLabel = new System.Windows.Forms.Label();
			this.portNameLabel = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.messageLabel = new System.Windows.Forms.Label();
			this.errorMessageLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.sendMenuItem);
			this.mainMenu.MenuItems.Add(this.fileMenuItem);
			this.mainMenu.MenuItems.Add(this.cancelMenuItem);
			// 
			// sendMenuItem
			// 
			this.sendMenuItem.Text = "Send";
			this.sendMenuItem.Click += new System.EventHandler(this.SendMenuItem_Click);
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.Enabled = false;
			this.fileMenuItem.Text = "File...";
			this.fileMenuItem.Click += new System.EventHandler(this.FileMenuItem_Click);
			// 
			// cancelMenuItem
			// 
			this.cancelMenuItem.Enabled = false;
			this.cancelMenuItem.Text = "Cancel";
			this.cancelMenuItem.Click += new System.EventHandler(this.CancelMenuItem_Click);
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.titleLabel.Location = new System.Drawing.Point(6, 6);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(468, 40);
			this.titleLabel.Text = "{title}";
			// 
			// fileCaptionLabel
			// 
			this.fileCaptionLabel.Location = new System.Drawing.Point(6, 52);
			this.fileCaptionLabel.Name = "fileCaptionLabel";
			this.fileCaptionLabel.Size = new System.Drawing.Size(60, 24);
			this.fileCaptionLabel.Text = "File:";
			// 
			// fileTitleLabel
			// 
			this.fileTitleLabel.Location = new System.Drawing.Point(66, 52);
			this.fileTitleLabel.Name = "fileTitleLabel";
			this.fileTitleLabel.Size = new System.Drawing.Size(408, 24);
			this.fileTitleLabel.Text = "{file}";
			// 
			// portCaptionLabel
			// 
			this.portCaptionLabel.Location = new System.Drawing.Point(6, 80);
			this.portCaptionLabel.Name = "portCaptionLabel";
			this.portCaptionLabel.Size = new System.Drawing.Size(60, 24);
			this.portCaptionLabel.Text = "Port:";
			// 
			// portNameLabel
			// 
			this.portNameLabel.Location = new System.Drawing.Point(66, 80);
			this.portNameLabel.Name = "portNameLabel";
			this.portNameLabel.Size = new System.Drawing.Size(408, 24);
			this.portNameLabel.Text = "{port}";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(6, 112);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(468, 24);
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new System.Drawing.Point(6, 144);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(468, 120);
			this.messageLabel.Text = "{message}";
			this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// errorMessageLabel
			// 
			this.errorMessageLabel.ForeColor = System.Drawing.Color.Red;
			this.errorMessageLabel.Location = new System.Drawing.Point(6, 270);
			this.errorMessageLabel.Name = "errorMessageLabel";
			this.errorMessageLabel.Size = new System.Drawing.Size(468, 120);
			this.errorMessageLabel.Text = "{message}";
			this.errorMessageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// DownloaderForm
			// 
			this.ClientSize = new System.Drawing.Size(480, 400);
			this.Controls.Add(this.errorMessageLabel);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.portNameLabel);
			this.Controls.Add(this.portCaptionLabel);
			this.Controls.Add(this.fileTitleLabel);
			this.Controls.Add(this.fileCaptionLabel);
			this.Controls.Add(this.titleLabel);
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "DownloaderForm";
			this.Text = "Combined Firmware Loader";
			this.ResumeLayout(false);
		}
	}
}
