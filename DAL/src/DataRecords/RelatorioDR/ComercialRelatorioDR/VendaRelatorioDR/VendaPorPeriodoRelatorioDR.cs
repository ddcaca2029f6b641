/*
 * Maps rows of a sales-by-period report into VendaPorPeriodoRelatorio objects and hands the
 * product part to ProdutoDR. buildIndex stores column ordinals in this record's int fields. It
 * also has ProdutoDR store its own ordinals for the product's ordering code and name. fill then
 * reads the date, quantity and total through these ordinals and asks ProdutoDR to build the
 * product from the same row. buildIndex must run against the reader before fill, and both this
 * instance and its ProdutoDR hold that state between calls.
 */
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity.Reports.ComercialRelatorio.VendaPorProdutoRelatorio;
using System.Data.SqlClient;
using Util.Extensions;

namespace DAL.DataRecords.RelatorioDR.ComercialRelatorioDR.VendaRelatorioDR {

    public class VendaPorPeriodoRelatorioDR : DataRecord<VendaPorPeriodoRelatorio> {

        public VendaPorPeriodoRelatorioDR() {
        }

        public override string TABLE_NAME { get; } = "RelVendaPeriodo";

        public override string TABLE_ALIAS { get; } = "RelVendaPeriodo AS RelVendaPeriodoDR";

        /// <summary>
        /// MovimentoDR supplies the member expression that buildIndex uses to find the date column.
        /// </summary>
        public MovimentoDR MovimentoDR = new MovimentoDR();
        public Movimento_ProdutoDR MovimentoProdutoDR = new Movimento_ProdutoDR();
        public ProdutoDR ProdutoDR = new ProdutoDR();

        public int Data;
        public int Quantidade;
        public int ValorTotal;

        #region Query

        public override VendaPorPeriodoRelatorio fill(SqlDataReader dr) {
            VendaPorPeriodoRelatorio o = new VendaPorPeriodoRelatorio();

            o.Data = dr.toDateTime(Data);
            // This only works after buildIndex has called buildIndexCodigoOrdenacaoAndNome on this
            // same ProdutoDR instance for the current reader.
            o.Produto = ProdutoDR.fillCodigoOrdenacaoAndNome(dr);

            // Both amounts are read as decimals through their ordinals, so fractional quantities
            // and totals are kept.
            o.Quantidade = dr.toDecimal(Quantidade);
            o.ValorTotal = dr.toDecimal(ValorTotal);

            return o;
        }

        public override VendaPorPeriodoRelatorio fillJoin(SqlDataReader dr) {
            VendaPorPeriodoRelatorio o = fill(dr);
            return o;
        }

        public override void buildIndex(SqlDataReader dr, string alias = null) {
            // The date column is found through the MovimentoDR.Data expression rather than this
            // record's own Data field, but the ordinal is still stored in Data for fill.
            Data = SqlFunction.getIndex(() => MovimentoDR.Data, dr, alias);
            // No alias is passed here, unlike the other three lookups in this method.
            ProdutoDR.buildIndexCodigoOrdenacaoAndNome(dr);
            Quantidade = SqlFunction.getIndex(() => Quantidade, dr, alias);
            ValorTotal = SqlFunction.getIndex(() => ValorTotal, dr, alias);
        }

        public override void buildIndexJoin(SqlDataReader dr, string alias = null) => buildIndex(dr, alias);

        #endregion Query

        public override string PK => throw new System.NotImplementedException();
        public override System.Data.SqlClient.SqlParameter[] getParameters(VendaPorPeriodoRelatorio obj) => throw new System.NotImplementedException();
        public override string allInsert() => throw new System.NotImplementedException();
        public override string allInsertValues() => throw new System.NotImplementedException();
        public override string allUpdateValues() => throw new System.NotImplementedException();
        public override string allFields(string alias = null) => throw new System.NotImplementedException();
    }
}
