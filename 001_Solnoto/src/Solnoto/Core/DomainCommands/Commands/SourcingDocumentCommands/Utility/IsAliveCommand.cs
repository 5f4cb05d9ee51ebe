/*
 * Builds a ready-made envelope holding a single IsAlive command. Every document, cost-centre,
 * route and user reference in it is set to its empty form through the CreateEmpty factories.
 * CreateCommandEnvelope calls the private CreateCommand and places the result as the envelope's
 * only entry in Commands, so callers get a complete envelope from one static call. Each call
 * produces new Guids and fresh tick values.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Utility
{
    public class IsAliveCommand : Command
    {
        public override CommandType CommandType
        {
            get { return CommandType.IsAlive; }
        }

        #region Static stuff

        /// <summary>
        /// Sets each base field explicitly: a fresh Guid, execution order 1, the generation tick
        /// from the current UTC time, and the server arrival tick left at 0.
        /// </summary>
        private static IsAliveCommand CreateCommand()
        {
            return new IsAliveCommand
                       {
                           CommandId = Guid.NewGuid(),
                           ApplyToDocument = DocumentRef.CreateEmpty(),
                           DocumentCommandExecutionOrder = 1,
                           CommandGeneratedByCostCentre = CostCentreRef.CreateEmpty(),
                           CommandGenerationTick = DateTime.UtcNow.Ticks,
                           CommandGeneratedByUser = UserRef.CreateEmpty(),
                           CommandServerArrivalTick = 0
                       };
        }

        /// <summary>
        /// The two envelope ticks come from separate DateTime.UtcNow reads, so they may differ by a
        /// few ticks. The processing status starts as OnQueue.
        /// </summary>
        public static CommandEnvelope CreateCommandEnvelope()
        {
            var cmd = CreateCommand();
            var env = new CommandEnvelope
            {
                Id = Guid.NewGuid(),
                ParentDocument = DocumentRef.CreateEmpty(),
                GeneratedByCostCentre = CostCentreRef.CreateEmpty(),
                FieldRoute = RouteRef.CreateEmpty(),
                EnvelopeClientGeneratedTick = DateTime.UtcNow.Ticks,
                EnvelopeArrivedAtServerTick = DateTime.UtcNow.Ticks,
                ServerProcessingStatus = ServerEnvelopeProcessingStatus.OnQueue,
                Commands = new List<Command> { cmd }
            };

            return env;
        }

        #endregion
    }
}
