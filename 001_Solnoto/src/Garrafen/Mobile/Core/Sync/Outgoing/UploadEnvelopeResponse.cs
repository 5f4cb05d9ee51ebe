namespace Garrafen.Mobile.Core.Sync.Outgoing
{
    /// <summary>
    /// The back end's answer to an uploaded envelope; Result is "Envelope Processed" once it took it.
    /// </summary>
    public class UploadEnvelopeResponse
    {
        public bool WasSuccessful { get; set; }

        public string Result { get; set; }

        public string ResultInfo { get; set; }

        public string ErrorInfo { get; set; }
    }
}
