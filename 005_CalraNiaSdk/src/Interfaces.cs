// Interfaces of the recorder SDK that the interop names but its files did not declare. The code gives
// no GUIDs for them: the ones here are new, not the SDK's.
namespace CalraNia.Sdk
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Declares COM interfaces for calling the recorder SDK (notification-stream connection, clip
    /// retrieval, dry-contact inputs, camera info) and the event-argument interfaces the SDK hands
    /// to handlers. Each is a ComImport dual interface, so managed calls on a wrapper bind to
    /// vtable slots in declaration order, while late-bound callers use the DispIds.
    /// RetrieveClipArgs is the one interface here implemented in managed code: the caller fills a
    /// RetrieveClipArgsClass and passes it to IClipRetrieval.RetrieveClips. The progress, error and
    /// completion argument interfaces further down carry a percentage, an error with a SourceId,
    /// and a file name with channels.
    /// </summary>
    [ComImport, Guid("947446A5-D47D-4153-B170-AD25C042E4CF"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface INotificationConnection
    {
        /// <summary>
        /// Neither method returns a value, so a failing HRESULT from the recorder reaches the
        /// caller only as a COM exception thrown by the wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ConnectNotificationStream();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DisconnectNotificationStream();
    }

    [ComImport, Guid("ED618837-46B9-4044-8672-4CBB2DF502E1"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IClipRetrieval
    {
        /// <summary>
        /// The args object is passed as an interface pointer, so a managed RetrieveClipArgsClass
        /// reaches the SDK through a COM-callable wrapper; the BSTR result comes back as a managed
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RetrieveClips([In, MarshalAs(UnmanagedType.Interface)] RetrieveClipArgs args);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RetrieveClips([In, MarshalAs(UnmanagedType.Interface)] RetrieveClipArgs args, [In, MarshalAs(UnmanagedType.BStr)] string storePath);
        /// <summary>
        /// bool results here marshal as VARIANT_BOOL, the COM interop default, so the recorder's -1
        /// reads as true and 0 as false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool CancelRetrieveClips([In, MarshalAs(UnmanagedType.BStr)] string SourceId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool VerifyClip([In, MarshalAs(UnmanagedType.BStr)] string FileName);
    }

    /// <summary>
    /// Every method returns the SDK's ResultCode as its value, so a call can go wrong in two ways:
    /// a failing HRESULT is thrown as an exception, while a call that completes still hands back a
    /// ResultCode the caller has to check.
    /// </summary>
    [ComImport, Guid("EC089C23-2EFF-4C8D-821D-AC0C16BBA3AE"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IDryContact
    {
        /// <summary>
        /// Each dry-contact method takes the contact's int index first; DeBounce, ActiveState and
        /// CameraAssociation each have a Get with an out value and a Set with an [In] value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetDryContactInputState([In] int drycontactIndex, out bool state);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetDryContactInputDeBounce([In] int drycontactIndex, out int DeBounce);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetDryContactInputDeBounce([In] int drycontactIndex, [In] int DeBounce);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetDryContactInputActiveState([In] int drycontactIndex, [MarshalAs(UnmanagedType.BStr)] out string ActiveState);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetDryContactInputActiveState([In] int drycontactIndex, [In, MarshalAs(UnmanagedType.BStr)] string ActiveState);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetDryContactInputCameraAssociation([In] int drycontactIndex, out int CameraAssociation);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode SetDryContactInputCameraAssociation([In] int drycontactIndex, [In] int CameraAssociation);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        ResultCode GetDryContactList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] out Array dryContactList);
    }

    [ComImport, Guid("85FCD776-A456-47F6-A8FE-EC30D76745BC"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface ICameraInfo
    {
        [DispId(1)]
        int Index { [DispId(1)] get; }
        [DispId(2)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get; }
        [DispId(3)]
        bool IsControlable { [DispId(3)] get; }
    }

    /// <summary>
    /// Declares no members, so casting a wrapper to it only runs a QueryInterface for this IID and
    /// yields nothing callable beyond that.
    /// </summary>
    [ComImport, Guid("660460D1-EEAC-43FD-9659-93D38848908E"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface ICameraFeatureList
    {
    }

    /// <summary>
    /// Arguments of a clip retrieval. The SDK takes any object with this interface, so the class below
    /// is a plain managed one.
    /// </summary>
    [ComImport, Guid("0371165E-A718-4922-A166-68B80B1E5DC5"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface RetrieveClipArgs
    {
        /// <summary>
        /// Each property uses one DispId for get and set so late-bound callers reach the same
        /// member; CameraIndices crosses as a SafeArray of VT_I4, so the Array assigned should hold
        /// int values.
        /// </summary>
        [DispId(1)]
        Array CameraIndices { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] [DispId(1)] get; [param: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] [DispId(1)] set; }
        [DispId(2)]
        bool GetAudio { [DispId(2)] get; [DispId(2)] set; }
        /// <summary>
        /// DateTime crosses as an OLE Automation DATE, which carries no DateTimeKind, so the Kind
        /// of the managed value is not passed on.
        /// </summary>
        [DispId(3)]
        DateTime UtcStartTime { [DispId(3)] get; [DispId(3)] set; }
        [DispId(4)]
        DateTime UtcEndTime { [DispId(4)] get; [DispId(4)] set; }
        [DispId(5)]
        string Format { [return: MarshalAs(UnmanagedType.BStr)] [DispId(5)] get; [param: MarshalAs(UnmanagedType.BStr)] [DispId(5)] set; }
    }

    /// <summary>
    /// ClassInterfaceType.None keeps COM from generating a class interface, so the SDK sees this
    /// object only through RetrieveClipArgs. The auto-properties do no checks: unset members go out
    /// as null arrays and strings, false, and DateTime.MinValue.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class RetrieveClipArgsClass : RetrieveClipArgs
    {
        public Array CameraIndices { get; set; }
        public bool GetAudio { get; set; }
        public DateTime UtcStartTime { get; set; }
        public DateTime UtcEndTime { get; set; }
        public string Format { get; set; }
    }

    /// <summary>
    /// COM interop does not lay out inherited members, so Time and Parameters are redeclared with
    /// new to take this interface's first two slots, ahead of ConnectionStatus at DispId 3.
    /// </summary>
    [ComImport, Guid("9AB0E01E-CEBF-4975-995F-64F6BA509DA6"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IConnectionStatusChangedEventArgs : INotificationEventArgs
    {
        [DispId(1)]
        new DateTime Time { [DispId(1)] get; }
        [DispId(2)]
        new Array Parameters { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType = typeof(KeyValuePair))] [DispId(2)] get; }
        [DispId(3)]
        RecorderConnectionStatus ConnectionStatus { [DispId(3)] get; }
    }

    [ComImport, Guid("75B38275-1656-4207-A66F-F45E219FF042"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface ICameraNotificationEventArgs : INotificationEventArgs
    {
        [DispId(1)]
        new DateTime Time { [DispId(1)] get; }
        [DispId(2)]
        new Array Parameters { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType = typeof(KeyValuePair))] [DispId(2)] get; }
        [DispId(3)]
        int cameraIndex { [DispId(3)] get; }
        [DispId(4)]
        CameraAlertStatus AlarmType { [DispId(4)] get; }
        [DispId(5)]
        bool IsBegin { [DispId(5)] get; }
    }

    /// <summary>
    /// Not derived from INotificationEventArgs, so it has no Time or Parameters; its single getter
    /// is PercentageComplete.
    /// </summary>
    [ComImport, Guid("9034A9C5-1BE7-4F4D-9FFC-BB2018E6F0DB"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IClipRetrieveProgressEventArgs
    {
        [DispId(1)]
        int PercentageComplete { [DispId(1)] get; }
    }

    [ComImport, Guid("BC5EF594-BC86-4387-99AA-4AF2CE755D61"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IClipRetrieveErrorEventArgs
    {
        [DispId(1)]
        ClipRetrievalError ClipRetrievalError { [DispId(1)] get; }
        [DispId(2)]
        string SourceId { [return: MarshalAs(UnmanagedType.BStr)] [DispId(2)] get; }
    }

    /// <summary>
    /// Completion arguments hold the file name, an int SafeArray of channels, recorder address and
    /// name, and SourceId at DispIds 1 to 5; SourceId is DispId 5 here but 2 in the error
    /// arguments.
    /// </summary>
    [ComImport, Guid("23C94DDB-4320-4611-9C82-0380A973D24E"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IClipRetrieveCompleteEventArgs
    {
        [DispId(1)]
        string FileName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1)] get; }
        [DispId(2)]
        Array AvailableCameraChannel { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] [DispId(2)] get; }
        [DispId(3)]
        string RecorderIp { [return: MarshalAs(UnmanagedType.BStr)] [DispId(3)] get; }
        [DispId(4)]
        string recorderName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(4)] get; }
        [DispId(5)]
        string SourceId { [return: MarshalAs(UnmanagedType.BStr)] [DispId(5)] get; }
    }
}
