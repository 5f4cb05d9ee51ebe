namespace Mobile.Common.Net
{
    /// <summary>
    /// Tells whether the phone has a network connection.
    /// </summary>
    public interface IConnectivityMonitor
    {
        bool IsConnected();
    }
}
