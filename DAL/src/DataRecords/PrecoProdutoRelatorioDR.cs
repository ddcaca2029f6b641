/*
 * Turns a joined query row into a PrecoProdutoRelatorio. It takes product data from ProdutoDR, the
 * unit from the units table, the grade code and optionally the quantity from current stock, and
 * the price from the product price table. buildIndex resolves the column ordinals and stores them
 * in the int fields and in ProdutoDR. fill then reads the row through those ordinals, so the two
 * must run in that order on the same reader. Schema and write members throw
 * NotImplementedException, so the class only reads.
 */
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity.Reports;

namespace DAL.DataRecords
{
   public class PrecoProdutoRelatorioDR : DataRecord<PrecoProdutoRelatorio>
   {
      public ProdutoDR ProdutoDR = new ProdutoDR();
      public UnidadesDR UnidadesDR = new UnidadesDR();
      public ProdutoPrecoDR ProdutoPrecoDR = new ProdutoPrecoDR();
      public Estoque_AtualDR Estoque_AtualDR = new Estoque_AtualDR();

      public int Unidade;
      public int NomeProduto;
      public int CodigoProduto;
      public int CodigoProdutoOrdenacao;
      public int ProdutoCodigoGrade;
      public int Valor;
      public int Qtde;
      /// <summary>
      /// Must be set before buildIndex and before fill. When false, the Qtde ordinal is never
      /// resolved or read, and the entity's Qtde keeps its initial value.
      /// </summary>
      public bool NeedEstoque = false;

      public override string TABLE_NAME { get { throw new NotImplementedException(); } }
      public override string TABLE_ALIAS { get { throw new NotImplementedException(); } }
      public override string PK { get { throw new NotImplementedException(); } }
      public override SqlParameter[] getParameters(PrecoProdutoRelatorio obj) { throw new NotImplementedException(); }
      public override string allInsert() { throw new NotImplementedException(); }
      public override string allInsertValues() { throw new NotImplementedException(); }
      public override string allUpdateValues() { throw new NotImplementedException(); }

      public override PrecoProdutoRelatorio fill(SqlDataReader dr)
      {
         PrecoProdutoRelatorio precoProduto = new PrecoProdutoRelatorio();

         // Relies on the ordinals that ProdutoDR.buildIndex stored earlier, so product columns
         // have to be resolved before any row is filled.
         precoProduto.Produto = ProdutoDR.fill(dr);

         precoProduto.Unidade = dr.toString(Unidade);
         precoProduto.ProdutoCodigoGrade = dr.toString(ProdutoCodigoGrade);
         precoProduto.Valor = dr.toDecimal(Valor);
         if (NeedEstoque)
            precoProduto.Qtde = dr.toDecimal(Qtde);

         return precoProduto;
      }

      public override PrecoProdutoRelatorio fillJoin(SqlDataReader dr) { return fill(dr); }

      public override void buildIndex(SqlDataReader dr, string alias = null)
      {
         // Called without the alias, so product columns are looked up unqualified even when the
         // other columns use one.
         ProdutoDR.buildIndex(dr);
         Unidade = SqlFunction.getIndex(() => UnidadesDR.Unidade, dr, alias);
         ProdutoCodigoGrade = SqlFunction.getIndex(() => Estoque_AtualDR.Produto__Codigo_Grade, dr, alias);
         Valor = SqlFunction.getIndex(() => ProdutoPrecoDR.Preco, dr, alias);
         if (NeedEstoque)
            Qtde = SqlFunction.getIndex(() => Estoque_AtualDR.Qtde, dr, alias);
      }

      public override void buildIndexJoin(SqlDataReader dr, string alias = null) { buildIndex(dr, alias); }

      public override string allFields(string alias = null) { throw new NotImplementedException(); }
   }
}
