using System;
using System.Security.Permissions;
using SoftwareHouse.CrossFire.Common.Shared;

/// <summary>
/// CalmeLio.Common.VideoEdge4.Common
/// </summary>
namespace CalmeLio.Common.VideoEdge4.Common
{
    /// <summary>
    /// Provides the implementation for device activity mesages.
    /// </summary>
    public class NVR4DeviceActivity : JournalLogTypeBase
    {
        /// <summary>
        /// Defines the base type for all device activity messages.
        /// </summary>
        public override Type FormatBaseType
        {
            get { return typeof(NVR4DeviceActivityFormat); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name of this log event.</value>
        public override string Name
        {
            get
            {
                return GetType().Name;
            }
        }
    }
}
