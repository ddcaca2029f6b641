/*
 * Holds the filters for a loan measurement report. Branch and date range go into the shared
 * ReportBase, and the operation type, product and client are kept alongside them.
 */
using Entity.Collections;using Entity.Reports;using System;using System.Collections.ObjectModel;using System.Collections.Specialized;using System.Linq;
using System.Text;using System.Threading.Tasks;using System.Windows.Controls;using Util.Collections;using Util.Exceptions;using Util.Extensions;
using System.Transactions;using System.Net;using System.Data.Entity;
using Util;using System.Net.Mail;using System.Net.Mime;using System.Security.AccessControl;using System.Globalization;
using System.Web;using System.Management;using System.Linq.Expressions;using System.Windows.Media;using System.Data;
using System.Web.Hosting;
namespace Entity.Parameters.Reports.Comercial
{
    public class EmprestimoParameterMedicao : ParameterReportBase
    {
        public Operacao.TIPO TipoOperacao { get; set; }
        public Produto Produto { get; set; }
        public Cli_For Cliente { get; set; }

        public EmprestimoParameterMedicao(Filial filial, DateRange dateRange)
        {
            this.ReportBase = new ReportBaseColletion(filial, dateRange);
            // The operation type defaults to EMPRESTIMO_SAIDA, so callers that need another type
            // must set it after construction.
            this.TipoOperacao = Operacao.TIPO.EMPRESTIMO_SAIDA;
            // Product and client start as new empty objects rather than null, so readers can reach
            // their members before a filter is chosen.
            this.Produto = new Produto();
            this.Cliente = new Cli_For();
        }
    }
}
