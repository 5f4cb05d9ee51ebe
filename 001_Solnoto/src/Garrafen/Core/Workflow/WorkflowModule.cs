/*
 * Registers the default concrete type for each workflow, command factory and printable document
 * lookup interface. It covers field acquisition, vehicle loading and manifests, inspection
 * weighing and vehicle unloading. It is one of the core registries that DependencyContainerBuilder
 * loads, so resolving these interfaces through DependencyContainer yields the types named here.
 */
using Garrafen.Core.VehicleLoadingUnloading;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
using Solnoto.Core.Services.PrintableDocuments;
using Solnoto.Core.Workflow;
using Solnoto.Core.Workflow.Acquisition;
using Solnoto.Core.Workflow.VehicleLoad;
using Solnoto.Core.Workflow.VehicleUnloading;
using StructureMap;

namespace Garrafen.Core.Workflow
{
    public class WorkflowModule: Registry
    {
        public WorkflowModule()
        {
            // Use sets the default instance for the interface; a registry added later through
            // AddModule can set a different default for the same interface.
            For<IFieldAcquisitionDocumentWorkflow>().Use<FieldAcquisitionDocumentWorkflow>();
            For<IAcquistionDocumentCommandFactory>().Use<AcquisitionDocumentCommandFactory>();
            For<IFieldInspectionWeighingWorkflowDocumentCommandFactory>().Use<FieldInspectionWeighingWorkflowDocumentCommandFactory>();

            For<IVehicleLoadingDocumentWorkflow>().Use<VehicleLoadingDocumentWorkflow>();
            For<IVehicleManifestDocumentWorkflow>().Use<VehicleManifestDocumentWorkflow>();
            For<IVehicleLoadingDocumentCommandFactory>().Use<VehicleLoadingDocumentCommandFactory>();
            For<IVehicleManifestCommandFactory>().Use<VehicleManifestCommandFactory>();
            For<IFlatbedInspectionWeighingWorkflowDocumentCommandFactory>().Use<FlatbedInspectionWeighingWorkflowDocumentCommandFactory>();
            For<IWeighbridgeInspectionWeighingWorkflowCommandFactory>().Use<WeighbridgeInspectionWeighingWorkflowCommandFactory>();

            For<IPrintableDocumentReferenceLookupService>().Use<PrintableDocumentReferenceLookupService>();

            For<IVehicleUnloadingDocumentWorkflow>().Use<VehicleUnloadingDocumentWorkflow>();
            For<IVehicleUnloadingDocumentCommandFactory>().Use<VehicleUnloadingDocumentCommandFactory>();
        }
    }
}
