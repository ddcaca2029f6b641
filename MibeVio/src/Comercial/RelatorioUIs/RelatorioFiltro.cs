// The steps that the report filter windows written here (VendaCliente, SaidaMovimento, Lucratividade, Comissao, ProdutoRel, EstoqueRel) share: opening checks with the report type list, and printing.
using System;
using System.Linq;
using System.Windows;
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using Entity;
using Entity.Parameters.Reports;
using Entity.Reports.Enums;
using Util.Extensions;

namespace MibeVio.Comercial.RelatorioUIs
{
    internal static class RelatorioFiltro
    {
        /// <summary>
        /// Checks the user and the window's permission, logs the access and lists the module's reports in cbTipo,
        /// selecting the one chosen in the menu; a code that is not one of the module's reports leaves the type to be chosen.
        /// </summary>
        public static void abrir(ComboBoxEdit cbTipo, Tela tela, MenuModuloSub modulo, int codigoRelatorio)
        {
            App.valCurrentUserActive();
            CommonBLL.valPermissao(tela);
            LogBLL.save(BLL.Tipo.Acessar, tela.logAcessou(), tela);

            var tipos = CommonBLL.convertMenuReportItensToItemCombobox(modulo);
            cbTipo.ItemsSource = tipos;
            cbTipo.SelectedItem = tipos.FirstOrDefault(i => i.Value.Equals(codigoRelatorio.ToString()));
        }

        /// <summary>
        /// Builds the chosen report's parameter, checks it when it carries its own checks (validar), and opens the
        /// report's result window; any failure is shown in the status bar.
        /// </summary>
        public static void imprimir(BarStaticItem bStatus, Func<ParameterReportBase> makeParameter, Func<ParameterReportBase, Window> result, bool validar = true)
        {
            try
            {
                bStatus.Content = string.Empty;
                ParameterReportBase parameter = makeParameter();
                if (validar) parameter.isValid();
                result(parameter).Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
