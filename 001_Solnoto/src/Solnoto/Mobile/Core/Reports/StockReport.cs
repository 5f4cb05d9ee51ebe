/*
 * Internal StockReport class that declares no members.
 */
namespace Solnoto.Mobile.Core.Reports
{
    class StockReport
    {
    }
}
