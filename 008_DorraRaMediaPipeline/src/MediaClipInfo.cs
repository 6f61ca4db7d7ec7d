/*
 * Holds a clip's start and end times, their time zone strings and its video streams; the times
 * begin at a fixed default and the stream list exists from construction.
 */
namespace DorraRa.MediaPipeline
{
	using System;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Information about a media clip
	/// </summary>
	public class MediaClipInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MediaClipInfo"/> class.
		/// </summary>
		public MediaClipInfo()
		{
			// The DateTime built here has unspecified kind, so the implicit conversion to
			// DateTimeOffset gives it the local machine's offset rather than zero.
			this.StartTime = new DateTime(1970, 1, 1);
			this.EndTime = new DateTime(1970, 1, 1);
		}

		/// <summary>
		/// Gets or sets the start time of the clip
		/// </summary>
		/// <value>The start time of the clip</value>
		public DateTimeOffset StartTime { get; set; }

		/// <summary>
		/// Gets or sets the end time of the clip
		/// </summary>
		/// <value>The end time of the clip</value>
		public DateTimeOffset EndTime { get; set; }

		/// <summary>
		/// Gets or sets the start time zone of the clip.
		/// </summary>
		/// <value>The start time zone of the clip.</value>
		public string StartTimeZone { get; set; }

		/// <summary>
		/// Gets or sets the end time zone of the clip.
		/// </summary>
		/// <value>The end time zone of the clip.</value>
		public string EndTimeZone { get; set; }

		/// <summary>
		/// Gets the collection of video streams in the clip.
		/// </summary>
		/// <value>The video streams.</value>
		public Collection<VideoInfoStruct> VideoStreams { get { return this.videoStreams; } }

		/// <summary>
		/// Created once with the object and exposed without a setter, so the list is never null;
		/// callers add to it rather than replace it.
		/// </summary>
		private Collection<VideoInfoStruct> videoStreams = new Collection<VideoInfoStruct>();
	}
}
