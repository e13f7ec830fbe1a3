namespace GooglePlayGames
{
    /// <summary>
    /// Class holding the version number of this plugin.
    /// This class is referenced directly by the build script.
    /// </summary>
    public class PluginVersion
    {
		/// <summary>
		/// VersionInt and VersionString are two encodings of the same release, so a change to one
		/// needs the matching change to the other.
		/// </summary>
		public const int VersionInt = 2306;
        public const string VersionString = "0.9.02";

        // The minimum required version of the GMS core library required for
        // features in this plugin version to work.  See the Android build file
        // for a phonetype of the actual version list supported by the plugin to
        // get the actual behavior.  Older versions will generally throw
        // security exceptions.
        public const long MinGmsCoreVersionCode = 4452000L;
    }
}
