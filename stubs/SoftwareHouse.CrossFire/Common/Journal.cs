// Stand-in for the host program's journal: the log-format framework the plug-ins derive their message formats from,
// the host's journal types, and Journaling, which renders each sent message the way the host's journal viewer does
// (format class by journal type and code or message id, text from the format's resource key in its assembly or its
// default, tag values in tag order, coded values translated through the part's resources), keeps it and prints it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Shared;

namespace SoftwareHouse.CrossFire.Common.DataServiceLayer
{
    public enum LogFormatTranslationOptions { TextTag, Codification, Enumeration, EnumToString }

    public partial class FormatTagData
    {
        public FormatTagData(string tagName, LogFormatTranslationOptions translationOption = LogFormatTranslationOptions.TextTag)
        {
            TagName = tagName;
            TranslationOption = translationOption;
        }

        public string TagName { get; }
        public LogFormatTranslationOptions TranslationOption { get; }
    }
}

namespace SoftwareHouse.CrossFire.Common.Shared
{
    public partial class LogMessageFormat
    {
        public virtual int MessageId => 0;
        public virtual string FormatKey => null;
        public virtual string DefaultFormatString => null;
        public virtual FormatTagData[] MessageItemTags => new FormatTagData[0];
    }

    public abstract partial class SystemActivityFormat : LogMessageFormat { }

    public abstract partial class SystemErrorFormat : LogMessageFormat { }

    public abstract partial class NetVideoActivityFormat : LogMessageFormat { }

    public abstract partial class JournalLogTypeBase
    {
        // The base class of the formats of this journal type.
        public abstract Type FormatBaseType { get; }
        public virtual string Name => GetType().Name;
    }

    public enum JournalLogNetVideoActivityCode { Unknown, VideoCameraAlarmAlarm, VideoCameraAlarmNoAlarm, VideoLossNormalVideo, VideoLossSignalOff }
}

namespace SoftwareHouse.CrossFire.Common.LogMessageFormats
{
    public partial class SystemActivity : JournalLogTypeBase
    {
        public override Type FormatBaseType => typeof(SystemActivityFormat);
    }

    public partial class SystemError : JournalLogTypeBase
    {
        public override Type FormatBaseType => typeof(SystemErrorFormat);
    }

    public partial class NetVideoActivity : JournalLogTypeBase
    {
        public override Type FormatBaseType => typeof(NetVideoActivityFormat);
    }
}

namespace SoftwareHouse.CrossFire.Common.Core
{
    public partial class Journaling
    {
        // Every rendered journal line, in the order sent.
        public static readonly List<string> Lines = new List<string>();

        readonly Type _journalType;
        readonly Dictionary<string, object> _items = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        string _code;
        int _messageId;

        public Journaling(Type journalType) { _journalType = journalType; }

        public DateTime MessageUTC { get; set; }
        public DateTime MessageDateTime { get; set; }

        public void AddMessageItem(string tag, object value) => _items[tag] = value;

        public void SetMessageCode(string tag, string code, int messageId)
        {
            _items[tag] = code;
            _code = code;
            _messageId = messageId;
        }

        public ServerResult Send()
        {
            try
            {
                string line = Render();
                lock (Lines)
                    Lines.Add(line);
                Console.WriteLine("Journal: " + line);
                return new ServerResult();
            }
            catch (Exception ex)
            {
                return new ServerResult { Exception = ex };
            }
        }

        // A code names its format (format key "..._<code>"); a code that names none is looked up by message id.
        string Render()
        {
            var journalType = (JournalLogTypeBase)Activator.CreateInstance(_journalType);
            List<LogMessageFormat> formats = FormatsOf(journalType.FormatBaseType);
            LogMessageFormat format = formats.FirstOrDefault(f => _code != null && f.FormatKey != null && f.FormatKey.EndsWith("_" + _code, StringComparison.Ordinal))
                ?? formats.FirstOrDefault(f => f.MessageId == _messageId);
            if (format == null)
                return journalType.Name + ": " + string.Join(", ", _items.Select(i => i.Key + "=" + i.Value));
            Assembly assembly = format.GetType().Assembly;
            object[] values = format.MessageItemTags.Select(t => (object)Value(t, assembly)).ToArray();
            return string.Format(CultureInfo.InvariantCulture, Resource(assembly, format.FormatKey) ?? format.DefaultFormatString, values);
        }

        string Value(FormatTagData tag, Assembly assembly)
        {
            _items.TryGetValue(tag.TagName, out object value);
            string text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            return tag.TranslationOption == LogFormatTranslationOptions.TextTag || text == "" ? text : Resource(assembly, text) ?? text;
        }

        static List<LogMessageFormat> FormatsOf(Type baseType)
        {
            string host = typeof(Journaling).Assembly.GetName().Name;
            var formats = new List<LogMessageFormat>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(n => n.Name == host)))
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                formats.AddRange(types.Where(t => t != baseType && !t.IsAbstract && baseType.IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    .Select(t => (LogMessageFormat)Activator.CreateInstance(t)));
            }
            return formats;
        }

        // A text of the assembly's Properties.Resources, or null.
        static string Resource(Assembly assembly, string key)
        {
            Type resources = assembly.GetTypes().FirstOrDefault(t => t.Name == "Resources" && t.Namespace != null && t.Namespace.EndsWith(".Properties", StringComparison.Ordinal));
            if (resources == null || key == null)
                return null;
            try { return new ResourceManager(resources).GetString(key, CultureInfo.InvariantCulture); }
            catch (MissingManifestResourceException) { return null; }
        }
    }
}
