/*
 * Filters for the movement reports. The caller's grouping item is kept, and branch and date range
 * go into ReportBase. Every other filter starts as a new empty object or a default, so none is
 * null after construction.
 */
using Entity.Collections;using System;using System.Collections.Generic;using System.Linq;using System.Text;using System.Threading.Tasks;
using Util.Collections;using Util.Enumerators;using Entity.Reports;
namespace Entity.Parameters.Reports.Comercial
{
    public class RelMovimentoParameter : ParameterReportBase
    {
        public MenuReportItem Agrupamento { get; set; }
        public ClassificacaoCollection Classificacao { get; set; }
        public Operacao Operacao { get; set; }
        public Caixa Caixa { get; set; }
        public Funcionario Vendedor { get; set; }
        public Funcionario OperadorCx { get; set; }
        public Cli_For Cliente { get; set; }
        public TipoData TipoData { get; set; }
        public Movimento.TIPO_BUSCA_MOVIMENTO Efetivacao { get; set; }
        public MotivoCancelamento Motivo { get; set; }

        public RelMovimentoParameter(MenuReportItem agrupamento, Filial filial, DateRange dataMovimentacao)
        {
            // The grouping is the only filter taken as given from the caller; the constructor
            // creates all the others fresh.
            this.Agrupamento = agrupamento;
            this.ReportBase = new ReportBaseColletion(filial, dataMovimentacao);
            this.Classificacao = new ClassificacaoCollection();
            this.Operacao = new Operacao();
            this.Caixa = new Caixa();
            this.Vendedor = new Funcionario();
            this.OperadorCx = new Funcionario();
            this.Cliente = new Cli_For();
            this.TipoData = TipoData.EMISSAO;
            this.Efetivacao = Movimento.TIPO_BUSCA_MOVIMENTO.TODOS;
            this.Motivo = new MotivoCancelamento();
        }
    }
}
