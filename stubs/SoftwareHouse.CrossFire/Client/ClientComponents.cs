// Stand-in for the host program's client framework: the client component attributes and bases a plug-in registers
// its object types with, the component manager that finds them, the editor/viewer interfaces, and the action and
// tour types the plug-in's controls name.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using SoftwareHouse.CrossFire.Common.VideoObjects;

namespace SoftwareHouse.CrossFire.Client.ClientComponentsFramework
{
    public enum ClientComponentMaxInstances { Four = 4, Eight = 8 }

    // Ties a client component class to the object type it handles; DefaultVerb is the executor a double-click runs.
    [AttributeUsage(AttributeTargets.Class)]
    public partial class ClientComponentAttribute : Attribute
    {
        public ClientComponentAttribute(Type objectType) { ObjectType = objectType; }
        public Type ObjectType { get; }
        public string DefaultVerb { get; set; }
    }

    // Marks the property that hands out the component's editor (EditUI) or viewer (ViewUI) control.
    [AttributeUsage(AttributeTargets.Property)]
    public partial class ClientComponentEditUIAttribute : Attribute { public ClientComponentMaxInstances Max { get; set; } }

    [AttributeUsage(AttributeTargets.Property)]
    public partial class ClientComponentViewUIAttribute : Attribute { public ClientComponentMaxInstances Max { get; set; } }
}

namespace SoftwareHouse.CrossFire.Client.Core
{
    using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;

    public enum SaveOption { Save, SaveAndNew }

    public partial class SaveObjectEventArgs : EventArgs
    {
        public SaveObjectEventArgs(SaveOption option) { SaveOption = option; }
        public SaveOption SaveOption { get; }
        public CancelEventArgs CancelArgs { get; } = new CancelEventArgs();
    }

    public interface IClientComponentControlBuilder
    {
        string HelpKeyWord { get; }
        string HelpNameSpace { get; }
    }

    // The edit window calls Saving before it saves; a handler cancels through args.CancelArgs.
    public interface IClientComponentControlEvents
    {
        void Saving(object sender, SaveObjectEventArgs args);
    }

    public interface IClientComponent : IDisposable
    {
        Icon DisplayIcon { get; }
    }

    // The signed-in operator; here an administrator, whom no object is barred from.
    public partial class Operator
    {
        public bool CanDoObject(string verb, object dataObject) => !verb.EndsWith(".NoAccess", StringComparison.Ordinal);
    }

    public static partial class ClientComponentsManager
    {
        public static Operator TheCurrentOperator { get; } = new Operator();

        // Loads the client plug-ins (*.ClientComponent.dll) from the program's folder.
        static ClientComponentsManager()
        {
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.ClientComponent.dll"))
                Assembly.Load(Path.GetFileNameWithoutExtension(file));
        }

        // The component registered for the type (or its nearest base), with its executors registered.
        public static IClientComponent GetComponent(Type objectType, bool shared)
        {
            var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .Where(t => t.IsDefined(typeof(ClientComponentAttribute), false)).ToList();
            for (Type o = objectType; o != null; o = o.BaseType)
            {
                Type c = types.FirstOrDefault(t => t.GetCustomAttribute<ClientComponentAttribute>().ObjectType == o);
                if (c != null)
                {
                    var component = (IClientComponent)Activator.CreateInstance(c);
                    (component as VideoClientComponents.ClientComponentBase)?.RegisterExecutors();
                    return component;
                }
            }
            return null;
        }

        // The control the component's [ClientComponentEditUI] or [ClientComponentViewUI] property hands out.
        public static Control GetUI(IClientComponent component, bool edit)
        {
            PropertyInfo p = component.GetType().GetProperties().FirstOrDefault(x => x.IsDefined(edit ? typeof(ClientComponentEditUIAttribute) : typeof(ClientComponentViewUIAttribute)));
            return p?.GetValue(component) as Control;
        }

        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}

namespace SoftwareHouse.CrossFire.Client.VideoClientComponents
{
    using SoftwareHouse.CrossFire.Client.Core;

    public partial class ClientComponentBase : IClientComponent
    {
        public const string Verbs = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.";
        static readonly Bitmap Blank = new Bitmap(16, 16);

        // The verbs (executor type names) the component offers; RegisterExecutors fills them.
        public List<string> Executors { get; } = new List<string>();

        // The objects the component acts on (the selection in the tree or map).
        public List<DataServiceObject> DataObjects { get; } = new List<DataServiceObject>();

        public virtual void RegisterExecutors()
        {
            foreach (string verb in new[] { "EditExecutor", "ViewExecutor", "PopupViewExecutor", "ViewCurrentTabExecutor" })
                Executors.Add(Verbs + verb);
        }

        public virtual Icon DisplayIcon => SystemIcons.Application;

        // The host's own images: only its alarm state has one (a blank placeholder).
        public virtual Image StateImage(string stateCode) => stateCode == "Alarm" ? Blank : null;

        public virtual Image StateImage(int stateEnumValue, bool defaults) => null;

        public Image StateImage(int stateEnumValue) => StateImage(stateEnumValue, false);

        public void Dispose() { }
    }

    public partial class VideoServerClientComponentBase : ClientComponentBase
    {
        public virtual Type CameraType => typeof(VideoCamera);
    }

    public partial class VideoCameraClientComponentBase : ClientComponentBase
    {
        public virtual bool SupportGrid => false;
        public virtual Type ServerType => typeof(VideoServer);
    }
}

namespace SoftwareHouse.CrossFire.Common.Actions
{
    // Base of the action types an action control can be constrained to.
    public partial class ActionBase { }
}

namespace SoftwareHouse.CrossFire.Common.Core.Enums
{
    [Flags]
    public enum ActionFilterTypes { None = 0, All = 0xFFFF }
}

namespace SoftwareHouse.CrossFire.Client.Actions
{
    public partial class ActivateEvent : Common.Actions.ActionBase { }
}

namespace SoftwareHouse.CrossFire.Client.VideoActions
{
    public partial class VideoCameraAction : Common.Actions.ActionBase { }
}

namespace SoftwareHouse.CrossFire.Common.VideoObjectDefinitions
{
    public enum VideoGridType { ONE = 1, FOUR = 4, SIX = 6, NINE = 9, TEN = 10, SIXTEEN = 16 }

    // A tour shown in a video view: its grid and its cameras (CameraInfo, XML).
    public interface ITourView : IDisposable
    {
        string CameraInfo { get; }
        VideoGridType VideoGridEnum { get; set; }
        int TourID { get; }
    }

    public interface IVideoTour { bool ShowText { get; set; } }
}

namespace SoftwareHouse.CrossFire.Common.VideoObjects
{
    public partial class VideoTour : DataServiceObject, IVideoTour
    {
        public bool ShowText { get => Get<bool>(nameof(ShowText)); set => this[nameof(ShowText)] = value; }
    }
}
