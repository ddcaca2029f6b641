/*
 * A WPF payment window for a stock entry (Movimento) or its freight. It loads the entry's existing
 * financial lines for the chosen purpose into cash, credit, installment and bank-account fields.
 * It keeps the Recebido, Falta and Troco labels in step as values change. On confirm, those lines
 * are deleted and rebuilt from the fields, and only in the VENDA purpose is the entry then posted
 * through MovimentoBLL.efetivarEntrada. The label values computed by calculeRecebidos are read
 * back by validation, by the fill-remaining buttons and by confirm, so they must be refreshed
 * before they are trusted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Entity;
using Util.Extensions;
using MibeVio.Financeiro.CaixaUIs;
using BLL;
using MibeVio.Financeiro.ContaBancariaUIs;
using Util.Exceptions;
using MibeVio.Comercial;
using DevExpress.Xpf.Editors;
using System.Windows.Threading;
using DevExpress.Xpf.Core;

namespace MibeVio.Estoque.EntradaUIs
{
    /// <summary>
    /// Lógica interna para EntradaUI_Pagamento.xaml
    /// </summary>
    public partial class EntradaUI_Pagamento : ThemedWindow
    {
        /// <summary>
        /// Parameterless delegate used to queue TextEdit.SelectAll on the dispatcher from the focus
        /// class handler in the constructor.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// The entry being paid; its Financeiro list receives the rebuilt lines, and after a VENDA
        /// confirm it is replaced by a fresh copy loaded by Ide.
        /// </summary>
        public Movimento selObject = new Movimento();

        /// <summary>
        /// Freight chart-of-accounts code read from the entry configuration; stamped on every
        /// active FRETE line when a VENDA confirm posts the entry.
        /// </summary>
        int contaFrete = 0;

        /// <summary>
        /// Selected cash box; Codigo 0 means none, which validForm rejects.
        /// </summary>
        Caixa selCaixa = new Caixa();

        /// <summary>
        /// Installment (CONTA_PAGAR) lines, either cloned from saved lines in fillFormByFormas or
        /// generated by btnParcLancar_Click; summed into Recebido and appended to the entry on
        /// confirm.
        /// </summary>
        List<Movimento_Financeiro> selParcelas = new List<Movimento_Financeiro>();

        /// <summary>
        /// VENDA or FRETE; decides which total is paid, which saved lines are loaded and replaced,
        /// and whether confirm posts the entry.
        /// </summary>
        Movimento_Financeiro.FINALIDADE finalidade = Movimento_Financeiro.FINALIDADE.VENDA;
        /// <summary>
        /// Passed unchanged to MovimentoBLL.efetivarEntrada on confirm.
        /// </summary>
        private bool ignorarDescontoCusto = false;

        /// <summary>
        /// Passed unchanged to MovimentoBLL.efetivarEntrada on confirm.
        /// </summary>
        private bool adicionarDifalAntecipacaoIcmsCusto = false;

        /// <summary>
        /// Selected bank account; stays null until a saved bank line, a typed code or the search
        /// sets it, and fillContaCorrente and validContaCorrente read its Ide.
        /// </summary>
        ContaBancaria selConta_Corrente = null;
        /// <summary>
        /// Order matters: fields are stored before fillForm, which reads finalidade and selObject,
        /// and the confirm button is disabled afterwards for an entry already marked Efetivado.
        /// </summary>
        public EntradaUI_Pagamento(Movimento obj, Movimento_Financeiro.FINALIDADE finalidadeTela, bool ignorarDescontoCusto, bool adicionarDifalAntecipacaoIcmsCusto)
        {
            InitializeComponent();

            bStatus.Content = string.Empty;

            selObject = obj;
            this.ignorarDescontoCusto = ignorarDescontoCusto;
            this.adicionarDifalAntecipacaoIcmsCusto = adicionarDifalAntecipacaoIcmsCusto;
            finalidade = finalidadeTela;

            Entity.Configs.Entrada_Config c = new Entity.Configs.Entrada_Config();
            c = BLL.Configs.Entrada_ConfigBLL.get();
            contaFrete = c.PlanoContaFrete;

            txtDinheiro.Focus();
            txtDinheiro.SelectAll();

            PreviewKeyDown += new KeyEventHandler(HandleEsc);

            fillForm();

            if (selObject.Efetivado)
                btnConfirmar.IsEnabled = false;

            // RegisterClassHandler attaches to the TextEdit type, so every TextEdit in the
            // application selects its text on focus; BeginInvoke defers SelectAll until the focus
            // change has finished.
            EventManager.RegisterClassHandler(typeof(TextEdit), TextBox.GotFocusEvent, (RoutedEventHandler)((s, e) => ((TextEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((TextEdit)s).SelectAll))));
        }

        /// <summary>
        /// Escape hides the window instead of closing it, so the instance and its state remain; no
        /// lines are saved.
        /// </summary>
        void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                Hide();
        }

        /// <summary>
        /// Relies on lblFalta holding the last calculeRecebidos result; overpayment never fails
        /// here because calculeRecebidos moves any excess to lblTroco and sets lblFalta to zero,
        /// e.g. total 100 and cash 120 gives Falta 0,00 and Troco 20,00.
        /// </summary>
        void validForm()
        {
            if (selCaixa.Codigo == 0)
                throw new Util.Exceptions.ExceptionFP("Caixa é obrigatório");

            // The label was written with ToString("n"), so it is parsed back with the current
            // culture's separators.
            if (decimal.Parse(lblFalta.Label.ToString()) != 0)
                throw new Util.Exceptions.ExceptionFP("Falta receber " + lblFalta.Label.ToString());
        }

        /// <summary>
        /// Sequence: validate, check bank details, delete this purpose's saved lines, add one line
        /// per filled field plus the installments and the change, then post for VENDA. Any
        /// exception is shown in the status bar and the window stays open.
        /// </summary>
        void confirmForm()
        {
            try
            {
                bStatus.Content = string.Empty;
                validForm();

                // Bank details are checked only when a bank amount was typed, and before the
                // current lines are destroyed, so a failed confirm leaves them for the retry.
                if (App.getDecimalTextBox(this.txtContaValor.DisplayText) > 0)
                    validContaCorrente();

                // destruindo atuais
                BLL.Movimento_FinanceiroBLL.delAll(selObject.FinanceiroOnlyAtivosByFinalidade(finalidade));

                // pagamentos
                decimal valorDIN = App.getDecimalTextBox(this.txtDinheiro.DisplayText);
                // Cash is recorded as an already settled, single, one-off line due today.
                if (valorDIN > 0)
                {
                    Movimento_Financeiro obj = new Movimento_Financeiro();
                    obj.Movimento__Ide = selObject.Ide;
                    obj.Tipo = Movimento_Financeiro.TIPO.DINHEIRO.toStringDescription();
                    obj.Tipo_Recebimento = Movimento_Financeiro.TIPO.DINHEIRO.toStringDescription();
                    obj.Situacao = Financeiro_Conta.SITUACAO.LIQUIDADO.toStringDescription();
                    obj.Tipo_Parcelamento = Financeiro_Conta.TIPO_CONTA.AVULSO.toStringDescription();
                    obj.Linha = 1;
                    obj.Total_Linhas = 1;
                    obj.Vencimento = DateTime.Now.Date;
                    obj.Valor = valorDIN;
                    obj.Finalidade = finalidade.toInt();
                    selObject.Financeiro.Add(obj);
                }

                // Amount in txtCredito becomes a settled GERAR_CREDITO_CLIENTE line.
                decimal valorCNT = txtCredito.getDecimalValue();
                if (valorCNT.isGreaterThanZero())
                {
                    Movimento_Financeiro obj = new Movimento_Financeiro();
                    obj.Movimento__Ide = selObject.Ide;
                    obj.Tipo = Movimento_Financeiro.TIPO.GERAR_CREDITO_CLIENTE.toStringDescription();
                    obj.Tipo_Recebimento = Movimento_Financeiro.TIPO.GERAR_CREDITO_CLIENTE.toStringDescription();
                    obj.Situacao = Financeiro_Conta.SITUACAO.LIQUIDADO.toStringDescription();
                    obj.Linha = 1;
                    obj.Total_Linhas = 1;
                    obj.Vencimento = DateTime.Now.Date;
                    obj.Valor = valorCNT;
                    obj.Finalidade = finalidade.toInt();
                    selObject.Financeiro.Add(obj);
                }

                // Customer credit spent as payment becomes a settled CREDITO_CLIENTE line.
                decimal valorCNTPGT = txtCreditoPagamento.getDecimalValue();
                if (valorCNTPGT.isGreaterThanZero())
                {
                    Movimento_Financeiro obj = new Movimento_Financeiro();
                    obj.Movimento__Ide = selObject.Ide;
                    obj.Tipo = Movimento_Financeiro.TIPO.CREDITO_CLIENTE.toStringDescription();
                    obj.Tipo_Recebimento = Movimento_Financeiro.TIPO.CREDITO_CLIENTE.toStringDescription();
                    obj.Situacao = Financeiro_Conta.SITUACAO.LIQUIDADO.toStringDescription();
                    obj.Linha = 1;
                    obj.Total_Linhas = 1;
                    obj.Vencimento = DateTime.Now.Date;
                    obj.Valor = valorCNTPGT;
                    obj.Finalidade = finalidade.toInt();
                    selObject.Financeiro.Add(obj);
                }

                // Each active installment gets the number of active installments as its total,
                // e.g. three active lines each get Total_Linhas 3; the whole selParcelas list is
                // then appended.
                if (selParcelas.onlyAtivos().Count > 0)
                {
                    foreach (var iParc in selParcelas.onlyAtivos())
                        iParc.Total_Linhas = selParcelas.onlyAtivos().Count;

                    selObject.Financeiro.AddRange(selParcelas);
                }

                // troco
                decimal valorTroco = App.getDecimalTextBox(this.lblTroco.Label.ToString());
                // Change is the overpayment computed by calculeRecebidos, stored as a
                // TROCO_ENTRADA line so the recorded payments and change net to the total.
                if (valorTroco > 0)
                {
                    Movimento_Financeiro obj = new Movimento_Financeiro();
                    obj.Movimento__Ide = selObject.Ide;
                    obj.Tipo = Movimento_Financeiro.TIPO.TROCO_ENTRADA.toStringDescription();
                    obj.Linha = 1;
                    obj.Total_Linhas = 1;
                    obj.Vencimento = DateTime.Now.Date;
                    obj.Valor = valorTroco;
                    obj.Finalidade = finalidade.toInt();
                    selObject.Financeiro.Add(obj);
                }

                decimal valorBN = App.getDecimalTextBox(this.txtContaValor.DisplayText);
                // The bank line's due date is the date typed in txtContaData, not today, and it
                // carries the selected account and description.
                if (valorBN > 0)
                {
                    Movimento_Financeiro obj = new Movimento_Financeiro();
                    obj.Movimento__Ide = selObject.Ide;
                    obj.Tipo = Movimento_Financeiro.TIPO.CONTA_BANCARIA_ENTRADA.toStringDescription();
                    obj.Linha = 1;
                    obj.Total_Linhas = 1;
                    obj.Vencimento = App.getDateTimeEdit(this.txtContaData.DisplayText);
                    obj.Valor = valorBN;
                    obj.Conta_Corrente = selConta_Corrente;
                    obj.Finalidade = finalidade.toInt();
                    obj.Descricao = this.txtDescricaoContaBancaria.DisplayText;
                    selObject.Financeiro.Add(obj);
                }

                // finalizando
                if (finalidade.Equals(Movimento_Financeiro.FINALIDADE.VENDA))
                {
                    // Only the VENDA purpose posts the entry; in the FRETE purpose the rebuilt
                    // lines are only added to the public selObject.Financeiro before the window
                    // closes.
                    selObject.FinanceiroOnlyAtivosByFinalidade(Movimento_Financeiro.FINALIDADE.FRETE).ForEach(i => i.CodContaFrete = contaFrete);
                    selObject.Caixa = selCaixa;
                    // The entry is linked to the cash movement open now for its cash box, also when
                    // it kept one from an earlier posting, which may be closed by now.
                    selObject.Caixa_MovIde = BLL.Financeiro_Caixa_MovBLL.getIdeCaixa_MovAbertoByCaixa(selObject.Caixa.Codigo, selObject.Filial.Codigo);

                    // Both cost flags given to the constructor are forwarded here.
                    BLL.MovimentoBLL.efetivarEntrada(selObject, this.ignorarDescontoCusto, this.adicionarDifalAntecipacaoIcmsCusto);
                    // Reloading by Ide leaves the public selObject with the state stored by the
                    // post.
                    selObject = BLL.MovimentoBLL.get(selObject.Ide);
                }

                // Reached only when every step above succeeded.
                this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
                return;
            }
        }

        /// <summary>
        /// True when this window pays the freight rather than the entry total.
        /// </summary>
        bool isWindowForFrete()
        {
            return finalidade.Equals(Movimento_Financeiro.FINALIDADE.FRETE);
        }

        /// <summary>
        /// Priority: the entry's own cash box, then the user's default box, both locking the field;
        /// otherwise box code 1 is loaded and the field stays editable.
        /// </summary>
        void fillCaixasPadrao()
        {
            if (selObject.Caixa.Codigo > 0)
            {
                this.selCaixa = selObject.Caixa;
                this.fillCaixa();
                this.txtCaixa.IsEnabled = false;
            }
            else if (!Entity.Login.get.User.CaixaPadrao.Codigo.Equals(0))
            {
                this.selCaixa = Entity.Login.get.User.CaixaPadrao;
                this.fillCaixa();
                this.txtCaixa.IsEnabled = false;
            }
            else
            {
                this.selCaixa = BLL.CaixaBLL.get(1);
                this.fillCaixa();
            }
        }

        /// <summary>
        /// Resets the installment list and cash box before loading, so reopening the form does not
        /// duplicate installments already on screen.
        /// </summary>
        void fillForm()
        {
            // A DEV operation shows the credit-to-generate group; other operations show the
            // credit-payment group with the customer's available credit.
            if (selObject.Operacao.Tipo.Equals("DEV"))
            {
                lgpCreditoGerar.Visibility = System.Windows.Visibility.Visible;
                lgpCreditoPagamento.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                fillCreditoCliente();
            }

            // The freight tab is hidden in the freight window itself and when the entry has no
            // freight value.
            if (isWindowForFrete() || selObject.getValor_Frete.Equals(0))
                tabFrete.Visibility = System.Windows.Visibility.Collapsed;
            else
                tabFrete.Visibility = System.Windows.Visibility.Visible;

            selParcelas = new List<Movimento_Financeiro>();
            selCaixa = new Caixa();

            fillCaixasPadrao();

            if (isWindowForFrete())
                lblTotal_Final.Label = selObject.getValor_Frete.ToString("n");
            else
                lblTotal_Final.Label = selObject.Total_Final.ToString("n");

            decimal valorFrete = 0;

            // Saved lines of this window's purpose are mapped back to the fields; in the VENDA
            // window, FRETE lines are netted into the freight field instead.
            foreach (var i in selObject.FinanceiroOnlyAtivos)
            {
                // && binds tighter than ||, so this reads as (VENDA window and VENDA line) or
                // (FRETE window and FRETE line).
                if (!isWindowForFrete() && i.Finalidade.Equals(Movimento_Financeiro.FINALIDADE.VENDA.toInt()) ||
                    (isWindowForFrete() && i.Finalidade.Equals(Movimento_Financeiro.FINALIDADE.FRETE.toInt())))
                {
                    fillFormByFormas(i);
                }
                else if (!isWindowForFrete() && i.Finalidade.Equals(Movimento_Financeiro.FINALIDADE.FRETE.toInt()))
                {
                    // Change lines subtract, e.g. freight lines of 50 cash and 10 change give 40.
                    valorFrete += i.Valor * (i.Tipo.Equals(Movimento_Financeiro.TIPO.TROCO_ENTRADA.toStringDescription()) ? -1 : 1);
                }
            }

            // The netted freight counts as received in calculeRecebidos.
            this.txtFrete.EditValue = valorFrete;

            // Rebinding the grid also recalculates the totals from the loaded values.
            fillListParc();
        }

        /// <summary>
        /// Maps one saved line back to its field; amounts that go to a text field replace what is
        /// there, while credit amounts accumulate.
        /// </summary>
        void fillFormByFormas(Movimento_Financeiro obj)
        {
            if (obj.isDevolveDinheiro())
            {
                txtDinheiro.Text = obj.Valor.ToString("n");
            }
            else if (obj.isContaPagar())
            {
                // One-off payable lines are shown as cash; any other parcel type is cloned back
                // into the installment list.
                if (obj.Tipo_Parcelamento.Equals(((char)Financeiro_Conta.TIPO_CONTA.AVULSO).ToString()))
                    txtDinheiro.Text = obj.Valor.ToString("n");
                else
                    selParcelas.Add((Movimento_Financeiro)obj.Clone());
            }
            else if (obj.isCreditoCliente() || obj.isGerarCredito() || obj.isCreditoTroca() || obj.isCreditoDevolucao())
            {
                // All four credit kinds add into the same field, so several credit lines show as
                // their sum.
                this.txtCredito.EditValue = txtCredito.getDecimalValue() + obj.Valor;
            }
            else if (obj.isContaBancariaEntrada())
            {
                // Restores the account first so fillContaCorrente can show its code and name, then
                // value and date.
                selConta_Corrente = obj.Conta_Corrente;
                fillContaCorrente();
                this.txtContaValor.EditValue = obj.Valor;
                this.txtContaData.EditValue = obj.Vencimento;
            }
        }

        /// <summary>
        /// A box with Codigo 0 shows an empty code field but still writes its name to the label.
        /// </summary>
        void fillCaixa()
        {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            this.lblCaixa__Nome.Label = selCaixa.Nome;

            if (selCaixa.Codigo == 0)
                txtCaixa.Text = string.Empty;
        }

        /// <summary>
        /// The dialog result is not checked; whatever selectedObject holds after the dialog becomes
        /// the cash box, and Codigo 0 blanks the code field.
        /// </summary>
        void callSearchCaixa(string start_filtro)
        {
            using (var wFPUI_Search = new CaixaUI_Search(start_filtro))
            {
                var result = wFPUI_Search.ShowDialog();

                this.selCaixa = (Caixa)wFPUI_Search.selectedObject;

                txtCaixa.Text = selCaixa.Codigo.ToString();
                this.lblCaixa__Nome.Label = selCaixa.Nome;

                if (wFPUI_Search.selectedObject.Codigo == 0)
                    txtCaixa.Text = string.Empty;
            }
        }

        /// <summary>
        /// Down arrow opens the search using the typed text as the starting filter.
        /// </summary>
        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCaixa(txtCaixa.Text);
            }
        }

        /// <summary>
        /// A numeric code loads the box by code and blanks the field if none matches; non-numeric
        /// or empty text resets to an empty Caixa, which confirm rejects.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtCaixa.Text))
            {
                int i = 0;
                if (int.TryParse(txtCaixa.Text, out i))
                {
                    selCaixa = BLL.CaixaBLL.get(int.Parse(txtCaixa.Text));
                    this.lblCaixa__Nome.Label = selCaixa.Nome;
                    if (selCaixa.Codigo == 0)
                        txtCaixa.Text = string.Empty;
                }
                else
                {
                    selCaixa = new Caixa();
                    this.lblCaixa__Nome.Label = string.Empty;
                    txtCaixa.Text = string.Empty;
                }
            }
            else
            {
                selCaixa = new Caixa();
                this.lblCaixa__Nome.Label = string.Empty;
                txtCaixa.Text = string.Empty;
            }
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixa(txtCaixa.Text);
        }

        /// <summary>
        /// Received is the sum of cash, both credits, installments, bank and netted freight; the
        /// difference to the total goes to Falta when zero or positive, otherwise its absolute
        /// value goes to Troco. Example: total 500, cash 300, credit 100, installments 150 gives
        /// received 550, Falta 0,00, Troco 50,00.
        /// </summary>
        void calculeRecebidos()
        {
            decimal valorTotal = isWindowForFrete() ? selObject.getValor_Frete : selObject.Total_Final;
            decimal valorDinheiro = txtDinheiro.getDecimalValue();
            decimal base_cliente = txtCredito.getDecimalValue() + txtCreditoPagamento.getDecimalValue();
            decimal valorContaBancaria = txtContaValor.getDecimalValue();
            decimal valorFrete = txtFrete.getDecimalValue();

            decimal valorParcelas = selParcelas.onlyAtivos().Sum(i => i.Valor);

            decimal recebido = 0;
            recebido += valorDinheiro;
            recebido += base_cliente;
            recebido += valorParcelas;
            recebido += valorContaBancaria;
            recebido += valorFrete;

            lblRecebido.Label = recebido.ToString("n");

            decimal falta = (valorTotal - recebido);

            if (falta >= 0)
            {
                lblFalta.Label = falta.ToString("n");
                // The zero literal is written with a comma separator, while computed values follow
                // the current culture's "n" format.
                lblTroco.Label = "0,00";
            }
            else
            {
                lblTroco.Label = (falta * (-1)).ToString("n");
                lblFalta.Label = "0,00";
            }
        }

        /// <summary>
        /// Recalculates first so Falta is current, adds it to the cash already typed, then
        /// recalculates; e.g. cash 200 and Falta 50 become cash 250.
        /// </summary>
        private void compDinheiro_Click(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();

            var falta = decimal.Parse(lblFalta.Label.ToString());
            var atual = App.getDecimalTextBox(txtDinheiro.DisplayText);
            var final = atual + falta;

            txtDinheiro.Text = final.ToString("n");

            calculeRecebidos();
        }

        private void txtDinheiro_LostFocus(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();
        }

        private void txtDinheiro_KeyUp(object sender, KeyEventArgs e)
        {
            calculeRecebidos();
        }

        /// <summary>
        /// Uses Falta as last calculated, without recalculating, and only fills the value field; no
        /// installment exists until Lançar is pressed.
        /// </summary>
        private void compParc_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            var falta = decimal.Parse(lblFalta.Label.ToString());
            var atual = App.getDecimalTextBox(txtParc_Valor.DisplayText);
            var final = atual + falta;

            txtParc_Valor.Text = final.ToString("n");
        }

        /// <summary>
        /// A 1900-01-01 result is treated as no due date entered; today's date is accepted, earlier
        /// ones are rejected.
        /// </summary>
        void validParc()
        {
            if (App.getDecimalTextBox(txtParc_Valor.DisplayText) == 0)
                throw new Util.Exceptions.ExceptionFP("Valor deve ser maior que zero");

            if (App.getDateTimeEdit(this.txtParc_Vencimento.DisplayText) == new DateTime(1900, 1, 1))
                throw new Util.Exceptions.ExceptionFP("Vencimento é obrigatório");

            if (App.getDateTimeEdit(this.txtParc_Vencimento.DisplayText) < DateTime.Now.Date)
                throw new Util.Exceptions.ExceptionFP("Vencimento é anterior a data atual");
        }

        /// <summary>
        /// Splits the typed value into qtde installments rounded to cents, with the rounding
        /// remainder on the first: 100 in 3 gives 33.34, 33.33, 33.33. Validation failures show in
        /// the status bar; other errors, such as non-numeric quantity or interval text, go to a
        /// message box.
        /// </summary>
        private void btnParcLancar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validParc();

                // Empty quantity means one installment of the full value.
                int qtde = string.IsNullOrEmpty(txtParc_Qtde.Text) ? 1 : int.Parse(txtParc_Qtde.Text);
                decimal valorTotal = App.getDecimalTextBox(txtParc_Valor.DisplayText);

                decimal parcela = 0;
                decimal primeira = valorTotal;

                if (qtde > 1)
                {
                    parcela = decimal.Round(valorTotal / qtde, 2, MidpointRounding.AwayFromZero);

                    primeira = parcela;

                    decimal sumParc = parcela * qtde;

                    decimal restoFinal = valorTotal - sumParc;

                    if (restoFinal != 0)
                        primeira = decimal.Round(primeira + restoFinal, 2, MidpointRounding.AwayFromZero);
                }

                // Empty interval means a step of 1; cbParc_Intervalo "M" steps in months, any
                // other value in days.
                int interval = string.IsNullOrEmpty(txtParc_Intervalo.Text) ? 1 : int.Parse(txtParc_Intervalo.Text);
                string intervalo = cbParc_Intervalo.getStringValue();

                // New lines continue numbering after the active installments already listed, e.g.
                // 2 existing plus 3 new gives Linha 3, 4 and 5.
                short contParcelas = short.Parse(selParcelas.onlyAtivos().Count.ToString());
                for (int i = 1; i <= qtde; i++)
                {
                    var parc = new Movimento_Financeiro();
                    parc.Movimento__Ide = selObject.Ide;
                    parc.Tipo = Movimento_Financeiro.TIPO.CONTA_PAGAR.toStringDescription();
                    parc.Linha = int.Parse(short.Parse((contParcelas + i).ToString()).ToString());
                    parc.Tipo_Parcelamento = 'O'.ToString();
                    parc.Finalidade = finalidade.toInt();
                    parc.Descricao = this.txtDescricaoParcelamento.DisplayText;
                    parc.DataCompetencia = this.txtParcCompetencia.getDateTimeValue();

                    if (i == 1)
                    {
                        parc.Valor = primeira;
                        parc.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText);
                    }
                    else
                    {
                        parc.Valor = parcela;

                        // Installment i falls (i-1)*interval units after the first due date, e.g.
                        // 10 Jan with monthly step 1 gives 10 Jan, 10 Feb, 10 Mar.
                        var sumDate = (i - 1) * interval;

                        if (intervalo.Equals("M"))
                            parc.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText).AddMonths(sumDate);
                        else
                            parc.Vencimento = App.getDateTimeEdit(txtParc_Vencimento.DisplayText).AddDays(sumDate);
                    }

                    selParcelas.Add(parc);
                }

                fillListParc();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ((Exception)ex).getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Binds the grid to the active installments and recalculates, so Recebido and Falta always
        /// follow the list.
        /// </summary>
        void fillListParc()
        {
            gridControl_Parc.DataContext = selParcelas.onlyAtivos();
            gridControl_Parc.RefreshData();

            calculeRecebidos();
        }

        /// <summary>
        /// The popup supplies the Linha to remove, and delByLinha acts on the active installments;
        /// the grid and totals are refreshed only when the popup returns true.
        /// </summary>
        private void btnParcRemove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                using (Popup_Remove pop = new Popup_Remove())
                {
                    if (pop.ShowDialog().Value)
                    {
                        BLL.Movimento_FinanceiroBLL.delByLinha(selParcelas.onlyAtivos(), pop.Linha);
                        fillListParc();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
                return;
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            confirmForm();
        }

        /// <summary>
        /// Closes without touching the saved lines; only confirmForm rebuilds them.
        /// </summary>
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Same recalculate, add Falta, recalculate pattern as the cash button, written as a
        /// numeric EditValue.
        /// </summary>
        private void compCredito_Click(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();

            var falta = decimal.Parse(lblFalta.Label.ToString());
            var atual = App.getDecimalTextBox(txtCredito.DisplayText);
            var final = atual + falta;

            txtCredito.EditValue = final;

            calculeRecebidos();
        }

        private void txtCredito_LostFocus(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();
        }

        private void txtCredito_KeyUp(object sender, KeyEventArgs e)
        {
            calculeRecebidos();
        }

        /// <summary>
        /// As with the cash box, the selection is taken from selectedObject whatever the dialog
        /// result.
        /// </summary>
        void callSearchContaCorrente(string start_filtro)
        {
            using (ContaBancariaUISearch wFPUI_Search = new ContaBancariaUISearch(start_filtro))
            {
                var result = wFPUI_Search.ShowDialog();

                this.selConta_Corrente = (ContaBancaria)wFPUI_Search.selectedObject;

                fillContaCorrente();
            }
        }

        private void txtContaCorrente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (e.Key == Key.Down)
            {
                callSearchContaCorrente(txtContaCorrente.Text);
            }
        }

        /// <summary>
        /// An account whose Ide is Guid.Empty counts as none and shows a blank code, but its name
        /// is still written to the label.
        /// </summary>
        void fillContaCorrente()
        {
            if (selConta_Corrente.Ide.Equals(Guid.Empty))
                txtContaCorrente.Text = string.Empty;
            else
                txtContaCorrente.Text = selConta_Corrente.Codigo.ToString();
            this.lblContaCorrente__Nome.Label = selConta_Corrente.Nome;
        }

        /// <summary>
        /// A numeric code loads the account by code; other or empty text resets to a new
        /// ContaBancaria, which validContaCorrente rejects.
        /// </summary>
        private void txtContaCorrente_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(txtContaCorrente.Text))
            {
                int i = 0;
                if (int.TryParse(txtContaCorrente.Text, out i))
                    selConta_Corrente = BLL.ContaBancariaBLL.get(int.Parse(txtContaCorrente.Text));
                else
                    selConta_Corrente = new ContaBancaria();
            }
            else
                selConta_Corrente = new ContaBancaria();

            fillContaCorrente();
        }

        private void searchContaCorrente_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            callSearchContaCorrente(txtContaCorrente.Text);
        }

        /// <summary>
        /// Uses Falta as last calculated, without recalculating first, and fills only the bank
        /// value field.
        /// </summary>
        private void compContaValor_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty; bStatus.Content = string.Empty;
            var falta = decimal.Parse(lblFalta.Label.ToString());
            var atual = App.getDecimalTextBox(txtContaValor.DisplayText);
            var final = atual + falta;

            txtContaValor.Text = final.ToString("n");
        }

        /// <summary>
        /// Called from confirmForm only when a bank value was typed; requires an account, a
        /// non-zero value and a date other than 1900-01-01.
        /// </summary>
        void validContaCorrente()
        {
            if (selConta_Corrente.Ide.Equals(Guid.Empty))
                throw new Util.Exceptions.ExceptionFP("Informe a conta bancária");

            if (App.getDecimalTextBox(txtContaValor.DisplayText) == 0)
                throw new Util.Exceptions.ExceptionFP("Valor de conta bancária deve ser maior que zero");

            if (App.getDateTimeEdit(this.txtContaData.DisplayText) == new DateTime(1900, 1, 1))
                throw new Util.Exceptions.ExceptionFP("Informe uma data para o lançamento bancario");
        }

        private void txtContaValor_LostFocus(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();
        }

        private void txtContaValor_KeyUp(object sender, KeyEventArgs e)
        {
            calculeRecebidos();
        }

        /// <summary>
        /// ContextIdle priority defers the focus move until the tab has finished its own focus
        /// handling, so the account field keeps focus.
        /// </summary>
        private void tabMovConta_GotFocus(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new System.Action(() =>
            {
                txtContaCorrente.Focus();
            }));
        }

        private void txtCreditoPagamento_LostFocus(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();
        }

        /// <summary>
        /// Same fill-remaining pattern for the credit-payment field, using the extension helpers to
        /// read the label and field.
        /// </summary>
        private void compCreditoPagamento_Click(object sender, RoutedEventArgs e)
        {
            calculeRecebidos();

            var falta = lblFalta.Label.toDecimal();
            var atual = txtCreditoPagamento.getDecimalValue();

            this.txtCreditoPagamento.EditValue = atual + falta;

            calculeRecebidos();
        }

        /// <summary>
        /// Shows the credit-payment group and loads the customer's available credit from the server
        /// for Cli_For.
        /// </summary>
        void fillCreditoCliente()
        {
            lgpCreditoGerar.Visibility = System.Windows.Visibility.Collapsed;
            lgpCreditoPagamento.Visibility = System.Windows.Visibility.Visible;

            this.txtCreditoDisponivel.EditValue = Financeiro_ContaBLL.getTotalCreditoServer(selObject.Cli_For, true);
        }
    }
}
