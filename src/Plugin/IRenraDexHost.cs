using System;
using System.Collections.Specialized;

namespace WelsaRio.Plugin
{
    /// <summary>
    /// This is the interface that the host exposes to plugins.
    /// </summary>
    public interface IRenraDexHost
    {
        /// <summary>
        /// Writes a message to the RenraDexHost logger.
        /// </summary>
        /// <param name="message">The message that will be added to the log.</param>
        void LogMessage(string message);

        /// <summary>
        /// Gets the maximum suggested total combined simultaneous download bit rate in bytes/second. Values less than
        /// or equal to zero will be interpreted as unlimited.
        /// Plugins should use this to throttle downloads if possible.
        /// </summary>
        double MaximumAllowedBitrate { get; }

        /// <summary>
        /// A collection of properties of the host environment, including:
        /// * DataDirectory: Gets the absolute path to the folder where data for RenraDex should be stored.
        /// * LogFileLocation: Gets the absolute path to the log file.
        /// * Version: Gets the version of the RenraDex product.
        /// </summary>
        NameValueCollection Properties { get; }
    }
}
