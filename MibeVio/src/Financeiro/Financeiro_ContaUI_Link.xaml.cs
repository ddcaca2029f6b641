/*
 * Shows a read-only window explaining where a financial account entry or a cash entry came from
 * and what it is linked to. Each constructor first hides all four panels (sale/movement, cash
 * entry, bank movement and undefined) and then shows one. The Financeiro_Conta constructor chooses
 * the panel from the Tela_Origem string, and then from the link type. The Financeiro_Caixa
 * constructor chooses by whether the entry has a movement id. Double-clicking an account row opens
 * another window of this type for that row, and the open-movement button reuses the movement kept
 * in obj.
 */
using BLL;
using Entity;
using static Entity.Keys;
using Util;
using Util.Exceptions;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Linq;
using Util.Extensions;

namespace MibeVio.Financeiro
{
    public partial class Financeiro_ContaUI_Link : DevExpress.Xpf.Core.ThemedWindow, IDisposable
    {       
        /// <summary>
        /// Dispose releases nothing; it only lets the row double-click handlers create nested
        /// windows in using blocks.
        /// </summary>
        public void Dispose()
        {
        }
        /// <summary>
        /// Holds the movement shown in the sale panel. If no movement branch ran, it stays the
        /// blank Movimento created here, and btnAbrirMovimento_Click still reads its Tipo.
        /// </summary>
        private Movimento obj = new Movimento();
        /// <summary>
        /// Only the Financeiro_Conta constructor sets this, so a window built from a
        /// Financeiro_Caixa keeps VENDA. btnAbrirMovimento_Click checks it to block the
        /// CADASTRO_FLUXO and CADASTRO_SUPERVISAO modules.
        /// </summary>
        private Entity.Keys.TIPO tipoKey = TIPO.VENDA;
        private List<Financeiro_Conta> contas = new List<Financeiro_Conta>();
        public Financeiro_ContaUI_Link(Financeiro_Conta conta, TIPO tipo = TIPO.VENDA)
        {
            // Only this constructor applies the user's theme; the Financeiro_Caixa constructor
            // does not.
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
            CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarHistoricoMovimento);  
            tipoKey = tipo;

            // The active-user check for the calling module is skipped in bridge mode.
            if (!Login.get.ModoBridge)
            {
                App.valCurrentUserActive(tipo);
            }
            // Escape is handled on KeyUp here, but on PreviewKeyDown in the other constructor;
            // both paths hide the window instead of closing it.
            this.KeyUp += HandleEsc;
            // Computed from conta.Link before the branches, but used only after both Tela_Origem
            // string checks fail.
            Financeiro_Conta.TELA_LINK opcao = BLL.Financeiro_Caixa_LinkBLL.checkTipoLinkPai(conta.Link);

            // Everything starts hidden, so only the branch taken below makes a panel visible.
            this.gridVenda.Visibility = Visibility.Hidden;
            this.gridConta.Visibility = Visibility.Hidden;
            this.gridNaoDefinido.Visibility = Visibility.Hidden;
            this.gridMovBancaria.Visibility = Visibility.Hidden;
            tabCaixasDestino.Visibility = Visibility.Hidden;

            // Tela_Origem is matched against the enum member's name as text, so an origin of
            // "Movimento" selects the sale panel.
            if (conta.Tela_Origem.Equals(Entity.Financeiro_Conta.TELA_LINK.Movimento.ToString()))
            {
                this.gridVenda.Visibility = Visibility.Visible;
                // Kept in obj so that btnAbrirMovimento_Click can open this same movement later.
                obj = BLL.MovimentoBLL.get(conta.Ide_Origem);

                this.lblTitulo.Content = obj.Operacao.getTipo__Nome + " - " + obj.getSeqOrIde;
                txtOperacao.EditValue = string.Format("{0} - {1}", obj.Operacao.Codigo, obj.Operacao.Nome);
                txtCliente.EditValue = string.Format("{0} - {1}", obj.Cli_For.Codigo, obj.Cli_For.Nome);
                txtVendedor.EditValue = string.Format("{0} - {1}", obj.Vendedor.Codigo, obj.Vendedor.Nome);
                txtData.EditValue = obj.Data.ToShortDateString();
                txtSequencia.EditValue = obj.Sequencia.ToString();
                txtNumeroMesa.EditValue = obj.Movimento_Mesa.getNumMesa;
                txtIde.EditValue = obj.Ide.ToString();

                // Format "n" uses the current culture with two decimals, e.g. 1234.5 becomes
                // "1.234,50" in pt-BR.
                txtTotal.EditValue = obj.Total_Final.ToString("n");
                // This path shows discount plus promotions, while the Financeiro_Caixa constructor
                // shows Total_Desconto alone.
                txtDesconto.EditValue = obj.getTotalDescontoAndPromocao.ToString("n");
                txtProdutos.EditValue = obj.Total_Produtos.ToString("n");
                // Only the filtered views are bound: entry/exit products and active financial
                // entries.
                gridProdutos.ItemsSource = obj.ProdutosOnlyEntradaSaida;
                gridProdutos.RefreshData();
                gridFinanceiro.ItemsSource = obj.FinanceiroOnlyAtivos;
                gridFinanceiro.RefreshData();
            }
            else if (conta.Tela_Origem.Equals(Entity.Financeiro_Conta.TELA_LINK.Caixa.ToString()))
            {
                this.gridConta.Visibility = Visibility.Visible;
                // The cash entry is fetched again by the account's Ide_Origem rather than taken
                // from the link.
                Financeiro_Caixa cx = BLL.Financeiro_CaixaBLL.get(conta.Ide_Origem);
                txtContaData.EditValue = cx.Data;
                txtContaDescricao.EditValue = cx.Descricao;
                txtContaDin.EditValue = cx.Dinheiro;
                txtContaCh.EditValue = cx.Cheque;
                txtContaCart.EditValue = cx.Cartao;
                txtContaParc.EditValue = cx.Parcelado_Total;
                txtContaOutros.EditValue = cx.Outros;
                txtContaSaldoFinal.EditValue = cx.Saldo_Final;
                txtTotalLinha.EditValue = cx.getTotalLinha;
                // Parent accounts go in gridContas. Child accounts and child bank movements are
                // merged into one list for gridContasDestino.
                gridContas.ItemsSource = BLL.Financeiro_Caixa_LinkBLL.listContasPai(cx.Ide);
                gridContas.RefreshData();

                List<Financeiro_Conta> movdestino = BLL.Financeiro_Caixa_LinkBLL.listContasFilho(cx.Ide);
                movdestino.AddRange(BLL.Financeiro_Caixa_LinkBLL.listMovBancariaFilho(cx.Ide));
                gridContasDestino.ItemsSource = movdestino;
                gridContas.RefreshData();
            }
            else if (opcao.Equals(Financeiro_Conta.TELA_LINK.CONTA_BANCARIA_MOV))
            {
                this.gridMovBancaria.Visibility = Visibility.Visible;
                // The bank movement id is the Ide_Pai of the first link whose Ide_Filho is this
                // account's Ide.
                Entity.ContaBancariaMov mov = BLL.ContaBancariaMovBLL.get(conta.Link.Where(i => i.Ide_Filho.Equals(conta.Ide)).FirstOrDefault().Ide_Pai);
                txtMovConta__Codigo.EditValue = mov.ContaBancaria.Codigo.ToString();
                lblMovConta__Nome.Label = mov.ContaBancaria.Nome;
                txtMovContaData.EditValue = mov.Data;
                txtMovValor.EditValue = mov.Valor;
                txtMovContaDescricao.EditValue = mov.Descricao;
                txtMovReferencia.EditValue = mov.Referencia;
                txtMovTransactionID.EditValue = mov.TransactionID;

                // Related accounts are projected from the movement's own link records.
                gridContasRelacionadas.ItemsSource = mov.ContaBancariaMovLink.Select(i => i.Financeiro_Conta).ToList();
                gridContasRelacionadas.RefreshData();
            }
            else
            {
                // Fallback when neither the origin string nor the link type is recognised.
                this.gridNaoDefinido.Visibility = Visibility.Visible;
                this.gridConta.Visibility = Visibility.Hidden;
                this.gridVenda.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Unlike the Financeiro_Conta constructor, this one sets no theme, skips the active-user
        /// check and leaves tipoKey at VENDA.
        /// </summary>
        public Financeiro_ContaUI_Link(Financeiro_Caixa caixa)
        {
            InitializeComponent();
            CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarHistoricoMovimento);
            this.PreviewKeyDown += HandleEsc;

            this.gridVenda.Visibility = Visibility.Hidden;
            this.gridConta.Visibility = Visibility.Hidden;
            this.gridNaoDefinido.Visibility = Visibility.Hidden;
            this.gridMovBancaria.Visibility = Visibility.Hidden;
            tabCaixasDestino.Visibility = Visibility.Hidden;

            // new Guid() is Guid.Empty, so any non-empty Movimento__Ide means the cash entry came
            // from a movement.
            if (!caixa.Movimento__Ide.Equals(new Guid()))
            {
                this.gridVenda.Visibility = Visibility.Visible;
                obj = BLL.MovimentoBLL.get(caixa.Movimento__Ide);

                this.lblTitulo.Content = obj.Operacao.getTipo__Nome + " - " + obj.getSeqOrIde;
                txtOperacao.EditValue = string.Format("{0} - {1}", obj.Operacao.Codigo, obj.Operacao.Nome);
                txtCliente.EditValue = string.Format("{0} - {1}", obj.Cli_For.Codigo, obj.Cli_For.Nome);
                txtVendedor.EditValue = string.Format("{0} - {1}", obj.Vendedor.Codigo, obj.Vendedor.Nome);
                txtData.EditValue = obj.Data.ToShortDateString();
                txtSequencia.EditValue = obj.Sequencia.ToString();
                txtNumeroMesa.EditValue = obj.Movimento_Mesa.getNumMesa;

                txtTotal.EditValue = obj.Total_Final.ToString("n");
                // No txtIde is filled on this path, and the discount excludes promotions.
                txtDesconto.EditValue = obj.Total_Desconto.ToString("n");
                txtProdutos.EditValue = obj.Total_Produtos.ToString("n");
                gridProdutos.ItemsSource = obj.ProdutosOnlyEntradaSaida;
                gridProdutos.RefreshData();
                gridFinanceiro.ItemsSource = obj.FinanceiroOnlyAtivos;
                gridFinanceiro.RefreshData();
            }
            else
            {
                this.gridConta.Visibility = Visibility.Visible;
                // The destination tabs start hidden, and each is shown only when its list has
                // rows.
                tabContasDestino.Visibility = System.Windows.Visibility.Hidden;
                Financeiro_Caixa cx = caixa;
                txtContaData.EditValue = cx.Data;
                txtContaDescricao.EditValue = cx.Descricao;
                txtContaDin.EditValue = cx.Dinheiro;
                txtContaCh.EditValue = cx.Cheque;
                txtContaCart.EditValue = cx.Cartao;
                txtContaParc.EditValue = cx.Parcelado_Total;
                txtContaOutros.EditValue = cx.Outros;
                txtContaSaldoFinal.EditValue = cx.Saldo_Final;
                txtTotalLinha.EditValue = cx.getTotalLinha;
                gridContas.ItemsSource = BLL.Financeiro_Caixa_LinkBLL.listContasPai(cx.Ide);
                gridContas.RefreshData();

                // For example, two child accounts plus one child bank movement give three rows, so
                // tabContasDestino becomes visible.
                List<Financeiro_Conta> movdestino = BLL.Financeiro_Caixa_LinkBLL.listContasFilho(cx.Ide);                
                movdestino.AddRange(BLL.Financeiro_Caixa_LinkBLL.listMovBancariaFilho(cx.Ide));
                if (movdestino.Count > 0)
                    tabContasDestino.Visibility = System.Windows.Visibility.Visible;
                gridContasDestino.ItemsSource = movdestino;
                gridContasDestino.RefreshData();

                // Child bank-account movements go to their own grid and tab, separate from the
                // account rows.
                List<ContaBancariaMov> movc = BLL.Financeiro_Caixa_LinkBLL.listMovContaFilho(cx.Ide);                
                if (movc.Count > 0)
                    tabCaixasDestino.Visibility = System.Windows.Visibility.Visible;
                gridCaixasDestino.ItemsSource = movc;
                gridCaixasDestino.RefreshData();

                // If the parent, destination and bank grids all show no rows, the cash panel gives
                // way to the undefined panel.
                if (gridContas.VisibleRowCount == 0 && gridContasDestino.VisibleRowCount == 0 && gridCaixasDestino.VisibleRowCount == 0)
                {
                    this.gridNaoDefinido.Visibility = Visibility.Visible;
                    this.gridConta.Visibility = Visibility.Hidden;
                    this.gridVenda.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Hides rather than closes, so the window object survives the Escape key.
        /// </summary>
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                this.Hide();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Uses the same Escape check as HandleEsc.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                this.Hide();
        }

        /// <summary>
        /// Opens a modal window for the first selected destination row, using the default VENDA
        /// module. Any failure, including an empty selection where index 0 does not exist, is shown
        /// in bStatus instead of propagating.
        /// </summary>
        private void TableView4_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                using (Financeiro_ContaUI_Link f = new Financeiro_ContaUI_Link((Financeiro_Conta)gridContasDestino.GetRow(gridContasDestino.GetSelectedRowHandles()[0])))
                {
                    var r = f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The guards run in order: bridge mode, then the calling module, then the movement type.
        /// The first one that fails sets the status text.
        /// </summary>
        private void btnAbrirMovimento_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Login.get.ModoBridge)
                    throw new ExceptionFP("Operação bloqueada no modo Bridge.");

                if (tipoKey.Equals(TIPO.CADASTRO_FLUXO) || tipoKey.Equals(TIPO.CADASTRO_SUPERVISAO))
                {
                    throw new ExceptionFP("Essa opção não está disponível a partir deste módulo.");
                }

                // Tipo is compared with the enum's description text. SAIDA opens SaidaUI and
                // ENTRADA opens EntradaUI, both non-modal. When no movement was loaded, obj is
                // still the blank field initializer value.
                if (obj.Tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()))
                {
                    var frmProc = new MibeVio.Comercial.SaidaUI(obj);
                    frmProc.Show();
                }
                else if (obj.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                {
                    var frmProc = new Estoque.EntradaUIs.EntradaUI(obj);
                    frmProc.Show();
                }
                else
                    throw new ExceptionFP("Não identificamos o tipo de movimento");
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Same as the destination handler, but for the first selected parent account in
        /// gridContas.
        /// </summary>
        private void TableView3_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                using (Financeiro_ContaUI_Link f = new Financeiro_ContaUI_Link((Financeiro_Conta)gridContas.GetRow(gridContas.GetSelectedRowHandles()[0])))
                {
                    var r = f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
