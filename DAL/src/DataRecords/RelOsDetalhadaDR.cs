/*
 * Reads one row of a detailed service-order report into a RelOsDetalhada. The row is built from
 * joined movement, service order, service-order type, customer and product columns. buildIndex
 * resolves every column ordinal once into the int fields, and fill then reads a row using them, so
 * buildIndex must run first on the same reader. Schema and write members throw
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
   public class RelOsDetalhadaDR : DataRecord<RelOsDetalhada>
   {
      public MovimentoDR MovimentoDR = new MovimentoDR();
      public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
      public Movimento_OSDR Movimento_OSDR = new Movimento_OSDR();
      public Cli_ForDR Cli_ForDR = new Cli_ForDR();
      public ProdutoDR ProdutoDR = new ProdutoDR();

      /// <summary>
      /// Each int below is a column ordinal in the reader, not a report value.
      /// </summary>
      public int ClienteNome;
      public int NumeroOS;
      public int RetiradoPor;
      public int ProblemaRelatado;
      public int TipoOs;
      public int ProdutoCodigo;
      public int ProdutoNome;
      public int ProdutoTipo;
      public int DataCriacao;
      public int DataPrevisao;
      public int DataRetirada;
      public int DataConclusao;
      public int Qtde;
      public int ValorUnitario;
      public int ValorFinal;

      public override string TABLE_NAME { get { throw new NotImplementedException(); } }
      public override string TABLE_ALIAS { get { throw new NotImplementedException(); } }
      public override string PK { get { throw new NotImplementedException(); } }
      public override string allFields(string alias = null) { throw new NotImplementedException(); }
      public override string allInsert() { throw new NotImplementedException(); }
      public override string allInsertValues() { throw new NotImplementedException(); }
      public override string allUpdateValues() { throw new NotImplementedException(); }

      /// <summary>
      /// Each lambda names the child-record member whose column is looked up under the given alias.
      /// The results are stored here rather than in the child records.
      /// </summary>
      public override void buildIndex(SqlDataReader dr, string alias = null)
      {
         ClienteNome = SqlFunction.getIndex(() => Cli_ForDR.Nome, dr, alias);
         NumeroOS = SqlFunction.getIndex(() => Movimento_OSDR.Codigo_OS, dr, alias);
         RetiradoPor = SqlFunction.getIndex(() => Movimento_OSDR.Retirado_Por, dr, alias);
         ProblemaRelatado = SqlFunction.getIndex(() => Movimento_OSDR.Problema_Relatado, dr, alias);
         // Reaches through Movimento_OSDR to its OS_TipoDR, so the service-order type name comes
         // from a second-level join.
         TipoOs = SqlFunction.getIndex(() => Movimento_OSDR.OS_TipoDR.Nome, dr, alias);
         ProdutoCodigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
         ProdutoNome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
         ProdutoTipo = SqlFunction.getIndex(() => ProdutoDR.Tipo, dr, alias);
         DataCriacao = SqlFunction.getIndex(() => Movimento_OSDR.Cadastro_Data, dr, alias);
         DataPrevisao = SqlFunction.getIndex(() => Movimento_OSDR.Data_Prevista_Conclusao, dr, alias);
         DataRetirada = SqlFunction.getIndex(() => Movimento_OSDR.Data_Retirada, dr, alias);
         DataConclusao = SqlFunction.getIndex(() => Movimento_OSDR.Data_Conclusao, dr, alias);
         // These three have no child record, so the column is looked up under this class's own
         // member name. The query must produce columns named that way.
         Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
         ValorUnitario = SqlFunction.getIndex(() => ValorUnitario, dr, alias);
         ValorFinal = SqlFunction.getIndex(() => ValorFinal, dr, alias);
      }

      public override void buildIndexJoin(SqlDataReader dr, string alias = null)
      {
         // Passes no alias, so buildIndex runs with alias null whatever alias the caller gave.
         buildIndex(dr);
      }

      /// <summary>
      /// Each column is read with the converter for its type. NumeroOS is read as an int, the four
      /// dates as DateTime and the amounts as decimal.
      /// </summary>
      public override RelOsDetalhada fill(SqlDataReader dr)
      {
         RelOsDetalhada rel = new RelOsDetalhada();
         rel.ClienteNome = dr.toString(ClienteNome);
         rel.NumeroOS = dr.toInt(NumeroOS);
         rel.RetiradoPor = dr.toString(RetiradoPor);
         rel.ProblemaRelatado = dr.toString(ProblemaRelatado);
         rel.TipoOs = dr.toString(TipoOs);
         rel.ProdutoCodigo = dr.toString(ProdutoCodigo);
         rel.ProdutoNome = dr.toString(ProdutoNome);
         rel.ProdutoTipo = dr.toString(ProdutoTipo);
         rel.DataCriacao = dr.toDateTime(DataCriacao);
         rel.DataPrevisao = dr.toDateTime(DataPrevisao);
         rel.DataRetirada = dr.toDateTime(DataRetirada);
         rel.DataConclusao = dr.toDateTime(DataConclusao);
         rel.Qtde = dr.toDecimal(Qtde);
         rel.ValorUnitario = dr.toDecimal(ValorUnitario);
         rel.ValorFinal = dr.toDecimal(ValorFinal);
         return rel;
      }
      public override RelOsDetalhada fillJoin(SqlDataReader dr) { return fill(dr); }

      public override SqlParameter[] getParameters(RelOsDetalhada obj) { throw new NotImplementedException(); }
   }
}
