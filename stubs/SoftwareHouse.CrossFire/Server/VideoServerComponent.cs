// Stand-in for the host program's video driver service: the base class of a video driver that the host connects and shuts down.
namespace SoftwareHouse.CrossFire.Server.VideoServerComponent
{
    public partial class VideoServerComponent
    {
        // The processor the driver hands the host; the host starts and stops it with the driver.
        public VideoObjectProcessor VideoPorcessor { get; set; }

        public virtual bool RunAsWindowsSerivce => false;

        public virtual string WindowsSerivceName => GetType().Name;

        public virtual bool SupportMultipleInstance => true;

        public virtual void Connect()
        {
            if (VideoPorcessor != null)
                VideoPorcessor.Start();
        }

        public virtual void Shutdown()
        {
            if (VideoPorcessor != null)
                VideoPorcessor.Shutdown();
        }
    }
}
