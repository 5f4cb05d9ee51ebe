/*
 * Builds the commands that drive a reception grading document: its creation, recorded inspection
 * property values, the grade, and the steps of a nested batch inspection weighing workflow. Every
 * command except creation targets an existing document and takes the execution order one past that
 * document's last executed command. Weighing steps are built by a separate weighing workflow
 * factory and then wrapped as the delegated command inside a reception grading command. Inspection
 * properties and grades are looked up in master data before a command is built, and rejected input
 * throws DocumentCommandFactoryException.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.Services.MasterData;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    /// <summary>
    /// Holds no state of its own beyond its two dependencies, so each method builds its command
    /// from its arguments and the document state passed in. Two calls made against the same
    /// document state, before either command is applied, therefore get the same execution order
    /// number.
    /// </summary>
    public class ReceptionGradingDocumentCommandFactory : IReceptionGradingDocumentCommandFactory
    {
        /// <summary>
        /// Builds the inner weighing workflow commands that the three weighing methods wrap.
        /// </summary>
        private readonly IBatchInspectionWeighingWorkflowDocumentCommandFactory _batchInspectionWeighingWorkflowDocumentCommandFactory;
        /// <summary>
        /// Used by AddInspectionProperty and Grade to check that a reference points to an existing
        /// master entity.
        /// </summary>
        private readonly IMasterDataLookupService _masterDataLookupService; 

        /// <summary>
        /// Both dependencies are stored as given, with no null checks here.
        /// </summary>
        public ReceptionGradingDocumentCommandFactory(IBatchInspectionWeighingWorkflowDocumentCommandFactory batchInspectionWeighingWorkflowDocumentCommandFactory, IMasterDataLookupService masterDataLookupService)
        {
            _batchInspectionWeighingWorkflowDocumentCommandFactory = batchInspectionWeighingWorkflowDocumentCommandFactory;
            _masterDataLookupService = masterDataLookupService;
        }

        /// <summary>
        /// Starts a new grading document with a fresh id, so no document state is needed and the
        /// execution order is fixed rather than derived. The issuing cost centre and user are
        /// copied from the creating ones, and the issuer route is an empty route reference.
        /// DateTime.UtcNow is read separately for the tick and for the issue date, so the two
        /// values can differ slightly.
        /// </summary>
        public ReceptionGrading_Create_Command Create(CommonCommandCreationInfo commandCreationInfo, DocumentRef originatingReceptionDocument, CommodityBatch inspectionBatch)
        {
            var documentRef = new DocumentRef(Guid.NewGuid(), DocumentType.ReceptionGradingDocument);
            RouteRef r = RouteRef.CreateEmpty();

            var command = new ReceptionGrading_Create_Command()
                              {
                                  CommandId = Guid.NewGuid(),
                                  ApplyToDocument = documentRef,
                                  CommandGenerationTick = DateTime.UtcNow.Ticks,
                                  DocumentCommandExecutionOrder = 1,//start at 1 because zero is system generated and reserved
                                  CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                                  CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,
                                  DocumentDateIssued = DateTime.UtcNow,
                                  DocumentReference = commandCreationInfo.DocumentReference,
                                  InspectionBatch = inspectionBatch,
                                  OriginatingReceptionDocument = originatingReceptionDocument,
                                  DocumentIssuerCostCentre = commandCreationInfo.GeneratedByCostCentre,
                                  DocIssuerUser = commandCreationInfo.GeneratedByUser,
                                  DocumentIssuerRoute =r

                              };
            return command;
        }

        /// <summary>
        /// Validation runs in order: an empty id is rejected before any lookup, then the master
        /// entity must exist, then the value is checked against its parameter type.
        /// </summary>
        public ReceptionGrading_Add_InspectionProperty_Command AddInspectionProperty(ReceptionGradingDocument document, CommonCommandInfo commandInfo, CommodityInspectionPropertyRef inspectionProperty, string inspectedValue)
        {
            if (inspectionProperty.Id == Guid.Empty)
                throw new DocumentCommandFactoryException(CommandType.ReceptionGrading_Add_InspectionProperty, Guid.Empty,
                    "Invalid inspection property passed to factory.create");
            // The result is cast with "as", so a lookup that returns null, or returns an entity
            // that is not a CommodityInspectionProperty, leaves this null and throws below.
            var masterInspectionProp = _masterDataLookupService.GetEntity<CommodityInspectionPropertyRef>(inspectionProperty) as CommodityInspectionProperty;
            if (masterInspectionProp == null)
                throw new DocumentCommandFactoryException(CommandType.ReceptionGrading_Grade, Guid.Empty,
                    "Invalid inspection property passed to factory.create");

            // Only inspection properties of the Numeric parameter type are checked for content, and
            // then the value must parse as an int: "12" passes, while "12.5", "" or null throw.
            // Values for any other parameter type are passed through unchecked.
            if (masterInspectionProp.InspectionParameterType == Domain.Master.InspectionParameterType.Numeric)
            {
                int value;
                // TryParse uses the current culture and accepts a leading sign or surrounding
                // whitespace, so " -7 " passes; the parsed number is discarded and the original
                // string is stored.
                var parsed = int.TryParse(inspectedValue, out value);
                if(!parsed)
                    throw new DocumentCommandFactoryException(CommandType.ReceptionGrading_Add_InspectionProperty, Guid.Empty,
                    "Invalid inspection parameter type passed to factory.create");
            }


            // The inspected value is stored exactly as passed, not in its parsed form. If the
            // document's last executed order is 3, this command gets order 4.
            var command = new ReceptionGrading_Add_InspectionProperty_Command()
                              {
                                  CommandId = Guid.NewGuid(),
                                  ApplyToDocument = document.GetDocumentRef(),
                                  CommandGenerationTick = DateTime.UtcNow.Ticks,
                                  DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                                  CommandGeneratedByUser = commandInfo.GeneratedByUser,
                                  CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                                  InspectionProperty = inspectionProperty,
                                  InspectedValue = inspectedValue
                              };

            return command;
        }

        /// <summary>
        /// Takes two creation contexts: commandCreationInfo goes to the inner workflow command, and
        /// commandInfo stamps the outer command on the grading document. The weighing scale id is
        /// checked here, before the inner factory is called.
        /// </summary>
        public ReceptionGrading_BatchInspectionWeighing_Create_Command BatchInspectionWeighingCreate(
            ReceptionGradingDocument document, 
            CommonCommandCreationInfo commandCreationInfo, 
            CommonCommandInfo commandInfo, 
            DocumentRef parentDocument, 
            WeighScaleRef weighingScale, 
            InspectionType inspectionType,
            CommodityBatch batchSubmittedForInspection)
        {
            if (weighingScale.Id == Guid.Empty)
                throw new DocumentCommandFactoryException(CommandType.BINSP_CreateBatchInspectionWeighingWorkflow, Guid.Empty,
                    "Invalid weighing Scale passed to factory.create");

            // The inner command is built against parentDocument, which is passed through as given
            // and is not checked against the grading document.
            var genericCommand = _batchInspectionWeighingWorkflowDocumentCommandFactory.Create(
                commandCreationInfo, 
                parentDocument, 
                weighingScale, 
                inspectionType,
                batchSubmittedForInspection);

            // The outer command carries the inner one in DelegatedCommand. Its order comes from
            // the grading document's counter, not from the weighing document's.
            var command = new ReceptionGrading_BatchInspectionWeighing_Create_Command()
                              {
                                  CommandId = Guid.NewGuid(),
                                  ApplyToDocument = document.GetDocumentRef(),
                                  CommandGenerationTick = DateTime.UtcNow.Ticks,
                                  DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                                  CommandGeneratedByUser = commandInfo.GeneratedByUser,
                                  CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                                  DelegatedCommand = genericCommand
                              };

            return command;
        }

        /// <summary>
        /// Records a container's net weight on the weighing document already attached to the
        /// grading document. No checks are done here; any validation is left to the inner factory.
        /// </summary>
        public ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command BatchInspectionWeighingAddContainerWeight(
            ReceptionGradingDocument document, 
            CommonCommandInfo commandInfo, 
            ContainerInfo containerInfo, 
            Domain.InventoryEntities.CommodityUnitOfMeasure netWeight)
        {
            // The "as" cast yields null when BatchWeighingDocument is not a
            // BatchInspectionWeighingWorkflowDocument, and that null is passed to the inner
            // factory as is.
            var document_casted = document.BatchWeighingDocument as BatchInspectionWeighingWorkflowDocument;

            // The same commandInfo stamps both the inner command and the outer wrapper.
            var genericCommand = _batchInspectionWeighingWorkflowDocumentCommandFactory.AddBatchInspectionWeighingWorkflowContainer(
                document_casted, 
                commandInfo, 
                containerInfo, 
                netWeight);

            // Wraps the inner command so that it is applied through the grading document. Its
            // order is the grading document's last executed order plus one.
            var command = new ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command()
                              {
                                  CommandId = Guid.NewGuid(),
                                  ApplyToDocument = document.GetDocumentRef(),
                                  CommandGenerationTick = DateTime.UtcNow.Ticks,
                                  DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                                  CommandGeneratedByUser = commandInfo.GeneratedByUser,
                                  CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                                  DelegatedCommand = genericCommand
                              };

            return command;

        }

        /// <summary>
        /// Confirms the attached weighing workflow. Like the container weight method, it casts
        /// BatchWeighingDocument with "as" and leaves all validation to the inner factory.
        /// </summary>
        public ReceptionGrading_BatchInspectionWeighing_Confirm_Command BatchInspectionWeighingConfirm(ReceptionGradingDocument document, CommonCommandInfo commandInfo)
        {
            var document_casted = document.BatchWeighingDocument as BatchInspectionWeighingWorkflowDocument;
            var genericCommand = _batchInspectionWeighingWorkflowDocumentCommandFactory.Confirm(
                document_casted,
                commandInfo);

            // The wrapper's order comes from the grading document, so a confirm built after an
            // unapplied container weight command gets the same number as that command.
            var command = new ReceptionGrading_BatchInspectionWeighing_Confirm_Command()
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = genericCommand
            };

            return command;
        }

        /// <summary>
        /// The grade must have a non-empty id and must resolve in master data. No cast is made on
        /// the lookup, so any non-null entity returned for the reference is accepted.
        /// </summary>
        public ReceptionGrading_Grade_Command Grade(ReceptionGradingDocument document, CommonCommandInfo commandInfo, CommodityGradeRef grade, bool? gradingStatus = true)
        {
            if (grade.Id == Guid.Empty)
                throw new DocumentCommandFactoryException(CommandType.ReceptionGrading_Grade, Guid.Empty,
                    "Invalid grade passed to factory.create");
            
            if (_masterDataLookupService.GetEntity<CommodityGradeRef>(grade) == null)
                throw new DocumentCommandFactoryException(CommandType.ReceptionGrading_Grade, Guid.Empty,
                    "Invalid grade passed to factory.create");

            // A null gradingStatus becomes true, so only an explicit false records a negative
            // grading. Both omitting the argument and passing null give true.
            var command = new ReceptionGrading_Grade_Command()
                              {
                                  GradingStatus = gradingStatus??true,
                                  CommandId = Guid.NewGuid(),
                                  ApplyToDocument = document.GetDocumentRef(),
                                  CommandGenerationTick = DateTime.UtcNow.Ticks,
                                  DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                                  CommandGeneratedByUser = commandInfo.GeneratedByUser,
                                  CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                                  Grade = grade
                              };
            return command;
        }
    }
}
