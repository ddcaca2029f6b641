/*
 * Edits one bank account record and its list of wallet entries (carteiras) in a single window.
 * Typing an account code and leaving the field loads that account from ContaBancariaBLL into the
 * form. Bank and branch (filial) are chosen by typing a code, which is resolved when the field
 * loses focus, or through a search dialog, and the bank choice also limits which CNAB layouts the
 * wallet panel offers. Wallet entries are added, edited or flagged deleted only in the in-memory
 * selCarteiras list until saveForm reloads the account, copies the form and that list onto it and
 * passes it to ContaBancariaBLL.saveOrDelete. Closing the window asks the parent view to refresh
 * its data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Core;
using Entity.Cnab;
using MibeVio.Financeiro.RecebiveisUIs.BancoUIs;
using Util.Exceptions;
using BLL;
using DAL;
using Entity;
using MibeVio.Configuracoes;
using Util.Enumerators;
using Util.Extensions;

namespace MibeVio.Financeiro.ContaBancariaUIs {
    public partial class ContaBancariaUI : ThemedWindow {
        /// <summary>
        /// Parent list view; it can be null, so win_Closed checks it before asking it to refresh.
        /// </summary>
        ContaBancariaView formPai;
        /// <summary>
        /// Account being edited. It starts blank for a new record, and saveForm replaces it with
        /// the stored record for the typed code before copying the form onto it.
        /// </summary>
        Entity.ContaBancaria selObject = new Entity.ContaBancaria();
        /// <summary>
        /// Working list of wallet entries, including ones flagged deleted; the grid only ever
        /// receives a filtered copy of it.
        /// </summary>
        List<Entity.ContaBancariaCarteira> selCarteiras = new List<ContaBancariaCarteira>();

        /// <summary>
        /// Ide of the wallet entry loaded into the wallet panel. Guid.Empty means the panel is
        /// building a new entry, which callConfirmaCarteira relies on to choose between adding and
        /// updating.
        /// </summary>
        Guid carteiraSelecionada;

        /// <summary>
        /// Opens the window for a new account with an empty form.
        /// </summary>
        public ContaBancariaUI(ContaBancariaView pai) {
            initializeWindow(); formPai = pai;
        }

        /// <summary>
        /// Opens the window for an existing account; initializeWindow clears the form first, then
        /// fillForm loads the given account over it.
        /// </summary>
        public ContaBancariaUI(Entity.ContaBancaria conta, ContaBancariaView pai) {
            initializeWindow(); selObject = conta; formPai = pai;

            fillForm(selObject);
        }

        /// <summary>
        /// InitializeComponent has to run before clearForm, because clearForm writes to the
        /// controls it creates.
        /// </summary>
        private void initializeWindow() {
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();

            // The permission check uses the include action even when an existing account is being
            // edited.
            CommonBLL.valPermissao(Tela.ContaBancaria, Tipo.incluir);
            LogBLL.save(Tipo.incluir, Tela.ContaBancaria.logAcessou(), Tela.ContaBancaria);

            clearForm();
        }

        public void Dispose() {

        }

        /// <summary>
        /// Leaving the code field reloads the form from the stored record; fillForm ignores records
        /// whose code is not positive, so an unknown code leaves the typed values alone.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e) => fillForm();

        /// <summary>
        /// The code field is disabled while an existing account is loaded, so a new code is only
        /// generated for a new record.
        /// </summary>
        private void newCodigo_Click(object sender, RoutedEventArgs e) {
            if (txtCodigo.IsEnabled) {
                txtCodigo.EditValue = ContaBancariaBLL.nextCodigo();
                txtNome.Focus();
            }
        }

        private void biSalvar_ItemClick(object sender, RoutedEventArgs e) => saveForm(true);

        private void biSalvarContinue_ItemClick(object sender, RoutedEventArgs e) => saveForm(false);

        private void biNovo_ItemClick(object sender, RoutedEventArgs e) => clearForm();

        /// <summary>
        /// F2 saves and closes, F3 saves and keeps the window open, F5 clears the form.
        /// </summary>
        private void ThemedWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key.Equals(Key.F2)) saveForm(true);
            else if (e.Key.Equals(Key.F3)) saveForm(false);
            else if (e.Key.Equals(Key.F5)) clearForm();
        }

        private void win_Closed(object sender, EventArgs e) {
            if (formPai != null) formPai.updateLinq();
        }

        #region Banco

        /// <summary>
        /// The Down arrow opens the bank search dialog, seeded with the text already typed.
        /// </summary>
        private void txtBanco_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) callSearchBanco(txtBanco_Codigo.DisplayText);
        }

        private void txtBanco_LostFocus(object sender, RoutedEventArgs e) {
            // Lookup errors are shown in the status bar instead of leaving the event handler.
            try { fillBanco(false); } catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void searchBanco_Click(object sender, RoutedEventArgs e) {
            bStatus.Content = string.Empty; callSearchBanco(txtBanco_Codigo.DisplayText);
        }

        /// <summary>
        /// With search set to true, selObject.Banco was already assigned by the search dialog;
        /// otherwise the bank is looked up from the typed code.
        /// </summary>
        private void fillBanco(bool search) {
            if (!search) selObject.Banco = BancoBLL.get(txtBanco_Codigo.getIntValue());

            // emptyIfZero lets a zero code show as a blank field instead of 0.
            txtBanco_Codigo.EditValue = selObject.Banco.Codigo.emptyIfZero();
            lblBanco__Nome.Label = selObject.Banco.Nome;

            // Narrows the layout combo to the bank. If the code is not in the CNAB 240 list, the
            // option with value '1' is hidden; otherwise, if it is not in the CNAB 400 list, value
            // '2' is hidden; a bank in both lists only has an empty value excluded.
            if (!CnabRemessa.bancosCnab240().Contains(selObject.Banco.Codigo))
                cbLayoutCnab.FilterCriteria = CriteriaOperator.Parse($@"Not(Value='1')");
            else if (!CnabRemessa.bancosCnab400().Contains(selObject.Banco.Codigo))
                cbLayoutCnab.FilterCriteria = CriteriaOperator.Parse($@"Not(Value='2')");
            else
                cbLayoutCnab.FilterCriteria = CriteriaOperator.Parse($@"Not(Value='')");
        }

        /// <summary>
        /// The dialog is disposed when the using block ends. Its selectedObject is taken as it
        /// stands after the dialog closes, whatever way it was closed.
        /// </summary>
        private void callSearchBanco(string start_filtro) {
            using (BancoUI_Search win = new BancoUI_Search(start_filtro)) {
                win.ShowDialog();
                selObject.Banco = win.selectedObject;
                fillBanco(true);
            }
        }

        #endregion

        #region Filial

        /// <summary>
        /// Same flow as callSearchBanco, but for the branch, using the dialog's filialSelected.
        /// </summary>
        private void callFilialSearch(string start_filtro) {
            using (FilialUI_Search win = new FilialUI_Search(start_filtro)) {
                win.ShowDialog();
                selObject.Filial = win.filialSelected;
                fillFilial(true);
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Down)) callFilialSearch(txtFilial_Codigo.DisplayText);
        }

        private void txtFilial_LostFocus(object sender, RoutedEventArgs e) {
            try { fillFilial(false); } catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e) => callFilialSearch(txtFilial_Codigo.DisplayText);

        /// <summary>
        /// With search set to false, the branch is looked up from the typed code, and both the code
        /// field and the name label are refreshed.
        /// </summary>
        private void fillFilial(bool search) {
            if (!search) selObject.Filial = FilialBLL.get(txtFilial_Codigo.getIntValue());

            txtFilial_Codigo.EditValue = selObject.Filial.Codigo.emptyIfZero();
            lblFilial__Nome.Label = selObject.Filial.Nome;
        }

        #endregion

        #region Grava / Preenche / Limpa Form

        /// <summary>
        /// The close flag is true for Salvar and F2 and false for the continue variants. Any
        /// exception, from a lookup or from the save, ends up as a status bar message and the
        /// window stays open.
        /// </summary>
        private void saveForm(bool close) {

            try {
                // Reloading the stored record keeps the values of properties this form does not
                // edit; all the edited ones are overwritten below.
                selObject = ContaBancariaBLL.get(txtCodigo.getIntValue());

                // Every save forces the status to active, whatever the stored record held.
                selObject.Status = Util.Enumerators.Registro.Status.ativo.toInt();

                selObject.Codigo = txtCodigo.getIntValue();
                selObject.Nome = txtNome.DisplayText;

                selObject.Filial__Codigo = txtFilial_Codigo.getIntValue();
                selObject.Banco__Codigo = txtBanco_Codigo.getIntValue();
                selObject.BancoDigito = txtBanco_Digito.DisplayText;
                selObject.Agencia = txtAgencia.DisplayText;
                selObject.AgenciaDigito = txtAgencia_Digito.DisplayText;
                selObject.Conta = txtConta.DisplayText;
                selObject.ContaDigito = txtConta_Digito.DisplayText;
                selObject.Inativo = chkInativo.IsChecked.Value;

                // The list handed over still holds entries flagged deleted by delCarteira,
                // together with the new and edited ones.
                selObject.Carteiras = selCarteiras;

                // Monta valores para salva informações
                fillBanco(false); fillFilial(false);

                // The fillBanco(false) and fillFilial(false) calls just before this fetch the
                // Banco and Filial objects again from the typed codes and refresh the labels. If
                // either lookup throws, the save is skipped.
                ContaBancariaBLL.saveOrDelete(selObject);
                // Only the close variant shuts the window; the other one shows the Gravado message
                // and keeps the form filled.
                bStatus.Content = "Gravado."; if (close) Close();
            } catch (Exception ex) {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Only a record with a positive code fills the form, so a blank record returned for an
        /// unknown code changes nothing.
        /// </summary>
        private void fillForm(ContaBancaria conta) {
            if (conta.Codigo > 0) {
                txtCodigo.EditValue = conta.Codigo.ToString();
                txtNome.EditValue = conta.Nome;
                txtFilial_Codigo.EditValue = conta.Filial__Codigo.ToString();
                txtBanco_Codigo.EditValue = conta.Banco.Codigo.ToString();
                txtBanco_Digito.EditValue = conta.BancoDigito;
                txtAgencia.EditValue = conta.Agencia;
                txtAgencia_Digito.EditValue = conta.AgenciaDigito;
                txtConta.EditValue = conta.Conta;
                txtConta_Digito.EditValue = conta.ContaDigito;
                chkInativo.EditValue = conta.Inativo;

                // Locks the key of an existing account; clearForm unlocks it again.
                txtCodigo.IsEnabled = false;

                // The bank and branch lookups run after the codes are in the fields, because both
                // read their codes from the text boxes.
                fillBanco(false);
                fillFilial(false);

                // selCarteiras now refers to the account's own list, so wallet edits change the
                // loaded entity's entries directly.
                selCarteiras = conta.Carteiras;
                // The grid gets a new filtered list; the entries in it are the same objects as in
                // selCarteiras.
                gridCarteiras.ItemsSource = selCarteiras.Where(i => i.Status.isNotApagado()).ToList();
                gridCarteiras.RefreshData();

                bStatus.Content = string.Empty;
            }
        }

        /// <summary>
        /// Loads the account whose code is typed and passes it to fillForm, which decides whether
        /// to apply it.
        /// </summary>
        private void fillForm() {
            var conta = ContaBancariaBLL.get(txtCodigo.getIntValue()); fillForm(conta);
        }

        private void clearForm() {
            txtCodigo.EditValue = string.Empty;
            txtNome.EditValue = string.Empty;
            txtFilial_Codigo.EditValue = string.Empty;
            lblFilial__Nome.Label = string.Empty;
            txtBanco_Codigo.EditValue = string.Empty;
            lblBanco__Nome.Label = string.Empty;
            txtBanco_Digito.EditValue = string.Empty;
            txtAgencia.EditValue = string.Empty;
            txtAgencia_Digito.EditValue = string.Empty;
            txtConta.EditValue = string.Empty;
            txtConta_Digito.EditValue = string.Empty;
            chkInativo.IsChecked = false;

            txtCodigo.IsEnabled = true;

            bStatus.Content = string.Empty;

            // A fresh list, so wallet entries of a previously loaded account are no longer
            // touched.
            selCarteiras = new List<ContaBancariaCarteira>();
            carteiraSelecionada = Guid.Empty;

            clearCarteira();
            gridCarteiras.ItemsSource = selCarteiras.Where(i => i.Status.isNotApagado()).ToList();
            gridCarteiras.RefreshData();

            txtCodigo.Focus();
        }

        #endregion

        #region Carteiras

        /// <summary>
        /// Delete flags the selected entry as deleted. Escape drops the entry being edited only
        /// when one is loaded, so the wallet panel returns to new-entry mode.
        /// </summary>
        private void gridCarteiras_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key.Equals(Key.Delete)) delCarteira();
            else if (e.Key.Equals(Key.Escape)) {
                if (carteiraSelecionada.isNotEmpty()) {
                    carteiraSelecionada = Guid.Empty;
                    clearCarteira();
                }
            }
        }

        private void gridCarteiras_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // Nothing happens when no row is selected.
            if (tableCarteiras.Grid.GetSelectedRowHandles().Length == 0) return;
            // Reads the Ide column's display text of the first selected row handle; for example,
            // handle 0 gives that row's Guid text, which is then parsed.
            string id = gridCarteiras.GetCellDisplayText(int.Parse(tableCarteiras.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableCarteiras.Grid.Columns["Ide"]).ToString();
            carteiraSelecionada = Guid.Parse(id);
            editCarteira(carteiraSelecionada);
        }

        private void btnCarteiraOK_Click(object sender, RoutedEventArgs e) => callConfirmaCarteira();

        /// <summary>
        /// Validates first, so an invalid panel adds or changes nothing.
        /// </summary>
        private void callConfirmaCarteira() {
            try {
                validCarteira();

                // In new-entry mode carteiraSelecionada is Guid.Empty, which no stored entry has,
                // because each new one gets Guid.NewGuid; so the add branch runs.
                if (!selCarteiras.Any(x => x.Ide.Equals(carteiraSelecionada))) {
                    selCarteiras.Add(new ContaBancariaCarteira {
                        Ide = Guid.NewGuid(),
                        Codigo = txtCodigoCarteira.getIntValue(),
                        LayoutCnab = cbLayoutCnab.getIntValue(),
                        Inativo = chkInativoCarteira.IsChecked.Value,
                        Carteira = txtCarteira.DisplayText,
                        CarteiraVariacao = txtCarteira_Variacao.DisplayText,
                        CarteiraRemessa = txtCarteira_Remessa.DisplayText,
                        Convenio = txtConvenio.DisplayText,
                        ConvenioDigito = txtConvenio_Digito.DisplayText,
                        CodTransmissao = txtCod_Transmissao.DisplayText,
                        Cedente = txtCedente.DisplayText,
                        UltimaRemessa = txtUltima_Remessa.getIntValue(),
                        CCM = txtCCM.DisplayText,
                        NossoNumero = txtNosso_Numero.DisplayText,
                        MensagemBoleto1 = txtMensagem_Boleto1.DisplayText,
                        MensagemBoleto2 = txtMensagem_Boleto2.DisplayText,
                        MensagemBoleto3 = txtMensagem_Boleto3.DisplayText
                    });
                } else {
                    var carteira = selCarteiras.FirstOrDefault(x => x.Ide.Equals(carteiraSelecionada));
                    if (carteira != null) {
                        carteira.LayoutCnab = cbLayoutCnab.getIntValue();
                        carteira.Inativo = chkInativoCarteira.IsChecked.Value;
                        carteira.Carteira = txtCarteira.DisplayText;
                        carteira.CarteiraVariacao = txtCarteira_Variacao.DisplayText;
                        carteira.CarteiraRemessa = txtCarteira_Remessa.DisplayText;
                        carteira.Convenio = txtConvenio.DisplayText;
                        carteira.ConvenioDigito = txtConvenio_Digito.DisplayText;
                        carteira.CodTransmissao = txtCod_Transmissao.DisplayText;
                        carteira.Cedente = txtCedente.DisplayText;
                        carteira.UltimaRemessa = txtUltima_Remessa.getIntValue();
                        carteira.CCM = txtCCM.DisplayText;
                        carteira.NossoNumero = txtNosso_Numero.DisplayText;
                        carteira.MensagemBoleto1 = txtMensagem_Boleto1.DisplayText;
                        carteira.MensagemBoleto2 = txtMensagem_Boleto2.DisplayText;
                        carteira.MensagemBoleto3 = txtMensagem_Boleto3.DisplayText;
                    }
                }

                // The grid is rebuilt from the list so added or changed entries show up, and the
                // panel goes back to new-entry mode.
                gridCarteiras.ItemsSource = selCarteiras.Where(i => i.Status.isNotApagado()).ToList();
                gridCarteiras.RefreshData();

                carteiraSelecionada = Guid.Empty;
                clearCarteira();
            } catch (Exception ex) {
                // On a validation error the message is shown and focus moves to the wallet field.
                bStatus.Content = ex.getExceptionMessage();
                txtCarteira.Focus();
            }
        }

        private void validCarteira() {
            if (txtCarteira.DisplayText.isEmpty()) throw new ExceptionFP("A carteira é obrigatória.");
            // Layout Sem stands for no layout chosen, which is also what clearCarteira selects.
            if (cbLayoutCnab.getIntValue().Equals(ContaBancariaCarteira.Layout.Sem.toInt())) throw new ExceptionFP("O tipo do arqivo cnab é obrigatório.");
        }

        /// <summary>
        /// Resets every wallet field and the layout to Sem, clears the status bar and puts focus on
        /// the wallet code.
        /// </summary>
        private void clearCarteira() {
            txtCodigoCarteira.EditValue = string.Empty;
            cbLayoutCnab.selectIndexFromIntValue(ContaBancariaCarteira.Layout.Sem.toInt());
            chkInativoCarteira.IsChecked = false;
            txtCarteira.EditValue = string.Empty;
            txtCarteira_Variacao.EditValue = string.Empty;
            txtCarteira_Remessa.EditValue = string.Empty;
            txtConvenio.EditValue = string.Empty;
            txtConvenio_Digito.EditValue = string.Empty;
            txtCod_Transmissao.EditValue = string.Empty;
            txtCedente.EditValue = string.Empty;
            txtUltima_Remessa.EditValue = string.Empty;
            txtCCM.EditValue = string.Empty;
            txtNosso_Numero.EditValue = string.Empty;
            txtMensagem_Boleto1.EditValue = string.Empty;
            txtMensagem_Boleto2.EditValue = string.Empty;
            txtMensagem_Boleto3.EditValue = string.Empty;

            bStatus.Content = string.Empty;

            txtCodigoCarteira.Focus();
        }

        /// <summary>
        /// Flags an entry as deleted instead of removing it from selCarteiras, then rebuilds the
        /// grid through the isNotApagado filter.
        /// </summary>
        private void delCarteira() {
            try {
                // A new instance stands in when no entry matches, so the check below, not a null
                // test, decides whether anything is flagged.
                var carteira = selCarteiras.FirstOrDefault(x => x.Ide.Equals(gridCarteiras.getIdeFromSelectedItemAndValidateRow("Ide"))) ?? new ContaBancariaCarteira();

                if (carteira.Ide.isNotEmpty()) {
                    carteira.Status = Util.Enumerators.Registro.Status.automaticoDelete.toInt();

                    gridCarteiras.ItemsSource = selCarteiras.Where(i => i.Status.isNotApagado()).ToList();
                    gridCarteiras.RefreshData();
                }
            } catch (Exception ex) {
                // This handler shows ex.Message, while the others use getExceptionMessage.
                bStatus.Content = ex.Message;
            }
        }

        /// <summary>
        /// Copies the entry's values into the wallet panel; an Ide that is not in the list leaves
        /// the panel unchanged.
        /// </summary>
        private void editCarteira(Guid ide) {
            var carteira = selCarteiras.FirstOrDefault(x => x.Ide.Equals(ide));
            if (carteira != null) {
                txtCodigoCarteira.EditValue = carteira.Codigo.ToString();
                cbLayoutCnab.selectIndexFromIntValue(carteira.LayoutCnab);
                chkInativoCarteira.IsChecked = carteira.Inativo;
                txtCarteira.EditValue = carteira.Carteira;
                txtCarteira_Variacao.EditValue = carteira.CarteiraVariacao;
                txtCarteira_Remessa.EditValue = carteira.CarteiraRemessa;
                txtConvenio.EditValue = carteira.Convenio;
                txtConvenio_Digito.EditValue = carteira.ConvenioDigito;
                txtCod_Transmissao.EditValue = carteira.CodTransmissao;
                txtCedente.EditValue = carteira.Cedente;
                txtUltima_Remessa.EditValue = carteira.UltimaRemessa;
                txtCCM.EditValue = carteira.CCM;
                txtNosso_Numero.EditValue = carteira.NossoNumero;
                txtMensagem_Boleto1.EditValue = carteira.MensagemBoleto1;
                txtMensagem_Boleto2.EditValue = carteira.MensagemBoleto2;
                txtMensagem_Boleto3.EditValue = carteira.MensagemBoleto3;
            }
        }

        #endregion
        
        /// <summary>
        /// Opens this screen's help page in the browser through AbrirNavegador.padrao.
        /// </summary>
        private void biAjuda_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => Util.CustomClasses.AbrirNavegador.padrao($"https://help.example/publico/post.aspx?Id=98dafff2-e9ae-4a7e-a052-6d6d29ff5190");
    }
}
