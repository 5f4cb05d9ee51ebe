/*
 * An empty marker type; only its generic type argument tells one completion event from another.
 */
namespace Garrafen.Mobile.Sync
{
    public class SyncCompletedEvent<T>
    {
    }
}
