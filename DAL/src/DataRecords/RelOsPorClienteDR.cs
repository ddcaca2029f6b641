/*
 * Maps each row of a report query to a new RelOsPorCliente holding a client code and name, a type
 * name, a quantity and a value. buildIndex finds each column's position in the reader once and
 * stores it in the int fields. fill then reads every row through those positions. So buildIndex
 * must run before fill, because until it does every position field is 0.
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
	public class RelOsPorClienteDR : DataRecord<RelOsPorCliente>
	{
		public override void buildIndex(SqlDataReader dr, string alias = null)
		{
			// The client columns are found through Cli_ForDR members and the type name through
			// Movimento_OSDR.OS_TipoDR.Nome. QtdeVenda and Valor are found by their own field
			// expressions, so the query must return columns that match them.
			ClienteCodigo = SqlFunction.getIndex(() => this.Cli_ForDR.Codigo, dr, alias);
			ClienteNome = SqlFunction.getIndex(() => this.Cli_ForDR.Nome, dr, alias);
			TipoOs = SqlFunction.getIndex(() => this.Movimento_OSDR.OS_TipoDR.Nome, dr, alias);
			QtdeVenda = SqlFunction.getIndex(() => QtdeVenda, dr, alias);
			Valor = SqlFunction.getIndex(() => Valor, dr, alias);
		}

		public override void buildIndexJoin(SqlDataReader dr, string alias = null)
		{
			// Passes only the reader, so the lookups use the default null alias whatever alias the
			// caller gives.
			buildIndex(dr);
		}

		public override RelOsPorCliente fill(SqlDataReader dr)
		{
			// Each call builds a fresh object from the current row and does not move the reader
			// forward.
			RelOsPorCliente relOSporCliente = new RelOsPorCliente();
			relOSporCliente.ClienteCodigo = dr.toLong(ClienteCodigo);
			relOSporCliente.ClienteNome = dr.toString(ClienteNome);
			relOSporCliente.TipoOs = dr.toString(TipoOs);
			relOSporCliente.QtdeVenda = dr.toInt(QtdeVenda);
			relOSporCliente.Valor = dr.toDecimal(Valor);
			return relOSporCliente;
		}

		public override RelOsPorCliente fillJoin(SqlDataReader dr)
		{
			return fill(dr);
		}

		/// <summary>
		/// These instances serve as roots for the member expressions in buildIndex and PK; fill
		/// never reads them.
		/// </summary>
		public MovimentoDR MovimentoDR = new MovimentoDR();
		public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
		public Movimento_OSDR Movimento_OSDR = new Movimento_OSDR();
		public Cli_ForDR Cli_ForDR = new Cli_ForDR();

		public int ClienteCodigo;
		public int ClienteNome;
		public int TipoOs;
		public int QtdeVenda;
		public int Valor;

		/// <summary>
		/// PK is an equality on the Ide of MovimentoDR, the alias given in TABLE_ALIAS.
		/// </summary>
		public override string TABLE_NAME { get; } = "Movimento";
		public override string TABLE_ALIAS { get; } = "Movimento AS MovimentoDR";
		public override string PK => SqlFilter.equalOnlyField(() => MovimentoDR.Ide);
		public override System.Data.SqlClient.SqlParameter[] getParameters(RelOsPorCliente obj) => throw new System.NotImplementedException();
		public override string allInsert() => throw new System.NotImplementedException();
		public override string allInsertValues() => throw new System.NotImplementedException();
		public override string allUpdateValues() => throw new System.NotImplementedException();
		public override string allFields(string alias = null) => throw new System.NotImplementedException();
	}
}
