/*
 * Builds a cash purchase with the field acquisition workflow and takes the one envelope the
 * fixture routed. It serializes the envelope to JSON, as the phone would upload it, and hands it
 * to a back end loaded from the seed. One test checks that a valid envelope is processed and its
 * confirmed document kept. The other checks that an envelope whose create command has an empty
 * issuer is refused with the reason, and that nothing is kept.
 */
using System;
using System.IO;
using System.Linq;
using Garrafen.Server;
using Garrafen.Tests.Jobs;
using Newtonsoft.Json;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Workflow.Acquisition;
using Xunit;

namespace Garrafen.Tests.Core
{
    /// <summary>
    /// A purchase's envelope, as the phone uploads it, executed at the back end.
    /// </summary>
    public class EnvelopeExecutionTests
    {
        private readonly CoreFixture _fixture = new CoreFixture();
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own fixture and back
        /// end, and Routed holds only that test's envelope.
        /// </summary>
        private readonly BackEnd _backEnd = new BackEnd(Seed.Load(Path.Combine(AppSession.Root, "stubs", "Server", "seed.json")));

        private CommandEnvelope Purchase(decimal kilos)
        {
            var workflow = new FieldAcquisitionDocumentWorkflow(new AcquisitionDocumentCommandFactory(new FieldInspectionWeighingWorkflowDocumentCommandFactory(), _fixture), _fixture);
            var doc = workflow.CreateForFarmer(_fixture.Origination(), "PN-1", _fixture.Farmer, _fixture.Route, _fixture.Centre,
                _fixture.Clerk, "Achieng", AcquisitionType.Purchase, AcquisitionPurchaseType.Cash, null, null);
            // One container with a 1.5 kg tare: the first test weighs 42.5 kg and expects 42.5 −
            // 1.5 × 1 = 41 kg net.
            var container = new ContainerInfo { ContainerTypeId = Guid.NewGuid(), ContainerTareValueKilos = 1.5m, NoContainers = 1 };
            workflow.BeginCommodityWeighing(doc, _fixture.Info(), container);
            workflow.RecordCommodityWeighing(doc, _fixture.Info(), _fixture.Grade,
                new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, kilos), container, DateTime.Today);
            workflow.ConfirmCommodityWeighing(doc, _fixture.Info());
            // SubmitChanges routes the confirmed document's commands to the fixture as one
            // envelope. Single fails the test if there are none or several.
            workflow.SubmitChanges(workflow.Confirm(doc, _fixture.Info()));
            return _fixture.Routed.Single();
        }

        [Fact]
        public void APurchasesEnvelopeIsExecutedAndItsDocumentKept()
        {
            var envelope = Purchase(42.5m);

            // The back end receives the envelope only as JSON text, so this also covers the
            // serialization round trip.
            var answer = _backEnd.ReceiveEnvelope(JsonConvert.SerializeObject(envelope));

            Assert.Equal("Envelope Processed", answer.Result);
            var kept = _backEnd.Documents.Get<FieldAcquisitionDocument>(envelope.ParentDocument.Id);
            Assert.Equal(AcquisitionDocumentStatus.Confirmed, kept.Status);
            Assert.Equal(41m, kept.NetWeight().Value);
            Assert.Equal("Achieng Otieno", kept.AcquisitionDetails.Name);
        }

        [Fact]
        public void AnEnvelopeItsDocumentRefusesIsAnsweredNotProcessedWithTheReason()
        {
            var envelope = Purchase(10m);
            // Emptying the issuer user on the create command is what makes the back end refuse the
            // envelope.
            envelope.Commands.OfType<CreateCommand>().Single().DocIssuerUser = UserRef.CreateEmpty();

            var answer = _backEnd.ReceiveEnvelope(JsonConvert.SerializeObject(envelope));

            Assert.False(answer.Status);
            Assert.NotEqual("Envelope Processed", answer.Result);
            Assert.Contains("Invalid user ref id", answer.ErrorInfo);
            // A refused envelope must leave no document stored under its parent id.
            Assert.Null(_backEnd.Documents.Get<FieldAcquisitionDocument>(envelope.ParentDocument.Id));
        }
    }
}
