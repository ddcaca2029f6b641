/*
 * Validates and stores product commission records through two data-access routes. One is a shared
 * static repository queried with lambda predicates, optionally inside a unit-of-work context. The
 * other is a fresh DAL object per call, whose where, field and param members are built from column
 * expressions and then run by a single call such as get, list, del or updateField. When the bridge
 * flag is on, rows are removed by setting Status to Apagado and restamping Data_Alteracao.
 * listAllBridge later reads rows back by that timestamp, and most other reads skip Apagado rows.
 */
using Entity;
using Util.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Enumerators;
using Status = Util.Enumerators.Registro.Status;
using System.Data.SqlClient;
using System.Data;
using DAL.Repositorys;

namespace BLL
{
    public class Produto_ComissaoBLL
    {
        /// <summary>
        /// Single static instance shared by listByProduto, the unit-of-work overload of save,
        /// delete and listAllBridge.
        /// </summary>
        private static DAL.Repositorys.Produto_ComissaoRepository db = new DAL.Repositorys.Produto_ComissaoRepository();

        /// <summary>
        /// Throws on the first rule that fails. Product code and product Ide are both required.
        /// Zero passes the numeric checks and only negatives are rejected, so a Comissao_Perc of 0
        /// is accepted while -1 throws.
        /// </summary>
        public static void valid(Produto_Comissao obj)
        {
            if (obj.Produto__Codigo.isEmpty() || obj.Produto__Ide.isEmpty())
                throw new Exception("Não foi possível localizar o produto para essa inserção de preço");
            if (obj.Margem_Inicial < 0)
                throw new Exception("Margem inicial não pode ser negativo");
            if (obj.Margem_Final < 0)
                throw new Exception("Margem final não pode ser negativo");
            if (obj.Comissao_Perc < 0)
                throw new Exception("Percentual de comissão não pode ser negativo");
            if (obj.Comissao_Valor < 0)
                throw new Exception("Valor de comissão não pode ser negativo");
        }

        public static Boolean valNotExists(Produto_Comissao obj)
        {
            DAL.Produto_ComissaoDAL db = new DAL.Produto_ComissaoDAL();

            // The placeholder written by SqlFilter.equal must match the parameter name from
            // SqlFilter.get in param, or the query has an unbound parameter.
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            // Looks only at Ide and not at Status, so a soft-deleted row still counts as existing
            // and save updates it instead of inserting a duplicate.
            return db.notExists();
        }

        public static List<Produto_Comissao> listByProduto(String produto, UnitOfWork unitOfWork = null)
        {
            int apagado = Status.Apagado.toInt();
            // Both branches use the same filter and differ only in whether the query runs on the
            // caller's unit-of-work context.
            return unitOfWork == null ? db.Get(i => i.Produto__Codigo == produto && !i.Status.Equals(apagado)).ToList() : db.Get(i => i.Produto__Codigo == produto && !i.Status.Equals(apagado), unitOfWork.Context).ToList();
        }

        public static void save(Produto_Comissao obj, UnitOfWork unitOfWork)
        {
            // A new record gets its Guid here, before Find, so a lookup with an empty key never
            // decides between insert and update.
            if (obj.Ide.Equals(Guid.Empty))
                obj.Ide = Guid.NewGuid();

            valid(obj);

            // Sync bridge sessions keep the Data_Alteracao that arrived with the record instead of
            // overwriting it with the local time.
            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;

            // The record is inserted when no row with this Ide is found, otherwise it is updated
            // in the given context.
            if (db.Find(obj.Ide) == null)
                db.Add(obj, unitOfWork.Context);
            else
                db.Update(obj, unitOfWork.Context);

            db.Commit();
        }

        public static void save(Produto_Comissao obj)
        {
            obj.Ide = obj.Ide.genGuidIfEmpty();
            valid(obj);

            if (!Login.get.IsSyncBridge)
                obj.Data_Alteracao = DateTime.Now;

            DAL.Produto_ComissaoDAL db = new DAL.Produto_ComissaoDAL();

            // valNotExists queries through its own DAL instance, separate from the one that
            // writes.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static Produto_Comissao get(Guid ide)
        {
            DAL.Produto_ComissaoDAL db = new DAL.Produto_ComissaoDAL();

            // Rows whose Status equals Apagado are excluded, so a soft-deleted Ide is treated as
            // not found.
            db.where = $@"({DALCore.Databases.SqlRecords.SqlFilter.equal(() => db.tbl.Ide)}) AND 
                          ({DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
            };

            return db.get();
        }

        public static void updateProdutoIde(Guid ideAntigo, Guid ideNovo)
        {
            DAL.Produto_ComissaoDAL db = new DAL.Produto_ComissaoDAL();

            // field is the SET part, bound to ideNovo. The where clause uses the "old" suffixed
            // name, so both parameters can refer to Produto__Ide without a name clash. Every row
            // pointing at ideAntigo is moved to ideNovo.
            db.field = DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide) ?? "";
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide, "old") + ")";
            db.param = new List<SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideNovo),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Produto__Ide, "old"), SqlDbType.UniqueIdentifier, ideAntigo)
            };

            db.updateField();
        }

        public static void del(Produto_Comissao obj)
        {
            // With the bridge on, the row is soft-deleted through save, which also refreshes
            // Data_Alteracao, so listAllBridge's date window picks up the deletion. Otherwise the
            // row is physically deleted.
            if (Login.get.BridgeOn)
            {
                var retorno = get(obj.Ide);

                // The soft delete only runs when get returned a record with a non-empty Ide.
                if (retorno.Ide.isNotEmpty())
                {
                    retorno.Status = Status.Apagado.toInt();
                    save(retorno);
                }
            }
            else
            {
                DAL.Produto_ComissaoDAL db = new DAL.Produto_ComissaoDAL();

                db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                db.param = new List<SqlParameter> {
                    DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
                };

                db.del();
            }
        }

        public static void delete(Produto_Comissao obj, UnitOfWork unitOfWork = null)
        {
            // valid runs first, so an object that fails validation throws and nothing is deleted.
            valid(obj);

            if (unitOfWork == null)
                db.Delete(i => (i.Ide.Equals(obj.Ide)));
            else
                db.Delete(i => (i.Ide.Equals(obj.Ide)), unitOfWork.Context);

            db.Commit();
        }

        public static void delByProdutoIde(Guid ideProduto)
        {
            DAL.Produto_ComissaoDAL db = new DAL.Produto_ComissaoDAL();

            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Produto__Ide) + ")";
            db.param = new List<SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Produto__Ide), SqlDbType.UniqueIdentifier, ideProduto)
            };

            // The Produto__Ide parameter added above serves both branches. The bridge branch
            // appends the Status and Data_Alteracao parameters to that same list for its SET
            // clause.
            if (!Login.get.BridgeOn)
            {
                db.del();
            }
            else
            {
                db.field = DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Status) + ", " + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Data_Alteracao);
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt()));
                db.param.Add(DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Data_Alteracao), SqlDbType.DateTime, DateTime.Now));

                db.updateField();
            }
        }

        public static List<Produto_Comissao> listByCodigosProduto(List<string> codigos)
        {
            // Returning early on an empty list avoids building an IN clause with no values.
            if (!codigos.Any())
                return new List<Produto_Comissao>();

            DAL.Produto_ComissaoDAL db = new DAL.Produto_ComissaoDAL();

            db.select = "SELECT " + db.tbl.allFields();

            // The codes are placed into the IN clause by inForString and are not in param. Only
            // the Status value is passed as a parameter.
            db.where = $@"({DALCore.Databases.SqlRecords.SqlFilter.inForString(() => db.tbl.Produto__Codigo, codigos)}) AND
                          ({DALCore.Databases.SqlRecords.SqlFilter.notEqual(() => db.tbl.Status)})";

            db.param = new List<SqlParameter> {
               DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Status.Apagado.toInt())
            };

            return db.list();
        }

        public static List<Produto_Comissao> listByProdutoSql(String codigo)
        {
            return DAL.oldProdutos_ComissaoDAL.getByProduto(codigo);
        }

        public static List<Produto_Comissao> listAllBridge()
        {
            // Both date bounds are inclusive, and Status is not filtered, so Apagado rows changed
            // inside the window are returned too.
            return db.Get(i => (i.Data_Alteracao >= BridgeBLL.DateRangeToSync.StartDate && i.Data_Alteracao <= BridgeBLL.DateRangeToSync.EndDate)).ToList();
        }

        public static void updateStatusByProduto(String produto, Status novoStatus)
        {
            DAL.Produto_ComissaoDAL db = new DAL.Produto_ComissaoDAL();

            // Every row with this product code gets the new status and a fresh Data_Alteracao,
            // whatever its current status, including rows already marked Apagado.
            db.field = DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Status) + ", " + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Data_Alteracao);
            db.where = "(" + DALCore.Databases.SqlRecords.SqlFilter.equalOnlyField(() => db.tbl.Produto__Codigo) + ")";

            db.param = new List<SqlParameter> {
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, novoStatus.toInt()),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Data_Alteracao), SqlDbType.DateTime, DateTime.Now),
                DALCore.Databases.SqlRecords.SqlDbParameter.create(DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Produto__Codigo), SqlDbType.VarChar, produto),
            };

            db.updateField();
        }

    }
}
