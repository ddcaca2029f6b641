/*
 * Base parameters for commission reports. The constructor builds the report base from branch and
 * date range, stores the seller and date type as given, and resets the other filters to empty
 * objects, empty text or zero.
 */
using Entity.Collections;
using Util.Collections;
using Util.Enumerators;
using Util.Extensions;

namespace Entity.Parameter.RelatorioParameter.ComercialParameter.ComissaoParameter
{
    public class ComissaoRelatorioBaseParameter : Entity.Parameters.Reports.ParameterReportBase
    {
        /// <summary>
        /// OrderBy stores these values as a plain int, and its default of 0 matches no member here.
        /// </summary>
        public enum ORDEM
        {
            RANKING_VALOR = 1,
            RANKING_QTDE = 2,
            CODIGO = 3,
            NOME = 4
        }
        public ClassificacaoCollection Classificacao { get; set; }
        public Funcionario Vendedor { get; set; }
        public int OrderBy { get; set; }
        public Produto Produto { get; set; }
        public Util.Enumerators.TipoData TipoData { get; set; }
        public string Situacao { get; set; }
        public decimal ClasseA { get; set; }
        public decimal ClasseB { get; set; }
        public Cli_For Cliente { get; set; }
        public int TipoItem { get; set; }

        public ComissaoRelatorioBaseParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData)
        {
            // Both filial and dateRange go to the report base, so its isValid checks the branch,
            // the report permission and the dates.
            ReportBase = new ReportBaseColletion(filial, dateRange); 
            this.Classificacao = new ClassificacaoCollection();
            this.Vendedor = vendedor;
            this.TipoData = tipoData;
            OrderBy = 0;
            Situacao = string.Empty;
            ClasseA = 0;
            ClasseB = 0;
            Cliente = new Cli_For();
            // The item-type filter starts at None, stored as its numeric value because TipoItem is
            // an int.
            TipoItem = Entity.Enumerators.ParameterEnumerators.ComercialParameterEnumerators.RelatorioComissaoEnumerators.TipoItemFiltroProdutoServico.None.toInt();
        }
    }

}
