/*
 * Holds a progress message and a fraction. The fraction constructor formats a whole percentage:
 * for example, 0.456 gives "Downloading 46%". The message constructor sets PercentDone to 0.
 */
using System;

namespace Garrafen.Mobile.Sync
{
    public class SyncUpdateEvent<T>
    {
        public readonly string Message;
        public readonly double PercentDone;
        public SyncUpdateEvent(double percentDone)
        {
            Message = String.Format("Downloading {0}%", Convert.ToInt32(percentDone * 100));
            PercentDone = percentDone;
        }

        public SyncUpdateEvent(string message)
        {
            Message = message;
            PercentDone = 0;
        }
    }
}
