using System.Runtime.Serialization;
/// <summary>
/// CalmeLio.Common.VideoEdge4.Common
/// </summary>
namespace CalmeLio.Common.VideoEdge4.Common
{
    /// <summary>
    /// Journal log error codes for system error messages.
    /// </summary>
    [DataContract(Namespace="CalmeLio.Common.VideoEdge4.Common")]
    public enum JournalLogSystemErrorCodes
    {
        /// <summary>
        /// VideoEdge4 Client unknown error start activity.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// VideoEdge4 Client start activity.
        /// </summary>
        [EnumMember]
        Start = 1,

        /// <summary>
        /// VideoEdge4 Client shutdown.
        /// </summary>
        [EnumMember]
        Shutdown = 2
    }
}
