/*
 * Names five states for a media trick, None through Fail.
 */
namespace DorraRa.MediaPipeline
{
    public enum MediaTrickState
    {
        /// <summary>
        /// Listed first, so it has value 0 and is the enum's default.
        /// </summary>
        None,
        Selected,
        Pending,
        Active,
        Fail,
    }
}
