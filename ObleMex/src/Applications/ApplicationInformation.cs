/*
 * Describes a program by its name, its version and a build time derived from that version. Create
 * reads the name and version from an assembly and turns the version's Build and Revision into a
 * time with BuildDateTimeFromVersion, and the instance then returns those three values unchanged.
 */
namespace ObleMex.Applications {
	using System;
	using System.Globalization;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	public class ApplicationInformation {
		private string name;
		private Version version;
		private DateTime buildTime;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ApplicationInformation Create() {
			// Describes the calling program; not inlining this method keeps the caller's frame.
			return Create(Assembly.GetCallingAssembly());
		}

		public static ApplicationInformation Create(Assembly assembly) {
			if (assembly == null) {
				throw new ArgumentNullException("assembly");
			}

			AssemblyName assemblyName = assembly.GetName();
			return new ApplicationInformation(assemblyName.Name, assemblyName.Version,
				BuildDateTimeFromVersion(assemblyName.Version));
		}

		/// <summary>
		/// Takes the values as given without checks, so a build time need not match the version.
		/// </summary>
		public ApplicationInformation(string name, Version version, DateTime buildTime) {
			this.name = name;
			this.version = version;
			this.buildTime = buildTime;
		}

		public string Name {
			get { return name; }
		}

		public Version Version {
			get { return version; }
		}

		/// <summary>
		/// A name "Tool" with version 1.2.100.1800 gives "Tool v1.2.100.1800", the same in every
		/// culture.
		/// </summary>
		public string NameWithVersion {
			get { return string.Format(CultureInfo.InvariantCulture, "{0} v{1}", Name, Version); }
		}

		public DateTime BuildTime {
			get { return buildTime; }
		}

		public static DateTime BuildDateTimeFromVersion(Version value) {
			try {
				// Build counts days from 2000-01-01 and Revision counts two-second steps, so Build
				// 100, Revision 1800 gives 2000-04-10 01:00:00. Out-of-range results return
				// DateTime.MinValue.
				return new DateTime(2000, 1, 1).AddDays(value.Build).AddSeconds(value.Revision * 2);
			} catch (ArgumentException) {
				return DateTime.MinValue;
			}
		}
	}
}
