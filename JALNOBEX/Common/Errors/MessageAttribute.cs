/*
 * Attribute holding one message string, stored as given without checks; at most one may be applied
 * per target.
 */
namespace JALNOBEX.Common.Errors
{
    using System;

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class MessageAttribute : Attribute
    {
        public string Message { get; set; }

        public MessageAttribute(string message)
        {
            this.Message = message;
        }
    }
}
