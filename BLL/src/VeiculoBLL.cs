/*
 * Business rules for vehicles: validation, saving, lookup, listing, deletion and the next free
 * code. Most queries configure a VeiculoDAL with a where string and a matching SqlParameter list,
 * while list queries a repository with LINQ expressions. Queries that skip deleted records compare
 * Status against the apagado value. When the bridge is on, deletion marks the record apagado and
 * re-saves it instead of removing the row. saveLog and del run inside the shared DbHelper
 * transaction and commit only after the log entry is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Util.Exceptions;
using Util.Extensions;
using Entity;

namespace BLL {
    public class VeiculoBLL {

        #region Implementação

        /// <summary>
        /// Checks run in order, and the first one that fails throws ExceptionFP. Ide must already
        /// be set, which save ensures before calling this.
        /// </summary>
        private static void isValid(Veiculo o) {
            if (o.Ide.Equals(Guid.Empty))
                throw new ExceptionFP("Não foi gerado identificador para o veículo.");

            if (o.Codigo.isZero())
                throw new ExceptionFP("Código é obrigatório.");

            if (o.Codigo.isLessThanZero())
                throw new ExceptionFP("Código deve ser entre 1 e 9999.");

            if (o.Tipo.isZero())
                throw new ExceptionFP("Tipo do veículo é obrigatório.");
        }

        /// <summary>
        /// Refuses deletion while any employee still references the vehicle. del calls this before
        /// opening its transaction, so a refusal leaves nothing to roll back.
        /// </summary>
        private static void isValidDelete(Guid ide) {
            if (FuncionarioBLL.hasAnyByVeiculo(ide))
                throw new ExceptionFP("Não é possível excluir o veículo. Ele está sendo utilizado por um ou mais entregadores");
        }

        public static bool valNotExists(Veiculo obj) {
            DAL.VeiculoDAL db = new DAL.VeiculoDAL();
            // Status is not filtered here, so a row already marked apagado still counts as
            // existing, and save will update it rather than insert a duplicate.
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        #endregion

        #region CRUD

        /// <summary>
        /// Fills in Ide and the change time, validates, then inserts or updates. It opens no
        /// transaction itself and runs in whatever transaction the caller holds.
        /// </summary>
        public static void save(Veiculo obj, bool tran = false, bool log = false) {
            try {
                if (obj.Ide.Equals(Guid.Empty))
                    obj.Ide = Guid.NewGuid();

                if (!Login.get.IsSyncBridge)
                    obj.Data_Alteracao = DateTime.Now;

                isValid(obj);

                DAL.VeiculoDAL db = new DAL.VeiculoDAL();

                if (valNotExists(obj)) {
                    db.insert(obj);
                } else {
                    db.update(obj);
                }
            } catch {
                throw;
            }
        }

        public static void saveLog(Veiculo obj) {
            try {
                // The transaction begins before the permission check, so a denied permission goes
                // through the same rollback path.
                DALCore.Databases.DbHelper.get.BeginTransaction();
                CommonBLL.valPermissao(Tela.Veiculo, Tipo.Gravar);
                save(obj, false, false);
                // The log entry is written inside the same transaction, so the save and its log
                // commit or roll back together.
                LogBLL.save(Tipo.Acessar, Tela.Veiculo.logAcessou(), Tela.Veiculo, obj.Ide);
                DALCore.Databases.DbHelper.get.Commit();
            } catch {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        public static Veiculo get(Guid ide) {
            DAL.VeiculoDAL db = new DAL.VeiculoDAL();
            // Both parameters must be added, because the where string references the Ide filter
            // and the Status filter.
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ") AND (" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, ide),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.apagado.toInt())
            };

            return db.get();
        }

        public static Veiculo get(int codigo) {
            DAL.VeiculoDAL db = new DAL.VeiculoDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Codigo) + ") AND (" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, codigo),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.apagado.toInt())
            };

            return db.get();
        }

        public static List<Veiculo> listAllAtivos() {
            DAL.VeiculoDAL db = new DAL.VeiculoDAL();
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.apagado.toInt())
            };

            return db.list();
        }

        public static List<Veiculo> listAllBridge() {
            DAL.VeiculoDAL db = new DAL.VeiculoDAL();
            // The IN and FN suffixes name the two bounds of the between filter. The same suffixes
            // passed to SqlFilter.get bind the start and end dates to them.
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN") + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };

            return db.list();
        }

        public static void del(Guid pk) {
            isValidDelete(pk);
            try {
                CommonBLL.valPermissao(Tela.Veiculo, Tipo.Apagar);
                DALCore.Databases.DbHelper.get.BeginTransaction();
                DAL.VeiculoDAL db = new DAL.VeiculoDAL();

                // With the bridge off, the row is removed outright. With the bridge on, it is kept
                // and marked apagado, and the change travels through save.
                if (!Login.get.BridgeOn) {
                    db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<System.Data.SqlClient.SqlParameter> {
                        DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk)
                    };
                    db.del();
                } else {
                    Veiculo o = get(pk);
                    o.Status = Util.Enumerators.Registro.Status.apagado.toInt();
                    VeiculoBLL.save(o, false, false);
                }
                LogBLL.save(Tipo.Apagar, Tela.Veiculo.logApagou(pk.ToString()), Tela.Veiculo, pk);
                DALCore.Databases.DbHelper.get.Commit();
            } catch (Exception) {
                DALCore.Databases.DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Removes every vehicle through VeiculoDAL, without the delete check, permission check,
        /// transaction or log entry that del uses.
        /// </summary>
        public static void delAll() {
            DAL.VeiculoDAL db = new DAL.VeiculoDAL();
            db.delAll();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Adds one to the value getLast yields for Codigo among rows with Codigo below 9999. For
        /// example, 41 gives 42, and no result gives 1.
        /// </summary>
        public static int nextCodigo() {
            DAL.VeiculoDAL db = new DAL.VeiculoDAL();
            db.field = DALCore.Databases.SqlRecords.SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.less(() => db.tbl.Codigo) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, 9999)
            };

            int? res = db.getLast();

            if (!res.HasValue)
                return 1;

            return res.Value + 1;
        }

        public static IQueryable<Veiculo> list(string criteria, bool somenteAtivos = false) {
            DAL.Repositorys.VeiculoRepository db = new DAL.Repositorys.VeiculoRepository();

            // criteria must not be null, because ToUpper is called on it unconditionally. The
            // fields are upper-cased in the filters too, so matching ignores case.
            criteria = criteria.ToUpper();

            Expression<Func<Veiculo, bool>> defaultFilter = null;
            Expression<Func<Veiculo, bool>> filterByID    = null;
            Expression<Func<Veiculo, bool>> filterByTexto = null;
            Expression<Func<Veiculo, bool>> filterByAtivo = null;

            int apagado = Util.Enumerators.Registro.Status.apagado.toInt();

            int res;
            // A numeric criteria also matches by code. For example, "12" matches Codigo 12, or any
            // Placa, Marca or Modelo starting with "12", because the text filter is ORed in below.
            if (int.TryParse(criteria, out res)) {
                filterByID = i => i.Codigo.Equals(res);
                defaultFilter = filterByID;
            }

            if (!string.IsNullOrEmpty(criteria)) {
                // A leading * switches to contains mode. "*UNO*FI" gives the pieces "UNO" and
                // "FI", and a vehicle matches when a single field, such as Modelo "UNO FIRE",
                // contains every piece. "*" alone gives one empty piece, which every field
                // contains.
                if (criteria.StartsWith("*")) {
                    List<string> filtros = criteria.Substring(1).Split('*').ToList();

                    filterByTexto = i => filtros.All(j => i.Placa.ToUpper().Contains(j)) ||
                                         filtros.All(j => i.Marca.ToUpper().Contains(j)) ||
                                         filtros.All(j => i.Modelo.ToUpper().Contains(j));
                } else {
                    filterByTexto = i => i.Placa.ToUpper().StartsWith(criteria) ||
                                         i.Marca.ToUpper().StartsWith(criteria) ||
                                         i.Modelo.ToUpper().StartsWith(criteria);
                }

                if (defaultFilter == null) 
                    defaultFilter = filterByTexto;
                else 
                    defaultFilter = defaultFilter.Or(filterByTexto);

            }

            // The active filter is ANDed over the combined result, giving (code OR text) AND not
            // apagado.
            if (somenteAtivos) {
                filterByAtivo = i => !i.Status.Equals(apagado);


                if (defaultFilter == null)
                    defaultFilter = filterByAtivo;
                else
                    defaultFilter = defaultFilter.And(filterByAtivo);
            }

            return db.Get(defaultFilter);
        }

        #endregion

    }
}
