using System.Runtime.Serialization;
/// <summary>
/// CalmeLio.Common.VideoEdge4.Common
/// </summary>
namespace CalmeLio.Common.VideoEdge4.Common
{

	/// <summary>
	/// Must match the resource format strings.
	/// </summary>
	[DataContract(Namespace="CalmeLio.Common.VideoEdge4.Common")]
	public enum DeviceActivityMessageFormats
	{

		/// <summary>
		/// VE4 Device has recorded an begin dry contact activity.
		/// </summary>
		[EnumMember]
		BeginDryContact,
		/// <summary>
		/// VE4 Device has recorded an end dry contact activity.
		/// </summary>
		[EnumMember]
		EndDryContact,
		/// <summary>
		/// VE4 Device has recorded a user alarm activity.
		/// </summary>
		[EnumMember]
		BeginUserAlarm,
		/// <summary>
		/// VE4 Device has recorded an end user alarm activity.
		/// </summary>
		[EnumMember]
		EndUserAlarm,
		/// <summary>
		/// VE4 device recorder state normal.
		/// </summary>
		[EnumMember]
		RecorderStateNormal,
		/// <summary>
		/// VE4 device storage status normal.
		/// </summary>
		[EnumMember]
		StorageStatusNormal,
		/// <summary>
		/// VE4 device protection status fail to transmit.
		/// </summary>
		[EnumMember]
		ProtectionStatusNone,
		/// <summary>
		/// VE4 device protection status normal.
		/// </summary>
		[EnumMember]
		ProtectionStatusMonitor,
	}

}
