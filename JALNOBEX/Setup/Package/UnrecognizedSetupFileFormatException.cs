/*
 * Wraps any failure to read an installer database, always with the message below.
 */
using System;

namespace JALNOBEX.Setup.Package {
  public class UnrecognizedSetupFileFormatException : Exception {
    public UnrecognizedSetupFileFormatException() : this(null) { }
    public UnrecognizedSetupFileFormatException(Exception innerException) : base("Unrecognized setup file format.", innerException) { }
  }
}
