/*
 * Maps report rows to RelTransferenciasPorFilialResumido objects, each holding a Filial with a
 * code and name plus Qtde_Total and Valor_Total. buildIndex resolves the column positions once
 * into the int fields, and fill reads each row through them. So buildIndex must run first.
 */
using System.Linq.Expressions;

using System.Data.SqlClient;

using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Util;
using Entity;
using Entity.Reports;
namespace DAL.DataRecords
{
	public class RelTransferenciaPorFilialResumidoDR : DataRecord<RelTransferenciasPorFilialResumido>
	{
		public RelTransferenciaPorFilialResumidoDR()
		{
		}
		public override string TABLE_NAME { get; } = "RelTransferenciasPorFilialResumido";
		/// <summary>
		/// The alias names the same source table as TABLE_NAME, so queries that use
		/// TABLE_ALIAS select from that table.
		/// </summary>
		public override string TABLE_ALIAS { get; } = "RelTransferenciasPorFilialResumido AS RelTransferenciaPorFilialResumidoDR";

		public FilialDR FilialDR = new FilialDR();
		public TransferenciaDR TransferenciaDR = new TransferenciaDR();
		public Transferencia_ProdutoDR TransferenciaProdutoDR = new Transferencia_ProdutoDR();

		/// <summary>
		/// Each int is a reader position set by buildIndex. Until then all are 0.
		/// </summary>
		public int Filial_Codigo;
		public int Filial_Nome;
		public int Qtde_Total;
		public int Valor_Total;

		public override void buildIndex(SqlDataReader dr, string alias = null)
		{
			// The Filial columns are found through FilialDR members. The two totals have no source
			// member, so they are found by this record's own field expressions, and the query must
			// return columns that match them.
			Filial_Codigo = SqlFunction.getIndex(() => this.FilialDR.Codigo, dr, alias);
			Filial_Nome = SqlFunction.getIndex(() => this.FilialDR.Nome, dr, alias);
			Qtde_Total = SqlFunction.getIndex(() => Qtde_Total, dr, alias);
			Valor_Total = SqlFunction.getIndex(() => Valor_Total, dr, alias);
		}

		public override void buildIndexJoin(SqlDataReader dr, string alias = null)
		{
			// Passes only the reader, so the lookups run with the default null alias whatever
			// alias is given.
			buildIndex(dr);
		}

		public override RelTransferenciasPorFilialResumido fill(SqlDataReader dr)
		{
			RelTransferenciasPorFilialResumido relTransferenciasPorFilialResumido = new RelTransferenciasPorFilialResumido();
			// A new Filial is created for each row with only Codigo, read as int, and Nome set.
			relTransferenciasPorFilialResumido.Filial = new Filial() { Codigo = dr.toInt(Filial_Codigo), Nome = dr.toString(Filial_Nome) };
			// Both totals are read as decimal, although their position fields are ints.
			relTransferenciasPorFilialResumido.Qtde_Total = dr.toDecimal(Qtde_Total);
			relTransferenciasPorFilialResumido.Valor_Total = dr.toDecimal(Valor_Total);
			return relTransferenciasPorFilialResumido;
		}

		public override RelTransferenciasPorFilialResumido fillJoin(SqlDataReader dr)
		{
			return fill(dr);
		}

		public override string PK => throw new System.NotImplementedException();
		public override System.Data.SqlClient.SqlParameter[] getParameters(RelTransferenciasPorFilialResumido obj) => throw new System.NotImplementedException();
		public override string allInsert() => throw new System.NotImplementedException();
		public override string allInsertValues() => throw new System.NotImplementedException();
		public override string allUpdateValues() => throw new System.NotImplementedException();
		public override string allFields(string alias = null) => throw new System.NotImplementedException();
	}
}
