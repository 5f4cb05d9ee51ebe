/*
 * Declares creation of a named Route with a given id under a cost centre or a hub.
 */
using System;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Factory.Master
{
    public interface IRouteFactory
    {
        Route CreateRoute(CostCentre costCenter, string name, Guid id);

        Route CreateRoute(string name, Guid id, Hub parentHub);
    }
}
