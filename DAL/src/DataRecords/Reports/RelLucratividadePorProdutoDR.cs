/*
 * Reads rows of a per-product profitability report into RelLucratividadePorProduto objects and
 * works out profit from them. buildIndex finds each column's position, drawing column references
 * from the MovimentoDR, Movimento_ProdutoDR and ProdutoDR helpers. fill turns a row into an object
 * and computes Lucro and Lucro_Perc from the value and cost it reads. The join pair adds the
 * product's code and name by handing both the index lookup and the read to the shared ProdutoDR
 * instance, so buildIndexJoin must run before fillJoin on the same reader.
 */
using DALCore.Databases;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity.Reports;

namespace DAL.DataRecords.Reports
{
    public class RelLucratividadePorProdutoDR : DataRecord<RelLucratividadePorProduto>
    {
        public int Data;
        public int Sequencia;
        public int Tipo;
        public int Codigo_Produto;
        public int Nome_Produto;
        public int Codigo_Grade;
        public int Tipo_Grade;
        public int Qtde;
        public int Valor;
        public int Custo;
        public int Lucro;

        public override string TABLE_NAME
        {
            get { throw new System.NotImplementedException(); }
        }

        public override string TABLE_ALIAS
        {
            get { throw new System.NotImplementedException(); }
        }

        public override string PK
        {
            get { throw new System.NotImplementedException(); }
        }

        public override SqlParameter[] getParameters(RelLucratividadePorProduto obj)
        {
            throw new System.NotImplementedException();
        }

        public override string allInsert()
        {
            throw new System.NotImplementedException();
        }

        public override string allInsertValues()
        {
            throw new System.NotImplementedException();
        }

        public override string allUpdateValues()
        {
            throw new System.NotImplementedException();
        }

        public override RelLucratividadePorProduto fill(SqlDataReader dr)
        {
            RelLucratividadePorProduto obj = new RelLucratividadePorProduto();
            obj.Data = dr.toDateTime(Data);
            obj.Sequencia = dr.toInt(Sequencia);
            obj.Tipo = dr.toString(Tipo);
            obj.Codigo_Grade = dr.toString(Codigo_Grade);
            obj.Tipo_Grade = dr.toString(Tipo_Grade);
            obj.Qtde = dr.toDecimal(Qtde);
            obj.Valor = dr.toDecimal(Valor);
            obj.Custo = dr.toDecimal(Custo);
            // Profit is value minus cost, and the margin is profit over value in percent: Valor
            // 200 and Custo 150 give Lucro 50 and Lucro_Perc 25.
            obj.Lucro = obj.Valor - obj.Custo;
            // A Valor of zero or below yields 0 instead of a division, since dividing a decimal by
            // zero throws.
            obj.Lucro_Perc = obj.Valor > 0 ? (obj.Lucro / obj.Valor) * 100 : 0;
            return obj;
        }

        /// <summary>
        /// Fills the base fields first, then lets ProdutoDR read the product code and name from the
        /// same row into Produto.
        /// </summary>
        public override RelLucratividadePorProduto fillJoin(SqlDataReader dr)
        {
            RelLucratividadePorProduto obj = fill(dr);
            obj.Produto = ProdutoDR.fillJoinCodigoNomeProduto(dr);
            return obj;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
            Tipo = SqlFunction.getIndex(() => MovimentoDR.Tipo, dr, alias);
            Codigo_Grade = SqlFunction.getIndex(() => Movimento_ProdutoDR.Produto__Codigo_Grade, dr, alias);
            Tipo_Grade = SqlFunction.getIndex(() => ProdutoDR.Tipo, dr, alias);
            // Qtde, Valor and Custo point their lambdas at this record's own fields instead of at
            // a helper record's member.
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Custo = SqlFunction.getIndex(() => Custo, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
            // Product columns are indexed with a null alias, whatever alias was passed to this
            // method.
            ProdutoDR.buildIndexJoinCodigoNomeProduto(dr, null);
        }

        public override string allFields(string alias = null)
        {
            throw new System.NotImplementedException();
        }

        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
    }
}
