using Android.OS;
using Mobile.Common.Core;

namespace Garrafen.Mobile.Bluetooth
{
    /// <summary>
    /// The weighing-scale service that the main activity hands to a weighing screen's handler.
    /// </summary>
    public class BluetoothService : BaseBlueToothService
    {
        private readonly Handler _handler;

        public BluetoothService(Handler handler)
        {
            _handler = handler;
        }
    }
}
