namespace RatelChangeRegion.ViewModels
{
    using System.Reflection;

    /// <summary>
    /// View model for displaying splash screen data.
    /// </summary>
    public class SplashViewModel
    {
        /// <summary>
        /// Backing field for the ApplicationName property.
        /// </summary>
        private string applicationName;

        /// <summary>
        /// Backing field for the ApplicationVersionText property.
        /// </summary>
        private string applicationVersionText;

        /// <summary>
        /// Initializes a new instance of the SplashViewModel class.
        /// </summary>
        public SplashViewModel()
        {
            // Name and version are read once, at construction.
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            this.ApplicationName = name.Name;
            this.ApplicationVersionText = "v" + name.Version.ToString();
        }

        /// <summary>
        /// Gets or sets the name of the currently executing assembly.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return this.applicationName;
            }

            // Plain setters with no change notification, so a view reads these values once.
            set
            {
                this.applicationName = value;
            }
        }

        /// <summary>
        /// Gets or sets the formatted version string of the currently
        /// executing assembly.
        /// </summary>
        public string ApplicationVersionText
        {
            get
            {
                return this.applicationVersionText;
            }

            set
            {
                this.applicationVersionText = value;
            }
        }
    }
}
