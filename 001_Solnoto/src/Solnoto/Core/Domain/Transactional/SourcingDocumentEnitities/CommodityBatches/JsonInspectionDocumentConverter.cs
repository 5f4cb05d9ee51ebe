/*
 * Chooses which InspectionWorkflowDocument subtype to create from the InspectionWorkflowType
 * string in a JSON object. Field, flatbed, weighbridge and batch weighing workflows each map to
 * their own weighing document class.
 */
using System;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.DomainCommands.Serialization;
using Newtonsoft.Json.Linq;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    public class JsonInspectionDocumentConverter : JsonCreationConverter<InspectionWorkflowDocument>
    {
        protected override InspectionWorkflowDocument Create(Type objectType, JObject jObject)
        {
            var inspectionWorkflowType = jObject.Value<string>("InspectionWorkflowType");
            // Parsing is case-sensitive and throws when the field is absent or is neither a member
            // name nor a number.
            var parseType = (InspectionWorkflowType)Enum.Parse(typeof(InspectionWorkflowType), inspectionWorkflowType);

            InspectionWorkflowDocument ret = null;

            switch (parseType)
            {
                case InspectionWorkflowType.FieldInspection:
                    ret =  new FieldInspectionWeighingWorkflowDocument();
                    break;
                case InspectionWorkflowType.Flatbed:
                    ret =  new FlatbedInspectionWeighingWorkflowDocument();
                    break;
                case InspectionWorkflowType.Weighbridge:
                    ret =  new WeighbridgeInspectionWeighingWorkflowDocument();
                    break;
                case InspectionWorkflowType.BatchWeighing:
                    ret = new BatchInspectionWeighingWorkflowDocument();
                    break;
            }
            // Any parsed value the switch does not handle returns null instead of a document.
            return ret;

        }
    }
}
