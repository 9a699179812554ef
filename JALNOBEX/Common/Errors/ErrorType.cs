namespace JALNOBEX.Common.Errors
{
    /// <summary>
    /// Used to specify the source of an error (user vs. server)
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// An error caused by the user.
        /// </summary>
        User = 400,

        /// <summary>
        /// An error caused by the code.
        /// </summary>
        Internal = 500,
        /// <summary>
        /// Values equal HTTP status codes, so casting to int yields the matching response status.
        /// </summary>
        Unauthorized = 401,
        /// <summary>
        /// Unauthorized means missing authentication; Forbidden means authenticated but denied.
        /// </summary>
        Forbidden = 403
    }
}
