using System.Collections.Generic;
using System.Linq;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Shared;

namespace CalmeLio.Common.VideoEdge4.Common
{
    /// <summary>
    /// Defines a single log message format type message
    /// </summary>
    public class SystemErrorFormat5540 : SystemErrorFormat
    {

        /// <summary>
        /// The system activity format message identifier.   
        /// </summary>
        public override int MessageId
        {
            get { return (int)SystemErrorMessageFormats.DriverError; }
        }

        /// <summary>
        /// The key lookup for formatted message resource.
        /// </summary>
        public override string FormatKey
        {
            get { return "SystemErrorFormatString_5540"; }
        }

        /// <summary>
        /// The default system error format if no resource is provided.
        /// </summary>
        public override string DefaultFormatString
        {
            get { return "VideoEdge4.0 Integration driver {0} error: {1} on computer '{2}'."; }
        }

        /// <summary>
        /// These are custom tags that are associated with this message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                var tags = new List<FormatTagData>
                {
                    // Tag 0: The code associated with this message.
                    new FormatTagData("ActivityCode", LogFormatTranslationOptions.Enumeration),
                    // Tag 1: The error message received.
                    new FormatTagData("ErrorMessage", LogFormatTranslationOptions.TextTag),
                    new FormatTagData("Node", LogFormatTranslationOptions.TextTag)
                };
                return tags.ToArray();
            }
        }
    }
}
