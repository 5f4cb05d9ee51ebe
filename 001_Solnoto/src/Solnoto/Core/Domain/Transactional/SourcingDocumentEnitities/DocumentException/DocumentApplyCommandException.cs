/*
 * Raised when a command cannot be applied to a sourcing document. It carries the command's type
 * and id and the document's type and id, so a catcher can identify both without holding either
 * object.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.InventoryEntities;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException
{
    public class DocumentApplyCommandException : Exception
    {
        /// <summary>
        /// Command and document must be non-null. Their values are copied at construction, so later
        /// changes to either do not alter the exception.
        /// </summary>
        public DocumentApplyCommandException(Command command, SourcingDocument document, string message)
            : base(message)
        {
            CommandType = command.CommandType;
            CommandId = command.CommandId;
            DocumentType = document.DocumentType;
            DocumentId = document.Id;
        }

        public Guid DocumentId { get; set; }
        public Guid CommandId { get; set; }
        public CommandType CommandType { get; set; }
        public DocumentType DocumentType { get; set; }
    }
}
