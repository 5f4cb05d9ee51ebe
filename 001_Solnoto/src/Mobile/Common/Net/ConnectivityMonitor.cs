using System.Linq;
using System.Net.NetworkInformation;

namespace Mobile.Common.Net
{
    /// <summary>
    /// The connectivity of the machine the app runs on: connected while any network interface is
    /// up. The loopback interface counts, because the back end the app talks to here may be on
    /// the same machine.
    /// </summary>
    public class ConnectivityMonitor : IConnectivityMonitor
    {
        public bool IsConnected()
        {
            try
            {
                return NetworkInterface.GetAllNetworkInterfaces().Any(i => i.OperationalStatus == OperationalStatus.Up);
            }
            catch (NetworkInformationException)
            {
                return false;
            }
        }
    }
}
