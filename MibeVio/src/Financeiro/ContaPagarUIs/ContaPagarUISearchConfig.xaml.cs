/*
 * A configuration window for the fields of the payables search, stored as LayoutImpressaoField
 * rows inside a MovimentoConfig. The constructor applies the user's theme, checks the consult
 * permission, logs the access and loads the config through fillForm. The grid shows only rows of
 * the CONTA_PAGAR_CONFIG group with status CADASTRADO. Cell and row validation, row creation and
 * Delete all change objFields through MovimentoConfigBLL. Saving checks the change permission,
 * commits any open edit and writes objFields; every error is shown in bStatus instead of being
 * raised.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using Util.Enumerators;
using System.Collections.ObjectModel;
using Entity.Configs;
using BLL;
using BLL.Configs;
using Util.Extensions;
using Util.Exceptions;
using Entity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace MibeVio.Financeiro.ContaPagarUIs
{
    public partial class ContaPagarUISearchConfig : ThemedWindow, IDisposable
    {
        public MovimentoConfig objFields;
        public void Dispose()
        {

        }

        public LayoutImpressaoField newItem = new LayoutImpressaoField();

        public Field fields = new Field();

        public ContaPagarUISearchConfig()
        {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();

            CommonBLL.valPermissao(Tela.ContaPagarViewConfig, Tipo.CONSULTAR);
            LogBLL.save(Tipo.CONSULTAR, Tela.ContaPagarViewConfig.logAcessou(), Tela.ContaPagarViewConfig);


            // fillForm replaces this object with the one that MovimentoConfigBLL.get loads.
            objFields = new MovimentoConfig(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.CONTA_PAGAR_CONFIG);

            fields = FieldBLL.createListFields(Field.TipoFields.SUPER_BUSCA_CONTAPAGAR);
            // The field list built for SUPER_BUSCA_CONTAPAGAR becomes the window's DataContext;
            // the grid is fed separately by fillGrids.
            DataContext = fields;

            fillForm();
        }

        private void saveForm(bool close)
        {
            try
            {
                CommonBLL.valPermissao(Tela.ContaPagarViewConfig, Tipo.ALTERAR);

                // Committing first means a cell still being edited reaches its row before
                // objFields is saved.
                tableView1.CommitEditing();
                ContaPagarViewConfigBLL.saveTransaction(objFields);

                bStatus.Content = "Gravado com sucesso!";

                // The window closes only after a successful save; on an exception it stays open
                // and shows the message.
                if (close) Close();
            }
            catch (Exception e1)
            {
                bStatus.Content = e1.getExceptionMessage();
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e) => saveForm(true);

        public ObservableCollection<LayoutImpressaoField> itemsProd = new ObservableCollection<LayoutImpressaoField>();

        private void fillGrids()
        {
            // The grid gets a new collection each time, so items added or removed through
            // objFields appear only after fillGrids runs again.
            itemsProd = new ObservableCollection<LayoutImpressaoField>(objFields.Fields.FindAll(i =>
                i.Grupo.Equals(LayoutImpressao.GRUPO.CONTA_PAGAR_CONFIG.toInt())
                & i.Status.Equals(Registro.Status.CADASTRADO.toInt())));
            gridControl.ItemsSource = itemsProd;
            gridControl.RefreshData();
        }

        private void fillForm()
        {
            objFields =
                MovimentoConfigBLL.get(MovimentoConfig.WINDOWS_MOVIMENTO_CONFIG.CONTA_PAGAR_CONFIG);

            fillGrids();
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                saveForm(true);
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e) => saveForm(true);

        private void tableView1_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                // A zero Posicao or an empty Nome throws, and the catch cancels the row edit and
                // shows the message. For example, typing 0 in Posicao undoes the edit.
                if (e.Column.Equals(gridControl.Columns["Posicao"]) && e.Value.toInt().isZero())
                    throw new ExceptionFP("Valor não pode ser zero");
                if (e.Column.Equals(gridControl.Columns["Nome"]) && e.Value.ToString().isEmpty())
                    throw new ExceptionFP("Informe o campo");

                // Existing rows are committed at once, but the new-item row is left open so its
                // row validation can add it.
                if (!e.RowHandle.Equals(GridControl.NewItemRowHandle)) tableView1.CommitEditing();
            }
            catch (Exception e1)
            {
                tableView1.CancelRowEdit();
                bStatus.Content = e1.getExceptionMessage();
            }
        }

        private void tableView1_ValidateRow(object sender, GridRowValidationEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                var selItem = gridControl.GetRow(e.RowHandle);
                // A handle without a row is skipped.
                if (selItem == null) return;

                // validateAndAddField both checks the row and adds it to objFields; on failure the
                // edit is undone and the grid is redrawn.
                MovimentoConfigBLL.validateAndAddField(objFields, selItem, e);
            }
            catch (Exception e1)
            {
                tableView1.CancelRowEdit();
                bStatus.Content = e1.getExceptionMessage();
                gridControl.RefreshData();
            }
        }

        private void tableView1_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            if (e.Column.Equals(gridControl.Columns["Tamanho"]))
            {
                var selItem = gridControl.GetRow(e.RowHandle);
                newItem = selItem as LayoutImpressaoField;

                // The items total always gets width 0 and its width editor never opens.
                if (newItem.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.Totalizador_Itens.ToString()))
                {
                    // The width is written before e.Cancel so the cell keeps 0 even though its
                    // editor stays closed.
                    gridControl.SetCellValue(e.RowHandle, gridControl.Columns["Tamanho"], 0);
                    e.Cancel = true;
                }
            }
        }

        private void tableView1_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                var selItem = gridControl.GetRow(e.RowHandle);
                newItem = selItem as LayoutImpressaoField;

                // A new row gets a fresh Guid, Posicao 1 so that it passes the zero check, and
                // Tamanho 0.
                gridControl.SetCellValue(e.RowHandle, colIde, Guid.NewGuid());
                gridControl.SetCellValue(e.RowHandle, colPosicao, 1);
                gridControl.SetCellValue(e.RowHandle, colTamanho, 0);
            }
            catch (Exception e1)
            {
                bStatus.Content = e1.getExceptionMessage();
            }
        }

        /// <summary>
        /// Set when focus on the new-item row starts a row and cleared in RowUpdated, so AddNewRow
        /// runs once for each new row until that row is saved.
        /// </summary>
        private bool isLocked = false;
        private void tableView1_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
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

        private delegate void SimpleDelegate();

        private void gridControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete is ignored while a cell is being edited or the new-item row has focus, so
            // inside an editor the key still edits text.
            if (e.Key.Equals(Key.Delete) && !tableView1.IsEditing &&
                !tableView1.FocusedRowHandle.Equals(GridControl.NewItemRowHandle)) delLayoutImpressaoField();
        }

        private void delLayoutImpressaoField()
        {
            bStatus.Content = string.Empty;
            try
            {
                // Every selected row is removed by its id, and fillGrids then rebuilds the grid
                // from objFields.
                MovimentoConfigBLL.del(objFields, gridControl.listIdesFromSelectedRows());
                fillGrids();
            }
            catch (Exception e1)
            {
                bStatus.Content = e1.getExceptionMessage();
            }
        }

        private void biFechar_ItemClick(object sender, ItemClickEventArgs e) => Close();
    }
}
