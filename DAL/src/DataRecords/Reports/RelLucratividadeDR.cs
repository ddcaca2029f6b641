/*
 * Maps rows of a profitability query into RelLucratividade objects and derives profit figures from
 * them. buildIndex finds the reader position of each column that is read. fill converts the
 * current row and then computes Lucro and Lucro_Perc from Valor and Custo. The join variants
 * delegate to the flat ones.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords.Reports
{
	public class RelLucratividadeDR : DataRecord<RelLucratividade>
	{
		public ProdutoDR ProdutoDR = new ProdutoDR();
		public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
		public MovimentoDR MovimentoDR = new MovimentoDR();
		public ClasseDR ClasseDR = new ClasseDR();
		public SubclasseDR SubclasseDR = new SubclasseDR();
		public GrupoDR GrupoDR = new GrupoDR();
		public FamiliaDR FamiliaDR = new FamiliaDR();
		public MarcaDR MarcaDR = new MarcaDR();


		/// <summary>
		/// Reader column positions, set by buildIndex and passed to the dr.toX calls in fill.
		/// </summary>
		public Int32 Codigo;
		public Int32 Nome;
		public Int32 CodigoProduto;
		public Int32 Tipo;
		public Int32 Qtde;
		public Int32 Vendas_Perc;
		public Int32 Valor;
		public Int32 Valor_Perc;
		public Int32 Lucro;
		public Int32 Lucro_Perc;
		public Int32 Custo;
		public Int32 Perc_Total;
		

		public override string TABLE_NAME => throw new NotImplementedException();

		public override string TABLE_ALIAS  { get { throw new NotImplementedException(); } }

		public override string PK => throw new NotImplementedException();
		public override SqlParameter[] getParameters(RelLucratividade obj)
		{
			throw new NotImplementedException();
		}

		#region SQL

		public override string allInsert()
		{
			throw new NotImplementedException();
		}

		public override string allInsertValues()
		{
			throw new NotImplementedException();
		}

		public override string allUpdateValues()
		{
			throw new NotImplementedException();
		}

		#endregion

		#region Read

		/// <summary>
		/// Codigo is read as int, while CodigoProduto and Tipo are read as strings. Lucro and
		/// Lucro_Perc are not read from the row; they are computed afterwards from Valor and Custo.
		/// </summary>
		public override RelLucratividade fill(SqlDataReader dr)
		{
			RelLucratividade relLucratividade = new RelLucratividade()
			{
				Codigo = dr.toInt(Codigo),
				Nome = dr.toString(Nome),
				CodigoProduto = dr.toString(CodigoProduto),
				Tipo = dr.toString(Tipo),
				Qtde = dr.toDecimal(Qtde),
				Valor = dr.toDecimal(Valor),
				Custo = dr.toDecimal(Custo),
			};

			// Profit is sale value minus cost and can be negative: Valor 100 and Custo 120 give
			// Lucro -20.
			relLucratividade.Lucro = (relLucratividade.Valor - relLucratividade.Custo);
			// Margin as a percentage of the sale value. For example, Valor 200 and Custo 150 give
			// Lucro 50, and 50 / 200 * 100 = 25. A Valor of zero or below yields 0, which avoids
			// dividing by zero.
			relLucratividade.Lucro_Perc = relLucratividade.Valor > 0 ?
				(relLucratividade.Lucro / relLucratividade.Valor) * 100 : 0;

			return relLucratividade;
		}

		public override RelLucratividade fillJoin(SqlDataReader dr) => fill(dr);

		#endregion

		#region Index

		/// <summary>
		/// Tipo is found through MovimentoDR.Tipo and CodigoProduto through ProdutoDR.Codigo, while
		/// the other columns are found through this record's own members.
		/// </summary>
		public override void buildIndex(SqlDataReader dr, string alias = null)
		{
			Codigo = SqlFunction.getIndex(() => Codigo, dr, alias);
			Nome = SqlFunction.getIndex(() => Nome, dr, alias);
			Tipo = SqlFunction.getIndex(() => MovimentoDR.Tipo, dr, alias);
			CodigoProduto = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
			
			Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
			Valor = SqlFunction.getIndex(() => Valor, dr, alias);
			Custo = SqlFunction.getIndex(() => Custo, dr, alias);

		}

		/// <summary>
		/// No nested objects are filled, so join indexing is the same as flat indexing.
		/// </summary>
		public override void buildIndexJoin(SqlDataReader dr, string alias = null) => buildIndex(dr, alias);



		#endregion

		public override string allFields(string alias = null)
		{
			throw new NotImplementedException();
		}
	}
}
