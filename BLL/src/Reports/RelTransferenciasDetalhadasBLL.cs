/*
 * Builds and runs the detailed transfer report query. A private check first rejects an invalid
 * date range or a zero origin or destination branch code by throwing. The list method then fills
 * select, join, where and param on one DAL object before listJoin runs. The where text and the
 * parameter list grow together: each filter fragment added through SqlFilter gets a SqlDbParameter
 * created from the same field, so a new filter needs both halves.
 */
using DAL;
using DALCore.Databases.SqlRecords;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using System;
using System.Collections.Generic;
using Util.Extensions;

namespace BLL.Reports
{
    public class RelTransferenciasDetalhadasBLL
    {
        /// <summary>
        /// Throws a plain Exception at the first rule that fails. The date range is checked before
        /// either branch code, and callers get a single message.
        /// </summary>
        private static void isValid(RelTransferenciasParameter parameter)
        {
            parameter.ReportBase.DateRange.isValid();
            if (parameter.ReportBase.Filial.Codigo.isZero())
                throw new Exception("Código de filial Origem inválido");
            if (parameter.FilialDestino.Codigo.isZero())
                throw new Exception("Código de filial Destino inválido");
        }

        public static List<RelTransferenciasDetalhadas> list(RelTransferenciasParameter parameter)
        {
            // Runs before any query text is built, so an invalid parameter stops the report
            // without touching the DAL.
            isValid(parameter);

            RelTransferenciasDetalhadasDAL db = new RelTransferenciasDetalhadasDAL ();
            db.select = db.tbl.selectRelTransferenciasDetalhadas();
            db.join = db.tbl.joinRelTransferenciasDetalhadas();
            // These filters always apply. A transfer's status must differ from the undefined
            // value, its date must fall within the range by date only, and a product row's Tipo
            // must differ from the transfer type description. The parentheses keep this group
            // together when the optional AND clauses below are appended.
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.TransferenciaDR.Status) + @" 
                       AND " + SqlFilter.betweenOnlyDate(() => db.tbl.TransferenciaDR.Data) + @"
                       AND " + SqlFilter.notEqual(() => db.tbl.Transferencia_ProdutoDR.Tipo) + ")";

            // The three base fragments take four values, because the date field supplies two: IN
            // for the start and FN for the end. EndDate goes through endOfDay so the upper bound
            // covers the whole last day of the range.
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Status),
                            System.Data.SqlDbType.Int,
                            Util.Enumerators.Registro.Status._INDEFINIDO.toInt()),

                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Data, "IN"),
                            System.Data.SqlDbType.DateTime,
                            parameter.ReportBase.DateRange.StartDate),

                SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Data, "FN"),
                            System.Data.SqlDbType.DateTime,
                            parameter.ReportBase.DateRange.EndDate.endOfDay()),

                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Transferencia_ProdutoDR.Tipo),
                            System.Data.SqlDbType.VarChar,
                            Entity.Movimento_Produto.TIPO.TRANSFERENCIA.toStringDescription())
            };

            // The origin and destination filters are added only for nonzero codes. Each one
            // appends its where fragment and its parameter in the same block.
            if (parameter.ReportBase.Filial.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.TransferenciaDR.Filial_Origem);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Filial_Origem),
                                                   System.Data.SqlDbType.Int,
                                                   parameter.ReportBase.Filial.Codigo));
            }

            if (parameter.FilialDestino.Codigo.isNotZero())
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.TransferenciaDR.Filial_Destino);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Filial_Destino),
                                                   System.Data.SqlDbType.Int,
                                                   parameter.FilialDestino.Codigo));
            }

            // TODAS adds no status filter, and CANCELADAS matches only undone transfers
            // (Desefetivado true). Any other status adds both the Efetivado and the Desefetivado
            // fragment. NUM_ENTRADAS then supplies effected and not undone, and EM_TRANSITO
            // supplies neither effected nor undone.
            if (!parameter.Status.Equals(RelTransferenciasParameter.STATUS_TRANSFERENCIA.TODAS))
            {
                if (parameter.Status.Equals(RelTransferenciasParameter.STATUS_TRANSFERENCIA.CANCELADAS))
                {
                    db.where += " AND " + SqlFilter.equal(() => db.tbl.TransferenciaDR.Desefetivado);
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Desefetivado),
                                                       System.Data.SqlDbType.Bit,
                                                       true));
                }
                else
                {
                    db.where += " AND " + SqlFilter.equal(() => db.tbl.TransferenciaDR.Efetivado)+
                                " AND " + SqlFilter.equal(() => db.tbl.TransferenciaDR.Desefetivado);
                    if (parameter.Status.Equals(RelTransferenciasParameter.STATUS_TRANSFERENCIA.NUM_ENTRADAS))
                    {
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Efetivado),
                                                           System.Data.SqlDbType.Bit,
                                                           true));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Desefetivado),
                                                           System.Data.SqlDbType.Bit,
                                                           false));
                    }
                    else if (parameter.Status.Equals(RelTransferenciasParameter.STATUS_TRANSFERENCIA.EM_TRANSITO))
                    {
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Efetivado),
                                                           System.Data.SqlDbType.Bit,
                                                           false));
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.TransferenciaDR.Desefetivado),
                                                           System.Data.SqlDbType.Bit,
                                                           false));
                    }
                }
            }

            // Returns whatever rows listJoin yields for the select, join, where and param set
            // above.
            return db.listJoin();
        }
    }
}
