/*
 * Holds a stream's name, numeric id and audio flag as a value. Two instances are equal only when
 * all three fields match. The hash uses only the id, so equal values always hash alike.
 */
using log4net;
using System;

namespace DorraRa.MediaPipeline
{
    public struct VideoInfoStruct
    {
        public string Name { get; set; }
        public uint StreamId { get; set; }
        public bool HasAudio { get; set; }

        #region equals
        public static bool operator ==(VideoInfoStruct leftHandSide, VideoInfoStruct rightHandSide)
        {
            bool returnValue = false;

            if (leftHandSide.HasAudio == rightHandSide.HasAudio &&
                leftHandSide.StreamId == rightHandSide.StreamId &&
                leftHandSide.Name == rightHandSide.Name)
            {
                returnValue = true;
            }

            return returnValue;
        }

        public static bool operator !=(VideoInfoStruct leftHandSide, VideoInfoStruct rightHandSide)
        {
            return (!(leftHandSide == rightHandSide));
        }

        public override bool Equals(System.Object obj)
        {
            // The is test makes null or any other type return false before the unbox.
            return (obj is VideoInfoStruct && this == (VideoInfoStruct)obj);
        }

        public override int GetHashCode()
        {
            return (int)StreamId;
        }
        #endregion
    }
}
