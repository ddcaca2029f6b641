/*
 * Reads rows of a top-selling-products report into a VendaTopProdutosRelatorio. buildIndex and
 * fill cover the hour, quantity, totals and the current price and cost. buildIndexJoin and
 * fillJoin add the product's code, name, type and sale unit description. Each fill method depends
 * on the matching buildIndex method having run first on the same reader. Price, cost and profit
 * figures are filled from the entity's own getters after the read values are set. Write members,
 * PK and allFields throw NotImplementedException.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
   public class VendaTopProdutosRelatorioDR : DataRecord<VendaTopProdutosRelatorio>
   {
      public override string TABLE_NAME { get; } = "RelVendasDiaSemana";
      public override string TABLE_ALIAS { get; } = "RelVendasDiaSemana AS VendaTopProdutosRelatorioDR";

      /// <summary>
      /// Column ordinals. PrecoUnit, CustoUnit, Lucro and LucroPercentual are never resolved by
      /// buildIndex, because their values come from the entity.
      /// </summary>
      public int Hora;
      public int Quantidade;
      public int ValorTotal;
      public int CustoTotal;
      public int PrecoAtual;
      public int PrecoUnit;
      public int CustoAtual;
      public int CustoUnit;
      public int Lucro;
      public int LucroPercentual;

      public ProdutoDR ProdutoDR = new ProdutoDR();
      public ProdutoGradeDR ProdutoGradeDR = new ProdutoGradeDR();
      public TabelaPrecoDR TabelaPrecoDR = new TabelaPrecoDR();
      public ProdutoPrecoDR ProdutoPrecoDR = new ProdutoPrecoDR();

      public MovimentoDR MovimentoDR = new MovimentoDR();
      public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();

      public override string PK { get { throw new NotImplementedException(); } }
      public override SqlParameter[] getParameters(VendaTopProdutosRelatorio obj) { throw new NotImplementedException(); }
      public override string allInsert() { throw new NotImplementedException(); }
      public override string allInsertValues() { throw new NotImplementedException(); }
      public override string allUpdateValues() { throw new NotImplementedException(); }
      public override string allFields(string alias = null) { throw new NotImplementedException(); }

      public override VendaTopProdutosRelatorio fill(SqlDataReader dr)
      {
         VendaTopProdutosRelatorio obj = new VendaTopProdutosRelatorio();

         obj.Hora = dr.toString(Hora);
         obj.Quantidade = dr.toDecimal(Quantidade);
         obj.ValorTotal = dr.toDecimal(ValorTotal);
         obj.CustoTotal = dr.toDecimal(CustoTotal);
         obj.PrecoAtual = dr.toDecimal(PrecoAtual);
         obj.CustoAtual = dr.toDecimal(CustoAtual);
         // These four are taken from the entity's getters, not from the row, and run after the six
         // read values are assigned.
         obj.PrecoUnit = obj.getPrecoUnitario;
         obj.CustoUnit = obj.getCustoUnitario;
         obj.Lucro = obj.getLucro;
         obj.LucroPercentual = obj.getLucroPercentual;

         return obj;
      }

      public override VendaTopProdutosRelatorio fillJoin(SqlDataReader dr)
      {
         // The base columns are filled first; the product is then attached from the join columns.
         VendaTopProdutosRelatorio obj = fill(dr);

         // Uses ordinals that buildIndexJoin stored in ProdutoDR, so fillJoin is only valid after
         // buildIndexJoin.
         obj.Produto = ProdutoDR.fillCodigoOrdenacaoAndNome(dr);
         obj.Produto.Tipo = dr.toString(ProdutoDR.Tipo);
         obj.Produto.Unidade.Descricao = dr.toString(ProdutoDR.Unidade_VendaDR.Descricao);

         return obj;
      }

      public override void buildIndex(SqlDataReader dr, string alias = null)
      {
         Hora = SqlFunction.getIndex(() => Hora, dr, alias);
         Quantidade = SqlFunction.getIndex(() => Quantidade, dr, alias);
         ValorTotal = SqlFunction.getIndex(() => ValorTotal, dr, alias);
         CustoTotal = SqlFunction.getIndex(() => CustoTotal, dr, alias);
         // Both lookups name ProdutoPrecoDR.Preco but use the fixed aliases "Preco" and "Custo" in
         // place of the caller's alias. The query must therefore join the price table twice, once
         // under each alias, giving current price and current cost.
         PrecoAtual = SqlFunction.getIndex(() => ProdutoPrecoDR.Preco, dr, "Preco");
         CustoAtual = SqlFunction.getIndex(() => ProdutoPrecoDR.Preco, dr, "Custo");
      }

      public override void buildIndexJoin(SqlDataReader dr, string alias = null)
      {
         // Resolves the base columns with the caller's alias before the product join columns
         // below.
         buildIndex(dr, alias);

         // The product code and name ordinals are resolved without an alias, unlike the three
         // lookups that follow.
         ProdutoDR.buildIndexCodigoOrdenacaoAndNome(dr);
         ProdutoGradeDR.Codigo = SqlFunction.getIndex(() => ProdutoGradeDR.Codigo, dr, alias);
         // Stores the ordinal in the nested Unidade_VendaDR record, where fillJoin reads it.
         ProdutoDR.Unidade_VendaDR.Descricao = SqlFunction.getIndex(() => ProdutoDR.Unidade_VendaDR.Descricao, dr, alias);
         ProdutoDR.Tipo = SqlFunction.getIndex(() => ProdutoDR.Tipo, dr, alias);
      }
   }
}
