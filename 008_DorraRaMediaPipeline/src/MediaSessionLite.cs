/*
 * Holds one pane's stream details as plain settable properties with no logic: stream and audio
 * URLs, pane id, PTZ flag, audio capability, pane permissions, trick-play state and time-zone location.
 */
namespace DorraRa.MediaPipeline
{
    class MediaSessionLite
    {
        public string StreamUrl { get; set; } //url associated with pane
        public int PaneId { get; set; }//pane id
        public bool IsPtz { get; set; }//tells if this is a recorded client stream or PTZ
        public string AudioStreamUrl { get; set; }//url for secondary stream for audio
        public bool AudioAllowed { get; set; }//if audio allowed in settings
        public bool AudioEnabled { get; set; }//if the stream has audio
        public bool PtzAllowed { get; set; }//pane permissions
        public bool SetPtzAllowed { get; set; }
        public bool StreamingAllowed { get; set; }
        public MediaTrickState TrickPlayState { get; set; }//for seek time play state
        public string TimeZoneLocation { get; set; }//for pull back the time zone location
    }
}
