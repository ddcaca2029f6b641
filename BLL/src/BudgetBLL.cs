/*
 * Manages monthly budget amounts per chart-of-account entry and compares them with settled
 * financial entries. listBudget is the main read path: createBudgetPlano loads the active accounts
 * for the configured top-level groups and wraps each one, calcValorContasByPlano sums the settled
 * amounts per month and account, and listBudgetValor loads the stored budgets for the same date
 * range. Each wrapper then gets those figures, and a fresh Budget is used wherever none is stored.
 * Saving normalizes the month to day 1, validates, stamps the change time and inserts or updates
 * by Ide. The bridge helpers filter on DataAlteracao inside BridgeBLL.DateRangeToSync, and several
 * queries depend on the logged-in branch from Login.get.
 */
using DAL;
using DALCore.Databases;
using Entity;
using Entity.Configs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;
using static Entity.Financeiro_Conta;
using SqlRecords = DALCore.Databases.SqlRecords;

namespace BLL
{
    public class BudgetBLL
    {
        /// <summary>
        /// Checks run in order and the first failure throws ExceptionFP, so an empty Ide is
        /// reported before a bad date or a negative ValorBase.
        /// </summary>
        public static void isValid(Budget obj)
        {
            if (obj.Ide.isEmpty())
                throw new ExceptionFP("Ide é obrigatório.");
            if (obj.MesBase.isDefaultDate())
                throw new ExceptionFP("Insira uma data válida.");
            if (obj.ValorBase.isLessThanZero())
                throw new ExceptionFP("Este valor não pode ser negativo");
        }

        public static void save(Budget obj)
        {
            // Moves MesBase to day 1 of its own month, so day 17 of month 3 becomes day 1 of month
            // 3. listBudgetValor's range and the month matching rely on every stored budget
            // sharing one date per month. A default DateTime is already day 1, so this leaves it
            // unchanged and isValid still sees it.
            if (!obj.MesBase.Day.Equals(1))
                obj.MesBase = new System.DateTime(obj.MesBase.Year, obj.MesBase.Month, 1);

            isValid(obj);

            // During a sync the incoming DataAlteracao is kept rather than overwritten.
            // listAllBridge and countBudget select rows by this column.
            if (!Login.get.IsSyncBridge)
                obj.DataAlteracao = System.DateTime.Now;

            BudgetDAL db = new BudgetDAL();

            // The existence check is a separate query, so each save costs two database round
            // trips.
            if (valNotExists(obj))
                db.insert(obj);
            else
                db.update(obj);
        }

        /// <summary>
        /// Returns true when no row has obj.Ide. Unlike get, this does not exclude Status EXCLUIDO,
        /// so a row marked as deleted still counts as existing and is updated rather than inserted
        /// again.
        /// </summary>
        public static bool valNotExists(Budget obj)
        {
            BudgetDAL db = new BudgetDAL();
            db.where =
                    $"({SqlRecords.SqlFilter.equal(() => db.tbl.Ide)})";

            db.param = new List<SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, obj.Ide)
            };

            return db.notExists();
        }

        /// <summary>
        /// Looks up one budget by Ide, skipping rows whose Status is EXCLUIDO.
        /// </summary>
        public static Budget get(System.Guid pk)
        {
            BudgetDAL db = new BudgetDAL();

            db.where =
                       $"({SqlRecords.SqlFilter.equal(() => db.tbl.Ide)})" +
                       $" AND ({SqlRecords.SqlFilter.notEqual(() => db.tbl.Status)})";

            db.param = new List<SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Ide), System.Data.SqlDbType.UniqueIdentifier, pk),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt())
            };

            return db.get();
        }

        public static List<Budget> listAllBridge()
        {
            BudgetDAL db = new BudgetDAL();

            // The "IN" and "FN" suffixes give the start and end parameters distinct names on the
            // same column; the same suffixes must be used in the parameter list below.
            db.where =
                $"({SqlRecords.SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN")})";
            db.param = new List<SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };

            return db.list();
        }

        private static List<Budget> listBudgetValor(List<PlanoConta1> lp, System.DateTime dateAnterior, System.DateTime dateAtual)
        {
            // With no accounts there is nothing to match, so the query is skipped and an empty
            // list is returned.
            if (!lp.Any())
                return new List<Budget>();

            BudgetDAL db = new BudgetDAL();
            // Because saved MesBase values are day 1, a range from the start of the earlier month
            // to the end of the current month covers both months' budgets, restricted to the given
            // account codes.
            db.where =
                $"({SqlRecords.SqlFilter.betweenOnlyDate(() => db.tbl.MesBase, null, "IN", "FN")}) AND \r\n                          " +
                $"({SqlRecords.SqlFilter.inForInt(() => db.tbl.PlanoConta__Codigo, lp.Select(i => i.Codigo).ToList(), null)})";

            db.param = new List<SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.MesBase, "IN"), System.Data.SqlDbType.DateTime, dateAnterior),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.MesBase, "FN"), System.Data.SqlDbType.DateTime, dateAtual)
            };

            return db.list();
        }

        public static List<BudgetWrapper> listBudget(System.DateTime mesBudget, BudgetConfig budgetConfig)
        {
            // dateAtual is the last day of the chosen month. dateAnterior is the first day of the
            // previous month when NumeroMeses is 2, and otherwise the first day of the same month.
            // With NumeroMeses 1, the "Anterior" fields therefore refer to the current month.
            var dateAtual = mesBudget.endOfMonth();
            var dateAnterior = budgetConfig.NumeroMeses.Equals(2) ? mesBudget.AddMonths(-1).startOfMonth() : mesBudget.startOfMonth();

            List<BudgetWrapper> lbw = createBudgetPlano(budgetConfig);
            List<PlanoConta1> lpc = lbw.Select(i => i.PlanoConta).ToList();
            List<Financeiro_Conta> lfc = calcValorContasByPlano(lpc, dateAnterior, dateAtual);
            List<Budget> lo = listBudgetValor(lpc, dateAnterior, dateAtual);

            foreach (BudgetWrapper obj in lbw)
            {
                // Accounts with no settled entries for the month get 0 rather than null.
                obj.AtualCalculado = lfc.FirstOrDefault(i => i.isSamePlanoAndData(obj.PlanoConta, dateAtual))?.Valor_Quitado ?? 0;
                obj.AnteriorCalculado = lfc.FirstOrDefault(i => i.isSamePlanoAndData(obj.PlanoConta, dateAnterior))?.Valor_Quitado ?? 0;


                // Missing budgets become new Budget objects for the account and date. These
                // objects are not persisted here; save later moves their end-of-month date to day
                // 1.
                obj.BudgetAtual = lo.FirstOrDefault(i => i.isSamePlanoAndData(obj.PlanoConta, dateAtual)) ?? new Budget(obj.PlanoConta, dateAtual);
                obj.BudgetAnterior = lo.FirstOrDefault(i => i.isSamePlanoAndData(obj.PlanoConta, dateAnterior)) ?? new Budget(obj.PlanoConta, dateAnterior);
                // Only revenue wrappers have Show set from the config; other wrappers keep
                // whatever the wrapper constructor set.
                if (obj.IsReceita())
                    obj.Show = budgetConfig.VerReceita;
            }

            return lbw;
        }

        public static List<BudgetWrapper> createBudgetPlano(BudgetConfig budgetConfig)
        {
            List<BudgetWrapper> lb = new List<BudgetWrapper>();

            var lp = listByPlano2(budgetConfig);
            lb.AddRange(lp.Select(i => new BudgetWrapper(i, budgetConfig)));

            // Sorting by the PlanoConta2 name needs the parent object loaded, which the join in
            // listByPlano2 provides.
            return lb
                .OrderBy(i => i.PlanoConta.PlanoConta2.Nome)
                .ThenBy(i => i.PlanoConta.Nome).ToList();
        }

        public static List<PlanoConta1> listByPlano2(BudgetConfig budgetConfig)
        {
            PlanoContaDAL db = new PlanoContaDAL();
            // Selects fields from all three account levels so listJoin can fill PlanoConta2 and
            // PlanoConta3 on each PlanoConta1.
            db.select =
                $"{db.tbl.allFields()}, \r\n                           " +
                $"{db.tbl.PlanoConta2DR.allFields()},\r\n                           " +
                $"{db.tbl.PlanoConta2DR.PlanoConta3DR.allFields()}";
            // Inner joins drop any account whose parent rows are missing.
            db.join =
                $"{SqlRecords.SqlJoin.join(SqlRecords.SqlJoin.TIPO_JOIN.INNER, db.tbl.PlanoConta2DR.TABLE_ALIAS, () => db.tbl.PlanoConta2__Codigo, () => db.tbl.PlanoConta2DR.Codigo, db.tbl.TABLE_ALIAS)}" +
                $"\r\n                         {SqlRecords.SqlJoin.join(SqlRecords.SqlJoin.TIPO_JOIN.INNER, db.tbl.PlanoConta2DR.PlanoConta3DR.TABLE_ALIAS, () => db.tbl.PlanoConta2DR.PlanoConta3__Codigo, () => db.tbl.PlanoConta2DR.PlanoConta3DR.Codigo, "")}";

            // Keeps accounts whose top-level code is in the config list, that are not inactive and
            // whose Status is not EXCLUIDO.
            db.where =
                        $"({SqlRecords.SqlFilter.inForInt(() => db.tbl.PlanoConta2DR.PlanoConta3DR.Codigo, budgetConfig.listCodigoPlano3())}) AND \r\n                          " +
                        $"({SqlRecords.SqlFilter.equal(() => db.tbl.Inativo)}) AND\r\n                          " +
                        $"({SqlRecords.SqlFilter.notEqual(() => db.tbl.Status)})";
            db.param = new List<SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Inativo), System.Data.SqlDbType.Bit, false)
            };

            return db.listJoin();
        }

        /// <summary>
        /// Counts rows with the same DataAlteracao range filter as listAllBridge.
        /// </summary>
        public static int countBudget()
        {
            BudgetDAL db = new BudgetDAL();

            db.where =
                $"({SqlRecords.SqlFilter.between(() => db.tbl.DataAlteracao, null, "IN", "FN")})";
            db.param = new List<SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.DataAlteracao, "IN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.StartDate),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.DataAlteracao, "FN"), System.Data.SqlDbType.DateTime, BridgeBLL.DateRangeToSync.EndDate)
            };

            return db.count();
        }

        /// <summary>
        /// Sums Valor_Quitado of settled entries for the logged-in branch, grouped by year-month
        /// and account. There is one result row per account per month that has entries, and each
        /// row carries its month as a date.
        /// </summary>
        public static List<Financeiro_Conta> calcValorContasByPlano(List<PlanoConta1> loPlanoConta, System.DateTime dateAnterior, System.DateTime dateAtual)
        {
            Financeiro_ContaDAL db = new Financeiro_ContaDAL();
            // Builds a year-month-1 string and casts it to DATE, so a settlement on day 20 of
            // month 3 is returned as day 1 of month 3. This lets the totals match the budgets'
            // day-1 dates.
            db.select =
                $"CAST(CAST(YEAR({SqlRecords.SqlField.tableAndField(() => db.tbl.Quitacao)}) AS VARCHAR(4)) + '-' + CAST(MONTH({SqlRecords.SqlField.tableAndField(() => db.tbl.Quitacao)}) AS VARCHAR(2)) + '-1' AS DATE) AS {SqlRecords.SqlField.asTableAndField(() => db.tbl.Quitacao)},\r\n                          " +
                $"{SqlRecords.SqlField.get(() => db.tbl.Plano_Conta__Codigo)}, \r\n                          " +
                $"{SqlRecords.SqlFunction.getSum(() => db.tbl.Valor_Quitado, () => db.tbl.Valor_Quitado, null, "", true, "", true)}";
            // Only entries that are not EXCLUIDO, belong to the current branch, have Situacao
            // QUITADO and were settled inside the date range count.
            db.where =
                $"({SqlRecords.SqlFilter.notEqual(() => db.tbl.Status)}) AND \r\n                          " +
                $"({SqlRecords.SqlFilter.equal(() => db.tbl.Filial__Codigo)}) AND \r\n                          " +
                $"({SqlRecords.SqlFilter.equal(() => db.tbl.Situacao)}) AND \r\n                          " +
                $"({SqlRecords.SqlFilter.betweenOnlyDate(() => db.tbl.Quitacao, null, "IN", "FN")}) AND\r\n                          " +
                $"({SqlRecords.SqlFilter.inForInt(() => db.tbl.Plano_Conta__Codigo, loPlanoConta.Select(i => i.Codigo).ToList(), null)})";
            db.param = new List<SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Login.get.Filial.Codigo),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Situacao), System.Data.SqlDbType.VarChar, SITUACAO.QUITADO.toStringDescription()),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Quitacao, "IN"), System.Data.SqlDbType.DateTime, dateAnterior),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Quitacao, "FN"), System.Data.SqlDbType.DateTime, dateAtual)
            };

            // The grouping must use the same year and month parts as the select expression;
            // grouping on the full Quitacao date would split the sums by day.
            db.groupby =
                $"CAST(YEAR({SqlRecords.SqlField.tableAndField(() => db.tbl.Quitacao)}) AS VARCHAR(4)) + '-' + CAST(MONTH({SqlRecords.SqlField.tableAndField(() => db.tbl.Quitacao)}) AS VARCHAR(2)),\r\n                            " +
                $"{SqlRecords.SqlField.tableAndField(() => db.tbl.Plano_Conta__Codigo)}";

            return db.listGroupByQuitadoMesAndPlano();
        }

        public static void isValidCopy(BudgetConfig configTela, bool copyAtivada)
        {
            // Copying is refused in two-month comparison mode; the single-month check runs before
            // the check that something was copied.
            if (!configTela.NumeroMeses.Equals(1))
                throw new ExceptionFP("Não permite copiar com modo comparação ativo, ative o modo de um mês");

            if (!copyAtivada)
                throw new ExceptionFP("Não tem Budget copiado");
        }

        /// <summary>
        /// Validates the copy settings, then saves each pasted wrapper's current budget, one save
        /// per wrapper.
        /// </summary>
        public static void copyBudget(BudgetConfig configTela, bool copyAtivada, List<BudgetWrapper> copyBudget, List<BudgetWrapper> pasteBudget)
        {
            isValidCopy(configTela, copyAtivada);
            foreach (BudgetWrapper budget in pasteBudget)
            {
                // Takes ValorBase from the copied wrapper with the same account code. Accounts
                // absent from the copied list are saved with 0, which overwrites any existing
                // amount.
                budget.BudgetAtual.ValorBase = copyBudget.FirstOrDefault(i => i.PlanoConta.Codigo.Equals(budget.PlanoConta.Codigo))?.BudgetAtual.ValorBase ?? 0;
                save(budget.BudgetAtual);
            }
        }

        /// <summary>
        /// Returns one page of settled entries for a single account and month in the current
        /// branch, with the client data from the join.
        /// </summary>
        public static List<Financeiro_Conta> listContaByPlanoAndMes(PlanoConta1 planoConta, System.DateTime mesBase, string order_by, int skip, int take)
        {
            Financeiro_ContaDAL db = new Financeiro_ContaDAL();
            db.select = db.tbl.selectJoinCliente();
            db.join = db.tbl.joinCliente();
            db.where =
                $"({SqlRecords.SqlFilter.notEqual(() => db.tbl.Status)}) AND \r\n                          " +
                $"({SqlRecords.SqlFilter.equal(() => db.tbl.Filial__Codigo)}) AND \r\n                          " +
                $"({SqlRecords.SqlFilter.equal(() => db.tbl.Situacao)}) AND \r\n                          " +
                $"({SqlRecords.SqlFilter.equal(() => db.tbl.Plano_Conta__Codigo)}) AND \r\n                          " +
                $"({SqlRecords.SqlFilter.betweenOnlyDate(() => db.tbl.Quitacao, null, "IN", "FN")})";

            db.param = new List<SqlParameter>
            {
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Status), System.Data.SqlDbType.Int, Util.Enumerators.Registro.Status.EXCLUIDO.toInt()),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Filial__Codigo), System.Data.SqlDbType.Int, Login.get.Filial.Codigo),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Situacao), System.Data.SqlDbType.VarChar, SITUACAO.QUITADO.toStringDescription()),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Plano_Conta__Codigo), System.Data.SqlDbType.Int, planoConta.Codigo),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Quitacao, "IN"), System.Data.SqlDbType.DateTime, mesBase.startOfMonth()),
                SqlRecords.SqlDbParameter.create(SqlRecords.SqlFilter.get(() => db.tbl.Quitacao, "FN"), System.Data.SqlDbType.DateTime, mesBase.endOfMonth())
            };

            // An empty or null order_by falls back to ascending settlement date; otherwise the
            // string is used as the ORDER BY text as given.
            db.orderby = string.IsNullOrEmpty(order_by) ? SqlRecords.SqlOrderBy.ascending(() => db.tbl.Quitacao) : order_by;
            db.skip = skip;
            db.take = take;

            return db.listContaByPlanoAndMes();
        }

        /// <summary>
        /// Applies the VerReceita setting to revenue wrappers only, matching what listBudget does
        /// when building the list.
        /// </summary>
        public static void showOrHideColunaReceita(ObservableCollection<Entity.BudgetWrapper> lo, BudgetConfig budgetConfig)
        {
            foreach (BudgetWrapper budget in lo.Where(i => i.IsReceita()))
                budget.Show = budgetConfig.VerReceita;
        }
    }
}
