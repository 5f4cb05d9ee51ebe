/*
 * Describes one weighed line of a field acquisition and supplies the SQL that fills it. The query
 * joins each acquisition header to its line items, so a header with three line items yields three
 * rows, and each column alias matches a property name here. NetWeight is computed from the mapped
 * gross and tare weights rather than stored.
 */
using Newtonsoft.Json;
using System;

namespace Garrafen.Core.VehicleLoadingUnloading
{
    public class FieldAquistionDetails
    {
        public Guid RouteId { get; set; }
        public Guid Id { get; set; }
        public Guid CentreId { get; set; }
        public string CentreName { get; set; }

		public Guid ServerFieldAcquisitionDocumentId { get; set; }

        public Guid AcquisiionAttomicId { get; set; }

        public Guid CommodityId { get; set; }

        public string CommodityName { get; set; }

        public DateTime HarvestDate { get; set; }

        public Guid CommodityGradeId { get; set; }

        public string CommodityGradeName { get; set; }

        public decimal WeighingContainerWeight { get; set; }
      
        public decimal Weight { get; set; }

        /// <summary>
        /// Gross minus tare: a line with Weight 52.5 and WeighingContainerWeight 2.5 gives a
        /// NetWeight of 50.0.
        /// </summary>
        public decimal NetWeight
        {
            get { return Weight - WeighingContainerWeight; }
        }
     
        public string WeighingContainerName { get; set; }

        public string  ContainerNumber { get; set; }

        public string FarmerName { get; set; }

        public string DocumentRef { get; set; }

        public string RouteName { get; set; }

        public string DocContent { get; set; }

        public static string GetAquisitionsTobeLoaded()
        {
            // Only headers whose MobileFieldAcquisitionDocumentStatus is 0 are returned, ordered
            // by centre name; the gross weight column is aliased to Weight and the tare weight to
            // WeighingContainerWeight, while the line item Id becomes Id and the header Id becomes
            // AcquisiionAttomicId.
            return @"Select FieldAcquisitionDataLineItem.Id as Id,ServerDocId as ServerFieldAcquisitionDocumentId, FieldAcquisitionData.Id as AcquisiionAttomicId,
                    FieldAcquisitionData.CentreId as CentreId,  
                    FieldAcquisitionData.CentreName ,FieldAcquisitionData.RouteName,FieldAcquisitionData.CommodityId,
					FieldAcquisitionData.CommodityName,
                    FieldAcquisitionData.CommodityGradeId, FieldAcquisitionData.CommodityGradeName,FieldAcquisitionData.RouteId,
					FieldAcquisitionData.HarvestDate,FieldAcquisitionDataLineItem.GrossWeight as Weight,
                    FieldAcquisitionDataLineItem.ContainerTypeId as WeighingContainerId,FieldAcquisitionData.FarmerName,
					FieldAcquisitionDataLineItem.TareWeight as WeighingContainerWeight,FieldAcquisitionData.TransactionReference as DocumentRef
                FROM
                    FieldAcquisitionData
                Inner Join
                   FieldAcquisitionDataLineItem On FieldAcquisitionDataLineItem.FieldAcquisitionDataId = FieldAcquisitionData.Id
				where 
	               FieldAcquisitionData.MobileFieldAcquisitionDocumentStatus = 0		
                Order By
                    CentreName";
        }

      
    }
}
