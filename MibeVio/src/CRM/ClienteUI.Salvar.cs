/*
 * Holds the customer window's form logic for resetting, checking and saving a customer, plus its
 * keyboard shortcuts and city lookup. clearForm empties every field, replaces selectedObject and
 * the group, contact and address lists with fresh instances, then applies screen defaults.
 * saveForm copies every control into selectedObject, runs validForm, and only then passes the
 * object to Cli_ForBLL for saving, with the window's close behaviour chosen by the close flag and
 * addExterno. Function keys on the window route to save, print, clear and lookup routines.
 * callSearchCidade opens a modal city search and writes the chosen city and UF back into the
 * address fields.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Printing;
using Entity;
using Util;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.CRM {
    public partial class ClienteUI : ThemedWindow, IDisposable {

        /// <summary>
        /// Puts the window back to a blank new customer: clears controls, creates a new Cli_For and
        /// fresh collections, and finishes with the default fills that depend on that new state.
        /// </summary>
        private void clearForm() {
            txtCodigo.Text = String.Empty;
            // The code box stays editable only when the code generator is not locked; when locked,
            // saveForm assigns the code itself.
            txtCodigo.IsEnabled = !configTela.BloquearGeradorCodigo;
            txtIde.Text = String.Empty;
            txtNome.Text = String.Empty;
            txtFantasia.Text = String.Empty;
            cbTipo.SelectedIndex = 0;
            txtEndereco.Text = String.Empty;
            txtNum.Text = String.Empty;
            txtComplemento.Text = String.Empty;
            txtBairro.Text = String.Empty;
            txtReferencia.Text = String.Empty;
            txtCidade.Text = String.Empty;
            txtUF.Text = String.Empty;
            txtCep.Text = String.Empty;
            cbeFisicaJuridica.selectIndexFromStringValue(configTela.PadraoFisicaJuridica);
            // Runs after the person-type combo is reset to the configured default, so whatever it
            // fills follows that default.
            fillCbFisica();
            txtCNPJ.Text = String.Empty;
            txtInscricao.Text = String.Empty;
            txtRgOrgaoExpeditor.EditValue = String.Empty;
            txtRgUfExpeditor.EditValue = String.Empty;
            txtRgEmissao.EditValue = String.Empty;
            cbTipo_IE.SelectedIndex = 0;
            txtObs.Text = String.Empty;
            txtFone1.Text = String.Empty;
            txtFone2.Text = String.Empty;
            txtFax.Text = String.Empty;
            txtEmail.Text = String.Empty;
            txtEmailNFe.Text = String.Empty;
            txtContato.Text = String.Empty;
            txtNascimento.Text = String.Empty;
            chkInativo.IsChecked = false;
            chkBloqueado.IsChecked = false;
            chkNao_Mala_Direta.IsChecked = false;
            txtVeiculo.Text = String.Empty;
            lblVeiculo__Nome.Label = String.Empty;
            txtDTLembrete.EditValue = DBNull.Value;
            txtDiaBase.Text = String.Empty;
            txtLimiteCredito.Text = String.Empty;
            txtDesc_Percentual.EditValue = 0.00M;
            txtAcrescimoPercentual.EditValue = 0.00M;
            txtComissaoCliente.EditValue = 0.00M;
            txtFiliacaoPaiCliente.EditValue = "".ToString();
            txtFiliacaoMaeCliente.EditValue = "".ToString();
            txtFreteValor.EditValue = decimal.Zero;
            txtFretePercentual.EditValue = decimal.Zero;
            cbPorConta.SelectedIndex = 0;
            fillFreteConta();
            txtObsFinanceiro.EditValue = "".ToString();
            txtIdMercos.EditValue = "".ToString();
            txtOsIdentificador1.EditValue= "".ToString();
            cbeSexo.SelectedIndex = (int)Sexo.NaoInformado;
            txtProfissao.EditValue = string.Empty;
            txtEmpresaTrabalho.EditValue = string.Empty;
            txtCargo.EditValue = string.Empty;
            txtAdmissao.EditValue = null;
            cbSituacaoEstadoCivil.selectIndexFromIntValue((int)Cli_For.TipoSituacaoEstadoCivil.NaoInformado);
            cbRegimeComunhao.selectIndexFromIntValue((int)Cli_For.TipoRegimeComunhao.NaoInformado);
            txtNumeroDependentes.EditValue = string.Empty;
            cbRaca.selectIndexFromIntValue((int)Cli_For.TipoRaca.NaoInformado);
            cbGrauInstrucao.selectIndexFromIntValue((int)Cli_For.TipoGrauInstrucao.NaoInformado);
            txtCnhNumero.EditValue = string.Empty;
            txtCnhOrgaoExpeditor.EditValue = string.Empty;
            txtCnhEmissao.EditValue = string.Empty;
            txtCnhValidade.EditValue = string.Empty;
            txtCnhCategoria.EditValue = string.Empty;
            txtCtpsNumero.EditValue = string.Empty;
            txtCtpsSerie.EditValue = string.Empty;
            txtCtpsUf.EditValue = string.Empty;
            txtOsIdentificador2.EditValue = string.Empty;
            txtOsIdentificador3.EditValue = string.Empty;
            txtOsIdentificador4.EditValue = string.Empty;
            txtOsIdentificador5.EditValue = string.Empty;
            txtOsIdentificador6.EditValue = string.Empty;
            txtOsIdentificador7.EditValue = string.Empty;
            txtOsIdentificador8.EditValue = string.Empty;
            txtOsIdentificador9.EditValue = string.Empty;
            txtOsIdentificador10.EditValue = string.Empty;
            txtFuncaoCodigo.EditValue = string.Empty;
            // Vehicle and country are taken from the fresh object so saveForm writes them back
            // unchanged unless a lookup replaces them.
            selectedObject = new Cli_For();
            selVeiculo = selectedObject.Veiculo;
            selPais = selectedObject.Pais;
            
            selGruposAdd = new List<Cli_For_Grupo_Mala_Direta>();
            cbGrupo.SelectedIndex = 0;
            // The grid is bound to the same list instance that saveForm assigns to Grupos, so rows
            // added to selGruposAdd are the ones saved.
            this.gridGrupos.ItemsSource = selGruposAdd;
            this.gridGrupos.RefreshData();

            // receituário
            clearReceituario();
            clearGridReceituario();

            // contatos
            selContatos = new List<Cli_For_Contato>();
            contatoSelecionado = Guid.Empty;
            clearContato();
            // The grid receives a filtered copy holding only contacts with Status of zero or more,
            // so later changes to selContatos show only after rebinding.
            gridContatos.ItemsSource = selContatos.Where(i => i.Status >= 0).ToList();
            this.gridContatos.RefreshData();

            selEnderecos = new List<EnderecoPessoa>();
            refreshListEnderecos();

            txtNomeContador.Text = String.Empty;
            txtEmailContador.Text = String.Empty;
            txtPais.Text = string.Empty;
            txtPassaporte.Text = string.Empty;
            txtInscricaoEstadualPf.EditValue = string.Empty;
            txtInscricaoMunicipal.EditValue = string.Empty;
            // A new record shows today as both its creation and change date until it is saved.
            txtDataCadastro.Text = DateTime.Now.ToShortDateString();
            txtDataAlteracao.Text = DateTime.Now.ToShortDateString();
            txtCadastradoPor.Text = String.Empty;
            txtAlteradoPor.Text = String.Empty;
            // Index -1 leaves no price table selected; saveForm then stores a new empty
            // TabelaPreco instead of null.
            cbxTabela.SelectedIndex = -1;
            cbSituacaoSpc.selectIndexFromIntValue((int) Cli_For.SITUACAO_SPC.NAO_CONSULTADO);
            txtCodigoConsulta.Text = string.Empty;
            txtDataConsultaSpc.Text = string.Empty;
            txtDataValidadeConsultaSpc.Text = string.Empty;
            txtSalario.Text = string.Empty;
            imgCliente.EditValue = null;
            bStatus.Content = string.Empty;
            txtCodigo.Focus();

            cbTipoMovimento.SelectedIndex = 0;
            cbTipoMovimentoProduto.SelectedIndex = 0;
            gcMovimento.ItemsSource = null;
            gcMovimentoProduto.ItemsSource = null;
            this.gcCheque.ItemsSource = null;
            this.gcCartao.ItemsSource = null;
            this.gcParcelamento.ItemsSource = null;
            this.tabHistory.SelectedIndex = 0;
            this.tabMovimentar.SelectedIndex = 0;
            
            // These default fills run last, after selectedObject and the lists are replaced, so
            // they act on the new blank customer.
            fillVendedorObrigatorio();

            fillLimite();
            
            fillCidadeEUfPadrao();
        }

        /// <summary>
        /// Checks rules in order and stops at the first failure, putting its message in the status
        /// bar and focusing the offending field; returns true only when every applicable check
        /// passes.
        /// </summary>
        private bool validForm(Cli_For o) {
            // Code checks are skipped in bridge mode, where newCodigo_Click also leaves the code
            // empty.
            if (Login.get.ModoBridge == false && String.IsNullOrEmpty(o.Codigo.ToString())) {
                bStatus.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }
            else if (Login.get.ModoBridge == false && o.Codigo.isZero()) {
                bStatus.Content = "Código deve ser entre 1 e 9999.";
                txtCodigo.Focus();
                return false;
            }
            else if (String.IsNullOrEmpty(this.txtNome.Text)) {
                bStatus.Content = "O campo nome é obrigatório.";
                this.txtNome.Focus();
                return false;
            }
            else if (!configTela.PermiteCnpjRepetido) {
                try {
                    Cli_ForBLL.validCpfCnpjRepetidoAndValido(o, configTela.PermiteCnpjRepetido);
					return true;
                }
                catch (Exception r) {
                    bStatus.Content = r.getExceptionMessage();
                    this.txtCNPJ.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies every control into selectedObject, validates, saves through Cli_ForBLL with full
        /// validation, and then either keeps the window open or closes it depending on close and
        /// addExterno.
        /// </summary>
        private void saveForm(bool close) {
            try {
                // Example: with the generator locked and the code box empty, the next code comes
                // from Cli_ForBLL.nextCodigo(); if the box holds 15, 15 is used even when locked.
                selectedObject.Codigo = configTela.BloquearGeradorCodigo && txtCodigo.Text.isEmpty() ? Cli_ForBLL.nextCodigo() : txtCodigo.getLongValue();
                selectedObject.Nome = this.txtNome.Text;
                // A missing combo selection falls back to a new ItemCombobox so reading its Value
                // does not hit a null item.
                selectedObject.Tipo = ((ItemCombobox) cbTipo.SelectedItem ?? new ItemCombobox()).Value.ToString();
                selectedObject.Fantasia = this.txtFantasia.Text;
                selectedObject.Endereco = this.txtEndereco.Text;
                selectedObject.Numero = this.txtNum.Text;
                selectedObject.Complemento = this.txtComplemento.Text;
                selectedObject.Bairro = this.txtBairro.Text;
                selectedObject.PontoReferencia = this.txtReferencia.Text;
                selectedObject.Cidade = this.txtCidade.Text;
                selectedObject.UF = this.txtUF.Text;
                selectedObject.CEP = this.txtCep.Text;
                selectedObject.FisicaJuridica = ((ItemCombobox) cbeFisicaJuridica.SelectedItem ?? new ItemCombobox()).Value.ToString();
                selectedObject.CNPJ = this.txtCNPJ.Text;
                selectedObject.Inscricao = this.txtInscricao.Text;
                selectedObject.RgOrgaoExpeditor = txtRgOrgaoExpeditor.getStringValue();
                selectedObject.RgUfExpeditor = txtRgUfExpeditor.getStringValue();
                selectedObject.RgEmissao = txtRgEmissao.getDateTimeValue();
                selectedObject.Tipo_IE = ((ItemCombobox) cbTipo_IE.SelectedItem ?? new ItemCombobox()).Value.ToString();
                selectedObject.Obs = this.txtObs.Text;
                selectedObject.Fone1 = this.txtFone1.Text;
                selectedObject.Fone2 = this.txtFone2.Text;
                selectedObject.Fax = this.txtFax.Text;
                selectedObject.Email = this.txtEmail.Text;
                selectedObject.EmailNFe = this.txtEmailNFe.Text;
                selectedObject.Contato = this.txtContato.Text;
                selectedObject.Nascimento = txtNascimento.getDateTimeValue();
                selectedObject.DataLembrete = txtDTLembrete.getDateTimeValue();
                selectedObject.Inativo = chkInativo.IsChecked.Value;
                selectedObject.Bloqueado = chkBloqueado.IsChecked.Value;
                selectedObject.Nao_Mala_Direta = chkNao_Mala_Direta.IsChecked.Value;
                selectedObject.DataAlteracao = DateTime.Now;
                // Groups, contacts and addresses are assigned as the same list instances the grids
                // edit, not copies.
                selectedObject.Grupos = selGruposAdd;
                selectedObject.NomeContador = txtNomeContador.Text;
                selectedObject.EmailContador = txtEmailContador.Text;
                selectedObject.Tabela_Obrigatoria = (TabelaPreco)cbxTabela.SelectedItem ?? new TabelaPreco();
                selectedObject.Dia_Base = txtDiaBase.getIntValue();
                selectedObject.Limite_Credito = txtLimiteCredito.getDecimalValue();
                selectedObject.Desc_Percentual = txtDesc_Percentual.getDecimalValue();
                selectedObject.AcrescimoPercentual = txtAcrescimoPercentual.getDecimalValue();
                selectedObject.Comissao = txtComissaoCliente.getDecimalValue();
                selectedObject.FiliacaoPai = this.txtFiliacaoPaiCliente.DisplayText;
                selectedObject.FiliacaoMae = this.txtFiliacaoMaeCliente.DisplayText;
                selectedObject.OsIdentificador1= this.txtOsIdentificador1.DisplayText;
                selectedObject.Contatos = selContatos;
                selectedObject.Enderecos = selEnderecos;
                selectedObject.Pais = selPais;
                selectedObject.Frete_Conta = cbPorConta.getIntValue();
                selectedObject.Veiculo = selVeiculo;
                selectedObject.Passaporte = txtPassaporte.Text;
                selectedObject.InscricaoEstadualPf = txtInscricaoEstadualPf.DisplayText;
                selectedObject.InscricaoMunicipal = txtInscricaoMunicipal.DisplayText;
                selectedObject.Frete_Valor = txtFreteValor.getDecimalValue();
                selectedObject.Frete_Perc = txtFretePercentual.getDecimalValue();
                selectedObject.SituacaoSpc = cbSituacaoSpc.getIntValue();
                selectedObject.CodigoConsultaSpc = txtCodigoConsulta.Text;
                // .Date drops the time part, so a consultation date picked as 14:30 is stored at
                // midnight of that day.
                selectedObject.DataConsultaSpc = txtDataConsultaSpc.getDateTimeValue().Date;
                selectedObject.DataValidadeConsultaSpc = txtDataValidadeConsultaSpc.getDateTimeValue().Date;
                selectedObject.Salario = txtSalario.getDecimalValue();
                selectedObject.ObsFinanceiro = txtObsFinanceiro.DisplayText;
                selectedObject.IdMercos =txtIdMercos.DisplayText.toInt();
                selectedObject.Foto.Imagem = (byte[])imgCliente.EditValue;
                selectedObject.Sexo = cbeSexo.getIntValue();
                selectedObject.Profissao = txtProfissao.DisplayText;
                selectedObject.EmpresaTrabalho = txtEmpresaTrabalho.DisplayText;
                selectedObject.Cargo = txtCargo.DisplayText;
                selectedObject.Admissao = txtAdmissao.getDateTimeValue();
                // The photo record is tied to this customer through the table type and the
                // customer's Ide.
                selectedObject.Foto.Tabela = Entity.Enumerators.TipoTabela.CLI_FOR.toInt();
                selectedObject.Foto.Tabela__Ide = selectedObject.Ide;
                selectedObject.SituacaoEstadoCivil = cbSituacaoEstadoCivil.getIntValue();
                selectedObject.RegimeComunhao = cbRegimeComunhao.getIntValue();
                selectedObject.NumeroDependentes = txtNumeroDependentes.getIntValue();
                selectedObject.Raca = cbRaca.getIntValue();
                selectedObject.GrauInstrucao = cbGrauInstrucao.getIntValue();
                selectedObject.CnhNumero = txtCnhNumero.getStringValue();
                selectedObject.CnhOrgaoExpeditor = txtCnhOrgaoExpeditor.getStringValue();
                selectedObject.CnhEmissao = txtCnhEmissao.getDateTimeValue();
                selectedObject.CnhValidade = txtCnhValidade.getDateTimeValue();
                selectedObject.CnhCategoria = txtCnhCategoria.getStringValue();
                selectedObject.CtpsSerie = txtCtpsSerie.getStringValue();
                selectedObject.CtpsNumero = txtCtpsNumero.getStringValue();
                selectedObject.CtpsUf = txtCtpsUf.getStringValue();
                selectedObject.OsIdentificador2 = txtOsIdentificador2.getStringValue();
                selectedObject.OsIdentificador3 = txtOsIdentificador3.getStringValue();
                selectedObject.OsIdentificador4 = txtOsIdentificador4.getStringValue();
                selectedObject.OsIdentificador5 = txtOsIdentificador5.getStringValue();
                selectedObject.OsIdentificador6 = txtOsIdentificador6.getStringValue();
                selectedObject.OsIdentificador7 = txtOsIdentificador7.getStringValue();
                selectedObject.OsIdentificador8 = txtOsIdentificador8.getStringValue();
                selectedObject.OsIdentificador9 = txtOsIdentificador9.getStringValue();
                selectedObject.OsIdentificador10 = txtOsIdentificador10.getStringValue();
                // Validation runs after all fields are copied, so selectedObject already carries
                // the form values even when it fails and nothing is saved.
                if (validForm(selectedObject)) {
                    Cli_ForBLL.saveWithValidPermission(selectedObject, Cli_For.VALIDACAO_CADASTRO_CLIENTE.VALIDACAO_COMPLETA);
                    // After a successful save the code is locked and shows the value actually
                    // stored, which may be the one generated above.
                    txtCodigo.IsEnabled = false;
                    this.txtCodigo.EditValue = selectedObject.Codigo;
                    bStatus.Content = "Gravado com sucesso!";

                    // Opened from another screen: closing sets DialogResult, which in WPF ends the
                    // modal dialog with true; staying open sets confirmOnClose instead. Otherwise
                    // close just shuts the window.
                    if (addExterno && close)
                        DialogResult = true;
                    else if (addExterno && !close)
                        confirmOnClose = true;
                    else if (close)
                        this.Close();
                }
            }
            catch (ExceptionFP r) {
                // Exceptions of type ExceptionFP go to the status bar; any other exception is
                // shown in a message box.
                bStatus.Content = r.getExceptionMessage();
            }
            catch (Exception r) {
                MessageBox.Show(r.getExceptionMessage());
            }
        }

        
        /// <summary>
        /// Generates a code only while the code box is editable and the generator is not locked; in
        /// bridge mode it clears the code and reports that none was generated.
        /// </summary>
        private void newCodigo_Click(object sender, RoutedEventArgs e) {
            if (this.txtCodigo.IsEnabled && !configTela.BloquearGeradorCodigo) {
                if(!Login.get.ModoBridge) 
                    txtCodigo.Text = Cli_ForBLL.nextCodigo().ToString();
                else {
                    txtCodigo.EditValue = String.Empty;
                    bStatus.Content = "Código não gerado enquanto em modo bridge";
                } 
                // Focus moves to the name field whenever the button acts, whether or not a code
                // was generated.
                txtNome.Focus();
            }
        }
        

        /// <summary>
        /// Shortcuts: F2 saves and closes, F3 saves and stays open, F4 prints, F5 clears, F6 and F7
        /// run the CNPJ and state registration lookups, Ctrl+G opens configuration.
        /// </summary>
        private void ThemedWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key.Equals(Key.F2)) {
                saveForm(true);
            }
            else if (e.Key.Equals(Key.F3)) {
                saveForm(false);
            }
            else if (e.Key.Equals(Key.F4)) {
                printFicha();
            }
            else if (e.Key.Equals(Key.F5)) {
                clearForm();
            } 
            else if (e.Key.Equals(Key.F6)) {
				searchInformacaoClienteCnpjReceita();
            }
            else if (e.Key.Equals(Key.F7)) {
				searchInformacaoClienteIeSefaz();
            }else if (e.Key == Key.G && Keyboard.Modifiers == ModifierKeys.Control) {
                callConfig();
            }
            
            // F9 is tested outside the chain above, so its CEP address lookup runs on its own
            // check after the other keys are tested.
            if (e.Key.Equals(Key.F9)) {
                searchEnderecoByCep();
            }
        }

        private void win_Closed(object sender, EventArgs e) {
        }

        /// <summary>
        /// A form that already holds a code on load, such as an edited customer, starts with focus
        /// on the name.
        /// </summary>
        private void ThemedWindow_Loaded(object sender, RoutedEventArgs e) {
            if (txtCodigo.Text.Length > 0) txtNome.Focus();
            habilitaTabHistory();
        }

        private void txtCidade_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                // The Down arrow in the city field opens the city search, filtered by the text
                // already typed.
                if (e.Key.Equals(Key.Down)) callSearchCidade(txtCidade.DisplayText);
            }
            catch (Exception r) {
                bStatus.Content = r.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shows the search modally, so selCidade is read only after the dialog closes; any
        /// exception from the dialog or from filling the fields goes to the status bar.
        /// </summary>
        private void callSearchCidade(string filtro) {
            try {
                using (MibeVio.CRM.CidadesUIs.CidadesSearch search = new CidadesUIs.CidadesSearch(filtro)) {
                    search.ShowDialog();
                    selCidade = search.selObj;
                    fillItemConf();
                }
            }
            catch (Exception r) {
                bStatus.Content = r.getExceptionMessage();
            }
        }

        /// <summary>
        /// Copies city and UF from selCidade into the address fields and selects the city text for
        /// further editing.
        /// </summary>
        private void fillItemConf() {
            txtCidade.EditValue = selCidade.Cidade;
            txtUF.EditValue = selCidade.UF;
            
            txtCidade.focusAndSelectAll();
        }

    }
    
}
