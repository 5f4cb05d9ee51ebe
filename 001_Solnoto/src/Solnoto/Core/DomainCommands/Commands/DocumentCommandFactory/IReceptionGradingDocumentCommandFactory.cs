/*
 * Contract for reception grading commands. Create ties a grading document to the originating
 * reception document and the inspection batch. Later commands add inspected property values, run a
 * nested batch inspection weighing (create, add container weights, confirm) and record the grade.
 * All later methods take the existing ReceptionGradingDocument.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IReceptionGradingDocumentCommandFactory
    {
        ReceptionGrading_Create_Command Create(CommonCommandCreationInfo commandCreationInfo
            , DocumentRef originatingReceptionDocument, CommodityBatch inspectionBatch);
        /// <summary>
        /// The inspected value is passed as a plain string, whatever the property.
        /// </summary>
        ReceptionGrading_Add_InspectionProperty_Command AddInspectionProperty(
            ReceptionGradingDocument receptionGradingDocument, CommonCommandInfo commandInfo
            , CommodityInspectionPropertyRef inspectionProperty, string inspectedValue);
        /// <summary>
        /// Takes both creation info and command info, along with a parent document, a weigh scale,
        /// an inspection type and the batch.
        /// </summary>
        ReceptionGrading_BatchInspectionWeighing_Create_Command BatchInspectionWeighingCreate(
            ReceptionGradingDocument receptionGradingDocument, CommonCommandCreationInfo commandCreationInfo,
            CommonCommandInfo commandInfo, DocumentRef parentDocument, WeighScaleRef weighingScale,
            InspectionType inspectionType, CommodityBatch batchSubmittedForInspection);

        ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command BatchInspectionWeighingAddContainerWeight(
            ReceptionGradingDocument receptionGradingDocument, CommonCommandInfo commandInfo, ContainerInfo containerInfo,
            CommodityUnitOfMeasure netWeight);

        ReceptionGrading_BatchInspectionWeighing_Confirm_Command BatchInspectionWeighingConfirm(
            ReceptionGradingDocument receptionGradingDocument, CommonCommandInfo commandInfo);

        /// <summary>
        /// gradingStatus is a nullable bool that defaults to true. Callers that omit it get true,
        /// while null can still be passed explicitly.
        /// </summary>
        ReceptionGrading_Grade_Command Grade(
            ReceptionGradingDocument receptionGradingDocument, CommonCommandInfo commandInfo, CommodityGradeRef grade
            , bool? gradingStatus=true);

    }
}
