/*
 * Holds one update file's name, last write time, size and version, all as strings, in the order
 * the service reply lists them.
 */
namespace Patrol.Util
{
    public class FileInfoAdapter
    {
        public string FileName { get; set; }
        public string LastWriteTime { get; set; }
        public string Size { get; set; }
        public string Version { get; set; }

        public FileInfoAdapter(string fileName, string lastWriteTime, string size, string version)
        {
            FileName = fileName;
            LastWriteTime = lastWriteTime;
            Size = size;
            Version = version;
        }
    }
}
