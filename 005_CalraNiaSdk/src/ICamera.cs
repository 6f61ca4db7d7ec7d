/*
 * Declares the managed view of a native COM camera-configuration interface, through which a caller
 * reads and changes each camera's settings by a zero-or-greater integer index. Calls go from
 * managed code straight to the COM object: the runtime supplies every method body, marshals each
 * argument across the boundary, and hands back a ResultCode with the value in an out parameter.
 * Most settings come as a Get/Set pair over the same cameraIndex. Some status values (alarm,
 * connection, recording, live codec, model name and others) have only a getter. The interface
 * keeps no state of its own; all state lives in the native object behind it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CalraNia.Sdk
{
    /// <summary>
    /// ComImport with a fixed Guid binds this interface to an existing native one, so the Guid must
    /// match the type library exactly or the cast from the COM object fails. FDual means
    /// early-bound calls go through vtable slots that follow declaration order after the IDispatch
    /// methods, so reordering, inserting or removing members here breaks those calls. Late-bound
    /// callers use the DispIds instead, so each DispId must also stay as it is.
    /// </summary>
    [ComImport]
    [Guid("6D8B76F3-7853-43E5-BDF7-BED52D58AB47")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICamera
    {
        /// <summary>
        /// No method carries PreserveSig, so the runtime treats the native HRESULT separately. A
        /// failing HRESULT is thrown as a COMException, and the declared ResultCode is the native
        /// out-retval value. Callers therefore need both a try/catch and a ResultCode check.
        /// InternalCall leaves the body to the runtime's COM dispatch, which is why no method here
        /// has an implementation.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        ResultCode GetCamera([In] int cameraIndex, [MarshalAs(UnmanagedType.Interface)] out ICameraInfo info);

        /// <summary>
        /// The SAFEARRAY of VT_DISPATCH arrives as a plain System.Array, so the caller must cast
        /// each element to ICameraInfo. Lookups by index through GetCamera and enumeration through
        /// this method are separate calls, and this code does not tie them to each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        ResultCode GetAllCameras([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType = typeof(ICameraInfo))] out Array cameras);

        /// <summary>
        /// The alarm post-buffer and pre-buffer come in separate Get/Set pairs with the same shape.
        /// Each takes cameraIndex by value and passes the int straight through with no range check
        /// on the managed side, so any limits are applied natively.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        ResultCode GetCameraAlarmPostBuffer([In] int cameraIndex, out int AlarmRecordPostTime);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        ResultCode SetCameraAlarmPostBuffer([In] int cameraIndex, [In] int AlarmRecordPostTime);

        /// <summary>
        /// The pre-buffer pair mirrors the post-buffer pair. Setting one does nothing to the other
        /// through this interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        ResultCode GetCameraAlarmPreBuffer([In] int cameraIndex, out int AlarmRecordPreTime);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        ResultCode SetCameraAlarmPreBuffer([In] int cameraIndex, [In] int AlarmRecordPreTime);

        /// <summary>
        /// GainMode, and later CameraStatus and LiveTool, are enums and cross the boundary as their
        /// underlying integer. A value the native side returns that has no named member still
        /// arrives as that number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        ResultCode GetCameraAnalogGainMode([In] int cameraIndex, out GainMode GainMode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        ResultCode SetCameraAnalogGainMode([In] int cameraIndex, [In] GainMode GainMode);

        /// <summary>
        /// Under COM interop a bool is marshaled as a VARIANT_BOOL by default. Each bool getter and
        /// setter here depends on that default matching the native signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        ResultCode GetCameraAnalogTermination([In] int cameraIndex, out bool Termination);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        ResultCode SetCameraAnalogTermination([In] int cameraIndex, [In] bool Termination);

        /// <summary>
        /// The bandwidth limit is split into an enable flag and a numeric value with their own
        /// setters. Setting one leaves the other as it was, so turning on a limit usually takes two
        /// calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        ResultCode GetCameraBandwidthLimitIsEnabled([In] int cameraIndex, out bool EnableBandwidthLimit);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        ResultCode SetCameraBandwidthLimitEnabled([In] int cameraIndex, [In] bool EnableBandwidthLimit);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        ResultCode GetCameraBandwidthLimit([In] int cameraIndex, out int BandwidthLimit);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        ResultCode SetCameraBandwidthLimit([In] int cameraIndex, [In] int BandwidthLimit);

        /// <summary>
        /// Data lifetime follows the same enabled-flag and numeric-value split as the bandwidth
        /// limit.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        ResultCode GetCameraDatalifetimeIsEnabled([In] int cameraIndex, out bool DatalifetimeEnabled);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(16)]
        ResultCode SetCameraDatalifetimeEnabled([In] int cameraIndex, [In] bool DatalifetimeEnabled);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        ResultCode GetCameraDatalifetimeDays([In] int cameraIndex, out int DatalifetimeDays);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        ResultCode SetCameraDatalifetimeDays([In] int cameraIndex, [In] int DatalifetimeDays);

        /// <summary>
        /// These state queries (alarmed, audio associated, connected, controllable) have no
        /// matching setter in this interface, so they can only be read here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        ResultCode GetCameraIsAlarmed([In] int cameraIndex, out bool IsAlarmed);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        ResultCode GetCameraIsAudioAssociated([In] int cameraIndex, out bool AudioAssociated);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        ResultCode GetCameraIsConnected([In] int cameraIndex, out bool Connected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        ResultCode GetCameraIsControlable([In] int cameraIndex, out bool Controlable);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        ResultCode GetCameraIsCovert([In] int cameraIndex, out bool Covert);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        ResultCode SetCameraIsCovert([In] int cameraIndex, [In] bool Covert);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        ResultCode GetCameraIsEnabled([In] int cameraIndex, out bool Enabled);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        ResultCode SetCameraIsEnabled([In] int cameraIndex, [In] bool Enabled);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        ResultCode GetCameraIsLockedOut([In] int cameraIndex, out bool LockOut);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        ResultCode SetCameraIsLockedOut([In] int cameraIndex, [In] bool LockOut);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        ResultCode GetCameraIsRecording([In] int cameraIndex, out bool IsRecording);

        /// <summary>
        /// For an out BStr, the native side allocates the BSTR, and the marshaler copies it into a
        /// managed string and then frees it. The caller gets an ordinary string and has nothing to
        /// release. The live codec name itself is read-only here, while its quality and sensitivity
        /// have setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        ResultCode GetCameraLiveCodec([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string LiveCodec);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        ResultCode GetCameraLiveCodecQuality([In] int cameraIndex, out int Quality);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        ResultCode SetCameraLiveCodecQuality([In] int cameraIndex, [In] int Quality);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        ResultCode GetCameraLiveCodecSensitivity([In] int cameraIndex, out int Sensitivity);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        ResultCode SetCameraLiveCodecSensitivity([In] int cameraIndex, [In] int Sensitivity);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        ResultCode GetCameraLiveRate([In] int cameraIndex, out int LiveFrameRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        ResultCode SetCameraLiveRate([In] int cameraIndex, [In] int LiveFrameRate);

        /// <summary>
        /// Live, alarm-record and record frame rates each come with separate Max and Min getters
        /// and no setters. The caller reads those bounds before calling the matching Set*Rate, and
        /// no managed code checks a rate against them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        ResultCode GetCameraLiveRateMax([In] int cameraIndex, out int maxRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        ResultCode GetCameraLiveRateMin([In] int cameraIndex, out int minRate);

        /// <summary>
        /// For an in BStr, the marshaler builds a temporary BSTR from the managed string for the
        /// length of the call. Resolution, location and name setters all pass text this way, and
        /// the format the native side accepts is not defined here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(39)]
        ResultCode GetCameraLiveRes([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string LiveResolution);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        ResultCode SetCameraLiveRes([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)]  string LiveResolution);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        ResultCode GetCameraLocation([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string Location);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        ResultCode SetCameraLocation([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)]  string Location);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(43)]
        ResultCode GetCameraModelName([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string IPServerType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        ResultCode GetCameraName([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        ResultCode SetCameraName([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)]  string Name);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(46)]
        ResultCode GetCameraRecordAlarmCodec([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string codecName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(47)]
        ResultCode GetCameraRecordAlarmCodecQuality([In] int cameraIndex, out int Quality);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(48)]
        ResultCode SetCameraRecordAlarmCodecQuality([In] int cameraIndex, [In] int Quality);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(49)]
        ResultCode GetCameraRecordAlarmCodecSensitivity([In] int cameraIndex, out int Sensitivity);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        ResultCode SetCameraRecordAlarmCodecSensitivity([In] int cameraIndex, [In] int Sensitivity);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        ResultCode GetCameraRecordAlarmRate([In] int cameraIndex, out int frameRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        ResultCode SetCameraRecordAlarmRate([In] int cameraIndex, [In] int frameRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        ResultCode GetCameraRecordAlarmRateMax([In] int cameraIndex, out int maxRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        ResultCode GetCameraRecordAlarmRateMin([In] int cameraIndex, out int minRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        ResultCode GetCameraRecordAlarmRes([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string alarmResolution);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        ResultCode SetCameraRecordAlarmRes([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)]  string alarmResolution);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(57)]
        ResultCode GetCameraRecordCodec([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string RecordCodec);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        ResultCode GetCameraRecordCodecQuality([In] int cameraIndex, out int Quality);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        ResultCode SetCameraRecordCodecQuality([In] int cameraIndex, [In] int Quality);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        ResultCode GetCameraRecordCodecSensitivity([In] int cameraIndex, out int Sensitivity);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61)]
        ResultCode SetCameraRecordCodecSensitivity([In] int cameraIndex, [In] int Sensitivity);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(62)]
        ResultCode GetCameraRecordRate([In] int cameraIndex, out int RecordRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(63)]
        ResultCode SetCameraRecordRate([In] int cameraIndex, [In] int RecordRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64)]
        ResultCode GetCameraRecordRateMax([In] int cameraIndex, out int maxRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65)]
        ResultCode GetCameraRecordRateMin([In] int cameraIndex, out int minRate);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(66)]
        ResultCode GetCameraRecordRes([In] int cameraIndex, [MarshalAs(UnmanagedType.BStr)] out string RecordResolution);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(67)]
        ResultCode SetCameraRecordRes([In] int cameraIndex, [In, MarshalAs(UnmanagedType.BStr)]  string RecordResolution);

        /// <summary>
        /// The overall status is read as a single CameraStatus value. It sits beside the separate
        /// bool getters for connection, recording and alarm, and nothing here keeps the two views
        /// in agreement.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(68)]
        ResultCode GetCameraStatus([In] int cameraIndex, out CameraStatus status);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(69)]
        ResultCode GetCameraTypeIsIP([In] int cameraIndex, out bool IsIPType);

        /// <summary>
        /// The live tool, live-video permission and maximum stream count are read-only per camera
        /// through this interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(70)]
        ResultCode GetCameraLiveTool([In] int cameraIndex, out LiveTool LiveTool);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(71)]
        ResultCode GetCameraLiveVideoPermission([In] int cameraIndex, out bool LiveVideoPermission);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(72)]
        ResultCode GetCameraMaxStreams([In] int cameraIndex, out int MaxStreams);

        /// <summary>
        /// GetCameraSequenced is the last member, so it takes the final vtable slot. New members
        /// belong after it to keep the existing slots where they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(73)]
        ResultCode GetCameraSequenced([In] int cameraIndex, out bool Sequenced);
    }
}
