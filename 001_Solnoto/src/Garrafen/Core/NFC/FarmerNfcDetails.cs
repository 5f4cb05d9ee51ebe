/*
 * Groups one farmer with its centre and route so that NFC code can pass them as a unit.
 */
using Garrafen.Core.MasterData;
using Garrafen.Core.MasterData.Entities;

namespace Garrafen.Core.NFC
{
    public class FarmerNfcDetails
    {
        public FarmerNfcDetails(MobileFarmer farmer, MobileCentre centre, MobileRoute route)
        {
            Farmer = farmer;
            Centre = centre;
            Route = route;
        }

        public MobileFarmer Farmer { get; set; }
        public MobileCentre Centre { get; set; }
        public MobileRoute Route { get; set; }
    }
}
