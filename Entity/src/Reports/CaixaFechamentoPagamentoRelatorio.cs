/*
 * Groups one Filial, Caixa, Financeiro_Caixa and Financeiro_Caixa_Mov into a single report row,
 * and the constructor gives each a new empty instance so that none of the four starts out null.
 */
namespace Entity.Reports
{
    public class CaixaFechamentoPagamentoRelatorio
    {
        public Filial Filial { get; set; }
        public Caixa Caixa { get; set; }
        public Financeiro_Caixa FinanceiroCaixa { get; set; }
        public Financeiro_Caixa_Mov Caixa_Mov { get; set; }

        public CaixaFechamentoPagamentoRelatorio()
        {
            Filial = new Filial();
            Caixa = new Caixa();
            FinanceiroCaixa = new Financeiro_Caixa();
            Caixa_Mov = new Financeiro_Caixa_Mov();
        }
    }
}
