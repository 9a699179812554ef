using System;
using JALNOBEX.Rules;

namespace JALNOBEX.NVR.Rules.Common.Actions
{
    /// <summary>
    /// Makes the rule actions the recording manager puts in its schedule rules.
    /// </summary>
    public interface IActionFactory
    {
        /// <summary>
        /// The action that starts (start true) or stops the recording.
        /// </summary>
        RuleAction CreateRecordingAction(Guid recordingId, bool start);
    }
}
