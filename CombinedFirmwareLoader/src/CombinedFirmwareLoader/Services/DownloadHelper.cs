namespace CombinedFirmwareLoader.Services
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Helper functions.
    /// </summary>
    public static class DownloadHelper
    {
        /// <summary>
        /// Opens the food firmware embedded resource.
        /// </summary>
        /// <returns>A stream of the PFF file.</returns>
        public static Stream OpenFoodFirmwareStream()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (string name in assembly.GetManifestResourceNames())
            {
                // The first manifest name ending in this file name wins, compared
                // case-insensitively, so the namespace prefix of the resource does not matter.
                if (name.EndsWith("1138RL.PFF", StringComparison.OrdinalIgnoreCase))
                {
                    return assembly.GetManifestResourceStream(name);
                }
            }

            // Reached only when no embedded resource name matches.
            throw new DownloadException("FOOD Control firmware not found as embedded resource");
        }

        /// <summary>
        /// Determines whether the specified version is a food firmware version.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <returns><c>true</c> if the specified version is food firmware; otherwise, <c>false</c>.</returns>
        public static bool IsFoodFirmware(Version version)
        {
            // Matches any 240.13 version whatever its build and revision. Null counts as not FOOD.
            return (version != null) && (version.Major == 240) && (version.Minor == 13);
        }
        
        /// <summary>
        /// Path to 1st CFF file in current directory.
        /// </summary>
        /// <returns>Fully qualified path as string, or empty if none is found.</returns>
        public static string FirstDownloaderFile()
        {
            string result = string.Empty;
            try
            {
                // CodeBase gives the program's own folder, so the search does not depend on the
                // working directory.
                var programDirectory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
                var cffFiles = Directory.GetFiles(programDirectory, "*.cff");
                if (cffFiles.Length>0) {
                    // With several .cff files, the first entry returned by Directory.GetFiles is
                    // taken.
                    result = cffFiles[0];
                }
            }
            catch (IOException)
            {
                // Only IOException is caught; any other failure propagates to the caller.
                result = string.Empty;
            }
			return result;
        }
    }
}
