/*
 * Keeps one BackupConfigFile in memory, loaded from XML in ProgramaBackupConfig.txt beside the
 * executing assembly. The static constructor sets the serializer and path before reading. The
 * first use of the class therefore loads that file, or writes one with default values if it is
 * absent.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using ProgramaBackup.Entity;

namespace ProgramaBackup.BLL
{
    public class BackupConfigFileBLL
    {
        static readonly XmlSerializer xmlSerializer;
        static String caminho;

        static BackupConfigFile instance;

        /// <summary>
        /// If nothing was loaded, a default instance is created here, so callers never receive
        /// null.
        /// </summary>
        public static BackupConfigFile Instance { get { return instance ?? (instance = new BackupConfigFile()); } }


        static BackupConfigFileBLL()
        {
            xmlSerializer = new XmlSerializer(typeof(BackupConfigFile));
            caminho = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ProgramaBackupConfig.txt";

            readBackupConfigFile();
        }

        private static void readBackupConfigFile()
        {

            if (File.Exists(caminho))
            {
                using (var reader = new StreamReader(caminho))
                {
                    instance = (BackupConfigFile)xmlSerializer.Deserialize(reader);
                }
            }
            else
                writeBackupConfigFile();

        }

        /// <summary>
        /// Overwrites the whole file with the current Instance; changed settings are persisted only
        /// when this is called.
        /// </summary>
        public static void writeBackupConfigFile()
        {
            using (System.IO.TextWriter writer = new StreamWriter(caminho))
            {
                xmlSerializer.Serialize(writer, Instance);
                writer.Dispose();
            }
        }

    }
}
