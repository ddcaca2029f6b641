/*
 * Business rules for partner records tied to a branch: validation, insert-or-update, deletion and
 * queries. Each query method creates its own FilialSocioDAL and sets its select, join, where and
 * param pieces before running it. save validates, stamps the change date and then inserts or
 * updates by Ide. saveTransaction wraps the permission check, the log entry and save in a DbHelper
 * transaction. del either removes the row or, when the bridge is on, only marks it Apagado. Read
 * queries exclude Apagado rows; the bridge listing does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace BLL
{
    public class FilialSocioBLL
    {
        public static void isValid(Entity.FilialSocio obj)
        {           
            if (obj.Ide.isEmpty()) throw new Exception("Selecione um registro.");
            if (obj.Pessoa__Ide.isEmpty()) throw new Exception("Favor associar um sócio");
            if (obj.TipoSocio.Equals(Entity.FilialSocio.TipoDeSocio.Nenhum.toInt())) throw new Exception("Favor selecionar um tipo para o sócio");
            // The order check runs only when an exclusion date is set. For example, Entrada on the
            // 10th and Exclusao on the 5th throws, while equal dates pass.
            if (obj.Exclusao.isNotDefaultDate() && obj.Entrada > obj.Exclusao) throw new Exception("Data de exclusão não pode ser anterior a data de entrada");
        }

        public static void isValidDelete(Entity.FilialSocio obj)
        {
            if (obj.Ide.isEmpty()) throw new Exception("Registro inválido");
        }

        public static bool valNotExists(Entity.FilialSocio obj)
        {
            var db = new DAL.FilialSocioDAL();
            // The filter and its parameter are both named from the same Ide field, so the
            // placeholder in the where text matches the parameter.
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
            };
            // This has no Status filter, so a row already marked Apagado still counts as existing.
            // save then updates that row rather than inserting a second one with the same Ide.
            return db.notExists();
        }

        public static bool hasAnyFilialSocio(Guid pessoaIde)
        {
            var db = new DAL.FilialSocioDAL();
            // Rows whose Status equals Apagado are ignored, so a person whose only links are
            // soft-deleted yields false.
            db.where = $@"({SqlFilter.equal(() => db.tbl.Pessoa__Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Pessoa__Ide), System.Data.SqlDbType.UniqueIdentifier, pessoaIde),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }

        public static void save(Entity.FilialSocio obj)
        {
            isValid(obj);
            // The date is left untouched during sync-bridge sessions, so the DataAlteracao carried
            // by the incoming record is what gets stored.
            if (!Entity.Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            var db = new DAL.FilialSocioDAL();
            // This is an upsert keyed only on Ide; any other field differences do not affect
            // whether a row is inserted or updated.
            if (valNotExists(obj)) db.insert(obj);
            else db.update(obj);
        }

        public static void saveForFilial(List<Entity.FilialSocio> listaFilialSocio, int codigoFilial)
        {
            foreach (var i in listaFilialSocio)
            {
                // The branch code is overwritten on every item before it is saved or deleted,
                // whatever value the item carried.
                i.Filial__Codigo = codigoFilial;
                // Items marked Apagado go through del, which checks the delete permission and
                // writes a log entry for each item.
                if (i.Status.isApagado()) del(i);
                else save(i);
            }
        }

        public static void saveTransaction(Entity.FilialSocio obj)
        {
            try
            {
                // The permission check and the log entry run inside the transaction, so a failure
                // in save also rolls back the log write.
                DALCore.Databases.DbHelper.get.BeginTransaction();
                if (!Entity.Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Entity.Tela.FilialSocio, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Entity.Tela.FilialSocio.logGravou(obj.Ide.ToString()), Entity.Tela.FilialSocio);
                }
                FilialSocioBLL.save(obj);
                DALCore.Databases.DbHelper.get.Commit();
            }
            catch
            {
                DALCore.Databases.DbHelper.get.Rollback();
                // The original exception is rethrown after the rollback, so callers still see the
                // validation or database error.
                throw;
            }
        }

        public static void del(Entity.FilialSocio obj)
        {
            isValidDelete(obj);
            // Unlike saveTransaction, this permission check and log entry are not skipped for
            // sync-bridge sessions.
            CommonBLL.valPermissao(Entity.Tela.FilialSocio, Tipo.Apagar);

            LogBLL.save(Tipo.Apagar, Entity.Tela.FilialSocio.logApagou(obj.Ide.ToString()), Entity.Tela.FilialSocio);

            if (!Entity.Login.get.BridgeOn)
            {
                var db = new DAL.FilialSocioDAL();
                db.where = $@"({SqlFilter.equalOnlyField(() => db.tbl.Ide)})";
                db.param = new List<SqlParameter>()
                {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide),
                };
                db.del();
            }
            else
            {
                // The soft delete goes through save, so the record must still pass isValid. An Ide
                // missing from the table would be inserted already marked Apagado.
                obj.Status = Registro.Status.Apagado.toInt();
                save(obj);
            }         
        }

        /// <summary>
        /// Only the in-memory object is changed; the caller must persist it, for example through
        /// saveForFilial, which will then route it to del.
        /// </summary>
        public static Entity.FilialSocio setStatusToApagado(Entity.FilialSocio obj)
        {
            CommonBLL.valPermissao(Entity.Tela.FilialSocio, Tipo.Apagar);
            isValidDelete(obj);
            obj.Status = Registro.Status.Apagado.toInt();
            return obj;
        }

        public static Entity.FilialSocio get(Guid pk)
        {
            var db = new DAL.FilialSocioDAL();
            db.select = $@"{db.tbl.allFields()},
                           {db.tbl.PessoaDR.allFields()}";
            // Because this is an inner join, a link whose person row is missing is not returned,
            // and get yields whatever db.get gives for no row.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.PessoaDR.TABLE_ALIAS, () => db.tbl.Pessoa__Ide, () => db.tbl.PessoaDR.Ide, db.tbl.TABLE_ALIAS);
            db.where = $@"({SqlFilter.equal(() => db.tbl.Ide)}) AND ({SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>()
            {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.get();
        }

        public static List<Entity.FilialSocio> listByFilialCodigo(int filialCodigo)
        {
            var db = new DAL.FilialSocioDAL();
            db.select = $@"{db.tbl.allFields()},
                           {db.tbl.PessoaDR.allFields()}";
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.PessoaDR.TABLE_ALIAS, () => db.tbl.Pessoa__Ide, () => db.tbl.PessoaDR.Ide, db.tbl.TABLE_ALIAS);
            db.where = $@"({SqlFilter.notEqual(() => db.tbl.Status)} AND {SqlFilter.equal(() => db.tbl.Filial__Codigo)})";
            // If no ordering text comes back, an empty string is used so the query runs unordered.
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Id) ?? "";
            db.param = new List<SqlParameter>()
            {
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Apagado.toInt()),
                    SqlDbParameter.create(SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, filialCodigo)
            };
            return db.listJoinOrderBy();
        }

        public static List<Entity.FilialSocio> listAllBridge()
        {
            var db = new DAL.FilialSocioDAL();
            // The IN and FN suffixes give the two bounds distinct parameter names on the same
            // column. There is no Status filter, so soft-deleted rows in the range are included
            // for syncing.
            db.where = $@"({SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN")})";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        public static Entity.Filial validaAndAddSocioFilial(Entity.Filial filial, Entity.FilialSocio filialSocio)
        {
            FilialSocioBLL.isValid(filialSocio);
            // A partner is added only when no entry with the same Ide exists; an existing entry is
            // neither replaced nor updated. The same filial instance is returned, mutated in
            // place.
            if (!filial.FilialSocios.Any(i => i.Ide.Equals(filialSocio.Ide))) filial.FilialSocios.Add(filialSocio);
            return filial;
        }
    }
}
