using System.Runtime.Serialization;
/// <summary>
/// CalmeLio.Common.VideoEdge4.Common
/// </summary>
namespace CalmeLio.Common.VideoEdge4.Common
{
    /// <summary>
    /// Journal log device state codes for device type messages.
    /// </summary>
    [DataContract(Namespace="CalmeLio.Common.VideoEdge4.Common")]
    public enum JournalLogDeviceStateCodes
    {
        /// <summary>
        /// Unknown device event.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// VideoEdge4 is overheating.
        /// </summary>
        [EnumMember]
        Overheating,

        /// <summary>
        /// VideoEdge4 device event code for begin dry contact.
        /// </summary>
        [EnumMember]
        BeginDryContact,

        /// <summary>
        /// VideoEdge4 device event code for end dry contact.
        /// </summary>
        [EnumMember]
        EndDryContact,

        /// <summary>
        /// VideoEdge4 device event code for begin user alarm.
        /// </summary>
        [EnumMember]
        BeginUserAlarm,

        /// <summary>
        /// VideoEdge4 device event code for end user alarm.
        /// </summary>
        [EnumMember]
        EndUserAlarm,

        /// <summary>
        /// VideoEdge4 recorder state normal.
        /// </summary>
        [EnumMember]
        RecorderStateNormal,

        /// <summary>
        /// VideoEdge4 storage status normal.
        /// </summary>
        [EnumMember]
        StorageStatusNormal,

        /// <summary>
        /// VideoEdge4 protection status none (fail to transmit).
        /// </summary>
        [EnumMember]
        ProtectionStatusNone,

        /// <summary>
        /// VideoEdge4 protection status normal (monitor).
        /// </summary>
        [EnumMember]
        ProtectionStatusMonitor
    }
}
