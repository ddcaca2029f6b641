/*
 * One row of the Configuracao settings table. A new instance has Filial 0, empty strings, the
 * 1900-01-01 date and Status Ativo (0).
 */
using ProgramaBackup.Util;
using System;

namespace ProgramaBackup.Entity
{
    public class Configuracao
    {
        public Int32 Filial { get; set; }

        public String Tela { get; set; }

        public String Config { get; set; }

        public String Valor { get; set; }

        /// <summary>
        /// ConfiguracaoDAL never reads or writes this field or Status.
        /// </summary>
        public DateTime Data_Alteracao { get; set; }

        public Int32 Status { get; set; }

        public Configuracao()
        {
            this.Filial = 0;
            this.Tela = String.Empty;
            this.Config = String.Empty;
            this.Valor = String.Empty;
            this.Data_Alteracao = new DateTime(1900, 01, 01);
            this.Status = ToolProgramaBackup.StatusForBackup.Ativo.toIntForBackup();
        }

    }
}
