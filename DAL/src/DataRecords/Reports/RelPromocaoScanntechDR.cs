/*
 * Maps rows of a promotion sales report into RelPromocaoScanntech objects. Each object holds a
 * branch code, date, promotion description, EAN code, quantity, promotional value and final value.
 * buildIndex stores every column's position in the reader, taking column references from the
 * movement, movement-product, product and promotion helper records. fill reads a row through those
 * positions with no derived values. The record also names a table and alias and returns an empty
 * field list.
 */
using DALCore.Databases;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DALCore.Databases.SqlRecords;
using Util.Extensions;
using Entity.Reports;

namespace DAL.DataRecords.Reports
{
    public class RelPromocaoScanntechDR : DataRecord<RelPromocaoScanntech>
    {
        public int Filial__Codigo;
        public int Data;
        public int Promocao__Descricao;
        public int CodigoEan;
        public int Qtde;
        public int ValorPromocao;
        public int ValorFinal;

        /// <summary>
        /// The alias form is the table name followed by AS and the class name.
        /// </summary>
        public override string TABLE_NAME { get; } = "RelPromocaoScanntech";

        public override string TABLE_ALIAS { get; } = "RelPromocaoScanntech AS RelPromocaoScanntechDR";

        public override string PK
        {
            get { throw new System.NotImplementedException(); }
        }
        /// <summary>
        /// Reads the current row through the positions stored by buildIndex; the branch code is
        /// read as an int, the EAN as a string, and the quantity and both values as decimals.
        /// </summary>
        public override RelPromocaoScanntech fill(SqlDataReader dr)
        {
            RelPromocaoScanntech obj = new RelPromocaoScanntech();
            obj.Filial__Codigo = dr.toInt(Filial__Codigo);
            obj.Data = dr.toDateTime(Data);
            obj.Promocao__Descricao = dr.toString(Promocao__Descricao);
            obj.CodigoEan = dr.toString(CodigoEan);
            obj.Qtde = dr.toDecimal(Qtde);
            obj.ValorPromocao = dr.toDecimal(ValorPromocao);
            obj.ValorFinal = dr.toDecimal(ValorFinal);
            return obj;
        }

        public override RelPromocaoScanntech fillJoin(SqlDataReader dr)
        {
            return fill(dr);
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            Filial__Codigo = SqlFunction.getIndex(() => MovimentoDR.Filial__Codigo, dr, alias);
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);   
            Promocao__Descricao = SqlFunction.getIndex(() => ProdutoPromocaoDR.Descricao, dr, alias);
            CodigoEan = SqlFunction.getIndex(() => ProdutoDR.Codigo_EAN, dr, alias);
            // Quantity and both values come from the movement-product helper, held in the field
            // MovimentoProdutoDR.
            Qtde = SqlFunction.getIndex(() => MovimentoProdutoDR.Qtde, dr, alias);
            ValorPromocao = SqlFunction.getIndex(() => MovimentoProdutoDR.Valor_Promocao, dr, alias);
            ValorFinal = SqlFunction.getIndex(() => MovimentoProdutoDR.Valor_Final, dr, alias);                                               
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            // A join read needs no extra columns, so it uses the same positions as a plain read,
            // passing alias through.
            buildIndex(dr, alias);
        }

        public override string allFields(string alias = null)
        {
            return string.Empty;
        }

        public override SqlParameter[] getParameters(RelPromocaoScanntech obj)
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
        /// Helper instances whose members the buildIndex lambdas use to identify columns; they are
        /// created with the record and reused on every buildIndex call.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();
        public ProdutoPromocaoDR ProdutoPromocaoDR = new ProdutoPromocaoDR();
    }
}
