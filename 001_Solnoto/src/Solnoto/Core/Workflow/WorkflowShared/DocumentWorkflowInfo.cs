namespace Solnoto.Core.Workflow.WorkflowShared
{
    using Solnoto.Core.Domain.Master.CostCentreEntities;
    using Solnoto.Core.Domain.Master.UserEntities;

    // user information shared between create and confirm workflows
    public class DocumentWorkflowInfo
    {
        /// <summary>
        /// The user recorded as GeneratedByUser on each command.
        /// </summary>
        public User User { get; set; }

        /// <summary>
        /// The cost centre recorded as GeneratedByCostCentre on each command.
        /// </summary>
        public CostCentre CostCentre { get; set; }
    }
}
