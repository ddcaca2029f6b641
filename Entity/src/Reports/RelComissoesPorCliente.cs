/*
 * Row for a commission-by-customer report: date, sequence, customer code and name, final value and
 * final commission. The constructor zeroes the numbers, empties the name and takes the date from
 * Tool.getDefaultDateTime.
 */
using System;
using Util;

namespace Entity.Reports {
    public class RelComissoesPorCliente {
        public DateTime Data { get; set; }
        public int Sequencia { get; set; }
        public long Cliente_Codigo { get; set; }
        public string Cliente_Nome { get; set; }
        public decimal Valor_Final { get; set; }
        public decimal Comissao_Final { get; set; }

        public RelComissoesPorCliente() {
            this.Data = Tool.getDefaultDateTime();
            this.Cliente_Nome = string.Empty;
            this.Sequencia = 0;
            this.Cliente_Codigo = 0;
            this.Comissao_Final = this.Valor_Final = 0.0M;
        }

    }
}
