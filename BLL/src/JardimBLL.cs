/*
 * Business rules for Jardim records and the Jazigo children they own. Saving writes the Jardim
 * first, then deletes or saves each child through JazigoBLL, stamping each child with the parent's
 * Ide. Deletion is refused while any Jazigo still points at the Jardim. It removes the row
 * outright, or marks it Excluido when Login.get.BridgeOn is set. The Guid and code lookups skip
 * rows marked Excluido. listAllBridge instead selects by Data_Alteracao within
 * BridgeBLL.DateRangeToSync and attaches the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DAL;
using DAL.DataRecords;
using DAL.Repositorys;
using Util.Enumerators;
using Util.Extensions;
using System.Linq.Expressions;
using Util.Exceptions;
using Entity;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;

namespace BLL
{
    public class JardimBLL
    {
        #region OPERAÇOES
        public static void isValid(Jardim o, UnitOfWork unitOfWork = null)
        {
            // CommonBLL.verifBlockedByModoBridge runs before any field check, so every save passes
            // through it first.
            CommonBLL.verifBlockedByModoBridge();

            if (string.IsNullOrEmpty(o.Codigo.ToString())) throw new ExceptionFP("Código do jardim é obrigatório.");
            if (string.IsNullOrEmpty(o.Nome)) throw new ExceptionFP("Nome do jardim é obrigatório.");

            // Zero and negative codes are rejected.
            if (!(o.Codigo > 0)) throw new ExceptionFP("Código do jardim deve ser maior que 0.");
        }

        public static void isValidDelete(Guid ide)
        {
            if (JazigoBLL.valExistsJazigoByJardim(ide))
            {
                throw new ExceptionFP("Não é possível apagar o Jardim, pois existem jazigos relacionados.");
            }
        }

        /// <summary>
        /// True when no row has this Ide. save uses it to choose between insert and update.
        /// </summary>
        public static bool valNotExists(Jardim obj)
        {
            JardimDAL db = new JardimDAL();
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

        public static void save(Jardim o)
        {
            JardimDAL db = new JardimDAL();

            // A new Guid is assigned before valNotExists runs, so a Jardim without an Ide is
            // always inserted.
            if (o.Ide.Equals(Guid.Empty))
                o.Ide = Guid.NewGuid();

            isValid(o);

            // During a bridge sync the incoming Data_Alteracao is kept and no permission check is
            // made. Otherwise the timestamp is refreshed and Gravar permission on the Jardim
            // screen is required.
            if (!Login.get.IsSyncBridge)
            {
                o.Data_Alteracao = DateTime.Now;
                CommonBLL.valPermissao(Entity.Tela.Jardim, Tipo.Gravar);
            }

            if (valNotExists(o))
                db.insert(o);
            else
                db.update(o);

            // Children are processed after the parent row is written, so a saved child refers to
            // an existing Jardim.
            if (o.Jazigo.Any())
            {
                foreach (Jazigo o2 in o.Jazigo)
                {
                    if (!Login.get.IsSyncBridge)
                        Common.setSplashScreenState("Salvando Jardim: " + o.Nome + " e Jazigo(s): " + o2.Codigo);

                    // A child marked Excluido is deleted through JazigoBLL.del. Any other child
                    // gets this Jardim's Ide and is inserted or updated.
                    if (o2.Status == Registro.Status.Excluido.toInt())
                        JazigoBLL.del(o2);
                    else
                    {
                        o2.Jardim__Ide = o.Ide;
                        JazigoBLL.save(o2);
                    }
                }
            }
        }

        /// <summary>
        /// save opens no transaction, so this wrapper commits the Jardim and all child changes
        /// together or rolls all of them back.
        /// </summary>
        public static void saveTransaction(Jardim obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                JardimBLL.save(obj);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        #endregion

        #region PESQUISA
        /// <summary>
        /// Loads the Jazigo rows for every Jardim in one query, then splits them in memory by
        /// Jardim__Ide. A Jardim with no children gets an empty list. An empty input list skips the
        /// query.
        /// </summary>
        static List<Jardim> fillList(List<Jardim> lo)
        {
            if (lo.Any())
            {
                List<Jazigo> lo2 = JazigoBLL.listByJardim(lo);

                foreach (Jardim obj in lo)
                    obj.Jazigo = lo2.Where(i => i.Jardim__Ide.Equals(obj.Ide)).ToList();
            }

            return lo;
        }

        static Jardim fill(Jardim obj)
        {
            obj.Jazigo = JazigoBLL.listByJardim(obj);
            return obj;
        }

        /// <summary>
        /// Unlike get, this lookup applies no Status filter, so a Jardim marked Excluido is still
        /// returned, with its children.
        /// </summary>
        public static Jardim getWithJazigo(Guid Ide)
        {
            JardimDAL db = new JardimDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create
                (
                    SqlFilter.get(() => db.tbl.Ide),
                        SqlDbType.UniqueIdentifier,
                        Ide
                )
            };
            return fill(db.get());
        }

        public static Jardim get(Guid ide)
        {
            JardimDAL db = new JardimDAL();
            // The Ide must match and Status must differ from Excluido, so a soft-deleted Jardim is
            // not found.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + " AND " + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create
                (
                    SqlFilter.get(() => db.tbl.Ide),
                        SqlDbType.UniqueIdentifier,
                        ide
                ),
                SqlDbParameter.create
                (
                    SqlFilter.get(() => db.tbl.Status),
                        SqlDbType.Int,
                        Registro.Status.Excluido.toInt()
                )
            };
            return db.get();
        }

        public static Jardim get(int codigo)
        {
            JardimDAL db = new JardimDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + " AND " + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create
                (
                    SqlFilter.get(() => db.tbl.Codigo),
                        SqlDbType.Int,
                        codigo
                ),
                SqlDbParameter.create
                (
                    SqlFilter.get(() => db.tbl.Status),
                        SqlDbType.Int,
                        Registro.Status.Excluido.toInt()
                )
            };
            return db.get();
        }

        /// <summary>
        /// Returns a deferred query of Jardim rows with a nonzero Codigo that are not Excluido. It
        /// runs only when enumerated.
        /// </summary>
        public static IQueryable<Jardim> list(string search_criteria)
        {
            JardimRepository db = new JardimRepository();
            Expression<Func<Jardim, bool>> where = null;
            int status = Registro.Status.Excluido.toInt();
            where = i => i.Codigo != 0 && !i.Status.Equals(status);

            if (!string.IsNullOrEmpty(search_criteria))
            {
                // With a leading "*", the rest is uppercased and split on "*". Every piece must
                // appear in the uppercased Nome, or the text after the star must equal the code.
                // For example, "*SAN*JOSE" needs both "SAN" and "JOSE" in Nome.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    List<string> filtros = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    where = Utility.And(where, i => filtros.All(j => i.Nome.ToUpper().Contains(j)) || i.Codigo.ToString().Equals(search_criteria.Substring(1)));
                }
                else
                    where = Utility.And
                        (
                            where,
                            i => i.Nome.StartsWith(search_criteria) || i.Codigo.ToString().Equals(search_criteria)
                        );
            }
            return db.Get(where);
        }

        /// <summary>
        /// Collects the Jardim rows whose Data_Alteracao falls between the start and end of
        /// BridgeBLL.DateRangeToSync, with their Jazigo lists filled. No Status filter applies, so
        /// rows marked Excluido are included.
        /// </summary>
        public static List<Jardim> listAllBridge()
        {
            JardimDAL db = new JardimDAL();
            db.where = "(" + SqlFilter.between(() => db.tbl.Data_Alteracao) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return fillList(db.list());
        }
        #endregion

        #region DELETE
        public static void del(Guid pk)
        {
            // Looked up with get, so a Jardim already marked Excluido is not found here.
            Jardim obj = get(pk);

            try
            {
                // valExistsJazigoByJardim ignores Status, so even Jazigo rows marked Excluido
                // block the delete.
                isValidDelete(obj.Ide);
                DbHelper.get.BeginTransaction();

                // Without the bridge the row is physically deleted. With it, the row is marked
                // Excluido and saved through save. Outside a sync, save also refreshes
                // Data_Alteracao, the column listAllBridge selects on.
                if (!Login.get.BridgeOn)
                {
                    JardimDAL db = new JardimDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>
                    {
                        SqlDbParameter.create
                        (
                            SqlFilter.get(() => db.tbl.Ide),
                                SqlDbType.UniqueIdentifier,
                                pk
                        )
                    };
                    db.del();
                }
                else
                {
                    obj.Status = Registro.Status.Excluido.toInt();
                    JardimBLL.save(obj);
                }

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Removes every Jardim row with no validation, permission check or transaction of its own.
        /// </summary>
        public static void delAll()
        {
            JardimDAL db = new JardimDAL();
            db.delAll();
        }
        #endregion

        #region FUNÇÕES
        /// <summary>
        /// Takes db.getLast() over Codigo values below 9999 and adds one. If that call yields 7,
        /// the next code is 8. Codes of 9999 and above are left out of the filter.
        /// </summary>
        public static int nextCodigo()
        {
            JardimDAL db = new JardimDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            db.where = "(" + SqlFilter.less(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 9999)
            };
            return db.getLast() + 1;
        }
        #endregion
    }
}
