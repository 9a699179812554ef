using System;
using System.Linq;

namespace JALNOBEX.Common.Errors
{
	/// <summary>
	/// Sets the error type for the given error message.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class ErrorTypeAttribute : Attribute
	{
		/// <summary>
		/// Gets or sets the error type of the decorated enum.
		/// </summary>
		public ErrorType ErrorType { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ErrorTypeAttribute"/> class.
		/// </summary>
		/// <param name="errorType">Type of the error.</param>
		public ErrorTypeAttribute(ErrorType errorType)
		{
			// The constructor is the only place the type is set when applied as an attribute;
			// ErrorType stays settable afterward.
			this.ErrorType = errorType;
		}
	}
}
