using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.Domain.InventoryEntities
{
    /// <summary>
    /// Why an inventory journal was posted: the command that caused it and a description.
    /// </summary>
    public class InventoryJournalTransactionInfo
    {
        public InventoryJournalTransactionInfo(Command command, string description)
        {
            Command = command;
            Description = description;
        }

        public Command Command { get; set; }

        public string Description { get; set; }
    }
}
