/*
 * Envelope processing states from None=1 to ManualProcessing=7, covering queued, retry, complete
 * and failed stages.
 */
namespace Solnoto.Core.DomainCommands.Commands.CommandPackage
{
    public enum ServerEnvelopeProcessingStatus
    {
        None=1,
        OnQueue=2,
        SubscriberProcessBegin=3,
        MarkedForRetry=4,
        Complete=5,
        Failed=6,
        ManualProcessing=7
    }
}
