/*
 * Lets the quick-sale screen pick either a table or comanda, or a courier, depending on
 * modoSelecao. The three modes in listModoDelivery show courier tiles; other modes show table and
 * comanda tiles for the default sector. setupWindow picks which scroller is visible, and the
 * scroll buttons follow the same test. Table picks, by tile or by number, go to Venda_RapidaUI for
 * validation. Courier picks toggle a highlight and are kept in mesaSelecionada. On load, a courier
 * already set on the current delivery is highlighted.
 */
using BLL;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using Entity.Enumerators;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using static Entity.Mesa;
using System.Security.Cryptography;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Util.Extensions;

namespace Gourmet
{
    /// <summary>
    /// Interação lógica para Selecionar_MesaUI.xaml
    /// </summary>
    public partial class Selecionar_MesaUI : UserControl
    {
        private Venda_RapidaUI venda_RapidaUI;
        public Mesa mesaSelecionada = new Mesa();
        /// <summary>
        /// Distance moved by each click of the up or down button.
        /// </summary>
        private double rangeScroll = 170;
        public MODO_SELECAO_MESA modoSelecao;
        Brush colorMarcada;
        Brush colorDesmarcada;

        private List<MODO_SELECAO_MESA> listModoDelivery = new List<MODO_SELECAO_MESA>()
        {
            MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR_GERENCIAMENTO,
            MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR_PEDIDO,
            MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR,
        };

        public Selecionar_MesaUI(Venda_RapidaUI venda_RapidaUI, MODO_SELECAO_MESA modoSelecao)
        {
            InitializeComponent();
            this.venda_RapidaUI = venda_RapidaUI;
            this.modoSelecao = modoSelecao;
            this.colorDesmarcada = (Brush)new BrushConverter().ConvertFromString("White");
            this.colorMarcada = (Brush)new BrushConverter().ConvertFromString("#1b4478");
            setupWindow();
            App.changeTheme(this.Resources, Theme.LIGHT);
        }

        private void setupWindow()
        {
            srvEntregador.Visibility = srvMesa.Visibility = Visibility.Collapsed; ;
            btnClose.Visibility = Visibility.Visible;

            // Both scrollers were collapsed above, so only the one chosen here ends up visible.
            if (listModoDelivery.Contains(modoSelecao))
            {
                venda_RapidaUI.txtTituloSelecionarMesas.Text = "Selecionar Entregador";
                srvEntregador.Visibility = Visibility.Visible;

                icEntregador.ItemsSource = MesaBLL.listEntregadoresForDeliveryGourmet();
                this.srvEntregador.ScrollToTop();

                return;
            }

            venda_RapidaUI.txtTituloSelecionarMesas.Text = "Selecionar Mesa";
            srvMesa.Visibility = Visibility.Visible;

            icMov_Mesa.ItemsSource = MesaBLL.listMesasComandas
            (
                 Login.get.Gourmet.setorPadraoObj.Ide,
                 "",
                 Guid.Empty,
                 0,
                 0,
                 FILTRO_TIPO_MESA.MESAS_E_COMANDAS
            );

            this.srvMesa.ScrollToTop();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            mesaSelecionada = new Mesa();

            // Checks run top to bottom and the first match decides where to go. mesaSelecionada
            // was reset first, so closing the screen leaves no pick behind.
            if (modoSelecao.Equals(MODO_SELECAO_MESA.ASSOCIAR_MESA) && venda_RapidaUI.selObject.Ide.Equals(Guid.Empty))
                venda_RapidaUI.callCloseTelasAuxiliares(false, true);
            else if (venda_RapidaUI.comportamentoTela.Equals(COMPORTAMENTO_TELA.DELIVERYS_EM_ANDAMENTO) && listModoDelivery.Contains(modoSelecao))
                venda_RapidaUI.closeAndRetornaInicio();
            else if (modoSelecao.Equals(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR_GERENCIAMENTO) && modoSelecao.Equals(MODO_SELECAO_MESA.ASSOCIAR_ENTREGADOR_GERENCIAMENTO))
                venda_RapidaUI.callLayGerenciarDelivery(Delivery.TIPO_GERENCIAR.VER, new Funcionario());
            else
                venda_RapidaUI.callCloseTelasAuxiliares();
        }

        /// <summary>
        /// Scrolls whichever list setupWindow made visible, using the same delivery-mode test.
        /// </summary>
        private void btnItensUp_Click(object sender, RoutedEventArgs e)
        {
            if (listModoDelivery.Contains(modoSelecao))
                this.srvEntregador.scrollUp(rangeScroll);
            else
                this.srvMesa.scrollUp(rangeScroll);
        }

        private void btnItensDown_Click(object sender, RoutedEventArgs e)
        {
            if (listModoDelivery.Contains(modoSelecao))
                this.srvEntregador.scrollDown(rangeScroll);
            else
                this.srvMesa.scrollDown(rangeScroll);
        }

        private void btnMesa_Click(object sender, EventArgs e)
        {
            try
            {
                // Table tiles hold a MesaWrapper, unlike courier tiles, whose Content is the Mesa
                // itself.
                this.mesaSelecionada = ((MesaWrapper)((DevExpress.Xpf.LayoutControl.Tile)sender).Content).Mesa;
                this.venda_RapidaUI.validaNUmPessoasParaMoverItens_JuntarMesa(mesaSelecionada);
            }
            catch (Exception ex)
            {
                this.venda_RapidaUI.principal.setResult(ex);
            }
        }

        public void fillInformaNumeroMesaOuComanda(int numMesa)
        {
            try
            {
                // Follows the same path as a tile click, but the Mesa is fetched by its number.
                this.mesaSelecionada = MesaBLL.get(numMesa);
                this.venda_RapidaUI.validaNUmPessoasParaMoverItens_JuntarMesa(mesaSelecionada);
            }
            catch (Exception ex)
            {
                this.venda_RapidaUI.principal.setResult(ex);
            }
        }

        private void btnEntregador_Click(object sender, EventArgs e)
        {
            try
            {
                var item = ((DevExpress.Xpf.LayoutControl.Tile)sender);
                // The tile counts as marked when its Background is the very brush instance this
                // class assigns, so a second click on a marked tile clears the pick. Example: tile
                // A is marked and the user clicks A; valMarca is true, mesaSelecionada becomes an
                // empty Mesa and no tile stays highlighted.
                bool valMarca = item.Background.Equals(colorMarcada);

                if (valMarca)
                    this.mesaSelecionada = new Mesa();
                else
                    this.mesaSelecionada = (Mesa)item.Content;

                this.marcaBotaoEntregador(valMarca);
            }
            catch (Exception ex)
            {
                this.venda_RapidaUI.principal.setResult(ex);
            }
        }

        public void desmarcaBotoesEntregador()
        {
            // Unmarked tiles take the white brush as background and the marked brush as text, the
            // reverse of a marked tile.
            App.FindVisualChildren<DevExpress.Xpf.LayoutControl.Tile>(icEntregador).ForEach(i =>
            {
                i.Background = colorDesmarcada;
                i.Foreground = colorMarcada;
            });
        }

        public void marcaBotaoEntregador(bool isChecked)
        {
            // All tiles are reset first, so at most one tile shows the marked colors afterwards.
            desmarcaBotoesEntregador();
            if (!isChecked)
            {
                // When no tile matches, the colors go to a new detached Tile, so nothing on screen
                // changes.
                var value = App.FindVisualChildren<DevExpress.Xpf.LayoutControl.Tile>(icEntregador).FirstOrDefault(i => ((Mesa)i.Content).Ide.Equals(this.mesaSelecionada.Ide)) ?? new DevExpress.Xpf.LayoutControl.Tile();
                value.Background = colorMarcada;
                value.Foreground = colorDesmarcada;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Queued at Background priority so it runs after higher-priority dispatcher work such
            // as layout, when the courier tiles are expected to be in the visual tree.
            this.Dispatcher.Invoke(DispatcherPriority.Background, (Action)(() =>
            {
                if (venda_RapidaUI.selObject.Delivery.Entregador.Ide.isNotEmpty())
                    this.selectEntregadorByIde(venda_RapidaUI.selObject.Delivery.Entregador.Ide);
            }));
        }

        private void selectEntregadorByIde(Guid ide)
        {
            // Matches on Funcionario__Ide rather than Ide, unlike marcaBotaoEntregador. With no
            // match, the fallback Tile has null Content, so mesaSelecionada becomes an empty Mesa.
            var item_ = App.FindVisualChildren<DevExpress.Xpf.LayoutControl.Tile>(icEntregador).FirstOrDefault(i => ((Mesa)i.Content).Funcionario__Ide.Equals(ide)) ?? new DevExpress.Xpf.LayoutControl.Tile();
            this.mesaSelecionada = (Mesa)item_.Content ?? new Mesa();
            item_.Background = colorMarcada;
            item_.Foreground = colorDesmarcada;
        }
    }
}
