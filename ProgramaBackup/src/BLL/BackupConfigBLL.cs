/*
 * Stores the backup settings as key/value rows and reads them back to decide when a backup runs
 * and where its files go. saveConfiguracoes turns a BackupConfig into one row per setting. Each
 * row is keyed by Filial 0, the TELA value and the property name taken from a lambda. The getters
 * read the same keys through ConfiguracaoDAL and parse them, returning false, 0 or the 1900-01-01
 * default when a row is missing or cannot be parsed. isTimeBackup and the two load methods are
 * built on those getters.
 */
using ProgramaBackup.DAL;
using ProgramaBackup.Entity;
using ProgramaBackup.Util;
using System;

namespace ProgramaBackup.BLL
{
    public class BackupConfigBLL
    {
        /// <summary>
        /// The Config key is the property name: x =&gt; obj.CaminhoBackup gives "CaminhoBackup", so
        /// renaming a property leaves its stored row unread. Values are stored as text: booleans
        /// become "True"/"False", DiasSemana its integer mask, and HoraBackup a date string in the
        /// current culture that getHoraBackup parses back with the same culture.
        /// </summary>
        public static void saveConfiguracoes(BackupConfig obj)
        {
            Configuracao o = new Configuracao();
            o.Filial = 0;
            o.Tela = obj.TELA;
            o.Config = ToolProgramaBackup.getNameForBackup(x => obj.CaminhoBackup);
            o.Valor = obj.CaminhoBackup;
            save(o);

            o = new Configuracao();
            o.Filial = 0;
            o.Tela = obj.TELA;
            o.Config = ToolProgramaBackup.getNameForBackup(x => obj.CaminhoBackupAlternativo);
            o.Valor = obj.CaminhoBackupAlternativo;
            save(o);

            o = new Configuracao();
            o.Filial = 0;
            o.Tela = obj.TELA;
            o.Config = ToolProgramaBackup.getNameForBackup(x => obj.EstadoInicializacao);
            o.Valor = obj.EstadoInicializacao.ToString();
            save(o);

            o = new Configuracao();
            o.Filial = 0;
            o.Tela = obj.TELA;
            o.Config = ToolProgramaBackup.getNameForBackup(x => obj.DiasSemana);
            o.Valor = obj.DiasSemana.ToString();
            save(o);

            o = new Configuracao();
            o.Filial = 0;
            o.Tela = obj.TELA;
            o.Config = ToolProgramaBackup.getNameForBackup(x => obj.HoraBackup);
            o.Valor = obj.HoraBackup.ToString();
            save(o);


            o = new Configuracao();
            o.Filial = 0;
            o.Tela = obj.TELA;
            o.Config = ToolProgramaBackup.getNameForBackup(x => obj.DiaSemanaLocal1);
            o.Valor = obj.DiaSemanaLocal1.ToString();
            save(o);

            o = new Configuracao();
            o.Filial = 0;
            o.Tela = obj.TELA;
            o.Config = ToolProgramaBackup.getNameForBackup(x => obj.DiaSemanaLocal2);
            o.Valor = obj.DiaSemanaLocal2.ToString();
            save(o);

            o = new Configuracao();
            o.Filial = 0;
            o.Tela = obj.TELA;
            o.Config = ToolProgramaBackup.getNameForBackup(x => obj.CompactarArquivo);
            o.Valor = obj.CompactarArquivo.ToString();
            save(o);

        }

        /// <summary>
        /// Upsert. ConfiguracaoDAL.val returns true when no matching row exists, so the row is
        /// inserted; otherwise only its Valor is updated. The check and the write use separate
        /// connections.
        /// </summary>
        private static void save(Configuracao conf)
        {
            if (ConfiguracaoDAL.val(conf)) ConfiguracaoDAL.set(conf);
            else ConfiguracaoDAL.up(conf);
        }

        /// <summary>
        /// A fresh BackupConfig is created only to supply the property name and TELA for the key.
        /// The result is an empty string when nothing is stored.
        /// </summary>
        private static String getCaminhoBackup()
        {
            BackupConfig obj = new BackupConfig();
            return ConfiguracaoDAL.getValor(0, ToolProgramaBackup.getNameForBackup(x => obj.CaminhoBackup), obj.TELA);
        }

        /// <summary>
        /// A missing row comes back as an empty string, which TryParse rejects, so an unset value
        /// reads as false.
        /// </summary>
        public static Boolean getCompactarArquivo()
        {
            BackupConfig obj = new BackupConfig();
            Boolean result;
            return Boolean.TryParse(ConfiguracaoDAL.getValor(0, ToolProgramaBackup.getNameForBackup(x => obj.CompactarArquivo), obj.TELA), out result) ? result : false;
        }

        public static Boolean getDiaSemanaLocal1()
        {
            BackupConfig obj = new BackupConfig();
            Boolean result;
            return Boolean.TryParse(ConfiguracaoDAL.getValor(0, ToolProgramaBackup.getNameForBackup(x => obj.DiaSemanaLocal1), obj.TELA), out result) ? result : false;
        }

        public static Boolean getDiaSemanaLocal2()
        {
            BackupConfig obj = new BackupConfig();
            Boolean result;
            return Boolean.TryParse(ConfiguracaoDAL.getValor(0, ToolProgramaBackup.getNameForBackup(x => obj.DiaSemanaLocal2), obj.TELA), out result) ? result : false;
        }

        /// <summary>
        /// An unset or unparseable value becomes 1900-01-01 00:00, which isTimeBackup would match
        /// at midnight.
        /// </summary>
        public static DateTime getHoraBackup()
        {
            BackupConfig obj = new BackupConfig();
            DateTime result;
            return DateTime.TryParse(ConfiguracaoDAL.getValor(0, ToolProgramaBackup.getNameForBackup(x => obj.HoraBackup), obj.TELA), out result) ? result : ToolProgramaBackup.getDefaultDateTimeForBackup();
        }

        private static String getCaminhoBackupAlternativo()
        {
            BackupConfig obj = new BackupConfig();
            return ConfiguracaoDAL.getValor(0, ToolProgramaBackup.getNameForBackup(x => obj.CaminhoBackupAlternativo), obj.TELA);
        }

        public static string getEstadoInicializacao()
        {
            BackupConfig obj = new BackupConfig();
            return ConfiguracaoDAL.getValor(0, ToolProgramaBackup.getNameForBackup(x => obj.EstadoInicializacao), obj.TELA);
        }


        /// <summary>
        /// TryParse leaves valueReturn at 0 on failure, so an unset mask selects no day and
        /// isTimeBackup never returns true.
        /// </summary>
        public static Int32 getDiasSemana()
        {
            BackupConfig obj = new BackupConfig();
            Int32 valueReturn;
            Int32.TryParse(ConfiguracaoDAL.getValor(0, ToolProgramaBackup.getNameForBackup(x => obj.DiasSemana), obj.TELA), out valueReturn);
            return valueReturn;
        }

        /// <summary>
        /// Example: mask 5 (Monday|Wednesday) on a Wednesday gives flag 4, and 4 &amp; 5 = 4 &gt;
        /// 0; then the hour and minute must match the clock. Seconds are ignored, so every call
        /// within the matching minute returns true.
        /// </summary>
        public static Boolean isTimeBackup()
        {
            Int32 daysWeek = getDiasSemana();
            DateTime horaBackup = getHoraBackup();

            if ((ToolProgramaBackup.getFlagNowWeekDayForBackup() & daysWeek) > 0)
                if (horaBackup.Hour.Equals(DateTime.Now.Hour))
                    if (horaBackup.Minute.Equals(DateTime.Now.Minute))
                        return true;

            return false;

        }

        public static String loadCaminhoBackupPrincipal()
        {
            String pathBackup = getCaminhoBackup();

            // An unset folder falls back to a Backup folder under the application base directory.
            if (pathBackup.isEmptyForBackup())
                pathBackup = Convert.ToString(System.AppDomain.CurrentDomain.BaseDirectory) + @"\Backup";

            // Appends \Backup_, then a weekday code when DiaSemanaLocal1 is true or a timestamp
            // otherwise, then .zip or .bak. Example: folder C:\Bk with compression and weekday
            // naming on a Monday gives C:\Bk\Backup_SEG.zip.
            return pathBackup + ProgramaBackupBLL.getFileName(getCompactarArquivo(), getDiaSemanaLocal1());

        }

        public static String loadCaminhoBackupAlternativo()
        {
            // There is no fallback folder here. An unset alternative path is returned empty, and
            // gerarBakcup treats that as no alternative copy.
            String pathBackup = getCaminhoBackupAlternativo();

            if (pathBackup.isNotEmptyForBackup())
                return pathBackup + ProgramaBackupBLL.getFileName(getCompactarArquivo(), getDiaSemanaLocal2());

            return pathBackup;

        }
    }

}
