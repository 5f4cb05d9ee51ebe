/*
 * Wires the vehicle loading services into StructureMap. The local repository is a singleton, so
 * every consumer shares one instance. The server repository and the printable reference lookup
 * resolve to the StubbedOut classes, and the remaining types resolve to their concrete
 * repositories, none of them registered as singletons.
 */
using Solnoto.Core.Repository.Transactional;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Services.PrintableDocuments;
using StructureMap;
using Garrafen.Core.ReferenceGeneretor ;
using Garrafen.Core.LoadVehicle ;
namespace Garrafen.Core
{
    public class VehicleLoadingModule: Registry
    {
        public VehicleLoadingModule()
        {
            For<IMobileVehicleLoadingDocumentRepository>().Singleton().Use<MobileVehicleLoadingDocumentRepository>();
            For<IVehicleLoadingDocumentRepository>().Use<StubbedOutServerVehicleLoadingDocumentRepository>();
            For<IPrintableDocumentReferenceLookupService>().Use<StubbedOutPrintableDocumentReferenceLookupService>();
            For<IPrintableDocumentReferenceRepository>().Use<PrintableDocumentReferenceRepository>();
            For<VehicleLoadSummaryRepository>().Use<VehicleLoadSummaryRepository>();

        }
    }
}
