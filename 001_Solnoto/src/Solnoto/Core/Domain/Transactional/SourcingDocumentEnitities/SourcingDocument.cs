/*
 * Base for sourcing documents that are built by applying commands and then sent as one envelope. A
 * subclass's Apply validates a command with the protected checks, copies its fields onto the
 * document and queues it through AddCommandToExecute, which also raises the order counter.
 * GenerateCommandEnvelope packs the queued commands with the document's reference and route,
 * stamps each with the envelope id and starts a new empty queue, so each queued command goes into
 * one envelope. Any failed check throws DocumentApplyCommandException, which carries both the
 * command and the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities
{
    public abstract class SourcingDocument
    {
        public SourcingDocument(Guid id)
        {
            Id = id;
            // Start with an empty route rather than null, so the route has a value before any
            // command or caller sets it.
            DocumentIssuerRoute = RouteRef.CreateEmpty();
        }

        public Guid Id { get; set; }
        public String DocumentReference { get; set; }
        public CostCentreRef DocumentIssuerCostCentre { get; set; }

        public RouteRef DocumentIssuerRoute { get; set; }
        public DateTime DocumentDate { get; set; } //this the issue field of the document

        /// <summary>
        /// Pending commands. GenerateCommandEnvelope replaces this list wholesale, so anyone
        /// holding the old list sees only the commands already packed.
        /// </summary>
        public List<Command> CommandsToExecute = new List<Command>();

        public List<Command> GetCommandsToExecute() {return CommandsToExecute;}

        public abstract void Apply(Command command);

        protected void AddCommandToExecute(Command command)
        {
            // Counts every command queued over the document's life. GenerateCommandEnvelope does
            // not reset it, so after two applies and one envelope it still reads 2.
            LastDocumentCommandExecutedOrder++;
            CommandsToExecute.Add(command);
        }
        public int LastDocumentCommandExecutedOrder {get;set;}

       


        /// <summary>
        /// Checks shared by create commands: the general command checks first, then reference,
        /// issue date, issuer cost centre, issuer user and route. An unset DocumentDateIssued is
        /// DateTime.MinValue, so that value is rejected. Each IsValid returns a pair whose first
        /// item is the verdict and whose second is the message put in the exception.
        /// </summary>
        protected void ValidateCreateCommandFields(CreateCommand command)
        {
            ValidateCommandFields(command);
            if (String.IsNullOrWhiteSpace(command.DocumentReference))
                throw new DocumentApplyCommandException(command, this, "Document Reference is required");
            if (command.DocumentDateIssued == System.DateTime.MinValue)
                throw new DocumentApplyCommandException(command, this, "DocumentDateIssued should be set");
            if (!command.DocumentIssuerCostCentre.IsValid().Item1)
                throw new DocumentApplyCommandException(command, this, command.DocumentIssuerCostCentre.IsValid().Item2);
            if (!command.DocIssuerUser.IsValid().Item1)
                throw new DocumentApplyCommandException(command, this, command.DocIssuerUser.IsValid().Item2);
            if (!command.ApplyToDocument.IsValid().Item1)
                throw new DocumentApplyCommandException(command, this, command.ApplyToDocument.IsValid().Item2);

            if (command.DocumentIssuerRoute == null)
                throw new DocumentApplyCommandException(command, this, "Route is required");
        }

        protected void ValidateCommandFields(Command command)
        {
            if (command.CommandId == Guid.Empty)
                throw new DocumentApplyCommandException(command, this, "Invalid command id");
            if (!command.ApplyToDocument.IsValid().Item1)
                throw new DocumentApplyCommandException(command, this, command.ApplyToDocument.IsValid().Item2);
            // Create commands skip the id match because the document still has its constructor id
            // (Guid.Empty for the warehouse receipt documents) until the create copies the
            // command's id.
            if (!(command is CreateCommand))
                if (command.ApplyToDocument.Id != this.Id)
                    throw new DocumentApplyCommandException(command, this, "Invalid document id - should equal existing id");
            if (!command.CommandGeneratedByUser.IsValid().Item1)
                throw new DocumentApplyCommandException(command, this, command.CommandGeneratedByUser.IsValid().Item2);
            if (!command.CommandGeneratedByCostCentre.IsValid().Item1)
                throw new DocumentApplyCommandException(command, this, command.CommandGeneratedByCostCentre.IsValid().Item2);
            if (command.CommandGenerationTick == 0)
                throw new DocumentApplyCommandException(command, this, "CommandGenerationTick should be set");
            // The command must target this concrete document type; for example, a deallocate
            // command applied to an allocate document fails here.
            if (this.DocumentType != command.ApplyToDocument.DocumentType)
                throw new DocumentApplyCommandException(command, this, string.Format("Invalid document type {0} in command ApplyToDocument {1}", this.DocumentType, command.ApplyToDocument.DocumentType));
        }

        public abstract DocumentType DocumentType { get; }

        public CommandEnvelope GenerateCommandEnvelope()
        {
            if (CommandsToExecute.Any() == false)
                throw new Exception("No commands to execute");
            // The envelope's origin cost centre comes only from the first queued command.
            CostCentreRef generatedBy  = CommandsToExecute[0].CommandGeneratedByCostCentre;
            Guid envelopeId = Guid.NewGuid();
            CommandEnvelope envelope = new CommandEnvelope()
            {
                Id = envelopeId,
                ParentDocument = GetDocumentRef(),
                GeneratedByCostCentre = generatedBy,
                Commands = CommandsToExecute,
                EnvelopeClientGeneratedTick = DateTime.UtcNow.Ticks,
                ServerProcessingStatus = ServerEnvelopeProcessingStatus.None,
                FieldRoute = DocumentIssuerRoute
            };

            // Commands is the same list object as CommandsToExecute, so this stamps the queued
            // command objects themselves.
            envelope.Commands.ForEach(n=>n.EnvelopeId = envelopeId);

            // A new list rather than Clear, so the envelope keeps its commands while the document
            // starts an empty queue.
            CommandsToExecute = new List<Command>();

            return envelope;
        }

        public Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value.DocumentRef GetDocumentRef()
        {
            return new Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value.DocumentRef(this.Id, this.DocumentType);
        }

    }
}
