/*
 * Settings serialized to XML. Delay accepts 1 to 1000 and stores 0 otherwise, so 1500 becomes 0.
 */
using System.Security.Cryptography;

namespace ProgramaBackup.Entity
{
    public class BackupConfigFile
    {
        private int delay = 0;

        public int Delay
        {
            get { return delay; }
            set { delay = value > 0 && value <= 1000 ? value : 0; }
        }

    }
}
