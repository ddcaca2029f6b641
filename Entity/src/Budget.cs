/*
 * Budget holds the planned amount (ValorBase) for one PlanoConta1 in one base month, with a note
 * and a status. BudgetWrapper pairs the current and previous month's Budget for one plan with
 * calculated amounts and derives differences, remaining-budget fractions, month headers and note
 * opacities for display. Whether the plan is revenue, read through PlanoConta2.PlanoConta3,
 * decides the sign of each difference and, when the wrapper is built from a BudgetConfig, whether
 * the row is shown. Many wrapper properties read and write straight through to the wrapped Budget
 * objects, so replacing BudgetAtual or BudgetAnterior changes what those properties report.
 */
using System;
using Entity.Configs;
using Util;
using Util.Enumerators;
using Util.Extensions;
using static Util.Enumerators.Registro;

namespace Entity
{
    public class Budget
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public PlanoConta1 PlanoConta { get; set; }
        /// <summary>
        /// Reads and writes through to PlanoConta, so a null PlanoConta makes either accessor throw
        /// a NullReferenceException.
        /// </summary>
        public int PlanoConta__Codigo {
            get => PlanoConta.Codigo;
            set => PlanoConta.Codigo = value;
        }
        public DateTime MesBase { get; set; }

        public decimal ValorBase {get;set;}
        
        public string Nota {get;set;}
        
        public DateTime DataAlteracao { get; set; } 
        public int Status { get; set; }

        public Budget()
        {
            Ide = Guid.Empty;
            PlanoConta = new PlanoConta1();
            Status = Registro.Status.ATIVO.toInt();
            ValorBase = decimal.Zero;
            MesBase = DataAlteracao = Tool.getDefaultDateTime();
            Nota = string.Empty;
        }

        /// <summary>
        /// Only this constructor gives the budget a fresh Guid; the default one leaves Ide as
        /// Guid.Empty. The plan is stored by reference, not copied.
        /// </summary>
        public Budget(PlanoConta1 plano, DateTime dataBase) : this()
        {
            Ide = Guid.NewGuid();
            PlanoConta = plano;
            MesBase = dataBase;
        }
        /// <summary>
        /// Compares the plan code and the month and year only, so a base on day 1 and a date on day
        /// 31 of the same month and year match.
        /// </summary>
        public bool isSamePlanoAndData(PlanoConta1 planoConta, DateTime dataBase) => 
            PlanoConta.Codigo.Equals(planoConta.Codigo) && MesBase.Month.Equals(dataBase.Month) && MesBase.Year.Equals(dataBase.Year);
    }

    public class BudgetWrapper
    {
        public PlanoConta1 PlanoConta { get; set; }
        public Budget BudgetAnterior { get; set; }
        public Budget BudgetAtual { get; set; }

        public BudgetWrapper()
        {
            PlanoConta = new PlanoConta1();
            // Both properties point at the same Budget here, so until one is replaced, setting an
            // Atual value also changes the matching Anterior value.
            BudgetAnterior = BudgetAtual = new Budget();
            AnteriorCalculado = AnteriorBudgeted = AtualCalculado = AtualBudgeted = decimal.Zero;
            MesAtual = MesAnterior = Tool.getDefaultDateTime();
            Show = true;
        }

        /// <summary>
        /// Walks PlanoConta2 and then PlanoConta3, so both must be non-null; a null link makes this
        /// throw.
        /// </summary>
        public bool IsReceita() => PlanoConta.PlanoConta2.PlanoConta3.isReceita();
        public bool IsDespesa() => !IsReceita();

        public bool Show { get; set; }

        /// <summary>
        /// PlanoConta must be assigned before IsReceita runs. Expense plans keep Show true; revenue
        /// plans take budgetConfig.VerReceita.
        /// </summary>
        public BudgetWrapper(PlanoConta1 planoConta, BudgetConfig budgetConfig) : this()
        {
            PlanoConta = planoConta;
            if (IsReceita())
                Show = budgetConfig.VerReceita;
        }
        
        public decimal AtualBudgeted { get => BudgetAtual.ValorBase; set => BudgetAtual.ValorBase = value; }
        public decimal AnteriorBudgeted { get => BudgetAnterior.ValorBase; set => BudgetAnterior.ValorBase = value; }
        public decimal AtualCalculado { get; set; }
        public decimal AnteriorCalculado { get; set; }

        public DateTime MesAtual { get => BudgetAtual.MesBase; set => BudgetAtual.MesBase = value; }
        public DateTime MesAnterior { get => BudgetAnterior.MesBase; set => BudgetAnterior.MesBase = value; }
        /// <summary>
        /// The order flips with the plan type. An expense budgeted at 100 with 80 calculated gives
        /// 20; a revenue budgeted at 100 with 80 calculated gives -20.
        /// </summary>
        public decimal AtualDif => IsDespesa() ? AtualBudgeted - AtualCalculado : AtualCalculado - AtualBudgeted ; 
        public decimal AnteriorDif => IsDespesa() ? AnteriorBudgeted - AnteriorCalculado : AnteriorCalculado - AnteriorBudgeted ;
        /// <summary>
        /// Formats with the current culture, giving the abbreviated month name followed by the
        /// four-digit year.
        /// </summary>
        public string getMesAtualHeader => MesAtual.ToString("MMM yyyy");
        public string getMesAnteriorHeader => MesAnterior.ToString("MMM yyyy");
        public string PlanoConta__Nome => PlanoConta.Nome;
        public string PlanoConta__PaiNome => PlanoConta.PlanoConta2.Nome;
        /// <summary>
        /// Gives the fraction of the budget still left: budgeted 200 and calculated 150 gives 0.25,
        /// and overspending gives a negative value. A zero budget returns 0 instead of dividing.
        /// </summary>
        public decimal getAtualPercentage => AtualBudgeted.isNotZero() ? decimal.One - (AtualCalculado/AtualBudgeted) : decimal.Zero;
        public decimal getAnteriorPercentage => AnteriorBudgeted.isNotZero() ? decimal.One - (AnteriorCalculado/AnteriorBudgeted) : decimal.Zero;
        /// <summary>
        /// An empty note dims the note indicator to half opacity; any text shows it at full
        /// opacity.
        /// </summary>
        public double getOpacityBudgetAnteriorNota => BudgetAnterior.Nota.isEmpty() ? 0.5 : 1;
        public double getOpacityBudgetAtualNota => BudgetAtual.Nota.isEmpty() ? 0.5 : 1;
    }

}
