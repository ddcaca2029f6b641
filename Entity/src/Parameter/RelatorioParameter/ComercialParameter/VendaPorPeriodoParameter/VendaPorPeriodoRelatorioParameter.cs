/*
 * Parameters for comparing sales across several periods. The list of date ranges takes the place
 * of a single range, so the report base is built from the branch alone, and ordering defaults to
 * quantity. A static helper supplies the two ordering choices for a combo box.
 */
using Entity.Collections;
using Entity.Enumerators.ParameterEnumerators.ComercialParameterEnumerators.VendaPorPeriodoRelatorioEnumerators;
using Entity.Parameters.Reports;
using System.Collections.Generic;
using Util.Collections;
using Util.CustomClasses;
using Util.Extensions;

namespace Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorPeriodoParameter
{
    public class VendaPorPeriodoRelatorioParameter : ParameterReportBase
    {
        /// <summary>
        /// The initializer's empty list is replaced in the constructor by the argument, which is
        /// stored as the same list object rather than a copy.
        /// </summary>
        public List<DateRange> periodos = new List<DateRange>();
        public OrdemVendaPorPeriodoRelatorioEnumerators Ordem { get; set; }
        public ClassificacaoCollection Classificacao { get; set; }

        public VendaPorPeriodoRelatorioParameter(Filial filial, List<DateRange> periodos)
        {
            this.periodos = periodos;
            // Built without a date range, so only the branch part of ReportBaseColletion's
            // validation fits this instance.
            ReportBase = new ReportBaseColletion(filial);
            Ordem = OrdemVendaPorPeriodoRelatorioEnumerators.Qtde;
            Classificacao = new ClassificacaoCollection();
        }

        /// <summary>
        /// Each call returns a new two-item list, Qtde then Valor; each item's Text is the member's
        /// description and its Value is its numeric value as a string.
        /// </summary>
        public static List<ItemCombobox> getOrdemComboboxOnlyQtdeAndValor() =>
            new List<ItemCombobox>
                {
                    new ItemCombobox
                    {
                        Text = OrdemVendaPorPeriodoRelatorioEnumerators.Qtde.toStringDescription(),
                        Value = OrdemVendaPorPeriodoRelatorioEnumerators.Qtde.toInt().ToString()
                    },
                    new ItemCombobox
                    {
                        Text = OrdemVendaPorPeriodoRelatorioEnumerators.Valor.toStringDescription(),
                        Value = OrdemVendaPorPeriodoRelatorioEnumerators.Valor.toInt().ToString()
                    }
                };
    }
}
