using System;

namespace JALNOBEX.WebApi.Converters
{
    /// <summary>
    /// Indicates which Enum values are accepted or will be returned.
    /// <para>By default, all Enum Values are accepted or will be returned.</para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class EnumSpecificValuesAttribute : Attribute
    {
        /// <summary>
        /// Gets the <see cref="Type"/> of the Enum.
        /// </summary>
        public Type EnumType { get; set; }

        /// <summary>
        /// Gets the values that are accepted or will be returned.
        /// </summary>
        public object[] Values { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumSpecificValuesAttribute"/> class.
        /// </summary>
        /// <param name="enumType">The <see cref="Type"/> of the Enum.</param>
        /// <param name="values">The values.</param>
        public EnumSpecificValuesAttribute(Type enumType, params object[] values)
        {
            // Checked first because IsEnumDefined below is only valid on an enum type.
            if (!enumType.IsEnum)
            {
                throw new ArgumentException(string.Format("{0} must be an Enum type.", nameof(enumType)));
            }

            foreach (var value in values)
            {
                // Each value must name a member of the enum, so a mistyped value fails when the
                // attribute is constructed rather than later when the schema is written.
                if (!enumType.IsEnumDefined(value))
                {
                    throw new ArgumentException(string.Format("Value '{0}' does not belong to enum '{1}'.", value, enumType.Name));
                }
            }

            EnumType = enumType;
            // The values keep the order given here. The schema writer sorts the names itself
            // before it writes them.
            Values = values;
        }
    }
}
