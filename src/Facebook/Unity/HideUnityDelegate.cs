namespace Facebook.Unity
{
    /// <summary>
    /// Callback to be called when the screen is hidden or shown.
    /// </summary>
    /// <param name="isUnityShown">
    /// When the callback is called, this value will be true if the screen is shown.
    /// </param>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
