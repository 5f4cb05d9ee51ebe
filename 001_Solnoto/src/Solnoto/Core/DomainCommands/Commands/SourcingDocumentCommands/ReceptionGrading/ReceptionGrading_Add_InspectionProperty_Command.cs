/*
 * Records one inspection property reading for reception grading: which property was inspected and
 * the value observed.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Master.CommodityEntities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading
{
    public class ReceptionGrading_Add_InspectionProperty_Command : Command
    {
        public CommodityInspectionPropertyRef InspectionProperty { get; set; }
        /// <summary>
        /// The value is held as a string whatever the property's kind; this type does no parsing or
        /// validation.
        /// </summary>
        public string InspectedValue { get; set; }        

        public override CommandType CommandType
        {
            get
            {
                return CommandType.ReceptionGrading_Add_InspectionProperty;
            }
        }
        
    }
}
