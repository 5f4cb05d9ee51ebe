/*
 * Two envelope document states with implicit values: Ready is 0 and ForUpdate is 1.
 */
namespace Garrafen.Mobile.Envelopes
{
    public enum EnvelopeDocumentStatus
    {
        Ready,
        ForUpdate
    }
}
