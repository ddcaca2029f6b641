/*
 * Keeps the payment lines of a movement: it validates and saves them, ties them into the
 * movement's in-memory Financeiro list, deletes them, queries them with joins or per till session,
 * and builds them from NF-e XML or for a re-instalment. Deletion depends on Login.get.BridgeOn.
 * Without the bridge, rows are deleted from the database. With it, they are saved with the Apagado
 * status. In both cases the in-memory line is marked Apagado. The receipt path adds lines,
 * recomputes the movement's payment-method interest and discount, and saves everything in one
 * DbHelper transaction, restoring from movimentoOriginal on failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Xml;
using DAL;
using DAL.DataRecords;
using DAL.Repositorys;
using DALCore.Databases;
using DALCore.Databases.SqlRecords;
using Entity;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace BLL
{
    /// <summary>
    /// Business rules for the payment lines of a movement (cash, cheque, card, instalments, change
    /// and the others of Movimento_Financeiro.TIPO). Reads leave out deleted lines unless noted.
    /// </summary>
    public class Movimento_FinanceiroBLL
    {
        /// <summary>
        /// Used only by old_save, always with the context of the UnitOfWork passed in.
        /// </summary>
        private static Movimento_FinanceiroRepository linq = new Movimento_FinanceiroRepository();

        /// <summary>
        /// Throws ExceptionFP at the first rule that fails. A zero value passes here; the zero
        /// check lives in save. validarMovimento false lets a line without a movement through,
        /// which delOrApaga relies on when it soft-deletes.
        /// </summary>
        public static void isValid(Movimento_Financeiro o, bool validarMovimento = true)
        {
            if (o.Ide.isEmpty()) throw new ExceptionFP("Ide é obrigatório.");
            if (validarMovimento && o.Movimento__Ide.isEmpty()) throw new ExceptionFP("Movimento do financeiro é obrigatório.");
            if (o.Tipo.isEmpty()) throw new ExceptionFP("Tipo do financeiro é obrigatório.");
            if (o.Valor < 0) throw new ExceptionFP("Valor do financeiro não pode ser negativo.");
        }

        /// <summary>
        /// There is no status filter, so a row already marked Apagado still counts as existing and
        /// leads save to update it rather than insert it.
        /// </summary>
        public static bool valNotExists(Guid ide)
        {
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Ide));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, ide) };
            return db.notExists();
        }

        #region save
        /// <summary>
        /// Inserts or updates the line. validarMovimento asks for the movement it belongs to;
        /// validarValor refuses a live line of zero value.
        /// </summary>
        public static void save(Movimento_Financeiro obj, bool validarMovimento = true, bool validarValor = true)
        {
            // The Ide is filled before isValid runs, so the Ide rule there never fails when called
            // from save.
            obj.Ide = obj.Ide.genGuidIfEmpty();
            if (Login.get.isNotSyncBridge())
            {
                obj.setSaveProperties();
                // Unlike MovimentoTEFBLL.save, a Data_Alteracao that is already set is kept. Only
                // an unset one, at or before Util.Tool.getDefaultDateTime(), becomes now.
                if (obj.Data_Alteracao <= Util.Tool.getDefaultDateTime()) obj.Data_Alteracao = DateTime.Now;
            }
            isValid(obj, validarMovimento);
            // Only a live line must have a value. A zero-value line being marked Apagado still
            // saves, and delOrApaga also passes validarValor false.
            if (validarValor && obj.Valor.isZero() && obj.Status.isNotApagado()) throw new ExceptionFP("Valor do financeiro é obrigatório.");

            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            if (valNotExists(obj.Ide))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// With a null unit of work this simply calls save. Otherwise it writes through the
        /// repository in that unit of work's context. This path neither sets Data_Alteracao nor
        /// applies the zero-value rule.
        /// </summary>
        [Obsolete("Método substituído pelo save(). Necessita refatorar as referências.", false)]
        public static void old_save(Movimento_Financeiro obj, UnitOfWork unitOfWork, bool validarMovimento = true, bool validarValor = true)
        {
            if (unitOfWork == null)
            {
                save(obj, validarMovimento, validarValor);
                return;
            }
            if (obj.Ide.Equals(Guid.Empty)) obj.Ide = Guid.NewGuid();
            if (Login.get.isNotSyncBridge()) obj.setSaveProperties();
            isValid(obj, validarMovimento);

            // Looking the Ide up in the same context decides between Add and Update, and Commit
            // follows at once.
            if (linq.Find(unitOfWork.Context, obj.Ide) == null) linq.Add(obj, unitOfWork.Context);
            else linq.Update(obj, unitOfWork.Context);
            linq.Commit();
        }

        /// <summary>
        /// Ties the line to the movement, puts it in the movement's list (once) and saves it.
        /// </summary>
        public static void saveAndAdd(Movimento_Financeiro row, Movimento movimento)
        {
            addToMovimento(row, movimento);
            save(row);
        }

        /// <summary>
        /// As saveAndAdd; with saveObj false the line only goes into the movement's list.
        /// </summary>
        [Obsolete("Método substituído pelo saveAndAdd(). Necessita refatorar as referências.", false)]
        public static void old_saveAndAdd(Movimento_Financeiro row, Movimento movimento, bool saveObj)
        {
            addToMovimento(row, movimento);
            if (saveObj) save(row);
        }

        /// <summary>
        /// Copies the movement's Ide, branch code and Sequencia onto the line, creates the
        /// movement's list when it is null, and adds the line only if no line with the same Ide is
        /// already there. So calling it twice for one row leaves a single entry.
        /// </summary>
        private static void addToMovimento(Movimento_Financeiro row, Movimento movimento)
        {
            // The Ide has to be set before the duplicate check. Otherwise every new line with an
            // empty Ide would match the first such line and be left out.
            row.Ide = row.Ide.genGuidIfEmpty();
            row.Movimento__Ide = movimento.Ide;
            row.Filial = movimento.Filial.Codigo;
            row.Sequencia = movimento.Sequencia;
            if (movimento.Financeiro == null) movimento.Financeiro = new List<Movimento_Financeiro>();
            if (!movimento.Financeiro.Any(i => i.Ide.Equals(row.Ide))) movimento.Financeiro.Add(row);
        }

        /// <summary>
        /// Copies the bank, agency, account and holder of the first cheque line to the others; with
        /// numeroSequencial the following cheques get the next numbers.
        /// </summary>
        public static void replicarPrimeiraLinhaDemais(List<Movimento_Financeiro> linhas, bool numeroSequencial)
        {
            // An empty list returns at once. A list with one line changes nothing, because the
            // loop starts at the second line.
            Movimento_Financeiro primeira = linhas.FirstOrDefault();
            if (primeira == null) return;
            long numero;
            // Sequential numbering applies only when the first cheque number parses as a long.
            // Otherwise the other lines keep their own numbers.
            bool numerico = long.TryParse(primeira.Cheque_Numero, out numero);
            int n = 0;
            foreach (Movimento_Financeiro item in linhas.Skip(1))
            {
                n++;
                item.Banco = primeira.Banco;
                item.Cheque_Agencia = primeira.Cheque_Agencia;
                item.Cheque_Conta = primeira.Cheque_Conta;
                item.Cheque_Terceiro = primeira.Cheque_Terceiro;
                // n counts from 1 over the following lines. For example, a first number "000123"
                // gives "124" and "125" to the next two lines; leading zeros are not kept.
                if (numeroSequencial && numerico) item.Cheque_Numero = (numero + n).ToString();
            }
        }
        #endregion

        #region del
        /// <summary>
        /// Without the bridge, the row is deleted by Ide. With the bridge, it is saved with the
        /// Apagado status and with the movement and value checks turned off, so it goes through
        /// save like any other change.
        /// </summary>
        private static void delOrApaga(Movimento_Financeiro row)
        {
            if (!Login.get.BridgeOn)
            {
                Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
                db.where = SqlFilter.parenteses(SqlFilter.equalOnlyField(() => db.tbl.Ide));
                db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Ide), SqlDbType.UniqueIdentifier, row.Ide) };
                db.del();
            }
            else
            {
                row.Status = Registro.Status.Apagado.toInt();
                save(row, false, false);
            }
            // Set in both branches, so the caller's object shows the line as deleted whichever
            // path ran.
            row.Status = Registro.Status.Apagado.toInt();
        }

        /// <summary>
        /// Removes the line of the movement (or marks it deleted under the bridge) and marks it
        /// deleted in the movement's list.
        /// </summary>
        public static void delByLinha(Movimento movimento, Guid ide)
        {
            // Needs movimento.Financeiro to be non-null. An Ide that is not in the list does
            // nothing.
            Movimento_Financeiro row = movimento.Financeiro.FirstOrDefault(i => i.Ide.Equals(ide));
            if (row == null) return;
            // The database is touched only for a saved movement whose line exists in the table. A
            // line that was never saved is just marked Apagado in memory.
            if (movimento.Ide.isNotEmpty() && !valNotExists(ide)) delOrApaga(row);
            row.Status = Registro.Status.Apagado.toInt();
        }

        /// <summary>
        /// Removes the line with that number from the list of instalments not yet saved.
        /// </summary>
        public static void delByLinha(List<Movimento_Financeiro> linhas, int linha)
        {
            // Every row carrying that Linha number is handled, so duplicates of a number are all
            // removed.
            foreach (Movimento_Financeiro row in linhas.Where(i => i.Linha.Equals(linha)))
            {
                if (row.Ide.isNotEmpty() && !valNotExists(row.Ide)) delOrApaga(row);
                row.Status = Registro.Status.Apagado.toInt();
            }
        }

        /// <summary>
        /// Rollback undoes only the database work. Status values already changed on the in-memory
        /// objects stay as they are, and the exception is rethrown.
        /// </summary>
        public static void delByIdeOrUpdateStatusTransaction(Movimento movimento, Movimento_Financeiro row)
        {
            try
            {
                DbHelper.get.BeginTransaction();
                delByLinha(movimento, row.Ide);
                DbHelper.get.Commit();
            }
            catch (Exception)
            {
                DbHelper.get.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Removes every active line of the movement.
        /// </summary>
        public static void delByMovimento(Movimento movimento)
        {
            // Each active line goes through delByLinha, so the saved-movement and existing-row
            // checks there apply line by line.
            foreach (Movimento_Financeiro row in movimento.FinanceiroOnlyAtivos)
                delByLinha(movimento, row.Ide);
        }

        public static void delAll(List<Movimento_Financeiro> linhas)
        {
            // Works on a copy of the list. Rows that were never saved are only marked Apagado.
            foreach (Movimento_Financeiro row in linhas.ToList())
            {
                if (row.Ide.isNotEmpty() && !valNotExists(row.Ide)) delOrApaga(row);
                row.Status = Registro.Status.Apagado.toInt();
            }
        }

        /// <summary>
        /// After payment lines are removed, the interest and discount of the payment method that
        /// they brought come off the movement and are shared again over its items.
        /// </summary>
        public static void recalculeJurosDescontoFormaPagamentoMovimento(Movimento movimento, List<Movimento_Financeiro> removidos)
        {
            // When no removed line carried payment-method interest or discount, there is nothing
            // to redistribute and the movement is not saved.
            if (!removidos.Any(i => i != null && (i.FormaPagamentoJuros.isNotZero() || i.FormaPagamentoDesconto.isNotZero()))) return;

            // Totals are summed over the active lines only, so the removed lines must already be
            // marked Apagado. For example, remaining interest of 2.00 and 1.50 gives 3.50.
            movimento.FormaPagamentoTotalJuros = movimento.FinanceiroOnlyAtivos.Sum(i => i.FormaPagamentoJuros);
            movimento.FormaPagamentoTotalDesconto = movimento.FinanceiroOnlyAtivos.Sum(i => i.FormaPagamentoDesconto);
            MovimentoBLL.calcFormaPagamentoJurosItens(movimento);
            MovimentoBLL.calcFormaPagamentoDescontoItens(movimento);
            MovimentoBLL.save(movimento);
        }
        #endregion

        #region list
        /// <summary>
        /// The base query has every join, leaves out Apagado rows and orders by Linha. Callers
        /// append further conditions with " AND ".
        /// </summary>
        private static Movimento_FinanceiroDAL newJoinAll()
        {
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            db.select = db.tbl.selectJoinAll();
            db.join = db.tbl.joinAll();
            db.where = SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()) };
            db.orderby = SqlField.tableAndField(() => db.tbl.Linha);
            return db;
        }

        public static List<Movimento_Financeiro> listByMovimento(Guid movimentoIde) => listByMovimentos(new List<Guid> { movimentoIde }, true);

        /// <summary>
        /// The lines of the movements, with their bank, card issuer, payment method, account and
        /// TEF record. onlyAtivos leaves out deleted lines; tipos, when given, keeps those Tipo codes.
        /// </summary>
        public static List<Movimento_Financeiro> listByMovimentos(List<Guid> movimentoIdes, bool onlyAtivos = true, List<string> tipos = null)
        {
            // An empty list of movements returns an empty result without a query.
            if (!movimentoIdes.Any()) return new List<Movimento_Financeiro>();
            Movimento_FinanceiroDAL db = newJoinAll();
            if (!onlyAtivos)
            {
                // Replacing the status filter with "1 = 1" and dropping its parameter keeps the
                // appended " AND " clauses valid while letting deleted lines through.
                db.where = "1 = 1";
                db.param.Clear();
            }
            // Distinct removes repeated movement Ides before they go into the IN list.
            db.where += " AND " + SqlFilter.parenteses(SqlFilter.inForGuid(() => db.tbl.Movimento__Ide, movimentoIdes.Distinct()));
            if (tipos != null && tipos.Any())
                db.where += " AND " + SqlFilter.parenteses(SqlFilter.inForString(() => db.tbl.Tipo, tipos));
            return db.listJoinOrderBy();
        }

        /// <summary>
        /// The lines of the movement other than change.
        /// </summary>
        public static List<Movimento_Financeiro> listAllSemTroco(Guid movimentoIde, bool onlyAtivos)
        {
            // Change lines are filtered out in memory after the query, not in SQL.
            return listByMovimentos(new List<Guid> { movimentoIde }, onlyAtivos).Where(i => i.isNotTroco()).ToList();
        }

        /// <summary>
        /// Fills the payment lines of the movements with one query.
        /// </summary>
        public static void fillMovimentoFinanceiroInMovimento(List<Movimento> movimentos)
        {
            if (!movimentos.Any()) return;
            // One query for all movements, using only active lines. Each movement then takes its
            // own lines by Movimento__Ide, and a movement without lines gets an empty list, not
            // null.
            List<Movimento_Financeiro> lista = listByMovimentos(movimentos.Select(i => i.Ide).ToList());
            foreach (Movimento movimento in movimentos)
                movimento.Financeiro = lista.Where(i => i.Movimento__Ide.Equals(movimento.Ide)).ToList();
        }

        private static Movimento_FinanceiroDAL newByCaixaMov(List<Guid> idesCaixaMov, bool delivery)
        {
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            // MovimentoDR is set so the filters below can refer to the movement's fields. Callers
            // must add the movement join themselves, since this where refers to it.
            db.tbl.MovimentoDR = new MovimentoDR();
            // Leaves out deleted lines and deleted movements, and keeps the movements of the given
            // till sessions.
            db.where = SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status))
                     + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.MovimentoDR.Status))
                     + " AND " + SqlFilter.parenteses(SqlFilter.inForGuid(() => db.tbl.MovimentoDR.Caixa_MovIde, idesCaixaMov.Distinct()));
            // With delivery, only movements that have a Delivery__Ide are kept.
            if (delivery)
                db.where += " AND " + SqlFilter.parenteses(SqlFilter.isNotNull(() => db.tbl.MovimentoDR.Delivery__Ide));
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt()),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.MovimentoDR.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db;
        }

        /// <summary>
        /// The total received per payment method over the movements of the till sessions (only
        /// delivery movements when delivery is set), change not counted.
        /// </summary>
        public static List<Movimento_Financeiro> listResumoFormasPagamentoByCaixaMov(List<Guid> idesCaixaMov, bool delivery)
        {
            // An empty list of sessions returns an empty result without a query.
            if (!idesCaixaMov.Any()) return new List<Movimento_Financeiro>();
            Movimento_FinanceiroDAL db = newByCaixaMov(idesCaixaMov, delivery);
            // The "TROCO" suffix gives this Tipo parameter its own name, apart from any other Tipo
            // parameter.
            db.where += " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Tipo, null, "TROCO"));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo, null, "TROCO"), SqlDbType.VarChar, Movimento_Financeiro.TIPO.TROCO.toStringDescription()));
            // Each result row carries the summed value of one payment method in Valor, along with
            // that method's Ide, description and type.
            db.select = "SUM(" + SqlField.tableAndField(() => db.tbl.Valor) + ") AS " + SqlField.onlyAlias(() => db.tbl.Valor) + ", "
                      + SqlField.get(() => db.tbl.Forma_PagamentoDR.Ide) + ", " + SqlField.get(() => db.tbl.Forma_PagamentoDR.Descricao) + ", " + SqlField.get(() => db.tbl.Forma_PagamentoDR.Tipo);
            // An inner join, so lines with no matching payment method are not part of the summary.
            db.join = db.tbl.joinMovimento() + " " + SqlJoin.join<int>(SqlJoin.TIPO_JOIN.INNER_JOIN, db.tbl.Forma_PagamentoDR.TABLE_ALIAS, () => db.tbl.Forma_Pagamento__Ide, () => db.tbl.Forma_PagamentoDR.Ide);
            db.groupby = SqlField.tableAndField(() => db.tbl.Forma_PagamentoDR.Ide) + ", " + SqlField.tableAndField(() => db.tbl.Forma_PagamentoDR.Descricao) + ", " + SqlField.tableAndField(() => db.tbl.Forma_PagamentoDR.Tipo);
            db.orderby = SqlField.tableAndField(() => db.tbl.Forma_PagamentoDR.Descricao);
            return db.listResumoFormaPagamentoByCaixaMov();
        }

        /// <summary>
        /// The change given over the movements of the till sessions.
        /// </summary>
        public static decimal getTotalTrocoByCaixaMov(List<Guid> idesCaixaMov)
        {
            // An empty list of sessions gives 0 without a query.
            if (!idesCaixaMov.Any()) return 0m;
            Movimento_FinanceiroDAL db = newByCaixaMov(idesCaixaMov, false);
            db.where += " AND " + SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Tipo));
            db.param.Add(SqlDbParameter.create(SqlFilter.get(() => db.tbl.Tipo), SqlDbType.VarChar, Movimento_Financeiro.TIPO.TROCO.toStringDescription()));
            db.join = db.tbl.joinMovimento();
            // ISNULL turns the NULL sum of no matching lines into 0.
            db.field = "ISNULL(SUM(" + SqlField.tableAndField(() => db.tbl.Valor) + "), 0)";
            return db.execScalarJoin();
        }
        #endregion

        #region validations
        /// <summary>
        /// The expression is read only for its field and parameter name. The query runs on a new
        /// Movimento_FinanceiroDAL and always leaves out Apagado lines.
        /// </summary>
        private static bool existsBy<T>(System.Linq.Expressions.Expression<Func<T>> campo, SqlDbType tipo, object valor)
        {
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            db.where = SqlFilter.parenteses(SqlFilter.equal(campo)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(campo), tipo, valor),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }

        /// <summary>
        /// True when a line of the movement went through TEF.
        /// </summary>
        public static bool valExisteTEF(Movimento movimento)
        {
            // A live in-memory line with a TEF Ide answers true without a query.
            if ((movimento.Financeiro ?? new List<Movimento_Financeiro>()).Any(i => i.Status.isNotApagado() && i.Movimento_TEF__Ide.isNotEmpty())) return true;
            // A movement that was never saved has nothing in the database to check.
            if (movimento.Ide.isEmpty()) return false;
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            // Guid.Empty is treated like NULL, so only a real TEF Ide counts.
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Movimento__Ide)) + " AND " + SqlFilter.parenteses(SqlFilter.isNotNull(() => db.tbl.Movimento_TEF__Ide))
                     + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Movimento_TEF__Ide)) + " AND " + SqlFilter.parenteses(SqlFilter.notEqual(() => db.tbl.Status));
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento__Ide), SqlDbType.UniqueIdentifier, movimento.Ide),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Movimento_TEF__Ide), SqlDbType.UniqueIdentifier, Guid.Empty),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Status), SqlDbType.Int, Registro.Status.Apagado.toInt())
            };
            return db.exists();
        }

        public static bool valExisteFinanceiroByContaBancaria(Guid contaBancariaIde)
        {
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            // The DAL here only provides db.tbl for the field expression; existsBy builds its own.
            return existsBy(() => db.tbl.Conta_Corrente__Ide, SqlDbType.UniqueIdentifier, contaBancariaIde);
        }

        public static bool valExisteMovFinanceiroByContaBancariaCarteira(Guid carteiraIde)
        {
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            return existsBy(() => db.tbl.Conta_Corrente_Carteira__Ide, SqlDbType.UniqueIdentifier, carteiraIde);
        }

        /// <summary>
        /// True when a line uses the card issuer, so it may not be deleted.
        /// </summary>
        public static bool validDeleteByAdministradoraCartao(int codigo)
        {
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            return existsBy(() => db.tbl.AdministradoraCartao__Codigo, SqlDbType.Int, codigo);
        }

        /// <summary>
        /// True when a line uses the payment method; with onlyAtivos, deleted lines don't count.
        /// </summary>
        public static bool verifyFormaPgtoEmUso(Guid formaPagamentoIde, bool onlyAtivos)
        {
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            // With onlyAtivos false, the check below has no status filter, so deleted lines also
            // count as a use.
            if (onlyAtivos) return existsBy(() => db.tbl.Forma_Pagamento__Ide, SqlDbType.UniqueIdentifier, formaPagamentoIde);
            db.where = SqlFilter.parenteses(SqlFilter.equal(() => db.tbl.Forma_Pagamento__Ide));
            db.param = new List<SqlParameter> { SqlDbParameter.create(SqlFilter.get(() => db.tbl.Forma_Pagamento__Ide), SqlDbType.UniqueIdentifier, formaPagamentoIde) };
            return db.exists();
        }
        #endregion

        #region calc
        /// <summary>
        /// What is still missing (positive) or the change to give back (negative) when the cash
        /// typed is set against the amount left to pay. Only cash gives change.
        /// </summary>
        public static decimal calcValorTrocoAoDigitar(decimal valorRestante, decimal valorDigitado, FormaPagamento formaPagamento, FormaPagamentoParcela parcela)
        {
            // For any method other than cash, the amount typed is ignored and the amount left is
            // returned rounded to 2 places.
            if (formaPagamento == null || !formaPagamento.isDinheiro()) return valorRestante.getRound(2);
            // For example, with 50.00 left, typing 70.00 in cash gives -20.00 (change to give
            // back), and typing 30.00 gives 20.00 still missing.
            return (valorRestante - valorDigitado).getRound(2);
        }
        #endregion

        #region recebimento
        /// <summary>
        /// Adds the payment lines built for the chosen payment method (and those of the down
        /// payment) to the movement and saves them with the movement's interest and discount, in
        /// one transaction. On failure the movement goes back to movimentoOriginal.
        /// </summary>
        public static void addMovimentoFinanceiroToMovimentoAndEfetivar(Movimento movimento, Movimento movimentoOriginal, List<Movimento_Financeiro> listParaEfetivar,
            List<Movimento_Financeiro> listAdicionar, List<Movimento_Financeiro> listAdicionarEntrada, FormaPagamento formaPagamento, FormaPagamentoParcela parcela,
            FormaPagamento formaPagamentoEntrada, FormaPagamentoParcela parcelaEntrada, string cartaoNumero, DateTime contaBancariaData, decimal valorRecebidoDinheiro)
        {
            // Checked before the transaction opens, so nothing is started when no payment method
            // was chosen.
            if (listAdicionar == null || !listAdicionar.Any())
                throw new ExceptionFP("Selecione uma forma de pagamento.");
            try
            {
                DbHelper.get.BeginTransaction();
                // The movement needs its Ide before addToMovimento copies it onto the lines.
                movimento.Ide = movimento.Ide.genGuidIfEmpty();
                // Down-payment lines that are null or have no positive value are skipped.
                foreach (Movimento_Financeiro row in (listAdicionarEntrada ?? new List<Movimento_Financeiro>()).Where(i => i != null && i.Valor.isGreaterThanZero()))
                {
                    if (formaPagamentoEntrada != null && formaPagamentoEntrada.Ide.isNotEmpty()) row.Forma_Pagamento = formaPagamentoEntrada;
                    if (parcelaEntrada != null && parcelaEntrada.Ide.isNotEmpty()) row.FormaPagamentoParcela__Ide = parcelaEntrada.Ide;
                    saveAndAdd(row, movimento);
                }
                foreach (Movimento_Financeiro row in listAdicionar)
                {
                    if (formaPagamento != null && formaPagamento.Ide.isNotEmpty()) row.Forma_Pagamento = formaPagamento;
                    if (parcela != null && parcela.Ide.isNotEmpty()) row.FormaPagamentoParcela__Ide = parcela.Ide;
                    if (row.isCartao() && cartaoNumero.isNotEmpty()) row.Cartao_Numero = cartaoNumero;
                    if (row.isContaBancaria() && contaBancariaData.isNotDefaultDate()) row.Vencimento = contaBancariaData;
                    // A live line of zero value makes save throw, which rolls back the whole
                    // receipt.
                    saveAndAdd(row, movimento);
                }
                // Set after the lines are saved, on the payment-method object that the lines now
                // reference.
                if (formaPagamento != null && formaPagamento.isDinheiro() && valorRecebidoDinheiro.isGreaterThanZero())
                    formaPagamento.ValorRecebidoDinheiro = valorRecebidoDinheiro;

                // The totals cover every active line of the movement, including lines that were
                // there before this call.
                movimento.FormaPagamentoTotalJuros = movimento.FinanceiroOnlyAtivos.Sum(i => i.FormaPagamentoJuros);
                movimento.FormaPagamentoTotalDesconto = movimento.FinanceiroOnlyAtivos.Sum(i => i.FormaPagamentoDesconto);
                MovimentoBLL.calcFormaPagamentoJurosItens(movimento);
                MovimentoBLL.calcFormaPagamentoDescontoItens(movimento);
                MovimentoBLL.save(movimento);
                // Commit comes after MovimentoBLL.save, so the movement and its lines are
                // committed together.
                DbHelper.get.Commit();
            }
            catch
            {
                DbHelper.get.Rollback();
                // Runs after the rollback, so lines inserted in this transaction no longer exist.
                // delAll then only marks them Apagado in memory. listParaEfetivar, not
                // listAdicionar, is what gets reverted.
                revertFinanceiroAdicionado(movimento, movimentoOriginal, listParaEfetivar);
                throw;
            }
        }

        /// <summary>
        /// Undoes addMovimentoFinanceiroToMovimentoAndEfetivar: the lines added are removed from
        /// the database and the movement takes back the payment lines and totals of
        /// movimentoOriginal.
        /// </summary>
        public static void revertFinanceiroAdicionado(Movimento movimento, Movimento movimentoOriginal, List<Movimento_Financeiro> adicionados)
        {
            // Lines whose Ide was already in movimentoOriginal are kept; every other line given in
            // adicionados is deleted.
            var originais = new HashSet<Guid>((movimentoOriginal?.Financeiro ?? new List<Movimento_Financeiro>()).Select(i => i.Ide));
            var removidos = (adicionados ?? new List<Movimento_Financeiro>()).Where(i => i != null && !originais.Contains(i.Ide)).ToList();
            delAll(removidos.Where(i => i.Ide.isNotEmpty()).ToList());
            // With no original movement, only the deletion is done.
            if (movimentoOriginal == null) return;
            // The movement takes the very lists of movimentoOriginal and then recomputes its
            // totals from them.
            movimento.Financeiro = movimentoOriginal.Financeiro ?? new List<Movimento_Financeiro>();
            movimento.FormaPagamentoTotalJuros = movimentoOriginal.FormaPagamentoTotalJuros;
            movimento.FormaPagamentoTotalDesconto = movimentoOriginal.FormaPagamentoTotalDesconto;
            movimento.Produtos = movimentoOriginal.Produtos;
            movimento.calcTotais();
        }

        /// <summary>
        /// The instalment for what is left unpaid of the selected bills in the quick booklet: one
        /// PARCELAMENTO line due Reparcelar_Dias from today, or none when everything is paid.
        /// </summary>
        public static List<Movimento_Financeiro> getReparcelamento(Entity.Configs.Recebiveis_CarneRapido_Config config, decimal valorSelecionado, decimal valorRecebido)
        {
            // For example, 300.00 selected and 250.00 received leaves 50.00, which becomes one
            // line.
            decimal restante = (valorSelecionado - valorRecebido).getRound(2);
            // When nothing is left, or more than enough was received, an empty list comes back
            // even if re-instalment is not allowed.
            if (restante <= 0) return new List<Movimento_Financeiro>();
            if (config.Nao_Permite_Reparcelar)
                throw new ExceptionFP("Não é permitido reparcelar. Informe o valor total das contas selecionadas.");
            return new List<Movimento_Financeiro>
            {
                new Movimento_Financeiro
                {
                    Ide = Guid.NewGuid(),
                    Tipo = Movimento_Financeiro.TIPO.PARCELAMENTO.toStringDescription(),
                    Valor = restante,
                    Vencimento = DateTime.Now.Date.AddDays(config.Reparcelar_Dias),
                    Linha = 1
                }
            };
        }
        #endregion

        #region xml
        /// <summary>
        /// The payment lines of an NF-e: its instalments (dup) as PARCELAMENTO lines due on dVenc;
        /// without instalments, each detPag by its tPag (01 cash, 02 cheque, 03/04 card, 05 store
        /// credit, others OUTRO).
        /// </summary>
        public static List<Movimento_Financeiro> XMLToMov_Financeiro(XmlDocument doc)
        {
            List<Movimento_Financeiro> lista = new List<Movimento_Financeiro>();
            XmlNodeList dups = doc.GetElementsByTagName("dup");
            int linha = 0;
            // Instalments take priority, and detPag is read only when the document has no dup at
            // all.
            if (dups.Count > 0)
            {
                foreach (XmlNode dup in dups)
                {
                    linha++;
                    DateTime vencimento;
                    lista.Add(new Movimento_Financeiro
                    {
                        Tipo = Movimento_Financeiro.TIPO.PARCELAMENTO.toStringDescription(),
                        Linha = linha,
                        Total_Linhas = dups.Count,
                        Parcelamento_Numero = textOf(dup, "nDup"),
                        Vencimento = DateTime.TryParse(textOf(dup, "dVenc"), CultureInfo.InvariantCulture, DateTimeStyles.None, out vencimento) ? vencimento : DateTime.Now.Date,
                        Valor = decimalOf(dup, "vDup")
                    });
                }
                return lista;
            }

            XmlNodeList pags = doc.GetElementsByTagName("detPag");
            foreach (XmlNode pag in pags)
            {
                linha++;
                string tPag = textOf(pag, "tPag");
                // The tPag codes map as listed in the summary; any other code becomes OUTRO.
                Movimento_Financeiro.TIPO tipo = tPag == "01" ? Movimento_Financeiro.TIPO.DINHEIRO
                                               : tPag == "02" ? Movimento_Financeiro.TIPO.CHEQUE
                                               : tPag == "03" || tPag == "04" ? Movimento_Financeiro.TIPO.CARTAO
                                               : tPag == "05" ? Movimento_Financeiro.TIPO.CREDITO_CLIENTE
                                               : Movimento_Financeiro.TIPO.OUTRO;
                lista.Add(new Movimento_Financeiro
                {
                    Tipo = tipo.toStringDescription(),
                    Linha = linha,
                    Total_Linhas = pags.Count,
                    Vencimento = DateTime.Now.Date,
                    Valor = decimalOf(pag, "vPag")
                });
            }
            return lista;
        }

        /// <summary>
        /// Searches only the direct children and returns the first one whose LocalName matches, so
        /// a namespace prefix does not matter. Returns an empty string when there is none.
        /// </summary>
        private static string textOf(XmlNode node, string tag)
        {
            foreach (XmlNode child in node.ChildNodes)
                if (child.LocalName.Equals(tag)) return child.InnerText;
            return string.Empty;
        }

        private static decimal decimalOf(XmlNode node, string tag)
        {
            decimal valor;
            // Invariant culture reads "10.50" as ten and a half whatever the machine's culture is.
            // Text that is missing or can't be parsed gives 0.
            return decimal.TryParse(textOf(node, tag), NumberStyles.Any, CultureInfo.InvariantCulture, out valor) ? valor : 0m;
        }
        #endregion

        #region bridge
        public static int countMovimentoFinanceiro()
        {
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            // This is the same Data_Alteracao window as listByBridge, so the count matches the
            // rows it will page out.
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN"));
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            return db.count();
        }

        public static List<Movimento_Financeiro> listByBridge()
        {
            Movimento_FinanceiroDAL db = new Movimento_FinanceiroDAL();
            db.where = SqlFilter.parenteses(SqlFilter.between(() => db.tbl.Data_Alteracao, null, "IN", "FN"));
            db.param = new List<SqlParameter>
            {
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "IN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlDbParameter.create(SqlFilter.get(() => db.tbl.Data_Alteracao, "FN"), SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };
            // Pages are ordered by Data_Alteracao, using BridgeBLL's skip and take.
            db.orderby = SqlField.onlyField(() => db.tbl.Data_Alteracao);
            db.skip = BridgeBLL.SKIP;
            db.take = BridgeBLL.TAKE;
            return db.listPagination();
        }
        #endregion
    }
}
