using System;

namespace JALNOBEX.WebApi.Attributes
{
    /// <summary>
    /// Being limited to methods, this tag cannot be placed on a class to cover every operation at
    /// once. It may appear only once per method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    /// <summary>
    /// Specifies that a web api method can be authorized using the token defined in form data.
    /// </summary>
    public class AuthorizeByFormDataAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    /// <summary>
    /// Specifies that a web api method can be authorized using the token defined in the querystring.
    /// </summary>
    public class AuthorizeByQueryStringAttribute : Attribute
    {
    }

    /// <summary>
    /// Allows you to provide additional information about the ws API.
    /// </summary>
    public class HelpInfoAttribute : Attribute
    {
        /// <summary>
        /// Defaults to false when only a constructor sets the tag's values.
        /// </summary>
        public bool Optional { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Only the type's Name is shown by ToString; the namespace is dropped.
        /// </summary>
        public Type ShowAsType { get; set; }

        /// <summary>
        /// Sets nothing
        /// </summary>
        public HelpInfoAttribute()
        {
        }

        /// <summary>
        /// Sets <see cref="Description"/>
        /// </summary>
        public HelpInfoAttribute(string description)
        {
            Description = description;
        }

        public override string ToString()
        {
            // A null ShowAsType prints as an empty name, and a null Description prints as an empty
            // pair of quotes, so this never throws on an unset tag.
            return $@"""{Description}"" (Optional={Optional}) (ShowAsType={ShowAsType?.Name})";
        }
    }

    /// <summary>
    /// As with the other method-only tags here, one instance is allowed per method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    /// <summary>
    /// Specifies that an argument is allowed to be null.
    /// </summary>
    public class IgnoreArgumentNullValidationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    /// <summary>
    /// Allows you to view this web service using the built in WebApi Help page.
    /// </summary>
    public class ExposedAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    /// <summary>
    /// Applies to web service actions.
    /// Overrides any configured component settings for this web service.
    /// </summary>
    public class IgnoreCompressionAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    /// <summary>
    /// Applies to web service actions.
    /// Overrides any configured component settings for this web service.
    /// </summary>
    public class IgnoreAuthorizationAttribute : Attribute
    {
    }
}
