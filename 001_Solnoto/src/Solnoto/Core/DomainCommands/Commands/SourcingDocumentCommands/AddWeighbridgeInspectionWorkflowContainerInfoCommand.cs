/*
 * Adds shipping container details, grade and harvest date to a weighbridge inspection weighing
 * workflow, as a command that JsonCommandConverter recreates from its CommandType value.
 */
using System;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Utility;
using Newtonsoft.Json;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    public class AddWeighbridgeInspectionWorkflowContainerInfoCommand : Command
    {
        public ContainerInfo ShippingContainerInfo { get; set; }
        public CommodityGradeRef Grade { get; set; }
        public DateTime HarvestDate { get; set; }
        /// <summary>
        /// Getter-only and constant, so deserialization uses the JSON value only to pick the class
        /// and cannot change it.
        /// </summary>
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo;
            }
        }
    }
}
