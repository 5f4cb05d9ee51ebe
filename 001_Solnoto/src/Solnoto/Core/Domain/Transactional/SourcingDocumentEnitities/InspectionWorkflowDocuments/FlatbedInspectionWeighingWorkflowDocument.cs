/*
 * Holds a flatbed weighing inspection workflow and changes it only through commands passed to
 * Apply. A create command sets the document's identity, a status of New, the acquisition details
 * and a clone of the submitted batch. Add-line-item commands then append validated weighings, all
 * of a single grade. A confirm command moves the status to Confirmed, calls InspectionStrategy
 * with the submitted batch, and stores the inspected batch that the returned strategy builds from
 * the line items. Line items can only be added, and the document confirmed, while the status is
 * New, so confirming ends editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public class FlatbedInspectionWeighingWorkflowDocument : InspectionWorkflowDocument
    {
        public FlatbedInspectionWeighingWorkflowDocument()
        {
            // The list starts empty, so the line item checks and the confirm check can call Any on
            // it without a null test.
            WeighingWorkflowLineItems = new List<FlatbedInspectionWeighingWorkflowLineItem>();            
        }

        public List<FlatbedInspectionWeighingWorkflowLineItem> WeighingWorkflowLineItems { get; set; }
        public AcquisitionDetails AcquisitionDetails { get; set; }

        public override InspectionWorkflowType InspectionWorkflowType
        {
            get { return InspectionWorkflowType.Flatbed; }
        }

        public override DocumentType DocumentType
        {
            get { return DocumentType.FlatbedInspectionWorkflowWeighing; }
        }

        /// <summary>
        /// Each handled command is recorded with AddCommandToExecute only after its apply step
        /// returns, so a command that throws is not recorded; an unknown command type throws.
        /// </summary>
        public override void Apply(Command command)
        {
            switch (command.CommandType)
            {
                case CommandType.FBINSP_CreateFlatbedInspectionWeighingWorkflow:
                    ApplyCreateCommand(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.FBINSP_AddFlatbedInspectionWeighingWorkflowLineItem:
                    ApplyAddLineItemCommand(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.FBINSP_ConfirmFlatbedInspectionWeighingWorkflow:
                    ApplyConfirmCommand(command);
                    AddCommandToExecute(command);
                    break;
                default:
                    throw new DocumentApplyCommandException(command, this,
                                                            "Invalid command passed to inspection document apply method");
            }
        }

        private void ApplyCreateCommand(Command command)
        {
            var createCommand = command as CreateFlatbedInspectionWeighingWorkflowDocumentCommand;
            ValidateCreateCommandFields(createCommand);

            // An unset type is rejected here before any field of the document is set, so a failed create
            // leaves the document untouched.
            if (createCommand.InspectionType == default(InspectionType))
            {
                throw new DocumentApplyCommandException(command, this, "Invalid inspection type submitted to inspection document create");    
            }

            // The document's Id is taken from the command's ApplyToDocument, so the create command
            // decides which document it builds.
            Id = createCommand.ApplyToDocument.Id;
            InspectionType = createCommand.InspectionType;
            Status = InspectionWorkflowDocumentStatus.New;
            ParentDocument = createCommand.ParentDocument;
            DocumentReference = createCommand.DocumentReference;
            DocumentIssuerCostCentre = createCommand.DocumentIssuerCostCentre;
            DocumentDate = createCommand.DocumentDateIssued;

            //special resource checks go here

            if (createCommand.ParentDocument.DocumentType.Equals(DocumentType.HubAcquisitionDocument))
            {
                var acqValidResult = createCommand.AcquisitionDetails.IsValid();
                if (acqValidResult.Item1 == false)
                {
                    throw new DocumentApplyCommandException(command, this, createCommand.AcquisitionDetails.IsValid().Item2);    
                }
            }
            AcquisitionDetails = createCommand.AcquisitionDetails;
            
            // The batch must be present before it is cloned, which is the last step of create.
            if (createCommand.BatchSubmittedForInspection == null)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid batch submitted to inspection document create");    
            }

            CloneAndSetSubmittedForInspectionBatch(createCommand.BatchSubmittedForInspection);
        }  

        private void ApplyAddLineItemCommand(Command command)
        {
            var lineItemCommand = (command as AddFlatbedInspectionWeighingWorkflowLineItemCommand);
            ValidateCommandFields(command);
            // Line items can only be added before the document is confirmed.
            if (Status != InspectionWorkflowDocumentStatus.New)
            {
                throw new DocumentApplyCommandException(command,this, "Status must be new");
            }
            // A zero gross value is rejected, and the unit must also be defined, as checked next.
            if (lineItemCommand.WeighingGrossValue.Value == 0)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid line item Gross UOM value");
            }
            if (lineItemCommand.WeighingGrossValue.UnitOfMeasure == CommodityUnitOfMeasureType.None)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid line item Gross UOM is not defined");
            }
            var validate = lineItemCommand.Grade.IsValid();
            if (validate.Item1 == false)
            {
                throw new DocumentApplyCommandException(command, this, lineItemCommand.Grade.IsValid().Item2);
            }

            //business logic
            if (this.WeighingWorkflowLineItems.Any())
            {
                var existingGrade = WeighingWorkflowLineItems[0].Grade;
                if (!lineItemCommand.Grade.Equals(existingGrade))
                {
                   throw new DocumentApplyCommandException(command, this, "A weighing document can only handle one grade");
                }
            }
            var validateContainerInfo = lineItemCommand.WeighingContainerInfo.IsValid();
            if (validateContainerInfo.Item1 == false)
            {
                throw new DocumentApplyCommandException(command,this, lineItemCommand.WeighingContainerInfo.IsValid().Item2);
            }
            // Total tare is the per-container tare times the container count; e.g. 4 containers at
            // 2.5 kg give 10, so a gross of 9 is rejected while a gross of exactly 10 passes with
            // a net of zero.
            var containerTareWeight = lineItemCommand.WeighingContainerInfo.ContainerTareValueKilos *
                                      lineItemCommand.WeighingContainerInfo.NoContainers;
            if (containerTareWeight > lineItemCommand.WeighingGrossValue.Value)
            {
                throw new DocumentApplyCommandException(command,this, "Total container tare weight greater than commodity weight");
            }    
            
            //done deal
            var lineItem = new FlatbedInspectionWeighingWorkflowLineItem()
                               {
                                   Id = Guid.NewGuid(),
                                   GrossWeight = new CommodityUnitOfMeasure(lineItemCommand.WeighingGrossValue.UnitOfMeasure,
                                                                            lineItemCommand.WeighingGrossValue.Value),
                                   Grade =
                                       new CommodityGradeRef(lineItemCommand.Grade.CommodityGradeId,
                                                             lineItemCommand.Grade.CommodityGradeName,
                                                             lineItemCommand.Grade.CommodityId,
                                                             lineItemCommand.Grade.CommodityName),
                                   WeighingContainerInfo =
                                       new ContainerInfo()
                                           {
                                               ContainerNo = lineItemCommand.WeighingContainerInfo.ContainerNo,
                                               ContainerTareValueKilos =
                                                   lineItemCommand.WeighingContainerInfo.ContainerTareValueKilos,
                                               NoContainers = lineItemCommand.WeighingContainerInfo.NoContainers,
                                               ContainerTypeId = lineItemCommand.WeighingContainerInfo.ContainerTypeId
                                           },
                                   HarvestDate = lineItemCommand.HarvestDate
                               };
            // The stored line item is built from new grade, weight and container objects filled
            // from the command, with a fresh Id, so it does not share those objects with the
            // command.
            WeighingWorkflowLineItems.Add(lineItem);
        }
        
        private void ApplyConfirmCommand(Command command)
        {
            var confirmCommand = (command as ConfirmFlatbedInspectionWeighingWorkflowCommand);
            ValidateCommandFields(command);
            // Confirmation needs status New and at least one line item.
            if (Status != InspectionWorkflowDocumentStatus.New)
            {
                throw new DocumentApplyCommandException(command,this, "Status must be new");     
            }
            if (!WeighingWorkflowLineItems.Any())
            {
                throw new DocumentApplyCommandException(command, this, "Must be at least one line item in weighing document");    
            }

            // Status is set to Confirmed before the strategy is called, so the strategy receives
            // an already confirmed document.
            Status = InspectionWorkflowDocumentStatus.Confirmed;
            // The strategy is picked from the submitted batch, and the batch it returns is stored
            // along with its batch reference.
            var inspectedBatch = InspectionStrategy(BatchSubmittedForInspection).GenerateInspectedBatch(this);
            InspectedBatch = inspectedBatch;
            InspectedBatchRef = inspectedBatch.GetBatchRef();

        }

    }
} 
