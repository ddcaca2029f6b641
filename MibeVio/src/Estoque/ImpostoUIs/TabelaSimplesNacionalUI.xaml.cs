/*
 * Edits the Simples Nacional bracket tables one anexo at a time in a grid that saves each row when
 * the grid validates it. All records are read once into listTabelasSN when the window opens.
 * fillGrid shows the active records of one anexo: Anexo1 at start-up, then the anexo chosen in
 * cbAnexo. Deleting marks each selected record with the deleted status, saves it and rebuilds the
 * grid for the current anexo. isLocked keeps the new-item-row focus handler from calling AddNewRow
 * again while a new row is open.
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
    public partial class TabelaSimplesNacionalUI : ThemedWindow
    {
        #region declarations

        /// <summary>
        /// Read once in initializeWindow and not read again. New rows are added by ValidateRow, and
        /// deletions only change Status, so fillGrid can work from this list alone.
        /// </summary>
        public List<TabelaSimplesNacional> listTabelasSN = new List<TabelaSimplesNacional>();

        public ObservableCollection<TabelaSimplesNacional> tabelaAnexos = new ObservableCollection<TabelaSimplesNacional>();

        /// <summary>
        /// Flips on each focus of the new-item row: false to true adds a row, and true to false
        /// adds none. After a failed save it is true, so the next focus there only clears it.
        /// </summary>
        private bool isLocked = false;

        #endregion
        #region functions

        public TabelaSimplesNacionalUI()
        {
            initializeWindow();
        }
        private void initializeWindow()
        {
            InitializeComponent();

            CommonBLL.verifBlockedByModoBridge();

            CommonBLL.valPermissao(Tela.TabelaSimplesNacional, Tipo.Alterar);

            LogBLL.save(Tipo.Alterar, Tela.TabelaSimplesNacional.logAcessou(), Tela.TabelaSimplesNacional);

            this.listTabelasSN = TabelaSimplesNacionalBLL.list();

            // Anexo1 is shown first, whatever value cbAnexo holds at this point.
            fillGrid(TabelaSimplesNacional.ANEXO_SIMPLES_NACIONAL.Anexo1.toInt());
        }
        private void cbAnexo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillGrid(cbAnexo.getIntValue());
        }
        private void fillGrid(int anexo)
        {
            // Keeps rows whose Anexo equals the chosen number and whose Status is active. For
            // example, with anexo 3 only the active rows of Anexo 3 are bound.
            this.tabelaAnexos = new ObservableCollection<TabelaSimplesNacional>(this.listTabelasSN.FindAll(i => i.Anexo.Equals(anexo) && i.Status.Equals(Registro.Status.Ativo.toInt())));
            this.gridAnexo.ItemsSource = this.tabelaAnexos;
            this.gridAnexo.RefreshData();
        }
        private void delAnexo()
        {
            try
            {
                this.bStatus.Content = string.Empty;

                TabelaSimplesNacional c = new TabelaSimplesNacional();

                // Several rows can be deleted at once. Each row is matched in listTabelasSN by
                // reading the display text of its Ide cell as a Guid, and each is saved on its
                // own. If a save throws partway through, the rows handled before it stay deleted
                // and the grid is not rebuilt.
                if (this.tableViewAnexo.Grid.GetSelectedRowHandles().Count().isGreaterThanZero())
                {
                    foreach (var rowHandle in this.tableViewAnexo.Grid.GetSelectedRowHandles())
                    {
                        c = this.listTabelasSN.FirstOrDefault(i => i.Ide.Equals(gridAnexo.GetCellDisplayText(rowHandle, this.tableViewAnexo.Grid.Columns["Ide"]).toGuid())); 

                        c.Status = Registro.Status.Excluído.toInt();

                        TabelaSimplesNacionalBLL.saveTransaction(c);
                    }
                }
                else
                    throw new ExceptionFP("Selecione um registro.");

                fillGrid(cbAnexo.getIntValue());
            }
            catch (Exception e)
            {
                this.bStatus.Content = e.getExceptionMessage();
            }
        }

        #endregion
        #region events

        private void gridAnexo_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Delete is also skipped on the new-item row, which has no saved record to mark.
            if (e.Key.Equals(Key.Delete) && !this.tableViewAnexo.IsEditing && this.tableViewAnexo.FocusedRowHandle != DevExpress.Xpf.Grid.GridControl.NewItemRowHandle)
                delAnexo();
        } 
        private void tableViewAnexo_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            if (isLocked == false && tableViewAnexo.FocusedRowHandle == GridControl.NewItemRowHandle)
            {
                isLocked = true;
                tableViewAnexo.AddNewRow();
            }
            else if (isLocked == true && tableViewAnexo.FocusedRowHandle == GridControl.NewItemRowHandle)
                isLocked = false;
        }
        private void tableViewAnexo_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                this.gridAnexo.SetCellValue(e.RowHandle, this.colAnexoIde, Guid.NewGuid());
                // The new row takes its anexo from cbAnexo, so it belongs to the table on screen.
                // The lower limit, upper limit, rate and value to reduce start at zero.
                this.gridAnexo.SetCellValue(e.RowHandle, this.colAnexo, cbAnexo.getIntValue());
                this.gridAnexo.SetCellValue(e.RowHandle, this.colAnexoLimInferior, 0.00);
                this.gridAnexo.SetCellValue(e.RowHandle, this.colAnexoLimSuperior, 0.00);
                this.gridAnexo.SetCellValue(e.RowHandle, this.colAnexoAliquota, 0.00);
                this.gridAnexo.SetCellValue(e.RowHandle, this.colAnexoValorReduzir, 0.00);
            }
            catch (Exception c)
            {
                this.bStatus.Content = c.getExceptionMessage();
            }
        }
        private void tableViewAnexo_RowUpdated(object sender, RowEventArgs e)
        {
            gridAnexo.RefreshData();
        }
        private void tableViewAnexo_ValidateRow(object sender, GridRowValidationEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;

                // GetRow returns the bound entity with the typed values. A null row becomes an
                // empty entity before it is saved.
                TabelaSimplesNacional c = (TabelaSimplesNacional)this.gridAnexo.GetRow(e.RowHandle) ?? new TabelaSimplesNacional();

                TabelaSimplesNacionalBLL.saveTransaction(c);

                // Only new rows are added, because edited rows are already in listTabelasSN.
                if (e.RowHandle == GridControl.NewItemRowHandle)
                    listTabelasSN.Add(c);

            }
            catch (Exception c)
            {
                // The edit is undone and isLocked is set, so the next focus on the new-item row
                // clears the flag instead of adding another row.
                this.tableViewAnexo.CancelRowEdit();
                this.bStatus.Content = c.getExceptionMessage();
                this.isLocked = true;
            }
        }

        private void tableViewAnexo_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;

                // Only a value below zero is rejected. Zero passes, and a rejected value undoes
                // the whole row edit.
                decimal valor = Util.Extensions.ObjectExtension.toDecimal(e.Value);
                if (valor.isLessThanZero())
                    throw new Exception("Valor não pode ser zero.");
            }
            catch (Exception c)
            {
                this.tableViewAnexo.CancelRowEdit();
                this.bStatus.Content = c.getExceptionMessage();

            }
        }

        #endregion
    }
}
