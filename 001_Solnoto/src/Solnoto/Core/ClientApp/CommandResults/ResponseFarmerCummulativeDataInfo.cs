/*
 * Extends ResponseBasic with a list of FarmerCummulative records from Solnoto.Core.Utility.
 */
using System.Collections.Generic;
using Solnoto.Core.Utility;
namespace Solnoto.Core.ClientApp.CommandResults {
    public class ResponseFarmerCummulativeDataInfo : ResponseBasic {

        public List<FarmerCummulative> FarmersCummulative { get; set; }
    }
}
