/*
 * Reads rows of the sales-by-classification report into RelVendaPorClassificacao entities.
 * buildIndex stores column positions, in the int fields and, for product code and name, through
 * ProdutoDR. fill reads a row through those positions. buildIndexJoin and fillJoin only forward to
 * these two, so either entry path works as long as the index step runs on the reader before the
 * first fill.
 */
using Entity.Reports;
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Util.Extensions;
using DALCore.Databases.SqlRecords;

namespace DAL.DataRecords.Reports
{
    public class RelVendaPorClassificacaoDR : DALCore.Databases.DataRecord<RelVendaPorClassificacao>
    {
        
        public override string TABLE_NAME => throw new NotImplementedException();
        public override string TABLE_ALIAS => throw new NotImplementedException();
        public override string PK => throw new NotImplementedException();
        public override string allFields(string alias = null) => throw new NotImplementedException();
        public override string allInsert() => throw new NotImplementedException();
        public override string allInsertValues() => throw new NotImplementedException();
        public override string allUpdateValues() => throw new NotImplementedException();

        /// <summary>
        /// Column positions; the Qtde, Valor and the two classification lookups are keyed on these
        /// fields themselves rather than on a child record.
        /// </summary>
        public int Qtde;
        public int Valor;
        
        public int Produto__Codigo;
        public int Produto__Nome;
        public int Tipo_Grade;
        
        public int NomeClassificacao;
        public int CodigoClassificacao;
        
        public int EstoqueAtual__Qtde;

        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();

        public ClasseDR ClasseDR = new ClasseDR();
        public SubclasseDR SubclasseDR = new SubclasseDR();
        public GrupoDR GrupoDR = new GrupoDR();
        public FamiliaDR FamiliaDR = new FamiliaDR();
        public MarcaDR MarcaDR = new MarcaDR();

        public Estoque_AtualDR EstoqueDR = new Estoque_AtualDR();

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);

            // ProdutoDR keeps its own positions for code and name, which
            // fillCodigoOrdenacaoAndNome reads later; this call does not pass the alias argument
            // on.
            ProdutoDR.buildIndexCodigoOrdenacaoAndNome(dr);
            // The grade type position is looked up through ProdutoDR.Tipo but kept in this class's
            // Tipo_Grade field.
            Tipo_Grade = SqlFunction.getIndex(() => ProdutoDR.Tipo, dr, alias);

            NomeClassificacao = SqlFunction.getIndex(() => NomeClassificacao, dr, alias);
            CodigoClassificacao = SqlFunction.getIndex(() => CodigoClassificacao, dr, alias);

            // The stock quantity position comes from Estoque_AtualDR.Qtde.
            EstoqueAtual__Qtde = SqlFunction.getIndex(() => EstoqueDR.Qtde, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        public override RelVendaPorClassificacao fill(SqlDataReader dr)
        {
            var vpc = new RelVendaPorClassificacao();
            vpc.Qtde = dr.toDecimal(this.Qtde);
            vpc.Valor = dr.toDecimal(this.Valor);
            // Produto is replaced by the object built from ProdutoDR's stored positions, so
            // anything set on the product must come after this line.
            vpc.Produto = ProdutoDR.fillCodigoOrdenacaoAndNome(dr);
            // The chained assignment stores one grade-type value both on the report row and on its
            // product.
            vpc.Tipo_Grade = vpc.Produto.Tipo = dr.toString(Tipo_Grade);
            vpc.NomeClassificacao = dr.toString(this.NomeClassificacao);
            // The classification code is read as an int and the stock quantity as a decimal.
            vpc.CodigoClassificacao = dr.toInt(this.CodigoClassificacao);
            vpc.EstoqueAtual__Qtde = dr.toDecimal(this.EstoqueAtual__Qtde);
            
            return vpc;
        }

        public override RelVendaPorClassificacao fillJoin(SqlDataReader dr)
        {
            var vpc = this.fill(dr);
            return vpc;
        }

        public override SqlParameter[] getParameters(RelVendaPorClassificacao obj) => throw new NotImplementedException();
    }
}
