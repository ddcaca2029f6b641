namespace Util
{
    /// <summary>
    /// Version constants are compile-time values, so other assemblies keep their old copies until
    /// they are rebuilt.
    /// </summary>
    public class VersionManager
    {
        public const string MibevioVersion = "1.32.02";
        public const string UpVersion = "481";
        public const string MibevioVersionDb = MibevioVersion + "." + UpVersion;
        public const string VersionNickname = "Queen";

        public const string GourmetDroidVersion = "9";
        public const string GourmetDroidMinVersion = "9";
    }
}
