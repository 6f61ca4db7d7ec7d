using System.Runtime.Serialization;
/// <summary>
/// CalmeLio.Common.VideoEdge4.Common
/// </summary>
namespace CalmeLio.Common.VideoEdge4.Common
{
    /// <summary>
    /// VideoEdge4 system error tags replaced to create a friendly message for system error messages.
    /// </summary>
    [DataContract(Namespace="CalmeLio.Common.VideoEdge4.Common")]
    public enum SystemErrorMessageFormats
    {
        /// <summary>
        /// Unknown message.
        /// </summary>
        Unknown,

        /// <summary>
        /// VideoEdge4 driver activity.
        /// </summary>
        [EnumMember]
        DriverError = 5540,

    }
}
