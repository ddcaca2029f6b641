/*
 * Business rules for product families: validation, insert-or-update with an attached photo row,
 * deletion, code allocation and filtered reads. Writes go through save, which validates, then
 * stamps, checks permission and logs unless a bridge sync is running, upserts by Codigo and hands
 * the photo to Familia_FotoBLL. saveTransaction and del wrap that work in the shared DbHelper
 * transaction and roll back on any exception before rethrowing. Most reads filter out rows whose
 * Status is Excluido, but valNotExists and listAllBridge do not, so soft-deleted families stay
 * hidden from screens yet still count for upserts and synchronization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL;
using Util.Enumerators;
using Entity;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Data;
using DALCore.Databases;
using Util.Extensions;
using Util.Exceptions;
using Util.CustomClasses;
using static Util.Enumerators.Registro;

namespace BLL
{
    public class FamiliaBLL
    {
        /// <summary>
        /// Throws ExceptionFP on the first broken rule and otherwise returns true, so callers use
        /// it as a guard; the bridge block check runs before any field is looked at.
        /// </summary>
        public static bool isValid(Familia o)
        {
            CommonBLL.verifBlockedByModoBridge();
            if (o.Codigo == 0) throw new ExceptionFP("Código é obrigatório.");
            // Zero is already rejected above, so this catches negative codes such as -5.
            if (o.Codigo.isLessThanZero()) throw new ExceptionFP("Código deve ser entre 1 e 9999.");
            if (string.IsNullOrEmpty(o.Nome)) throw new ExceptionFP("Nome é obrigatório.");
            return true;
        }

        public static void save(Familia obj)
        {
            try
            {
                FamiliaDAL db = new FamiliaDAL();
                FamiliaBLL.isValid(obj);

                // During a bridge sync the incoming DataAlteracao is kept and no permission check
                // or log entry is made; otherwise the timestamp becomes now, which places the
                // change inside a later listAllBridge date range.
                if (!Login.get.IsSyncBridge)
                {
                    obj.DataAlteracao = DateTime.Now;

                    CommonBLL.valPermissao(Tela.Familia, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.Familia.logGravou(obj.Codigo.ToString()), Tela.Familia);
                }

                // Upsert keyed on Codigo: valNotExists ignores Status, so saving a code held by an
                // excluded row updates that row instead of inserting a second one.
                if (valNotExists(obj)) db.insert(obj);
                else db.update(obj);

                // The photo row is keyed by the family code, so the code is copied before saving;
                // Familia_Foto itself is dereferenced here, while its Foto may be null.
                obj.Familia_Foto.CodigoFamilia = obj.Codigo;
                Familia_FotoBLL.save(obj.Familia_Foto);

            }
            catch { throw; }
        }
        /// <summary>
        /// Runs save inside one transaction so the family and photo writes commit or roll back
        /// together; any exception triggers a rollback and is rethrown unchanged.
        /// </summary>
        public static void saveTransaction(Entity.Familia obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                FamiliaBLL.save(obj);
                DbHelper.get.Commit();
            }

            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        public static bool valNotExists(Entity.Familia obj)
        {
            FamiliaDAL db = new FamiliaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(() => db.tbl.Codigo, SqlDbType.Int, obj.Codigo),
            };
            return db.notExists();
        }
        /// <summary>
        /// With the bridge off the family and its photo row are deleted outright; with it on, the
        /// row is kept and saved with Status set to Excluido, which hides it from the
        /// status-filtered reads.
        /// </summary>
        public static void del(int pk)
        {
            try
            {
                isValidDelete(pk);

                 DbHelper.get.BeginTransaction();

                // Loaded before any change because the bridge branch saves this same entity with
                // its new status; get only finds rows that are not already excluded.
                Familia entity = get(pk);

                CommonBLL.valPermissao(Tela.Familia, Tipo.Apagar);
                LogBLL.save(Tipo.Apagar, Tela.Familia.logApagou(pk.ToString()), Tela.Familia);

                if (!Login.get.BridgeOn)
                {
                    FamiliaDAL db = new FamiliaDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Codigo) + ")";
                    db.param = new List<SqlParameter> {
                        SqlDbParameter.create(() => db.tbl.Codigo, SqlDbType.Int, pk),
                    };
                    // The family row is removed first, then its photo row, both within the open
                    // transaction.
                    db.del();

                    Familia_FotoBLL.del(pk);

                }
                else
                {
                    entity.Status = Status.Excluido.toInt();
                    FamiliaBLL.save(entity);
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
        /// Throws ExceptionFP while the family is still referenced, checking in order the bridge
        /// block, related products and related mercadological classifications.
        /// </summary>
        public static void isValidDelete(int codigo)
        {
            CommonBLL.verifBlockedByModoBridge();

            if (ProdutoBLL.valExistsFamilia(codigo))
                throw new ExceptionFP("Não é possível apagar a Família, pois existe produto relacionado");

            if (Classificacao_MercadologicaBLL.existeJuncaoFamilia(codigo))
                throw new ExceptionFP("Não é possível apagar a família, pois existe classificação mercadológica relacionada.");
        }
        /// <summary>
        /// Returns the highest code between 1 and 9998 plus one, e.g. codes 3 and 7 give 8;
        /// excluded codes count too, as save would update the excluded row that holds one.
        /// </summary>
        public static int nextCodigo()
        {
            FamiliaDAL db = new FamiliaDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            // The lower bound uses a parameter suffixed "min" so the two bounds on Codigo get
            // distinct names, giving Codigo greater than 0 and less than 9999.
            db.where = SqlFilter.greater(() => db.tbl.Codigo, "min") + @" AND
                          " + SqlFilter.less(() => db.tbl.Codigo);
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(() => db.tbl.Codigo, SqlDbType.Int, 9999),
                SqlDbParameter.create(() => db.tbl.Codigo, "min" , SqlDbType.Int , 0)
            };
            return (db.getLast() + 1);
        }
        public static Entity.Familia get(int codigo)
        {
            FamiliaDAL db = new FamiliaDAL();
            // Matches one code among non-excluded rows, so a soft-deleted family looks absent here
            // even though valNotExists still finds it.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + @" AND " + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(() => db.tbl.Codigo, SqlDbType.Int, codigo),
                SqlDbParameter.create(() => db.tbl.Status, SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt()),
            };
            return db.get();
        }
        public static Entity.Familia get(String nome)
        {
            FamiliaDAL db = new FamiliaDAL();
            // Exact match on Nome, not a LIKE, among non-excluded rows.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Nome) + @") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(() => db.tbl.Nome, SqlDbType.VarChar, nome),
                SqlDbParameter.create(() => db.tbl.Status, SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt()),
            };
            return db.get();
        }
        public static Familia getWithFoto(int codigo)
        {
            FamiliaDAL db = new FamiliaDAL();
            db.select = db.tbl.allFields() + ", " + db.tbl.Familia_FotoDR.allFields();
            // INNER join, so a family without a photo row is not returned.
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Familia_FotoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => db.tbl.Familia_FotoDR.CodigoFamilia, db.tbl.TABLE_ALIAS) ?? "";
           
            // Status is filtered with greater-than against the Excluido value here, unlike the
            // not-equal filter used in get.
            db.where = "(" + SqlFilter.equal(()=> db.tbl.Codigo) + @" AND " + SqlFilter.greater(()=> db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(() => db.tbl.Codigo, SqlDbType.Int, codigo),
                SqlDbParameter.create(() => db.tbl.Status, SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt()),
            };

            return db.getJoin();

        }
        public static ItemCombobox[] listFamiliaComboBox()
        {
            List<Familia> Familia = FamiliaBLL.list();
            // Maps each active family to a combo item with Nome as text and the code as a string
            // value, in list's default ascending code order.
            return Familia.Select(i => new ItemCombobox { Text = i.Nome, Value = i.Codigo.ToString() }).ToArray();
        }
        public static  List<Familia> list(string searchCriteria = "", string orderBy = "", int skip = 0, int take = 0)
        {
            FamiliaDAL db = new FamiliaDAL();          
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            // An empty orderBy falls back to ascending Codigo.
            db.orderby = (orderBy.isEmpty()) ? (SqlOrderBy.ascending(() => db.tbl.Codigo)??"") : orderBy;
     
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(() => db.tbl.Status, SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt()),
            };

            if (searchCriteria.isNotEmpty())
            {
                // A leading asterisk switches to multi-word search: "*red*box" becomes the words
                // RED and BOX, passed to likeAll against Nome or Codigo; otherwise the text is a
                // prefix, so "12" binds "12%" to both Nome and Codigo.
                if (searchCriteria.Substring(0, 1).Equals("*"))
                {
                    List<string> words =  searchCriteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND ((" + SqlFilter.likeAll(() => db.tbl.Nome , words) + @")
                                OR (" + SqlFilter.likeAll(() => db.tbl.Codigo , words, false) + "))";
                }
                else
                {
                    db.where += " AND ((" + SqlFilter.like(() => db.tbl.Nome) + @")
                                OR (" + SqlFilter.like(() => db.tbl.Codigo) + "))";

                    db.param.Add(SqlDbParameter.create(() => db.tbl.Nome, SqlDbType.VarChar, searchCriteria + "%"));
                    db.param.Add(SqlDbParameter.create(() => db.tbl.Codigo, SqlDbType.VarChar, searchCriteria + "%"));
                }
            }

            db.skip = skip;
            db.take = take;

            return db.listPagination();
        }
        public static List<Entity.Familia> listByCodigo(List<int> codigos)
        {
            // Returns an empty list without querying, so no filter is built from an empty code
            // list.
            if (!codigos.Any()) return new List<Familia>();
            FamiliaDAL db = new FamiliaDAL();
            db.where = "(" + SqlFilter.inForInt(() => db.tbl.Codigo, codigos ) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(() => db.tbl.Status, SqlDbType.Int, Util.Enumerators.Registro.Status.Excluido.toInt()),
            };
            return db.list();

        }
        /// <summary>
        /// Returns families whose DataAlteracao falls in BridgeBLL.DateRangeToSync, with their
        /// photos, for synchronization; there is no Status filter, so excluded rows are included,
        /// while the INNER join leaves out families without a photo row.
        /// </summary>
        public static List<Entity.Familia> listAllBridge()
        {
            FamiliaDAL db = new FamiliaDAL();

            db.select = db.tbl.allFields() + ", " + db.tbl.Familia_FotoDR.allFields();
            db.join = SqlJoin.join(SqlJoin.TIPO_JOIN.INNER, db.tbl.Familia_FotoDR.TABLE_ALIAS, () => db.tbl.Codigo, () => db.tbl.Familia_FotoDR.CodigoFamilia, db.tbl.TABLE_ALIAS) ?? "";

            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, "IN", "FN") + ")";

            // Parameter names are suffixed IN and FN to match the two bounds built by between
            // above.
            db.param = new List<SqlParameter> {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate),
            };
            return db.listJoin();
        }
    }
}
