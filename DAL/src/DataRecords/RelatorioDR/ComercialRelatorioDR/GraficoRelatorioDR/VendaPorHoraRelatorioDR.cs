/*
 * Maps rows of a sales-per-hour report query into VendaPorHoraRelatorio objects. buildIndex runs
 * first: it finds each report column's ordinal in the reader and stores it in the matching int
 * field. fill then reads each row's values through those stored ordinals. buildIndex must
 * therefore run on a reader before fill is called for its rows, and the record instance keeps that
 * state between the two calls. The join variants add nothing and just delegate to these two
 * methods.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports.ComercialRelatorio.GraficoRelatorio;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords.RelatorioDR.ComercialRelatorioDR.GraficoRelatorioDR {

    public class VendaPorHoraRelatorioDR : DataRecord<VendaPorHoraRelatorio> {

        public VendaPorHoraRelatorioDR() {
        }

        public override string TABLE_NAME { get; } = "VendaPorHoraRelatorio";
        public override string TABLE_ALIAS { get; } = "VendaPorHoraRelatorio AS VendaPorHoraRelatorioCoreDR";

        public MovimentoDR MovimentoDR { get; set; } = new MovimentoDR();

        #region CAMPOS

        /// <summary>
        /// These int fields hold reader column ordinals, not report values, so their type does not
        /// depend on the types fill reads (string, int, decimal).
        /// </summary>
        public int Hora;
        public int QtdeVenda;
        public int ValorFinalVenda;

        #endregion CAMPOS

        #region PK

        /// <summary>
        /// The key filter is built from the Hora member, so each hour is treated as one distinct
        /// report row.
        /// </summary>
        public override string PK => SqlFilter.equalOnlyField(() => Hora);

        #endregion PK

        #region FILL

        public override VendaPorHoraRelatorio fill(SqlDataReader dr) {
            VendaPorHoraRelatorio o = new VendaPorHoraRelatorio();

            o.Hora = dr.toString(Hora);
            o.QtdeVenda = dr.toInt(QtdeVenda);
            o.ValorFinalVenda = dr.toDecimal(ValorFinalVenda);

            return o;
        }

        public override VendaPorHoraRelatorio fillJoin(SqlDataReader dr) {
            VendaPorHoraRelatorio o = fill(dr);
            return o;
        }

        /// <summary>
        /// The same alias is passed to all three lookups, so the three columns are resolved against
        /// one prefix.
        /// </summary>
        public override void buildIndex(SqlDataReader dr, string alias = null) {
            Hora = SqlFunction.getIndex(() => Hora, dr, alias);
            QtdeVenda = SqlFunction.getIndex(() => QtdeVenda, dr, alias);
            ValorFinalVenda = SqlFunction.getIndex(() => ValorFinalVenda, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null) {
            buildIndex(dr, alias);
        }

        #endregion FILL

        public override System.Data.SqlClient.SqlParameter[] getParameters(VendaPorHoraRelatorio obj) => throw new System.NotImplementedException();
        public override string allInsert() => throw new System.NotImplementedException();
        public override string allInsertValues() => throw new System.NotImplementedException();
        public override string allUpdateValues() => throw new System.NotImplementedException();
        public override string allFields(string alias = null) => throw new System.NotImplementedException();
    }
}
