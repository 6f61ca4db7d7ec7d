/*
 * Registers the client component for the recorder's camera type. It hands out new editor and
 * viewer controls, with the attributes setting Max to four editors and eight viewers, declares
 * grid support and the owning recorder type, and maps camera status to icons. StateImage(string)
 * turns a journal state code string either into the alarm image or into a numeric state lookup.
 * StateImage(int, bool) then turns that numeric state into an image, trying the base component's
 * mapping first.
 */
using System;
using SoftwareHouse.CrossFire.Client.VideoClientComponents;
using System.Windows.Forms;
using CalmeLio.Common.VideoEdge4.Common;
using System.Drawing;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Common.VideoObjects;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using CalmeLio.Common.VideoEdge4.Objects;
using CalmeLio.Client.VideoEdge4.ClientComponent.Properties;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;

namespace CalmeLio.Client.VideoEdge4.ClientComponent
{
    [ClientComponent(typeof(VideoEdge4VideoCamera), DefaultVerb = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.EditExecutor")]
    public sealed class VideoEdge4VideoCameraClientComponent : VideoCameraClientComponentBase
    {
        #region Constructors

        public VideoEdge4VideoCameraClientComponent()
        {
        }

        #endregion

        #region UI Controls

        [ClientComponentEditUI(Max = ClientComponentMaxInstances.Four)]
        public Control ClientComponentEditUI
        {
            get
            {
                // Each get builds a new editor, so instances are never shared.
                return new VideoEdge4VideoCameraEditor();
            }
        }

        [ClientComponentViewUI(Max = ClientComponentMaxInstances.Eight)]
        public Control ClientComponentViewUI
        {
            get
            {
                return new VideoEdge4VideoCameraViewer();
            }
        }


        #endregion

        #region Overrides

        public override void RegisterExecutors()
        {
            // Keeps every base executor, unlike the recorder component, which removes the view
            // verbs.
            base.RegisterExecutors();
        }

        public override bool SupportGrid
        {
            get
            {
                return true;
            }
        }

        public override Type ServerType
        {
            get
            {
                return typeof(VideoEdge4VideoServer);
            }
        }

        public override Image StateImage(string stateCode)
        {
            // A user alarm or dry contact alarm beginning shows the alarm image. Their ends fall
            // back to numeric state 0, and any other code, including null, falls back to -1, both
            // through the single-argument StateImage.
            if (stateCode == JournalLogDeviceStateCodes.BeginUserAlarm.ToString())
            {
                return Resources.CameraAlarm;
            }
            else if (stateCode == JournalLogDeviceStateCodes.EndUserAlarm.ToString())
            {
                return this.StateImage(0);
            }
            else if (stateCode == JournalLogDeviceStateCodes.BeginDryContact.ToString())
            {
                return Resources.CameraAlarm;
            }
            else if (stateCode == JournalLogDeviceStateCodes.EndDryContact.ToString())
            {
                return this.StateImage(0);
            }
            return this.StateImage(-1);
        }

        /// <summary>
        /// Method that gets the image that represents the state of the object
        /// </summary>
        /// <param name="stateEnumValue">Enumeration value of the object state</param>
        /// <returns>
        /// Returns the image that is the visual representation of the object state
        /// </returns>
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            Image srcImage = null;

            // Check for custom states
            if (!defaults)
            {
                // With defaults false and exactly one selected camera, the camera's MonitorState
                // replaces the passed value. The base mapping is tried first, and any non-null
                // image from it is returned directly.
                if (DataObjects.Count == 1)
                {
                    VideoEdge4VideoCamera camera = DataObjects[0] as VideoEdge4VideoCamera;
                    if (camera != null)
                    {
                        stateEnumValue = (int)camera.MonitorState;
                    }
                }
                srcImage = base.StateImage(stateEnumValue, defaults);

                if (srcImage != null)
                {
                    return srcImage;
                }
            }
            // Default states
            if (srcImage == null || defaults)
            {
                // Reached when the base gave no image or defaults is true. Only the Alarm state
                // has a fallback, the base image for the "Alarm" code string; every other value
                // returns null.
                VideoCameraMonitorState state = (VideoCameraMonitorState)stateEnumValue;

                if (state == VideoCameraMonitorState.Alarm)
                {
                    return base.StateImage("Alarm");
                }
            }

            return null;
        }

        #endregion


    }
}
