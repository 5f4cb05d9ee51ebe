/*
 * Numeric command codes, grouped by workflow into regions with explicit values, so a code's number
 * does not depend on declaration order. Most workflows take a block of consecutive numbers for
 * their create, add and confirm steps, with gaps left between blocks. No member has the value 0,
 * so default(CommandType) matches no named command.
 */
namespace Solnoto.Core.Commands
{
    public enum CommandType
    {

        /// <summary>
        /// RetireDocument sits alone at 180, well below the workflow blocks, which start at 501.
        /// </summary>
        RetireDocument = 180,
        #region Field Inspection Weighing Workflow
        /// <summary>
        /// The inspection workflows begin at 501, 505, 515 and 525, which leaves unused numbers
        /// between the blocks.
        /// </summary>
        FINSP_CreateCommododityFieldInspectionWeighing = 501,
        FINSP_AddCommodityFieldInspectionWeighingLineItem = 502,
        FINSP_ConfirmCommodityFieldInspectionWeighing = 503,
        #endregion

        #region Weighbridge Inspecition Weighing Workflow
        WBINSP_CreateWeighbridgeInspectionWeighingWorkflowDocument = 505,
        WBINSP_AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeight = 506,
        WBINSP_AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeight = 507,
        WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo = 508,
        WBINSP_ConfirmWeighbridgeInspectionWeighingWorkflow = 509,
        #endregion

        #region Batch Inspection
        BINSP_CreateBatchInspectionWeighingWorkflow = 515,
        BINSP_AddBatchInspectionWeighingWorkflowContainer = 516,
        BINSP_ConfirmBatchInspectionWeighinWorkflow = 517,
        #endregion


        #region Flatbed Weighing Workflow

        FBINSP_CreateFlatbedInspectionWeighingWorkflow = 525,
        FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem = 526,
        FBINSP_ConfirmFlatbedInspectionWeighingWorkflow = 527,
        #endregion

        #region FieldAcquisition

        CreateFieldAcquisitionDocument = 550,
        CreateFieldAcquisitionDocumentWeighingWorkflow = 551,
        FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItem = 552,
        FieldAcquisitionConfirmInspectionWeighingWorkflowDocument = 553,
        ConfirmFieldAcquisitionDocument = 554,

        #endregion

        #region Hub Commodity Acquisition

        CreateHubAcquisitionDocument = 560,
        CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflow = 561,
        HubAcquisitionDocumentInspectionWeighBridgeContainerInfo = 562,
        HubAcquisitionDocumentInspectionWeighBridgeLoadedWeigh = 563,
        HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeigh = 564,
        HubAcquisitionWeighingDocumentConfirmWeighBridgeWeighingWorkflow = 565,
        /// <summary>
        /// Confirm is 567, so 566 is skipped and unused.
        /// </summary>
        ConfirmHubAcquisitionDocument = 567,

        CreateHubAcquisitionDocumentFlatbedWeighingWorkflow = 568,
        HubAcquisitionDocumentInspectionFlatbedAddLineItem = 569,
        /// <summary>
        /// Flatbed confirm is 573, past the vehicle loading codes 570 to 572, so neither block can
        /// grow into the other's numbers.
        /// </summary>
        HubAcquisitionDocumentConfirmFlatbedWeighingWorkflow = 573,

        #endregion

        #region Vehicle Loading Workflow

        CreateVehicleLoadingDocument = 570,
        AddVehicleLoadingDocumentLineItem = 571,
        ConfirmVehicleLoading = 572,

        #endregion

        #region Vehicle Unloading Workflow
        CreateVehicleUnloadingDocument = 580,
        AddVehicleUnloadingDocumentDetails = 581,
        ConfirmVehicleUnloading = 582,
        #endregion

        #region Vehicle Manifest
        /// <summary>
        /// The manifest block runs from 590 to 601 with no gaps, which leaves 602 to 609 free
        /// before reception grading starts at 610.
        /// </summary>
        CreateVehicleManifestII = 590,
        AddVehicleManifestIIVehicleLoadingBatch = 591,
        ConfirmVehicleManifestII = 592,
        CreateVehicleManifestWeighbridgeWeighingWorkflow = 593,
        AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeight = 594,
        AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeight = 595,
        AddVehicleManifestWeighbridgeWorkflowContainerInfo = 596,
        ConfirmVehicleManifestWeighbridgeWorkflow = 597,
        CreateVehicleManifestFlatbedWeighingWorkflow = 598,
        VehicleManifestInspectionFlatbedAddLineItem = 599,
        VehicleManifestConfirmFlatbedWeighingWorkflow = 600,
        AddVehicleManifestIIVehicleUnLoadingDetails = 601,
        #endregion

        #region Hub Reception Grading Workflow
        ReceptionGrading_Create = 610,
        ReceptionGrading_Add_InspectionProperty = 611,
        ReceptionGrading_BatchInspectionWeighing_Create = 612,
        ReceptionGrading_BatchInspectionWeighing_AddContainerWeight = 613,
        ReceptionGrading_BatchInspectionWeighing_Confirm = 614,
        ReceptionGrading_Grade = 615,
        #endregion

        #region CommodityTransfer

        CreateCommodityTransfer = 620,
        AddCommodityTransferDetails = 621,
        ConfirmCommodityTransfer = 622,

        #endregion

        #region CommodityRelease

        /// <summary>
        /// Transfer uses 620 to 622 and release uses 623 to 625, back to back, so neither block has
        /// a spare number to extend into.
        /// </summary>
        CreateCommodityRelease = 623,
        AddCommodityReleaseDetails = 624,
        ConfirmCommodityRelease = 625,

        #endregion

        #region Inventory

        AllocateInventoryToWarehouseReceipt = 650,
        DeallocateInventoryFromWarehouseReceipt = 651,

        #endregion
        /// <summary>
        /// AddExternalDocRef stands alone at 1001, outside every region.
        /// </summary>
        AddExternalDocRef = 1001,

        #region IsAlive
        /// <summary>
        /// IsAlive uses 9999, far from all the workflow blocks.
        /// </summary>
        IsAlive = 9999

        #endregion
    }
}
