/*
 * Drives two panels of the product window: related products and promotion types. A related product
 * enters as a pending selection in selProdutoRelacionado, either by typing a code or by picking in
 * a search dialog, and a multi-pick skips that step and is merged at once. On confirmation, each
 * product gets its own related list with prices before it is merged into obj, and the grid is then
 * rebuilt from obj.Relacionados. The promotion side reads the type combo to choose which layout
 * groups and grid columns appear, recalculates the promoted price, and filters active promotions
 * by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using Util.Exceptions;
using Entity.Configs;
using Entity.Parameter;
using Util.Extensions;


namespace MibeVio.Estoque
{
    public partial class ProdutoUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        #region Produto Relacionado
        /// <summary>
        /// Opens the search dialog seeded with the typed text, and only a true dialog result is
        /// acted on. A list result is merged immediately, while a single pick only becomes the
        /// pending selection, so the user must still confirm it with the relate button. Any
        /// exception, including from the dialog, is shown in the status bar rather than propagated.
        /// </summary>
        private void callSearchProdutoRelacionado(string produtoRelacionado)
        {
            try
            {
                using (ProdutoSearchUI productSearchUI = new ProdutoSearchUI(produtoRelacionado, superBuscaProdutoParameter, Produto_Search_Config.WINDOWS_PROD_SEARCH.SAIDA, true))
                {
                    if(productSearchUI.ShowDialog().Value)
                        if (productSearchUI.retornouLista)
                            callAdicionarTodosRelacionados(productSearchUI.produtosSelecionados);
                        else
                        {
                            // The single pick is not loaded with its related list here;
                            // confirmOKRelacionado loads it when the selection is committed.
                            this.selProdutoRelacionado = productSearchUI.selectedObject;
                            this.fillProdutoRelacionado();
                        }
                }
            }
            catch (System.Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Merges each product in order. If one fails, the loop stops there, but products already
        /// merged remain in obj, and the finally block still hides the splash, rebuilds the grid,
        /// clears the editor and refocuses, so the grid shows the partial result.
        /// </summary>
        private void callAdicionarTodosRelacionados(List<Produto> produtos)
        {
            this.bStatus.Content = string.Empty;
            try
            {
                App.setSplashScreen("Aguarde, carregando lista de produtos...", true);
                foreach(Produto produto in produtos)
                {
                    App.setSplashScreen("Adicionando produto: " + produto.Codigo, false);
                    // The related list is fetched per product so that addOrUpdate_Relacionado
                    // receives the same shape of product as it does from confirmOKRelacionado.
                    produto.Relacionados = BLL.ProdutoBLL.listRelacionadosComPrecos(produto);
                    obj.addOrUpdate_Relacionado(produto);
                }
            }
            catch (System.Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
                fillListRelacionados();
                clearProdutoRelacionado();
                this.txtProduto_Relacionado.Focus();
            }
        }

        /// <summary>
        /// Mirrors selProdutoRelacionado into the code editor and the name label. A product with an
        /// empty Codigo, such as the blank one created by clearProdutoRelacionado, blanks the
        /// editor, overriding whatever getCodigo_PadraoFilial returned.
        /// </summary>
        private void fillProdutoRelacionado()
        {
            this.txtProduto_Relacionado.EditValue = this.selProdutoRelacionado.getCodigo_PadraoFilial;
            this.lblProduto_RelacionadoNome.Label = this.selProdutoRelacionado.Nome;

            if (string.IsNullOrEmpty(this.selProdutoRelacionado.Codigo))
                this.txtProduto_Relacionado.EditValue = string.Empty;
        }

        private void clearProdutoRelacionado()
        {
            // A new Produto is used rather than null, so fillProdutoRelacionado can read its
            // members directly.
            this.selProdutoRelacionado = new Produto();
            this.fillProdutoRelacionado();
        }

        /// <summary>
        /// An empty box skips the lookup and just re-renders the current selection. A non-empty box
        /// always replaces the selection and reloads its related list, even when the text is
        /// unchanged.
        /// </summary>
        private void txtProduto_Relacionado_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtProduto_Relacionado.Text))
            {
                this.selProdutoRelacionado = BLL.ProdutoBLL.getAllCodigoForMovimento(this.txtProduto_Relacionado.Text);
                this.selProdutoRelacionado.Relacionados = BLL.ProdutoBLL.listRelacionadosComPrecos(this.selProdutoRelacionado);
            }
            this.fillProdutoRelacionado();
        }

        /// <summary>
        /// Commits the pending selection. ExceptionFP goes to the status bar and any other
        /// exception goes to a message box. The editor is cleared only on success, so a rejected
        /// product stays in the box and can be corrected.
        /// </summary>
        private void confirmOKRelacionado()
        {
            try
            {
                this.bStatus.Content = string.Empty;

                // The related list is reloaded here so that a product picked singly in the search
                // dialog, which never loaded it, is merged with its list.
                selProdutoRelacionado.Relacionados = BLL.ProdutoBLL.listRelacionadosComPrecos(selProdutoRelacionado);
                this.obj.addOrUpdate_Relacionado(this.selProdutoRelacionado);

                this.fillListRelacionados();
                this.clearProdutoRelacionado();
                this.txtProduto_Relacionado.Focus();
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage(), "Erro");
            }
        }

        private void btnRelacionar_Produto_Click(object sender, RoutedEventArgs e)
        {
            this.confirmOKRelacionado();
        }

        private void fillListRelacionados()
        {
            // Entries whose Relacionado_Ide is Guid.Empty are hidden. The source is a deferred
            // Where over the current obj.Relacionados, so a reassigned list needs this method to
            // be called again, and RefreshData makes the grid re-enumerate after each change.
            this.gridProdutos_Relacionados.ItemsSource = this.obj.Relacionados.Where(i => !i.Relacionado_Ide.Equals(System.Guid.Empty));
            this.gridProdutos_Relacionados.RefreshData();
        }

        private void listProdRelacionados()
        {
            // Replaces the whole in-memory related list with what the business layer returns,
            // dropping any unsaved additions or removals, then rebuilds the grid.
            this.obj.Relacionados = BLL.ProdutoBLL.listRelacionadosComPrecos(this.obj);
            this.fillListRelacionados();
        }

        /// <summary>
        /// The Delete key removes the selected relation, and any exception from that path is shown
        /// with its complete message in the status bar.
        /// </summary>
        private void gridProdutos_Relacionados_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
                try
                {
                    this.delRelacaoGrid();
                }
                catch (System.Exception ex)
                {
                    this.bStatus.Content = ex.getCompleteExceptionMessage();
                }
        }

        /// <summary>
        /// The help window is opened non-modally, so the product window stays usable while it is
        /// open.
        /// </summary>
        private void btnHelpRelacionado_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserUI webBrowserUI = new WebBrowserUI("http://help.example/publico/post.aspx?Id=9893c532-7be3-4f18-b28b-5cfab4ac317a");
            webBrowserUI.setTitle("Saiba mais sobre produtos relacionados");
            webBrowserUI.Show();
        }

        /// <summary>
        /// Deletes by code text. The first selected row handle is turned to a string and parsed
        /// back to an int, and the Codigo cell's display text for that row is passed to
        /// delRelacionado. When several rows are selected, only the first is removed.
        /// </summary>
        private void delRelacaoGrid()
        {
            validSelectedRow("REL");
            string codigo = gridProdutos_Relacionados.GetCellDisplayText(int.Parse(tableViewProduto_Relacionado.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                tableViewProduto_Relacionado.Grid.Columns["Codigo"]).ToString();
            this.obj.delRelacionado(codigo);
            fillListRelacionados();
        }

        private void btnRemover_Relacao_Click(object sender, RoutedEventArgs e)
        {
            // Clears every relation on the product in memory and refreshes the grid; nothing is
            // persisted here.
            this.obj.clearRelacionamento();
            this.fillListRelacionados();
        }

        private void biClonePromocaoRelacionados_ItemClick(object sender, ItemClickEventArgs e)
        {
            callClonarPromocaoRelacionadosTransaction();
        }

        #endregion

        #region Produto_Promocao

        /// <summary>
        /// The quantity and value masks are applied before the promoted price is recalculated.
        /// </summary>
        private void fillMaskAndCalcPricePromocao()
        {
            setMaskQtde();
            setMaskValor();
            callCalculatePricePromocao();
        }

        /// <summary>
        /// Only sets the label text. SEM_TIPO and LEVE_E_PAGUE_QUANTIDADE_PROGRESSIVA match no
        /// branch, so they keep whatever label an earlier type left, even though the progressive
        /// type shows this field.
        /// </summary>
        private void setLabellitQtdePromocao(ProdutoPromocao.TIPO tipoPromocao)
        {
            if (tipoPromocao == ProdutoPromocao.TIPO.QUANDO_COMPRAR_A_CADA || tipoPromocao == ProdutoPromocao.TIPO.LEVE_E_PAGUE_A_CADA)
                litQtdePromocao.Label = "A cada";
            else if (tipoPromocao == ProdutoPromocao.TIPO.QUANDO_COMPRAR_FAIXA_QUANTIDADE || tipoPromocao == ProdutoPromocao.TIPO.LEVE_E_PAGUE)
                litQtdePromocao.Label = "A partir de";
            else if (tipoPromocao == ProdutoPromocao.TIPO.PRIMEIRA_COMPRA)
                litQtdePromocao.Label = "Qtde";
            else if (tipoPromocao == ProdutoPromocao.TIPO.LEVE_QTDE_E_PAGUE_QTDE)
                litQtdePromocao.Label = "Qtde a levar";
        }

        /// <summary>
        /// Every call first collapses all groups, hides every column and restores the default
        /// column order, then unhides only what the chosen type needs. The result therefore depends
        /// only on the current combo value, not on the previously selected type. Price, grid and
        /// weekday list are refreshed afterwards on every path.
        /// </summary>
        private void fillTipoPromocao()
        {
            try
            {
                grpPromocao.Visibility = lygData.Visibility = lygDiasEHora.Visibility = litQtdePromocao.Visibility = 
                    litQtdeAPagar.Visibility = litPromocaoDescontoPerc.Visibility = litPromocaoDescontoValor.Visibility = Visibility.Collapsed;
                
                // Resetting VisibleIndex matters because the QUANDO_COMPRAR branch moves Qtde,
                // Perc and Valor to positions 1 to 3. QtdeAPagar is never given an index, so it
                // keeps its own position.
                tblPromocao.Grid.Columns["DataIn"].Visible = false; tblPromocao.Grid.Columns["DataIn"].VisibleIndex = 1;
                tblPromocao.Grid.Columns["DataFn"].Visible = false; tblPromocao.Grid.Columns["DataFn"].VisibleIndex = 2;
                tblPromocao.Grid.Columns["HoraIn"].Visible = false; tblPromocao.Grid.Columns["HoraIn"].VisibleIndex = 3;
                tblPromocao.Grid.Columns["HoraFn"].Visible = false; tblPromocao.Grid.Columns["HoraFn"].VisibleIndex = 4;
                tblPromocao.Grid.Columns["getDia_Semana"].Visible = false; tblPromocao.Grid.Columns["getDia_Semana"].VisibleIndex = 5;
                tblPromocao.Grid.Columns["Qtde"].Visible = false; tblPromocao.Grid.Columns["Qtde"].VisibleIndex = 6;
                tblPromocao.Grid.Columns["QtdeAPagar"].Visible = false;
                tblPromocao.Grid.Columns["Perc"].Visible = false; tblPromocao.Grid.Columns["Perc"].VisibleIndex = 7;
                tblPromocao.Grid.Columns["Valor"].Visible = false; tblPromocao.Grid.Columns["Valor"].VisibleIndex = 8;

                // The label is set even for SEM_TIPO, where no branch in setLabellitQtdePromocao
                // matches.
                setLabellitQtdePromocao((ProdutoPromocao.TIPO)cbTipoPromocao.getIntValue());

                // With SEM_TIPO everything stays collapsed, but the price recalculation and grid
                // filtering below still run.
                if (!cbTipoPromocao.getIntValue().Equals(ProdutoPromocao.TIPO.SEM_TIPO.toInt()))
                {
                    grpPromocao.Visibility = Visibility.Visible;

                    // For example, QUANDO_COMPRAR_A_CADA shows only Qtde at index 1, Perc at 2 and
                    // Valor at 3, with no date or hour columns and no date groups.
                    if (cbTipoPromocao.getIntValue().Equals(ProdutoPromocao.TIPO.QUANDO_COMPRAR_FAIXA_QUANTIDADE.toInt()) ||
                        cbTipoPromocao.getIntValue().Equals(ProdutoPromocao.TIPO.QUANDO_COMPRAR_A_CADA.toInt()))
                    {
                        tblPromocao.Grid.Columns["Qtde"].Visible = true; tblPromocao.Grid.Columns["Qtde"].VisibleIndex = 1;
                        tblPromocao.Grid.Columns["Perc"].Visible = true; tblPromocao.Grid.Columns["Perc"].VisibleIndex = 2;
                        tblPromocao.Grid.Columns["Valor"].Visible = true; tblPromocao.Grid.Columns["Valor"].VisibleIndex = 3;
                        litQtdePromocao.Visibility = litPromocaoDescontoPerc.Visibility = litPromocaoDescontoValor.Visibility = Visibility.Visible;
                    }
                    else if (cbTipoPromocao.getIntValue().Equals(ProdutoPromocao.TIPO.LEVE_E_PAGUE_QUANTIDADE_PROGRESSIVA.toInt()))
                    {
                        // The progressive type shows every column except QtdeAPagar, plus both the
                        // date group and the days-and-hours group.
                        tblPromocao.Grid.Columns["DataIn"].Visible =
                        tblPromocao.Grid.Columns["DataFn"].Visible =
                        tblPromocao.Grid.Columns["HoraIn"].Visible =
                        tblPromocao.Grid.Columns["HoraFn"].Visible =
                        tblPromocao.Grid.Columns["getDia_Semana"].Visible =
                        tblPromocao.Grid.Columns["Qtde"].Visible =
                        tblPromocao.Grid.Columns["Perc"].Visible =
                        tblPromocao.Grid.Columns["Valor"].Visible = true;
                        lygData.Visibility = lygDiasEHora.Visibility = Visibility.Visible;
                        litQtdePromocao.Visibility = litPromocaoDescontoPerc.Visibility = litPromocaoDescontoValor.Visibility = Visibility.Visible;
                    }
                    else if (cbTipoPromocao.getIntValue().Equals(ProdutoPromocao.TIPO.PRIMEIRA_COMPRA.toInt()))
                    {
                        // First purchase matches the progressive layout except that the Qtde
                        // column and the quantity editor stay hidden, even though
                        // setLabellitQtdePromocao still labels that editor.
                        tblPromocao.Grid.Columns["DataIn"].Visible =
                        tblPromocao.Grid.Columns["DataFn"].Visible =
                        tblPromocao.Grid.Columns["HoraIn"].Visible =
                        tblPromocao.Grid.Columns["HoraFn"].Visible =
                        tblPromocao.Grid.Columns["getDia_Semana"].Visible =
                        tblPromocao.Grid.Columns["Perc"].Visible =
                        tblPromocao.Grid.Columns["Valor"].Visible = true;
                        lygData.Visibility = lygDiasEHora.Visibility = Visibility.Visible;
                        litPromocaoDescontoPerc.Visibility = litPromocaoDescontoValor.Visibility = Visibility.Visible;
                    }
                    else if (cbTipoPromocao.getIntValue().Equals(ProdutoPromocao.TIPO.LEVE_E_PAGUE.toInt()) ||
                        cbTipoPromocao.getIntValue().Equals(ProdutoPromocao.TIPO.LEVE_E_PAGUE_A_CADA.toInt()))
                    {
                        // These types show only a date range, with no hour or weekday columns and
                        // no days-and-hours group.
                        tblPromocao.Grid.Columns["DataIn"].Visible =
                        tblPromocao.Grid.Columns["DataFn"].Visible =
                        tblPromocao.Grid.Columns["Qtde"].Visible =
                        tblPromocao.Grid.Columns["Perc"].Visible =
                        tblPromocao.Grid.Columns["Valor"].Visible = true;
                        lygData.Visibility = Visibility.Visible;
                        litQtdePromocao.Visibility = litPromocaoDescontoPerc.Visibility = litPromocaoDescontoValor.Visibility = Visibility.Visible;
                    }
                    else if (cbTipoPromocao.getIntValue().Equals(ProdutoPromocao.TIPO.LEVE_QTDE_E_PAGUE_QTDE.toInt()))
                    {
                        // This is the only type that shows QtdeAPagar and its editor, and it hides
                        // the percentage and value fields.
                        tblPromocao.Grid.Columns["DataIn"].Visible =
                        tblPromocao.Grid.Columns["DataFn"].Visible =
                        tblPromocao.Grid.Columns["Qtde"].Visible =
                        tblPromocao.Grid.Columns["QtdeAPagar"].Visible = true;
                        lygData.Visibility = Visibility.Visible;
                        litQtdePromocao.Visibility = litQtdeAPagar.Visibility = Visibility.Visible;
                    }
                }

                this.callCalculatePricePromocao();
                this.fillGridPromocao();
                this.fillDia_Semana();
            }
            catch (ExceptionFP ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void cbTipoPromocao_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            this.fillTipoPromocao();
        }

        private void fillGridPromocao()
        {
            int tipoPromo = cbTipoPromocao.getIntValue();
            // Shows only the active promotions whose Tipo equals the combo's int value, so
            // changing the type swaps the whole list shown.
            this.gridPromocao.ItemsSource = this.obj.Promocao_OnlyActive.Where(i => i.Tipo.Equals(tipoPromo));
            this.gridPromocao.RefreshData();
        }

        /// <summary>
        /// Guards adding a promotion by throwing ExceptionFP. It fails when the logged-in branch
        /// has no serial for the promotion module, and when the recalculated price is zero or less;
        /// for example, a calculated price of 0.00 fails the check.
        /// </summary>
        private void isValidAddPromo()
        {
            if (BLL.KeysBLL.getSerial(Keys.TIPO.SERIAL_PROMOCAO, Entity.Login.get.Filial).Serie.isEmpty())
                throw new ExceptionFP("Não foi encontrado serial para o módulo de Promoção, verifique!");

            // The price is recalculated first so the check uses the current inputs rather than a
            // stale value left in the field.
            callCalculatePricePromocao();

            if (this.txtPromoPrecoCalculado.getDecimalValue() <= 0)
                throw new ExceptionFP("Preço calculado não pode ser menor ou igual a zero");
        }

        #endregion
    }
}
