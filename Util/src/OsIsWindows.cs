using System;

namespace Util
{
    /// <summary>
    /// Whether the program runs on Windows (printer names there may be UNC paths such as
    /// "\\server\printer").
    /// </summary>
    public class OsIsWindows
    {
        public static bool getOsIsWindows => Environment.OSVersion.Platform != PlatformID.Unix && Environment.OSVersion.Platform != PlatformID.MacOSX;
    }
}
