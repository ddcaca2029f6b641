/*
 * Maps each row of a daily sales report with discounts onto a RelVendasDiariasComDesconto object.
 * buildIndex stores the reader positions of the date and four total columns in the int fields.
 * fill reads one row through those positions, so buildIndex must be called first on the same
 * reader. fillJoin returns fill's result.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports;
using System;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords
{
    public class RelVendasDiariasComDescontoDR : DataRecord<RelVendasDiariasComDesconto>
    {
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();

        /// <summary>
        /// These positions are set by buildIndex. Each is 0 before that call, so fill would read
        /// column 0 for every property.
        /// </summary>
        public int Data;
        public int ValorNormal;
        public int ValorDesconto;
        public int ValorFinal;
        public int QtdeVenda;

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

        public override string allFields(string alias = null)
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

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // Data is resolved under MovimentoDR's member name. The other four columns are looked
            // up under this class's own field names, and each lookup receives the given alias.
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            ValorNormal = SqlFunction.getIndex(() => ValorNormal, dr, alias);
            ValorDesconto = SqlFunction.getIndex(() => ValorDesconto, dr, alias);
            ValorFinal = SqlFunction.getIndex(() => ValorFinal, dr, alias);
            QtdeVenda = SqlFunction.getIndex(() => QtdeVenda, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            buildIndex(dr);
        }

        public override RelVendasDiariasComDesconto fill(SqlDataReader dr)
        {
            var objeto = new RelVendasDiariasComDesconto();
            // The three values become decimals and QtdeVenda an int, while Data is converted to a
            // DateTime.
            objeto.Data = dr.toDateTime(Data);
            objeto.ValorNormal = dr.toDecimal(ValorNormal);
            objeto.ValorDesconto = dr.toDecimal(ValorDesconto);
            objeto.ValorFinal = dr.toDecimal(ValorFinal);
            objeto.QtdeVenda = dr.toInt(QtdeVenda);
            return objeto;
        }

        public override RelVendasDiariasComDesconto fillJoin(SqlDataReader dr)
        {
            // A join read produces the same object as fill.
            return fill(dr);
        }
        public override SqlParameter[] getParameters(RelVendasDiariasComDesconto obj)
        {
            throw new NotImplementedException();
        }
    }
}
