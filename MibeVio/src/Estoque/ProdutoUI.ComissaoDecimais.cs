/*
 * Manages the product window's variable-commission bands, numeric edit masks, code generators,
 * movement history and grade selection. A band's margins are entered in text boxes, checked by
 * validAddComissaoVariavel or validEditComissaoVariavel, and kept in the selComissao list.
 * fillGridComissao derives each band's start and end values from the product cost and shows only
 * active bands. Deleting a band clears its Ativo flag instead of taking it out of the list.
 * Checkbox and decimal-count handlers rebuild the money and quantity masks through setMaskValor
 * and setMaskQtde.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BLL;
using Util.Exceptions;
using Entity;
using Entity.Configs;
using Util;
using Util.Extensions;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.UI;
using System.Data.SqlClient;
using MibeVio.Estoque.ProdutoUIs;

namespace MibeVio.Estoque
{
    /// <summary>
    /// Interaction logic for ProdutoUI.xaml
    /// </summary>
    public partial class ProdutoUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {

        #region COMISSÃO VARIÁVEL
        /// <summary>
        /// Returns the commission entry fields to a blank state; the id box gets Guid.Empty so a
        /// later Guid.Parse on it still succeeds.
        /// </summary>
        private void limpaCamposComissaoVariavel()
        {
            txtIdeComissao.Text = Guid.Empty.ToString();
            txtMargemInicial.Text = "0";
            txtMargemFinal.Text = "0";
            txtComissaoVar_Perc.Text = "0";
            txtComissaoVar_Valor.Text = "0";
            txtValorInicial.Text = "";
            txtValorFinal.Text = "";
        }
        /// <summary>
        /// Checks a new band before it is added and throws ExceptionFP on the first broken rule, so
        /// callers can show the message in the status bar. The checks run in order: product code,
        /// nonzero cost, margin order, overlap with active bands, then a nonzero commission.
        /// </summary>
        private void validAddComissaoVariavel(Produto_Comissao comissao, decimal custo)
        {
            if (string.IsNullOrEmpty(obj.Codigo))
                throw new ExceptionFP("Não há código para o produto");
            if (custo.isZero())
                throw new ExceptionFP("Não há custo para o produto");
            // Equal margins pass, so a band may cover a single margin value.
            if (comissao.Margem_Final < comissao.Margem_Inicial)
                throw new ExceptionFP("Margem Final deve ser maior que margem inicial");
            // A band conflicts with an active band if its start falls inside that band, its end
            // falls inside it, or it covers it. With an existing band 10–20: 15–25 conflicts on
            // the first test, 5–30 on the third, and 20–30 also conflicts because the bounds are
            // inclusive and a shared edge counts.
            if (selComissao.Where(c => c.Ativo && ((comissao.Margem_Inicial >= c.Margem_Inicial && comissao.Margem_Inicial <= c.Margem_Final) || (comissao.Margem_Final >= c.Margem_Inicial && comissao.Margem_Final <= c.Margem_Final) || (comissao.Margem_Inicial <= c.Margem_Inicial && comissao.Margem_Final >= c.Margem_Final))).Count() > 0)
                throw new ExceptionFP("Margens estão em conflito com outro registro");
            // A band needs a percentage, a fixed value or both; zero in both is rejected.
            if (comissao.Comissao_Perc.isZero() && comissao.Comissao_Valor.isZero())
                throw new ExceptionFP("Informe um valor para comissão");
        }
        /// <summary>
        /// Same rules as the add check, except the overlap test skips the band's own Ide. It runs
        /// only when the margins differ from margemInicialAnterior and margemFinalAnterior, so
        /// editing only the commission amount never trips an overlap error.
        /// </summary>
        private void validEditComissaoVariavel(Produto_Comissao comissao, decimal custo, decimal margemInicialAnterior, decimal margemFinalAnterior)
        {
            if (string.IsNullOrEmpty(obj.Codigo))
                throw new ExceptionFP("Não há código para o produto");
            if (custo.isZero())
                throw new ExceptionFP("Não há custo para o produto");
            if (comissao.Margem_Final < comissao.Margem_Inicial)
                throw new ExceptionFP("Margem Final deve ser maior que margem inicial");
            if (margemInicialAnterior != comissao.Margem_Inicial || margemFinalAnterior != comissao.Margem_Final)
                if (selComissao.Where(c => c.Ativo && c.Ide != comissao.Ide && ((comissao.Margem_Inicial >= c.Margem_Inicial && comissao.Margem_Inicial <= c.Margem_Final) || (comissao.Margem_Final >= c.Margem_Inicial && comissao.Margem_Final <= c.Margem_Final) || (comissao.Margem_Inicial <= c.Margem_Inicial && comissao.Margem_Final >= c.Margem_Final))).Count() > 0)
                    throw new ExceptionFP("Margens estão em conflito com outro registro");
            if (comissao.Comissao_Perc.isZero() && comissao.Comissao_Valor.isZero())
                throw new ExceptionFP("Informe um valor para comissão");
        }
        /// <summary>
        /// Delete removes the band whose id is in txtIdeComissao, which is filled by selecting a
        /// grid row. A text that is not a valid Guid makes Guid.Parse throw, and the general catch
        /// shows it in a message box.
        /// </summary>
        private void gridComissao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                try
                {
                    Guid ide = Guid.Parse(txtIdeComissao.Text);
                    Produto_Comissao mew = new Produto_Comissao();
                    mew = selComissao.Where(l => l.Ide.Equals(ide) && l.Ativo).FirstOrDefault();
                    if (mew == null)
                    {
                        selComissao.Remove(mew);
                        fillGridComissao();
                        limpaCamposComissaoVariavel();
                    }
                    else
                    {
                        // Soft delete: the band stays in selComissao with Ativo false, so
                        // fillGridComissao hides it and the overlap checks, which filter on Ativo,
                        // ignore it.
                        mew.Ativo = false;
                        fillGridComissao();
                        limpaCamposComissaoVariavel();
                    }
                }
                catch (ExceptionFP ex)
                {
                    bStatus.Content = ex.Message;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.getExceptionMessage(), "Erro");
                }
            }
        }
        /// <summary>
        /// Copies the first selected grid row into the entry fields by reading display text from
        /// columns 0 to 6. The columns run id, start margin, end margin, start value, end value,
        /// percentage, fixed value.
        /// </summary>
        private void selectedRowGridComissao()
        {
            try
            {
                // If no row is selected, the handle array is empty and GetValue(0) throws
                // IndexOutOfRangeException, which the catch below turns into a status message.
                string ide = gridComissao.GetCellDisplayText(int.Parse(tblComissao.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tblComissao.Grid.Columns[0]).ToString();
                string margemInicial = gridComissao.GetCellDisplayText(int.Parse(tblComissao.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tblComissao.Grid.Columns[1]).ToString();
                string valorInicial = gridComissao.GetCellDisplayText(int.Parse(tblComissao.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tblComissao.Grid.Columns[3]).ToString();
                string margemFinal = gridComissao.GetCellDisplayText(int.Parse(tblComissao.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tblComissao.Grid.Columns[2]).ToString();
                string valorFinal = gridComissao.GetCellDisplayText(int.Parse(tblComissao.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tblComissao.Grid.Columns[4]).ToString();
                string comissaoVarPerc = gridComissao.GetCellDisplayText(int.Parse(tblComissao.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tblComissao.Grid.Columns[5]).ToString();
                string comissaoVarValor = gridComissao.GetCellDisplayText(int.Parse(tblComissao.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tblComissao.Grid.Columns[6]).ToString();

                txtIdeComissao.Text = ide;
                txtMargemInicial.Text = margemInicial;
                txtValorInicial.Text = valorInicial;
                txtMargemFinal.Text = margemFinal;
                txtValorFinal.Text = valorFinal;
                txtComissaoVar_Perc.Text = comissaoVarPerc;
                txtComissaoVar_Valor.Text = comissaoVarValor;
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                // The test uses the start of the exception message in Portuguese and English
                // runtimes to spot the no-selection case; any other error is shown in a dialog.
                if (ex.Message.StartsWith("O índice") || ex.Message.StartsWith("Index was"))
                    bStatus.Content = "Nenhuma linha selecionada.";
                else
                    MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Recomputes each band's value range from the cost typed in txtCusto, then binds only
        /// active bands. Because the values are rewritten on each call, a change of cost shows up
        /// the next time this runs.
        /// </summary>
        public void fillGridComissao()
        {
            if (selComissao != null)
            {
                decimal custo = App.getDecimalTextBox(txtCusto.DisplayText);
                foreach (var item in selComissao)
                {
                    // Margins are percentages over cost. Example: cost 50 and margin 20 gives (1 +
                    // 0.20) × 50 = 60; a zero cost gives 0 for every band.
                    item.Valor_Inicial = (1 + (item.Margem_Inicial / 100)) * (custo);
                    item.Valor_Final = (1 + (item.Margem_Final / 100)) * (custo);
                }
                // ToList hands the grid a new filtered list, so inactive bands stay in selComissao
                // but are not shown.
                gridComissao.ItemsSource = selComissao.Where(c => c.Ativo).ToList();

                gridComissao.RefreshData();
            }
        }
        private void gridComissao_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            selectedRowGridComissao();
        }
        private void gridComissao_MouseUp(object sender, MouseButtonEventArgs e)
        {
            selectedRowGridComissao();
        }

        #endregion

        #region EVENTOS OBJETOS

        private void chkCasasDecimais_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            setMaskValor();
        }
        private void txtPrecoDecimais_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            setMaskValor();
        }
        private void txtQtdDecimais_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            setMaskQtde();
        }
        /// <summary>
        /// Fractional quantities allow selling by price. Clearing the box also unchecks and
        /// disables chkVendaPreco, and a null IsChecked counts as cleared.
        /// </summary>
        private void chkFracionado_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            setMaskQtde();

            if (chkFracionado.IsChecked != null && chkFracionado.IsChecked.Value)
                chkVendaPreco.IsEnabled = true;
            else
            {
                chkVendaPreco.IsChecked = false;
                chkVendaPreco.IsEnabled = false;
            }
        }

        #endregion

        #region METODOS
        /// <summary>
        /// Applies one numeric mask to every money editor and grid margin column. With custom
        /// decimals on, the mask is "n" plus the count in txtPrecoDecimais, so 4 gives "n4" and an
        /// empty value gives "n3"; otherwise every target gets "n2".
        /// </summary>
        private void setMaskValor()
        {
            if (chkCasasDecimais.IsChecked == true) //mascara com o que tem em txtPrecoDecimais
            {
                string mask;
                if (txtPrecoDecimais.EditValue == null)
                    mask = "n3";
                else
                    mask = "n" + txtPrecoDecimais.EditValue?.ToString();
                txtColPreco.Mask = txtComissao_Valor.Mask = txtCusto.Mask = txtValorInicial.Mask = txtValorFinal.Mask = txtComissaoVar_Valor.Mask = txtColValorInicial.Mask = txtColValorFinal.Mask = txtColComissaoValor.Mask = txtPromocaoDescontoValor.Mask = mask;

                // A new CalcEditSettings object is built with the mask and shared by the three
                // margin columns, so they always format alike.
                DevExpress.Xpf.Editors.Settings.CalcEditSettings sett = new DevExpress.Xpf.Editors.Settings.CalcEditSettings() { HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right, MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, MaskUseAsDisplayFormat = true, Mask = mask };
                gcMargem.EditSettings = sett;
                gcMargemAtual.EditSettings = sett;
                gcMargemAtualDifValor.EditSettings = sett;
            }
            else //mascara padrao
            {
                txtColPreco.Mask = txtComissao_Valor.Mask = txtCusto.Mask = txtValorInicial.Mask = txtValorFinal.Mask = txtComissaoVar_Valor.Mask = txtColValorInicial.Mask = txtColValorFinal.Mask = txtColComissaoValor.Mask = txtPromocaoDescontoValor.Mask = "n2";

                DevExpress.Xpf.Editors.Settings.CalcEditSettings sett = new DevExpress.Xpf.Editors.Settings.CalcEditSettings() { HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right, MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, MaskUseAsDisplayFormat = true, Mask = "n2" };
                gcMargem.EditSettings = sett;
                gcMargemAtual.EditSettings = sett;
                gcMargemAtualDifValor.EditSettings = sett;
            }
        }
        /// <summary>
        /// Quantity editors get "n" plus txtQtdDecimais (default "n3") for fractional products, and
        /// "f0" (whole numbers only) when the product is not fractional.
        /// </summary>
        private void setMaskQtde()
        {
            if (chkFracionado.IsChecked != null && chkFracionado.IsChecked.Value)
            {
                string mask;
                if (txtQtdDecimais.EditValue == null)
                    mask = "n3";
                else
                    mask = "n" + txtQtdDecimais.EditValue?.ToString();
                txtFator.Mask = txtPromocaoQtdeAPagar.Mask = txtPromocaoQtde.Mask = txtEstoqueMin_Min.Mask = txtEstoqueMin_Ideal.Mask = txtEstoqueTodas.Mask = txtEstoqueFilial.Mask = mask;
            }
            else
                txtFator.Mask = txtPromocaoQtdeAPagar.Mask = txtPromocaoQtde.Mask = txtEstoqueMin_Min.Mask = txtEstoqueMin_Ideal.Mask = txtEstoqueTodas.Mask = txtEstoqueFilial.Mask = "f0";

        }

        /// <summary>
        /// Sets the money editors to the mask that the product object reports through getMaskValor,
        /// rather than to one built from the checkboxes.
        /// </summary>
        private void verificaDigitoProduto()
        {
            var mask = obj.getMaskValor;
            txtColPreco.Mask = txtComissao_Valor.Mask = txtCusto.Mask = txtValorInicial.Mask = txtValorFinal.Mask = txtComissaoVar_Valor.Mask = txtColValorInicial.Mask = txtColValorFinal.Mask = txtColComissaoValor.Mask = mask;

        }
        /// <summary>
        /// Turning on fractional sale enables the decimal-count box with 3 decimals and opens the
        /// conversion-factor and sale-by-dimension controls.
        /// </summary>
        private void chkFracionado_Checked(object sender, RoutedEventArgs e)
        {
            txtQtdDecimais.IsEnabled = true;
            txtQtdDecimais.EditValue = 3;
            grbFatorConversao.IsEnabled = true;
            cbVendaPorDimensao.IsEnabled = true;
        }

        /// <summary>
        /// Turning fractional sale off also discards the conversion setup: the factor is cleared,
        /// factor editing is switched off, and the factor unit is replaced with a new empty
        /// Unidades before the list is reloaded. Sale by dimension goes back to its first option.
        /// </summary>
        private void chkFracionado_Unchecked(object sender, RoutedEventArgs e)
        {
            txtQtdDecimais.IsEnabled = false;
            txtQtdDecimais.EditValue = 3;
            grbFatorConversao.IsEnabled = false;
            txtFator.EditValue = null;
            chkEditarFator.IsChecked = false;
            selUnidadeFator = new Unidades();
            fillUnidadeFator();

            cbVendaPorDimensao.IsEnabled = false;
            cbVendaPorDimensao.SelectedIndex = 0;
        }
        /// <summary>
        /// Custom price decimals start at 3 when switched on.
        /// </summary>
        private void chkCasasDecimais_Checked(object sender, RoutedEventArgs e)
        {
            txtPrecoDecimais.EditValue = 3;
            txtPrecoDecimais.IsEnabled = true;
        }

        #endregion

        #region LOAD/BEFOR/AFTER
        private void newCodigo_Fabricante1_Click(object sender, RoutedEventArgs e)
        {
            txtCodigo_Fabricante1.Text = ProdutoBLL.nextCodigo_Fabricante1().ToString();
        }
        private void newCodigo_Fabricante2_Click(object sender, RoutedEventArgs e)
        {
            txtCodigo_Fabricante2.Text = ProdutoBLL.nextCodigo_Fabricante2().ToString();
        }
        private void newCodigo_EAN_Click(object sender, RoutedEventArgs e)
        {
            // The EAN format comes from the config's TipoEan value, cast to the product's EAN type
            // enum.
            txtCodigo_EAN.Text = ProdutoBLL.nextCodigo_EAN((Produto.TIPO_CODIGO_EAN)config.TipoEan);
        }

        /// <summary>
        /// On leaving the EAN box, a non-empty code is looked up against other products; the
        /// current product code is passed so the lookup can tell its own EAN from others. Only a
        /// warning is shown, and the duplicate value stays in the box.
        /// </summary>
        private void txtCodigo_EAN_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtCodigo_EAN.DisplayText.isNotEmpty())
            {
                string produtoExiste = ProdutoBLL.checkEanDuplicado(txtCodigo.DisplayText, txtCodigo_EAN.DisplayText);
                if (produtoExiste.isNotEmpty())
                    MessageBox.Show("Já existe um produto cadastrado com esse EAN. Produto: " + produtoExiste);
            }
        }
        /// <summary>
        /// Switching custom decimals off disables the count box and resets it to 3.
        /// </summary>
        private void chkCasasDecimais_Unchecked(object sender, RoutedEventArgs e)
        {
            txtPrecoDecimais.IsEnabled = false;
            txtPrecoDecimais.EditValue = 3;
        }
        #endregion

        #region VISUALIZAR HISTORICO
        /// <summary>
        /// Throws ExceptionFP when history cannot be queried: no branch is chosen, the product is a
        /// service, or it has a composition header (non-empty Ide) whose BaixarEstoque is off.
        /// </summary>
        private void validFormHistorico()
        {
            if (selFilial.Codigo.isZero())
                throw new ExceptionFP("Filial é obrigatório.");
            if (obj.Tipo.Equals(Produto.TIPO.SERVICO.toStringDescription()))
                throw new ExceptionFP("Desculpe, mas atualmente o histórico está indisponível para produtos do tipo serviço :(");
            ProdutoComposicao headerComposicao = ProdutoComposicaoBLL.getHeaderComposicao(obj.Ide);
            if (headerComposicao.Ide.isNotEmpty() && !headerComposicao.BaixarEstoque)
                throw new ExceptionFP("Não é permitido consultar histórico de produtos com composição e sem ordem de produção.");
        }
        /// <summary>
        /// Shows the splash before validation, so every path, including validation failures, must
        /// close it; each branch checks IsActive before Close. The parsed dates are kept in fields,
        /// and the list is loaded for the product, date range, branch and the configured history
        /// fields.
        /// </summary>
        private void callVisualizarMovimento()
        {
            try
            {
                DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen, null, SplashScreenClosingMode.Default);
                DXSplashScreen.SetState("Aguarde capturando informações...");
                validFormHistorico();

                dataINMovimento = App.getDateTimeEdit(txtDataINMovimento.DisplayText);
                dataFNMovimento = App.getDateTimeEdit(txtDataFNMovimento.DisplayText);

                gcMovimento.ItemsSource = BLL.Movimento_ProdutoBLL.listByProduto(obj, dataINMovimento, dataFNMovimento, selFilial.Codigo, configHistorico.Fields);
                gcMovimento.RefreshData();
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
            catch (ExceptionFP ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void btnVisualizarMovimento_Click(object sender, RoutedEventArgs e)
        {
            callVisualizarMovimento();
        }
        #endregion

        #region OPEN SEARCH GRADE
        /// <summary>
        /// Only ExceptionFP is caught here; other exceptions from the grade dialog are not handled
        /// in this method.
        /// </summary>
        private void btnSelecionaGrade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSelecionaGrades();
            }

            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// After the modal dialog closes, obj is replaced by the dialog's selProduto and the grade
        /// label shows that product's name; the using block disposes the dialog window.
        /// </summary>
        private void callSelecionaGrades()
        {
            using (ProdutosUI_SearchGrade tela = new ProdutosUI_SearchGrade(obj))
            {
                tela.ShowDialog();
                obj = tela.selProduto;
                lblGrade__Nome.Label = obj.getNome;
            }
        }
        #endregion

        /// <summary>
        /// Double-clicking a movement row opens the detail for that history entry through
        /// callDetailHistorico.
        /// </summary>
        private void tableViewMovimento_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            callDetailHistorico();
        }
    }
}
