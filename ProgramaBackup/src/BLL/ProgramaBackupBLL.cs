/*
 * Runs a full SQL Server backup and a restore of one database through SMO, and builds the file
 * names and dialog filters used around them. gerarBakcup writes a .bak derived from the principal
 * target path, then zips or moves it into place and copies the result to the alternative target.
 * restaurarBackup replaces the database from a backup file. Both connect with Connection.getCon,
 * and getFileName supplies the names that BackupConfigBLL appends to the configured folders.
 */
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System;
using Microsoft.Data.SqlClient;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ProgramaBackup.DAL;
using ProgramaBackup.Entity;
using ProgramaBackup.Util;
using System.Xml.Serialization;

namespace ProgramaBackup.BLL
{
    public class ProgramaBackupBLL
    {
         
        /// <summary>
        /// Both arguments are full file paths, not folders. The .bak is written by the SQL Server
        /// service, so its path must be reachable from the server.
        /// </summary>
        public static void gerarBakcup(String pathDirectoryPrincipal, String pathDirectoryAlternativo, Boolean zipFile)
        {
            verifyOrCreateDirectory(pathDirectoryPrincipal);
            verifyOrCreateDirectory(pathDirectoryAlternativo);

            // Example: principal C:\Bk\Backup_SEG.zip gives C:\Bk\Backup_SEG.bak. When the
            // principal path already ends in bak, both name the same file.
            String pathBak = changeExtensionFile(pathDirectoryPrincipal, false);

            var conn = new SqlConnection(Connection.getCon());
            var server = new ServerConnection(conn);
            var svrConn = new Server(server);

            // When MibeVio does not exist on the server, no backup is taken, but the zip, move and
            // copy steps still run.
            if (svrConn.Databases["MibeVio"] != null)
            {
                /// Fazer um backup completo (FULL)
                Backup backup = new Backup();
                backup.Incremental = false;
                backup.Action = BackupActionType.Database;
                backup.BackupSetName = "MibeVio" + DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss");
                backup.Database = "MibeVio";
                // The server verifies page checksums while reading and stores a checksum for the
                // backup.
                backup.Checksum = true;
                backup.Devices.Add(new BackupDeviceItem(pathBak, DeviceType.File));
                backup.SqlBackup(svrConn);
            }

            // With zipping, the .bak is stored inside the principal file under its own name and
            // then deleted. Otherwise the .bak is renamed to the principal path, unless the two
            // paths already match ignoring case and accents.
            if (zipFile)
                ToolProgramaBackup.zipFilesForBackup(pathDirectoryPrincipal, new List<string> { pathBak });
            else if (!pathDirectoryPrincipal.equalsIgnoreCaseAccentsForBackup(pathBak))
                File.Move(pathBak, pathDirectoryPrincipal);

            // The old copy is deleted first because File.Copy without overwrite fails on an
            // existing file; File.Delete does not fail when the file is absent.
            if (pathDirectoryAlternativo.isNotEmptyForBackup())
            {
                File.Delete(pathDirectoryAlternativo);
                File.Copy(pathDirectoryPrincipal, pathDirectoryAlternativo);
            }

        }

        /// <summary>
        /// Restores MibeVio from the given file, replacing the existing database. Each data and log
        /// file is relocated to C:\MibeVio\, keeping its own file name.
        /// </summary>
        public static void restaurarBackup(String pathFileBak)
        {

            // NoRecovery false leaves the database usable after this single restore, and
            // ReplaceDatabase overwrites any existing database of that name.
            var conn = new SqlConnection(Connection.getCon());
            var server = new ServerConnection(conn);
            var svrConn = new Server(server);

            string backupLocation = pathFileBak;
            string databaseName = "MibeVio";

            string outputPath = @"C:\MibeVio\";

            Restore restore = new Restore();
            restore.NoRecovery = false;
            restore.ReplaceDatabase = true;

            BackupDeviceItem deviceItem = null;
            deviceItem = new BackupDeviceItem(backupLocation, DeviceType.File);
            restore.Devices.Add(deviceItem);

            DataTable dt = restore.ReadFileList(svrConn);

            // ReadFileList returns one row per data or log file recorded in the backup. Each is
            // relocated into the fixed folder with its original file name, so a file recorded as
            // D:\Data\X.mdf is restored as X.mdf in that folder.
            foreach (DataRow row in dt.Rows)
            {
                string logicName = row.ItemArray[dt.Columns["LogicalName"].Ordinal].ToString();
                string physicalName = outputPath + Path.GetFileName(row.ItemArray[dt.Columns["PhysicalName"].Ordinal].ToString());
                restore.RelocateFiles.Add(new RelocateFile(logicName, physicalName));
            }

            DataTable dttt = restore.ReadBackupHeader(svrConn);

            // A backup file can hold several appended backup sets; the highest Position picks the
            // latest one, so positions 1 to 3 give FileNumber 3.
            restore.FileNumber = Convert.ToInt32(dttt.AsEnumerable().Max(backupInfo => backupInfo["Position"]));

            restore.Database = databaseName;

            // Open connections to the database are ended so the restore can take exclusive access.
            svrConn.KillAllProcesses(restore.Database);

            Database db = svrConn.Databases[restore.Database];
            if (db != null)
                db.DatabaseOptions.UserAccess = DatabaseUserAccess.Single;
            restore.SqlRestore(svrConn);
            // Fetched again after the restore, because the earlier reference is null when the
            // database did not exist before.
            db = svrConn.Databases[restore.Database];
            db.SetOnline();

            svrConn.Refresh();
            db.Refresh();
        }

        public static void verifyOrCreateDirectory(String fullPath)
        {
            // Empty paths are skipped. The argument is a file path, so its parent directory is
            // what gets created.
            if (fullPath.isNotEmptyForBackup())
            {
                if (!Directory.Exists(fullPath))
                    Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            }
        }

        public static String changeExtensionFile(String path, Boolean zip)
        {
            // Replaces the last three characters, which assumes a three-letter extension; a
            // non-empty path shorter than three characters throws.
            return path.isEmptyForBackup() ? String.Empty : path.Substring(0, path.Length - 3) + ((zip) ? "zip" : "bak");
        }

        public static String getFileExtension(Boolean zip)
        {
            return zip ? ".zip" : ".bak";

        }

        public static String getFilterWindow(Boolean zip)
        {
            // Builds the description|pattern pairs that a file dialog Filter expects: the chosen
            // type first, then all files.
            var zipOBak = zip ? "Zip files(*.zip)| *.zip " : "Bak files(*.bak)| *.bak ";
            return zipOBak + "| " + "All files(*.*) | *.*";
        }

        public static String getFileName(Boolean zip, Boolean nameDiaSemana)
        {
            return @"\Backup_" + getDiaSemana(nameDiaSemana) + getFileExtension(zip);
        }

        public static String getDiaSemana(Boolean nameDiaSemana)
        {
            // Weekday codes repeat, so each weekday's file is overwritten the following week,
            // while the timestamp gives a new name each second. The default branch is not reached
            // for defined DayOfWeek values.
            if (nameDiaSemana)
            {
                switch (DateTime.Now.DayOfWeek)
                {
                    case DayOfWeek.Sunday: return "DOM";
                    case DayOfWeek.Monday: return "SEG";
                    case DayOfWeek.Tuesday: return "TER";
                    case DayOfWeek.Wednesday: return "QUA";
                    case DayOfWeek.Thursday: return "QUI";
                    case DayOfWeek.Friday: return "SEX";
                    case DayOfWeek.Saturday: return "SAB";
                    default: return String.Empty;

                }
            }
            else return DateTime.Now.ToString("yyyy-MM-dd_HHmmss");
        }
    }


}
