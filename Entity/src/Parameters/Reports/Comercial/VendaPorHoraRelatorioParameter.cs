/*
 * Holds the filter for a sales-by-hour chart, whose branch, period and measure are all stored by
 * the base constructor.
 */
using System.Web.Hosting;
using System.Windows.Controls;
using Entity.Reports;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;
using System.Transactions;
using System.Data.Entity;
using Util;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.AccessControl;
using System.Web;
using System.Management;
using System.Linq.Expressions;
using Entity.Reports.ComercialRelatorio;
using Entity.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    /// <summary>
    /// Sales-by-hour chart filter; it adds nothing to the base chart parameters.
    /// </summary>
    public class VendaPorHoraRelatorioParameter : GraficoRelatorioBaseParameter
    {
        /// <summary>
        /// Forwards each argument unchanged, so passing ExibirGrafico.Valor stores the value 2 in
        /// Grafico, with no default.
        /// </summary>
        public VendaPorHoraRelatorioParameter(Filial filial, DateRange dateRange, ExibirGrafico exibirGrafico) : base(filial, dateRange, exibirGrafico) { }
    }
}
