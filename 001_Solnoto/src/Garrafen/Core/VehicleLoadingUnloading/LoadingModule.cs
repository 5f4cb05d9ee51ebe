/*
 * Registers the vehicle manifest repository and processing helper with StructureMap under the
 * container's default lifecycle.
 */
using StructureMap;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Garrafen.Core.VehicleLoadingUnloading
{
    public class LoadingModule :Registry 
    {
        public LoadingModule()
        {
			For<IVehicleManifestRepository>().Use<VehicleManifestRepository>();
			For<IVehicleProcessingHelper>().Use<VehicleProcessingHelper>();
        }
    }
}
