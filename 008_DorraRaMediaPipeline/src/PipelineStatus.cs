/*
 * Encodes pipeline results as two codes, with Invalid at -1 and Success at 0.
 */
namespace DorraRa.MediaPipeline
{
    public enum PipelineStatus
    {
        Invalid = -1,
        /// <summary>
        /// Zero makes Success the default value of this enum.
        /// </summary>
        Success = 0,
    }
}
