/*
 * Lets the user edit the list of fields for the receivables view configuration in a grid, then
 * saves them. objFields is the shared state: it is loaded by MovimentoConfigBLL.get, and new rows
 * are added to it by MovimentoConfigBLL.validateAndAddField. Deletions go through
 * MovimentoConfigBLL.del, and fillGrids rebuilds itemsProd from it. Cells are checked before rows,
 * so the new-item row reaches row validation as a whole. Saving checks the change permission and
 * writes objFields through RecebiveisViewConfigBLL. It runs from the buttons or F2.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Financeiro.RecebiveisUIs
{
    /// <summary>
    /// Lógica interna para RecebiveisUISearchConfig.xaml
    /// </summary>
    public partial class RecebiveisUISearchConfig : ThemedWindow, IDisposable
    {
        public MovimentoConfig objFields;
        #region var

        public LayoutImpressaoField newItem = new LayoutImpressaoField();
        public Field fields = new Field();
        public ObservableCollection<LayoutImpressaoField> itemsProd = new ObservableCollection<LayoutImpressaoField>();

        #endregion
        #region FORM

        public RecebiveisUISearchConfig()
        {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
            // The query permission is checked before the access log is written and before any
            // configuration data is loaded.
            CommonBLL.valPermissao(Tela.RecebiveisViewConfig, Tipo.Consulta);
            LogBLL.save(Tipo.Consulta, Tela.RecebiveisViewConfig.logAcessou(), Tela.RecebiveisViewConfig);
            // fillForm below replaces this instance with the one returned by
            // MovimentoConfigBLL.get.
            objFields = new MovimentoConfig(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.RecebiveisViewConfig);
            fields = FieldBLL.createListFields(Field.TipoFields.RecebiveisFields);
            this.DataContext = fields;
            fillForm();
        }
        public void Dispose()
        {
        }
        /// <summary>
        /// Stops FocusedRowHandleChanged from calling AddNewRow again while a new row is being
        /// entered. It is set when a new row starts and cleared in RowUpdated.
        /// </summary>
        private bool isLocked = false;

        /// <summary>
        /// Commits any pending cell edit first so it reaches objFields before the save. On any
        /// exception the message goes to the status bar and the window stays open. Every current
        /// caller passes close as true.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                CommonBLL.valPermissao(Tela.RecebiveisViewConfig, Tipo.Alteração);
                tableView1.CommitEditing();
                RecebiveisViewConfigBLL.saveTransaction(objFields);
                bStatus.Content = "Gravado com sucesso!";
                if(close)
                    Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }
        private void fillGrids()
        {
            // Keeps only fields of the receivables group whose status is active. A new collection
            // is built each time, so deleted or added items show after a reload.
            itemsProd = new ObservableCollection<LayoutImpressaoField>(objFields.Fields.FindAll(x => x.Grupo.Equals(LayoutImpressao.GRUPO.RecebiveisViewConfig.toInt()) && x.Status.Equals(Registro.Status.Ativo.toInt())));
            gridControl.ItemsSource = itemsProd;
            gridControl.RefreshData();
        }
        private void fillForm()
        {
            objFields =  MovimentoConfigBLL.get(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.RecebiveisViewConfig);
            fillGrids();
        }
        #region KEYDOWN
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                saveForm(true);
        }
        #endregion
        #endregion

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void tableView1_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                // A zero Posicao or an empty Nome throws. The catch below cancels the whole row
                // edit, not just the cell, and shows the message.
                if (e.Column.Equals(gridControl.Columns["Posicao"]) && e.Value.toInt().isZero())
                    throw new ExceptionFP("Valor não pode ser zero");
                if (e.Column.Equals(gridControl.Columns["Nome"]) && e.Value.ToString().isEmpty())
                    throw new ExceptionFP("Informe o campo");
                // Valid cells of existing rows are committed at once. The new-item row stays open
                // so ValidateRow can check and add it as a whole.
                if (!e.RowHandle.Equals(GridControl.NewItemRowHandle))
                    tableView1.CommitEditing();
            }
            catch(Exception ex)
            {
                tableView1.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void tableView1_ValidateRow(object sender, GridRowValidationEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                var row = tableView1.Grid.GetRow(e.RowHandle);
                if (row == null) return;
                // Adds the row to objFields if the BLL accepts it. On failure the row edit is
                // cancelled and the grid refreshed so the rejected values disappear.
                MovimentoConfigBLL.validateAndAddField(objFields, row, e);
            }
            catch (Exception ex)
            {
                tableView1.CancelRowEdit();
                bStatus.Content = ex.Message;
                gridControl.RefreshData();
            }
        }

        private void tableView1_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {

            if (e.Column.Equals(gridControl.Columns["Tamanho"]))
            {
                var row = tableView1.Grid.GetRow(e.RowHandle);
                newItem = (row as LayoutImpressaoField);
                // A separator field has no width: the width is forced to 0 and the editor is not
                // opened.
                if (newItem.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.SEPARADOR.ToString()))
                {
                    gridControl.SetCellValue(e.RowHandle, gridControl.Columns["Tamanho"], 0);
                    e.Cancel = true;
                }
            }            
        }

        private void tableView1_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                var row = tableView1.Grid.GetRow(e.RowHandle);
                newItem = (row as LayoutImpressaoField);
                // Each new row gets a fresh Ide, position 1 and width 0. Position 1 lets it pass
                // the non-zero Posicao check in ValidateCell.
                gridControl.SetCellValue(e.RowHandle, colIde, Guid.NewGuid());
                gridControl.SetCellValue(e.RowHandle, colPosicao, 1);
                gridControl.SetCellValue(e.RowHandle, colTamanho, 0);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void tableView1_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            // Focusing the new-item row starts a new row once. Later focus changes are ignored
            // until RowUpdated clears isLocked.
            if (!isLocked && tableView1.FocusedRowHandle.Equals(GridControl.NewItemRowHandle))
            {
                isLocked = true;
                tableView1.AddNewRow();
            }
        }

        private void tableView1_RowUpdated(object sender, RowEventArgs e)
        {
            gridControl.RefreshData();
            isLocked = false;
        }
        #region DEL
        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete only acts on committed rows and never while a cell editor is open.
            if (e.Key.Equals(Key.Delete) && !tableView1.IsEditing && !tableView1.FocusedRowHandle.Equals(DevExpress.Xpf.Grid.DataControlBase.NewItemRowHandle))
                delLayoutImpressaoField();
        }

        private void delLayoutImpressaoField()
        {
            bStatus.Content = string.Empty;

            try
            {
                // Every selected row is removed by its Ide, then the grid is rebuilt from
                // objFields.
                MovimentoConfigBLL.del(objFields, gridControl.listIdesFromSelectedRows());
                fillGrids();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion
        private void biFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Closes without calling saveForm.
            Close();
        }
    }
}
