/*
 * Carries the outcome of a media pipeline action to event handlers: the affected pane, success or
 * failure, a numeric status, an error string, whether trick play failed, and a Handled flag that
 * handlers may set. Every property is a plain read/write with no checks, so values are whatever
 * the raising code assigned.
 */
namespace DorraRa.MediaPipeline
{
    using System;

    /// <summary>
    /// This class provides information about the result of the media pipeline action
    /// </summary>
	public class MediaPipelineEventArgs : EventArgs
	{
        #region Class Variables

        /// <summary>
        /// Only the constructor gives these fields starting values; result and trick are left to
        /// start false.
        /// </summary>
        private int paneId;
        private bool result;
        private int statusCode;
        private string errorCode;
        private bool trick;

		#endregion Class Variables

		/// <summary>
		/// Initializes a new instance of the <see cref="MediaPipelineEventArgs"/> class.
		/// </summary>
		public MediaPipelineEventArgs()
		{
			// PaneId and StatusCode start at -1 and ErrorCode at an empty string, so a handler can
			// tell unset values from zero; ErrorCode can still become null if a caller assigns
			// null.
			this.paneId = -1;
			this.statusCode = -1;
			this.errorCode = string.Empty;
			// Every subscriber receives this same instance, so a handler that sets Handled makes
			// that visible to handlers invoked after it.
			this.Handled = false;
		}

		#region Properties

        /// <summary>
        /// Gets or sets the video output pane id.
        /// </summary>
        /// <value>Returns the id of the Video output affected by this callback</value>
        public int PaneId
        {
            get
            {
                return this.paneId;
            }

            // Any integer is stored as given, including negatives other than the -1 starting
            // value.
            set
            {
                this.paneId = value;
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether thea action succeeded.
		/// </summary>
		/// <value>Returns the result of the action that sent 
		/// this callback, true for success, false for failure</value>
        public bool Result
        {
            get
            {
                return this.result;
            }

            set
            {
                this.result = value;
            }
        }

        /// <summary>
        /// Gets or sets the the status code returned by the pipeline.
        /// </summary>
        /// <value>The status code provided by the pipeline </value> 
        public int StatusCode
        {
            get
            {
                return this.statusCode;
            }

            set
            {
                this.statusCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the error string from the client/server.
        /// </summary>
        /// <value>Returns the error response from the server/client</value>
        public string ErrorCode
        {
            get
            {
                return this.errorCode;
            }

            set
            {
                this.errorCode = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether if trick play failed.
        /// </summary>
        /// <value>Whether the event is caused by a trick play failure</value>
        public bool TrickPlayError
        {
            get
            {
                return this.trick;
            }

            set
            {
                this.trick = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the specified event arg object was handled.
        /// </summary>
        /// <value>A value indicating whether or not the event was handled</value>
        public bool Handled { get; set; }

        #endregion Properties  
    }
}
