/*
 * Abstract base for the loan reports. It builds ReportBase from branch and date range, defaults
 * the date filter to EMISSAO, and starts product and client as empty objects.
 */
using System.Web.Hosting;
using System.Windows.Controls;
using Entity.Collections;
using Entity.Reports;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;

namespace Entity.Parameters.Reports.Comercial
{
    public abstract class RelEmprestimoParameter : ParameterReportBase
    {
        /// <summary>
        /// Not set by the constructor, so it holds the enum's default value until a subclass or
        /// caller assigns it.
        /// </summary>
        public Operacao.TIPO TipoOperacao { get; set; }
        public MovimentoEmprestimo.DATA_FILTRO TipoData { get; set; }
        public Produto Produto { get; set; }
        public Cli_For Cliente { get; set; }

        public RelEmprestimoParameter(Filial filial, DateRange dateRange)
        {
            this.ReportBase = new ReportBaseColletion(filial, dateRange);
            this.TipoData = MovimentoEmprestimo.DATA_FILTRO.EMISSAO;
            this.Produto = new Produto();
            this.Cliente = new Cli_For();
        }
    }
}
