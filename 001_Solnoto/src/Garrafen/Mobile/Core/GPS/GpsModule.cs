/*
 * Registers GpsCoordinatesRepository with StructureMap as its own concrete type.
 */
using StructureMap;

namespace Garrafen.Mobile.Core.GPS
{
    public class GpsModule : Registry
    {
        public GpsModule()
        {
            For<GpsCoordinatesRepository>().Use<GpsCoordinatesRepository>();
        }
    }
}
