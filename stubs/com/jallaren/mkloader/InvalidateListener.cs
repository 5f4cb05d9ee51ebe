// Stand-in for the Java interface com.jallaren.mkloader.callback.InvalidateListener and the
// exception com.jallaren.mkloader.exception.InvalidNumberOfPulseException, written from the
// MKLoader binding.
namespace Jvm.Mkloader
{
    [JavaClass("com/jallaren/mkloader/callback/InvalidateListener")]
    public interface InvalidateListener
    {
        [JavaMethod("reDraw", "()V")]
        void ReDraw();
    }

    [JavaClass("com/jallaren/mkloader/exception/InvalidNumberOfPulseException")]
    public class InvalidNumberOfPulseException : System.Exception
    {
        [JavaMethod("<init>", "()V")]
        public InvalidNumberOfPulseException()
            : base("Invalid number of pulses")
        {
        }
    }
}
