/*
 * Reads one row of a weekly sales-per-product report into a RelVendasPorProdutoSemanal. Each row
 * carries the movement date, the product with its type and grade Ide, the quantity, the value and
 * a sales count. buildIndex stores ordinals both in this class's int fields and in members of the
 * ProdutoDR and Mov_ProdutoDR child records. fill reads from all of those places, so it needs
 * buildIndex first on the same reader. Schema and write members throw NotImplementedException.
 */
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using Util.Extensions;

namespace DAL.DataRecords
{
   public class RelVendasPorProdutoSemanalDR : DataRecord<RelVendasPorProdutoSemanal>
   {
      public ProdutoDR ProdutoDR = new ProdutoDR();
      public MovimentoDR MovimentoDR = new MovimentoDR();
      public Movimento_ProdutoDR Mov_ProdutoDR = new Movimento_ProdutoDR();

      public int Data;
      public int Produto__Codigo;
      public int Produto__Codigo_Ordenacao;
      public int Produto__Nome;
      public int Qtde;
      public int Valor;
      public int QtdeVendas;

      public override string TABLE_NAME { get { throw new NotImplementedException(); } }
      public override string TABLE_ALIAS { get { throw new NotImplementedException(); } }
      public override string PK { get { throw new NotImplementedException(); } }
      public override SqlParameter[] getParameters(RelVendasPorProdutoSemanal obj) { throw new NotImplementedException(); }
      public override string allInsert() { throw new NotImplementedException(); }
      public override string allInsertValues() { throw new NotImplementedException(); }
      public override string allUpdateValues() { throw new NotImplementedException(); }

      public override RelVendasPorProdutoSemanal fill(SqlDataReader dr)
      {
         RelVendasPorProdutoSemanal relatorio = new RelVendasPorProdutoSemanal();

         relatorio.Data = dr.toDateTime(Data);
         // The product object returned here is then changed by the next line and by the grade Ide
         // line below, so it has to exist before those assignments.
         relatorio.Produto = ProdutoDR.fillCodigoOrdenacaoAndNome(dr);
         // ProdutoDR.Tipo holds the ordinal that buildIndex wrote into the child record, not a
         // product type value.
         relatorio.Produto.Tipo = dr.toString(ProdutoDR.Tipo);
         relatorio.Qtde = dr.toDecimal(Qtde);
         relatorio.Valor = dr.toDecimal(Valor);
         relatorio.QtdeVendas = dr.toInt(QtdeVendas);
         // Mov_ProdutoDR.ProdutoGrade__Ide is likewise an ordinal set in buildIndex. The value
         // read there becomes the Ide of the product's selected grade.
         relatorio.Produto.SelectedGrade.Ide = dr.toGuid(Mov_ProdutoDR.ProdutoGrade__Ide);

         return relatorio;
      }

      public override RelVendasPorProdutoSemanal fillJoin(SqlDataReader dr) { return fill(dr); }

      public override void buildIndex(SqlDataReader dr, string alias = null)
      {
         Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);

         // Resolves the ordinals that fillCodigoOrdenacaoAndNome later reads, without an alias.
         ProdutoDR.buildIndexCodigoOrdenacaoAndNome(dr);

         // Overwrites the child record's Tipo member with this reader's ordinal, so ProdutoDR is
         // tied to the current reader after this call.
         ProdutoDR.Tipo = SqlFunction.getIndex(() => ProdutoDR.Tipo, dr, alias);

         Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
         Valor = SqlFunction.getIndex(() => Valor, dr, alias);
         QtdeVendas = SqlFunction.getIndex(() => QtdeVendas, dr, alias);

         Mov_ProdutoDR.ProdutoGrade__Ide = SqlFunction.getIndex(() => Mov_ProdutoDR.ProdutoGrade__Ide, dr, alias);
      }

      public override void buildIndexJoin(SqlDataReader dr, string alias = null)
      {
         // Ignores the alias argument and resolves with alias null.
         buildIndex(dr);
      }

      public override string allFields(string alias = null) { throw new NotImplementedException(); }
   }
}
