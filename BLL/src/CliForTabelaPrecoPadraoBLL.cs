/*
 * Reads, saves and deletes the default price table records linked to a customer or supplier
 * through a DAL object, building the SQL filter and parameters for each query. Writes go through
 * save, which decides between insert and update by checking whether the Ide already exists.
 * saveTransaction and del wrap the work in one DbHelper transaction, together with a permission
 * check and an audit log entry. Deletion either removes the row or marks it with the Apagado
 * status, depending on Login.get.BridgeOn. listAll_Bridge returns rows changed since a given time,
 * using the DataAlteracao value that save stamps.
 */
using DAL;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using System;
using System.Collections.Generic;
using static DALCore.Databases.SqlRecords.SqlFilter;
using Util.Extensions;
using static Util.Enumerators.Registro;
using System.Data.SqlClient;
using System.Data;
using Util.Enumerators;

namespace BLL
{
    public class CliForTabelaPrecoPadraoBLL
    {

        public static void isValid(CliForTabelaPrecoPadrao obj)
        {
        }

        public static void isValidDelete(Guid pk)
        {
        }

        
        public static void save(CliForTabelaPrecoPadrao obj)
        {
            isValid(obj);

            // When running as the sync bridge, the incoming DataAlteracao is kept, so a synced
            // record keeps its source timestamp instead of the local clock.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            CliForTabelaPrecoPadraoDAL db = new CliForTabelaPrecoPadraoDAL();
            // The existence check has no status filter, so a row already marked Apagado with the
            // same Ide is updated rather than inserted again.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }
        

        public static void saveTransaction(CliForTabelaPrecoPadrao obj)
        {
            try
            {
                // The permission check, the log entry and the save share this transaction, so a
                // failure in any of them undoes the log row as well.
                DbHelper.get.BeginTransaction();

                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.CliForTabelaPrecoPadrao, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.CliForTabelaPrecoPadrao.logGravou(obj.Ide.ToString()), Tela.CliForTabelaPrecoPadrao);
                }

                save(obj);

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                // A bare throw rethrows the original exception after the rollback, keeping its
                // stack trace for the caller.
                throw;
            }
        }

        public static bool valNotExists(CliForTabelaPrecoPadrao obj)
        {
            CliForTabelaPrecoPadraoDAL db = new CliForTabelaPrecoPadraoDAL();
            db.where = "(" + equal<int>(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(@get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return db.notExists();
        }

        public static void del(Guid pk)
        {
            try
            {
                isValidDelete(pk);

                // The permission check runs before the transaction opens, so a refusal leaves
                // nothing to roll back.
                CommonBLL.valPermissao(Tela.CliForTabelaPrecoPadrao, Tipo.Apagar);

                DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Tela.CliForTabelaPrecoPadrao.logApagou(pk.ToString()), Tela.CliForTabelaPrecoPadrao);

                // Without the bridge the row is physically deleted. With the bridge it is kept and
                // given the Apagado status, so the change still shows up in listAll_Bridge by its
                // new DataAlteracao.
                if (!Login.get.BridgeOn)
                {
                    CliForTabelaPrecoPadraoDAL db = new CliForTabelaPrecoPadraoDAL();
                    db.where = "(" + equalOnlyField<int>(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter> {
                        SqlDbParameter.create(@get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk)
                    };
                    db.del();
                }
                else
                {
                    // get skips rows already marked Apagado.
                    CliForTabelaPrecoPadrao obj = get(pk);
                    obj.Status = Registro.Status.Apagado.toInt();
                    save(obj);
                }

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void delAll()
        {
            // No where clause is set on this DAL instance before delAll is called.
            CliForTabelaPrecoPadraoDAL db = new CliForTabelaPrecoPadraoDAL();
            db.delAll();
        }

        public static CliForTabelaPrecoPadrao get(Guid pk)
        {
            CliForTabelaPrecoPadraoDAL db = new CliForTabelaPrecoPadraoDAL();
            // Rows with the Apagado status are treated as absent, so a soft-deleted Ide is not
            // returned here.
            db.where = "(" + equal<int>(() => db.tbl.Ide) + ") AND (" + notEqual<int>(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(@get<int>(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(@get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
            };
            return db.get();
        }
		
		public static List<CliForTabelaPrecoPadrao> listJoinTabelaPreco(Guid clienteIde)
        {
            CliForTabelaPrecoPadraoDAL db = new CliForTabelaPrecoPadraoDAL();
            db.select = $"{db.tbl.allFields()}"
            + $", {db.tbl.TabelaPrecoDR.allFields()}";

            // With an inner join, rows whose TabelaPreco__Ide has no matching price table row are
            // left out. A null join result becomes an empty string.
            db.join = SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.TabelaPrecoDR.TABLE_ALIAS
                , () => db.tbl.TabelaPreco__Ide, () => db.tbl.TabelaPrecoDR.Ide, db.tbl.TABLE_ALIAS) ?? "";

            // Only the main table's Status is filtered. The joined price table's status is not
            // checked.
            db.where = "(" + notEqual<int>(() => db.tbl.Status) + ")"
                + "  AND (" + equal<int>(() => db.tbl.CliFor__Ide) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(@get<int>(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(@get<int>(() => db.tbl.CliFor__Ide), SqlDbType.UniqueIdentifier, clienteIde),
            };
            return db.listJoin();
        }
        

        #region bridge

        

        public static List<CliForTabelaPrecoPadrao> listAll_Bridge(DateTime data_alteracao)
        {
            
            CliForTabelaPrecoPadraoDAL db = new CliForTabelaPrecoPadraoDAL();
            // This filter has no status condition, so rows marked Apagado are returned too. A row
            // stamped exactly at data_alteracao is included because the comparison is
            // greater-or-equal.
            db.where = "(" + greaterEqual<int>(() => db.tbl.DataAlteracao) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(@get<int>(() => db.tbl.DataAlteracao), SqlDbType.DateTime, data_alteracao),
            };
            return db.list();
        }

        #endregion
    }
}
