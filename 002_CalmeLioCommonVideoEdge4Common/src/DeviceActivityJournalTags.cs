using System.Runtime.Serialization;

/// CalmeLio.Common.VideoEdge4.Common
namespace CalmeLio.Common.VideoEdge4.Common
{

	/// <summary>
	/// Uniquely identifies the combination of object tags for defining journal log messages for VideoEdge4 subsystems (devices).
	/// </summary>
	[DataContract(Namespace="CalmeLio.Common.VideoEdge4.Common")]
	public enum DeviceActivityJournalTags
	{
		/// <summary>
		/// [Codification] Device state code
		/// </summary>
		[EnumMember]
		DeviceStateCode,

		/// <summary>
		/// [Codification] Activity code.
		/// </summary>
		[EnumMember]
		ActivityCode,

		/// <summary>
		/// [Codification] Action code.
		/// </summary>
		[EnumMember]
		ActionCode
	}

}
