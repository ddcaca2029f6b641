/*
 * Manages currency exchange rates (MoedaCotacao). It validates them, inserts or updates them by
 * Ide, saves and deletes them inside transactions, reads and searches them, lists and counts them
 * for the bridge date range, and refreshes them from an external rate provider. updateCotacoes
 * loads every currency and stored rate once, then calls fillCurrencyExchanges for each currency.
 * That method pairs the currency with every other one and calls updateCurrencyExchange, which
 * fetches the rate (retrying while it is zero) and goes through save. save assigns an Ide,
 * validates, stamps DataAlteracao and chooses insert or update. Lookups by key and the paginated
 * search skip records whose Status is Excluido.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using DAL.DataRecords;
using DAL;
using Entity;
using Util.Extensions;
using ConstantManager;
using Util.Exceptions;
using ApiStock.Providers;
using ApiStock.Responses;
using ApiStock;
using Status = Util.Enumerators.Registro.Status;

namespace BLL
{
    public class MoedaCotacaoBLL
    {
        #region Metodos
        /// <summary>
        /// Checks run in order and stop at the first failure by throwing ExceptionFP: empty source
        /// code, empty target code, default Data, then zero Rate; nothing is returned, so callers
        /// depend on the exception.
        /// </summary>
        public static void isValid(MoedaCotacao obj)
        {
            if (obj.MoedaFrom__Code.isEmpty())
            {
                throw new ExceptionFP("Selecione uma moeda válida para cotação.");
            }

            if (obj.MoedaTo__Code.isEmpty())
            {
                throw new ExceptionFP("Selecione uma moeda válida para cotação.");
            }

            if (obj.Data.isDefaultDate())
            {
                throw new ExceptionFP("A data da cotação deve ser atual.");
            }

            if (obj.Rate.isZero())
            {
                throw new ExceptionFP("O valor da cotação deve ser maior que zero.");
            }
        }

        /// <summary>
        /// Matches on Ide alone with no Status filter, so a record already marked Excluido still
        /// counts as existing and is updated rather than inserted again.
        /// </summary>
        public static bool valNotExists(MoedaCotacao obj)
        {
            MoedaCotacaoDAL db = new MoedaCotacaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };
            return db.notExists();
        }

        public static void save(MoedaCotacao obj)
        {
            // The Ide must be filled before valNotExists runs; a new object gets a fresh Guid
            // here, finds no row and is inserted.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            isValid(obj);

            // For a sync-bridge login DataAlteracao keeps the value the object already carries;
            // listAllBridge and countCotacao select by DataAlteracao, so this stamp decides which
            // sync range a record falls in.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = DateTime.Now;

            MoedaCotacaoDAL db = new MoedaCotacaoDAL();
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        public static void saveTransaction(MoedaCotacao obj)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                // The permission check and the log entry run only for non-bridge logins, and
                // inside the transaction, so an exception from them or from save is rolled back
                // and rethrown.
                if (!Login.get.IsSyncBridge)
                {
                    CommonBLL.valPermissao(Tela.MoedaCotacao, Tipo.Gravar);
                    LogBLL.save(Tipo.Gravar, Tela.MoedaCotacao.logGravou(obj.Ide.ToString()), Tela.MoedaCotacao);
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

        public static void del(Guid pk)
        {
            try
            {
                // The permission check runs before the transaction begins, and the log entry is
                // written inside it, so the log is rolled back with the delete if a later step
                // fails.
                CommonBLL.valPermissao(Tela.MoedaCotacao, Tipo.Apagar);
                DbHelper.get.BeginTransaction();

                LogBLL.save(Tipo.Apagar, Tela.MoedaCotacao.logApagou(pk.ToString()), Tela.MoedaCotacao);

                // Without BridgeOn the row is physically deleted. With it, the record is reloaded,
                // marked Excluido and saved, so it stays in the table and, through save, gets a
                // new DataAlteracao unless the login is a sync bridge.
                if (!Login.get.BridgeOn)
                {
                    MoedaCotacaoDAL db = new MoedaCotacaoDAL();
                    db.where = "(" + SqlFilter.equalOnlyField(() => db.tbl.Ide) + ")";
                    db.param = new List<System.Data.SqlClient.SqlParameter>
                    {
                        SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk)
                    };
                    db.del();
                }
                else
                {
                    MoedaCotacao mdOld = get(pk);
                    mdOld.Status = Status.Excluido.toInt();
                    save(mdOld);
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
            // Runs without a permission check, log entry or transaction.
            new MoedaCotacaoDAL().delAll();
        }

        public static MoedaCotacao get(Guid pk)
        {
            MoedaCotacaoDAL db = new MoedaCotacaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.Ide) + ") AND\r\n" +
                          "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status), System.Data.SqlDbType.Int, Status.Excluido.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// The WHERE clause lists the target code before the source, while the method takes the
        /// source first; each value is tied to its column through SqlFilter.get, not by position.
        /// </summary>
        public static MoedaCotacao get(string moedaFrom__Code, string moedaTo__Code, DateTime data)
        {
            MoedaCotacaoDAL db = new MoedaCotacaoDAL();
            db.where = "(" + SqlFilter.equal(() => db.tbl.MoedaTo__Code) + ") AND\r\n" +
                          "(" + SqlFilter.equal(() => db.tbl.MoedaFrom__Code) + ") AND\r\n" +
                          "(" + SqlFilter.equalOnlyDate(() => db.tbl.Data) + ") AND\r\n" +
                          "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MoedaTo__Code), System.Data.SqlDbType.VarChar, moedaTo__Code),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MoedaFrom__Code), System.Data.SqlDbType.VarChar, moedaFrom__Code),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data), System.Data.SqlDbType.DateTime, data),
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status), System.Data.SqlDbType.Int, Status.Excluido.toInt())
            };
            return db.get();
        }

        /// <summary>
        /// Excluido rows are always filtered out, and an empty order_by falls back to ascending
        /// Data. A search starting with "*" switches to likeAll mode: "*us*br" becomes ["US", "BR"]
        /// and is matched against either code column. Any other text becomes a prefix match, for
        /// example "EU" gives "EU%". skip and take go to listPagination.
        /// </summary>
        public static List<MoedaCotacao> list(string search_criteria, string order_by, int skip, int take)
        {
            MoedaCotacaoDAL db = new MoedaCotacaoDAL();
            db.where = "(" + SqlFilter.notEqual(() => db.tbl.Status) + ")";
            db.orderby = order_by.isEmpty() ? SqlOrderBy.ascending(() => db.tbl.Data) ?? "" : order_by;      //padrão de order_by caso venha vazio
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(()=>db.tbl.Status), System.Data.SqlDbType.Int, Status.Excluido.toInt())
            };

            if (search_criteria.isNotEmpty())
            {
                if (search_criteria.Substring(0, 1).Equals("*"))
                {
                    // The text is uppercased and the leading star removed before splitting on "*",
                    // so every piece after the first star is a separate term.
                    List<string> search_like_all_criteria = search_criteria.ToUpper().Substring(1).Split('*').ToList();
                    db.where += " AND ((" + SqlFilter.likeAll(() => db.tbl.MoedaTo__Code, search_like_all_criteria, true) + ")\r\n" +
                                    "OR (" + SqlFilter.likeAll(() => db.tbl.MoedaFrom__Code, search_like_all_criteria) + "))\r\n";
                }
                else
                {
                    db.where += " AND ((" + SqlFilter.like(() => db.tbl.MoedaTo__Code) + ")\r\n" +
                                    "OR (" + SqlFilter.like(() => db.tbl.MoedaFrom__Code) + "))\r\n";
                    // The same "%"-suffixed value is bound for both code columns, so a record
                    // matches when either its source or its target code starts with the text.
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MoedaTo__Code), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                    db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.MoedaFrom__Code), System.Data.SqlDbType.VarChar, search_criteria + "%"));
                }
            }
            db.skip = skip;
            db.take = take;
            return db.listPagination();
        }

        public static List<MoedaCotacao> listAll()
        {
            // Sets no filter here, so rates marked Excluido are not screened out at this level;
            // updateCotacoes feeds this list to fillCurrencyExchanges.
            return new MoedaCotacaoDAL().listAll();
        }

        public static List<MoedaCotacao> listAllBridge()
        {
            MoedaCotacaoDAL db = new MoedaCotacaoDAL();
            // Selects records whose DataAlteracao lies between BridgeBLL.DateRangeToSync.StartDate
            // and EndDate, bound as the "IN" and "FN" parameters. There is no Status filter, so
            // soft-deleted rates are included.
            db.where = "(" + SqlFilter.betweenOnlyDate(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.list();
        }

        public static int countCotacao()
        {
            MoedaCotacaoDAL db = new MoedaCotacaoDAL();
            // Uses SqlFilter.between rather than the betweenOnlyDate used by listAllBridge, so the
            // count and the list build their date filters differently.
            db.where = "(" + SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN") + ")";
            db.param = new List<System.Data.SqlClient.SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        /// <summary>
        /// Both lists are loaded once and shared across every currency, so pair lookups run in
        /// memory. n currencies give n×(n−1) pairs; for example, 3 currencies give 6 pairs, each
        /// with at least one provider call.
        /// </summary>
        public static void updateCotacoes()
        {
            List<Moeda> lc = new List<Moeda>();
            List<MoedaCotacao> le = new List<MoedaCotacao>();

            lc = MoedaBLL.listAll();
            le = MoedaCotacaoBLL.listAll();

            foreach (Moeda c in lc)
            {
                fillCurrencyExchanges(c, lc, le);
            }
        }

        public static void fillCurrencyExchanges(Moeda from, List<Moeda> lcu, List<MoedaCotacao> lce)
        {
            // Clears from.MoedaCotacao and rebuilds it with one entry for every other currency,
            // compared by Currency__Code. A stored rate is reused when one exists; otherwise a new
            // object carries only the two codes and a default Data.
            from.MoedaCotacao.Clear();

            var fromTo = lcu.Where(i => !i.Currency__Code.Equals(from.Currency__Code)).ToList();

            var oExRate = new MoedaCotacao();

            foreach (var obj in fromTo)
            {
                oExRate = lce.FirstOrDefault(i => i.MoedaFrom__Code.Equals(from.Currency__Code) && i.MoedaTo__Code.Equals(obj.Currency__Code));
                if (oExRate == null)
                {
                    oExRate = new MoedaCotacao();
                    oExRate.MoedaFrom__Code = from.Currency__Code;
                    oExRate.MoedaTo__Code = obj.Currency__Code;
                }
                // A new object's default Data passes this test, as does any stored rate dated
                // today or earlier, so the fetch is skipped only for a rate dated in the future.
                if (oExRate.Data.Date <= DateTime.Now.Date)
                    updateCurrencyExchange(oExRate);
                // The entry is added whether or not the fetch produced a rate.
                from.MoedaCotacao.Add(oExRate);
            }
        }

        public static void updateCurrencyExchange(MoedaCotacao currencyEx)
        {
            // Makes at most 5 provider calls and sleeps 1 second after each zero rate, including
            // the fifth, so the worst case is 5 calls and 5 seconds of waiting.
            int tries = 0;
            CurrencyExchangeProvider exRateProvider = new CurrencyExchangeProvider();
            CurrencyExchangeRateResponse result = new CurrencyExchangeRateResponse();
            do
            {
                result = exRateProvider.getCurrencyExchangeRate(new CurrencyExchangeRateRequest() { FromCurrency = currencyEx.MoedaFrom__Code, ToCurrency = currencyEx.MoedaTo__Code });
                tries++;
                if (result.CurrencyExRate.Rate.isZero())
                    Thread.Sleep(1000);
            } while (result.CurrencyExRate.Rate.isZero() && tries < 5);

            // The provider's date and rate are copied even when the rate is still zero after the
            // retries.
            currencyEx.Data = result.CurrencyExRate.Date;
            currencyEx.Rate = result.CurrencyExRate.Rate;

            // The save runs when either the date or the rate is set. save calls isValid, so an
            // answer with only one of them throws, and the exception reaches fillCurrencyExchanges
            // and updateCotacoes; no transaction wraps this save.
            if (!currencyEx.Data.isDefaultDate() || currencyEx.Rate.isNotZero())
                save(currencyEx);
        }



        #endregion
    }
}
