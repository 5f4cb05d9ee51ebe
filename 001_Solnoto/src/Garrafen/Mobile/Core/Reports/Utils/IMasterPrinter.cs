/*
 * Printer lifecycle contract with two parameterless, void steps: Init and CleanUp.
 */
using Garrafen.Core;

namespace Garrafen.Mobile.Core.Reports.Utils
{
    public interface IMasterPrinter
    {
        void Init();
        void CleanUp();
    }
}
