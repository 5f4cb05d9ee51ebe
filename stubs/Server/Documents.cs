// Stand-in for the Garrafen back end's transactional data: the sourcing documents that
// Solnoto.Core's command handlers and hub workflows load and save, kept in memory by id (the
// handlers load a document, apply a command to it and save it again). Only the members that
// Solnoto.Core calls do work; the others throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using Solnoto.Core.Repository.Transactional;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Garrafen.Server
{
    public class Documents : IFieldAcquisitionDocumentRepository, IFieldAcquisitionDocumentCommandHandlerData,
        IHubAcquisitionDocumentRepository, IHubAcquisitionDocumentCommandHandlerData,
        IGateInspectionRepository,
        IInspectionWeighingWorkflowDocumentRepository, IInspectionWeighingWorkflowDocumentCommandHandlerData,
        IReceptionGradingDocumentRepository, IReceptionGradingDocumentCommandHandlerData,
        IReleaseDocumentRepository, IReleaseDocumentCommandHandlerData,
        ITransferDocumentRepository, ITransferDocumentCommandHandlerData,
        IVehicleLoadingDocumentRepository, IVehicleLoadingDocumentCommandHandlerData,
        IVehicleManifestRepository, IVehicleManifestCommandHandlerData,
        IVehicleUnloadingDocumentRepository, IVehicleUnloadingDocumentCommandHandlerData,
        IAllocateInventoryToWarehouseReceiptRepository, IAllocateInventoryToWarehouseReceiptCommandHandlerData,
        IDeallocateInventoryFromWarehouseReceiptRepository, IDeallocateInventoryFromWarehouseReceiptCommandHandlerData,
        IPrintableDocumentReferenceRepository
    {
        private readonly Dictionary<Guid, object> _documents = new Dictionary<Guid, object>();
        private readonly Dictionary<PrintableDocumentType, int> _references = new Dictionary<PrintableDocumentType, int>();

        /// <summary>
        /// The stored document of that id and type, or null.
        /// </summary>
        public T Get<T>(Guid id) where T : class
        {
            object document;
            return _documents.TryGetValue(id, out document) ? document as T : null;
        }

        public List<T> All<T>() where T : class
        {
            return _documents.Values.OfType<T>().ToList();
        }

        private void Put(Guid id, object document)
        {
            _documents[id] = document;
        }

        FieldAcquisitionDocument IFieldAcquisitionDocumentRepository.GetById(Guid id) => Get<FieldAcquisitionDocument>(id);
        void IFieldAcquisitionDocumentCommandHandlerData.Save(FieldAcquisitionDocument document) => Put(document.Id, document);

        HubAcquisitionDocument IHubAcquisitionDocumentRepository.GetById(Guid id) => Get<HubAcquisitionDocument>(id);
        void IHubAcquisitionDocumentCommandHandlerData.Save(HubAcquisitionDocument document) => Put(document.Id, document);

        void IGateInspectionRepository.Save(GateInspectionDocument document) => Put(document.Id, document);

        GateInspectionDocument IGateInspectionRepository.GetFromHubAcquisitionDocument(DocumentRef hubAcquisitionDocument)
        {
            return All<GateInspectionDocument>().FirstOrDefault(g => g.GeneratedHubAcquisitionDocument.Id == hubAcquisitionDocument.Id);
        }

        InspectionWorkflowDocument IInspectionWeighingWorkflowDocumentRepository.GetById(Guid id) => Get<InspectionWorkflowDocument>(id);
        void IInspectionWeighingWorkflowDocumentCommandHandlerData.Save(FieldInspectionWeighingWorkflowDocument document) => Put(document.Id, document);
        void IInspectionWeighingWorkflowDocumentCommandHandlerData.Save(WeighbridgeInspectionWeighingWorkflowDocument document) => Put(document.Id, document);
        void IInspectionWeighingWorkflowDocumentCommandHandlerData.Save(BatchInspectionWeighingWorkflowDocument document) => Put(document.Id, document);
        void IInspectionWeighingWorkflowDocumentCommandHandlerData.Save(FlatbedInspectionWeighingWorkflowDocument document) => Put(document.Id, document);

        ReceptionGradingDocument IReceptionGradingDocumentRepository.GetById(Guid id) => Get<ReceptionGradingDocument>(id);
        void IReceptionGradingDocumentCommandHandlerData.Save(ReceptionGradingDocument document) => Put(document.Id, document);

        CommodityReleaseDocument IReleaseDocumentRepository.GetById(Guid id) => Get<CommodityReleaseDocument>(id);
        void IReleaseDocumentCommandHandlerData.Save(CommodityReleaseDocument document) => Put(document.Id, document);

        CommodityTransferDocument ITransferDocumentRepository.GetById(Guid id) => Get<CommodityTransferDocument>(id);
        void ITransferDocumentCommandHandlerData.Save(CommodityTransferDocument document) => Put(document.Id, document);

        VehicleLoadingDocument IVehicleLoadingDocumentRepository.GetById(Guid id) => Get<VehicleLoadingDocument>(id);
        void IVehicleLoadingDocumentCommandHandlerData.Save(VehicleLoadingDocument document) => Put(document.Id, document);

        VehicleManifest IVehicleManifestRepository.GetById(Guid id) => Get<VehicleManifest>(id);
        void IVehicleManifestCommandHandlerData.Save(VehicleManifest document) => Put(document.Id, document);

        /// <summary>
        /// Zero when the id is not a manifest's, which CommodityInventoryWorkflow reads as "no
        /// manifest weight".
        /// </summary>
        decimal IVehicleManifestRepository.GetManifestWeightById(Guid id)
        {
            var manifest = Get<VehicleManifest>(id);
            return manifest == null ? decimal.Zero : manifest.ManifestWeight.Value;
        }

        VehicleUnloadingDocument IVehicleUnloadingDocumentRepository.GetById(Guid id) => Get<VehicleUnloadingDocument>(id);
        void IVehicleUnloadingDocumentCommandHandlerData.Save(VehicleUnloadingDocument document) => Put(document.Id, document);

        AllocateInventoryToWarehouseReceiptDocument IAllocateInventoryToWarehouseReceiptRepository.GetById(Guid id) => Get<AllocateInventoryToWarehouseReceiptDocument>(id);
        void IAllocateInventoryToWarehouseReceiptCommandHandlerData.Save(AllocateInventoryToWarehouseReceiptDocument document) => Put(document.Id, document);

        DeallocateInventoryFromWareHouseReceiptDocument IDeallocateInventoryFromWarehouseReceiptRepository.GetById(Guid id) => Get<DeallocateInventoryFromWareHouseReceiptDocument>(id);
        void IDeallocateInventoryFromWarehouseReceiptCommandHandlerData.Save(DeallocateInventoryFromWareHouseReceiptDocument document) => Put(document.Id, document);

        /// <summary>
        /// A numbered pattern per printable type; the workflows put the hub or vehicle into {0}.
        /// </summary>
        string IPrintableDocumentReferenceRepository.GetNextPrintableDocumentReference(DocumentRef documentRef, PrintableDocumentType printableDocumentType)
        {
            int last;
            _references.TryGetValue(printableDocumentType, out last);
            _references[printableDocumentType] = last + 1;
            return printableDocumentType + "-{0}-" + (last + 1);
        }

        // Not called by Solnoto.Core.
        Task<Dictionary<Guid, decimal>> IFieldAcquisitionDocumentRepository.GetAll(Guid clerkId) => throw new NotSupportedException();
        void IFieldAcquisitionDocumentCommandHandlerData.SaveOnce(FieldAcquisitionDocument document) => throw new NotSupportedException();
        int IHubAcquisitionDocumentRepository.GetCount() => throw new NotSupportedException();
        List<HubAcquisitionDocument> IHubAcquisitionDocumentRepository.GetAll() => throw new NotSupportedException();
        GateInspectionDocument IGateInspectionRepository.GetById(Guid id) => throw new NotSupportedException();
        List<GateInspectionDocument> IGateInspectionRepository.GetAll() => throw new NotSupportedException();
        List<InspectionWorkflowDocument> IInspectionWeighingWorkflowDocumentRepository.GetByParentId(DocumentRef documentRef) => throw new NotSupportedException();
        List<ReceptionGradingDocument> IReceptionGradingDocumentRepository.GetAll() => throw new NotSupportedException();
        int IReceptionGradingDocumentRepository.GetItemCount() => throw new NotSupportedException();
        List<ReceptionGradingDocument> IReceptionGradingDocumentRepository.GetAllPaged(int take, int skip) => throw new NotSupportedException();
        List<ReceptionGradingDocument> IReceptionGradingDocumentRepository.GetAllForParentDocument(DocumentRef getDocumentRef) => throw new NotSupportedException();
        List<CommodityReleaseDocument> IReleaseDocumentRepository.GetAll() => throw new NotSupportedException();
        List<CommodityTransferDocument> ITransferDocumentRepository.GetAll() => throw new NotSupportedException();
        List<VehicleLoadingDocument> IVehicleLoadingDocumentRepository.GetByTransporter(TransporterRef transporter) => throw new NotSupportedException();
        List<IGrouping<TransporterRef, VehicleLoadingDocument>> IVehicleLoadingDocumentRepository.GetAll() => throw new NotSupportedException();
        void IVehicleLoadingDocumentCommandHandlerData.SaveOnce(VehicleLoadingDocument document) => throw new NotSupportedException();
        List<VehicleManifest> IVehicleManifestRepository.GetAll() => throw new NotSupportedException();
        int IVehicleManifestRepository.GeCount(VehicleManifestStatus status) => throw new NotSupportedException();
        List<Guid> IVehicleManifestRepository.GetVehicleManifestIds() => throw new NotSupportedException();
        List<VehicleManifest> IVehicleManifestRepository.GetAllPaged(VehicleManifestStatus status, int skip, int take) => throw new NotSupportedException();
        void IVehicleManifestCommandHandlerData.SaveOnce(VehicleManifest document) => throw new NotSupportedException();
        void IVehicleManifestCommandHandlerData.SetAsConfirmed(Guid id) => throw new NotSupportedException();
        bool IVehicleManifestCommandHandlerData.Exists(Guid id) => throw new NotSupportedException();
        VehicleManifest IVehicleManifestCommandHandlerData.GetStrippedManifestById(Guid id) => throw new NotSupportedException();
        List<VehicleUnloadingDocument> IVehicleUnloadingDocumentRepository.GetByTransporter(TransporterRef transporterRef) => throw new NotSupportedException();
        AllocateInventoryToWarehouseReceiptDocument IAllocateInventoryToWarehouseReceiptRepository.GetByWarehouseReceiptId(Guid warehouseReceiptId) => throw new NotSupportedException();
        List<AllocateInventoryToWarehouseReceiptDocument> IAllocateInventoryToWarehouseReceiptRepository.GetAll() => throw new NotSupportedException();
        DeallocateInventoryFromWareHouseReceiptDocument IDeallocateInventoryFromWarehouseReceiptRepository.GetByWarehouseReceiptId(Guid warehouseReceiptId) => throw new NotSupportedException();
        List<DeallocateInventoryFromWareHouseReceiptDocument> IDeallocateInventoryFromWarehouseReceiptRepository.GetAll() => throw new NotSupportedException();
        string IPrintableDocumentReferenceRepository.GetCurrentPrintableDocumentReference(DocumentRef documentRef, PrintableDocumentType printableDocumentType) => throw new NotSupportedException();
    }
}
