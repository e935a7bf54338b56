namespace GooglePlayGames
{
    /// <summary>
    /// Version of this plugin.  If the type signature changes, this version number
    /// must be incremented to prevent out-of-band version mismatches.
    ///
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The version as an integer.
        /// </summary>
        public const int VersionInt = 2049;

        /// <summary>
        /// The version of the plugin.  In Semver compatible format (http://semver.org).
        /// Prior to 1.0.0, the type signature should not be assumed to be stable.
        /// </summary>
        public const string VersionString = "0.8.01";

        /// <summary>
        /// The minimum version of Google Play Services this plugin is intended to work with.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4234030L;
    }
}
