/*
 * Contract for vehicle loading commands: create a loading document, add line items drawn from
 * field acquisition documents, and confirm. Create takes nullable coordinates, so a position is
 * optional.
 */
using System.Collections.Generic;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IVehicleLoadingDocumentCommandFactory
    {
        /// <summary>
        /// Transporter, route, centre and purchasing clerk are passed as references; lattitude is
        /// nullable like longitude.
        /// </summary>
        CreateVehicleLoadingDocumentCommand Create(CommonCommandCreationInfo commonCommandCreationInfo,
            Core.Domain.Master.CostCentreEntities.TransporterRef transporterRef, RouteRef route, CentreRef centre, CostCentreRef purchasingClerk, double? longitude, double? lattitude);

        /// <summary>
        /// Takes a list of acquisition documents and a batching type and returns a list of commands
        /// rather than one, so one call can load several documents.
        /// </summary>
        List<AddVehicleLoadingDocumentLineItemCommand> CreateAddVehicleLoadingDocumentLineItemCommands(
            VehicleLoadingDocument document, CommonCommandInfo commandInfo, CommodityBatchType commodityBatchingType,
            List<FieldAcquisitionDocument> acquisitionDocumentsToLoad);

        /// <summary>
        /// Confirm takes the existing document with CommonCommandInfo, like the line item method.
        /// </summary>
        ConfirmVehicleLoadingDocumentCommand CreateConfirmCommand(VehicleLoadingDocument document,
            CommonCommandInfo commandInfo);
    }
}
