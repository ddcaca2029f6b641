/*
 * Helpers for the backup program: zipping files, status and weekday flag enums, building a weekday
 * mask from selections or from today, the 1900-01-01 default date, and reading a property name out
 * of a lambda for use as a settings key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace ProgramaBackup.Util
{
    class ToolProgramaBackup
    {
        
        /// <summary>
        /// An existing destination is deleted first because ZipArchiveMode.Create needs a new file.
        /// Each entry keeps only the source file name, without folders. With limparTemp the sources
        /// are deleted afterwards, so the zip holds the only copy.
        /// </summary>
        public static void zipFilesForBackup(string arquivoDestino, List<String> files, bool limparTemp = true)
        {
            
            if (File.Exists(arquivoDestino))
                File.Delete(arquivoDestino);

            using (var archive = System.IO.Compression.ZipFile.Open(arquivoDestino, System.IO.Compression.ZipArchiveMode.Create))
            {
                foreach (string item in files)
                    archive.CreateEntryFromFile(item, Path.GetFileName(item));
            }

            if (limparTemp)
                clearTempFilesForBackup(files);
        }

        /// <summary>
        /// Stops at the first delete that fails and rethrows, leaving the remaining files on disk.
        /// </summary>
        private static void clearTempFilesForBackup(List<String> files)
        {
            try
            {
                foreach (string file in files)
                    File.Delete(file);
            }
            catch (Exception er)
            {
                throw er;
            }

        }
        public enum StatusForBackup
        {
            Apagado = -1,
            Ativo = 0,
            Sincronizado = 1,
            AlteradoServidor = 2
        }

        /// <summary>
        /// One bit per weekday, from Monday at bit 0 to Sunday at bit 6, so All is 127.
        /// </summary>
        [Flags]
        public enum DiasSemanaForBackup
        {
            None = 0,
            Segunda = 1 << 0,
            Terca = 1 << 1,
            Quarta = 1 << 2,
            Quinta = 1 << 3,
            Sexta = 1 << 4,
            Sabado = 1 << 5,
            Domingo = 1 << 6,
            All = Segunda | Terca | Quarta | Quinta | Sexta | Sabado | Domingo
        }

        public static DateTime getDefaultDateTimeForBackup()
        {
            return new DateTime(1900, 1, 1);
        }

        public static int getFlagDiaSemanaForBackup(bool todos, bool segunda, bool terca, bool quarta, bool quinta, bool sexta, bool sabado, bool domingo)
        {
            int valueReturn = 0;

            if (segunda)
                valueReturn += (int)ToolProgramaBackup.DiasSemanaForBackup.Segunda;

            if (terca)
                valueReturn += (int)ToolProgramaBackup.DiasSemanaForBackup.Terca;

            if (quarta)
                valueReturn += (int)ToolProgramaBackup.DiasSemanaForBackup.Quarta;

            if (quinta)
                valueReturn += (int)ToolProgramaBackup.DiasSemanaForBackup.Quinta;

            if (sexta)
                valueReturn += (int)ToolProgramaBackup.DiasSemanaForBackup.Sexta;

            if (sabado)
                valueReturn += (int)ToolProgramaBackup.DiasSemanaForBackup.Sabado;

            if (domingo)
                valueReturn += (int)ToolProgramaBackup.DiasSemanaForBackup.Domingo;

            if (todos)
                valueReturn = (int)ToolProgramaBackup.DiasSemanaForBackup.All;

            return valueReturn;

        }

        /// <summary>
        /// DayOfWeek numbers Sunday as 0, but the mask puts Sunday at bit 6, so Sunday maps to 64
        /// and Monday to 1.
        /// </summary>
        public static int getFlagNowWeekDayForBackup()
        {
            var dayWeekNumber = (int)DateTime.Now.DayOfWeek;
            switch (dayWeekNumber)
            {
                case 0:
                    return (int)ToolProgramaBackup.DiasSemanaForBackup.Domingo;
                case 1:
                    return (int)ToolProgramaBackup.DiasSemanaForBackup.Segunda;
                case 2:
                    return (int)ToolProgramaBackup.DiasSemanaForBackup.Terca;
                case 3:
                    return (int)ToolProgramaBackup.DiasSemanaForBackup.Quarta;
                case 4:
                    return (int)ToolProgramaBackup.DiasSemanaForBackup.Quinta;
                case 5:
                    return (int)ToolProgramaBackup.DiasSemanaForBackup.Sexta;
                case 6:
                    return (int)ToolProgramaBackup.DiasSemanaForBackup.Sabado;
                default:
                    return 0;
            }

        }

        /// <summary>
        /// Returns the name of the member accessed in the lambda body, so x =&gt; obj.HoraBackup
        /// gives "HoraBackup"; x is ignored. If the body is not a member access, the cast yields
        /// null and the next line throws NullReferenceException. One overload per property type
        /// lets each lambda bind.
        /// </summary>
        public static String getNameForBackup(Expression<Func<String, String>> f)
        {
            MemberExpression body = f.Body as MemberExpression;
            return body.Member.Name;
        }

        public static String getNameForBackup(Expression<Func<Int32, Int32>> f)
        {
            MemberExpression body = f.Body as MemberExpression;
            return body.Member.Name;
        }

        public static String getNameForBackup(Expression<Func<DateTime, DateTime>> f)
        {
            MemberExpression body = f.Body as MemberExpression;
            return body.Member.Name;
        }

        public static String getNameForBackup(Expression<Func<Boolean, Boolean>> f)
        {
            MemberExpression body = f.Body as MemberExpression;
            return body.Member.Name;
        }
    }
}
