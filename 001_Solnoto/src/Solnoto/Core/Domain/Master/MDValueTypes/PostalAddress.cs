/*
 * Three free-text address lines and a postal code; all stay null until set.
 */
namespace Solnoto.Core.Domain.Master.MDValueTypes
{
    public class PostalAddress
    {
        public string LineItem1 { get; set; }

        public string LineItem2 { get; set; }

        public string LineItem3 { get; set; }

        public string PostalCode { get; set; }
    }
}
