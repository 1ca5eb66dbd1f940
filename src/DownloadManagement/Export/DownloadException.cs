using System;

namespace torneTec.HostCoreServer.DownloadManagement
{
    /// <summary>
    /// The <c>DownloadException</c> exception indicates that an error occurred while calling 
    /// <see cref="IDownloadManager"/> methods.
    /// </summary>
    [Serializable]
    public class DownloadException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadException"/> class.
        /// </summary>
        public DownloadException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadException"/> class with
        /// the specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public DownloadException(string message)
            : base(message)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadException"/> class. with
        /// the specified error message and inner exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the <c>DownloadException</c>.</param>
        public DownloadException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadException"/> class. Serialized data is indicated.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
        protected DownloadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
