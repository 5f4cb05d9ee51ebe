/*
 * Response holding a cost centre id and its type as text, plus inherited error text.
 */
using System;

namespace Solnoto.Core.ClientApp.CommandResults
{
    public class ResponseCostCentreTest : ResponseBase
    {
        public Guid costCentreId { get; set; }
        public string costCentreType { get; set; }
    }
}
