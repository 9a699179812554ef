/*
 * Unit tests for ErrorException. They check that a factory method fills in the code, the error
 * type, the formatted message, the argument names and the inner exception. They check that
 * FromError rebuilds the same code, message and argument values from another exception's Error.
 * They check that Handles accepts Unauthorized and InternalServerError but not NotFound.
 */
using System;
using System.Linq;
using System.Net;
using JALNOBEX.Common.Errors;
using Xunit;

namespace JALNOBEX.Tests.BaseParts
{
    public class ErrorsTests
    {
        [Fact]
        public void FactoryFillsMessageArgumentsAndTypeFromTheCodesAttributes()
        {
            var inner = new InvalidOperationException("inner");
            ErrorException e = ErrorException.ArgumentError("port", "must be positive", inner);

            Assert.Equal(ErrorCodes.ArgumentError, e.Error.Code);
            Assert.Equal(ErrorType.User, e.Error.ErrorType);
            // The expected text shows how the two arguments are placed: "port" follows the
            // "Argument name:" prefix, and the free message is appended after it.
            Assert.Equal("Argument error. Argument name: port. must be positive", e.Message);
            Assert.Equal(new[] { "argumentName", "message" }, e.Error.Arguments.Select(a => a.Name));
            Assert.Same(inner, e.InnerException);
        }

        [Fact]
        public void FromErrorRebuildsTheSameCodeAndValues()
        {
            ErrorException original = ErrorException.UnknownError("disk");

            ErrorException rebuilt = ErrorException.FromError(original.Error);

            Assert.Equal(ErrorCodes.UnknownError, rebuilt.Error.Code);
            Assert.Equal(ErrorType.Internal, rebuilt.Error.ErrorType);
            Assert.Equal(original.Message, rebuilt.Message);
            // The rebuilt exception's Arguments holds the raw values in order, here the single
            // "disk" passed to UnknownError.
            Assert.Equal(new object[] { "disk" }, rebuilt.Arguments);
        }

        [Fact]
        public void HandlesOnlyTheStatusesThatAreErrorTypes()
        {
            Assert.True(ErrorException.Handles(HttpStatusCode.Unauthorized));
            Assert.True(ErrorException.Handles(HttpStatusCode.InternalServerError));
            Assert.False(ErrorException.Handles(HttpStatusCode.NotFound));
        }
    }
}
