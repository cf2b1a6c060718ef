using CombinedFirmwareLoader.Entities;
using CombinedFirmwareLoader.Properties;

namespace CombinedFirmwareLoader.Services
{
    /// <summary>
    /// Extensions of the download context.
    /// </summary>
    public static class DownloadContextExtensions
    {
        /// <summary>
        /// Checks the cancelled property, which will throw an exception if cancelled.
        /// </summary>
        /// <param name="context">The download context.</param>
        public static void CheckCancelled(this IDownloadContext context)
        {
            if (context.IsCancelled)
            {
                // UserCancelledException derives from DownloadException, so callers that catch
                // DownloadException also catch a cancellation.
                throw new UserCancelledException();
            }
        }
    }
}
