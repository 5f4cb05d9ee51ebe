/*
 * Parameterless void callback that signals a print job has started and carries no job data.
 */
namespace Garrafen.Mobile.Util.Printers
{
    public delegate void OnPrintJobStarted();
}
