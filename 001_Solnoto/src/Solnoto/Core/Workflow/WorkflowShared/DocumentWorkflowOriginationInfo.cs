/*
 * Holds who starts a document workflow: the user, the cost centre and, unlike
 * DocumentWorkflowInfo, the route.
 */
namespace Solnoto.Core.Workflow.WorkflowShared
{
    using Solnoto.Core.Domain.Master.CostCentreEntities;
    using Solnoto.Core.Domain.Master.UserEntities;

    public class DocumentWorkflowOriginationInfo
    {
        public User User { get; set; }

        public CostCentre CostCentre { get; set; }

        public RouteRef Route { get; set; }
    }
}
