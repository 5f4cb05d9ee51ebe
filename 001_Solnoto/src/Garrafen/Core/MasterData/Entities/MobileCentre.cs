/*
 * Holds a centre as one flat row for the handheld store. It also supplies SQL text to list or
 * search those rows, and implicit conversions to and from the domain Centre. Going to Centre, the
 * route is rebuilt as a RouteRef from RouteId and RouteName; coming back, those two columns are
 * read from Centre.Route. ParentCostCentreId, CostCentreName, FarmerCount and ParCostCentreType
 * are set by neither conversion, so they stay at their defaults after a round trip.
 */
using System;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Garrafen.Core.MasterData.Entities
{
    using Centre = Solnoto.Core.Domain.Master.CentreEntity.Centre;

    public class MobileCentre: MobileEntity
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid RouteId { get; set; }
        public string RouteName { get; set; }
        public Guid ParentCostCentreId { get; set; }
        public string CostCentreName { get; set; }
        public decimal FarmerCount { get; set; }
        public CostCentreType ParCostCentreType { get; set; }

        public static string Centres => "SELECT * FROM MobileCentre";

        /// <summary>
        /// Single quotes are doubled so the text stays inside the SQL literal. The pattern has only
        /// a leading %, so "ville" matches names ending in "ville". Null text gives '%', which
        /// matches any non-null name.
        /// </summary>
        public static string CentresSearch(string text) => $"SELECT * FROM MobileCentre WHERE Name Like '%{text?.Replace("'", "''")}'";

        public CentreRef GetMasterDataRef()
        {
            // Converts to a full Centre first, so the ref can only hold what that conversion fills
            // in.
            return ((Centre)this).GetMasterDataRef();
        }

        public static implicit operator Centre(MobileCentre mobileCentre)
        {
            var centreObject = new Centre();
            centreObject.Id = mobileCentre.Id;
            centreObject.Description = mobileCentre.Description;
            centreObject.Name = mobileCentre.Name;
            centreObject.Route = new RouteRef{Id = mobileCentre.RouteId, Name = mobileCentre.RouteName};
            centreObject._DateCreated = mobileCentre.DateCreated;
            centreObject._DateLastUpdated = mobileCentre.DateLastUpdated;
            centreObject._Status = mobileCentre.Status;
            return centreObject;
        }

        public static implicit operator MobileCentre(Centre centre)
        {
            var mobileCentre = new MobileCentre();
            mobileCentre.Id = centre.Id;
            mobileCentre.Name = centre.Name;
            mobileCentre.Description = centre.Description;
            // Throws if centre.Route is null.
            mobileCentre.RouteId = centre.Route.Id;
            mobileCentre.RouteName = centre.Route.Name;
            mobileCentre.DateCreated = centre._DateCreated;
            mobileCentre.DateLastUpdated = centre._DateLastUpdated;
            mobileCentre.Status = centre._Status;
            return mobileCentre;
        }
    }
}
