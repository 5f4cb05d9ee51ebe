/*
 * Registers the field acquisition storage with StructureMap: the mobile document repository as one
 * shared singleton, and the data repository resolved as its own concrete type.
 */
using Solnoto.Core.Repository.Master;
using Garrafen.Core;
using Garrafen.Core.FieldAcquisition ; 
using StructureMap;

namespace Garrafen.Core
{
    public class FieldAcquisitionModule : Registry
    {
        public FieldAcquisitionModule()
        {
            For<IMobileFieldAcquisitionDocumentRepository>().Singleton().Use<MobileFieldAcquisitionDocumentRepository>();
            For<FieldAcquisitionDataRepository>().Use<FieldAcquisitionDataRepository>();
        }
    }
}
