/*
 * Builds the commands that create a vehicle loading document, fill it with commodity batches taken
 * from confirmed field acquisition documents, and confirm it. Create checks each master data
 * reference through the lookup service before it builds a creation command for a newly generated
 * document id. The line item method flattens the acquisition batch line items and groups them into
 * container or owner batches, depending on the batching type. It wraps each batch in its own
 * command, numbered in sequence after the document's last executed command order. The confirm
 * command takes the next number after that same order value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Newtonsoft.Json;

using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Services.MasterData;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{

    /// <summary>
    /// Has no state of its own apart from the lookup service, so one instance can build commands
    /// for any number of documents.
    /// </summary>
    public class VehicleLoadingDocumentCommandFactory : IVehicleLoadingDocumentCommandFactory
    {
        /// <summary>
        /// Used only by Create, to check that the route, centre, clerk and transporter exist before
        /// a command is built.
        /// </summary>
        private readonly IMasterDataLookupService _masterDataLookupService;

        public VehicleLoadingDocumentCommandFactory(IMasterDataLookupService masterDataLookupService)
        {
            _masterDataLookupService = masterDataLookupService;
        }


        /// <summary>
        /// Each lookup result serves only as a check; the command carries the references that were
        /// passed in, not the looked-up entities. The first missing entity throws, and no command
        /// is built.
        /// </summary>
        public CreateVehicleLoadingDocumentCommand Create(CommonCommandCreationInfo commonCommandCreationInfo, TransporterRef transporter, RouteRef route, CentreRef centre, CostCentreRef purchasingClerk, double? longitude, double? lattitude)
        {
            //lookup data necessary for the command creation
            var routeLookup = _masterDataLookupService.GetEntity<RouteRef>(route);
            if (routeLookup == null)
                throw new DocumentCommandFactoryException(CommandType.CreateVehicleLoadingDocument, new Guid(), "Invalid route passed to Vehicle Loading Document");

            var centreLookup = _masterDataLookupService.GetEntity<CentreRef>(centre);
            if (centreLookup == null)
                throw new DocumentCommandFactoryException(CommandType.CreateVehicleLoadingDocument, new Guid(), "Invalid centre passed to Vehicle Loading Document");

			var purchasingClerkLookup = _masterDataLookupService.GetEntity<CostCentreRef>(purchasingClerk);
			if (purchasingClerkLookup == null)
				throw new DocumentCommandFactoryException(CommandType.CreateVehicleLoadingDocument, new Guid(),"Invalid purchasing clerk passed to Vehicle Loading Document");

			// The transporter is checked through its own lookup method, not through the generic
			// GetEntity.
			var transporterLookup = _masterDataLookupService.GetTransporter(transporter);
			if (transporterLookup == null)
				throw new DocumentCommandFactoryException(CommandType.CreateVehicleLoadingDocument, new Guid(), "Invalid tranporter passed to Vehicle Loading Document");

			// A JSON round trip gives CommoditySourceCostCentre a separate CostCentreRef instance,
			// built from the clerk's serialized members. DocumentIssuerCostCentre still holds the
			// original object.
			var tmpSerializedJObject =
			JsonConvert.SerializeObject(purchasingClerk);
			var tmpSerializedObject = JsonConvert.DeserializeObject<CostCentreRef>(tmpSerializedJObject);


            // The new document id is created here, and order 1 marks this as the document's first
            // command. The tick and the issue date are both read from the UTC clock.
            var command = new CreateVehicleLoadingDocumentCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = new DocumentRef(Guid.NewGuid(), DocumentType.VehicleLoadingDocument),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = 1,
                CommandGeneratedByUser = commonCommandCreationInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commonCommandCreationInfo.GeneratedByCostCentre,
                DocumentDateIssued = DateTime.UtcNow,
                DocumentReference = commonCommandCreationInfo.DocumentReference,
                Centre = centre,
                Route = route,
                CommoditySourceCostCentre = tmpSerializedObject,
				Transporter = transporter,
                DocumentIssuerCostCentre = purchasingClerk,
                DocIssuerUser = commonCommandCreationInfo.GeneratedByUser,
                DocumentIssuerRoute = commonCommandCreationInfo.GeneratedOnRoute
            };

            // Coordinates are set only as a pair. If either value is null, both are left unset.
            if (longitude != null && lattitude != null)
            {
                command.Longitude = longitude;
                command.Latitude = lattitude;
            }

            return command;
        }

        /// <summary>
        /// Returns one command per batch it builds. An empty acquisition list gives an empty list
        /// of commands.
        /// </summary>
        public List<AddVehicleLoadingDocumentLineItemCommand> CreateAddVehicleLoadingDocumentLineItemCommands(VehicleLoadingDocument document,
            CommonCommandInfo commandInfo, CommodityBatchType commodityBatchingType, List<FieldAcquisitionDocument> acquisitionDocumentsToLoad)
        {
            // Line items can be added only while the loading document is still New.
            if (document.Status != VehicleLoadingDocumentStatus.New)
                throw new DocumentCommandFactoryException(CommandType.AddVehicleLoadingDocumentLineItem, document.Id, "Vehicle loading document is wrong status");

            // One unconfirmed acquisition document rejects the whole call before any batch is
            // built.
            foreach (var ad in acquisitionDocumentsToLoad)
            {
                if (ad.Status != AcquisitionDocumentStatus.Confirmed)
                    throw new DocumentCommandFactoryException(CommandType.AddVehicleLoadingDocumentLineItem, document.Id, "Acquistion document has to be confirmed");
            }

            var lovBatches = new List<CommodityBatch>();

            //grab all the batches from the acquisitions
            var AvailableBatchLineItems =
                from ad in acquisitionDocumentsToLoad
                from adbat in ad.CommodityBatches.Cast<FieldAcquisitionBatch>()
                from adbatLi in adbat.LineItems
                select new
                {
                    // Each flattened line item keeps its source document ref and acquisition
                    // details, so the grouping below can trace weight back to each acquisition.
                    // The Cast throws if any acquisition batch is not a FieldAcquisitionBatch.
                    DocRef = ad.GetDocumentRef(),
                    ad.AcquisitionDetails,
                    ContainerInfo = adbatLi.ContainerInfo,
                    adbatLi.Grade,
                    NetWeight = adbatLi.NetWeight,
                    adbatLi.HarvestDate
                };

            //container batch does not guarantee that all containers are of the same supplier
            //because, the user onsite can select multiple containers with different suppliers
            //into the same container which is acceptable practice in this business

            #region CONTAINER BATCHING

            if (commodityBatchingType == CommodityBatchType.Container)
            {
                // Container batching makes one ContainerBatch per distinct ContainerInfo,
                // whichever acquisitions the items come from.
                var batchGroups = from lov in AvailableBatchLineItems
                                  group lov by lov.ContainerInfo;

                //create the batches
                foreach (var batchLi in batchGroups)
                {
                    //check to make sure all the grualnins in the batch have the same harvest date
                    if (batchLi.Select(x => x.HarvestDate.Date).Distinct().Count() > 1)
                        throw new DocumentCommandFactoryException(CommandType.AddVehicleLoadingDocumentLineItem, document.Id,
                            "Commodities in the same container cannot have different harvest/plucking dates");

                    // Grade and harvest date come from the group's first item; the check above
                    // compares only the date parts. For example, container C1 holds 10 and 5 from
                    // acquisition A and 7 from B. That gives one batch with two line items, of 15
                    // and 7.
                    var batch = new ContainerBatch()
                    {
                        Id = Guid.NewGuid(),
                        BatchReference = "VehicleLoadingBatch_" + document.Id,
                        ParentDocument = document.GetDocumentRef(),
                        ContainerInfo = batchLi.Key,
                        Grade = batchLi.First().Grade,
                        HarvestDate = batchLi.First().HarvestDate.Date,
                        LineItems = (from x in batchLi
                                     group x by new { x.DocRef, x.AcquisitionDetails }
                                         into blig
                                     select new ContainerBatchLineItem()
                                     {
                                         // There is one line item per pair of source document and
                                         // acquisition details. Its gross weight adds the net
                                         // weight values and takes the unit of the first item in
                                         // the pair.
                                         Id = Guid.NewGuid(),
                                         DocumentReference = blig.Key.DocRef,
                                         GrossWeight = new CommodityUnitOfMeasure(blig.First().NetWeight.UnitOfMeasure,
                                             blig.Sum(x => x.NetWeight.Value)),
                                         AcquisitionDetails = blig.Key.AcquisitionDetails,
                                        BatchPostingDocument = Clone(blig.Key.DocRef)
                                     }).ToList()
                    };

                    // Both branches add to the same list. A batching type that is neither
                    // Container nor Owner leaves it empty.
                    lovBatches.Add(batch);
                }
            }

            #endregion

            #region OWNER BATCHING

            // Owner batching makes one OwnerBatch per pair of acquisition details and source
            // document. Inside each batch, the items are grouped again by container and grade. For
            // example, acquisition A with grade G1 in containers C1 and C2 gives one batch with
            // two line items.
            if (commodityBatchingType == CommodityBatchType.Owner)
            {
                var batchGroups = from lov in AvailableBatchLineItems
                                  group lov by new { lov.AcquisitionDetails, lov.DocRef } into g1
                                  select new
                                             {
                                                 g1.Key,
                                                 LovLi = from lov in g1
                                                         group lov by new { lov.ContainerInfo, lov.Grade } into g2
                                                         select g2
                                             };

                //create the batches
                foreach (var batchLi in batchGroups)
                {
                    //check to make sure all the grualnins in the batch have the same harvest date
                    foreach (var liBatch in batchLi.LovLi)
                        if (liBatch.Select(x => x.HarvestDate).Distinct().Count() > 1)
                            throw new DocumentCommandFactoryException(CommandType.AddVehicleLoadingDocumentLineItem, document.Id,
                                "Commodities in the same container cannot have different harvest/plucking dates");

                    // The supplier id becomes the batch reference, so batches from different
                    // documents of the same supplier share a reference.
                    var batch = new OwnerBatch()
                                    {
                                        Id = Guid.NewGuid(),
                                        BatchReference = batchLi.Key.AcquisitionDetails.SupplierId.ToString(),
                                        ParentDocument = document.GetDocumentRef(),
                                        AcquisitionDetails = batchLi.Key.AcquisitionDetails,
                                        DocumentReference = batchLi.Key.DocRef,
                                        LineItems = (from blig in batchLi.LovLi
                                                     select new OwnerBatchLineItem()
                                                     {
                                                         // One line item is made per container and grade,
                                                         // with the net weight values summed in the first
                                                         // item's unit. Unlike the container branch, the
                                                         // harvest check above compares full date-time
                                                         // values, not just the dates.
                                                         Id = Guid.NewGuid(),
                                                         ContainerInfo = blig.Key.ContainerInfo,
                                                         GrossWeight = new CommodityUnitOfMeasure(blig.First().NetWeight.UnitOfMeasure,
                                                             blig.Sum(x => x.NetWeight.Value)),
                                                         Grade = blig.Key.Grade,
                                                         HarvestDate = blig.First().HarvestDate
                                                     }).ToList()
                                    };

                    lovBatches.Add(batch);
                }
            }

            #endregion

            // The command orders continue from the document's last executed order. For example, a
            // last order of 3 and two batches give commands numbered 4 and 5.
            var seq = document.LastDocumentCommandExecutedOrder + 1;
            var commands = new List<AddVehicleLoadingDocumentLineItemCommand>();
            // Each batch goes into its own command, in the order the batches were built.
            foreach (var id in lovBatches)
            {
                var command = new AddVehicleLoadingDocumentLineItemCommand()
                {
                    CommandId = Guid.NewGuid(),
                    ApplyToDocument = document.GetDocumentRef(),
                    CommandGenerationTick = DateTime.UtcNow.Ticks,
                    DocumentCommandExecutionOrder = seq,
                    CommandGeneratedByUser = commandInfo.GeneratedByUser,
                    CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                    Batch = id
                };

                commands.Add(command);
                // Moves the order on so that no two commands from this call share a number.
                seq++;
            }

            return commands;
        }

        /// <summary>
        /// The JSON round trip returns a separate DocumentRef with the same serialized values.
        /// BatchPostingDocument therefore does not share an instance with DocumentReference.
        /// </summary>
        private DocumentRef Clone(DocumentRef docRef)
        {
            var tmpSerializedObject = JsonConvert.SerializeObject(docRef);
            return JsonConvert.DeserializeObject<DocumentRef>(tmpSerializedObject);
        }

        /// <summary>
        /// Does not check the document's status. The execution order is one more than the
        /// document's last executed order.
        /// </summary>
        public ConfirmVehicleLoadingDocumentCommand CreateConfirmCommand(VehicleLoadingDocument document, CommonCommandInfo commandInfo)
        {
            return new ConfirmVehicleLoadingDocumentCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre
            };
        }
    }

}
