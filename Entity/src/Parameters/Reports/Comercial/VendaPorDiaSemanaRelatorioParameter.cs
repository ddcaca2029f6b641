/*
 * Carries the filter for a sales-per-weekday chart: the base constructor wraps branch and period
 * in a new ReportBaseColletion and stores the chosen measure in Grafico. No state of its own is
 * added.
 */
using System;using System.Collections.Generic;using System.Collections.ObjectModel;using System.Collections.Specialized;using System.Linq;using System.Text;using System.Threading.Tasks;using System.Web.Hosting;
using System.Windows.Controls;using Entity.Reports;using Util.Collections;using Util.Exceptions;using Util.Extensions;using System.Transactions;
using System.Net;using System.Data.Entity;using Util;using System.Net.Mail;using System.Net.Mime;using System.Security.AccessControl;
using System.Globalization;using System.Web;using System.Management;using System.Linq.Expressions;using System.Windows.Media;using System.Data;using Entity.Collections;

namespace Entity.Parameters.Reports.Comercial
{
    /// <summary>
    /// Chart of sales per weekday; branch, period and measure come from the base chart class.
    /// </summary>
    public class VendaPorDiaSemanaRelatorioParameter : GraficoRelatorioBaseParameter
    {
        /// <summary>
        /// Every argument goes unchanged to the base constructor, so Grafico is whatever the caller
        /// passes and no default measure is set.
        /// </summary>
        public VendaPorDiaSemanaRelatorioParameter(Filial filial, DateRange dateRange, ExibirGrafico exibirGrafico) : base(filial, dateRange, exibirGrafico) { }
    }
}
