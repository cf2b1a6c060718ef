namespace CombinedFirmwareLoader
{
    using System;

    /// <summary>
    /// Represents an error communicating with the download device.
    /// </summary>
    [Serializable]
	public class DownloadException : ApplicationException
	{
        /// <summary>
        /// Initializes a new instance of the DownloadException class.
        /// </summary>
        public DownloadException() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DownloadException class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DownloadException(string message) : base(message)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the DownloadException class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public DownloadException(string message, Exception inner) : base(message, inner)
        {
        }
	}
}
