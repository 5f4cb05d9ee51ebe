/*
 * Builds command objects for a hub acquisition document and for the weighing workflow documents
 * nested inside it; nothing here executes a command or changes a document. Create resolves the
 * hub, transporter and supplier through the master data lookup service and throws if any cannot be
 * found. It then builds the first command for a brand new document. Every other method starts from
 * an existing HubAcquisitionDocument. The workflow methods find its first inspection workflow in
 * status New, ask the weighbridge or flatbed factory for the inner command, and wrap that as
 * DelegatedCommand in an outer command aimed at the hub acquisition document. All follow-up
 * commands take their execution order from the document's last executed order plus one, so each
 * one must be built from document state that already reflects the previous command.
 */
using System;
using System.Linq;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    /// <summary>
    /// Holds no mutable state of its own; the three injected collaborators are its only fields, so
    /// one instance can build commands for any number of documents.
    /// </summary>
    public class HubAcquisitionDocumentCommandFactory : IHubAcquisitionDocumentCommandFactory
    {
        /// <summary>
        /// Read only by Create, to turn references into entities and so check they exist.
        /// </summary>
        private readonly Services.MasterData.IMasterDataLookupService _masterDataLookupService;
        /// <summary>
        /// Produces the inner commands for weighbridge workflows; this class only wraps what it
        /// returns.
        /// </summary>
        private readonly IWeighbridgeInspectionWeighingWorkflowCommandFactory _weighbridgeInspectionWeighingWorkflowCommandFactory;
        /// <summary>
        /// Produces the inner commands for flatbed workflows, used the same way as the weighbridge
        /// factory.
        /// </summary>
        private readonly IFlatbedInspectionWeighingWorkflowDocumentCommandFactory _flatbedInspectionWeighingWorkflowDocumentCommandFactory;

        public HubAcquisitionDocumentCommandFactory(Services.MasterData.IMasterDataLookupService masterDataLookupService, IWeighbridgeInspectionWeighingWorkflowCommandFactory weighbridgeInspectionWeighingWorkflowCommandFactory, IFlatbedInspectionWeighingWorkflowDocumentCommandFactory flatbedInspectionWeighingWorkflowDocumentCommandFactory)
        {
            _masterDataLookupService = masterDataLookupService;
            _weighbridgeInspectionWeighingWorkflowCommandFactory = weighbridgeInspectionWeighingWorkflowCommandFactory;
            _flatbedInspectionWeighingWorkflowDocumentCommandFactory = flatbedInspectionWeighingWorkflowDocumentCommandFactory;
        }

        /// <summary>
        /// Validates every reference before building anything, so an invalid hub, transporter or
        /// supplier yields an exception and never a half-filled command.
        /// </summary>
        public CreateHubAcquisitionDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo, AcquisitionDetails acquisitionDetails, CostCentreRef hub, TransporterRef transporter)
        {
            // The as cast gives null both when the lookup finds nothing and when the cost centre
            // it finds is not a Hub, so either case fails the same check.
            Hub acquisitionHub = _masterDataLookupService.GetEntity<CostCentreRef>(hub) as Hub;
            if (acquisitionHub == null)
            {
                // Guid.Empty is passed because no document id has been generated at this point.
                throw new DocumentCommandFactoryException(CommandType.CreateHubAcquisitionDocument, Guid.Empty, "Hub Acquisition Document must have a valid hub reference");
            }

            // The looked-up transporter is only used for this check and is not stored; the command
            // keeps the reference that was passed in.
            var t = _masterDataLookupService.GetTransporter(transporter);
            // The null result only counts as an error when the reference type is Lookup; for any
            // other reference type, creation goes on even if nothing was found.
            if (transporter.TransporterRefType == TransporterRefType.Lookup && t == null)
            {
                throw new DocumentCommandFactoryException(CommandType.CreateHubAcquisitionDocument, Guid.Empty, "Hub Acquisition Document must have a valid transporter reference");
            }

            object supplier = null;
            // The supplier type chooses which reference type the supplier lookup is asked for;
            // only farmers and cooperatives are accepted.
            switch(acquisitionDetails.SupplierType)
            {
                case SupplierType.Farmer :
                    supplier = _masterDataLookupService.GetSupplier<FarmerRef>(acquisitionDetails);
                    break;
                case SupplierType.Cooperative :
                    supplier = _masterDataLookupService.GetSupplier<CooperativeRef>(acquisitionDetails);
                    break;
                default :
                    // Unlike the other validation failures, this throws a plain Exception, so
                    // callers that catch only DocumentCommandFactoryException will not catch it.
                    throw new Exception("Invalid supplier type in acquisition details for Hub Acquisition Document");
                }

            // Reached for farmers and cooperatives when the lookup finds no supplier; the supplier
            // object itself is never put on the command.
            if (supplier == null)
            {
                throw new DocumentCommandFactoryException(CommandType.CreateHubAcquisitionDocument, Guid.Empty, "Hub Acquisition Document must have a valid supplier");
            }
            // Hub acquisitions are issued without a route, so an empty route reference fills the
            // issuer route.
            var rr = RouteRef.CreateEmpty();
            // A fresh Guid becomes the new document's id through ApplyToDocument, and the
            // execution order is fixed at 1 because this is the document's first command. Both
            // timestamps come from the UTC clock at build time. The hub parameter is stored as
            // given, not the looked-up Hub.
            CreateHubAcquisitionDocumentCommand owd = new CreateHubAcquisitionDocumentCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = new DocumentRef(Guid.NewGuid(), DocumentType.HubAcquisitionDocument),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = 1,
                CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,

                DocumentDateIssued = DateTime.UtcNow,
                DocumentReference = commandCreationInfo.DocumentReference,
                AcquisitionDetails = acquisitionDetails,
                AcquisitionHub = hub,
                Transporter = transporter,
                DocumentIssuerCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocIssuerUser = commandCreationInfo.GeneratedByUser,
                DocumentIssuerRoute = rr
            };
            return owd;
        }

        /// <summary>
        /// Starts a weighbridge weighing workflow as a child of the given document; the inner
        /// creation command goes out wrapped in an outer command addressed to the parent.
        /// </summary>
        public CreateHubAcquisitionDocumentWeighBridgeWeighingWorkflowCommand CreateWeighBridgeWorkflow(HubAcquisitionDocument document, CommonCommandInfo commandInfo)
        {
            // The child workflow document gets this fixed reference text in place of one supplied
            // by the caller, and it carries the same user and cost centre as the outer command.
            var cbinfo = new CommonCommandCreationInfo()
            {
                DocumentReference = "Hub Acquisition WeighBridge Weigh",
                GeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                GeneratedByUser = commandInfo.GeneratedByUser
            };

            // The batch gets a new id and points at the hub acquisition document as both its
            // document reference and its parent. It copies the parent's acquisition details, which
            // ties the weighed goods to the same acquisition.
            var cit = new OwnerBatch()
            {
                Id = Guid.NewGuid(),
                DocumentReference = document.GetDocumentRef(),
                ParentDocument = document.GetDocumentRef(),
                AcquisitionDetails = document.AcquisitionDetails
            };

            // The parent's transporter and document reference are passed on, so the workflow
            // records which vehicle and which parent document it weighs for.
            var wbwfc = _weighbridgeInspectionWeighingWorkflowCommandFactory.Create(
                cbinfo,
                InspectionType.HubAcquisitionWeighing_Weighbridge,
                document.Transporter,
                document.GetDocumentRef(),
                cit,
                document.AcquisitionDetails);

            // The order is the parent's last executed order plus one. For example, a document
            // whose last executed command had order 1 gets 2 here. Building two commands from the
            // same unchanged document would give both the same number.
            var owd = new CreateHubAcquisitionDocumentWeighBridgeWeighingWorkflowCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = wbwfc,
            };
            return owd;
        }

        /// <summary>
        /// Adds container, grade and harvest date data to the weighbridge workflow that is
        /// currently open under this document.
        /// </summary>
        public HubAcquisitionDocumentInspectionWeighBridgeContainerInfoCommand WeighBridgeContainerInfo(HubAcquisitionDocument document, CommonCommandInfo commandInfo, ContainerInfo containerInfo, CommodityGradeRef commodityGrade, DateTime harvestDate)
        {
            // First throws InvalidOperationException when no workflow is New. When the first New
            // workflow is a flatbed one, the cast yields null and the check below throws. Only
            // that first New workflow is looked at, even if a later one is a weighbridge workflow.
            var wfw = document.InspectionWorkflowDocuments.First(n => n.Status == InspectionWorkflowDocumentStatus.New) as WeighbridgeInspectionWeighingWorkflowDocument;
            if (wfw == null)
            {
                // The same command type is reported on this failure by every weighbridge method in
                // this class, including the weight and confirm methods.
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, document.Id, "Hub Acquisition document must have a valid weighing workflow document");
            }
            // The inner command targets the workflow document, while the wrapper below targets the
            // hub acquisition document. Each one gets its ordering from its own document.
            var wfc = _weighbridgeInspectionWeighingWorkflowCommandFactory.ContainerInfo(wfw, commandInfo, containerInfo, commodityGrade, harvestDate);
            var cc = new HubAcquisitionDocumentInspectionWeighBridgeContainerInfoCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = wfc
            };
            return cc;
        }

        /// <summary>
        /// Records the loaded vehicle weight in the open weighbridge workflow; the unit of measure
        /// is handed to the weighbridge factory as given.
        /// </summary>
        public HubAcquisitionDocumentInspectionWeighBridgeLoadedWeighCommand WeighBridgeLoadedWeight(HubAcquisitionDocument document, CommonCommandInfo commandInfo, CommodityUnitOfMeasure uom)
        {
            // Finds the open workflow by the same rule as the container info method, with the same
            // exceptions for a missing or non-weighbridge workflow.
            var wfw = document.InspectionWorkflowDocuments.First(n => n.Status == InspectionWorkflowDocumentStatus.New) as WeighbridgeInspectionWeighingWorkflowDocument;
            if (wfw == null)
            {
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, document.Id, "Hub Acquisition document must have a valid weighing workflow document");
            }
            // The only difference from the container info method is this inner call; the outer
            // wrapping is the same.
            var wfc = _weighbridgeInspectionWeighingWorkflowCommandFactory.LoadedVehicleWeight(wfw, commandInfo, uom);
            var cc = new HubAcquisitionDocumentInspectionWeighBridgeLoadedWeighCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = wfc
            };
            return cc;
        }

        /// <summary>
        /// The unloaded counterpart of the loaded weight method, built the same way.
        /// </summary>
        public HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand WeighBridgeUnloadedWeight(HubAcquisitionDocument document, CommonCommandInfo commandInfo, CommodityUnitOfMeasure uom)
        {
            var wfw = document.InspectionWorkflowDocuments.First(n => n.Status == InspectionWorkflowDocumentStatus.New) as WeighbridgeInspectionWeighingWorkflowDocument;
            if (wfw == null)
            {
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, document.Id, "Hub Acquisition document must have a valid weighing workflow document");
            }
            // Whatever the loaded and unloaded weights are used for happens in the weighbridge
            // factory and its commands, not here.
            var wfc = _weighbridgeInspectionWeighingWorkflowCommandFactory.UnloadedVehicleWeight(wfw, commandInfo, uom);
            var cc = new HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = wfc
            };
            return cc;
        }

        /// <summary>
        /// Confirms the open weighbridge workflow through a wrapped command, so the confirmation is
        /// ordered along with the parent's other commands.
        /// </summary>
        public HubAcquisitionWeighingDocumentConfirmWeighingWorkflowCommand ConfirmWeighbridgeWorkflow(HubAcquisitionDocument document, CommonCommandInfo commandInfo)
        {
            var wfw = document.InspectionWorkflowDocuments.First(n => n.Status == InspectionWorkflowDocumentStatus.New) as WeighbridgeInspectionWeighingWorkflowDocument;
            if (wfw == null)
            {
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, document.Id, "Hub Acquisition document must have a valid weighing workflow document");
            }
            // Only the command info is needed beyond the workflow itself; no weights or container
            // data are passed here.
            var wfc = _weighbridgeInspectionWeighingWorkflowCommandFactory.Confirm(wfw, commandInfo);

            var cc = new HubAcquisitionWeighingDocumentConfirmWeighingWorkflowCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = wfc
            };
            return cc;
        }




        /// <summary>
        /// Flatbed counterpart of CreateWeighBridgeWorkflow. It uses its own fixed reference text
        /// and inspection type, and it passes no transporter.
        /// </summary>
        public CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand CreateFlatbedWorkflow(HubAcquisitionDocument document, CommonCommandInfo commandInfo)
        {
            var cbinfo = new CommonCommandCreationInfo()
            {
                DocumentReference = "Hub Acquisition Flatbed Weigh",
                GeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                GeneratedByUser = commandInfo.GeneratedByUser
            };

            // Built the same way as the weighbridge batch, linking the flatbed workflow to this
            // hub acquisition document.
            var cit = new OwnerBatch()
            {
                Id = Guid.NewGuid(),
                DocumentReference = document.GetDocumentRef(),
                ParentDocument = document.GetDocumentRef(),
                AcquisitionDetails = document.AcquisitionDetails
            };

            // The argument order differs from the weighbridge factory: the parent document
            // reference comes before the inspection type here.
            var wfc = _flatbedInspectionWeighingWorkflowDocumentCommandFactory.Create(
                cbinfo,
                document.GetDocumentRef(),
                InspectionType.HubAcquisitionWeighing_Flatbed,
                cit,
                document.AcquisitionDetails
                );

            var owd = new CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = wfc,
            };
            return owd;
        }

        /// <summary>
        /// Adds one weighed line to the open flatbed workflow. The acquisition details come from
        /// the caller rather than from the document, so a line can carry details other than the
        /// parent's.
        /// </summary>
        public HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommand AddFlatbedLineItem(HubAcquisitionDocument document, CommonCommandInfo commandInfo, AcquisitionDetails acquisitionDetails, ContainerInfo containerInfo, CommodityGradeRef commodityGrade, CommodityUnitOfMeasure uom, DateTime harvestDate)
        {
            // No null check follows, unlike in the weighbridge methods; whatever the cast yields
            // is handed straight to the flatbed factory.
            var wfw = document.InspectionWorkflowDocuments.First(n => n.Status == InspectionWorkflowDocumentStatus.New) as FlatbedInspectionWeighingWorkflowDocument;
            var wfc = _flatbedInspectionWeighingWorkflowDocumentCommandFactory.AddLineItemCommand(wfw, commandInfo, uom, commodityGrade, acquisitionDetails, containerInfo, harvestDate);

            var cc = new HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = wfc
            };
            return cc;
        }

        /// <summary>
        /// Confirms the open flatbed workflow, using the same lookup and wrapping as
        /// AddFlatbedLineItem.
        /// </summary>
        public HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand ConfirmFlatbed(HubAcquisitionDocument document, CommonCommandInfo commandInfo)
        {
            // Picks the open workflow by the same rule as AddFlatbedLineItem, and the cast result
            // is again passed on unchecked.
            var wfw = document.InspectionWorkflowDocuments.First(n => n.Status == InspectionWorkflowDocumentStatus.New) as FlatbedInspectionWeighingWorkflowDocument;
            var wfc = _flatbedInspectionWeighingWorkflowDocumentCommandFactory.ConfirmCommand(wfw, commandInfo);

            var cc = new HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = wfc
            };
            return cc;
        }

        /// <summary>
        /// Confirms the hub acquisition document itself. No workflow lookup and no delegated
        /// command are involved, only the shared header fields with the next execution order.
        /// </summary>
        public ConfirmHubAcquisitionDocumentCommand Confirm(HubAcquisitionDocument document, CommonCommandInfo commandInfo)
        {
            ConfirmHubAcquisitionDocumentCommand cc = new ConfirmHubAcquisitionDocumentCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre
            };
            return cc;
        }



    }
}
