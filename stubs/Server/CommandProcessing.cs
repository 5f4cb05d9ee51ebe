// Stand-in for the Garrafen back end's command processing: every command of an envelope, in its
// execution order, goes through Solnoto.Core's ExecuteCommandService to the project's handlers,
// which keep the documents in the back end's stores. The same processing routes what the hub
// workflows submit at the back end.
using System;
using System.Threading.Tasks;
using Solnoto.Core.ClientApp;
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.DomainCommands.CommandServices;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.DomainCommands.Serialization;
using Solnoto.Core.Notifications;
using Solnoto.Core.Reporting;
using Solnoto.Core.Server.CommandProcessing;
using Solnoto.Core.Workflow.InventoryWorkflow;
using Newtonsoft.Json;
using StructureMap;

namespace Garrafen.Server
{
    public class CommandProcessing : ICommandEnvelopeProcessing, IOutgoingCommandEnvelopeRouter
    {
        private readonly object _gate = new object();
        private readonly IExecuteCommandService _executeCommandService;

        public CommandProcessing(IExecuteCommandService executeCommandService)
        {
            _executeCommandService = executeCommandService;
        }

        /// <summary>
        /// Processed when every command ran; otherwise not processed, with the reason of the first
        /// command refused (the commands before it stay executed).
        /// </summary>
        public Task<ResponseBasic> Process(CommandEnvelope commandEnvelope)
        {
            lock (_gate)
            {
                foreach (var command in commandEnvelope.CommandsByExecutionOrder)
                {
                    try
                    {
                        _executeCommandService.Execute(command);
                    }
                    catch (Exception e)
                    {
                        var reason = e.Message;
                        for (var inner = e.InnerException; inner != null; inner = inner.InnerException)
                        {
                            reason += ": " + inner.Message;
                        }
                        return Task.FromResult(new ResponseBasic { Result = "Envelope Not Processed", ResultInfo = command.CommandType.ToString(), Status = false, ErrorInfo = reason });
                    }
                }
            }
            return Task.FromResult(new ResponseBasic { Result = "Envelope Processed", ResultInfo = "", Status = true, ErrorInfo = "" });
        }

        /// <summary>
        /// A workflow's submitted envelope is processed at once, read back from its JSON as if it
        /// came over the wire (so the stored documents share nothing with the workflow's); a
        /// refusal throws to its caller.
        /// </summary>
        public void RouteCommandEnvelope(CommandEnvelope envelope)
        {
            var sent = JsonConvert.DeserializeObject<CommandEnvelope>(JsonConvert.SerializeObject(envelope), new JsonCommandConverter());
            var response = Process(sent).Result;
            if (!response.Status)
            {
                throw new InvalidOperationException(response.ErrorInfo);
            }
        }
    }

    /// <summary>
    /// Solnoto.Core's interfaces with their one implementation each (the handlers, the command
    /// service, the factories and workflows), and the back end's own stores behind the data ones.
    /// </summary>
    public class BackEndRegistry : Registry
    {
        public BackEndRegistry(SeedMasterData masterData, Documents documents, Inventory inventory)
        {
            Scan(scan =>
            {
                scan.AssemblyContainingType<ExecuteCommandService>();
                scan.SingleImplementationsOfInterface();
            });
            For<ICommodityInventoryWorkflow>().Use<CommodityInventoryWorkflowTrackOn>();
            For<ISendToReportingEngine>().Use<StubbedSendToReportingEngine>();
            For<ISendToNotificationEngine>().Use<StubbedSendToNotificationEngine>();
            foreach (var store in new object[] { masterData, documents, inventory })
            {
                foreach (var contract in store.GetType().GetInterfaces())
                {
                    For(contract).Use(store);
                }
            }
            For<CommandProcessing>().Singleton();
            For<ICommandEnvelopeProcessing>().Use(c => c.GetInstance<CommandProcessing>());
            For<IOutgoingCommandEnvelopeRouter>().Use(c => c.GetInstance<CommandProcessing>());
        }
    }
}
