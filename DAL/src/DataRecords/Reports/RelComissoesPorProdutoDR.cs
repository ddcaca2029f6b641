/*
 * Reads rows of a RelComissoesPorProduto result set into report entities in two shapes. The plain
 * pair, buildIndex then fill, covers only Qtde, Valor and Comissao, each read as a decimal. The
 * join pair, buildIndexJoin then fillJoin, first runs the plain pair and then adds a Produto
 * object and the ProdutoGrade__Ide value. It uses indexes stored on the nested ProdutoDR and
 * Movimento_ProdutoDR instances. Because those indexes live on the nested objects, fillJoin only
 * reads the right values after buildIndexJoin ran on the same instance for the same reader.
 */
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;
using System.Linq.Expressions;

namespace DAL.DataRecords.Reports
{
    public class RelComissoesPorProdutoDR : DALCore.Databases.DataRecord<RelComissoesPorProduto>
    {
        public override string TABLE_NAME
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string TABLE_ALIAS
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string PK
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public FuncionarioDR FuncionarioDR = new FuncionarioDR();

        public int Qtde;
        public int Valor;
        public int Comissao;

        public override SqlParameter[] getParameters(RelComissoesPorProduto obj)
        {
            throw new NotImplementedException();
        }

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

        public override RelComissoesPorProduto fill(SqlDataReader dr)
        {
            RelComissoesPorProduto RelComissoesPorProduto = new RelComissoesPorProduto();
            RelComissoesPorProduto.Qtde = dr.toDecimal(Qtde);
            RelComissoesPorProduto.Valor = dr.toDecimal(Valor);
            RelComissoesPorProduto.Comissao = dr.toDecimal(Comissao);
            return RelComissoesPorProduto;
        }

        public override RelComissoesPorProduto fillJoin(SqlDataReader dr)
        {
            // Reuses fill for the three totals, so any change to fill also changes the join
            // output.
            RelComissoesPorProduto RelComissoesPorProduto = this.fill(dr);

            RelComissoesPorProduto.Produto = this.ProdutoDR.fillCodigoOrdenacaoAndNome(dr);
            // Ide and Tipo are set on the Produto returned by fillCodigoOrdenacaoAndNome, using
            // the indexes that buildIndexJoin stored on ProdutoDR.
            RelComissoesPorProduto.Produto.Ide = dr.toGuid(ProdutoDR.Ide);
            RelComissoesPorProduto.Produto.Tipo = dr.toString(this.ProdutoDR.Tipo);

            RelComissoesPorProduto.Movimento_Produto__ProdutoGrade__Ide = dr.toGuid(this.Movimento_ProdutoDR.ProdutoGrade__Ide);

            return RelComissoesPorProduto;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Comissao = SqlFunction.getIndex(() => Comissao, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // The alias is passed on here and to the getIndex calls below;
            // buildIndexCodigoOrdenacaoAndNome gets only the reader.
            this.buildIndex(dr, alias);

            this.ProdutoDR.Ide = SqlFunction.getIndex(() => this.ProdutoDR.Ide, dr, alias);
            this.ProdutoDR.Tipo = SqlFunction.getIndex(() => this.ProdutoDR.Tipo, dr, alias);
            this.ProdutoDR.buildIndexCodigoOrdenacaoAndNome(dr);

            // The index for ProdutoGrade__Ide is kept on Movimento_ProdutoDR and read back by
            // fillJoin into Movimento_Produto__ProdutoGrade__Ide.
            this.Movimento_ProdutoDR.ProdutoGrade__Ide = SqlFunction.getIndex(() => this.Movimento_ProdutoDR.ProdutoGrade__Ide, dr, alias);
        }

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
    }
}
