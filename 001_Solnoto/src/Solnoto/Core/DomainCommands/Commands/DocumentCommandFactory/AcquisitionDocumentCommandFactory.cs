/*
 * Builds the commands that create a field acquisition document, attach and fill its hanging-scale
 * weighing workflow, and confirm it. Weighing steps are not built here: the injected inspection
 * weighing workflow factory builds each inner command, and this class wraps it as the
 * DelegatedCommand of an outer command that targets the acquisition document. Only the creation
 * command starts a new document. All later commands take their execution order from the document
 * passed in. The weighing line-item and confirm commands need the document to already hold a
 * workflow document in New status, so the create-workflow command must have been applied first.
 */
using System;
using System.Linq;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Services.MasterData;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{

    /// <summary>
    /// Thrown by the command factories when an input fails validation. It records the command type
    /// being built and the target document id, which is Guid.Empty when the failure happens before
    /// any document id exists.
    /// </summary>
    public class DocumentCommandFactoryException : Exception

    {
        public DocumentCommandFactoryException(CommandType commandType, Guid documentId, string message)
            : base(message)
        {
            CommandType = commandType;
            DocumentId = documentId;
        }

        public CommandType CommandType { get; set; }

        public Guid DocumentId { get; set; }
    }


    public class AcquisitionDocumentCommandFactory : IAcquistionDocumentCommandFactory
    {
        private readonly IMasterDataLookupService _masterDataLookupService;
        private readonly IFieldInspectionWeighingWorkflowDocumentCommandFactory _inspectionWeighingWorkflowDocumentCommandFactory;

        public AcquisitionDocumentCommandFactory(IFieldInspectionWeighingWorkflowDocumentCommandFactory inspectionWeighingWorkflowDocumentCommandFactory, IMasterDataLookupService masterDataLookupService)
        {
            _inspectionWeighingWorkflowDocumentCommandFactory = inspectionWeighingWorkflowDocumentCommandFactory;
            _masterDataLookupService = masterDataLookupService;
        }

        /// <summary>
        /// Checks that both master data references resolve, then builds the first command of a new
        /// acquisition document. The centre lookup only gates creation and nothing from it is
        /// copied. The route entity's own reference becomes the issuer route, while the caller's
        /// routeRef is stored unchanged in RouteRef.
        /// </summary>
        public CreateFieldAcquisitionDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo, AcquisitionDetails acquisitionDetails, RouteRef routeRef, CentreRef centreRef, CostCentreRef acquisitionCc, double? longitude, double? latitude)
        {
            var centre = _masterDataLookupService.GetEntity(centreRef) as Centre;

            if (centre == null)
            {
                // Guid.Empty is passed because no document id has been generated yet; both lookup
                // failures report it this way.
                throw new DocumentCommandFactoryException(CommandType.CreateFieldAcquisitionDocument,
                                                          Guid.Empty,
                                                          "Field Acquisition Document must have a valid centre reference");
            }


            var route = _masterDataLookupService.GetEntity(routeRef) as Route;

            if (route == null)
            {
                throw new DocumentCommandFactoryException(CommandType.CreateFieldAcquisitionDocument,
                                                          Guid.Empty,
                                                          "Field Acquisition Document must have a valid route reference");
            }


            // A fresh document id and execution order 1 mark this as the command that brings the
            // document into existence. The issuer user and cost centre are the same values as the
            // command generator.
            var command = new CreateFieldAcquisitionDocumentCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = new DocumentRef(Guid.NewGuid(), Domain.Transactional.DocumentType.FieldAcquisitionDocument),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = 1,
                CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocumentIssuerRoute = route.GetMasterDataRef(),
                DocumentDateIssued = DateTime.UtcNow,
                DocumentReference = commandCreationInfo.DocumentReference,
                AcquisitionDetails = acquisitionDetails,
                RouteRef = routeRef,
                CentreRef = centreRef,
                DocumentIssuerCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocIssuerUser = commandCreationInfo.GeneratedByUser,
                AcquisitionCostCentre = acquisitionCc
            };

            // Coordinates are copied only as a pair. If just one of longitude or latitude is
            // given, neither is set on the command.
            if(longitude.HasValue && latitude.HasValue)
            {
                command.Longitude = longitude;
                command.Latitude = latitude;
            }        

            return command;
        }

        /// <summary>
        /// Starts a weighing workflow for an existing acquisition document. It builds a new batch,
        /// asks the workflow factory for the workflow's creation command, and wraps that command so
        /// it runs against the acquisition document.
        /// </summary>
        public CreateFieldAcquisitionDocumentWeighingWorkflowCommand CreateWeighWorkflowCommand(
            FieldAcquisitionDocument document,
            CommonCommandInfo commandInfo,
            ContainerInfo weighingContainerInfo
            )
        {
            // The workflow inherits the caller's user and cost centre, and takes its route from
            // the acquisition document's issuer route rather than from the caller.
            var input = new CommonCommandCreationInfo()
            {
                DocumentReference = "Field Acquisition Weigh",
                GeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                GeneratedByUser = commandInfo.GeneratedByUser,
                GeneratedOnRoute = document.DocumentIssuerRoute
            };

            // A new batch with its own id, parented to the acquisition document, is what the
            // workflow weighs.
            var fieldAcquisitionBatch = new FieldAcquisitionBatch()
            {
                Id = Guid.NewGuid(),
                ParentDocument = document.GetDocumentRef()
            };

            // The inner command is tagged as a hanging-scale field acquisition weighing and linked
            // back to this document as its parent.
            var delegatedCommand = _inspectionWeighingWorkflowDocumentCommandFactory.Create(input,
                                                          weighingContainerInfo,
                                                          document.GetDocumentRef(),
                                                          InspectionType.FieldAcquisitionWeighing_HangingScale,
                                                          fieldAcquisitionBatch);

            // The execution order is one past the last order the document has executed. For
            // example, a last order of 3 gives 4. Two commands built from the same document state
            // therefore get the same number.
            var command = new CreateFieldAcquisitionDocumentWeighingWorkflowCommand()
                                  {
                                      CommandId = Guid.NewGuid(),
                                      ApplyToDocument = document.GetDocumentRef(),
                                      CommandGenerationTick = DateTime.UtcNow.Ticks,
                                      DocumentCommandExecutionOrder = (document.LastDocumentCommandExecutedOrder + 1),
                                      CommandGeneratedByUser = commandInfo.GeneratedByUser,
                                      CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                                      DelegatedCommand = delegatedCommand
                                  };

            return command;
        }

        public FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand WeighingWorkflowLineItemCommand(
            FieldAcquisitionDocument document,
            CommonCommandInfo commandInfo,
            CommodityUnitOfMeasure grossValue,
            CommodityGradeRef grade,
            ContainerInfo shippingContainerInfo,
            DateTime harvestDate
        )
        {
            // First throws if no workflow document is in New status. The null check catches only a
            // New document that is not a FieldInspectionWeighingWorkflowDocument.
            var wwd = document.InspectionWorkflowDocuments.First(n => n.Status == InspectionWorkflowDocumentStatus.New) as FieldInspectionWeighingWorkflowDocument;
            if (wwd == null)
            {
                throw new DocumentCommandFactoryException(CommandType.FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItem, document.Id, "Acquisition document must have a valid weighing workflow document");
            }

            // The line item gets the acquisition document's own AcquisitionDetails along with the
            // caller's weight, grade, container and harvest date.
            var delegatedCommand = _inspectionWeighingWorkflowDocumentCommandFactory.CreateLineItem(wwd,
                                                                                                    commandInfo,
                                                                                                    grossValue,
                                                                                                    grade,
                                                                                                    document.AcquisitionDetails,
                                                                                                    shippingContainerInfo,
                                                                                                    harvestDate);

            var command = new FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = (document.LastDocumentCommandExecutedOrder + 1),
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = delegatedCommand
            };

            return command;
        }

        public FieldAcquisitionDocumentConfirmWeighingWorkflowCommand ConfirmWeighingWorkflowCommand(FieldAcquisitionDocument document,
            CommonCommandInfo commandInfo)
        {
            // Finds the open workflow the same way the line-item command does, so the same two
            // failure cases apply.
            var wwd = document.InspectionWorkflowDocuments.First(n => n.Status == InspectionWorkflowDocumentStatus.New) as FieldInspectionWeighingWorkflowDocument;
            if (wwd == null)
            {
                throw new DocumentCommandFactoryException(CommandType.FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItem, document.Id, "Acquisition document must have a valid weighing workflow document");
            }

            var delegatedCommand = _inspectionWeighingWorkflowDocumentCommandFactory.Confirm(wwd, commandInfo);

            var command = new FieldAcquisitionDocumentConfirmWeighingWorkflowCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = (document.LastDocumentCommandExecutedOrder + 1),
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = delegatedCommand
            };

            return command;
        }

        /// <summary>
        /// Confirms the acquisition document itself. No lookup or inner command is involved, just
        /// the next execution order from the document.
        /// </summary>
        public ConfirmFieldAcquisitionDocumentCommand ConfirmCommand(FieldAcquisitionDocument document,
                                                                  CommonCommandInfo commandInfo)
        {
            var command = new ConfirmFieldAcquisitionDocumentCommand()
                              {
                                  CommandId = Guid.NewGuid(),
                                  ApplyToDocument = document.GetDocumentRef(), 
                                  CommandGenerationTick = DateTime.UtcNow.Ticks,
                                  DocumentCommandExecutionOrder = (document.LastDocumentCommandExecutedOrder+1), 
                                   CommandGeneratedByUser = commandInfo.GeneratedByUser,
                                  CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre
                              };
            return command;
        }
    }
}
