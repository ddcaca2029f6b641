/*
 * Holds the filters of a stock count report: a movement, a price table and a difference type. No
 * constructor sets them, so each starts at its type's default until a caller assigns it.
 */
using Util.Collections;
using static Entity.Reports.RelEntradas;
using Entity.Reports;
using Entity.Collections;


namespace Entity.Parameters.Reports.Estoque
{
    public class EstoqueContagemRelatorioParameters : ParameterReportBase
    {
        public Movimento mov
        {
            get; set;
        }

        public TabelaPreco tabelaPreco
        {
            get; set;
        }

        public TipoDiferencaContagem tipoDiferencaContagem
        {
            get; set;
        }
    }
}
