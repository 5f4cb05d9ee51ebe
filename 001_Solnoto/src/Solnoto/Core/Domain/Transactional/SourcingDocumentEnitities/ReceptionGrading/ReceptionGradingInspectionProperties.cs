/*
 * Plain record of one inspected value for a reception grading: an id, the commodity inspection
 * property it answers, and the value as text.
 */
using Solnoto.Core.Domain.Master.CommodityEntities;
using System;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading
{
    public class ReceptionGradingInspectionProperties
    {
        public Guid Id { get; set; }
        public CommodityInspectionPropertyRef InspectionProperty { get; set; }
        public string InspectedValue { get; set; }
    }
}
