/*
 * Holds a commodity transfer whose state is built by three commands. Create sets the identity,
 * date, reference, issuer, clerk and a New status, and fills every transfer detail with an empty
 * value. Add details validates a full set of transporter, grade, source, destination, container,
 * owner and weight, then replaces all of those fields, and it can be applied repeatedly while the
 * document is New. Confirm moves the status to Confirmed, after which neither details nor a second
 * confirm are accepted. Each accepted command is queued through AddCommandToExecute.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments
{
    public class CommodityTransferDocument : SourcingDocument
    {
        /// <summary>
        /// Passes Guid.Empty to the base; the real Id is assigned later by the create command from
        /// ApplyToDocument.
        /// </summary>
        public CommodityTransferDocument() : base(Guid.Empty) { }

        public CommodityTransferDocument(Guid id)
            : base(id)
        {

        }

        public override void Apply(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            // Each case applies its change first and queues the command only if no exception was
            // thrown; an unknown command type throws.
            switch (command.CommandType)
            {
                case CommandType.CreateCommodityTransfer:
                    ApplyCreate(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.AddCommodityTransferDetails:
                    ApplyAddTransferDetails(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.ConfirmCommodityTransfer:
                    ApplyConfirm(command);
                    AddCommandToExecute(command);
                    break;
                default:
                    throw new DocumentApplyCommandException(command, this, "Invalid command passed to commodity movement document apply method");
            }
        }

        private void ApplyCreate(Command command)
        {
            // Create checks only the common command fields; it does no checks of its own on the
            // values it copies.
            CreateCommodityTransferDocumentCommand cmd = command as CreateCommodityTransferDocumentCommand;
            ValidateCreateCommandFields(cmd);

            Id = cmd.ApplyToDocument.Id;
            Status = TransferStatus.New;
            DocumentDate = cmd.DocumentDateIssued;
            DocumentReference = cmd.DocumentReference;
            DocumentIssuerCostCentre = cmd.DocumentIssuerCostCentre;
            Clerk = cmd.DocIssuerUser;
            //The document has to be existing - it is created when the transfer is created then details are populated later
            CommodityGrade = CommodityGradeRef.CreateEmpty();
            // These empty values stand in until add details runs, so readers see empty references
            // rather than unset properties.
            SourceCostCentre = CostCentreRef.CreateEmpty();
            DestinationCostCentre = CostCentreRef.CreateEmpty();
            CommodityOwner = CommodityInventoryOwnership.CreateEmpty();
            Transporter = TransporterRef.CreateEmptyLookup();
            TransferWeight = CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
            Container = ContainerInfo.CreateEmpty();

        }

        /// <summary>
        /// Every check runs before any assignment, so a rejected command leaves the earlier details
        /// untouched; the first check that fails decides the message.
        /// </summary>
        private void ApplyAddTransferDetails(Command command)
        {
            AddCommodityTransferDocumentDetails cmd = command as AddCommodityTransferDocumentDetails;
            ValidateCommandFields(command);

            if (Status != TransferStatus.New)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid document status");
            }

            // Only Item1 of each IsValid pair is used here; the fixed text below replaces any
            // message it carries.
            if (!cmd.Transporter.IsValid().Item1)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid transporter details passed to Commodity Transfer Document");
            }

            if (!cmd.CommodityGrade.IsValid().Item1)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid commodity grade passed to Commodity Transfer Document");
            }
            
             if (!cmd.SourceCostCentre.IsValid().Item1)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid source store passed to Commodity Transfer Document");
            }
             
            if (!cmd.DestinationCostCentre.IsValid().Item1)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid destination cost centre passed to Commodity Transfer Document");
            }
            if (!cmd.Container.IsValid().Item1)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid container info passed to Commodity Transfer Document");
            }
            if (cmd.CommodityOwner.IsEmpty())
            {
                throw new DocumentApplyCommandException(command, this, "Invalid commodity owner passed to Commodity Transfer Document");
            }
            // Source and destination are compared with Equals, so a transfer into the same cost
            // centre is refused.
            if (cmd.SourceCostCentre.Equals(cmd.DestinationCostCentre))
            {
                throw new DocumentApplyCommandException(command, this, "Cannot transfer commodity to the same cost centre");
            }
            // The weight must differ from the empty measure and must have a nonzero Value.
            if (cmd.TransferWeight.Equals(CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure()) || cmd.TransferWeight.Value == decimal.Zero)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid transfer weight passed to Commodity Transfer Document");
            }
            

            // All seven fields are replaced together, so a second add details call overwrites the
            // whole previous set.
            Transporter = cmd.Transporter;
            CommodityGrade = cmd.CommodityGrade;
            SourceCostCentre = cmd.SourceCostCentre;
            DestinationCostCentre = cmd.DestinationCostCentre;
            Container = cmd.Container;
            CommodityOwner = cmd.CommodityOwner;
            TransferWeight = cmd.TransferWeight;
        }

        private void ApplyConfirm(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            ConfirmCommodityTransfer cmd = command as ConfirmCommodityTransfer;
            ValidateCommandFields(command);

            // Confirm is accepted only from New, so confirming twice fails here.
            if (Status != TransferStatus.New)
            {
                throw new DocumentApplyCommandException(command, this, "Invalid document status");
            }
                       

            Status = TransferStatus.Confirmed;
        }

        public TransferNotePrintable GenerateTransferNotePrintable()
        {
            // Builds the printable from the document's current fields, so calling it before add
            // details sees the empty values set by create.
            return TransferNotePrintable.GenerateFromTransferNote(this);
        }

        public override DocumentType DocumentType
        {
            get { return DocumentType.CommodityTransfer; }
        }

        /// <summary>
        /// Only New and Confirmed are set or checked by this class.
        /// </summary>
        public TransferStatus Status { get; set; }
        public CostCentreRef SourceCostCentre { get; set; }
        public CostCentreRef DestinationCostCentre { get; set; }
        public CommodityGradeRef CommodityGrade { get; set; }
        public CommodityUnitOfMeasure TransferWeight { get; set; }
        public CommodityInventoryOwnership CommodityOwner { get; set; }
        public TransporterRef Transporter { get; set; }
        public ContainerInfo Container { get; set; }
        public UserRef Clerk { get; set; }

    }
}
