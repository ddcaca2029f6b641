/*
 * Reads rows of a sales-by-platform report into VendaProdutoPorPlataformaRelatorio objects that
 * hold a date and four decimal amounts, and builds matching SQL parameters from such an object.
 * buildIndex records the reader positions of the five columns in this class's int fields, and fill
 * reads by those positions. The join variants simply delegate to these two, so the plain and
 * joined paths read the same columns. The insert, update and field-list builders throw
 * NotImplementedException.
 */
using System;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Data;
using Entity;
using Entity.Reports;
using Entity.Reports.ComercialRelatorio.VendaPorPlataformaRelatorio;


using DALCore;
using DALCore.Databases;
using Util.Extensions;
using DAL.DataRecords;
using DALCore.DataRecords;
using DALCore.Databases.SqlRecords;

namespace DALCore.DataRecords.RelatorioDR.ComercialRelatorioDR.VendaRelatorioDR
{
    public class VendaProdutoPorPlataformaRelatorioCoreDR : DataRecord<VendaProdutoPorPlataformaRelatorio>
    {
        public MovimentoCoreDR MovimentoDR = new MovimentoCoreDR();
        /// <summary>
        /// These ints hold column positions after buildIndex; getParameters uses them only through
        /// their names.
        /// </summary>
        public int DataMovimento;
        public int ValorDelivery;
        public int ValoriFood;
        public int ValorCcm;
        public int ValorLocal;
        public Movimento_ProdutoDR MovimentoProdutoDR;

        public override string TABLE_NAME { get; } = "VendaProdutoPorPlataformaRelatorio";

        public override string TABLE_ALIAS { get; } = "VendaProdutoPorPlataformaRelatorio AS VendaProdutoPorPlataformaRelatorioCoreDR";

        public override string PK { get { return SqlFilter.equalOnlyField(() => this.DataMovimento); } }


        /// <summary>
        /// Builds one parameter per report value, each named through SqlFilter.get from the
        /// matching field of this class: the date as DateTime and the four amounts as Decimal.
        /// </summary>
        public override SqlParameter[] getParameters(VendaProdutoPorPlataformaRelatorio obj)
        {
            SqlParameter[] param = {
                SqlDbParameter.create(SqlFilter.get(() => this.DataMovimento), SqlDbType.DateTime, obj.DataMovimento),
                SqlDbParameter.create(SqlFilter.get(() => this.ValorDelivery), SqlDbType.Decimal, obj.ValorDelivery),
                SqlDbParameter.create(SqlFilter.get(() => this.ValoriFood), SqlDbType.Decimal, obj.ValoriFood),
                SqlDbParameter.create(SqlFilter.get(() => this.ValorCcm), SqlDbType.Decimal, obj.ValorCcm),
                SqlDbParameter.create(SqlFilter.get(() => this.ValorLocal), SqlDbType.Decimal, obj.ValorLocal)
            };

            return param;
        }

        /// <summary>
        /// buildIndex must have run on the same reader, since each value is read at the position
        /// stored in the matching field.
        /// </summary>
        public override VendaProdutoPorPlataformaRelatorio fill(SqlDataReader dr)
        {
            VendaProdutoPorPlataformaRelatorio o = new VendaProdutoPorPlataformaRelatorio();

            o.DataMovimento = dr.toDateTime(this.DataMovimento);
            o.ValorDelivery = dr.toDecimal(this.ValorDelivery);
            o.ValoriFood = dr.toDecimal(this.ValoriFood);
            o.ValorCcm = dr.toDecimal(this.ValorCcm);
            o.ValorLocal = dr.toDecimal(this.ValorLocal);

            return o;
        }

        public override VendaProdutoPorPlataformaRelatorio fillJoin(SqlDataReader dr)
        {
            // Reuses fill, so a joined query row is read exactly like a plain one.
            VendaProdutoPorPlataformaRelatorio o = this.fill(dr);
            return o;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null)
        {
            // The date position is looked up under MovimentoDR.Data rather than DataMovimento, so
            // the query must output the movement date under that name. The four amounts are looked
            // up under this class's own field names, the same names getParameters uses.
            this.DataMovimento = SqlFunction.getIndex<int>(() => this.MovimentoDR.Data, dr, alias);
            this.ValorDelivery = SqlFunction.getIndex<int>(() => this.ValorDelivery, dr, alias);
            this.ValoriFood = SqlFunction.getIndex<int>(() => this.ValoriFood, dr, alias);
            this.ValorCcm = SqlFunction.getIndex<int>(() => this.ValorCcm, dr, alias);
            this.ValorLocal = SqlFunction.getIndex<int>(() => this.ValorLocal, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null)
        {
            this.buildIndex(dr, alias);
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

        public override string allFields(string alias = null)
        {
            throw new NotImplementedException();
        }
    }
}
