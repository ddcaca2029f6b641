/*
 * Maps SQL Server reader rows to Financeiro_Conta entities for several query shapes, on top of the
 * inherited base mapper. Each shape has a buildIndex method and a fill method. The buildIndex
 * method runs once per reader and stores what SqlFunction.getIndex returns for each column into
 * the member of the same name. The fill method then reads the current row through those stored
 * positions. Join variants pass both steps on to the nested mappers held in fields, so a fill must
 * follow its matching buildIndex on the same reader, covering the same mappers. A few methods
 * instead return SQL text for the select list or a join clause.
 */
using DALCore.Databases.SqlRecords;
using DALCore.DataRecords;
using Entity;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using Util.Extensions;

namespace DAL.DataRecords
{
	public class Financeiro_ContaDR : Financeiro_ContaCoreDR
	{
		/// <summary>
		/// Each nested mapper keeps its own stored column positions, so reusing this object for
		/// another query layout overwrites the positions set for the previous one.
		/// </summary>
		public Cli_ForDR ClienteDR                                      = new Cli_ForDR();
		public AdministradoraCartaoDR AdministradoraCartaoDR = new AdministradoraCartaoDR();
		public DALCore.DataRecords.Financeiro_Caixa_LinkCoreDR FinanceiroCaixaLinkDR = new DALCore.DataRecords.Financeiro_Caixa_LinkCoreDR();
        /// <summary>
        /// The alias reaches only the account's own columns; the AdministradoraCartaoDR columns are
        /// indexed without one.
        /// </summary>
        public void buildIndexJoinOnlyAdministradoraCartao(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
            AdministradoraCartaoDR.buildIndex(dr);
        }
        /// <summary>
        /// Reads the account and the AdministradoraCartao from the same row; pair with
        /// buildIndexJoinOnlyAdministradoraCartao.
        /// </summary>
        public Financeiro_Conta fillJoinOnlyAdministradoraCartao(SqlDataReader dr)
        {
            var entity = this.fill(dr);
            entity.AdministradoraCartao = AdministradoraCartaoDR.fill(dr);

            return entity;
        }

        /// <summary>
        /// Indexes only the Ide column, for queries that select nothing but the key.
        /// </summary>
        public void buildIndexIde(SqlDataReader dr, string alias = null)
        {
            Ide = SqlFunction.getIndex(() => Ide, dr, alias);
        }
        /// <summary>
        /// Only Ide is set; every other property keeps its default, so the result is not a full
        /// record.
        /// </summary>
        public Financeiro_Conta fillIde(SqlDataReader dr)
        {
            var entity = new Financeiro_Conta();
            entity.Ide                                      = dr.toGuid                             (Ide);
            return entity;
        }

        /// <summary>
        /// Indexes only Quitacao, Plano_Conta__Codigo and Valor_Quitado, the three columns this
        /// grouped query returns.
        /// </summary>
        public void buildIndexGroupByQuitadoMesAndPlano(SqlDataReader dr, string alias = null)
        {
            Quitacao = SqlFunction.getIndex(() => Quitacao, dr, alias);
            Plano_Conta__Codigo = SqlFunction.getIndex(() => Plano_Conta__Codigo, dr, alias);
            Valor_Quitado = SqlFunction.getIndex(() => Valor_Quitado, dr, alias);
        }

        /// <summary>
        /// Builds a partial entity from a grouped row: Quitacao as DateTime, Plano_Conta__Codigo as
        /// int and Valor_Quitado as decimal, with everything else left at its default.
        /// </summary>
        public Financeiro_Conta fillGroupByQuitadoMesAndPlano(SqlDataReader dr)
        {
            var entity = new Financeiro_Conta();
            entity.Quitacao                                 = dr.toDateTime                         (Quitacao);
            entity.Plano_Conta__Codigo                      = dr.toInt                              (Plano_Conta__Codigo);
            entity.Valor_Quitado                            = dr.toDecimal                          (Valor_Quitado);
            return entity;
        }

        /// <summary>
        /// Select list for the client join: all account columns, a comma, then all client columns;
        /// pair with joinCliente and buildIndexJoinCliente.
        /// </summary>
        public string selectJoinCliente()
        {
            return allFields() + ", " + ClienteDR.allFields();
        }

        /// <summary>
        /// Returns an INNER JOIN that matches this table's Cli_For__Ide to the client's Ide under
        /// each mapper's TABLE_ALIAS, so accounts without a matching client drop out of the result.
        /// A null from SqlJoin.join becomes an empty string, so the caller can still concatenate
        /// it.
        /// </summary>
        public string joinCliente()
        {
            return SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, ClienteDR.TABLE_ALIAS, () => Cli_For__Ide, () => ClienteDR.Ide, this.TABLE_ALIAS) ?? "";
        }

        public void buildIndexJoinCliente(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
            ClienteDR.buildIndex(dr);
        }

        /// <summary>
        /// Same as buildIndexJoinCliente plus the AdministradoraCartaoDR columns;
        /// fillJoinClienteAdmCartao reads back these three sets.
        /// </summary>
        public void buildIndexJoinClienteAdmCartao(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
            ClienteDR.buildIndex(dr);
            AdministradoraCartaoDR.buildIndex(dr);
        }

        /// <summary>
        /// The widest join here covers five sets: account, client, the client's CidadesDR and
        /// PaisDR, and AdministradoraCartaoDR. fillJoinSpedSintegra reads back exactly these five.
        /// </summary>
        public void buildIndexJoinSpedSintegra(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
            ClienteDR.buildIndex(dr);
            ClienteDR.CidadesDR.buildIndex(dr);
            ClienteDR.PaisDR.buildIndex(dr);
            AdministradoraCartaoDR.buildIndex(dr);
        }

        public Financeiro_Conta fillJoinCliente(SqlDataReader dr)
        {
            var entity                                      = fill                                  (dr);
            entity.Cliente                                  = ClienteDR.fill                        (dr);
            return entity;
        }

        public Financeiro_Conta fillJoinClienteAdmCartao(SqlDataReader dr)
        {
            var entity = fill(dr);
            entity.Cliente = ClienteDR.fill(dr);
            entity.AdministradoraCartao = AdministradoraCartaoDR.fill(dr);
            return entity;
        }


        public Financeiro_Conta fillJoinSpedSintegra(SqlDataReader dr)
        {
            var entity = fill(dr);
            entity.Cliente = ClienteDR.fill(dr);
            // Cidades and Pais hang off entity.Cliente, so they can only be set after the line
            // above assigns it.
            entity.Cliente.Cidades  = ClienteDR.CidadesDR.fill(dr);
            entity.Cliente.Pais = ClienteDR.PaisDR.fill(dr);
            entity.AdministradoraCartao = AdministradoraCartaoDR.fill(dr);
            return entity;
        }

        /// <summary>
        /// Returns a LEFT OUTER JOIN to PlanoConta1DR on Plano_Conta__Codigo = Codigo, so accounts
        /// with no matching plan still appear. The last argument is an empty string where
        /// joinCliente passes this.TABLE_ALIAS. A null result becomes an empty string.
        /// </summary>
        public string joinPlanoConta()
        {
            return SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER_JOIN, PlanoConta1DR.TABLE_ALIAS, () => Plano_Conta__Codigo, () => PlanoConta1DR.Codigo, "") ?? "";
        }

        /// <summary>
        /// Indexes the account, client and PlanoConta1DR columns for a select that includes all
        /// three; pair with fillJoinClientePlano.
        /// </summary>
        public void buildIndexJoinClientePlano(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
            ClienteDR.buildIndex(dr);
            PlanoConta1DR.buildIndex(dr);
        }

        public Financeiro_Conta fillJoinClientePlano(SqlDataReader dr)
        {
            var entity                                      = fill                                  (dr);
            entity.Cliente                                  = ClienteDR.fill                        (dr);
            entity.Plano_Conta                              = PlanoConta1DR.fill                    (dr);
            return entity;
        }

        public void buildIndexJoinPlano(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
            PlanoConta1DR.buildIndex(dr);
        }

        public Financeiro_Conta fillJoinPlano(SqlDataReader dr)
        {
            var entity                                      = fill                                  (dr);
            entity.Plano_Conta                              = PlanoConta1DR.fill                    (dr);
            return entity;
        }

        /// <summary>
        /// Uses the client mapper's reduced Mercos index, so fillFinanceiroContaForMercos must read
        /// the client through the matching fillClienteForMercos.
        /// </summary>
        public void buildIndexFinanceiroContaForMercos(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            ClienteDR.buildIndexClienteForMercos(dr);
        }

        public Financeiro_Conta fillFinanceiroContaForMercos(SqlDataReader dr)
        {
            var entity = fill(dr);
            entity.Cliente = ClienteDR.fillClienteForMercos(dr);
            return entity;
        }


        /// <summary>
        /// Indexes six columns for report rows: Pagar_Receber, Tipo, Tipo_Conta, Situacao, Quitacao
        /// and Valor_Quitado.
        /// </summary>
        public void buildIndexJoinRelatorio(SqlDataReader dr, string alias = null)
        {
            Pagar_Receber = SqlFunction.getIndex(() => Pagar_Receber, dr, alias);
            Tipo = SqlFunction.getIndex(() => Tipo, dr, alias);
            Tipo_Conta = SqlFunction.getIndex(() => Tipo_Conta, dr, alias);
            Situacao = SqlFunction.getIndex(() => Situacao, dr, alias);
            Quitacao = SqlFunction.getIndex(() => Quitacao, dr, alias);
            Valor_Quitado = SqlFunction.getIndex(() => Valor_Quitado, dr, alias);
        }

        /// <summary>
        /// Returns a partial entity with those six values: four read as strings, Quitacao as
        /// DateTime and Valor_Quitado as decimal.
        /// </summary>
        public Financeiro_Conta fillJoinRelatorio(SqlDataReader dr)
        {
            var entity = new Financeiro_Conta();
            entity.Pagar_Receber                            = dr.toString                           (Pagar_Receber);
            entity.Tipo                                     = dr.toString                           (Tipo);
            entity.Tipo_Conta                               = dr.toString                           (Tipo_Conta);
            entity.Situacao                                 = dr.toString                           (Situacao);
            entity.Quitacao                                 = dr.toDateTime                         (Quitacao);
            entity.Valor_Quitado                            = dr.toDecimal                          (Valor_Quitado);
            return entity;
        }
    }
}
