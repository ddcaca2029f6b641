/*
 * Maps rows of a per-sale profitability report into RelLucratividadePorVenda objects. Each row
 * carries a movement's date and sequence, product and customer names, quantity, value and cost.
 * buildIndex records where each column sits in the reader, using the MovimentoDR, ProdutoDR and
 * Cli_ForDR helpers to name them. fill reads a row through those positions and derives profit and
 * margin, and the join variants reuse the plain ones.
 */
using DALCore.Databases;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity.Reports;

namespace DAL.DataRecords.Reports
{
    public class RelLucratividadePorVendaDR : DataRecord<RelLucratividadePorVenda>
    {
        public int Data;
        public int Sequencia;
        public int Produto__Nome;
        public int Cliente__Nome;
        public int Qtde;
        public int Valor;
        public int Custo;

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

        public override string allFields(string alias = null)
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

        /// <summary>
        /// Each int field receives its column's position for fill to use. Qtde, Valor and Custo
        /// point their lambdas at this record's own fields rather than at a helper's member.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            Sequencia = SqlFunction.getIndex(() => MovimentoDR.Sequencia, dr, alias);
            Produto__Nome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
            Cliente__Nome = SqlFunction.getIndex(() => Cli_ForDR.Nome, dr, alias);
            Qtde = SqlFunction.getIndex(() => Qtde, dr, alias);
            Valor = SqlFunction.getIndex(() => Valor, dr, alias);
            Custo = SqlFunction.getIndex(() => Custo, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
        }

        public override RelLucratividadePorVenda fill(SqlDataReader dr)
        {
            RelLucratividadePorVenda obj = new RelLucratividadePorVenda();
            obj.Data = dr.toDateTime(Data);
            obj.Sequencia = dr.toInt(Sequencia);
            obj.Produto__Nome = dr.toString(Produto__Nome);
            obj.Cliente__Nome = dr.toString(Cliente__Nome);
            obj.Qtde = dr.toDecimal(Qtde);
            obj.Valor = dr.toDecimal(Valor);
            obj.Custo = dr.toDecimal(Custo);
            // Example: Valor 80 and Custo 60 give Lucro 20 and Lucro_Perc 25.
            obj.Lucro = obj.Valor - obj.Custo;
            // The division happens only when Valor passes isGreaterThanZero; otherwise the margin
            // is set to 0, which keeps a zero value out of the divisor.
            obj.Lucro_Perc = obj.Valor.isGreaterThanZero() ? (obj.Lucro / obj.Valor) * 100 : 0;
            return obj;
        }

        public override RelLucratividadePorVenda fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        public override SqlParameter[] getParameters(RelLucratividadePorVenda obj)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Helper records whose members name the columns looked up in buildIndex.
        /// </summary>
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public Cli_ForDR Cli_ForDR = new Cli_ForDR();
        public Movimento_ProdutoDR Movimento_ProdutoDR = new Movimento_ProdutoDR();
        public MovimentoDR MovimentoDR = new MovimentoDR();
    }
}
