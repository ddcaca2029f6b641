/*
 * Business rules for work-schedule (JornadaTrabalho) records: validation, insert-or-update, soft
 * deletion, lookups, paged search and next-code generation. save fills the Ide, derives break
 * totals, validates, and then inserts or updates depending on whether an active row with that Ide
 * exists. Deletion never removes a row: it sets Status to APAGADO and saves again. Every query
 * except the bridge listing filters out rows with that status. The transactional wrappers run
 * their work on the shared DbHelper.get connection, roll back on any exception and rethrow it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL;
using Entity;
using Util.Extensions;
using Util.Exceptions;
using System.Data.SqlClient;

namespace BLL {
    public class JornadaTrabalhoBLL {
        #region Validações

        /// <summary>
        /// Ide and Codigo are always required. The day-by-day checks run only for the schedule mode
        /// the record reports. The two mode checks are independent ifs, so a record in neither mode
        /// passes after the first two checks.
        /// </summary>
        public static void isValid(JornadaTrabalho obj) {
            if (obj.Ide.isEmpty())
                throw new ExceptionFP("Ide é obrigatório.");

            if (obj.Codigo.isZero())
                throw new ExceptionFP("Código é obrigatório.");

            if (obj.isIntervaloFixo())
                validIntervaloFixo(obj);

            if (obj.isIntervaloFlexivel())
                validIntervaloFlexivel(obj);
        }

        /// <summary>
        /// For each day, rejects a break longer than the whole span from entry to exit. Example:
        /// entry 08:00 and exit 17:00 give 9h; a 12:00–13:00 break (1h) passes, and a 07:00–18:00
        /// break (11h) throws. The whole values are subtracted here, not just their time of day.
        /// </summary>
        public static void validIntervaloFixo(JornadaTrabalho obj) {
            if ((obj.SaidaSegunda - obj.EntradaSegunda) < (obj.IntervaloFimSegunda - obj.IntervaloInicioSegunda))
                throw new ExceptionFP("Horário inválido.");

            if ((obj.SaidaTerca - obj.EntradaTerca) < (obj.IntervaloFimTerca - obj.IntervaloInicioTerca))
                throw new ExceptionFP("Horário inválido.");

            if ((obj.SaidaQuarta - obj.EntradaQuarta) < (obj.IntervaloFimQuarta - obj.IntervaloInicioQuarta))
                throw new ExceptionFP("Horário inválido.");

            if ((obj.SaidaQuinta - obj.EntradaQuinta) < (obj.IntervaloFimQuinta - obj.IntervaloInicioQuinta))
                throw new ExceptionFP("Horário inválido.");

            if ((obj.SaidaSexta - obj.EntradaSexta) < (obj.IntervaloFimSexta - obj.IntervaloInicioSexta))
                throw new ExceptionFP("Horário inválido.");

            if ((obj.SaidaSabado - obj.EntradaSabado) < (obj.IntervaloFimSabado - obj.IntervaloInicioSabado))
                throw new ExceptionFP("Horário inválido.");

            if ((obj.SaidaDomingo - obj.EntradaDomingo) < (obj.IntervaloFimDomingo - obj.IntervaloInicioDomingo))
                throw new ExceptionFP("Horário inválido.");
        }

        /// <summary>
        /// For each day, rejects a total break larger than the total hours. Example: 8 total hours
        /// with a 1-hour break gives 7 and passes; 1 hour with 2 hours of break gives -1 and
        /// throws.
        /// </summary>
        public static void validIntervaloFlexivel(JornadaTrabalho obj) {
            if ((obj.TotalHorasSegunda - obj.TotalIntervaloSegunda).isLessThanZero())
                throw new ExceptionFP("Horário inválido.");

            if ((obj.TotalHorasTerca - obj.TotalIntervaloTerca).isLessThanZero())
                throw new ExceptionFP("Horário inválido.");

            if ((obj.TotalHorasQuarta - obj.TotalIntervaloQuarta).isLessThanZero())
                throw new ExceptionFP("Horário inválido.");

            if ((obj.TotalHorasQuinta - obj.TotalIntervaloQuinta).isLessThanZero())
                throw new ExceptionFP("Horário inválido.");

            if ((obj.TotalHorasSexta - obj.TotalIntervaloSexta).isLessThanZero())
                throw new ExceptionFP("Horário inválido.");

            if ((obj.TotalHorasSabado - obj.TotalIntervaloSabado).isLessThanZero())
                throw new ExceptionFP("Horário inválido.");

            if ((obj.TotalHorasDomingo - obj.TotalIntervaloDomingo).isLessThanZero())
                throw new ExceptionFP("Horário inválido.");
        }

        /// <summary>
        /// Blocks deletion while any non-deleted employee still points to this schedule.
        /// </summary>
        public static void isValidDelete(Guid pk) {
            if (hasAnyFuncionario(pk))
                throw new ExceptionFP("Não é possível excluir a jornada! Ela está sendo utilizada por um ou mais funcionários.");
        }

        /// <summary>
        /// Returns true when no non-deleted row has this Ide. save uses the result to choose
        /// between insert and update. Each parameter is built from the same column expression that
        /// appears in the filter.
        /// </summary>
        public static bool valNotExists(JornadaTrabalho obj) {
            JornadaTrabalhoDAL db = new JornadaTrabalhoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND \r\n                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.APAGADO.toInt())
            };

            return db.notExists();
        }
        #endregion

        #region insert/update
        /// <summary>
        /// The order matters: the Ide is generated first so the existence check has a key, and the
        /// break totals are recalculated before validation and storage. objTipoJornadaTrabalho must
        /// be set, because its Ide is read after validation.
        /// </summary>
        public static void save(JornadaTrabalho obj) {
            #region Tratamento campos

            obj.Ide = obj.Ide.genGuidIfEmpty();
            calcIntervalo(obj);
            #endregion
            isValid(obj);

            obj.JornadaTipo__Ide = obj.objTipoJornadaTrabalho.Ide;

            JornadaTrabalhoDAL db = new JornadaTrabalhoDAL();

            // Insert when no active row with this Ide exists; otherwise update the existing one.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// The log entry and the status change share one transaction, so a failed delete also
        /// discards its log. The usage and permission checks run before the transaction begins.
        /// </summary>
        public static void delWithTransaction(Guid pk) {
            try {
                //Valida delete
                isValidDelete(pk);

                //Valida permissão
                CommonBLL.valPermissao(Tela.JornadaTrabalho, Tipo.Apagar);

                DbHelper.get.BeginTransaction();

                //Grava log
                LogBLL.save(Tipo.Apagar, Tela.JornadaTrabalho.logApagou(pk.ToString()), Tela.JornadaTrabalho);

                //Deleta jornada
                delete(pk);

                DbHelper.get.Commit();
            } catch (Exception) {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Soft delete: the active record is reloaded, marked APAGADO and sent through save.
        /// Because the row is still active when save checks for it, save takes the update path.
        /// save also re-runs the interval calculation and validation on the reloaded values.
        /// </summary>
        public static void delete(Guid pk) {
            JornadaTrabalho obj = get(pk);
            obj.Status = Util.Enumerators.Registro.Status.APAGADO.toInt();
            save(obj);
        }
        #endregion

        #region Select's

        /// <summary>
        /// Loads by Ide and ignores soft-deleted rows. Unlike the lookup by code, it selects no
        /// joined type columns.
        /// </summary>
        public static JornadaTrabalho get(Guid pk) {
            JornadaTrabalhoDAL db = new JornadaTrabalhoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND \r\n                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.APAGADO.toInt())
            };

            return db.get();
        }

        /// <summary>
        /// Selects this table's and the schedule type's columns together, with a LEFT join on
        /// JornadaTipo__Ide, so getJoin can fill both. The LEFT join still returns a schedule that
        /// has no matching type.
        /// </summary>
        public static JornadaTrabalho get(int codigo) {
            JornadaTrabalhoDAL db = new JornadaTrabalhoDAL();

            db.select = $"{db.tbl.allFields()}, {db.tbl.tipoJornadaTrabalhoDR.allFields()}";
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ") AND \r\n                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.LEFT, db.tbl.tipoJornadaTrabalhoDR.TABLE_ALIAS, () => db.tbl.JornadaTipo__Ide, () => db.tbl.tipoJornadaTrabalhoDR.Ide, db.tbl.TABLE_ALIAS);

            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.APAGADO.toInt())
            };

            return db.getJoin();
        }

        /// <summary>
        /// Lists every row whose DataAlteracao falls within BridgeBLL.DateRangeToSync. The "IN" and
        /// "FN" suffixes give the two bounds on the same column distinct parameter names. There is
        /// no Status filter, so soft-deleted rows are included.
        /// </summary>
        public static List<JornadaTrabalho> listAllBridge() {
            JornadaTrabalhoDAL db = new JornadaTrabalhoDAL();

            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };

            return db.list();
        }
        #endregion

        #region Log e Transaction

        /// <summary>
        /// During a bridge sync (Login.get.IsSyncBridge), the permission check and the log entry
        /// are skipped, but save always runs inside the transaction.
        /// </summary>
        public static void saveComLogTransaction(JornadaTrabalho obj) {
            try {
                DbHelper.get.BeginTransaction();

                if (!Login.get.IsSyncBridge) {
                    CommonBLL.valPermissao(Tela.JornadaTrabalho, Tipo.Gravar);

                    LogBLL.save(Tipo.Gravar, Tela.JornadaTrabalho.logGravou(obj.Ide.ToString()), Tela.JornadaTrabalho);
                }

                save(obj);

                DbHelper.get.Commit();
            } catch {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Paged search over non-deleted rows. A caller-supplied orderBy is used as given;
        /// otherwise the results are ordered by Codigo ascending.
        /// </summary>
        public static List<JornadaTrabalho> list(string searchCriteria, string orderBy, int skip, int take) {
            JornadaTrabalhoDAL db = new JornadaTrabalhoDAL();

            #region Where

            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            #endregion

            #region OrdenarPor

            db.orderby = !orderBy.isEmpty() ? orderBy : SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "";
            #endregion

            #region Parâmetros

            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.APAGADO.toInt())
            };

            // A leading "*" switches to multi-term mode. Otherwise the text is treated as a
            // prefix.
            if (searchCriteria.isNotEmpty()) {
                if (searchCriteria.Substring(0, 1).Equals("*")) {
                    // Example: "*abc*def" is uppercased, the first "*" is dropped, and the rest
                    // splits into ["ABC", "DEF"]. With searchOR set, a Descricao that matches any
                    // one term qualifies.
                    List<string> searchStrings = searchCriteria.ToUpper().Substring(1).Split('*').ToList<string>();
                    db.where += " AND (" + SqlFilter.likeAll(() => db.tbl.Descricao, searchStrings, searchEnd: "", searchOR: true) + ")";

                } else {
                    // Appending "%" makes this a prefix match. Example: "12" becomes "12%", which
                    // matches descriptions or codes starting with 12. Codigo is compared through a
                    // VarChar parameter for that reason.
                    searchCriteria += "%";

                    db.where += " AND (" + SqlFilter.like(() => db.tbl.Descricao, searchEnd: "") + " OR " + SqlFilter.like(() => db.tbl.Codigo, searchEnd: "") + ")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Descricao), System.Data.SqlDbType.VarChar, searchCriteria));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, searchCriteria));
                }
            }
            #endregion

            #region Retorno da tabela com skip e take (Limit).
            // skip and take set the offset and page size that listOrderByPagination applies.
            db.skip = skip; db.take = take;
            #endregion

            return db.listOrderByPagination();
        }

        /// <summary>
        /// The next free code is the highest Codigo among non-deleted rows plus one. Example: if
        /// the last active code is 41, the method returns 42. Because deleted rows are excluded, a
        /// code held only by a deleted row can be handed out again.
        /// </summary>
        public static int getLastCodigo() {
            JornadaTrabalhoDAL db = new JornadaTrabalhoDAL();

            #region Where

            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            #endregion

            #region Campo

            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            #endregion

            #region Parâmetros

            db.param = new List<SqlParameter>{
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.APAGADO.toInt())
            };
            #endregion

            return db.getLast() + 1;
        }

        /// <summary>
        /// True when at least one non-deleted employee references this schedule's Ide.
        /// </summary>
        public static bool hasAnyFuncionario(Guid ide) {
            FuncionarioDAL db = new FuncionarioDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.JornadaTrabalho__Ide) + ") AND \r\n                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.JornadaTrabalho__Ide), System.Data.SqlDbType.UniqueIdentifier, ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.APAGADO.toInt())
            };

            return db.exists();
        }

        /// <summary>
        /// In fixed mode, the worked time is the time before the break plus the time after it.
        /// Example: entry 08:00, break 12:00–13:00, exit 17:00 gives 4h + 4h = 8h. In flexible
        /// mode, it is exit minus entry minus intervaloTotal, read as hours. Example: 08:00–17:00
        /// with 1.5 gives 7.5h. In any other mode the result is toHora of a zero TimeSpan.
        /// </summary>
        public static decimal calcTotais(JornadaTrabalho obj, TimeSpan intervaloInicio, TimeSpan entrada, TimeSpan saida, TimeSpan intervaloFim, decimal intervaloTotal) {
            TimeSpan diferencaEntreHoras = new TimeSpan();

            if (obj.isIntervaloFixo())
                diferencaEntreHoras = (intervaloInicio - entrada) + (saida - intervaloFim);
            else if (obj.isIntervaloFlexivel())
                diferencaEntreHoras = (saida - entrada) - TimeSpan.FromHours(Convert.ToDouble(intervaloTotal));

            return diferencaEntreHoras.toHora();
        }

        /// <summary>
        /// Only fixed schedules get their daily break totals derived here, as the difference
        /// between the times of day, so any date part is ignored. Example: 12:00 to 13:30 gives a
        /// 1h30 span, converted with toHora. Flexible schedules keep the totals they arrived with,
        /// and those are the totals validIntervaloFlexivel checks.
        /// </summary>
        public static void calcIntervalo(JornadaTrabalho obj) {
            if (obj.isIntervaloFixo()) {
                obj.TotalIntervaloSegunda = (obj.IntervaloFimSegunda.TimeOfDay - obj.IntervaloInicioSegunda.TimeOfDay).toHora();
                obj.TotalIntervaloTerca = (obj.IntervaloFimTerca.TimeOfDay - obj.IntervaloInicioTerca.TimeOfDay).toHora();
                obj.TotalIntervaloQuarta = (obj.IntervaloFimQuarta.TimeOfDay - obj.IntervaloInicioQuarta.TimeOfDay).toHora();
                obj.TotalIntervaloQuinta = (obj.IntervaloFimQuinta.TimeOfDay - obj.IntervaloInicioQuinta.TimeOfDay).toHora();
                obj.TotalIntervaloSexta = (obj.IntervaloFimSexta.TimeOfDay - obj.IntervaloInicioSexta.TimeOfDay).toHora();
                obj.TotalIntervaloSabado = (obj.IntervaloFimSabado.TimeOfDay - obj.IntervaloInicioSabado.TimeOfDay).toHora();
                obj.TotalIntervaloDomingo = (obj.IntervaloFimDomingo.TimeOfDay - obj.IntervaloInicioDomingo.TimeOfDay).toHora();
            }
        }
    }
}
