using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JALNOBEX.Common.Errors
{
    /// <summary>
    /// A coded error: the code, its type and its arguments, named as the code's MessageArgument
    /// attributes name them; Message is the code's Message attribute filled with the values.
    /// </summary>
    public class Error
    {
        public ErrorCodes Code { get; set; }

        public ErrorType ErrorType { get; set; }

        public string Message { get; set; }

        public List<ErrorArgument> Arguments { get; set; }

        public Error()
        {
            Arguments = new List<ErrorArgument>();
        }

        public Error(ErrorCodes code, object[] args)
        {
            Code = code;
            FieldInfo field = typeof(ErrorCodes).GetField(code.ToString());
            MessageAttribute message = field?.GetCustomAttribute<MessageAttribute>();
            ErrorType = field?.GetCustomAttribute<ErrorTypeAttribute>()?.ErrorType ?? ErrorType.Internal;
            object[] values = args ?? new object[] { };
            List<MessageArgumentAttribute> names = field == null ? new List<MessageArgumentAttribute>()
                : field.GetCustomAttributes<MessageArgumentAttribute>().OrderBy(a => a.OrderIndex).ToList();
            Arguments = values.Select((value, i) => new ErrorArgument
            {
                Name = i < names.Count ? names[i].Name : null,
                Type = i < names.Count ? names[i].Type : null,
                Value = value
            }).ToList();
            Message = message == null ? code.ToString() : string.Format(message.Message, values);
        }
    }

    /// <summary>
    /// One value of an Error, with the name and type its code declares for it.
    /// </summary>
    public class ErrorArgument
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public object Value { get; set; }
    }
}
