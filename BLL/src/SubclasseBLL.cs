/*
 * Business rules for Subclasse records: validation, saving together with the record's photo,
 * deletion, single lookups and filtered or paged lists. Each query method builds a fresh
 * SubclasseDAL, fills its where string and a matching SqlParameter list, then calls one DAL fetch
 * or write. save feeds into Subclasse_FotoBLL so the photo follows the record, and saveTransaction
 * and del wrap their work in a DbHelper transaction that is rolled back and rethrown on any
 * exception. Lookups and lists filter Status against Registro.Status.x, which del writes instead
 * of deleting when the bridge is on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using DALCore;
using DAL.DataRecords;
using static BLL.CommonBLL;
using static BLL.LogBLL;
using DAL;

namespace BLL
{
    public class SubclasseBLL
    {
        /// <summary>
        /// Either throws ExceptionFP on the first failed rule or returns true, so callers such as
        /// save use it only for its exceptions; the bridge-mode check runs before any field is
        /// looked at.
        /// </summary>
        public static bool isValid(Subclasse o)
        {
            verifBlockedByModoBridge();

            if (o.Codigo == 0)
                throw new ExceptionFP("Código é obrigatório.");
            if (o.Codigo.isLessThanZero())
                throw new ExceptionFP("Código deve ser entre 1 e 9999.");
            if (string.IsNullOrEmpty(o.Nome))
                throw new ExceptionFP("Nome é obrigatório.");

            return true;
        }

        /// <summary>
        /// Validation runs first, so an invalid object reaches neither the permission check, the
        /// log nor the database.
        /// </summary>
        public static void save(Subclasse obj)
        {
            SubclasseDAL db = new SubclasseDAL();
            isValid(obj);
            
            // When the call comes from a sync-bridge run, DataAlteracao, the permission check and
            // the log entry are skipped, so the record keeps the change date it arrived with.
            if (!Login.get.IsSyncBridge){
                obj.DataAlteracao = System.DateTime.Now;
                valPermissao(Tela.Subclasse, Tipo.Gravar);
                LogBLL.save(Tipo.Gravar, Tela.Subclasse.logGravou(obj.Codigo.ToString()), Tela.Subclasse);
            }
            // The insert-or-update choice is made by code alone, so saving a code that already
            // exists overwrites that row.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);

            // The photo is saved after the subclass so its CodigoSubclasse carries the code just
            // validated; Subclasse_FotoBLL.save then deletes, inserts or updates the photo row.
            obj.Subclasse_Foto.CodigoSubclasse = obj.Codigo;
            Subclasse_FotoBLL.save(obj.Subclasse_Foto);
        }

        /// <summary>
        /// Runs save inside one transaction, so the subclass row, the photo row and the log entry
        /// are committed or rolled back together.
        /// </summary>
        public static void saveTransaction(Subclasse obj)
        {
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
        /// True when no row has obj.Codigo; Status is not filtered here, so a record marked
        /// Registro.Status.x still counts as existing.
        /// </summary>
        public static bool valNotExists(Subclasse obj)
        {
            SubclasseDAL db = new SubclasseDAL();
            db.where = "(" + SqlFilter.equal(()=> db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), SqlDbType.Int, obj.Codigo)
            };
            return db.notExists();
        }

        public static void del(int pk)
        {
            // The transaction opens before validation, permission and logging, and those three run
            // inside the try, so a failure there rolls the transaction back.
            DbHelper.get.BeginTransaction();

            try
            {
                isValidDelete(pk);
                valPermissao(Tela.Subclasse, Tipo.Apagar);
                LogBLL.save(Tipo.Apagar, Tela.Subclasse.logApagou(pk.ToString()), Tela.Subclasse);

                // With the bridge off, the row and its photo are removed; with it on, the record
                // is kept, set to Registro.Status.x and saved, which also stamps DataAlteracao
                // unless this is a sync-bridge run.
                if (!Login.get.BridgeOn)
                {
                    SubclasseDAL db = new SubclasseDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(()=> db.tbl.Codigo) + ")";
                    db.param = new List<SqlParameter>()
                    {
                        SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), SqlDbType.Int, pk)
                    };
                    db.del();
                    Subclasse_FotoBLL.del(pk);
                }
                else
                {
                    Subclasse obj = SubclasseBLL.get(pk);
                    obj.Status = (int)Registro.Status.x;
                    SubclasseBLL.save(obj);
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
        /// Removes every subclass and then every photo row, with no transaction, validation,
        /// permission check or log entry of its own.
        /// </summary>
        public static void delAll()
        {
            SubclasseDAL db = new SubclasseDAL();
            db.delAll();
            Subclasse_FotoBLL.delAll();
        }

        /// <summary>
        /// Deletion is refused while any product or mercadológica classification still uses the
        /// code; these checks read the database but change nothing.
        /// </summary>
        public static void isValidDelete(int codigo)
        {
            verifBlockedByModoBridge();

            if (ProdutoBLL.valExistsSubclasse(codigo))
                throw new ExceptionFP("Não é possível apagar a Subclasse, pois existe produto relacionado");

            if (Classificacao_MercadologicaBLL.valExistsSubclasse(codigo))
                throw new ExceptionFP("Não é possível apagar a subclasse, pois existe classificação mercadológica relacionada.");
        }

        public static int nextCodigo()
        {
            SubclasseDAL db = new SubclasseDAL();
            db.field = SqlField.tableAndField(()=> db.tbl.Codigo) ?? "";
            // The next free code comes from the highest code above 0 and below 9999, plus one;
            // records whose Status is Registro.Status.x count too, as save would update such a
            // record. With codes 1, 2 and 7 in use it returns 8.
            db.where = "(" + SqlFilter.greater(()=> db.tbl.Codigo, null, "min") + ") AND (" +
                            SqlFilter.less(()=> db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), SqlDbType.Int, 9999),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo, "min"), SqlDbType.Int, 0)

            };

            return db.getLast() + 1;
        }

        public static Subclasse get(int codigo)
        {
            SubclasseDAL db = new SubclasseDAL();
            db.where = "(" + SqlFilter.equal(()=> db.tbl.Codigo) + " AND " +
                            SqlFilter.greater(()=> db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, (int)Registro.Status.x)
            };

            return db.get();
        }
        public static Subclasse get(string nome)
        {
            SubclasseDAL db = new SubclasseDAL();
            db.where = "(" + SqlFilter.equal(()=> db.tbl.Nome) + " AND " +
                            SqlFilter.greater(()=> db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Nome), SqlDbType.VarChar, nome),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, (int)Registro.Status.x)
            };

            return db.get();
        }

        public static Subclasse getWithFoto(int codigo)
        {
            SubclasseDAL db = new SubclasseDAL();
            // The left join keeps a subclass that has no photo row, returning it with empty photo
            // fields instead of nothing.
            db.select = db.tbl.allFields() + ", " + db.tbl.Subclasse_FotoDR.allFields();
            db.join   = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Subclasse_FotoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => db.tbl.Subclasse_FotoDR.CodigoSubclasse, db.tbl.TABLE_ALIAS) ?? "";
            db.where  = "(" + SqlFilter.equal(()=> db.tbl.Codigo) + " AND " +
                            SqlFilter.greater(()=> db.tbl.Status) + ")";
            db.param  = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), SqlDbType.Int, codigo),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, (int)Registro.Status.x)
            };

            return db.getJoin();
        }

        public static List<Subclasse> listByCodigo(List<int> codigos)
        {
            // Returns early on an empty list, since an IN clause with no values would not be valid
            // SQL.
            if (!codigos.Any())
                return new List<Subclasse>();

            SubclasseDAL db = new SubclasseDAL();
            // The codes go into the where text through inForInt, so only the Status value needs a
            // parameter.
            db.where = "(" + SqlFilter.inForInt(()=> db.tbl.Codigo, codigos) + @") AND 
                          (" + SqlFilter.notEqual(()=> db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, (int)Registro.Status.x)
            };

            return db.list();
        }

        /// <summary>
        /// Uses list with its defaults, so items come ordered by Codigo ascending with skip and
        /// take at 0.
        /// </summary>
        public static ItemCombobox[] listSubclasseComboBox()
        {
            return list().Select(i => new ItemCombobox()
            {
                Text = i.Nome,
                Value = i.Codigo.ToString(),
            }).ToArray();
        }

        public static List<Subclasse> list(string searchCriteria = "", string orderBy = "", int skip = 0, int take = 0)
        {
            SubclasseDAL db = new SubclasseDAL();
            db.where  = "(" + SqlFilter.notEqual(()=> db.tbl.Status) + ")";
            // A caller's orderBy is used as given, replacing the default ascending order on
            // Codigo.
            db.orderby = orderBy.isEmpty() ? (SqlOrderBy.ascending(()=> db.tbl.Codigo) ?? "") : orderBy;
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Status), SqlDbType.Int, (int)Registro.Status.x)
            };

            if (!string.IsNullOrEmpty(searchCriteria))
            {
                // The string is known to be non-empty here, so reading its first character cannot
                // fail.
                if (searchCriteria.Substring(0, 1).Equals("*"))
                {
                    // A leading asterisk switches to multi-term search: "*ab*cd" is uppercased,
                    // stripped of the first asterisk and split into "AB" and "CD", which likeAll
                    // then applies to Nome and Codigo.
                    var columnValues = searchCriteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND ((" + SqlFilter.likeAll((() => db.tbl.Nome), columnValues, true) + @")
                                OR (" + SqlFilter.likeAll((() => db.tbl.Codigo), columnValues, false) + "))";
                }
                else
                {
                    // Without a leading asterisk the text is a prefix match: "12" becomes the
                    // parameter "12%" for both Nome and Codigo, both sent as VarChar.
                    db.where += " AND ((" + SqlFilter.like((() => db.tbl.Nome)) + @")
                                OR (" + SqlFilter.like((() => db.tbl.Codigo)) + "))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Nome), SqlDbType.VarChar, searchCriteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(()=> db.tbl.Codigo), SqlDbType.VarChar, searchCriteria + "%"));
                }
            }

            db.skip = skip;
            db.take = take;
            return db.listPagination();
        }

        /// <summary>
        /// Returns every subclass whose DataAlteracao falls in BridgeBLL.DateRangeToSync, with
        /// photo columns joined in; Status is not filtered, so records marked Registro.Status.x are
        /// returned as well.
        /// </summary>
        public static List<Subclasse> listAllBridge()
        {
            SubclasseDAL db = new SubclasseDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.Subclasse_FotoDR.allFields();
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.LEFT_JOIN, db.tbl.Subclasse_FotoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => db.tbl.Subclasse_FotoDR.CodigoSubclasse, db.tbl.TABLE_ALIAS) ?? "";
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(()=> db.tbl.DataAlteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };

            return db.listJoin();
        }

    }
}
