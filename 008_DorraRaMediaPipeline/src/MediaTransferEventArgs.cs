/*
 * Reports the progress and outcome of a media transfer: source id, result code, file and system
 * names, percent done, start and estimated end times, and the video streams involved. The
 * constructor seeds the id, percentage and error with fixed starting values. The remaining fields
 * keep their type defaults until the raising code assigns them, and setters store values with no
 * validation.
 */
namespace DorraRa.MediaPipeline
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Contains event data for media transfer notifications
    /// </summary>
    public class MediaTransferEventArgs : EventArgs
    {
        #region Class Variables

        /// <summary>
        /// The cast builds an enum value from a raw integer, which C# allows whether or not a named
        /// member has that value.
        /// </summary>
        private const Pipeline.PipelineResult InitialError = (Pipeline.PipelineResult)(-9999);

        private int sourceId;
        private Pipeline.PipelineResult error;
        private string fileName;
        private string systemName;
        private int percentageComplete;
        /// <summary>
        /// The constructor does not set these, so both times read as DateTime.MinValue until
        /// assigned; fileName and systemName likewise start null.
        /// </summary>
        private DateTime transferStarted;
        private DateTime estimateEnd;

        /// <summary>
        /// Created with the instance and exposed without a setter, so it is never null and is
        /// shared by whoever holds this object.
        /// </summary>
        private Collection<VideoStreamStruct> videoStreams = new Collection<VideoStreamStruct>();
        
        #endregion Class Variables

        /// <summary>
        /// Initializes a new instance of the MediaTransferEventArgs class.
        /// </summary>
        public MediaTransferEventArgs()
        {
            this.sourceId = -1;
            // -1 marks a percentage not yet reported; the setter does not limit values to 0–100.
            this.percentageComplete = -1;
            // Without this, Error would start as the enum's zero value; starting from InitialError
            // gives a fixed value callers can compare against.
            this.error = InitialError;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the source ID associated with the media being transferred
        /// </summary>
        public int SourceId
        {
            get
            {
                return this.sourceId;
            }

            set
            {
                this.sourceId = value;
            }
        }

        /// <summary>
        /// Gets or sets the errors associated with the transfer process
        /// </summary>
        public Pipeline.PipelineResult Error
        {
            get
            {
                return this.error;
            }

            // Accepts any PipelineResult, including values cast from integers that match no named
            // member.
            set
            {
                this.error = value;
            }
        }

        /// <summary>
        /// Gets or sets the file name of the media being transferred
        /// </summary>
        public string FileName
        {
            get
            {
                return this.fileName;
            }

            set
            {
                this.fileName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the server system transferring the media
        /// </summary>
        public string SystemName
        {
            get
            {
                return this.systemName;
            }

            set
            {
                this.systemName = value;
            }
        }

        /// <summary>
        /// Gets or sets the percentage complete of the of the transfer process
        /// </summary>
        public int PercentageComplete
        {
            get
            {
                return this.percentageComplete;
            }

            set
            {
                this.percentageComplete = value;
            }
        }

        /// <summary>
        /// Gets or sets the time at which the transfer process was started
        /// </summary>
        public DateTime TransferStarted
        {
            get
            {
                return this.transferStarted;
            }

            set
            {
                this.transferStarted = value;
            }
        }

        /// <summary>
        /// Gets or sets the time at which the transfer process is estimated to end
        /// </summary>
        public DateTime EstimateEnd
        {
            get
            {
                return this.estimateEnd;
            }

            set
            {
                this.estimateEnd = value;
            }
        }

        /// <summary>
        /// Gets or sets the video streams in the media.
        /// </summary>
        /// <value>The video streams.</value>
        public Collection<VideoStreamStruct> VideoStreams { get { return this.videoStreams; } }  
        #endregion Properties
    }
}
