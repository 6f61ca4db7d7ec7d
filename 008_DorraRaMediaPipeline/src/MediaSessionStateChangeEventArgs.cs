/*
 * Describes a media session changing state, giving the session id, a pane id and the new source
 * state. The constructor seeds both ids with -1 and the state with Unknown, so unassigned fields
 * can be recognised.
 */
namespace DorraRa.MediaPipeline
{
    using System;

    /// <summary>
    /// Contains media session state change information
    /// </summary>
    public class MediaSessionStateChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the MediaSessionStateChangeEventArgs class.
        /// </summary>
        public MediaSessionStateChangeEventArgs()
        {
            this.SessionId = -1;
            this.PaneId = -1;
            // All three properties have public setters, so the raising code overwrites these
            // defaults freely.
            this.SourceState = MediaSourceState.Unknown;
        }

        /// <summary>
        /// Gets or sets the session ID that changed state
        /// </summary>
        public int SessionId { get; set; }

        /// <summary>
        /// Gets or sets the VoutIndex value
        /// </summary>
        public int PaneId { get; set; }

        /// <summary>
        /// Gets or sets the state of the media session
        /// </summary>
        public MediaSourceState SourceState { get; set; }
    }
}
