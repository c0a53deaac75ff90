namespace Facebook.Unity
{
    /// <summary>
    /// Callback to be called with the result of the operation.
    /// </summary>
    /// <param name="result">The result of the operation.</param>
    /// <typeparam name="T">A subclass of <see cref="IResult"/> to indicate which kind of result is expect.</typeparam>
    public delegate void FacebookDelegate<T>(T result)
        where T : IResult;
}
