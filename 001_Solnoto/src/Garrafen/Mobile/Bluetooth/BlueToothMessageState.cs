namespace Garrafen.Mobile.Bluetooth
{
    /// <summary>
    /// What a message from the Bluetooth scale service to its handler is about (Message.What).
    /// </summary>
    public enum BlueToothMessageState
    {
        StateChange = 1,
        Read = 2,
        Write = 3,
        DeviceName = 4,
        DeviceConnected = 5
    }
}
