/*
 * Gives, for a PTZ session event, the camera number it concerns and a ResultCode, through two
 * read-only dispatch properties.
 */
namespace CalraNia.Sdk
{
  using System.Runtime.InteropServices;

  [ComImport, Guid("E3D46D4F-1A04-48D6-BC4C-10063DDA2B14"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
  public interface IPtzSessionEventArgs
  {
    [DispId(1)]
    int CameraNumber { [DispId(1)] get; }
    [DispId(2)]
    ResultCode ErrorCode { [DispId(2)] get; }
  }
}
