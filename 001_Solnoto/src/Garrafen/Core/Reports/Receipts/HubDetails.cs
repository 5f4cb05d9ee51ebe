
/*
 * Hub and company details; GenerateForDispatchVehicle copies CompanyName and Name into the
 * dispatch header.
 */
namespace Garrafen.Core.Reports.Receipts
{
    public class HubDetails
    {
        public string Name { get; set; }
        public string Adress { get; set; }
        public string ClerkName { get; set; }
        public string CompanyName { get; set; }
    }
}
