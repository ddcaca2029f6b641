/*
 * Edits a branch's Simples Nacional revenue records in a grid and sends each row to the business
 * layer as soon as the grid validates it. Records are read into listFaturamentos, by default for
 * the last year or on request for every year, and fillGrid rebuilds the bound collection from that
 * list without the records whose Status is the deleted value. The isLocked flag links the
 * new-item-row focus handler to RowUpdated, so AddNewRow runs once for each new row. New rows that
 * pass validation are added to listFaturamentos, so later rebuilds keep them. The two buttons fill
 * in the product or service revenue of the focused row.
 */
using BLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Estoque.ImpostoUIs
{
    public partial class TabelaSimplesNacionalFaturamentoUI : ThemedWindow
    {
        #region declarations

        /// <summary>
        /// Source for every rebuild of the grid. It keeps deleted records too, and delFaturamento
        /// looks records up here by Ide. New rows get into it only through
        /// tableViewFaturamento_ValidateRow.
        /// </summary>
        public List<TabelaSimplesNacionalFaturamento> listFaturamentos = new List<TabelaSimplesNacionalFaturamento>();

        /// <summary>
        /// Filtered collection bound to the grid. fillGrid replaces the whole instance each time,
        /// so a reference kept from an earlier call no longer matches the grid.
        /// </summary>
        public ObservableCollection<TabelaSimplesNacionalFaturamento> tabelaFaturamentos = new ObservableCollection<TabelaSimplesNacionalFaturamento>();

        /// <summary>
        /// Set when focus on the new-item row starts a new row, and cleared in RowUpdated once that
        /// row is committed, so focusing the new-item row again before then does not start a second
        /// row.
        /// </summary>
        private bool isLocked = false;

        #endregion
        #region functions

        public TabelaSimplesNacionalFaturamentoUI()
        {
            // The window is set up first, so the named grid and status controls exist before
            // fillForm uses them.
            initializeWindow();

            fillForm();
        }
        private void initializeWindow()
        {
            InitializeComponent();

            CommonBLL.verifBlockedByModoBridge();

            CommonBLL.valPermissao(Tela.TabelaSimplesNacionalFaturamento, Tipo.Alterar);

            LogBLL.save(Tipo.Alterar, Tela.TabelaSimplesNacionalFaturamento.logAcessou(), Tela.TabelaSimplesNacionalFaturamento);
        }
        /// <summary>
        /// When listCompleto is true, every record of the branch is read; when it is false, only
        /// the last year is read. In both cases the list is replaced whole and the grid rebuilt. If
        /// the read throws, the previous list stays and the message appears in the status bar.
        /// </summary>
        private void fillForm(bool listCompleto = false)
        {
            try
            {
                if (listCompleto)
                    listFaturamentos = TabelaSimplesNacionalFaturamentoBLL.listFaturamentosByFilial();
                else
                    listFaturamentos = TabelaSimplesNacionalFaturamentoBLL.listUltimoAnoByFilial();

                fillGrid();
            }
            catch (Exception e)
            {
                this.bStatus.Content = e.getExceptionMessage();
            }
        }
        private void fillGrid()
        {
            // Status holds the integer form of the enum. A record that delFaturamento marks as
            // deleted stays in listFaturamentos but is left out here.
            tabelaFaturamentos = new ObservableCollection<TabelaSimplesNacionalFaturamento>(listFaturamentos.Where(i => !i.Status.Equals(EnumExtension.toInt(Registro.Status.Excluído))));
            gridFaturamento.ItemsSource = tabelaFaturamentos;
            gridFaturamento.RefreshData();
        }
        /// <summary>
        /// Marks the selected record as deleted, saves it and hides it, as other changes in this
        /// window are saved at once.
        /// </summary>
        private void delFaturamento()
        {
            try
            {
                // The Ide of the selected row is looked up in listFaturamentos. When nothing is
                // selected or no record matches, an empty entity is used, so the Ide check below
                // raises the "select a record" message instead of a null reference error.
                TabelaSimplesNacionalFaturamento c = this.listFaturamentos.FirstOrDefault(i => i.Ide.Equals(gridFaturamento.getGuidValueFromSelectedItem("Ide"))) ?? new TabelaSimplesNacionalFaturamento();
                
                if (c.Ide.isNotEmpty())
                    c.Status = Registro.Status.Excluído.toInt();
                else
                    throw new ExceptionFP("Selecione um registro para deletar.");

                // The row is hidden only after the save returns. If the save throws, fillGrid is
                // skipped and the message goes to the status bar.
                TabelaSimplesNacionalFaturamentoBLL.saveTransaction(c);

                this.fillGrid();
            }
            catch (Exception e)
            {
                this.bStatus.Content = e.getExceptionMessage();
            }
        }

        #endregion
        #region events

        private void gridFaturamento_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Delete is ignored while a cell editor is open, so the key still works inside the
            // editor.
            if (e.Key.Equals(Key.Delete) && !this.tableViewFaturamento.IsEditing)
                delFaturamento();
        }
        private void tableViewFaturamento_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            // As soon as the new-item row gets focus, a new row is started and InitNewRow fills
            // its defaults.
            if (isLocked == false && tableViewFaturamento.FocusedRowHandle == GridControl.NewItemRowHandle)
            {
                isLocked = true;
                tableViewFaturamento.AddNewRow();
            }
        }
        private void tableViewFaturamento_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                // Each new row gets a fresh Guid, the branch code of the logged-in user, the
                // current date and zero for the product, service and total revenue.
                this.gridFaturamento.SetCellValue(e.RowHandle, this.colIde, Guid.NewGuid());
                this.gridFaturamento.SetCellValue(e.RowHandle, this.colFilial, Login.get.Filial.Codigo);
                this.gridFaturamento.SetCellValue(e.RowHandle, this.colData, DateTime.Now);
                this.gridFaturamento.SetCellValue(e.RowHandle, this.colFaturamentoProduto, 0.00);
                this.gridFaturamento.SetCellValue(e.RowHandle, this.colFaturamentoServico, 0.00);
                this.gridFaturamento.SetCellValue(e.RowHandle, this.colFaturamentoTotal, 0.00);
            }
            catch (Exception c)
            {
                this.bStatus.Content = c.getExceptionMessage();
            }
        }
        private void tableViewFaturamento_RowUpdated(object sender, RowEventArgs e)
        {
            // Runs after the row is committed. Clearing isLocked here lets the next focus on the
            // new-item row add another row.
            gridFaturamento.RefreshData();

            isLocked = false;
        }
        private void tableViewFaturamento_ValidateRow(object sender, GridRowValidationEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;

                // GetRow returns the bound entity, so the values already typed into the cells are
                // what gets saved. A null row becomes an empty entity.
                TabelaSimplesNacionalFaturamento c = (TabelaSimplesNacionalFaturamento)this.gridFaturamento.GetRow(e.RowHandle) ?? new TabelaSimplesNacionalFaturamento();

                TabelaSimplesNacionalFaturamentoBLL.saveTransaction(c);

                // Only rows that come from the new-item row are added to the list, because edited
                // rows are entities already taken from listFaturamentos.
                if (e.RowHandle == GridControl.NewItemRowHandle)
                    this.listFaturamentos.Add(c);

            }
            catch (Exception c)
            {
                // If the save fails, the row edit is undone, the message is shown and the grid is
                // redrawn with the values it had before.
                this.tableViewFaturamento.CancelRowEdit();
                this.bStatus.Content = c.getExceptionMessage();
                this.gridFaturamento.RefreshData();
            }
        }
        private void tableViewFaturamento_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
        
                // The value is converted to decimal, and only a value below zero is rejected. Zero
                // passes, and a rejected value undoes the whole row edit.
                if (Util.Extensions.ObjectExtension.toDecimal(e.Value).isLessThanZero())
                    throw new Exception("Valor não pode ser zero.");
            }
            catch (Exception c)
            {
                this.tableViewFaturamento.CancelRowEdit();
                this.bStatus.Content = c.getExceptionMessage();
            }
        }
        private void BtnFaturamentoProduto_Click(object sender, RoutedEventArgs e)
        {
            updateFaturamentoProduto();
        }
        private void updateFaturamentoProduto()
        {
            try
            {
                // The Data of the focused row sets the period, and false asks for product revenue.
                // The active editor is then given the same value, so the open cell shows it. If no
                // row is focused or the editor is not a TextEdit, the exception is shown in the
                // status bar.
                var c = ((TabelaSimplesNacionalFaturamento)this.tableViewFaturamento.Grid.GetFocusedRow());
                c.FaturamentoProduto = TabelaSimplesNacionalFaturamentoBLL.getFaturamentoPeriodo(c.Data, false);

                ((DevExpress.Xpf.Editors.TextEdit)this.tableViewFaturamento.ActiveEditor).EditValue = c.FaturamentoProduto;
            }
            catch (Exception e)
            {
                this.bStatus.Content = e.getExceptionMessage();
            }
        }
        private void BtnFaturamentoServico_Click(object sender, RoutedEventArgs e)
        {
            updateFaturamentoServico();
        }
        private void updateFaturamentoServico()
        {
            try
            {
                var c = ((TabelaSimplesNacionalFaturamento)this.tableViewFaturamento.Grid.GetFocusedRow());
                // Same as updateFaturamentoProduto, except that true asks for service revenue.
                c.FaturamentoServico = TabelaSimplesNacionalFaturamentoBLL.getFaturamentoPeriodo(c.Data, true);

                ((DevExpress.Xpf.Editors.TextEdit)this.tableViewFaturamento.ActiveEditor).EditValue = c.FaturamentoServico;
            }
            catch (Exception e)
            {
                this.bStatus.Content = e.getExceptionMessage();
            }
        }
        /// <summary>
        /// Reloads all records for the branch. The list is read again, so the grid shows what is
        /// saved.
        /// </summary>
        private void biCarregarTodos_ItemClick(object sender, ItemClickEventArgs e)
        {
            fillForm(true);
        }
        private void biCarregarUltimoAno_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Goes back to the default list, which holds only the last year.
            fillForm();
        }

        #endregion
    }
}
