/*
 * Declares ICamera2, a COM interop view of a camera-management object that adds per-camera
 * queries, settings and alarm triggers on top of ICamera. The runtime supplies every method body:
 * a call is forwarded to the native object through this interface, and each argument and result is
 * marshaled according to its attributes. Apart from GetAllCameras, each call names its camera by
 * an int index as the first argument, returns a ResultCode, and hands back values through out
 * parameters. Nothing is cached on the managed side, so every getter and setter goes to the native
 * object on each call.
 */
namespace CalraNia.Sdk
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the interface ID the runtime passes to QueryInterface when a COM object is cast
    /// to ICamera2, so it must match the native interface exactly; a mismatch makes that cast fail
    /// with an InvalidCastException.
    /// </summary>
    [Guid("3A01196B-6FC5-4533-9D52-7363FB942050")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface ICamera2 : ICamera
    {
        #region ICamera2 methods

        /// <summary>
        /// DispId sets the dispatch ID that late-bound callers use through IDispatch, and
        /// declaration order sets the vtable slot that early-bound calls use. Both must match the
        /// native type library, so members must not be renumbered, reordered or inserted between.
        /// No method carries PreserveSig, so the interop layer treats ResultCode as the retval of
        /// an HRESULT-returning call. A failing HRESULT therefore raises an exception rather than
        /// producing a ResultCode.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCamera([In()] int cameraIndex, [MarshalAs(UnmanagedType.Interface)] out ICameraInfo info);
        
        /// <summary>
        /// The native side returns a SAFEARRAY of IDispatch pointers, and the marshaler turns it
        /// into a System.Array whose elements the caller casts to ICameraInfo. This is the only
        /// member of the interface that takes no camera index, so it covers every camera in one
        /// call.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetAllCameras([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_DISPATCH,  SafeArrayUserDefinedSubType=typeof(ICameraInfo))] out System.Array cameras);
        
        /// <summary>
        /// The buffer lengths cross as plain ints with no managed-side check of sign or range, so
        /// any limit is reported only through the returned ResultCode or an exception.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraAlarmPostBuffer([In()] int cameraIndex, out int AlarmRecordPostTime);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraAlarmPostBuffer([In()] int cameraIndex, [In()] int AlarmRecordPostTime);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraAlarmPreBuffer([In()] int cameraIndex, out int AlarmRecordPreTime);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraAlarmPreBuffer([In()] int cameraIndex, [In()] int AlarmRecordPreTime);
        
        /// <summary>
        /// GainMode crosses as its underlying integer, so its member values must match the native
        /// enumeration one for one, or the getter and setter will map to the wrong modes.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraAnalogGainMode([In()] int cameraIndex, out GainMode GainMode);
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraAnalogGainMode([In()] int cameraIndex, [In()] GainMode GainMode);
        
        /// <summary>
        /// bool parameters on a COM interface default to VARIANT_BOOL marshaling, where true is -1
        /// and false is 0. The marshaler converts in both directions, so callers see an ordinary
        /// bool.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraAnalogTermination([In()] int cameraIndex, out bool Termination);
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraAnalogTermination([In()] int cameraIndex, [In()] bool Termination);
        
        /// <summary>
        /// The getter is named IsEnabled and the setter Enabled; they are bound by DispId 11 and 12
        /// and by vtable position, so the naming difference has no effect on the call.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraBandwidthLimitIsEnabled([In()] int cameraIndex, out bool EnableBandwidthLimit);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraBandwidthLimitEnabled([In()] int cameraIndex, [In()] bool EnableBandwidthLimit);
        
        /// <summary>
        /// The limit value is stored apart from the enable flag at DispIds 11 and 12, and setting
        /// one through this interface does not pass the other along.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraBandwidthLimit([In()] int cameraIndex, out int BandwidthLimit);
        
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraBandwidthLimit([In()] int cameraIndex, [In()] int BandwidthLimit);
        
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraDatalifetimeIsEnabled([In()] int cameraIndex, out bool DatalifetimeEnabled);
        
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraDatalifetimeEnabled([In()] int cameraIndex, [In()] bool DatalifetimeEnabled);
        
        /// <summary>
        /// The day count is an int passed through unchanged, so zero or negative values reach the
        /// native side and are judged only there.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraDatalifetimeDays([In()] int cameraIndex, out int DatalifetimeDays);
        
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraDatalifetimeDays([In()] int cameraIndex, [In()] int DatalifetimeDays);
        
        /// <summary>
        /// The alarm, audio, connection and control state queries that follow have no setter in
        /// this interface, so through it they can only be read.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraIsAlarmed([In()] int cameraIndex, out bool IsAlarmed);

        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraIsAudioAssociated([In()] int cameraIndex, out bool AudioAssociated);

        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraIsConnected([In()] int cameraIndex, out bool Connected);
        
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraIsControlable([In()] int cameraIndex, out bool Controlable);
        
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraIsCovert([In()] int cameraIndex, out bool Covert);
        
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraIsCovert([In()] int cameraIndex, [In()] bool Covert);
        
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraIsEnabled([In()] int cameraIndex, out bool Enabled);
        
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraIsEnabled([In()] int cameraIndex, [In()] bool Enabled);
        
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraIsLockedOut([In()] int cameraIndex, out bool LockOut);
        
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraIsLockedOut([In()] int cameraIndex, [In()] bool LockOut);
        
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraIsRecording([In()] int cameraIndex, out bool IsRecording);
        
        /// <summary>
        /// For an out string, the marshaler copies the returned BSTR into a managed string and
        /// frees the native BSTR. A null BSTR comes back as null, so callers should check for it
        /// before use.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraLiveCodec([In()] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string LiveCodec);
        
        /// <summary>
        /// Quality and sensitivity are separate int settings for the live stream, each with its own
        /// Get/Set pair at DispIds 31 to 34.
        /// </summary>
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode GetCameraLiveCodecQuality([In()] int cameraIndex, out int Quality);
        
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode SetCameraLiveCodecQuality([In()] int cameraIndex, [In()] int Quality);
        
        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode GetCameraLiveCodecSensitivity([In()] int cameraIndex, out int Sensitivity);

        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode SetCameraLiveCodecSensitivity([In()] int cameraIndex, [In()] int Sensitivity);
        
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraLiveRate([In()] int cameraIndex, out int LiveFrameRate);
        
        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraLiveRate([In()] int cameraIndex, [In()] int LiveFrameRate);
        
        /// <summary>
        /// The live rate bounds come from separate calls. SetCameraLiveRate passes its value
        /// through without comparing it to them, so a caller that wants to stay in range has to
        /// read both first.
        /// </summary>
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraLiveRateMax([In()] int cameraIndex, out int maxRate);
        
        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode GetCameraLiveRateMin([In()] int cameraIndex, out int minRate);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode GetCameraLiveRes([In()] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string LiveResolution);

        /// <summary>
        /// For an in string, the marshaler allocates a BSTR copy for the duration of the call and
        /// frees it afterwards, and a null string crosses as a null BSTR.
        /// </summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode SetCameraLiveRes([In()] int cameraIndex, [In(), MarshalAs(UnmanagedType.BStr)] string LiveResolution);
        
        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraLocation([In()] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string Location);
        
        [DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraLocation([In()] int cameraIndex, [In(), MarshalAs(UnmanagedType.BStr)] string Location);
        
        /// <summary>
        /// The out parameter's name differs from the method's. Only position and DispId reach the
        /// native call, so the name has no effect on which value is returned.
        /// </summary>
        [DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraModelName([In()] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string IPServerType);
        
        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraName([In()] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string Name);
        
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode SetCameraName([In()] int cameraIndex, [In(), MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Alarm recording settings at DispIds 46 to 56 mirror regular recording at 57 to 67. Each
        /// group has a codec name getter, quality and sensitivity pairs, a rate pair with Min and
        /// Max getters, and a resolution pair.
        /// </summary>
        [DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        //Gets the Video format the recorder is using to Record Alarm Video For this camera.
        //INPUT: Camera index
        //OUTPUT: Codec Name
        //RETURNS: Result Code indicating Success or the Error Code
        ResultCode GetCameraRecordAlarmCodec([In()] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string codecName);
        
        [DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        //Gets codec quality whcih the recorder is using to Record Alarm Video For this camera.
        //INPUT: Camera index
        //OUTPUT: Codec quality
        //RETURNS: Result Code indicating Success or the Error Code
        ResultCode GetCameraRecordAlarmCodecQuality([In()] int cameraIndex, out int Quality);
        
        [DispId(48)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        //Sets codec quality whcih the recorder is using to Record Alarm Video For this camera.
        //INPUT: Camera index; Codec quality
        //RETURNS: Result Code indicating Success or the Error Code
        ResultCode SetCameraRecordAlarmCodecQuality([In()] int cameraIndex, [In()] int Quality);
        
        [DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        //Gets codec sensitivity which the recorder is using to Record Alarm Video For this camera.
        //INPUT: Camera index
        //OUTPUT: Codec sensitivity
        //RETURNS: Result Code indicating Success or the Error Code
        ResultCode GetCameraRecordAlarmCodecSensitivity([In()] int cameraIndex, out int Sensitivity);
        
        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        //Sets codec sensitivity which the recorder is using to Record Alarm Video For this camera.
        //INPUT: Camera index; Codec sensitivity
        //RETURNS: Result Code indicating Success or the Error Code
        ResultCode SetCameraRecordAlarmCodecSensitivity([In()] int cameraIndex, [In()] int Sensitivity);

        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        //Gets the Video Frame Rate the Recorder will record Alarm Video at.
        //INPUT: Camera index
        //OUTPUT: frameRate
        //RETURNS: Result Code indicating Success or the Error Code
        ResultCode GetCameraRecordAlarmRate([In()] int cameraIndex, out int frameRate);
        //Sets the Video Frame Rate the Recorder will record Alarm Video at.
        //INPUT: Camera index; frameRate
        //RETURNS: Result Code indicating Success or the Error Code
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode SetCameraRecordAlarmRate([In()] int cameraIndex, [In()] int frameRate);
        
        /// <summary>
        /// These alarm rate bounds are read separately from SetCameraRecordAlarmRate, which does no
        /// range check on the managed side before forwarding its int.
        /// </summary>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraRecordAlarmRateMax([In()] int cameraIndex, out int maxRate);
        
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraRecordAlarmRateMin([In()] int cameraIndex, out int minRate);
        
        //Gets the Video resolution the recorder is using to Record Alarm Video For this camera.
        //INPUT: Camera index
        //OUTPUT: Record Alarm resolution
        //RETURNS: Result Code indicating Success or the Error Code
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode GetCameraRecordAlarmRes([In()] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string alarmResolution);
        
        //Sets the Video resolution the recorder is using to Record Alarm Video For this camera.
        //INPUT: Camera index; Record Alarm resolution
        //RETURNS: Result Code indicating Success or the Error Code
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode SetCameraRecordAlarmRes([In()] int cameraIndex, [In(), MarshalAs(UnmanagedType.BStr)] string alarmResolution);

        /// <summary>
        /// The recording codec name has a getter only, just as the alarm codec at DispId 46 has no
        /// setter.
        /// </summary>
        [DispId(57)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraRecordCodec([In()] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string RecordCodec);

        /// <summary>
        /// Recording quality and sensitivity form the same Get/Set pairs as the alarm ones at
        /// DispIds 47 to 50, but act on regular recording.
        /// </summary>
        [DispId(58)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraRecordCodecQuality([In()] int cameraIndex, out int Quality);
        
        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraRecordCodecQuality([In()] int cameraIndex, [In()] int Quality);
        
        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraRecordCodecSensitivity([In()] int cameraIndex, out int Sensitivity);
        
        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode SetCameraRecordCodecSensitivity([In()] int cameraIndex, [In()] int Sensitivity);
        
        [DispId(62)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraRecordRate([In()] int cameraIndex, out int RecordRate);
        
        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetCameraRecordRate([In()] int cameraIndex, [In()] int RecordRate);
        
        /// <summary>
        /// Like the live and alarm bounds, these values are not consulted by SetCameraRecordRate on
        /// the managed side.
        /// </summary>
        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraRecordRateMax([In()] int cameraIndex, out int maxRate);
        
        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraRecordRateMin([In()] int cameraIndex, out int minRate);
        
        [DispId(66)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraRecordRes([In()] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string RecordResolution);
        
        [DispId(67)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode SetCameraRecordRes([In()] int cameraIndex, [In(), MarshalAs(UnmanagedType.BStr)] string RecordResolution);
        
        /// <summary>
        /// CameraStatus is returned as its underlying integer, so its values must match the native
        /// enumeration exactly; an unmatched value still arrives as an undefined enum member.
        /// </summary>
        [DispId(68)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraStatus([In()] int cameraIndex, out CameraStatus status);
        
        [DispId(69)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraTypeIsIP([In()] int cameraIndex, out bool IsIPType);
        
        /// <summary>
        /// LiveTool is an enum out parameter marshaled by value, and there is no matching setter
        /// here.
        /// </summary>
        [DispId(70)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetCameraLiveTool([In()] int cameraIndex, out LiveTool LiveTool);
        
        /// <summary>
        /// The permission, stream count and sequencing queries below are read-only through this
        /// interface.
        /// </summary>
        [DispId(71)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode GetCameraLiveVideoPermission([In()] int cameraIndex, out bool LiveVideoPermission);

        [DispId(72)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode GetCameraMaxStreams([In()] int cameraIndex, out int MaxStreams);

        [DispId(73)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        ResultCode GetCameraSequenced([In()] int cameraIndex, out bool Sequenced);
        
        /// <summary>
        /// The three alarm triggers differ only in what they add: nothing, an int duration, or a
        /// BSTR message. Each acts on the camera at cameraIndex and returns just a ResultCode.
        /// </summary>
        [DispId(74)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GenerateAlarm([In()] int cameraIndex);
        
        /// <summary>
        /// The duration is an int forwarded unchanged, so zero or negative values reach the native
        /// side and any rejection comes back in the ResultCode.
        /// </summary>
        [DispId(75)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GenerateAlarmWithDuration([In()] int cameraIndex, [In()] int alarmDuration);
        
        /// <summary>
        /// The message crosses as a BSTR copy that the marshaler frees after the call, and a null
        /// string crosses as a null BSTR.
        /// </summary>
        [DispId(76)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GenerateAlarmWithMessage([In()] int cameraIndex, [In(), MarshalAs(UnmanagedType.BStr)] string alarmMessage);
        #endregion        
    }

}
