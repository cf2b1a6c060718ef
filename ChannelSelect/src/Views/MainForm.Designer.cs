namespace ChannelSelect.Views
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.MenuItem readMenuItem;
		private System.Windows.Forms.MenuItem updateMenuItem;
		private System.Windows.Forms.Label errorMessageLabel;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ListView channelsListView;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.readMenuItem = new System.Windows.Forms.MenuItem();
			this.updateMenuItem = new System.Windows.Forms.MenuItem();
			this.messageLabel = new System.Windows.Forms.Label();
			this.errorMessageLabel = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.channelsListView = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.readMenuItem);
			this.mainMenu.MenuItems.Add(this.updateMenuItem);
			// 
			// readMenuItem
			// 
			this.readMenuItem.Text = "Read";
			this.readMenuItem.Click += new System.EventHandler(this.ReadMenuItem_Click);
			// 
			// updateMenuItem
			// 
			this.updateMenuItem.Text = "Update";
			this.updateMenuItem.Click += new System.EventHandler(this.UpdateMenuItem_Click);
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new System.Drawing.Point(6, 296);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(468, 46);
			this.messageLabel.Text = "{message}";
			this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// errorMessageLabel
			// 
			this.errorMessageLabel.ForeColor = System.Drawing.Color.Red;
			this.errorMessageLabel.Location = new System.Drawing.Point(6, 342);
			this.errorMessageLabel.Name = "errorMessageLabel";
			this.errorMessageLabel.Size = new System.Drawing.Size(468, 140);
			this.errorMessageLabel.Text = "{message}";
			this.errorMessageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 486);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(480, 48);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// channelsListView
			// 
			this.channelsListView.CheckBoxes = true;
			listViewItem1.Text = "test";
			this.channelsListView.Items.Add(listViewItem1);
			this.channelsListView.Location = new System.Drawing.Point(6, 3);
			this.channelsListView.Name = "channelsListView";
			this.channelsListView.Size = new System.Drawing.Size(468, 275);
			this.channelsListView.TabIndex = 8;
			this.channelsListView.View = System.Windows.Forms.View.List;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(480, 536);
			this.Controls.Add(this.channelsListView);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.errorMessageLabel);
			this.Controls.Add(this.messageLabel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 52);
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.Text = "Channel Select";
			this.ResumeLayout(false);
		}
	}
}
