/*
 * Maps rows of a product-promotion report query into ProdutoPromocaoRelatorio objects. buildIndex
 * first finds the position of each expected column in the reader and stores it in the int fields,
 * taking the column references from the ProdutoDR, ProdutoPromocaoDR and ProdutoPrecoDR instances
 * at the bottom of the class. fill then reads each row through those positions. NeedPreco switches
 * the price column on or off in both steps, so it has to hold the same value when buildIndex and
 * fill run.
 */
using DALCore.Databases;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity.Reports;

namespace DAL.DataRecords.Reports
{
    public class ProdutoPromocaoRelatorioDR : DataRecord<ProdutoPromocaoRelatorio>
    {
        /// <summary>
        /// Column positions in the current reader, set by buildIndex and read by fill; they start
        /// at 0, so calling fill before buildIndex would read every value from the first column.
        /// </summary>
        public int ProdutoCodigo;
        public int ProdutoCodigoOrdenacao;
        public int ProdutoNome;
        public int ProdutoPromocaoTipo;
        public int DataInicioPromocao;
        public int DataFimPromocao;
        public int ProdutoPromocaoPerc;
        public int ProdutoPromocaoQtde;
        public int ProdutoPromocaoValor;
        public int Preco;

        /// <summary>
        /// When true, the price column is indexed and read; left false, no lookup for it is made
        /// and Preco on the result is never assigned.
        /// </summary>
        public bool NeedPreco = false;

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

        public override SqlParameter[] getParameters(ProdutoPromocaoRelatorio obj)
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
        /// Builds one report object from the reader's current row through the positions stored by
        /// buildIndex; code, sort code and name are read as strings, the promotion type as int,
        /// both dates as DateTime, and percentage, quantity and value as decimal.
        /// </summary>
        public override ProdutoPromocaoRelatorio fill(SqlDataReader dr)
        {
            ProdutoPromocaoRelatorio obj = new ProdutoPromocaoRelatorio();
            obj.ProdutoCodigo = dr.toString(ProdutoCodigo);
            obj.ProdutoCodigoOrdenacao = dr.toString(ProdutoCodigoOrdenacao);
            obj.ProdutoNome = dr.toString(ProdutoNome);
            obj.ProdutoPromocaoTipo = dr.toInt(ProdutoPromocaoTipo);
            obj.DataInicioPromocao = dr.toDateTime(DataInicioPromocao);
            obj.DataFimPromocao = dr.toDateTime(DataFimPromocao);
            obj.ProdutoPromocaoPerc = dr.toDecimal(ProdutoPromocaoPerc);
            obj.ProdutoPromocaoQtde = dr.toDecimal(ProdutoPromocaoQtde);
            obj.ProdutoPromocaoValor = dr.toDecimal(ProdutoPromocaoValor);
            // Guarded by the same flag as in buildIndex: turning NeedPreco on between the two
            // calls leaves Preco at position 0, so the first column would be read as the price.
            if (NeedPreco)
                obj.Preco = dr.toDecimal(Preco);
            return obj;
        }

        /// <summary>
        /// The report has no nested objects, so a join read is the same as a plain fill.
        /// </summary>
        public override ProdutoPromocaoRelatorio fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        /// <summary>
        /// Resolves each column with SqlFunction.getIndex, naming it through a member of one of the
        /// helper records and passing alias through unchanged.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            ProdutoCodigo = SqlFunction.getIndex(() => ProdutoDR.Codigo, dr, alias);
            ProdutoCodigoOrdenacao = SqlFunction.getIndex(() => ProdutoDR.Codigo_Ordenacao, dr, alias);
            ProdutoNome = SqlFunction.getIndex(() => ProdutoDR.Nome, dr, alias);
            ProdutoPromocaoTipo = SqlFunction.getIndex(() => ProdutoPromocaoDR.Tipo, dr, alias);
            DataInicioPromocao = SqlFunction.getIndex(() => ProdutoPromocaoDR.DataIn, dr, alias);
            DataFimPromocao = SqlFunction.getIndex(() => ProdutoPromocaoDR.DataFn, dr, alias);
            ProdutoPromocaoPerc = SqlFunction.getIndex(() => ProdutoPromocaoDR.Perc, dr, alias);
            ProdutoPromocaoQtde = SqlFunction.getIndex(() => ProdutoPromocaoDR.Qtde, dr, alias);
            ProdutoPromocaoValor = SqlFunction.getIndex(() => ProdutoPromocaoDR.Valor, dr, alias);
            if (NeedPreco)
                Preco = SqlFunction.getIndex(() => ProdutoPrecoDR.Preco, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr, alias);
        }

        public override string allFields(string alias = null)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Helper instances used only as targets of the getIndex lambdas in buildIndex; their
        /// members identify which columns to look up.
        /// </summary>
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public ProdutoPrecoDR ProdutoPrecoDR = new ProdutoPrecoDR();
        public ProdutoPromocaoDR ProdutoPromocaoDR = new ProdutoPromocaoDR();

    }
}
