using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using CalmeLio.Client.VideoEdge4.ClientComponent;
using CalmeLio.Common.VideoEdge4.Common;
using CalmeLio.Common.VideoEdge4.Objects;
using CalraNia.Sdk.StandIn;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Client.VideoClientComponents;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using Xunit;

namespace VideoEdge4.Tests
{
    // 001's client components and recorder editor as the host joins them: components found by the host's component
    // manager, the editor shown in the host's edit window over the host stand-in's store (WinForms under xvfb).
    [Collection("HostStore")]
    public class ClientTests
    {
        /// <summary>
        /// The prefix of every executor name; the default verb and the executor lists are checked
        /// as this prefix plus "EditExecutor" or "ViewExecutor".
        /// </summary>
        const string Verb = ClientComponentBase.Verbs;
        static ClientServerConnection Store => ClientServerConnection.Instance;

        /// <summary>
        /// Looked up by full name; if the type is not there, this is null and the static
        /// constructor throws, so every test of the class fails with a TypeInitializationException.
        /// </summary>
        static readonly Type Resources = typeof(VideoEdge4VideoServerEditor).Assembly.GetType("CalmeLio.Client.VideoEdge4.ClientComponent.Properties.Resources");

        // Mono hands out a new object on every GetObject, and all the images are the same blank placeholder: the tests
        // tell 001's images apart by instance, so 001's resource manager keeps the first object of each name.
        sealed class KeepingResources : ResourceManager
        {
            /// <summary>
            /// One object per resource name, whatever the culture, so the object cached first for a
            /// name is the one returned from then on.
            /// </summary>
            readonly Dictionary<string, object> kept = new Dictionary<string, object>();
            /// <summary>
            /// The generated class's full name and assembly, so this manager reads the same
            /// embedded resources the generated class would.
            /// </summary>
            public KeepingResources() : base(Resources.FullName, Resources.Assembly) { }
            public override object GetObject(string name, CultureInfo culture)
            {
                // The assignment's value is the stored object, so the first call returns the same
                // instance as every later call; a null from the base lookup is cached and returned
                // as well.
                lock (kept) return kept.TryGetValue(name, out object o) ? o : kept[name] = base.GetObject(name, culture);
            }
        }

        /// <summary>
        /// A generated Resources class builds its manager only while resourceMan is null, so
        /// setting the field sends every later property read of that class, from the client code
        /// and from Res, through KeepingResources.
        /// </summary>
        static ClientTests() => Resources.GetField("resourceMan", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new KeepingResources());

        /// <summary>
        /// Goes through the generated class's own non-public static property rather than a
        /// ResourceManager, so it gets the same cached instance the client code gets.
        /// </summary>
        static object Res(string name) => Resources.GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        /// <summary>
        /// GetField with NonPublic does not find private fields of base classes, so each type from
        /// the runtime type upward is searched with DeclaredOnly. A name found nowhere throws
        /// MissingFieldException, and a field of another type fails the cast. For example,
        /// F&lt;TextBox&gt;(form.Editor, "IPAddress") reads the editor's address box.
        /// </summary>
        static T F<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        static T Saved<T>(T o) where T : DataServiceObject
        {
            // Persisted under the object's runtime type; any store exception fails the test here.
            // The same object is returned, so a call can wrap a new-expression.
            Assert.Null(Store.PersistObject(o, o.GetType()).Exception);
            return o;
        }

        static VideoEdge4VideoServer Server(string ip, bool online = true, bool template = false) =>
            Saved(new VideoEdge4VideoServer { Name = "Recorder " + ip, IPAddress = ip, UserID = "admin", DecodedPassword = "pw", Online = online, Template = template });

        /// <summary>
        /// A new lookup by ObjectID, so asserts see what the store holds rather than the instance
        /// the editor changed.
        /// </summary>
        static VideoEdge4VideoServer Stored(DataServiceObject o) => (VideoEdge4VideoServer)Store.FindObject(typeof(VideoEdge4VideoServer), o.ObjectID);

        // The recorder editor for the object in the host's edit window, shown (so its Load has run).
        static ObjectEditForm Edit(DataServiceObject server)
        {
            var component = ClientComponentsManager.GetComponent(server.GetType(), false);
            var form = new ObjectEditForm((ClientComponentControl)ClientComponentsManager.GetUI(component, true), server);
            // Showing the form and pumping pending messages lets its Load handler run before the
            // test reads any control.
            form.Show();
            Application.DoEvents();
            return form;
        }

        static bool Save(ObjectEditForm form, string ip, SaveOption option = SaveOption.Save)
        {
            // Writes the address box before saving, so the editor's validation sees this text; the
            // return value is false when the save is refused.
            F<TextBox>(form.Editor, "IPAddress").Text = ip;
            return form.Save(option);
        }

        [Fact]
        public void Components_RegisterWithEditAsDefaultVerbAndPairTheirTypes()
        {
            // The recorder component must be the driver's own type, with Edit as its default verb
            // and as its only executor, and it must name the driver's camera type.
            var recorder = ClientComponentsManager.GetComponent(typeof(VideoEdge4VideoServer), false) as VideoServerClientComponentBase;
            Assert.IsType<VideoEdge4VideoServerClientComponent>(recorder);
            Assert.Equal(Verb + "EditExecutor", recorder.GetType().GetCustomAttribute<ClientComponentAttribute>().DefaultVerb);
            Assert.Equal(new[] { Verb + "EditExecutor" }, recorder.Executors);
            Assert.Equal(typeof(VideoEdge4VideoCamera), recorder.CameraType);

            // The camera component must pair back to the recorder type, offer a View executor and
            // grid support, and allow four edit and eight view instances.
            var camera = ClientComponentsManager.GetComponent(typeof(VideoEdge4VideoCamera), false) as VideoCameraClientComponentBase;
            Assert.IsType<VideoEdge4VideoCameraClientComponent>(camera);
            Assert.Equal(Verb + "EditExecutor", camera.GetType().GetCustomAttribute<ClientComponentAttribute>().DefaultVerb);
            Assert.Contains(Verb + "ViewExecutor", camera.Executors);
            Assert.Equal(typeof(VideoEdge4VideoServer), camera.ServerType);
            Assert.True(camera.SupportGrid);
            Assert.Equal(ClientComponentMaxInstances.Four, camera.GetType().GetProperty("ClientComponentEditUI").GetCustomAttribute<ClientComponentEditUIAttribute>().Max);
            Assert.Equal(ClientComponentMaxInstances.Eight, camera.GetType().GetProperty("ClientComponentViewUI").GetCustomAttribute<ClientComponentViewUIAttribute>().Max);
        }

        [Fact]
        public void RecorderStateImages_FromStateCodeAndMonitorState()
        {
            var cc = new VideoEdge4VideoServerClientComponent();
            // Each of these codes, including the plain "Online", maps to the same online image;
            // ProtectionStatusNone and a null code give no image.
            foreach (var code in new[] { "Online", nameof(JournalLogDeviceStateCodes.RecorderStateNormal), nameof(JournalLogDeviceStateCodes.StorageStatusNormal), nameof(JournalLogDeviceStateCodes.ProtectionStatusMonitor) })
                Assert.Same(Res("VideoServerOnline"), cc.StateImage(code));
            Assert.Null(cc.StateImage(nameof(JournalLogDeviceStateCodes.ProtectionStatusNone)));
            Assert.Null(cc.StateImage((string)null));

            // With defaults asked for and nothing selected, Offline gives the offline image and
            // Unknown gives the maps default image.
            Assert.Same(Res("VideoServerOffline"), cc.StateImage((int)VideoEdge4VideoServerMonitorState.Offline, true));
            Assert.Same(Res("VideoServerMapsDefault"), cc.StateImage((int)VideoEdge4VideoServerMonitorState.Unknown, true));
            // One selected recorder: its own state replaces the value passed, unless defaults are asked for.
            cc.DataObjects.Add(new VideoEdge4VideoServer { Online = false });
            // The selected recorder has Online false, so Online passed with false gives the
            // offline image; with true, the value passed is used instead.
            Assert.Same(Res("VideoServerOffline"), cc.StateImage((int)VideoEdge4VideoServerMonitorState.Online, false));
            Assert.Same(Res("VideoServerOnline"), cc.StateImage((int)VideoEdge4VideoServerMonitorState.Online, true));
            cc.DataObjects[0] = new VideoEdge4VideoServer { Online = true };
            // Once the selected recorder is online, Offline passed with false still gives the
            // online image.
            Assert.Same(Res("VideoServerOnline"), cc.StateImage((int)VideoEdge4VideoServerMonitorState.Offline, false));
        }

        [Fact]
        public void CameraStateImages_FromStateCodeAndMonitorState()
        {
            var cc = new VideoEdge4VideoCameraClientComponent();
            // The host base component's image for "Alarm" is the reference: the driver's component
            // must return that same instance for alarm states.
            var hostAlarm = new VideoCameraClientComponentBase().StateImage("Alarm");
            // Begin codes of user alarms and dry contacts give the driver's own alarm image, and
            // End codes give none, while nothing is selected.
            Assert.Same(Res("CameraAlarm"), cc.StateImage(nameof(JournalLogDeviceStateCodes.BeginUserAlarm)));
            Assert.Same(Res("CameraAlarm"), cc.StateImage(nameof(JournalLogDeviceStateCodes.BeginDryContact)));
            Assert.Null(cc.StateImage(nameof(JournalLogDeviceStateCodes.EndUserAlarm)));
            Assert.Same(hostAlarm, cc.StateImage((int)VideoCameraMonitorState.Alarm, true));
            Assert.Null(cc.StateImage((int)VideoCameraMonitorState.Normal, true));

            // One selected camera: its MonitorState (dry contact or user alarm) decides, also for the state codes.
            var camera = new VideoEdge4VideoCamera();
            cc.DataObjects.Add(camera);
            // A selected camera with no dry contact and no user alarm gives no image, even when
            // Alarm is passed.
            Assert.Null(cc.StateImage((int)VideoCameraMonitorState.Alarm, false));
            Assert.Null(cc.StateImage(nameof(JournalLogDeviceStateCodes.EndDryContact)));
            camera.DryContact = true;
            // With DryContact set, every state and code returns the host alarm image, an unknown
            // code included.
            Assert.Same(hostAlarm, cc.StateImage((int)VideoCameraMonitorState.Normal, false));
            Assert.Same(hostAlarm, cc.StateImage(nameof(JournalLogDeviceStateCodes.EndDryContact)));
            Assert.Same(hostAlarm, cc.StateImage("unknown code"));
        }

        [Fact]
        public void RecorderEditor_LoadsTheRecorderAndSavesTheEdit()
        {
            var server = Server("10.66.1.1");
            using (var form = Edit(Stored(server)))
            {
                var editor = form.Editor;
                var tabs = F<TabControl>(editor, "videoServerTabControl");
                // The alarms page is not among the tab pages. The alarm tab instead holds exactly
                // one ActionControl, limited to VideoServerAlarm and bound to the edited object.
                Assert.DoesNotContain(F<TabPage>(editor, "alarmsPage"), tabs.TabPages.Cast<TabPage>());
                var triggers = F<TabPage>(editor, "tabPageAlarm").Controls.OfType<ActionControl>().Single();
                Assert.Equal(new[] { "VideoServerAlarm" }, triggers.ValidProperties);
                Assert.Same(editor.DataObject, triggers.DataObject);
                // A stored recorder has a read-only address and an enabled import button, and its
                // online box shows Online from the store.
                Assert.True(F<TextBox>(editor, "IPAddress").ReadOnly);
                Assert.True(F<CheckBox>(editor, "onlineCheckBox").Checked);
                Assert.True(F<Button>(editor, "importCameraBtn1").Enabled);
                Assert.Equal("VideoEdge4", F<Label>(editor, "protocolLabel").Text);

                // Both the user name and the address are edited before one save, and both must
                // reach the store.
                F<TextBox>(editor, "userNameTxtBox").Text = "operator";
                Assert.True(Save(form, "10.66.1.2"));
                Assert.Equal("10.66.1.2", Stored(server).IPAddress);
                Assert.Equal("operator", Stored(server).UserID);
            }
            // A new, unsaved recorder gets an editable address and no import until it is tested.
            using (var form = Edit(new VideoEdge4VideoServer()))
            {
                Assert.False(F<TextBox>(form.Editor, "IPAddress").ReadOnly);
                Assert.False(F<Button>(form.Editor, "importCameraBtn1").Enabled);
            }
        }

        [Fact]
        public void RecorderEditor_RefusesDuplicateEmptyAndBadAddresses()
        {
            Server("10.66.2.1");
            var server = Server("10.66.2.2");
            using (var form = Edit(Stored(server)))
            {
                var errors = F<ErrorProvider>(form.Editor, "videoServerErrorProvider");
                var ip = F<TextBox>(form.Editor, "IPAddress");
                Assert.False(Save(form, "10.66.2.1"));
                Assert.Equal(Res("DuplicateIP"), errors.GetError(ip));
                Assert.False(Save(form, ""));
                Assert.NotEqual("", errors.GetError(ip));
                // An octet of 300 is refused as well, and none of the refused saves reaches the
                // store.
                Assert.False(Save(form, "10.66.2.300"));
                Assert.Equal("10.66.2.2", Stored(server).IPAddress);
                // Saving the recorder's own address succeeds and clears the error, so the recorder
                // is not counted as a duplicate of itself.
                Assert.True(Save(form, "10.66.2.2"));
                Assert.Equal("", errors.GetError(ip));
            }
        }

        [Fact]
        public void RecorderEditor_ChecksDuplicatesAgainstRealRecordersOnly()
        {
            Server("10.66.3.1", template: true);
            var real = Server("10.66.3.2");
            using (var form = Edit(Stored(real)))
                Assert.True(Save(form, "10.66.3.1"));
            var template = Server("10.66.3.3", template: true);
            using (var form = Edit(Stored(template)))
                Assert.True(Save(form, "10.66.3.1"));
            Assert.Equal("10.66.3.1", Stored(template).IPAddress);
        }

        [Fact]
        public void RecorderEditor_SaveAndNewUnlocksTheAddressAndKeepsImportOffUntilTested()
        {
            var server = Server("10.66.4.1");
            using (var form = Edit(Stored(server)))
            {
                var import = F<Button>(form.Editor, "importCameraBtn1");
                // After Save and New, the editor keeps the entered address but unlocks it and
                // turns import off.
                Assert.True(Save(form, "10.66.4.2", SaveOption.SaveAndNew));
                Assert.False(F<TextBox>(form.Editor, "IPAddress").ReadOnly);
                Assert.False(import.Enabled);
                // Two tests with no unit at the address leave import off.
                F<Button>(form.Editor, "connectServerBtn").PerformClick();
                Assert.False(import.Enabled);
                F<Button>(form.Editor, "connectServerBtn").PerformClick();
                Assert.False(import.Enabled);   // no recorder answers at 10.66.4.2
                var unit = StandInRecorders.Add("10.66.4.2", 80, "admin", "pw");
                // A unit answering with the saved credentials enables import, and removing the
                // unit afterwards does not turn it off again.
                F<Button>(form.Editor, "connectServerBtn").PerformClick();
                StandInRecorders.Remove(unit);
                Assert.True(import.Enabled);
            }
        }

        [Fact]
        public void RecorderEditor_ImportsTheRecordersCamerasIntoItsContainer()
        {
            var server = Server("10.66.5.1");
            foreach (int n in new[] { 1, 2 })
                Saved(new VideoEdge4VideoCamera { Name = "Camera " + n, Number = n, ServerID = server.ObjectID, CameraType = VideoCameraType.PTZ });
            // the unit has a camera 3 that is not stored yet
            var unit = StandInRecorders.Add("10.66.5.1", 80, "admin", "pw");
            unit.AddCamera(2, "Camera 2", true);
            unit.AddCamera(3, "Dock", false);
            using (var form = Edit(Stored(server)))
            {
                // Camera 7 is in the container but not on the unit, so the import must mark it for
                // deletion.
                form.Editor.DataObject.Container.Add(new VideoEdge4VideoCamera { Name = "Gone", Number = 7 });
                // Ticks run on the UI thread's message loop, so they can close a message form the
                // import shows while the click is still running.
                var closer = new Timer { Interval = 100 };
                closer.Tick += (s, e) => { foreach (var f in Application.OpenForms.OfType<VideoServerMessageForm>().ToList()) f.Close(); };
                closer.Start();
                F<Button>(form.Editor, "importCameraBtn1").PerformClick();
                closer.Dispose();
                var cameras = form.Editor.DataObject.Container.OfType<VideoEdge4VideoCamera>().ToList();
                Assert.True(cameras.Single(c => c.Number == 7).MarkForDeletion);
                // Camera 2 keeps its stored PTZ type, and camera 3 is added as Fixed under the
                // unit's name.
                Assert.Equal(VideoCameraType.PTZ, cameras.Single(c => c.Number == 2 && !c.MarkForDeletion).CameraType);
                Assert.Equal("Dock", cameras.Single(c => c.Number == 3 && !c.MarkForDeletion && c.CameraType == VideoCameraType.Fixed).Name);
                Assert.True(form.Save(SaveOption.Save));
            }
            StandInRecorders.Remove(unit);
            // After the save the store holds cameras 1, 2 and 3, all tied to the recorder's
            // ObjectID; camera 7, which was never stored, is not among them.
            Assert.Equal(new[] { 1, 2, 3 }, Stored(server).Container.OfType<VideoEdge4VideoCamera>().Select(c => c.Number).OrderBy(n => n));
            Assert.All(Stored(server).Container.OfType<VideoEdge4VideoCamera>(), c => Assert.Equal(server.ObjectID, c.ServerID));
        }
    }
}
