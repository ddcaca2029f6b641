/*
 * Holds an NCM code record with its category, description and a validity window. The constructor
 * sets every date to Tool's default date. The helper properties format a date as dd/MM/yyyy only
 * when it differs from that default, and otherwise return an empty string.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity
{
    public class Ncm
    {
        public Guid Ide { get; set; }
        public Int32 Id { get; set; }
        public String Codigo { get; set; }
        public String Categoria { get; set; }
        public String Descricao { get; set; }
        public DateTime InicioVigencia { get; set; }
        public DateTime FimVigencia { get; set; }
        public DateTime DataAlteracao { get; set; }
        public Int32 Status { get; set; }

        #region "ClassZero"
        public Ncm()
        {
            Ide = Guid.Empty;
            Codigo = string.Empty;
            Categoria = string.Empty;
            Descricao = string.Empty;
            InicioVigencia = Tool.getDefaultDateTime();
            FimVigencia = Tool.getDefaultDateTime();
            DataAlteracao = Tool.getDefaultDateTime();
            Status = Util.Enumerators.Registro.Status.ATIVO.toInt();
        }
        #endregion

        #region "Helper"
        /// <summary>
        /// An unset start date shows as empty text, not as the default date formatted.
        /// </summary>
        public String getStrInicioVigencia { get { return InicioVigencia.isNotDefaultDate() ? InicioVigencia.ToString("dd/MM/yyyy") : string.Empty; } }
        public String getStrFimVigencia { get { return FimVigencia.isNotDefaultDate() ? FimVigencia.ToString("dd/MM/yyyy") : string.Empty; } }
        #endregion
    }
}
