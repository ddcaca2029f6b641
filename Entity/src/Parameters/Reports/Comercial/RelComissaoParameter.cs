/*
 * Shared filter set for the commission reports. The constructor builds ReportBase from branch and
 * date range and keeps the caller's salesperson and date type. Every other filter gets an empty or
 * zero default. Several report-specific subclasses pass their arguments through unchanged.
 */
using System.Windows.Controls;
using Entity.Collections;
using Entity.Reports;
using Util.Collections;
using Util.Enumerators;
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
using System.Web.Hosting;
using Entity.Enumerators.ParameterEnumerators.ComercialParameterEnumerators;
using RelatorioComissaoEnumerators = Entity.Enumerators.ParameterEnumerators.ComercialParameterEnumerators.RelatorioComissaoEnumerators;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelComissaoParameter : ParameterReportBase
    {
        /// <summary>
        /// Several names are aliases that share a value. For example, CODIGO_CRESCENTE and
        /// CODIGO_DO_VENDEDOR both equal CODIGO (3), and VALOR_TOTAL equals RANKING_VALOR (1). A
        /// stored 3 therefore cannot tell which label was picked.
        /// </summary>
        public enum ORDEM { RANKING_VALOR = 1, RANKING_QTDE = 2, CODIGO = 3, NOME = 4,
 CODIGO_CRESCENTE = CODIGO,
 CODIGO_DO_VENDEDOR = CODIGO,
 NOME_CRESCENTE = NOME,
 NOME_DO_VENDEDOR = NOME,
 QUANTIDADE = RANKING_QTDE,
 VALOR_DECRESCENTE = RANKING_VALOR,
 VALOR_TOTAL = RANKING_VALOR,
 VALOR = RANKING_VALOR, };

        public ClassificacaoCollection Classificacao { get; set; }
        public Funcionario Vendedor { get; set; }
        /// <summary>
        /// Held as a plain int. The constructor sets it to 0, which matches no ORDEM member,
        /// because those run from 1 to 4.
        /// </summary>
        public int OrderBy { get; set; }
        public Produto Produto { get; set; }
        public TipoData TipoData { get; set; }
        public string Situacao { get; set; }
        public decimal ClasseA { get; set; }
        public decimal ClasseB { get; set; }
        public Cli_For Cliente { get; set; }

        public int TipoItem { get; set; }


        public RelComissaoParameter(Filial filial, DateRange dateRange, Funcionario vendedor, TipoData tipoData)
        {
            this.ReportBase = new Entity.Collections.ReportBaseColletion(filial, dateRange);
            this.Classificacao = new ClassificacaoCollection();
            this.Vendedor = vendedor;            
            this.TipoData = tipoData;
            this.OrderBy = 0;
            this.Situacao = string.Empty;
            this.ClasseA = 0m;
            this.ClasseB = 0m;
            this.Cliente = new Cli_For();
            // Stores the integer value of the filter enum, starting at None, rather than the enum
            // itself.
            this.TipoItem = (int)RelatorioComissaoEnumerators.TipoItemFiltroProdutoServico.None;
        }
    }
}
