/*
 * Turns mobile vehicle loading and unloading records into server workflow documents and keeps a
 * vehicle manifest per transporter in step with them. Loading builds a server vehicle loading
 * document from field acquisition documents and submits it. It then either starts a new manifest
 * or adds a loading batch to the manifest held by an existing LoadDispatchTracker for that
 * vehicle. Each load is also recorded as a VehicleLoadSummary. DispatchManifest later takes a
 * tracker, applies any pending unloadings, confirms the manifest and deletes the summaries and the
 * tracker, so a loading must have created a tracker before dispatch can run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.ReferenceGeneretor;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Mobile.Core.GPS;
using Garrafen.Mobile.Envelopes;
using Garrafen.Mobile.MasterData.Repositories;
using Garrafen.Mobile.Services;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Repository.Master.CommodityRepositories;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Workflow;
using Solnoto.Core.Workflow.VehicleLoad;
using Solnoto.Core.Workflow.VehicleUnloading;
using Solnoto.Core.Workflow.WorkflowShared;
using Newtonsoft.Json;

namespace Garrafen.Core.VehicleLoadingUnloading
{
    /// <summary>
    /// Holds no per-call state of its own: every method works through the injected repositories and
    /// workflows, and the dispatch trackers and load summaries in the VehicleLoadSummaryRepository
    /// carry the state between a loading and a later dispatch.
    /// </summary>
    public class VehicleProcessingHelper : IVehicleProcessingHelper
    {
        /// <summary>
        /// Workflows build and submit server documents; the mobile repositories and Database hold
        /// the device-side copies that are saved next to them.
        /// </summary>
        private IVehicleUnloadingDocumentWorkflow _vehicleUnloadingWorkflow;
        private GpsCoordinatesRepository _gpsCoordinatesRepository;
        private IMobileCommandEnvelopeRepository _localCommandEnvelopeRepository;
        private IMobileVehicleLoadingDocumentRepository _vehicleLoadingRepository;
        private IVehicleLoadingDocumentWorkflow _vehicleLoadingDocumentWorkflow;
        private ReferenceGenerationService _referenceGenerator;
        private IMobileFieldAcquisitionDocumentRepository _fieldAcquisitionDocumentRepository;
        private ITransporterRepository _transporterRepository;
        private IVehicleManifestRepository _vehicleManifestRepository;
        private IVehicleManifestDocumentWorkflow _manifestDocumentWorkflow;
        private ICommodityGradeRepository _gradeRepository;
        private ICommodityRepository _commodityRepository;
        private IPurchasingClerkRepository _purchasingClerkRepository;
        private Database _database;
        private VehicleLoadSummaryRepository _vehicleSummaryRepository;

        /// <summary>
        /// Stores each dependency as given, with no null checks, so a missing dependency only fails
        /// when a method first uses it.
        /// </summary>
        public VehicleProcessingHelper(IVehicleUnloadingDocumentWorkflow vehicleUnloadingWorkflow,
            GpsCoordinatesRepository gpsCoordinatesRepository,
            IMobileCommandEnvelopeRepository localCommandEnvelopeRepository,
            IMobileVehicleLoadingDocumentRepository vehicleLoadingRepository, IVehicleLoadingDocumentWorkflow vehicleLoadingDocumentWorkflow,
            ReferenceGenerationService referenceGenerator,
            IMobileFieldAcquisitionDocumentRepository fieldAcquisitionDocumentRepository,
            ITransporterRepository transporterRepository,
            IVehicleManifestRepository vehicleManifestRepository,
            IVehicleManifestDocumentWorkflow manifestDocumentWorkflow, IPurchasingClerkRepository purchasingClerkRepository, Database database, ICommodityGradeRepository gradeRepository, ICommodityRepository commodityRepository, VehicleLoadSummaryRepository vehicleLoadSummaryRepository)
        {
            _vehicleUnloadingWorkflow = vehicleUnloadingWorkflow;
            _gpsCoordinatesRepository = gpsCoordinatesRepository;
            _localCommandEnvelopeRepository = localCommandEnvelopeRepository;
            _vehicleLoadingRepository = vehicleLoadingRepository;
            _vehicleLoadingDocumentWorkflow = vehicleLoadingDocumentWorkflow;
            _referenceGenerator = referenceGenerator;
            _fieldAcquisitionDocumentRepository = fieldAcquisitionDocumentRepository;
            _transporterRepository = transporterRepository;
            _vehicleManifestRepository = vehicleManifestRepository;
            _manifestDocumentWorkflow = manifestDocumentWorkflow;
            _purchasingClerkRepository = purchasingClerkRepository;
            _database = database;
            _gradeRepository = gradeRepository;
            _commodityRepository = commodityRepository;

            _vehicleSummaryRepository = vehicleLoadSummaryRepository;

        }

        /// <summary>
        /// Creates, fills, confirms and submits one unloading document, records it on the manifest,
        /// and saves the serialized manifest locally. The result tuple is (success, updated mobile
        /// manifest, unloading reference, exception).
        /// </summary>
        public Tuple<bool, MobileVehicleManifest, string, Exception> GenerateVehicleUnloading(VehicleUnloadingTransferType transferType, decimal transfarWeight, MobileVehicleManifest mobileVehicleManifest, MobilePurchasingClerk clerk, MobileUser User, string comment)
        {
            // Assigned only as the last step of the try block, so a failed call always returns
            // null here; the reference may still be set if the failure came after it was
            // generated.
            MobileVehicleManifest mannifest = null;
            string vehicleUnloadingdocumentId = "";

            try
            {
                VehicleUnloadingDocument unloadingDocument = null;
                VehicleManifest vehicleManifest = mobileVehicleManifest.VehicleManifest;
                // The unloading reference comes from the VehicleUnloading sequence keyed on the
                // clerk's cost centre code, and it is also the id returned to the caller.
                var reference = _referenceGenerator.GetNextReference(clerk.CostCentreCode, SequenceName.VehicleUnloading);
                vehicleUnloadingdocumentId = reference;
                Transporter transporter = _transporterRepository.GetById(vehicleManifest.Transporter.Id, false) as Transporter;
                // Latitude and longitude each come from their own GetCoordinates call, and they
                // are the device's current position, not the manifest's.
                double lat = _gpsCoordinatesRepository.GetCoordinates().Latitude;
                double lon = _gpsCoordinatesRepository.GetCoordinates().Longitude;
                DocumentWorkflowOriginationInfo workflowInfo = new DocumentWorkflowOriginationInfo()
                {
                    User = User,
                    Route = vehicleManifest.DocumentIssuerRoute,
                    CostCentre = clerk
                };
                // Stays 0 unless the transfer is ForSale and the comment parses as a decimal.
                decimal DefaultGpsThreshold = 0;
                switch (transferType)
                {

                    // For sales the free-text comment doubles as the threshold value: a comment of
                    // "2.5" passes 2.5, while "damaged" fails TryParse and leaves 0. The comment
                    // is passed on unchanged as well.
                    case VehicleUnloadingTransferType.ForSale:
                        unloadingDocument = _vehicleUnloadingWorkflow.CreateForSale(workflowInfo,
                            reference, transporter, clerk, lon, lat);
                        decimal.TryParse(comment, out DefaultGpsThreshold);
                        break;
                    case VehicleUnloadingTransferType.ToOtherHub:
                        unloadingDocument = _vehicleUnloadingWorkflow.CreateForOtherHub(workflowInfo,
                           reference, transporter, clerk, lon, lat);
                        break;
                    case VehicleUnloadingTransferType.ToOtherVehicle:
                        unloadingDocument = _vehicleUnloadingWorkflow.CreateForOtherVehicle(workflowInfo,
                            reference, transporter, clerk, lon, lat);
                        break;
                }

                // Unlike the origination info above, this info carries no route and is used for
                // every later step on both the unloading document and the manifest.
                var docInfo = new DocumentWorkflowInfo { User = User, CostCentre = clerk };

                // The grade comes from the mobile manifest's CommodityGradeId, and the unloaded
                // weight is always taken as kilos.
                CommodityGrade grade = _gradeRepository.GetById(mobileVehicleManifest.CommodityGradeId, false);
                var unloadedWeight = new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, transfarWeight);
                // Details, Confirm and SubmitChanges run in this order, so the unloading document
                // is confirmed and submitted before the manifest refers to it.
                _vehicleUnloadingWorkflow.AddVehicleUnloadingDetails(unloadingDocument, docInfo, unloadedWeight,
                    grade.GetCommodityGradeRef(), DefaultGpsThreshold, comment);
                _vehicleUnloadingWorkflow.Confirm(unloadingDocument, docInfo);
                _vehicleUnloadingWorkflow.SubmitChanges(unloadingDocument);

                // The manifest workflow returns the manifest with the unloading attached, and that
                // returned instance is the one submitted and then serialized.
                VehicleManifest serverManifest = _manifestDocumentWorkflow.CreateUnLoadingDetailsWorkflow(docInfo,
                    vehicleManifest, unloadingDocument);
                _manifestDocumentWorkflow.SubmitChanges(serverManifest);

                // The mobile wrapper is updated in place, and only its JSON changes; the status
                // and other columns keep their old values.
                MobileVehicleManifest updatedManifest = UpdateMobileVehicleManifest(serverManifest,
                            mobileVehicleManifest);
                _vehicleManifestRepository.Save(_database, updatedManifest);
                mannifest = updatedManifest;
            }
            catch (Exception ex)
            {
                // Every exception is caught and returned instead of thrown, so callers must check
                // the first item.
                return new Tuple<bool, MobileVehicleManifest, string, Exception>(false, mannifest,
                    vehicleUnloadingdocumentId, ex);


            }
            // On success the exception slot is null and the manifest is the saved wrapper.
            return new Tuple<bool, MobileVehicleManifest, string, Exception>(true, mannifest,
                vehicleUnloadingdocumentId, null);
        }

        #region vehicleProcessingMethodsqu


        /// <summary>
        /// Replaces only SerializedVehicleManifest and returns the same instance it was given.
        /// </summary>
        public MobileVehicleManifest UpdateMobileVehicleManifest(VehicleManifest vehicleManifest,
            MobileVehicleManifest mobileVehicleManifest)
        {


            mobileVehicleManifest.SerializedVehicleManifest = JsonConvert.SerializeObject(vehicleManifest);

            return mobileVehicleManifest;
        }

        /// <summary>
        /// Wraps a server manifest for local storage under the same Id, with created and
        /// last-updated dates both set to the manifest's DocumentDate and the entity marked Active.
        /// Commodity fields are left for callers to fill.
        /// </summary>
        public MobileVehicleManifest GenerateMobileVehicleManifest(VehicleManifest vehicleManifest)
        {
            MobileVehicleManifest mobileVehicleManifest = new MobileVehicleManifest(vehicleManifest.Id);
            mobileVehicleManifest.SerializedVehicleManifest = JsonConvert.SerializeObject(vehicleManifest);
            mobileVehicleManifest.DateCreated = vehicleManifest.DocumentDate;
            mobileVehicleManifest._SetStatus(EntityStatus.Active);
            mobileVehicleManifest.DateLastUpdated = vehicleManifest.DocumentDate;
            mobileVehicleManifest.DocumentStatus = vehicleManifest.Status;
            mobileVehicleManifest.TransporterId = vehicleManifest.Transporter.Id;
            return mobileVehicleManifest;
        }

        /// <summary>
        /// Reads the locally stored wrapper for a manifest id from the injected database.
        /// </summary>
        public MobileVehicleManifest GetParentMobileVehicleManifest(Guid vehicleManifestId)
        {
            return _vehicleManifestRepository.GetMobileVehicleManifest(_database, vehicleManifestId);
        }

        /// <summary>
        /// Despite the name, callers treat an empty list as "start a new manifest" and a non-empty
        /// one as "add to the first tracker's manifest".
        /// </summary>
        public List<LoadDispatchTracker> NeedNewManifest(Guid transporterId)
        {
            return _vehicleSummaryRepository.GetAllDispatchTrackersByVehicle(transporterId);

        }

        /// <summary>
        /// Builds a manifest for the loading document's transporter and adds the loading as its
        /// first batch. The manifest is returned without SubmitChanges or a local save.
        /// </summary>
        public VehicleManifest GenerateNewVehicleManifest(VehicleLoadingDocument loadingdocument, MobileVehicleLoadingDocument document, MobileUser user)
        {
            var transporter = _transporterRepository.GetById(loadingdocument.Transporter.Id, false) as Transporter;
            // The clerk is looked up from the user id, and the manifest is issued against that
            // clerk's parent cost centre.
            PurchasingClerk clerk = _purchasingClerkRepository.GetByUserId(_database, user.Id);
            var parentCostCentre = clerk.ParentCostCentre;
            var wfInfo = new DocumentWorkflowOriginationInfo() { CostCentre = clerk, User = user, Route = loadingdocument.Route };
            DocumentWorkflowInfo info = new DocumentWorkflowInfo { User = user, CostCentre = clerk };
            var vehicleReg = transporter.VehicleRegistrationNo;
            // Manifest references use the VehicleManifest sequence keyed on the vehicle
            // registration, not on a cost centre code.
            var refference = _referenceGenerator.GetNextReference(vehicleReg, SequenceName.VehicleManifest);
            var vehicleManifest = _manifestDocumentWorkflow.CreateForTranporter(wfInfo, transporter, parentCostCentre,
                refference, _gpsCoordinatesRepository.GetCoordinates().Longitude,
     _gpsCoordinatesRepository.GetCoordinates().Latitude);
            // CreateLoadingBatchWorkflow returns the updated manifest, so the variable is
            // reassigned and not reused as is.
            vehicleManifest = _manifestDocumentWorkflow.CreateLoadingBatchWorkflow(info, vehicleManifest, loadingdocument);
            return vehicleManifest;
        }

        /// <summary>
        /// Saves a new local wrapper for the manifest, filled with the loading document's commodity
        /// name, grade name and grade id.
        /// </summary>
        public void SaveMobileVehicleManifest(MobileVehicleLoadingDocument document, VehicleManifest vehicleManifest)
        {
            var mobileVehicleManifest = GenerateMobileVehicleManifest(vehicleManifest);
            mobileVehicleManifest.CommodityName = document.Commodity.Name;
            mobileVehicleManifest.CommodityGrade = document.CommodityGrade.Name;
            mobileVehicleManifest.CommodityGradeId = document.CommodityGardeId;
            mobileVehicleManifest.DocumentStatus = vehicleManifest.Status;
            mobileVehicleManifest.TransporterId = vehicleManifest.Transporter.Id;
            _vehicleManifestRepository.Save(_database, mobileVehicleManifest);

        }
        #endregion

        /// <summary>
        /// Resolves the server field acquisition documents for the given mobile entries. The second
        /// tuple item is always null.
        /// </summary>
        private Tuple<List<FieldAcquisitionDocument>, List<MobileCommandEnvelope>> CreateFieldAquisitionDocsFromMobileTransanctionEntrires(List<FieldAquistionDetails> acquisitions, string driverName, Database database)
        {
            // Only the first distinct server document id is kept (Guid.Empty for an empty list).
            // With server ids A, A, B, every lookup below matches A only.
            Guid serverFieldAcquisitionDocumentIds = acquisitions.Select(i => i.ServerFieldAcquisitionDocumentId).Distinct().ToList().FirstOrDefault();
            List<Guid> attomicIds = acquisitions.Select(d => d.AcquisiionAttomicId).Distinct().ToList();
            List<FieldAcquisitionDocument> serverFieldAcquisitionDocumentList = new List<FieldAcquisitionDocument>();

            // One lookup per distinct atomic id; if no detail has the matching id, FirstOrDefault
            // adds null to the list.
            attomicIds.ForEach(id =>
            {
                var mobileFdoc =
                    _fieldAcquisitionDocumentRepository.GetServerDocDetails(database, id)
                        .FirstOrDefault(d => d.Id == serverFieldAcquisitionDocumentIds);
                serverFieldAcquisitionDocumentList.Add(mobileFdoc);
            });
            // The list holds one entry per distinct atomic id, in first-seen order.
            return new Tuple<List<FieldAcquisitionDocument>, List<MobileCommandEnvelope>>(serverFieldAcquisitionDocumentList, null);

        }

        /// <summary>
        /// Full loading path: server field acquisition documents, reference and commodity data on
        /// the mobile document, server loading document submitted, manifest created or extended,
        /// and a VehicleLoadSummary saved. Returns the server loading document with the field
        /// acquisition documents it was built from.
        /// </summary>
        public Tuple<VehicleLoadingDocument, List<FieldAcquisitionDocument>> GenerateVehicleLoading(List<FieldAquistionDetails> acquisitions, MobileVehicleLoadingDocument document, string driverName, Database database)
        {
            var longtitude = _gpsCoordinatesRepository.GetCoordinates().Longitude;
            var latitude = _gpsCoordinatesRepository.GetCoordinates().Latitude;
            // These resolved documents are both passed to the server loading document and returned
            // to the caller.
            var fieldAcquisitionDetails =
                CreateFieldAquisitionDocsFromMobileTransanctionEntrires(acquisitions, driverName, database);

            document.Longitude = longtitude;
            document.Latitude = latitude;

            //Generate Server Document VehiclLoadingDocument
            var documentRefernce = _referenceGenerator.GetNextReference(document.PurchasingClerk.CostCentreCode, SequenceName.VehicleLoading);
            document.DocumentReference = documentRefernce;
            document.Status = EntityStatus.Active;
            document._SetStatus(EntityStatus.Active);
            // Both timestamps are UTC plus a fixed three hours, so the stored time is not the
            // device's local clock.
            document.DateLastUpdated = DateTime.UtcNow.AddHours(3);
            document.DateCreated = DateTime.UtcNow.AddHours(3);
            // The acquisitions list must hold at least one entry: the first one's commodity and
            // grade are applied to the whole loading document.
            var detail = acquisitions.FirstOrDefault();
            var gradeRef = _gradeRepository.GetById(detail.CommodityGradeId, false);
            var commodityRef = _commodityRepository.GetById(detail.CommodityId, false);
            // The repository results are cast to their mobile types, so they must be
            // MobileCommodity and MobileCommodityGrade instances or the cast throws.
            document.Commodity = (MobileCommodity)commodityRef;
            document.CommodityId = commodityRef.Id;
            document.CommodityGardeId = gradeRef.Id;
            document.CommodityGrade = (MobileCommodityGrade)gradeRef;
            // The server document is generated from the mobile document through the workflow and
            // submitted before any manifest work, so a later manifest failure leaves it submitted.
            VehicleLoadingDocument serverVehicleLoading = document.GenerateServerVehicleLoadingDocument(
                                        document, _vehicleLoadingDocumentWorkflow, fieldAcquisitionDetails.Item1);
            _vehicleLoadingDocumentWorkflow.SubmitChanges(serverVehicleLoading);
            //Generate Server Document vehicle manifest
            var transporter = _transporterRepository.GetById(document.Transporter.Id, false) as Transporter;

            //Check if there exist a pending manifest then create loadingbatch and add to existing Vehiclemanifest 

            var canUseExisting = NeedNewManifest(serverVehicleLoading.Transporter.Id);

            var info = new DocumentWorkflowInfo { User = document.User, CostCentre = document.PurchasingClerk };

            // The mobile route is cast to Route to get its master data reference, so
            // document.Route must be a Route.
            var wInfo = new DocumentWorkflowOriginationInfo { CostCentre = document.PurchasingClerk, User = document.User, Route = ((Route)document.Route).GetMasterDataRef() };
            // No tracker for this vehicle means no open manifest: a new manifest and tracker are
            // made. Otherwise the batch goes onto the first tracker's manifest.
            if (!canUseExisting.Any())
            {

                // The tracked weight is the sum of the acquisitions' NetWeight; entries of 120.5
                // and 80 start the tracker at 200.5.
                GenerateVehicleManifest(serverVehicleLoading, wInfo, info, transporter, document.PurchasingClerk, acquisitions.Sum(d => d.NetWeight));

            }
            else
            {
                // The same summed weight is added to the weight the tracker already holds.
                AddLoadingBatchToVehicleManifest(canUseExisting.FirstOrDefault(), serverVehicleLoading, info, acquisitions.Sum(d => d.NetWeight));

            }

            //Update record on the VehicleLoadSummary

            var vSummary = new VehicleLoadSummary()
            {
                CommdityGradeId = document.CommodityGardeId,
                CommdityId = document.CommodityId,
                Id = Guid.NewGuid(),
                VehicleId = document.TransporterId,
                VehicleLoadStatus = VehicleLoadStatus.Loaded,
                VehicleLaodingDocumentId = document.ServerVehicleLoadingDocumentId,
                RouteId = document.RouteId,
                DateCreated = document.DateCreated
            };
            // VehicleLoadingContent is set before the mobile document is serialized, so the
            // summary's JSON includes the server loading document.
            document.VehicleLoadingContent = JsonConvert.SerializeObject(serverVehicleLoading);
            vSummary.VehicleLaodingDocumentContent = JsonConvert.SerializeObject(document);
            // Each loading adds a new summary with a fresh Id and Loaded status; DispatchManifest
            // deletes these summaries later.
            _vehicleSummaryRepository.Save(vSummary);


            Tuple<VehicleLoadingDocument, List<FieldAcquisitionDocument>> resut = new Tuple<VehicleLoadingDocument, List<FieldAcquisitionDocument>>(serverVehicleLoading, fieldAcquisitionDetails.Item1);


            return resut;
        }

        /// <summary>
        /// Adds a loading batch to a tracked manifest, carries the manifest's create command
        /// forward, adds the batch weight and saves the tracker with the updated manifest JSON.
        /// </summary>
        private void AddLoadingBatchToVehicleManifest(LoadDispatchTracker dispatchTracker, VehicleLoadingDocument loadingDocument, DocumentWorkflowInfo docInfo, decimal batchWeight)
        {

            var vehicleManifest = _manifestDocumentWorkflow.CreateLoadingBatchWorkflow(docInfo, dispatchTracker.VehicleManifest, loadingDocument);

            var createCommand = dispatchTracker.CreateCommand;
            // The stored create command is given the order just before the last executed one and
            // put first in the list; a last order of 7 gives the create command 6.
            createCommand.DocumentCommandExecutionOrder = vehicleManifest.LastDocumentCommandExecutedOrder - 1;
            vehicleManifest.CommandsToExecute.Insert(0, createCommand);
            // Weight accumulates across loadings: a tracker at 350 with a batch of 150 becomes
            // 500.
            dispatchTracker.CurrentNetWeight = dispatchTracker.CurrentNetWeight + batchWeight;
            dispatchTracker.VehicleRegistrationNo = loadingDocument.Transporter.VehicleRegistrationNo;
            _manifestDocumentWorkflow.SubmitChanges(vehicleManifest);
            // The manifest is serialized after SubmitChanges, so the tracker stores the manifest
            // as it stands after submission.
            dispatchTracker.ManifestContent = JsonConvert.SerializeObject(vehicleManifest);
            _vehicleSummaryRepository.AddDispatchTracker(dispatchTracker);
        }

        /// <summary>
        /// Starts a new manifest for the transporter with the loading as its first batch, submits
        /// it, and records a new tracker holding the manifest, its create command and the starting
        /// net weight.
        /// </summary>
        private void GenerateVehicleManifest(VehicleLoadingDocument loadingDocument, DocumentWorkflowOriginationInfo docInfo, DocumentWorkflowInfo workflowInfow, Transporter transporter, PurchasingClerk clerk, decimal netLoadeWeight)
        {
            // The reference is keyed on the vehicle registration, the same sequence as
            // GenerateNewVehicleManifest.
            var refference = _referenceGenerator.GetNextReference(transporter.VehicleRegistrationNo, SequenceName.VehicleManifest);
            VehicleManifest vehicleManifest = _manifestDocumentWorkflow.CreateForTranporter(docInfo, transporter, clerk.ParentCostCentre, refference,
                _gpsCoordinatesRepository.GetCoordinates().Longitude,
                _gpsCoordinatesRepository.GetCoordinates().Latitude);

            // The CreateVehicleManifestII command is taken before the batch is added and kept in
            // the tracker. Later batches and dispatch add it back in front of the manifest's
            // commands. If none is found, null is serialized.
            Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Command command = vehicleManifest.CommandsToExecute.FirstOrDefault(c => c.CommandType == CommandType.CreateVehicleManifestII);


            //Create Batch workflow
            vehicleManifest = _manifestDocumentWorkflow.CreateLoadingBatchWorkflow(workflowInfow, vehicleManifest, loadingDocument);

            _manifestDocumentWorkflow.SubmitChanges(vehicleManifest);

            // Unlike the loading document dates, DateCreated here uses the local clock.
            var loadingDispatchTracker = new LoadDispatchTracker()
            {
                Id = Guid.NewGuid(),
                ManifestContent = JsonConvert.SerializeObject(vehicleManifest),
                VehicleId = transporter.Id,
                DateCreated = DateTime.Now,
                CurrentNetWeight = netLoadeWeight,
                CreateCommandContent = JsonConvert.SerializeObject(command),
                CommodityGradeId = loadingDocument.Grade().CommodityGradeId,
                VehicleRegistrationNo = loadingDocument.Transporter.VehicleRegistrationNo
            };

            _vehicleSummaryRepository.AddDispatchTracker(loadingDispatchTracker);

        }

        /// <summary>
        /// Flattens loading documents into one LoadingSummary per line item of each container
        /// batch, taking centre, clerk, transporter and route names from the server loading
        /// document.
        /// </summary>
        public List<LoadingSummary> GenerateDispatchSummary(List<MobileVehicleLoadingDocument> loadingdocuments)
        {
            var dispatchList = new List<LoadingSummary>();
            loadingdocuments.ForEach((document) =>
            {
                // The mobile documents' coordinates are overwritten with the current position as a
                // side effect; the summaries do not use them.
                document.Longitude = _gpsCoordinatesRepository.GetCoordinates().Longitude;
                document.Latitude = _gpsCoordinatesRepository.GetCoordinates().Latitude;
                VehicleLoadingDocument serverVehicleLoading = document.VehicleLoadingDocument;

                // Every commodity batch is cast to ContainerBatch, so a batch of another type
                // throws here.
                var batches = serverVehicleLoading.CommodityBatches.Select(i => (ContainerBatch)i).ToList();

                // Two containers with 3 and 1 line items give 4 rows. Each row has its line item's
                // gross weight, and the container's tare is repeated on every row of that
                // container.
                batches.ForEach(p => p.LineItems.ForEach(i =>
                {
                    var item = new LoadingSummary
                    {
                        Totalweight = i.GrossWeight.Value,
                        Tare = p.TareWeight,
                        Id = document.Id,
                        ContainerNo = p.ContainerInfo.ContainerNo,
                        CenterName = serverVehicleLoading.Centre.Name,
                        PurchasingClerk = serverVehicleLoading.DocumentIssuerCostCentre.CostCentreName,
                        TimeStamp = DateTime.Now,
                        TransporterRegistrationNumber = serverVehicleLoading.Transporter.VehicleRegistrationNo,
                        TransactionNumber = serverVehicleLoading.DocumentReference,
                        TransporterId = serverVehicleLoading.Transporter.Id,
                        CentreId = serverVehicleLoading.Centre.Id,
                        RouteId = serverVehicleLoading.Route.Id,
                        RouteName = serverVehicleLoading.Route.Name
                    };
                    dispatchList.Add(item);
                }

                 )
                 );
            });
            return dispatchList;
        }

        /// <summary>
        /// Adds a loading document as a batch to the transporter's local manifest in New status,
        /// submits it and saves a fresh wrapper with the document's commodity details.
        /// </summary>
        public void AddVehicleLoadingDocumentToExistingVm(MobileVehicleLoadingDocument document, VehicleLoadingDocument vehicleLoadingDocument, string driverName, Database db)
        {
            var transporter = new TransporterRef(document.TransporterId, document.Transporter.VehicleRegistrationNo);
            // Single requires exactly one New manifest for the transporter; none or several
            // throws.
            var loadedTransporter =
                _vehicleManifestRepository.GetByTransporter(db, transporter.Id).Single(manifest => manifest.DocumentStatus == VehicleManifestStatus.New);

            DocumentWorkflowInfo workflowInfo = new DocumentWorkflowInfo { User = document.User, CostCentre = document.PurchasingClerk };
            // The manifest is rebuilt from its stored JSON, not fetched from the server.
            var vModel = JsonConvert.DeserializeObject<VehicleManifest>(loadedTransporter.SerializedVehicleManifest);

            vModel = _manifestDocumentWorkflow.CreateLoadingBatchWorkflow(workflowInfo, vModel, vehicleLoadingDocument);
            _manifestDocumentWorkflow.SubmitChanges(vModel);
            var mobileVehicleManifest = GenerateMobileVehicleManifest(vModel);
            mobileVehicleManifest.CommodityName = document.Commodity.Name;
            mobileVehicleManifest.CommodityGrade = document.CommodityGrade.Name;
            mobileVehicleManifest.CommodityGradeId = document.CommodityGrade.Id;
            // The lookup above uses the db argument, while this save goes through the injected
            // _database.
            _vehicleManifestRepository.Save(_database, mobileVehicleManifest);


        }

        /// <summary>
        /// Closes out a tracked manifest. Each pending unloading becomes a confirmed, submitted
        /// unloading document recorded on the manifest. The manifest is then confirmed, its create
        /// command is put back in front, and it is submitted. The load summaries, unloading
        /// summaries and tracker are deleted, and the confirmed manifest is returned.
        /// </summary>
        public VehicleManifest DispatchManifest(LoadDispatchTracker vehicleManifest, CommodityGradeRef gradeRef, List<VehicleLoadSummary> vehicleLoadSummaries, List<UnloadingSummary> unloadings, MobileUser user, PurchasingClerk purchasingClerk)
        {
            // The transporter comes from the tracker's VehicleId.
            var transporter = _transporterRepository.GetById(vehicleManifest.VehicleId, false) as Transporter;
            DocumentWorkflowOriginationInfo docOrgInfo = new DocumentWorkflowOriginationInfo() { CostCentre = purchasingClerk, User = user, Route = vehicleManifest.VehicleManifest.DocumentIssuerRoute };
            DocumentWorkflowInfo documentInfo = new DocumentWorkflowInfo { User = user, CostCentre = purchasingClerk };
            // One copy of the tracked manifest takes the unloadings and is the one confirmed.
            var manifest = vehicleManifest.VehicleManifest;

            // With no unloadings the loop is skipped and the manifest goes straight to
            // confirmation.
            if (unloadings.Any())
            {
                unloadings.ForEach(summary =>
                {
                    VehicleUnloadingDocument unloadingDocument = null;
                    decimal DefaultGpsThreshold = 0;
                    switch (summary.TransferType)
                    {

                        case VehicleUnloadingTransferType.ForSale:
                            // Unloadings at dispatch use the manifest's stored coordinates, not
                            // the device's current position, and reuse each summary's existing
                            // DocRef rather than drawing a new reference.
                            unloadingDocument = _vehicleUnloadingWorkflow.CreateForSale(docOrgInfo,
                                summary.DocRef, transporter, purchasingClerk, vehicleManifest.VehicleManifest.Longitude, vehicleManifest.VehicleManifest.Lattitude);
                            // Same rule as GenerateVehicleUnloading: a numeric comment on a sale
                            // becomes the threshold, otherwise it stays 0.
                            decimal.TryParse(summary.Comment, out DefaultGpsThreshold);
                            break;
                        case VehicleUnloadingTransferType.ToOtherHub:
                            unloadingDocument = _vehicleUnloadingWorkflow.CreateForOtherHub(docOrgInfo,
                               summary.DocRef, transporter, purchasingClerk, vehicleManifest.VehicleManifest.Longitude, vehicleManifest.VehicleManifest.Lattitude);
                            break;
                        case VehicleUnloadingTransferType.ToOtherVehicle:
                            unloadingDocument = _vehicleUnloadingWorkflow.CreateForOtherVehicle(docOrgInfo,
                                summary.DocRef, transporter, purchasingClerk, vehicleManifest.VehicleManifest.Longitude, vehicleManifest.VehicleManifest.Lattitude);
                            break;
                    }

                    var unloadedWeight = new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, summary.UnloadedWeight);
                    // Each unloading is built with the single grade given for the whole dispatch.
                    unloadingDocument = _vehicleUnloadingWorkflow.AddVehicleUnloadingDetails(unloadingDocument,
                        documentInfo, unloadedWeight, gradeRef, DefaultGpsThreshold, summary.Comment);
                    _vehicleUnloadingWorkflow.Confirm(unloadingDocument, documentInfo);
                    _vehicleUnloadingWorkflow.SubmitChanges(unloadingDocument);

                    // Each iteration chains onto the previous result, so all unloadings end up on
                    // the one manifest that is confirmed below; it is submitted after each
                    // unloading.
                    manifest =
                        _manifestDocumentWorkflow.CreateUnLoadingDetailsWorkflow(documentInfo,
                            manifest,
                            unloadingDocument);
                    _manifestDocumentWorkflow.SubmitChanges(manifest);
                });
            }
            //save the manifest
            //append an add command to it
            var generateMobileVehicleManifest = GenerateMobileVehicleManifest(vehicleManifest.VehicleManifest);
            var updatedManifest = UpdateMobileVehicleManifest(vehicleManifest.VehicleManifest,
                        generateMobileVehicleManifest);
            // Confirm returns the manifest that is then given the create command and submitted.
            VehicleManifest tranporterManifest = _manifestDocumentWorkflow.Confirm(documentInfo, manifest);
            var createCommand = vehicleManifest.CreateCommand;
            // The create command from the tracker gets the order one before the last executed
            // order and goes first, as in AddLoadingBatchToVehicleManifest.
            createCommand.DocumentCommandExecutionOrder = tranporterManifest.LastDocumentCommandExecutedOrder - 1;
            tranporterManifest.CommandsToExecute.Insert(0, createCommand);
            _manifestDocumentWorkflow.SubmitChanges(tranporterManifest);

            // Cleanup runs only after the final SubmitChanges, so if anything above throws, the
            // summaries and tracker stay and dispatch can be retried.
            vehicleLoadSummaries.ForEach(_vehicleSummaryRepository.Delete);
            unloadings.ForEach(_vehicleSummaryRepository.Delete);
            _vehicleSummaryRepository.DeleteDispatchTracker(vehicleManifest);

            return tranporterManifest;
        }

        public void DispatchWithUnloadings()
        {

        }

        /// <summary>
        /// Marks each loading document as dispatched in the local repository by its id.
        /// </summary>
        public void UpdateLoadedDocuments(List<MobileVehicleLoadingDocument> loadingDocuments)
        {
            loadingDocuments.ForEach((mobileVehicleLoadingDocument) =>
            {
                _vehicleLoadingRepository.Dispatch(mobileVehicleLoadingDocument.Id);
            });
        }

        /// <summary>
        /// Same flow as GenerateVehicleLoading, but starting from server field acquisition
        /// documents the caller already has. Commodity and grade are not set here, so the values
        /// already on the document are used. The tracker weight is the sum of the mobile entries'
        /// NetWeight, and nothing is returned.
        /// </summary>
        public void PerFormAoutomaticLoading(List<FieldAcquisitionDocument> serverFieldAcquisitionDocuments, List<MobileAcquisitionTransactionEntry> mobileFAcquisitionTransactionEntries, MobileVehicleLoadingDocument document)
        {
            var longtitude = _gpsCoordinatesRepository.GetCoordinates().Longitude;
            var latitude = _gpsCoordinatesRepository.GetCoordinates().Latitude;
            var documentRefernce = _referenceGenerator.GetNextReference(document.PurchasingClerk.CostCentreCode, SequenceName.VehicleLoading);
            document.DocumentReference = documentRefernce;
            document.Status = EntityStatus.Active;
            document._SetStatus(EntityStatus.Active);
            // Timestamps use UTC plus three hours, as in GenerateVehicleLoading.
            document.DateLastUpdated = DateTime.UtcNow.AddHours(3);
            document.DateCreated = DateTime.UtcNow.AddHours(3);
            document.Longitude = longtitude;
            document.Latitude = latitude;
            // The server loading document is submitted before the manifest step, as in
            // GenerateVehicleLoading.
            VehicleLoadingDocument serverVehicleLoading = document.GenerateServerVehicleLoadingDocument(
                                        document, _vehicleLoadingDocumentWorkflow, serverFieldAcquisitionDocuments);
            _vehicleLoadingDocumentWorkflow.SubmitChanges(serverVehicleLoading);

            var transporter = _transporterRepository.GetById(document.Transporter.Id, false) as Transporter;

            //Check if there exist a pending manifest then create loadingbatch and add to existing Vehiclemanifest 

            var canUseExisting = NeedNewManifest(serverVehicleLoading.Transporter.Id);

            DocumentWorkflowInfo info = new DocumentWorkflowInfo { User = document.User, CostCentre = document.PurchasingClerk };

            var wInfo = new DocumentWorkflowOriginationInfo { CostCentre = document.PurchasingClerk, User = document.User, Route = ((Route)document.Route).GetMasterDataRef() };
            // An empty tracker list starts a new manifest; otherwise the batch and weight go to
            // the first tracker.
            if (!canUseExisting.Any())
            {
                GenerateVehicleManifest(serverVehicleLoading, wInfo, info, transporter, document.PurchasingClerk, mobileFAcquisitionTransactionEntries.Sum(d => d.NetWeight));
            }
            else
            {
                AddLoadingBatchToVehicleManifest(canUseExisting.FirstOrDefault(), serverVehicleLoading, info, mobileFAcquisitionTransactionEntries.Sum(d => d.NetWeight));
            }
            // Records the load as Loaded so DispatchManifest can delete it later.
            var vSummary = new VehicleLoadSummary()
            {
                CommdityGradeId = document.CommodityGardeId,
                CommdityId = document.CommodityId,
                Id = Guid.NewGuid(),
                VehicleId = document.TransporterId,
                VehicleLoadStatus = VehicleLoadStatus.Loaded,
                VehicleLaodingDocumentId = document.ServerVehicleLoadingDocumentId,
                RouteId = document.RouteId,
                DateCreated = document.DateCreated
            };
            // The server document JSON is set on the mobile document before that document is
            // serialized into the summary.
            document.VehicleLoadingContent = JsonConvert.SerializeObject(serverVehicleLoading);
            vSummary.VehicleLaodingDocumentContent = JsonConvert.SerializeObject(document);
            _vehicleSummaryRepository.Save(vSummary);
        }
    }
}
