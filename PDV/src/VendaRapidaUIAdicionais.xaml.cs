/*
 * Lets the user attach add-on items to a single product line of the quick-sale window that opens
 * it. initializeWindow loads the add-ons offered for that product under the sale's selected price
 * table into the left grid, and shows the add-ons already attached in the right grid. Adding or
 * removing goes through BLL validation, which returns an updated product line; that line replaces
 * selMovProduto before the right grid is rebound. Errors go to the status bar instead of
 * propagating. The window also reprints the item and cancels its commission, both gated by
 * permission or password checks on the parent sale window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BLL;
using BLL.Configs;
using Util;
using Util.Exceptions;
using Util.Extensions;
using Entity;
using DevExpress.Xpf.Core;
using System.Windows.Input;

namespace PDV 
{
    /// <summary>
    /// Interaction logic for VendaRapidaUIAdicionais.xaml
    /// </summary>
    public partial class VendaRapidaUIAdicionais : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        /// <summary>
        /// Parent sale window that supplies the current sale object, price table, seller and
        /// password release for every BLL call here.
        /// </summary>
        private Venda_RapidaUI venda;
        /// <summary>
        /// Replaced by the return of incluirAdicional or removeAdicional, so grids and print data
        /// always read the latest instance.
        /// </summary>
        private Movimento_Produto selMovProduto = new Movimento_Produto();
        /// <summary>
        /// Holds the add-on line being built or removed, overwritten on each add or remove.
        /// </summary>
        private Movimento_Produto selMovProdutoAdicional = new Movimento_Produto();
        /// <summary>
        /// 0 and 2 open maximized, 1 opens normal, and any other value keeps the window's default
        /// state.
        /// </summary>
        private int modoAbertura = 0;
        /// <summary>
        /// Kept so a typed code is matched against the same list the grid shows.
        /// </summary>
        private List<Adicional> lstAdicionais = new List<Adicional>();

        public VendaRapidaUIAdicionais(Venda_RapidaUI vendaUI, Movimento_Produto movProduto)
        {
            // Runs before any field is set or any control is created.
            App.valCurrentUserActive();
            this.venda = vendaUI;
            this.selMovProduto = movProduto;
            initializeWindow();
        }

        private void updateGridAdicionados()
        {
            // Must be called after selMovProduto is replaced, otherwise the grid keeps showing the
            // old instance's add-ons.
            this.gridProdutosAdicionados.ItemsSource = selMovProduto.AdicionaisKitECombinadosNaoCancelados;
            this.gridProdutosAdicionados.RefreshData();
        }

        #region Eventos

        private void initializeWindow()
        {
            // Must come first, because every named control used below exists only after it runs.
            InitializeComponent();
            modoAbertura = Venda_Rapida_PDV_ConfigBLL.getModo_AberturaPDV();
            switch (modoAbertura)
            {
                case 0:
                case 2:
                    this.WindowState = WindowState.Maximized;
                    break;
                case 1:
                    this.WindowState = WindowState.Normal;
                    break;
            }
            this.txtNomeProd.EditValue = selMovProduto.getNome;
            // The list depends on both the product and the parent's selected price table, so one
            // product can offer different add-ons per table.
            lstAdicionais = AdicionalBLL.getListAdicionais(selMovProduto.Produto, venda.selTabela.Ide);
            this.gridAdicionais.ItemsSource = lstAdicionais;
            this.gridAdicionais.RefreshData();
            // The price column shows only when the PDV login configuration enables product prices.
            this.colPrecoAdicional.Visible = Login.get.PDV.ProdExibirPreco;
            this.updateGridAdicionados();
            this.configDadosImpressao();
            // Focus starts in the code box so an add-on code can be typed at once.
            this.txtCodigo.Focus();
        }

        #region Eventos da grid adicionais

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Window-wide shortcuts: Enter adds, Delete removes from the right grid, Left and
            // Right switch grids, Esc closes, F2 reprints and F3 cancels commission.
            if (e.Key.Equals(Key.Return))
                callAddAdicional();
            else if (e.Key.Equals(Key.Delete))
                callRemoveAdicional();
            else if (e.Key.Equals(Key.Left))
                this.gridAdicionais.Focus();
            else if (e.Key.Equals(Key.Right))
                this.gridProdutosAdicionados.Focus();
            else if (e.Key.Equals(Key.Escape))
                this.Close();
            else if (e.Key.Equals(Key.F2))
                callImprimirItem();
            else if (e.Key.Equals(Key.F3))
                callCancelarComissao();
        }

        private void biAdicionar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.callAddAdicional();
        }

        private void biRemover_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.callRemoveAdicional();
        }

        private void biFechar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.Close();
        }

        private void biCancelarComissao_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.callCancelarComissao();
        }

        private void biImprimirItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            this.callImprimirItem();
        }

        private void gridAdicionais_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.callAddAdicional();
        }
        
        private void callAddAdicional()
        {
            try
            {
                // Throws unless exactly one row is selected, so the cast below gets a real
                // selection.
                this.validSelectedRow();
                Adicional selAdicional = this.gridAdicionais.SelectedItem as Adicional;
                // Refuses to attach anything to a cancelled product line.
                Movimento_ProdutoBLL.validItemCancelado(this.selMovProduto);
                // Only INCLUSO add-ons are limited by the count already attached.
                if (selAdicional.Tipo.Equals((int)Adicional.TIPO_ADICIONAL.INCLUSO))
                    Movimento_ProdutoBLL.validQtdeAdicionaisLancados(this.selMovProduto);
                // Built with quantity 1, and the dialog below may change it before inclusion.
                selMovProdutoAdicional = Movimento_MesaBLL.criaMovimentoProdutoAdicional(
                    selAdicional.ProdutoAdicional, selMovProduto.Ide, selAdicional.Tipo, this.venda.selVendedor,
                    this.venda.selObject, this.venda.selTabela, 1);
                
                // ADICIONAL type always opens the dialog, while other types open it only when
                // quantity or observation is requested; if the dialog does not return true, the
                // built line is dropped and nothing is included.
                if (selAdicional.Tipo.Equals((int)Adicional.TIPO_ADICIONAL.ADICIONAL) || selAdicional.SolicitarQtde || selAdicional.SolicitarObservacao)
                {
                    VendaRapidaUIAdicionaisSolicitaDados wSolicitaDados = new VendaRapidaUIAdicionaisSolicitaDados(selMovProdutoAdicional, selAdicional.Tipo, selAdicional.SolicitarQtde, selAdicional.SolicitarObservacao);
                    if (!wSolicitaDados.ShowDialog().Value)
                        return;
                }

                selMovProduto = Movimento_ProdutoBLL.incluirAdicional(venda.selObject, this.selMovProduto, selMovProdutoAdicional);
                this.updateGridAdicionados();
            }
            catch (Exception threw)
            {
                // Any failure, including validation, leaves the product line unchanged and shows
                // the message.
                this.bStatus.Content = threw.getExceptionMessage();
            }
        }

        private void validSelectedRow()
        {
            // Zero or several selected rows both raise the same message.
            if (!(this.gridAdicionais.GetSelectedRowHandles().Length == 1))
                throw new ExceptionFP("Selecione um adicional.");
        }

        private void callRemoveAdicional()
        {
            try
            {
                this.validSelectedRowAdicionado();
                selMovProdutoAdicional = this.gridProdutosAdicionados.SelectedItem as Movimento_Produto;
                // Same replace-then-refresh pattern as inclusion.
                selMovProduto = Movimento_ProdutoBLL.removeAdicional(venda.selObject, this.selMovProduto, selMovProdutoAdicional);
                this.updateGridAdicionados();
            }
            catch (Exception threw)
            {
                this.bStatus.Content = threw.getExceptionMessage();
            }
        }
        
        private void validSelectedRowAdicionado()
        {
            if (!(this.gridProdutosAdicionados.GetSelectedRowHandles().Length == 1))
                throw new ExceptionFP("Selecione um adicional para excluir.");
        }

        #endregion
        #region Eventos do TxtCodigo

        private void txtCodigo_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Return))
                {
                    // Marking the event handled stops the window-level KeyUp from running
                    // callAddAdicional a second time for the same Enter.
                    e.Handled = true;
                    this.confirmCodigoAdicional();

                }
                else if (e.Key.Equals(Key.Up))
                    this.gridAdicionais.Focus();
            }
            catch (Exception threw)
            {
                this.bStatus.Content = threw.getExceptionMessage();
                // confirmCodigoAdicional disables the box first, so a code lookup failure would
                // leave it disabled without this.
                txtCodigo.IsEnabled = true;
                this.txtCodigo.focusAndSelectAll();
            }
        }

        private void confirmCodigoAdicional()
        {
            // Clears the previous message; a failure inside callAddAdicional writes a new one
            // afterwards.
            this.bStatus.Content = String.Empty;
            // An empty code does nothing.
            if (this.txtCodigo.DisplayText.isNotEmpty())
            {
                this.txtCodigo.IsEnabled = false;
                Adicional selAdicional = AdicionalBLL.getAndValidAdicional(txtCodigo.DisplayText, lstAdicionais);
                // Selecting the match in the grid lets callAddAdicional use the same selection
                // path as a mouse pick.
                this.gridAdicionais.SelectedItem = selAdicional;
                callAddAdicional();
                this.txtCodigo.IsEnabled = true;
                this.txtCodigo.EditValue = String.Empty;
                this.txtCodigo.Focus();
            }
        }

        #endregion

        private void gridAdicionais_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down on the last visible row moves to the code box; with 5 visible rows that is row
            // handle 4.
            if (e.Key.Equals(Key.Down) && this.tableViewAdicionais.FocusedRowHandle.Equals(this.gridAdicionais.VisibleRowCount - 1))
                this.txtCodigo.Focus();
        }

        private void gridProdutosAdicionados_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down) && this.tableViewProdutosAdicionados.FocusedRowHandle.Equals(this.gridProdutosAdicionados.VisibleRowCount - 1))
                this.txtCodigo.Focus();
        }

        private void callCancelarComissao()
        {
            try
            {
                bStatus.Content = string.Empty;
                // Needs a password release on the parent sale, and a refusal returns quietly; the
                // releasing user is then read from venda.userLiberou.
                if (!venda.callLiberarPassword(Tela.CancelarComissao, Tipo._EXECUCAO, false, true, ""))
                    return;
                MovimentoBLL.cancelarComissaoProdutoTransaction(venda.selObject, selMovProduto, venda.userLiberou);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callImprimirItem()
        {
            try
            {
                // Without a print area on the product, reprinting stops with a message.
                if (selMovProduto.Produto.Area_Impressao__Ide.isEmpty())
                    throw new ExceptionFP("Não existe área de impressão cadastrada no produto");
                // A password is asked only when the current user lacks reprint permission, because
                // the second check runs only if the first is false.
                if (CommonBLL.valPermissaoBool(Tela.Reimpressao_Item, Tipo._EXECUCAO) || this.venda.callLiberarPassword(Tela.Reimpressao_Item, Tipo._EXECUCAO, false, false, ""))
                    MovimentoBLL.imprimeItemNasAreasDeImpressao(venda.selObject, selMovProduto, BLL.TIPO_IMPRESSAO_ITEM.REIMPRESSAO, Login.get.PDV.AreasImpressao, false);
                // Refreshes the last-print details, even when neither permission nor password
                // allowed a reprint.
                this.configDadosImpressao();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void configDadosImpressao()
        {
            // The print-data group is visible only when a print date is set, but both labels are
            // filled either way.
            this.rpgDadosImpressao.IsVisible = this.selMovProduto.Impressao_Data.isNotDefaultDate();
            this.biHoraUltimaImpressao.Content = this.selMovProduto.Impressao_Data.ToString("dd/MM HH:mm");
            this.biUsuarioUltimaImpressao.Content = FuncionarioBLL.get(this.selMovProduto.Impressao_Por).getStrCodigoWithNome();
        }

        #endregion

    }
}
