/*
 * Models a vehicle unloading record as a document whose state changes only through commands. Apply
 * routes each of three command types to a handler and passes the command to AddCommandToExecute
 * only after that handler returns without throwing. Creation sets identity, parties and a New
 * status, adding details fills grade, weight, comment and price, and confirming moves the status
 * to Confirmed. Details and confirmation both require New status, so details can only be given
 * between creation and confirmation.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading
{
    public class VehicleUnloadingDocument : SourcingDocument
    {
        /// <summary>
        /// Starts with an empty identifier, which the create command later replaces with the real
        /// Id.
        /// </summary>
        public VehicleUnloadingDocument() : base(Guid.Empty)
        {
        }

        public TransporterRef Transporter { get; set; }
        public CostCentreRef AcquisitionCostCentre { get; set; }
        public CommodityGradeRef Grade { get; set; }
        public CommodityUnitOfMeasure UnloadedWeight { get; set; }
        public decimal Price { get; set; }
        public string Comment { get; set; }
        public double? Longitude { get; set; }
        public double? Lattitude { get; set; }
        public VehicleUnloadingTransferType TransferType { get; set; }
        public VehicleUnloadingDocumentStatus Status { get; set; }

        public override DocumentType DocumentType
        {
            get { return Transactional.DocumentType.VehicleUnloadingDocument; }
        }

        /// <summary>
        /// Any command type other than the three below is rejected before any state changes.
        /// </summary>
        public override void Apply(Command command)
        {
            switch (command.CommandType)
            {
                case CommandType.CreateVehicleUnloadingDocument:
                    ApplyCreateCommand(command);
                    // Runs after the handler, so a command that fails validation is never passed
                    // on.
                    AddCommandToExecute(command);
                    break;
                case CommandType.AddVehicleUnloadingDocumentDetails:
                    ApplyAddLineItemCommand(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.ConfirmVehicleUnloading:
                    ApplyConfirmCommand(command);
                    AddCommandToExecute(command);
                    break;
                default:
                    throw new DocumentApplyCommandException(command, this, "Invalid command passed to vehicle unloading document");

            }
        }

        void ApplyCreateCommand(Command command)
        {
            var c = command as CreateVehicleUnloadingDocumentCommand;

            ValidateCreateCommandFields(c);

            // Transporter and acquisition cost centre must both be present with a non-empty Id.
            // Either failure throws before any field of the document is set.
            if (c.TransporterRef == null || (c.TransporterRef.Id == Guid.Empty))
            {
                throw new DocumentApplyCommandException(command, this, "Invalid transporter");
            }
            if (c.AcquisitionCostCentre == null ||
                c.AcquisitionCostCentre.Id == Guid.Empty)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid commodity source cost centre");
            }
            
            // Id comes from the command's target document, replacing the Guid.Empty set by the
            // constructor.
            Id = c.ApplyToDocument.Id;
            Status = VehicleUnloadingDocumentStatus.New;
            DocumentReference = c.DocumentReference;
            DocumentIssuerCostCentre = c.DocumentIssuerCostCentre;
            DocumentDate = c.DocumentDateIssued;
            Transporter = c.TransporterRef;
            AcquisitionCostCentre = c.AcquisitionCostCentre;
            TransferType = c.VehicleUnloadingTransferType;
            // Placeholders that stay until a details command supplies real grade and weight.
            Grade = CommodityGradeRef.CreateEmpty();
            UnloadedWeight = CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();

            // Location is stored only when both coordinates are given. If only one is given, it is
            // ignored and both properties keep their previous values.
            if (c.Longitude.HasValue && c.Latitude.HasValue)
            {
                Longitude = c.Longitude.Value;
                Lattitude = c.Latitude.Value;
            }
        }

        void ApplyAddLineItemCommand(Command command)
        {

            // Rejects details once the document has been confirmed.
            if (Status != VehicleUnloadingDocumentStatus.New)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid status");
            }

            var c = command as AddVehicleUnloadingDocumentDetailsCommand;

            ValidateCommandFields(c);

            // Each call overwrites all four fields, so a second details command replaces the first
            // rather than adding to it.
            UnloadedWeight = c.CommodityUnitOfMeasure;
            Comment = c.Comment;
            Grade = c.CommodityGradeRef;
            Price = c.Price;
        }

        void ApplyConfirmCommand(Command command)
        {
            // A second confirm is rejected because the first one already set the status to
            // Confirmed.
            if (Status != VehicleUnloadingDocumentStatus.New)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid status");
            }

            var c = command as ConfirmVehicleUnloadingDocumentCommand;

            ValidateCommandFields(c);

            // Nothing here checks that details were added, so confirming straight after creation
            // keeps the empty grade and weight placeholders.
            Status = VehicleUnloadingDocumentStatus.Confirmed;
        }
    }
}
