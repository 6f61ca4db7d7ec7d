/*
 * Exposes alarm settings through a dual COM interface as getter and setter pairs. Each pair uses
 * consecutive DispIds, with the getter on the even id. Because the interface is dual, callers may
 * bind by vtable slot, which follows declaration order, or by DispId, so reordering the methods or
 * renumbering the ids breaks existing callers. Each method's ResultCode is the retval of the
 * underlying call, and since signatures are not preserved, a failing HRESULT surfaces as a
 * COMException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CalraNia.Sdk
{
    [ComImport, TypeLibType((TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)), Guid("6F004CD8-0D81-477B-B88D-17B0C2F94143")]
    public interface IAlarmSetting
    {
        /// <summary>
        /// DispIds start at 2 and rise by one per method up to 0x13 (19).
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        ResultCode GetAlarmRecordDuration([Out] out int RecordDuration);
        /// <summary>
        /// Setters only pass values in, so the outcome has to be read from the returned ResultCode.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        ResultCode SetAlarmRecordDuration([In] int RecordDuration);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        ResultCode GetAlarmRecordSensitivity([Out] out RecordSensitivity RecordSensitivity);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        ResultCode SetAlarmRecordSensitivity([In] RecordSensitivity RecordSensitivity);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        ResultCode GetAlarmRecordResolution([Out] out RecordResolution RecordResolution);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        ResultCode SetAlarmRecordResolution([In] RecordResolution RecordResolution);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        ResultCode GetAlarmRecordQuality([Out] out RecordQuality RecordQuality);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        ResultCode SetAlarmRecordQuality([In] RecordQuality RecordQuality);
        /// <summary>
        /// From here on, bool values cross as COM booleans (VARIANT_BOOL) under default interop
        /// marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        ResultCode GetAlarmLatchMessage([Out] out bool LatchMessage);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        ResultCode SetAlarmLatchMessage([In] bool LatchMessage);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        ResultCode GetAlarmUnitAlarmOut([Out] out bool UnitAlarmOut);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        ResultCode SetAlarmUnitAlarmOut([In] bool UnitAlarmOut);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        ResultCode GetAlarmDisplayMessage([Out] out bool DisplayMessage);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
        ResultCode SetAlarmDisplayMessage([In] bool DisplayMessage);
        /// <summary>
        /// Ids switch to hex here: 0x10 is 16, continuing directly from 15 with no gap.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        ResultCode GetAlarmVideoLoss([Out] out bool VideoLoss);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        ResultCode SetAlarmVideoLoss([In] bool VideoLoss);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
        ResultCode GetAlarmMessageAlarm([Out] out bool MessageAlarm);
        /// <summary>
        /// In the last pair, 0x12 (18) is the getter and 0x13 (19) is the setter, which ends the
        /// even-odd pattern that began at 2 and 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)]
        ResultCode SetAlarmMessageAlarm([In] bool MessageAlarm);
    }
}
