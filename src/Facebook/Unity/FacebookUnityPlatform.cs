namespace Facebook.Unity
{
    using System;

    /// <summary>
    ///  Enum that determines where the current installation of the SDK is running
    /// </summary>
    public enum FacebookUnityPlatform
    {
        /// <summary>
        /// Default value. If you see this number, something has gone wrong
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// If the SDK is running on an Android device
        /// </summary>
        Android = 1,

        /// <summary>
        /// If the SDK is runing on an iOS device
        /// </summary>
        IOS = 2,

        /// <summary>
        /// If the SDK is running in a WebGL build
        /// </summary>
        WebGL = 3,

        /// <summary>
        /// If the SDK is running inside the web player
        /// </summary>
        WebPlayer = 4,
    }
}
