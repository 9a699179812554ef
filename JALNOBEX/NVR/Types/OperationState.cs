/*
 * Enums for the state of an operation or track, and for each kind of profile and configuration
 * change an operation performs.
 */
namespace JALNOBEX.NVR.Types
{
    public enum OperationState : long
    {
        UNUSED = 0,
        IDLE = 1,
        ACTIVE = 2,
        ERROR = 3,
        // A track: in use (the same value as ACTIVE, which recording looks for), or replaced and
        // waiting to be removed.
        Normal = ACTIVE,
        /// <summary>
        /// Because Normal equals ACTIVE, the value 2 compares equal to both names, and turning it
        /// into text yields only one of them.
        /// </summary>
        Removing = 4
    }

    /// <summary>
    /// Values follow position, from CreateProfile as 0 to SetAudioDecoderConfiguration as 21, so
    /// inserting a member anywhere but the end shifts stored numbers.
    /// </summary>
    public enum OperationType : long
    {
        CreateProfile,
        DeleteProfile,
        AddVideoEncoderConfiguration,
        AddVideoSourceConfiguration,
        AddAudioSourceConfiguration,
        AddAudioEncoderConfiguration,
        AddAudioOutputConfiguration,
        AddAudioDecoderConfiguration,
        AddPTZConfiguration,
        RemoveVideoEncoderConfiguration,
        RemoveVideoSourceConfiguration,
        RemoveAudioEncoderConfiguration,
        RemoveAudioSourceConfiguration,
        RemoveAudioOutputConfiguration,
        RemoveAudioDecoderConfiguration,
        RemovePTZConfiguration,
        SetVideoEncoderConfiguration,
        SetAudioEncoderConfiguration,
        SetVideoSourceConfiguration,
        SetAudioSourceConfiguration,
        SetAudioOutputConfiguration,
        SetAudioDecoderConfiguration,
    }
}
