/*
 * Records the loaded vehicle weight for a weighbridge inspection weighing workflow. Its constant
 * CommandType is the key JsonCommandConverter switches on to recreate this class from JSON.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Utility;
using Newtonsoft.Json;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    public class AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand : Command
    {
        public CommodityUnitOfMeasure LoadedVehicleWeight { get; set; }
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeight;
            }
        }
    }
}
