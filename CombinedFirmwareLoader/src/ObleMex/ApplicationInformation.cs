namespace ObleMex
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Defines application information like product name and build
    /// </summary>
    public class ApplicationInformation
    {
        /// <summary>
        /// Fields are set only by the constructor, so an instance never changes.
        /// </summary>
        private string name;
        private Version version;
        private DateTime buildTime;

        /// <summary>
        /// Initializes a new instance of the ApplicationInformation class.
        /// </summary>
        /// <param name="name">The application's name.</param>
        /// <param name="version">The application's version.</param>
        /// <param name="buildTime">The application's build time.</param>
        public ApplicationInformation(string name, Version version, DateTime buildTime)
        {
            this.name = name;
            this.version = version;
            this.buildTime = buildTime;
        }

        /// <summary>
        /// Gets the Product Name
        /// </summary>
        /// <value>The application's name.</value>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets the Product Version
        /// </summary>
        /// <value>The application's version.</value>
        public Version Version
        {
            get { return version; }
        }

        /// <summary>
        /// Gets the application's name and version.
        /// </summary>
        public string NameWithVersion
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} v{1}", this.Name, this.Version);
            }
        }

        /// <summary>
        /// Gets the Product Built
        /// </summary>
        /// <value>The application's build time.</value>
        public DateTime BuildTime
        {
            get { return buildTime; }
        }

        /// <summary>
        /// Create an ApplicationInformation for the current application
        /// </summary>
        /// <returns>Application information for the current assembly.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ApplicationInformation Create()
        {
            // GetCallingAssembly returns the calling application's assembly; not inlining this
            // method keeps the caller's frame.
            return Create(Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// Create an ApplicationInformation for the current application
        /// </summary>
        /// <param name="assembly">The assembly to retrieve information about.</param>
        /// <returns>Application information for the current assembly.</returns>
        public static ApplicationInformation Create(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            // The build time is derived from the version numbers, not read from the file.
            AssemblyName assemblyName = assembly.GetName();
            return new ApplicationInformation(
                assemblyName.Name,
                assemblyName.Version,
                BuildDateTimeFromVersion(assemblyName.Version));
        }

        /// <summary>
        /// Determine the Build Date and Time of the assembly
        /// </summary>
        /// <param name="value">The version of interest.</param>
        /// <returns>The build date and time of the version</returns>
        public static DateTime BuildDateTimeFromVersion(Version value)
        {
            DateTime date;
            try
            {
                // Build counts days from the base date, and Revision counts 2-second steps. For
                // example, Build 100 and Revision 1800 give 100 days plus 3600 s, one hour past
                // midnight. Value must not be null.
                date = new DateTime(2000, 1, 1).AddDays(value.Build).AddSeconds(value.Revision * 2);
            }
            catch (ArgumentException)
            {
                // Results out of DateTime's range raise ArgumentOutOfRangeException, an
                // ArgumentException, and fall back to MinValue instead of throwing.
                date = DateTime.MinValue;
            }

            return date;
        }
    }
}
