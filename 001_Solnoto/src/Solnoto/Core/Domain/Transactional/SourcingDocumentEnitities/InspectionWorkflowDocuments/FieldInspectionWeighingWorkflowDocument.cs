/*
 * Builds a field inspection weighing document by applying commands in turn. A create command sets
 * the header and clones the submitted batch, add-line-item commands append validated weighings,
 * and a confirm command moves the status from New to Confirmed and stores the inspected batch from
 * the strategy chosen by InspectionType. Each command is queued through AddCommandToExecute only
 * after its apply step returns. Totals are summed from the line items on each read. Each line
 * copies the weighing container's tare when it is added, so lines added while no container is set
 * carry a zero tare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Newtonsoft.Json;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public class FieldInspectionWeighingWorkflowDocument:InspectionWorkflowDocument
    {
        /// <summary>
        /// Starting with an empty list lets the totals and HasNumberedContainers work on a new
        /// document.
        /// </summary>
        public FieldInspectionWeighingWorkflowDocument()
        {
            WeighingWorkflowLineItems = new List<FieldInspectionWeighingWorkflowLineItem>();
        }
        /// <summary>
        /// Set by the create command; its tare is copied onto every line item added afterwards.
        /// </summary>
        public ContainerInfo WeighingContainer { get; set; }

        public CommodityUnitOfMeasure WeighingContainerWeight
        {
            get
            {
                // With no weighing container the tare is zero kilos, so a line's net weight equals
                // its gross value.
                if (WeighingContainer == null)
                    return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, 0.0M); 

                // The tare is always reported in kilos, taken from the container's kilo tare
                // value.
                return  new CommodityUnitOfMeasure(
                      CommodityUnitOfMeasureType.Kilos,
                       WeighingContainer.ContainerTareValueKilos);
            }
        }

         
        public List<FieldInspectionWeighingWorkflowLineItem> WeighingWorkflowLineItems { get; set; }

        /// <summary>
        /// True when at least one line's shipping container counts as numbered by
        /// ContainerInfo.IsNumberedContainer; false for an empty list.
        /// </summary>
        public bool HasNumberedContainers()
        {
            return WeighingWorkflowLineItems.Any(n => n.ShippingContainerInfo.IsNumberedContainer());
        }
         
        /// <summary>
        /// The unit comes from the first line item and all line values are summed as plain numbers.
        /// For example, nets of 50 and 30 give 80 in the first line's unit. With no lines the
        /// result is zero kilos.
        /// </summary>
        public CommodityUnitOfMeasure NetWeight
        {
            get
            {
                if (!WeighingWorkflowLineItems.Any())
                    return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, 0);

                return new CommodityUnitOfMeasure(
                    WeighingWorkflowLineItems.First().NetWeight.UnitOfMeasure,
                    WeighingWorkflowLineItems.Select(
                        n => n.NetWeight.Value).Sum());
            }
        }

        /// <summary>
        /// Uses the same scheme as NetWeight over the gross readings. For example, 60 and 40 give
        /// 100 in the first line's unit, and the result is zero kilos when there are no lines.
        /// </summary>
        public CommodityUnitOfMeasure GrossWeight
        {
            get
            {
                if (!WeighingWorkflowLineItems.Any())
                    return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, 0);

                return new CommodityUnitOfMeasure(
                    WeighingWorkflowLineItems.First().WeighingGrossValue.UnitOfMeasure,
                    WeighingWorkflowLineItems.Select(
                        n => n.WeighingGrossValue.Value).Sum());
            }
        }



        public override DocumentType DocumentType
        {
            get { return DocumentType.FieldInspectionWorkflowWeighing; }
        }

        /// <summary>
        /// A command that throws during its apply step is never passed to AddCommandToExecute. Any
        /// command type not listed throws DocumentApplyCommandException.
        /// </summary>
        public override void Apply(Command command)
        {
            switch (command.CommandType)
            {
                case Commands.CommandType.FINSP_CreateCommododityFieldInspectionWeighing:
                    ApplyCreateCommand(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.FINSP_AddCommodityFieldInspectionWeighingLineItem:
                    ApplyAddLineItem(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.FINSP_ConfirmCommodityFieldInspectionWeighing:
                    ApplyConfirm(command);
                    AddCommandToExecute(command);
                    break;
                default:
                    throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid command passed to inspection document apply method");
            }

        }


        private void ApplyCreateCommand(Command command)
        {
           

            var createCommand = (command as CreateFieldInspectionWeighingWorkflowDocumentCommand);
            // Field checks run before Id or any other state is assigned.
            ValidateCreateCommandFields(createCommand);
            Id = createCommand.ApplyToDocument.Id;
           

            // The enum's default value counts as no inspection type; Id has already been assigned
            // at this point.
            if (createCommand.InspectionType == default(InspectionType))
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid inspection type submitted to inspection document create");

            // Must be set before the clone below, because the clone picks its validation strategy
            // from InspectionType.
            InspectionType = createCommand.InspectionType;
            // Status must be New before cloning, because CloneAndSetSubmittedForInspectionBatch
            // throws for any other status.
            Status = InspectionWorkflowDocumentStatus.New;
            WeighingContainer = createCommand.WeighingContainer;
            ParentDocument = createCommand.ParentDocument;
            DocumentReference = createCommand.DocumentReference;
            DocumentIssuerCostCentre = createCommand.DocumentIssuerCostCentre;
            DocumentDate = createCommand.DocumentDateIssued;
             

           
          
            if (createCommand.BatchSubmittedForInspection == null)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid batch submitted to inspection document create");
            // Validates the batch with the selected strategy and stores a JSON round-trip copy, so
            // the document does not hold the command's batch object.
            CloneAndSetSubmittedForInspectionBatch(createCommand.BatchSubmittedForInspection);



        }

        private void ApplyAddLineItem(Command command)
        {
            var addLineItemCommand = (command as AddFieldInspectionWeighingWorkflowLineItemCommand);

            // Runs the general command field checks; the checks below apply only to line items.
            ValidateCommandFields(command);

            // Only an exact zero gross value is rejected here.
            if (addLineItemCommand.WeighingGrossValue.Value == 0)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid line item Gross UOM value");

            if (addLineItemCommand.WeighingGrossValue.UnitOfMeasure == CommodityUnitOfMeasureType.None)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid line item Gross UOM is not defined");

            // All four parts of the grade reference must be filled.
            if (addLineItemCommand.Grade.CommodityId == Guid.Empty || addLineItemCommand.Grade.CommodityGradeId == Guid.Empty
                || string.IsNullOrWhiteSpace(addLineItemCommand.Grade.CommodityName)
                || string.IsNullOrWhiteSpace(addLineItemCommand.Grade.CommodityGradeName))
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid line item Grade");

            // The first line's grade fixes the grade for the whole document, and every later line
            // must compare equal to it through Equals.
            if (WeighingWorkflowLineItems.Any())
            {
                var commodityGrade = WeighingWorkflowLineItems[0].Grade;
                if(addLineItemCommand.Grade.Equals(commodityGrade)==false)
                    throw new DocumentException.DocumentApplyCommandException(command, this, "A weighing document can only handle one grade");
            }
             
            
            if ((addLineItemCommand.AcquisitionDetails.SupplierId == Guid.Empty || addLineItemCommand.AcquisitionDetails.SupplierType == SupplierType.None))
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid line item acquisition details ");

            if (addLineItemCommand.ShippingContainerInfo.ContainerTypeId == Guid.Empty || addLineItemCommand.ShippingContainerInfo.NoContainers == 0)
                throw new DocumentException.DocumentApplyCommandException(command, this,
                                                                          "Invalid container type or zero - container info ");

            // A numbered container stands for a single container, so its count must be 1.
            // Unnumbered lines may carry any non-zero count, for example 5 crates.
            if (addLineItemCommand.ShippingContainerInfo.IsNumberedContainer() && addLineItemCommand.ShippingContainerInfo.NoContainers > 1)
                throw new DocumentException.DocumentApplyCommandException(command, this,
                                                                          "When a container no is provided then can no of containers must equal 1 ");


            // Copies the command's values into new objects, so the stored line shares none of the
            // command's value objects. The tare is a snapshot of WeighingContainerWeight at this
            // moment, so later changes to WeighingContainer leave existing lines unchanged.
            FieldInspectionWeighingWorkflowLineItem lineItem = new FieldInspectionWeighingWorkflowLineItem()
                {
                    Id = command.CommandId,
                    WeighingGrossValue =
                        new CommodityUnitOfMeasure(addLineItemCommand.WeighingGrossValue.UnitOfMeasure,
                                                   addLineItemCommand.WeighingGrossValue.Value),
                    Grade = new CommodityGradeRef(addLineItemCommand.Grade.CommodityGradeId,
                                                  addLineItemCommand.Grade.CommodityGradeName,
                                                  addLineItemCommand.Grade.CommodityId,
                                                  addLineItemCommand.Grade.CommodityName),
                    AcquisitionDetails = new AcquisitionDetails(addLineItemCommand.AcquisitionDetails.Name,
                                                                addLineItemCommand.AcquisitionDetails.AcquisitionType,
                                                                addLineItemCommand.AcquisitionDetails.
                                                                    AcquisitionPurchaseType,
                                                                addLineItemCommand.AcquisitionDetails.SupplierType,
                                                                addLineItemCommand.AcquisitionDetails.SupplierId,
                                                                addLineItemCommand.AcquisitionDetails.DeliveredBy),
                    ShippingContainerInfo = new ContainerInfo()
                        {
                            ContainerNo = addLineItemCommand.ShippingContainerInfo.ContainerNo,
                            ContainerTareValueKilos =
                                addLineItemCommand.ShippingContainerInfo.ContainerTareValueKilos,
                            NoContainers = addLineItemCommand.ShippingContainerInfo.NoContainers,
                            ContainerTypeId = addLineItemCommand.ShippingContainerInfo.ContainerTypeId,

                        },
                    WeighingContainerTareWeight = WeighingContainerWeight,
                    HarvestDate = addLineItemCommand.HarvestDate
                };

            WeighingWorkflowLineItems.Add(lineItem);

        }

        private void ApplyConfirm(Command command)
        {
            var confirmCommand = (command as ConfirmFieldInspectionWeighingWorkflowDocumentCommand);
            ValidateCommandFields(command);

            // Only a New document can be confirmed, so a second confirm throws.
            if (Status != InspectionWorkflowDocumentStatus.New)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Status must be new");

            // Confirming needs at least one line item.
            if (WeighingWorkflowLineItems.Any() == false)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Must be at least one line item in weighing document");


            // Status changes before the strategy runs, so it stays Confirmed if
            // GenerateInspectedBatch or GetBatchRef throws.
            Status = InspectionWorkflowDocumentStatus.Confirmed;

            // The strategy is chosen again from InspectionType and the stored clone. With the two
            // batch-weighing strategies, the inspected batch is that same clone object.
            var inspectedCommodityBatch = InspectionStrategy(BatchSubmittedForInspection).GenerateInspectedBatch(this);
            InspectedBatch = inspectedCommodityBatch;
            InspectedBatchRef = inspectedCommodityBatch.GetBatchRef();


        }


        public override InspectionWorkflowType InspectionWorkflowType
        {
            get { return InspectionWorkflowType.FieldInspection; }
        }
    }
}
