/*
 * Applies the business rules for card administrator records. It validates fields, saves by
 * inserting or updating on Codigo, soft-deletes by setting Status to Excluded, and builds filtered
 * queries through AdministradoraCartaoDAL. Each query method creates a fresh DAL, fills its where
 * text, parameter list and ordering, then calls one of its fetch methods. Records marked Excluded
 * are filtered out everywhere except the existence check, nextCodigo and the bridge listing. When
 * Login.get.IsSyncBridge is set, writes skip the permission check, the log entry and the
 * timestamp.
 */
using DAL;
using System;
using System.Collections.Generic;
using Entity;
using DAL.DataRecords;
using Util.Exceptions;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using System.Data.SqlClient;
using System.Linq;
using Util;
using Util.Extensions;
using ConstantManager;
using static Util.Enumerators.Registro;
using Util.Enumerators;

namespace BLL
{
    public class AdministradoraCartaoBLL
    {
        /// <summary>
        /// Reports failure by throwing ExceptionFP at the first broken rule, so true only means
        /// every check passed, and save ignores the return value. A Codigo of 0 gets the "required"
        /// message before the range check. Taxa accepts 0 through 99.99 inclusive, so 99.99 passes
        /// and 100 fails.
        /// </summary>
        public static bool isValid(AdministradoraCartao obj)
        {
            if (obj.Codigo.Equals(0))
                throw new ExceptionFP("Código é obrigatório");

            if (obj.Codigo < 1 || obj.Codigo > 9999)
                throw new ExceptionFP("Código deve ser entre 1 e 9999");

            if (String.IsNullOrEmpty(obj.Nome))
                throw new ExceptionFP("Nome é obrigatório");

            if (String.IsNullOrEmpty(obj.Tipo))
                throw new ExceptionFP("Tipo é obrigatório");

            if (obj.Taxa < 0 || obj.Taxa > 99.99M)
                throw new ExceptionFP("Taxa inválida");

            return true;
        }

        /// <summary>
        /// Método que verifica se a administradora ainda não existe.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool valNotExists(AdministradoraCartao obj)
        {
            // Filters on Codigo alone with no Status condition, so a record marked Excluded still
            // counts as existing and save updates it instead of inserting a second row with that
            // code.
            AdministradoraCartaoDAL db = new AdministradoraCartaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, obj.Codigo)
            };

            return db.notExists();
        }
        /// <summary>
        /// Método para salvar ou inserir uma nova AdministradoraCartão
        /// </summary>
        /// <param name="obj"></param>
        public static void save(AdministradoraCartao obj)
        {
            isValid(obj);

            // On the sync path the incoming DataAlteracao is kept as given; otherwise it is
            // stamped with local time, and this is the column listAllBridge filters on.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            AdministradoraCartaoDAL db = new AdministradoraCartaoDAL();
            // Insert or update is decided only by whether a row with this Codigo exists, whatever
            // its Status.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static void saveTransaction(AdministradoraCartao obj)
        {
            try
            {
                // The permission check, log entry and save all run after the transaction starts.
                // Any exception from them triggers Rollback and is rethrown by the bare throw with
                // its original stack trace.
                DbHelper.get.BeginTransaction();

                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.AdministradoraCartao, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.AdministradoraCartao.logGravou(obj.Codigo.ToString()), Tela.AdministradoraCartao);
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

        public static void del(int pk)
        {
            // Order matters: dependency checks, then permission, log and bridge block, and only
            // then the status change, so a refused delete never reaches save.
            isValidDelete(pk);
            CommonBLL.valPermissao(Tela.AdministradoraCartao, Tipo.Apagar);
            LogBLL.save(Tipo.Apagar, Tela.AdministradoraCartao.logApagou(pk.ToString()), Tela.AdministradoraCartao);

            CommonBLL.verifBlockedByModoBridge();

            // Deletion is logical. The row stays in the table with Status Excluded, and save
            // updates it in place because valNotExists still finds its code.
            AdministradoraCartao obj = get(pk);
            obj.Status = Registro.Status.Excluded.toInt();
            save(obj);
        }

        public static void delAll()
        {
            // Goes straight to the DAL with no dependency check, permission check or log entry,
            // unlike del.
            new AdministradoraCartaoDAL().delAll();
        }

        /// <summary>
        /// Método para verificar se pode ser excluido pelo seu PK.
        /// </summary>
        /// <param name="codigo"></param>
        public static void isValidDelete(int codigo)
        {
            // Each helper returns true when related rows exist for this code, and the matching
            // message is then thrown.
            if (Movimento_FinanceiroBLL.validDeleteByAdministradoraCartao(codigo))
                throw new ExceptionFP("Não é possível excluir a Administradora de cartão. Existem um ou mais movimentos relacionados a ela.");

            if (Financeiro_ContaBLL.validDeleteByAdministradoraCartao(codigo))
                throw new Exception("Não é possível excluir a Administradora de cartão. Existem uma ou mais contas relacionadas a ela.");
        }

        /// <summary>
        /// Método para retonar o próximo Codigo livre.
        /// </summary>

        public static int nextCodigo()
        {
            AdministradoraCartaoDAL db = new AdministradoraCartaoDAL();
            // Points the DAL at the qualified Codigo column, falling back to an empty string when
            // the helper yields null.
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";

            // Codes of records marked deleted count too, so the result is one above the highest
            // code; save would otherwise update the deleted record that holds it.
            return db.getLastAll() + 1;
        }

        public static AdministradoraCartao get(int pk)
        {
            AdministradoraCartaoDAL db = new AdministradoraCartaoDAL();
            // Records marked Excluded are not returned, so a soft-deleted code is not found here.
            db.where = @"(" + SqlFilter.equal(() => db.tbl.Codigo) + @") AND
                          (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.Int, pk),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluded.toInt())
            };

            return db.get();
        }
        /// <summary>
        /// Método para criar o DAL da pesquisa
        /// </summary>
        /// <param name="search_criteria"></param>
        /// <param name="order_by"></param>
        /// <param name="skip"></param>
        /// <param name="take"></param>
        /// <returns></returns>
        private static AdministradoraCartaoDAL createDalForSearch(string search_criteria, string order_by, int skip, int take)
        {
            AdministradoraCartaoDAL db = new AdministradoraCartaoDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluded.toInt())
            };

            // Input starting with "*" switches to multi-term mode. For example, "*visa*master" is
            // upper-cased, stripped of its first character and split into ["VISA", "MASTER"], and
            // these are matched against Nome or Codigo through likeAll.
            if (search_criteria.isNotEmpty())
            {
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    List<string> list = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += @" AND ((" + SqlFilter.likeAll(() => db.tbl.Nome, list, true) + @")
                        OR (" + SqlFilter.likeAll(() => db.tbl.Codigo, list) + "))";
                }
                else
                {
                    // Plain input is a prefix match on both columns. Codigo is sent as VarChar, so
                    // "12" matches codes 12, 120 or 1234 as well as names starting with "12".
                    db.where += @" AND ((" + SqlFilter.like(() => db.tbl.Nome) + ") OR (" + SqlFilter.like(() => db.tbl.Codigo) + "))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                }
            }

            // A non-empty order_by from the caller is used verbatim; otherwise results are sorted
            // by Nome ascending.
            db.orderby = !String.IsNullOrEmpty(order_by) ? order_by : SqlOrderBy.ascending(() => db.tbl.Nome) ?? "";
            db.skip = skip;
            db.take = take;
            return db;
        }
        /// <summary>
        /// Método para lista por pagina (Usado na Pesquisa Efetuada) por DESCRIÇÃO, CÓDIGO
        /// </summary>
        /// <param name="search_criteria">Palavra Chave</param>
        /// <param name="order_by">Ordenação da lista</param>
        /// <param name="skip">Páginação</param>
        /// <param name="take">Páginação</param>
        /// <returns></returns>
        public static List<AdministradoraCartao> listOnlyAtivos(string search_criteria, string order_by, int skip, int take)
        {
            AdministradoraCartaoDAL db = createDalForSearch(search_criteria, order_by, skip, take);
            // Appended after the shared status and search filter, this narrows the paged results
            // to rows whose Inativo is false.
            db.where += "AND (" + SqlFilter.equal(() => db.tbl.Inativo) + ")";
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, false));
            return db.listOrderByPagination();
        }

        public static List<AdministradoraCartao> listOnlyAtivos()
        {
            AdministradoraCartaoDAL db = new AdministradoraCartaoDAL();
            // Unpaged variant of the filter above, with no search text: all non-excluded, active
            // records, ordered by Nome.
            db.where = @"(" + SqlFilter.notEqual(() => db.tbl.Status) + @")
                        AND (" + SqlFilter.equal(() => db.tbl.Inativo) + ")";

            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Registro.Status.Excluded.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, false)
            };

            db.orderby = SqlOrderBy.ascending(() => db.tbl.Nome) ?? "";
            return db.listOrderBy();
        }
        /// <summary>
        /// Método para lista por pagina (Usado na Pesquisa Efetuada) por DESCRIÇÃO, CÓDIGO
        /// </summary>
        /// <param name="search_criteria">Palavra Chave</param>
        /// <param name="order_by">Ordenação da lista</param>
        /// <param name="skip">Páginação</param>
        /// <param name="take">Páginação</param>
        /// <returns></returns>
        public static List<AdministradoraCartao> list(string search_criteria, string order_by, int skip, int take)
        {
            AdministradoraCartaoDAL db = createDalForSearch(search_criteria, order_by, skip, take);
            return db.listOrderByPagination();
        }

        public static List<AdministradoraCartao> listAllBridge()
        {
            AdministradoraCartaoDAL db = new AdministradoraCartaoDAL();
            // Selects rows whose DataAlteracao lies between the start and end of
            // BridgeBLL.DateRangeToSync, bound to parameters suffixed "IN" and "FN". There is no
            // Status condition, so soft-deleted records changed in that range are returned too.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

    }
}
