/*
 * Holds backup destinations, schedule and options. The constructor sets strings empty, numbers and
 * flags to zero or false, and HoraBackup to a fixed date at midnight; CompactarArquivo is not
 * assigned and keeps the language default false.
 */
using System;

namespace Entity.Configs
{
    public class Backup_Config
    {
        public string CaminhoBackup { get; set; }

        public string CaminhoBackupAlternativo { get; set; }

        public DateTime HoraBackup { get; set; }

        public int DiasSemana { get; set; }

        public string EstadoInicializacao { get; set; }

        public bool DiaSemanaLocal1 { get; set; }

        public bool DiaSemanaLocal2 { get; set; }

        public bool CompactarArquivo { get; set; }

        public string TELA = "BACKUP_CONFIG";

        public Backup_Config()
        {
            CaminhoBackup = string.Empty;
            CaminhoBackupAlternativo = string.Empty;
            HoraBackup = new DateTime(1900, 1, 1);
            DiasSemana = 0;
            EstadoInicializacao = string.Empty;
            DiaSemanaLocal1 = false;
            DiaSemanaLocal2 = false;
        }
    }
}
