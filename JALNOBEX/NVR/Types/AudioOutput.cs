using System;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// OutputNum and IsEanbled describe the output; Id, Token and DeviceId link it to its
    /// configuration and device.
    /// </summary>
    public class AudioOutput : IBaseCommonType
    {
        /// <summary>
        /// Id of the configuration.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Device Id.
        /// </summary>
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Number of audio outputs.
        /// </summary>
        public int OutputNum { get; set; }

        /// <summary>
        /// Is enabled.
        /// </summary>
        public bool IsEanbled { get; set; }

        #region Overrides of Object

        /// <summary>
        /// Returns a string that represents the current object
        /// </summary>
        /// <returns>
        /// A string that represents the current object
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
        {
            // Every instance gives the same text, so ToString cannot tell two outputs apart in
            // logs or lists.
            return "Audio Output";
        }

        #endregion
    }
}
