/*
 * Records one commodity release as a document that changes only through commands passed to Apply.
 * Apply sends each command type to a private handler and queues the command with
 * AddCommandToExecute once that handler returns without throwing. The handlers expect a fixed
 * order: create sets Status to New and fills every detail with an empty value, add-details
 * replaces those values while the status is still New, and confirm moves New to Confirmed. After
 * confirmation both later handlers throw, so the details can no longer change.
 * GenerateReleaseNotePrintable builds a printable note from the document's current state.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments
{
    public class CommodityReleaseDocument : SourcingDocument
    {
        public CommodityReleaseDocument()
            : base(default(Guid))
        {
        }
        public CommodityReleaseDocument(Guid id)
            : base(id)
        {
        }

        public CostCentreRef SourceCostCentre { get; set; }
        public ReleaseStatus Status { get; set; }
        public CommodityGradeRef CommodityGrade { get; set; } 
        public CommodityUnitOfMeasure ReleaseWeight { get; set; }
        public CommodityInventoryOwnership CommodityOwner { get; set; }
        public TransporterRef Transporter { get; set; }
        public ContainerInfo Container { get; set; }
        public UserRef Clerk { get; set; } 

        /// <summary>
        /// A handler that throws stops the switch before AddCommandToExecute, so only commands that
        /// were applied get queued; any other command type throws.
        /// </summary>
        public override void Apply(Command command)
        {
            switch (command.CommandType)
            {
                case CommandType.CreateCommodityRelease:
                    ApplyCreate(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.AddCommodityReleaseDetails:
                    ApplyAddReleaseDetails(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.ConfirmCommodityRelease:
                    ApplyConfirm(command);
                    AddCommandToExecute(command);
                    break;
                default:
                    throw new DocumentException.DocumentApplyCommandException(command, this,
                        "Invalid command passed to commodity movement document apply method");
            }
        }

        /// <summary>
        /// The command is cast with as, so a command of the wrong type reaches
        /// ValidateCreateCommandFields as null.
        /// </summary>
        private void ApplyCreate(Command command)
        {
            var createReleaseNote = command as CreateCommodityReleaseDocumentCommand;
            ValidateCreateCommandFields(createReleaseNote);

            Id = createReleaseNote.ApplyToDocument.Id;
            // New is the only status from which add-details and confirm are accepted.
            Status = ReleaseStatus.New;
            DocumentDate = createReleaseNote.DocumentDateIssued;
            DocumentReference = createReleaseNote.DocumentReference;
            DocumentIssuerCostCentre = createReleaseNote.DocumentIssuerCostCentre;
            Clerk = createReleaseNote.DocIssuerUser;
            // Every detail starts as an empty value rather than null, so the document is complete
            // before add-details supplies the real values.
            CommodityGrade = CommodityGradeRef.CreateEmpty();
            SourceCostCentre = CostCentreRef.CreateEmpty();
            CommodityOwner = CommodityInventoryOwnership.CreateEmpty();
            Transporter = TransporterRef.CreateEmptyLookup();
            ReleaseWeight = CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
            Container = ContainerInfo.CreateEmpty();
        }

        /// <summary>
        /// The release is checked in full before any field changes, so a rejected command leaves
        /// the document as it was.
        /// </summary>
        private void ApplyAddReleaseDetails(Command command)
        {
            var withDetails = command as AddCommodityReleaseDocumentDetails;
            ValidateCommandFields(command);

            if(Status != ReleaseStatus.New) throw new DocumentApplyCommandException(command, this, "Invalid document status");
            // IsValid returns a tuple, and only its first item, the pass flag, is tested here.
            if(!withDetails.Transporter.IsValid().Item1) throw new DocumentApplyCommandException(command, this, "Invalid transporter details passed to Commodity Release Document");
            if(!withDetails.CommodityGrade.IsValid().Item1) throw new DocumentApplyCommandException(command, this, "Invalid commodity grade passed to Commodity Release Document");
            if(!withDetails.SourceCostCentre.IsValid().Item1) throw new DocumentApplyCommandException(command, this, "Invalid source store passed to Commodity Release Document");
            if(!withDetails.Container.IsValid().Item1) throw new DocumentApplyCommandException(command, this, "Invalid container info passed to Commodity Release Document");
            if(withDetails.CommodityOwner.IsEmpty()) throw new DocumentApplyCommandException(command, this, "Invalid commodity owner passed to Commodity Release Document");
            // A weight equal to the empty unit of measure, or with a value of exactly zero, is
            // rejected.
            if(withDetails.ReleaseWeight.Equals(CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure()) || withDetails.ReleaseWeight.Value == decimal.Zero) throw new DocumentApplyCommandException(command, this, "Invalid Release weight passed to Commodity Release Document");

            Transporter = withDetails.Transporter;
            CommodityGrade = withDetails.CommodityGrade;
            SourceCostCentre = withDetails.SourceCostCentre;
            Container = withDetails.Container;
            CommodityOwner = withDetails.CommodityOwner;
            ReleaseWeight = withDetails.ReleaseWeight;
        }

        /// <summary>
        /// Status is the only precondition checked here, so a second confirm throws because the
        /// status is already Confirmed.
        /// </summary>
        private void ApplyConfirm(Command command)
        {
            ValidateCommandFields(command);

            if(Status != ReleaseStatus.New) 
                throw new DocumentApplyCommandException(command, this, "Invalid document status");
               
            Status = ReleaseStatus.Confirmed;
        }

        public ReleaseNotePrintable GenerateReleaseNotePrintable()
        {
            var printable = ReleaseNotePrintable.GenerateFromReleaseNote(this);
            return printable;
        }
        public override DocumentType DocumentType { get { return DocumentType.CommodityRelease; } }
    }
}
