/*
 * Business rules for bank accounts (ContaBancaria), built on ContaBancariaDAL by setting its
 * where, param, select, join and paging members and then calling one query method. Writes go
 * through save, which assigns an Ide, stamps the change date, validates, and then inserts or
 * updates depending on whether the Ide already exists. saveTransaction and del wrap their work,
 * including the child carteiras handled by ContaBancariaCarteiraBLL, in one DbHelper transaction
 * that is rolled back and rethrown on any failure. When Login.get.BridgeOn is set, deletion only
 * marks Status as Deletado, which is why most reads exclude that status. The bridge methods read
 * rows changed within BridgeBLL.DateRangeToSync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Entity;
using DAL;
using DAL.DataRecords;
using DALCore.Databases;
using Util.Enumerators;
using Util.Extensions;
using Util.Exceptions;
using System.Data.SqlClient;
using System.Data;
using DALCore.Databases.SqlRecords;

namespace BLL
{
    public class ContaBancariaBLL
    {
        #region CRUD

        /// <summary>
        /// Checks run in order and the first failure throws ExceptionFP. Codigo must be 1 or
        /// greater, so 0 and negative values are rejected.
        /// </summary>
        public static void isValid(Entity.ContaBancaria obj)
        {
            CommonBLL.verifBlockedByModoBridge();
            if (obj.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (obj.Filial.Codigo.Equals(0)) throw new ExceptionFP("Filial é obrigatório.");
            if (obj.Codigo < 1) throw new ExceptionFP("Código é obrigatório.");
            if (string.IsNullOrEmpty(obj.Nome)) throw new ExceptionFP("Nome é obrigatório.");
            if (obj.Banco.Codigo == 0) throw new ExceptionFP("Banco é obrigatório.");
        }
        public static void save(Entity.ContaBancaria obj)
        {
            // A new record gets its Ide here, before isValid, so a record created without one
            // passes the Ide check.
            if (obj.Ide.Equals(System.Guid.Empty)) obj.Ide = System.Guid.NewGuid();
            // The change date is only stamped when not syncing through the bridge, so records that
            // arrive by sync keep the DataAlteracao they came with.
            if (!Login.get.IsSyncBridge) obj.DataAlteracao = DateTime.Now;
            isValid(obj);
            ContaBancariaDAL repository = new ContaBancariaDAL();
            // Insert or update is chosen by looking up the Ide, not by Codigo.
            if (valNotExists(obj))
                repository.insert(obj);
            else
                repository.update(obj);
        }
        /// <summary>
        /// save and the carteira save share one transaction, so an account is never stored without
        /// its carteiras.
        /// </summary>
        public static void saveTransaction(Entity.ContaBancaria obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();

                save(obj);

                // With an empty Carteiras list, ContaBancariaCarteiraBLL.save is not called at
                // all.
                if (obj.Carteiras.Count > 0)
                    ContaBancariaCarteiraBLL.save(obj.Carteiras, obj.Ide);

                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                throw;
            }
        }
        public static void saveOrDelete(Entity.ContaBancaria obj)
        {
            // A physical delete happens only when the bridge is off. With the bridge on, a record
            // whose status is Deletado is saved like any other record.
            if (!Login.get.BridgeOn && obj.Status == Registro.Status.Deletado.toInt())
                del(obj.Ide);
            else
                saveTransaction(obj);
        }
        public static bool valNotExists(Entity.ContaBancaria obj)
        {
            ContaBancariaDAL db = new ContaBancariaDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>()
                { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, obj.Ide) };
            return db.notExists();
        }
        /// <summary>
        /// Takes getLast over Codigo values greater than 0 on non-deleted rows and adds one. For
        /// example, if the last Codigo is 7, the result is 8.
        /// </summary>
        public static int nextCodigo()
        {
            ContaBancariaDAL db = new ContaBancariaDAL();
            db.field = SqlField.tableAndField(() => db.tbl.Codigo) ?? "";
            db.where = "(" + SqlFilter.greater(() => db.tbl.Codigo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
                { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Deletado.toInt()),
                  SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, 0) };
            return db.getLast() + 1;
        }
        public static void del(Guid pk)
        {
            try
            {
                // The reference checks run before the transaction opens, so a conta that is still
                // in use is refused before any log entry or delete is written.
                isValidDelete(pk);
                DbHelper.get.BeginTransaction();

                // The deletion is logged inside the transaction, so a later failure rolls the log
                // entry back together with the delete.
                LogBLL.save(Tipo.Apagar, Entity.Tela.ContaBancaria.logApagou(pk.ToString()), Entity.Tela.ContaBancaria);

                // With the bridge off, the row and its carteiras are removed. With it on, the
                // record is kept, marked Deletado, and saved again so the change date is updated
                // for sync.
                if (!Login.get.BridgeOn)
                {
                    ContaBancariaDAL db = new ContaBancariaDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk) };
                    db.del();

                    ContaBancariaCarteiraBLL.del(pk);
                }
                else
                {
                    Entity.ContaBancaria obj = get(pk);
                    obj.Status = Registro.Status.Deletado.toInt();
                    // save opens no transaction of its own, so this write belongs to the
                    // transaction begun above.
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
        /// <summary>
        /// Deletes every row directly. It does not run reference checks, write a log entry, open a
        /// transaction, or remove carteiras.
        /// </summary>
        public static void delAll()
        {
            ContaBancariaDAL db = new ContaBancariaDAL();
            db.delAll();
        }
        /// <summary>
        /// Refuses deletion while any movement, bank movement, payment method, movement carteira or
        /// receivable/payable account still refers to this Ide. The first match throws with its own
        /// message.
        /// </summary>
        private static void isValidDelete(System.Guid ide)
        {
            CommonBLL.verifBlockedByModoBridge();
            if (Movimento_FinanceiroBLL.valExisteFinanceiroByContaBancaria(ide))
                throw new ExceptionFP("Conta bancária utilizada em um movimento.");
            if (ContaBancariaMovBLL.valExisteContaCorrenteMovByContaCorrente(ide))
                throw new ExceptionFP("Conta bancária utilizada em movimentação bancária.");
            if (FormaPagamentoBLL.valExisteFormaByContaBancaria(ide))
                throw new ExceptionFP("Conta bancária utilizada em uma forma de pagamento.");
            if (Movimento_FinanceiroBLL.valExisteMovFinanceiroByContaBancariaCarteira(ide))
                throw new ExceptionFP("Conta bancária utilizada numa carteira de um movimento.");
            if (Financeiro_ContaBLL.valExisteFinanceiroContaByContaBancariaCarteira(ide))
                throw new ExceptionFP("Conta bancária utilizada em uma conta de recebível ou pagar.");
        }
        /// <summary>
        /// Lookup by Ide does not filter on Status, so it also returns records marked Deletado,
        /// which the bridge branch of del depends on.
        /// </summary>
        public static Entity.ContaBancaria get(System.Guid pk)
        {
            ContaBancariaDAL db = new ContaBancariaDAL();
            db.select = db.tbl.selectForJoinDefault();
            db.join = db.tbl.joinDefault();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<SqlParameter>() { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, pk) };
            return fill(db.getJoin());
        }
        /// <summary>
        /// Lookup by Codigo skips deleted records, because a deleted record can share a Codigo with
        /// a live one.
        /// </summary>
        public static Entity.ContaBancaria get(int codigo)
        {
            ContaBancariaDAL db = new ContaBancariaDAL();
            db.select = db.tbl.selectForJoinDefault();
            db.join = db.tbl.joinDefault();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Codigo) + ") AND (" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
                { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.Int, codigo),
                     SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Deletado.toInt()) };
            return fill(db.getJoin());
        }
        public static Entity.ContaBancaria get(string agencia, string conta)
        {
            ContaBancariaDAL db = new ContaBancariaDAL();
            db.select = db.tbl.selectForJoinDefault();
            db.join = db.tbl.joinDefault();
            // The T-SQL strips leading zeros and spaces from the stored Conta before comparing.
            // For '00123', PATINDEX on '00123a' gives 3, and RIGHT with length 5+1-3=3 yields
            // '123'. The appended 'a' makes an all-zero value such as '000' reduce to an empty
            // string. The conta argument therefore has to be passed without leading zeros to
            // match.
            db.where = "(" + SqlFilter.equal(() => db.tbl.Agencia) + ") AND (RIGHT(" + SqlField.tableAndField(() => db.tbl.Conta) + ", LEN(" + SqlField.tableAndField(() => db.tbl.Conta) + ")+1 " +
                        "-PATINDEX('%[^0 ]%', " + SqlField.tableAndField(() => db.tbl.Conta) + " + 'a')) = " + DALCore.Databases.SqlRecords.SqlFilter.get(() => db.tbl.Conta) + ") AND " +
                        "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<SqlParameter>()
                { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Agencia), SqlDbType.VarChar, agencia),
                  SqlDbParameter.create(SqlFilter.get(() => db.tbl.Conta), SqlDbType.VarChar, conta),
                     SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Deletado.toInt()) };
            return fill(db.getJoin());
        }
        public static Entity.ContaBancaria fill(Entity.ContaBancaria obj)
        {
            // Loads the carteiras with a separate query for each account.
            obj.Carteiras = ContaBancariaCarteiraBLL.list(obj.Ide);
            return obj;
        }
        private static List<Entity.ContaBancaria> fillList(List<Entity.ContaBancaria> lo)
        {
            // Fetches the carteiras of every account in one query and assigns them in memory by
            // ContaBancaria__Ide, which avoids one query per account.
            List<Entity.ContaBancariaCarteira> lcar = ContaBancariaCarteiraBLL.list(lo);

            foreach (Entity.ContaBancaria obj in lo)
            {
                obj.Carteiras = lcar.Where(i => i.ContaBancaria__Ide.Equals(obj.Ide)).ToList();
            }

            return lo;
        }
        public static List<Entity.ContaBancaria> list(string search_criteria, string order_by, int skip, int take, bool allowInativo)
        {
            ContaBancariaDAL db = new ContaBancariaDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            // A caller-supplied order_by is used as given. Without one, results are ordered by
            // Codigo ascending.
            db.orderby = string.IsNullOrEmpty(order_by) ? SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "" : order_by;
            db.param = new List<SqlParameter>()
                { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Deletado.toInt()) };

            if (!allowInativo)
            {
                db.where += " AND (" + SqlFilter.equal(() => db.tbl.Inativo) + ")";
                // Inactive accounts are only included when allowInativo is true.
                db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Inativo), SqlDbType.Bit, false));
            }

            if (!string.IsNullOrEmpty(search_criteria))
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    // A leading '*' switches to multi-term search. For example, '*ban*cx' becomes
                    // ["BAN", "CX"], and those terms are matched against both Nome and Codigo.
                    var param = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND ((" + SqlFilter.likeAll(() => db.tbl.Nome, param) + ")\r\n" +
                        "                        OR (" + SqlFilter.likeAll(() => db.tbl.Codigo, param, false) + "))";
                }
                else
                {
                    // Without the '*', a single prefix match is made. For example, 'ab' is bound
                    // as 'ab%' to both the Nome and Codigo parameters.
                    db.where += " AND ((" + SqlFilter.like(() => db.tbl.Nome) + ")\r\n" +
                    "                        OR (" + SqlFilter.like(() => db.tbl.Codigo, searchPorFil: false) + "))";
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Nome), SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Codigo), SqlDbType.VarChar, search_criteria + "%"));
                }

            db.skip = skip;
            db.take = take;
            return db.listOrderByPagination();
        }
        public static int countContaCorrente()
        {
            ContaBancariaDAL db = new ContaBancariaDAL();
            // The IN and FN suffixes keep the start and end parameters of the date range apart.
            // This count uses the same range filter as listByBridge.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao) + ")";
            db.param = new List<SqlParameter>(
                    new SqlParameter[]
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
                    }
                );

            return db.count();
        }
        public static List<Entity.ContaBancaria> listByBridge()
        {
            ContaBancariaDAL db = new ContaBancariaDAL();
            // There is no Status filter here, so accounts marked Deletado are also sent through
            // the bridge.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao) + ")";
            db.param = new List<SqlParameter>(
                    new SqlParameter[]
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, null, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
                    }
                );
            db.orderby = SqlOrderBy.ascending(() => db.tbl.Codigo) ?? "";

            // Paging comes from BridgeBLL constants rather than from arguments, and the ordering
            // by Codigo keeps pages stable between calls.
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;

            return fillList(db.listPagination());
        }
        #endregion
    }
}
