/*
 * Declares a logger that takes a message together with a string naming where it came from.
 */
namespace Solnoto.Core.Utility.CoreLogging
{
    public interface ICoreLogger
    {
        void Log(string message, string origin);
    }
}
