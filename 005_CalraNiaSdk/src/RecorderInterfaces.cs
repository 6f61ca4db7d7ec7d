/*
 * Declares the recorder's main COM interface IRecorder, the IRecorderInfo snapshot it returns, the
 * recorder-status and storage-status event arguments, two key/value pair interfaces and a LiveTool
 * enumeration. IRecorder methods return a ResultCode and deliver their data through out
 * parameters, while a failing HRESULT is raised by the wrapper as an exception, so callers deal
 * with both. GetInterface reaches further interfaces by name. GetRecorderInfo hands back one
 * IRecorderInfo whose getters cover many values the separate IRecorder getters also report.
 */
namespace CalraNia.Sdk {
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// No InterfaceType is given, so the interface is dual and managed calls bind to vtable slots
	/// in declaration order; the DispIds serve only late-bound callers. Inserting or moving a
	/// member shifts the slot of every member after it. Recorder uses this interface's GUID and
	/// derives from it.
	/// </summary>
	[ComImport, Guid("F8B86280-FD73-4699-B380-91583836E2D6"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
	public interface IRecorder {
		/// <summary>
		/// Returns the named interface as an IDispatch wrapper typed object. Casting it, for
		/// example to IDryContact, runs QueryInterface for that interface's IID and throws
		/// InvalidCastException if the object does not support it. Its DispId 1000 sits apart from
		/// the 1 to 51 range of the other members.
		/// </summary>
		[DispId(1000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)]
		object GetInterface([In, MarshalAs(UnmanagedType.BStr)] string interfaceName);
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetApiVersion([MarshalAs(UnmanagedType.BStr)] out string apiVersion);
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetRecorderName([MarshalAs(UnmanagedType.BStr)] out string recorderName);
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetVersion([MarshalAs(UnmanagedType.BStr)] out string version);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetLicenseInfo(out int licenseInfo);
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetLicenseVersion([MarshalAs(UnmanagedType.BStr)] out string licenseVersion);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetRecorderType(out RecorderType RecorderType);
		/// <summary>
		/// The notification stream address and its port come from two separate calls,
		/// GetNotificationStream and GetNotificationPort; the media stream address and port follow
		/// the same pattern.
		/// </summary>
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetNotificationStream([MarshalAs(UnmanagedType.BStr)] out string notificationURL);
		[DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetNotificationPort(out int eventPort);
		[DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetMediaStream([MarshalAs(UnmanagedType.BStr)] out string mediaURI);
		[DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetMediaPort(out int mediaPort);
		[DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetProductId([MarshalAs(UnmanagedType.BStr)] out string productId);
		[DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetRecorderStatus(out RecorderStatus recorderStatus);
		[DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetProtectionMode(out RecorderProtectionStatus protectionMode);
		[DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetSecurityMode(out RecorderSecurityStatus securityMode);
		[DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetAnalogVideoStandard(out VideoStandard VideoStandard);
		[DispId(16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetIsIPSource(out bool isIPSource);
		[DispId(17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetIsAnalogSource(out bool isAnalogSource);
		[DispId(18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetAnalogBaseImageSize(out int baseImageSize);
		[DispId(19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetAutoNormalRate(out int AutoNormalRate);
		/// <summary>
		/// Rate settings come in Get/Set pairs of plain ints at DispIds 19 to 24; the interface
		/// itself places no range on them.
		/// </summary>
		[DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode SetAutoNormalRate([In] int AutoNormalRate);
		[DispId(21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetAutoAlarmRate(out int AutoAlarmRate);
		[DispId(22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode SetAutoAlarmRate([In] int AutoAlarmRate);
		[DispId(23), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetSingleCamRate(out int SingleCamRate);
		[DispId(24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode SetSingleCamRate([In] int SingleCamRate);
		[DispId(25), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetDatalifetimeMode(out Datalifetime DatalifetimeMode);
		[DispId(26), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode SetDatalifetimeMode(Datalifetime DatalifetimeMode);
		/// <summary>
		/// DateTime crosses as an OLE Automation DATE without DateTimeKind, in both this getter and
		/// the setter below.
		/// </summary>
		[DispId(27), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetDatalifetimeStart(out DateTime DatalifetimeStart);
		[DispId(28), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode SetDatalifetimeStart([In] DateTime DatalifetimeStart);
		[DispId(29), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetDatalifetimeDays(out int DatalifetimeDays);
		[DispId(30), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode SetDatalifetimeDays([In] int DatalifetimeDays);
		/// <summary>
		/// DispIds switch to hexadecimal here but continue the count: 0x1f is 31, 0x20 is 32 and
		/// 0x21 is 33.
		/// </summary>
		[DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetRecordMode(out RecordMode RecordMode);
		[DispId(0x20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetRecordState(out RecordState RecordState);
		[DispId(0x21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetRecordRate(out int RecordRate);
		/// <summary>
		/// GetStorageStatus (DispId 50) and GetDiskStatus (0x33, that is 51) are declared between
		/// DispIds 33 and 34. Vtable order follows the declaration, not the DispId, so these two
		/// hold the slots right after GetRecordRate and must stay there rather than move next to
		/// their DispId neighbours.
		/// </summary>
		[DispId(50), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetStorageStatus(out StorageStatus StorageStatus);
		[DispId(0x33), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetDiskStatus([In, MarshalAs(UnmanagedType.BStr)] string disk, out DiskStatus status);
		/// <summary>
		/// Numbering resumes at 0x22 = 34 and runs to 0x27 = 39, then continues in decimal at 40.
		/// </summary>
		[DispId(0x22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetTimeSpan(out int TimeSpan);
		[DispId(0x23), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetTotalNumImages(out int TotalNumImages);
		[DispId(0x24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetRemainNumImages(out int RemainNumImages);
		[DispId(0x25), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetScheduleMode(out ScheduleMode ScheduleMode);
		[DispId(0x26), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetAutoRateMode(out bool AutoRateMode);
		[DispId(0x27), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode SetAutoRateMode([In] bool AutoRateMode);
		[DispId(40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetCameraCount(out int cameraCount);
		[DispId(0x29), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetAudioInputCount(out int audioInputCount);
		[DispId(0x2a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetDryContactCount(out int dryContactCount);
		[DispId(0x2b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetEncoderCount(out int encoderCount);
		[DispId(0x2c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode Reboot([In] bool fschk);
		/// <summary>
		/// The DateTime is sent as a DATE, so its Kind is dropped and the recorder receives only
		/// the clock value.
		/// </summary>
		[DispId(0x2d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode SyncTime([In] DateTime syncDateTime);
		/// <summary>
		/// 0x2e = 46. The out interface pointer arrives as a runtime-callable wrapper, and its
		/// values are read through the IRecorderInfo getters declared below.
		/// </summary>
		[DispId(0x2e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetRecorderInfo([MarshalAs(UnmanagedType.Interface)] out IRecorderInfo info);
		/// <summary>
		/// 0x2f = 47. The VT_I4 SafeArray comes back as a managed Array whose elements are int.
		/// </summary>
		[DispId(0x2f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetCameraList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out Array cameraList);
		/// <summary>
		/// 0x30 = 48 ends the 1 to 48 run. No member uses 49, and the numbering jumps to the 50 and
		/// 51 declared earlier. Maps a camera name to its int index.
		/// </summary>
		[DispId(0x30), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		ResultCode GetCameraIndex([In, MarshalAs(UnmanagedType.BStr)] string cameraName, out int cameraIndex);
	}

	/// <summary>
	/// Every member is a read-only property whose getter is a COM call, with DispIds 1 to 0x13 =
	/// 19. Each read goes to the COM object, so reading several values makes several calls.
	/// </summary>
	[ComImport, Guid("76457694-60F5-4A66-BA0F-E3575BAF1C28"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
	public interface IRecorderInfo {
		[DispId(1)]
		int audioInputCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; }
		[DispId(2)]
		int cameraCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] get; }
		[DispId(3)]
		int dryContactCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] get; }
		[DispId(4)]
		bool isIPSource { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)] get; }
		[DispId(5)]
		bool isAnalogSource { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)] get; }
		[DispId(6)]
		string MediaStream { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(7)]
		string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(8)]
		string NotificationStream { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(9)]
		RecorderProtectionStatus protectionMode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)] get; }
		[DispId(10)]
		RecordMode RecordMode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)] get; }
		[DispId(11)]
		RecordState RecordState { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)] get; }
		[DispId(12)]
		int RemainNumImages { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)] get; }
		[DispId(13)]
		RecorderSecurityStatus securityMode { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)] get; }
		[DispId(14)]
		StorageStatus StorageStatus { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)] get; }
		[DispId(15)]
		RecorderStatus status { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)] get; }
		/// <summary>
		/// 0x10 = 16 through 0x13 = 19 continue the DispId sequence in hexadecimal.
		/// </summary>
		[DispId(0x10)]
		int TimeSpan { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)] get; }
		[DispId(0x11)]
		int TotalNumImages { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)] get; }
		[DispId(0x12)]
		RecorderType Type { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)] get; }
		[DispId(0x13)]
		string version { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)] [return: MarshalAs(UnmanagedType.BStr)] get; }
	}

	/// <summary>
	/// Time and Parameters are redeclared at DispIds 1 and 2 so they occupy this interface's first
	/// vtable slots, since COM interop does not lay out inherited members; AlarmType here is a
	/// RecorderStatus.
	/// </summary>
	[ComImport, Guid("FDA158F0-5418-48A7-8AD1-5CEB941A86D9"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
	public interface IRecorderStatusNotificationEventArgs : INotificationEventArgs {
		[DispId(1)]
		DateTime Time { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; }
		[DispId(2)]
		Array Parameters { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType=typeof(KeyValuePair))] get; }
		[DispId(3)]
		RecorderStatus AlarmType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] get; }
	}

	/// <summary>
	/// Same first two slots as the recorder-status arguments; AlarmType is a RecorderStorageStatus,
	/// a different type from the StorageStatus that GetStorageStatus returns.
	/// </summary>
	[ComImport, Guid("052149DB-7917-485D-B745-46425E7F26B5"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
	public interface IStorageStatusNotificationEventArgs : INotificationEventArgs {
		[DispId(1)]
		DateTime Time { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; }
		[DispId(2)]
		Array Parameters { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType=typeof(KeyValuePair))] get; }
		[DispId(3)]
		RecorderStorageStatus AlarmType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] get; }
	}

	/// <summary>
	/// Integer counterpart of KeyValuePair, with IntKey and IntValue getters at DispIds 1 and 2.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible), Guid("B09AF2E9-0DCE-49D3-89DB-28139F00350F")]
	public interface IntKeyValuePair {
		[DispId(1)]
		int IntKey { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] get; }
		[DispId(2)]
		int IntValue { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] get; }
	}

	/// <summary>
	/// Element type of every Parameters SafeArray in these event arguments, named by
	/// SafeArrayUserDefinedSubType. Each element is an IDispatch object whose Key and Value come
	/// back as BSTR strings.
	/// </summary>
	[ComImport, Guid("F6CD9650-A626-4816-98D0-F57813F37433"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
	public interface KeyValuePair {
		[DispId(1)]
		string Key { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
		[DispId(2)]
		string Value { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
	}

	/// <summary>
	/// Values are implicit: LIVETOOL_NONE is 0, MOTION 1, PERIMETER 2, LIGHT 3 and ADVSEARCH 4.
	/// Inserting or reordering members changes the number of every member after the change.
	/// </summary>
	[Guid("D55AED36-4070-42BF-9170-5528058A03D4")]
	public enum LiveTool {
		LIVETOOL_NONE,
		LIVETOOL_MOTION,
		LIVETOOL_PERIMETER,
		LIVETOOL_LIGHT,
		LIVETOOL_ADVSEARCH
	}
}
