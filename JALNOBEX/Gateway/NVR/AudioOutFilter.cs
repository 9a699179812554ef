/*
 * A frame-chain link that holds an audio-out provider and overrides nothing.
 */
namespace JALNOBEX.Gateway.NVR
{
    using Common.Collections;
    using Gateway.Providers.Contract;
    using JALNOBEX.NVR;

    public class AudioOutFilter : Chain<Frame>
    {
        private IAudioOutProvider audioOutProvider { get; set; }
    }
}
