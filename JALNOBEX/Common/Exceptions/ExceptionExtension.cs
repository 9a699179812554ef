using System;
using System.Text;

namespace JALNOBEX.Common.Exceptions
{
    /// <summary>
    /// Exception helpers for logs: the whole chain of an exception as text, and the real cause
    /// inside an AggregateException.
    /// </summary>
    public static class ExceptionExtension
    {
        /// <summary>
        /// The exception and all its inner exceptions (every one of an AggregateException), one per
        /// line as "Type: message", followed by the outer stack trace.
        /// </summary>
        public static string ToFlatString(this Exception exception)
        {
            if (exception == null)
                return string.Empty;

            var sb = new StringBuilder();
            AppendFlat(sb, exception, 0);
            if (exception.StackTrace != null)
                sb.AppendLine().Append(exception.StackTrace);
            return sb.ToString();
        }

        private static void AppendFlat(StringBuilder sb, Exception exception, int depth)
        {
            if (depth > 0)
                sb.AppendLine().Append(new string(' ', depth * 2)).Append("---> ");
            sb.Append(exception.GetType().FullName).Append(": ").Append(exception.Message);

            var aggregate = exception as AggregateException;
            if (aggregate != null)
            {
                foreach (var inner in aggregate.InnerExceptions)
                    AppendFlat(sb, inner, depth + 1);
            }
            else if (exception.InnerException != null)
                AppendFlat(sb, exception.InnerException, depth + 1);
        }

        /// <summary>
        /// Unwraps nested AggregateExceptions: a single inner exception is returned itself, several
        /// are returned as one flattened AggregateException.
        /// </summary>
        public static Exception PeelOff(this AggregateException exception)
        {
            var flat = exception.Flatten();
            return flat.InnerExceptions.Count == 1 ? flat.InnerExceptions[0] : flat;
        }
    }
}
