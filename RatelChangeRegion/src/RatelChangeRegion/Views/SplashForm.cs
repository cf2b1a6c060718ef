/*
 * Startup dialog that shows the application name, version, description and a red warning, with OK
 * and Cancel menu items that close it with the matching DialogResult. Layout and most texts come
 * from the form's resources. On Load, the name and version labels are replaced with values from a
 * SplashViewModel.
 */
namespace RatelChangeRegion.Views
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ViewModels;

    public class SplashForm : Form
    {
        private IContainer components;
        private MainMenu mainMenu1;
        private MenuItem cancelMenuItem;
        private Label warningTextLabel;
        private Label applicationNameLabel;
        private Label applicationVersionLabel;
        private Label applicationDescriptionLabel;
        private Label warningTitleLabel;
        private MenuItem okMenuItem;
        private PictureBox logoPictureBox;

        private SplashViewModel viewModel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.cancelMenuItem = new System.Windows.Forms.MenuItem();
            this.okMenuItem = new System.Windows.Forms.MenuItem();
            this.warningTextLabel = new System.Windows.Forms.Label();
            this.applicationNameLabel = new System.Windows.Forms.Label();
            this.applicationVersionLabel = new System.Windows.Forms.Label();
            this.applicationDescriptionLabel = new System.Windows.Forms.Label();
            this.warningTitleLabel = new System.Windows.Forms.Label();
            this.logoPictureBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // mainMenu1
            this.mainMenu1.MenuItems.Add(this.cancelMenuItem);
            this.mainMenu1.MenuItems.Add(this.okMenuItem);
            // cancelMenuItem
            resources.ApplyResources(this.cancelMenuItem, "cancelMenuItem");
            this.cancelMenuItem.Click += new System.EventHandler(this.CancelMenuItem_Click);
            // okMenuItem
            resources.ApplyResources(this.okMenuItem, "okMenuItem");
            this.okMenuItem.Click += new System.EventHandler(this.OkMenuItem_Click);
            // warningTextLabel
            this.warningTextLabel.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.warningTextLabel, "warningTextLabel");
            this.warningTextLabel.Name = "warningTextLabel";
            // applicationNameLabel
            resources.ApplyResources(this.applicationNameLabel, "applicationNameLabel");
            this.applicationNameLabel.Name = "applicationNameLabel";
            // applicationVersionLabel
            resources.ApplyResources(this.applicationVersionLabel, "applicationVersionLabel");
            this.applicationVersionLabel.Name = "applicationVersionLabel";
            // applicationDescriptionLabel
            resources.ApplyResources(this.applicationDescriptionLabel, "applicationDescriptionLabel");
            this.applicationDescriptionLabel.Name = "applicationDescriptionLabel";
            // warningTitleLabel
            this.warningTitleLabel.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.warningTitleLabel, "warningTitleLabel");
            this.warningTitleLabel.Name = "warningTitleLabel";
            // logoPictureBox
            resources.ApplyResources(this.logoPictureBox, "logoPictureBox");
            this.logoPictureBox.Name = "logoPictureBox";
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.logoPictureBox);
            this.Controls.Add(this.warningTitleLabel);
            this.Controls.Add(this.applicationDescriptionLabel);
            this.Controls.Add(this.applicationVersionLabel);
            this.Controls.Add(this.applicationNameLabel);
            this.Controls.Add(this.warningTextLabel);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.Load += new System.EventHandler(this.SplashForm_Load);
            this.ResumeLayout(false);
        }

        private SplashViewModel ViewModel
        {
            get
            {
                return this.viewModel;
            }
            set
            {
                this.viewModel = value;
            }
        }

        /// <summary>
        /// The controls are created first and the view model next, so both exist before Load reads
        /// them.
        /// </summary>
        public SplashForm() : base()
        {
            this.InitializeComponent();
            this.ViewModel = new SplashViewModel();
        }

        private void CancelMenuItem_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and returns this
            // value.
            this.DialogResult = DialogResult.Cancel;
        }

        private void SplashForm_Load(object sender, EventArgs e)
        {
            // Overwrites the resource texts with the view model's values.
            this.applicationNameLabel.Text = this.ViewModel.ApplicationName;
            this.applicationVersionLabel.Text = this.ViewModel.ApplicationVersionText;
        }

        private void OkMenuItem_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
    }
}
