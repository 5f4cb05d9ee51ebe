/*
 * Exception raised when a Command fails; Message joins the given text with the command's id and
 * type and with the type and id of the document the command applies to.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandServices
{
    public class CommandExecutionException: Exception
    {
        private string _message;
        public CommandExecutionException(Command command, string message)
        {
            Command = command;
	        _message = message;
        }
        
        public Command Command { get; set;}

        public override string Message
        {
            get
            {
                // This is rebuilt from the current Command on every read, giving text such as
                // "{message} --> Command Id {id} of type {type} from document {docType}-{docId}".
                string commandDescription = string.Format("Command Id {0} of type {1} from document {2}-{3}", this.Command.CommandId, this.Command.CommandType, this.Command.ApplyToDocument.DocumentType, this.Command.ApplyToDocument.Id);
                string exceptionMessage = string.Format("{0} --> {1}",this._message,commandDescription);
                return exceptionMessage;
            }
        }
    }
}
