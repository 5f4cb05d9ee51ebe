/*
 * Gives the twenty-nine master-data collectives as one fixed sequence, with Country first and
 * CommodityInspectionProperty last.
 */
using System.Collections.Generic;
using Solnoto.Core.Domain.Master;

namespace Solnoto.Core.MasterDataSync
{
    public static class SyncMasterDataCollective
    {
        /// <summary>
        /// The kinds of master data that a Garrafen archive carries, in the order they are written.
        /// </summary>
        public static IEnumerable<MasterDataCollective> GetGarrafenCollective()
        {
            // A new array is built on every call, so a caller that casts the result to an array
            // and changes it does not alter what later calls return. To add a kind, place it in
            // this literal at the position it should take, since the order written here is the
            // order returned.
            return new[]
            {
                MasterDataCollective.Country,
                MasterDataCollective.Region,
                MasterDataCollective.CommodityType,
                MasterDataCollective.Commodity,
                MasterDataCollective.CommodityGrade,
                MasterDataCollective.Setting,
                MasterDataCollective.User,
                MasterDataCollective.CommodityProducerCentreAllocation,
                MasterDataCollective.RouteCentreAllocation,
                MasterDataCollective.RouteCostCentreAllocation,
                MasterDataCollective.Contact,
                MasterDataCollective.Hub,
                MasterDataCollective.Producer,
                MasterDataCollective.FieldClerk,
                MasterDataCollective.Store,
                MasterDataCollective.Stack,
                MasterDataCollective.PreInspectionStore,
                MasterDataCollective.AcceptedGradeStore,
                MasterDataCollective.RejectedGradeStore,
                MasterDataCollective.HubPurchasingStore,
                MasterDataCollective.Route,
                MasterDataCollective.Centre,
                MasterDataCollective.ContainerType,
                MasterDataCollective.WeighScale,
                MasterDataCollective.Farmer,
                MasterDataCollective.Farm,
                MasterDataCollective.Cooperative,
                MasterDataCollective.Transporter,
                MasterDataCollective.CommodityInspectionProperty
            };
        }
    }
}
