// Stand-in for the host program's data layer: its persistent object bases (DataServiceObject, VideoServer, VideoCamera,
// ActionItem, ScheduleItem), their attributes, and ClientServerConnection, here an in-memory store that behaves like the
// host's database: Find* hands out copies, only Persist/Update change what is stored, new objects get ids, a deletion
// mark deletes on persist, a persisted Container persists its children, saving runs the object's Validate hook first,
// and changes and deletions reach the callbacks registered for the type or object key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;

namespace SoftwareHouse.CrossFire.Common.Core
{
    public partial class ObjectKey
    {
        // Text form "<class full name>:<object id>"; object ids are unique over all classes.
        public ObjectKey(string key)
        {
            int i = key.LastIndexOf(':');
            ClassName = i < 0 ? null : key.Substring(0, i);
            ObjectID = int.Parse(key.Substring(i + 1), CultureInfo.InvariantCulture);
        }

        public string ClassName { get; }
        public int ObjectID { get; }
        public override string ToString() => ClassName + ":" + ObjectID;
        public override bool Equals(object obj) => obj is ObjectKey k && k.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();
    }

    public partial class ServerFault
    {
        public ServerFault(string message) { Message = message; }
        public string Message { get; }
        public override string ToString() => Message;
    }

    public partial class ServerResult
    {
        public ServerFault Fault { get; set; }
        public Exception Exception { get; set; }
    }

    public partial class ServerComponentException : Exception
    {
        public ServerComponentException(string message) : base(message) { }
        public ServerComponentException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace SoftwareHouse.CrossFire.Common.Core.Utils
{
    internal static partial class NamespaceHolder { }
}

namespace SoftwareHouse.CrossFire.Server.VideoServerComponent.Core
{
    internal static partial class NamespaceHolder { }
}

namespace SoftwareHouse.CrossFire.Common.DataServiceLayer
{
    public enum ObjectState { New, AddPending, Loaded }

    public enum DataServiceLayerExceptionCode { Unknown, DataValidation }

    public partial class DataServiceException : Exception
    {
        static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            ["IPAddressCannotBeEmpty"] = "The IP address cannot be empty.",
            ["IPAddressNotValid"] = "The IP address is not valid.",
        };

        public DataServiceException(string resourceKey, Type resourceType)
            : base(Texts.TryGetValue(resourceKey, out string text) ? text : resourceKey)
        {
            ResourceKey = resourceKey;
            ResourceType = resourceType;
        }

        public string ResourceKey { get; }
        public Type ResourceType { get; }
        public DataServiceLayerExceptionCode ReasonCode { get; set; }
    }

    public interface IDataServiceObject : IDisposable
    {
        int ObjectID { get; }
        ObjectKey ObjectKey { get; }
        ObjectState State { get; }
        bool MarkForDeletion { get; set; }
        DataServiceContainer Container { get; }
        Type ClassType { get; }
        string Name { get; set; }
        bool Enabled { get; set; }
        bool Template { get; set; }
    }

    public interface IDataServiceCollection : IEnumerable
    {
        int Count { get; }
    }

    public partial class DataServiceCollection : List<DataServiceObject>, IDataServiceCollection { }

    public partial class DataServiceContainer : List<IDataServiceObject> { }

    public partial class DataServiceObject : IDataServiceObject
    {
        [ThreadStatic] static bool _loading;
        Dictionary<string, object> _bag = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        // A new object initializes itself; a copy out of the store is initialized by the store once its values are in.
        public DataServiceObject()
        {
            if (!_loading)
                Initialize(false);
        }

        // The persistent values, by property name (case-insensitive).
        public object this[string name]
        {
            get => _bag.TryGetValue(name, out object v) ? v : null;
            set => _bag[name] = value;
        }

        protected T Get<T>(string name, T defaultValue = default(T))
        {
            object v = this[name];
            if (v == null) return defaultValue;
            if (v is T t) return t;
            return (T)ConvertTo(v, typeof(T));
        }

        internal static object ConvertTo(object v, Type t)
        {
            return t.IsEnum ? (v is string s ? Enum.Parse(t, s) : Enum.ToObject(t, v)) : Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        public int ObjectID { get; internal set; }
        public ObjectKey ObjectKey => new ObjectKey(GetType().FullName + ":" + ObjectID);
        public ObjectState State { get; internal set; } = ObjectState.New;
        public bool MarkForDeletion { get; set; }
        public DataServiceContainer Container { get; } = new DataServiceContainer();
        public Type ClassType => GetType();
        public string Name { get => Get<string>(nameof(Name)); set => this[nameof(Name)] = value; }
        public bool Enabled { get => Get<bool>(nameof(Enabled)); set => this[nameof(Enabled)] = value; }
        public bool Template { get => Get<bool>(nameof(Template)); set => this[nameof(Template)] = value; }
        public Type ParentObjectType { get => Get<Type>(nameof(ParentObjectType)); set => this[nameof(ParentObjectType)] = value; }
        public int ParentObjectID { get => Get<int>(nameof(ParentObjectID)); set => this[nameof(ParentObjectID)] = value; }

        // Runs when the object is created or loaded; a loaded object with loadContainer gets copies of its children.
        protected virtual void Initialize(bool loadContainer)
        {
            if (loadContainer && State != ObjectState.New)
                Container.AddRange(ClientServerConnection.Instance.LoadChildren(ObjectID));
        }

        // The validation a save runs first; throws a DataServiceException when the object may not be saved.
        protected internal virtual void Validate() { }

        public void Dispose() { }

        // Two persistent objects are the same object when they have the same type and a non-zero ObjectID.
        public override bool Equals(object obj) => ReferenceEquals(this, obj) || obj is DataServiceObject o && o.GetType() == GetType() && ObjectID != 0 && o.ObjectID == ObjectID;
        public override int GetHashCode() => ObjectID != 0 ? GetType().GetHashCode() ^ ObjectID : base.GetHashCode();

        internal IDictionary<string, object> Values => _bag;

        internal static DataServiceObject Copy(DataServiceObject source, bool loadContainer)
        {
            DataServiceObject copy;
            _loading = true;
            try { copy = (DataServiceObject)Activator.CreateInstance(source.GetType(), true); }
            finally { _loading = false; }
            copy._bag = new Dictionary<string, object>(source._bag, StringComparer.OrdinalIgnoreCase);
            copy.ObjectID = source.ObjectID;
            copy.State = ObjectState.Loaded;
            copy.Initialize(loadContainer);
            return copy;
        }
    }

    public partial class PropertyChangedEventArgs : EventArgs
    {
        public string Property { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }
    }

    public partial class ObjectChangedEventArgs : EventArgs
    {
        public ObjectKey ObjectKey { get; set; }
        public PropertyChangedEventArgs[] ChangedProperties { get; set; }
    }

    public partial class ObjectDeletedEventArgs : EventArgs
    {
        public ObjectKey ObjectKey { get; set; }
    }

    // Attributes the host reads to persist and show an object type; here they only carry their values.
    [AttributeUsage(AttributeTargets.Class)]
    public partial class PersistentClassAttribute : Attribute
    {
        public PersistentClassAttribute(string name, bool flag) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public partial class PersistentPropertyAttribute : Attribute
    {
        public PersistentPropertyAttribute(string name, System.Data.DbType dbType) { Name = name; DbType = dbType; }
        public string Name { get; }
        public System.Data.DbType DbType { get; }
        public bool Nullable { get; set; }
        public bool IsIndex { get; set; }
        public object DefaultValue { get; set; }
    }

    public partial class UserSelectableAttribute : Attribute { }

    public partial class ClassDescriptionAttribute : Attribute
    {
        public ClassDescriptionAttribute(Type resourceType, string key) { ResourceType = resourceType; Key = key; }
        public Type ResourceType { get; }
        public string Key { get; }
    }

    public partial class ToolTipTextAttribute : Attribute
    {
        public ToolTipTextAttribute(Type resourceType, string key) { ResourceType = resourceType; Key = key; }
        public Type ResourceType { get; }
        public string Key { get; }
    }

    public partial class UserInterfaceProperty : Attribute
    {
        public enum ControlTypes { Default, CheckBox }
        public ControlTypes ControlType { get; set; }
        public bool QuickSearch { get; set; }
    }

    public partial class PropertyCacheEnabledAttribute : Attribute
    {
        public PropertyCacheEnabledAttribute(string propertyList) { PropertyList = propertyList; }
        public string PropertyList { get; }
    }

    public partial class MonitorStateAttribute : Attribute { }

    public enum NoAuditDetailAttributeOptions { None, All }

    public partial class NoAuditDetailAttribute : Attribute
    {
        public NoAuditDetailAttribute(NoAuditDetailAttributeOptions options) { Options = options; }
        public NoAuditDetailAttributeOptions Options { get; }
    }
}

namespace SoftwareHouse.CrossFire.Common.VideoObjectDefinitions
{
    public enum VideoProtocolType { Unknown, NVR4 }
    public enum VideoServerAlarm { None, OLCR }
    public enum VideoServerMonitorState { Unknown = 0, Online = 1, Offline = 2 }
    public enum VideoCameraMonitorState { Unknown, Normal, Alarm }
    // 001 names the pan-tilt-zoom type both ways.
    public enum VideoCameraType { Fixed, PTZ, PanTiltZoom = PTZ }
    public enum VideoCameraAlarm { Unknown = 0, NoAlarm = 1, Alarm = 2 }

    public interface IVideoServer : IDataServiceObject
    {
        string IPAddress { get; set; }
        string UserID { get; set; }
        string DecodedPassword { get; set; }
        int LivePort { get; set; }
        bool Online { get; set; }
    }

    public interface IVideoCamera : IDataServiceObject
    {
        int Number { get; set; }
        bool Videoloss { get; set; }
        string IPAddress { get; set; }
        VideoCameraType CameraType { get; set; }
        int ServerID { get; set; }
    }
}

namespace SoftwareHouse.CrossFire.Common.VideoObjects
{
    public partial class VideoServer : DataServiceObject, IVideoServer
    {
        public string IPAddress { get => Get<string>(nameof(IPAddress)); set => this[nameof(IPAddress)] = value; }
        public string UserID { get => Get<string>(nameof(UserID)); set => this[nameof(UserID)] = value; }
        public string DecodedPassword { get => Get<string>(nameof(DecodedPassword)); set => this[nameof(DecodedPassword)] = value; }
        public int LivePort { get => Get<int>(nameof(LivePort)); set => this[nameof(LivePort)] = value; }
        public int RemotePort { get => Get<int>(nameof(RemotePort)); set => this[nameof(RemotePort)] = value; }
        public VideoProtocolType VideoProtocolEnum { get => Get<VideoProtocolType>(nameof(VideoProtocolEnum)); set => this[nameof(VideoProtocolEnum)] = value; }
        public bool Online { get => Get<bool>(nameof(Online)); set => this[nameof(Online)] = value; }
        public VideoServerAlarm VideoServerAlarm { get => Get<VideoServerAlarm>(nameof(VideoServerAlarm)); set => this[nameof(VideoServerAlarm)] = value; }
        public VideoServerMonitorState MonitorState => Online ? VideoServerMonitorState.Online : VideoServerMonitorState.Offline;
    }

    public partial class VideoCamera : DataServiceObject, IVideoCamera
    {
        protected int totalCameras;

        public int Number { get => Get<int>(nameof(Number)); set => this[nameof(Number)] = value; }
        public int ServerID { get => Get<int>(nameof(ServerID)); set => this[nameof(ServerID)] = value; }
        public string IPAddress { get => Get<string>(nameof(IPAddress)); set => this[nameof(IPAddress)] = value; }
        public VideoCameraType CameraType { get => Get<VideoCameraType>(nameof(CameraType)); set => this[nameof(CameraType)] = value; }
        public int CurrentPreset { get => Get<int>(nameof(CurrentPreset)); set => this[nameof(CurrentPreset)] = value; }
        public int CurrentPattern { get => Get<int>(nameof(CurrentPattern)); set => this[nameof(CurrentPattern)] = value; }
        public VideoCameraAlarm VideoCameraAlarm { get => Get<VideoCameraAlarm>(nameof(VideoCameraAlarm)); set => this[nameof(VideoCameraAlarm)] = value; }
        public bool Videoloss { get => Get<bool>(nameof(Videoloss)); set => this[nameof(Videoloss)] = value; }
        public VideoCameraMonitorState MonitorState =>
            Videoloss || VideoCameraAlarm == VideoCameraAlarm.Alarm ? VideoCameraMonitorState.Alarm : VideoCameraMonitorState.Normal;
    }
}

namespace SoftwareHouse.CrossFire.Common.Objects
{
    public partial class ActionItem : DataServiceObject
    {
        public int ScheduleID { get => Get<int>(nameof(ScheduleID)); set => this[nameof(ScheduleID)] = value; }
        public string PropertyName { get => Get<string>(nameof(PropertyName)); set => this[nameof(PropertyName)] = value; }
        public string PropertyValue { get => Get<string>(nameof(PropertyValue)); set => this[nameof(PropertyValue)] = value; }
    }

    public partial class ScheduleItem : DataServiceObject
    {
        public bool Active { get => Get<bool>(nameof(Active)); set => this[nameof(Active)] = value; }
    }
}

namespace SoftwareHouse.CrossFire.Common.ClientInterfaceLayer
{
    public enum NotificationReturn { AfterCrossFireDALDidChange, UpdateLocal }

    public interface IClientInterfaceEngine { }

    public partial class ClientServerConnection
    {
        class Callback { public Type ArgsType; public string[] TypeNames; public ObjectKey Key; public EventHandler Handler; }

        public static ClientServerConnection Instance { get; } = new ClientServerConnection();

        readonly object _lock = new object();
        readonly Dictionary<int, DataServiceObject> _rows = new Dictionary<int, DataServiceObject>();
        readonly List<Callback> _callbacks = new List<Callback>();
        int _lastId;

        public object CreateObject(Type type) => Activator.CreateInstance(type);

        public object FindObject(ObjectKey key, bool loadContainer)
        {
            lock (_lock)
                return _rows.TryGetValue(key.ObjectID, out DataServiceObject o) && (key.ClassName == null || IsOf(o.GetType(), new[] { key.ClassName }))
                    ? DataServiceObject.Copy(o, loadContainer) : null;
        }

        public object FindObject(Type type, int id, bool loadContainer = true)
        {
            lock (_lock)
                return _rows.TryGetValue(id, out DataServiceObject o) && type.IsInstanceOfType(o) ? DataServiceObject.Copy(o, loadContainer) : null;
        }

        public object FindObject(Type type, string where, object[] args, bool loadContainer = true)
        {
            lock (_lock)
            {
                DataServiceObject o = Query(type, where, args).FirstOrDefault();
                return o == null ? null : DataServiceObject.Copy(o, loadContainer);
            }
        }

        public object FindCollection(Type type, string where, object[] args)
        {
            var result = new DataServiceCollection();
            lock (_lock)
                result.AddRange(Query(type, where, args).Select(o => DataServiceObject.Copy(o, false)));
            return result;
        }

        public ServerResult PersistObject(object objectToPersist, Type type)
        {
            var notifications = new List<Action>();
            try
            {
                lock (_lock)
                {
                    ValidateTree((DataServiceObject)objectToPersist);
                    Persist((DataServiceObject)objectToPersist, notifications);
                }
            }
            catch (Exception ex)
            {
                return new ServerResult { Exception = ex };
            }
            notifications.ForEach(n => n());
            return new ServerResult();
        }

        public ServerResult UpdateObject(ObjectKey key, string[] propertyNames, object[] values)
        {
            DataServiceObject o = FindObject(key, false) as DataServiceObject;
            if (o == null)
                return new ServerResult { Fault = new ServerFault("No such object: " + key) };
            for (int i = 0; i < propertyNames.Length; i++)
                o[Property(o.GetType(), propertyNames[i])?.Name ?? propertyNames[i]] = values[i];
            return PersistObject(o, o.GetType());
        }

        public ServerResult ServiceRequest(string serviceTypeName, string method, DataServiceObject ob, EventArgs arg, bool flag)
        {
            return new ServerResult();
        }

        public void RegisterTypeClientCallback(Type eventArgsType, string[] typeFullNames, EventHandler handler, NotificationReturn when)
        {
            lock (_lock)
                _callbacks.Add(new Callback { ArgsType = eventArgsType, TypeNames = typeFullNames, Handler = handler });
        }

        public void RegisterObjectKeyClientCallback(Type eventArgsType, ObjectKey key, EventHandler handler, NotificationReturn when, string[] propertyNames = null)
        {
            lock (_lock)
                _callbacks.Add(new Callback { ArgsType = eventArgsType, Key = key, Handler = handler });
        }

        public void UnregisterClientCallback(Type eventArgsType, EventHandler handler)
        {
            lock (_lock)
                _callbacks.RemoveAll(c => c.ArgsType == eventArgsType && c.Handler == handler);
        }

        internal IEnumerable<DataServiceObject> LoadChildren(int parentId)
        {
            lock (_lock)
                return _rows.Values.Where(o => o.ParentObjectID == parentId && parentId != 0).OrderBy(o => o.ObjectID)
                    .Select(o => DataServiceObject.Copy(o, true)).ToList();
        }

        void ValidateTree(DataServiceObject o)
        {
            if (o.MarkForDeletion) return;
            o.Validate();
            foreach (DataServiceObject child in o.Container.OfType<DataServiceObject>())
                ValidateTree(child);
        }

        void Persist(DataServiceObject o, List<Action> notifications)
        {
            _rows.TryGetValue(o.ObjectID, out DataServiceObject old);
            if (o.MarkForDeletion)
            {
                if (old != null)
                {
                    _rows.Remove(o.ObjectID);
                    DataServiceObject sender = DataServiceObject.Copy(old, false);
                    notifications.Add(() => Raise(sender, new ObjectDeletedEventArgs { ObjectKey = sender.ObjectKey }));
                }
                return;
            }
            if (old == null && o.ObjectID == 0)
                o.ObjectID = ++_lastId;
            DataServiceObject stored = DataServiceObject.Copy(o, false);
            _rows[o.ObjectID] = stored;
            o.State = ObjectState.Loaded;
            if (old != null)
            {
                var changes = old.Values.Keys.Union(stored.Values.Keys, StringComparer.OrdinalIgnoreCase)
                    .Where(k => !Equals(old[k], stored[k]))
                    .Select(k => new PropertyChangedEventArgs { Property = k, OldValue = old[k], NewValue = stored[k] }).ToArray();
                if (changes.Length > 0)
                {
                    DataServiceObject sender = DataServiceObject.Copy(stored, false);
                    notifications.Add(() => Raise(sender, new ObjectChangedEventArgs { ObjectKey = sender.ObjectKey, ChangedProperties = changes }));
                }
            }
            foreach (DataServiceObject child in o.Container.OfType<DataServiceObject>().ToList())
            {
                if (!child.MarkForDeletion)
                {
                    child.ParentObjectType = o.GetType();
                    child.ParentObjectID = o.ObjectID;
                    if (child is IVideoCamera camera && o is IVideoServer)
                        camera.ServerID = o.ObjectID;
                }
                Persist(child, notifications);
                if (child.MarkForDeletion)
                    o.Container.Remove(child);
            }
        }

        void Raise(DataServiceObject sender, EventArgs e)
        {
            Callback[] callbacks;
            lock (_lock)
                callbacks = _callbacks.Where(c => c.ArgsType == e.GetType()
                    && (c.Key != null ? c.Key.Equals(sender.ObjectKey) : IsOf(sender.GetType(), c.TypeNames))).ToArray();
            foreach (Callback c in callbacks)
                c.Handler(sender, e);
        }

        static bool IsOf(Type type, string[] typeFullNames)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (typeFullNames.Contains(t.FullName))
                    return true;
            return false;
        }

        static PropertyInfo Property(Type type, string name) =>
            type.GetProperties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0);

        // Answers where-clauses of the form "A = ? and B = ?" (property names case-insensitive), arguments in order.
        IEnumerable<DataServiceObject> Query(Type type, string where, object[] args)
        {
            string[] names = string.IsNullOrWhiteSpace(where) ? new string[0] : Regex.Split(where.Trim(), @"\s+and\s+", RegexOptions.IgnoreCase)
                .Select(c => Regex.Match(c, @"^\s*(\w+)\s*=\s*\?\s*$")).Select(m => m.Success ? m.Groups[1].Value : throw new ArgumentException("Unsupported where-clause: " + where)).ToArray();
            if (names.Length != (args?.Length ?? 0))
                throw new ArgumentException("Where-clause and arguments differ in number: " + where);
            return _rows.Values.Where(o => type.IsInstanceOfType(o) && names.Select((n, i) => Matches(o, n, args[i])).All(b => b)).OrderBy(o => o.ObjectID).ToList();
        }

        static bool Matches(DataServiceObject o, string name, object arg)
        {
            PropertyInfo p = Property(o.GetType(), name);
            object value = p != null ? p.GetValue(o) : o[name];
            if (value == null || arg == null)
                return value == null && arg == null;
            try
            {
                return Equals(value, DataServiceObject.ConvertTo(arg, value.GetType()));
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
