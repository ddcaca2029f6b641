using System;
using System.Collections.Generic;
using DAL;
using DALCore.Databases;
using Entity;
using Util;
using Util.Collections;
using Util.Exceptions;
using Util.Extensions;
using System.Data.SqlClient;
using Util.Enumerators;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public class HorarioFuncionamentoBLL
    {
        #region Validation

        /// <summary>
        /// Verifica se o HorarioFuncionamento é válido para salvar.<br />
        /// </summary>
        /// <param name="horarioFuncionamento"></param>
        public static void isValid(HorarioFuncionamento horarioFuncionamento)
        {
            // Opening and closing are compared as a range. Opening must be strictly before
            // closing, so equal times are rejected as well as reversed ones.
            var dateRange = new DateRange(horarioFuncionamento.HorarioAbertura, horarioFuncionamento.HorarioFechamento);

            if (dateRange.StartDate >= dateRange.EndDate) throw new ExceptionFP("A data inicial não pode ser maior que a data final.");
            if (!horarioFuncionamento.DiaSemana.isGreaterThanZero()) throw new ExceptionFP("Selecione um dia da semana.");
            if (!horarioFuncionamento.Modulo.isGreaterThanZero()) throw new ExceptionFP("Selecione um módulo.");
        }
        #endregion

        #region Valida na Base
        /// <summary>
        /// Matches on Ide only, with no Status or branch filter. A row already flagged as deleted
        /// still counts as existing, so save updates it instead of inserting a duplicate key.
        /// </summary>
        public static Boolean valNotExists(HorarioFuncionamento obj)
        {
            var db = new HorarioFuncionamentoDAL();
            db.where = $"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }
        #endregion

        #region Métodos de Acesso a dados

        /// <summary>
        /// Salva ou atualiza um registro de HorarioFuncionamento na base de dados.<br />
        /// Caso o registro já exista, o registro será atualizado com os dados da entidade HorarioFuncionamento;<br />
        /// Caso contrário, um novo registro será criado.
        /// </summary>
        /// <param name="obj">HorarioFuncionamento que contém os dados para serem salvos.</param>
        public static void save(HorarioFuncionamento obj)
        {
            // During a sync bridge run the incoming DataAlteracao is kept. Restamping it here
            // would shift the record into the next listAllBridge window and send it back again.
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;

            var db = new HorarioFuncionamentoDAL();
            // Upsert keyed by Ide. The existence check and the write are separate statements, so
            // run this inside saveTransaction when atomicity matters.
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        /// <summary>
        /// Salva ou atualiza um registro de HorarioFuncionamento na base de dados e commita transaction.<br />
        /// Caso o registro já exista, o registro será atualizado com os dados da entidade HorarioFuncionamento;<br />
        /// Caso contrário, um novo registro será criado.
        /// </summary>
        /// <param name="obj">HorarioFuncionamento que contém os dados para serem salvos.</param>
        public static void saveTransaction(HorarioFuncionamento obj)
        {
            // BeginTransaction must come before save so that the existence check and the insert or
            // update share one transaction.
            try
            {
                DbHelper.get.BeginTransaction();
                save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Exlui um registro de HorarioFuncionamento na base de dados.
        /// </summary>
        /// <param name="pk">Identificador da HorarioFuncionamento.</param>
        public static void del(Guid pk)
        {
            try
            {
                // Without the bridge the row is removed physically, and only if it belongs to the
                // logged branch. A matching Ide from another branch deletes nothing.
                if (!Login.get.BridgeOn)
                {
                    var db = new HorarioFuncionamentoDAL();
                    // The branch filter keeps one branch from deleting another branch's schedule
                    // by Ide.
                    db.where = $"({SqlFilter.equalOnlyField(() => db.tbl.Ide)} AND {SqlFilter.equal(() => db.tbl.Filial__Codigo)})";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Login.get.Filial.Codigo)
                    };
                    db.del();
                }
                else
                {
                    // With the bridge on the row is kept and flagged as deleted, so the change can
                    // reach the server. Going through save restamps DataAlteracao, which puts the
                    // deletion inside the next sync window.
                    var obj = get(pk);
                    obj.Status = Registro.Status.Deletado.toInt();
                    HorarioFuncionamentoBLL.save(obj);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Retorna um registro de HorarioFuncionamento baseado no seu identificador. <see cref="HorarioFuncionamento"/>
        /// </summary>
        /// <param name="pk">Identificador da HorarioFuncionamento.</param>
        /// <returns>HorarioFuncionamento da pesquisa.</returns>
        public static HorarioFuncionamento get(Guid pk)
        {
            var db = new HorarioFuncionamentoDAL();
            // Rows flagged as deleted are treated as absent here, and so is a row that was already
            // soft-deleted.
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)}) AND
                          ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Deletado.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// Verifica se existe horario de funcionamento para a data atual.<br />
        /// </summary>
        /// <param name="modulo">Flag do Modulo Bridge trabalhado.</param>
        /// <returns>Retorna true caso exista.</returns>
        public static Boolean verificarHorarioFuncionamento(Entity.Enumerators.ModuloBridge modulo)
        {
            var db = new HorarioFuncionamentoDAL();
            // A row matches only when today's weekday bit and the module bit are both set in its
            // flags. Both time bounds are inclusive, so a module may still run at exactly the
            // closing time.
            db.where = $@"{SqlFilter.checkBitwise(() => db.tbl.DiaSemana)} AND
                          {SqlFilter.checkBitwise(() => db.tbl.Modulo)} AND
                          {SqlFilter.lessEqualOnlyTime(() => db.tbl.HorarioAbertura)} AND
                          {SqlFilter.greaterEqualOnlyTime(() => db.tbl.HorarioFechamento)} AND
                          {SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND
                          {SqlFilter.notEqual(() => db.tbl.Status)}";
            // The weekday is sent as a flag value so it can be tested bitwise against DiaSemana,
            // which may hold several days in one row.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.DiaSemana), System.Data.SqlDbType.Int, Tool.getFlagNow_WeekDay()));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Modulo), System.Data.SqlDbType.Int, modulo.toInt()));
            // Only the time of day is compared, so the date part of HorarioAbertura and
            // HorarioFechamento plays no part in this check.
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.HorarioAbertura), System.Data.SqlDbType.Time, DateTime.Now.TimeOfDay));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.HorarioFechamento), System.Data.SqlDbType.Time, DateTime.Now.TimeOfDay));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Login.get.Filial.Codigo));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Deletado.toInt()));

            return db.exists();
        }

        /// <summary>
        /// Verifica se existe horario de funcionamento para o modulo Bridge trabalhado, caso não exista.<br />
        /// signfica que o horario de funcionamento não esta configurado e o modulo esta liberado para uso.
        /// </summary>
        /// <param name="modulo">Flag do Modulo Bridge trabalhado.</param>
        /// <returns>Retorna true caso não exista.</returns>
        public static Boolean horarioFuncionamentoVazio(Entity.Enumerators.ModuloBridge modulo)
        {
            var db = new HorarioFuncionamentoDAL();
            // There is no weekday or time filter here. Any non-deleted row for the module counts,
            // even one for another day.
            db.where = $@"{SqlFilter.checkBitwise(() => db.tbl.Modulo)} AND
                          {SqlFilter.equal(() => db.tbl.Filial__Codigo)} AND
                          {SqlFilter.notEqual(() => db.tbl.Status)}";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Modulo), System.Data.SqlDbType.Int, modulo.toInt()));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Login.get.Filial.Codigo));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Deletado.toInt()));

            return db.notExists();
        }

        /// <summary>
        /// Excluir transação de HorarioFuncionamento.
        /// </summary>
        /// <param name="horarioFuncionamento">HorarioFuncionamento a ser excluído.</param>
        public static void delTransaction(HorarioFuncionamento horarioFuncionamento)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                HorarioFuncionamentoBLL.del(horarioFuncionamento.Ide);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Exclui em transacao todos os HorarioFuncionamento.
        /// </summary>
        public static void delAllTransaction(List<HorarioFuncionamento> listHorarioFuncionamento)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                // All deletions share one transaction, so a failure on any item rolls back the
                // ones already done. An empty list just commits nothing.
                listHorarioFuncionamento.ForEach(i => HorarioFuncionamentoBLL.del(i.Ide));
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Retorna uma lista de HorarioFuncionamentos pertencentes a filial logada.
        /// </summary>
        /// <returns>Lista de HorarioFuncionamentos.</returns>
        public static List<HorarioFuncionamento> list()
        {
            var db = new HorarioFuncionamentoDAL();
            // Soft-deleted rows are hidden, and only the logged branch's rows are returned.
            db.where = $@"({SqlFilter.notEqual(() => db.tbl.Status)}) AND {SqlFilter.equal(() => db.tbl.Filial__Codigo)}";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Deletado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Login.get.Filial.Codigo)
            };
            return db.list();
        }

        /// <summary>
        /// Retorna uma lista de todas informações para sincronismo do Bridge.<br />
        /// Exclusivamente para uso do servidor.
        /// </summary>
        /// <returns>Lista de HorarioFuncionamentos Bridge.</returns>
        public static List<HorarioFuncionamento> listAllBridge()
        {
            var db = new HorarioFuncionamentoDAL();
            // There is no Status or branch filter, so soft-deleted rows and all branches are
            // included. This is how deletions flagged with the bridge on reach the server.
            db.where = $"({SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        #endregion
    }
}
