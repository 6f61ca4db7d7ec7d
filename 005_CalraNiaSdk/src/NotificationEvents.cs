// The outgoing (source) interfaces of the recorder, their delegates and the event interfaces that name
// each event provider. The IIDs are those the providers' Init passes to FindConnectionPoint.
namespace CalraNia.Sdk
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Declares the recorder's outgoing IDispatch interfaces NotificationEvents and PtzEvents, one
    /// delegate per callback with the same parameters, and hidden event interfaces that let managed
    /// code subscribe with += and -=. Adding a handler through an event interface makes the runtime
    /// use the provider type named in its ComEventInterface attribute to connect to the recorder.
    /// The recorder then calls back by DispId through IDispatch, and the matching delegate receives
    /// the sender Recorder and an event-arguments interface. Recorder derives from
    /// NotificationEvents_Event, so its six events are reachable on any Recorder reference.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("06EDD169-6DD9-4F0A-B869-235C3EE2C719")]
    public interface NotificationEvents
    {
        /// <summary>
        /// InterfaceIsIDispatch means the recorder reaches these methods through Invoke with
        /// DispIds 1 to 6. Each DispId, not the declaration order, picks the callback, so changing
        /// a DispId would send events to the wrong method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void ConnectionStatusChangedEvent([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IConnectionStatusChangedEventArgs eventArgs);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void RecorderStatusNotificationEvent([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IRecorderStatusNotificationEventArgs eventArgs);
        /// <summary>
        /// The storage callback passes IStorageStatusNotificationEventArgs, whose AlarmType is a
        /// RecorderStorageStatus rather than a RecorderStatus.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void StorageStatusNotificationEvent([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IStorageStatusNotificationEventArgs eventArgs);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void CameraNotificationEvent([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] ICameraNotificationEventArgs eventArgs);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void ProtectionStatusNotificationEvent([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IProtectionStatusNotificationEventArgs eventArgs);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        void PropertyChangedNotificationEvent([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IPropertyChangedNotificationEventArgs eventArgs);
    }

    /// <summary>
    /// Each delegate repeats its callback's parameters and marshalling attributes;
    /// ComVisible(false) keeps the delegates out of what is exported to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void NotificationEvents_ConnectionStatusChangedEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IConnectionStatusChangedEventArgs eventArgs);

    [ComVisible(false)]
    public delegate void NotificationEvents_RecorderStatusNotificationEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IRecorderStatusNotificationEventArgs eventArgs);

    [ComVisible(false)]
    public delegate void NotificationEvents_StorageStatusNotificationEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IStorageStatusNotificationEventArgs eventArgs);

    [ComVisible(false)]
    public delegate void NotificationEvents_CameraNotificationEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] ICameraNotificationEventArgs eventArgs);

    [ComVisible(false)]
    public delegate void NotificationEvents_ProtectionStatusNotificationEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IProtectionStatusNotificationEventArgs eventArgs);

    [ComVisible(false)]
    public delegate void NotificationEvents_PropertyChangedNotificationEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IPropertyChangedNotificationEventArgs eventArgs);

    /// <summary>
    /// Each of the six events pairs by name with a NotificationEvents method and takes the delegate
    /// with the same parameters; FHidden marks the interface as hidden in type-library terms.
    /// </summary>
    [ComEventInterface(typeof(NotificationEvents), typeof(NotificationEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface NotificationEvents_Event
    {
        event NotificationEvents_ConnectionStatusChangedEventEventHandler ConnectionStatusChangedEvent;
        event NotificationEvents_RecorderStatusNotificationEventEventHandler RecorderStatusNotificationEvent;
        event NotificationEvents_StorageStatusNotificationEventEventHandler StorageStatusNotificationEvent;
        event NotificationEvents_CameraNotificationEventEventHandler CameraNotificationEvent;
        event NotificationEvents_ProtectionStatusNotificationEventEventHandler ProtectionStatusNotificationEvent;
        event NotificationEvents_PropertyChangedNotificationEventEventHandler PropertyChangedNotificationEvent;
    }

    /// <summary>
    /// The same pattern for clip retrieval: progress, error and completion events, with
    /// ClipRetrieveEvents as the source interface and ClipRetrieveEvents_EventProvider connecting
    /// the handlers.
    /// </summary>
    [ComEventInterface(typeof(ClipRetrieveEvents), typeof(ClipRetrieveEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ClipRetrieveEvents_Event
    {
        event ClipRetrieveEvents_ClipRetrieveProgressEventEventHandler ClipRetrieveProgressEvent;
        event ClipRetrieveEvents_ClipRetrieveErrorEventEventHandler ClipRetrieveErrorEvent;
        event ClipRetrieveEvents_ClipRetrieveCompleteEventEventHandler ClipRetrieveCompleteEvent;
    }

    /// <summary>
    /// PtzEvents has a single callback at DispId 1, carrying the sender and an
    /// IPtzSessionEventArgs.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("516DE684-650A-4D58-8C57-6AD86407F093")]
    public interface PtzEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void PtzSessionEvent([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IPtzSessionEventArgs eventArgs);
    }

    [ComVisible(false)]
    public delegate void PtzEvents_PtzSessionEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder sender, [In, MarshalAs(UnmanagedType.Interface)] IPtzSessionEventArgs eventArgs);

    [ComEventInterface(typeof(PtzEvents), typeof(PtzEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface PtzEvents_Event
    {
        /// <summary>
        /// Subscribing to PtzSessionEvent goes through PtzEvents_EventProvider, as named in the
        /// ComEventInterface attribute above.
        /// </summary>
        event PtzEvents_PtzSessionEventEventHandler PtzSessionEvent;
    }
}
