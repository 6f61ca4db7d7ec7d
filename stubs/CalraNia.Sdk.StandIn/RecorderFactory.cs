// Stands in for the recorder SDK's native factory (a COM coclass): it hands out stand-in recorders
// (StandInRecorder) that answer for the recorders configured in StandInRecorders.
namespace CalraNia.Sdk
{
    using CalraNia.Sdk.StandIn;

    public interface RecorderFactory
    {
        /// <summary>A recorder at the address and port, logged in with the user and password (port 80 when not given).</summary>
        object CreateVideoEdgeNvr(string ipAddress, string userName = "", string password = "", int port = 80);
    }

    public partial class RecorderFactoryClass : RecorderFactory
    {
        public virtual object CreateVideoEdgeNvr(string ipAddress, string userName = "", string password = "", int port = 80)
        {
            return StandInRecorder.Create(ipAddress, userName, password, port);
        }
    }
}
