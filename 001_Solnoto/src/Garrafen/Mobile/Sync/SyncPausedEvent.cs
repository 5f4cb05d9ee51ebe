/*
 * Message of a paused sync; T only tells sync kinds apart.
 */
namespace Garrafen.Mobile.Sync
{
    public class SyncPausedEvent<T>
    {
        public readonly string Message;

        public SyncPausedEvent(string message)
        {
            Message = message;
        }
    }
}
