/*
 * Edits the settings of the Saidas view: one checkbox for showing the OS situation and number, and
 * a grid of layout fields from the SAIDA group. The constructor checks the permission, logs the
 * access and loads both settings objects. fillForm then copies them into the controls, and
 * fillGrids rebinds the grid from objFields. Grid events validate cells and rows, fill in new rows
 * and delete selected ones through MovimentoConfigBLL. isLocked pairs FocusedRowHandleChanged with
 * RowUpdated so that only one new row is appended at a time. F2 or Confirmar saves both objects
 * and closes the window, while Escape or Cancelar closes it without saving.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Entity;
using BLL;
using Util.Exceptions;
using Util.Extensions;
using static Util.Enumerators.Registro;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;

using Entity.Configs;
using BLL.Configs;

namespace MibeVio.Comercial.SaidaViewConfigUIs {
    public partial class SaidasViewConfigUI : DevExpress.Xpf.Core.DXWindow {

        /// <summary>
        /// Only its ExibirSituacaoENumeroOS flag is read into the checkbox and written back on
        /// save.
        /// </summary>
        private SaidasViewConfig obj;

        /// <summary>
        /// The grid is filtered from this object, and deletes, row validation and saving all act on
        /// it.
        /// </summary>
        public MovimentoConfig objFields;

        /// <summary>
        /// Set to the row being edited by ShowingEditor and InitNewRow; it is null when that row is
        /// not a LayoutImpressaoField.
        /// </summary>
        public LayoutImpressaoField newItem = new LayoutImpressaoField();
        public Field fields = new Field();
        
        /// <summary>
        /// A separate collection built by each fillGrids call, so the binding itself does not add
        /// grid rows to objFields.Fields.
        /// </summary>
        public ObservableCollection<LayoutImpressaoField> itemsProd = new ObservableCollection<LayoutImpressaoField>();

        /// <summary>
        /// Stays true from the moment a new row is appended until RowUpdated, so the focus landing
        /// on the invalid handle again does not append a second row.
        /// </summary>
        private Boolean isLocked = false;

        public SaidasViewConfigUI() {
            InitializeComponent();

            CommonBLL.valPermissao(Tela.SaidasViewConfig, BLL.Tipo.UTILIZAR);
            LogBLL.save(BLL.Tipo.UTILIZAR, Tela.SaidasViewConfig.logAcessou(), Tela.SaidasViewConfig);
            
            obj = SaidasViewConfigBLL.get();
            // fillForm replaces this with the stored configuration, so this instance only exists
            // until that call.
            objFields = new MovimentoConfig(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.SAIDA);
            fields = FieldBLL.createListFields(Field.TipoFields.SAIDAS_VIEW_FIELDS);
            DataContext = fields;
            fillForm();
        }

        void fillForm() {
            chkExibirOsSearchFields.IsChecked = obj.ExibirSituacaoENumeroOS;
            objFields = MovimentoConfigBLL.get(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.SAIDA);
            fillGrids();
        }

        void saveForm() {
            try {
                obj.ExibirSituacaoENumeroOS = chkExibirOsSearchFields.IsChecked.Value;
                SaidasViewConfigBLL.saveTransaction(obj);
                MovimentoConfigBLL.saveTransactionSaidasView(objFields);
                MessageBox.Show("Para que as configurações sejam aplicadas feche e abra a tela novamente");
                Close();
            } catch (Exception ex) {
                // On failure the window stays open and the error text is shown in the status bar.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.F2))
                saveForm();
            else if (e.Key.Equals(Key.Escape))
                Close();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) => saveForm();
        private void btnCancelar_Click(object sender, RoutedEventArgs e) => Close();

        void delLayoutImpressaoField() {
            bStatus.Content = string.Empty;
            try {
                // Deletes by the Ide of every selected row, then rebuilds the grid from objFields.
                MovimentoConfigBLL.del(objFields, gridControl.listIdesFromSelectedRows());
                fillGrids();
            } catch (Exception ex) {
                bStatus.Content = ex.Message;
            }
        }


        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Skipped while a cell editor is open, so Delete still edits text there, and skipped
            // when no row is focused.
            if (e.Key.Equals(Key.Delete) && !tableView1.IsEditing && !tableView1.FocusedRowHandle.Equals(DataControlBase.InvalidRowHandle)) {
                delLayoutImpressaoField();
            }
        }


        private void tableView1_ValidateCell(object sender, GridCellValidationEventArgs e) {
            try {
                bStatus.Content = string.Empty; ;
                // Posicao must be nonzero and Nome non-empty. Values in any other column are
                // committed at once when the row handle is valid.
                if (e.Column.Equals(gridControl.Columns["Posicao"])) {
                    if (e.Value == null || e.Value.toInt().isZero())
                        throw new ExceptionFP("Valor não pode ser zero");
                } else if (e.Column.Equals(gridControl.Columns["Nome"])) {
                    if (e.Value == null || e.Value.ToString().isEmpty())
                        throw new ExceptionFP("Informe o campo");
                } else if (!e.RowHandle.Equals(DataControlBase.InvalidRowHandle))
                    tableView1.CommitEditing();
            } catch (Exception ex) {
                // A failed check cancels the whole row edit, not only the cell.
                tableView1.CancelRowEdit();
                bStatus.Content = ex.Message;
            }
        }

        
        private void tableView1_ValidateRow(object sender, GridRowValidationEventArgs e) {
            bStatus.Content = string.Empty;
            try {
                
                object row = tableView1.Grid.GetRow(e.RowHandle);
                if (row == null) return;
                
                MovimentoConfigBLL.validateAndAddField(objFields, row, e);                
            } catch (Exception ex) {
                tableView1.CancelRowEdit();
                bStatus.Content = ex.Message;
                // Refreshes the grid so it drops what the cancelled edit left on screen.
                gridControl.RefreshData();
            }
        }
        
        private void tableView1_ShowingEditor(object sender, ShowingEditorEventArgs e) {

            if (e.Column.Equals(gridControl.Columns["Tamanho"])) {
                var CurrentData = tableView1.Grid.GetRow(e.RowHandle);
                newItem = CurrentData as LayoutImpressaoField;

                // A custom text field has no size, so its Tamanho is forced to 0 and the editor is
                // not opened.
                if (newItem.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.TEXTO_PERSONALIZADO.ToString())) {
                    gridControl.SetCellValue(e.RowHandle, gridControl.Columns["Tamanho"], 0);
                    e.Cancel = true;
                }
                
            }            
        }

        private void tableView1_InitNewRow(object sender, InitNewRowEventArgs e) {
            try {

                var CurrentData = tableView1.Grid.GetRow(e.RowHandle);
                newItem = CurrentData as LayoutImpressaoField;

                // New rows get a fresh Guid as Ide, Posicao 1 so they pass the nonzero check, and
                // Tamanho 0.
                gridControl.SetCellValue(e.RowHandle, colIde, Guid.NewGuid());
                gridControl.SetCellValue(e.RowHandle, colPosicao, 1);
                gridControl.SetCellValue(e.RowHandle, colTamanho, 0);
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void tableView1_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e) {
            // When no row is focused, a new row is appended once and the lock is set.
            if (!isLocked && tableView1.FocusedRowHandle.Equals(DataControlBase.InvalidRowHandle)) {
                isLocked = true;
                tableView1.AddNewRow();
            }
        }

        private void tableView1_RowUpdated(object sender, RowEventArgs e) {
            gridControl.RefreshData();
            isLocked = false;
        }

        void fillGrids() {

            // Keeps only active entries of the SAIDA group. For example, an inactive SAIDA entry
            // stays in objFields but is not shown in the grid.
            itemsProd = new ObservableCollection<LayoutImpressaoField>(objFields.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.SAIDA.toInt()) && i.Status.Equals(Util.Enumerators.Registro.Status.Ativo.toInt())));

            gridControl.ItemsSource = itemsProd;
            gridControl.RefreshData();
        }

    }
}
