/*
 * SQLite tables for field acquisitions. Each FieldAcquisitionData row records clerk, route,
 * centre, hub, farmer and commodity, and owns weighed FieldAcquisitionDataLineItem rows linked
 * through FieldAcquisitionDataId. The report queries join the two tables on that key and sum
 * GrossWeight and TareWeight per acquisition or per farmer.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite.Net.Attributes;
using SQLiteNetExtensions.Attributes;

namespace Garrafen.Core.TransactionalOptimisation.FieldAcquisition
{
    public class FieldAcquisitionData
    {
        public FieldAcquisitionData()
        {

        }

        /// <summary>
        /// The Guid primary key is the value that line items reference in FieldAcquisitionDataId.
        /// </summary>
        [PrimaryKey, Column("Id")]
        public Guid Id { get; set; }
        public Guid PurchasingClerkId { get; set; }
        public string PurchasingClerkName { get; set; }
        public MobileFieldAcquisitionDocumentStatus MobileFieldAcquisitionDocumentStatus { get; set; }
        public Guid FieldAcquisitionId { get; set; }
        public string TransactionReference { get; set; }
        public Guid RouteId { get; set; }
        public string RouteName { get; set; }

        public Guid CentreId { get; set; }
        public string CentreName { get; set; }
        public Guid HubId { get; set; }
        public string HubName { get; set; }
        public Guid FarmerId { get; set; }
        public string FarmerName { get; set; }
        public string FarmerCode { get; set; }
        public Guid CommodityId { get; set; }
        public string CommodityName { get; set; }
        public Guid CommodityGradeId { get; set; }
        public string CommodityGradeName { get; set; }
        public string DocContent { get; set; }
        public DateTime HarvestDate { get; set; }
        /// <summary>
        /// The cascade flags let the SQLite-Net Extensions child-aware calls read, insert and
        /// delete the line items together with this row.
        /// </summary>
        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<FieldAcquisitionDataLineItem> LineItems { get; set; }
        /// <summary>
        /// The date-filtered report queries compare this column with tick counts.
        /// </summary>
        public DateTime DateCreated { get; set; }
        



    }
   

    public class FieldAcquisitionDataLineItem
    {
        public FieldAcquisitionDataLineItem()
        {
        }

        [PrimaryKey, Column("Id")]
        public Guid Id { get; set; }

        public Guid ServerDocId { get; set; }
        public Guid ContainerTypeId { get; set; }
        public decimal GrossWeight { get; set; }
        /// <summary>
        /// Computed and not a stored value; for example Gross 25 and Tare 1.5 give 23.5.
        /// </summary>
        public decimal NetWeight
        {
            get { return GrossWeight - Tareweight; }
        }
        /// <summary>
        /// The report SQL refers to this column as TareWeight, which matches because SQLite column
        /// names are case-insensitive.
        /// </summary>
        public decimal Tareweight { get; set; }

        /// <summary>
        /// This foreign key to FieldAcquisitionData.Id is the join key used by every report query.
        /// </summary>
        [ForeignKey(typeof(FieldAcquisitionData))]
        public Guid FieldAcquisitionDataId { get; set; }

    }
}
