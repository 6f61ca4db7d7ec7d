/*
 * Defines device activity message 3, for degrading RAID. It follows the same pattern as its
 * siblings, with its own id, resource key and fallback text with a '{0}' server slot.
 */
using System.Collections.Generic;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;

namespace CalmeLio.Common.VideoEdge4.Common
{
    public class VE4DeviceActivityFormatRAIDDegraiding : NVR4DeviceActivityFormat
    {
        public override int MessageId { get { return 3; } }
        public override string FormatKey { get { return "VE4DeviceActivityFormatString_RAIDDegraiding"; } }
        public override string DefaultFormatString { get { return "Server RAID is degrading on Server '{0}'."; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The tags are built anew on each get, PrimaryObjectName before DeviceStateCode.
                // The second tag requests enum-to-string translation, and each caller gets its own
                // array.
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
