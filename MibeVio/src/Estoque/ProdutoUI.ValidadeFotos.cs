/*
 * Handles the product window's expiry-date grid, additional-code grid, taxable-unit lookup, photo
 * editor, nutrition fields and code-generation buttons, all working on the product held in obj.
 * Grid edits are mirrored into both the grid's own item collections (itemsValidade,
 * itemsCodigoAdicional) and obj's lists, and BLL helpers validate or apply each change. The photo
 * being edited lives in selFoto: fillFotoForEdit pushes it into the form, adicionaOrRemoveFoto
 * reads the form back into it, and fillListFotos rebuilds the thumbnails from obj afterwards. Each
 * handler catches its own errors and shows the message in bStatus instead of letting them
 * propagate.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Ribbon;
using MibeVio.Estoque.UnidadesUI;
using Util.Extensions;
using Util.Exceptions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Entity.Enumerators;
using Entity;
using System.Windows.Controls;
using Image = System.Windows.Controls.Image;
using System.Threading.Tasks;
using System.Windows.Threading;
using Entity.Designer;
using BLL;

namespace MibeVio.Estoque
{
    public partial class ProdutoUI : DXRibbonWindow
    {
        /// <summary>
        /// Reconciles the edited expiry row with obj.ProdutoValidade. A row without an Ide either
        /// matches an existing entry with the same date, which cancels the edit, or becomes a new
        /// entry. A row with an Ide has its new date copied into both collections. Any exception
        /// cancels the edit, shows its message and refreshes the grid.
        /// </summary>
        private void tableValidade_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                var rowData = gcValidade.GetRow(e.RowHandle);
                ProdutoValidade newItemValidade = rowData as ProdutoValidade;

                // A null row ends validation with no changes; the cast result is only used after
                // this check.
                if (rowData == null) return;

                if (newItemValidade.Ide.isEmpty())
                {
                    // The date cell is converted through its string form and compared with every
                    // entry's Validade; when none matches, a fresh ProdutoValidade with an empty
                    // Ide stands in and takes the new-entry branch below.
                    newItemValidade =
                        obj.ProdutoValidade
                            .Where(i => i.Validade.Equals(gcValidade.GetCellValue(e.RowHandle, colDataValidade).ToString().toDateTime()))
                            .FirstOrDefault() ?? new ProdutoValidade();

                    if (newItemValidade.Ide.isEmpty())
                    {
                        newItemValidade.Validade = gcValidade.GetCellValue(e.RowHandle, colDataValidade).ToString().toDateTime();
                        // The Ide assigned here is copied onto the grid item with the same date,
                        // so both collections share one identifier and later edits of this row
                        // take the Ide branch.
                        newItemValidade.Ide = newItemValidade.Ide.genGuidIfEmpty();

                        // If itemsValidade holds no item with this date, FirstOrDefault returns
                        // null and the resulting exception reaches the catch block, which cancels
                        // the edit.
                        itemsValidade.Where(i => i.Validade.Equals(newItemValidade.Validade)).FirstOrDefault().Ide = newItemValidade.Ide;
                        // Validation runs before the entry is added, so an exception from it
                        // leaves obj.ProdutoValidade unchanged.
                        ProdutoValidadeBLL.isValid(newItemValidade);
                        // Only a row committed from the grid's new-item row is appended to
                        // obj.ProdutoValidade; other row handles do not add it there.
                        if (e.RowHandle.Equals(DevExpress.Xpf.Grid.GridControl.NewItemRowHandle)) obj.ProdutoValidade.Add(newItemValidade);
                    }
                    else
                    {
                        // A date already present in obj.ProdutoValidade is not added again; the
                        // row edit is reverted instead.
                        tableValidade.CancelRowEdit();
                    }
                }
                else
                {
                    // Existing entries are found by Ide in both the grid collection and
                    // obj.ProdutoValidade, and each gets the new date so the two stay in step.
                    itemsValidade.Where(i => i.Ide.Equals(newItemValidade.Ide)).FirstOrDefault().Validade = gcValidade.GetCellValue(e.RowHandle, colDataValidade).ToString().toDateTime();
                    obj.ProdutoValidade.Where(i => i.Ide.Equals(newItemValidade.Ide)).FirstOrDefault().Validade = gcValidade.GetCellValue(e.RowHandle, colDataValidade).ToString().toDateTime();
                }
            }
            catch (Exception ex)
            {
                tableValidade.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
                gcValidade.RefreshData();
            }
        }

        /// <summary>
        /// Seeds a new expiry row with an empty Guid and today's date; the empty Ide is what sends
        /// the row into the new-entry branch of tableValidade_ValidateRow.
        /// </summary>
        private void tableValidade_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            try
            {
                var rowData = gcValidade.GetRow(e.RowHandle);
                newItemValidade = rowData as ProdutoValidade;

                gcValidade.SetCellValue(e.RowHandle, colIde, Guid.Empty);
                gcValidade.SetCellValue(e.RowHandle, colDataValidade, DateTime.Today); 
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Focusing the new-item row starts a new row. isLocked stops further AddNewRow calls until
        /// tableValidade_RowUpdated clears it after a row is saved.
        /// </summary>
        private void tableValidade_FocusedRowHandleChanged(object sender, DevExpress.Xpf.Grid.FocusedRowHandleChangedEventArgs e)
        {
            if (isLocked) return;

            if (tableValidade.FocusedRowHandle == DevExpress.Xpf.Grid.GridControl.NewItemRowHandle)
            {
                isLocked = true;
                tableValidade.AddNewRow();
            }
        }

        private void tableValidade_RowUpdated(object sender, DevExpress.Xpf.Grid.RowEventArgs e)
        {
            // The grid is refreshed before unlocking, so the next focus change sees the updated
            // rows.
            gcValidade.RefreshData();
            isLocked = false;
        }

        /// <summary>
        /// Rebuilds itemsCodigoAdicional from the active codes of obj and rebinds the grid; later
        /// edits and deletions work on this new collection, not the previous one.
        /// </summary>
        private void fillCodigoAdicionalGrid()
        {
            itemsCodigoAdicional = new ObservableCollection<ProdutoCodigoAdicional>(obj.CodigoAdicionalOnlyAtivo);
            gridCodigoAdicional.ItemsSource = itemsCodigoAdicional;
            gridCodigoAdicional.RefreshData();
        }

        /// <summary>
        /// For the CodigoAdicional column, a null or empty value is rejected, and a temporary item
        /// built from the value is checked for duplicates against itemsCodigoAdicional with
        /// config.BloquearDuplicadoCodigoAdicional passed through. For other columns an existing
        /// row's edit is committed at once, while the new-item row stays in edit mode. Only
        /// ExceptionFP is caught; it cancels the row edit and shows the message.
        /// </summary>
        private void tableViewCodigoAdicional_ValidateCell(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                if (e.Column.Equals(gridCodigoAdicional.Columns["CodigoAdicional"]))
                {
                    if ((e.Value == null) || (((string)e.Value).isEmpty())) throw new ExceptionFP("Código inválido");

                    // The temporary item only feeds the duplicate check and is not added to any
                    // collection here.
                    ProdutoCodigoAdicional newItem = new ProdutoCodigoAdicional
                    {
                        Ide = Guid.NewGuid(),
                        CodigoAdicional = e.Value.ToString(),
                        Produto__Ide = obj.Ide
                    };

                    ProdutoCodigoAdicionalBLL.isValidDuplicado(config.BloquearDuplicadoCodigoAdicional, newItem, itemsCodigoAdicional);

                }
                else
                {
                    if (!e.RowHandle.Equals(DevExpress.Xpf.Grid.GridControl.NewItemRowHandle)) tableViewCodigoAdicional.CommitEditing();
                }
            }
            catch (ExceptionFP Fi)
            {
                tableViewCodigoAdicional.CancelRowEdit();
                bStatus.Content = Fi.getExceptionMessage();
            }
        }

        /// <summary>
        /// Delete removes the selected additional codes only when the grid is not editing and focus
        /// is not on the new-item row, so while a cell is being edited the key is left to the
        /// editor. With no rows selected an ExceptionFP is raised and its message shown. After a
        /// removal the grid is rebuilt from obj.
        /// </summary>
        private void gridCodigoAdicional_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Delete))
                {
                    if (!tableViewCodigoAdicional.IsEditing && !(tableViewCodigoAdicional.FocusedRowHandle.Equals(DevExpress.Xpf.Grid.GridControl.NewItemRowHandle)))
                    {
                        bStatus.Content = string.Empty;

                        if (gridCodigoAdicional.GetSelectedRowHandles().Count().isGreaterThanZero())
                            ProdutoCodigoAdicionalBLL.setRemoveCodigoAdicional(obj, itemsCodigoAdicional, gridCodigoAdicional.listIdesFromSelectedRows());
                        else throw new ExceptionFP("Selecione um registro.");

                        fillCodigoAdicionalGrid();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void tableViewCodigoAdicional_FocusedRowHandleChanged(object sender, DevExpress.Xpf.Grid.FocusedRowHandleChangedEventArgs e)
        {
        }

        /// <summary>
        /// A new additional-code row gets its own Guid and the current product's Ide before the
        /// user types the code.
        /// </summary>
        private void tableViewCodigoAdicional_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            try
            {
                gridCodigoAdicional.SetCellValue(e.RowHandle, colIdeCodigoAdicional, Guid.NewGuid());
                gridCodigoAdicional.SetCellValue(e.RowHandle, colProduto__IdeCodigoAdicional, obj.Ide);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void SearchUnidadeTributavel_Click(object sender, RoutedEventArgs e) => callSearchUnidadeTributavel(txtUnidadeTributavel.Text);
        /// <summary>
        /// Opens the unit search dialog filtered by the given text and, once it closes, takes its
        /// selectedObject as the taxable unit and shows it.
        /// </summary>
        private void callSearchUnidadeTributavel(string filtro)
        {
            try
            {
                using (Unidade_SearchUI unidade = new Unidade_SearchUI(filtro))
                {
                    unidade.ShowDialog();
                    selUnidadeTributavel = unidade.selectedObject;
                    fillUnidadeTributavel();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Shows the selected unit's code in the text box and its description in the label; each
        /// caller assigns selUnidadeTributavel just before calling.
        /// </summary>
        private void fillUnidadeTributavel()
        {
            txtUnidadeTributavel.EditValue = selUnidadeTributavel.Unidade;
            lblUnidadeTributavel.Label = selUnidadeTributavel.Descricao;
        }
        /// <summary>
        /// When the box loses focus, non-empty display text is looked up through
        /// UnidadeBLL.getUnidade, and an empty box resets the selection to a blank Unidades.
        /// </summary>
        private void TxtUnidadeTributabel_LostFocus(object sender, RoutedEventArgs e)
        {
            selUnidadeTributavel =
                txtUnidadeTributavel.DisplayText.isNotEmpty() ?
                    UnidadeBLL.getUnidade(txtUnidadeTributavel.DisplayText) :
                    new Unidades();
            fillUnidadeTributavel();
        }
        /// <summary>
        /// Opens the unit registration window and uses its selObj as the taxable unit once it
        /// closes.
        /// </summary>
        private void NewUnidadeTributavel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (UnidadeUI unidade = new UnidadeUI())
                {
                    unidade.ShowDialog();
                    selUnidadeTributavel = unidade.selObj;
                    fillUnidadeTributavel();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Pressing the Down arrow in the box opens the same search as the search button.
        /// </summary>
        private void TxtUnidadeTributabel_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchUnidadeTributavel(txtUnidadeTributavel.Text);
        }

        /// <summary>
        /// The Mercos id box is unlocked only by a double-click with Left Shift held while web sync
        /// is checked.
        /// </summary>
        private void txtIdMercos_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftShift))
                if (chkSincronizaWeb.IsChecked.Value)
                    txtIdMercos.IsEnabled = true;
        }

        /// <summary>
        /// Checks an incoming image, given either as a byte array or a BitmapImage, before the
        /// editor accepts it; values of other types pass through unchecked.
        /// </summary>
        private void imgProduto_EditValueChanging(object sender, EditValueChangingEventArgs e)
        {
            try
            {
                byte[] imagemBytes = e.NewValue as byte[];
                BitmapImage imagem = e.NewValue as BitmapImage;
                if (imagem == null && imagemBytes == null) return;

                // The limit is 250000 bytes of the image data. Cancelling the change keeps the
                // previous image, and the message is shown in the status bar.
                long tamanho = imagemBytes != null ? imagemBytes.Length : imagem.StreamSource.Length;
                // For example, a 300000-byte array is rejected, while exactly 250000 bytes is
                // accepted because the comparison is strictly greater.
                if (tamanho > 250000)
                {
                    e.IsCancel = true;
                    e.Handled = true;
                    throw new ExceptionFP("Imagem muito grande. O tamanho máximo permitido é 250kb.");
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Runs FotoBLL.fillDownloadImagemUrl over obj.Fotos on the window's dispatcher at
        /// Background priority. Dispatcher.Invoke blocks the calling thread until that work
        /// finishes, which is what lets fillOnlyImagemUrl await it through Task.Run.
        /// </summary>
        private async void fillDownloadImagemNaoBaixada()
        {
            this.Dispatcher.Invoke(() =>
            {
                FotoBLL.fillDownloadImagemUrl(obj.Fotos);

            }, DispatcherPriority.Background);
        }

        /// <summary>
        /// Makes the product's main photo the one being edited and fills the form. The work runs on
        /// the dispatcher because it touches controls and is started from a Task.Run thread.
        /// </summary>
        private async void setFotoPrincipal()
        {
            this.Dispatcher.Invoke(() =>
            {
                selFoto = obj.FotoPrincipal;
                fillFotoForEdit();
            }, DispatcherPriority.Background);
        }

        /// <summary>
        /// Runs its body only while loadFotosUrl is false and sets it to true first. A main photo
        /// that is not URL-based is shown before the downloads start, a URL-based main photo is
        /// shown only after fillDownloadImagemNaoBaixada has run, and the thumbnail list is rebuilt
        /// last.
        /// </summary>
        private async void fillOnlyImagemUrl()
        {
            try
            {
                if (loadFotosUrl == false)
                {
                    loadFotosUrl = true;

                    if (obj.FotoPrincipal.isNotTipoUrl())
                        await Task.Run(() => setFotoPrincipal());

                    await Task.Run(() => fillDownloadImagemNaoBaixada());


                    if (obj.FotoPrincipal.isTipoUrl())
                        await Task.Run(() => setFotoPrincipal());

                    fillListFotos();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        /// <summary>
        /// Copies selFoto into the photo form; a URL photo disables the image editor and selects
        /// the URL option. fillTipoFotoChanged clears the image editor, so the image and URL must
        /// be set after it, or the loaded image would be wiped.
        /// </summary>
        private void fillFotoForEdit()
        {
            chkFotoPrincipal.IsChecked = selFoto.Principal;
            rbtFotoUrl.IsChecked = selFoto.isTipoUrl();

            imgProduto.IsEnabled = selFoto.isNotTipoUrl();
            rbtFotoImagem.IsChecked = selFoto.isNotTipoUrl();

            fillTipoFotoChanged();

            imgProduto.EditValue = selFoto.getImagem();
            txtUrl.EditValue = selFoto.FotoUrl;
        }

        /// <summary>
        /// Each thumbnail's Tag holds the photo's Ide. Clicking a thumbnail loads that photo into
        /// the form, or a blank Foto if nothing in obj.Fotos matches.
        /// </summary>
        private void ImageContainer_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            selFoto = obj.Fotos.Where(i => i.Ide.Equals(((ImageContainer)sender).Tag.toGuid())).FirstOrDefault() ?? new Foto();
            fillFotoForEdit();
        }

        /// <summary>
        /// The thumbnail list shows only active photos and is bound to a new collection on each
        /// call.
        /// </summary>
        private void fillListFotos()
        {
            ObservableCollection<Foto> newSource = new ObservableCollection<Foto>(obj.FotosOnlyAtivo());
            flcImagemLista.ItemsSource = newSource;
            flcImagemLista.UpdateLayout();
        }

        /// <summary>
        /// Every type switch clears the image. The image option hides the URL row and empties its
        /// text; the URL option shows the row and keeps its text.
        /// </summary>
        private void fillTipoFotoChanged()
        {
            imgProduto.EditValue = null;

            if (rbtFotoImagem.IsChecked.Value)
            {
                llyTxtUrl.Visibility = Visibility.Collapsed;
                txtUrl.EditValue = string.Empty;
            }
            else if (rbtFotoUrl.IsChecked.Value)
            {
                llyTxtUrl.Visibility = Visibility.Visible;
            }
        }
        private void rbtTipoFoto_Click(object sender, RoutedEventArgs e) => fillTipoFotoChanged();

        /// <summary>
        /// Stores the typed URL in selFoto and shows the downloaded bytes in the editor. If the
        /// download throws, the editor keeps its old value and the message goes to the status bar.
        /// </summary>
        private void btnDownloadImagemUrl_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                selFoto.setFotoUrl(txtUrl.DisplayText);
                imgProduto.EditValue = selFoto.getFotoArrayWithException();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Starts a fresh Foto and resets the form to image mode with the main flag off;
        /// fillFotoForEdit then re-syncs every photo control from the blank photo.
        /// </summary>
        private void clearFormFoto()
        {
            selFoto = new Foto();

            imgProduto.EditValue = null;
            imgProduto.IsEnabled = true;
            txtUrl.EditValue = string.Empty;
            llyTxtUrl.IsEnabled = true;

            chkFotoPrincipal.IsChecked = false;
            rbtFotoImagem.IsChecked = true;

            fillFotoForEdit();
        }
        /// <summary>
        /// Removes selFoto from obj.Fotos through ProdutoBLL, then clears the form and rebuilds the
        /// thumbnails; on an exception neither of those steps runs.
        /// </summary>
        private void removerFoto()
        {
            try
            {
                ProdutoBLL.removerFoto(obj.Fotos, selFoto);
                clearFormFoto();
                fillListFotos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
        private void removerFoto_Click(object sender, RoutedEventArgs e) => removerFoto();

        private void btnFotoNovo_Click(object sender, RoutedEventArgs e) => clearFormFoto();

        private void btnFotoOk_Click(object sender, RoutedEventArgs e) => adicionaOrRemoveFoto();

        /// <summary>
        /// A thumbnail that fails to load shows a packaged placeholder bitmap instead.
        /// </summary>
        private void imgFotoItemLista_ImageFailed(object sender, ExceptionRoutedEventArgs e) => ((Image)sender).Source = new BitmapImage(new Uri("/Resources/img/mibevio/naocarregada.bmp", UriKind.Relative));

        private void btnRemoverImagemUrl_Click(object sender, RoutedEventArgs e) => removerFoto();

        /// <summary>
        /// Saves the form into selFoto and hands it to ProdutoBLL.addOrUpdateFoto. The photo gets
        /// an Ide if it has none, is tagged with the Produto table code, and takes either the
        /// editor's bytes or the URL, depending on which option is selected.
        /// </summary>
        private void adicionaOrRemoveFoto()
        {
            try
            {
                selFoto.Ide = selFoto.Ide.genGuidIfEmpty();
                selFoto.Tabela = TipoTabela.Produto.toInt();
                selFoto.Principal = chkFotoPrincipal.IsChecked.Value;

                if (rbtFotoImagem.IsChecked.Value) selFoto.setImagem((byte[])imgProduto.EditValue);
                else if (rbtFotoUrl.IsChecked.Value) selFoto.FotoUrl = txtUrl.DisplayText;

                // The form is cleared and the list rebuilt only after the add or update succeeds.
                ProdutoBLL.addOrUpdateFoto(obj.Fotos, selFoto);
                clearFormFoto();
                fillListFotos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Left Shift plus a double-click unlocks the NuvemShop id box, and Enter in that box locks
        /// it again.
        /// </summary>
        private void llyNuvemShop_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftShift))
            {
                txtIdNuvemShop.IsEnabled = true;
            }
        }

        private void txtIdNuvemShop_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                txtIdNuvemShop.IsEnabled = false;
        }

        /// <summary>
        /// With clear set, every numeric box gets 0.0M. The three combo boxes are still set from
        /// obj.InformacaoNutricional in both cases.
        /// </summary>
        private void fillInformacaoNutricional(bool clear)
        {
            txtPorcao.EditValue = clear ? 0.0M : obj.InformacaoNutricional.Porcao;
            cbUnidadePorcao.selectIndexFromStringValue(obj.InformacaoNutricional.UnidadePorcao);
            txtMedidaCaseira.EditValue = clear ? 0.0M : obj.InformacaoNutricional.MedidaCaseiraInteira;
            cbMedidaCaseiraDecimal.selectIndexFromStringValue(obj.InformacaoNutricional.MedidaCaseiraDecimal);
            cbMedidaCaseira.selectIndexFromStringValue(obj.InformacaoNutricional.MedidaCaseira);
            txtValorCalorico.EditValue = clear ? 0.0M : obj.InformacaoNutricional.ValorCalorico;
            txtValorCaloricoVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.ValorCaloricoVd;
            txtCarboidratos.EditValue = clear ? 0.0M : obj.InformacaoNutricional.Carboidrato;
            txtCarboidratosVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.CarboidratoVd;
            txtProteinas.EditValue = clear ? 0.0M : obj.InformacaoNutricional.Proteina;
            txtProteinasVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.ProteinaVd;
            txtGordurasTotais.EditValue = clear ? 0.0M : obj.InformacaoNutricional.GorduraTotal;
            txtGordurasTotaisVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.GorduraTotalVd;
            txtGordurasSaturadas.EditValue = clear ? 0.0M : obj.InformacaoNutricional.GorduraSaturada;
            txtGordurasSaturadasVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.GorduraSaturadaVd;
            txtGordurasTrans.EditValue = clear ? 0.0M : obj.InformacaoNutricional.GorduraTrans;
            txtGordurasTransVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.GorduraTransVd;
            txtColesterol.EditValue = clear ? 0.0M : obj.InformacaoNutricional.Colesterol;
            txtColesterolVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.ColesterolVd;
            txtFibra.EditValue = clear ? 0.0M : obj.InformacaoNutricional.Fibra;
            txtFibraVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.FibraVd;
            txtCalcio.EditValue = clear ? 0.0M : obj.InformacaoNutricional.Calcio;
            txtCalcioVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.CalcioVd;
            txtFerro.EditValue = clear ? 0.0M : obj.InformacaoNutricional.Ferro;
            txtFerroVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.FerroVd;
            txtSodio.EditValue = clear ? 0.0M : obj.InformacaoNutricional.Sodio;
            txtSodioVd.EditValue = clear ? 0.0M : obj.InformacaoNutricional.SodioVd;
        }

        /// <summary>
        /// All four code-generation buttons are enabled exactly when
        /// config.BloquearGeracaoCodigoAutomatico is false.
        /// </summary>
        private void fillGeracaoRallenorCodigo()
        {
            newCodigo.IsEnabled = !config.BloquearGeracaoCodigoAutomatico;
            newCodigo_Fabricante1.IsEnabled = !config.BloquearGeracaoCodigoAutomatico;
            newCodigo_Fabricante2.IsEnabled = !config.BloquearGeracaoCodigoAutomatico;
            newCodigo_EAN.IsEnabled = !config.BloquearGeracaoCodigoAutomatico;
        }
    }
}
