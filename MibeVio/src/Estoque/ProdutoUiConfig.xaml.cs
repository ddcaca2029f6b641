/*
 * A DevExpress WPF window that edits the product settings (ProdutoConfig) and the product fields
 * of the 200mm x 80mm ticket print layout. The constructor checks access permission, logs the
 * access, loads both configurations and calls fillForm, which copies the settings into the
 * controls and builds the grid. The unit, tax class and CEST regions share one pattern: a lookup
 * dialog, or a direct lookup when the box loses focus, assigns to obj, and a fill method redraws
 * the box and its label. Grid edits only change objFields in memory, and saveForm persists both
 * objects when Confirm or F2 is used.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.NavBar;
using Entity;
using Entity.Configs;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Estoque
{
    /// <summary>
    /// Interaction logic for ProdutoUIConfig.xaml
    /// </summary>
    public partial class ProdutoUIConfig : ThemedWindow
    {
        /// <summary>
        /// Product settings loaded in the constructor; lookups and saveForm write into this object,
        /// and ProdutoConfigBLL.save persists it.
        /// </summary>
        ProdutoConfig obj;
        /// <summary>
        /// Holds every layout field, including rows marked for deletion; grid additions go into its
        /// Fields list and saveForm passes the whole object to saveTransaction.
        /// </summary>
        public MovimentoConfig objFields;
        /// <summary>
        /// Scratch reference to the grid row being handled, reassigned by InitNewRow, ValidateRow
        /// and ShowingEditor.
        /// </summary>
        public LayoutImpressaoField newItem = new LayoutImpressaoField();
        /// <summary>
        /// Built by FieldBLL.createListFields and set as DataContext, so the XAML bindings resolve
        /// against it.
        /// </summary>
        public Field fields = new Field();
        /// <summary>
        /// Filtered list shown in the grid; fillGrids replaces it with a new collection on each
        /// call, so it never holds rows outside objFields.Fields.
        /// </summary>
        public ObservableCollection<LayoutImpressaoField> itemsProd = new ObservableCollection<LayoutImpressaoField>();

        public ProdutoUIConfig()
        {
            InitializeComponent();
            BLL.CommonBLL.valPermissao(Tela.ProdutoConfig, Tipo.ACESSAR);
            BLL.LogBLL.save(Tipo.ACESSAR, Tela.ProdutoConfig.logAcessou(), Tela.ProdutoConfig);
            obj = BLL.Configs.ProdutoConfigBLL.get();
            // Placeholder instance; fillForm replaces it with the stored configuration from
            // MovimentoConfigBLL.
            objFields = new MovimentoConfig(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.PRODUTO_200mm_80mm);
            fields = BLL.FieldBLL.createListFields(Field.TipoFields.PRODUTO_TIQUETE_200mm_80mm);
            DataContext = fields;
            // The EAN items must exist before fillForm, because selectIndexFromIntValue picks
            // among the items already in the combobox.
            cbTipoEan.Items.AddRange(Util.Enum<Produto.TIPO_CODIGO_EAN>.toItemCombobox.ToArray());
            fillForm();
        }
        private void fillForm()
        {
            chkBloquearCodProduto.IsChecked = obj.BloquearCodProduto;
            chkValidarEAN.IsChecked = obj.ValidarEan;
            chkBloquearEAN.IsChecked = obj.BloquearEan;
            cbTipoEan.selectIndexFromIntValue(obj.TipoEan);
            cbIndicador_Escala.selectIndexFromStringValue(obj.Produto__IndicadorEscala);
            chkBloquearDuplicadoCodigoAdicional.IsChecked = obj.BloquearDuplicadoCodigoAdicional;
            chkBloquearGeracaoCodigoAutomatico.IsChecked = obj.BloquearGeracaoCodigoAutomatico;
            fillUnidade();
            fillCEST();
            fillClasseImposto();
            // Loads the stored field layout, which fillGrids then filters.
            objFields = MovimentoConfigBLL.get(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.PRODUTO_200mm_80mm);
            fillGrids();
        }
        private void saveForm()
        {
            // Edit permission is checked before any control value is copied into obj.
            BLL.CommonBLL.valPermissao(Tela.ProdutoConfig, Tipo.EDITAR);
            obj.BloquearCodProduto = chkBloquearCodProduto.IsChecked.Value;
            obj.ValidarEan = chkValidarEAN.IsChecked.Value;
            obj.BloquearEan = chkBloquearEAN.IsChecked.Value;
            obj.TipoEan = cbTipoEan.getIntValue();
            obj.Produto__IndicadorEscala = cbIndicador_Escala.getStringValue();
            obj.BloquearDuplicadoCodigoAdicional = chkBloquearDuplicadoCodigoAdicional.IsChecked.Value;
            obj.BloquearGeracaoCodigoAutomatico = chkBloquearGeracaoCodigoAutomatico.IsChecked.Value;

            // The product settings and the field layout are saved by two separate calls, in this
            // order.
            ProdutoConfigBLL.save(obj);
            MovimentoConfigBLL.saveTransaction(objFields);
            BLL.LogBLL.save(Tipo.EDITAR, "Gravou configurações da tela de Produto", Tela.Saida_Config);
            // The new settings take effect only after the window is reopened, as this message
            // tells the user.
            MessageBox.Show("Para que as configurações sejam aplicadas feche e abra a tela novamente");
            Close();
        }
        private void btnConfirmar_Click(object sender, RoutedEventArgs e) => saveForm();
        private void btnCancelar_Click(object sender, RoutedEventArgs e) => this.Close();
        #region[Unidade]
        private void searchUnidade_Click(object sender, RoutedEventArgs e)
        {
            callSearchUnidade(txtUnidade.DisplayText);
        }
        private void txtUnidade_LostFocus(object sender, RoutedEventArgs e)
        {
            // Text typed by hand is resolved straight to a unit, with no dialog; fillUnidade then
            // rewrites the box from the result.
            obj.Unidade = UnidadeBLL.getUnidade(txtUnidade.DisplayText);
            fillUnidade();
        }
        private void callSearchUnidade(string filtro)
        {
            try
            {
                using (var newWindow = new MibeVio.Estoque.UnidadesUI.Unidade_SearchUI(filtro))
                {
                    newWindow.ShowDialog();
                    // The dialog's selectedObject replaces the current unit once the dialog
                    // closes.
                    obj.Unidade = newWindow.selectedObject;
                    fillUnidade();
                }
            }
            catch (Exception ex)
            {
                // Lookup errors go to the status bar instead of leaving the handler.
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtUnidade_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The Down arrow opens the lookup, filtered by the text already in the box.
            if (e.Key.Equals(Key.Down))
                callSearchUnidade(txtUnidade.DisplayText);
        }
        private void newUnidade_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                using (var newWindow = new MibeVio.Estoque.UnidadesUI.UnidadeUI())
                {
                    newWindow.ShowDialog();
                    obj.Unidade = newWindow.selObj;
                    fillUnidade();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void fillUnidade()
        {
            // The code is set first and then read back through DisplayText with every '*' removed;
            // for example, a display of "UN*" leaves "UN" in the box.
            txtUnidade.EditValue = obj.Unidade.Unidade;
            txtUnidade.EditValue = txtUnidade.DisplayText.Replace("*", "");
            lblUnidade.Label = obj.Unidade.Descricao;
        }
        #endregion
        #region[Classe Imposto]
        private void fillClasseImposto()
        {
            // A zero code leaves the box empty instead of showing "0".
            txtClasse_Imposto.EditValue = obj.ClasseImposto.Codigo.isZero() ? string.Empty : obj.ClasseImposto.Codigo.ToString();
            lblClasse_Imposto__Nome.Label = obj.ClasseImposto.Nome;
        }
        private void txtClasse_Imposto_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchClasseImposto(txtClasse_Imposto.DisplayText);
        }
        private void callSearchClasseImposto(string start_filtro)
        {
            try
            {
                using (var newWindow = new ClasseImpostoSearchUI(start_filtro))
                {
                    newWindow.ShowDialog();
                    obj.ClasseImposto = newWindow.selectedObject;
                    fillClasseImposto();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtClasse_Imposto_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Converts the typed text to an int and loads the class with that code; for example,
            // "12" loads class 12.
            obj.ClasseImposto = ClasseImpostoBLL.getByCodigo(txtClasse_Imposto.getIntValue());
            fillClasseImposto();
        }
        private void searchCalsse_Imposto_Click(object sender, RoutedEventArgs e)
        {
            // The button starts with an empty filter, while the Down key passes the typed text.
            callSearchClasseImposto(string.Empty);
        }
        #endregion
        #region[CEST]
        private void txtCEST_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchCEST(txtCEST.Text);
        }
        private void callSearchCEST(string start_filtro)
        {
            try
            {
                // The same true flag is passed to CESTBLL.get and to CESTUI.
                using (var newWindow = new CESTUI_Search(start_filtro, true))
                {
                    newWindow.ShowDialog();
                    obj.CEST = newWindow.selectedObject;
                    fillCEST();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtCEST_LostFocus(object sender, RoutedEventArgs e)
        {
            // Looks up the typed CEST code directly, passing the same flag as the search dialog.
            obj.CEST = CESTBLL.get(txtCEST.DisplayText, true);
            fillCEST();
        }
        private void searchCEST_Click(object sender, RoutedEventArgs e)
        {
            callSearchCEST(txtCEST.Text);
        }
        private void newCEST_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var newWindow = new CESTUI(true))
                {
                    newWindow.ShowDialog();
                    // The CEST entered in the creation dialog becomes the current one.
                    obj.CEST = newWindow.obj;
                    fillCEST();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void fillCEST()
        {
            // The code is converted to int only for the zero test; any nonzero code is shown as
            // its original string.
            txtCEST.EditValue = obj.CEST.Codigo.toInt().isZero() ? string.Empty : obj.CEST.Codigo.ToString();
            lblCEST__Nome.Label = obj.CEST.Nome;
        }
        #endregion
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and Escape closes from anywhere in the window, because the handler is
            // attached to the window's KeyUp.
            if (e.Key.Equals(Key.F2))
                saveForm();
            if (e.Key.Equals(Key.Escape))
                Close();
        }

        #region[Fields Produto]
        private void fillGrids()
        {
            // Keeps only rows whose Grupo is ProdutoField and whose Status is DEFAULT, so rows
            // marked DELETAR drop out of the grid but stay in objFields.Fields for saving.
            this.itemsProd = new ObservableCollection<LayoutImpressaoField>((from i in objFields.Fields where i.Grupo.Equals((int)LayoutImpressao.GRUPO.ProdutoField) && i.Status.Equals((int)Util.Enumerators.Registro.Status.DEFAULT) select i));
            gridControl.ItemsSource = itemsProd;
            gridControl.RefreshData();
        }
        private void delProduto()
        {
            bStatus.Content = string.Empty;
            gridControl.validSelectedRow();
            // For each selected handle, the field whose Ide matches the selected item's Ide is
            // marked DELETAR; when no field matches, the status goes to a throwaway object and
            // nothing changes.
            foreach (int rowHandle in tableView1.Grid.GetSelectedRowHandles())
            {
                (objFields.Fields.FirstOrDefault(i => i.Ide.Equals(gridControl.getIdeFromSelectedItemAndValidateRow("Ide"))) ?? new LayoutImpressaoField()).Status = (int)Util.Enumerators.Registro.Status.DELETAR;
            }
            // Rebuilding the list hides the rows just marked.
            fillGrids();
        }
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete acts only outside cell editing and off the new-item row, so inside an editor
            // the key still edits text.
            if (e.Key.Equals(Key.Delete) && !tableView1.IsEditing && !tableView1.FocusedRowHandle.Equals(GridControl.NewItemRowHandle))
            {
                try { delProduto(); }
                catch (Exception ex) { bStatus.Content = ex.Message; }
            }
        }
        private void tableView1_ValidateCell(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                // Posicao must be non-null and nonzero; the value is cast to int.
                if (e.Column.Equals(gridControl.Columns["Posicao"]))
                {
                    if (e.Value == null || ((int)e.Value).isZero())
                        throw new ExceptionFP("Valor não pode ser zero");
                }
                else if (e.Column.Equals(gridControl.Columns["Nome"]))
                {
                    // Nome must be non-null and non-empty.
                    if (e.Value == null || ((string)e.Value).isEmpty())
                        throw new ExceptionFP("Informe o campo");
                }
                else if (!e.RowHandle.Equals(GridControl.NewItemRowHandle))
                    tableView1.CommitEditing();
            }
            catch (Exception ex)
            {
                // A failed check cancels the whole row edit, not just the cell, and the reason is
                // shown in the status bar.
                tableView1.CancelRowEdit();
                bStatus.Content = ex.Message;
            }
        }
        private void tableView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                object row = gridControl.GetRow(e.RowHandle);
                // No row object at this handle means nothing to validate.
                if (row == null)
                    return;

                newItem = row as LayoutImpressaoField;
                // Group, layout id and line are forced before validation, so a new row matches the
                // ProdutoField filter in fillGrids.
                newItem.Grupo = (int)LayoutImpressao.GRUPO.ProdutoField;
                newItem.LayoutImpressao__Ide =  objFields.getIdeDefault();
                newItem.Linha = 1;
                // Any exception raised here is caught below, where the row edit is cancelled.
                LayoutImpressaoFieldBLL.isValid(newItem);

                // Only the new-item row is added to objFields; existing rows come from
                // objFields.Fields by reference and are edited in place.
                if (e.RowHandle.Equals(DevExpress.Xpf.Grid.GridControl.NewItemRowHandle))
                    objFields.addFieldItem(newItem);

            }
            catch (Exception erro)
            {
                tableView1.CancelRowEdit();
                bStatus.Content = erro.Message;
                gridControl.RefreshData();
            }
        }
        private void tableView1_ShowingEditor(object sender, DevExpress.Xpf.Grid.ShowingEditorEventArgs e)
        {
            if (e.Column.Equals(gridControl.Columns["Tamanho"]))
            {
                object row = gridControl.GetRow(e.RowHandle);
                newItem = row as LayoutImpressaoField;
                // A row named CUSTOMIZADO has its Tamanho reset to 0 and its editor blocked.
                if (newItem.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CUSTOMIZADO.ToString()))
                {
                    gridControl.SetCellValue(e.RowHandle, gridControl.Columns["Tamanho"], 0);
                    e.Cancel = true;
                }
            }
        }
        private void tableView1_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            try
            {
                object row = gridControl.GetRow(e.RowHandle);
                newItem = row as LayoutImpressaoField;
                // Each new row gets a fresh Guid, which delProduto uses to find it; Posicao 1
                // passes the nonzero check in ValidateCell.
                gridControl.SetCellValue(e.RowHandle, colIde, Guid.NewGuid());
                gridControl.SetCellValue(e.RowHandle, colPosicao, 1);
                gridControl.SetCellValue(e.RowHandle, colTamanho, 0);
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Set while a new row is being added, so further focus changes onto the new-item row start
        /// no second AddNewRow until RowUpdated clears it.
        /// </summary>
        bool isLocked = false;
        private void tableView1_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            if (!isLocked && tableView1.FocusedRowHandle.Equals(DevExpress.Xpf.Grid.GridControl.NewItemRowHandle))
            {
                isLocked = true;
                // Focusing the new-item row starts a row at once, which raises InitNewRow.
                tableView1.AddNewRow();
            }
        }
        private void tableView1_RowUpdated(object sender, RowEventArgs e)
        {
            // After a row is committed, the grid is refreshed and new rows can be started again.
            gridControl.RefreshData();
            isLocked = false;
        }
        #endregion
    }
}
