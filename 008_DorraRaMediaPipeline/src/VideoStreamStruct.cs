/*
 * Pairs a stream id with an audio flag. Two instances are equal only when both fields match, and
 * the hash is the id alone, so equal values always hash alike.
 */
using log4net;
using System;

namespace DorraRa.MediaPipeline
{
    public struct VideoStreamStruct
    {
        public uint StreamId { get; set; }
        public bool HasAudio { get; set; }

        #region equals
        public static bool operator ==(VideoStreamStruct leftHandSide, VideoStreamStruct rightHandSide)
        {
            bool returnValue = false;

            if (leftHandSide.HasAudio == rightHandSide.HasAudio &&
                leftHandSide.StreamId == rightHandSide.StreamId)
            {
                returnValue = true;
            }

            return returnValue;
        }

        public static bool operator !=(VideoStreamStruct leftHandSide, VideoStreamStruct rightHandSide)
        {
            return (!(leftHandSide == rightHandSide));
        }

        public override bool Equals(System.Object obj)
        {
            // A boxed VideoInfoStruct never equals this, even when its id and audio flag match.
            return (obj is VideoStreamStruct && this == (VideoStreamStruct)obj);
        }

        public override int GetHashCode()
        {
            return (int)StreamId;
        }
        #endregion
    }
}
