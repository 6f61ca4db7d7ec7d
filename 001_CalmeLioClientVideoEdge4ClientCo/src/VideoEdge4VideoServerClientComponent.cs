/*
 * Registers the client component for the recorder object type. Each time the edit UI is requested
 * it supplies a new editor control. It keeps edit as the default verb while removing the view
 * verbs, names the camera type that belongs to a recorder, and maps recorder status to tree icons.
 * Status arrives either as a journal state code string, handled by StateImage(string), or as a
 * numeric monitor state, handled by StateImage(int, bool). The string overload falls back to a
 * numeric overload for any code it does not recognise.
 */
using System;
using CalmeLio.Common.VideoEdge4.Objects;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Client.VideoClientComponents;
using SoftwareHouse.CrossFire.Client.VideoActions;
using CalmeLio.Common.VideoEdge4.Common;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;
using CalmeLio.Client.VideoEdge4.ClientComponent;
using CalmeLio.Client.VideoEdge4.ClientComponent.Properties;
using System.Drawing;
using SoftwareHouse.CrossFire.Common.VideoObjects;
using SoftwareHouse.CrossFire.Common.Core;
namespace CalmeLio.Client.VideoEdge4.ClientComponent
{
    /// <summary>
    /// The attribute ties this component to VideoEdge4VideoServer and makes edit the default
    /// action, which matters because the view executors are removed in RegisterExecutors.
    /// </summary>
    [ClientComponent(typeof(VideoEdge4VideoServer), DefaultVerb = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.EditExecutor")]
    public sealed class VideoEdge4VideoServerClientComponent : VideoServerClientComponentBase
    {
        #region Constructors

        public VideoEdge4VideoServerClientComponent()
        {

        }
        #endregion
        #region UI Controls
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get
            {
                // A new editor is built on every get, so each caller receives its own control and
                // two reads never share one instance.
                return new VideoEdge4VideoServerEditor();
            }
        }
        #endregion

        #region Overrides

        public override void RegisterExecutors()
        {
            // The removals must follow base.RegisterExecutors, because the base call fills
            // Executors; removing first would leave the view verbs registered.
            base.RegisterExecutors();
            base.Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            base.Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            base.Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");
        }

        public override Type CameraType
        {
            get
            {
                // Reports VideoEdge4VideoCamera as the camera type paired with this recorder type.
                return typeof(VideoEdge4VideoCamera);
            }
        }
        /// <summary>
        /// use in main tree and monitor tree to check  the status of server and cameras.
        /// </summary>
        /// <param name="stateCode"></param>
        /// <returns></returns>
        public override Image StateImage(string stateCode)
        {
            // Four codes count as online: the literal "Online" and the recorder-state, storage-status and
            // protection-status monitor journal codes, compared by their enum names. Any other code,
            // including null, goes to the single-argument StateImage with -1.
            if (stateCode == "Online" || stateCode == JournalLogDeviceStateCodes.RecorderStateNormal.ToString() || stateCode == JournalLogDeviceStateCodes.StorageStatusNormal.ToString() || stateCode == JournalLogDeviceStateCodes.ProtectionStatusMonitor.ToString())
            {
                return Resources.VideoServerOnline;
            }

            return this.StateImage(-1);
        }

        /// <summary>
        /// Gets the composite container state.
        /// </summary>
        /// <param name="stateEnumValue">State enum value.</param>
        /// <returns></returns>
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            Image srcImage = null;

            // With defaults false and exactly one selected object that is a recorder, the caller's
            // value is replaced by the object's own state: Offline whenever Online is false,
            // otherwise its MonitorState. With several objects, none, or defaults true, the passed
            // value is used as given.
            if (!defaults && DataObjects.Count == 1)
            {
                VideoEdge4VideoServer server = DataObjects[0] as VideoEdge4VideoServer;
                if (server != null)
                {
                    if (server.Online == false)
                    {
                        stateEnumValue = (int)VideoEdge4VideoServerMonitorState.Offline;
                    }
                    else
                    {
                        stateEnumValue = (int)server.MonitorState;
                    }
                }
            }
            if (srcImage == null || defaults)
            {
                // Online, Offline and Unknown each map to a fixed resource image; any other value
                // falls out of the switch and the method returns null.
                switch ((VideoEdge4VideoServerMonitorState)stateEnumValue)
                {
                    case VideoEdge4VideoServerMonitorState.Online:
                        return Resources.VideoServerOnline;


                    case VideoEdge4VideoServerMonitorState.Offline:
                        return Resources.VideoServerOffline;

                    case VideoEdge4VideoServerMonitorState.Unknown:
                        return Resources.VideoServerMapsDefault;
                }
            }
            return null;
        }
        #endregion
    }
}
