/*
 * Parameterless void callback, so listeners receive no exception object or message.
 */
namespace Garrafen.Mobile.Util.Printers
{
    public delegate void OnPrintException();
}
