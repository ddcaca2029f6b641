/*
 * Report parameter that carries only a sequence number, starting at zero. Its constructor does not
 * set ReportBase, so ReportBase stays null until a caller assigns it.
 */
using Entity.Reports;
using System.Windows.Controls;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;
using System.Transactions;
using System.Data.Entity;
using Util;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.AccessControl;
using Entity.Collections;
using System.Web;
using System.Management;
using System.Linq.Expressions;
using System.Web.Hosting;

namespace Entity.Parameters.Reports.Comercial
{
    public class EmprestimoParameterMedicaoNota : ParameterReportBase
    {
        public int Sequencia { get; set; }

        public EmprestimoParameterMedicaoNota()
        {
            this.Sequencia = 0;
        }
    }
}
