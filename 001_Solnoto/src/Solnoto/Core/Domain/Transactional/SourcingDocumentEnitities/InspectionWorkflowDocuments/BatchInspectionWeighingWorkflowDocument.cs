/*
 * Holds a batch inspection weighing record whose state is built by applying commands in order:
 * create, any number of container weighings, then confirm. Create sets the identity, inspection
 * type, weighing scale and submitted batch, and sets status to New. Each weighing appends a line
 * item that pairs a net weight with container info. Confirm moves the status from New to Confirmed
 * once the weighed containers account for the whole batch. The rules depend on the batch's runtime
 * type: a container batch takes exactly one weighing, while an owner batch takes weighings up to
 * its total container count. Add and confirm both read BatchSubmittedForInspection, so create must
 * be applied first.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.Transactional;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public class BatchInspectionWeighingWorkflowDocument : InspectionWorkflowDocument
    {
        public BatchInspectionWeighingWorkflowDocument()
        {
            // Starting with an empty list lets OverallNetWeight and the Any, Count and Sum checks
            // work before any weighing is added.
            WeighingWorkflowLineItems = new List<BatchInspectionWeighingWorkflowLineItem>();
        }

        public WeighScaleRef WeighingScale { get; set; }

        public CommodityUnitOfMeasure OverallNetWeight
        {
            get
            {
                // Adds each line item's NetWeight.Value as it stands and labels the sum as kilos;
                // for example, items of 500 and 750 give 1250 kilos, and no items give 0.
                decimal totalKilos = WeighingWorkflowLineItems.Select(k => k.NetWeight).Select(o => o.Value).Sum();

                return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, totalKilos);
            }
        }

        public List<BatchInspectionWeighingWorkflowLineItem> WeighingWorkflowLineItems { get; set; }

        public override void Apply(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            // A command goes to AddCommandToExecute only after its Apply method returns, so a
            // command rejected by an exception is never queued; any other command type throws.
            switch (command.CommandType)
            {
                case CommandType.BINSP_CreateBatchInspectionWeighingWorkflow:
                    ApplyCreateCommand(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.BINSP_AddBatchInspectionWeighingWorkflowContainer:
                    ApplyWeighBatchContainer(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.BINSP_ConfirmBatchInspectionWeighinWorkflow:
                    ApplyConfirmCommand(command);
                    AddCommandToExecute(command);
                    break;
                default:
                    throw new DocumentApplyCommandException(command, this, "Invalid command passed to inspection document apply method");
            }
        }

        private void ApplyCreateCommand(Command command)
        {
            CreateBatchInspectionWeighingWorkflowCommand cmd = command as CreateBatchInspectionWeighingWorkflowCommand;
            ValidateCreateCommandFields(cmd);

            // A default inspection type is rejected before any field of the document is set.
            if (cmd.InspectionType == default(InspectionType))
            {
                throw new DocumentApplyCommandException(command, this, "Invalid inspection type submitted to inspection document create");
            }

            // These fields are assigned before the scale and batch checks below, so if either of
            // those checks throws, these values stay set on the document.
            Id = cmd.ApplyToDocument.Id;
            InspectionType = cmd.InspectionType;
            Status = InspectionWorkflowDocumentStatus.New;
            ParentDocument = cmd.ParentDocument;
            DocumentReference = cmd.DocumentReference;
            DocumentIssuerCostCentre = cmd.DocumentIssuerCostCentre;
            DocumentDate = cmd.DocumentDateIssued;

            if (cmd.WeighingScale == WeighScaleRef.CreateEmpty())
            {
                throw new DocumentApplyCommandException(command, this, "Invalid weighing scale submitted to inspection document create");
            }
            WeighingScale = cmd.WeighingScale;

            if (cmd.BatchSubmittedForInspection == null)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid batch submitted to inspection document create");
            }
            CloneAndSetSubmittedForInspectionBatch(cmd.BatchSubmittedForInspection);
        }

        private void ApplyWeighBatchContainer(Command command)
        {
            AddBatchInspectionWeighingWorkflowContainerCommand cmd = command as AddBatchInspectionWeighingWorkflowContainerCommand;
            ValidateCommandFields(command);

            // Weighings are accepted only while the document is New; once it is confirmed, a
            // further add fails here.
            if (Status != InspectionWorkflowDocumentStatus.New)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid status");
            }

            CommodityUnitOfMeasure net = cmd.NetWeight;
            if (net.IsEmpty())
            {
                throw new DocumentApplyCommandException(command, this, "Invalid weight passed to batch weighing");
            }

            // IsValid returns a pair: Item1 says whether the info is valid and Item2 carries the
            // message used as the exception text.
            var containerInfoValidation = cmd.ContainerInfo.IsValid();

            if (!containerInfoValidation.Item1)
            {
                throw new DocumentApplyCommandException(command, this, cmd.ContainerInfo.IsValid().Item2);
            }

            // Both casts are tried; a batch that is neither a ContainerBatch nor an OwnerBatch
            // falls through to the final else and is rejected.
            ContainerBatch containerBatch = BatchSubmittedForInspection as ContainerBatch;
            OwnerBatch ownerBatch = BatchSubmittedForInspection as OwnerBatch;
            if (containerBatch != null)
            {
                // A container batch takes a single weighing, so a second add is rejected.
                if (WeighingWorkflowLineItems.Any())
                {
                    throw new DocumentApplyCommandException(command, this,
                        "Container batch can only have one container");
                }

                ContainerInfo ci = containerBatch.ContainerInfo;

                // Only the container type id is checked against the batch; every other part of the
                // container info is taken from the command as given.
                if (ci.ContainerTypeId != cmd.ContainerInfo.ContainerTypeId)
                {
                    throw new DocumentApplyCommandException(command, this, "Invalid container type id");
                }

                var li = new BatchInspectionWeighingWorkflowLineItem
                {
                    Id = Guid.NewGuid(),
                    NetWeight = cmd.NetWeight,
                    ShippingContainerInfo = cmd.ContainerInfo
                };

                WeighingWorkflowLineItems.Add(li);

            }
            else if (ownerBatch != null)
            {
                // For example, if the batch line items hold 3 and 2 containers (a total of 5) and
                // 4 are already weighed, a command for 2 is rejected (5 < 6), while a command for
                // 1 is accepted.
                var totalContainers = ownerBatch.LineItems.Sum(n => n.ContainerInfo.NoContainers);
                var weighedContainers = WeighingWorkflowLineItems.Sum(n => n.ShippingContainerInfo.NoContainers);
                var cmdContainers = cmd.ContainerInfo.NoContainers;


                if ((totalContainers) < (weighedContainers + cmdContainers))
                {
                    throw new DocumentApplyCommandException(command, this,
                       "There cannot be more weighed containers than in submitted batch");
                }

                // A numbered container must not be weighed twice and must appear among the batch's
                // line items; an unnumbered container is limited only by the count check above.
                if (cmd.ContainerInfo.IsNumberedContainer())
                {
                    if (WeighingWorkflowLineItems.Select(n => n.ShippingContainerInfo.ContainerNo).Contains(cmd.ContainerInfo.ContainerNo))
                    {
                        throw new DocumentApplyCommandException(command, this,
                        $"Container number {cmd.ContainerInfo.ContainerNo} has already been weighed");
                    }

                    if (!ownerBatch.LineItems.Select(n => n.ContainerInfo.ContainerNo).Contains(cmd.ContainerInfo.ContainerNo))
                    {
                        throw new DocumentApplyCommandException(command, this,
                        $"Container number {cmd.ContainerInfo.ContainerNo} does not exist in the submitted batch");
                    }
                }

                var li = new BatchInspectionWeighingWorkflowLineItem
                {
                    Id = Guid.NewGuid(),
                    NetWeight = cmd.NetWeight,
                    ShippingContainerInfo = cmd.ContainerInfo
                };

                WeighingWorkflowLineItems.Add(li);
            }
            else
            {
                throw new DocumentApplyCommandException(command, this, "Invalid batch type on inspection document");
            }

        }

        /// <summary>
        /// An owner batch confirms only when the weighed count equals the batch total exactly; a
        /// container batch confirms only once its single weighing was added.
        /// </summary>
        private void ApplyConfirmCommand(Command command)
        {
            ConfirmBatchInspectionWeighingWorkflowCommand cmd = command as ConfirmBatchInspectionWeighingWorkflowCommand;
            ValidateCommandFields(command);

            if (Status != InspectionWorkflowDocumentStatus.New)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid status");
            }

            ContainerBatch containerBatch = BatchSubmittedForInspection as ContainerBatch;
            OwnerBatch ownerBatch = BatchSubmittedForInspection as OwnerBatch;
            if (containerBatch != null)
            {               
                // Exactly one weighing is required, so confirming a container batch before its
                // weighing has been added fails.
                if (WeighingWorkflowLineItems.Count != 1)
                {
                    throw new DocumentApplyCommandException(command, this,
                        "Container batch must have exactly one weighed container");
                }

                Status = InspectionWorkflowDocumentStatus.Confirmed;
            }
            else if (ownerBatch != null)
            {
                // Add never lets the weighed count go above the total, so this check in practice
                // rejects a shortfall; for example, 4 of 5 containers weighed blocks confirmation
                // until the last one is added.
                var totalContainers = ownerBatch.LineItems.Sum(n => n.ContainerInfo.NoContainers);
                var weighedContainers = WeighingWorkflowLineItems.Sum(n => n.ShippingContainerInfo.NoContainers);
                
                if (weighedContainers != totalContainers)
                {
                    throw new DocumentApplyCommandException(command, this,
                        "The number of containers weighed must equal the number of containers in the submitted batch");
                } 

                // Once the status is Confirmed, any later add or confirm command fails the New
                // status check.
                Status = InspectionWorkflowDocumentStatus.Confirmed;
            }
            else
            {
                throw new DocumentApplyCommandException(command, this, "Invalid batch type on inspection document");
            }

        }

        /// <summary>
        /// Both overrides return fixed values that identify this kind of document and inspection
        /// workflow.
        /// </summary>
        public override DocumentType DocumentType
        {
            get { return DocumentType.BatchInspectionWeighingWorkflow; }
        }

        public override InspectionWorkflowType InspectionWorkflowType
        {
            get { return InspectionWorkflowType.BatchWeighing; }
        }

    }
}
