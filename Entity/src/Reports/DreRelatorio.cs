/*
 * Holds the totals for one DRE report along with the PlanoConta3 tree and the CentroCusto list.
 * Bruto and líquido are derived from the stored totals. Each percentage is worked out by calling
 * getPercentual_Do_Valor on TotalVenda. The PlanoConta3 entries nest PlanoConta2 entries, which in
 * turn nest PlanoConta1 entries, through their Filhos lists.
 */
using System.Collections.Generic;
using Util.Extensions;

namespace Entity.Reports
{
    public class DreRelatorio
    {
        public decimal TotalVenda { get; set; }
        public decimal TotalCusto { get; set; }
        public decimal TotalDespesa { get; set; }
        public List<DreRelatorioPlanoConta3> PlanoConta3 { get; set; }
        public List<CentroCusto> CentroCusto { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so the report can iterate them right away.
        /// </summary>
        public DreRelatorio()
        {
            TotalVenda = decimal.Zero;
            TotalCusto = decimal.Zero;
            TotalDespesa = decimal.Zero;
            PlanoConta3 = new List<DreRelatorioPlanoConta3>();
            CentroCusto = new List<CentroCusto>();
        }

        /// <summary>
        /// When TotalVenda is zero, the extension call is skipped and zero is returned. The other
        /// three percentages below follow the same guard.
        /// </summary>
        public decimal PercentualCusto
        {
            get
            {
                return TotalVenda.isNotZero()
                    ? TotalVenda.getPercentual_Do_Valor(TotalCusto)
                    : decimal.Zero;
            }
        }

        /// <summary>
        /// Adds the cost to the sale instead of subtracting it. With TotalVenda 1000 and TotalCusto
        /// 200 the result is 1200, and with a TotalDespesa of 300 TotalLiquido below comes to 900.
        /// </summary>
        public decimal TotalBruto
        {
            get { return TotalVenda + TotalCusto; }
        }

        public decimal TotalLiquido
        {
            get { return TotalBruto - TotalDespesa; }
        }

        public decimal PercentualLucroBruto
        {
            get
            {
                return TotalVenda.isNotZero()
                    ? TotalVenda.getPercentual_Do_Valor(TotalBruto)
                    : decimal.Zero;
            }
        }

        public decimal PercentualDespesa
        {
            get
            {
                return TotalVenda.isNotZero()
                    ? TotalVenda.getPercentual_Do_Valor(TotalDespesa)
                    : decimal.Zero;
            }
        }

        public decimal PercentualLucroLiquido
        {
            get
            {
                return TotalVenda.isNotZero()
                    ? TotalVenda.getPercentual_Do_Valor(TotalLiquido)
                    : decimal.Zero;
            }
        }
    }

    /// <summary>
    /// Lowest level of the tree. It carries an account with its total and percentage and has no
    /// children.
    /// </summary>
    public class DreRelatorioPlanoConta1
    {
        public PlanoConta1 PlanoConta1 { get; set; }
        public decimal Total { get; set; }
        public decimal Perc { get; set; }
    }

    /// <summary>
    /// Middle level of the tree. Filhos is not initialized, so it is null until assigned.
    /// </summary>
    public class DreRelatorioPlanoConta2
    {
        public PlanoConta2 PlanoConta2 { get; set; }
        public decimal Total { get; set; }
        public decimal Perc { get; set; }
        public List<DreRelatorioPlanoConta1> Filhos { get; set; }
    }

    /// <summary>
    /// Top level of the tree, stored in DreRelatorio.PlanoConta3. As at the middle level, Filhos
    /// starts out null.
    /// </summary>
    public class DreRelatorioPlanoConta3
    {
        public PlanoConta3 PlanoConta3 { get; set; }
        public decimal Total { get; set; }
        public decimal Perc { get; set; }
        public List<DreRelatorioPlanoConta2> Filhos { get; set; }
    }
}
