/*
 * Business rules for Marca records: validation, insert-or-update, soft deletion, lookups and paged
 * listing. Each query builds a fresh MarcaDAL, sets its where text from SqlFilter helpers, and
 * supplies a parameter list whose names match those filters. Every lookup and list except
 * valNotExists and listAllBridge leaves out rows whose Status is Desativado. save opens no
 * transaction of its own, so saveTransaction and del wrap it in the shared DbHelper.get
 * transaction, rolling back and rethrowing on any failure.
 */
using DAL;
using Entity;
using Util.CustomClasses;
using static Util.Enumerators.Registro;
using Util.Exceptions;
using Util.Extensions;
using System.Collections.Generic;
using System.Linq;
using DALCore.Databases;
using System.Data.SqlClient;
using System.Data;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public class MarcaBLL
    {
        /// <summary>
        /// Rules are checked in order and the first broken one throws ExceptionFP, so a zero Codigo
        /// reports "obrigatório" before the negative check is reached.
        /// </summary>
        public static void isValid(Marca marca)
        {
            if (marca.Ide.isEmpty())
                throw new ExceptionFP("Ide é obrigatório.");

            if (marca.Codigo.isZero())
                throw new ExceptionFP("Código é obrigatório.");

            if (marca.Codigo.isLessThanZero())
                throw new ExceptionFP("Código deve ser entre 1 e 9999.");

            if (string.IsNullOrEmpty(marca.Nome))
                throw new ExceptionFP("Nome é obrigatório");


        }

        /// <summary>
        /// Ide is generated before validation so a new record passes the empty-Ide rule.
        /// Data_Alteracao is stamped only outside the sync bridge; under the bridge the incoming
        /// value is kept. Insert versus update depends on valNotExists, which ignores Status, so a
        /// Desativado row with the same Ide is updated rather than inserted again.
        /// </summary>
        public static void save(Marca marca)
        {
            marca.Ide = marca.Ide.genGuidIfEmpty();
            isValid(marca);

            if (!Entity.Login.get.IsSyncBridge)
                marca.Data_Alteracao = System.DateTime.Now;

            var db = new MarcaDAL();

            if (valNotExists(marca))
                db.insert(marca);
            else
                db.update(marca);
        }

        /// <summary>
        /// Bare throw rethrows the original exception after the rollback, keeping its stack trace.
        /// </summary>
        public static void saveTransaction(Marca marca)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                save(marca);
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Matches on Ide alone with no Status filter, so deactivated rows also count as existing.
        /// </summary>
        public static bool valNotExists(Marca marca)
        {
            var db = new MarcaDAL();
            db.where = @"(" + SqlFilter.equal(() => db.tbl.Ide) + ")";

            db.param = new List<SqlParameter>()
            { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, marca.Ide) };

            return db.notExists();
        }

        /// <summary>
        /// Deletion is logical: permission check, log entry, then setting Status to Desativado and
        /// saving, all inside one transaction so they commit or roll back together.
        /// </summary>
        public static void del(System.Guid ideMarca)
        {
            try
            {
                // The usage check runs before the transaction begins.
                isValidDelete(ideMarca);

                DbHelper.get.BeginTransaction();

                CommonBLL.valPermissao(Tela.Marca, Tipo.Apagar);

                LogBLL.save(Tipo.Apagar, Tela.Marca.logApagou(ideMarca.ToString()), Tela.Marca);

                // get(Guid) filters out Desativado rows, so this load only finds a record that is
                // still active.
                var _marca = BLL.MarcaBLL.get(ideMarca);
                _marca.Status = Status.Desativado.toInt();
                BLL.MarcaBLL.save(_marca);

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        public static void isValidDelete(System.Guid ideMarca)
        {
            // A product with a non-empty Ide means the Marca is referenced, and its code is quoted
            // in the error.
            var produto = BLL.ProdutoBLL.getProdutoOnlyByMarca(ideMarca);

            if (produto.Ide.isNotEmpty())
                throw new ExceptionFP("A Marca não pode ser excluida pois está em uso no produto . Código: " + produto.getCodigo_PadraoFilial);
        }

        /// <summary>
        /// Reads Codigo over rows with Codigo greater than 0 and Status not Desativado, then adds
        /// one to what getLast returns; if that is 41, the result is 42.
        /// </summary>
        public static int nextCodigo()
        {
            var db = new MarcaDAL();

            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            db.where = @"" + SqlFilter.greater(() => db.tbl.Codigo) + @" AND
                          " + SqlFilter.notEqual(() => db.tbl.Status);

            db.param = new List<SqlParameter>()
            { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 0),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Desativado.toInt())};

            return db.getLast() + 1;
        }

        /// <summary>
        /// Método para retorna uma determinada marca.
        /// </summary>
        public static Marca get(int codigoMarca)
        {
            var db = new MarcaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + @" AND 
                           " + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>()
            { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigoMarca),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Desativado.toInt()) };

            return db.get();
        }

        public static Marca get(string nome)
        {
            var db = new MarcaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Nome) + @" AND 
                           " + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>()
            { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, nome),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Desativado.toInt()) };

            return db.get();
        }

        /// <summary>
        /// Método para retorna uma determinada marca.
        /// </summary>
        public static Marca get(System.Guid ide)
        {
            var db = new MarcaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + @" AND 
                           " + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>()
            { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
              SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Desativado.toInt()) };

            return db.get();
        }

        /// <summary>
        /// Calls list with its defaults: all non-Desativado rows ordered by Codigo, with skip and
        /// take at 0.
        /// </summary>
        public static ItemCombobox[] listMarcaComboBox() => list().Select(i => new ItemCombobox() { Text = i.Nome, Value = i.Ide.ToString() }).ToArray();

        /// <summary>
        /// Returns non-Desativado rows, paged through skip and take. orderBy defaults to ascending
        /// Codigo when it is empty.
        /// </summary>
        public static List<Marca> list(
            string searchCriteria = "",
            string orderBy = "",
            int skip = 0,
            int take = 0)
        {
            var db = new MarcaDAL();
            db.where = @"(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.orderby = orderBy.isEmpty() ? SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "" : orderBy;

            db.param = new List<SqlParameter>() 
            { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Desativado.toInt()) };

            if (searchCriteria.isNotEmpty())
            {
                // This branch is only reached when searchCriteria is non-empty, so Substring(0, 1)
                // always has a character to read.
                if (searchCriteria.Substring(0, 1).Equals("*"))
                {
                    // A leading "*" switches to multi-term search: "*ab*cd" becomes ["AB", "CD"],
                    // and likeAll applies those terms to both Nome and Codigo.
                    var search = searchCriteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += @" AND (" + SqlFilter.likeAll(() => db.tbl.Nome, search, true, null, "") + @" OR " + SqlFilter.likeAll(() => db.tbl.Codigo, search) + @")";
                }
                else
                {
                    // Otherwise a prefix match is used: "ab" becomes "ab%", compared against Nome
                    // or Codigo, with Codigo bound as VarChar.
                    db.where += @" AND (" + SqlFilter.like(() => db.tbl.Nome) + @" OR " + SqlFilter.like(() => db.tbl.Codigo) + @")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, searchCriteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, searchCriteria + "%"));
                }
            }

            db.skip = skip;
            db.take = take;

            return db.listPagination();
        }

        /// <summary>
        /// Filters by Ide despite the method name. An empty input returns an empty list before any
        /// query, so no empty IN clause is built.
        /// </summary>
        public static List<Marca> listByCodigo(List<System.Guid> ideMarcas)
        {
            if (!ideMarcas.Any())
                return new List<Marca>();

            var db = new MarcaDAL();
            db.where = @"(" + SqlFilter.inForGuid(() => db.tbl.Ide, ideMarcas) + @") AND 
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>()
            { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Util.Enumerators.Registro.Status.Desativado.toInt()) };

            return db.list();
        }

        public static List<Marca> listAllBridge()
        {
            var db = new MarcaDAL();
            // The "IN" and "FN" suffixes give the two bounds on Data_Alteracao distinct parameter
            // names. There is no Status filter, so Desativado rows changed in the
            // BridgeBLL.DateRangeToSync window are returned too.
            db.where = @"(" + SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN") + @")";

            db.param = new List<SqlParameter>()
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"),     SqlDbType.DateTime, BLL.BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"),       SqlDbType.DateTime, BLL.BridgeBLL.DateRangeToSync.EndDate)
            };

            return db.list();
        }
    }
}
