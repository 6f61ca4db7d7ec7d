/*
 * Defines the stored server and camera types for a VideoEdge4 video platform, together with enums
 * for their monitor states. The server sets default ports and the NVR4 protocol before base
 * initialization, and checks its IP address when validated, turning any parse failure into a
 * DataServiceException marked as a data validation error. Each monitor state is computed on read
 * from other properties rather than stored: the server reports Offline or Online from Online and
 * VideoServerAlarm, and the camera reports Alarm when either alarm flag is set. Boolean properties
 * are read through the object's indexer, and a missing (null) value reads as false.
 */
using System;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;

using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Shared;
using SoftwareHouse.CrossFire.Common.VideoObjects;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using SoftwareHouse.CrossFire.Common.Core;
using u = SoftwareHouse.CrossFire.Common.Core.Utils;
using System.Resources;
using CalmeLio.Common.VideoEdge4.Objects.Properties;


namespace CalmeLio.Common.VideoEdge4.Objects
{
    #region Enums

    /// <summary>
    /// Video Monitor States
    /// </summary>
    [DataContract(Namespace = "CalmeLio.Common.VideoEdge4.Objects")]
    public enum VideoEdge4VideoServerMonitorState
    {   
        /// <summary> Item offline </summary>
        [EnumMember]
        Offline = 2,

        /// <summary> Item Online </summary>
        [EnumMember]
        Online = 1,

        /// <summary> Item Unknown </summary>
        [EnumMember]
        Unknown = 0
    }

    /// <summary>
    /// Monitor states for connected video channels
    /// </summary>
    [DataContract(Namespace = "CalmeLio.Common.VideoEdge4.Objects")]
    public enum VideoEdge4CameraMonitorState
    {
        /// <summary>
        /// Each member has an explicit number, so the stored and serialized values do not depend on
        /// the order in which members are declared.
        /// </summary>
        [EnumMember]
        Alarm = 2,

        [EnumMember]
        Commloss = 3,

        [EnumMember]
        Recording = 1,

        [EnumMember]
        Unknown = 0

    }

    #endregion
    #region VideoEdge4VideoServer

    [DataContract(Namespace = "CalmeLio.Common.VideoEdge4.Objects")]
    [ClassDescription(typeof(VideoEdge4VideoServer), "VideoEdge4VideoServerDescription")]
    [UserSelectable()]
    [PersistentClass("VideoEdge4VideoServer", false)]
    public class VideoEdge4VideoServer : VideoServer, INVR4VideoServer
    {
        #region Constructors

        /// <summary>
        /// Ports are assigned only to objects still in the New state, so values already stored on
        /// existing servers are never overwritten; the protocol is assigned on every
        /// initialization.
        /// </summary>
        protected override void Initialize(bool loadContainer)
        {
            if (State == ObjectState.New)
            {
                LivePort = 554;
                RemotePort = 80;
            }
            VideoProtocolEnum = VideoProtocolType.NVR4;
            // The base Initialize runs last, after the ports and protocol have been set.
            base.Initialize( loadContainer );
        }

        #endregion
        #region Properties

        [PersistentProperty( "Monitor", System.Data.DbType.Boolean, Nullable = true, IsIndex = false )]
        [UserSelectable()]
        [UserInterfaceProperty( ControlType = UserInterfaceProperty.ControlTypes.CheckBox, QuickSearch = true )]
        [ToolTipText( typeof( VideoEdge4VideoServer ), "VideoEdge4VideoServerMonitorToolTipText" )]
        public virtual bool Monitor
        {
            // A null stored value, for example on a record saved before this field existed, reads
            // as false instead of failing on the unboxing cast.
            get
            {
                object stored = this["Monitor"];

                if (stored == null)
                    return false;
                else
                    return (bool)stored;
            }
            set { this["Monitor"] = value; }
        }

        /// <summary>
        /// The cache attribute names the two properties that this state is computed from.
        /// </summary>
        [PropertyCacheEnabled("Online, VideoServerAlarm")]
        [MonitorState()]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        [ToolTipText(typeof(VideoEdge4VideoServer), "VideoEdge4VideoServerMonitorStateToolTipText")]
        public VideoEdge4VideoServerMonitorState VE4ServerMonitorState
        {
            get
            {
                // Both conditions must hold to report Offline; for example, Online false with
                // alarm OLCR still reports Online, and so does Online true with any alarm.
                if (Online == false && VideoServerAlarm != VideoServerAlarm.OLCR)
                {
                    return VideoEdge4VideoServerMonitorState.Offline;
                }
                else
                {
                    // Unknown is never returned here, so the result is always either Offline or
                    // Online.
                    return VideoEdge4VideoServerMonitorState.Online;
                }
            }
        }

        

        #endregion
        #region Public Methods

        /// <summary>
        /// The host runs this before it saves the server.
        /// </summary>
        protected override void Validate() { ValidateIPAddress(); }

        /// <summary>
        /// Validates IP Address
        /// </summary>
        /// <exception cref="DataServiceException">Blank, null or incorrect IP Address entered</exception>
        private void ValidateIPAddress()
        {
            // Validate IP Address
            if (string.IsNullOrEmpty(IPAddress) == true)
            {
                // The exception carries a message key and the base VideoServer type rather than
                // this subclass.
                DataServiceException ex = new DataServiceException("IPAddressCannotBeEmpty", typeof(VideoServer));
                ex.ReasonCode = DataServiceLayerExceptionCode.DataValidation;
                throw ex;
            }

            // IPAddress.Parse accepts IPv6 text as well as IPv4; null and empty values were
            // already rejected above, so only badly formed text reaches these catch blocks.
            try
            {
                // Use the .Net IPAddress validation to confirm that the IP Address is a valid iP Address
                System.Net.IPAddress.Parse(IPAddress);
            }
            catch (FormatException e)
            {
                DataServiceException ex = new DataServiceException("IPAddressNotValid", typeof(VideoServer));
                ex.ReasonCode = DataServiceLayerExceptionCode.DataValidation;
                throw ex;
            }
            catch (Exception ex)
            {
                // Any exception other than FormatException is also reported as an invalid address
                // with the same reason code, so callers only ever see a DataServiceException from
                // this check.
                DataServiceException dx = new DataServiceException("IPAddressNotValid", typeof(VideoServer));
                dx.ReasonCode = DataServiceLayerExceptionCode.DataValidation;
                throw dx;
            }

        }


        #endregion
    }

    #endregion
    #region VideoEdge4VideoCamera

    [PersistentClass( "VideoEdge4VideoCamera", false )]
    [UserSelectable()]
    [DataContract(Namespace = "CalmeLio.Common.VideoEdge4.Objects")]
    [ClassDescription(typeof(VideoEdge4VideoCamera), "VideoEdge4VideoCameraDescription")]
    public class VideoEdge4VideoCamera : VideoCamera, INVR4VideoCamera
    {
        #region Constructors

        /// <summary>
        /// totalCameras is set before base.Initialize, so the base initialization sees the value
        /// 1000.
        /// </summary>
        protected override void Initialize( bool loadContainer )
        {
            totalCameras = 1000;
            base.Initialize( loadContainer );
        }

        #endregion
        #region Properties

        /// <summary>
        /// Declared with new, this property hides the base MonitorState, so a caller holding a
        /// VideoCamera reference gets the base value, which ignores both alarm flags.
        /// </summary>
        [PropertyCacheEnabled("DryContact, UserAlarm")]
        [MonitorState()]
        [NoAuditDetail(NoAuditDetailAttributeOptions.All)]
        [ToolTipText(typeof(VideoEdge4VideoCamera), "VideoEdge4VideoCameraMonitorStateToolTipText")]
        public new VideoCameraMonitorState MonitorState
        {
            get
            {
                // Both flags lead to Alarm, so the order of these checks does not change the
                // result; for example, DryContact false and UserAlarm true still gives Alarm.
                if (DryContact == true)
                {
                    return VideoCameraMonitorState.Alarm;
                }
                else if (UserAlarm == true)
                {
                    return VideoCameraMonitorState.Alarm;
                }
                
                //Returns current Monitor State if neither of the above are true.
                return base.MonitorState;
            }
        }


        /// <summary>
        /// A null stored value reads as false here, matching the default false given in the
        /// attribute.
        /// </summary>
        [PersistentProperty("DryContact", System.Data.DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
        [UserInterfaceProperty(ControlType = UserInterfaceProperty.ControlTypes.CheckBox, QuickSearch = true)]
        [UserSelectable()]
        [ToolTipText(typeof(VideoEdge4VideoCamera), "VideoEdge4VideoCameraDryContactToolTipText")]
        public virtual bool DryContact
        {
            get
            {
                object stored = this["DryContact"];

                if (stored == null)
                    return false;
                else
                    return (bool)stored;
            }
            set { this["DryContact"] = value; }
        }

        /// <summary>
        /// UserAlarm follows the same null-as-false rule as DryContact, and either flag alone is
        /// enough to raise the Alarm state.
        /// </summary>
        [PersistentProperty("UserAlarm", System.Data.DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
        [UserInterfaceProperty(ControlType = UserInterfaceProperty.ControlTypes.CheckBox, QuickSearch = true)]
        [UserSelectable()]
        [ToolTipText(typeof(VideoEdge4VideoCamera), "VideoEdge4VideoCameraUserAlarmToolTipText")]
        public virtual bool UserAlarm
        {
            get
            {
                object stored = this["UserAlarm"];

                if (stored == null)
                    return false;
                else
                    return (bool)stored;
            }
            set { this["UserAlarm"] = value; }
        }

        #endregion

    }

    #endregion
}
