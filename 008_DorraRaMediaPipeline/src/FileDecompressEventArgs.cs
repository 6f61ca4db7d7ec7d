namespace DorraRa.MediaPipeline
{
	using System;

	/// <summary>
    /// This class contains event data for status of file decompression
    /// </summary>
    public class FileDecompressEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the percent complete.
		/// </summary>
		/// <value>The percentage that represents the status of the decompression</value>
		public int PercentageComplete { get; set; }

		/// <summary>
		/// Gets or sets the status of the result of the operation.
		/// </summary>
		/// <value>The status of the decompression</value>
        public Pipeline.PipelineResult Status { get; set; }

		/// <summary>
		/// Gets or sets the source.
		/// </summary>
		/// <value>The source.</value>
		public string Source { get; set; }

		/// <summary>
		/// Gets or sets the destination.
		/// </summary>
		/// <value>The destination.</value>
		public string Destination { get; set; }
	}
}
