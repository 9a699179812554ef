namespace JALNOBEX.WebApi.Converters
{
    /// <summary>
    /// Direction (request or response) for the serialization/deserialization procedures.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// The request.
        /// </summary>
        Request,

        /// <summary>
        /// The response.
        /// </summary>
        Response
    }
}
