using System.Collections.Generic;
using System.Linq;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Shared;

namespace CalmeLio.Common.VideoEdge4.Common
{
    /// <summary>
    /// Defines a single log message format type message
    /// </summary>
    public class SystemActivityFormat5540 : SystemActivityFormat
    {

        /// <summary>
        /// The system activity format message identifier.   
        /// </summary>
        public override int MessageId
        {
            get { return (int)SystemActivityMessageFormats.DriverActivity; }
        }

        /// <summary>
        /// The key lookup for formatted message resource.
        /// </summary>
        public override string FormatKey
        {
            get { return "SystemActivityFormatString_5540"; }
        }

        /// <summary>
        /// The default sytem log format if no resource is provided.
        /// </summary>
        public override string DefaultFormatString
        {
            get { return "System Activity: VideoEdge4.0 Integration driver {0} on computer '{1}'."; }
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
                    new FormatTagData("ActivityCode", LogFormatTranslationOptions.Codification),
                    new FormatTagData("Node", LogFormatTranslationOptions.TextTag)
                };
                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Device activity messages.
    /// </summary>
    public class VE4DeviceActivityFormatBeginDryContact : NVR4DeviceActivityFormat
    {
        /// <summary>
        /// Gets the message id being formatted.
        /// </summary>
        /// <value>The message id.</value>
        public override int MessageId
        {
            get
            {
                return (int)DeviceActivityMessageFormats.BeginDryContact;
            }
        }


        /// <summary>
        /// Gets the format key.
        /// </summary>
        /// <value>The format key value.</value>
        public override string FormatKey
        {
            get
            {
                return "VE4DeviceActivityFormatString_BeginDryContact";
            }
        }


        /// <summary>
        /// Gets the default format string.
        /// </summary>
        /// <value>The default format string.</value>
        public override string DefaultFormatString
        {
            get
            {
                return "NetVideo Activity: camera dry contact alarm started on VideoEdge4.0 Video Camera '{0}'.";
            }
        }


        /// <summary>
        /// These are custom tags that are associated with this message.
        /// </summary>
        /// <value>The message item tags.</value>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                var tags = new List<FormatTagData>
                {
                    // Tag 0: The activity object name.
                    new FormatTagData(
                        "PrimaryObjectName",
                        LogFormatTranslationOptions.TextTag),
                    // Tag 1: The code associated with this message.
                    new FormatTagData(
                        "DeviceStateCode",
                        LogFormatTranslationOptions.Codification)
                };
                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Device activity messages.
    /// </summary>
    public class VE4DeviceActivityFormatEndDryContact : NVR4DeviceActivityFormat
    {
        /// <summary>
        /// Gets the message id being formatted.
        /// </summary>
        /// <value>The message id.</value>
        public override int MessageId
        {
            get
            {
                return (int)DeviceActivityMessageFormats.EndDryContact;
            }
        }


        /// <summary>
        /// Gets the format key.
        /// </summary>
        /// <value>The format key value.</value>
        public override string FormatKey
        {
            get
            {
                return "VE4DeviceActivityFormatString_EndDryContact";
            }
        }


        /// <summary>
        /// Gets the default format string.
        /// </summary>
        /// <value>The default format string.</value>
        public override string DefaultFormatString
        {
            get
            {
                return "NetVideo Activity: camera dry contact alarm ended on VideoEdge4.0 Video Camera '{0}'.";
            }
        }


        /// <summary>
        /// These are custom tags that are associated with this message.
        /// </summary>
        /// <value>The message item tags.</value>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                var tags = new List<FormatTagData>
                {
                    // Tag 0: The activity object name.
                    new FormatTagData(
                        "PrimaryObjectName",
                        LogFormatTranslationOptions.TextTag),
                    // Tag 1: The code associated with this message.
                    new FormatTagData(
                        "DeviceStateCode",
                        LogFormatTranslationOptions.Codification)
                };
                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Device activity messages.
    /// </summary>
    public class VE4DeviceActivityFormatBeginUserAlarm : NVR4DeviceActivityFormat
    {
        /// <summary>
        /// Gets the message id being formatted.
        /// </summary>
        /// <value>The message id.</value>
        public override int MessageId
        {
            get
            {
                return (int)DeviceActivityMessageFormats.BeginUserAlarm;
            }
        }


        /// <summary>
        /// Gets the format key.
        /// </summary>
        /// <value>The format key value.</value>
        public override string FormatKey
        {
            get
            {
                return "VE4DeviceActivityFormatString_BeginUserAlarm";
            }
        }


        /// <summary>
        /// Gets the default format string.
        /// </summary>
        /// <value>The default format string.</value>
        public override string DefaultFormatString
        {
            get
            {
                return "NetVideo Activity: camera user alarm started on VideoEdge4.0 Video Camera '{0}'.";
            }
        }


        /// <summary>
        /// These are custom tags that are associated with this message.
        /// </summary>
        /// <value>The message item tags.</value>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                var tags = new List<FormatTagData>
                {
                    // Tag 0: The activity object name.
                    new FormatTagData(
                        "PrimaryObjectName",
                        LogFormatTranslationOptions.TextTag),
                    // Tag 1: The code associated with this message.
                    new FormatTagData(
                        "DeviceStateCode",
                        LogFormatTranslationOptions.Codification)
                };
                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Device activity messages.
    /// </summary>
    public class VE4DeviceActivityFormatEndUserAlarm : NVR4DeviceActivityFormat
    {
        /// <summary>
        /// Gets the message id being formatted.
        /// </summary>
        /// <value>The message id.</value>
        public override int MessageId
        {
            get
            {
                return (int)DeviceActivityMessageFormats.EndUserAlarm;
            }
        }


        /// <summary>
        /// Gets the format key.
        /// </summary>
        /// <value>The format key value.</value>
        public override string FormatKey
        {
            get
            {
                return "VE4DeviceActivityFormatString_EndUserAlarm";
            }
        }


        /// <summary>
        /// Gets the default format string.
        /// </summary>
        /// <value>The default format string.</value>
        public override string DefaultFormatString
        {
            get
            {
                return "NetVideo Activity: camera user alarm ended on VideoEdge4.0 Video Camera '{0}'.";
            }
        }


        /// <summary>
        /// These are custom tags that are associated with this message.
        /// </summary>
        /// <value>The message item tags.</value>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                var tags = new List<FormatTagData>
                {
                    // Tag 0: The activity object name.
                    new FormatTagData(
                        "PrimaryObjectName",
                        LogFormatTranslationOptions.TextTag),
                    // Tag 1: The code associated with this message.
                    new FormatTagData(
                        "DeviceStateCode",
                        LogFormatTranslationOptions.Codification)
                };
                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Device activity messages.
    /// </summary>
    public class VE4DeviceActivityFormatRecorderStateNormal : NVR4DeviceActivityFormat
    {
        /// <summary>
        /// Gets the message id being formatted.
        /// </summary>
        /// <value>The message id.</value>
        public override int MessageId
        {
            get
            {
                return (int)DeviceActivityMessageFormats.RecorderStateNormal;
            }
        }


        /// <summary>
        /// Gets the format key.
        /// </summary>
        /// <value>The format key value.</value>
        public override string FormatKey
        {
            get
            {
                return "VE4DeviceActivityFormatString_RecorderStateNormal";
            }
        }


        /// <summary>
        /// Gets the default format string.
        /// </summary>
        /// <value>The default format string.</value>
        public override string DefaultFormatString
        {
            get
            {
                return "VideoEdge4 Server '{0}' recorder state normal.";
            }
        }


        /// <summary>
        /// These are custom tags that are associated with this message.
        /// </summary>
        /// <value>The message item tags.</value>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                var tags = new List<FormatTagData>
                {
                    // Tag 0: The activity object name.
                    new FormatTagData(
                        "PrimaryObjectName",
                        LogFormatTranslationOptions.TextTag),
                    // Tag 1: The code associated with this message.
                    new FormatTagData(
                        "DeviceStateCode",
                        LogFormatTranslationOptions.Codification)
                };
                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Device activity messages.
    /// </summary>
    public class VE4DeviceActivityFormatStorageStatusNormal : NVR4DeviceActivityFormat
    {
        /// <summary>
        /// Gets the message id being formatted.
        /// </summary>
        /// <value>The message id.</value>
        public override int MessageId
        {
            get
            {
                return (int)DeviceActivityMessageFormats.StorageStatusNormal;
            }
        }


        /// <summary>
        /// Gets the format key.
        /// </summary>
        /// <value>The format key value.</value>
        public override string FormatKey
        {
            get
            {
                return "VE4DeviceActivityFormatString_StorageStatusNormal";
            }
        }


        /// <summary>
        /// Gets the default format string.
        /// </summary>
        /// <value>The default format string.</value>
        public override string DefaultFormatString
        {
            get
            {
                return "VideoEdge4 Server '{0}' storage state normal.";
            }
        }


        /// <summary>
        /// These are custom tags that are associated with this message.
        /// </summary>
        /// <value>The message item tags.</value>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                var tags = new List<FormatTagData>
                {
                    // Tag 0: The activity object name.
                    new FormatTagData(
                        "PrimaryObjectName",
                        LogFormatTranslationOptions.TextTag),
                    // Tag 1: The code associated with this message.
                    new FormatTagData(
                        "DeviceStateCode",
                        LogFormatTranslationOptions.Codification)
                };
                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Device activity messages.
    /// </summary>
    public class VE4DeviceActivityFormatProtectionStatusNone : NVR4DeviceActivityFormat
    {
        /// <summary>
        /// Gets the message id being formatted.
        /// </summary>
        /// <value>The message id.</value>
        public override int MessageId
        {
            get
            {
                return (int)DeviceActivityMessageFormats.ProtectionStatusNone;
            }
        }


        /// <summary>
        /// Gets the format key.
        /// </summary>
        /// <value>The format key value.</value>
        public override string FormatKey
        {
            get
            {
                return "VE4DeviceActivityFormatString_ProtectionStatusNone";
            }
        }


        /// <summary>
        /// Gets the default format string.
        /// </summary>
        /// <value>The default format string.</value>
        public override string DefaultFormatString
        {
            get
            {
                return "VideoEdge4 Server '{0}' protection state normal.";
            }
        }


        /// <summary>
        /// These are custom tags that are associated with this message.
        /// </summary>
        /// <value>The message item tags.</value>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                var tags = new List<FormatTagData>
                {
                    // Tag 0: The activity object name.
                    new FormatTagData(
                        "PrimaryObjectName",
                        LogFormatTranslationOptions.TextTag),
                    // Tag 1: The code associated with this message.
                    new FormatTagData(
                        "DeviceStateCode",
                        LogFormatTranslationOptions.Codification)
                };
                return tags.ToArray();
            }
        }
    }
    /// <summary>
    /// Device activity messages.
    /// </summary>
    public class VE4DeviceActivityFormatProtectionStatusMonitor : NVR4DeviceActivityFormat
    {
        /// <summary>
        /// Gets the message id being formatted.
        /// </summary>
        /// <value>The message id.</value>
        public override int MessageId
        {
            get
            {
                return (int)DeviceActivityMessageFormats.ProtectionStatusMonitor;
            }
        }


        /// <summary>
        /// Gets the format key.
        /// </summary>
        /// <value>The format key value.</value>
        public override string FormatKey
        {
            get
            {
                return "VE4DeviceActivityFormatString_ProtectionStatusMonitor";
            }
        }


        /// <summary>
        /// Gets the default format string.
        /// </summary>
        /// <value>The default format string.</value>
        public override string DefaultFormatString
        {
            get
            {
                return "VideoEdge4 Server '{0}' protection status monitor.";
            }
        }


        /// <summary>
        /// These are custom tags that are associated with this message.
        /// </summary>
        /// <value>The message item tags.</value>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                var tags = new List<FormatTagData>
                {
                    // Tag 0: The activity object name.
                    new FormatTagData(
                        "PrimaryObjectName",
                        LogFormatTranslationOptions.TextTag),
                    // Tag 1: The code associated with this message.
                    new FormatTagData(
                        "DeviceStateCode",
                        LogFormatTranslationOptions.Codification)
                };
                return tags.ToArray();
            }
        }
    }
}
