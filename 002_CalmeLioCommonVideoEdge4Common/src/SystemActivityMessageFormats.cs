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
	 public enum SystemActivityMessageFormats
	{
		/// <summary>
		/// Unknown message.
		/// </summary>
		 Unknown,

		/// <summary>
		/// VideoEdge4 driver activity.
		/// </summary>
		[EnumMember]
		  DriverActivity = 5540,

	}

}
