/*
 * Event carrying the farmer code read from an NFC tag. Its members never use T, so each T gives a
 * separate event type.
 */
namespace Garrafen.Core.NFC
{
    public class NfcReadCompleteEvent<T>
    {
        public readonly string Farmercode;

        public NfcReadCompleteEvent(string farmercode)
        {
            Farmercode = farmercode;
        }
    }
}
