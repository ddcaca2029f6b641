/*
 * The set of backup settings that BackupConfigBLL stores and reads, one Configuracao row per
 * property.
 */
using ProgramaBackup.Util;
using System;

namespace ProgramaBackup.Entity
{
    public class BackupConfig
    {

        public String CaminhoBackup { get; set; }

        public String CaminhoBackupAlternativo { get; set; }

        /// <summary>
        /// isTimeBackup uses only the hour and minute; 1900-01-01 means unset.
        /// </summary>
        public DateTime HoraBackup { get; set; }

        /// <summary>
        /// Bit mask of DiasSemanaForBackup values; for example, 5 means Monday and Wednesday.
        /// </summary>
        public Int32 DiasSemana { get; set; }

        public String EstadoInicializacao { get; set; }

        /// <summary>
        /// When true, the principal file name uses a weekday code instead of a timestamp;
        /// DiaSemanaLocal2 does the same for the alternative file.
        /// </summary>
        public Boolean DiaSemanaLocal1 { get; set; }

        public Boolean DiaSemanaLocal2 { get; set; }

        public Boolean CompactarArquivo { get; set; }

        /// <summary>
        /// Public field used as the Tela key of every stored row; changing it hides settings saved
        /// before.
        /// </summary>
        public String TELA = "BACKUP_CONFIG";

       

        public BackupConfig()
        {
            this.CaminhoBackup = String.Empty;
            this.CaminhoBackupAlternativo = String.Empty;
            this.HoraBackup = new DateTime(1900, 01, 01);
            this.DiasSemana = 0;
            this.EstadoInicializacao = String.Empty;
            this.DiaSemanaLocal1 = false;
            this.DiaSemanaLocal2 = false;
            this.CompactarArquivo = false;
            
        }
    }
}
