using System;

namespace JALNOBEX.Common.Migrations
{
    /// <summary>
    /// Application migrations exception.
    /// </summary>
    public class ApplicationMigrationsException : Exception
	{
        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        /// <param name="innerException">Inner exception.</param>
        public ApplicationMigrationsException(Exception innerException) 
			: base("Application migration failed.", innerException) { }
	}
}
