/*
 * Event handlers for the client window's lookup and financial-query areas: they load grids and
 * fill form fields from business-layer calls, dialogs and external lookups. The product-movement
 * grid is bound to an instant-feedback source, which asks for its query later through the
 * GetQueryable and DismissQueryable handlers. The cheque, card and installment grids are filled at
 * once from one receivables query that differs only in type and filters. Country and
 * mandatory-seller fields are kept in step with `selPais` and
 * `selectedObject.Vendedor_Obrigatorio` through search dialogs and focus-loss checks. SPC dates,
 * credit limit and freight fields read `configTela`, and the prescription helpers reset the form
 * and its grid.
 */
using DevExpress.Data.Linq;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Entity;
using MibeVio;
using MibeVio.Configuracoes;
using Util.Extensions;
using MibeVio.CRM.PaisesUIs;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Financeiro;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using BLL;
using DevExpress.XtraReports.Parameters;
using SortOrder = DevExpress.Data.ColumnSortOrder;
using Entity.Enumerators;
using BLL.ReceitaWs;
using System.Diagnostics;
using Util.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MibeVio.CRM
{
    public partial class ClienteUI : ThemedWindow
    {
        /// <summary>
        /// Builds a new instant-feedback source on each click. The filter values go into fields
        /// first because the source calls GetQueryable later, and that handler reads these fields
        /// rather than the controls.
        /// </summary>
        private void btnVisualizarMovimentoProduto_Click(object sender, RoutedEventArgs e)
        {
            dataINMovimentoProduto = App.getDateTimeEdit(txtDataINMovimentoProduto.DisplayText);
            dataFNMovimentoProduto = App.getDateTimeEdit(txtDataFNMovimentoProduto.DisplayText);
            tipoMovimentoProduto = cbTipoMovimentoProduto.getStringValue();

            // The loading panel is shown at once; it is hidden again in the
            // AsyncOperationCompleted handler.
            gcMovimentoProduto.ShowLoadingPanel = true;

            LinqInstantFeedbackSource instantFeedbackSource = new LinqInstantFeedbackSource();
            // "Ide" is the key the grid uses to tell rows apart while it loads them in the
            // background.
            instantFeedbackSource.KeyExpression = "Ide";
            instantFeedbackSource.GetQueryable += linqMovimentoProduto_GetQueryable;
            instantFeedbackSource.DismissQueryable += linqMovimentoProduto_DismissQueryable;
            gcMovimentoProduto.ItemsSource = instantFeedbackSource;
        }

        /// <summary>
        /// Supplies the query for the product-movement grid from the stored dates, movement type
        /// and current client Ide. The data context created here is stored in `e.Tag` so that
        /// DismissQueryable can dispose of it when the grid releases the query.
        /// </summary>
        private void linqMovimentoProduto_GetQueryable(object sender, GetQueryableEventArgs e)
        {
            ormDataContext orm = new ormDataContext();
            e.QueryableSource = BLL.Movimento_ProdutoBLL.listByCliente(dataINMovimentoProduto, dataFNMovimentoProduto, tipoMovimentoProduto, selectedObject.Ide);
            e.Tag = orm;
        }

        /// <summary>
        /// Disposes of the data context that GetQueryable placed in `e.Tag`, so each query's
        /// context is released.
        /// </summary>
        private void linqMovimentoProduto_DismissQueryable(object sender, GetQueryableEventArgs e)
        {
            ormDataContext orm = (ormDataContext)e.Tag;
            orm.Dispose();
        }

        /// <summary>
        /// Hides the loading panel when a background load ends. If no rows are visible, a "no
        /// records" message is written to the status bar; otherwise the status bar is cleared.
        /// </summary>
        private void gridControlMovimentoProduto_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gcMovimentoProduto.ShowLoadingPanel = false;
            if (gcMovimentoProduto.VisibleRowCount == 0)
                bStatus.Content = "Nenhum registro localizado";
            else
                bStatus.Content = String.Empty;
        }

        private void gridControlMovimentoProduto_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gcMovimentoProduto.ShowLoadingPanel = true;
        }

        /// <summary>
        /// A country Codigo of 0 means no country is selected, so the code box is left blank rather
        /// than showing "0".
        /// </summary>
        private void fillPais()
        {
            txtPais.Text = selPais.Codigo.Equals(0) ? String.Empty : selPais.Codigo.ToString();
            lblPais__Nome.Label = selPais.Nome;
        }

        /// <summary>
        /// Opens the country search dialog with the typed text as its starting filter. After the
        /// dialog closes, its `selectedObject` replaces `selPais`, whatever the user chose in the
        /// dialog.
        /// </summary>
        private void callSearchPais(string start_filtro)
        {
            using (PaisesUIs.Pais_SearchUI form = new PaisesUIs.Pais_SearchUI(start_filtro))
            {
                form.ShowDialog();

                selPais = form.selectedObject;
                fillPais();
            }
        }

        /// <summary>
        /// Opens the country form in new-record mode and adopts the country it returns. Unlike
        /// fillPais, this writes the code even when it is 0. Any exception is shown in the status
        /// bar instead of being raised.
        /// </summary>
        private void newPais_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (PaisUI form = new PaisUI(true))
                {
                    form.ShowDialog();

                    selPais = form.selectedObject;
                    txtPais.Text = selPais.Codigo.ToString();
                    lblPais__Nome.Label = selPais.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The Down arrow key opens the country search, filtered by the text already typed.
        /// </summary>
        private void txtPais_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callSearchPais(txtPais.Text);
        }

        /// <summary>
        /// Resolves the typed country code when the box loses focus. Empty or non-numeric text
        /// gives an empty Pais. A number is looked up through PaisBLL. fillPais then shows the
        /// result either way.
        /// </summary>
        private void txtPais_LostFocus(object sender, RoutedEventArgs e)
        {
            int ide = 0;
            if (!String.IsNullOrEmpty(txtPais.Text))
                if (int.TryParse(txtPais.Text, out ide))
                    selPais = BLL.PaisBLL.get(int.Parse(txtPais.Text));
                else
                    selPais = new Entity.Pais();
            else
                selPais = new Entity.Pais();

            fillPais();
        }

        private void searchPais_Click(object sender, RoutedEventArgs e)
        {
            callSearchPais(txtPais.Text);
        }

        //Aba Financeiro

        private void btnVisualizarCheque_Click(object sender, RoutedEventArgs e)
        {
            dataINCheque = App.getDateTimeEdit(txtDataINCheque.DisplayText);
            dataFNCheque = App.getDateTimeEdit(txtDataFNCheque.DisplayText);

            // Passes a type list holding only the cheque description, plus the current client Ide;
            // the other filter arguments are passed as zero, null or empty.
            gcCheque.ItemsSource = BLL.Financeiro_ContaBLL.listRecebiveisByTipo(dataINCheque, dataFNCheque, new List<string>() { Financeiro_Conta.TIPO.CHEQUE.toStringDescription() }, selectedObject.Ide, 0, null, 0, String.Empty, 0, 0);
        }

        /// <summary>
        /// Blanks two kinds of cell. A Quitacao date equal to 1900-01-01 is treated as "not
        /// settled" and shown empty, and a Valor_Quitado of 0 is shown empty. Null values keep
        /// their default text.
        /// </summary>
        private void gridControlCheque_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName.Equals("Quitacao"))
            {
                if (e.Value != null)
                    if ((DateTime)e.Value == new DateTime(1900, 1, 1))
                        e.DisplayText = String.Empty;
            }
            else if (e.Column.FieldName.Equals("Valor_Quitado"))
            {
                if (e.Value != null)
                    if ((decimal)e.Value == 0)
                        e.DisplayText = String.Empty;
            }
        }

        private void btnVisualizarCartao_Click(object sender, RoutedEventArgs e)
        {
            dataINCartao = App.getDateTimeEdit(txtDataINCartao.DisplayText);
            dataFNCartao = App.getDateTimeEdit(txtDataFNCartao.DisplayText);

            // Same receivables query as the cheque tab, but the type list holds only the card
            // description.
            gcCartao.ItemsSource = BLL.Financeiro_ContaBLL.listRecebiveisByTipo(dataINCartao, dataFNCartao, new List<string>() { Financeiro_Conta.TIPO.CARTAO.toStringDescription() }, selectedObject.Ide, 0, null, 0, String.Empty, 0, 0);
        }

        /// <summary>
        /// Same display rules as the cheque grid: the 1900-01-01 settlement date and a zero settled
        /// amount are shown as blank cells.
        /// </summary>
        private void gridControlCartao_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName.Equals("Quitacao"))
            {
                if (e.Value != null)
                    if ((DateTime)e.Value == new DateTime(1900, 1, 1))
                        e.DisplayText = String.Empty;
            }
            else if (e.Column.FieldName.Equals("Valor_Quitado"))
            {
                if (e.Value != null)
                    if ((decimal)e.Value == 0)
                        e.DisplayText = String.Empty;
            }
        }

        /// <summary>
        /// Shows the mandatory seller's code and name. The code is written first and then cleared
        /// when it is 0, so an empty Funcionario leaves the box blank.
        /// </summary>
        private void fillVendedorObrigatorio()
        {
            txtVendedor.Text = selectedObject.Vendedor_Obrigatorio.Codigo.ToString();
            lblVendedor__Nome.Label = selectedObject.Vendedor_Obrigatorio.Nome;

            if (selectedObject.Vendedor_Obrigatorio.Codigo == 0)
                txtVendedor.Text = string.Empty;
        }

        /// <summary>
        /// Opens the employee search in seller mode with the typed text as its filter. Its
        /// `selectedObject` is assigned directly to the client's mandatory seller once the dialog
        /// closes.
        /// </summary>
        private void callSearchFuncionario(string start_filtro)
        {
            using (FuncionarioUI_Search form = new FuncionarioUI_Search(start_filtro, true, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
            {
                form.ShowDialog();

                selectedObject.Vendedor_Obrigatorio = form.selectedObject;
                fillVendedorObrigatorio();
            }
        }

        /// <summary>
        /// Checks the typed seller code on focus loss. Empty or non-numeric text gives an empty
        /// Funcionario. A valid code is loaded through FuncionarioBLL. An inactive seller is
        /// replaced by an empty Funcionario and the form is refreshed before ExceptionFP is thrown.
        /// That exception is caught just below and shown in the status bar; any other exception
        /// appears in a message box.
        /// </summary>
        private void verificaVendedor()
        {
            try
            {
                if (!String.IsNullOrEmpty(txtVendedor.Text))
                {
                    int ide = 0;
                    if (int.TryParse(txtVendedor.Text, out ide))
                    {
                        selectedObject.Vendedor_Obrigatorio = BLL.FuncionarioBLL.get(int.Parse(txtVendedor.Text));
                        if (selectedObject.Vendedor_Obrigatorio.Inativo)
                        {
                            selectedObject.Vendedor_Obrigatorio = new Funcionario();
                            fillVendedorObrigatorio();
                            throw new ExceptionFP("Vendedor informado está inativo");
                        }
                    }
                    else
                        selectedObject.Vendedor_Obrigatorio = new Funcionario();
                }
                else
                    selectedObject.Vendedor_Obrigatorio = new Funcionario();

                fillVendedorObrigatorio();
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
        /// The Down arrow key opens the seller search. ExceptionFP messages go to the status bar,
        /// and any other exception goes to a message box.
        /// </summary>
        private void txtVendedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchFuncionario(txtVendedor.Text);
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

        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            verificaVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e)
        {
            callSearchFuncionario(txtVendedor.Text);
        }

        private void callConfig()
        {
            try
            {
                ClienteUI_Config frm = new ClienteUI_Config();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Recalculates the limit display with the current editor value after every key release.
        /// </summary>
        private void txtLimiteCredito_KeyUp(object sender, KeyEventArgs e)
        {
            fillLimite(txtLimiteCredito.getDecimalValue());
        }

        private void biConfig_Click(object sender, ItemClickEventArgs e)
        {
            callConfig();
        }

        private void TxtCidade_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                getCodigoIbge();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Looks up the IBGE city and state codes only when both city and UF have text. Both codes
        /// depend on `Cod_Cidade &gt; 0`: when no city matches, the state code is cleared as well,
        /// even if a `Cod_UF` came back.
        /// </summary>
        private void getCodigoIbge()
        {
            if (!string.IsNullOrEmpty(txtCidade.Text) && !string.IsNullOrEmpty(txtUF.Text))
            {
                Cidades cidade = BLL.CidadesBLL.get(txtUF.Text, txtCidade.Text);
                txtCodCidadeIbge.Text = cidade.Cod_Cidade > 0 ? cidade.Cod_Cidade.ToString() : String.Empty;
                txtCodUfIbge.Text = cidade.Cod_Cidade > 0 ? cidade.Cod_UF.ToString() : String.Empty;
            }
            else
            {
                txtCodCidadeIbge.Text = String.Empty;
                txtCodUfIbge.Text = String.Empty;
            }
        }

        /// <summary>
        /// Hides the value/percentage area first, then shows it again unless the "free freight"
        /// option is selected. For free freight, both freight amounts are set to 0m, so no leftover
        /// value stays in the form.
        /// </summary>
        private void fillFreteConta()
        {
            llyFreteValorPercentual.Visibility = Visibility.Collapsed;
            if (cbPorConta.getIntValue().Equals(Movimento.TIPO_FRETE.FRETE_GRATIS.toInt()))
            {
                txtFretePercentual.EditValue = 0m;
                txtFreteValor.EditValue = 0m;
            }
            else
                llyFreteValorPercentual.Visibility = Visibility.Visible;
        }

        private void CbPorConta_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillFreteConta();
        }

        private void btnVisualizarParcelamento_Click(object sender, RoutedEventArgs e)
        {
            callSearchParcelamento();
        }

        /// <summary>
        /// Reads the date range and a single situation from the combo, then runs the receivables
        /// query limited to the installment type and the current client.
        /// </summary>
        private void callSearchParcelamento()
        {
            dataINParcelamento = App.getDateTimeEdit(txtDataINParcelamento.DisplayText);
            dataFNParcelamento = App.getDateTimeEdit(txtDataFNParcelamento.DisplayText);

            List<string> situacao = new List<string>() { cbSituacao.getStringValue() };

            gcParcelamento.ItemsSource = BLL.Financeiro_ContaBLL.listRecebiveisByTipo(dataINParcelamento, dataFNParcelamento, new List<string>() { Financeiro_Conta.TIPO.PARCELAMENTO.toStringDescription() }, selectedObject.Ide, 0, situacao, 0, String.Empty, 0, 0);
        }

        /// <summary>
        /// Proposes a validity date equal to the consultation date plus
        /// `configTela.ValidadeConsultaSpc` days. For example, with a setting of 30, the validity
        /// falls 30 days after the consultation. A default date leaves the validity untouched. A
        /// setting of 0 is not checked here, so the validity equals the consultation date.
        /// </summary>
        private void txtDataConsultaSpc_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var date = txtDataConsultaSpc.getDateTimeValue().Date;
                if (!date.isDefaultDate())
                    txtDataValidadeConsultaSpc.EditValue = date.AddDays(configTela.ValidadeConsultaSpc);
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
        /// Sets the credit limit to a percentage of the salary, rounded to 2 decimals with
        /// Math.Round's default midpoint-to-even rule. For example, a salary of 1234.56 at 15 gives
        /// 185.184, which becomes 185.18. Nothing changes if the salary or the configured
        /// percentage is not positive.
        /// </summary>
        private void btnCalcLimiteCredito_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var salario = txtSalario.DisplayText.toDecimal();

                if (salario > 0 && configTela.PercentualSalario > 0)
                {
                    var limiteCredito = Math.Round((salario * configTela.PercentualSalario) / 100, 2);
                    txtLimiteCredito.EditValue = limiteCredito;
                    fillLimite(limiteCredito);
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

        /// <summary>
        /// Copies registry data into the form, but only for fields that are not empty, so existing
        /// values are never blanked by missing data.
        /// </summary>
        private void fillFormDadosReceita(Entity.Cli_For obj)
        {
            if (obj.Nome.isNotEmpty())
                txtNome.EditValue = obj.Nome;

            if (obj.Fantasia.isNotEmpty())
                txtFantasia.EditValue = obj.Fantasia;

            if (obj.Endereco.isNotEmpty())
                txtEndereco.EditValue = obj.Endereco;

            if (obj.Numero.isNotEmpty())
                txtNum.EditValue = obj.Numero;

            if (obj.Complemento.isNotEmpty())
                txtComplemento.EditValue = obj.Complemento;

            if (obj.Bairro.isNotEmpty())
                txtBairro.EditValue = obj.Bairro;

            if (obj.Cidade.isNotEmpty())
                txtCidade.EditValue = obj.Cidade;

            if (obj.UF.isNotEmpty())
                txtUF.EditValue = obj.UF;

            if (obj.Email.isNotEmpty())
                txtEmail.EditValue = obj.Email;

            if (obj.Fone1.isNotEmpty())
                txtFone1.EditValue = obj.Fone1;

            if (obj.Contato.isNotEmpty())
                txtContato.EditValue = obj.Contato;

            if (obj.CEP.isNotEmpty())
                txtCep.EditValue = obj.CEP;

            // Runs after city and UF have been filled, so the IBGE codes match the address just
            // received.
            getCodigoIbge();

            if (obj.Inscricao.isNotEmpty())
                txtInscricao.EditValue = obj.Inscricao;

            // Assigns the next client code only when the form has none yet, so an existing code is
            // kept.
            if (txtCodigo.DisplayText.isEmpty())
                txtCodigo.EditValue = Cli_ForBLL.nextCodigo();
        }

        /// <summary>
        /// Starts a lookup of the typed document number. With no digits, the field just gets focus.
        /// For a CPF, the digits are copied to the clipboard and the public CPF status page is
        /// opened in the browser, with no data filled in. For other types, the company data is
        /// fetched under a splash screen and passed to fillFormDadosReceita.
        /// </summary>
        private void searchInformacaoClienteCnpjReceita()
        {
            try
            {
                if (txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero().isEmpty())
                    txtCNPJ.Focus();
                else
                {
                    var tipoCliente = cbeFisicaJuridica.getStringValue();
                    if (tipoCliente.Equals(Entity.Cli_For.FISICA_JURIDICA.CPF.toStringDescription()))
                    {
                        Clipboard.SetDataObject(txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero());
                        Process.Start("https://servicos.receita.fazenda.gov.br/Servicos/CPF/ConsultaSituacao/ConsultaPublica.asp");
                    }
                    else
                    {
                        DXSplashScreen.Show<SplashScreen_View>();
                        fillFormDadosReceita(ReceitaWsBLL.getDadosCliente(txtCNPJ.DisplayText));
                        if (DXSplashScreen.IsActive)
                            DXSplashScreen.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The splash screen is closed here too, so it does not stay open when the fetch or
                // the form fill throws.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void BtnSearchInfoReceita_Click(object sender, RoutedEventArgs e)
        {
            searchInformacaoClienteCnpjReceita();
        }

        /// <summary>
        /// The validation call comes first, so any exception it raises stops the clipboard copy and
        /// the browser launch and ends up in the status bar. The UF text must match a SintegraUrl
        /// member name exactly; otherwise Enum.Parse throws and that message goes to the status bar
        /// as well.
        /// </summary>
        private void searchInformacaoClienteIeSefaz()
        {
            try
            {
                ReceitaWsBLL.isValidInformacaoIeSintegra(txtCNPJ.DisplayText, txtUF.DisplayText);

                Clipboard.SetDataObject(txtCNPJ.DisplayText.removeCaracteresExcetoOnlyNumero());

                var url = ((Entity.Enumerators.SintegraUrl)Enum.Parse(typeof(Entity.Enumerators.SintegraUrl), txtUF.DisplayText)).toStringDescription();
                Process.Start(url);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void BtnSearchInfoSefaz_Click(object sender, RoutedEventArgs e)
        {
            searchInformacaoClienteIeSefaz();
        }

        /// <summary>
        /// When the window was opened to add a record for another screen and `confirmOnClose` is
        /// set, the dialog result is set to true while closing, so the caller sees a confirmed
        /// result.
        /// </summary>
        private void ThemedWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (addExterno && confirmOnClose)
                this.DialogResult = true;
        }

        /// <summary>
        /// Same display rules as the cheque and card grids: the 1900-01-01 settlement date and a
        /// zero settled amount are shown empty.
        /// </summary>
        private void gridControlParcelamento_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName.Equals("Quitacao"))
            {
                if (e.Value != null)
                    if ((DateTime)e.Value == new DateTime(1900, 1, 1))
                        e.DisplayText = String.Empty;
            }
            else if (e.Column.FieldName.Equals("Valor_Quitado"))
            {
                if (e.Value != null)
                    if ((decimal)e.Value == 0)
                        e.DisplayText = String.Empty;
            }
        }

        /// <summary>
        /// Only fills in today's date. The validity date is not recomputed here; that happens on
        /// the date field's focus loss or with the validity button.
        /// </summary>
        private void btnDataConsultaSpc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtDataConsultaSpc.EditValue = DateTime.Now.Date;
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
        /// Clears the validity field first, so it stays empty whenever the calculation cannot run.
        /// It needs both a consultation date and a non-zero validity setting. A missing date is
        /// reported before a missing setting, and both messages appear in the status bar.
        /// </summary>
        private void btnDataValidadeConsultaSpc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var date = txtDataConsultaSpc.getDateTimeValue();
                txtDataValidadeConsultaSpc.EditValue = string.Empty;

                if (!date.isDefaultDate() && !configTela.ValidadeConsultaSpc.Equals(0))
                    txtDataValidadeConsultaSpc.EditValue = date.AddDays(configTela.ValidadeConsultaSpc);
                else
                {
                    if (date.isDefaultDate())
                        throw new ExceptionFP("Necessário preencher a data de consulta SPC");
                    else if (configTela.ValidadeConsultaSpc.Equals(0))
                        throw new ExceptionFP("Necessário configurar o prazo de validade das consultas SPC");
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

        #region .:: Receituario ::.

        /// <summary>
        /// Starts a new PessoaReceituario and empties every prescription input: the header data,
        /// the right-eye and left-eye distance and near values, and the frame measurements. The
        /// dependent-type combo goes back to the entry whose value is 0.
        /// </summary>
        private void clearReceituario()
        {
            pessoa = new PessoaReceituario();
            txtData.EditValue = string.Empty;
            txtDataEntrega.EditValue = string.Empty;
            txtNumReceituario.EditValue = string.Empty;
            cbDependenteTipo.selectIndexFromIntValue(0);
            txtDependenteNome.EditValue = string.Empty;
            txtMedicoNome.EditValue = string.Empty;
            txtObsReceituario.EditValue = string.Empty;

            txtEsfDireitoLonge.EditValue = string.Empty;
            txtCilDireitoLonge.EditValue = string.Empty;
            txtEixoDireito.EditValue = string.Empty;
            txtDnpDireito.EditValue = string.Empty;
            txtAltDireito.EditValue = string.Empty;
            txtEsfDireitoPerto.EditValue = string.Empty;
            txtCilDireitoPerto.EditValue = string.Empty;
            txtAdicaoDireito.EditValue = string.Empty;

            txtEsfEsquerdoLonge.EditValue = string.Empty;
            txtCilEsquerdoLonge.EditValue = string.Empty;
            txtEixoEsquerdo.EditValue = string.Empty;
            txtDnpEsquerdo.EditValue = string.Empty;
            txtAltEsquerdo.EditValue = string.Empty;
            txtEsfEsquerdoPerto.EditValue = string.Empty;
            txtCilEsquerdoPerto.EditValue = string.Empty;
            txtAdicaoEsquerdo.EditValue = string.Empty;

            txtAroHorizontal.EditValue = string.Empty;
            txtAroVertical.EditValue = string.Empty;
            txtMaiorDiagonalEd.EditValue = string.Empty;
            txtPonte.EditValue = string.Empty;
            txtArmacaoDetalhe.EditValue = string.Empty;
            txtLenteDetalhe.EditValue = string.Empty;
        }

        /// <summary>
        /// Replaces the client's prescription list with a new empty list and binds the grid to it
        /// again. RefreshData makes the grid show the empty list.
        /// </summary>
        private void clearGridReceituario()
        {
            selectedObject.pessoaReceituarios = new List<PessoaReceituario>();
            gridReceituario.ItemsSource = selectedObject.pessoaReceituarios;
            gridReceituario.RefreshData();
        }

        #endregion
    }
}
