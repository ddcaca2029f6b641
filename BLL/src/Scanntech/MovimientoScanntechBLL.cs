/*
 * Sends the logged-in branch's sales movements to Scanntech through MovimientoProvider and flags
 * each sent record as synced in the database. sendMovimentos pages through effective, unsynced
 * sales dated from ScanntechBLL.DateToSync onward, using the shared ScanntechBLL.SKIP and TAKE
 * counters. checkReenvioMovimentos asks Scanntech which days and registers to resend, then sends
 * the matching movements again. Both push every record through sendMovimento (build request,
 * validate locally, send, check the response, mark as synced), add to the ScanntechBLL log and
 * error histories, and report progress through ScanntechBLL.worker. The first failing record ends
 * the run.
 */
using ApiScanntech.Providers;
using ApiScanntech.Requests;
using ApiScanntech.Response;
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Scanntech
{
    public class MovimientoScanntechBLL
    {
        #region sendMovimentos
        /// <summary>
        /// Sends each pending movement, then sends a cancellation for the ones flagged
        /// Desefetivado. Runs in batches of ScanntechBLL.TAKE, with the offset kept in
        /// ScanntechBLL.SKIP, which resetValues prepares before any query runs.
        /// </summary>
        public static void sendMovimentos()
        {
            // Holds the Ide of the record being sent, so the catch block can name the record that
            // failed.
            string ide = string.Empty;

            ScanntechBLL.resetValues();
            try
            {
                var count = countMovimentosToSend();
                // Ceiling division gives the number of batches: count 250 with TAKE 100 gives 2
                // remainder 50, so 3 batches; count 0 gives 0 batches and nothing is queried.
                var total = count % ScanntechBLL.TAKE == 0 ? count / ScanntechBLL.TAKE : (count / ScanntechBLL.TAKE) + 1;

                for (int i = 0; i < total; i++)
                {
                    var movimentos = listMovimentosToSend();
                    // listMovimentosToSend has already read SKIP for this batch. Together with the
                    // subtraction below, SKIP moves by TAKE minus the records sent, so a full
                    // batch of 100 leaves it unchanged.
                    ScanntechBLL.SKIP += ScanntechBLL.TAKE;

                    foreach (var item in movimentos)
                    {
                        ide = item.Ide.ToString();
                        sendMovimento(item);
                    }

                    // Desefetivado records were already sent as normal movements in the loop
                    // above. Here each one is sent a second time with cancelamento set, so the
                    // cancellation follows its sale.
                    foreach (var item in movimentos.Where(m => m.Desefetivado))
                    {
                        ide = item.Ide.ToString();
                        sendMovimento(item, true);
                    }

                    // Sent records leave the filtered set, so SKIP moves back by the number sent.
                    ScanntechBLL.SKIP -= movimentos.Count;
                }

                ScanntechBLL.logHistory += $"{ScanntechBLL.step}{">------ Movimentos enviadas para a Scanntech com sucesso!"} ({count} registros) {Environment.NewLine}";
            }
            catch (Exception ex)
            {
                // The catch sits outside the batch loop, so one failure stops all remaining
                // batches. Records sent before the failure are already flagged as synced and drop
                // out of the next run's count.
                ScanntechBLL.logHistory += $"{ScanntechBLL.step}{">------ Erro: Falha no movimento (ide)"} {ide} - {ex.getExceptionMessage()} {Environment.NewLine}";
                ScanntechBLL.errorHistory += $"{"Erro: Falha no movimento (ide)"} {ide} - {ex.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                // Runs in finally, so the worker reports progress whether the step succeeds or
                // fails.
                ScanntechBLL.worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// Handles Scanntech's resend requests. Every request becomes a date (and optionally
        /// register) filter, and every matching movement is sent again, whatever its sync flag.
        /// </summary>
        public static void checkReenvioMovimentos()
        {
            string data = string.Empty;

            try
            {
                var response = new MovimientoProvider().checkReenvioMovimiento(new SolicitudeRequest());
                var movimentos = listReenvioMovimentosToSend(response);

                foreach (var item in movimentos)
                {
                    // Keeps the movement's date for the error message, because resends are
                    // requested by day.
                    data = item.Data.ToString("dd/MM/yyyy");
                    sendMovimento(item);
                }

                foreach (var item in movimentos.Where(i => i.Desefetivado))
                {
                    data = item.Data.ToString("dd/MM/yyyy");
                    sendMovimento(item, true);
                }

                ScanntechBLL.logHistory += $"{ScanntechBLL.step}{">------ Finalizado processo de solicitação de reenvios de movimentos!"} ({movimentos.Count} registros) {Environment.NewLine}";
            }
            catch (Exception ex)
            {
                ScanntechBLL.logHistory += $"{ScanntechBLL.step}{">------ Erro: Falha no reenvio dos movimentos do dia (data)"} {data} - {ex.getExceptionMessage()} {Environment.NewLine}";
                ScanntechBLL.errorHistory += $"{"Erro: Falha no reenvio dos movimentos do dia (data)"} {data} - {ex.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                ScanntechBLL.worker.ReportProgress(10);
            }
        }

        /// <summary>
        /// A local validation failure, a send failure or a rejected response throws before
        /// updateSincronizadoScanntech runs. In each case the record stays unsynced and is picked
        /// up again on the next run.
        /// </summary>
        public static void sendMovimento(Movimento obj, bool cancelamento = false)
        {
            var request = MovimientoRequest.fillForSendMovimento(obj, cancelamento);
            validSendMovimento(request);

            var response = new MovimientoProvider().sendMovimiento(request);
            response.validResponse();

            updateSincronizadoScanntech(obj);
        }

        private static void updateSincronizadoScanntech(Movimento obj)
        {
            // Sets SincronizadoScanntech to true and stamps Data_Alteracao with the current time
            // on the single row whose Ide matches obj.Ide.
            var db = new MovimentoDAL();

            db.field = SqlFilter.equalOnlyField(() => db.tbl.SincronizadoScanntech) + ", " + SqlFilter.equalOnlyField(() => db.tbl.Data_Alteracao);

            db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SincronizadoScanntech), System.Data.SqlDbType.Bit,  true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao), System.Data.SqlDbType.DateTime,  DateTime.Now),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            db.updateField();
        }

        /// <summary>
        /// The filter must stay identical to the one in listMovimentosToSend. Otherwise the batch
        /// count in sendMovimentos no longer matches what the batched queries return. Matching rows
        /// are VENDA operations of the logged-in branch, dated on or after DateToSync's date,
        /// effective and not yet synced.
        /// </summary>
        public static int countMovimentosToSend()
        {
            var db = new MovimentoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Tipo_Operacao) + @"   
                       AND " + SqlFilter.equal(() => db.tbl.Filial__Codigo) + @"
                       AND " + SqlFilter.greaterEqualOnlyDate(() => db.tbl.Data) + @"
                       AND " + SqlFilter.equal(() => db.tbl.Efetivado) + @"
                       AND " + SqlFilter.equal(() => db.tbl.SincronizadoScanntech) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Operacao), System.Data.SqlDbType.VarChar, Operacao.TIPO.VENDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int,  Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data), System.Data.SqlDbType.DateTime, ScanntechBLL.DateToSync.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), System.Data.SqlDbType.Bit,  true),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SincronizadoScanntech), System.Data.SqlDbType.Bit,  false)
            };
            return db.count();
        }

        public static List<Movimento> listMovimentosToSend()
        {
            var db = new MovimentoDAL();

            // Uses the Scanntech-specific select and join together with listForScanntech below.
            db.select = db.tbl.selectForScanntech();
            db.join = db.tbl.joinForScanntech();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Tipo_Operacao) + @"   
                       AND " + SqlFilter.equal(() => db.tbl.Filial__Codigo) + @"
                       AND " + SqlFilter.greaterEqualOnlyDate(() => db.tbl.Data) + @"
                       AND " + SqlFilter.equal(() => db.tbl.Efetivado) + @"
                       AND " + SqlFilter.equal(() => db.tbl.SincronizadoScanntech) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Operacao), System.Data.SqlDbType.VarChar, Operacao.TIPO.VENDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int,  Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data), System.Data.SqlDbType.DateTime, ScanntechBLL.DateToSync.Date),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), System.Data.SqlDbType.Bit,  true), //Pegar somente os movimentos efetivados (para não tentar sincronizar inclusões que foram canceladas pelo Colibri)
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.SincronizadoScanntech), System.Data.SqlDbType.Bit,  false)
            };
            // A stable order by Sequencia is needed so that skip/take paging does not skip or
            // repeat rows between batches.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Sequencia) ?? "";
            db.skip = ScanntechBLL.SKIP;
            db.take = ScanntechBLL.TAKE;

            var list = db.listForScanntech();
            // Products and financial entries are loaded into the movements only when the batch is
            // not empty.
            if (list.Any())
            {
                Movimento_ProdutoBLL.fillMovimentoProdutoInMovimento(list);
                Movimento_FinanceiroBLL.fillMovimentoFinanceiroInMovimento(list);
            }

            return list;
        }

        /// <summary>
        /// An empty request list returns an empty list without querying the database. Unlike the
        /// regular send, this filter has no date floor and no sync flag, so movements that were
        /// already sent match again.
        /// </summary>
        public static List<Movimento> listReenvioMovimentosToSend(List<SolicitudeResponse> reenvios)
        {
            if (reenvios.isEmpty()) return new List<Movimento>();

            var db = new MovimentoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Tipo_Operacao) + @"   
                       AND " + SqlFilter.equal(() => db.tbl.Filial__Codigo) + @"
                       AND " + SqlFilter.equal(() => db.tbl.Efetivado) + @"
                       AND " + SqlFilter.equal(() => db.tbl.Desefetivado) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo_Operacao), System.Data.SqlDbType.VarChar, Operacao.TIPO.VENDA.toStringDescription()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int,  Login.get.Filial.Codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Efetivado), System.Data.SqlDbType.Bit,  true), //Pegar somente os movimentos efetivados (para não tentar sincronizar inclusões que foram canceladas pelo Colibri)
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Desefetivado), System.Data.SqlDbType.Bit,  false)
            };

            // Appends an OR group of per-request conditions; the closing parenthesis is added
            // after the loop.
            db.where += " AND (";
            string filter = string.Empty;
            int count = 0;
            foreach (var item in reenvios)
            {
                // A codigoCaja of zero means the whole day for every register. The count suffix
                // keeps parameter names unique per request. Example: requests (day A, caixa 0) and
                // (day B, caixa 5) produce "(Data0) OR (Data1 AND Caixa1)".
                string andCaixa = item.codigoCaja.isZero() ? string.Empty : " AND " + SqlFilter.equal(() => db.tbl.Caixa__Codigo, $"{count}");
                filter += filter.isEmpty() ? "(" + SqlFilter.equalOnlyDate(() => db.tbl.Data, $"{count}") + " " + andCaixa + ")"
                                           : " OR (" + SqlFilter.equalOnlyDate(() => db.tbl.Data, $"{count}") + " " + andCaixa + ")";
                db.param.AddRange(new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data, $"{count}"), System.Data.SqlDbType.DateTime,  item.fecha)
                });
                // The Caixa parameter is added only when its placeholder was written, so the
                // placeholders and parameters stay in step.
                if (andCaixa.isNotEmpty())
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Caixa__Codigo, $"{count}"), System.Data.SqlDbType.Int,  item.codigoCaja));
                count++;
            }
            db.where += filter + ")";
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Sequencia) ?? "";

            // Uses listOrderBy with the default select, not the Scanntech select and join used by
            // the regular send.
            var list = db.listOrderBy();
            if (list.Any())
            {
                Movimento_ProdutoBLL.fillMovimentoProdutoInMovimento(list);
                Movimento_FinanceiroBLL.fillMovimentoFinanceiroInMovimento(list);
            }
            return list;
        }
        #endregion

        #region validSendMovimento
        /// <summary>
        /// Checks the rules in order and throws ExceptionFP on the first one that fails, so the
        /// caller's catch logs it against the current record. The description check names the first
        /// item without a description; the later code check does not give the movement number.
        /// </summary>
        private static void validSendMovimento(MovimientoRequest request)
        {
            if (request.total.isZero()) throw new ExceptionFP("O valor total do movimento é obrigatória." + "\n" + "Movimento: " + request.numero);
            if (request.fecha.isEmpty()) throw new ExceptionFP("A data do movimento é obrigatória." + "\n" + "Movimento: " + request.numero);
            if (request.detalles.Any(i => i.descripcionArticulo.isEmpty())) throw new ExceptionFP("A descrição do item é obrigatória." + "\n" + "Movimento: " + request.numero + ", Item: " + request.detalles.FirstOrDefault(i => i.descripcionArticulo.isEmpty()).codigoArticulo);
            if (request.detalles.Any(i => i.codigoArticulo.isEmpty())) throw new ExceptionFP("O código do item é obrigatório.");
        }
        #endregion
    }
}
