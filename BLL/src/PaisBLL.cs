/*
 * Handles country (Pais) records: validation, saving, deletion, lookups, paged search and import
 * from a remote CSV. Each method creates a new PaisDAL, sets a where clause built with SqlFilter
 * helpers and a matching SqlParameter list, then makes one DAL call. The names in the filter text
 * and in the parameters must agree. Lookups and lists leave out rows whose Status is Excluido.
 * listAllBridge instead selects rows by Data_Alteracao within BridgeBLL.DateRangeToSync. save
 * opens no transaction of its own; saveTransaction and del wrap their work in one through the
 * shared DbHelper.get.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;

using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Exceptions;
using Util.Extensions;
using Util.Enumerators;
using System.IO;

namespace BLL
{
    public class PaisBLL
    {
        /// <summary>
        /// Checks run in order: the bridge block check, then the country code, the name, and
        /// finally Codigo, which must be positive. The first failure throws ExceptionFP, so the
        /// later checks never run.
        /// </summary>
        public static void isValid(Pais obj)
        {
            CommonBLL.verifBlockedByModoBridge();
            if (string.IsNullOrEmpty(obj.Codigo__Pais)) throw new ExceptionFP("Código do país é obrigatório.");
            if (string.IsNullOrEmpty(obj.Nome)) throw new ExceptionFP("Nome do país é obrigatório.");
            if (obj.Codigo <= 0) throw new ExceptionFP("Código é obrigatório.");
        }

        /// <summary>
        /// Only checks whether Cli_ForBLL reports the country as in use; it does not check that the
        /// record exists.
        /// </summary>
        public static void isValidDelete(Guid ide)
        {
            if (Cli_ForBLL.valExistePais(ide)) throw new ExceptionFP("O país não pode ser excluído pois ele está em uso.");
        }

        /// <summary>
        /// Status is not filtered here, so a row already marked Excluido still counts as existing,
        /// and save updates it instead of inserting a second row with the same Ide.
        /// </summary>
        public static bool valNotExists(Pais obj)
        {
            PaisDAL db = new PaisDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide) };
            return db.notExists();
        }

        /// <summary>
        /// Validation runs before an Ide is assigned. A new Guid makes valNotExists true, so the
        /// object is inserted. When IsSyncBridge is set, the permission check and the
        /// Data_Alteracao stamp are skipped, so an incoming record keeps its own date.
        /// </summary>
        public static void save(Pais obj)
        {
            PaisDAL db = new PaisDAL();
            isValid(obj);
            if (obj.Ide.isEmpty()) obj.Ide = Guid.NewGuid();
            if (!Login.get.IsSyncBridge)
            {
                CommonBLL.valPermissao(Tela.Pais, Tipo.Gravar);
                obj.Data_Alteracao = DateTime.Now;
            }
            if (valNotExists(obj)) db.insert(obj); else db.update(obj);
        }

        /// <summary>
        /// The permission check and the log entry come before save, which checks permission again.
        /// Any failure, including a validation error, rolls back the log entry as well, and throw
        /// keeps the original stack trace.
        /// </summary>
        public static void saveTransaction(Pais obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.Pais, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.Pais.logGravou(obj.Ide.ToString()), Tela.Pais);
                }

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
        /// Finds the record by Ide, but a row marked Excluido is not returned.
        /// </summary>
        public static Pais get(Guid ide)
        {
            PaisDAL db = new PaisDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// Each filter is added only when its argument is non-empty. For example, get("0132")
        /// filters on Status and Codigo__Pais only. With both arguments empty, any non-deleted
        /// country can match.
        /// </summary>
        public static Pais get(string codigoPais, string nomePais = "")
        {
            PaisDAL db = new PaisDAL();
            db.where = " " + SqlFilter.notEqual(() => db.tbl.Status);
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()) };

            if (!string.IsNullOrEmpty(codigoPais))
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Codigo__Pais);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo__Pais), SqlDbType.VarChar, codigoPais));
            }

            if (!string.IsNullOrEmpty(nomePais))
            {
                db.where += " AND " + SqlFilter.equal(() => db.tbl.Nome);
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, nomePais));
            }
            
            return db.get();
        }

        /// <summary>
        /// The number is matched against both Codigo and Codigo__Pais. For example, 105 finds a row
        /// whose Codigo is 105 or whose Codigo__Pais is "105".
        /// </summary>
        public static Pais get(int codigo)
        {
            PaisDAL db = new PaisDAL();
            db.where = "((" + SqlFilter.equal(() => db.tbl.Codigo) + ") OR (" + SqlFilter.equal(() => db.tbl.Codigo__Pais) + ")) AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
            {
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, codigo),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo__Pais), SqlDbType.VarChar, codigo),
                 SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// If order_by is empty, results are sorted by Nome ascending. skip and take go straight to
        /// listOrderByPagination.
        /// </summary>
        public static List<Pais> list(string search_criteria, string order_by = "", int skip = 0, int take = 0)
        {
            PaisDAL db = new PaisDAL();

            db.skip = skip;
            db.take = take;

            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.orderby = string.IsNullOrEmpty(order_by) ? SqlOrderBy.ascending(() => db.tbl.Nome) : order_by;

            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()) };

            if (!string.IsNullOrEmpty(search_criteria))
            {
                var search = "";

                // A leading "*" switches to word search. For example, "*bra*sil" is uppercased,
                // the first character is dropped and the rest split on '*', giving ["BRA","SIL"].
                // likeAll builds the conditions from these words, so no parameters are added for
                // them here.
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    var search_words = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    search = "((" + SqlFilter.likeAll(() => db.tbl.Nome, search_words, true) + ")\r\n                        OR ((" + SqlFilter.likeAll(() => db.tbl.Codigo, search_words) + ") OR (" + SqlFilter.likeAll(() => db.tbl.Codigo__Pais, search_words) + ")))";
                    db.where += " AND (" + search + ")";
                }
                else
                {
                    // Otherwise it is a prefix search. For example, "Arg" becomes "Arg%" and is
                    // matched against the name and both codes.
                    search = "((" + SqlFilter.like(() => db.tbl.Nome, "", true) + ") OR ((" + SqlFilter.like(() => db.tbl.Codigo) + ") OR (" + SqlFilter.like(() => db.tbl.Codigo__Pais) + ")))";
                    db.where += " AND (" + search + ")";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo__Pais), SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            return db.listOrderByPagination();
        }
        /// <summary>
        /// Returns every non-deleted country, with no ordering set.
        /// </summary>
        public static List<Pais> listAll()
        {
            PaisDAL db = new PaisDAL();
            db.where = SqlFilter.notEqual(() => db.tbl.Status) ?? "";

            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()) };

            return db.list();
        }

        
        /// <summary>
        /// Deleted rows are included on purpose. A soft delete goes through save, which stamps
        /// Data_Alteracao unless IsSyncBridge is set, so it falls inside the sync range.
        /// </summary>
        public static List<Pais> listAllBridge()
        {
            PaisDAL db = new PaisDAL();
            db.where = "(" + SqlFilter.between(() => db.tbl.Data_Alteracao, "IN", "FN") + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate), SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate) };

            return db.list();
        }

        /// <summary>
        /// Permission and in-use checks run before the transaction begins. The log entry is written
        /// inside the transaction, so a rollback undoes it too.
        /// </summary>
        public static void del(Guid pk)
        {
            try
            {
                var db = new PaisDAL();
                PaisBLL.isValidDelete(pk);
                CommonBLL.valPermissao(Tela.Pais, Tipo.Apagar);
                DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Tela.Pais.logApagou(pk.ToString()), Tela.Pais);
                // Without BridgeOn, the row is physically deleted. With BridgeOn, it is kept with
                // Status Excluido so that sync can still see it.
                if (!Login.get.BridgeOn)
                {
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk) };
                    db.del();
                }
                else
                {
                    var obj = PaisBLL.get(pk);
                    obj.Status = Registro.Status.Excluido.toInt();
                    PaisBLL.save(obj);
                }

                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Removes every row, with no validation, permission check, log entry or transaction.
        /// </summary>
        public static void delAll()
        {
            PaisDAL db = new PaisDAL();
            db.delAll();
        }

        public static string[] GetCSV()
        {
            string url = "http://files.example/files/pais.csv";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader sr = new StreamReader(response.GetResponseStream());
            // Splitting on both CR and LF with RemoveEmptyEntries keeps CRLF pairs from producing
            // blank rows. Any header line is returned too.
            string[] rows = sr.ReadToEnd().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            sr.Close();
            return rows;
        }

        /// <summary>
        /// A line is semicolon-separated as code;name. Only lines whose first field is exactly four
        /// characters long are imported; other lines, such as a header, are skipped silently.
        /// </summary>
        public static void importPais(string line)
        {
            string[] value = line.Split(';');
            if (value[0].Length == 4)
            {
                var pais = get(value[0], value[1]);
                // An empty Ide means no non-deleted country matched both the code and the name.
                // The record then gets a new Ide and the next Codigo, so save inserts it.
                if (pais.Ide.Equals(Guid.Empty))
                {
                    pais.Ide = Guid.NewGuid();
                    pais.Codigo = nextCodigo();
                }
                pais.Codigo__Pais = value[0];
                pais.Nome = value[1];

                PaisBLL.save(pais);
            }
        }

        /// <summary>
        /// Reads only the Codigo column of non-deleted rows and adds one to the value from getLast.
        /// For example, 57 gives 58. Codes on deleted rows are not considered.
        /// </summary>
        public static int nextCodigo()
        {
            PaisDAL db = new PaisDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.field = SqlField.onlyField(() => db.tbl.Codigo) ?? "";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Excluido.toInt()) };

            return db.getLast() + 1;
        }

    }
}
