namespace CalraNia.Sdk.Recorders
{
    using System.Runtime.InteropServices;
    using CalraNia.Sdk;

    /// <summary>
    /// The coclass interface of RecorderClass: its default interface and its default event interface.
    /// </summary>
    [ComImport, Guid("F8B86280-FD73-4699-B380-91583836E2D6"), CoClass(typeof(RecorderClass))]
    public interface Recorder : IRecorder, NotificationEvents_Event
    {
    }
}
