/*
 * Business rules for Jazigo rows, each tied to a Jardim by Jardim__Ide. JardimBLL drives most of
 * this class: it saves and deletes children through save and del, loads them through listByJardim,
 * and checks valExistsJazigoByJardim before deleting a Jardim. None of these methods opens a
 * transaction, so their writes join whatever transaction the caller has begun.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using ConstantManager;
using DAL;
using Util.Exceptions;
using Entity;
using Util.Extensions;
using Util.Enumerators;

namespace BLL
{
    public class JazigoBLL
    {
        #region OPERAÇÕES
        /// <summary>
        /// Only a non-empty Codigo string is required. The bridge-mode check from CommonBLL runs
        /// first.
        /// </summary>
        public static void isValid(Jazigo o, DAL.Repositorys.UnitOfWork unitOfWork = null)
        {
            CommonBLL.verifBlockedByModoBridge();

            if (string.IsNullOrEmpty(o.Codigo)) throw new ExceptionFP("Código do jazigo é obrigatório.");
        }

        /// <summary>
        /// Returns the inverse of the notExists query on Ide, that is, true when a row with this
        /// Ide is present.
        /// </summary>
        public static bool valExistsJazigo(Guid pk)
        {
            JazigoDAL db = new JazigoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create
                (
                    SqlFilter.get(() => db.tbl.Ide),
                        SqlDbType.UniqueIdentifier,
                        pk
                )
            };
            return !db.notExists();
        }

        /// <summary>
        /// True when any Jazigo row, whatever its Status, refers to the given Jardim.
        /// JardimBLL.isValidDelete relies on this.
        /// </summary>
        public static bool valExistsJazigoByJardim(Guid jardim)
        {
            JazigoDAL db = new JazigoDAL();

            db.where = "(" + SqlFilter.equal(() => db.tbl.Jardim__Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create
                (
                    SqlFilter.get(() => db.tbl.Jardim__Ide),
                        SqlDbType.UniqueIdentifier,
                        jardim
                )
            };
            return !db.notExists();
        }

        public static bool valNotExists(Jazigo obj)
        {
            JazigoDAL db = new JazigoDAL();
            bool ret = false;

            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create
                (
                    SqlFilter.get(() => db.tbl.Ide),
                        SqlDbType.UniqueIdentifier,
                        obj.Ide
                )
            };
            ret = db.notExists();

            return ret;
        }

        /// <summary>
        /// Follows the same order as JardimBLL.save: fill in an empty Ide, validate, stamp the time
        /// unless syncing, then insert or update. It has no permission check and no children.
        /// </summary>
        public static void save(Jazigo o)
        {
            try
            {
                JazigoDAL db = new JazigoDAL();

                if (o.Ide.Equals(Guid.Empty))
                    o.Ide = Guid.NewGuid();

                isValid(o);

                if (!Login.get.IsSyncBridge)
                    o.Data_Alteracao = DateTime.Now;

                if (valNotExists(o))
                    db.insert(o);
                else
                    db.update(o);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region SELECTS
        /// <summary>
        /// The Ide values are put into the filter text through inForString, so the parameter list
        /// stays empty. JardimBLL.fillList calls this only with a non-empty list.
        /// </summary>
        public static List<Jazigo> listByJardim(List<Jardim> lo)
        {
            JazigoDAL db = new JazigoDAL();
            db.where = "(" + SqlFilter.inForString(() => db.tbl.Jardim__Ide, lo.Select(i => i.Ide.ToString()).ToList()) + ")";
            db.param = new List<SqlParameter>();
            return db.list();
        }

        /// <summary>
        /// Applies no Status filter, so Jazigo rows marked Excluido are returned with the rest.
        /// </summary>
        public static List<Jazigo> listByJardim(Jardim selObj)
        {
            JazigoDAL db = new JazigoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Jardim__Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create
                (
                    SqlFilter.get(() => db.tbl.Jardim__Ide),
                        SqlDbType.UniqueIdentifier,
                        selObj.Ide
                )
            };
            return db.list();
        }
        #endregion

        #region DELETE
        public static void del(Jazigo obj)
        {
            try
            {
                // This mirrors JardimBLL.del: a physical delete without the bridge, otherwise the
                // row is marked Excluido and saved. No transaction is opened here.
                if (!Login.get.BridgeOn)
                {
                    JazigoDAL db = new JazigoDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>
                    {
                        SqlDbParameter.create
                        (
                            SqlFilter.get(() => db.tbl.Ide),
                                SqlDbType.UniqueIdentifier,
                                obj.Ide
                        )
                    };
                    db.del();
                }
                else
                {
                    obj.Status = Registro.Status.Excluido.toInt();
                    JazigoBLL.save(obj);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes every Jazigo row with no validation or transaction of its own.
        /// </summary>
        public static void delAll()
        {
            JazigoDAL db = new JazigoDAL();
            db.delAll();
        }
        #endregion

        #region FUNÇÕES
        /// <summary>
        /// Gives the Jazigo a new Guid only when its Ide is empty, then returns the Ide, so
        /// repeated calls return the same value.
        /// </summary>
        public static Guid ideGen(Jazigo o)
        {
            if (o.Ide.Equals(Guid.Empty))
                o.Ide = Guid.NewGuid();

            return o.Ide;
        }
        #endregion
    }
}
