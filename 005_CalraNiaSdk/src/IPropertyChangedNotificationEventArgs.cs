/*
 * Adds the changed property's name and its value to the common notification data; the value is
 * marshalled as a SAFEARRAY of BSTR strings.
 */
namespace CalraNia.Sdk
{
  using System.Runtime.InteropServices;

  [ComImport, Guid("7C1148C1-A4C0-4CDA-B318-F6F6A8E990F2"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  public interface IPropertyChangedNotificationEventArgs : INotificationEventArgs
  {
    /// <summary>
    /// Redeclared with new because .NET interop does not lay out inherited members in the vtable.
    /// These two must stay first and in this order.
    /// </summary>
    [DispId(1)]
    new System.DateTime Time { [DispId(1)] get; }
    [DispId(2)]
    new System.Array Parameters { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_DISPATCH, SafeArrayUserDefinedSubType = typeof(KeyValuePair))] [DispId(2)] get; }
    [DispId(3)]
    string PropertyName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(3)] get; }
    [DispId(4)]
    System.Array PropertyValue { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] [DispId(4)] get; }
  }
}
