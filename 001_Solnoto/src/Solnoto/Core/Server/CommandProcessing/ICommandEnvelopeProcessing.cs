/*
 * Declares asynchronous processing of one CommandEnvelope, giving back a ResponseBasic when the
 * Task completes.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using System.Threading.Tasks;

namespace Solnoto.Core.Server.CommandProcessing
{
    public interface ICommandEnvelopeProcessing
    {
        Task<ResponseBasic> Process(CommandEnvelope commandEnvelope);
       
    }
}
