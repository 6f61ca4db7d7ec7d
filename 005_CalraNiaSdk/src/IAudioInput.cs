/*
 * Exposes per-input audio settings and codec details through a dual COM interface, where every
 * method except the list call takes the audio input index first. A caller walks codecs by count
 * and position to get codec id strings. Name, MIME and stream lookups take those ids, while bit
 * rate and quality are read and written per stream string. Method order fixes the vtable layout
 * and DispIds 1 to 15 fix late binding, so neither may change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CalraNia.Sdk
{
    [ComImport, TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)), Guid("5DD1E7CC-167D-4397-BCD0-2098BC5E7E76")]
    public interface IAudioInput
    {
        /// <summary>
        /// Strings cross as BSTRs, and the marshaler copies each out BSTR into a managed string and
        /// frees it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        ResultCode GetAudioInputEncoder([In] int audioinputIndex, [MarshalAs(UnmanagedType.BStr), Out] out string Encoder);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        ResultCode GetAudioInputEncoderIndex([In] int audioinputIndex, [Out] out int EncoderIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        ResultCode GetAudioInputVolume([In] int audioinputIndex, [Out] out int Volume);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        ResultCode SetAudioInputVolume([In] int audioinputIndex, [In] int Volume);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        ResultCode GetAudioInputCodecCount([In] int audioinputIndex, [Out] out int CodecCount);
        /// <summary>
        /// The VT_I4 SafeArray arrives as a System.Array whose elements are Int32 values, read
        /// through the Array API.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        ResultCode GetAudioInputCameraAssociation([In] int audioinputIndex, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4), Out] out Array CameraAssociation);
        /// <summary>
        /// nCodecIndex is a position among the codecs counted by GetAudioInputCodecCount, and the
        /// id string it returns is the key the next three methods take.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        ResultCode GetAudioInputCodecId([In] int audioinputIndex, [In] int nCodecIndex, [MarshalAs(UnmanagedType.BStr), Out] out string strCodecId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        ResultCode GetAudioInputCodecName([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strCodecId, [MarshalAs(UnmanagedType.BStr), Out] out string strCodecName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        ResultCode GetAudioInputCodecMime([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strCodecId, [Out, MarshalAs(UnmanagedType.BStr)] out string strMime);
        /// <summary>
        /// Maps a codec id to a stream string, which the bit rate and quality methods take instead
        /// of the id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        ResultCode GetAudioInputStream([In] int audioinputIndex, [MarshalAs(UnmanagedType.BStr), In] string strCodecId, [MarshalAs(UnmanagedType.BStr), Out] out string strStream);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        ResultCode GetAudioInputCodecBitRate([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strStream, [Out] out int nBitRate);
        /// <summary>
        /// nBitRate has no [In] attribute, but as a by-value int it still marshals in only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        ResultCode SetAudioInputCodecBitRate([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strStream, int nBitRate);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        ResultCode GetAudioInputCodecQuality([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strStream, [Out] out int nQuality);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        ResultCode SetAudioInputCodecQuality([In] int audioinputIndex, [In, MarshalAs(UnmanagedType.BStr)] string strStream, [In] int nQuality);
        /// <summary>
        /// This is the only method with no input index, and it returns its list as a VT_I4
        /// SafeArray, marshaled like the camera association array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
        ResultCode GetAudioInputList([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4), Out] out Array audioInputList);
    }
}
