namespace Mobile.Common.Core
{
    /// <summary>
    /// A Bluetooth connection the host activity keeps for a screen (the weighing scale's); the
    /// app's subclass holds the connection and closes it in Stop.
    /// </summary>
    public abstract class BaseBlueToothService
    {
        public virtual void Stop()
        {
        }
    }
}
