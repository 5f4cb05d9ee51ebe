/*
 * Document kinds with explicit numbers, so the order of the list does not set their values. None
 * is 999, and no member has the value 0, so default(DocumentType) matches no named kind.
 */
namespace Solnoto.Core.Domain.Transactional
{
    public enum DocumentType
    {
        CommodityInspectionDocument = 26,
        FieldInspectionWorkflowWeighing = 28,
        FieldAcquisitionDocument=29,
        VehicleLoadingDocument = 30,
        VehicleManifest = 31,
        HubAcquisitionDocument = 32,
        /// <summary>
        /// Listed between 32 and 33 but valued 41, the highest code below None.
        /// </summary>
        WeighbridgeInspectionWorkflowWeighing = 41,
        BatchInspectionWeighingWorkflow = 33,
        ReceptionGradingDocument = 34,
        FlatbedInspectionWorkflowWeighing = 35,
        CommodityTransfer = 36,
        AllocateInventoryToWarehouseReceipt = 37,
        DeallocateInventoryFromWarehouseReceipt = 38,
        VehicleUnloadingDocument = 39,
        CommodityRelease = 40,
        None = 999
    }
}
