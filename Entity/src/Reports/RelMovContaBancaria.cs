/*
 * Holds a bank-account movement report row, exposing the movement date and account name read from
 * the wrapped objects.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity.Reports
{
    public class RelMovContaBancaria {
        public ContaBancaria ContaBancaria { get; set; }
        public ContaBancariaMov ContaBancariaMov { get; set; }
        /// <summary>
        /// Not set by the constructor, so it starts at zero.
        /// </summary>
        public decimal SaldoContaBancaria { get; set; }

        public RelMovContaBancaria() {
            this.ContaBancaria = new ContaBancaria();
            this.ContaBancariaMov = new ContaBancariaMov();
        }

        public DateTime getDataMovimento => this.ContaBancariaMov.Data;
        public string getContaNome => this.ContaBancaria.Nome;
        /// <summary>
        /// Gives text such as "12 - Name", or an empty string when Codigo is zero.
        /// </summary>
        public string getContaNomeECodigo => this.ContaBancaria.Codigo.isNotZero() ? string.Format("{0} - {1}", this.ContaBancaria.Codigo, this.ContaBancaria.Nome) : string.Empty;
        
    }
}
