/*
 * Exception thrown by the command handlers below. It records the failed command's type, target
 * document id and command id alongside the message.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers
{
    public class CommandHandlerException : Exception
    {
        /// <summary>
        /// Both constructors read command.ApplyToDocument.Id, so a null command or a null
        /// ApplyToDocument raises a NullReferenceException here instead.
        /// </summary>
        public CommandHandlerException(string message, Command command)
            : base(message)
        {
            CommandType = command.CommandType;
            DocumentId = command.ApplyToDocument.Id;
            CommandId = command.CommandId;
        }

        /// <summary>
        /// Keeps the original exception as InnerException, so its stack trace survives the
        /// wrapping.
        /// </summary>
        public CommandHandlerException(string message,Exception innerException, Command command)
            :base(message,innerException)
        {
            CommandType = command.CommandType;
            DocumentId = command.ApplyToDocument.Id;
            CommandId = command.CommandId;
        }

        public CommandType CommandType { get; set; }
        public Guid DocumentId { get; set; }
        public Guid CommandId { get; set; }
    }
}
