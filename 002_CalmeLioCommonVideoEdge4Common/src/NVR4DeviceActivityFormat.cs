using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Shared;

namespace CalmeLio.Common.VideoEdge4.Common
{
    /// <summary>
    /// Defines a log format type for device related messages.
    /// </summary>
    public class NVR4DeviceActivityFormat : LogMessageFormat
    {
    }

}
