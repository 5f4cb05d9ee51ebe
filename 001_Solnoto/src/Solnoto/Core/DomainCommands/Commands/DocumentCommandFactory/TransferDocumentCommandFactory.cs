/*
 * Builds the commands that create, fill in and confirm a commodity transfer document. Create
 * starts a new document with execution order 1. The details and confirm methods take the existing
 * document and number their command one past its LastDocumentCommandExecutedOrder, so they depend
 * on the document's latest applied state. Before the details command is built, the transporter,
 * grade, container type, and source and destination stores are looked up through the master data
 * service, and the owner is checked through the repository for its ownership type. The first
 * failed check throws DocumentCommandFactoryException with an empty id. Commands are only returned
 * here, never executed.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;
using Solnoto.Core.Repository.Master;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Services.MasterData;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public class TransferDocumentCommandFactory : ITransferDocumentCommandFactory
    {
        /// <summary>
        /// Resolves transporters, grades, container types and stores from their references; a null
        /// result is treated as an invalid reference.
        /// </summary>
        private readonly IMasterDataLookupService _masterDataLookupService;
        /// <summary>
        /// The hub, farmer and cooperative repositories serve only the owner check, one repository
        /// per ownership type.
        /// </summary>
        private IHubRepository _hubRepository;

        private IFarmerRepository _farmerRepository;
        private ICooperativeRepository _cooperativeRepository;

        public TransferDocumentCommandFactory(IMasterDataLookupService masterDataLookupService, IHubRepository hubRepository, IFarmerRepository farmerRepository, ICooperativeRepository cooperativeRepository)
        {
            _masterDataLookupService = masterDataLookupService;            
            _hubRepository = hubRepository;
            _farmerRepository = farmerRepository;
            _cooperativeRepository = cooperativeRepository;
        }

        /// <summary>
        /// Returns the first command of a new transfer document, with a fresh document id and
        /// execution order 1. The user and cost centre from the creation info are copied into both
        /// the command fields and the document issuer fields. The issuer route is always an empty
        /// RouteRef, and the tick and issue date both come from the current UTC clock.
        /// </summary>
        public CreateCommodityTransferDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo)
        {
            RouteRef route = RouteRef.CreateEmpty();
            var command = new CreateCommodityTransferDocumentCommand()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = new DocumentRef(Guid.NewGuid(), DocumentType.CommodityTransfer),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = 1,
                CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocumentDateIssued = DateTime.UtcNow,

                DocumentReference = commandCreationInfo.DocumentReference,
                DocumentIssuerCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocIssuerUser = commandCreationInfo.GeneratedByUser,
                DocumentIssuerRoute = route
            };

            return command;
        }

        public AddCommodityTransferDocumentDetails AddCommodityTransferDocumentDetails(CommonCommandInfo commonCommandInfo, CommodityTransferDocument originatingDocument, TransporterRef transporterRef, CommodityGradeRef commodityGradeRef, ContainerInfo containerInfo, CostCentreRef sourceStoreRef, CostCentreRef destStoreRef, CommodityInventoryOwnership owner, CommodityUnitOfMeasure transferWeight)
        {
            #region RUN BASIC SANITY CHECKS

            // The lookup runs for every transporter ref, but a null result is rejected only when
            // the ref type is Lookup; other ref types pass even if nothing is found.
            Transporter transporter = _masterDataLookupService.GetTransporter(transporterRef);
            if(transporterRef.TransporterRefType == TransporterRefType.Lookup && transporter == null)
            {
                throw new DocumentCommandFactoryException(Solnoto.Core.Commands.CommandType.AddCommodityTransferDetails, Guid.Empty,
                                                          "Invalid transporter passed to factory.AddCommodityTransferDocumentDetails");
            }

            var commodityGrade = _masterDataLookupService.GetEntity(commodityGradeRef);
            if(commodityGrade == null)
            {
                throw new DocumentCommandFactoryException(Solnoto.Core.Commands.CommandType.AddCommodityTransferDetails, Guid.Empty,
                                                          "Invalid commodity grade passed to factory.AddCommodityTransferDocumentDetails");
            }

            // The container type is checked with a ref built from the container info's type id and
            // tare in kilos, so the info passed in must carry both.
            ContainerTypeRef containerTypeRef = new ContainerTypeRef()
                                                {
                                                    Id = containerInfo.ContainerTypeId, 
                                                    TareWeight = containerInfo.ContainerTareValueKilos
                                                };
            var containerType = _masterDataLookupService.GetEntity(containerTypeRef);
            if (containerType == null)
            {
                throw new DocumentCommandFactoryException(Solnoto.Core.Commands.CommandType.AddCommodityTransferDetails, Guid.Empty,
                                                          "Invalid container type passed to factory.AddCommodityTransferDocumentDetails");
            }
            
            var sourceStore = _masterDataLookupService.GetEntity(sourceStoreRef);
            if (sourceStore == null)
            {
                throw new DocumentCommandFactoryException(Solnoto.Core.Commands.CommandType.AddCommodityTransferDetails, Guid.Empty,
                                                          "Invalid source store passed to factory.AddCommodityTransferDocumentDetails");
            }

            // The destination store is checked the same way as the source store. Nothing here
            // compares the two, so a transfer whose source and destination are the same store
            // passes these checks.
            var destStore = _masterDataLookupService.GetEntity(destStoreRef);
            if (destStore == null)
            {
                throw new DocumentCommandFactoryException(Solnoto.Core.Commands.CommandType.AddCommodityTransferDetails, Guid.Empty,
                                                          "Invalid destination store passed to factory.AddCommodityTransferDocumentDetails");
            }

            // An empty owner is rejected before the switch; the switch then checks the owner's
            // lookup id against the repository that matches its ownership type.
            if (owner.IsEmpty())
            {
                throw new DocumentCommandFactoryException(Solnoto.Core.Commands.CommandType.CreateHubAcquisitionDocument, Guid.Empty,
                                                          "Transfer Document must have a valid owner #1");
            }
            switch (owner.OwnershipType)
            {
                case CommodityInventoryOwnershipType.OwnedByCoop:
                    // Only a null result from GetById leads to a rejection; the record itself is
                    // not otherwise inspected.
                    var cooperative = _cooperativeRepository.GetById(owner.OwnerLookupId, false);
                    if (cooperative == null)
                    {
                        throw new DocumentCommandFactoryException(Solnoto.Core.Commands.CommandType.CreateHubAcquisitionDocument, Guid.Empty, "Transfer Document must have a valid owner - invalid cooperative");
                    }
                    break;
                case CommodityInventoryOwnershipType.OwnedByFarmer:
                    var farmer = _farmerRepository.GetById(owner.OwnerLookupId, false);
                    if (farmer == null)
                    {
                        throw new DocumentCommandFactoryException(Solnoto.Core.Commands.CommandType.CreateHubAcquisitionDocument, Guid.Empty, "Transfer Document must have a valid owner - invalid farmer");
                    }
                    break;
                case CommodityInventoryOwnershipType.OwnedByProducer:
                    // The cast yields null if the repository returns something that is not a Hub,
                    // and that case is rejected the same way as a missing record.
                    var hub = _hubRepository.GetById(owner.OwnerLookupId, false) as Hub;
                    if (hub == null || hub.Id != owner.OwnerLookupId) //We check this in this way to bypass all the global filters back and confirrm we have a valid hub id
                    {
                        throw new DocumentCommandFactoryException(Solnoto.Core.Commands.CommandType.CreateHubAcquisitionDocument, Guid.Empty, "Transfer Document must have a valid owner - invalid producer");
                    }
                    break;
                // No lookup is made for this type. The owner passes only if it records a non-empty
                // original owner id and an original ownership type other than None.
                case CommodityInventoryOwnershipType.WarehouseReceiptAllocated:
                    if (owner.OriginalOwnerLookupIdForWarehouseReceiptAllocated == null || owner.OriginalOwnerLookupIdForWarehouseReceiptAllocated == Guid.Empty || owner.OriginalOwnershipTypeForWarehouseReceiptAllocated == null || owner.OriginalOwnershipTypeForWarehouseReceiptAllocated == CommodityInventoryOwnershipType.None)
                    {
                        throw new DocumentCommandFactoryException(Solnoto.Core.Commands.CommandType.CreateHubAcquisitionDocument, Guid.Empty, "Transfer Document must have a valid owner - warehouse receipt allocated");
                    }
                    break;
                
               
                // Any other ownership type is accepted without a lookup.
                default:
                    break;
            }

            #endregion

            // The command targets the existing document's ref and takes the next execution order;
            // for example, a document whose last executed command was order 2 gets a details
            // command with order 3. The source and destination refs, owner and weight are stored
            // as passed, not as the looked-up entities.
            AddCommodityTransferDocumentDetails command = new AddCommodityTransferDocumentDetails()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = originatingDocument.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = originatingDocument.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commonCommandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commonCommandInfo.GeneratedByCostCentre,
                
                Transporter = transporterRef,
                CommodityGrade = commodityGradeRef,
                Container = containerInfo,
                SourceCostCentre = sourceStoreRef,
                DestinationCostCentre = destStoreRef,
                CommodityOwner = owner,
                TransferWeight = transferWeight
                
            };

            return command;

        }

        /// <summary>
        /// Builds a confirm command without checks, numbered one past the document's last executed
        /// order. Like the details command, it reads LastDocumentCommandExecutedOrder, so two
        /// commands built from the same document state receive the same order.
        /// </summary>
        public ConfirmCommodityTransfer Confirm(CommonCommandInfo commandInfo, CommodityTransferDocument transferDocument)
        {
            return new ConfirmCommodityTransfer()
                {
                    CommandId = Guid.NewGuid(),
                    ApplyToDocument = transferDocument.GetDocumentRef(),
                    CommandGenerationTick = DateTime.UtcNow.Ticks,
                    DocumentCommandExecutionOrder = transferDocument.LastDocumentCommandExecutedOrder + 1,
                    CommandGeneratedByUser = commandInfo.GeneratedByUser,
                    CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre                    
                };
        }
    }
}
