// Stand-in for the host program's video object processor: the base class through which the host polls a driver's
// recorders and sends it camera commands. The public entry points below are what the host's scheduler and
// action engine call; an example or a test calls them in their place.
using System;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.LogMessageFormats;
using SoftwareHouse.CrossFire.Common.Shared;
using SoftwareHouse.CrossFire.Common.VideoObjects;

namespace SoftwareHouse.CrossFire.Server.VideoServerComponent
{
    public partial class VideoObjectProcessor
    {
        private readonly Type _serverType;
        private readonly Type _cameraType;

        protected VideoObjectProcessor(Type serverType, Type cameraType)
        {
            _serverType = serverType;
            _cameraType = cameraType;
        }

        public virtual void Start() { }

        public virtual void Shutdown() { }

        protected virtual bool DoServerPoll(VideoServer server) => false;

        protected virtual void DoCameraPreset(VideoServer server, VideoCamera camera) { }

        protected virtual void DoCameraPattern(VideoServer server, VideoCamera camera) { }

        protected virtual void DoCameraRecord(VideoCamera camera, VideoServer server, int postAlarmTime, int preAlarmTime) { }

        protected virtual bool DoEndCameraRecord(VideoCamera camera) => false;

        // Journals a NetVideo activity of a camera.
        protected void WriteToCameraJournalLog(VideoCamera camera, JournalLogNetVideoActivityCode code, string text)
        {
            Journaling journaling = new Journaling(typeof(NetVideoActivity)) { MessageUTC = DateTime.UtcNow, MessageDateTime = DateTime.Now };
            journaling.AddMessageItem("PrimaryObjectName", camera.Name);
            if (!string.IsNullOrEmpty(text))
                journaling.AddMessageItem("Text", text);
            journaling.SetMessageCode("ActivityCode", code.ToString(), (int)code);
            journaling.Send();
        }

        // The host's poll: each enabled stored recorder of the driver's type. Returns how many answered online.
        public int PollServers()
        {
            int online = 0;
            var servers = ClientServerConnection.Instance.FindCollection(_serverType, "Enabled = ?", new object[] { true }) as IDataServiceCollection;
            foreach (DataServiceObject server in servers)
                if (DoServerPoll((VideoServer)server))
                    online++;
            return online;
        }

        public void CameraPreset(ObjectKey cameraKey, int preset)
        {
            VideoCamera camera = FindCamera(cameraKey, out VideoServer server);
            camera.CurrentPreset = preset;
            DoCameraPreset(server, camera);
        }

        public void CameraPattern(ObjectKey cameraKey, int pattern)
        {
            VideoCamera camera = FindCamera(cameraKey, out VideoServer server);
            camera.CurrentPattern = pattern;
            DoCameraPattern(server, camera);
        }

        public void CameraRecord(ObjectKey cameraKey, int postAlarmTime, int preAlarmTime)
        {
            VideoCamera camera = FindCamera(cameraKey, out VideoServer server);
            DoCameraRecord(camera, server, postAlarmTime, preAlarmTime);
        }

        public bool EndCameraRecord(ObjectKey cameraKey)
        {
            return DoEndCameraRecord(FindCamera(cameraKey, out VideoServer server));
        }

        private VideoCamera FindCamera(ObjectKey cameraKey, out VideoServer server)
        {
            VideoCamera camera = ClientServerConnection.Instance.FindObject(cameraKey, false) as VideoCamera;
            if (camera == null || !_cameraType.IsInstanceOfType(camera))
                throw new ArgumentException("No camera of this driver: " + cameraKey);
            server = ClientServerConnection.Instance.FindObject(_serverType, "ObjectID = ?", new object[] { camera.ServerID }, false) as VideoServer;
            return camera;
        }
    }
}
