namespace Facebook.Unity
{
    /// <summary>
    /// Options for HTTP methods.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// HTTP Get method.
        /// </summary>
        GET,

        /// <summary>
        /// HTTP Post method.
        /// </summary>
        POST,

        /// <summary>
        /// HTTP Delete method.
        /// </summary>
        DELETE
    }
}
