namespace Solnoto.Core.Domain.Master
{
    /// <summary>
    /// The kinds of master data; each name is also the entry name in the master-data zip.
    /// </summary>
    public enum MasterDataCollective
    {
        AcceptedGradeStore,
        AppSetting,
        Centre,
        Commodity,
        CommodityGrade,
        CommodityGradePrice,
        CommodityInspectionProperty,
        CommodityProducerCentreAllocation,
        CommodityType,
        Contact,
        ContainerType,
        Cooperative,
        Country,
        Farm,
        Farmer,
        FieldClerk,
        Hub,
        HubPurchasingStore,
        PreInspectionStore,
        Producer,
        Region,
        RejectedGradeStore,
        Route,
        RouteCentreAllocation,
        RouteCostCentreAllocation,
        Setting,
        Stack,
        Store,
        Transporter,
        User,
        WeighScale
    }
}
