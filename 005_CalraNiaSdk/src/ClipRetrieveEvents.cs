/*
 * Declares the dispatch-only callback interface that reports clip retrieval progress, errors and
 * completion. Each callback carries the recorder and an event-argument interface. The interface is
 * IDispatch-only, so calls arrive by DispId rather than by vtable slot, and the ids 1 to 3 must
 * stay as they are. The three delegates repeat the callback signatures for managed handlers and
 * are hidden from COM.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CalraNia.Sdk
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("777D8C59-604C-409D-B4A6-C31A89CDC3F3")]
    public interface ClipRetrieveEvents
    {
        /// <summary>
        /// The runtime supplies the body, and both arguments cross as COM interface pointers rather
        /// than as copies.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void ClipRetrieveProgressEvent([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder recorder, [In, MarshalAs(UnmanagedType.Interface)] IClipRetrieveProgressEventArgs args);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void ClipRetrieveErrorEvent([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder recorder, [In, MarshalAs(UnmanagedType.Interface)] IClipRetrieveErrorEventArgs args);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void ClipRetrieveCompleteEvent([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder recorder, [In, MarshalAs(UnmanagedType.Interface)] IClipRetrieveCompleteEventArgs args);
    }

    /// <summary>
    /// Matches ClipRetrieveCompleteEvent parameter for parameter, including its marshaling.
    /// </summary>
    [ComVisible(false)]
    public delegate void ClipRetrieveEvents_ClipRetrieveCompleteEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder recorder, [In, MarshalAs(UnmanagedType.Interface)] IClipRetrieveCompleteEventArgs args);

    [ComVisible(false)]
    public delegate void ClipRetrieveEvents_ClipRetrieveErrorEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder recorder, [In, MarshalAs(UnmanagedType.Interface)] IClipRetrieveErrorEventArgs args);

    [ComVisible(false)]
    public delegate void ClipRetrieveEvents_ClipRetrieveProgressEventEventHandler([In, MarshalAs(UnmanagedType.Interface)] CalraNia.Sdk.Recorders.Recorder recorder, [In, MarshalAs(UnmanagedType.Interface)] IClipRetrieveProgressEventArgs args);
}
