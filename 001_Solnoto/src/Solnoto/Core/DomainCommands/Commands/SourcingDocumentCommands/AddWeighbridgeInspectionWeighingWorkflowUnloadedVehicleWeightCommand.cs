/*
 * Records the unloaded vehicle weight for a weighbridge inspection weighing workflow. The constant
 * CommandType it returns is what JsonCommandConverter matches to rebuild this class from JSON.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Utility;
using Newtonsoft.Json;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    public class AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand : Command
    {
        public CommodityUnitOfMeasure UnloadedVehicleWeight { get; set; }

        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeight;
            }
        }
    }
}
