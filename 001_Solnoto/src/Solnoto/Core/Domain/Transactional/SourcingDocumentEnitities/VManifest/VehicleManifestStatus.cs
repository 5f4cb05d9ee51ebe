/*
 * Vehicle manifest states in four steps, from New=1 to ReceivedFromTransporter=4.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest
{
    public enum VehicleManifestStatus
    {
        New=1,
        BatchesLoaded=2,
        WeighingConfirmed=3,
        ReceivedFromTransporter=4
    }
}
