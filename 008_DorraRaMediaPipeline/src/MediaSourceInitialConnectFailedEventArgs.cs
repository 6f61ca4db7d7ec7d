/*
 * Reports that a media source failed its first connection, giving its id and an integer error
 * code.
 */
namespace DorraRa.MediaPipeline
{
    using System;

    /// <summary>
    /// Contains information about a media source whose initial connection failed
    /// </summary>
    public class MediaSourceInitialConnectFailedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the MediaSourceInitialConnectFailedEventArgs class.
        /// </summary>
        public MediaSourceInitialConnectFailedEventArgs()
        {
            // SourceId starts at -1 as a not-set marker; ErrorCode's explicit 0 equals the int
            // default, so a zero code looks the same as an unassigned one.
            this.SourceId = -1;
            this.ErrorCode = 0;
        }

        /// <summary>
        /// Gets or sets the ID of the source that failed to connect
        /// </summary>
        public int SourceId { get; set; }

        /// <summary>
        /// Gets or sets the Error code of the failed source
        /// </summary>
        public int ErrorCode { get; set; }
    }
}
