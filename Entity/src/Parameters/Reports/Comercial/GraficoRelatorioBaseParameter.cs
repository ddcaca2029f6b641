/*
 * Parameters for a chart report. Branch and date range go into ReportBase, and the chosen measure
 * (quantity, value or average price) is kept in Grafico.
 */
using Entity.Collections;using Entity.Reports;using System;using System.Collections.ObjectModel;using System.Collections.Specialized;using System.Linq;
using System.Text;using System.Threading.Tasks;using System.Windows.Controls;using Util.Collections;using Util.Exceptions;using Util.Extensions;
using System.Transactions;using System.Net;using System.Data.Entity;
using Util;using System.Net.Mail;using System.Net.Mime;using System.Security.AccessControl;using System.Globalization;
using System.Web;using System.Management;using System.Linq.Expressions;using System.Windows.Media;using System.Data;
using System.Web.Hosting;
using System.ComponentModel;

namespace Entity.Parameters.Reports.Comercial
{
    public class GraficoRelatorioBaseParameter : ParameterReportBase
    {
        /// <summary>
        /// Each member has a Description attribute holding its display label and an explicit value
        /// from 1 to 3, so the stored number for a choice does not shift if members are reordered.
        /// </summary>
        public enum ExibirGrafico
        {
            [Description("Qtde"),]
            Qtde = 1,
            [Description("Valor")]
            Valor = 2,
            [Description("Preço médio")]
            PrecoMedio = 3
        }

        public ExibirGrafico Grafico { get; set; }

        public GraficoRelatorioBaseParameter(Filial filial, DateRange dateRange, ExibirGrafico exibirGrafico)
        {
            this.ReportBase = new ReportBaseColletion(filial, dateRange);
            this.Grafico = exibirGrafico;
        }
    }
}
