/*
 * Handles the customer window's prescription tab, job-function lookup, credit-limit display and
 * list of extra addresses. Prescriptions live in selectedObject.pessoaReceituarios and addresses
 * in selEnderecos; both are edited in memory. Deleting only sets Status to Apagado, and each grid
 * is rebound to a filtered view that hides those rows. The shared field pessoa holds the
 * prescription on the form: a double-click copies a row into the form through editReceituario, and
 * the OK button writes the form back through inserirReceituario. Errors from lookups and dialogs
 * are mostly reported on the status bar.
 */
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Printing;
using MibeVio.CRM.PessoaUIs.EnderoPessoaUIs;
using MibeVio.Configuracoes.FuncionarioUIs.FuncionarioFuncaoUIs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using E = Entity.Extensions;
using U = Util.Extensions;
using Util.Exceptions;
using Util.Enumerators;
using Entity;
using BLL;
using MibeVio.Properties;
using MibeVio;
using ConstantManager;
using DevExpress.Xpf.Editors;
using static Entity.Login;
using Util.Extensions;

namespace MibeVio.CRM
{
    public partial class ClienteUI : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Loads the prescription tab. The tab is collapsed first, so it stays hidden whenever
        /// configTela.HabilitarReceituario is false.
        /// </summary>
        private void fillReceituario()
        {
            tabReceituario.Visibility = Visibility.Collapsed;
            if (configTela.HabilitarReceituario)
            {
                tabReceituario.Visibility = Visibility.Visible;
                grpPertoEsquerdo.IsEnabled = true;
                grpPertoDireito.IsEnabled = true;
                // With automatic filling on, the near-vision groups are read-only, because
                // atualizarCamposEsquerdo and atualizarCamposDireito compute those fields from the
                // far-vision values.
                if (configTela.ReceituarioHabilitarPreenchimentoAutomatico)
                {
                    grpPertoDireito.IsEnabled = false;
                    grpPertoEsquerdo.IsEnabled = false;
                }
                // Only a customer with an Ide is reloaded from PessoaReceituarioBLL. The reload
                // replaces the in-memory list, which drops any unsaved changes in it.
                if (selectedObject.Ide.isNotEmpty())
                {
                    selectedObject.pessoaReceituarios = PessoaReceituarioBLL.list(selectedObject.Ide);
                    gridReceituario.ItemsSource = selectedObject.pessoaReceituarios;
                    gridReceituario.RefreshData();
                    // Each visible master row is expanded so its per-eye detail rows show without
                    // a click; this step repeats after every rebind in this file.
                    for (int i = 0; i < gridReceituario.VisibleRowCount; i++)
                        gridReceituario.ExpandMasterRow(i);
                }
            }
        }
        /// <summary>
        /// Soft-deletes the selected prescription. With no row selected it throws ExceptionFP,
        /// which gridReceituario_PreviewKeyDown shows on the status bar.
        /// </summary>
        private void delReceituario()
        {
            int[] rowSelecionado = gridReceituario.GetSelectedRowHandles();
            if(rowSelecionado.Any())
            {
                PessoaReceituario rec = new PessoaReceituario();
                rec = selectedObject.pessoaReceituarios.FirstOrDefault(i => i.Ide.Equals(gridReceituario.getGuidValueFromSelectedItem("Ide")));
                if (rec != null)
                {
                    // The row stays in pessoaReceituarios with status Apagado; only the grid's
                    // filtered ItemsSource hides it.
                    rec.Status = Registro.Status.Apagado.toInt();
                    gridReceituario.ItemsSource = selectedObject.pessoaReceituarios.Where(i => !i.Status.Equals(Registro.Status.Apagado.toInt()));
                    gridReceituario.RefreshData();
                }
                // Runs even when no matching prescription was found, so the grid's expansion state
                // is restored either way.
                for (int i = 0; i < gridReceituario.VisibleRowCount; i++)
                    gridReceituario.ExpandMasterRow(i);
            }
            else
            {
                throw new ExceptionFP("Selecione o registro correspondente a esse receituário.");
            }
        }
        /// <summary>
        /// Copies the form into pessoa, adds new eye details and, for a new prescription, adds it
        /// to the list. Existing objects are changed in place, so an edited row needs no re-adding.
        /// </summary>
        private void inserirReceituario()
        {
            PessoaReceituarioDetalhes det = new PessoaReceituarioDetalhes();

            pessoa.Data              = txtData.getDateTimeValue();
            pessoa.DataEntrega       = txtDataEntrega.getDateTimeValue();
            pessoa.Num               = txtNumReceituario.getIntValue();
            pessoa.Obs               = txtObsReceituario.getStringValue();
            pessoa.MedicoNome        = txtMedicoNome.getStringValue();
            pessoa.AroHorizontal     = txtAroHorizontal.getStringValue();
            pessoa.AroVertical       = txtAroVertical.getStringValue();
            pessoa.MaiorDiagonalEd   = txtMaiorDiagonalEd.getStringValue();
            pessoa.Ponte             = txtPonte.getStringValue();
            pessoa.ArmacaoDetalhe    = txtArmacaoDetalhe.getStringValue();
            pessoa.LenteDetalhe      = txtLenteDetalhe.getStringValue();
            pessoa.DependenteNome    = txtDependenteNome.getStringValue();
            pessoa.DependenteTipo    = cbDependenteTipo.getIntValue();
            // Every saved or edited prescription is flagged for printing; btnDesmarcarTodos_Click
            // clears the flag.
            pessoa.Imprimir          = true;
            
            // The addition is stored as one value, taken from the left field, and only when both
            // fields have text. If either is empty, pessoa.Adicao keeps its previous value.
            if(txtAdicaoEsquerdo.DisplayText.isNotEmpty() && txtAdicaoDireito.DisplayText.isNotEmpty())
                pessoa.Adicao = txtAdicaoEsquerdo.getStringValue();

            #region Lentes Direita
            // An existing right-eye detail is reused so editing updates it in place; otherwise a
            // new detail is filled.
            det = pessoa.Detalhes.FirstOrDefault(i => i.Olho.Equals((int)PessoaReceituarioDetalhes.OLHO.Direito)) ?? new PessoaReceituarioDetalhes();
            det.Olho      = (int)PessoaReceituarioDetalhes.OLHO.Direito;
            det.EsfLonge  = txtEsfDireitoLonge.getStringValue();
            det.CilLonge  = txtCilDireitoLonge.getStringValue();
            det.EsfPerto  = txtEsfDireitoPerto.getStringValue();
            det.CilPerto  = txtCilDireitoPerto.getStringValue();
            det.Eixo      = txtEixoDireito.getStringValue();
            det.Dnp       = txtDnpDireito.getStringValue();
            det.Alt       = txtAltDireito.getStringValue();
            // Only a valid detail without an Ide is added. A reused detail already sits in
            // Detalhes, and an invalid new one is dropped.
            if (det.isValid() && det.Ide.isEmpty())
            {
                det.Ide = det.Ide.genGuidIfEmpty();
                pessoa.Detalhes.Add(det);
            }
            #endregion
            #region Lentes Esquerda
            // Same reuse-or-create step as the right eye, keyed on OLHO.Esquerdo.
            det = pessoa.Detalhes.FirstOrDefault(i => i.Olho.Equals((int)PessoaReceituarioDetalhes.OLHO.Esquerdo)) ?? new PessoaReceituarioDetalhes();
            det.Olho      = (int)PessoaReceituarioDetalhes.OLHO.Esquerdo;
            det.EsfLonge  = txtEsfEsquerdoLonge.getStringValue();
            det.EsfPerto  = txtEsfEsquerdoPerto.getStringValue();
            det.CilLonge  = txtCilEsquerdoLonge.getStringValue();
            det.CilPerto  = txtCilEsquerdoPerto.getStringValue();
            det.Eixo      = txtEixoEsquerdo.getStringValue();
            det.Dnp       = txtDnpEsquerdo.getStringValue();
            det.Alt       = txtAltEsquerdo.getStringValue();
            if (det.isValid() && det.Ide.isEmpty())
            {
                det.Ide = det.Ide.genGuidIfEmpty();
                pessoa.Detalhes.Add(det);
            }
            #endregion

            // If this validation throws, btnOKReceituario_Click reports it and the prescription is
            // not added. However, pessoa already holds the form values and any new details added
            // above.
            PessoaReceituarioBLL.isValid(pessoa);
            // An empty Ide marks a new prescription. One loaded by editReceituario is already in
            // the list, so only its fields were changed.
            if (pessoa.Ide.isEmpty())
            {
                pessoa.Ide = pessoa.Ide.genGuidIfEmpty();
                selectedObject.pessoaReceituarios.Add(pessoa);
            }

            gridReceituario.ItemsSource = selectedObject.pessoaReceituarios.Where(i => !i.Status.Equals(Registro.Status.Apagado.toInt()));
            gridReceituario.RefreshData();
            for (int i = 0; i < gridReceituario.VisibleRowCount; i++)
                gridReceituario.ExpandMasterRow(i);
            // The form is cleared only after a successful save, so a validation error leaves the
            // user's input on screen.
            clearReceituario();
        }
        /// <summary>
        /// Loads the selected grid row into the form. The form is cleared first, so an eye with no
        /// detail row shows blank fields.
        /// </summary>
        private void editReceituario()
        {
            clearReceituario();

            // pessoa now refers to the list's own object, so a later inserirReceituario edits it
            // in place. First throws InvalidOperationException if no item matches the selected
            // Ide.
            pessoa = selectedObject.pessoaReceituarios.First(i => i.Ide.Equals(gridReceituario.getGuidValueFromSelectedItem("Ide")));
            foreach (var item in pessoa.Detalhes)
            {
                if (item.Olho.Equals((int)PessoaReceituarioDetalhes.OLHO.Direito))
                {
                    txtEsfDireitoLonge.EditValue = item.EsfLonge;
                    txtEsfDireitoPerto.EditValue = item.EsfPerto;
                    txtCilDireitoLonge.EditValue = item.CilLonge;
                    txtCilDireitoPerto.EditValue = item.CilPerto;
                    txtEixoDireito.EditValue = item.Eixo;
                    txtDnpDireito.EditValue = item.Dnp;
                    txtAltDireito.EditValue = item.Alt;
                }
                if (item.Olho.Equals((int)PessoaReceituarioDetalhes.OLHO.Esquerdo))
                {
                    txtEsfEsquerdoLonge.EditValue = item.EsfLonge;
                    txtEsfEsquerdoPerto.EditValue = item.EsfPerto;
                    txtCilEsquerdoLonge.EditValue = item.CilLonge;
                    txtCilEsquerdoPerto.EditValue = item.CilPerto;
                    txtEixoEsquerdo.EditValue = item.Eixo;
                    txtDnpEsquerdo.EditValue = item.Dnp;
                    txtAltEsquerdo.EditValue = item.Alt;
                }
            }
            txtData.EditValue = pessoa.Data;
            txtDataEntrega.EditValue = pessoa.DataEntrega.toDateTimeOrNull();
            txtNumReceituario.EditValue = pessoa.Num;
            cbDependenteTipo.selectIndexFromIntValue(pessoa.DependenteTipo);
            txtDependenteNome.EditValue = pessoa.DependenteNome;
            txtObsReceituario.EditValue = pessoa.Obs;
            txtMedicoNome.EditValue = pessoa.MedicoNome;
            txtAroHorizontal.EditValue = pessoa.AroHorizontal;
            txtAroVertical.EditValue = pessoa.AroVertical;
            txtMaiorDiagonalEd.EditValue = pessoa.MaiorDiagonalEd;
            txtPonte.EditValue = pessoa.Ponte;
            txtArmacaoDetalhe.EditValue = pessoa.ArmacaoDetalhe;
            txtLenteDetalhe.EditValue = pessoa.LenteDetalhe;
            // The single stored addition value is shown in both eye fields.
            txtAdicaoEsquerdo.EditValue = pessoa.Adicao;
            txtAdicaoDireito.EditValue = pessoa.Adicao;
        }
        /// <summary>
        /// Handles the Delete key. ExceptionFP (no selection) goes to the status bar; any other
        /// exception opens a message box.
        /// </summary>
        private void gridReceituario_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Delete))
                    delReceituario();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage(),"Erro");
            }
        }
        private void btnDesmarcarTodos_Click(object sender, RoutedEventArgs e)
        {
            // Clears the print flag on every prescription in the list, including rows marked
            // Apagado.
            selectedObject.pessoaReceituarios.ForEach(i => i.Imprimir = false);
            gridReceituario.RefreshData();
        }

        private void btnOKReceituario_Click(object sender, RoutedEventArgs e)
        {
            try
            {               
                // The status bar is cleared first, so an earlier message does not remain after a
                // successful save.
                bStatus.Content = "";
                inserirReceituario();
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
        private void tableViewReceituario_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            editReceituario();
        }
        /// <summary>
        /// Keeps the left-eye fields in step. The addition is copied to the right field only while
        /// the left addition field is not focused.
        /// </summary>
        private void atualizarCamposEsquerdo(object sender, RoutedEventArgs e)
        {
            if (!txtAdicaoEsquerdo.IsFocused)
                txtAdicaoDireito.EditValue = txtAdicaoEsquerdo.getStringValue();

            // With automatic filling on, near cylinder copies far cylinder whenever far cylinder
            // has text.
            if (configTela.ReceituarioHabilitarPreenchimentoAutomatico && txtCilEsquerdoLonge.getStringValue().isNotEmpty())
                txtCilEsquerdoPerto.EditValue = txtCilEsquerdoLonge.getStringValue();
            // Near sphere is computed from far sphere and addition by calcularEsfericoPerto. This
            // step is skipped while far sphere has focus or either input is empty, and both
            // strings go through toDecimal first.
            if (configTela.ReceituarioHabilitarPreenchimentoAutomatico && !txtEsfEsquerdoLonge.IsFocused 
                                                                       && txtAdicaoEsquerdo.getStringValue().isNotEmpty()
                                                                       && txtEsfEsquerdoLonge.getStringValue().isNotEmpty())
                txtEsfEsquerdoPerto.EditValue = PessoaReceituarioDetalhesBLL.calcularEsfericoPerto(txtEsfEsquerdoLonge.getStringValue().toDecimal(), txtAdicaoEsquerdo.getStringValue().toDecimal());
        }
        /// <summary>
        /// Mirror of atualizarCamposEsquerdo for the right eye: it copies the addition to the left
        /// field and fills the right near-vision fields.
        /// </summary>
        private void atualizarCamposDireito(object sender, RoutedEventArgs e)
        {
            if (!txtAdicaoDireito.IsFocused)
                txtAdicaoEsquerdo.EditValue = txtAdicaoDireito.getStringValue();

            if (configTela.ReceituarioHabilitarPreenchimentoAutomatico && txtCilDireitoLonge.getStringValue().isNotEmpty())
                txtCilDireitoPerto.EditValue = txtCilDireitoLonge.getStringValue();
            if (configTela.ReceituarioHabilitarPreenchimentoAutomatico && !txtEsfDireitoLonge.IsFocused
                                                                       && txtAdicaoDireito.getStringValue().isNotEmpty()
                                                                       && txtEsfDireitoLonge.getStringValue().isNotEmpty())
                txtEsfDireitoPerto.EditValue = PessoaReceituarioDetalhesBLL.calcularEsfericoPerto(txtEsfDireitoLonge.getStringValue().toDecimal(), txtAdicaoDireito.getStringValue().toDecimal());            
        }
        /// <summary>
        /// emptyIfZero shows a blank code box when the function code is 0.
        /// </summary>
        private void fillFuncao()
        {
            txtFuncaoCodigo.Text = selectedObject.Funcao.Codigo.emptyIfZero();
            lblNomeFuncao.Label = selectedObject.Funcao.Nome;
        }
        /// <summary>
        /// Opens the function dialog. Its funcao replaces the customer's function however the
        /// dialog was closed.
        /// </summary>
        private void newCodigoFuncao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (FuncionarioFuncaoUI funcaoUI = new FuncionarioFuncaoUI())
                {
                    funcaoUI.ShowDialog();
                    selectedObject.Funcao = funcaoUI.funcao;
                    fillFuncao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Looks up the function by the typed code when the box loses focus. A failed lookup only
        /// writes to the status bar and leaves the previous function in place.
        /// </summary>
        private void txtCodigoFuncao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selectedObject.Funcao = FuncionarioFuncaoBLL.get(txtFuncaoCodigo.getIntValue());
                fillFuncao();
            }
            catch (Exception ea)
            {
                bStatus.Content = ea.getExceptionMessage();
            }
        }
        private void searchFuncao_Click(object sender, RoutedEventArgs e)
        {
            callSearchFuncao(txtFuncaoCodigo.getStringValue());
        }
        /// <summary>
        /// Opens the function search with the current text as its starting filter. The selected
        /// item replaces selectedObject.Funcao after the dialog closes.
        /// </summary>
        private void callSearchFuncao(string startFiltro)
        {
            try
            {
                using (FuncionarioFuncaoUISearch funcaoSearch = new FuncionarioFuncaoUISearch(startFiltro))
                {
                    funcaoSearch.ShowDialog();
                    selectedObject.Funcao = funcaoSearch.FuncionarioFuncaoSelecionado;
                    fillFuncao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// The Down arrow opens the function search from the code box.
        /// </summary>
        private void txtFuncao__Codigo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key.Equals(Key.Down))
                callSearchFuncao(txtFuncaoCodigo.getStringValue());
        }
        /// <summary>
        /// Shows used and available credit. The total is read from lblLimiteTotal, the used amount
        /// comes from the server, and available is total minus used. For example, 1000 and 250.5
        /// show 250.50 and 749.50 in "n2" format, with culture-dependent separators.
        /// </summary>
        private void fillLimiteUtilizado()
        {
            try
            {
                bStatus.Content = string.Empty;
                decimal limiteTotal = default(decimal);
                decimal limiteUsado = default(decimal);
                limiteTotal = lblLimiteTotal.getDecimalValue();
                // The splash screen is only used in bridge mode. It is hidden in both catch and
                // finally, so a failure hides it before the message is set.
                if (Entity.Login.get.ModoBridge)
                    App.setSplashScreen("Buscando as informações de crédito no servidor...", true);
                limiteUsado = Financeiro_ContaBLL.getTotalDebitoServer(selectedObject, "");
                lblLimiteUsado.Content = limiteUsado.ToString("n2");
                lblLimiteDisponivel.Content = (limiteTotal - limiteUsado).ToString("n2");
            }
            catch (Exception e)
            {
                if (Entity.Login.get.ModoBridge)
                    App.hideSplashScreen();
                // A refused connection is reworded into a plain message; other errors are shown as
                // they are.
                if (Entity.Extensions.getExceptionMessage(e).Equals("O computador remoto recusou a conexão de rede")) { bStatus.Content   = "Não foi possível se comunicar com o servidor"; }
                else                                                                                                  { bStatus.Content   = Entity.Extensions.getExceptionMessage(e); }
            }
            finally
            {
                if (Entity.Login.get.ModoBridge)
                    App.hideSplashScreen();
            }
        }
        private void btnLoadLimiteCredito_Click(object sender, RoutedEventArgs e)
        {
            fillLimiteUtilizado();
        }
        private void SearchCep_Click(object sender, RoutedEventArgs e)
        {
            searchEnderecoByCep();
        }
        /// <summary>
        /// Looks up an address by CEP. If the box has no digits, it is focused and selected instead
        /// of calling the service.
        /// </summary>
        private void searchEnderecoByCep()
        {
            try {  
                
                if (txtCep.DisplayText.removeCaracteresExcetoOnlyNumero().isEmpty())
                    Entity.Extensions.focusAndSelectAll(txtCep);
                else
                {
                    // finally hides the splash screen on success, on failure and on the empty-CEP
                    // path.
                    App.setSplashScreen("Buscando endereço. Aguarde...", true);
                    fillEnderecoByApi(BLL.BuscaCep.EnderecoBLL.getEnderecoByCep(txtCep.DisplayText));
                }
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
            finally { App.hideSplashScreen(); }
        }
        /// <summary>
        /// Rebinds the address grid to a snapshot list of non-deleted addresses. It must be called
        /// after every change to selEnderecos, because the snapshot does not follow later changes.
        /// </summary>
        private void refreshListEnderecos()
        {
            gridEnderecos.ItemsSource = selEnderecos.Where(i => !i.Status.isApagado()).ToList();
            gridEnderecos.RefreshData();
        }
        /// <summary>
        /// Soft-deletes the selected address. If no address matches, an empty EnderecoPessoa is
        /// used, so isValidDelete gets an empty Ide and nothing is marked.
        /// </summary>
        private void delEndereco()
        {
            try
            {
                EnderecoPessoa end = selEnderecos.FirstOrDefault(x => x.Ide.Equals(gridEnderecos.getIdeFromSelectedItemAndValidateRow("Ide"))) ?? new EnderecoPessoa();
                EnderecoPessoaBLL.isValidDelete(end.Ide);
                if (end.Ide.isNotEmpty())
                {
                    end.Status = Registro.Status.Apagado.toInt();
                    refreshListEnderecos();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Copies the lookup result into the address fields, then calls getCodigoIbge once city and
        /// UF are set.
        /// </summary>
        private void fillEnderecoByApi(Entity.BuscaCep.Endereco endereco)
        {
            txtEndereco.EditValue    = endereco.logradouro;
            txtComplemento.EditValue = endereco.complemento;
            txtBairro.EditValue      = endereco.bairro;
            txtCidade.EditValue      = endereco.localidade;
            txtUF.EditValue          = endereco.uf;
            getCodigoIbge();
            // The cursor moves to the number field only when the lookup returned a CEP.
            if (endereco.cep.isNotEmpty())
                txtNum.Focus();
        }
        /// <summary>
        /// Adds the dialog's address when its Ide is not in selEnderecos; otherwise copies the
        /// listed fields onto the existing entry. Status and Ide are not copied.
        /// </summary>
        private void callEditOrAddEnderecoAdicional(EnderecoPessoa endereco)
        {
            //Se nao estiver na lista adiciona
            if (!selEnderecos.Any(i => i.Ide.Equals(endereco.Ide)))
                selEnderecos.Add(endereco);
            else   //Se estiver só atualiza 
            {
                EnderecoPessoa newEndereco = selEnderecos.FirstOrDefault(x => x.Ide.Equals(endereco.Ide));
                if (newEndereco != null)
                {
                    newEndereco.Descricao       = endereco.Descricao;
                    newEndereco.Logradouro      = endereco.Logradouro;
                    newEndereco.Numero          = endereco.Numero;
                    newEndereco.Complemento     = endereco.Complemento;
                    newEndereco.Bairro          = endereco.Bairro;
                    newEndereco.PontoReferencia = endereco.PontoReferencia;
                    newEndereco.Cidade          = endereco.Cidade;
                    newEndereco.Uf              = endereco.Uf;
                    newEndereco.Cep             = endereco.Cep;
                }
            }
            refreshListEnderecos();
        }
        /// <summary>
        /// Opens an empty address dialog owned by this window. The result is used only when
        /// ShowDialog returns true.
        /// </summary>
        private void callAddEnderecoAdicional()
        {
            try
            {
                EnderecoPessoaUI enderecoUI = new EnderecoPessoaUI() { Owner = this };
                if (enderecoUI.ShowDialog().Value)
                    callEditOrAddEnderecoAdicional(enderecoUI.SelObject);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Opens the address dialog on the selected row, or on a new EnderecoPessoa if no row
        /// matches.
        /// </summary>
        private void callEditEnderecoAdicional()
        {
            try
            {
                EnderecoPessoaUI enderecoUI = new EnderecoPessoaUI(selEnderecos.Where(i => i.Ide.Equals(gridEnderecos.getIdeFromSelectedItemAndValidateRow("Ide"))).FirstOrDefault() ?? new EnderecoPessoa()) { Owner = this };
                if (enderecoUI.ShowDialog().Value)
                    callEditOrAddEnderecoAdicional(enderecoUI.SelObject);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void BtnInserirEndereco_Click(object sender, RoutedEventArgs e)
        {
            callAddEnderecoAdicional();
        }
        private void TableEnderecos_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            callEditEnderecoAdicional();
        }
        /// <summary>
        /// Delete is handled on key up for addresses, while prescriptions use PreviewKeyDown.
        /// </summary>
        private void GridEnderecos_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Delete))
                delEndereco();
        }

        /// <summary>
        /// Opens the instalment history tab with the end date set to today and the first situation
        /// selected, then runs the instalment search.
        /// </summary>
        public void selectAndShowAbaParcelamentos()
        {
            tabMovimentar.SelectedItem = tabItemHistory;
            tabHistoricoParcelamento.IsSelected = true;
            txtDataFNParcelamento.EditValue = DateTime.Now.Date;
            cbSituacao.SelectedIndex = 0;
            callSearchParcelamento();
        }
        /// <summary>
        /// Runs the city search dialog and stores its selection in selCidade before filling the
        /// city fields. Unlike the function search, it has no try/catch.
        /// </summary>
        private void callCidadeClienteSearch(string start_filtro)
        {
            using (CidadesUIs.CidadesSearch Search = new CidadesUIs.CidadesSearch(start_filtro))
            {
                Search.ShowDialog();                
                selCidade = Search.selObj;
                fillCidade();
            }
        }
        /// <summary>
        /// The Down arrow in the city box starts the search filtered by the box's current text.
        /// </summary>
        private void txtCidadeCliente_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callCidadeClienteSearch(txtCidade.DisplayText);
        }
    }
}
