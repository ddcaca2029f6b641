/*
 * Reads one row of a technician service report into a RelOsServicoTecnico. The row carries the
 * employee name, product code and name, service-order type, and quantity, commission and value.
 * buildIndex stores each column's ordinal in an int field, and fill reads the row through those
 * ordinals, so fill is only valid after buildIndex on the same reader. Schema and write members
 * throw NotImplementedException.
 */
using System;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity.Reports;

namespace DAL.DataRecords
{
   public class RelOsServicoTecnicoDR : DataRecord<RelOsServicoTecnico>
   {
      public MovimentoDR MovimentoDR = new MovimentoDR();
      public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
      public Movimento_OSDR Movimento_OSDR = new Movimento_OSDR();
      public Cli_ForDR Cli_ForDR = new Cli_ForDR();
      public ProdutoDR ProdutoDR = new ProdutoDR();
      public FuncionarioDR FuncionarioDR = new FuncionarioDR();

      /// <summary>
      /// Column ordinals resolved by buildIndex, not report values.
      /// </summary>
      public int TecnicoNome;
      public int ProdutoCodigo;
      public int ProdutoNome;
      public int TipoOs;
      public int Qtde;
      public int Comissao;
      public int Valor;

      public override string TABLE_NAME { get { throw new NotImplementedException(); } }
      public override string TABLE_ALIAS { get { throw new NotImplementedException(); } }
      public override string PK { get { throw new NotImplementedException(); } }
      public override string allFields(string alias = null) { throw new NotImplementedException(); }
      public override string allInsert() { throw new NotImplementedException(); }
      public override string allInsertValues() { throw new NotImplementedException(); }
      public override string allUpdateValues() { throw new NotImplementedException(); }

      public override void buildIndex(SqlDataReader dr, string alias = null)
      {
         // The technician name is the Nome column of the employee join.
         TecnicoNome = SqlFunction.getIndex(() => FuncionarioDR.Nome, dr, alias);
         ProdutoCodigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
         ProdutoNome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
         TipoOs = SqlFunction.getIndex(() => Movimento_OSDR.OS_TipoDR.Nome, dr, alias);
         // Qtde, Comissao and Valor are found under this class's own member names, so the query
         // has to expose columns with those names.
         Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
         Comissao = SqlFunction.getIndex(() => Comissao, dr, alias);
         Valor = SqlFunction.getIndex(() => Valor, dr, alias);
      }

      public override void buildIndexJoin(SqlDataReader dr, string alias = null)
      {
         // The alias argument is dropped, so lookups use alias null.
         buildIndex(dr);
      }

      /// <summary>
      /// Reads names as strings and amounts as decimals at the stored ordinals.
      /// </summary>
      public override RelOsServicoTecnico fill(SqlDataReader dr)
      {
         RelOsServicoTecnico rel = new RelOsServicoTecnico();
         rel.TecnicoNome = dr.toString(TecnicoNome);
         rel.ProdutoCodigo = dr.toString(ProdutoCodigo);
         rel.ProdutoNome = dr.toString(ProdutoNome);
         rel.TipoOs = dr.toString(TipoOs);
         rel.Qtde = dr.toDecimal(Qtde);
         rel.Comissao = dr.toDecimal(Comissao);
         rel.Valor = dr.toDecimal(Valor);
         return rel;
      }

      public override RelOsServicoTecnico fillJoin(SqlDataReader dr) { return fill(dr); }
      public override SqlParameter[] getParameters(RelOsServicoTecnico obj) { throw new NotImplementedException(); }
   }
}
