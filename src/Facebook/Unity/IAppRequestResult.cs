namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result of an app request.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the ID of the app request.
        /// </summary>
        /// <value>The ID of the app request.</value>
        string RequestID
        {
            get;
        }

        /// <summary>
        /// Gets the recipients of the request.
        /// </summary>
        /// <value>The recipients of the request.</value>
        IEnumerable<string> To
        {
            // A request can go to several recipients, so To is a sequence rather than a single id.
            get;
        }
    }
}
