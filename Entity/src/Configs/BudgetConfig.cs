/*
 * Holds two PlanoConta3 accounts, one for Pagar and one for Recebiveis, a month count defaulting
 * to 2 and a VerReceita flag defaulting to true. The __Codigo properties read and write through
 * the account objects the constructor creates, and listCodigoPlano3 returns both codes, Pagar
 * first.
 */
using System.Collections.Generic;

namespace Entity.Configs
{
    public class BudgetConfig
    {
        public const string TELA = "BUDGET_CONFIG";

        public PlanoConta3 PlanoConta3Pagar { get; set; }

        public int PlanoConta3Pagar__Codigo
        {
            get => PlanoConta3Pagar.Codigo;
            set => PlanoConta3Pagar.Codigo = value;
        }

        public PlanoConta3 PlanoConta3Recebiveis { get; set; }

        public int PlanoConta3Recebiveis__Codigo
        {
            get => PlanoConta3Recebiveis.Codigo;
            set => PlanoConta3Recebiveis.Codigo = value;
        }

        public int NumeroMeses { get; set; }

        public bool VerReceita { get; set; }

        public BudgetConfig()
        {
            PlanoConta3Pagar = new PlanoConta3();
            PlanoConta3Recebiveis = new PlanoConta3();

            NumeroMeses = 2;

            VerReceita = true;
        }

        public List<int> listCodigoPlano3() => new List<int>() { PlanoConta3Pagar.Codigo, PlanoConta3Recebiveis.Codigo };
    }
}
