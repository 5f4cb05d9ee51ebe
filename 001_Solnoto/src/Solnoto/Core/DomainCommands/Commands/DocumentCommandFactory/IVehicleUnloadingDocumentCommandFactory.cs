/*
 * Declares a factory for the three commands of a vehicle unloading document: one that creates the
 * document, one that adds a detail line to it and one that confirms it. The last two take the
 * document itself with a CommonCommandInfo, while creation takes a CommonCommandCreationInfo.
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
    public interface IVehicleUnloadingDocumentCommandFactory
    {
        CreateVehicleUnloadingDocumentCommand Create(CommonCommandCreationInfo commonCommandCreationInfo, TransporterRef transporterRef, CostCentreRef purchasingClerk, VehicleUnloadingTransferType vehicleUnloadingTransferType, double? longitude, double? lattitude);

        /// <summary>
        /// Price is nullable, and comment is an empty string when left out; the commodity quantity
        /// comes as a CommodityUnitOfMeasure, which carries its unit with its value.
        /// </summary>
        AddVehicleUnloadingDocumentDetailsCommand CreateAddVehicleUnloadingDocumentDetailsCommands(VehicleUnloadingDocument document, CommonCommandInfo commandInfo, CommodityUnitOfMeasure grossValue, CommodityGradeRef grade, decimal? price, string comment = "");

        ConfirmVehicleUnloadingDocumentCommand CreateConfirmCommand(VehicleUnloadingDocument document, CommonCommandInfo commandInfo);
    }
}
