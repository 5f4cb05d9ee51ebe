/*
 * Values follow declaration order, so default(RoutingStatus) is Pending (0), while New, listed
 * last, is 4.
 */
namespace Garrafen.Mobile.Envelopes
{
    public enum RoutingStatus
    {
        Pending,
        Error,
        Sent,
        ReadyForDelete,
        New
    }
}
