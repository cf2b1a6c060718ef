using System;
using CombinedFirmwareLoader.Properties;

namespace CombinedFirmwareLoader.Services
{
    /// <summary>
    /// Represents the user cancelling the download.
    /// </summary>
    [Serializable]
	public class UserCancelledException : DownloadException 
	{
        /// <summary>
        /// Initializes a new instance of the UserCancelledException class.
        /// </summary>
        public UserCancelledException() : base(Resources.ErrorUserCancelledOperation)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UserCancelledException class.
        /// </summary>
        /// <param name="message">The message.</param>
        public UserCancelledException(string message) : base(message)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the UserCancelledException class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public UserCancelledException(string message, Exception inner) : base(message, inner)
        {
        }
	}
}
