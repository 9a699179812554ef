/*
 * Maps a Guid, OriginType and token to SourceKeys; the bool result reports success.
 */
namespace JALNOBEX.Common.Events
{
    public interface ISourceTranslator
    {
        bool TryTranslate(System.Guid id, OriginType originType, string token, out SourceKeys translatedkeys, SourceType sourceType);
        OriginType TranslatorOrigin { get; }
    }
}
