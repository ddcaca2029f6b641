/*
 * Loads one cash register's balances and moves its cash, cheques and card receivables to a
 * payable, another register or a bank account, or adds cash to it, saving everything as one
 * transaction. The constructor and clearForm put the screen in an empty state. The Movimentar and
 * Fechar buttons run carregaCaixa, which validates the register, fills the balance tabs and locks
 * the register box. Lookup boxes, search dialogs and the take-all, picker and adjust buttons fill
 * the shared selection fields, id lists, totals and withdrawal modes. btnConfirmar_Click reads
 * that state, builds the movements, bank credits, links and settled receivables, saves them
 * through one UnitOfWork and clears the form after the commit.
 */
using BLL;
using DAL.Repositorys;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Collections.Generic;
using Util.Exceptions;
using Util.Extensions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Util.CustomClasses;
using Entity.Configs;
using MibeVio.Configuracoes;

namespace MibeVio.Financeiro.CaixaUIs
{
    public partial class Caixa_MovUI : DXWindow
    {
        /// <summary>
        /// Registers picked in each tab. An empty instance (Codigo 0) means nothing is selected, so
        /// validation can test Codigo instead of null.
        /// </summary>
        private Caixa selCaixa;
        /// <summary>
        /// Destination register for cheques. Confirm uses it only when the cheque destination combo
        /// is "0", and validation refuses it when it equals the source register on the logged-in
        /// branch.
        /// </summary>
        private Caixa selCaixaCh;
        /// <summary>
        /// Destination register for cards, used under the same rules as the cheque one but against
        /// cbDestino_Ct.
        /// </summary>
        private Caixa selCaixaCt;
        /// <summary>
        /// Destination register for a cash withdrawal whose destination is "2". Confirm copies it
        /// into the shared destination record.
        /// </summary>
        private Caixa selCaixaDin;
        /// <summary>
        /// Destination branches, one per tab. Each is paired with the matching Caixa field in
        /// validation and when confirm decides whether two destinations share one record.
        /// </summary>
        private Filial selFilialCh;
        private Filial selFilialCt;
        private Filial selFilialDin;
        /// <summary>
        /// Bank accounts that receive cash, cheques or cards when that tab's destination is a bank
        /// account. validFormConfirmar requires a non-zero Codigo only in that case.
        /// </summary>
        private ContaBancaria selContaDin;
        private ContaBancaria selContaChq;
        private ContaBancaria selContaCt;
        /// <summary>
        /// Supplier and expense account for the payable that a cash withdrawal with destination "1"
        /// creates. Both are required only then.
        /// </summary>
        private Cli_For selCli_For;
        private PlanoConta1 selPlano_Conta;

        /// <summary>
        /// Set once in the constructor and shown only in the header. The records built on confirm
        /// take DateTime.Now at that moment instead.
        /// </summary>
        private DateTime dtmData;
        /// <summary>
        /// Ides of the cheque and card receivables picked for withdrawal. A non-empty list is what
        /// makes confirm move cheques or cards at all.
        /// </summary>
        private List<Guid> listCheques;
        /// <summary>
        /// Card counterpart of listCheques. It is filled either by take-all or by the picker, and
        /// reset on every register load and by clearForm.
        /// </summary>
        private List<Guid> listCartoes;

        /// <summary>
        /// Totals of the current cheque and card selections, recalculated each time the selection
        /// changes. Confirm uses them as the amount withdrawn from the source register.
        /// </summary>
        private decimal totalCheques;
        private decimal totalCartao;
        /// <summary>
        /// Credit and debit shares of the card selection. Confirm writes them to Cartao_Credito and
        /// Cartao_Debito next to the Cartao total, negated on the source and positive on a
        /// destination register.
        /// </summary>
        private decimal totalCartaoCred;
        private decimal totalCartaoDeb;

        /// <summary>
        /// Mode requested by the Movimentar or Fechar button. Confirm writes its description to the
        /// source movement's Tipo_Movimentacao.
        /// </summary>
        private Financeiro_Caixa.TIPO_MOVIMENTACAO tipoMov;

        /// <summary>
        /// Records which button filled listCartoes: recebidos_caixa for take-all, selecionados for
        /// the picker. Confirm reads it only for a register destination, to choose which
        /// old_upCaixaRecebiveis overload re-points the cards.
        /// </summary>
        public Financeiro_Conta.TIPO_RETIRADA_CARTAO tipoRetiradaCartao;
        /// <summary>
        /// Cheque counterpart of tipoRetiradaCartao, read by confirm in the same way for cheques
        /// sent to another register.
        /// </summary>
        public Financeiro_Conta.TIPO_RETIRADA_CHEQUE tipoRetiradaCheque;

        /// <summary>
        /// Parameterless delegate type, needed so TextEdit.SelectAll can be queued through
        /// Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void SimpleDelegate();
        
        /// <summary>
        /// Checks the user and the screen permission before anything loads, then logs the access.
        /// </summary>
        public Caixa_MovUI()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            // Runs after InitializeComponent, so a permission failure throws out of the
            // constructor before any balance is read or the access log is written.
            CommonBLL.valPermissao(Tela.Caixa_Mov, Tipo.Liberar);
            LogBLL.save(Tipo.Liberar, Tela.Caixa_Mov.logAcessou(), Tela.Caixa_Mov);
            this.selCaixa = new Caixa();
            // Class handler: from now on every DevExpress TextEdit selects all its text when it
            // gets focus. It is queued through the dispatcher because selecting inside GotFocus
            // itself would be undone by the caret placement that follows.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                // The cast holds because the class handler is registered only for TextEdit, and
                // WPF also invokes it for instances of derived editors.
                var textEdit = (DevExpress.Xpf.Editors.TextEdit)s;
                textEdit.Dispatcher.BeginInvoke(new SimpleDelegate(textEdit.SelectAll));
            }));

            // Date strips the time of day, so the header shows only the calendar day.
            dtmData = DateTime.Now.Date;
            lblData.Label = dtmData.ToShortDateString();

            // Starts with the tabs hidden and every selection empty, so nothing can be moved until
            // a register is loaded.
            clearForm();
            
            // Focus starts on the register code, where the user can type a code or press Down to
            // open the search.
            txtCaixa.Focus();
        }

        /// <summary>
        /// Loads the balances of selCaixa into the tabs and locks the register field. Throws when
        /// validForm fails, with the splash already closed by the finally block.
        /// </summary>
        private void carregaCaixa(Financeiro_Caixa.TIPO_MOVIMENTACAO tipoMov)
        {
            // Stored before validation, so a failed load still leaves the requested mode set.
            this.tipoMov = tipoMov;

            try
            {
                // Validation runs before the splash is shown, so a missing register or one open at
                // the point of sale fails fast. The finally block then finds no active splash.
                validForm();

                DXSplashScreen.Show<SplashScreen_View>();
                DXSplashScreen.SetState("Carregando...");
                
                // Tabs and the description field appear only after a successful validation.
                // clearForm hides them again.
                this.tabMovimentar.Visibility = Visibility.Visible;
                this.llyDescricao.Visibility = Visibility.Visible;

                // Locking the box keeps selCaixa fixed between load and confirm. Only clearForm
                // re-enables it.
                txtCaixa.IsEnabled = false;

                // Tomorrow's date is the upper bound, so today's movements count when looking for
                // the last movement day.
                var lastData = Financeiro_CaixaBLL.getLastDataMovimentoCaixa(Login.get.Filial.Codigo, selCaixa.Codigo, DateTime.Now.Date.AddDays(1));
                // Reads the balance of the register's last movement day. It holds cash, the cheque
                // and card totals, the credit/debit split and three installment kinds.
                var saldo = Financeiro_CaixaBLL.getUltimo_Saldo(Login.get.Filial.Codigo, selCaixa.Codigo, lastData);

                // Current and final cash start equal. The cash amount and type handlers then move
                // only the final value.
                txtSaldo_Atual_Din.EditValue = saldo.Dinheiro;
                txtSaldo_Final_Din.EditValue = saldo.Dinheiro;

                // The "Ant" fields keep the stored balance and are the base for every later
                // subtraction. The "Final" fields are what picks and adjustments overwrite.
                txtSaldo_Ant_Ch.EditValue = saldo.Cheque;
                txtSaldo_Final_Ch.EditValue = saldo.Cheque;
                // countCheques is used for cards too. Only the receipt type passed in differs.
                var qtdeCheque = Financeiro_ContaBLL.countCheques(Login.get.Filial.Codigo, selCaixa.Codigo, ((char)Financeiro_Conta.TIPO.Cheque).ToString());
                // Atual keeps the loaded count and Final starts at the same value. The take-all
                // and picker handlers subtract the picked quantity from Atual to get Final.
                txtQtde_Atual_Ch.EditValue = qtdeCheque;
                txtQtde_Final_Ch.EditValue = qtdeCheque;

                // The adjust button shows when the stored balance and the count of open cheques
                // disagree, according to checkNeedAdjust.
                if (Financeiro_CaixaBLL.checkNeedAdjust(qtdeCheque, saldo.Cheque))
                    btnAjustarSaldo_Ch.Visibility = Visibility.Visible;
                else
                    btnAjustarSaldo_Ch.Visibility = Visibility.Hidden;

                // Destination fields for cheques stay hidden until a take-all or picker selection
                // is non-empty.
                lgpInfRetiradaCh.Visibility = Visibility.Hidden;
                // Collapsed, not Hidden, when there is nothing to pick, so the button also gives
                // up its space.
                btnListCheques.Visibility = (qtdeCheque > 0) ? Visibility.Visible : Visibility.Collapsed;

                // Card balances are shown three ways, as total, credit and debit. Each is later
                // reduced separately by its own part of the selection.
                txtSaldo_Ant_Ct.EditValue = saldo.Cartao;
                txtSaldo_Final_Ct.EditValue = saldo.Cartao;
                txtSaldo_Ant_CtC.EditValue = saldo.Cartao_Credito;
                txtSaldo_Final_CtC.EditValue = saldo.Cartao_Credito;
                txtSaldo_Ant_CtD.EditValue = saldo.Cartao_Debito;
                txtSaldo_Final_CtD.EditValue = saldo.Cartao_Debito;
                var qtdeCartao = Financeiro_ContaBLL.countCheques(Login.get.Filial.Codigo, selCaixa.Codigo, ((char)Financeiro_Conta.TIPO.Cartao).ToString());
                txtQtde_Atual_Ct.EditValue = qtdeCartao;
                txtQtde_Final_Ct.EditValue = qtdeCartao;

                if (Financeiro_CaixaBLL.checkNeedAdjust(qtdeCartao, saldo.Cartao))
                    btnAjustarSaldo_Ct.Visibility = Visibility.Visible;
                else
                    btnAjustarSaldo_Ct.Visibility = Visibility.Hidden;

                lgpInfRetiradaCt.Visibility = Visibility.Hidden;
                // Same rule as for cheques: the picker button is collapsed when the count of card
                // receivables is zero.
                btnListCartoes.Visibility = (qtdeCartao > 0) ? Visibility.Visible : Visibility.Collapsed;

                // Installment balances are only displayed here. No code in this window writes or
                // moves them.
                txtSaldo_Atual_Parc_Bol.EditValue = saldo.Parcelamento_Boleto;
                txtSaldo_Atual_Parc_Cart.EditValue = saldo.Parcelamento_Carteira;
                txtSaldo_Atual_Parc_Carnet.EditValue = saldo.Parcelamento_Carne;
                txtSaldo_Atual_Parc_Total.EditValue = saldo.Parcelado_Total;

                // Each load starts on the first tab.
                tabMovimentar.SelectedIndex = 0;

                // Selections are reset on every load, so a previous register's picks can never
                // reach the new one.
                listCartoes = new List<Guid>();
                listCheques = new List<Guid>();
            }
            catch (Exception)
            {
                // Rethrown unchanged, so the calling button can route ExceptionFP to the status
                // bar and other exceptions to a dialog.
                throw;
            }
            finally {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
            }           
        }

        /// <summary>
        /// Both buttons load the same form. Only the movement type written on the main
        /// Financeiro_Caixa differs.
        /// </summary>
        private void btnMovimentar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                carregaCaixa(Financeiro_Caixa.TIPO_MOVIMENTACAO.Movimentar);
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP carries a message meant for the user, such as those from validForm,
                // so it goes to the status bar. Other exceptions open a dialog.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Same load in closing mode. Fechamento is then what confirm writes as the source
        /// movement's type.
        /// </summary>
        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                carregaCaixa(Financeiro_Caixa.TIPO_MOVIMENTACAO.Fechamento);
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Returns the screen to its start state: every selection is replaced by an empty instance,
        /// the totals are zeroed and the tabs are hidden. Runs after a successful confirm and on
        /// cancel.
        /// </summary>
        private void clearForm()
        {
            // Zeroing the amount raises EditValueChanged, which recalculates the final cash
            // balance.
            this.txtMov_Dinheiro.EditValue = decimal.Parse("0");
            // Index 0 of the type combo is the deposit option "0". When the index actually
            // changes, its handler recalculates the final balance and the destination groups.
            this.cbTipo_Mov_Din.SelectedIndex = 0;

            this.txtDescricao.Text = string.Empty;

            // Hidden tabs are shown again only by carregaCaixa, which requires a valid register.
            this.tabMovimentar.Visibility = Visibility.Hidden;
            this.llyInfoDebito.Visibility = Visibility.Hidden;
            this.llyDescricao.Visibility = Visibility.Hidden;

            this.bStatus.Content = string.Empty;

            // Empty instances rather than null, so the fill methods and validation can read Codigo
            // and Nome without null checks.
            this.selCli_For = new Cli_For();
            this.selPlano_Conta = new PlanoConta1();

            // Undoes the lock that carregaCaixa placed on the register box.
            txtCaixa.IsEnabled = true;
            selCaixa = new Caixa();
            // Each fill call pushes an empty selection into its box, which shows blank because
            // Codigo is 0.
            fillCaixa();

            selCaixaDin = new Caixa();
            selFilialDin = new Filial();
            selContaDin = new ContaBancaria();
            fillCaixaDin();
            fillFilialDin();
            fillContaDin();

            selCaixaCh = new Caixa();
            selFilialCh = new Filial();
            fillCaixaCh();
            fillFilialCh();
            // Emptying the list and total means a confirm that follows moves no cheques until the
            // user picks again.
            listCheques = new List<Guid>();
            totalCheques = new decimal();

            // txtValor_Sel_Ch also holds the adjustment difference from btnAjustarSaldo_Ch_Click,
            // so zeroing it also discards a pending cheque adjustment.
            this.txtQtde_Sel_Ch.EditValue = 0;
            this.txtValor_Sel_Ch.EditValue = decimal.Parse("0");
            lgpInfRetiradaCh.Visibility = Visibility.Hidden;
            btnAjustarSaldo_Ch.Visibility = Visibility.Hidden;
            selContaChq = new ContaBancaria();
            fillContaChq();

            selCaixaCt = new Caixa();
            selFilialCt = new Filial();
            fillCaixaCt();
            fillFilialCt();
            // Card list and totals are emptied the same way as the cheque ones.
            listCartoes = new List<Guid>();
            this.totalCartao = new decimal();
            this.totalCartaoCred = new decimal();
            this.totalCartaoDeb = new decimal();

            this.txtQtde_Sel_Ct.EditValue = 0;
            // Card "Ant" balances are zeroed here, while the cheque "Ant" fields keep their values
            // until carregaCaixa reloads them.
            this.txtSaldo_Ant_Ct.EditValue = decimal.Parse("0");
            this.txtSaldo_Ant_CtC.EditValue = decimal.Parse("0");
            this.txtSaldo_Ant_CtD.EditValue = decimal.Parse("0");
            this.txtValor_Sel_Ct.EditValue = decimal.Parse("0");
            // Zeroing the three selected-value fields discards any pending card adjustment,
            // because confirm reads its differences from them.
            this.txtValor_Sel_CtC.EditValue = decimal.Parse("0");
            this.txtValor_Sel_CtD.EditValue = decimal.Parse("0");
            this.txtSaldo_Final_Ct.EditValue = decimal.Parse("0");
            this.txtSaldo_Final_CtC.EditValue = decimal.Parse("0");
            this.txtSaldo_Final_CtD.EditValue = decimal.Parse("0");
            selContaCt = new ContaBancaria();
            fillContaCt();
            lgpInfRetiradaCt.Visibility = Visibility.Hidden;
            btnAjustarSaldo_Ct.Visibility = Visibility.Hidden;

            tabMovimentar.SelectedIndex = 0;

            // Supplier and expense account boxes are emptied to match the new empty selections.
            fillCliente();
            fillPlano();
        }

        /// <summary>
        /// Precondition for loading: a register must be chosen, and it must not have an open
        /// movement from the point-of-sale side.
        /// </summary>
        private void validForm()
        {
            if (selCaixa.Codigo == 0)
                throw new ExceptionFP("Selecione um caixa");

            // The 0 is passed as is. A non-empty result means the register has an open session,
            // and the same call later supplies the source movement's Caixa_MovIde.
            if (Financeiro_Caixa_MovBLL.getIdeCaixa_MovAbertoByCaixa(selCaixa.Codigo, 0).isNotEmpty())
                throw new ExceptionFP("Esse caixa encontra-se aberto no PDV/Gourmet e só pode ser movimentado por lá.");
        }

        /// <summary>
        /// Builds every record of one movement and saves it all in one unit of work. Any exception
        /// rolls back the lot and shows a message: ExceptionFP goes to the status bar, anything
        /// else to a dialog.
        /// </summary>
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Gives immediate feedback. An error replaces it with its message, and a
                // successful commit clears it through clearForm.
                bStatus.Content = "Aguarde...";

                DXSplashScreen.Show<SplashScreen_View>();
                DXSplashScreen.SetState("Aguarde confirmando...");

                // Lets the splash paint before the blocking work starts.
                App.DoEvents();

                // Combo values are compared as strings. Tipo "0" adds cash and "1" withdraws it.
                // Cash destination "1" is a payable, "2" another register and "3" a bank account.
                // For cheques and cards, "0" is a register and "1" a bank account.
                var tipoMovDin = ((ItemCombobox)cbTipo_Mov_Din.SelectedItem ?? new ItemCombobox()).Value;
                var destinoDin = ((ItemCombobox)cbDestino_Din.SelectedItem ?? new ItemCombobox()).Value;
                var destinoChq = ((ItemCombobox)cbDestino_Chq.SelectedItem ?? new ItemCombobox()).Value;
                var destinoCt =  ((ItemCombobox)cbDestino_Ct.SelectedItem ?? new ItemCombobox()).Value;
                
                // Validation runs after the splash is up and before anything is built. A failing
                // rule throws ExceptionFP, and the outer catch closes the splash and puts the
                // message in the status bar.
                validFormConfirmar();

                // Movement of the source register. Caixa_MovIde ties it to the register's open
                // session, if there is one.
                var fin_caixa = new Financeiro_Caixa
                {
                    Ide = Guid.NewGuid(),
                    Filial = Login.get.copyFilial,
                    Caixa = selCaixa,
                    Usuario_Caixa = Login.get.copyUser,
                    Tipo_Movimentacao = this.tipoMov.toStringDescription(),
                    Data = DateTime.Now,
                    Descricao = this.txtDescricao.Text,
                    Data_Alteracao = DateTime.Now,
                    Caixa_MovIde = Financeiro_Caixa_MovBLL.getIdeCaixa_MovAbertoByCaixa(selCaixa.Codigo, 0)
                };

                // Records for destination registers. Each starts without Filial or Caixa and is
                // saved only if one gets a Caixa with Codigo > 0.
                var fin_caixa_ContaBancaria_Dinheiro = new Financeiro_Caixa
                {
                    Ide = Guid.NewGuid(),
                    Usuario_Caixa = Login.get.copyUser,
                    Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.Gerado.toStringDescription(),
                    Data = DateTime.Now,
                    Descricao = this.txtDescricao.Text,
                    Data_Alteracao = DateTime.Now
                };

                // Shared destination record. Cash, cheques and cards all go here when they target
                // the same branch and register, so one destination register gets one movement.
                var fin_caixa_Destino_Dinheiro = new Financeiro_Caixa
                {
                    Ide = Guid.NewGuid(),
                    Usuario_Caixa = Login.get.copyUser,
                    Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.Gerado.toStringDescription(),
                    Data = DateTime.Now,
                    Descricao = this.txtDescricao.Text,
                    Data_Alteracao = DateTime.Now
                };

                // Used only when cheques go to a register different from the one already claimed
                // in the shared destination record.
                var fin_caixa_Destino_Cheque = new Financeiro_Caixa
                {
                    Ide = Guid.NewGuid(),
                    Usuario_Caixa = Login.get.copyUser,
                    Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.Gerado.toStringDescription(),
                    Data = DateTime.Now,
                    Descricao = this.txtDescricao.Text,
                    Data_Alteracao = DateTime.Now
                };

                // Card counterpart of fin_caixa_Destino_Cheque, used only when cards target a
                // register other than the one in the shared record.
                var fin_caixa_Destino_Cartao = new Financeiro_Caixa
                {
                    Ide = Guid.NewGuid(),
                    Usuario_Caixa = Login.get.copyUser,
                    Tipo_Movimentacao = Financeiro_Caixa.TIPO_MOVIMENTACAO.Gerado.toStringDescription(),
                    Data = DateTime.Now,
                    Descricao = this.txtDescricao.Text,
                    Data_Alteracao = DateTime.Now
                };

                // Bank credits. Each is saved only when its Valor ends up non-zero.
                var conta_destino_din = new ContaBancariaMov
                {
                    Ide = Guid.NewGuid(),
                    ContaBancaria = this.selContaDin,
                    Data = DateTime.Now,
                    Descricao = "Crédito em conta bancária de retirada em dinheiro do caixa " + selCaixa.Codigo
                };

                // Its Valor is set only when cheques go to a bank, and then equals the gross
                // cheque total. The description embeds the source register code.
                var conta_destino_chq = new ContaBancariaMov
                {
                    Ide = Guid.NewGuid(),
                    ContaBancaria = this.selContaChq,
                    Data = DateTime.Now,
                    Descricao = "Crédito em conta bancária de retirada em cheque do caixa " + selCaixa.Codigo
                };

                // Valor comes from calcValorLiquidoRecebiveis rather than totalCartao, so the bank
                // credit is computed separately from the amount taken off the register.
                var conta_destino_ct = new ContaBancariaMov
                {
                    Ide = Guid.NewGuid(),
                    ContaBancaria = this.selContaCt,
                    Data = DateTime.Now,
                    Descricao = "Crédito em conta bancária de retirada em cartão do caixa " + selCaixa.Codigo
                };

                // Read from DisplayText through App.getDecimalTextBox, so the value is the one the
                // editor shows, after formatting.
                decimal valorDin = App.getDecimalTextBox(txtMov_Dinheiro.DisplayText);

                // Withdrawals are stored as negative cash. For example, withdrawing 50 stores
                // Dinheiro = -50 on the source record.
                if (tipoMovDin.Equals("1"))
                    valorDin = valorDin * decimal.MinusOne;

                // Set for deposits as well. A deposit of 50 keeps Dinheiro = 50 on the source and
                // needs no destination or extra record.
                fin_caixa.Dinheiro = valorDin;

                // Placeholder payable. It is saved only if the payable branch replaces it with one
                // that carries an Ide.
                var conta = new Financeiro_Conta();

                // A zero withdrawal does not reach this block, so it creates no payable, transfer
                // or bank credit.
                if (tipoMovDin.Equals("1") && valorDin < 0)
                {
                    // Destination "1" turns the withdrawal into a payable settled against this
                    // movement.
                    if (destinoDin.Equals("1"))
                    {
                        // The payable uses the amount as typed, so its value stays positive.
                        conta = Financeiro_ContaBLL.genContaDinheiro(fin_caixa, selCaixa, selCli_For, selPlano_Conta, this.txtDescricao.Text, Entity.Extensions.getDecimalValue(txtMov_Dinheiro));
                    }
                    else if (destinoDin.Equals("2"))
                    {
                        // A blank destination record is claimed by this transfer. If it already
                        // points at the same branch and register, only the amount is set.
                        if (fin_caixa_Destino_Dinheiro.Filial.Codigo == 0 && fin_caixa_Destino_Dinheiro.Caixa.Codigo == 0)
                        {
                            fin_caixa_Destino_Dinheiro.Filial = selFilialDin;
                            fin_caixa_Destino_Dinheiro.Caixa = selCaixaDin;
                            // Math.Abs turns the stored withdrawal back into a positive deposit
                            // for the receiving register. For example, -50 on the source gives +50
                            // here.
                            fin_caixa_Destino_Dinheiro.Dinheiro = Math.Abs(valorDin);
                        }
                        else if (fin_caixa_Destino_Dinheiro.Filial.Codigo == selFilialDin.Codigo && fin_caixa_Destino_Dinheiro.Caixa.Codigo == selCaixaDin.Codigo)
                        {
                            fin_caixa_Destino_Dinheiro.Dinheiro = Math.Abs(valorDin);
                        }
                        else
                        {
                            // Unreachable in practice, because the cash branch runs first and
                            // always finds the shared record blank.
                            fin_caixa_ContaBancaria_Dinheiro.Filial = selFilialDin;
                            fin_caixa_ContaBancaria_Dinheiro.Caixa = selCaixaDin;
                            fin_caixa_Destino_Dinheiro.Dinheiro = Math.Abs(valorDin);
                        }
                    }
                    else if (destinoDin.Equals("3"))
                    {
                        // Flips the sign back so the bank receives a positive credit. For example,
                        // -50 becomes 50.
                        conta_destino_din.Valor = valorDin * decimal.MinusOne;
                    }
                }

                // Cheques are processed whenever a selection exists, whatever the cash type combo
                // says.
                if (listCheques.Count > 0)
                {
                    // Destination "0" sends the cheques to another register. Destination "1"
                    // settles them into a bank account.
                    if (destinoChq.Equals("0"))
                    {
                        // The source loses the cheque total and the destination gains it. For
                        // example, 300 in cheques gives Cheque -300 here and +300 on the
                        // destination.
                        fin_caixa.Cheque = totalCheques * decimal.MinusOne;

                        // Blank means the cash step did not claim the shared record, so the cheque
                        // destination takes it over.
                        if (fin_caixa_Destino_Dinheiro.Filial.Codigo == 0 && fin_caixa_Destino_Dinheiro.Caixa.Codigo == 0)
                        {
                            fin_caixa_Destino_Dinheiro.Filial = selFilialCh;
                            fin_caixa_Destino_Dinheiro.Caixa = selCaixaCh;
                            fin_caixa_Destino_Dinheiro.Cheque = totalCheques;
                            // Links the moved cheque ides to the destination movement.
                            fin_caixa_Destino_Dinheiro.Financeiro_Conta__Pais.AddRange(listCheques);
                        }
                        else if (fin_caixa_Destino_Dinheiro.Filial.Codigo == selFilialCh.Codigo && fin_caixa_Destino_Dinheiro.Caixa.Codigo == selCaixaCh.Codigo)
                        {
                            fin_caixa_Destino_Dinheiro.Cheque = totalCheques;
                            fin_caixa_Destino_Dinheiro.Financeiro_Conta__Pais.AddRange(listCheques);
                        }
                        else
                        {
                            // A different register from the cash one gets its own record.
                            fin_caixa_Destino_Cheque.Filial = selFilialCh;
                            fin_caixa_Destino_Cheque.Caixa = selCaixaCh;
                            fin_caixa_Destino_Cheque.Cheque = totalCheques;
                            fin_caixa_Destino_Cheque.Financeiro_Conta__Pais.AddRange(listCheques);
                        }
                    }
                    else if (destinoChq.Equals("1"))
                    {
                        // Bank destination. The source loses the gross cheque total and the bank
                        // credit receives the same amount. For example, 300 in cheques gives
                        // Cheque -300 here and Valor 300 on the bank movement.
                        fin_caixa.Cheque = totalCheques * decimal.MinusOne;
                        conta_destino_chq.Valor = totalCheques;
                    }
                }
                else
                {
                    // With no cheques picked, an adjustment is written only if the balance still
                    // disagrees. The value is the difference shown by "Ajustar saldo", held in
                    // txtValor_Sel_Ch.
                    var saldo_Ch = App.getDecimalTextBox(txtSaldo_Ant_Ch.EditValue.ToString());
                    var qtde_Ch_Atual = App.getDecimalTextBox(txtQtde_Atual_Ch.EditValue.ToString());
                    var qtde_Ch_Sel = App.getDecimalTextBox(txtValor_Sel_Ch.EditValue.ToString());

                    // Checked again against the loaded balance and count. A balance that needs no
                    // adjustment writes no cheque entry, even if the field holds a value.
                    if (Financeiro_CaixaBLL.checkNeedAdjust(qtde_Ch_Atual, saldo_Ch))
                    {
                        fin_caixa.Cheque = qtde_Ch_Sel;
                    }
                }

                // Card processing is independent of both the cash and the cheque steps and runs
                // after them, so it sees any claim they made on the shared record.
                if (listCartoes.Count > 0)
                {
                    if (destinoCt.Equals("0"))
                    {
                        // Cards follow the cheque rules, with credit and debit tracked separately
                        // as well as in total.
                        fin_caixa.Cartao = totalCartao * decimal.MinusOne;
                        fin_caixa.Cartao_Credito = totalCartaoCred * decimal.MinusOne;
                        fin_caixa.Cartao_Debito = totalCartaoDeb * decimal.MinusOne;

                        // Cards join the shared record when it is blank or already points at the
                        // same branch and register. Otherwise they go to fin_caixa_Destino_Cartao.
                        if (fin_caixa_Destino_Dinheiro.Filial.Codigo == 0 && fin_caixa_Destino_Dinheiro.Caixa.Codigo == 0)
                        {
                            fin_caixa_Destino_Dinheiro.Filial = selFilialCt;
                            fin_caixa_Destino_Dinheiro.Caixa = selCaixaCt;
                            fin_caixa_Destino_Dinheiro.Cartao = totalCartao;
                            fin_caixa_Destino_Dinheiro.Cartao_Credito = totalCartaoCred;
                            fin_caixa_Destino_Dinheiro.Cartao_Debito = totalCartaoDeb;
                            fin_caixa_Destino_Dinheiro.Financeiro_Conta__Pais.AddRange(listCartoes);
                        }
                        else if (fin_caixa_Destino_Dinheiro.Filial.Codigo == selFilialCt.Codigo && fin_caixa_Destino_Dinheiro.Caixa.Codigo == selCaixaCt.Codigo)
                        {
                            fin_caixa_Destino_Dinheiro.Cartao = totalCartao;
                            fin_caixa_Destino_Dinheiro.Cartao_Credito = totalCartaoCred;
                            fin_caixa_Destino_Dinheiro.Cartao_Debito = totalCartaoDeb;
                            fin_caixa_Destino_Dinheiro.Financeiro_Conta__Pais.AddRange(listCartoes);
                        }
                        else
                        {
                            fin_caixa_Destino_Cartao.Filial = selFilialCt;
                            fin_caixa_Destino_Cartao.Caixa = selCaixaCt;
                            fin_caixa_Destino_Cartao.Cartao = totalCartao;
                            fin_caixa_Destino_Cartao.Cartao_Credito = totalCartaoCred;
                            fin_caixa_Destino_Cartao.Cartao_Debito = totalCartaoDeb;
                            fin_caixa_Destino_Cartao.Financeiro_Conta__Pais.AddRange(listCartoes);
                        }
                    }
                    else if (destinoCt.Equals("1"))
                    {
                        // Bank destination. The register loses the gross card totals by type,
                        // while the bank credit is computed separately below.
                        fin_caixa.Cartao = totalCartao * decimal.MinusOne;
                        fin_caixa.Cartao_Credito = totalCartaoCred * decimal.MinusOne;
                        fin_caixa.Cartao_Debito = totalCartaoDeb * decimal.MinusOne;
                        // The bank gets the net value of the receivables, worked out from the
                        // ides.
                        conta_destino_ct.Valor = Financeiro_ContaBLL.calcValorLiquidoRecebiveis(listCartoes);
                    }
                }
                else
                {
                    // Card adjustment. Each of the three differences comes from its own field,
                    // filled by "Ajustar saldo".
                    var saldo_Ct = App.getDecimalTextBox(txtSaldo_Ant_Ct.EditValue.ToString());
                    var saldoCred_Ct = App.getDecimalTextBox(txtSaldo_Ant_CtC.EditValue.ToString());
                    var saldoDeb_Ct = App.getDecimalTextBox(txtSaldo_Ant_CtD.EditValue.ToString());
                    var qtde_Ct_Atual = App.getDecimalTextBox(txtQtde_Atual_Ct.EditValue.ToString());
                    var qtde_Ct_Sel = App.getDecimalTextBox(txtValor_Sel_Ct.EditValue.ToString());
                    var qtde_CtC_Sel = App.getDecimalTextBox(txtValor_Sel_CtC.EditValue.ToString());
                    var qtde_CtD_Sel = App.getDecimalTextBox(txtValor_Sel_CtD.EditValue.ToString());

                    if (Financeiro_CaixaBLL.checkNeedAdjust(qtde_Ct_Atual, saldo_Ct))
                    {
                        // Each of total, credit and debit gets its own difference. For example, a
                        // stored card balance of 1,000 recomputed as 900 gives Cartao = -100.
                        fin_caixa.Cartao = qtde_Ct_Sel;
                        fin_caixa.Cartao_Credito = qtde_CtC_Sel;
                        fin_caixa.Cartao_Debito = qtde_CtD_Sel;
                    }
                }


                // Every save below receives this unitOfWork, so the payable, bank credits, links,
                // receivable updates and register movements commit or roll back together.
                UnitOfWork unitOfWork = null;
                try
                {
                    unitOfWork = new UnitOfWork();
                    unitOfWork.BeginTransaction();

                    // genContaDinheiro in Financeiro_ContaBLL fills Ide only for a payable. An
                    // empty Ide means no payable was made.
                    if(!conta.Ide.Equals(Guid.Empty))
                        Financeiro_ContaBLL.oldSave(conta, unitOfWork, false);

                    // Non-zero only after a cash withdrawal to a bank account, because only that
                    // branch sets conta_destino_din.Valor.
                    if (conta_destino_din.Valor != 0)
                    {
                        // Link from the source movement to the bank credit, saved in the same
                        // transaction.
                        var fin_caixa_Link_ContaBancaria_Din = new Financeiro_Caixa_Link
                        {
                            Ide = Guid.NewGuid(),
                            Ide_Filho = fin_caixa.Ide,
                            Ide_Pai = conta_destino_din.Ide
                        };

                        // The link and the bank movement it points at are saved in the same
                        // transaction, so neither persists without the other.
                        Financeiro_Caixa_LinkBLL.old_save(fin_caixa_Link_ContaBancaria_Din, unitOfWork);
                        ContaBancariaMovBLL.old_save(conta_destino_din, unitOfWork);
                    }

                    // Cheque side: a register destination re-points the receivables, and a bank
                    // destination settles each one and credits the account.
                    if (listCheques.Count > 0)
                    {
                        DXSplashScreen.SetState("Efetivando cheques...");

                        if (destinoChq.Equals("0"))
                        {
                            // Cheques going to another register are re-pointed, either all of the
                            // register's cheques or only the picked ides, depending on which
                            // button filled the list.
                            switch (this.tipoRetiradaCheque)
                            {
                                case Financeiro_Conta.TIPO_RETIRADA_CHEQUE.recebidos_caixa:
                                    // This overload receives no ides, only the source branch,
                                    // register and cheque type, so which cheques move is decided
                                    // by its query when the save runs.
                                    Financeiro_ContaBLL.old_upCaixaRecebiveis(Login.get.Filial.Codigo, selCaixa.Codigo, selFilialCh.Codigo, selCaixaCh.Codigo, ((char)Financeiro_Conta.TIPO.Cheque).ToString(), unitOfWork);
                                    break;
                                case Financeiro_Conta.TIPO_RETIRADA_CHEQUE.selecionados:
                                    // This overload moves exactly the ides in listCheques to the
                                    // chosen branch and register.
                                    Financeiro_ContaBLL.old_upCaixaRecebiveis(listCheques, selFilialCh.Codigo, selCaixaCh.Codigo, unitOfWork);
                                    break;
                            }
                        }
                        else if (destinoChq.Equals("1"))
                        {
                            // Cheques going to a bank are read inside the transaction and settled
                            // one by one as cash.
                            var contas_cheques = Financeiro_ContaBLL.old_getBasico_ContasByIds(listCheques, unitOfWork);

                            foreach (Financeiro_Conta conta_cheque in contas_cheques)
                            {
                                // Any cheque already settled aborts the whole movement. The throw
                                // rolls back everything saved so far.
                                if(Financeiro_ContaBLL.verifContaJaBaixada(conta_cheque.Ide))
                                    throw new Exception("A conta do cliente " + conta_cheque.Cliente.Codigo + " com vencimento em " + conta_cheque.Vencimento.ToShortDateString() + " e valor R$ " + conta_cheque.Valor.ToString("n") + " consta como baixada");

                                // Each cheque is marked as received in cash, settled, and destined
                                // for the bank-movement screen.
                                conta_cheque.Tipo_Recebimento = ((char)Financeiro_Conta.TIPO.Dinheiro).ToString();
                                conta_cheque.Situacao = ((char)Financeiro_Conta.SITUACAO.quitado).ToString();
                                conta_cheque.Tela_Destino = Financeiro_Conta.TELA_LINK.CONTA_BANCARIA_MOV.ToString();

                                // The settled receivable records the source register as its
                                // register.
                                conta_cheque.Caixa = selCaixa;
                                // Ties each settled cheque to the bank credit it paid into.
                                conta_cheque.Ide_Destino = conta_destino_chq.Ide;
                                // Both settlement dates take the same timestamp, so the original
                                // and current settlement agree.
                                conta_cheque.Quitacao = DateTime.Now;
                                conta_cheque.Quitacao_Original = conta_cheque.Quitacao;
                                conta_cheque.Valor_Final = conta_cheque.Valor_Final;
                                // Valor_Quitado equals Valor_Final, so each cheque is settled for
                                // its full final value.
                                conta_cheque.Valor_Quitado = conta_cheque.Valor_Final;
                                Financeiro_ContaBLL.old_baixarContasSemFinanceiro(conta_cheque, unitOfWork);

                                // One link per cheque, with the source movement as child and the
                                // cheque as parent.
                                var fin_caixa_Link_ContaBancaria_Dinheiro = new Financeiro_Caixa_Link
                                {
                                    Ide = Guid.NewGuid(),
                                    Ide_Filho = fin_caixa.Ide,
                                    Ide_Pai = conta_cheque.Ide
                                };

                                Financeiro_Caixa_LinkBLL.old_save(fin_caixa_Link_ContaBancaria_Dinheiro, unitOfWork);
                            }

                            // The bank credit and its link are saved only when the cheque total is
                            // non-zero.
                            if (conta_destino_chq.Valor != 0)
                            {
                                var fin_caixa_Link_ContaBancaria_Dinheiro = new Financeiro_Caixa_Link
                                {
                                    Ide = Guid.NewGuid(),
                                    Ide_Filho = fin_caixa.Ide,
                                    Ide_Pai = conta_destino_chq.Ide
                                };

                                Financeiro_Caixa_LinkBLL.old_save(fin_caixa_Link_ContaBancaria_Dinheiro, unitOfWork);
                                ContaBancariaMovBLL.old_save(conta_destino_chq, unitOfWork);
                            }

                        }
                    }

                    // Card side, with the same two destinations and the same structure as the
                    // cheque side.
                    if (listCartoes.Count > 0)
                    {
                        DXSplashScreen.SetState("Efetivando cartões...");

                        if (destinoCt.Equals("0"))
                        {
                            // Same as cheques: either all cards of the register or only the picked
                            // ones are re-pointed.
                            switch (this.tipoRetiradaCartao)
                            {
                                case Financeiro_Conta.TIPO_RETIRADA_CARTAO.recebidos_caixa:
                                    // As for cheques, the take-all overload chooses the cards by
                                    // query, while selecionados moves only the ides in
                                    // listCartoes.
                                    Financeiro_ContaBLL.old_upCaixaRecebiveis(Login.get.Filial.Codigo, selCaixa.Codigo, selFilialCt.Codigo, selCaixaCt.Codigo, ((char)Financeiro_Conta.TIPO.Cartao).ToString(), unitOfWork);
                                    break;
                                case Financeiro_Conta.TIPO_RETIRADA_CARTAO.selecionados:
                                    Financeiro_ContaBLL.old_upCaixaRecebiveis(listCartoes, selFilialCt.Codigo, selCaixaCt.Codigo, unitOfWork);
                                    break;
                            }
                        }
                        else if (destinoCt.Equals("1"))
                        {
                            // Read inside the transaction, as for cheques, so the settling updates
                            // see the same data.
                            var contas_cartoes = Financeiro_ContaBLL.old_getBasico_ContasByIds(listCartoes, unitOfWork);

                            // Cards going to a bank are settled one by one, each with its
                            // duplicate check and link.
                            foreach (Financeiro_Conta conta_cartao in contas_cartoes)
                            {
                                // One card already settled aborts the whole movement. The throw
                                // rolls back everything saved so far, cheques included.
                                if (Financeiro_ContaBLL.verifContaJaBaixada(conta_cartao.Ide))
                                    throw new Exception("A conta do cliente " + conta_cartao.Cliente.Codigo + " com vencimento em " + conta_cartao.Vencimento.ToShortDateString() + " e valor R$ " + conta_cartao.Valor.ToString("n") + " consta como baixada");

                                conta_cartao.Tipo_Recebimento = ((char)Financeiro_Conta.TIPO.Dinheiro).ToString();
                                conta_cartao.Situacao = ((char)Financeiro_Conta.SITUACAO.quitado).ToString();
                                conta_cartao.Tela_Destino = Financeiro_Conta.TELA_LINK.CONTA_BANCARIA_MOV.ToString();

                                // Each card is settled like a cheque: in cash, quitado, with full
                                // value, tied to conta_destino_ct.
                                conta_cartao.Caixa = selCaixa;
                                conta_cartao.Ide_Destino = conta_destino_ct.Ide;
                                conta_cartao.Quitacao = DateTime.Now;
                                conta_cartao.Quitacao_Original = conta_cartao.Quitacao;
                                conta_cartao.Valor_Final = conta_cartao.Valor_Final;
                                conta_cartao.Valor_Quitado = conta_cartao.Valor_Final;
                                Financeiro_ContaBLL.old_baixarContasSemFinanceiro(conta_cartao, unitOfWork);

                                // One link per card, with the source movement as child.
                                var fin_caixa_Link_ContaBancaria_Dinheiro = new Financeiro_Caixa_Link
                                {
                                    Ide = Guid.NewGuid(),
                                    Ide_Filho = fin_caixa.Ide,
                                    Ide_Pai = conta_cartao.Ide
                                };

                                Financeiro_Caixa_LinkBLL.old_save(fin_caixa_Link_ContaBancaria_Dinheiro, unitOfWork);
                            }

                            // Card bank credit is saved only when the net value is non-zero.
                            if (conta_destino_ct.Valor != 0)
                            {
                                var fin_caixa_Link_ContaBancaria_Dinheiro = new Financeiro_Caixa_Link
                                {
                                    Ide = Guid.NewGuid(),
                                    Ide_Filho = fin_caixa.Ide,
                                    Ide_Pai = conta_destino_ct.Ide
                                };

                                Financeiro_Caixa_LinkBLL.old_save(fin_caixa_Link_ContaBancaria_Dinheiro, unitOfWork);
                                ContaBancariaMovBLL.old_save(conta_destino_ct, unitOfWork);
                            }
                        }
                    }

                    DXSplashScreen.SetState("Finalizando...");

                    // The source movement is always saved. Each destination is saved only when it
                    // points at a register.
                    Financeiro_CaixaBLL.old_setMovCaixa(fin_caixa, unitOfWork);
                    // Codigo > 0 separates a claimed destination record from one left blank. For
                    // example, a plain deposit with no picks saves only fin_caixa.
                    if (fin_caixa_Destino_Dinheiro.Caixa.Codigo > 0)
                        Financeiro_CaixaBLL.old_setMovCaixa(fin_caixa_Destino_Dinheiro, unitOfWork);
                    if (fin_caixa_ContaBancaria_Dinheiro.Caixa.Codigo > 0)
                        Financeiro_CaixaBLL.old_setMovCaixa(fin_caixa_ContaBancaria_Dinheiro, unitOfWork);
                    if (fin_caixa_Destino_Cheque.Caixa.Codigo > 0)
                        Financeiro_CaixaBLL.old_setMovCaixa(fin_caixa_Destino_Cheque, unitOfWork);
                    if (fin_caixa_Destino_Cartao.Caixa.Codigo > 0)
                        Financeiro_CaixaBLL.old_setMovCaixa(fin_caixa_Destino_Cartao, unitOfWork);

                    // Commits and then clears the form. A failed commit leaves the form filled so
                    // the user can try again.
                    unitOfWork.CommitAndSave();
                    clearForm();
                }
                catch
                {
                    // unitOfWork is null when its constructor throws, so Rollback is skipped in
                    // that case.
                    if (unitOfWork != null)
                        unitOfWork.Rollback();
                    // Rethrowing keeps the original exception type, so the outer catches still
                    // tell ExceptionFP from other exceptions.
                    throw;
                }
            }
            catch (ExceptionFP ex)
            {
                // The splash is closed in each catch before the message shows, so it does not sit
                // over the dialog. The finally then finds it already closed.
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                MessageBox.Show(ex.getExceptionMessage());
            }
            finally {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // Cancel discards everything not yet confirmed, including picks and pending
            // adjustments, and unlocks the register box.
            clearForm();
        }

        /// <summary>
        /// Local builder for the payable that a cash withdrawal creates: settled on the spot, in
        /// cash, and linked both ways to the movement. Confirm uses the one in Financeiro_ContaBLL,
        /// not this.
        /// </summary>
        private Financeiro_Conta genContaDinheiro(Financeiro_Conta conta, Financeiro_Caixa caixa)
        {
            conta.Ide = Guid.NewGuid();
            conta.Filial = Login.get.copyFilial;
            // A payable of kind geral, marked as other in/out movement, rather than a receivable.
            conta.Pagar_Receber = ((char)Financeiro_Conta.PAGAR_RECEBER.Pagar).ToString();
            conta.Tipo = ((char)Financeiro_Conta.TIPO.geral).ToString();
            conta.Tipo_Conta = ((char)Financeiro_Conta.TIPO_CONTA.outras_entradas_saidas).ToString();
            conta.Tipo_Recebimento = ((char)Financeiro_Conta.TIPO.Dinheiro).ToString();
            // Settled at once and in cash, with emission, due and settlement dates all today.
            conta.Situacao = ((char)Financeiro_Conta.SITUACAO.quitado).ToString();
            conta.Caixa = selCaixa;
            conta.Cliente = selCli_For;
            conta.Plano_Conta = selPlano_Conta;
            conta.Vendedor = Login.get.copyUser;
            conta.Descricao = this.txtDescricao.Text;
            conta.Emissao = DateTime.Now.Date;
            conta.Vencimento = DateTime.Now.Date;
            conta.Vencimento_Original = DateTime.Now.Date;
            conta.Quitacao = DateTime.Now;
            conta.Quitacao_Original = DateTime.Now;
            // Amount as typed, so it stays positive. Valor_Final and Valor_Quitado copy it, which
            // marks the payable as paid in full.
            conta.Valor = App.getDecimalTextBox(this.txtMov_Dinheiro.DisplayText);
            conta.Valor_Final = conta.Valor;
            conta.Valor_Quitado = conta.Valor;
            conta.Data_Alteracao = DateTime.Now.Date;
            conta.Funcionario_Alteracao = Login.get.User.Codigo;
            conta.Funcionario_Alteracao__Ide = Login.get.User.Ide;
            conta.Parcela_Numero = 1;
            conta.Parcela_Descricao = "1/1";
            conta.Data_Criacao = DateTime.Now.Date;
            // Origin and destination both point at the movement's Ide, which ties the payable to
            // the register movement in both directions.
            conta.Tela_Origem = Financeiro_Conta.TELA_LINK.Caixa.ToString();
            conta.Ide_Origem = caixa.Ide;
            conta.Tela_Destino = Financeiro_Conta.TELA_LINK.Caixa.ToString();
            conta.Ide_Destino = caixa.Ide;
            conta.FuncionarioQuitacao = Login.get.copyUser;

            // First link has only a parent, the movement. The second makes the payable the parent
            // and the movement the child.
            conta.Link.Add(new Financeiro_Caixa_Link
            {
                Ide = Guid.NewGuid(),
                Ide_Pai = caixa.Ide
            });

            conta.Link.Add(new Financeiro_Caixa_Link
            {
                Ide = Guid.NewGuid(),
                Ide_Pai = conta.Ide,
                Ide_Filho = caixa.Ide
            });

            return conta;
        }
        
        /// <summary>
        /// Picking from the search dialog replaces selCaixa with the dialog's selectedObject.
        /// </summary>
        private void callSearchCaixa(string start_filtro)
        {
            // using disposes the dialog after its selection has been read.
            using (CaixaUI_Search caixaUI_Search = new CaixaUI_Search(start_filtro))
            {
                caixaUI_Search.ShowDialog();
                // Assigned regardless of how the dialog closed, so the dialog's selectedObject
                // decides what stays selected.
                selCaixa = caixaUI_Search.selectedObject;
                fillCaixa();
            }
        }

        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down arrow opens the search, seeded with the text already typed.
            if (e.Key == Key.Down)
                callSearchCaixa(txtCaixa.Text);
        }

        /// <summary>
        /// Typed text that is not a number clears the selection rather than keeping the old
        /// register.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(txtCaixa.Text))
            {
                int cod_search;

                if (int.TryParse(txtCaixa.Text, out cod_search))
                    this.selCaixa = CaixaBLL.get(int.Parse(this.txtCaixa.Text));
                else
                    this.selCaixa = new Caixa();
            }
            else
                this.selCaixa = new Caixa();

            // The refill normalizes the box: a loaded register shows its code and an empty one
            // shows blank.
            fillCaixa();
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixa(this.txtCaixa.Text);
        }

        /// <summary>
        /// Shows an empty box instead of "0" when nothing is selected.
        /// </summary>
        private void fillCaixa()
        {
            this.txtCaixa.Text = selCaixa.Codigo.ToString();
            // The name label follows the selection, so it changes too when a lookup replaces
            // selCaixa.
            this.lblCaixa__Nome.Label = selCaixa.Nome;

            if (selCaixa.Codigo == 0)
                this.txtCaixa.Text = string.Empty;
        }

        /// <summary>
        /// Final cash balance is current plus the amount for tipo "0", and current minus it
        /// otherwise. For example, 200 - 50 = 150.
        /// </summary>
        private void calcSaldoFinal()
        {
            // Both values are read from DisplayText, so they are parsed as formatted on screen.
            decimal saldoAtual = App.getDecimalTextBox(this.txtSaldo_Atual_Din.DisplayText);
            decimal valorMovimento = App.getDecimalTextBox(this.txtMov_Dinheiro.DisplayText);
            decimal saldoFinal = new decimal();

            if (((ItemCombobox)cbTipo_Mov_Din.SelectedItem ?? new ItemCombobox()).Value.Equals("0"))
                saldoFinal = saldoAtual + valorMovimento;
            else
                saldoFinal = saldoAtual - valorMovimento;

            this.txtSaldo_Final_Din.EditValue = saldoFinal;

            // Recalculating also refreshes which destination group is visible.
            fillDestino_Din();
        }

        private void cbTipo_Mov_Din_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // The deposit option "0" hides the debit info group, and any other value shows it. The
            // balance is then recalculated for the new sign.
            if (((ItemCombobox)cbTipo_Mov_Din.SelectedItem ?? new ItemCombobox()).Value.Equals("0"))
                this.llyInfoDebito.Visibility = Visibility.Hidden;
            else
                this.llyInfoDebito.Visibility = Visibility.Visible;

            this.calcSaldoFinal();
        }

        /// <summary>
        /// Uses the new value from the event, because DisplayText may not be updated yet. It does
        /// not refresh the destination groups.
        /// </summary>
        private void txtMov_Dinheiro_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // An empty new value leaves the final balance untouched. For example, current 200 with
            // tipo "1" and a new value of 50 gives 150.
            if (!string.IsNullOrEmpty(e.NewValue.ToString()))
            {
                decimal saldoAtual = App.getDecimalTextBox(this.txtSaldo_Atual_Din.DisplayText);
                decimal saldoFinal = saldoAtual;

                if (((ItemCombobox)cbTipo_Mov_Din.SelectedItem ?? new ItemCombobox()).Value.Equals("0"))
                    saldoFinal = saldoAtual + decimal.Parse(e.NewValue.ToString());
                else
                    saldoFinal = saldoAtual - decimal.Parse(e.NewValue.ToString());

                this.txtSaldo_Final_Din.EditValue = saldoFinal;
            }
        }

        /// <summary>
        /// Required fields for confirm, by destination. Cash rules apply only to withdrawals, and
        /// cheque and card rules only when something is selected.
        /// </summary>
        private void validFormConfirmar()
        {
            // Description is required on every confirm, deposit or withdrawal, because it is
            // copied into each record built.
            if (string.IsNullOrEmpty(this.txtDescricao.Text))
                throw new ExceptionFP("Descrição é obrigatório");

            var tipoMovDin = ((ItemCombobox)cbTipo_Mov_Din.SelectedItem ?? new ItemCombobox()).Value;
            var destinoDin = ((ItemCombobox)cbDestino_Din.SelectedItem ?? new ItemCombobox()).Value;
            var destinoChq = ((ItemCombobox)cbDestino_Chq.SelectedItem ?? new ItemCombobox()).Value;
            var destinoCt = ((ItemCombobox)cbDestino_Ct.SelectedItem ?? new ItemCombobox()).Value;
            
            // Deposits skip the cash destination rules entirely.
            if (tipoMovDin.Equals("1"))
            {
                if (destinoDin.Equals("1"))
                {
                    // Codigo 0 is the empty-instance convention left by clearForm and by a failed
                    // code lookup.
                    if (selCli_For.Codigo == 0)
                        throw new ExceptionFP("Fornecedor é obrigatório");

                    if (selPlano_Conta.Codigo == 0)
                        throw new ExceptionFP("Plano de Contas é obrigatório");
                }
                else if (destinoDin.Equals("2"))
                {
                    // Branch and register are both needed, because confirm copies them as a pair
                    // into the destination record.
                    if (selFilialDin.Codigo == 0)
                        throw new ExceptionFP("Selecione uma Filial para receber o dinheiro");

                    if (selCaixaDin.Codigo == 0)
                        throw new ExceptionFP("Selecione um Caixa para receber o dinheiro");

                    // A transfer to the same register is refused only when the branch is the
                    // logged-in one. The source register is always on that branch.
                    if (selFilialDin.Codigo == Login.get.Filial.Codigo && this.selCaixa.Codigo == this.selCaixaDin.Codigo)
                        throw new ExceptionFP("Não é possível transferir o dinheiro para o mesmo caixa");
                }
                else if (destinoDin.Equals("3"))
                {
                    // Bank account destination needs only the account.
                    if (selContaDin.Codigo == 0)
                        throw new ExceptionFP("Selecione uma Conta corrente para receber o dinheiro");
                }
            }

            // Cheque and card checks do not depend on the cash type, which matches how confirm
            // processes them.
            if (listCheques.Count > 0)
            {
                if (destinoChq.Equals("0"))
                {
                    if (selCaixaCh.Codigo == 0)
                        throw new ExceptionFP("Selecione um Caixa para receber o Cheque(s)");

                    if (selFilialCh.Codigo == 0)
                        throw new ExceptionFP("Selecione uma Filial para receber o Cheque(s)");

                    // Same same-register rule as for cash, applied to the cheque destination.
                    if (selFilialCh.Codigo == Login.get.Filial.Codigo && this.selCaixa.Codigo == this.selCaixaCh.Codigo)
                        throw new ExceptionFP("Não é possível transferir o(s) cheque(s) para o mesmo caixa");
                }
                else if (destinoChq.Equals("1"))
                {
                    // Bank destination for cheques needs only the account.
                    if (selContaChq.Codigo == 0)
                        throw new ExceptionFP("Selecione uma Conta corrente para receber o cheque");
                }
            }

            if (listCartoes.Count > 0)
            {
                if (destinoCt.Equals("0"))
                {
                    if (selCaixaCt.Codigo == 0)
                        throw new ExceptionFP("Selecione um Caixa para receber o Cartão(ões)");

                    if (selFilialCt.Codigo == 0)
                        throw new ExceptionFP("Selecione uma Filial para receber o Cartão(ões)");

                    // Same same-register rule, applied to the card destination.
                    if (selFilialCt.Codigo == Login.get.Filial.Codigo && this.selCaixa.Codigo == this.selCaixaCt.Codigo)
                        throw new ExceptionFP("Não é possível transferir o(s) cartão(ões) para o mesmo caixa");
                }
                else if (destinoCt.Equals("1"))
                {
                    if (selContaCt.Codigo == 0)
                        throw new ExceptionFP("Selecione uma Conta corrente para receber o cartão");
                }
            }
        }

        /// <summary>
        /// Hides all three cash destination groups, then shows only the one for the chosen value.
        /// </summary>
        private void fillDestino_Din()
        {
            this.llyContasPagar.Visibility = Visibility.Hidden;
            llyCaixaDestino.Visibility = Visibility.Hidden;
            llyContaDestino.Visibility = Visibility.Hidden;

            if (((ItemCombobox)cbDestino_Din.SelectedItem ?? new ItemCombobox()).Value.Equals("1"))
                this.llyContasPagar.Visibility = Visibility.Visible;
            else if (((ItemCombobox)cbDestino_Din.SelectedItem ?? new ItemCombobox()).Value.Equals("2"))
                this.llyCaixaDestino.Visibility = Visibility.Visible;
            else if (((ItemCombobox)cbDestino_Din.SelectedItem ?? new ItemCombobox()).Value.Equals("3"))
                this.llyContaDestino.Visibility = Visibility.Visible;
        }

        private void cbDestino_Din_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillDestino_Din();
        }

        private void fillDestino_Chq()
        {
            // Both groups are hidden first, so at most one is visible afterwards.
            llyCaixaChq.Visibility = Visibility.Hidden;
            llyContaDestinoChq.Visibility = Visibility.Hidden;

            // No null fallback here, unlike the cash combo. SelectedItem must be set when this
            // runs.
            if (((ItemCombobox)cbDestino_Chq.SelectedItem).Value.Equals("0"))
                this.llyCaixaChq.Visibility = Visibility.Visible;
            else if (((ItemCombobox)cbDestino_Chq.SelectedItem).Value.Equals("1"))
                this.llyContaDestinoChq.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Also raised when the take-all or picker buttons set SelectedIndex to 0 and the index
        /// actually changes.
        /// </summary>
        private void cbDestino_Chq_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillDestino_Chq();
        }

        private void fillDestino_Ct()
        {
            this.llyCaixaCt.Visibility = Visibility.Hidden;
            this.llyContaDestinoCt.Visibility = Visibility.Hidden;

            // Same lookup with no fallback as for cheques. Value "0" shows the register group and
            // "1" the bank account group.
            if (((ItemCombobox)cbDestino_Ct.SelectedItem).Value.Equals("0"))
                this.llyCaixaCt.Visibility = Visibility.Visible;
            else if (((ItemCombobox)cbDestino_Ct.SelectedItem).Value.Equals("1"))
                this.llyContaDestinoCt.Visibility = Visibility.Visible;
        }

        private void cbDestino_Ct_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillDestino_Ct();
        }

        private void fillCliente()
        {
            // Same pattern as fillCaixa: code, name, and a blank box for Codigo 0.
            this.txtCliente.Text = selCli_For.Codigo.ToString();
            this.lblCliente__Nome.Label = selCli_For.Nome;

            if (selCli_For.Codigo == 0)
                this.txtCliente.Text = string.Empty;
        }


        private void callSearchCliente(string start_filtro)
        {
            // The search is limited to the payables configuration, with every partner type
            // allowed.
            using (CRM.Cliente_SearchUI cliente_SearchUI = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.Todos, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.Windows_Cli_For_Search_Contas_Pagar))
            {
                cliente_SearchUI.ShowDialog();
                // Assigned regardless of the dialog result, like the register search.
                selCli_For = cliente_SearchUI.selectedObject;
                fillCliente();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCliente(this.txtCliente.Text);
            }
        }

        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtCliente.Text))
            {
                long t;
                // Partner codes are parsed as long, unlike the int codes of registers, branches
                // and accounts.
                if (long.TryParse(this.txtCliente.Text, out t))
                    selCli_For = Cli_ForBLL.get(txtCliente.getLongValue());
                else
                    selCli_For = new Cli_For();
            }
            else
                selCli_For = new Cli_For();

            fillCliente();
        }

        /// <summary>
        /// Opens partner registration and takes the partner it returns as the supplier of the
        /// payable.
        /// </summary>
        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (CRM.ClienteUI clienteUI = new CRM.ClienteUI(true))
                {
                    clienteUI.ShowDialog();
                    selCli_For = clienteUI.selectedObject;
                    fillCliente();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(this.txtCliente.Text);
        }

        private void fillPlano()
        {
            this.txtPlano.Text = selPlano_Conta.Codigo.ToString();
            this.lblPlano__Nome.Label = selPlano_Conta.Nome;

            if (selPlano_Conta.Codigo == 0)
                this.txtPlano.Text = string.Empty;
        }


        private void callSearchPlano(string start_filtro)
        {
            // Only expense accounts can be chosen.
            using (PlanoConta1UISearch planoUI = new PlanoConta1UISearch(start_filtro, PlanoConta3.TIPO.Despesa, Keys.TIPO.Plano_Conta))
            {
                planoUI.ShowDialog();
                selPlano_Conta = planoUI.selObject;
                fillPlano();
            }
        }

        private void txtPlano_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchPlano(this.txtPlano.Text);
            }
        }

        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtPlano.Text))
            {
                int t;
                // Typed codes are looked up restricted to expense accounts, matching what the
                // search dialog offers.
                if (int.TryParse(this.txtPlano.Text, out t))
                    selPlano_Conta = PlanoConta1BLL.getTipo(txtPlano.getIntValue(), PlanoConta3.TIPO.Despesa);
                else
                    selPlano_Conta = new PlanoConta1();
            }
            else
                selPlano_Conta = new PlanoConta1();

            fillPlano();
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            callSearchPlano(this.txtPlano.Text);
        }

        /// <summary>
        /// Selects every open cheque of the register. It is refused while the balance needs
        /// adjusting or is zero.
        /// </summary>
        private void btnRetirarTodos_Ch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Quantity comes first and balance second, the same argument order carregaCaixa
                // uses.
                if (Financeiro_CaixaBLL.checkNeedAdjust(App.getDecimalTextBox(this.txtQtde_Atual_Ch.DisplayText), App.getDecimalTextBox(this.txtSaldo_Ant_Ch.DisplayText)))
                    throw new ExceptionFP("Ajuste o saldo de cheques antes");

                if (App.getDecimalTextBox(this.txtSaldo_Ant_Ch.DisplayText) == 0)
                    throw new ExceptionFP("Não existe cheque a ser retirado");

                DXSplashScreen.Show<SplashScreen_View>();
                DXSplashScreen.SetState("Coletando cheques...");

                // Replaces any earlier picker selection with every cheque ide the query returns
                // for this register.
                listCheques = Financeiro_ContaBLL.listIdeRecebiveis(Login.get.Filial.Codigo, selCaixa.Codigo, ((char)Financeiro_Conta.TIPO.Cheque).ToString());
                int qtdeCheque = listCheques.Count;
                // The total is recalculated from the database, not summed from the list, so it
                // matches what the save will move.
                totalCheques = Financeiro_ContaBLL.calcValorRecebiveis(Login.get.Filial.Codigo, selCaixa.Codigo, ((char)Financeiro_Conta.TIPO.Cheque).ToString());

                this.txtQtde_Sel_Ch.EditValue = qtdeCheque;
                this.txtValor_Sel_Ch.EditValue = totalCheques;

                // Baseline count read from the loaded Atual field, so repeated take-alls do not
                // subtract twice.
                int qtdeFinalCh = Extensions.getIntValue(txtQtde_Atual_Ch);
                decimal saldoFinalCh = App.getDecimalTextBox(this.txtSaldo_Ant_Ch.DisplayText);

                // Final figures are the previous ones minus the selection. For example, 5 cheques
                // worth 1,000 less 2 worth 300 leaves 3 worth 700.
                int auxQtdeFinalCh = qtdeFinalCh - qtdeCheque;
                decimal auxSaldoFinalCh = saldoFinalCh - totalCheques;

                this.txtQtde_Final_Ch.EditValue = auxQtdeFinalCh;
                this.txtSaldo_Final_Ch.EditValue = auxSaldoFinalCh;

                // A non-empty result opens the destination group on "register", remembers that
                // everything was taken, and hides the picker so the two kinds of selection cannot
                // mix.
                if (qtdeCheque > 0)
                {
                    lgpInfRetiradaCh.Visibility = Visibility.Visible;
                    cbDestino_Chq.SelectedIndex = 0;
                    llyCaixaChq.Visibility = Visibility.Visible;
                    llyContaDestinoChq.Visibility = Visibility.Hidden;
                    tipoRetiradaCheque = Financeiro_Conta.TIPO_RETIRADA_CHEQUE.recebidos_caixa;
                    btnListCheques.Visibility = Visibility.Hidden;
                }
                else
                {
                    // An empty result keeps the group hidden. listCheques is then empty, so
                    // confirm moves no cheques.
                    lgpInfRetiradaCh.Visibility = Visibility.Hidden;
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
            finally {
                // Runs also when a guard throws before the splash was shown, which is why IsActive
                // is checked.
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
            }
        }

        /// <summary>
        /// Search for the cheque destination register. It follows the same pattern as the source
        /// register search.
        /// </summary>
        private void callSearchCaixaCh(string start_filtro)
        {
            using (CaixaUI_Search caixaUI_Search = new CaixaUI_Search(start_filtro))
            {
                caixaUI_Search.ShowDialog();
                selCaixaCh = caixaUI_Search.selectedObject;
                fillCaixaCh();
            }
        }

        private void txtCaixaCh_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callSearchCaixaCh(this.txtCaixaCh.Text);
        }

        private void txtCaixaCh_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(this.txtCaixaCh.Text))
            {
                int cod_search;

                // Same parse-then-load as the source register box, writing selCaixaCh instead.
                if (int.TryParse(this.txtCaixaCh.Text, out cod_search))
                    this.selCaixaCh = CaixaBLL.get(int.Parse(this.txtCaixaCh.Text));
                else
                    this.selCaixaCh = new Caixa();
            }
            else
                this.selCaixaCh = new Caixa();

            fillCaixaCh();
        }

        private void searchCaixaCh_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixaCh(this.txtCaixaCh.Text);
        }

        private void fillCaixaCh()
        {
            this.txtCaixaCh.Text = selCaixaCh.Codigo.ToString();
            this.lblCaixaCh__Nome.Label = selCaixaCh.Nome;

            if (selCaixaCh.Codigo == 0)
                this.txtCaixaCh.Text = string.Empty;
        }

        /// <summary>
        /// The difference goes into the selected-value field, and confirm saves it when no cheques
        /// are picked. For example, stored 500 and open cheques 420 give -500 + 420 = -80, with 420
        /// as the final balance.
        /// </summary>
        private void btnAjustarSaldo_Ch_Click(object sender, RoutedEventArgs e)
        {
            decimal saldo_Ch = App.getDecimalTextBox(txtSaldo_Ant_Ch.EditValue.ToString());
            decimal qtde_Ch = App.getDecimalTextBox(txtQtde_Atual_Ch.EditValue.ToString());

            // Does nothing when balance and count agree, the state in which carregaCaixa hides the
            // adjust button.
            if (Financeiro_CaixaBLL.checkNeedAdjust(qtde_Ch, saldo_Ch))
            {
                // Recomputes the register's cheque receivables from the database to compare with
                // the stored balance.
                decimal saldo_Sel = Financeiro_ContaBLL.calcRecebiveisByCaixa(Login.get.Filial.Codigo, selCaixa.Codigo, Financeiro_Conta.TIPO.cheque.toStringDescription());
                this.txtValor_Sel_Ch.EditValue = (saldo_Ch * decimal.MinusOne) + saldo_Sel;
                // The final balance shows the recomputed figure, not stored balance minus picks.
                this.txtSaldo_Final_Ch.EditValue = saldo_Sel;
            }
        }

        private void callFilialChSearch(string start_filtro)
        {
            using (Configuracoes.FilialUI_Search f = new Configuracoes.FilialUI_Search(start_filtro))
            {
                var tmp = f.ShowDialog();
                // Whatever filialSelected holds replaces the cheque destination branch.
                this.selFilialCh = f.filialSelected;
                fillFilialCh();
            }
        }

        private void txtFilialCh_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callFilialChSearch(this.txtFilialCh.Text);
        }

        private void txtFilialCh_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(this.txtFilialCh.Text))
            {
                int cod_search;

                // Branch codes are looked up through FilialBLL and an unparsable text clears the
                // selection.
                if (int.TryParse(this.txtFilialCh.Text, out cod_search))
                    this.selFilialCh = FilialBLL.get(int.Parse(this.txtFilialCh.Text));
                else
                    this.selFilialCh = new Filial();
            }
            else
                this.selFilialCh = new Filial();

            fillFilialCh();
        }

        private void searchFilialCh_Click(object sender, RoutedEventArgs e)
        {
            callFilialChSearch(this.txtFilialCh.Text);
        }

        private void fillFilialCh()
        {
            this.txtFilialCh.Text = selFilialCh.Codigo.ToString();
            this.lblFilialCh__Nome.Label = selFilialCh.Nome;

            if (selFilialCh.Codigo == 0)
                this.txtFilialCh.Text = string.Empty;
        }

        private void btnRetirarTodos_Ct_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same two guards as for cheques, tested against the total card balance.
                if (Financeiro_CaixaBLL.checkNeedAdjust(App.getDecimalTextBox(txtQtde_Atual_Ct.DisplayText), App.getDecimalTextBox(txtSaldo_Ant_Ct.DisplayText)))
                    throw new ExceptionFP("Ajuste o saldo de cartões antes");

                if (App.getDecimalTextBox(this.txtSaldo_Ant_Ct.DisplayText) == 0)
                    throw new ExceptionFP("Não existe cartão a ser retirado");

                DXSplashScreen.Show<SplashScreen_View>();
                DXSplashScreen.SetState("Coletando cartões...");

                listCartoes = Financeiro_ContaBLL.listIdeRecebiveis(Login.get.Filial.Codigo, selCaixa.Codigo, ((char)Financeiro_Conta.TIPO.Cartao).ToString());
                int qtde = listCartoes.Count;
                // The total comes from a query by branch, register and type, while credit and
                // debit are summed from the returned ides. Confirm uses all three.
                totalCartao = Financeiro_ContaBLL.calcValorRecebiveis(Login.get.Filial.Codigo, selCaixa.Codigo, ((char)Financeiro_Conta.TIPO.Cartao).ToString());
                totalCartaoCred = Financeiro_ContaBLL.calcValorRecebiveisCartao(listCartoes, AdministradoraCartao.TIPO_CARTAO.Credito);
                totalCartaoDeb = Financeiro_ContaBLL.calcValorRecebiveisCartao(listCartoes, AdministradoraCartao.TIPO_CARTAO.Debito);

                this.txtQtde_Sel_Ct.EditValue = qtde;
                this.txtValor_Sel_Ct.EditValue = totalCartao;
                this.txtValor_Sel_CtC.EditValue = totalCartaoCred;
                this.txtValor_Sel_CtD.EditValue = totalCartaoDeb;

                int qtdeFinalCt = Extensions.getIntValue(txtQtde_Atual_Ct);
                // For example, 10 cards loaded and all 10 taken leaves a final quantity of 0. Each
                // balance drops by its own selected total.
                int auxQtdeFinalCt = qtdeFinalCt - qtde;

                decimal saldoFinalCt = App.getDecimalTextBox(this.txtSaldo_Ant_Ct.DisplayText);
                decimal auxSaldoFinalCt = saldoFinalCt - totalCartao;
                decimal saldoFinalCtC = App.getDecimalTextBox(this.txtSaldo_Ant_CtC.DisplayText);
                decimal auxSaldoFinalCtC = saldoFinalCtC - totalCartaoCred;
                decimal saldoFinalCtD = App.getDecimalTextBox(this.txtSaldo_Ant_CtD.DisplayText);
                decimal auxSaldoFinalCtD = saldoFinalCtD - totalCartaoDeb;

                this.txtQtde_Final_Ct.EditValue = auxQtdeFinalCt;
                this.txtSaldo_Final_Ct.EditValue = auxSaldoFinalCt;
                this.txtSaldo_Final_CtC.EditValue = auxSaldoFinalCtC;
                this.txtSaldo_Final_CtD.EditValue = auxSaldoFinalCtD;


                if (qtde > 0)
                {
                    lgpInfRetiradaCt.Visibility = Visibility.Visible;
                    cbDestino_Ct.SelectedIndex = 0;
                    llyCaixaCt.Visibility = Visibility.Visible;
                    llyContaDestinoCt.Visibility = Visibility.Hidden;
                    // Marks take-all, so confirm re-points cards by register query when the
                    // destination is a register.
                    tipoRetiradaCartao = Financeiro_Conta.TIPO_RETIRADA_CARTAO.recebidos_caixa;
                    // Picker hidden so take-all and a hand-picked selection cannot be mixed.
                    btnListCartoes.Visibility = Visibility.Hidden;
                }
                else
                    lgpInfRetiradaCt.Visibility = Visibility.Hidden;
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
            finally {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
            }

        }

        private void callSearCtCaixaCt(string start_filtro)
        {
            using (CaixaUI_Search caixaUI_Search = new CaixaUI_Search(start_filtro))
            {
                caixaUI_Search.ShowDialog();
                selCaixaCt = caixaUI_Search.selectedObject;
                fillCaixaCt();
            }
        }

        private void txtCaixaCt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callSearCtCaixaCt(this.txtCaixaCt.Text);
        }

        private void txtCaixaCt_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(this.txtCaixaCt.Text))
            {
                int cod_search;

                if (int.TryParse(this.txtCaixaCt.Text, out cod_search))
                    this.selCaixaCt = CaixaBLL.get(int.Parse(this.txtCaixaCt.Text));
                else
                    this.selCaixaCt = new Caixa();
            }
            else
                this.selCaixaCt = new Caixa();

            fillCaixaCt();
        }

        private void searchCaixaCt_Click(object sender, RoutedEventArgs e)
        {
            callSearCtCaixaCt(this.txtCaixaCt.Text);
        }

        private void fillCaixaCt()
        {
            this.txtCaixaCt.Text = selCaixaCt.Codigo.ToString();
            this.lblCaixaCt__Nome.Label = selCaixaCt.Nome;

            if (selCaixaCt.Codigo == 0)
                this.txtCaixaCt.Text = string.Empty;
        }

        /// <summary>
        /// Works out the card difference three times, for total, credit and debit, each as
        /// (-stored) + recomputed.
        /// </summary>
        private void btnAjustarSaldo_Ct_Click(object sender, RoutedEventArgs e)
        {
            decimal saldo_Ct = App.getDecimalTextBox(txtSaldo_Ant_Ct.EditValue.ToString());
            decimal saldoCred_Ct = App.getDecimalTextBox(txtSaldo_Ant_CtC.EditValue.ToString());
            decimal saldoDeb_Ct = App.getDecimalTextBox(txtSaldo_Ant_CtD.EditValue.ToString());
            decimal qtde_Ct = App.getDecimalTextBox(txtQtde_Atual_Ct.EditValue.ToString());

            // The gate tests only the total. Credit and debit are adjusted whenever the total
            // needs it.
            if (Financeiro_CaixaBLL.checkNeedAdjust(qtde_Ct, saldo_Ct))
            {
                decimal saldo_Sel = Financeiro_ContaBLL.calcRecebiveisByCaixa(Login.get.Filial.Codigo, selCaixa.Codigo, ((char)Financeiro_Conta.TIPO.Cartao).ToString());
                // Credit and debit receivables are recomputed by query for this register, one call
                // for each card type.
                decimal saldo_SelC = Financeiro_ContaBLL.calcValorRecebiveisCartao(Login.get.Filial.Codigo, selCaixa.Codigo, ((char)Financeiro_Conta.TIPO.Cartao).ToString(), AdministradoraCartao.TIPO_CARTAO.Credito);
                decimal saldo_SelD = Financeiro_ContaBLL.calcValorRecebiveisCartao(Login.get.Filial.Codigo, selCaixa.Codigo, ((char)Financeiro_Conta.TIPO.Cartao).ToString(), AdministradoraCartao.TIPO_CARTAO.Debito);

                this.txtValor_Sel_Ct.EditValue = (saldo_Ct * decimal.MinusOne) + saldo_Sel;
                this.txtValor_Sel_CtC.EditValue = (saldoCred_Ct * decimal.MinusOne) + saldo_SelC;
                this.txtValor_Sel_CtD.EditValue = (saldoDeb_Ct * decimal.MinusOne) + saldo_SelD;

                // Final fields show the recomputed figures, replacing stored balance minus picks.
                this.txtSaldo_Final_Ct.EditValue = saldo_Sel;
                this.txtSaldo_Final_CtC.EditValue = saldo_SelC;
                this.txtSaldo_Final_CtD.EditValue = saldo_SelD;
            }

        }

        /// <summary>
        /// The same picker window serves cards and cheques. A cancelled dialog keeps the previous
        /// list, but the totals are recalculated either way.
        /// </summary>
        private void btnListCartoes_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                // The picker receives the source register, the receivable kind and the current
                // list.
                Caixa_MovUI_Cartoes p = new Caixa_MovUI_Cartoes(selCaixa, Financeiro_Conta.TIPO.cartao, listCartoes);
                p.ShowDialog();

                if (p.DialogResult.HasValue && p.DialogResult.Value)
                    listCartoes = p.idesCartoes;

                var qtde = listCartoes.Count;
                // Totals are recomputed from the ides, not from a register query as in take-all.
                totalCartao = Financeiro_ContaBLL.calcValorRecebiveis(listCartoes);
                totalCartaoCred = Financeiro_ContaBLL.calcValorRecebiveisCartao(listCartoes, AdministradoraCartao.TIPO_CARTAO.Credito);
                totalCartaoDeb = Financeiro_ContaBLL.calcValorRecebiveisCartao(listCartoes, AdministradoraCartao.TIPO_CARTAO.Debito);

                this.txtQtde_Sel_Ct.EditValue = qtde;
                this.txtValor_Sel_Ct.EditValue = totalCartao;
                this.txtValor_Sel_CtC.EditValue = totalCartaoCred;
                this.txtValor_Sel_CtD.EditValue = totalCartaoDeb;

                int qtdeFinalCt = Extensions.getIntValue(txtQtde_Atual_Ct);
                decimal saldoFinalCt = txtSaldo_Ant_Ct.getDecimalValue();
                decimal saldoFinalCtC = txtSaldo_Ant_CtC.getDecimalValue();
                decimal saldoFinalCtD = txtSaldo_Ant_CtD.getDecimalValue();
                // Final figures subtract from the stored "Ant" values, so picking again does not
                // accumulate. For example, 5 cards worth 900 less a new pick of 2 worth 300 leaves
                // 3 worth 600.
                int auxQtdeFinalCt = qtdeFinalCt - qtde;
                decimal auxSaldoFinalCt = saldoFinalCt - totalCartao;
                decimal auxSaldoFinalCtC = saldoFinalCtC - totalCartaoCred;
                decimal auxSaldoFinalCtD = saldoFinalCtD - totalCartaoDeb;

                this.txtQtde_Final_Ct.EditValue = auxQtdeFinalCt;
                this.txtSaldo_Final_Ct.EditValue = auxSaldoFinalCt;
                this.txtSaldo_Final_CtC.EditValue = auxSaldoFinalCtC;
                this.txtSaldo_Final_CtD.EditValue = auxSaldoFinalCtD;

                // Unlike take-all, the picker button stays visible so the selection can be
                // changed.
                if (qtde > 0)
                {
                    lgpInfRetiradaCt.Visibility = Visibility.Visible;
                    cbDestino_Ct.SelectedIndex = 0;
                    llyCaixaCt.Visibility = Visibility.Visible;
                    llyContaDestinoCt.Visibility = Visibility.Hidden;
                    // Marks the selection as chosen ides, so confirm moves only these.
                    tipoRetiradaCartao = Financeiro_Conta.TIPO_RETIRADA_CARTAO.selecionados;
                }
                else
                    lgpInfRetiradaCt.Visibility = Visibility.Hidden;
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnListCheques_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same picker class as for cards, told the kind is cheque.
                Caixa_MovUI_Cartoes p = new Caixa_MovUI_Cartoes(selCaixa, Financeiro_Conta.TIPO.cheque, listCheques);
                p.ShowDialog();

                // Cheque ides are read from idesCheques on the picker.
                if (p.DialogResult.HasValue && p.DialogResult.Value)
                    listCheques = p.idesCheques;

                int qtde = listCheques.Count;
                // Total summed from the picked ides, recalculated even when the dialog was
                // cancelled.
                totalCheques = Financeiro_ContaBLL.calcValorRecebiveis(listCheques);
                this.txtQtde_Sel_Ch.EditValue = qtde;
                this.txtValor_Sel_Ch.EditValue = totalCheques;

                int qtdeFinalCh = Extensions.getIntValue(txtQtde_Atual_Ch);
                decimal saldoFinalCh = txtSaldo_Ant_Ch.getDecimalValue();

                int auxQtdeFinalCh = qtdeFinalCh - qtde;
                decimal auxSaldoFinalCh = saldoFinalCh - totalCheques;

                this.txtQtde_Final_Ch.EditValue = auxQtdeFinalCh;
                this.txtSaldo_Final_Ch.EditValue = auxSaldoFinalCh;

                if (qtde > 0)
                {
                    lgpInfRetiradaCh.Visibility = Visibility.Visible;
                    cbDestino_Chq.SelectedIndex = 0;
                    llyCaixaChq.Visibility = Visibility.Visible;
                    llyContaDestinoChq.Visibility = Visibility.Hidden;
                    // selecionados makes confirm re-point only these ides when the destination is
                    // a register.
                    tipoRetiradaCheque = Financeiro_Conta.TIPO_RETIRADA_CHEQUE.selecionados;
                }
                else
                    lgpInfRetiradaCh.Visibility = Visibility.Hidden;
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Search for the card destination branch, following the same pattern as the cheque one.
        /// </summary>
        private void callFilialCtSearCt(string start_filtro)
        {
            using (Configuracoes.FilialUI_Search f = new Configuracoes.FilialUI_Search(start_filtro))
            {
                var tmp = f.ShowDialog();
                this.selFilialCt = f.filialSelected;
                fillFilialCt();
            }
        }

        private void txtFilialCt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callFilialCtSearCt(this.txtFilialCt.Text);
        }

        private void txtFilialCt_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(this.txtFilialCt.Text))
            {
                int cod_search;

                // Same parse-then-load as the other branch boxes, writing selFilialCt.
                if (int.TryParse(this.txtFilialCt.Text, out cod_search))
                    this.selFilialCt = FilialBLL.get(int.Parse(this.txtFilialCt.Text));
                else
                    this.selFilialCt = new Filial();
            }
            else
                this.selFilialCt = new Filial();

            fillFilialCt();
        }

        private void searchFilialCt_Click(object sender, RoutedEventArgs e)
        {
            callFilialCtSearCt(this.txtFilialCt.Text);
        }

        private void fillFilialCt()
        {
            this.txtFilialCt.Text = selFilialCt.Codigo.ToString();
            this.lblFilialCt__Nome.Label = selFilialCt.Nome;

            if (selFilialCt.Codigo == 0)
                this.txtFilialCt.Text = string.Empty;
        }

        /// <summary>
        /// Cash destination branch box, with the same Down, lost-focus and search pattern as the
        /// other tabs.
        /// </summary>
        private void txtFilialDin_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callFilialCtSearDin(this.txtFilialDin.Text);
        }

        private void txtFilialDin_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(this.txtFilialDin.Text))
            {
                int cod_search;

                // Typed branch code for the cash transfer, loaded through FilialBLL.
                if (int.TryParse(this.txtFilialDin.Text, out cod_search))
                    this.selFilialDin = FilialBLL.get(int.Parse(this.txtFilialDin.Text));
                else
                    this.selFilialDin = new Filial();
            }
            else
                this.selFilialDin = new Filial();

            fillFilialDin();
        }

        private void searchFilialDin_Click(object sender, RoutedEventArgs e)
        {
            callFilialCtSearDin(this.txtFilialDin.Text);
        }

        private void callFilialCtSearDin(string start_filtro)
        {
            using (Configuracoes.FilialUI_Search f = new Configuracoes.FilialUI_Search(start_filtro))
            {
                var tmp = f.ShowDialog();
                // The cash destination branch is taken from the dialog regardless of how it
                // closed.
                this.selFilialDin = f.filialSelected;
                fillFilialDin();
            }
        }

        private void fillFilialDin()
        {
            this.txtFilialDin.Text = selFilialDin.Codigo.ToString();
            this.lblFilialDin__Nome.Label = selFilialDin.Nome;

            if (selFilialDin.Codigo == 0)
                this.txtFilialDin.Text = string.Empty;
        }

        /// <summary>
        /// Cash destination register box. Its selection is copied into the shared destination
        /// record on confirm.
        /// </summary>
        private void txtCaixaDin_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callSearchCaixaDin(this.txtCaixaDin.Text);
        }

        private void callSearchCaixaDin(string start_filtro)
        {
            using (CaixaUI_Search caixaUI_Search = new CaixaUI_Search(start_filtro))
            {
                caixaUI_Search.ShowDialog();
                selCaixaDin = caixaUI_Search.selectedObject;
                fillCaixaDin();
            }
        }

        private void fillCaixaDin()
        {
            this.txtCaixaDin.Text = selCaixaDin.Codigo.ToString();
            this.lblCaixaDin__Nome.Label = selCaixaDin.Nome;

            if (selCaixaDin.Codigo == 0)
                this.txtCaixaDin.Text = string.Empty;
        }

        private void searchCaixaDin_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixaDin(this.txtCaixaDin.Text);
        }

        private void txtCaixaDin_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(this.txtCaixaDin.Text))
            {
                int cod_search;

                // Same parse-then-load as the source register box, writing selCaixaDin.
                if (int.TryParse(this.txtCaixaDin.Text, out cod_search))
                    this.selCaixaDin = CaixaBLL.get(int.Parse(this.txtCaixaDin.Text));
                else
                    this.selCaixaDin = new Caixa();
            }
            else
                this.selCaixaDin = new Caixa();

            fillCaixaDin();
        }

        /// <summary>
        /// Bank account box for a cash withdrawal with destination "3".
        /// </summary>
        private void txtContaDin_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callContaDinSearch(this.txtContaDin.Text);
        }

        private void txtContaDin_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(this.txtContaDin.Text))
            {
                int cod_search;

                // Account codes are looked up through ContaBancariaBLL, and an unparsable text
                // clears the selection.
                if (int.TryParse(this.txtContaDin.Text, out cod_search))
                    this.selContaDin = ContaBancariaBLL.get(int.Parse(this.txtContaDin.Text));
                else
                    this.selContaDin = new ContaBancaria();
            }
            else
                this.selContaDin = new ContaBancaria();

            fillContaDin();
        }

        private void searchContaDin_Click(object sender, RoutedEventArgs e)
        {
            callContaDinSearch(this.txtContaDin.Text);
        }

        private void callContaDinSearch(string start_filtro)
        {
            // Account search dialog. Its selectedObject becomes the cash destination account.
            using (MibeVio.Financeiro.ContaBancariaUIs.ContaBancariaUISearch p = new Financeiro.ContaBancariaUIs.ContaBancariaUISearch(start_filtro))
            {
                p.ShowDialog();
                selContaDin = p.selectedObject;
                fillContaDin();
            }
        }

        private void fillContaDin()
        {
            this.txtContaDin.Text = selContaDin.Codigo.ToString();
            this.lblContaDin__Nome.Label = selContaDin.Nome;

            if (selContaDin.Codigo == 0)
                this.txtContaDin.Text = string.Empty;
        }

        /// <summary>
        /// Bank account box for cheques sent to a bank. Confirm settles each cheque against the
        /// movement for this account.
        /// </summary>
        private void txtContaChq_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callContaChqSearch(this.txtContaChq.Text);
        }

        private void txtContaChq_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(this.txtContaChq.Text))
            {
                int cod_search;

                // Same account lookup as for cash, writing selContaChq.
                if (int.TryParse(this.txtContaChq.Text, out cod_search))
                    this.selContaChq = ContaBancariaBLL.get(int.Parse(this.txtContaChq.Text));
                else
                    this.selContaChq = new ContaBancaria();
            }
            else
                this.selContaChq = new ContaBancaria();

            fillContaChq();
        }

        private void searchContaChq_Click(object sender, RoutedEventArgs e)
        {
            callContaChqSearch(this.txtContaChq.Text);
        }

        private void callContaChqSearch(string start_filtro)
        {
            using (MibeVio.Financeiro.ContaBancariaUIs.ContaBancariaUISearch p = new Financeiro.ContaBancariaUIs.ContaBancariaUISearch(start_filtro))
            {
                p.ShowDialog();
                selContaChq = p.selectedObject;
                fillContaChq();
            }
        }

        private void fillContaChq()
        {
            this.txtContaChq.Text = selContaChq.Codigo.ToString();
            this.lblContaChq__Nome.Label = selContaChq.Nome;

            if (selContaChq.Codigo == 0)
                this.txtContaChq.Text = string.Empty;
        }

        /// <summary>
        /// Bank account box for cards sent to a bank. It receives the net value computed by
        /// calcValorLiquidoRecebiveis.
        /// </summary>
        private void txtContaCt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callContaCtSearch(this.txtContaCt.Text);
        }

        private void txtContaCt_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(this.txtContaCt.Text))
            {
                int cod_search;

                // Same account lookup as for cash and cheques, writing selContaCt.
                if (int.TryParse(this.txtContaCt.Text, out cod_search))
                    this.selContaCt = ContaBancariaBLL.get(int.Parse(this.txtContaCt.Text));
                else
                    this.selContaCt = new ContaBancaria();
            }
            else
                this.selContaCt = new ContaBancaria();

            fillContaCt();
        }

        private void searchContaCt_Click(object sender, RoutedEventArgs e)
        {
            callContaCtSearch(this.txtContaCt.Text);
        }

        private void callContaCtSearch(string start_filtro)
        {
            using (MibeVio.Financeiro.ContaBancariaUIs.ContaBancariaUISearch p = new Financeiro.ContaBancariaUIs.ContaBancariaUISearch(start_filtro))
            {
                p.ShowDialog();
                selContaCt = p.selectedObject;
                fillContaCt();
            }
        }

        private void fillContaCt()
        {
            // Same fill pattern as every other lookup box: code, name, and a blank box for Codigo
            // 0.
            this.txtContaCt.Text = selContaCt.Codigo.ToString();
            this.lblContaCt__Nome.Label = selContaCt.Nome;

            if (selContaCt.Codigo == 0)
                this.txtContaCt.Text = string.Empty;
        }
    }
}
