/*
 * Carries one clip found by a search: the search id, the clip's start and end times as strings,
 * and the camera index, all fixed at construction.
 */
using System;

namespace CybeRix.CSharpWrapper.VideoSearch.Arguments
{
    public class ClipFoundEventArgs : EventArgs
    {
        public ClipFoundEventArgs(int searchId, String utcStartDateTime, String utcEndDateTime, int cameraIndex)
        {
            this.SearchId           = searchId;
            this.UtcStartDateTime   = utcStartDateTime;
            this.UtcEndDateTime     = utcEndDateTime;
            this.CameraIndex        = cameraIndex;
        }

        public int      SearchId            { get; private set; }
        /// <summary>
        /// Kept as text. The manager passes the native callback's strings through unchanged.
        /// </summary>
        public String   UtcStartDateTime    { get; private set; }
        public String   UtcEndDateTime      { get; private set; }
        public int      CameraIndex         { get; private set; }
    }
}
