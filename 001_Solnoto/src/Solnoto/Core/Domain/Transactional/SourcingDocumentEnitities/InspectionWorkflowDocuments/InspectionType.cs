/*
 * Lists six inspection kinds by site and scale, numbered 1 to 6, so zero matches no member.
 */
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public enum InspectionType
    {
        FieldAcquisitionWeighing_HangingScale=1,
        HubAcquisitionWeighing_Flatbed=2,
        HubAcquisitionWeighing_Weighbridge=3,
        HubReceptionWeighing_Flatbed=4,
        HubReceptionWeighing_Weighbridge=5,
        ReceptionGradingBatchWeighing=6
    }
}
