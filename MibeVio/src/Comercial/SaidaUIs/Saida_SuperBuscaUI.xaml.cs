/*
 * Collects the filter criteria for a search over outgoing movements and service orders in a modal
 * dialog: dates, client, outgoing operation, seller, technician, opening user, city, OS type,
 * situation and priority, note numbers, and ten configurable custom fields. The constructor fills
 * combos, blanks every control, then applies the caller's values and ends with fillForm so the
 * selected entities show up. Each entity picker works the same way: a code box opened with the
 * Down arrow or a button into a modal search, a LostFocus handler that looks up a typed code, and
 * a fill method that writes the held entity back as code plus name label. The sel* fields are the
 * state shared by all of them, and they hold the result after confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Ribbon;
using Entity;
using Entity.Enumerators.ConfiguracaoEnumerators.FuncionarioEnumerators;
using Util;
using Util.Collections;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using Entity.Configs;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Configuracoes.OperacaoUIs;
using MibeVio.CRM;
using MibeVio.CRM.CidadesUIs;
using FuncionarioUI_Search = MibeVio.Configuracoes.FuncionarioUIs.FuncionarioUI_Search;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class Saida_SuperBuscaUI : IDisposable
    {
        /// <summary>
        /// Held selections: pickers and lookups replace these objects, and the fill methods show a
        /// code of zero as a blank box, so an empty object means nothing chosen.
        /// </summary>
        public Funcionario selVendedor = new Funcionario();
        public Cli_For selCliente = new Cli_For();
        public Operacao selOperacao = new Operacao();
        public Funcionario selTecnico = new Funcionario();
        public Funcionario selUsuarioAbertura = new Funcionario();
        public OS_Situacao selSituacaoOS = new OS_Situacao();
        public OS_Tipo selTipoOS = new OS_Tipo();
        public Cidades selCidade = new Cidades();
        /// <summary>
        /// Replaced by DadosOSConfigBLL.get every time fillCampoPersonalizado runs; supplies the
        /// label, mask and placeholder of each of the ten custom fields.
        /// </summary>
        public MovimentoOsConfig osConfig = new MovimentoOsConfig();
        public Movimento_OS movOS = new Movimento_OS();
        /// <summary>
        /// Item sources of the OS type and situation combos, blank entry first; kept as fields so
        /// the constructor can find the item whose Ide matches the caller's value.
        /// </summary>
        List<OS_Tipo> tiposOS;
        List<OS_Situacao> situacaoOS;

        /// <summary>
        /// Prefills the filter from a previous search: Guid parameters are resolved through the BLL
        /// lookups, numeric ones only fill their box when positive, and enum parameters pick a
        /// combo item by their int value.
        /// </summary>
        public Saida_SuperBuscaUI(DateRange dateRange, Guid ideCliente, int seq, int serie, int notaInicial, int notaFinal, int intOperacao, Movimento.TIPO_BUSCA_MOVIMENTO efetivacao, Guid ide, TipoData tipoDataOS, Guid situacaoOSIde, int numOS, string campo1, Guid tecnicoOSIde, Guid usuarioAberturaOSIde, Guid tipoOSIde, int prioridade, Guid vendedorIde, Cidades cidade, string campo2, string campo3, string campo4, string campo5, string campo6, string campo7, string campo8, string campo9, string campo10, Movimento.SITUACAO_MOVIMENTO situacao, Movimento_NFe.SITUACAO_BUSCA_VENDA situacaoNota)
        {
            App.valCurrentUserActive();

            InitializeComponent();

            // Puts every control into its blank state first, so the steps below only need to set
            // what the caller actually supplied.
            clearForm();
            // Combo items must exist before the type-of-date, effectivation, priority, OS type and
            // OS situation selections made below.
            fillCombosOS();
            cbTipoData.selectIndexFromIntValue(tipoDataOS.toInt());

            // Only fetched into the fields here; code box and name label are written by fillForm
            // at the end.
            selCliente = BLL.Cli_ForBLL.get(ideCliente);
            selOperacao = BLL.OperacaoBLL.get(intOperacao);

            txtSearch_DataIN.EditValue = dateRange.StartDate;
            txtSearch_DataFN.EditValue = dateRange.EndDate;
            txtIde.EditValue = ide.Equals(Guid.Empty) ? string.Empty : ide.ToString();
            cbEfetivacao.selectIndexFromIntValue(efetivacao.toInt());
            // A zero or negative value keeps the box empty from clearForm, e.g. serie 0 leaves
            // txtSerie blank instead of showing 0.
            if (seq.isGreaterThanZero()) txtSequencia.EditValue = seq;
            if (serie.isGreaterThanZero()) txtSerie.EditValue = serie;
            if (notaInicial.isGreaterThanZero()) txtNotaInicial.EditValue = notaInicial;
            if (notaFinal.isGreaterThanZero()) txtNotaFinal.EditValue = notaFinal;
            if (numOS.isGreaterThanZero()) txtNumOS.EditValue = numOS;
            // The priority combo is matched by text, so prioridade 2 selects the item whose value
            // string is "2".
            cbxPrioridade.selectIndexFromStringValue(prioridade.ToString());
            // When no item has the given Ide, FirstOrDefault yields null and the combo ends with
            // no selected item.
            cbxTipoOS.SelectedItem = tiposOS.Where(i => i.Ide.Equals(tipoOSIde)).FirstOrDefault();
            cbSituacaoOS.SelectedItem = situacaoOS.Where(i => i.Ide.Equals(situacaoOSIde)).FirstOrDefault();
            // The note-status and situation items are added here, after clearForm has already set
            // these combos' index. The lines that select the note status and the situation
            // therefore run only once the items exist.
            cbSituacaoNota.Items.AddRange(Util.Enum<Movimento_NFe.SITUACAO_BUSCA_VENDA>.toItemCombobox.ToArray());
            cbSituacao.Items.AddRange(Util.Enum<Movimento.SITUACAO_MOVIMENTO>.toItemCombobox.ToArray());
            // Each employee role is fetched by its Ide and displayed later by fillForm.
            selTecnico = BLL.FuncionarioBLL.get(tecnicoOSIde);
            selUsuarioAbertura = BLL.FuncionarioBLL.get(usuarioAberturaOSIde);
            selVendedor = BLL.FuncionarioBLL.get(vendedorIde);
            // The city object is taken as passed, without a lookup, so its Id, Cidade and UF are
            // shown exactly as the caller built them.
            selCidade = cidade;
            txtCampo1.EditValue = campo1;
            txtCampo2.EditValue = campo2;
            txtCampo3.EditValue = campo3;
            txtCampo4.EditValue = campo4;
            txtCampo5.EditValue = campo5;
            txtCampo6.EditValue = campo6;
            txtCampo7.EditValue = campo7;
            txtCampo8.EditValue = campo8;
            txtCampo9.EditValue = campo9;
            txtCampo10.EditValue = campo10;
            cbSituacao.selectIndexFromIntValue(situacao.toInt());
            cbSituacaoNota.selectIndexFromIntValue(situacaoNota.toInt());
            // Runs last so the fetched entities reach their boxes; it also rebuilds the
            // custom-field layout, but only visibility, label and mask change, so the campo texts
            // set above remain.
            fillForm();

            txtSearch_DataIN.Focus();

            // A class handler applies to every TextEdit in the application, not only this window's
            // editors.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit),
            UIElement.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                var textEdit = (DevExpress.Xpf.Editors.TextEdit)s;
                // BeginInvoke defers SelectAll until the dispatcher has finished processing the
                // focus change, so the whole text is selected when the editor is entered.
                textEdit.Dispatcher.BeginInvoke((SimpleDelegate)textEdit.SelectAll);
            }));
        }

        /// <summary>
        /// Resets all selections to empty objects and all editors to blank; also used by the Clear
        /// button, so it must leave the form valid for a new search.
        /// </summary>
        private void clearForm()
        {
            selVendedor = new Funcionario();
            selTecnico = new Funcionario();
            selUsuarioAbertura = new Funcionario();
            selCliente = new Cli_For();
            selOperacao = new Operacao();
            selCidade = new Cidades();
            // Called right after the reset so every code box and name label shows blank; this also
            // reloads the custom-field configuration.
            fillForm();

            txtSequencia.EditValue = string.Empty;
            txtSerie.EditValue = string.Empty;
            txtNotaInicial.EditValue = string.Empty;
            txtNotaFinal.EditValue = string.Empty;
            // Both ends of the range start at the current moment, so a cleared form searches a
            // single day.
            txtSearch_DataIN.EditValue = txtSearch_DataFN.EditValue = DateTime.Now;
            txtIde.EditValue = string.Empty;
            cbEfetivacao.SelectedIndex = 0;
            cbTipoData.SelectedIndex = 0;
            // Index 0 of the OS type and situation combos is the blank entry added by
            // fillComboTipoOS and fillComboSituacaoOS.
            cbxTipoOS.SelectedIndex = 0;
            cbSituacaoOS.SelectedIndex = 0;
            cbxPrioridade.SelectedIndex = 0;
            cbSituacaoNota.SelectedIndex = 0;
            txtNumOS.EditValue = string.Empty;
            txtSearch_DataIN.Focus();
            txtCampo1.EditValue = string.Empty;
            txtCampo2.EditValue = string.Empty;
            txtCampo3.EditValue = string.Empty;
            txtCampo4.EditValue = string.Empty;
            txtCampo5.EditValue = string.Empty;
            txtCampo6.EditValue = string.Empty;
            txtCampo7.EditValue = string.Empty;
            txtCampo8.EditValue = string.Empty;
            txtCampo9.EditValue = string.Empty;
            txtCampo10.EditValue = string.Empty;
            cbSituacao.SelectedIndex = 0;
        }

        private void fillForm()
        {
            fillCliente();
            fillOperacao();
            fillFuncionario(TipoSearchFuncionario.VEN);
            fillFuncionario(TipoSearchFuncionario.TEC);
            fillFuncionario(TipoSearchFuncionario.USU);
            fillCidade();
            fillCampoPersonalizado();
        }

        #region Controles do usuário

        /// <summary>
        /// A true DialogResult makes ShowDialog return true, which is how the opener learns the
        /// sel* fields and editors hold a confirmed filter.
        /// </summary>
        private void btnConfirmar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void btnLimpar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            clearForm();
        }

        /// <summary>
        /// Closes with DialogResult left unset, so ShowDialog does not report true.
        /// </summary>
        private void btnCancelar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        #region Cliente

        /// <summary>
        /// Shows the held client's code and name; a code of zero is turned into an empty box, e.g.
        /// an empty Cli_For shows "" instead of "0".
        /// </summary>
        private void fillCliente()
        {
            txtCliente.Text = selCliente.Codigo.ToString();
            lblCliente__Nome.Label = selCliente.Nome;

            if (selCliente.Codigo.isZero()) txtCliente.Text = string.Empty;
        }

        /// <summary>
        /// Opens the client search modally with the typed text as its starting filter and keeps
        /// whatever the search window holds as selectedObject once it closes.
        /// </summary>
        private void callSearchCliente(string start_filtro)
        {
            using (var swt = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTE, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.SAIDAS_1))
            {
                swt.ShowDialog();
                selCliente = swt.selectedObject;
                fillCliente();
            }
        }

        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The Down arrow opens the search with the current text, e.g. typing "12" and pressing
            // Down starts the list filtered by "12".
            if (e.Key.Equals(Key.Down)) callSearchCliente(txtCliente.Text);
        }

        /// <summary>
        /// Resolves a typed client code; anything that is not a whole number, or an empty box,
        /// clears the selection.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtCliente.DisplayText.isNotEmpty())
            {
                //verifica se o valor digitado é um número
                if (long.TryParse(txtCliente.Text, out _)) selCliente = BLL.Cli_ForBLL.get(txtCliente.getLongValue());
                else selCliente = new Cli_For();
            }
            else selCliente = new Cli_For();
            // Runs on every branch so the box always reflects the held client, e.g. typing "abc"
            // leaves an empty box and an empty label.
            fillCliente();
        }

        /// <summary>
        /// Opens the client registration window and adopts its selectedObject; an ExceptionFP goes
        /// to the status bar, other exceptions to a message box.
        /// </summary>
        private void newCliente_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                using (var cliUI = new CRM.ClienteUI(true)) { cliUI.ShowDialog(); selCliente = cliUI.selectedObject; fillCliente(); }
            }
            catch (ExceptionFP exceptionFP) { bStatus.Content = exceptionFP.getExceptionMessage(); }
            catch (Exception ex) { MessageBox.Show(ex.getExceptionMessage()); }
        }

        private void searchCliente_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callSearchCliente(txtCliente.Text);
        }

        #endregion

        #region Operação

        /// <summary>
        /// Resolves a typed operation number after checking it with validOperacao for the logged-in
        /// user; the lookup is limited to outgoing operations.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (txtOperacao.DisplayText.isNotEmpty())
                {
                    //verifica se o valor digitado é um número
                    if (int.TryParse(txtOperacao.Text, out _))
                    {
                        //verifica se a operacao digitada é válida
                        BLL.FuncionarioBLL.validOperacao(Login.get.User, txtOperacao.getIntValue());
                        selOperacao = BLL.OperacaoBLL.get(txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.SAIDA);
                    }
                    else selOperacao = new Operacao();
                }
                else selOperacao = new Operacao();
                fillOperacao();
            }
            catch (ExceptionFP exceptionFP)
            {
                // Any failure in validation or lookup clears the operation, so a rejected code
                // never stays in the box.
                selOperacao = new Operacao();
                fillOperacao();
                bStatus.Content = exceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                selOperacao = new Operacao();
                fillOperacao();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Same display rule as for the client: code zero shows as an empty box.
        /// </summary>
        void fillOperacao()
        {
            txtOperacao.Text = selOperacao.Codigo.ToString();
            lblOperacao__Nome.Label = selOperacao.Nome;
            if (selOperacao.Codigo == 0) txtOperacao.Text = string.Empty;
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchOperacao(txtOperacao.Text);
        }

        private void callSearchOperacao(string start_filtro)
        {
            // The search is restricted to outgoing operations by passing the SAIDA value converted
            // to a char and then to a one-character string.
            using (var swt = new OperacaoSearchUI(start_filtro, ((char)Operacao.ENTRADA_SAIDA.SAIDA).ToString(), string.Empty, false))
            {
                swt.ShowDialog();
                selOperacao = swt.selectedObject;
                fillOperacao();
            }
        }

        private void searchOperacao_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callSearchOperacao(txtOperacao.Text);
        }

        #endregion

        #region Funcionario

        /// <summary>
        /// Shared LostFocus logic for the three employee roles: reads the role's box, looks up a
        /// numeric code, rejects inactive employees and clears the role on empty or non-numeric
        /// text.
        /// </summary>
        void verificaFuncionario(TipoSearchFuncionario tipoFunc)
        {
            try
            {
                string valor = string.Empty;
                switch (tipoFunc)
                {
                    case TipoSearchFuncionario.USU:
                        valor = txtUsuarioAbertura.Text;
                        break;
                    case TipoSearchFuncionario.TEC:
                        valor = txtTecnico.Text;
                        break;
                    case TipoSearchFuncionario.VEN:
                        valor = txtVendedor.Text;
                        break;
                }

                if (valor.isNotEmpty())
                {
                    //verifica se o valor digitado é um número
                    if (int.TryParse(valor, out _))
                    {
                        switch (tipoFunc)
                        {
                            case TipoSearchFuncionario.USU:
                                selUsuarioAbertura = BLL.FuncionarioBLL.get(txtUsuarioAbertura.getIntValue());
                                break;
                            case TipoSearchFuncionario.TEC:
                                selTecnico = BLL.FuncionarioBLL.get(txtTecnico.getIntValue());
                                break;
                            case TipoSearchFuncionario.VEN:
                                selVendedor = BLL.FuncionarioBLL.get(txtVendedor.getIntValue());
                                break;
                        }

                        // Any role other than USU or TEC falls through to the seller.
                        var funcionario = tipoFunc == TipoSearchFuncionario.USU ? selUsuarioAbertura
                            : tipoFunc == TipoSearchFuncionario.TEC ? selTecnico : selVendedor;
                        if (funcionario.Inativo)
                        {
                            resetarFuncionario(tipoFunc);
                            fillFuncionario(tipoFunc);
                            // Caught by the ExceptionFP handler below, which refills the box after
                            // the reset and shows the message in the status bar.
                            throw new ExceptionFP("Funcionário informado está inativo");
                        }
                    }
                    else
                    {
                        resetarFuncionario(tipoFunc);
                    }
                }
                else
                {
                    resetarFuncionario(tipoFunc);
                }
                fillFuncionario(tipoFunc);
            }
            catch (ExceptionFP exceptionFP)
            {
                // Redisplays the role so the box matches the selection left by the reset.
                fillFuncionario(tipoFunc);
                bStatus.Content = exceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                // Other exceptions only show a message; the role's selection and box stay as they
                // were when the error occurred.
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Clears only the selection of the given role; the other two keep their employee.
        /// </summary>
        private void resetarFuncionario(TipoSearchFuncionario tipoFunc)
        {
            switch (tipoFunc)
            {
                case TipoSearchFuncionario.USU:
                    selUsuarioAbertura = new Funcionario();
                    break;
                case TipoSearchFuncionario.TEC:
                    selTecnico = new Funcionario();
                    break;
                case TipoSearchFuncionario.VEN:
                    selVendedor = new Funcionario();
                    break;
            }
        }

        /// <summary>
        /// Writes the role's employee to its code box and label, with code zero shown as an empty
        /// box.
        /// </summary>
        void fillFuncionario(TipoSearchFuncionario tipoFunc)
        {
            switch (tipoFunc)
            {
                case TipoSearchFuncionario.USU:
                    txtUsuarioAbertura.Text = selUsuarioAbertura.Codigo.ToString();
                    lblUsuarioAbertura.Label = selUsuarioAbertura.Nome;
                    if (selUsuarioAbertura.Codigo == 0) txtUsuarioAbertura.Text = string.Empty;
                    break;
                case TipoSearchFuncionario.TEC:
                    txtTecnico.Text = selTecnico.Codigo.ToString();
                    lblTecnico__Nome.Label = selTecnico.Nome;
                    if (selTecnico.Codigo == 0) txtTecnico.Text = string.Empty;
                    break;
                case TipoSearchFuncionario.VEN:
                    txtVendedor.Text = selVendedor.Codigo.ToString();
                    lblVendedor__Nome.Label = selVendedor.Nome;
                    if (selVendedor.Codigo == 0) txtVendedor.Text = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Opens the employee search modally and stores its selectedObject in the field of the
        /// requested role; one method serves seller, technician and opening user.
        /// </summary>
        void callSearchFuncionario(string start_filtro, TipoSearchFuncionario tipoFunc)
        {
            try
            {
                using (var swt = new FuncionarioUI_Search(start_filtro, true, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO))
                {
                    swt.ShowDialog();
                    switch (tipoFunc)
                    {
                        case TipoSearchFuncionario.USU:
                            selUsuarioAbertura = swt.selectedObject;
                            break;
                        case TipoSearchFuncionario.TEC:
                            selTecnico = swt.selectedObject;
                            break;
                        case TipoSearchFuncionario.VEN:
                            selVendedor = swt.selectedObject;
                            break;
                    }
                    fillFuncionario(tipoFunc);
                }
            }
            catch (Exception)
            {
                // Exceptions go up unchanged, so each calling handler decides between status bar
                // and message box.
                throw;
            }

        }

        /// <summary>
        /// Down arrow opens the technician search; ExceptionFP messages go to the status bar,
        /// others to a message box.
        /// </summary>
        private void txtTecnico_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchFuncionario(txtTecnico.Text, TipoSearchFuncionario.TEC);
            }
            catch (ExceptionFP exceptionFP)
            {
                bStatus.Content = exceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Same as the technician handler, for the opening user.
        /// </summary>
        private void txtUsuarioAbertura_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchFuncionario(txtUsuarioAbertura.Text, TipoSearchFuncionario.USU);
            }
            catch (ExceptionFP exceptionFP)
            {
                bStatus.Content = exceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Technician and opening-user boxes are checked through the shared verificaFuncionario.
        /// </summary>
        private void txtTecnico_LostFocus(object sender, RoutedEventArgs e)
        {
            verificaFuncionario(TipoSearchFuncionario.TEC);
        }

        private void txtUsuarioAbertura_LostFocus(object sender, RoutedEventArgs e)
        {
            verificaFuncionario(TipoSearchFuncionario.USU);
        }

        /// <summary>
        /// The search buttons catch the same way as the Down-arrow handlers.
        /// </summary>
        private void searchTecnico_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                callSearchFuncionario(txtTecnico.Text, TipoSearchFuncionario.TEC);
            }
            catch (ExceptionFP exceptionFP)
            {
                bStatus.Content = exceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchUsuarioAbertura_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                callSearchFuncionario(txtUsuarioAbertura.Text, TipoSearchFuncionario.USU);
            }
            catch (ExceptionFP exceptionFP)
            {
                bStatus.Content = exceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion

        #region Cidades

        /// <summary>
        /// Down arrow opens the city search with the typed text as starting filter.
        /// </summary>
        private void txtCidade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchCidade(txtCidade.Text);
        }

        /// <summary>
        /// The city search returns its choice in selObj, which replaces selCidade.
        /// </summary>
        private void callSearchCidade(string start_filtro)
        {
            using (var swt = new CidadesSearch(start_filtro))
            {
                swt.ShowDialog();
                selCidade = swt.selObj;
                fillCidade();
            }
        }

        private void fillCidade()
        {
            // Cities use Id instead of Codigo, with the same rule: an Id of 0 or less shows an
            // empty box.
            txtCidade.Text = selCidade.Id > 0 ? selCidade.Id.ToString() : string.Empty;
            lblCidade__Nome.Label = selCidade.Cidade;
            lblUF__Nome.Label = selCidade.UF;
        }

        private void txtCidade_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            //verifica se o valor digitado é um número
            if (int.TryParse(txtCidade.Text, out _))
            {
                // int.Parse cannot fail here because TryParse already accepted the same text.
                selCidade = BLL.CidadesBLL.get(int.Parse(txtCidade.Text));
                fillCidade();
            }
            else
            {
                // Non-numeric or empty text clears the city and its labels.
                selCidade = new Cidades();
                fillCidade();
            }
        }

        private void searchCidade_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callSearchCidade(txtCidade.Text);
        }

        #endregion

        #region Controles da OS

        /// <summary>
        /// Loads every OS combo and the date-type and effectivation combos; the constructor selects
        /// values in them afterwards.
        /// </summary>
        private void fillCombosOS()
        {
            fillComboTipoOS();
            fillComboSituacaoOS();
            cbxPrioridade.fillFrom_PRIORIDADE(true);
            cbTipoData.fillFrom_TIPO_DATA_COMPLETO();
            cbEfetivacao.fillFrom_TIPO_BUSCA_MOVIMENTO();
        }

        private void fillComboTipoOS()
        {
            tiposOS = new List<OS_Tipo>();
            // A blank item first, so index 0 and an unmatched Ide leave no type chosen while real
            // types follow from the BLL list.
            tiposOS.Add(new OS_Tipo());
            tiposOS.AddRange(BLL.OS_TipoBLL.list(string.Empty).ToList());
            cbxTipoOS.ItemsSource = tiposOS;
        }

        void fillComboSituacaoOS()
        {
            situacaoOS = new List<OS_Situacao>();
            // Same blank-first layout as the OS type list.
            situacaoOS.Add(new OS_Situacao());
            situacaoOS.AddRange(BLL.OS_SituacaoBLL.list(string.Empty).ToList());
            cbSituacaoOS.ItemsSource = situacaoOS;
        }

        /// <summary>
        /// Seller handlers follow the same pattern as technician and opening user.
        /// </summary>
        private void txtVendedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.Down)) callSearchFuncionario(txtVendedor.Text, TipoSearchFuncionario.VEN);
            }
            catch (ExceptionFP exceptionFP)
            {
                bStatus.Content = exceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void searchVendedor_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                callSearchFuncionario(txtVendedor.Text, TipoSearchFuncionario.VEN);
            }
            catch (ExceptionFP exceptionFP)
            {
                bStatus.Content = exceptionFP.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            verificaFuncionario(TipoSearchFuncionario.VEN);
        }
        #endregion

        #region Campos personalizados

        /// <summary>
        /// Shows a custom field only when its configured name is not empty, labels it with that
        /// name and applies the configured mask, which also serves as the display format.
        /// </summary>
        void customizeControlePersonalizadoOS(DevExpress.Xpf.LayoutControl.LayoutItem lly, DevExpress.Xpf.Editors.TextEdit txt, CampoConfigOs configOs)
        {
            if (configOs.CampoNome.isNotEmpty())
            {
                // Showing any one field also shows the tab, so the tab is visible exactly when at
                // least one field is configured.
                lly.Visibility = tiPersonalizado.Visibility = Visibility.Visible;
                lly.Label = configOs.CampoNome;
                txt.Mask = txt.DisplayFormatString = configOs.getMask();
                txt.MaskType = configOs.getMaskType();
                txt.MaskPlaceHolder = configOs.getPlaceHolder();
            }
        }

        /// <summary>
        /// Rebuilds the custom-field area from the stored configuration each time it runs, from
        /// clearForm as well as from fillForm.
        /// </summary>
        private void fillCampoPersonalizado()
        {
            // Everything is collapsed first so that fields without a name stay hidden and a
            // repeated call starts from a clean layout.
            tiPersonalizado.Visibility = Visibility.Collapsed;
            llyCampo1.Visibility = Visibility.Collapsed;
            llyCampo2.Visibility = Visibility.Collapsed;
            llyCampo3.Visibility = Visibility.Collapsed;
            llyCampo4.Visibility = Visibility.Collapsed;
            llyCampo5.Visibility = Visibility.Collapsed;
            llyCampo6.Visibility = Visibility.Collapsed;
            llyCampo7.Visibility = Visibility.Collapsed;
            llyCampo8.Visibility = Visibility.Collapsed;
            llyCampo9.Visibility = Visibility.Collapsed;
            llyCampo10.Visibility = Visibility.Collapsed;

            // Reloaded on every call, so a configuration change is seen the next time the form is
            // filled or cleared.
            osConfig = BLL.Configs.DadosOSConfigBLL.get();
            customizeControlePersonalizadoOS(llyCampo1, txtCampo1, osConfig.Campo1);
            customizeControlePersonalizadoOS(llyCampo2, txtCampo2, osConfig.Campo2);
            customizeControlePersonalizadoOS(llyCampo3, txtCampo3, osConfig.Campo3);
            customizeControlePersonalizadoOS(llyCampo4, txtCampo4, osConfig.Campo4);
            customizeControlePersonalizadoOS(llyCampo5, txtCampo5, osConfig.Campo5);
            customizeControlePersonalizadoOS(llyCampo6, txtCampo6, osConfig.Campo6);
            customizeControlePersonalizadoOS(llyCampo7, txtCampo7, osConfig.Campo7);
            customizeControlePersonalizadoOS(llyCampo8, txtCampo8, osConfig.Campo8);
            customizeControlePersonalizadoOS(llyCampo9, txtCampo9, osConfig.Campo9);
            customizeControlePersonalizadoOS(llyCampo10, txtCampo10, osConfig.Campo10);
        }

        #endregion

        /// <summary>
        /// Adjusts the masks of both date editors to the date type just selected.
        /// </summary>
        private void CbTipoData_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ((DevExpress.Xpf.Editors.ComboBoxEdit)sender).changeMaskDate(txtSearch_DataIN, txtSearch_DataFN, false);
        }

        #region IDisposable

        /// <summary>
        /// Empty: nothing is released, but implementing IDisposable lets the window be opened
        /// inside a using block like the search windows here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// A parameterless void delegate, needed to hand the method group SelectAll to
        /// Dispatcher.BeginInvoke as a Delegate.
        /// </summary>
        private delegate void SimpleDelegate();
    }
}
