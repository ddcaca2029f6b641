/*
 * Runs the payment-receiving panel of a sale: the operator picks a payment method, enters an
 * amount with a touch keypad or shortcut keys, and the panel records payments, lists them, cancels
 * them and concludes the sale. Almost every action reads and replaces selMovimento and also the
 * parent Venda_RapidaUI (vendaRapida), which supplies the split-table flag, the movement to
 * conclude and the screen used for messages and navigation. After most changes, atualizaForm
 * reloads the state in a fixed order: amount, balance and buttons, payment list, totals.
 * Concluding a sale is done in two stages: first a transaction, then finalisation (fiscal
 * document, ticket, navigation), and each stage handles its own errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.LayoutControl;
using Gourmet;
using Entity;
using Enumerators = Entity.Enumerators;
using BLL;
using Util.Extensions;
using Util.Exceptions;
using DAL.Repositorys;
using Entity.Configs;
using MibeVio.Configuracoes.ImpressaoUIs;
using static Entity.Tela;
using DevExpress.Xpf.Editors;
using MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs;
using static Entity.Delivery;
using WpfKb.Controls;
using System.Collections.ObjectModel;
using WindowsInput;
using WpfKb.LogicalKeys;
using System.Windows.Input;
using DevExpress.Xpf.Core;

namespace Gourmet
{
    public partial class RecebimentoUI : UserControl
    {
        /// <summary>
        /// Payment methods loaded once in the constructor and bound to icFormasPgto; each tile's
        /// Content is one of these entries.
        /// </summary>
        private List<FormaPagamento> lstFormasPgto = new List<FormaPagamento>();
        /// <summary>
        /// Background of the highlighted payment tile; btnMovFin_Click tells a tile's state by
        /// comparing its Background string with frmDesmarcada.
        /// </summary>
        Brush frmMarcada = (Brush)new BrushConverter().ConvertFromString("#fee529");
        Brush frmDesmarcada = (Brush)new BrushConverter().ConvertFromString("#ffffff");
        /// <summary>
        /// Payment method picked by the last method-tile click; validPagamento requires its Ide to
        /// be non-empty before any payment goes through.
        /// </summary>
        FormaPagamento selFormaPgto = new FormaPagamento();
        public Movimento selMovimento;
        /// <summary>
        /// Payment line currently highlighted in the paid list; cancel and TEF reprint act on it,
        /// and deselecting replaces it with a new instance.
        /// </summary>
        Movimento_Financeiro selMovFin = new Movimento_Financeiro();
        Venda_RapidaUI vendaRapida;
        /// <summary>
        /// Step distances passed to scrollUp/scrollDown, one for the methods list and one for the
        /// paid list.
        /// </summary>
        double rangeScrollOpcoes = 360;
        double rangeScrollpago = 160;


        /// <summary>
        /// vendaRapida and selMovimento are assigned before anything else because atualizaForm,
        /// called last, reads both; the methods are bound before that first refresh.
        /// </summary>
        public RecebimentoUI(Venda_RapidaUI vendaRapidaUI, Movimento mov)
        {
            InitializeComponent();

            vendaRapida = vendaRapidaUI;
            selMovimento = mov;
            criaTeclado();
            lstFormasPgto = FormaPagamentoBLL.listAllForGourmetFormaPagamento();
            icFormasPgto.ItemsSource = lstFormasPgto;
            atualizaForm();
        }

        /// <summary>
        /// The default style dictionary is added before the theme dictionary, so keys defined in
        /// both resolve to the theme version; clearing first stops older themes from piling up. The
        /// theme is then passed on to the parent screen.
        /// </summary>
        public void changeTheme(Enumerators.Theme theme)
        {
            var Default = new ResourceDictionary() { Source = new Uri("pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml", UriKind.RelativeOrAbsolute) };
            var themeRd = new ResourceDictionary() { Source = new Uri("pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme), UriKind.RelativeOrAbsolute) };
            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(Default);
            Resources.MergedDictionaries.Add(themeRd);

            vendaRapida.changeTheme(theme);
        }

        /// <summary>
        /// Builds a seven-row touch pad: a numeric block, Del and comma, then keys that send F14 to
        /// F20. Those function keys have no built-in meaning; UserControl_KeyUp turns them into the
        /// +1 … +50 additions and the fill-remaining action shown on their labels.
        /// </summary>
        private void criaTeclado()
        {
            OnScreenKeyboardSection section = new OnScreenKeyboardSection();
            ObservableCollection<OnScreenKey> keys = new ObservableCollection<OnScreenKey>()
            {
                new OnScreenKey{ GridRow = 0, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_7, "7") },
                new OnScreenKey{ GridRow = 0, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_8, "8") },
                new OnScreenKey{ GridRow = 0, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_9, "9") },

                new OnScreenKey{ GridRow = 1, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_4, "4") },
                new OnScreenKey{ GridRow = 1, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_5, "5") },
                new OnScreenKey{ GridRow = 1, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_6, "6") },

                new OnScreenKey{ GridRow = 2, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.VK_1, "1") },
                new OnScreenKey{ GridRow = 2, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_2, "2") },
                new OnScreenKey{ GridRow = 2, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.VK_3, "3") },

                new OnScreenKey{ GridRow = 3, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.BACK, "Del") },
                new OnScreenKey{ GridRow = 3, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.VK_0, "0") },
                new OnScreenKey{ GridRow = 3, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.OEM_COMMA, ",") },

                new OnScreenKey{ GridRow = 4, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.F14, "+ $1") },
                new OnScreenKey{ GridRow = 4, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.F15, "+ $2") },
                new OnScreenKey{ GridRow = 4, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.F16, "+ $5") },

                new OnScreenKey{ GridRow = 5, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.F17, "+ $10") },
                new OnScreenKey{ GridRow = 5, GridColumn = 1, Key = new VirtualKey(VirtualKeyCode.F18, "+ $20") },
                new OnScreenKey{ GridRow = 5, GridColumn = 2, Key = new VirtualKey(VirtualKeyCode.F19, "+ $50") },

                new OnScreenKey{ GridRow = 6, GridColumn = 0, Key = new VirtualKey(VirtualKeyCode.F20, "+ Falta"), GridWidth = new GridLength(3, GridUnitType.Star) },
            };
            section.Keys = keys;
            Keyboard.Children.Add(section);
        }

        /// <summary>
        /// Checks run in order and the first failure throws: launch-only terminals cannot receive,
        /// a method must be selected, the amount cannot be zero, and finally the movement must not
        /// be effectivated or merged.
        /// </summary>
        private void validPagamento(decimal valor)
        {
            if (Login.get.Gourmet.Tipo.Equals((int)Gourmet_Config.TIPO_INICIA_GOURMET.LANCAMENTO)) throw new ExceptionFP("Não é possivel efetuar recebimento em terminais de lançamento");
            if (selFormaPgto.Ide.Equals(Guid.Empty)) throw new ExceptionFP("É necessário selecionar uma forma de pagamento");
            if (valor.Equals(0)) throw new ExceptionFP("O valor a pagar deve ser maior do que zero");
            MovimentoBLL.validMovimentoEfetivadoOuMesclado(selMovimento);
        }

        /// <summary>
        /// Change is the amount that exceeds what remains: with 30.00 remaining, paying 50.00 gives
        /// troco 20.00, and paying 20.00 leaves troco 0. TEF card payments are handed to
        /// callInputTEF and are not saved here; every other method is recorded by
        /// MovimentoBLL.efetuaPagamento and then saved by salvaPagamento. Any failure goes to the
        /// main screen's result area and is not thrown.
        /// </summary>
        public void efetuaPagamentoBD(decimal valor)
        {
            vendaRapida.principal.clearResult();

            try
            {
                validPagamento(valor);

                decimal troco = 0;

                if (valor >= selMovimento.getValorRestanteVenda) troco = valor - selMovimento.getValorRestanteVenda;

                if (selFormaPgto.isCartao() && selFormaPgto.UtilizarTef)
                {
                    vendaRapida.principal.callInputTEF(selMovimento, selFormaPgto, valor,
                        Login.get.Gourmet.TrocoEmCredito, Login.get.Gourmet.ClienteAtraso, true, troco);
                }
                else
                { 
                    // Change is posted as type CR when the terminal converts change to credit, and
                    // as RA otherwise.
                    Movimento_Financeiro.TIPO tpMovFin_Troco = Login.get.Gourmet.TrocoEmCredito ? Movimento_Financeiro.TIPO.CR : Movimento_Financeiro.TIPO.RA;

                    MovimentoBLL.efetuaPagamento(
                        selMovimento, tpMovFin_Troco, Login.get.Gourmet.ClienteAtraso, Login.get.Gourmet.VerificarLimiteCredito, 
                        Login.get.Gourmet.NaoVenderSemLimite, selFormaPgto, valor, true, troco, false, 
                        vendaRapida.desmembramentoMesaAtivo);

                    salvaPagamento();
                }
            }
            catch (Exception ex)
            {
                vendaRapida.principal.setResult(ex);
            }
        }

        /// <summary>
        /// A split-table movement is not saved here, only refreshed, so its payments stay on the
        /// in-memory object; a normal movement is saved in a transaction first. The tileChange flag
        /// makes the tile width update run at background priority after the list is rebuilt.
        /// </summary>
        public void salvaPagamento()
        {
            try
            {
                if (!vendaRapida.desmembramentoMesaAtivo)
                    MovimentoBLL.saveTransaction(selMovimento, true);

                atualizaForm(true);
            }
            catch (Exception ex)
            {
                vendaRapida.principal.setResult(ex);
            }
        }

        /// <summary>
        /// Totals are recalculated before anything is read. A positive remainder is shown as FALTA
        /// and also preloaded into txtValor. A zero or negative remainder is shown as TROCO by
        /// absolute value, e.g. remaining -20.00 shows "R$ 20,00" under TROCO, and txtValor is left
        /// unchanged.
        /// </summary>
        public void atualizaValores()
        {
            selMovimento.calcTotais();
            txtValorVenda.Text = string.Format("R$ {0}", selMovimento.Total_Final);
            decimal valorRestante = selMovimento.getValorRestanteVenda;
            vendaRapida.txtPagamentos.Text = selMovimento.getTotalPago.ToString("n2");
            txtTotalPago.Text = "R$ " + selMovimento.getTotalPago.ToString("n2");
            if (valorRestante > 0)
            {
                txtValorRestante.Text = "R$ " + valorRestante.ToString("n2");
                lblTroco.Text = "FALTA";
                txtValor.EditValue = valorRestante;
            }
            else
            {
                txtValorRestante.Text = "R$ " + Math.Abs(valorRestante).ToString("n2");
                lblTroco.Text = "TROCO";
            }
        }

        /// <summary>
        /// In split mode the list is the movement's in-memory active lines, minus customer-receipt
        /// lines (matched by the type's description string). Otherwise it is reloaded from the
        /// database without change lines. Tile widths are applied after the ItemsSource changes.
        /// </summary>
        private void atualizaLstMovFinanceiro(bool tileChange = false)
        {
            if (vendaRapida.desmembramentoMesaAtivo)
            {
                icMovFinanceiros.ItemsSource = selMovimento.FinanceiroOnlyAtivos.Where(i => i.Tipo != Movimento_Financeiro.TIPO.RECEBIMENTO_CLIENTE.toStringDescription()).ToList();
            }
            else
            {
                icMovFinanceiros.ItemsSource = Movimento_FinanceiroBLL.listAllSemTroco(selMovimento.Ide, true);
            }

            atualizaLarguraBotoesDeMovFin(tileChange);
        }

        /// <summary>
        /// Dispatcher.Invoke runs synchronously. At Background priority the queued higher-priority
        /// work, such as layout, runs first, so tiles made for a new ItemsSource exist and
        /// srvPagamentos.ActualWidth is current when the widths are copied.
        /// </summary>
        public void atualizaLarguraBotoesDeMovFin(bool runOnBackground = false)
        {
            var priority = runOnBackground ? System.Windows.Threading.DispatcherPriority.Background : System.Windows.Threading.DispatcherPriority.Normal;

            this.Dispatcher.Invoke(priority, new Action(
                            delegate ()
                            {
                                foreach (Tile child in FindVisualChildren<Tile>(icMovFinanceiros))
                                {
                                    child.Width = srvPagamentos.ActualWidth;
                                }
                            }));
        }

        /// <summary>
        /// Replaces selMovimento with the given movement. Value entry stays enabled only while
        /// non-change payments are below the product total; with total 100 and 100 paid it is
        /// disabled. When the total is positive, both conclude buttons are hidden first and at most
        /// one is shown again when fully paid: conclude for non-delivery or delivered orders,
        /// confirm delivery otherwise. A zero total leaves the buttons untouched.
        /// </summary>
        public void verificaSaldo(Movimento movimento)
        {
            selMovimento = movimento;

            var totalProdutos = selMovimento.Total_Final;
            var totalFinaceiro = selMovimento.FinanceiroOnlyAtivos.Where(i => i.isNotTroco()).Sum(i => i.Valor);
            layValores.IsEnabled = totalFinaceiro < totalProdutos;

            if (totalProdutos > 0)
            {
                vendaRapida.btnConcluirRecebimento.Visibility = Visibility.Collapsed;
                vendaRapida.btnConfirmarDelivery.Visibility = Visibility.Collapsed;

                if (!layValores.IsEnabled)
                {
                    if (selMovimento.isNotDelivery() || 
                        (selMovimento.isDelivery() && selMovimento.Delivery_Status.Equals(Movimento_Delivery_Status.DELIVERY_STATUS.ENTREGUE.toInt())))
                        vendaRapida.btnConcluirRecebimento.Visibility = Visibility.Visible;
                    else
                        vendaRapida.btnConfirmarDelivery.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// An empty display counts as 0, so pressing +5 on an empty field gives 5, and on "10"
        /// gives 15. The sum is written back as a string.
        /// </summary>
        private void addValor(int valor)
        {
            decimal valAtual = txtValor.DisplayText.Equals(string.Empty) ? 0 : Convert.ToDecimal(txtValor.DisplayText);
            txtValor.EditValue = (valAtual + valor).ToString();
        }

        /// <summary>
        /// Split-table mode deletes the highlighted line from the split object and logs it without
        /// a unit of work. Otherwise the line is removed through MovimentoBLL, the movement is
        /// replaced by the returned one, and the log entry is written in its own UnitOfWork, which
        /// is rolled back only if that unit was created. Errors go up to the caller, but the
        /// finally block still refreshes the form and prints the TEF cancellation receipt, even
        /// after a failure.
        /// </summary>
        public void callRemoveFinanceiro(Funcionario f)
        {
            try
            {
                MovimentoBLL.validMovimentoEfetivadoOuMesclado(selMovimento);
                if (vendaRapida.desmembramentoMesaAtivo)
                {
                    Movimento_FinanceiroBLL.delByLinha(vendaRapida.selObject, selMovFin.Ide);
                    LogBLL.save(Tipo.ALTERACAO, Cancela_Recebimento_Gourmet.logPermitiu("Cancelou recebimento de movimento desmembrado: Filial" + Login.get.Filial.Codigo + " Ide " + vendaRapida.selObject.Ide), Cancela_Recebimento_Gourmet, f, vendaRapida.selObject.Movimento_Mesa.Ide);
                }
                else
                {
                    UnitOfWork unit = null;

                    try
                    {
                        selMovimento = MovimentoBLL.removeFinanceiro(selMovimento, selMovFin.Ide, true);
                        unit = new UnitOfWork();
                        unit.BeginTransaction();
                        LogBLL.save(Tipo.ALTERACAO, Cancela_Recebimento_Gourmet.logPermitiu("Cancelou recebimento: Filial" + Login.get.Filial.Codigo + " Ide " + vendaRapida.selObject.Ide), Cancela_Recebimento_Gourmet, f, vendaRapida.selObject.Movimento_Mesa.Ide, unit);
                        unit.CommitAndSave();
                    }
                    catch (Exception) { if (unit != null) unit.Rollback(); throw; }
                }
            }
            catch (Exception)
            { throw; }
            finally
            {
                atualizaForm(true);
                BLL.Tef.PrintTefBLL.printCancelamentoTEF();
            }
        }

        /// <summary>
        /// Works like callRemoveFinanceiro, but for every payment. In split-table mode it only
        /// clears the in-memory Financeiro collection. The refresh in finally runs without
        /// tileChange, so tile widths update at normal priority.
        /// </summary>
        public void callRemoveTodosFinanceiros(Funcionario f)
        {
            try
            {
                MovimentoBLL.validMovimentoEfetivadoOuMesclado(selMovimento);
                if (vendaRapida.desmembramentoMesaAtivo)
                {
                    selMovimento.Financeiro.Clear();
                    LogBLL.save(Tipo.ALTERACAO, Cancela_Recebimento_Gourmet.logPermitiu("Cancelou recebimento de movimento desmembrado: Filial" + Login.get.Filial.Codigo + " Ide " + vendaRapida.selObject.Ide), Cancela_Recebimento_Gourmet, f, vendaRapida.selObject.Movimento_Mesa.Ide);
                }
                else
                {
                    UnitOfWork unit = null;

                    try
                    {
                        selMovimento = MovimentoBLL.removeAllFinanceiro(selMovimento);
                        unit = new UnitOfWork();
                        unit.BeginTransaction();
                        LogBLL.save(Tipo.ALTERACAO, Cancela_Recebimento_Gourmet.logPermitiu("Cancelou recebimento: Filial" + Login.get.Filial.Codigo + " Ide " + vendaRapida.selObject.Ide), Cancela_Recebimento_Gourmet, f, vendaRapida.selObject.Movimento_Mesa.Ide, unit);
                        unit.CommitAndSave();
                    }
                    catch (Exception) { if (unit != null) unit.Rollback(); throw; }
                }
            }
            catch (Exception)
            { throw; }
            finally
            {
                atualizaForm();
                BLL.Tef.PrintTefBLL.printCancelamentoTEF();
            }
        }

        /// <summary>
        /// Printing needs a movement that has been saved or found, i.e. one with a non-empty Ide.
        /// </summary>
        private void validPrintConferenciaMesa()
        {
            if (selMovimento.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Encontre ou grave uma sequência antes");
        }

        /// <summary>
        /// Prints the split movement when one is active, otherwise the main one. If the operation
        /// asks for a printer, a dialog picks it; if not, an empty printer name is passed on. If
        /// the operation asks for a ticket layout, the chosen layout is written onto the operation
        /// itself. Cancelling either dialog throws an ExceptionFP.
        /// </summary>
        public void printTicketConferenciaMesa()
        {
            try
            {
                validPrintConferenciaMesa();

                Movimento movimento = vendaRapida.movimentoOrDesmembrado;
                string printer = string.Empty;
                if (movimento.Operacao.Solicitar_Impressora)
                {
                    ImpressoraUI_Search imp = new ImpressoraUI_Search { Owner = vendaRapida.principal };

                    using (imp)
                    {
                        if (imp.ShowDialog().Value)
                            printer = imp.selObj;
                        else
                            throw new ExceptionFP("Selecione uma impressora!");
                    }
                }

                if (movimento.Operacao.Solicitar_Ticket)
                {
                    LayoutImpressaoUISearch layoutImp = new LayoutImpressaoUISearch(LayoutImpressao.TIPO_IMPRESSAO_TICKET.MOVIMENTO) { Owner = vendaRapida.principal };

                    using (layoutImp)
                    {
                        if (layoutImp.ShowDialog().Value)
                            movimento.Operacao.Layout_Ticket = layoutImp.selObj;
                        else
                            throw new ExceptionFP("Selecione uma impressora!");
                    }
                }

                TicketBLL.printTermica_Ticket(movimento, printer, LayoutImpressao.TIPO_IMPRESSAO_TICKET.MOVIMENTO);
            }
            catch (Exception)
            { throw; }
        }

        /// <summary>
        /// A desefetivado movement is rejected before any fiscal-document send.
        /// </summary>
        private void validEnviaNFe()
        {
            if (selMovimento.Desefetivado)
                throw new ExceptionFP("Sequência desefetivada não é possível enviar Nota Fiscal");
        }

        /// <summary>
        /// Order matters: verificaSaldo may swap selMovimento and sets the button state, the list
        /// and totals come next, and the cancel/print buttons are hidden because the list refresh
        /// drops any tile highlight. Focus goes back to the amount field so the keypad types into
        /// it.
        /// </summary>
        public void atualizaForm(bool tileChange = false)
        {
            try
            {
                txtValor.EditValue = selMovimento.getValorRestanteVenda > 0 ? selMovimento.getValorRestanteVenda : 0;

                verificaSaldo(selMovimento);
                atualizaLstMovFinanceiro(tileChange);
                atualizaValores();

                habilitaBtnCancelarImprimirRecebimento(false);

                txtValor.Focus();
            }
            catch (Exception)
            { throw; }
        }

        /// <summary>
        /// Change is recalculated only while the finance is not effectivated. It is created when
        /// payments exceed products (products 80, payments 100 → createTroco with 20) or when a
        /// change line already exists. In the second case the difference passed can be zero or
        /// negative (80 and 80 → 0). Without change, the method returns a new instance, and callers
        /// test its Ide to tell the cases apart.
        /// </summary>
        public Movimento_Financeiro ajustaTroco()
        {
            Movimento_Financeiro movFinTroco = new Movimento_Financeiro();

            if (!vendaRapida.movimentoOrDesmembrado.isEfetivadoFinanceiro())
            {
                decimal totalProdutos = vendaRapida.movimentoOrDesmembrado.Total_Final;
                decimal totalFinaceiro = vendaRapida.movimentoOrDesmembrado.FinanceiroOnlyAtivos.Where(i => i.isNotTroco()).Sum(i => i.Valor);
                decimal totalTroco = vendaRapida.movimentoOrDesmembrado.FinanceiroOnlyAtivos.Where(i => i.isTroco()).Sum(i => i.Valor);

                if (totalProdutos < totalFinaceiro || totalTroco.isGreaterThanZero())
                    movFinTroco = MovimentoBLL.createTroco(vendaRapida.movimentoOrDesmembrado, totalFinaceiro - totalProdutos, true);
            }

            return movFinTroco;
        }

        /// <summary>
        /// efetuouEfetivacao turns true only after the conclusion transaction returns, so a failure
        /// there shows the message and skips finalisation. The ref arguments let the transaction
        /// replace the parent's split movement and selected object.
        /// </summary>
        public void concluirRecebimentos(bool forceSendNfce = false, bool forceSendCfe = false)
        {
            bool efetuouEfetivacao = false;
            bool transformarTrocoEmCredito = false;

            try
            {
                vendaRapida.principal.clearResult();
                Movimento_Financeiro movFinTroco = ajustaTroco();

                // The credit question is asked only when a change line was produced and the
                // terminal allows change as credit; declining keeps it as ordinary change.
                if (movFinTroco.Ide.isNotEmpty() && Login.get.Gourmet.TrocoEmCredito)
                    transformarTrocoEmCredito = MessageBox.Show("Deseja transformar o troco em crédito ?", "Confirmar troco", MessageBoxButton.YesNo).Equals(MessageBoxResult.Yes);
                
                MovimentoBLL.concluiRecebimentoGourmetTransaction(vendaRapida.movimentoOrDesmembrado, ref vendaRapida.movDesmembrado,
                    ref vendaRapida.selObject, vendaRapida.linhasADesmembrar, vendaRapida.desmembramentoMesaAtivo,
                    transformarTrocoEmCredito, Login.get.Gourmet.VerificarEstoque);
                
                efetuouEfetivacao = true;
            }
            catch (Exception e)
            {
                vendaRapida.principal.setResult(e.getExceptionMessage());
            }

            if (efetuouEfetivacao)
            {
                try
                {
                    callFinalizacaoMovimento(forceSendNfce, forceSendCfe);
                }
                catch (Exception ex)
                {
                    vendaRapida.selObject = MovimentoBLL.get(vendaRapida.selObject.Ide);
                    callMantemEstadoAposRecebimento();
                    vendaRapida.principal.setResult(ex);
                }
            }
        }

        /// <summary>
        /// Runs after a successful conclusion: item printing, at most one fiscal document, the
        /// ticket, and then navigation. Exceptions go up to concluirRecebimentos.
        /// </summary>
        public void callFinalizacaoMovimento(bool forceSendNfce = false, bool forceSendCfe = false)
        {
            try
            {
                ajustaTroco();

                // ConcluiEfetivacao appears both here and in the fiscal set, and EfetivaConclui
                // appears both here and in the conclusion set, so one setting can trigger both a
                // ticket and a fiscal document.
                int[] imprimeEfetivacao = { (int)Enumerators.TipoImpressaoRallenorMovimento.Efetivacao,
                                            (int)Enumerators.TipoImpressaoRallenorMovimento.ConcluiEfetivacao,
                                            (int)Enumerators.TipoImpressaoRallenorMovimento.EfetivaConclui };

                int[] imprimeEfetivacaoFiscal = { (int)Enumerators.TipoImpressaoRallenorMovimento.EfetivacaoFiscal,
                                                  (int)Enumerators.TipoImpressaoRallenorMovimento.ConcluiEfetivacao };

                int[] imprimeConclusao = { (int)Enumerators.TipoImpressaoRallenorMovimento.Conclusao,
                                           (int)Enumerators.TipoImpressaoRallenorMovimento.EfetivaConclui };

                // Items go to the print areas on finalisation when the movement is effectivated or
                // has no table, and only if the terminal is set to print items at finalisation.
                if ((selMovimento.isEfetivado() || selMovimento.Movimento_Mesa.Mesa.Ide.isEmpty()) &&
                      Login.get.Gourmet.ImprimeItemAuto.Equals((int)Enumerators.TipoImpressaoRallenorItem.Finalizacao))
                    MovimentoBLL.imprimeMovimentoNasAreasDeImpressao(selMovimento, Login.get.Gourmet.AreasImpressao);

                // The NFC-e branch is checked first, so when both NFC-e and CF-e conditions hold,
                // only an NFC-e is sent. Either one is triggered by the force flag, by the
                // terminal setting, or by any active payment whose method requests it.
                if (selMovimento.Efetivado &&
                    (forceSendNfce ||
                    imprimeEfetivacaoFiscal.Contains(Login.get.Gourmet.ImprimeMovAuto) ||
                    selMovimento.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.SelfSendNfce)))
                {
                    vendaRapida.principal.sendDfe(selMovimento, Movimento_NFe.MODELO.NFCe);
                }
                else if (selMovimento.Efetivado &&
                       (forceSendCfe ||
                       imprimeConclusao.Contains(Login.get.Gourmet.ImprimeMovAuto) ||
                       selMovimento.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.SelfSendCfe)))
                {
                    vendaRapida.principal.sendDfe(selMovimento, Movimento_NFe.MODELO.CFe);
                }

                // A ticket prints when the terminal setting asks for it or when any active
                // payment's method has automatic ticket enabled.
                if (imprimeEfetivacao.Contains(Login.get.Gourmet.ImprimeMovAuto) ||
                    selMovimento.FinanceiroOnlyAtivos.Any(i => i.Forma_Pagamento.TicketAutomatico))
                {
                    printTicketConferenciaMesa();
                }

                // Navigation precedence: a terminal whose default table type is quick sale comes
                // first, then the return to delivery management, then the after-effectivation
                // setting. If none of these matches, the screen stays as it is.
                if (Login.get.Gourmet.TipoMesa_Padrao.Equals((int)Entity.Mesa.TIPO_MESA.VENDA_RAPIDA))
                {
                    vendaRapida.principal.callVendaRapidaUI();
                }
                else if (vendaRapida.retornaTelaDelivery)
                {
                    vendaRapida.principal.callDeliveryManagementUI();
                }
                else if (Login.get.Gourmet.AposEfetivar.Equals((int)Gourmet_Config.APOS_EFETIVAR.ENCERRA_RECEBIMENTO))
                    callEncerraRecebimento();
                else if (Login.get.Gourmet.AposEfetivar.Equals((int)Gourmet_Config.APOS_EFETIVAR.MANTEM_ESTADO_ATUAL))
                    callMantemEstadoAposRecebimento();
                else if (Login.get.Gourmet.AposEfetivar.Equals((int)Gourmet_Config.APOS_EFETIVAR.LIMPA_TELA))
                    callLimpaTelaAposRecebimento();
            }
            catch (Exception)
            { throw; }
        }

        /// <summary>
        /// Leaves split mode if it is active. Otherwise it reopens the quick-sale screen, on the
        /// same table when the movement has one.
        /// </summary>
        private void callLimpaTelaAposRecebimento()
        {
            if (vendaRapida.desmembramentoMesaAtivo)
                vendaRapida.callReturnMovPrincipal();
            else if (vendaRapida.selObject.Movimento_Mesa.Mesa.Ide.Equals(Guid.Empty))
                vendaRapida.principal.callVendaRapidaUI();
            else
                vendaRapida.principal.callVendaRapidaUI(vendaRapida.selObject.Movimento_Mesa.Mesa);
        }

        /// <summary>
        /// Leaves split mode if it is active. Otherwise it keeps the current movement on screen
        /// with the buttons and footer icons set for an effectivated movement.
        /// </summary>
        private void callMantemEstadoAposRecebimento()
        {
            if (vendaRapida.desmembramentoMesaAtivo)
                vendaRapida.callReturnMovPrincipal();
            else
            {
                vendaRapida.fillBotoes(COMPORTAMENTO_BOTOES.MOVIMENTO_EFETIVADO);
                vendaRapida.principal.setIconsFooter(vendaRapida.selObject);
            }
        }

        /// <summary>
        /// Leaves split mode if it is active. Otherwise it goes to table search.
        /// </summary>
        private void callEncerraRecebimento()
        {
            if (vendaRapida.desmembramentoMesaAtivo)
                vendaRapida.callReturnMovPrincipal();
            else
                vendaRapida.principal.callMesaSearch();
        }

        /// <summary>
        /// Copies the number typed in the main screen's input view into the amount field.
        /// </summary>
        public void fillValor()
        {
            txtValor.EditValue = App.getDecimalTextBox(vendaRapida.principal.inputView.spinEdit.DisplayText);
        }

        /// <summary>
        /// Users who hold the cancel permission only confirm their own password. Anyone else must
        /// enter the credentials of a user who is allowed, and the input type then differs so the
        /// follow-up can tell the two cases apart.
        /// </summary>
        private void btnCancelarRecebimento_Click(object sender, RoutedEventArgs e)
        {
            vendaRapida.principal.clearResult();
            try
            {
                if (CommonBLL.valPermissao(Cancela_Recebimento_Gourmet, Tipo.ALTERACAO, Login.get.User))
                    vendaRapida.principal.callInputPassword(
                        "Cancelar recebimento", Login.get.copyUser, Input_View.TIPO_INPUT.CANCELAMENTO_RECEBIMENTO);
                else
                    vendaRapida.principal.callInputUserAndPassword("Cancelar recebimento", Input_View.TIPO_INPUT.LIBERA_CANCELAMENTO_RECEBIMENTO, 
                        Cancela_Recebimento_Gourmet, Tipo.ALTERACAO, false);
            }
            catch (Exception ex) { vendaRapida.principal.setResult(ex); }
        }

        /// <summary>
        /// Reprints one copy of the TEF receipt for the highlighted payment; the button is only
        /// shown for TEF card payments.
        /// </summary>
        private void btnImprimirRecebimento_Click(object sender, RoutedEventArgs e)
        {
            vendaRapida.principal.clearResult();
            try
            {
                BLL.Tef.PrintTefBLL.printTEF(selMovFin.Movimento_TEF, 1, true);
            }
            catch (Exception ex) { vendaRapida.principal.setResult(ex); }
        }

        /// <summary>
        /// The clicked tile's method is stored before validation, so it stays selected even if
        /// validation throws. A method that asks for a customer opens the customer search while the
        /// default customer is still set, and the payment then goes ahead in the same click.
        /// Customer-credit methods go to a separate credit input; all others are paid with the
        /// parsed display text. Errors are written straight to bResult.
        /// </summary>
        private void btnFormaPgto_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtValor.HasValidationError) throw new ExceptionFP("o valor do pagamento está incorreto");

                selFormaPgto = (FormaPagamento)((Tile)sender).Content;

                validPagamento(txtValor.getDecimalValue());

                if (selFormaPgto.SolicitarCliente && selMovimento.Cli_For.Ide.Equals(Login.get.Gourmet.ClientePadrao))
                    vendaRapida.principal.callInputSearchCliente();

                if (selFormaPgto.isCreditoCliente())
                    vendaRapida.principal.callInputPgtoCreditoCliente(selMovimento, txtValor.getDecimalValue());
                else
                    efetuaPagamentoBD(decimal.Parse(txtValor.DisplayText));
            }
            catch (Exception ex) { vendaRapida.principal.bResult.Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Resets every payment tile in the paid list to the unhighlighted background.
        /// </summary>
        private void desmarcaTiles()
        {
            foreach (Tile child in FindVisualChildren<Tile>(icMovFinanceiros))
            {
                child.Background = frmDesmarcada;
            }
        }


        /// <summary>
        /// Once the movement is effectivated in the database, clicks only clear highlights, so
        /// nothing can be selected for cancellation. Otherwise a click toggles the tile: an
        /// unhighlighted tile becomes the only selection and shows the cancel/print buttons, and a
        /// highlighted one clears the selection.
        /// </summary>
        private void btnMovFin_Click(object sender, EventArgs e)
        {
            if (MovimentoBLL.isEfetivadoDb(selMovimento.Ide))
            {
                desmarcaTiles();
            }
            else if (((Tile)sender).Background.ToString().Equals(frmDesmarcada.ToString()))
            {
                desmarcaTiles();
                selMovFin = (Movimento_Financeiro)((Tile)sender).Content;
                ((Tile)sender).Background = frmMarcada;
                habilitaBtnCancelarImprimirRecebimento(true);
            }
            else
            {
                selMovFin = new Movimento_Financeiro();
                ((Tile)sender).Background = frmDesmarcada;
                habilitaBtnCancelarImprimirRecebimento(false);
            }
        }

        /// <summary>
        /// Up/down buttons scroll the paid list and the methods list by their fixed step.
        /// </summary>
        private void btnPagoUp_Click(object sender, RoutedEventArgs e)
        {
            srvPagamentos.scrollUp(rangeScrollpago);
        }

        private void btnPagoDown_Click(object sender, RoutedEventArgs e)
        {
            srvPagamentos.scrollDown(rangeScrollpago);
        }

        private void btnOpcoesUp_Click(object sender, RoutedEventArgs e)
        {
            srvFormasPgto.scrollUp(rangeScrollOpcoes);
        }

        private void btnOpcoesDown_Click(object sender, RoutedEventArgs e)
        {
            srvFormasPgto.scrollDown(rangeScrollOpcoes);
        }

        /// <summary>
        /// With a selection, cancel is shown, print is shown only for TEF card payments, and the
        /// paid-list scroll buttons are hidden. Without one, it does the reverse. Callers must set
        /// selMovFin before passing true, because its payment method is read.
        /// </summary>
        private void habilitaBtnCancelarImprimirRecebimento(bool habilCancelamento)
        {
            if (habilCancelamento)
            {
                btnCancelarRecebimento.Visibility = Visibility.Visible;
                
                if (selMovFin.Forma_Pagamento.isCartao() && selMovFin.Forma_Pagamento.UtilizarTef)
                    btnImprimirRecebimento.Visibility = Visibility.Visible;
                else
                    btnImprimirRecebimento.Visibility = Visibility.Collapsed;

                btnPagoUp.Visibility = Visibility.Collapsed;
                btnPagoDown.Visibility = Visibility.Collapsed;
            }
            else
            {
                btnCancelarRecebimento.Visibility = Visibility.Collapsed;
                btnImprimirRecebimento.Visibility = Visibility.Collapsed;
                btnPagoUp.Visibility = Visibility.Visible;
                btnPagoDown.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns matches in parent-before-descendants
        /// order, e.g. a Tile followed by any Tiles nested inside it. A null root yields an empty
        /// list. Only realised visual children are seen, so tiles not yet generated are missed.
        /// </summary>
        public static List<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            List<T> lstVisualChild = new List<T>();
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                        lstVisualChild.Add((T)child);

                    var childOfChild = FindVisualChildren<T>(child);
                    if (childOfChild != null && childOfChild.Count() > 0)
                    {
                        foreach (T item in childOfChild)
                        {
                            lstVisualChild.Add(item);
                        }
                    }
                }
            }
            return lstVisualChild;
        }

        /// <summary>
        /// These keys are the ones the touch pad sends: F14–F19 add 1, 2, 5, 10, 20 or 50 to the
        /// amount, and F20 fills in what remains.
        /// </summary>
        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F14) addValor(1);
            else if (e.Key == Key.F15) addValor(2);
            else if (e.Key == Key.F16) addValor(5);
            else if (e.Key == Key.F17) addValor(10);
            else if (e.Key == Key.F18) addValor(20);
            else if (e.Key == Key.F19) addValor(50);
            else if (e.Key == Key.F20) preencheValorRestante();
        }

        /// <summary>
        /// Writes the remaining amount as formatted text without the &gt;0 check used by
        /// atualizaForm, so a negative remainder is written as it is.
        /// </summary>
        private void preencheValorRestante()
        {
            txtValor.EditValue = selMovimento.getValorRestanteVenda.ToString("n2");
        }

        /// <summary>
        /// The first width pass runs at load, when srvPagamentos has an ActualWidth.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            atualizaLarguraBotoesDeMovFin();
            txtValor.Focus();
        }
    }
}
