/*
 * Routes each incoming sourcing-document command to the handler registered for its kind. The
 * constructor receives the handlers as parameters and stores each one in a readonly field, and the
 * service keeps no other state. Execute reads the command's CommandType, casts the command with as
 * to the class expected for that kind, and passes both to ExecuteViaHandler. ExecuteViaHandler
 * rejects a failed cast or a missing handler before it calls the handler's Execute. A command kind
 * that has no case in the switch ends in a CommandExecutionException. To support a new kind, add a
 * field, a constructor parameter, its assignment and a case in Execute, and keep all four in step.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.BatchInspectionWeighingWorkflowCommandHandler;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.CommodityMovementCommandHandlers;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InventoryAllocation;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InventoryDeallocation;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.Utility;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleUnloadingDocumentCommandHandlers;
using Solnoto.Core.DomainCommands.CommandHandlers.VehicleLoadingHandler;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Utility;

using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands;

using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Command = Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Command;

namespace Solnoto.Core.DomainCommands.CommandServices
{
    /// <summary>
    /// Dispatcher behind IExecuteCommandService. It holds one readonly handler field per command
    /// kind, fills them once in the constructor and only reads them afterwards. Nothing is written
    /// after construction, so the service itself carries no per-call state, and repeated Execute
    /// calls on one instance do not affect each other through this class.
    /// </summary>
    public class ExecuteCommandService : IExecuteCommandService
    {
        /// <summary>
        /// Each handler field is assigned once, from its constructor parameter. Each is read by
        /// exactly one case in Execute, so removing a case leaves its handler injected but never
        /// called.
        /// </summary>
        private readonly ICreateFieldAcquisitionDocumentCommandHandler _createFieldAcquisitionDocumentCommandHandler;
        private readonly ICreateFieldAcquisitionDocumentWeighingWorkflowCommandHandler _createFieldAcquisitionDocumentWeighingWorkflowCommandHandler;
        private readonly ICreateHubAcquisitionDocumentCommandHandler _createHubAcquisitionDocumentCommandHandler;
        private readonly ICreateHubAcquisitionDocumentWeighingWorkflowCommandHandler _createHubAcquisitionDocumentWeighingWorkflowCommandHandler;
        private readonly IConfirmHubAcquisitionDocumentCommandHandler _confirmHubAcquisitionDocumentCommandHandler;
        private readonly IHubAcquisitionDocumentAddInspectionWeighBridgeLoadedCommandHandler _hubAcquisitionDocumentAddInspectionWeighBridgeLoadedCommandHandler;
        private readonly ICreateInspectionWeighingWorkflowDocumentCommandHandler _createInspectionWeighingWorkflowDocumentCommandHandler;
        private readonly IAddInspectionWeighingWorkflowLineItemCommandHandler _addInspectionWeighingWorkflowLineItemCommandHandler;
        private readonly IConfirmInspectionWeighingWorkflowDocumentCommandHandler _confirmInspectionWeighingWorkflowDocumentCommandHandler;
        /// <summary>
        /// The interface and the field keep the spelling Unoaded. This handler serves the WBINSP
        /// unloaded-vehicle-weight case, so a search for Unloaded alone will not find it.
        /// </summary>
        private readonly IAddWeighbridgeInspectionWeighingWorkflowUnoadedVehicleCommandHandler
            _addWeighbridgeInspectionWeighingWorkflowUnoadedVehicleCommandHandler;
        /// <summary>
        /// The field name drops the Field prefix of its interface. It holds the confirm-weighing
        /// handler for field acquisition, which the
        /// FieldAcquisitionConfirmInspectionWeighingWorkflowDocument case uses, and not a hub
        /// handler.
        /// </summary>
        private readonly IFieldAcquisitionDocumentConfirmWeighingWorkflowHandler _acquisitionDocumentConfirmWeighingWorkflowHandler;
        private readonly ICreateWeighbridgeInspectionWorkflowDocumentCommandHandler _createWeighbridgeInspectionWorkflowDocumentCommandHandler;
        private readonly IAddWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler _addWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler;
        private readonly IAddWeighbridgeInspectionWeighingWorkflowLoadedVehicleCommandHandler
            _addWeighbridgeInspectionWeighingWorkflowLoadedVehicleCommandHandler;
        private readonly IConfirmWeighbridgeInspectionWeighingWorkflowCommandHandler
            _confirmWeighbridgeInspectionWeighingWorkflowCommandHandler;
        private readonly IFieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler _fieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler;
        private readonly IConfirmFieldAcquisitionDocumentCommandHandler _confirmFieldAcquisitionDocumentCommandHandler;
        private readonly ICreateVehicleLoadingDocumentCommandHandler _createVehicleLoadingDocumentCommandHandler;

        private readonly IConfirmVehicleLoadingDocumentCommandHandler _confirmVehicleLoadingDocumentCommandHandler;


        /// <summary>
        /// The hub acquisition weighbridge container-info, confirm and unloaded-weight handlers sit
        /// here, away from the loaded-weight handler declared above. Each is still reached only
        /// through its own CommandType case.
        /// </summary>
        private readonly IHubAcquisitionDocumentAddInspectionWeighBridgeContainerInfoCommandHandler
            _hubAcquisitionDocumentAddInspectionWeighBridgeContainerInfoCommandHandler;

        private readonly IHubAcquisitionDocumentConfirmWeighingWorkflowHandler
            _hubAcquisitionDocumentConfirmWeighingWorkflowHandler;

        private readonly IHubAcquisitionDocumentAddInspectionWeighBridgeUnloadedCommandHandler
            _hubAcquisitionDocumentAddInspectionWeighBridgeUnloadedCommandHandler;

        private readonly IAddVehicleLoadingDocumentLineItemCommandHandler _addVehicleLoadingDocumentLineItemCommandHandler;

        /// <summary>
        /// Manifest II create, add-loading-batch and confirm handlers. The manifest II
        /// unloading-details handler is declared further down, and the manifest II cases in Execute
        /// read all four.
        /// </summary>
        private readonly ICreateVehicleManifestIICommandHandler
            _createVehicleManifestIiCommandHandler;

        private readonly IAddVehicleManifestIIVehicleLoadingBatchCommandHandler
            _addVehicleManifestIiVehicleLoadingBatchCommandHandler;

        private readonly IConfirmVehicleManifestIICommandHandler
            _confirmVehicleManifestIiCommandHandler;

        /// <summary>
        /// Vehicle manifest weighbridge workflow handlers, one per step: create, loaded weight,
        /// unloaded weight and container info. The confirm handler for this workflow is declared
        /// after the manifest II unloading-details field.
        /// </summary>
        private readonly ICreateVehicleManifestWeighbridgeWeighingWorkflowCommandHandler
            _createVehicleManifestWeighbridgeWeighingWorkflowCommandHandler;

        private readonly IAddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler
            _addVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler;

        private readonly IAddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommandHandler
            _addVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommandHandler;

        private readonly IAddVehicleManifestWeighbridgeWorkflowContainerInfoCommandHandler
            _addVehicleManifestWeighbridgeWorkflowContainerInfoCommandHandler;


        /// <summary>
        /// Filled from the last constructor parameter, not from one next to the other manifest II
        /// parameters. Any reordering of the parameter list must keep this pairing intact.
        /// </summary>
        private readonly IAddVehicleManifestIIVehicleUnloadingDetailsCommandHandler _addVehicleManifestIIVehicleUnloadingDetailsCommandHandler;
        private readonly IConfirmVehicleManifestWeighbridgeWorkflowCommandHandler
            _confirmVehicleManifestWeighbridgeWorkflowCommandHandler;

        /// <summary>
        /// Reception grading handlers. The batch inspection weighing handlers in this group belong
        /// to grading and are separate fields from the BINSP batch inspection weighing handlers
        /// below. Each set is reached only through its own command kinds.
        /// </summary>
        private readonly IReceptionGradingCreateCommandHandler
            _receptionGradingCreateCommandHandler;

        private readonly IReceptionGradingAddInspectionPropertyCommandHandler
            _receptionGradingAddInspectionPropertyCommandHandler;

        private readonly IReceptionGradingBatchInspectionWeighingCreateCommandHandler
            _receptionGradingBatchInspectionWeighingCreateCommandHandler;

        private readonly IReceptionGradingBatchInspectionWeighingAddContainerWeightCommandHandler
            _receptionGradingBatchInspectionWeighingAddContainerWeightCommandHandler;

        private readonly IReceptionGradingBatchInspectionWeighingConfirmCommandHandler
            _receptionGradingBatchInspectionWeighingConfirmCommandHandler;

        private readonly IReceptionGradingGradeCommandHandler
            _receptionGradingGradeCommandHandler;

        private readonly ICreateBatchInspectionWeighingWorkflowCommandHandler
            _createBatchInspectionWeighingWorkflowCommandHandler;

        private readonly IAddBatchInspectionWeighingWorkflowContainerCommandHandler
            _addBatchInspectionWeighingWorkflowContainerCommandHandler;

        private readonly IConfirmBatchInspectionWeighingWorkflowCommandHandler
            _confirmBatchInspectionWeighingWorkflowCommandHandler;

        private readonly ICreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommandHandler
            _acquisitionDocumentFlatbedWeighingWorkflowCommandHandler;

       private readonly IHubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommandHandler
           _acquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommandHandler;

        /// <summary>
        /// Despite the name ending in Command, this field holds the confirm handler for the hub
        /// acquisition flatbed weighing workflow. Execute passes it a
        /// HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand.
        /// </summary>
        private readonly IConfirmHubAcquisitionDocumentFlatbedWeighingWorkflowCommandHandler
            _acquisitionDocumentFlatbedWeighingWorkflowCommand;

        private readonly ICreateVehicleManifestFlatbedWeighingWorkflowCommandHandler
            _createVehicleManifestFlatbedWeighingWorkflowCommandHandler;

        private readonly IAddVehicleManifestFlatbedLineItemWorkflowCommandHandler
            _addVehicleManifestFlatbedLineItemWorkflowCommandHandler;

        private readonly IConfirmVehicleManifestFlatbedWeighingWorkflowCommandHandler
            _confirmVehicleManifestFlatbedWeighingWorkflowCommandHandler;

        /// <summary>
        /// Transfer and release document handlers are parallel but separate fields. Each
        /// CommandType names exactly one field, so a transfer command never reaches a release
        /// handler and the reverse is also true.
        /// </summary>
        private readonly ITransferDocumentCreateCommandHandler
            _transferDocumentCreateCommandHandler;

        private readonly ITransferDocumentAddDetailsCommandHandler
            _transferDocumentAddDetailsCommandHandler;

        private readonly ITransferDocumentConfirmCommandHandler
            _transferDocumentConfirmCommandHandler;

        /// <summary>
        /// The IsAlive handler is dispatched through the same path as the document handlers, so it
        /// passes the same cast and null-handler checks.
        /// </summary>
        private readonly IIsAliveCommandHandler _isAliveCommandHandler;

        /// <summary>
        /// Deallocation and allocation have separate handlers and separate cases. This class
        /// imposes no order between them and does not check that a deallocation matches an earlier
        /// allocation.
        /// </summary>
        private readonly IDeallocateInventoryFromWarehouseReceiptCommandHandler
            _deallocateInventoryFromWarehouseReceiptCommandHandler;

        private readonly IAllocateInventoryToWarehouseReceiptCommandHandler 
            _allocateInventoryToWarehouseReceiptCommandHandler;

        private readonly IReleaseDocumentCreateCommandHandler
            _releaseDocumentCreateCommandHandler;

        private readonly IReleaseDocumentAddDetailsCommandHandler
            _releaseDocumentAddDetailsCommandHandler;

        private readonly IReleaseDocumentConfirmCommandHandler
            _releaseDocumentConfirmCommandHandler;

        /// <summary>
        /// Vehicle unloading document handlers, separate from the manifest II unloading-details
        /// handler above. Which one runs depends only on whether the kind is
        /// AddVehicleUnloadingDocumentDetails or AddVehicleManifestIIVehicleUnLoadingDetails.
        /// </summary>
        private readonly ICreateVehicleUnloadingDocumentCommandHandler
            _createVehicleUnloadingDocumentCommandHandler;

        private readonly IAddVehicleUnloadingDocumentDetailsCommandHandler
            _addVehicleUnloadingDocumentDetailsCommandHandler;

        private readonly IConfirmVehicleUnloadingDocumentCommandHandler
            _confirmVehicleUnloadingDocumentCommandHandler;

        /// <summary>
        /// Takes one handler per command kind, in an order that differs from the field declaration
        /// order, and stores each reference unchanged. No argument is checked here, so a null
        /// handler is accepted. It is only reported when a command of that kind reaches
        /// ExecuteViaHandler, which then throws a CommandExecutionException.
        /// </summary>
        public ExecuteCommandService(
            ICreateFieldAcquisitionDocumentCommandHandler createFieldAcquisitionDocumentCommandHandler,
            ICreateFieldAcquisitionDocumentWeighingWorkflowCommandHandler createFieldAcquisitionDocumentWeighingWorkflowCommandHandler,
            ICreateHubAcquisitionDocumentCommandHandler createHubAcquisitionDocumentCommandHandler,
            ICreateHubAcquisitionDocumentWeighingWorkflowCommandHandler createHubAcquisitionDocumentWeighingWorkflowCommandHandler,
            IConfirmHubAcquisitionDocumentCommandHandler confirmHubAcquisitionDocumentCommandHandler,
            IHubAcquisitionDocumentAddInspectionWeighBridgeLoadedCommandHandler hubAcquisitionDocumentAddInspectionWeighBridgeLoadedCommandHandler,
            ICreateInspectionWeighingWorkflowDocumentCommandHandler createInspectionWeighingWorkflowDocumentCommandHandler
            , IAddInspectionWeighingWorkflowLineItemCommandHandler addInspectionWeighingWorkflowLineItemCommandHandler
            , IConfirmInspectionWeighingWorkflowDocumentCommandHandler confirmInspectionWeighingWorkflowDocumentCommandHandler
            , ICreateWeighbridgeInspectionWorkflowDocumentCommandHandler createWeighbridgeInspectionWorkflowDocumentCommandHandler
            , IAddWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler addWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler
            , IFieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler fieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler,
            IConfirmFieldAcquisitionDocumentCommandHandler confirmFieldAcquisitionDocumentCommandHandler,
            ICreateVehicleLoadingDocumentCommandHandler createVehicleLoadingDocumentCommandHandler,
            IConfirmVehicleLoadingDocumentCommandHandler confirmVehicleLoadingDocumentCommandHandler,
            IHubAcquisitionDocumentAddInspectionWeighBridgeContainerInfoCommandHandler hubAcquisitionDocumentAddInspectionWeighBridgeContainerInfoCommandHandler,
            IAddWeighbridgeInspectionWeighingWorkflowLoadedVehicleCommandHandler addWeighbridgeInspectionWeighingWorkflowLoadedVehicleCommandHandler,
            IAddWeighbridgeInspectionWeighingWorkflowUnoadedVehicleCommandHandler
                addWeighbridgeInspectionWeighingWorkflowUnoadedVehicleCommandHandler,
            IConfirmWeighbridgeInspectionWeighingWorkflowCommandHandler confirmWeighbridgeInspectionWeighingWorkflowCommandHandler,
            IFieldAcquisitionDocumentConfirmWeighingWorkflowHandler acquisitionDocumentConfirmWeighingWorkflowHandler,
            IHubAcquisitionDocumentConfirmWeighingWorkflowHandler hubAcquisitionDocumentConfirmWeighingWorkflowHandler,
            IHubAcquisitionDocumentAddInspectionWeighBridgeUnloadedCommandHandler hubAcquisitionDocumentAddInspectionWeighBridgeUnloadedCommandHandler,
            IAddVehicleLoadingDocumentLineItemCommandHandler addVehicleLoadingDocumentLineItemCommandHandler,
            ICreateVehicleManifestIICommandHandler createVehicleManifestIiCommandHandler,
            IAddVehicleManifestIIVehicleLoadingBatchCommandHandler addVehicleManifestIiVehicleLoadingBatchCommandHandler,
            IConfirmVehicleManifestIICommandHandler confirmVehicleManifestIiCommandHandler,
            ICreateVehicleManifestWeighbridgeWeighingWorkflowCommandHandler createVehicleManifestWeighbridgeWeighingWorkflowCommandHandler,
            IAddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler addVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler,
            IAddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommandHandler addVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommandHandler,
            IAddVehicleManifestWeighbridgeWorkflowContainerInfoCommandHandler addVehicleManifestWeighbridgeWorkflowContainerInfoCommandHandler,
            IConfirmVehicleManifestWeighbridgeWorkflowCommandHandler confirmVehicleManifestWeighbridgeWorkflowCommandHandler,
            IReceptionGradingCreateCommandHandler receptionGradingCreateCommandHandler,
            IReceptionGradingAddInspectionPropertyCommandHandler receptionGradingAddInspectionPropertyCommandHandler,
            IReceptionGradingBatchInspectionWeighingCreateCommandHandler receptionGradingBatchInspectionWeighingCreateCommandHandler,
            IReceptionGradingBatchInspectionWeighingAddContainerWeightCommandHandler receptionGradingBatchInspectionWeighingAddContainerWeightCommandHandler
            , IReceptionGradingBatchInspectionWeighingConfirmCommandHandler receptionGradingBatchInspectionWeighingConfirmCommandHandler, IReceptionGradingGradeCommandHandler receptionGradingGradeCommandHandler
            ,ICreateBatchInspectionWeighingWorkflowCommandHandler batchInspectionWeighingWorkflowCommandHandler
            ,IAddBatchInspectionWeighingWorkflowContainerCommandHandler addBatchInspectionWeighingWorkflowContainerCommandHandler
            ,IConfirmBatchInspectionWeighingWorkflowCommandHandler confirmBatchInspectionWeighingWorkflowCommandHandler
            , ICreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommandHandler acquisitionDocumentFlatbedWeighingWorkflowCommandHandler
            , IHubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommandHandler acquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommandHandler,
            IConfirmHubAcquisitionDocumentFlatbedWeighingWorkflowCommandHandler  acquisitionDocumentFlatbedWeighingWorkflowCommand,
            ICreateVehicleManifestFlatbedWeighingWorkflowCommandHandler createVehicleManifestFlatbedWeighingWorkflowCommandHandler
            ,IAddVehicleManifestFlatbedLineItemWorkflowCommandHandler addVehicleManifestFlatbedLineItemWorkflowCommandHandler
            ,IConfirmVehicleManifestFlatbedWeighingWorkflowCommandHandler confirmVehicleManifestFlatbedWeighingWorkflowCommandHandler,
            ITransferDocumentCreateCommandHandler transferDocumentCreateCommandHandler,
            ITransferDocumentAddDetailsCommandHandler transferDocumentAddDetailsCommandHandler,
            ITransferDocumentConfirmCommandHandler transferDocumentConfirmCommandHandler,
            IIsAliveCommandHandler isAliveCommandHandler,
            IDeallocateInventoryFromWarehouseReceiptCommandHandler deallocateInventoryFromWarehouseReceiptCommandHandler, 
            IAllocateInventoryToWarehouseReceiptCommandHandler allocateInventoryToWarehouseReceiptCommandHandler,
            IReleaseDocumentCreateCommandHandler releaseDocumentCreateCommandHandler,
            IReleaseDocumentAddDetailsCommandHandler releaseDocumentAddDetailsCommandHandler,
            IReleaseDocumentConfirmCommandHandler releaseDocumentConfirmCommandHandler,
            ICreateVehicleUnloadingDocumentCommandHandler createVehicleUnloadingDocumentCommandHandler,
            IAddVehicleUnloadingDocumentDetailsCommandHandler addVehicleUnloadingDocumentDetailsCommandHandler,
            IConfirmVehicleUnloadingDocumentCommandHandler confirmVehicleUnloadingDocumentCommandHandler,
            IAddVehicleManifestIIVehicleUnloadingDetailsCommandHandler addVehicleManifestIiVehicleUnloadingDetailsCommandHandler)
        {
            // These lines only copy references. No handler is called or wrapped, so construction
            // does nothing beyond keeping the handlers for Execute.
            _createFieldAcquisitionDocumentCommandHandler = createFieldAcquisitionDocumentCommandHandler;
            _createFieldAcquisitionDocumentWeighingWorkflowCommandHandler = createFieldAcquisitionDocumentWeighingWorkflowCommandHandler;
            _createHubAcquisitionDocumentCommandHandler = createHubAcquisitionDocumentCommandHandler;
            _createHubAcquisitionDocumentWeighingWorkflowCommandHandler = createHubAcquisitionDocumentWeighingWorkflowCommandHandler;
            _confirmHubAcquisitionDocumentCommandHandler = confirmHubAcquisitionDocumentCommandHandler;
            _hubAcquisitionDocumentAddInspectionWeighBridgeLoadedCommandHandler = hubAcquisitionDocumentAddInspectionWeighBridgeLoadedCommandHandler;
            _createInspectionWeighingWorkflowDocumentCommandHandler = createInspectionWeighingWorkflowDocumentCommandHandler;
            _addInspectionWeighingWorkflowLineItemCommandHandler = addInspectionWeighingWorkflowLineItemCommandHandler;
            _confirmInspectionWeighingWorkflowDocumentCommandHandler = confirmInspectionWeighingWorkflowDocumentCommandHandler;
            _createWeighbridgeInspectionWorkflowDocumentCommandHandler = createWeighbridgeInspectionWorkflowDocumentCommandHandler;
            _addWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler = addWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler;
            _fieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler = fieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler;
            _confirmFieldAcquisitionDocumentCommandHandler = confirmFieldAcquisitionDocumentCommandHandler;
            _createVehicleLoadingDocumentCommandHandler = createVehicleLoadingDocumentCommandHandler;
            _confirmVehicleLoadingDocumentCommandHandler = confirmVehicleLoadingDocumentCommandHandler;
            _hubAcquisitionDocumentAddInspectionWeighBridgeContainerInfoCommandHandler = hubAcquisitionDocumentAddInspectionWeighBridgeContainerInfoCommandHandler;
            _addWeighbridgeInspectionWeighingWorkflowLoadedVehicleCommandHandler = addWeighbridgeInspectionWeighingWorkflowLoadedVehicleCommandHandler;
            _addWeighbridgeInspectionWeighingWorkflowUnoadedVehicleCommandHandler = addWeighbridgeInspectionWeighingWorkflowUnoadedVehicleCommandHandler;
            _confirmWeighbridgeInspectionWeighingWorkflowCommandHandler = confirmWeighbridgeInspectionWeighingWorkflowCommandHandler;
            _acquisitionDocumentConfirmWeighingWorkflowHandler = acquisitionDocumentConfirmWeighingWorkflowHandler;
            _hubAcquisitionDocumentConfirmWeighingWorkflowHandler = hubAcquisitionDocumentConfirmWeighingWorkflowHandler;
            _hubAcquisitionDocumentAddInspectionWeighBridgeUnloadedCommandHandler = hubAcquisitionDocumentAddInspectionWeighBridgeUnloadedCommandHandler;
            _addVehicleLoadingDocumentLineItemCommandHandler = addVehicleLoadingDocumentLineItemCommandHandler;
            _createVehicleManifestIiCommandHandler = createVehicleManifestIiCommandHandler;
            _addVehicleManifestIiVehicleLoadingBatchCommandHandler = addVehicleManifestIiVehicleLoadingBatchCommandHandler;
            // The parameter spells II as Ii while this field keeps II. A search for one spelling
            // will miss the other when tracing where the manifest II unloading-details handler
            // comes from.
            _addVehicleManifestIIVehicleUnloadingDetailsCommandHandler = addVehicleManifestIiVehicleUnloadingDetailsCommandHandler;
            _confirmVehicleManifestIiCommandHandler = confirmVehicleManifestIiCommandHandler;
            _createVehicleManifestWeighbridgeWeighingWorkflowCommandHandler = createVehicleManifestWeighbridgeWeighingWorkflowCommandHandler;
            _addVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler = addVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler;
            _addVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommandHandler = addVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommandHandler;
            _addVehicleManifestWeighbridgeWorkflowContainerInfoCommandHandler = addVehicleManifestWeighbridgeWorkflowContainerInfoCommandHandler;
            _confirmVehicleManifestWeighbridgeWorkflowCommandHandler = confirmVehicleManifestWeighbridgeWorkflowCommandHandler;
            _receptionGradingCreateCommandHandler = receptionGradingCreateCommandHandler;
            _receptionGradingAddInspectionPropertyCommandHandler = receptionGradingAddInspectionPropertyCommandHandler;
            _receptionGradingBatchInspectionWeighingCreateCommandHandler = receptionGradingBatchInspectionWeighingCreateCommandHandler;
            _receptionGradingBatchInspectionWeighingAddContainerWeightCommandHandler = receptionGradingBatchInspectionWeighingAddContainerWeightCommandHandler;
            _receptionGradingBatchInspectionWeighingConfirmCommandHandler = receptionGradingBatchInspectionWeighingConfirmCommandHandler;
            _receptionGradingGradeCommandHandler = receptionGradingGradeCommandHandler;
            // This parameter is named without the Create prefix, but it is the create handler for
            // the batch inspection weighing workflow. The
            // BINSP_CreateBatchInspectionWeighingWorkflow case reads it through this field.
            _createBatchInspectionWeighingWorkflowCommandHandler = batchInspectionWeighingWorkflowCommandHandler;
            _addBatchInspectionWeighingWorkflowContainerCommandHandler = addBatchInspectionWeighingWorkflowContainerCommandHandler;
            _confirmBatchInspectionWeighingWorkflowCommandHandler = confirmBatchInspectionWeighingWorkflowCommandHandler;
            _acquisitionDocumentFlatbedWeighingWorkflowCommandHandler = acquisitionDocumentFlatbedWeighingWorkflowCommandHandler;
            _acquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommandHandler = acquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommandHandler;
            _acquisitionDocumentFlatbedWeighingWorkflowCommand = acquisitionDocumentFlatbedWeighingWorkflowCommand;
            _createVehicleManifestFlatbedWeighingWorkflowCommandHandler = createVehicleManifestFlatbedWeighingWorkflowCommandHandler;
            _addVehicleManifestFlatbedLineItemWorkflowCommandHandler = addVehicleManifestFlatbedLineItemWorkflowCommandHandler;
            _confirmVehicleManifestFlatbedWeighingWorkflowCommandHandler = confirmVehicleManifestFlatbedWeighingWorkflowCommandHandler;
            _transferDocumentCreateCommandHandler = transferDocumentCreateCommandHandler;
            _transferDocumentAddDetailsCommandHandler = transferDocumentAddDetailsCommandHandler;
            _transferDocumentConfirmCommandHandler = transferDocumentConfirmCommandHandler;
            _isAliveCommandHandler = isAliveCommandHandler;
            _deallocateInventoryFromWarehouseReceiptCommandHandler = deallocateInventoryFromWarehouseReceiptCommandHandler;
            _allocateInventoryToWarehouseReceiptCommandHandler = allocateInventoryToWarehouseReceiptCommandHandler;
            _releaseDocumentCreateCommandHandler = releaseDocumentCreateCommandHandler;
            _releaseDocumentAddDetailsCommandHandler = releaseDocumentAddDetailsCommandHandler;
            _releaseDocumentConfirmCommandHandler = releaseDocumentConfirmCommandHandler;
            _createVehicleUnloadingDocumentCommandHandler = createVehicleUnloadingDocumentCommandHandler;
            _addVehicleUnloadingDocumentDetailsCommandHandler = addVehicleUnloadingDocumentDetailsCommandHandler;
            _confirmVehicleUnloadingDocumentCommandHandler = confirmVehicleUnloadingDocumentCommandHandler;
        }


        /// <summary>
        /// Dispatches one command synchronously. The call returns when the chosen handler's Execute
        /// returns, and any exception the handler throws passes out unchanged, because nothing here
        /// catches. The CommandType value alone selects the case, and the command's runtime class
        /// is checked afterwards by the cast. No record of earlier commands is kept, so create, add
        /// and confirm steps for one document are not ordered here: a confirm sent first still
        /// reaches its confirm handler.
        /// </summary>
        public void Execute(Command command)
        {
            // The command is dereferenced here before any check. A null argument therefore throws
            // NullReferenceException rather than either of the exceptions in ExecuteViaHandler.
            switch (command.CommandType)
            {
                // Every case follows one pattern: cast with as to the class expected for the kind,
                // then pass the result and the matching handler on. Example: a
                // CreateHubAcquisitionDocumentCommand whose CommandType is
                // CreateHubAcquisitionDocument casts to itself and reaches the hub create handler.
                // An object of an unrelated class carrying the same CommandType casts to null, and
                // ExecuteViaHandler throws. Instances of subclasses of the expected class also
                // pass the as cast.
                case CommandType.CreateHubAcquisitionDocument:
                    ExecuteViaHandler(command as CreateHubAcquisitionDocumentCommand, _createHubAcquisitionDocumentCommandHandler);
                    break;
                case CommandType.ConfirmHubAcquisitionDocument:
                    ExecuteViaHandler(command as ConfirmHubAcquisitionDocumentCommand, _confirmHubAcquisitionDocumentCommandHandler);
                    break;
                // ExecuteViaHandler infers its type argument from both arguments. A case compiles
                // only when its handler field can serve as a handler for the cast command type, so
                // pairing a case with an unrelated handler field is caught at build time instead
                // of at run time.
                case CommandType.CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflow:
                    ExecuteViaHandler(command as CreateHubAcquisitionDocumentWeighBridgeWeighingWorkflowCommand, _createHubAcquisitionDocumentWeighingWorkflowCommandHandler);
                    break;
                // Loaded and unloaded hub weighbridge weights are separate kinds with separate
                // command classes. A loaded-weight object sent with the unloaded kind fails the
                // cast below unless its class derives from
                // HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand, and then
                // ExecuteViaHandler throws.
                case CommandType.HubAcquisitionDocumentInspectionWeighBridgeLoadedWeigh:
                    ExecuteViaHandler(command as HubAcquisitionDocumentInspectionWeighBridgeLoadedWeighCommand, _hubAcquisitionDocumentAddInspectionWeighBridgeLoadedCommandHandler);
                    break;
                case CommandType.HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeigh:
                    ExecuteViaHandler(command as HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand, _hubAcquisitionDocumentAddInspectionWeighBridgeUnloadedCommandHandler);
                    break;
                case CommandType.HubAcquisitionDocumentInspectionWeighBridgeContainerInfo:
                    ExecuteViaHandler(command as HubAcquisitionDocumentInspectionWeighBridgeContainerInfoCommand, _hubAcquisitionDocumentAddInspectionWeighBridgeContainerInfoCommandHandler);
                    break;
                case CommandType.HubAcquisitionWeighingDocumentConfirmWeighBridgeWeighingWorkflow:
                    ExecuteViaHandler(command as HubAcquisitionWeighingDocumentConfirmWeighingWorkflowCommand, _hubAcquisitionDocumentConfirmWeighingWorkflowHandler);

                    break;

                // The hub flatbed workflow has its own create, add-line-item and confirm kinds,
                // separate from the weighbridge kinds above. A flatbed command never reaches a
                // weighbridge handler, because only the CommandType picks the case.
                case CommandType.CreateHubAcquisitionDocumentFlatbedWeighingWorkflow:
                    ExecuteViaHandler(command as CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand, _acquisitionDocumentFlatbedWeighingWorkflowCommandHandler);
                    break;

                case CommandType.HubAcquisitionDocumentInspectionFlatbedAddLineItem:
                    ExecuteViaHandler(command as HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommand,
                        _acquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommandHandler);
                    break;

                case CommandType.HubAcquisitionDocumentConfirmFlatbedWeighingWorkflow:
                    ExecuteViaHandler(command as HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand, _acquisitionDocumentFlatbedWeighingWorkflowCommand);
                    break;

                // The FINSP_ kinds route to the inspection weighing workflow handlers: create, add
                // line item and confirm. Their field names omit the Field word that the command
                // class names carry.
                case CommandType.FINSP_CreateCommododityFieldInspectionWeighing:

                    ExecuteViaHandler(command as CreateFieldInspectionWeighingWorkflowDocumentCommand, _createInspectionWeighingWorkflowDocumentCommandHandler);

                    break;
                case CommandType.FINSP_AddCommodityFieldInspectionWeighingLineItem:

                    ExecuteViaHandler(command as AddFieldInspectionWeighingWorkflowLineItemCommand, _addInspectionWeighingWorkflowLineItemCommandHandler);

                    break;
                case CommandType.FINSP_ConfirmCommodityFieldInspectionWeighing:

                    ExecuteViaHandler(command as ConfirmFieldInspectionWeighingWorkflowDocumentCommand, _confirmInspectionWeighingWorkflowDocumentCommandHandler);

                    break;
                // The WBINSP_ kinds cover the weighbridge inspection workflow: create, loaded and
                // unloaded vehicle weights, container info and confirm. The order of cases in the
                // switch has no effect on dispatch, because each enum value can match only one
                // label and a duplicate label would not compile.
                case CommandType.WBINSP_CreateWeighbridgeInspectionWeighingWorkflowDocument:

                    ExecuteViaHandler(command as CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand, _createWeighbridgeInspectionWorkflowDocumentCommandHandler);

                    break;

                case CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeight:

                    ExecuteViaHandler(command as AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand, _addWeighbridgeInspectionWeighingWorkflowLoadedVehicleCommandHandler);

                    break;

                case CommandType.WBINSP_ConfirmWeighbridgeInspectionWeighingWorkflow:

                    ExecuteViaHandler(command as ConfirmWeighbridgeInspectionWeighingWorkflowCommand, _confirmWeighbridgeInspectionWeighingWorkflowCommandHandler);

                    break;

                case CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeight:

                    ExecuteViaHandler(command as AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand, _addWeighbridgeInspectionWeighingWorkflowUnoadedVehicleCommandHandler);

                    break;
                case CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo:

                    ExecuteViaHandler(command as AddWeighbridgeInspectionWorkflowContainerInfoCommand, _addWeighbridgeInspectionWeighingWorkflowContainerInfoCommandHandler);

                    break;

                case CommandType.CreateFieldAcquisitionDocument:
                    ExecuteViaHandler(command as CreateFieldAcquisitionDocumentCommand, _createFieldAcquisitionDocumentCommandHandler);
                    break;

                case CommandType.CreateFieldAcquisitionDocumentWeighingWorkflow:
                    ExecuteViaHandler(command as CreateFieldAcquisitionDocumentWeighingWorkflowCommand, _createFieldAcquisitionDocumentWeighingWorkflowCommandHandler);
                    break;

                // Example: a FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand
                // sent with this kind reaches the field acquisition add-line-item handler. If it
                // is sent with FINSP_AddCommodityFieldInspectionWeighingLineItem instead, the cast
                // to AddFieldInspectionWeighingWorkflowLineItemCommand returns null unless its
                // class derives from that one, and the call throws.
                case CommandType.FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItem:
                    ExecuteViaHandler(command as FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand, _fieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler);
                    break;
                // Field acquisition has two confirm kinds. This one goes to the weighing-workflow
                // confirm handler, and ConfirmFieldAcquisitionDocument goes to the document
                // confirm handler. A command carrying the wrong one of the two kinds fails the
                // cast rather than reaching the other handler.
                case CommandType.FieldAcquisitionConfirmInspectionWeighingWorkflowDocument:
                    ExecuteViaHandler(command as FieldAcquisitionDocumentConfirmWeighingWorkflowCommand, _acquisitionDocumentConfirmWeighingWorkflowHandler);
                    break;
                case CommandType.ConfirmFieldAcquisitionDocument:
                    ExecuteViaHandler(command as ConfirmFieldAcquisitionDocumentCommand, _confirmFieldAcquisitionDocumentCommandHandler);
                    break;
                case CommandType.CreateVehicleLoadingDocument:
                    ExecuteViaHandler(command as CreateVehicleLoadingDocumentCommand, _createVehicleLoadingDocumentCommandHandler);
                    break;
                case CommandType.AddVehicleLoadingDocumentLineItem:
                    ExecuteViaHandler(command as AddVehicleLoadingDocumentLineItemCommand, _addVehicleLoadingDocumentLineItemCommandHandler);
                    break;
                case CommandType.ConfirmVehicleLoading:
                    ExecuteViaHandler(command as ConfirmVehicleLoadingDocumentCommand, _confirmVehicleLoadingDocumentCommandHandler);
                    break;

                // Vehicle loading and unloading each follow a create, add and confirm triple with
                // distinct handler fields. A loading command therefore never reaches an unloading
                // handler, even though the step names match.
                case CommandType.CreateVehicleUnloadingDocument:
                    ExecuteViaHandler(command as CreateVehicleUnloadingDocumentCommand, _createVehicleUnloadingDocumentCommandHandler);
                    break;

                case CommandType.AddVehicleUnloadingDocumentDetails:
                    ExecuteViaHandler(command as AddVehicleUnloadingDocumentDetailsCommand, _addVehicleUnloadingDocumentDetailsCommandHandler);
                    break;
                case CommandType.ConfirmVehicleUnloading:
                    ExecuteViaHandler(command as ConfirmVehicleUnloadingDocumentCommand, _confirmVehicleUnloadingDocumentCommandHandler);
                    break;

                // Manifest II cases: create, add loading batch, add unloading details and confirm.
                // Each kind has its own handler, and no step here waits for another.
                case CommandType.CreateVehicleManifestII:
                    ExecuteViaHandler(command as CreateVehicleManifestIICommand, _createVehicleManifestIiCommandHandler);
                    break;

                case CommandType.AddVehicleManifestIIVehicleLoadingBatch:
                    ExecuteViaHandler(command as AddVehicleManifestIIVehicleLoadingBatchCommand, _addVehicleManifestIiVehicleLoadingBatchCommandHandler);
                    break;
                // This step is spelled UnLoading in the enum member and the command class but
                // Unloading in the handler field. Search for both spellings when tracing it.
                case CommandType.AddVehicleManifestIIVehicleUnLoadingDetails:
                    ExecuteViaHandler(command as AddVehicleManifestIIVehicleUnLoadingDetailsCommand, _addVehicleManifestIIVehicleUnloadingDetailsCommandHandler);
                    break;

                case CommandType.ConfirmVehicleManifestII:
                    // The ConfirmVehicleManifestII kind casts to ConfirmVehicleManifestCommand, a
                    // class without II in its name. An object of any class not derived from that
                    // one fails the cast and makes ExecuteViaHandler throw.
                    ExecuteViaHandler(command as ConfirmVehicleManifestCommand, _confirmVehicleManifestIiCommandHandler);
                    break;
                // Vehicle manifest weighbridge workflow cases: create, loaded weight, unloaded
                // weight, container info and confirm. Each reads one field, so the manifest and
                // hub weighbridge flows never share a handler.
                case CommandType.CreateVehicleManifestWeighbridgeWeighingWorkflow:
                    ExecuteViaHandler(command as CreateVehicleManifestWeighbridgeWeighingWorkflowCommand, _createVehicleManifestWeighbridgeWeighingWorkflowCommandHandler);
                    break;
                case CommandType.AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeight:
                    ExecuteViaHandler(command as AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand, _addVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler);
                    break;
                case CommandType.AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeight:
                    ExecuteViaHandler(command as AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand, _addVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommandHandler);
                    break;
                case CommandType.AddVehicleManifestWeighbridgeWorkflowContainerInfo:
                    ExecuteViaHandler(command as AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand, _addVehicleManifestWeighbridgeWorkflowContainerInfoCommandHandler);
                    break;
                case CommandType.ConfirmVehicleManifestWeighbridgeWorkflow:
                    ExecuteViaHandler(command as ConfirmVehicleManifestWeighbridgeWorkflowCommand, _confirmVehicleManifestWeighbridgeWorkflowCommandHandler);
                    break;

                // The vehicle manifest flatbed cases parallel the hub flatbed cases above but use
                // separate handler fields. Changing either flatbed flow's wiring leaves the other
                // alone.
                case CommandType.CreateVehicleManifestFlatbedWeighingWorkflow:
                    ExecuteViaHandler(command as CreateVehicleManifestFlatbedWeighingWorkflowCommand
                        , _createVehicleManifestFlatbedWeighingWorkflowCommandHandler);
                    break;

                case CommandType.VehicleManifestInspectionFlatbedAddLineItem:
                    ExecuteViaHandler(command as VehicleManifestFlatbedWeighingWorkflowAddLineItemCommand
                        , _addVehicleManifestFlatbedLineItemWorkflowCommandHandler);
                    break;

                case CommandType.VehicleManifestConfirmFlatbedWeighingWorkflow:
                    ExecuteViaHandler(command as VehicleManifestConfirmFlatbedWeighingWorkflowCommand
                        , _confirmVehicleManifestFlatbedWeighingWorkflowCommandHandler);
                    break;

                // ReceptionGrading_ kinds cover creating the grading document, adding inspection
                // properties, a nested batch inspection weighing (create, add container weight,
                // confirm) and grading. Dispatch alone does not make grading wait until the nested
                // weighing is confirmed.
                case CommandType.ReceptionGrading_Create:
                    ExecuteViaHandler(command as ReceptionGrading_Create_Command
                        , _receptionGradingCreateCommandHandler);
                    break;

                case CommandType.ReceptionGrading_Add_InspectionProperty:
                    ExecuteViaHandler(command as ReceptionGrading_Add_InspectionProperty_Command
                        , _receptionGradingAddInspectionPropertyCommandHandler);
                    break;

                case CommandType.ReceptionGrading_BatchInspectionWeighing_Create:
                    ExecuteViaHandler(command as ReceptionGrading_BatchInspectionWeighing_Create_Command
                        , _receptionGradingBatchInspectionWeighingCreateCommandHandler);
                    break;

                case CommandType.ReceptionGrading_BatchInspectionWeighing_AddContainerWeight:
                    ExecuteViaHandler(command as ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command
                        , _receptionGradingBatchInspectionWeighingAddContainerWeightCommandHandler);
                    break;

                case CommandType.ReceptionGrading_BatchInspectionWeighing_Confirm:
                    ExecuteViaHandler(command as ReceptionGrading_BatchInspectionWeighing_Confirm_Command
                        , _receptionGradingBatchInspectionWeighingConfirmCommandHandler);
                    break;

                case CommandType.ReceptionGrading_Grade:
                    ExecuteViaHandler(command as ReceptionGrading_Grade_Command
                        , _receptionGradingGradeCommandHandler);
                    break;

                // BINSP_ kinds are the standalone batch inspection weighing workflow. They are
                // routed to handlers separate from the reception grading batch weighing ones
                // above, even where the steps match.
                case CommandType.BINSP_CreateBatchInspectionWeighingWorkflow:
                    ExecuteViaHandler(command as CreateBatchInspectionWeighingWorkflowCommand
                        , _createBatchInspectionWeighingWorkflowCommandHandler);
                    break;

                case CommandType.BINSP_AddBatchInspectionWeighingWorkflowContainer:
                    ExecuteViaHandler(command as AddBatchInspectionWeighingWorkflowContainerCommand
                        , _addBatchInspectionWeighingWorkflowContainerCommandHandler);
                    break;

                // The enum member is spelled BINSP_ConfirmBatchInspectionWeighinWorkflow.
                // Producers of this command must use that member exactly as declared, or the
                // command falls to the default case.
                case CommandType.BINSP_ConfirmBatchInspectionWeighinWorkflow:
                    ExecuteViaHandler(command as ConfirmBatchInspectionWeighingWorkflowCommand
                        , _confirmBatchInspectionWeighingWorkflowCommandHandler);
                    break;


                // Commodity transfer cases: create, add details and confirm. The details and
                // confirm casts target classes whose names lack the Command suffix. Those classes
                // still have to satisfy ExecuteViaHandler's constraint T : Command, or the case
                // would not compile.
                case CommandType.CreateCommodityTransfer:
                    ExecuteViaHandler(command as CreateCommodityTransferDocumentCommand
                        ,_transferDocumentCreateCommandHandler);
                    break;

                case CommandType.AddCommodityTransferDetails:
                    ExecuteViaHandler(command as AddCommodityTransferDocumentDetails
                       , _transferDocumentAddDetailsCommandHandler);
                    break;

                case CommandType.ConfirmCommodityTransfer:
                    ExecuteViaHandler(command as ConfirmCommodityTransfer
                       , _transferDocumentConfirmCommandHandler);
                    break;

                // Commodity release mirrors the transfer trio with its own handlers. Again, two of
                // its cast classes have names without the Command suffix and rely on the same
                // Command constraint.
                case CommandType.CreateCommodityRelease:
                    ExecuteViaHandler(command as CreateCommodityReleaseDocumentCommand
                       , _releaseDocumentCreateCommandHandler);
                    break;

                case CommandType.AddCommodityReleaseDetails:
                    ExecuteViaHandler(command as AddCommodityReleaseDocumentDetails
                       , _releaseDocumentAddDetailsCommandHandler);
                    break;

                case CommandType.ConfirmCommodityRelease:
                    ExecuteViaHandler(command as ConfirmCommodityRelease
                       , _releaseDocumentConfirmCommandHandler);
                    break;
               
                // IsAlive passes through the same cast and handler checks as the document
                // commands. A successful call shows that this dispatch path and the injected
                // IsAlive handler are in place. It says nothing about any document handler.
                case CommandType.IsAlive:
                    ExecuteViaHandler(command as IsAliveCommand
                        , _isAliveCommandHandler);
                    break;

                // Allocate and deallocate are independent cases with their own command classes.
                // Either one reaches its handler regardless of what was executed before.
                case CommandType.AllocateInventoryToWarehouseReceipt:
                    ExecuteViaHandler(command as AllocateInventoryToWarehouseReceiptCommand
                        , _allocateInventoryToWarehouseReceiptCommandHandler);
                    break;

                case CommandType.DeallocateInventoryFromWarehouseReceipt:
                    ExecuteViaHandler(command as DeallocateInventoryFromWarehouseReceiptCommand
                        , _deallocateInventoryFromWarehouseReceiptCommandHandler);
                    break;

                // Reached by any CommandType that has no label here, including any enum member
                // without a matching case. The message differs from the null-handler message in
                // ExecuteViaHandler, which tells an unmapped kind apart from a mapped kind whose
                // handler is null.
                default:
                    throw new CommandExecutionException(command, "Failed to execute command - no handler in place");
            }
        }

        /// <summary>
        /// Shared tail of every case: it validates the cast result and the handler, then calls the
        /// handler synchronously. The constraint T : Command ties T to the aliased base class, and
        /// T is inferred at each call site from the as cast, so each handler receives its concrete
        /// command type.
        /// </summary>
        private void ExecuteViaHandler<T>(T command, ICommandHandler<T> commandHandler)
            where T : Command
        {
            // A null here can only come from a failed as cast, because a null command already
            // throws in Execute's switch before this method is called. This is a plain Exception,
            // not a CommandExecutionException, so a caller that catches only
            // CommandExecutionException will not catch a mismatch between kind and class.
            if (command == null)
            {
                throw new Exception("Invalid command execution type");
            }

            // The fields are set only in the constructor, so a null here means a null was passed
            // for this kind's handler. The exception carries the command, which lets a caller see
            // which kind had no handler.
            if (commandHandler == null)
            {
                throw new CommandExecutionException(command, "Failed to execute command - no handler");
            }

            // Runs the handler with the typed command. Whatever it throws propagates to Execute's
            // caller untouched, and this method neither retries nor records anything.
            commandHandler.Execute(command);
        }

    }
}
