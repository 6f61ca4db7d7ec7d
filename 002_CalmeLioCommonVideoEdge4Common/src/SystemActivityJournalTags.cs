using System.Runtime.Serialization;

/// <summary>
/// CalmeLio.Common.VideoEdge4.Common
/// </summary>
namespace CalmeLio.Common.VideoEdge4.Common
{

	/// <summary>
	/// Uniquely identifies the combination of object tags for defining journal log messages for system event activity.
	/// </summary>
	[DataContract(Namespace="CalmeLio.Common.VideoEdge4.Common")]
	 public enum SystemActivityJournalTags

	{
		/// <summary>
		/// [Codification] Activity code.
		/// </summary>
		[EnumMember]
		ActivityCode,
	}

}
