/*
 * Builds a weighbridge inspection by applying commands to it. Apply sends each supported command
 * type to a private step that validates the command and changes the document, then records the
 * command with AddCommandToExecute. Create must come first, because it seeds both vehicle weights
 * at zero kilos and later steps treat zero as "not yet weighed". The loaded weight goes before the
 * unloaded weight, and confirm comes last. Container-info lines can be added apart from the
 * weights. Confirm checks that the first line's container tare is below the loaded-minus-unloaded
 * weight, marks the document Confirmed and asks the inspection strategy for the inspected batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public class WeighbridgeInspectionWeighingWorkflowDocument : InspectionWorkflowDocument
    {
        public WeighbridgeInspectionWeighingWorkflowDocument ()
        {
            // Lines start empty, so HasNumberedContainers returns false and confirm uses a tare of
            // 0 until a container-info command adds a line.
            WeighingWorkflowLineItems = new List<WeighbridgeInspectionWeighingWorkflowLineItem> ();
        }

        public TransporterRef Transporter { get; set; }

        public Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure LoadedVehicleWeight { get; set; }
        public Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure UnloadedVehicleWeight { get; set; }

        public AcquisitionDetails AcquisitionDetails { get; set; }

        /// <summary>
        /// These are fixed values: every instance reports a hub acquisition document type and the
        /// Weighbridge workflow type.
        /// </summary>
        public override DocumentType DocumentType {
            get { return Solnoto.Core.Domain.Transactional.DocumentType.HubAcquisitionDocument; }
        }

        public override InspectionWorkflowType InspectionWorkflowType
        {
            get { return InspectionWorkflowType.Weighbridge; }
        }

        public List<WeighbridgeInspectionWeighingWorkflowLineItem> WeighingWorkflowLineItems { get; set; }

        /// <summary>
        /// True when at least one line's container info reports itself as numbered, and false for
        /// an empty list.
        /// </summary>
        public bool HasNumberedContainers()
        {
            return WeighingWorkflowLineItems.Any(n => n.ShippingContainerInfo.IsNumberedContainer());
        }

        /// <summary>
        /// Always the loaded weight, readable in any status, unlike NetWeight.
        /// </summary>
        public Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure GrossWeight
        {
            get
            {
                return LoadedVehicleWeight;
            }
        }

        /// <summary>
        /// Returns the empty measure until the document is Confirmed. After that it returns loaded
        /// minus unloaded in the loaded weight's unit. For example, 12000 kg loaded and 4000 kg
        /// unloaded gives 8000 kg.
        /// </summary>
        public Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure NetWeight
        {
            get
            {
                if (Status != InspectionWorkflowDocumentStatus.Confirmed)
                    return Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();

                var uom = LoadedVehicleWeight.UnitOfMeasure;

                decimal totalContainerWeight = 0;

                if (WeighingWorkflowLineItems.Any())
                {
                    var line = WeighingWorkflowLineItems.First();
                    var containerInfo = line.ShippingContainerInfo;

                    totalContainerWeight = ((decimal)containerInfo.ContainerTareValueKilos) * containerInfo.NoContainers;
                }

                var net = LoadedVehicleWeight.Value - UnloadedVehicleWeight.Value;

                return new Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure(uom, net);
            }
        }

       
        /// <summary>
        /// Each case runs its apply step before AddCommandToExecute, so a step that throws leaves
        /// the command unrecorded. Any other command type is rejected with
        /// DocumentApplyCommandException.
        /// </summary>
        public override void Apply(Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            switch (command.CommandType)
            {
                case Solnoto.Core.Commands.CommandType.WBINSP_CreateWeighbridgeInspectionWeighingWorkflowDocument:

                    ApplyCreateCommand(command);
                    AddCommandToExecute(command);
                    break;

                case Solnoto.Core.Commands.CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeight:

                    ApplyLoadedVehicleWeight(command);
                    AddCommandToExecute(command);
                    break;

                case Solnoto.Core.Commands.CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeight:

                    ApplyUnloadedVehicleWeight(command);
                    AddCommandToExecute(command);
                    break;

                case Solnoto.Core.Commands.CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo:

                    ApplyContainerInfo(command);
                    AddCommandToExecute(command);
                    break;

                case Solnoto.Core.Commands.CommandType.WBINSP_ConfirmWeighbridgeInspectionWeighingWorkflow:

                    ApplyConfirm(command);
                    AddCommandToExecute(command);
                    break;

                default:
                    
                    throw new DocumentApplyCommandException(command, this,
                                                                  "Invalid command passed to inspection document apply method");
            }
        }

        private void ApplyCreateCommand (Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            var cmd = command as CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand;
      
            ValidateCreateCommandFields (cmd);

            Id = cmd.ApplyToDocument.Id;
            
            // The default value of InspectionType counts as not chosen and is rejected.
            if (cmd.InspectionType == default(InspectionType))
                throw new DocumentApplyCommandException(command, this, "Invalid inspection type submitted to inspection document create");

            if (cmd.BatchSubmittedForInspection == null)
                throw new DocumentApplyCommandException(command, this, "Invalid batch submitted to inspection document create");

            if (cmd.Transporter == null)
                throw new DocumentApplyCommandException(command, this, "Invalid transporter submitted to inspection document");

            InspectionType = cmd.InspectionType;

            Status = InspectionWorkflowDocumentStatus.New;

            // The parent, reference, issuer cost centre and date are copied straight from the
            // command, with no checks in this method.
            ParentDocument = cmd.ParentDocument;
            
            DocumentReference = cmd.DocumentReference;
            DocumentIssuerCostCentre = cmd.DocumentIssuerCostCentre;
            DocumentDate = cmd.DocumentDateIssued;
            // Both weights start at zero kilos. ApplyUnloadedVehicleWeight and ApplyConfirm test
            // for zero to tell that a weight has not been applied yet.
            LoadedVehicleWeight = new Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure(Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasureType.Kilos, 0.0M);
      
            UnloadedVehicleWeight = new Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure(Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasureType.Kilos, 0.0M); 
            Transporter = cmd.Transporter;

            AcquisitionDetails = cmd.AcquisitionDetails;

            CloneAndSetSubmittedForInspectionBatch(cmd.BatchSubmittedForInspection);
        }

        private void ApplyLoadedVehicleWeight(Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            var cmd = command as AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand;

            ValidateCommandFields(command);

            // Only kilos are accepted, and zero is refused because zero is the "not yet weighed"
            // marker. A later command of this type replaces an earlier loaded weight.
            if (cmd.LoadedVehicleWeight.UnitOfMeasure != Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasureType.Kilos)
                throw new DocumentApplyCommandException(command, this, "Invalid Loaded Vehicle Weight Unit Of Measure");
            
            if (cmd.LoadedVehicleWeight.Value == 0)
                throw new DocumentApplyCommandException(command, this, "Invalid Loaded Vehicle Weight Unit Of Measure");

            LoadedVehicleWeight = cmd.LoadedVehicleWeight;
        }

        private void ApplyUnloadedVehicleWeight(Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            var cmd = command as AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand;

            ValidateCommandFields(command);

            if (cmd.UnloadedVehicleWeight.UnitOfMeasure != Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasureType.Kilos)
                throw new DocumentApplyCommandException(command, this, "Invalid unloaded Vehicle Weight Unit Of Measure");

            if (cmd.UnloadedVehicleWeight.Value == 0)
                throw new DocumentApplyCommandException(command, this, "Invalid unloaded Vehicle Weight Unit Of Measure");

            // The loaded weight must already be applied and must be strictly heavier than the
            // unloaded weight. With 12000 kg loaded, 4000 kg is accepted and 12000 kg is rejected.
            if (LoadedVehicleWeight.Value == 0)
                throw new DocumentApplyCommandException(command, this, "Invalid Loaded Vehicle Weight Unit Of Measure must be applied");

            if (LoadedVehicleWeight.Value <= cmd.UnloadedVehicleWeight.Value)
                throw new DocumentApplyCommandException(command, this, "Loaded weight cannot be less than unloaded weight");
           
            UnloadedVehicleWeight = cmd.UnloadedVehicleWeight;
        }

        private void ApplyContainerInfo(Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            var cmd = command as AddWeighbridgeInspectionWorkflowContainerInfoCommand;

            ValidateCommandFields(cmd);

            if (cmd.ShippingContainerInfo == null)
                throw new DocumentApplyCommandException(command, this, "Shipping container info cannot be null");

            // IsValid returns a pair: the first item is the pass flag and the second is the
            // message placed in the exception text.
            if (!cmd.ShippingContainerInfo.IsValid().Item1)
                throw new DocumentApplyCommandException(command, this, string.Format("Invalid container info {0}", cmd.ShippingContainerInfo.IsValid().Item2));

            if (cmd.Grade == null)
                throw new DocumentApplyCommandException(command, this, "Grade cannot be null");

            if (!cmd.Grade.IsValid().Item1)
                throw new DocumentApplyCommandException(command, this, string.Format("Invalid grade info {0}", cmd.Grade.IsValid().Item2));
            
            // Each accepted command appends a new line with a fresh Id, so repeating the command
            // adds another line rather than updating an existing one. The line's NetWeight starts
            // as the empty measure.
            var line = new WeighbridgeInspectionWeighingWorkflowLineItem()
            {
                Id = Guid.NewGuid(),
                Grade = cmd.Grade,
                ShippingContainerInfo = cmd.ShippingContainerInfo,
                NetWeight = Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure(),
                HarvestDate = cmd.HarvestDate
            };

            WeighingWorkflowLineItems.Add(line);
        }

        private void ApplyConfirm(Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            var cmd = command as ConfirmWeighbridgeInspectionWeighingWorkflowCommand;

            ValidateCommandFields(cmd);

            // The unloaded weight can only be nonzero after it passed its own check against an
            // applied loaded weight, so this one test covers both weights.
            if (UnloadedVehicleWeight.Value == 0)
                throw new DocumentApplyCommandException(command, this, "Invalid Unloaded Vehicle Weight must be applied");

            // Tare comes from the first line only, as tare per container times container count.
            // For example, 2.5 kg times 100 containers is 250 kg, which must be below the net.
            // With 12000 kg loaded and 4000 kg unloaded, the net is 8000 kg and the check passes.
            // With no lines, tare stays 0.
            decimal totalContainerWeight = 0;

            if (WeighingWorkflowLineItems.Any())
            {
                var line = WeighingWorkflowLineItems.First();
                var containerInfo = line.ShippingContainerInfo;

                totalContainerWeight = ((decimal)containerInfo.ContainerTareValueKilos) * containerInfo.NoContainers;
            }

            var net = LoadedVehicleWeight.Value - UnloadedVehicleWeight.Value;

            if(totalContainerWeight >= net)
                throw new DocumentApplyCommandException(command, this, "Total container tare weight greater than commodity weight");

            // The status is set before the strategy runs, so anything the strategy reads from
            // NetWeight gets the computed value instead of the empty measure.
            Status = InspectionWorkflowDocumentStatus.Confirmed;

            var batch = InspectionStrategy(BatchSubmittedForInspection).GenerateInspectedBatch(this);
 
            InspectedBatch = batch;
            
            // If the strategy returns no batch, both InspectedBatch and InspectedBatchRef end up
            // null.
            InspectedBatchRef = batch == null ? null : batch.GetBatchRef();
        }


    }


    /// <summary>
    /// Holds one container-info entry: the container details, grade and harvest date from the
    /// command. ApplyContainerInfo sets NetWeight to the empty measure.
    /// </summary>
    public class WeighbridgeInspectionWeighingWorkflowLineItem
    {
        public Guid Id { get; set; }
        public ContainerInfo ShippingContainerInfo { get; set; }
        public CommodityGradeRef Grade { get; set; }
        public Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure NetWeight { get; set; }
        public DateTime HarvestDate { get; set; }
    }
}
