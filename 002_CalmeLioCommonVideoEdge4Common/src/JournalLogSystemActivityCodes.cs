using System.Runtime.Serialization;
/// <summary>
/// CalmeLio.Common.VideoEdge4.Common
/// </summary>
namespace CalmeLio.Common.VideoEdge4.Common
{
    /// <summary>
    /// Journal log system activity codes for system messages
    /// </summary>
    [DataContract(Namespace="CalmeLio.Common.VideoEdge4.Common")]
    public enum JournalLogSystemActivityCodes
    {
        /// <summary>
        /// VideoEdge4 Client state unknown.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// VideoEdge4 Client start activity.
        /// </summary>
        [EnumMember]
        Started = 1,

        /// <summary>
        /// VideoEdge4 Client shutdown.
        /// </summary>
        [EnumMember]
        Shutdown = 2
    }
}
