/*
 * Validates input and builds the commands that create a vehicle unloading document, add a
 * commodity line to it and confirm it. Create checks the purchasing clerk and transporter against
 * master data, accepts only three transfer types, and starts the new document's command sequence
 * at 1. The line-item and confirm methods take an existing VehicleUnloadingDocument and number
 * their command one past the document's LastDocumentCommandExecutedOrder, so a caller must apply
 * each command before building the next. The factory only builds and returns commands and never
 * applies them.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Core.Services.MasterData;
using Newtonsoft.Json;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    /// <summary>
    /// Stateless apart from the injected lookup service, so one instance can serve repeated calls.
    /// </summary>
    public class VehicleUnloadingDocumentCommandFactory : IVehicleUnloadingDocumentCommandFactory
    {
        /// <summary>
        /// Used only by Create, to resolve the purchasing clerk and the transporter against master
        /// data.
        /// </summary>
        private readonly IMasterDataLookupService _masterDataLookupService;

        public VehicleUnloadingDocumentCommandFactory(IMasterDataLookupService masterDataLookupService)
        {
            _masterDataLookupService = masterDataLookupService;
        }

        /// <summary>
        /// Resolves both references before anything else, so an unknown clerk or transporter fails
        /// before any command or document id is generated. Coordinates are optional and are stored
        /// only as a pair.
        /// </summary>
        public CreateVehicleUnloadingDocumentCommand Create(CommonCommandCreationInfo commonCommandCreationInfo, TransporterRef transporterRef, CostCentreRef purchasingClerk, VehicleUnloadingTransferType vehicleUnloadingTransferType, double? longitude, double? lattitude)
        {
            // A null result means the clerk reference does not resolve. The exception carries
            // Guid.Empty because no document id exists yet.
            var validPurchasingClerk = _masterDataLookupService.GetEntity(purchasingClerk);

            if (validPurchasingClerk == null)
                throw new DocumentCommandFactoryException(CommandType.CreateVehicleUnloadingDocument, Guid.Empty, "Invalid purchasing clerk passed to Vehicle Unloading Document");

            var transporter = _masterDataLookupService.GetTransporter(transporterRef);

            if (transporter == null)
                throw new DocumentCommandFactoryException(CommandType.CreateVehicleUnloadingDocument, Guid.Empty, "Invalid tranporter passed to Vehicle Unloading Document");

            // The JSON round trip gives AcquisitionCostCentre its own CostCentreRef instance,
            // while DocumentIssuerCostCentre keeps the caller's instance. A later change to one of
            // them does not show in the other.
            var asJson = JsonConvert.SerializeObject(purchasingClerk);
            var newCopy = JsonConvert.DeserializeObject<CostCentreRef>(asJson);

            VehicleUnloadingTransferType transfetType;

            // Only ForSale, ToOtherHub and ToOtherVehicle are accepted. Any other value, including
            // an integer cast to the enum, reaches default and throws.
            switch (vehicleUnloadingTransferType)
            {
                case VehicleUnloadingTransferType.ForSale:
                    transfetType = VehicleUnloadingTransferType.ForSale; break;
                case VehicleUnloadingTransferType.ToOtherHub:
                    transfetType = VehicleUnloadingTransferType.ToOtherHub; break;
                case VehicleUnloadingTransferType.ToOtherVehicle:
                    transfetType = VehicleUnloadingTransferType.ToOtherVehicle; break;
                default:
                    throw new DocumentCommandFactoryException(CommandType.CreateVehicleUnloadingDocument, Guid.Empty, "Invalid Vehicle Unloading Document transfer type in Vehicle Unloading Document");
            }



            // The document id is generated here, and its first command always has execution order
            // 1. Both the generation tick and the issue date are taken from UTC now.
            var cmd = new CreateVehicleUnloadingDocumentCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = new DocumentRef(Guid.NewGuid(), DocumentType.VehicleUnloadingDocument),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = 1,
                CommandGeneratedByUser = commonCommandCreationInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commonCommandCreationInfo.GeneratedByCostCentre,
                DocumentDateIssued = DateTime.UtcNow,
                DocumentReference = commonCommandCreationInfo.DocumentReference,
                AcquisitionCostCentre = newCopy,
                TransporterRef = transporterRef,
                VehicleUnloadingTransferType = transfetType,
                DocumentIssuerCostCentre = purchasingClerk,
                DocIssuerUser = commonCommandCreationInfo.GeneratedByUser,
                DocumentIssuerRoute = commonCommandCreationInfo.GeneratedOnRoute
            };

            // Longitude and Latitude are set only when both values are present. If either one is
            // null, neither is stored.
            if (longitude == null || lattitude == null)
                return cmd;

            cmd.Longitude = longitude;
            cmd.Latitude = lattitude;

            return cmd;
        }


        /// <summary>
        /// Accepts a line only while the document is New. The weight must be a nonzero number of
        /// kilos and the grade must pass its own validation. A sale needs a nonzero price, and
        /// every other transfer type needs a comment.
        /// </summary>
        public AddVehicleUnloadingDocumentDetailsCommand CreateAddVehicleUnloadingDocumentDetailsCommands(
            VehicleUnloadingDocument document,
            CommonCommandInfo commandInfo,
            CommodityUnitOfMeasure grossValue,
            CommodityGradeRef grade,
            decimal? price, string comment = "")
        {
            if (document.Status != VehicleUnloadingDocumentStatus.New)
                throw new DocumentCommandFactoryException(CommandType.AddVehicleLoadingDocumentLineItem, document.Id, "Vehicle unloading document has a wrong status");

			// A missing price becomes 0. This lets the ForSale check below reject both null and
			// zero with one comparison, and it makes price.Value safe when the command is built.
			if (price == null) price = 0;
            if (grossValue.UnitOfMeasure != CommodityUnitOfMeasureType.Kilos)
                throw new DocumentCommandFactoryException(CommandType.AddVehicleLoadingDocumentLineItem, document.Id, "Loaded weight must be in kilos");

            // Only a weight of exactly zero is rejected here.
            if (grossValue.Value == 0.0m)
                throw new DocumentCommandFactoryException(CommandType.AddVehicleLoadingDocumentLineItem, document.Id, "Invalid loaded weight");

            // IsValid returns a pair: Item1 says whether the grade passed, and Item2 holds the
            // message that is passed into the exception.
            var isValidResponse = grade.IsValid();
            if (!isValidResponse.Item1) throw new DocumentCommandFactoryException(CommandType.AddVehicleLoadingDocumentLineItem, document.Id, isValidResponse.Item2);

            // For example, a ForSale document with a null price fails here because the null was
            // turned into 0 above.
            if (document.TransferType == VehicleUnloadingTransferType.ForSale && price == 0.0m)
                throw new DocumentCommandFactoryException(CommandType.AddVehicleLoadingDocumentLineItem, document.Id, "Price cannot be null if Transfer type is a sale");

            // With the default comment of "", a ToOtherHub or ToOtherVehicle line must be given an
            // explicit comment or it is rejected.
            if (document.TransferType != VehicleUnloadingTransferType.ForSale && string.IsNullOrEmpty(comment))
                throw new DocumentCommandFactoryException(CommandType.AddVehicleLoadingDocumentLineItem, document.Id, "Comment cannot be empty if Transfer type is not a sale");


            // If the document's last executed command had order 3, this command gets 4. Two
            // commands built from the same document state before either is applied would both get
            // 4.
            var newCommandOrder = document.LastDocumentCommandExecutedOrder + 1;

            var cmd = new AddVehicleUnloadingDocumentDetailsCommand
                          {
                              CommandId = Guid.NewGuid(),
                              CommandGenerationTick = DateTime.UtcNow.Ticks,
                              DocumentCommandExecutionOrder = newCommandOrder,
                              CommandGeneratedByUser = commandInfo.GeneratedByUser,
                              CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                              ApplyToDocument = document.GetDocumentRef(),
                              CommodityGradeRef = grade,
                              CommodityUnitOfMeasure = grossValue,
                              Comment = comment,
                              Price = price.Value
                          };

            return cmd;
        }


        /// <summary>
        /// Performs no status or content checks. It only builds the confirm command, numbered one
        /// past the document's last executed command.
        /// </summary>
        public ConfirmVehicleUnloadingDocumentCommand CreateConfirmCommand(VehicleUnloadingDocument document, CommonCommandInfo commandInfo)
        {
            return new ConfirmVehicleUnloadingDocumentCommand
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
