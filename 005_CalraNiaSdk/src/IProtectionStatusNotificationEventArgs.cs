/*
 * Adds a RecorderProtectionStatus alarm type, at DispId 3, to the common notification data.
 */
namespace CalraNia.Sdk
{
  using System.Runtime.InteropServices;

  [ComImport, Guid("BF09CFAB-996E-4D01-8B99-77A05AF73592"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  public interface IProtectionStatusNotificationEventArgs : INotificationEventArgs
  {
    /// <summary>
    /// The base members are repeated ahead of AlarmType so the interop vtable matches the COM
    /// interface. Reordering them would route calls to the wrong slots.
    /// </summary>
    [DispId(1)]
    new System.DateTime Time { [DispId(1)] get; }
    [DispId(2)]
    new System.Array Parameters { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType = typeof(KeyValuePair))] [DispId(2)] get; }
    [DispId(3)]
    RecorderProtectionStatus AlarmType { [DispId(3)] get; }
  }
}
