using System;
using System.IO;
using System.Linq;
using System.Threading;
using CalmeLio.Common.VideoEdge4.Objects;
using CalmeLio.HardwareInterface.VideoEdge4.HardwareInterface;
using CalraNia.Sdk;
using CalraNia.Sdk.StandIn;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Objects;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;

namespace HostExample
{
    // `driver`: runs 004's server driver as the host does. The recorder stand-in answers for the recorders of the file
    // CALRANIA_SDK_STANDIN names (default: CalraNia.recorders.txt beside this program); the recorder put into the store
    // comes from the arguments ADDRESS PORT USER PASSWORD, else from that file's first recorder line.
    static class DriverCommand
    {
        static ClientServerConnection Store => ClientServerConnection.Instance;

        public static int Run(string[] args)
        {
            string file = Environment.GetEnvironmentVariable("CALRANIA_SDK_STANDIN");
            // With four or more arguments they are used as given, and extras are ignored.
            // Otherwise the first file line with at least five whitespace-separated fields whose
            // first field is the word recorder supplies its remaining fields. For example,
            // 'recorder HOST 80 USER PASS' gives HOST, 80, USER, PASS. If no line matches, the
            // result is an empty array.
            string[] r = args.Length >= 4 ? args : File.ReadLines(file).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length >= 5 && f[0] == "recorder").Select(f => f.Skip(1).ToArray()).FirstOrDefault() ?? new string[0];
            // A short array or a port that is not an integer prints the usage text and returns 2
            // before anything is stored.
            if (r.Length < 4 || !int.TryParse(r[1], out int port))
            {
                Console.Error.WriteLine("usage: driver [ADDRESS PORT USER PASSWORD]");
                return 2;
            }
            var server = Persist(new VideoEdge4VideoServer { Name = "VideoEdge4 " + r[0], IPAddress = r[0], RemotePort = port, UserID = r[2], DecodedPassword = r[3], Enabled = true });
            Console.WriteLine("Recorder '{0}' stored: {1}:{2}, user {3}", server.Name, server.IPAddress, server.RemotePort, server.UserID);

            var component = new VideoEdge4VideoServerComponent();
            component.Connect();
            var processor = (VideoEdge4VideoObjectProcessor)component.VideoPorcessor;
            try
            {
                processor.PollServers();
                // Online is read from the store's copy, fetched again by key after the poll, not
                // from the local object; returning 1 here still passes through the finally block.
                server = (VideoEdge4VideoServer)Store.FindObject(server.ObjectKey, false);
                Console.WriteLine("Poll: recorder '{0}' is {1}", server.Name, server.Online ? "Online" : "Offline");
                if (!server.Online)
                    return 1;

                StandInDevice device = StandInRecorders.Find(server.IPAddress, server.RemotePort);
                Until(() => Cameras(server).Length == device.CameraIndices.Length);
                VideoEdge4VideoCamera[] cameras = Cameras(server);
                foreach (VideoEdge4VideoCamera c in cameras)
                    Console.WriteLine("Camera {0}: '{1}' ({2})", c.Number, c.Name, c.CameraType);
                // A PTZ camera is preferred; with no camera stored, First throws.
                VideoEdge4VideoCamera camera = cameras.FirstOrDefault(c => c.CameraType == VideoCameraType.PTZ) ?? cameras.First();

                processor.CameraPreset(camera.ObjectKey, 1);
                Console.WriteLine("Preset 1 on camera '{0}': the recorder ran preset indices [{1}]", camera.Name, string.Join(", ", device.GetCamera(camera.Number).Presets));

                // The host's configuration: an action on the camera's dry contact, on an active schedule, so that its alarm is journaled.
                var schedule = Persist(new ScheduleItem { Name = "Always", Active = true });
                Persist(new ActionItem { Name = "Dry contact", PropertyName = "DryContact", PropertyValue = "True", ScheduleID = schedule.ObjectID, ParentObjectID = camera.ObjectID });
                Console.WriteLine("Recorder raises a dry-contact alarm on camera {0}", camera.Number);
                device.RaiseCameraNotification(camera.Number, CameraAlertStatus.CameraAlertStatus_DryContact, true);
                // The stored camera is re-read until DryContact turns true or the wait runs out,
                // and the exit code below reports which happened.
                Until(() => Camera(camera).DryContact);
                camera = Camera(camera);
                Console.WriteLine("Camera '{0}': DryContact {1}, MonitorState {2}", camera.Name, camera.DryContact, camera.MonitorState);
                return camera.DryContact ? 0 : 1;
            }
            finally
            {
                component.Shutdown();
            }
        }

        static T Persist<T>(T o) where T : DataServiceObject
        {
            // A failed store write is raised as its exception; on success the same object comes
            // back, so the call can wrap a constructor.
            Exception ex = Store.PersistObject(o, o.GetType()).Exception;
            if (ex != null)
                throw ex;
            return o;
        }

        static VideoEdge4VideoCamera[] Cameras(VideoEdge4VideoServer server) =>
            ((DataServiceCollection)Store.FindCollection(typeof(VideoEdge4VideoCamera), "ServerID = ?", new object[] { server.ObjectID })).Cast<VideoEdge4VideoCamera>().OrderBy(c => c.Number).ToArray();

        static VideoEdge4VideoCamera Camera(VideoEdge4VideoCamera camera) => (VideoEdge4VideoCamera)Store.FindObject(camera.ObjectKey, false);

        // The driver handles the recorder's notifications and its camera import on pool threads.
        static void Until(Func<bool> condition)
        {
            // The condition is tested before each 25 ms sleep, at most 200 times (about 5 s); a
            // true condition returns at once, and a timeout returns silently, leaving the check to
            // the caller.
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(25);
        }
    }
}
