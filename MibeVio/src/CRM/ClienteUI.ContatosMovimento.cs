/*
 * Drives the client form's event handlers: loading a record by code, switching fields between
 * individual (F) and company (J), keeping mailing-group, vehicle and extra-contact selections, and
 * browsing the client's stock movements. The handlers share window state: selectedObject,
 * selGrupos and selGruposAdd, selVeiculo, and selContatos with contatoSelecionado. Most handlers
 * catch their own exceptions and show the message in bStatus; the vehicle handlers send exceptions
 * other than ExceptionFP to a message box. In the contact editor, contatoSelecionado equal to
 * Guid.Empty means the fields describe a new contact, and any other value means an existing one is
 * being edited. The movement grid loads through a DevExpress instant feedback source, whose query
 * handler reads filter fields that the Visualizar button captured beforehand.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using Entity;
using MibeVio.Outros.GourmetUIs.VeiculoUIs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.CRM {
    public partial class ClienteUI : ThemedWindow {
        /// <summary>
        /// Looks up a record from the typed code, in one of two modes chosen by addExterno.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e) {
            if (addExterno == false) {
                // A code typed into an empty form (Ide still Guid.Empty) loads that record with
                // its photo. A record already loaded is kept, so editing the code field does not
                // replace it. Text that is not a number loads nothing.
                if (selectedObject.Ide.Equals(Guid.Empty) && !string.IsNullOrEmpty(txtCodigo.Text) && long.TryParse(txtCodigo.Text, out long codigo))
                    selectedObject = BLL.Cli_ForBLL.getWithFoto(codigo);

                // A record already loaded before this event also passes this test, so the form is
                // refilled from selectedObject even when no lookup took place.
                if (selectedObject.Codigo > 0) {
                    bStatus.Content = string.Empty;
                    fillForm();
                }

                // In bridge mode, a typed code that did not resolve to a record (Codigo still 0)
                // is wiped from the box and the reason is shown in the status bar.
                if (!string.IsNullOrEmpty(txtCodigo.Text) && Login.get.ModoBridge && selectedObject.Codigo.Equals(0L)) {
                    bStatus.Content = "Código não gerado enquanto em modo bridge";
                    txtCodigo.Text = string.Empty;
                }
            } else {
                // In this mode any numeric code replaces the current record, even one already
                // loaded, and bridge mode blocks the lookup entirely. A code with no match leaves
                // the form as it was.
                if (!string.IsNullOrEmpty(txtCodigo.Text) && !Login.get.ModoBridge && long.TryParse(txtCodigo.Text, out long codigo)) {
                    selectedObject = BLL.Cli_ForBLL.getWithFoto(codigo);
                    if (selectedObject.Codigo > 0)
                        fillForm();
                }
            }
        }

        /// <summary>
        /// Switches the main document fields between individual ("F") and company, and is called
        /// again on each change of cbeFisicaJuridica.
        /// </summary>
        void fillCbFisica() {
            if ((cbeFisicaJuridica.SelectedItem as Util.CustomClasses.ItemCombobox ?? new Util.CustomClasses.ItemCombobox()).Value.Equals("F")) {
                lblCNPJ.Label = "CPF";
                lblRG.Label = "RG";
                txtInscricao.IsEnabled = true;
                // The document number is cleared on every switch because the two masks differ in
                // length: the CPF mask takes 11 digits and the CNPJ mask takes 14.
                txtCNPJ.Text = string.Empty;
                (txtCNPJ as TextEdit).Mask = "###.###.###-##";
                // The IE type is chosen by position, so reordering the cbTipo_IE items changes
                // which type an individual gets.
                cbTipo_IE.SelectedIndex = 2;
                lblTipo_IE.Visibility = Visibility.Collapsed;
                btnSearchInfoSefaz.Visibility = Visibility.Collapsed;
                // Only individuals see the RG detail group, and only companies see the IE type and
                // the SEFAZ lookup button.
                grpRgDetalhe.Visibility = System.Windows.Visibility.Visible;
            } else {
                lblCNPJ.Label = "CNPJ";
                lblRG.Label = "IE";
                txtCNPJ.Text = string.Empty;
                (txtCNPJ as TextEdit).Mask = "##.###.###/####-##";
                cbTipo_IE.SelectedIndex = 0;
                lblTipo_IE.Visibility = Visibility.Visible;
                // Any change to the document field settings made here needs the matching change in
                // the individual branch above.
                btnSearchInfoSefaz.Visibility = Visibility.Visible;
                grpRgDetalhe.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void cbFisica_SelectedIndexChanged(object sender, RoutedEventArgs e) {
            fillCbFisica();
        }

        private void biSalvar_ItemClick(object sender, ItemClickEventArgs e) {
            saveForm(true);
        }

        /// <summary>
        /// Both save buttons go through saveForm and differ only in the boolean they pass.
        /// </summary>
        private void biSalvarContinue_ItemClick(object sender, ItemClickEventArgs e) {
            saveForm(false);
        }

        private void biNovo_ItemClick(object sender, ItemClickEventArgs e) {
            clearForm();
        }

        /// <summary>
        /// Clears the registration number and decides whether lblRG (labelled IE for companies) is
        /// shown. For a company, type "C" shows it, "I" hides it, and "N" shows it only when cbTipo
        /// holds "F". For an individual it is always shown.
        /// </summary>
        private void cbTipo_IE_SelectedIndexChanged(object sender, RoutedEventArgs e) {
            txtInscricao.Text = string.Empty;
            if ((cbeFisicaJuridica.SelectedItem as Util.CustomClasses.ItemCombobox ?? new Util.CustomClasses.ItemCombobox()).Value.Equals("J")) {
                if ((cbTipo_IE.SelectedItem as Util.CustomClasses.ItemCombobox ?? new Util.CustomClasses.ItemCombobox()).Value.Equals("C"))
                    lblRG.Visibility = System.Windows.Visibility.Visible;
                else if ((cbTipo_IE.SelectedItem as Util.CustomClasses.ItemCombobox ?? new Util.CustomClasses.ItemCombobox()).Value.Equals("I"))
                    lblRG.Visibility = System.Windows.Visibility.Collapsed;
                else if ((cbTipo_IE.SelectedItem as Util.CustomClasses.ItemCombobox ?? new Util.CustomClasses.ItemCombobox()).Value.Equals("N")) {
                    // This test reads cbTipo rather than cbeFisicaJuridica.
                    if ((cbTipo.SelectedItem as Util.CustomClasses.ItemCombobox ?? new Util.CustomClasses.ItemCombobox()).Value.Equals("F"))
                        lblRG.Visibility = System.Windows.Visibility.Visible;
                    else
                        lblRG.Visibility = System.Windows.Visibility.Collapsed;
                }
            } else
                lblRG.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Adds the group selected in cbGrupo to selGruposAdd, the list bound to gridGrupos.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e) {
            try {
                int codgmd = (cbGrupo.SelectedItem as Grupo_Mala_Direta ?? new Grupo_Mala_Direta()).Codigo;
                Cli_For_Grupo_Mala_Direta selGrupo = new Cli_For_Grupo_Mala_Direta();

                // Nothing is added until the list of mailing groups has been loaded and a group is
                // selected.
                if (selGrupos.Any() && cbGrupo.SelectedItem is Grupo_Mala_Direta) {
                    selGrupo.Grupo_Mala_DiretaObj = cbGrupo.SelectedItem as Grupo_Mala_Direta;
                    // A group not yet in the list is appended. A group already there, for example
                    // one marked Apagado by the remove button, is set back to Ativo, so adding it
                    // again restores the entry and creates no duplicate.
                    if (!selGruposAdd.Any(i => i.Grupo_Mala_DiretaObj.Codigo == codgmd)) {
                        selGruposAdd.Add(selGrupo);
                        bStatus.Content = string.Empty;
                    } else if (selGruposAdd.Any(i => (i.Grupo_Mala_DiretaObj.Codigo == codgmd))) {
                        int idx = selGruposAdd.FindIndex(i => i.Grupo_Mala_DiretaObj.Codigo == codgmd);
                        if (idx != -1)
                            selGruposAdd[idx].Status = Util.Enumerators.Registro.Status.Ativo.toInt();
                        bStatus.Content = string.Empty;
                    } else bStatus.Content = "Grupo já adicionado";
                    // The grid is refreshed because the list was changed in place, which a binding
                    // does not pick up by itself.
                    gridGrupos.RefreshData();
                }
            } catch (Exception ex) {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Removes every selected row of the groups grid. With no selection, an ExceptionFP carries
        /// the prompt to the status bar.
        /// </summary>
        private void btnRemoverGrupo_Click(object sender, RoutedEventArgs e) {
            try {
                if (tableView1.Grid.GetSelectedRowHandles().Count() > 0) {
                    foreach (int rowhandle in tableView1.Grid.GetSelectedRowHandles()) {
                        var grupomd = gridGrupos.GetRow(rowhandle) as Cli_For_Grupo_Mala_Direta;
                        // The status is set before the lookup, so an entry that is kept ends up
                        // marked Apagado.
                        grupomd.Status = Util.Enumerators.Registro.Status.Apagado.toInt();
                        // An unsaved entry (empty Ide) is matched by reference and removed from
                        // the list. A saved entry is matched by Ide and stays in the list with
                        // status Apagado.
                        int idx = grupomd.Ide.isEmpty() ? selGruposAdd.FindIndex(i => object.ReferenceEquals(i, grupomd)) : selGruposAdd.FindIndex(i => i.Ide.Equals(grupomd.Ide));
                        if (idx != -1 && !grupomd.Ide.isEmpty())
                            selGruposAdd[idx] = grupomd;
                        else if (idx != -1)
                            selGruposAdd.RemoveAt(idx);
                    }
                    gridGrupos.RefreshData();
                } else
                    throw new Util.Exceptions.ExceptionFP("Selecione as grades que deseja remover");
            } catch (Util.Exceptions.ExceptionFP ex) {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            } catch (Exception ex) {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Validates the CPF or CNPJ of selectedObject, checking it is valid and not repeated
        /// unless configTela.PermiteCnpjRepetido allows it. A failure only shows in the status bar
        /// and does not hold focus.
        /// </summary>
        private void txtCNPJ_LostFocus(object sender, RoutedEventArgs e) {
            try {
                BLL.Cli_ForBLL.validCpfCnpjRepetidoAndValido(selectedObject, configTela.PermiteCnpjRepetido);
            } catch (Exception ex) {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e) {
            try {
                // After the group dialog closes, the groups are reloaded from the BLL, so any
                // group created there appears in cbGrupo. selGrupos is also the list whose
                // contents btnOK_Click needs before it adds anything.
                using (Grupo_Mala_DiretaUI grupo = new Grupo_Mala_DiretaUI(true)) {
                    grupo.ShowDialog();
                    selGrupos = BLL.Grupo_Mala_DiretaBLL.listAll();
                    cbGrupo.ItemsSource = selGrupos;
                    cbGrupo.RefreshData();
                }
            } catch (Exception ex) {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// The Down arrow opens the vehicle search, prefilled with the text typed so far.
        /// </summary>
        private void txtVeiculo_PreviewKeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.Key == Key.Down) callSearchVeiculo();
            } catch (Util.Exceptions.ExceptionFP ex) {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            } catch (Exception ex) {
                MessageBox.Show(Extensions.getExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Rethrows so each caller picks its own display: ExceptionFP goes to the status bar and
        /// other exceptions to a message box. selVeiculo takes whatever SelObject holds after the
        /// dialog closes.
        /// </summary>
        void callSearchVeiculo() {
            try {
                using (VeiculoUI_Search vs = new VeiculoUI_Search(txtVeiculo.Text)) {
                    vs.ShowDialog();
                    selVeiculo = vs.SelObject;
                    fillVeiculo();
                }
            } catch (Exception) { throw; }
        }

        /// <summary>
        /// Numeric text loads the vehicle with that code. Any other text, including an empty box,
        /// resets selVeiculo to a new Veiculo.
        /// </summary>
        private void txtVeiculo_LostFocus(object sender, RoutedEventArgs e) {
            try {
                if (!string.IsNullOrEmpty(txtVeiculo.Text)) {
                    if (int.TryParse(txtVeiculo.Text, out int codv))
                        selVeiculo = BLL.VeiculoBLL.get(codv);
                    else
                        selVeiculo = new Veiculo();
                } else
                    selVeiculo = new Veiculo();

                // fillVeiculo rewrites the box from selVeiculo, so text that did not resolve to a
                // vehicle is replaced by what the new object holds.
                fillVeiculo();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Both the code box and the name label are derived from selVeiculo, so assigning it and
        /// then calling this keeps them in step.
        /// </summary>
        void fillVeiculo() {
            txtVeiculo.EditValue = selVeiculo.Codigo.emptyIfZero();
            lblVeiculo__Nome.Label = selVeiculo.getNome;
        }

        private void searchVeiculo_Click(object sender, RoutedEventArgs e) {
            try {
                callSearchVeiculo();
            } catch (Util.Exceptions.ExceptionFP ex) {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            } catch (Exception ex) {
                MessageBox.Show(Extensions.getExceptionMessage(ex));
            }
        }

        private void newVeiculo_Click(object sender, RoutedEventArgs e) {
            try {
                using (VeiculoUI vui = new VeiculoUI()) {
                    vui.ShowDialog();
                    // The form takes the dialog's obj once the dialog closes, whether or not a
                    // vehicle was saved there.
                    selVeiculo = vui.obj;
                    fillVeiculo();
                }
            } catch (Util.Exceptions.ExceptionFP ex) {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            } catch (Exception ex) {
                MessageBox.Show(Extensions.getExceptionMessage(ex));
            }
        }
        #region cnpj adicionais
        /// <summary>
        /// Builds a contact from the editor fields and validates it before changing selContatos, so
        /// invalid input leaves the list untouched and the message goes to the status bar.
        /// </summary>
        private void btnContatosOK_Click(object sender, RoutedEventArgs e) {
            try {
                var existente = selContatos.FirstOrDefault(i => i.Ide == contatoSelecionado);
                var contato = new Cli_For_Contato();
                // When editing, the existing contact's Ide is reused. Otherwise the new contact
                // receives a generated Guid.
                contato.Ide = (existente ?? contato).Ide.genGuidIfEmpty();
                contato.Tipo = Extensions.getIntValue(cbTipo_Contato);
                contato.Nome = txtContatoNome.DisplayText;
                contato.TipoFisicaOuJuridica = Extensions.getIntValue(cbeContatoTipoFisicaOuJuridica);
                contato.Cnpj = txtContatoCnpj.DisplayText;
                contato.InscricaoEstadual = txtContatoInscricaoEstadual.DisplayText;
                contato.Telefone = txtContatoTelefone.DisplayText;
                contato.Email = txtContatoEmail.DisplayText;
                contato.NascimentoDependente = Extensions.getDateTimeValue(txtNascimentoDependente);
                BLL.Cli_For_ContatoBLL.isValid(contato);
                // An existing contact is updated field by field, so properties not copied here,
                // such as Status, keep their values.
                if (existente != null) {
                    existente.Tipo = contato.Tipo;
                    existente.Nome = contato.Nome;
                    existente.TipoFisicaOuJuridica = contato.TipoFisicaOuJuridica;
                    existente.Cnpj = contato.Cnpj;
                    existente.InscricaoEstadual = contato.InscricaoEstadual;
                    existente.Telefone = contato.Telefone;
                    existente.Email = contato.Email;
                    existente.NascimentoDependente = contato.NascimentoDependente;
                } else if (!selContatos.Any(i => i.Ide.Equals(contato.Ide)))
                    selContatos.Add(contato);
                // The grid is bound to a filtered copy holding only contacts with Status >= 0, so
                // the full list stays in selContatos.
                gridContatos.ItemsSource = selContatos.Where(i => i.Status >= 0).ToList();
                gridContatos.RefreshData();
                // Returns the editor to new-contact mode and empties the fields for the next
                // entry.
                contatoSelecionado = System.Guid.Empty;
                clearContato();
            } catch (Exception ex) {
                bStatus.Content = Entity.Extensions.getCompleteExceptionMessage(ex);
            }
        }

        /// <summary>
        /// Loads the double-clicked contact into the editor and marks it as the one being edited.
        /// </summary>
        private void tableContatos_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            contatoSelecionado = Extensions.getIdeFromSelectedItemAndValidateRow(gridContatos, "Ide");
            editContato();
        }

        /// <summary>
        /// Delete removes the selected contact. Escape leaves edit mode and clears the fields, but
        /// only while a contact is being edited.
        /// </summary>
        private void gridContatos_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Delete)
                try {
                    delContato();
                } catch (Exception ex) {
                    bStatus.Content = ex.Message;
                }
            else if (e.Key == Key.Escape) {
                if (contatoSelecionado != Guid.Empty) {
                    contatoSelecionado = System.Guid.Empty;
                    clearContato();
                }
            }
        }

        /// <summary>
        /// If no contact has the selected Ide, the fields are left as they were.
        /// </summary>
        void editContato() {
            var item = selContatos.FirstOrDefault(i => i.Ide.Equals(contatoSelecionado));
            if (item != null) {
                // The combos are matched on the string form of the stored integers, for example
                // Tipo 2 selects the item whose value is "2".
                Extensions.selectIndexFromStringValue(cbTipo_Contato, item.Tipo.ToString());
                Extensions.selectIndexFromStringValue(cbeContatoTipoFisicaOuJuridica, item.TipoFisicaOuJuridica.ToString());
                txtContatoNome.EditValue = item.Nome;
                txtContatoInscricaoEstadual.EditValue = item.InscricaoEstadual;
                txtContatoCnpj.EditValue = item.Cnpj;
                txtContatoTelefone.EditValue = item.Telefone;
                txtContatoEmail.EditValue = item.Email;
                txtNascimentoDependente.EditValue = item.NascimentoDependente;
            }
        }

        void delContato() {
            // Deletion is handed to the BLL with the full list and the selected row's Ide, then
            // the grid is rebound to the contacts not marked Apagado.
            BLL.Cli_For_ContatoBLL.delAndValidar(selContatos, Extensions.getIdeFromSelectedItemAndValidateRow(gridContatos, "Ide"));
            gridContatos.ItemsSource = selContatos.Where(i => i.Status.isNotApagado()).ToList();
            gridContatos.RefreshData();
        }

        void clearContato() {
            // Both combos go back to their first item, and the text fields are emptied.
            cbTipo_Contato.SelectedIndex = cbeContatoTipoFisicaOuJuridica.SelectedIndex = 0;
            txtContatoEmail.EditValue = txtContatoTelefone.EditValue = txtContatoCnpj.EditValue = txtContatoInscricaoEstadual.EditValue = txtContatoNome.EditValue = txtNascimentoDependente.EditValue = string.Empty;

            // Reapplies the CPF or CNPJ labels and mask to match the first type item.
            fillContatoTipoFisicaOuJuridica();
        }

        private void cbeContatoTipoFisicaOuJuridica_SelectedIndexChanged(object sender, RoutedEventArgs e) {
            fillContatoTipoFisicaOuJuridica();
        }

        /// <summary>
        /// Same switch as fillCbFisica, for the contact editor. Individual is recognised by
        /// comparing the item value with the FISICA enum value written as a number string.
        /// </summary>
        void fillContatoTipoFisicaOuJuridica() {
            try {
                if ((cbeContatoTipoFisicaOuJuridica.SelectedItem as Util.CustomClasses.ItemCombobox ?? new Util.CustomClasses.ItemCombobox()).Value
                    .Equals(Cli_For.FISICA_JURIDICA.FISICA.toInt().ToString())) {
                    lblContatoCnpj.Label = "CPF";
                    lblContatoInscricaoEstadual.Label = "RG";
                    txtContatoCnpj.Text = string.Empty;
                    (txtContatoCnpj as TextEdit).Mask = "###.###.###-##";
                } else {
                    lblContatoCnpj.Label = "CNPJ";
                    lblContatoInscricaoEstadual.Label = "IE";
                    txtContatoCnpj.Text = string.Empty;
                    (txtContatoCnpj as TextEdit).Mask = "##.###.###/####-##";
                }
            } catch (Exception ex) { bStatus.Content = Extensions.getCompleteExceptionMessage(ex); }
        }

        #endregion

        #region movimento

        private void btnVisualizarMovimento_Click(object sender, RoutedEventArgs e) {
            // The filters are copied into fields first, because the query handler runs later and
            // reads these fields rather than the editors.
            dataINMovimento = App.getDateTimeEdit((txtDataINMovimento as DateEdit).DisplayText);
            dataFNMovimento = App.getDateTimeEdit((txtDataFNMovimento as DateEdit).DisplayText);
            tipoMovimento = Extensions.getStringValue(cbTipoMovimento);
            gcMovimento.ShowLoadingPanel = true;
            // Each click builds a new feedback source keyed on the Ide column and binds it to the
            // grid, replacing the previous source.
            var linqMovimento = new DevExpress.Data.Linq.LinqInstantFeedbackSource() { KeyExpression = "Ide" };
            linqMovimento.GetQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linqMovimento_GetQueryable);
            linqMovimento.DismissQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(linqMovimento_DismissQueryable);
            gcMovimento.ItemsSource = linqMovimento;
        }

        private void tableViewMovimento_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
            callDetailHistorico();
        }

        /// <summary>
        /// Exactly one row must be selected; zero or several rows raise the message.
        /// </summary>
        void validSelectedMovRow() {
            if (tableViewMovimento.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro.");
        }

        void callDetailHistorico() {
            try {
                validSelectedMovRow();
                // The movement's Ide is read from the selected row's display text and parsed as a
                // Guid. A parse failure ends in the same status-bar message as any other error.
                string ide_mov = gcMovimento.GetCellDisplayText(
                    int.Parse(tableViewMovimento.Grid.GetSelectedRowHandles().GetValue(0).ToString()),
                    tableViewMovimento.Grid.Columns["Ide"]).ToString();
                var obj = BLL.MovimentoBLL.get(Guid.Parse(ide_mov));

                // Type "S" opens the exit screen and "E" the entry screen, both non-modal. Any
                // other type reports that the movement has no detail.
                if (obj.Tipo.Equals("S")) {
                    Comercial.SaidaUI mov = new Comercial.SaidaUI(obj);
                    mov.Show();
                } else if (obj.Tipo.Equals("E")) {
                    Estoque.EntradaUIs.EntradaUI mov = new Estoque.EntradaUIs.EntradaUI(obj);
                    mov.Show();
                } else
                    throw new Util.Exceptions.ExceptionFP("Movimento não possui detalhamento");
            } catch (Exception ex) {
                bStatus.Content = Extensions.getExceptionMessage(ex);
            }
        }

        /// <summary>
        /// The query returns this client's movements (selectedObject.Ide) within the captured date
        /// range and type, filtered by issue date. The data context created here travels in e.Tag
        /// and is disposed by DismissQueryable.
        /// </summary>
        private void linqMovimento_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e) {
            var con = new ormDataContext();
            e.QueryableSource = BLL.MovimentoBLL.listAll(dataINMovimento, dataFNMovimento, tipoMovimento, tipoBuscaMovimento: Movimento.TIPO_BUSCA_MOVIMENTO.DATA_EMISSAO, cliente: selectedObject.Ide);
            e.Tag = con;
        }

        private void linqMovimento_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e) {
            (e.Tag as ormDataContext).Dispose();
        }

        /// <summary>
        /// Hides the loading panel and tells the user when the result set is empty.
        /// </summary>
        private void gridControlMovimento_AsyncOperationCompleted(object sender, RoutedEventArgs e) {
            gcMovimento.ShowLoadingPanel = false;
            if (gcMovimento.VisibleRowCount == 0)
                bStatus.Content = "Nenhum registro localizado";
            else
                bStatus.Content = string.Empty;
        }

        private void gridControlMovimento_AsyncOperationStarted(object sender, RoutedEventArgs e) {
            gcMovimento.ShowLoadingPanel = true;
        }

        /// <summary>
        /// Ctrl+C copies the selected movement's Ide to the clipboard. This happens only with
        /// exactly one row selected and Control as the only modifier, so Ctrl+Shift+C does nothing.
        /// </summary>
        private void gcMovimento_KeyUp(object sender, KeyEventArgs e) {
            // ctrl + c
            if (e.Key == Key.C && Keyboard.Modifiers == ModifierKeys.Control) {
                if (tableViewMovimento.Grid.GetSelectedRowHandles().Length == 1) {
                    string ide_mov = gcMovimento.GetCellDisplayText(
                        int.Parse(tableViewMovimento.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableViewMovimento.Grid.Columns["Ide"]).ToString();
                    Clipboard.SetText(ide_mov);
                }
            }
        }

        /// <summary>
        /// An invoice number of 0 in either note column is shown blank. Any other number, or a null
        /// value, keeps the grid's default text.
        /// </summary>
        private void gridControlMovimento_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.Column.FieldName.Equals("NFe__Numero_Nota")) {
                if (e.Value != null)
                    if ((int)e.Value == 0)
                        e.DisplayText = string.Empty;
                    else return;
            } else if (e.Column.FieldName.Equals("NFCe__Numero_Nota")) {
                if (e.Value != null)
                    if ((int)e.Value == 0)
                        e.DisplayText = string.Empty;
                    else return;
            }
        }
        #endregion
    }
}
