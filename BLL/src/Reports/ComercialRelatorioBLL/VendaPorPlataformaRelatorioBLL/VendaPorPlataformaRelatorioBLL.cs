/*
 * Builds and runs one grouped SQL query that totals product values per calendar day, for a branch
 * and date range, split into four sales channels. The method fills the select, join, where,
 * parameter, group and order parts of a report data-access object, then asks it to execute them
 * together. The SQL fragments and the parameter list share names produced by the same SqlFilter
 * helpers, so each placeholder in the text is bound by a matching entry in the list.
 */
using DAL.DataRecords;
using DAL.RelatorioDAL.ComercialRelatorioDAL.VendaPorPlataformaRelatorioDAL;
using DALCore.DataRecords.RelatorioDR.ComercialRelatorioDR.VendaRelatorioDR;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Util.Extensions;

namespace BLL.Reports.ComercialRelatorioBLL.VendaPorPlataformaRelatorioBLL
{
    public class VendaPorPlataformaRelatorioBLL
    {
        /// <summary>
        /// Returns one row per day, newest first, with the day's four channel totals; the branch
        /// and date range come from parameter.ReportBase.
        /// </summary>
        public static List<Entity.Reports.ComercialRelatorio.VendaPorPlataformaRelatorio.VendaProdutoPorPlataformaRelatorio> list(
            Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorPlataformaParameter.VendaProdutoPorPlataformaRelatorioBaseParameter parameter)
        {
            var db = new VendaPorPlataformaRelatorioDAL();

            // The product record is assigned before any SQL text is built, because the select,
            // join and filters below read its fields and TABLE_ALIAS.
            db.tbl.MovimentoProdutoDR = new Movimento_ProdutoDR();

            // Each sum adds Valor_Final as positive when the movement's Tipo equals the bound
            // SAIDA value and negative otherwise. For example, on one day a SAIDA row of 100 and a
            // non-SAIDA row of 30, both with an iFood id, give ValoriFood 70. Delivery counts rows
            // whose Delivery_Status differs from NORMAL and that have neither a CCM order number
            // nor an iFood id; Local counts rows with NORMAL status and neither of those.
            db.select = $@"
                           {SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data)} AS {SqlField.asTableAndField(() => db.tbl.MovimentoDR.Data)},
                           {SqlFunction.getSum(() => db.tbl.ValorCcm, null, null, $"(CASE WHEN {SqlFilter.notEqual(() => db.tbl.MovimentoDR.NroPedidoCcm, null, null)} THEN (CASE WHEN {SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo)} THEN {SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final)} ELSE {SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final)} * -1 END) ELSE 0 END)", true, "", true)},
                           {SqlFunction.getSum(() => db.tbl.ValoriFood, null, null, $"(CASE WHEN {SqlFilter.notEqual(() => db.tbl.MovimentoDR.IdIfood, null, null)} THEN (CASE WHEN {SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo)} THEN {SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final)} ELSE {SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final)} * -1 END) ELSE 0 END)", true, "", true)},
                           {SqlFunction.getSum(() => db.tbl.ValorDelivery, null, null, $"(CASE WHEN ({SqlFilter.notEqual(() => db.tbl.MovimentoDR.Delivery_Status, null, null)} AND {SqlFilter.equal(() => db.tbl.MovimentoDR.NroPedidoCcm, null, null)} AND {SqlFilter.equal(() => db.tbl.MovimentoDR.IdIfood, null, null)}) THEN (CASE WHEN {SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo)} THEN {SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final)} ELSE {SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final)} * -1 END) ELSE 0 END)", true, "", true)},
                           {SqlFunction.getSum(() => db.tbl.ValorLocal, null, null, $"(CASE WHEN {SqlFilter.equal(() => db.tbl.MovimentoDR.Delivery_Status, null, null)} AND {SqlFilter.equal(() => db.tbl.MovimentoDR.IdIfood, null, null)} AND {SqlFilter.equal(() => db.tbl.MovimentoDR.NroPedidoCcm, null, null)} THEN (CASE WHEN {SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo)} THEN {SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final)} ELSE {SqlField.tableAndField(() => db.tbl.MovimentoProdutoDR.Valor_Final)} * -1 END) ELSE 0 END)", true, "", true)}
                           ";

            // The inner join keeps only product rows linked to a movement by Movimento__Ide, so
            // movements without products add nothing to the totals.
            db.join = SqlJoin.join(DALCore.Databases.SqlRecords.SqlJoin.TIPO_JOIN.INNER, db.tbl.MovimentoProdutoDR.TABLE_ALIAS, () => db.tbl.MovimentoProdutoDR.Movimento__Ide,
                                                                              () => db.tbl.MovimentoDR.Ide, db.tbl.MovimentoDR.TABLE_ALIAS) ?? "";

            // Only committed, not reversed, not deleted movements of the given branch pass, and
            // only sale or return operation types and the product types in the entry/exit list.
            db.where = $@"{SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)} AND
                          {SqlFilter.betweenOnlyDate(() => db.tbl.MovimentoDR.Data)} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)} AND
                          {SqlFilter.equal(() => db.tbl.MovimentoDR.Desefetivado)} AND
                          {SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status)} AND
                          {SqlFilter.inForString(()=> db.tbl.MovimentoDR.Tipo_Operacao, Operacao.getTipoVndDev())} AND
                          {SqlFilter.inForString(()=> db.tbl.MovimentoProdutoDR.Tipo, Movimento_Produto.listTipoEntradaSaida())}";

            // The CCM and iFood placeholders are bound to 0 and Guid.Empty, the "no order" values
            // the CASE tests compare against. The IN and FN suffixes keep the two date bounds
            // under separate names.
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Desefetivado), SqlDbType.Bit, false),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.NroPedidoCcm), SqlDbType.Int, 0),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.IdIfood), SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Delivery_Status), SqlDbType.Int, Movimento_Delivery_Status.DELIVERY_STATUS.NORMAL.toInt()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, parameter.ReportBase.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Data, "IN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Data, "FN"), SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Tipo), SqlDbType.VarChar, Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.MovimentoDR.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Apagado.toInt()),
            };

            // The grouping uses the same date-only expression as the select, so all times within a
            // day fall into one row.
            db.groupby = SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) ?? "";

            // Appended with += to whatever order text the data-access object already holds,
            // sorting days descending.
            db.orderby += SqlFunction.castToDate(() => db.tbl.MovimentoDR.Data) + " desc";

            // Runs the assembled join, grouping and ordering against the parameters above and maps
            // each row to a report entity.
            return db.listJoinGroupOrderBy();
        }
    }
}
