/*
 * Defines device activity message 6, for an overheating server. It supplies the id, resource key,
 * a fallback text that names the server through '{0}', and the two item tags.
 */
using System.Collections.Generic;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;

namespace CalmeLio.Common.VideoEdge4.Common
{
    public class VE4DeviceActivityFormatOverheating : NVR4DeviceActivityFormat
    {
        public override int MessageId { get { return 6; } }
        public override string FormatKey { get { return "VE4DeviceActivityFormatString_Overheating"; } }
        public override string DefaultFormatString { get { return "Server overheating on Server '{0}'."; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // A new list and array are made on each access, so callers get separate arrays.
                // DeviceStateCode is converted from an enum to text.
                var tags = new List<FormatTagData>
                            {
                                new FormatTagData("PrimaryObjectName"),
                                new FormatTagData("DeviceStateCode",LogFormatTranslationOptions.EnumToString)
                            };

                return tags.ToArray();
            }
        }

    }
}
