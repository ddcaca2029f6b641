/*
 * Builds SQL fragments and column maps for financial movement rows and their joined payment data.
 * selectJoinAll and joinAll must be used together, so that the columns for the bank, card
 * administrator, payment method, both bank accounts and TEF exist in the result. Each buildIndex
 * method stores column indexes on this record and its nested records, and the fill method with the
 * same name reads them back, so the two calls are paired and made in that order on the same
 * reader.
 */
using System.Data.SqlClient;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;
using Util.Extensions;

namespace DAL.DataRecords {
	public class Movimento_FinanceiroDR : Movimento_FinanceiroCoreDR {

		public string selectJoinAll() => allFields() + @",
                                          " + BancoDR.allFields() + @",
                                          " + AdministradoraCartaoDR.allFields() + @",
                                          " + Forma_PagamentoDR.allFields() + @",
                                          " + ContaBancariaDR.allFields() + @",
                                          " + ContaBancariaCarteiraDR.allFields() + @",
                                          " + Movimento_TEFDR.allFields() + @"                                            
                                          ";

		/// <summary>
		/// Every join is LEFT OUTER, so rows lacking a bank, card administrator, payment method,
		/// account or TEF record still return with nulls. The TEF join runs from the TEF side back
		/// to this Ide, so several TEF rows repeat the financial row.
		/// </summary>
		public string joinAll() => SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER, BancoDR.TABLE_ALIAS, () => this.Banco__Codigo, () => BancoDR.Codigo, TABLE_ALIAS) + @"
                                    " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER, AdministradoraCartaoDR.TABLE_ALIAS, () => this.AdministradoraCartao__Codigo, () => AdministradoraCartaoDR.Codigo) + @"
                                    " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER, Forma_PagamentoDR.TABLE_ALIAS, () => this.Forma_Pagamento__Ide, () => Forma_PagamentoDR.Ide) + @"
                                    " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER, ContaBancariaDR.TABLE_ALIAS, () => this.Conta_Corrente__Ide, () => ContaBancariaDR.Ide) + @"
                                    " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER, ContaBancariaCarteiraDR.TABLE_ALIAS, () => this.Conta_Corrente_Carteira__Ide, () => ContaBancariaCarteiraDR.Ide) + @"
                                    " + SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_OUTER, Movimento_TEFDR.TABLE_ALIAS, () => this.Ide, () => Movimento_TEFDR.Movimento_Financeiro__Ide) + @"
                                    ";

		/// <summary>
		/// The INNER join keeps only financial rows whose Movimento__Ide matches a movement; a null
		/// from SqlJoin.join becomes an empty string.
		/// </summary>
		public string joinMovimento() => SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, MovimentoDR.TABLE_ALIAS, () => this.Movimento__Ide, () => MovimentoDR.Ide, TABLE_ALIAS)
		                                 ?? "";

		/// <summary>
		/// This field has no initializer, so it stays null until assigned, and joinMovimento reads
		/// its TABLE_ALIAS directly.
		/// </summary>
		public MovimentoDR MovimentoDR;

		public void buildIndexJoinFormaPagamento(SqlDataReader dr, string? alias = null) {
			buildIndex(dr, alias);
			Forma_PagamentoDR.buildIndex(dr);
			AdministradoraCartaoDR.buildIndex(dr);
		}

		public Entity.Movimento_Financeiro fillJoinFormaPagamento(SqlDataReader dr) {
			Entity.Movimento_Financeiro obj = fill(dr);
			obj.Forma_Pagamento = Forma_PagamentoDR.fill(dr);
			obj.Forma_Pagamento.AdministradoraCartao = AdministradoraCartaoDR.fill(dr);
			// fill runs twice on the card administrator columns, once for the payment method and
			// once for the movement itself.
			obj.AdministradoraCartao = AdministradoraCartaoDR.fill(dr);
			return obj;
		}

		/// <summary>
		/// Indexes only the four columns of the payment summary query; every other field keeps the
		/// index it held before.
		/// </summary>
		public void buildIndexResumoFormaPagamentoByCaixaMov(SqlDataReader dr, string? alias = null) {
			Valor = SqlFunction.getIndex(() => Valor, dr, alias);
			Forma_PagamentoDR.Ide = SqlFunction.getIndex(() => Forma_PagamentoDR.Ide, dr, alias);
			Forma_PagamentoDR.Descricao = SqlFunction.getIndex(() => Forma_PagamentoDR.Descricao, dr, alias);
			Forma_PagamentoDR.Tipo = SqlFunction.getIndex(() => Forma_PagamentoDR.Tipo, dr, alias);
		}

		/// <summary>
		/// Forma_Pagamento = { ... } is a nested initializer: it sets members on the instance the
		/// entity already holds instead of creating a new one.
		/// </summary>
		internal Entity.Movimento_Financeiro fillResumoFormaPagamentoByCaixaMov(SqlDataReader dr) => new Entity.Movimento_Financeiro {
			Valor = dr.toDecimal(Valor),
			Forma_Pagamento = {
				Ide = dr.toGuid(Forma_PagamentoDR.Ide),
				Descricao = dr.toString(Forma_PagamentoDR.Descricao),
				Tipo = dr.toInt(Forma_PagamentoDR.Tipo),
			}
		};

		public void buildIndexJoinRelFormaPagamento(SqlDataReader dr, string? alias = null) {
			Forma_PagamentoDR.Ide = SqlFunction.getIndex(() => Forma_PagamentoDR.Ide, dr, alias);
			Forma_PagamentoDR.Descricao = SqlFunction.getIndex(() => Forma_PagamentoDR.Descricao, dr, alias);
			Forma_PagamentoDR.AdministradoraCartao__Codigo = SqlFunction.getIndex(() => Forma_PagamentoDR.AdministradoraCartao__Codigo, dr, alias);
			Valor = SqlFunction.getIndex(() => Valor, dr, alias);
		}

		internal Entity.Movimento_Financeiro fillJoinRelFormaPagamento(SqlDataReader dr) => new Entity.Movimento_Financeiro {
			Forma_Pagamento = {
				Ide = dr.toGuid(Forma_PagamentoDR.Ide),
				Descricao = dr.toString(Forma_PagamentoDR.Descricao),
				AdministradoraCartao__Codigo = dr.toInt(Forma_PagamentoDR.AdministradoraCartao__Codigo),
			},
			Valor = dr.toDecimal(Valor),
		};

		public void buildIndexIde(SqlDataReader dr, string? alias = null) =>
			Ide = SqlFunction.getIndex(() => Ide, dr, alias);

		/// <summary>
		/// Returns a Financeiro_Conta that carries only this row's Ide.
		/// </summary>
		public Entity.Financeiro_Conta fillIde(SqlDataReader dr) => new Entity.Financeiro_Conta {
			Ide = dr.toGuid(Ide)
		};
	}
}
