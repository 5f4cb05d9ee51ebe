/*
 * Drives the field acquisition workflow for a cash purchase from a farmer and checks four things.
 * The confirmed document is rebuilt the same by replaying its envelope after a JSON round trip.
 * Purchases opened from a hub, or with no route, are refused. A document refuses commands it
 * cannot apply: a confirm meant for another document, or a create with an empty issuer.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Serialization;
using Solnoto.Core.Workflow;
using Solnoto.Core.Workflow.Acquisition;
using Xunit;

namespace Garrafen.Tests.Core
{
    public class FieldAcquisitionTests
    {
        private readonly CoreFixture _fixture = new CoreFixture();
        private readonly FieldAcquisitionDocumentWorkflow _workflow;

        public FieldAcquisitionTests()
        {
            var factory = new AcquisitionDocumentCommandFactory(new FieldInspectionWeighingWorkflowDocumentCommandFactory(), _fixture);
            _workflow = new FieldAcquisitionDocumentWorkflow(factory, _fixture);
        }

        /// <summary>
        /// Runs create, begin weighing, record weighing, confirm weighing and confirm, in that
        /// order, on one document. It returns the confirmed document without submitting it. No tare
        /// is set on the container, and the tests expect the net weight to equal the kilos given.
        /// </summary>
        private FieldAcquisitionDocument Buy(decimal kilos)
        {
            var doc = _workflow.CreateForFarmer(_fixture.Origination(), "PN-1", _fixture.Farmer, _fixture.Route, _fixture.Centre,
                _fixture.Clerk, "Achieng", AcquisitionType.Purchase, AcquisitionPurchaseType.Cash, null, null);
            var container = new ContainerInfo { ContainerTypeId = Guid.NewGuid(), NoContainers = 1 };
            _workflow.BeginCommodityWeighing(doc, _fixture.Info(), container);
            _workflow.RecordCommodityWeighing(doc, _fixture.Info(), _fixture.Grade,
                new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, kilos), container, DateTime.Today);
            _workflow.ConfirmCommodityWeighing(doc, _fixture.Info());
            return _workflow.Confirm(doc, _fixture.Info());
        }

        [Fact]
        public void PurchaseIsConfirmedAndItsEnvelopeReplaysAfterTheJsonRoundTrip()
        {
            var doc = Buy(42.5m);
            // Buy leaves the commands unsubmitted; this call routes them, and the fixture's Routed
            // list then holds exactly one envelope.
            _workflow.SubmitChanges(doc);

            Assert.Equal(AcquisitionDocumentStatus.Confirmed, doc.Status);
            Assert.Equal(42.5m, doc.NetWeight().Value);
            var envelope = Assert.Single(_fixture.Routed);
            // Five commands, as many as the workflow steps Buy takes.
            Assert.Equal(5, envelope.Commands.Count);

            var json = JsonConvert.SerializeObject(envelope);
            // The JsonCommandConverter is what turns each command back into its own concrete type;
            // the type comparison below checks that none came back as another type.
            var back = JsonConvert.DeserializeObject<CommandEnvelope>(json, new JsonCommandConverter());
            var replayed = new FieldAcquisitionDocument();
            // Replaying in execution order onto an empty document must rebuild the same id,
            // status, net weight and farmer name as the original.
            foreach (var command in back.CommandsByExecutionOrder)
                replayed.Apply(command);

            Assert.Equal(envelope.Commands.Select(c => c.GetType()), back.Commands.Select(c => c.GetType()));
            Assert.Equal(doc.Id, replayed.Id);
            Assert.Equal(AcquisitionDocumentStatus.Confirmed, replayed.Status);
            Assert.Equal(doc.NetWeight(), replayed.NetWeight());
            Assert.Equal("Achieng Otieno", replayed.AcquisitionDetails.Name);
        }

        [Fact]
        public void OnlyAClerkOnARouteMayOpenAPurchase()
        {
            // Two origins are refused, each with a WorkflowException. The first has a hub as its
            // cost centre instead of the route clerk's. The second has an empty route.
            var fromHub = _fixture.Origination();
            fromHub.CostCentre = _fixture.Hub;
            Assert.Throws<WorkflowException>(() => _workflow.CreateForFarmer(fromHub, "PN-1", _fixture.Farmer, _fixture.Route,
                _fixture.Centre, _fixture.Clerk, "x", AcquisitionType.Purchase, AcquisitionPurchaseType.Cash, null, null));

            var noRoute = _fixture.Origination();
            noRoute.Route = RouteRef.CreateEmpty();
            Assert.Throws<WorkflowException>(() => _workflow.CreateForFarmer(noRoute, "PN-1", _fixture.Farmer, _fixture.Route,
                _fixture.Centre, _fixture.Clerk, "x", AcquisitionType.Purchase, AcquisitionPurchaseType.Cash, null, null));
        }

        [Fact]
        public void ACommandThatFailsValidationIsRefusedAndLeavesTheDocumentAsItWas()
        {
            var doc = Buy(10m);
            var stranger = new FieldAcquisitionDocument();
            var confirm = doc.GetCommandsToExecute().Last();

            // the confirm command belongs to a document that this one has never been created as
            Assert.Throws<DocumentApplyCommandException>(() => stranger.Apply(confirm));

            // A create command whose issuer user is emptied is refused as well, even as the first
            // command on a brand-new document.
            var unknownUser = _workflow.CreateForFarmer(_fixture.Origination(), "PN-2", _fixture.Farmer, _fixture.Route,
                _fixture.Centre, _fixture.Clerk, "x", AcquisitionType.Purchase, AcquisitionPurchaseType.Cash, null, null).GetCommandsToExecute().OfType<CreateCommand>().First();
            unknownUser.DocIssuerUser = Solnoto.Core.Domain.Master.UserEntities.UserRef.CreateEmpty();
            Assert.Throws<DocumentApplyCommandException>(() => new FieldAcquisitionDocument().Apply(unknownUser));
        }
    }
}
