namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Contains information about an Applink that points at this app.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the url that following the app back to here.
        /// </summary>
        /// <value>The to url.</value>
        string Url { get; }

        /// <summary>
        /// Gets the target url.
        /// </summary>
        /// <value>The target url.</value>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the referer data associated with the app link.
        /// </summary>
        /// <value>The referer data.</value>
        string Ref { get; }

        /// <summary>
        /// Gets the extras associatex with the app link.
        /// </summary>
        /// <value>The extras.</value>
        IDictionary<string, object> Extras { get; }
    }
}
