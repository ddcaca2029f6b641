/*
 * Maps report rows to RelTotalizadorVendas objects, each with a sold quantity, a sales total and a
 * Produto. buildIndex stores column positions partly in this record's int fields and partly in
 * fields of the nested ProdutoDR and Movimento_ProdutoDR. fill reads each position back from the
 * same place, so the nested instances carry state from buildIndex to fill. joinEstoqueAtual must
 * keep one value across both calls.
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
	public class RelTotalizadorVendasDR : DataRecord<RelTotalizadorVendas>
	{
		public RelTotalizadorVendasDR()
		{
		}
		public override string TABLE_NAME { get; } = "RelTotalizadorVendas";
		public override string TABLE_ALIAS { get; }  = "RelTotalizadorVendas AS RelTotalizadorVendasDR"; 

		public ProdutoDR ProdutoDR = new ProdutoDR();
		public Estoque_AtualDR EstoqueAtualDR = new Estoque_AtualDR();
		public MovimentoDR MovimentoDR = new MovimentoDR();
		public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();

		public int QtdeVendaProduto;
		public int EstoqueAtual__Qtde;
		public int TotalDeVendas;

		/// <summary>
		/// When true, buildIndex looks up the EstoqueAtualDR.Qtde column and fill reads it. When
		/// false, EstoqueAtual__Qtde on each result keeps its default value.
		/// </summary>
		public bool joinEstoqueAtual = false;

		public override RelTotalizadorVendas fill(SqlDataReader dr)
		{
			RelTotalizadorVendas relTotalizadorVendas = new RelTotalizadorVendas();
			// QtdeVendaProduto is read as decimal while TotalDeVendas is read as int.
			relTotalizadorVendas.QtdeVendaProduto = dr.toDecimal(QtdeVendaProduto);
			relTotalizadorVendas.TotalDeVendas = dr.toInt(TotalDeVendas);

			// The Produto object comes from ProdutoDR, using positions that
			// buildIndexCodigoOrdenacaoAndNome stored there. The lines below set more members on
			// that same object.
			relTotalizadorVendas.Produto = this.ProdutoDR.fillCodigoOrdenacaoAndNome(dr);
			relTotalizadorVendas.Produto.Fracionado = dr.toBool(this.ProdutoDR.Fracionado);
			relTotalizadorVendas.Produto.Tipo =dr.toString( this.ProdutoDR.Tipo);
			// The grade id is read at the position stored in Movimento_ProdutoDR, not ProdutoDR.
			relTotalizadorVendas.Produto.SelectedGrade.Ide = dr.toGuid(this.Movimento_ProdutoDR.ProdutoGrade__Ide);
			if (joinEstoqueAtual) relTotalizadorVendas.EstoqueAtual__Qtde = dr.toDecimal(EstoqueAtual__Qtde);

			return relTotalizadorVendas;
		}
		public override RelTotalizadorVendas fillJoin(SqlDataReader dr)
		{
			RelTotalizadorVendas relTotalizadorVendas = fill(dr);

			return relTotalizadorVendas;
		}

		public override void buildIndex(SqlDataReader dr, string alias = null)
		{
			QtdeVendaProduto = SqlFunction.getIndex(() => QtdeVendaProduto, dr, alias);
			TotalDeVendas = SqlFunction.getIndex(() => TotalDeVendas, dr, alias);
			// Called with only the reader, so these product columns are resolved without the alias
			// passed to this method.
			this.ProdutoDR.buildIndexCodigoOrdenacaoAndNome(dr);
			this.ProdutoDR.Fracionado = SqlFunction.getIndex(() => this.ProdutoDR.Fracionado, dr, alias); 
			// The position is found through EstoqueAtualDR.Qtde but kept in this record's own
			// field, which is the one fill reads.
			if(joinEstoqueAtual) EstoqueAtual__Qtde = SqlFunction.getIndex(() => EstoqueAtualDR.Qtde, dr, alias);
			this.ProdutoDR.Tipo = SqlFunction.getIndex(() => this.ProdutoDR.Tipo, dr, alias);
			this.Movimento_ProdutoDR.ProdutoGrade__Ide = SqlFunction.getIndex(() => this.Movimento_ProdutoDR.ProdutoGrade__Ide, dr, alias);
		}
		public override void buildIndexJoin(SqlDataReader dr, string alias = null)
		{
			buildIndex(dr, alias);
		}

		public override string PK => throw new System.NotImplementedException();
		public override System.Data.SqlClient.SqlParameter[] getParameters(RelTotalizadorVendas obj) => throw new System.NotImplementedException();
		public override string allInsert() => throw new System.NotImplementedException();
		public override string allInsertValues() => throw new System.NotImplementedException();
		public override string allUpdateValues() => throw new System.NotImplementedException();
		public override string allFields(string alias = null) => throw new System.NotImplementedException();
	}
}
