/*
 * Event for a failed NFC read, with a message.
 */
namespace Garrafen.Core.NFC
{
    public class NfcReadFaileEvent<T>
    {
        public string Message { get; set; }
    }
}
