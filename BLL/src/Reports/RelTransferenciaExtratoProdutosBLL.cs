// The transfer report's product extract list, for RelExtratoProdutoSource on
// RelTransferenciaExtratoProdutosDAL, shaped like RelTransferenciasDetalhadasBLL.list without the destination.
using DAL;
using DALCore.Databases.SqlRecords;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using System;
using System.Collections.Generic;
using Util.Extensions;

namespace BLL.Reports
{
    /// <summary>
    /// Each call builds one query on a new RelTransferenciaExtratoProdutosDAL. It assigns select,
    /// join, where and param before listJoin runs it. The parameter names must match the
    /// placeholders that the SqlFilter calls put in the where text.
    /// </summary>
    public class RelTransferenciaExtratoProdutosBLL
    {
        /// <summary>
        /// A null parameter, ReportBase or Filial fails with a NullReferenceException here, before
        /// any database work.
        /// </summary>
        private static void isValid(RelTransferenciaExtratoProdutoParameter parameter)
        {
            parameter.ReportBase.DateRange.isValid();
            // The query filters by the origin branch code, so a zero code is refused before the
            // query is built.
            if (parameter.ReportBase.Filial.Codigo.isZero())
                throw new Exception("Código de filial Origem inválido");
        }

        /// <summary>
        /// The product, effected and received dates, quantity and unit value of each transfer line sent by the origin
        /// branch in the period.
        /// </summary>
        public static List<RelTransferenciaExtratoProdutos> list(RelTransferenciaExtratoProdutoParameter parameter)
        {
            isValid(parameter);

            RelTransferenciaExtratoProdutosDAL db = new RelTransferenciaExtratoProdutosDAL();
            db.select = SqlField.get(() => db.tbl.ProdutoDR.Nome) + ", " +
                        SqlField.get(() => db.tbl.ProdutoDR.Codigo) + ", " +
                        SqlField.get(() => db.tbl.TransferenciaDR.Efetivado_Data) + ", " +
                        SqlField.get(() => db.tbl.TransferenciaDR.Recebido_Data) + ", " +
                        SqlField.get(() => db.tbl.Transferencia_ProdutoDR.Qtde) + ", " +
                        SqlField.get(() => db.tbl.Transferencia_ProdutoDR.Valor_Unit);
            // Both joins are inner, so a transfer line whose transfer header or product row is
            // missing is left out. Lines reach their transfer through Transferencia__Ide and their
            // product through Produto__Ide.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Transferencia_ProdutoDR.TABLE_ALIAS, () => db.tbl.Transferencia_ProdutoDR.Transferencia__Ide, () => db.tbl.TransferenciaDR.Ide, db.tbl.TransferenciaDR.TABLE_ALIAS) +
                      SqlJoin.join(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.ProdutoDR.TABLE_ALIAS, () => db.tbl.ProdutoDR.Ide, () => db.tbl.Transferencia_ProdutoDR.Produto__Ide);
            // Transfers with the status given in the first parameter are dropped, and so are lines
            // whose Tipo equals the TRANSFERENCIA description. The date range and the origin
            // branch complete the filter.
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.TransferenciaDR.Status) + @"
                       AND " + SqlFilter.betweenOnlyDate(() => db.tbl.TransferenciaDR.Data) + @"
                       AND " + SqlFilter.notEqual(() => db.tbl.Transferencia_ProdutoDR.Tipo) + @")
                       AND " + SqlFilter.equal(() => db.tbl.TransferenciaDR.Filial_Origem);

            // The end date is moved to the end of its day, so transfers made during the last day
            // fall inside the range. The IN and FN parameters carry the start and end bounds used
            // by betweenOnlyDate.
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status._INDEFINIDO.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Data, "IN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Data, "FN"), System.Data.SqlDbType.DateTime, parameter.ReportBase.DateRange.EndDate.endOfDay()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Transferencia_ProdutoDR.Tipo), System.Data.SqlDbType.VarChar, Entity.Movimento_Produto.TIPO.TRANSFERENCIA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Filial_Origem), System.Data.SqlDbType.Int, parameter.ReportBase.Filial.Codigo)
            };

            // One row is returned per matching transfer line, since no grouping or ordering is
            // set.
            return db.listJoin();
        }
    }
}
