/*
 * Resolves a cost centre id to its full typed entity in two steps. First, the subclass's
 * LookupAllCostCentres supplies common info. Then its CostCentreType picks which of nine injected
 * repositories loads the entity by the same id. The repositories are set once by the constructor
 * and are only read afterwards, so subclasses must supply the common lookup and pass every
 * repository up.
 */
using System;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories.Impl
{
    public abstract class CostCentreServiceBase
    {
        private IHubAcceptedGradeStoreRepository _hubAcceptedGradeStoreRepository;
        private IHubPreInspectionStoreRepository _hubPreInspectionStoreRepository;
        private IHubPurchasingStoreRepository _hubPurchasingStoreRepository;
        private IHubRejectedGradeStoreRepository _hubRejectedGradeStoreRepository;
        private IHubRepository _hubRepository;
        private IProducerRepository _producerRepository;
        private IPurchasingClerkRepository _purchasingClerkRepository;
        private IStackRepository _stackRepository;
        private IStoreRepository _storeRepository;

        /// <summary>
        /// A null result makes LookupCostCentre return null without touching any repository;
        /// otherwise the CostCentreType in the result chooses the repository.
        /// </summary>
        public abstract CostCentreCommonInfo LookupAllCostCentres(Guid id);

        /// <summary>
        /// Each repository is stored as given with no null check, so a missing one only fails when
        /// LookupCostCentre reaches its case.
        /// </summary>
        protected CostCentreServiceBase(IHubAcceptedGradeStoreRepository hubAcceptedGradeStoreRepository, IHubPreInspectionStoreRepository hubPreInspectionStoreRepository, IHubPurchasingStoreRepository hubPurchasingStoreRepository,
            IHubRejectedGradeStoreRepository hubRejectedGradeStoreRepository, IHubRepository hubRepository, IProducerRepository producerRepository, IPurchasingClerkRepository purchasingClerkRepository,
            IStackRepository stackRepository, IStoreRepository storeRepository)
        {
            _hubAcceptedGradeStoreRepository = hubAcceptedGradeStoreRepository;
            _hubPreInspectionStoreRepository = hubPreInspectionStoreRepository;
            _hubPurchasingStoreRepository = hubPurchasingStoreRepository;
            _hubRejectedGradeStoreRepository = hubRejectedGradeStoreRepository;
            _hubRepository = hubRepository;
            _producerRepository = producerRepository;
            _purchasingClerkRepository = purchasingClerkRepository;
            _stackRepository = stackRepository;
            _storeRepository = storeRepository;
        }
    
        public CostCentre LookupCostCentre(Guid id)
        {
            // The common lookup runs first because it is the only source of the type needed to
            // choose a repository.
            var common = LookupAllCostCentres(id);
            if (common == null)
            {
                return null;
            }
            CostCentre location = null;
            // Types with no case here, such as Transporter, leave location null, so the method
            // returns null just as it does for an unknown id.
            switch (common.CostCentreType)
            {
                case CostCentreType.HubAcceptedGrade:
                    // Every branch passes the same id, so the common record and the typed entity
                    // must share one key.
                    location = _hubAcceptedGradeStoreRepository.GetById(id, false);
                    break;
                case CostCentreType.HubPreInspection:
                    location = _hubPreInspectionStoreRepository.GetById(id, false);
                    break;
                case CostCentreType.HubPurchasingStore:
                    location = _hubPurchasingStoreRepository.GetById(id, false);
                    break;
                case CostCentreType.HubRejectedGrade:
                    location = _hubRejectedGradeStoreRepository.GetById(id, false);
                    break;
                case CostCentreType.Hub:
                    location = _hubRepository.GetById(id, false);
                    break;
                case CostCentreType.Producer:
                    location = _producerRepository.GetById(id, false);
                    break;
                case CostCentreType.PurchasingClerk:
                    location = _purchasingClerkRepository.GetById(id, false);
                    break;
                case CostCentreType.Store:
                    location = _storeRepository.GetById(id, false);
                    break;
                case CostCentreType.Stack:
                    location = _stackRepository.GetById(id, false);
                    break;
            }
            return location;
        }
    }
}
