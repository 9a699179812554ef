using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// Members are virtual so a framework can subclass the type, as some object mappers need.
    /// </summary>
    public class DeviceType
    {
        #region Properties

        /// <summary>
        /// Dependency Object Id.
        /// </summary>
        public virtual Int32 Id { get; set; }

        /// <summary>
        /// Is Onvif DeviceType value.
        /// </summary>
        public virtual int? IsOnvif { get; set; }
        /// <summary>
        /// IsOnvif is a nullable int, not bool, so null is a third state.
        /// </summary>
        public virtual String Description { get; set; }

        public virtual Guid? ModelIdentifier { get; set; }

        #endregion
    }
}
