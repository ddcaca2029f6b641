using ApiScanntech.Providers;
using ApiScanntech.Requests;
using ApiScanntech.Response;
using DAL;
using DALCore.Databases.SqlRecords;
using Entity;
using Entity.Scanntech;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Util.Extensions;

namespace BLL.Scanntech
{
    public class CierreDiarioScanntechBLL
    {
        /// <summary>
        /// Metodo para enviar os dados a scanntech
        /// </summary>
        public static void sendFechamentosDiarios()
        {
            var date = string.Empty;
            try
            {
                var fechamentos = listFechamentosDiariosToSend();
                foreach (var obj in fechamentos)
                {
                    date = obj.Data.ToString("dd/MM/yyyy");
                    sendFechamentoDiario(obj);
                }
                ScanntechBLL.logHistory += $"{ScanntechBLL.step}{">------ Fechamentos diários enviados para a Scanntech com sucesso!"} ({fechamentos.Count} {"registros"}) {Environment.NewLine}";
            }
            catch (Exception ex)
            {
                ScanntechBLL.logHistory += $"{ScanntechBLL.step}{">------ Erro: Falha no reenvio do fechamento do dia (data)"} {date} - {ex.getExceptionMessage()} {Environment.NewLine}";
                ScanntechBLL.errorHistory += $"Erro: Falha no fechamento do dia (data) {date} - {ex.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                ScanntechBLL.worker.ReportProgress(10);
            }

        }

        /// <summary>
        /// Metodo para buscar os fechamentos de caixa para enviar 
        /// </summary>
        public static void checkReenvioFechamentosDiarios()
        {
            var date = string.Empty;
            try
            {
                var provider = new CierreDiarioProvider();
                var request = new SolicitudeRequest();
                var response = provider.checkReenvioCierreDiarios(request);
                var reenvios = listReenvioFechamentosDiariosToSend(response);
                foreach (var obj in reenvios)
                {
                    date = obj.Data.ToString("dd/MM/yyyy");
                    sendFechamentoDiario(obj);
                }
                ScanntechBLL.logHistory += $"{ScanntechBLL.step}{">------ Finalizado processo de solicitação de reenvios de fechamentos de caixa!"} ({reenvios.Count} {"registros"}) {Environment.NewLine}";
            }
            catch (Exception ex)
            {
                ScanntechBLL.logHistory += $"{ScanntechBLL.step}{">------ Erro: Falha no reenvio do fechamento do dia (data)"} {date} - {ex.getExceptionMessage()} {Environment.NewLine}";
                ScanntechBLL.errorHistory += $"Erro: Falha no reenvio do fechamento do dia (data) {date} - {ex.getExceptionMessage()} {Environment.NewLine}";
            }
            finally
            {
                ScanntechBLL.worker.ReportProgress(10);
            }

        }

        /// <summary>
        /// Envia o fechamento diário
        /// </summary>
        /// <param name="obj"></param>
        public static void sendFechamentoDiario(FechamentoDiario obj)
        {
            var request = CierreDiarioRequest.fillForSendMovimento(obj);
            var provider = new CierreDiarioProvider();
            var response = (BaseResponseScanntech)provider.sendCierreDiario(request);
            response.validResponse();
        }

        /// <summary>
        /// Lista os dados para db
        /// </summary>
        /// <returns></returns>
        public static List<FechamentoDiario> listFechamentosDiariosToSend()
        {
            var db = new FechamentoDiarioDAL();
            db.select = db.tbl.selectFechamentoDiario;
            db.where = $@"({SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao)}   
                       AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)}
                       AND {SqlFilter.greaterEqualOnlyDate(() => db.tbl.MovimentoDR.Data)}
                       AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)})";
            db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, Operacao.TIPO.Venda.toStringDescription()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data), SqlDbType.DateTime, ScanntechBLL.DateToSync.Date),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),

            };
            db.groupby = db.tbl.groupByFechamentoDiario;
            db.orderby = db.tbl.orderByFechamentoDiario;
            return db.listGroupByOrderBy();
        }

        /// <summary>
        /// Lista os dados para db
        /// </summary>
        /// <returns></returns>
        public static List<FechamentoDiario> listReenvioFechamentosDiariosToSend(List<SolicitudeResponse> reenvios)
        {
            if (reenvios.Any())
            {
                var db = new FechamentoDiarioDAL();
                db.select = db.tbl.selectFechamentoDiario;
                db.where = $@"({SqlFilter.equal(() => db.tbl.MovimentoDR.Tipo_Operacao)}   
                       AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Filial__Codigo)}
                       AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Efetivado)}) ";
                db.param = new List<SqlParameter>
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Tipo_Operacao), SqlDbType.VarChar, Operacao.TIPO.Venda.toStringDescription()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Filial__Codigo), SqlDbType.Int, Login.get.Filial.Codigo),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Efetivado), SqlDbType.Bit, true),

            };
                db.where += $@" AND (";
                var filter = string.Empty;
                var idx = 0;
                foreach (var reenvio in reenvios)
                {
                    var cashierCode = reenvio.codigoCaja.isZero() ? string.Empty : $@" AND {SqlFilter.equal(() => db.tbl.MovimentoDR.Caixa__Codigo, IN: $@"{idx}")}";
                    filter += filter.isEmpty() ? $@"({SqlFilter.equalOnlyDate(() => db.tbl.MovimentoDR.Data, fieldName: idx.ToString())} {cashierCode})" : $@" OR ({SqlFilter.equalOnlyDate(() => db.tbl.MovimentoDR.Data, fieldName: idx.ToString())} {cashierCode})";
                    db.param.AddRange(
                        new List<SqlParameter>
                        {
                            SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Data, fieldName: idx.ToString()), SqlDbType.DateTime, reenvio.fecha),
                        });
                    if (cashierCode.isNotEmpty())
                        db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Caixa__Codigo, fieldName: idx.ToString()), SqlDbType.Int, reenvio.codigoCaja));
                    idx += 1;
                }
                db.where += $@"{filter})";
                db.groupby = db.tbl.groupByFechamentoDiario;
                db.orderby = db.tbl.orderByFechamentoDiario;
                return db.listGroupByOrderBy();
            }
            return new List<FechamentoDiario>();
        }
    }
}
