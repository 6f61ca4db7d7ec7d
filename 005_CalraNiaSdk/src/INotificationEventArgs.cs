/*
 * Describes, as a dual COM interface, the data every SDK notification carries: when the event
 * happened and a SAFEARRAY of dispatch objects typed as KeyValuePair.
 */
namespace CalraNia.Sdk
{
  using System.Runtime.InteropServices;

  [ComImport, Guid("2414CB85-AE35-45D4-89BE-F819B1E88FC6"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  public interface INotificationEventArgs
  {
    [DispId(1)]
    System.DateTime Time { [DispId(1)] get; }
    [DispId(2)]
    System.Array Parameters { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType = typeof(KeyValuePair))] [DispId(2)] get; }
  }
}
