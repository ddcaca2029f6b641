/*
 * Manages table reservations: it validates a reservation against its table, fills in who reserved
 * it and when, and writes the reservation and the table's reservation fields together in one
 * database transaction. addReservaMesa and liberarReservaMesa reload or look up current state,
 * validate, set the table's ReservaData and Reserva__Ide, then call saveTransaction.
 * saveTransaction logs, saves the reservation through save (insert or update chosen by
 * valNotExists), updates the table, and commits or rolls back. del either removes a row or marks
 * it Excluido depending on Login.get.BridgeOn, and listAll_Bridge returns rows changed since a
 * given time.
 */
using DAL;
using DAL.DataRecords;
using Entity;
using System;
using System.Collections.Generic;
using Util.Exceptions;
using Util.Constants;
using Util.Enumerators;
using Util.Extensions;
using System.Data.SqlClient;

namespace BLL
{
    public class MesaReservaBLL
    {
        public const string IDE_VAZIO = "Não foi possível gerar um identificador para a reserva";
        public const string RESERVA_JA_EXISTENTE = "Já existe uma reserva para mesa atual";
        public const string DATA_RESERVA_MENORQUE_DATA_ATUAL = "A data e hora da reserva não pode ser menor ou igual a data e hora atual";
        public const string QTDE_PESSOA_ZERADA = "Insira a quantidade de pessoas na reserva";
        public const string RESERVA_NAO_ENCONTRADA = "Não foi possível encontrar a reserva";

        #region "Validações"
        public static void isValid(Entity.MesaReserva reserva)
        {
            if (reserva.Ide.Equals(Guid.Empty))
                throw new ExceptionFP(IDE_VAZIO);
        }

        /// <summary>
        /// A table counts as already reserved when the year of its ReservaData is not 1900.
        /// Re-saving the same reservation (same Ide) is allowed, so an existing reservation can be
        /// edited without tripping RESERVA_JA_EXISTENTE.
        /// </summary>
        public static void isValidReservar(Entity.MesaReserva reserva, Entity.Mesa mesa)
        {
            if (!mesa.ReservaData.Year.Equals(1900) && !reserva.Ide.Equals(mesa.Reserva__Ide))
                throw new ExceptionFP(RESERVA_JA_EXISTENTE);
            if (reserva.Data <= DateTime.Now)
                throw new ExceptionFP(DATA_RESERVA_MENORQUE_DATA_ATUAL);
            if (!(reserva.QtdePessoa > 0))
                throw new ExceptionFP(QTDE_PESSOA_ZERADA);
        }

        public static void isValidLiberarReserva(Entity.MesaReserva reserva, Entity.Mesa mesa)
        {
            // Rejects the release when either the looked-up reservation or the table's own
            // reference has an empty identifier.
            if (reserva.Ide.isEmpty() || mesa.Reserva__Ide.isEmpty())
                throw new ExceptionFP(RESERVA_NAO_ENCONTRADA);
        }
        #endregion

        #region "Rotinas para reservas mesas"

        public static Entity.Mesa addReservaMesa(Entity.Mesa mesa, Entity.MesaReserva reserva)
        {
            try
            {
                //GARCOM QUE RESERVOU A MESA
                if (reserva.UsuarioBloqueou__Ide.isEmpty())
                    reserva.UsuarioBloqueou__Ide = Login.get.Garcom.Ide;
                if (reserva.DataBloqueio.Year.Equals(1900))
                    reserva.DataBloqueio = DateTime.Now;
                // Reloads the table from storage so validation sees its current reservation rather
                // than the caller's copy.
                mesa = MesaBLL.get(mesa.Ide);
                isValidReservar(reserva, mesa);

                // The table is blocked PreBloqueio minutes before the reservation time; for a
                // reservation at 20:00 with PreBloqueio 30, ReservaData becomes 19:30.
                mesa.ReservaData = reserva.Data.AddMinutes(reserva.PreBloqueio * -1);
                mesa.Reserva__Ide = reserva.Ide;

                saveTransaction(reserva, mesa);

                return mesa;
            }
            catch
            {
                throw;
            }
        }

        public static Entity.Mesa liberarReservaMesa(Entity.Mesa mesa)
        {
            try
            {
                // get skips rows marked Excluido, so a reservation that was already released or
                // deleted is not found here.
                Entity.MesaReserva reserva = get(mesa.Reserva__Ide);
                isValidLiberarReserva(reserva, mesa);

                reserva.UsuarioDesbloqueou__Ide = Login.get.Garcom.Ide;
                reserva.DataDesbloqueou = DateTime.Now;
                // Releasing is a soft delete: the row stays, with status Excluido and who released
                // it and when.
                reserva.Status = (int)Util.Enumerators.Registro.Status.Excluido;

                // Resets the table's reservation fields so isValidReservar will accept a new
                // reservation for this table.
                mesa.ReservaData = Util.Tool.getDefaultDateTime();
                mesa.Reserva__Ide = Guid.Empty;

                saveTransaction(reserva, mesa);
                return mesa;
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region "Services"

        #region "CRUD"
        public static void save(Entity.MesaReserva obj)
        {
            isValid(obj);
            // DataAlteracao is the field listAll_Bridge filters on, so a local save stamps it;
            // when Login.get.IsSyncBridge is set it is left as it arrived.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;
            DAL.MesaReservaDAL db = new DAL.MesaReservaDAL();
            // valNotExists matches by Ide only, with no status filter, so a row marked Excluido is
            // updated rather than inserted again.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static void saveTransaction(Entity.MesaReserva reserva, Entity.Mesa mesa)
        {
            try
            {
                // The log entry, the reservation row and the table update share one transaction;
                // any exception rolls all of them back and is rethrown.
                DALCore.Databases.DbHelper.get.BeginTransaction();
                if (!Login.get.IsSyncBridge) 
                    LogBLL.save(Tipo.Gravar, Tela.MesaReserva.logGravou(reserva.Ide.ToString()), Tela.MesaReserva);
                save(reserva);
                MesaBLL.setMesaReserva(mesa);
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        public static bool valNotExists(Entity.MesaReserva obj)
        {
            DAL.MesaReservaDAL db = new DAL.MesaReservaDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>
            {
                 DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        public static void del(Guid pk)
        {
            try
            {
                // The permission check runs before the transaction is opened, so a denied delete
                // writes no log entry.
                CommonBLL.valPermissao(Tela.MesaReserva, Tipo.Apagar);

                DALCore.Databases.DbHelper.get.BeginTransaction();
                LogBLL.save(Tipo.Apagar, Tela.MesaReserva.logApagou(pk.ToString()), Tela.MesaReserva);

                // With Login.get.BridgeOn off the row is physically deleted; with it on, the row
                // is kept and marked Excluido through save, which also stamps DataAlteracao when
                // not in sync-bridge mode.
                if (!Login.get.BridgeOn)
                {
                    DAL.MesaReservaDAL db = new DAL.MesaReservaDAL();
                    db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>
                    {
                        DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                    };

                    db.del();
                }
                else
                {
                    Entity.MesaReserva obj = get(pk);
                    obj.Status = (int)Util.Enumerators.Registro.Status.Excluido;
                    save(obj);
                }
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        public static void delAll()
        {
            new DAL.MesaReservaDAL().delAll();
        }

        #endregion

        #region "Consultas"
        /// <summary>
        /// Returns the reservation with this Ide only if its Status is not Excluido.
        /// </summary>
        public static Entity.MesaReserva get(Guid pk)
        {
            DAL.MesaReservaDAL db = new DAL.MesaReservaDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ") AND ("
                     + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>
            {
                 DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                 DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, (int)Util.Enumerators.Registro.Status.Excluido),
            };
            return db.get();
        }

        #region "BRIDGE"

        /// <summary>
        /// Returns every reservation with DataAlteracao at or after the given time. There is no
        /// Status filter, so rows marked Excluido are included as well.
        /// </summary>
        public static List<Entity.MesaReserva> listAll_Bridge(DateTime data_alteracao)
        {
            DAL.MesaReservaDAL db = new DAL.MesaReservaDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.greaterEqual(() => db.tbl.DataAlteracao) + ")";
            db.param = new List<SqlParameter>
            {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.DataAlteracao), System.Data.SqlDbType.DateTime, data_alteracao),
            };
            return db.list();
        }
        #endregion
        #endregion
        #endregion
    }
}
