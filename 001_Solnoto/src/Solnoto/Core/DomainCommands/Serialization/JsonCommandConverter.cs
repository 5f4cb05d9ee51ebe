/*
 * Turns command JSON back into the right concrete Command subclass. JsonCreationConverter.ReadJson
 * loads the JSON object and calls Create here; Create reads the integer CommandType property,
 * switches on it and returns a new, empty instance of the matching class. ReadJson then fills that
 * instance's properties from the same JSON object. Adding a new command therefore needs both a
 * CommandType constant returned by its class and a case here that creates that class, or
 * deserializing it throws.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Utility;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Solnoto.Core.DomainCommands.Serialization
{
    public class JsonCommandConverter : JsonCreationConverter<Command>
    {
        /// <summary>
        /// objectType is not used; only the CommandType value in the JSON decides which class is
        /// built, so the same JSON gives the same class whatever type the caller asked for.
        /// </summary>
        protected override Command Create(Type objectType, JObject jObject)
        {
            // Stays null only until a case assigns it; the default case throws, so a null is never
            // returned.
            Command rc = null;
            // Reads CommandType as an integer, which matches how Json.NET writes an enum unless a
            // string converter is set. The cast never fails, even for undefined numbers; ToString
            // gives the member name, or just the digits when no member has that value.
            var ct = ((CommandType) jObject.Value<int>("CommandType")).ToString();
            // Parses the string back into the enum. For a named member this is the same value as
            // the cast; for an undefined number, say 9999 with no such member, the string is the
            // digits 9999 and parsing gives 9999 again, which reaches the default case.
            var ctype = (CommandType) Enum.Parse(typeof (CommandType), ct);
            // Each case creates only an empty object; every property, including the base Command
            // fields, is filled later by the Populate call in JsonCreationConverter.
            switch (ctype)
            {
                // Field acquisition document commands: create, weighing workflow, line item,
                // weighing confirmation and document confirmation.
                case CommandType.CreateFieldAcquisitionDocument:
                    rc = new CreateFieldAcquisitionDocumentCommand();
                    break;
                case CommandType.CreateFieldAcquisitionDocumentWeighingWorkflow:
                    rc = new CreateFieldAcquisitionDocumentWeighingWorkflowCommand();
                    break;
                case CommandType.FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItem:
                    rc = new FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand();
                    break;
                case CommandType.FieldAcquisitionConfirmInspectionWeighingWorkflowDocument:
                    rc = new FieldAcquisitionDocumentConfirmWeighingWorkflowCommand();
                    break;
                case CommandType.ConfirmFieldAcquisitionDocument:
                    rc = new ConfirmFieldAcquisitionDocumentCommand();
                    break;
                // Field inspection (FINSP_) commands. Each case creates the class whose
                // CommandType getter returns that same constant, so serializing an object and
                // reading it back gives the same class.
                case CommandType.FINSP_CreateCommododityFieldInspectionWeighing:
                    rc = new CreateFieldInspectionWeighingWorkflowDocumentCommand();
                    break;
                case CommandType.FINSP_AddCommodityFieldInspectionWeighingLineItem:
                    rc = new AddFieldInspectionWeighingWorkflowLineItemCommand();
                    break;
                case CommandType.FINSP_ConfirmCommodityFieldInspectionWeighing:
                    rc = new ConfirmFieldInspectionWeighingWorkflowDocumentCommand();
                    break;
                // Vehicle loading, vehicle unloading and hub acquisition document commands.
                case CommandType.CreateVehicleLoadingDocument:
                    rc = new CreateVehicleLoadingDocumentCommand();
                    break;
                case CommandType.AddVehicleLoadingDocumentLineItem:
                    rc = new AddVehicleLoadingDocumentLineItemCommand();
                    break;
                case CommandType.ConfirmVehicleLoading:
                    rc = new ConfirmVehicleLoadingDocumentCommand();
                    break;
                case CommandType.CreateVehicleUnloadingDocument:
                    rc = new CreateVehicleUnloadingDocumentCommand();
                    break;
                case CommandType.AddVehicleUnloadingDocumentDetails:
                    rc = new AddVehicleUnloadingDocumentDetailsCommand();
                    break;
                case CommandType.ConfirmVehicleUnloading:
                    rc = new ConfirmVehicleUnloadingDocumentCommand();
                    break;
                case CommandType.CreateHubAcquisitionDocument:
                    rc = new CreateHubAcquisitionDocumentCommand();
                    break;
                case CommandType.ConfirmHubAcquisitionDocument:
                    rc = new ConfirmHubAcquisitionDocumentCommand();
                    break;
                // Weighbridge inspection (WBINSP_) commands. Each of the five shown classes
                // returns the constant of the case that creates it: container info, loaded weight,
                // unloaded weight, create and confirm.
                case CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo:
                    rc = new AddWeighbridgeInspectionWorkflowContainerInfoCommand();
                    break;
                case CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeight:
                    rc = new AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand();
                    break;
                case CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeight:
                    rc = new AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand();
                    break;
                case CommandType.WBINSP_CreateWeighbridgeInspectionWeighingWorkflowDocument:
                    rc = new CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand();
                    break;
                case CommandType.WBINSP_ConfirmWeighbridgeInspectionWeighingWorkflow:
                    rc = new ConfirmWeighbridgeInspectionWeighingWorkflowCommand();
                    break;
                // Hub acquisition weighbridge workflow steps, then the flatbed workflow steps from
                // create through confirm.
                case CommandType.CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflow:
                    rc = new CreateHubAcquisitionDocumentWeighBridgeWeighingWorkflowCommand();
                    break;
                case CommandType.HubAcquisitionDocumentInspectionWeighBridgeContainerInfo:
                    rc = new HubAcquisitionDocumentInspectionWeighBridgeContainerInfoCommand();
                    break;
                case CommandType.HubAcquisitionDocumentInspectionWeighBridgeLoadedWeigh:
                    rc = new HubAcquisitionDocumentInspectionWeighBridgeLoadedWeighCommand();
                    break;
                case CommandType.HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeigh:
                    rc = new HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand();
                    break;
                case CommandType.HubAcquisitionWeighingDocumentConfirmWeighBridgeWeighingWorkflow:
                    rc = new HubAcquisitionWeighingDocumentConfirmWeighingWorkflowCommand();
                    break;
                case CommandType.CreateHubAcquisitionDocumentFlatbedWeighingWorkflow:
                    rc = new CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand();
                    break;
                case CommandType.HubAcquisitionDocumentInspectionFlatbedAddLineItem:
                    rc = new HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommand();
                    break;
                 case CommandType.HubAcquisitionDocumentConfirmFlatbedWeighingWorkflow:
                    rc = new HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand();
                    break;
                // Vehicle manifest commands: the create, loading batch, unloading details and
                // confirm steps, followed by the manifest's weighbridge workflow steps.
                case CommandType.CreateVehicleManifestII:
                    rc = new CreateVehicleManifestIICommand();
                    break;
                case CommandType.AddVehicleManifestIIVehicleLoadingBatch:
                    rc = new AddVehicleManifestIIVehicleLoadingBatchCommand();
                    break;
                case CommandType.AddVehicleManifestIIVehicleUnLoadingDetails:
                    rc = new AddVehicleManifestIIVehicleUnLoadingDetailsCommand();
                    break;
                case CommandType.ConfirmVehicleManifestII:
                    rc = new ConfirmVehicleManifestCommand();
                    break;
                case CommandType.CreateVehicleManifestWeighbridgeWeighingWorkflow:
                    rc = new CreateVehicleManifestWeighbridgeWeighingWorkflowCommand();
                    break;
                case CommandType.AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeight:
                    rc = new AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand();
                    break;
                case CommandType.AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeight:
                    rc = new AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand();
                    break;
                case CommandType.AddVehicleManifestWeighbridgeWorkflowContainerInfo:
                    rc = new AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand();
                    break;
                case CommandType.ConfirmVehicleManifestWeighbridgeWorkflow:
                    rc = new ConfirmVehicleManifestWeighbridgeWorkflowCommand();
                    break;
                // Batch inspection (BINSP_) commands. The confirm constant is matched exactly as
                // spelled in the enum, the same value
                // ConfirmBatchInspectionWeighingWorkflowCommand returns.
                case CommandType.BINSP_AddBatchInspectionWeighingWorkflowContainer:
                    rc = new AddBatchInspectionWeighingWorkflowContainerCommand();
                    break;
                case CommandType.BINSP_CreateBatchInspectionWeighingWorkflow:
                    rc = new CreateBatchInspectionWeighingWorkflowCommand();
                    break;
                case CommandType.BINSP_ConfirmBatchInspectionWeighinWorkflow:
                    rc = new ConfirmBatchInspectionWeighingWorkflowCommand();
                    break;

                // Reception grading commands: create, add an inspection property, and grade.
                case CommandType.ReceptionGrading_Create:
                    rc = new ReceptionGrading_Create_Command();
                    break;
                case CommandType.ReceptionGrading_Add_InspectionProperty:
                    rc = new ReceptionGrading_Add_InspectionProperty_Command();
                    break;
                case CommandType.ReceptionGrading_Grade:
                    rc = new ReceptionGrading_Grade_Command();
                    break;

                // Batch inspection weighing steps inside reception grading: create, add a
                // container weight, and confirm.
                case CommandType.ReceptionGrading_BatchInspectionWeighing_Create:
                    rc = new ReceptionGrading_BatchInspectionWeighing_Create_Command();
                    break;

                case CommandType.ReceptionGrading_BatchInspectionWeighing_AddContainerWeight:
                    rc = new ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command();
                    break;

                case CommandType.ReceptionGrading_BatchInspectionWeighing_Confirm:
                    rc = new ReceptionGrading_BatchInspectionWeighing_Confirm_Command();
                    break;


                // Flatbed inspection (FBINSP_) commands, then the vehicle manifest flatbed
                // workflow steps.
                case CommandType.FBINSP_CreateFlatbedInspectionWeighingWorkflow:
                    rc = new CreateFlatbedInspectionWeighingWorkflowDocumentCommand();
                    break;
                case CommandType.FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem:
                    rc = new AddFlatbedInspectionWeighingWorkflowLineItemCommand();
                    break;
                case CommandType.FBINSP_ConfirmFlatbedInspectionWeighingWorkflow:
                    rc = new ConfirmFlatbedInspectionWeighingWorkflowCommand();
                    break;
                case CommandType.CreateVehicleManifestFlatbedWeighingWorkflow:
                    rc = new CreateVehicleManifestFlatbedWeighingWorkflowCommand();
                    break;
                case CommandType.VehicleManifestInspectionFlatbedAddLineItem:
                    rc = new VehicleManifestFlatbedWeighingWorkflowAddLineItemCommand();
                    break;
                case CommandType.VehicleManifestConfirmFlatbedWeighingWorkflow:
                    rc = new VehicleManifestConfirmFlatbedWeighingWorkflowCommand();
                    break;
                // Commodity transfer and commodity release commands, each as create, add details
                // and confirm.
                case CommandType.CreateCommodityTransfer:
                    rc = new CreateCommodityTransferDocumentCommand();
                    break;
                case CommandType.AddCommodityTransferDetails:
                    rc = new AddCommodityTransferDocumentDetails();
                    break;
                case CommandType.ConfirmCommodityTransfer:
                    rc = new ConfirmCommodityTransfer();
                    break;
                case CommandType.CreateCommodityRelease:
                    rc = new CreateCommodityReleaseDocumentCommand();
                    break;
                case CommandType.AddCommodityReleaseDetails:
                    rc = new AddCommodityReleaseDocumentDetails();
                    break;
                case CommandType.ConfirmCommodityRelease:
                    rc = new ConfirmCommodityRelease();
                    break;
                // IsAlive maps to its own command type like every other command, so it goes
                // through the same lookup.
                case CommandType.IsAlive:
                    rc = new IsAliveCommand();
                    break;

                // Warehouse receipt commands. AllocateInventoryToWarehouseReceiptCommand's
                // constructor already makes an empty AmountPerStore list, which Populate then
                // fills.
                case CommandType.AllocateInventoryToWarehouseReceipt:
                    rc = new AllocateInventoryToWarehouseReceiptCommand();
                    break;

                case CommandType.DeallocateInventoryFromWarehouseReceipt:
                    rc = new DeallocateInventoryFromWarehouseReceiptCommand();
                    break;

                // Reached for any enum value without a case, including undefined numbers; the
                // message shows the name or number, and the exception stops the whole
                // deserialization.
                default:
                    throw (new Exception(String.Format("Invalid Command Type {0}", ctype)));
            }
            // Returns the empty instance; its data is copied in afterwards by the caller,
            // JsonCreationConverter.ReadJson.
            return rc;
        }
    }
}
