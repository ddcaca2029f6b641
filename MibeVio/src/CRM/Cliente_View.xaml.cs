/*
 * Code-behind for a WPF user control that searches Cli_For records and shows them in a DevExpress
 * grid that loads its rows page by page. The constructor configures the grid's columns and fills
 * the type and field combo boxes, but no rows load until updateGrid runs. Each search checks
 * permissions for the selected types, copies the search text and combo selections into fields, and
 * binds a new InfiniteSource. That source's FetchRows handler reads those fields on every page
 * request. Edit and delete read the Ide column of the single selected row, and errors are mostly
 * shown in the parent window's bResult.
 */
using Entity;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using System.Collections.Generic;
using BLL.GridConfig;
using Util;
using Util.CustomClasses;
using System.Drawing.Printing;
using System.Xml.Serialization;
using MibeVio.CRM.RelatoriosUIs.CadastroClienteUIs;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using System.Windows.Input;
using DevExpress.Xpf.NavBar;
using DevExpress.Xpf.Printing;
using BLL.Configs;
using MibeVio.CRM.ClienteUIs;
using Entity.Configs;
using DevExpress.Xpf.Data;
using Util.Exceptions;
using MibeVio.CRM.RelatoriosUIs.FichaUIs;
using MibeVio.CRM.CidadesUIs;
using MibeVio.CRM.PaisesUIs;
using System.Windows.Markup;
using System.CodeDom.Compiler;
using static Entity.Cli_For;
using Util.Extensions;
using BLL;

namespace MibeVio.CRM
{
    public partial class Cliente_View : UserControl
    {
        /// <summary>
        /// Copied from txtSearch_Nome only inside updateGrid and read later by FetchRows, so typing
        /// has no effect on loaded pages until the next search.
        /// </summary>
        private String strFiltro = String.Empty;
        private String strTipo = String.Empty;
        private Principal winPai;
        /// <summary>
        /// Holds the enum value 0 and selects which search configuration configureGrid and the
        /// configuration dialog use.
        /// </summary>
        private Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH winType = 0;
        /// <summary>
        /// A field initializer, so it runs before the constructor body; fillCbFields uses it to
        /// decide which search fields start selected.
        /// </summary>
        public BuscaClienteConfig buscaClienteConfig = BuscaClienteConfigBLL.get(Login.get.Filial.Codigo);
        public List<FIELDS_FOR_SEARCH> listFields = new List<FIELDS_FOR_SEARCH>();
        /// <summary>
        /// Starts with CLIENTE so fillCbTipo preselects that type; fillTiposForSearch replaces its
        /// contents on every search.
        /// </summary>
        public List<TIPO> listTipos = new List<TIPO>() { TIPO.CLIENTE };

        /// <summary>
        /// Kept as int and cast back to the FILTRO_INATIVO, FILTRO_BLOQUEADO enums in FetchRows;
        /// the constructor sets the first two, and the super search dialog can change all three.
        /// </summary>
        private int filterInativos = 0;
        private int filterBloqueados = 0;
        /// <summary>
        /// Stays 0 until the super search dialog returns a value.
        /// </summary>
        private int filterIdMercos = 0;

        public Cliente_View(Principal p)
        {
            // Called before InitializeComponent, so it runs before any control exists.
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            this.winPai = p;
            // winPai is assigned first because the catch blocks in these fill methods write to
            // winPai.bResult.
            configureGrid();
            fillCbTipo();
            fillCbFields();

            // Defaults are: inactive records hidden, blocked records shown.
            filterInativos = Cli_For.FILTRO_INATIVO.NAO_MOSTRAR_INATIVO.toInt();
            filterBloqueados = Cli_For.FILTRO_BLOQUEADO.MOSTRAR_BLOQUEADO.toInt();

            txtSearch_Nome.Focus();
        }

        private void validSelectedRow()
        {
            // Zero or several selected rows both throw; the caller's catch puts the message in the
            // status area.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        private void biNew_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                ClienteUI win = new ClienteUI();
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        #region eventos

        private void callEdit()
        {
            try
            {
                validSelectedRow();

                // Takes the first selected row handle and reads the display text of its Ide
                // column; text that is not a Guid makes Guid.Parse throw, which the catch reports.
                var ide = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Ide"]);

                ClienteUI win = new ClienteUI(Cli_ForBLL.get(Guid.Parse(ide)), false, true, false);
                // Show is non-modal, so this returns at once and the grid is not refreshed when
                // the edit window closes.
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEdit_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callEdit();
        }

        private void biDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();

                var ide = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Ide"]);
                // Codigo and Nome are read only to build the confirmation text shown below.
                var cod = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Codigo"]).ToString();
                var nom = gridControl.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Nome"]).ToString();

                var result = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), cod + " - " + nom, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None);
                // Only OK continues; Cancel leaves the record and the grid unchanged.
                if (result == MessageBoxResult.OK)
                {
                    // The record is reloaded so isValidApagarLog can check it before del; if that
                    // check throws, nothing is deleted.
                    Cli_For cli_for = Cli_ForBLL.get(Guid.Parse(ide));

                    Cli_ForBLL.isValidApagarLog(cli_for);

                    Cli_ForBLL.del(Guid.Parse(ide));

                    // Rebinds a fresh source so the removed row disappears.
                    updateGrid();
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void txtSearch_Nome_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown lets Return start a search from the name box.
            if (e.Key == System.Windows.Input.Key.Return)
                updateGrid();
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e)
        {
            updateGrid();
        }

        private void biGruposMalaDireta_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Grupo_Mala_Direta_View(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biEtiquetas_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Etiqueta_Mala_DiretaUI win = new Etiqueta_Mala_DiretaUI();
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biRelCad_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                CadastroClienteRelatorioUI win = new CadastroClienteRelatorioUI();
                win.Show();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biCadCidades_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Cidades_View(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void biCadPaises_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                winPai.documentFrame.Navigate(new Pais_View(winPai));
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        private void callOpenConfiguracao()
        {
            try
            {
                // ExceptionFP is caught first and shown in the status area; any other exception is
                // shown in a message box.
                Cliente_SearchUI_Config form = new Cliente_SearchUI_Config(winType);
                form.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biConfigurar_ItemClick(object sender, ItemClickEventArgs e)
        {
            callOpenConfiguracao();
        }

        #endregion

        private void configureGrid()
        {
            try
            {
                // Loads the saved configuration for winType and applies it to gridControl's
                // columns.
                GridCliForConfigBLL.configureGrid(Cli_For_Search_ConfigBLL.get(winType), this.gridControl);
            }
            catch (ExceptionFP ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            // Requests one page: e.Skip is the offset and Login.get.User.Linhas the page size,
            // with the grid's sort mapped through e.getOrderBy().
            List<Cli_For> cli_fors = Cli_ForBLL.list(strFiltro, listTipos, listFields, e.getOrderBy(), e.Skip, Login.get.User.Linhas,
            (Cli_For.FILTRO_INATIVO)filterInativos, (Cli_For.FILTRO_BLOQUEADO)filterBloqueados, filterIdMercos).ToList();

            // A full page means more may follow. With Linhas 50, getting 50 rows makes the grid
            // ask again with Skip 50; getting 37 ends the scrolling.
            return new FetchRowsResult(cli_fors.ToArray(), cli_fors.Count == Login.get.User.Linhas);
        }

        private void tableView1_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            callEdit();
        }

        public void updateGrid()
        {
            try
            {
                // Each selected type is checked against its own permission. An exception here goes
                // to the catch before any field or source is replaced, so the grid keeps its
                // previous rows.
                if (cbTipo.SelectedItems.Cast<ItemCombobox>().Any(i => i.Value.Equals(Cli_For.TIPO.CLIENTE.toStringDescription())))
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarCliente, BLL.Tipo.DENECIONATO_POR_FUNCIONARIO);
                if (cbTipo.SelectedItems.Cast<ItemCombobox>().Any(i => i.Value.Equals(Cli_For.TIPO.FORNECEDOR.toStringDescription())))
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarFornecedor, BLL.Tipo.DENECIONATO_POR_FUNCIONARIO);
                if (cbTipo.SelectedItems.Cast<ItemCombobox>().Any(i => i.Value.Equals(Cli_For.TIPO.COMISSIONADO.toStringDescription())))
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarComissionado, BLL.Tipo.DENECIONATO_POR_FUNCIONARIO);
                if (cbTipo.SelectedItems.Cast<ItemCombobox>().Any(i => i.Value.Equals(Cli_For.TIPO.TRANSPORTADORA.toStringDescription())))
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarTransportadora, BLL.Tipo.DENECIONATO_POR_FUNCIONARIO);
                if (cbTipo.SelectedItems.Cast<ItemCombobox>().Any(i => i.Value.Equals(Cli_For.TIPO.SOCIO.toStringDescription())))
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarSocio, BLL.Tipo.DENECIONATO_POR_FUNCIONARIO);

                // Snapshot of the search text, read later by FetchRows.
                strFiltro = txtSearch_Nome.Text;

                // Both fill methods throw when their combo has nothing selected, which also stops
                // the search before the source is replaced.
                fillFieldsForSearch();
                fillTiposForSearch();

                // A new source each time makes the grid restart from the first page with the new
                // filters.
                InfiniteSource source = new InfiniteSource();
                source.ElementType = typeof(Cli_For);

                // Each search adds one more Unloaded handler, so every source created here is
                // disposed when the control unloads.
                this.Unloaded += ((object o, RoutedEventArgs e) =>
                {
                    source.Dispose();
                });

                // Fills the grid's request from FetchRows, which reads the current field values on
                // every page request.
                source.FetchRows += (object o, FetchRowsEventArgs e) =>
                {
                    FetchRowsResult result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };

                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }

        #region preencher campos busca

        private void fillCbTipo()
        {
            try
            {
                cbTipo.Items.Clear();
                foreach (var item in Enum.GetValues(typeof(TIPO)))
                {
                    // ADMIN is never offered as a choice.
                    if (item.Equals(TIPO.ADMIN))
                        continue;

                    ItemCombobox comboBoxValue = new ItemCombobox();
                    comboBoxValue.Text = item.ToString();
                    // Value holds the type's description. fillTiposForSearch turns it back into a
                    // TIPO with Convert.ToChar, which throws unless the string has exactly one
                    // character. updateGrid's permission checks compare against this same
                    // description.
                    comboBoxValue.Value = ((TIPO)item).toStringDescription();
                    cbTipo.Items.Add(comboBoxValue);

                    // Preselects the types already in listTipos; if the list holds ADMIN, every
                    // listed type is selected.
                    if (listTipos.Contains((TIPO)item) || listTipos.Contains(TIPO.ADMIN))
                        cbTipo.selectIndexFromStringValue(comboBoxValue.Value);
                }

                // When the check returns false the combo is disabled, so searches stay limited to
                // the preselected types.
                if (!CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteAlterarTipoClienteNasPesquisas, BLL.Tipo.DENECIONATO_POR_FUNCIONARIO))
                    cbTipo.IsEnabled = false;
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void fillCbFields()
        {
            try
            {
                cbFields.Items.Clear();
                cbFields.SelectedItems.Clear();

                foreach (var item in Enum.GetValues(typeof(FIELDS_FOR_SEARCH)))
                {
                    ItemCombobox comboBoxValue = new ItemCombobox();
                    comboBoxValue.Text = ((FIELDS_FOR_SEARCH)item).toStringDescription();
                    // Value is the field's integer as text, parsed back by fillFieldsForSearch.
                    comboBoxValue.Value = ((FIELDS_FOR_SEARCH)item).toInt().ToString();
                    cbFields.Items.Add(comboBoxValue);

                    // A field is selected when the saved list is empty or contains it. An empty
                    // list selects every field; a list {1, 3} selects only fields 1 and 3.
                    if (!(buscaClienteConfig.FieldsForSearch.Any() && buscaClienteConfig.FieldsForSearch.Contains((int)item).Equals(false)))
                        cbFields.SelectedItems.Add(comboBoxValue);
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void fillFieldsForSearch()
        {
            // EditValue is null when no field is selected.
            if (cbFields.EditValue == null)
                throw new Exception("Selecione um ou mais campos para realizar a busca.");

            listFields.Clear();

            // Expects the selected Value strings as a List<object>; each is parsed back to its
            // integer and cast to FIELDS_FOR_SEARCH.
            List<object> selectedItems = cbFields.EditValue as List<object>;
            foreach (var i in selectedItems)
                listFields.Add((FIELDS_FOR_SEARCH)Convert.ToInt32(i.ToString()));
        }

        private void fillTiposForSearch()
        {
            if (cbTipo.EditValue == null) throw new Exception("Informe o tipo que deseja buscar.");
            listTipos.Clear();

            List<object> selectedItems = cbTipo.EditValue as List<object>;
            // The single-character description becomes a char, and its code is cast to TIPO.
            foreach (var i in selectedItems)
                listTipos.Add((TIPO)(char)Convert.ToChar(i.ToString()));
        }

        private void CbTipo_KeyUp(object sender, KeyEventArgs e)
        {
            // Return in either combo starts a search, like the search button.
            if (e.Key == System.Windows.Input.Key.Return)
                updateGrid();
        }

        private void CbFields_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
                updateGrid();
        }

        #endregion

        private void callSuperBusca()
        {
            try
            {
                // The dialog starts from the current inactive and blocked filters and is disposed
                // by the using block when closed.
                using (MibeVio.CRM.ClienteUIs.Cliente_SearchUI_SuperBusca form = new MibeVio.CRM.ClienteUIs.Cliente_SearchUI_SuperBusca(filterInativos, filterBloqueados, false))
                {
                    form.Owner = winPai;
                    bool? dialogResult = form.ShowDialog();
                    // Only a true result copies the three filters back and searches again;
                    // cancelling keeps the previous filters and rows.
                    if (dialogResult == true)
                    {
                        filterInativos = form.filtroInativos;
                        filterBloqueados = form.filtroBloqueados;
                        filterIdMercos = form.filtroIdMercos;
                        updateGrid();
                    }
                }
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void biSuperBusca_ItemClick(object sender, ItemClickEventArgs e)
        {
            callSuperBusca();
        }

        private void biImprimir_ItemClick(object sender, ItemClickEventArgs e)
        {
            callImprimirFicha();
        }

        private void callImprimirFicha()
        {
            try
            {
                #region Busca parâmetros

                FichaParameter param = new FichaParameter();
                // Collects the Ides of the selected grid items; any exception it throws is shown
                // in the status area.
                param.ListIdesPessoas = gridControl.getListIdesFromSelectedItemsAndValidateRow();

                #endregion

                FichaUIResult win = new FichaUIResult(param);
                // Modal, so this control waits until the ficha window closes.
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                winPai.bResult.Content = ex.getExceptionMessage();
            }
        }
    }
}
