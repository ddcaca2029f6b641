/*
 * Per-sale commission row: date, sequence, seller code and name, customer code and name, final
 * value and commission. The constructor zeroes numbers and empties strings, and the getters build
 * "code - name" labels and a net total.
 */
using System;
using Util;


namespace Entity.Reports {
    public class RelComissoesPorVenda {
        public DateTime Data { get; set; }
        public int Sequencia { get; set; }
        public int Vendedor_Codigo { get; set; }
        public string Vendedor_Nome { get; set; }
        public string Cliente_Nome { get; set; }
        public decimal Valor_Final { get; set; }
        public decimal Comissao_Final { get; set; }
        public long Cli_For__Codigo { get; set; }

        public RelComissoesPorVenda() {
            this.Data = Tool.getDefaultDateTime();
            this.Sequencia = 0;
            this.Vendedor_Codigo = 0;
            this.Vendedor_Nome = string.Empty;
            this.Cliente_Nome = string.Empty;
            this.Valor_Final = this.Comissao_Final = 0.0M;
            this.Cli_For__Codigo = 0;
        }

        public string getVendedorWithCodigo => string.Format("{0} - {1}", Vendedor_Codigo, Vendedor_Nome);
        public string getClienteWithCodigo => string.Format("{0} - {1}", Cli_For__Codigo, Cliente_Nome);
        /// <summary>
        /// Sale value minus its commission, e.g. 150.00 with a 15.00 commission gives 135.00; a
        /// larger commission yields a negative result as is.
        /// </summary>
        public decimal getTotalSemComissao => Valor_Final - Comissao_Final;
    }
}
