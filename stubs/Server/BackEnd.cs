// Stand-in for the Garrafen back end: what each endpoint does, over the seed and the envelopes
// received so far, all kept in memory. One lock guards both, since Kestrel serves requests in
// parallel.
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.MDValueTypes;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.DomainCommands.Serialization;
using Solnoto.Core.MasterDataDTO.DataContracts;
using Solnoto.Core.MasterDataDTO.Util;
using Solnoto.Core.Utility;
using Solnoto.Core.Utility.MasterData;
using Newtonsoft.Json;
using StructureMap;

namespace Garrafen.Server
{
    public class BackEnd
    {
        private readonly object _gate = new object();
        private readonly Seed _seed;
        private readonly MasterDataZipService _zipService;
        private readonly List<CommandEnvelope> _envelopes = new List<CommandEnvelope>();
        private readonly CommandProcessing _processing;

        /// <summary>
        /// The documents the executed commands keep, and the inventory they move.
        /// </summary>
        public readonly Documents Documents = new Documents();
        public readonly Inventory Inventory = new Inventory();

        /// <summary>
        /// Gives the command service and the hub workflows, joined to this back end's stores.
        /// </summary>
        public readonly IContainer Container;

        public BackEnd(Seed seed)
        {
            _seed = seed;
            _zipService = SeedSync.CreateZipService(seed);
            Container = new Container(new BackEndRegistry(new SeedMasterData(seed), Documents, Inventory));
            _processing = Container.GetInstance<CommandProcessing>();
        }

        /// <summary>
        /// The password arrives already hashed (LoginWorkflow.Hash), as the seed keeps it.
        /// </summary>
        public CostCentreLoginResponse Login(string username, string passwordHash, string userType)
        {
            lock (_gate)
            {
                var user = _seed.User.FirstOrDefault(u => u.Username == username && u.Password == passwordHash
                                                          && u._Status == EntityStatus.Active);
                if (user == null || (userType != null && !string.Equals(user.UserType.ToString(), userType, StringComparison.OrdinalIgnoreCase)))
                {
                    return new CostCentreLoginResponse { ErrorInfo = "Invalid username or password", CostCentre = null };
                }
                return new CostCentreLoginResponse { ErrorInfo = "Success", CostCentre = user.CostCentre };
            }
        }

        /// <summary>
        /// The whole master data, whatever cost centre and time stamp were asked for; the app saves
        /// each item by id.
        /// </summary>
        public byte[] MasterDataZip()
        {
            lock (_gate)
            {
                return _zipService.CreateMobileGarrafenZipArchive(new QueryMasterData());
            }
        }

        /// <summary>
        /// Net weight bought from each farmer this month (UTC) to date: every field-acquisition line
        /// item's gross weight less the tare of the weighing container its weighing began with. The
        /// envelopes generated under the cost centre asking are left out: that handheld adds its own.
        /// </summary>
        public ResponseFarmerCummulativeDataInfo FarmersCummulative(string costCentreApplicationId)
        {
            Guid asking;
            Guid.TryParse(costCentreApplicationId, out asking);
            var now = DateTime.UtcNow;
            var monthStart = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc);
            var tares = new Dictionary<Guid, decimal>();
            var totals = new Dictionary<Guid, FarmerCummulative>();
            lock (_gate)
            {
                foreach (var envelope in _envelopes.Where(e => e.GeneratedByCostCentre?.Id != asking))
                {
                    foreach (var command in envelope.CommandsByExecutionOrder)
                    {
                        var weighing = (command as CreateFieldAcquisitionDocumentWeighingWorkflowCommand)?.DelegatedCommand;
                        if (weighing?.ApplyToDocument != null && weighing.WeighingContainer != null)
                        {
                            tares[weighing.ApplyToDocument.Id] = weighing.WeighingContainer.ContainerTareValueKilos;
                        }

                        var lineItem = (command as FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand)?.DelegatedCommand;
                        var delivered = new DateTime(command.CommandGenerationTick, DateTimeKind.Utc);
                        if (lineItem?.AcquisitionDetails == null || lineItem.WeighingGrossValue == null || delivered < monthStart)
                        {
                            continue;
                        }

                        decimal tare;
                        tares.TryGetValue(lineItem.ApplyToDocument?.Id ?? Guid.Empty, out tare);
                        var supplierId = lineItem.AcquisitionDetails.SupplierId;
                        FarmerCummulative total;
                        if (!totals.TryGetValue(supplierId, out total))
                        {
                            total = new FarmerCummulative { SuplierId = supplierId, LastSyncDate = now };
                            totals[supplierId] = total;
                        }
                        total.DeliveredWeight += lineItem.WeighingGrossValue.Value - tare;
                        if (delivered > total.DeliveryDate)
                        {
                            total.DeliveryDate = delivered;
                        }
                    }
                }
            }
            return new ResponseFarmerCummulativeDataInfo
            {
                Status = true,
                Result = "Success",
                ResultInfo = "",
                ErrorInfo = "",
                FarmersCummulative = totals.Values.ToList()
            };
        }

        public ResponseBasic ReceiveEnvelope(string body)
        {
            CommandEnvelope envelope;
            try
            {
                envelope = JsonConvert.DeserializeObject<CommandEnvelope>(body, new JsonCommandConverter());
            }
            catch (Exception e)
            {
                return new ResponseBasic { Result = "Envelope Failed", ResultInfo = "", Status = false, ErrorInfo = e.Message };
            }
            if (envelope == null)
            {
                return new ResponseBasic { Result = "Envelope Failed", ResultInfo = "", Status = false, ErrorInfo = "No envelope in the request body" };
            }

            lock (_gate)
            {
                // An envelope sent again after a lost answer is executed and kept once, so its
                // weights count once.
                if (_envelopes.Any(e => e.Id == envelope.Id))
                {
                    return new ResponseBasic { Result = "Envelope Processed", ResultInfo = "", Status = true, ErrorInfo = "" };
                }
                envelope.EnvelopeArrivedAtServerTick = DateTime.UtcNow.Ticks;
                var response = _processing.Process(envelope).Result;
                if (response.Status)
                {
                    _envelopes.Add(envelope);
                }
                return response;
            }
        }

        public ResponseBool UpdateUser(string body)
        {
            UserItem item;
            try
            {
                item = JsonConvert.DeserializeObject<UserItem>(body);
            }
            catch (Exception e)
            {
                return new ResponseBool { Success = false, ErrorInfo = e.Message };
            }

            lock (_gate)
            {
                var user = item == null ? null : _seed.User.FirstOrDefault(u => u.Id == item.MasterId);
                if (user == null || string.IsNullOrEmpty(item.Password))
                {
                    return new ResponseBool { Success = false, ErrorInfo = "Unknown user" };
                }
                user.Password = item.Password;
                user.PassChange = item.PasswordChanged;
                user._DateLastUpdated = DateTime.UtcNow;
                return new ResponseBool { Success = true, ErrorInfo = "" };
            }
        }

        /// <summary>
        /// Keeps the farmer, active, so the next master-data download carries it.
        /// </summary>
        public ResponseBool AddFarmer(string body)
        {
            Farmer farmer;
            try
            {
                farmer = JsonConvert.DeserializeObject<Farmer>(body);
            }
            catch (Exception e)
            {
                return new ResponseBool { Success = false, ErrorInfo = e.Message };
            }
            if (farmer == null)
            {
                return new ResponseBool { Success = false, ErrorInfo = "No farmer in the request body" };
            }

            if (farmer.Id == Guid.Empty)
            {
                farmer.Id = Guid.NewGuid();
            }
            if (farmer._DateCreated == default(DateTime))
            {
                farmer._DateCreated = DateTime.UtcNow;
            }
            farmer._DateLastUpdated = DateTime.UtcNow;
            if (farmer._Status == EntityStatus.New)
            {
                farmer._Status = EntityStatus.Active;
            }
            // The app's MobileFarmer conversion reads both addresses.
            farmer.PhysicalAddress = farmer.PhysicalAddress ?? new PostalAddress();
            farmer.PostalAddress = farmer.PostalAddress ?? new PostalAddress();

            lock (_gate)
            {
                _seed.Farmer.RemoveAll(f => f.Id == farmer.Id);
                _seed.Farmer.Add(farmer);
            }
            return new ResponseBool { Success = true, ErrorInfo = "" };
        }
    }
}
