/*
 * Local SQLite form of a route that converts implicitly to and from the domain Route. The parent
 * hub is flattened into separate id, name and type columns here and rebuilt as a CostCentreRef on
 * the way back.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Garrafen.Core.MasterData
{
    public class MobileRoute : MobileEntity
    {
        /// <summary>
        /// Raw SQL text that returns every column of every stored route row, for callers that query
        /// the table directly.
        /// </summary>
        public static string Routes => "select * from MobileRoute";

        [Required(ErrorMessage = "Name Is Required")]
        public string Name { get; set; }

        public Guid RegionId { get; set; }

        public string RegionName { get; set; }

        public Guid ParentHubId { get; set; }

        public string ParentHubCostCentreName { get; set; }

        public CostCentreType ParentHubCostCentreType { get; set; }

        public string ParentHubName { get; set; }

        public double farmerCount { get; set; }

        public MasterDataCollective ParentHubMasterDataType { get; set; }

        /// <summary>
        /// Only id, name, dates, status and the parent hub cross over. Region fields, ParentHubName
        /// and farmerCount stay behind, and the hub is tagged MasterDataCollective.Route whatever
        /// ParentHubMasterDataType holds.
        /// </summary>
        public static implicit operator Route(MobileRoute mobileRoute)
        {
            return new Route
            {
                Id = mobileRoute.Id,
                Name = mobileRoute.Name,
                _DateCreated = mobileRoute.DateCreated,
                _DateLastUpdated = mobileRoute.DateLastUpdated,
                _Status = mobileRoute.Status,
                ParentHub = new CostCentreRef(mobileRoute.ParentHubId, mobileRoute.ParentHubCostCentreName, mobileRoute.ParentHubCostCentreType, MasterDataCollective.Route)
            };
        }

        public static implicit operator MobileRoute(Route route)
        {
            return new MobileRoute
            {
                Id = route.Id,
                Name = route.Name,
                DateCreated = route._DateCreated,
                DateLastUpdated = route._DateLastUpdated,
                Status = route._Status,
                ParentHubId = route.ParentHub?.Id ?? Guid.Empty,
                ParentHubCostCentreType = route.ParentHub?.CostCentreType ?? CostCentreType.None,
                ParentHubCostCentreName = route.ParentHub?.CostCentreName ?? string.Empty,
                ParentHubMasterDataType = MasterDataCollective.Route
            };
        }
    }
}
