/*
 * Envelope processing stages with explicit values 1 to 6, so value 0 matches no member.
 */
namespace Solnoto.Core.Commands.CommandPackage
{
    public enum EnvelopeProcessingStatus
    {
        OnQueue = 1,
        SubscriberProcessBegin = 2,
        MarkedForRetry = 3,
        Complete = 4,
        Failed = 5,
        ManualProcessing = 6
    }
}
