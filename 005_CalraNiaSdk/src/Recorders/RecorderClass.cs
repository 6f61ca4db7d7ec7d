/*
 * Exposes a recorder implemented as a COM object to .NET code. Every member is an extern stub, and
 * the runtime forwards each call to the native object, so no logic runs in this class. One
 * instance covers several areas, each reached through its own interface: recorder-wide queries and
 * settings, the notification stream, alarm options, clip retrieval, dry contacts, audio inputs,
 * per-camera configuration and pan-tilt-zoom control. Most methods return a ResultCode and pass
 * data back through out parameters, so a caller checks the code before using the out value.
 * Notifications come back through the events declared at the end, which the runtime binds to the
 * three source interfaces named on the class.
 */
namespace CalraNia.Sdk.Recorders
{
    using System.Runtime.InteropServices;
    using System;
    using System.Runtime.CompilerServices;
    using CalraNia.Sdk;

    /// <summary>
    /// Because the class is ComImport with a Guid, `new RecorderClass()` activates the COM class
    /// registered under that CLSID instead of running a managed constructor, so creation throws if
    /// that class is not registered on the machine. ClassInterfaceType.None means no class
    /// interface is generated, and callers reach members through the interfaces listed below.
    /// ComSourceInterfaces packs three outgoing event interfaces into one string: each name ends in
    /// \0 and an extra \0 ends the list.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("9A52B078-82F3-4E76-AA24-022E7D0F42A4"), ComSourceInterfaces("CalraNia.Sdk.NotificationEvents\0CalraNia.Sdk.ClipRetrieveEvents\0CalraNia.Sdk.PtzEvents\0\0")]
    public class RecorderClass : IRecorder, Recorder, NotificationEvents_Event, INotificationConnection, IAlarmSetting, IClipRetrieval, IDryContact, IAudioInput, ICamera, ICamera2, IPtz, ClipRetrieveEvents_Event, PtzEvents_Event
    {
        /// <summary>
        /// Returns an IDispatch object for the interface named by the string, so the result is
        /// late-bound and the caller must cast it or call it dynamically. Its dispatch ID 0x3e8 is
        /// 1000, well above the 1 to 0x33 range used by the recorder members that follow.
        /// </summary>
        [DispId(0x3e8), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetInterface([In, MarshalAs(UnmanagedType.BStr)] string interfaceName);
        /// <summary>
        /// The dispatch IDs below mix decimal and hex, for example 20 is 0x14, 30 is 0x1e and 40 is
        /// 0x28. Late-bound IDispatch clients invoke members by these numbers, so changing one
        /// would send those calls to a different member. The out string comes back as a BSTR, which
        /// the runtime copies into a managed string and then frees.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetApiVersion([MarshalAs(UnmanagedType.BStr)] out string apiVersion);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetRecorderName([MarshalAs(UnmanagedType.BStr)] out string recorderName);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetVersion([MarshalAs(UnmanagedType.BStr)] out string version);
        /// <summary>
        /// The licence information is returned as a plain int with no interpretation at this layer;
        /// any decoding of it belongs to the COM side or to the caller.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetLicenseInfo(out int licenseInfo);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetLicenseVersion([MarshalAs(UnmanagedType.BStr)] out string licenseVersion);
        /// <summary>
        /// The out parameter has the same name as its enum type. Since this is an extern stub with
        /// no body, the shadowing has no effect here.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetRecorderType(out RecorderType RecorderType);
        /// <summary>
        /// The notification address comes back as a string, and its port comes back separately from
        /// GetNotificationPort, so a caller needs two round trips to get both. GetMediaStream and
        /// GetMediaPort follow the same split for media.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern ResultCode GetNotificationStream([MarshalAs(UnmanagedType.BStr)] out string notificationURL);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern ResultCode GetNotificationPort(out int eventPort);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern ResultCode GetMediaStream([MarshalAs(UnmanagedType.BStr)] out string mediaURI);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        public virtual extern ResultCode GetMediaPort(out int mediaPort);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetProductId([MarshalAs(UnmanagedType.BStr)] out string productId);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetRecorderStatus(out RecorderStatus recorderStatus);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        public virtual extern ResultCode GetProtectionMode(out RecorderProtectionStatus protectionMode);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        public virtual extern ResultCode GetSecurityMode(out RecorderSecurityStatus securityMode);
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAnalogVideoStandard(out VideoStandard VideoStandard);
        /// <summary>
        /// GetIsIPSource and GetIsAnalogSource are separate calls, each returning its own bool. The
        /// bool crosses as a COM VARIANT_BOOL, which is the default for COM interop.
        /// </summary>
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetIsIPSource(out bool isIPSource);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)]
        public virtual extern ResultCode GetIsAnalogSource(out bool isAnalogSource);
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAnalogBaseImageSize(out int baseImageSize);
        /// <summary>
        /// Each rate comes as a Get/Set pair of ints. The Set side forwards the value unchanged, so
        /// any range check happens inside the COM object and shows up only in the returned
        /// ResultCode.
        /// </summary>
        [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAutoNormalRate(out int AutoNormalRate);
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAutoNormalRate([In] int AutoNormalRate);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x15)]
        public virtual extern ResultCode GetAutoAlarmRate(out int AutoAlarmRate);
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAutoAlarmRate([In] int AutoAlarmRate);
        [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetSingleCamRate(out int SingleCamRate);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x18)]
        public virtual extern ResultCode SetSingleCamRate([In] int SingleCamRate);
        /// <summary>
        /// The data-lifetime settings are split across three pairs: a Datalifetime mode, a start
        /// DateTime and a day count. Setting all three takes separate calls, and the COM object
        /// receives each change on its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x19)]
        public virtual extern ResultCode GetDatalifetimeMode(out Datalifetime DatalifetimeMode);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1a)]
        public virtual extern ResultCode SetDatalifetimeMode(Datalifetime DatalifetimeMode);
        /// <summary>
        /// DateTime crosses COM as an OLE Automation DATE, which carries no DateTimeKind. Whether
        /// the value means local time or UTC therefore depends on both ends agreeing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1b)]
        public virtual extern ResultCode GetDatalifetimeStart(out DateTime DatalifetimeStart);
        [DispId(0x1c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetDatalifetimeStart([In] DateTime DatalifetimeStart);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1d)]
        public virtual extern ResultCode GetDatalifetimeDays(out int DatalifetimeDays);
        [DispId(30), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetDatalifetimeDays([In] int DatalifetimeDays);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)]
        public virtual extern ResultCode GetRecordMode(out RecordMode RecordMode);
        [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetRecordState(out RecordState RecordState);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x21)]
        public virtual extern ResultCode GetRecordRate(out int RecordRate);
        /// <summary>
        /// This member has dispatch ID 50 and GetDiskStatus has 0x33 (51), while the members after
        /// them continue at 0x22 (34). File order and ID order differ, and ID 49 is not used.
        /// </summary>
        [DispId(50), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetStorageStatus(out StorageStatus StorageStatus);
        /// <summary>
        /// Unlike the other recorder getters, this one takes an input string naming the disk and
        /// returns the DiskStatus for that disk only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x33)]
        public virtual extern ResultCode GetDiskStatus([In, MarshalAs(UnmanagedType.BStr)] string disk, out DiskStatus status);
        /// <summary>
        /// The out parameter is called TimeSpan but it is an int, not a System.TimeSpan. Inside a
        /// body, that name would hide the System type.
        /// </summary>
        [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetTimeSpan(out int TimeSpan);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x23)]
        public virtual extern ResultCode GetTotalNumImages(out int TotalNumImages);
        [DispId(0x24), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetRemainNumImages(out int RemainNumImages);
        [DispId(0x25), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetScheduleMode(out ScheduleMode ScheduleMode);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x26)]
        public virtual extern ResultCode GetAutoRateMode(out bool AutoRateMode);
        [DispId(0x27), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAutoRateMode([In] bool AutoRateMode);
        /// <summary>
        /// The four counts are independent calls. GetCameraList, further down, returns the camera
        /// index values themselves, so a loop can use those values directly instead of counting
        /// from 0 up to GetCameraCount.
        /// </summary>
        [DispId(40), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraCount(out int cameraCount);
        [DispId(0x29), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputCount(out int audioInputCount);
        [DispId(0x2a), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetDryContactCount(out int dryContactCount);
        [DispId(0x2b), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetEncoderCount(out int encoderCount);
        /// <summary>
        /// The single bool is passed straight through to the COM object as a VARIANT_BOOL. The call
        /// reports only a ResultCode.
        /// </summary>
        [DispId(0x2c), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode Reboot([In] bool fschk);
        /// <summary>
        /// The DateTime is sent as an OLE Automation DATE, so it loses its DateTimeKind. Both sides
        /// must agree on what time zone the value is in.
        /// </summary>
        [DispId(0x2d), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SyncTime([In] DateTime syncDateTime);
        /// <summary>
        /// The returned interface pointer is wrapped by the runtime in a managed proxy typed as
        /// IRecorderInfo, so its members are further COM calls rather than cached data.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2e)]
        public virtual extern ResultCode GetRecorderInfo([MarshalAs(UnmanagedType.Interface)] out IRecorderInfo info);
        /// <summary>
        /// The list arrives as a SAFEARRAY of 32-bit integers exposed as System.Array, so callers
        /// cast it to int[] or iterate it instead of indexing a typed array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2f)]
        public virtual extern ResultCode GetCameraList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out Array cameraList);
        /// <summary>
        /// Maps a camera name to the int index that every per-camera method below takes as
        /// cameraIndex.
        /// </summary>
        [DispId(0x30), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraIndex([In, MarshalAs(UnmanagedType.BStr)] string cameraName, out int cameraIndex);
        /// <summary>
        /// Unlike the members above, this one and every member after it in the class has no DispId
        /// attribute. It also returns void instead of a ResultCode, so its signature gives no
        /// status value. DisconnectNotificationStream has the same shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConnectNotificationStream();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectNotificationStream();
        /// <summary>
        /// The alarm settings here apply to the whole recorder and take no index. Each property
        /// comes as a Get/Set pair, with enums for sensitivity, resolution and quality and plain
        /// bools for the message and output flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAlarmRecordDuration(out int RecordDuration);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAlarmRecordDuration([In] int RecordDuration);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAlarmRecordSensitivity(out RecordSensitivity RecordSensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAlarmRecordSensitivity([In] RecordSensitivity RecordSensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAlarmRecordResolution(out RecordResolution RecordResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAlarmRecordResolution([In] RecordResolution RecordResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAlarmRecordQuality(out RecordQuality RecordQuality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAlarmRecordQuality([In] RecordQuality RecordQuality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAlarmLatchMessage(out bool LatchMessage);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAlarmLatchMessage([In] bool LatchMessage);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAlarmUnitAlarmOut(out bool UnitAlarmOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAlarmUnitAlarmOut([In] bool UnitAlarmOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAlarmDisplayMessage(out bool DisplayMessage);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAlarmDisplayMessage([In] bool DisplayMessage);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAlarmVideoLoss(out bool VideoLoss);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAlarmVideoLoss([In] bool VideoLoss);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAlarmMessageAlarm(out bool MessageAlarm);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAlarmMessageAlarm([In] bool MessageAlarm);
        /// <summary>
        /// Takes the request as a COM interface object and returns a string. The second overload
        /// adds a storePath for the output. The ClipRetrieveEvents source interface named on the
        /// class carries the progress, error and complete events listed at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string RetrieveClips([In, MarshalAs(UnmanagedType.Interface)] RetrieveClipArgs args);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string RetrieveClips([In, MarshalAs(UnmanagedType.Interface)] RetrieveClipArgs args, [In, MarshalAs(UnmanagedType.BStr)] string storePath);
        /// <summary>
        /// CancelRetrieveClips and VerifyClip return a bool instead of a ResultCode, so a failure
        /// here shows up as false with no code saying why.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CancelRetrieveClips([In, MarshalAs(UnmanagedType.BStr)] string SourceId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool VerifyClip([In, MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// Each dry-contact call takes an index. GetDryContactList supplies the valid index values
        /// as a SAFEARRAY of ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetDryContactInputState([In] int drycontactIndex, out bool state);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetDryContactInputDeBounce([In] int drycontactIndex, out int DeBounce);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetDryContactInputDeBounce([In] int drycontactIndex, [In] int DeBounce);
        /// <summary>
        /// The active state is exchanged as a string in both directions rather than an enum, so the
        /// COM object decides which values it accepts and reports a rejected value only through the
        /// ResultCode.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetDryContactInputActiveState([In] int drycontactIndex, [MarshalAs(UnmanagedType.BStr)] out string ActiveState);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetDryContactInputActiveState([In] int drycontactIndex, [In, MarshalAs(UnmanagedType.BStr)] string ActiveState);
        /// <summary>
        /// Each dry contact has a single int association that can be read and written.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetDryContactInputCameraAssociation([In] int drycontactIndex, out int CameraAssociation);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetDryContactInputCameraAssociation([In] int drycontactIndex, [In] int CameraAssociation);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetDryContactList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out Array dryContactList);
        /// <summary>
        /// Audio-input calls are keyed by audioinputIndex, whose valid values come from
        /// GetAudioInputList. The encoder is reported both as a string and, through
        /// GetAudioInputEncoderIndex, as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputEncoder([In] int audioinputIndex, [MarshalAs(UnmanagedType.BStr)] out string Encoder);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputEncoderIndex([In] int audioinputIndex, out int EncoderIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputVolume([In] int audioinputIndex, out int Volume);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAudioInputVolume([In] int audioinputIndex, [In] int Volume);
        /// <summary>
        /// Codec queries form a chain. GetAudioInputCodecCount gives how many codecs an input has.
        /// GetAudioInputCodecId turns each nCodecIndex within that count into a strCodecId, and
        /// that id is the key the name, MIME and stream getters take.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputCodecCount([In] int audioinputIndex, out int CodecCount);
        /// <summary>
        /// Unlike a dry contact, which has one int association, an audio input returns its camera
        /// association as a SAFEARRAY of ints, so an audio input can list several values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputCameraAssociation([In] int audioinputIndex, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out Array CameraAssociation);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputCodecId([In] int audioinputIndex, [In] int nCodecIndex, [MarshalAs(UnmanagedType.BStr)] out string strCodecId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputCodecName([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strCodecId, [MarshalAs(UnmanagedType.BStr)] out string strCodecName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputCodecMime([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strCodecId, [MarshalAs(UnmanagedType.BStr)] out string strMime);
        /// <summary>
        /// This getter turns a codec id into strStream. That stream string, not the codec id, is
        /// the key the bit-rate and quality getters and setters below take.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputStream([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strCodecId, [MarshalAs(UnmanagedType.BStr)] out string strStream);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputCodecBitRate([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strStream, out int nBitRate);
        /// <summary>
        /// nBitRate has no [In] attribute, unlike its siblings, but it is passed by value, so it
        /// still travels only into the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAudioInputCodecBitRate([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strStream, int nBitRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputCodecQuality([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strStream, out int nQuality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetAudioInputCodecQuality([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strStream, [In] int nQuality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAudioInputList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out Array audioInputList);
        /// <summary>
        /// Returns one camera's details as an ICameraInfo interface object. GetAllCameras returns a
        /// SAFEARRAY whose elements are IDispatch pointers typed as ICameraInfo, so each element is
        /// a separate COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCamera([In] int cameraIndex, [MarshalAs(UnmanagedType.Interface)] out ICameraInfo info);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetAllCameras([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType=typeof(ICameraInfo))] out Array cameras);
        /// <summary>
        /// The alarm pre- and post-buffer times are per-camera ints, set independently of the
        /// recorder-wide alarm duration above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraAlarmPostBuffer([In] int cameraIndex, out int AlarmRecordPostTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraAlarmPostBuffer([In] int cameraIndex, [In] int AlarmRecordPostTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraAlarmPreBuffer([In] int cameraIndex, out int AlarmRecordPreTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraAlarmPreBuffer([In] int cameraIndex, [In] int AlarmRecordPreTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraAnalogGainMode([In] int cameraIndex, out GainMode GainMode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraAnalogGainMode([In] int cameraIndex, [In] GainMode GainMode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraAnalogTermination([In] int cameraIndex, out bool Termination);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraAnalogTermination([In] int cameraIndex, [In] bool Termination);
        /// <summary>
        /// Enabling the bandwidth limit and choosing its value are separate calls, so configuring a
        /// limit takes two round trips. The same split appears for the per-camera data-lifetime
        /// flag and its day count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraBandwidthLimitIsEnabled([In] int cameraIndex, out bool EnableBandwidthLimit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraBandwidthLimitEnabled([In] int cameraIndex, [In] bool EnableBandwidthLimit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraBandwidthLimit([In] int cameraIndex, out int BandwidthLimit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraBandwidthLimit([In] int cameraIndex, [In] int BandwidthLimit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraDatalifetimeIsEnabled([In] int cameraIndex, out bool DatalifetimeEnabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraDatalifetimeEnabled([In] int cameraIndex, [In] bool DatalifetimeEnabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraDatalifetimeDays([In] int cameraIndex, out int DatalifetimeDays);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraDatalifetimeDays([In] int cameraIndex, [In] int DatalifetimeDays);
        /// <summary>
        /// Alarmed, audio-associated, connected, controllable and recording are read-only here:
        /// they have getters but no setters. Covert, enabled and locked-out come with setters too.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraIsAlarmed([In] int cameraIndex, out bool IsAlarmed);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraIsAudioAssociated([In] int cameraIndex, out bool AudioAssociated);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraIsConnected([In] int cameraIndex, out bool Connected);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraIsControlable([In] int cameraIndex, out bool Controlable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraIsCovert([In] int cameraIndex, out bool Covert);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraIsCovert([In] int cameraIndex, [In] bool Covert);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraIsEnabled([In] int cameraIndex, out bool Enabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraIsEnabled([In] int cameraIndex, [In] bool Enabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraIsLockedOut([In] int cameraIndex, out bool LockOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraIsLockedOut([In] int cameraIndex, [In] bool LockOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraIsRecording([In] int cameraIndex, out bool IsRecording);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraLiveCodec([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string LiveCodec);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraLiveCodecQuality([In] int cameraIndex, out int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraLiveCodecQuality([In] int cameraIndex, [In] int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraLiveCodecSensitivity([In] int cameraIndex, out int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraLiveCodecSensitivity([In] int cameraIndex, [In] int Sensitivity);
        /// <summary>
        /// Each live, record and alarm-record frame rate has Max and Min getters alongside its
        /// Get/Set pair. The setters forward the value without checking it against those bounds, so
        /// a caller who wants a valid value reads the bounds first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraLiveRate([In] int cameraIndex, out int LiveFrameRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraLiveRate([In] int cameraIndex, [In] int LiveFrameRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraLiveRateMax([In] int cameraIndex, out int maxRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraLiveRateMin([In] int cameraIndex, out int minRate);
        /// <summary>
        /// Resolutions are exchanged as strings rather than an enum, both for live video here and
        /// for recording and alarm recording below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraLiveRes([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string LiveResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraLiveRes([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string LiveResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraLocation([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string Location);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraLocation([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string Location);
        /// <summary>
        /// The model name comes back as a string through an out parameter named IPServerType.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraModelName([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string IPServerType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraName([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraName([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// The alarm-recording codec settings (codec, quality, sensitivity, rate, resolution)
        /// mirror the normal recording settings further down. The two sets are stored and changed
        /// separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordAlarmCodec([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string codecName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordAlarmCodecQuality([In] int cameraIndex, out int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraRecordAlarmCodecQuality([In] int cameraIndex, [In] int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordAlarmCodecSensitivity([In] int cameraIndex, out int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraRecordAlarmCodecSensitivity([In] int cameraIndex, [In] int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordAlarmRate([In] int cameraIndex, out int frameRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraRecordAlarmRate([In] int cameraIndex, [In] int frameRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordAlarmRateMax([In] int cameraIndex, out int maxRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordAlarmRateMin([In] int cameraIndex, out int minRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordAlarmRes([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string alarmResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraRecordAlarmRes([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string alarmResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordCodec([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string RecordCodec);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordCodecQuality([In] int cameraIndex, out int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraRecordCodecQuality([In] int cameraIndex, [In] int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordCodecSensitivity([In] int cameraIndex, out int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraRecordCodecSensitivity([In] int cameraIndex, [In] int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordRate([In] int cameraIndex, out int RecordRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraRecordRate([In] int cameraIndex, [In] int RecordRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordRateMax([In] int cameraIndex, out int maxRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordRateMin([In] int cameraIndex, out int minRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraRecordRes([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string RecordResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetCameraRecordRes([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string RecordResolution);
        /// <summary>
        /// Returns the camera's overall state as a single CameraStatus enum, in one call, next to
        /// the individual Is* flags above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraStatus([In] int cameraIndex, out CameraStatus status);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraTypeIsIP([In] int cameraIndex, out bool IsIPType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraLiveTool([In] int cameraIndex, out LiveTool LiveTool);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraLiveVideoPermission([In] int cameraIndex, out bool LiveVideoPermission);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraMaxStreams([In] int cameraIndex, out int MaxStreams);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetCameraSequenced([In] int cameraIndex, out bool Sequenced);
        /// <summary>
        /// ICamera2 gets its own explicit implementation of every member it shares with ICamera.
        /// Calls through an ICamera2 reference bind to these stubs, not to the public ones above,
        /// and the runtime forwards them through ICamera2's own slots.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCamera([In] int cameraIndex, [MarshalAs(UnmanagedType.Interface)] out ICameraInfo info);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetAllCameras([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType=typeof(ICameraInfo))] out Array cameras);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraAlarmPostBuffer([In] int cameraIndex, out int AlarmRecordPostTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraAlarmPostBuffer([In] int cameraIndex, [In] int AlarmRecordPostTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraAlarmPreBuffer([In] int cameraIndex, out int AlarmRecordPreTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraAlarmPreBuffer([In] int cameraIndex, [In] int AlarmRecordPreTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraAnalogGainMode([In] int cameraIndex, out GainMode GainMode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraAnalogGainMode([In] int cameraIndex, [In] GainMode GainMode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraAnalogTermination([In] int cameraIndex, out bool Termination);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraAnalogTermination([In] int cameraIndex, [In] bool Termination);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraBandwidthLimitIsEnabled([In] int cameraIndex, out bool EnableBandwidthLimit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraBandwidthLimitEnabled([In] int cameraIndex, [In] bool EnableBandwidthLimit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraBandwidthLimit([In] int cameraIndex, out int BandwidthLimit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraBandwidthLimit([In] int cameraIndex, [In] int BandwidthLimit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraDatalifetimeIsEnabled([In] int cameraIndex, out bool DatalifetimeEnabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraDatalifetimeEnabled([In] int cameraIndex, [In] bool DatalifetimeEnabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraDatalifetimeDays([In] int cameraIndex, out int DatalifetimeDays);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraDatalifetimeDays([In] int cameraIndex, [In] int DatalifetimeDays);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraIsAlarmed([In] int cameraIndex, out bool IsAlarmed);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraIsAudioAssociated([In] int cameraIndex, out bool AudioAssociated);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraIsConnected([In] int cameraIndex, out bool Connected);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraIsControlable([In] int cameraIndex, out bool Controlable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraIsCovert([In] int cameraIndex, out bool Covert);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraIsCovert([In] int cameraIndex, [In] bool Covert);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraIsEnabled([In] int cameraIndex, out bool Enabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraIsEnabled([In] int cameraIndex, [In] bool Enabled);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraIsLockedOut([In] int cameraIndex, out bool LockOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraIsLockedOut([In] int cameraIndex, [In] bool LockOut);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraIsRecording([In] int cameraIndex, out bool IsRecording);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraLiveCodec([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string LiveCodec);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraLiveCodecQuality([In] int cameraIndex, out int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraLiveCodecQuality([In] int cameraIndex, [In] int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraLiveCodecSensitivity([In] int cameraIndex, out int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraLiveCodecSensitivity([In] int cameraIndex, [In] int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraLiveRate([In] int cameraIndex, out int LiveFrameRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraLiveRate([In] int cameraIndex, [In] int LiveFrameRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraLiveRateMax([In] int cameraIndex, out int maxRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraLiveRateMin([In] int cameraIndex, out int minRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraLiveRes([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string LiveResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraLiveRes([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string LiveResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraLocation([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string Location);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraLocation([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string Location);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraModelName([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string IPServerType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraName([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraName([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordAlarmCodec([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string codecName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordAlarmCodecQuality([In] int cameraIndex, out int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraRecordAlarmCodecQuality([In] int cameraIndex, [In] int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordAlarmCodecSensitivity([In] int cameraIndex, out int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraRecordAlarmCodecSensitivity([In] int cameraIndex, [In] int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordAlarmRate([In] int cameraIndex, out int frameRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraRecordAlarmRate([In] int cameraIndex, [In] int frameRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordAlarmRateMax([In] int cameraIndex, out int maxRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordAlarmRateMin([In] int cameraIndex, out int minRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordAlarmRes([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string alarmResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraRecordAlarmRes([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string alarmResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordCodec([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string RecordCodec);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordCodecQuality([In] int cameraIndex, out int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraRecordCodecQuality([In] int cameraIndex, [In] int Quality);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordCodecSensitivity([In] int cameraIndex, out int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraRecordCodecSensitivity([In] int cameraIndex, [In] int Sensitivity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordRate([In] int cameraIndex, out int RecordRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraRecordRate([In] int cameraIndex, [In] int RecordRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordRateMax([In] int cameraIndex, out int maxRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordRateMin([In] int cameraIndex, out int minRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraRecordRes([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string RecordResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.SetCameraRecordRes([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string RecordResolution);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraStatus([In] int cameraIndex, out CameraStatus status);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraTypeIsIP([In] int cameraIndex, out bool IsIPType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraLiveTool([In] int cameraIndex, out LiveTool LiveTool);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraLiveVideoPermission([In] int cameraIndex, out bool LiveVideoPermission);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraMaxStreams([In] int cameraIndex, out int MaxStreams);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern ResultCode ICamera2.GetCameraSequenced([In] int cameraIndex, out bool Sequenced);
        /// <summary>
        /// An alarm can be raised on a camera in three forms: with no extra data, with a duration,
        /// or with a message string. The choice depends on which overload-style method is called.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GenerateAlarm([In] int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GenerateAlarmWithDuration([In] int cameraIndex, [In] int alarmDuration);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GenerateAlarmWithMessage([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)] string alarmMessage);
        /// <summary>
        /// Both StartSession and StopSession take only a cameraIndex. PtzSessionEvent, at the end,
        /// belongs to the PtzEvents source interface named on the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode StartSession(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode StopSession(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode Flip(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode RunPreset(int cameraIndex, int presetIndex);
        /// <summary>
        /// Focus and iris motions come as start calls with a matching stop call. FocusFar or
        /// FocusNear is ended by FocusStop, and IrisOpen or IrisClose by IrisStop.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode FocusFar(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode FocusNear(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode FocusStop(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode IrisAuto(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode IrisClose(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode IrisOpen(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode IrisStop(int cameraIndex);
        /// <summary>
        /// Takes a Direction enum instead of speed or coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode Nudge(int cameraIndex, Direction Direction);
        /// <summary>
        /// TrackLeft and TrackRight take a speed. TrackStop takes only the camera index, so it ends
        /// tracking in either direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode TrackLeft(int cameraIndex, int speed);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode TrackRight(int cameraIndex, int speed);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode TrackStop(int cameraIndex);
        /// <summary>
        /// ZoomIn and ZoomOut share ZoomStop as their end call, in the same start-then-stop style
        /// as focus and iris.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode ZoomIn(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode ZoomOut(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode ZoomStop(int cameraIndex);
        /// <summary>
        /// Pan, tilt and zoom are three plain ints passed in that order after cameraIndex. With all
        /// four ints adjacent, swapped arguments still compile, so argument order needs care.
        /// MoveStop ends the motion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode Move(int cameraIndex, int pan, int tilt, int zoom);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode MoveStop(int cameraIndex);
        /// <summary>
        /// AddPreset takes no presetIndex, so the index it creates is not returned. GetPresetList
        /// returns the preset indexes that exist as a SAFEARRAY of ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode AddPreset(int cameraIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode ClearPreset(int cameraIndex, int presetIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetPresetList(int cameraIndex, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out Array presetIndexList);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetPreset(int cameraIndex, int presetIndex);
        /// <summary>
        /// BeginDefinePattern, EndDefinePattern and CancelDefinePattern all take the same
        /// cameraIndex and patternIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode CancelDefinePattern(int cameraIndex, int patternIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode BeginDefinePattern(int cameraIndex, int patternIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode EndDefinePattern(int cameraIndex, int patternIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetPatternList(int cameraIndex, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out Array patternIndexList);
        /// <summary>
        /// The bool repeat comes before patternIndex here, while the other pattern calls take
        /// patternIndex directly after cameraIndex, so the argument order differs from its
        /// siblings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode RunPattern(int cameraIndex, bool repeat, int patternIndex);
        /// <summary>
        /// AddToSequence and UpdateSequence take five ints in the same order: camera, sequence,
        /// position, preset, dwell. An argument passed in the wrong slot is not caught at compile
        /// time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode AddToSequence(int cameraIndex, int sequenceIndex, int positionIndex, int presetIndex, int dwell);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode ClearSequence(int cameraIndex, int sequenceIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetSequenceList(int cameraIndex, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out Array sequenceIndexList);
        /// <summary>
        /// Sequence details are exchanged as a SAFEARRAY of IDispatch pointers typed as
        /// IntKeyValuePair, both when read here and when written back through SetSequenceDetails.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetSequenceDetails(int cameraIndex, int sequenceIndex, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType=typeof(IntKeyValuePair))] out Array sequenceDetails);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode RemoveFromSequence(int cameraIndex, int sequenceIndex, int positionIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode RunSequence(int cameraIndex, int sequenceIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode SetSequenceDetails(int cameraIndex, int sequenceIndex, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType=typeof(IntKeyValuePair))] Array sequenceDetails);
        /// <summary>
        /// Returns the camera's features as an ICameraFeatureList interface object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode GetFeatureList([In] int cameraIndex, [MarshalAs(UnmanagedType.Interface)] out ICameraFeatureList info);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode ConfigurationMenu(int cameraIndex);
        /// <summary>
        /// AddPattern and ClearPattern take the same camera and pattern index pair as the define
        /// calls above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode AddPattern(int cameraIndex, int patternIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode ClearPattern(int cameraIndex, int patternIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ResultCode UpdateSequence(int cameraIndex, int sequenceIndex, int positionIndex, int presetIndex, int dwell);
        /// <summary>
        /// The events are extern. Adding or removing a handler is forwarded by the runtime to the
        /// COM object's connection point for the source interface the event belongs to. These six
        /// belong to NotificationEvents.
        /// </summary>
        public virtual extern event NotificationEvents_ConnectionStatusChangedEventEventHandler ConnectionStatusChangedEvent;
        public virtual extern event NotificationEvents_RecorderStatusNotificationEventEventHandler RecorderStatusNotificationEvent;
        public virtual extern event NotificationEvents_StorageStatusNotificationEventEventHandler StorageStatusNotificationEvent;
        public virtual extern event NotificationEvents_CameraNotificationEventEventHandler CameraNotificationEvent;
        public virtual extern event NotificationEvents_ProtectionStatusNotificationEventEventHandler ProtectionStatusNotificationEvent;
        public virtual extern event NotificationEvents_PropertyChangedNotificationEventEventHandler PropertyChangedNotificationEvent;
        /// <summary>
        /// The three clip-retrieval events belong to ClipRetrieveEvents, the second source
        /// interface named on the class.
        /// </summary>
        public virtual extern event ClipRetrieveEvents_ClipRetrieveProgressEventEventHandler ClipRetrieveProgressEvent;
        public virtual extern event ClipRetrieveEvents_ClipRetrieveErrorEventEventHandler ClipRetrieveErrorEvent;
        public virtual extern event ClipRetrieveEvents_ClipRetrieveCompleteEventEventHandler ClipRetrieveCompleteEvent;
        /// <summary>
        /// This event belongs to PtzEvents, the last source interface in the ComSourceInterfaces
        /// string.
        /// </summary>
        public virtual extern event PtzEvents_PtzSessionEventEventHandler PtzSessionEvent;
    }
}
