namespace RatelChangeRegion.Services
{
    using System;

    /// <summary>
    /// Represents an exception encountered by a Service.
    /// </summary>
    [Serializable]
    public class ServiceException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the ServiceException class.
        /// </summary>
        public ServiceException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ServiceException class.
        /// </summary>
        /// <param name="message">An error message.</param>
        public ServiceException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ServiceException class.
        /// </summary>
        /// <param name="message">An error message.</param>
        /// <param name="inner">An inner exception.</param>
        public ServiceException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
