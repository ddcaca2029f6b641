/*
 * One row of the daily commission-by-salesperson report. Raw values start at zero or empty, and
 * read-only properties derive code labels, the amount net of commission and the average ticket
 * from them.
 */
using System;
using Util;
using Util.Extensions;

namespace Entity.Reports.ComercialRelatorio.ComissaoRelatorio
{
    public class ComissoesVendaDiariaPorVendedorRelatorio
    {
        public DateTime Data { get; set; }
        public int Vendedor_Codigo { get; set; }
        public string Vendedor_Nome { get; set; }
        public string Cliente_Nome { get; set; }
        public decimal Valor_Final { get; set; }
        public decimal Comissao_Final { get; set; }
        public long Cli_For__Codigo { get; set; }
        public int ClientesAtendidos { get; set; }

        
        public ComissoesVendaDiariaPorVendedorRelatorio()
        {
            this.Data = Tool.getDefaultDateTime();
            this.Vendedor_Codigo = 0;
            this.Vendedor_Nome = string.Empty;
            this.Cliente_Nome = string.Empty;
            this.Valor_Final = 0.0M;
            this.Comissao_Final = 0.0M;
            this.Cli_For__Codigo = 0;
            this.ClientesAtendidos = 0;
        }

        public string getVendedorWithCodigo
        {
            get
            {
                // Formats the code followed by the name, so code 7 with an empty name still gives
                // "7 - ".
                return string.Format("{0} - {1}"
                                      , this.Vendedor_Codigo
                                      , this.Vendedor_Nome);
            }
        }

        public string getClienteWithCodigo
        {
            get
            {
                return string.Format("{0} - {1}"
                                     , this.Cli_For__Codigo
                                     , this.Cliente_Nome);
            }
        }

        public decimal getTotalSemComissao
        {
            get
            {
                // Subtracts commission from the final value, so 1000.00 with 50.00 commission
                // gives 950.00. A negative result is returned as is.
                return this.Valor_Final - this.Comissao_Final;
            }
        }


        public decimal getTicketMedio
        {
            get
            {
                // Divides the final value by the number of clients served, so 900 over 3 gives
                // 300. With zero clients it returns 0 instead of dividing.
                return this.ClientesAtendidos.isNotZero() ? this.Valor_Final / this.ClientesAtendidos : 0.0M;
            }
        }
    }
}
