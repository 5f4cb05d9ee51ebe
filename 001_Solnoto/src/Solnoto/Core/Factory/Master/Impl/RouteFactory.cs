/*
 * Builds named Route objects with a given id whose ParentHub is the master-data reference of their
 * hub.
 */
using System;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Factory.Master.Impl
{
    public class RouteFactory : IRouteFactory
    {
        public Route CreateRoute(CostCentre costCenter, string name, Guid id)
        {
            // The type is checked before the id, so a non-hub with an empty id reports the type
            // error; only existing hubs get through.
            if (costCenter.CostCentreType != CostCentreType.Hub)
            {
                throw new ArgumentException("Invalid CostCenter" + costCenter.CostCentreType);
            }
            if (costCenter.Id == Guid.Empty)
            {
                throw new ArgumentException("CostCenter must exist in the system");
            }
            var route = new Route(id) { Name = name, ParentHub = costCenter.GetMasterDataRef() };
            return route;
        }

        /// <summary>
        /// Takes a typed Hub, so no type or id checks are made.
        /// </summary>
        public Route CreateRoute(string name, Guid id, Hub parentHub)
        {
            var route = new Route(id) { Name = name, ParentHub = parentHub.GetMasterDataRef() };
            return route;
        }

    }
}
