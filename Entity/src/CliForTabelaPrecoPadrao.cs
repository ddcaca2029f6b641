/*
 * Holds one default price table setting for a CliFor__Ide key: a TabelaPreco, a margin, a change
 * date and a status, with the table key stored on the nested TabelaPreco object.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Entity
{
    [Serializable]
    public class CliForTabelaPrecoPadrao
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public Guid CliFor__Ide { get; set; }
        public TabelaPreco TabelaPreco { get; set; }
        /// <summary>
        /// Both accessors create an empty TabelaPreco when it is null, so reading gives its empty
        /// Ide rather than throwing.
        /// </summary>
        public Guid TabelaPreco__Ide
        {
            get { if (TabelaPreco == null) TabelaPreco = new TabelaPreco(); return TabelaPreco.Ide; }
            set { if (TabelaPreco == null) TabelaPreco = new TabelaPreco(); TabelaPreco.Ide = value; }
        }
        public decimal Margem { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public CliForTabelaPrecoPadrao()
        {
            this.Ide = Guid.Empty;
            this.Id = 0;
            this.CliFor__Ide = Guid.Empty;
            this.TabelaPreco = new TabelaPreco();
            this.Margem = decimal.Zero;
            this.DataAlteracao = Util.Tool.getDefaultDateTime();
            this.Status = 0;
        }
    }
}
