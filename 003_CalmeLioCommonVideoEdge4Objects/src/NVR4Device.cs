using System.Linq;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;

namespace CalmeLio.Common.VideoEdge4.Objects
{
    /// <summary>
    /// Video Server Resource
    /// </summary>
    public interface INVR4VideoServer : IVideoServer
    {
        /// <summary>
        /// Defines if Monitoring is active and updates are received from the video server
        /// </summary>
        bool Monitor { get; set; }
    }

    /// <summary>
    /// Video Camera Resource
    /// </summary>
    public interface INVR4VideoCamera : IVideoCamera

    {
        /// <summary>
        /// Alarm Port 
        /// </summary>
        bool DryContact { get; set; }

        /// <summary>
        /// User Defined Alarm 
        /// </summary>
        bool UserAlarm { get; set; }
    }
}
