/*
 * Runs the MDF-e manifest editor window. It keeps one Movimento in obj, and every grid and panel
 * reads from it or writes to it. The constructors check the user and permissions, load the
 * vehicle, driver and UF choices, reset obj and the controls to the branch defaults (clearForm),
 * then push obj into every section (fillForm). Adding a related movement, loose invoice, loading
 * or unloading city, route state or driver changes obj's MovimentoMDFe children directly, and the
 * matching fill method then rebinds its grid. Ribbon commands save obj through MovimentoBLL or
 * open dialogs that send, print, close, cancel, export or email it. Each command first checks the
 * status code in obj.Dados_NFe.NFe_Situacao, then re-reads the outcome into the form.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using MibeVio.Comercial.SaidaUIs;
using BLL;
using Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Util.CustomClasses;
using Util.Exceptions;
using Util.Extensions;
using Enumerators = Util.Enumerators;

namespace MibeVio.Comercial.MdfeUIs
{
    /// <summary>
    /// Interaction logic for MdfeUI.xaml
    /// </summary>
    public partial class MdfeUI : DXRibbonWindow
    {
        //VARIAVEL PARA DELEGATE PARA SELEIONAR ITENS
        private delegate void SimpleDelegate();

        /// <summary>
        /// The manifest being edited. clearForm replaces it, and so do the search, send and print
        /// paths, so code should read obj fresh rather than keep a reference to an old instance.
        /// </summary>
        public Movimento obj = new Movimento();
        /// <summary>
        /// Vehicle and driver choices. The first entry of each list is a blank new instance, so
        /// index 0 stands for "nothing selected".
        /// </summary>
        List<Veiculo> lv = new List<Veiculo>();
        List<Funcionario> lc = new List<Funcionario>();
        /// <summary>
        /// Current results of the movement search grid. Movements already on the manifest are
        /// removed from it, and removed ones are added back.
        /// </summary>
        List<Movimento> lmb = new List<Movimento>();
        /// <summary>
        /// Ides of the related movements active on the manifest, recomputed after every add or
        /// remove and used to filter lmb.
        /// </summary>
        List<Guid> listIdeMovAdicinados = new List<Guid>();
        /// <summary>
        /// Cities of the destination UF, kept here so the destination city can be matched by name
        /// (case- and accent-insensitive) against the branch or an unloading city.
        /// </summary>
        List<Cidades> cidadesDestino = new List<Cidades>();

        #region Forms

        /// <summary>
        /// The order matters here: clearForm builds a fresh obj before fillForm shows it.
        /// </summary>
        public MdfeUI() { initializeWindow(); clearForm(); fillForm(); }

        /// <summary>
        /// clearForm replaces obj, so the passed manifest must be assigned after it, and the MDFE
        /// model is set before fillForm reads Dados_NFe.
        /// </summary>
        public MdfeUI(Movimento o) { initializeWindow(); clearForm(); obj = o; obj.setTipo_NFe_Emissao = Movimento_NFe.MODELO.MDFE; fillForm(); }

        /// <summary>
        /// Runs the user and permission checks and logs the access before any data is loaded. A
        /// failing check here stops construction of the window.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();
            InitializeComponent();
            BLL.CommonBLL.valPermissao(Entity.Tela.MDFe, Tipo.EXIBIR);
            BLL.LogBLL.save(Tipo.EXIBIR, Entity.Tela.MDFe.logAcessou(), Entity.Tela.MDFe);

            // The placeholder driver at index 0 is what cbCondutores_SelectedIndexChanged treats
            // as "type a driver by hand".
            lc = new List<Funcionario> { new Funcionario() };
            lc.AddRange(FuncionarioBLL.listCondutores());
            cbCondutores.ItemsSource = lc;

            // The vehicle list holds only active vehicles after the placeholder, so a saved
            // manifest whose vehicle is no longer active finds no index in fillForm.
            lv = new List<Veiculo> { new Veiculo() };
            lv.AddRange(VeiculoBLL.listAllAtivos());
            cbVeiculo.ItemsSource = lv;

            // The states by their abbreviation, which the manifest stores and compares with the
            // branch's and the cities' UF.
            var ufs = Enum.GetValues(typeof(Enumerators.UF)).OfType<Enumerators.UF>().Distinct()
                .ToList().Select(i => new ItemCombobox()
                {
                    Text = i.toStringDescription(),
                    Value = i.toStringDescription()
                })
                .ToArray();
            // The same ItemCombobox array is shared by all six UF combos, each listing every UF
            // description once.
            cbUFNFeAvulsa.Items.AddRange(ufs);
            cbUFDescarregamento.Items.AddRange(ufs);
            cbUFPercurso.Items.AddRange(ufs);
            cbUFCarregamento.Items.AddRange(ufs);
            cbUFOrigem.Items.AddRange(ufs);
            cbUFDestino.Items.AddRange(ufs);

            // RegisterClassHandler attaches to the TextEdit class, so the select-all-on-focus
            // behaviour reaches every TextEdit in the application, not only this window's.
            EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                TextEdit textEdit = (TextEdit)s;
                // SelectAll is queued through the dispatcher rather than called directly, so it
                // runs after the focus change has finished and the editor does not undo the
                // selection.
                textEdit.Dispatcher.BeginInvoke(new SimpleDelegate(textEdit.SelectAll), new object[0]);
            }));
        }

        /// <summary>
        /// Pushes obj into every section. The related-movement Ides must be rebuilt first because
        /// fillMovInMDFe uses them to filter the search grid.
        /// </summary>
        void fillForm()
        {
            lblSequencia.Label = obj.Sequencia.ToString();

            // Only active children of type MOVIMENTO_RELACIONADO count, so soft-deleted or other
            // child types never hide a search result.
            listIdeMovAdicinados = obj.MDFeOnlyAtivos.Where(i => i.Tipo.Equals((int)MovimentoMDFe.TIPO.MOVIMENTO_RELACIONADO)).Select(i => i.MovimentoRelacionado.Ide).ToList();

            // FindIndex returns -1 when the vehicle is not in lv, and that clears the combo
            // selection instead of throwing.
            cbVeiculo.SelectedIndex = lv.FindIndex(i => i.Ide.Equals(obj.Veiculo.Ide));
            fillMovInMDFe();
            fillNotasAvulsas();
            fillVeiculoDados();
            fillCarregamento();
            fillDescarregamento();
            fillPercurso();
            fillCondutor();
            fillDocFiscais();
            fillDadosMovimento();
        }

        /// <summary>
        /// Resets obj and all inputs to defaults taken from the logged-in branch
        /// (Login.get.Filial). It does not bind the grids, which is why callers follow it with
        /// fillForm.
        /// </summary>
        void clearForm()
        {
            // startMDFeMovimento prepares the fresh Movimento as a manifest before any child entry
            // is added.
            obj = new Movimento();
            obj.startMDFeMovimento();

            // Selecting the placeholder vehicle also fires cbVeiculo_SelectedIndexChanged, which
            // copies it into obj.Veiculo.
            cbVeiculo.SelectedIndex = 0;

            lblData.Label = DateTime.Now.ToShortDateString();

            lblSequencia.Label = string.Empty;

            txtDataIN.EditValue = DateTime.Now.Date;
            txtDataFN.EditValue = DateTime.Now.Date;
            txtSearch_Seq.EditValue = string.Empty;
            txtNotaInicial.EditValue = string.Empty;
            txtNotaFinal.EditValue = string.Empty;
            txtPlacaSearch.EditValue = string.Empty;

            txtChaveNFeAvulsa.EditValue = string.Empty;
            txtPesoNFeAvulsa.EditValue = string.Empty;
            txtTotalNFeAvulsa.EditValue = string.Empty;
            // Each UF combo starts on the branch's UF, and the city list that depends on it is
            // reloaded right after it is set.
            cbUFNFeAvulsa.selectIndexFromStringValue(Login.get.Filial.UF);
            fillCidadesNFeAvulsa();

            cbUFDescarregamento.selectIndexFromStringValue(Login.get.Filial.UF);
            fillCidadesForDescarregamento();
            cbCidadeDescarregamento.SelectedIndex = 0;

            cbUFPercurso.selectIndexFromStringValue(Login.get.Filial.UF);

            cbUFCarregamento.selectIndexFromStringValue(Login.get.Filial.UF);
            fillCidadesForCarregamento();

            cbUFOrigem.selectIndexFromStringValue(Login.get.Filial.UF);
            cbUFDestino.selectIndexFromStringValue(Login.get.Filial.UF);
            fillCidadesDestino();

            // The destination city is matched by name within the destination UF's cities. If no
            // name matches, FirstOrDefault yields null and the combo is left empty.
            cbCidadeDestino.SelectedItem = cidadesDestino.Where(i => i.Cidade.equalsIgnoreCaseAccents(Login.get.Filial.Cidade)).FirstOrDefault();

            txtInicioViagem.EditValue = string.Empty;
            // The load unit defaults to tonnes, stored as the enum's int value.
            cbUnidMedidaCarga.selectIndexFromIntValue(Movimento.CODIGO_UNIDADE_MEDIDA_MDFE.Toneladas.toInt());

            clearCamposCondutor();
        }

        /// <summary>
        /// Marks every active unloading entry as Deletado when the manifest has no active document
        /// entries, so unloading cities cannot outlive the documents they belong to.
        /// </summary>
        void controlaUFDescarregamento()
        {
            //SE NAO EXISTIR DOCUMENTOS INFORMADOS DELETA OS DESCARREGAMENTOS
            if (obj.MDFeOnlyAtivosNotas.Count() == 0)
            {
                // This is a soft delete: the entry stays in the collection with a Deletado status
                // instead of being removed.
                foreach (var i in obj.MDFeOnlyAtivosDescarregamentos)
                    i.Status = Enumerators.Registro.Status.Deletado.toInt();
            }
        }

        #endregion

        //BARS
        #region Bars

        private void biGravar_ItemClick(object sender, ItemClickEventArgs e)
        {
            saveForm();
        }

        /// <summary>
        /// Copies the header fields from the controls into obj, then saves through MovimentoBLL.
        /// Any exception, including a permission failure, ends up as text in the status bar, so
        /// callers are not told whether the save worked.
        /// </summary>
        void saveForm()
        {
            try
            {
                BLL.CommonBLL.valPermissao(Entity.Tela.MDFe, Tipo.INSERIR);

                // The trip start date, origin and destination UF and load unit are read only here,
                // so edits to them reach obj only when saving.
                obj.Data_Saida = txtInicioViagem.getDateTimeValue();
                obj.Observacao = txtObs.Text;
                obj.UFIniMDFe = cbUFOrigem.getStringValue();
                obj.UFFimMDFe = cbUFDestino.getStringValue();
                obj.CodUnidMedidaCargaMDFe = cbUnidMedidaCarga.getIntValue();

                // With no destination city selected, a blank Cidades is used, so CidadeFimMDFe
                // gets that instance's Cidade value instead of the code failing on null.
                var c = cbCidadeDestino.SelectedItem == null ? new Cidades() : (Entity.Cidades)cbCidadeDestino.SelectedItem;
                obj.CidadeFimMDFe = c.Cidade;

                // Sequencia is shown again after this call, so a first save displays the sequence
                // the manifest then holds.
                MovimentoBLL.saveMDFeTransaction(obj);

                lblSequencia.Label = obj.Sequencia.ToString();
                bStatus.Content = "Salvo com sucesso!";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biPrintMDFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            callPrintMDFe();
        }

        /// <summary>
        /// Has two uses, depending on the status code. With no status or 'P', it opens the send
        /// dialog and records the result. With an AUTORIZADA or ENCERRADA description, it opens the
        /// print dialog. Any other status raises an ExceptionFP. ExceptionFP messages go to the
        /// status bar and other exceptions to a message box, the same split used by the other
        /// commands.
        /// </summary>
        void callPrintMDFe()
        {
            try
            {
                // The manifest must be saved (Sequencia above zero) before it can be sent or
                // printed.
                if (obj.Sequencia > 0)
                {
                    obj.setTipo_NFe_Emissao = Movimento_NFe.MODELO.MDFE;
                    // An empty status or 'P' routes to sending instead of printing.
                    if (string.IsNullOrEmpty(obj.Dados_NFe.NFe_Situacao)
                        || obj.Dados_NFe.NFe_Situacao.Equals('P'.ToString()))
                    {
                        // Opens the send dialog with the first of its flags set, unlike
                        // callEnviarMDFe, which sets the second.
                        var call = new MibeVio.Comercial.SaidaUI_EnviarNFe(obj, true, false, false, false, false, false, false, false);
                        call.ShowDialog();
                        // The dialog's selObject replaces obj, so the status and data it returns
                        // become the form's state.
                        obj = call.selObject;

                        //SALVA CONDUTORES ATUALMENTE ADICIONADOS A LIST
                        if (obj.Dados_NFe.NFe_Situacao.Equals('A'.ToString()))
                        {
                            // After a result of 'A', the manifest is marked effective and every
                            // driver loses its pending flag. Those drivers are then saved, so they
                            // can no longer be deleted or sent on their own.
                            obj.Efetivado = true;
                            obj.MDFeCondutor.ForEach(i => i.CondutorPendente = false);
                            MovimentoBLL.saveMDFeCondutoresTransaction(obj);
                        }

                        fillDocFiscais();
                        fillDadosMovimento();
                        fillCondutor();
                    }
                    else
                    {
                        // Printing is allowed only for the descriptions of AUTORIZADA and
                        // ENCERRADA, compared as strings with NFe_Situacao.
                        var listSituacao = new List<string>
                        {
                            Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription(),
                            Movimento_NFe.SITUACAO.ENCERRADA.toStringDescription()
                        };
                        if (listSituacao.Contains(obj.Dados_NFe.NFe_Situacao))
                        {
                            NFe_Print call = new NFe_Print(obj);
                            call.ShowDialog();
                        }
                        else
                            throw new ExceptionFP("MDF-e deve estar Autorizada ou Encerrada para impressão");
                    }
                }
                else
                {
                    // An unsaved manifest only gets a status-bar hint, not an exception.
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP ex)
            {
                // An ExceptionFP is a user-facing rule message and goes to the status bar. The
                // cast selects the getExceptionMessage extension defined for Exception.
                bStatus.Content = ((Exception)ex).getExceptionMessage();
            }
            catch (Exception ex)
            {
                // Any other failure is shown in a modal message box.
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biNovo_ItemClick(object sender, ItemClickEventArgs e)
        {
            clearForm();
            fillForm();
        }

        private void biEnviarMDFe_ItemClick(object sender, ItemClickEventArgs e) => callEnviarMDFe();

        /// <summary>
        /// Sends the saved manifest through the send dialog. The result is then handled as in
        /// callPrintMDFe, except that the authorized check uses AUTORIZADA's description instead of
        /// a literal.
        /// </summary>
        void callEnviarMDFe()
        {
            try
            {
                // isNotZero is the same "must be saved first" gate used by the other commands.
                if (obj.Sequencia.isNotZero())
                {
                    obj.setTipo_NFe_Emissao = Movimento_NFe.MODELO.MDFE;
                    // Here the second flag of the send dialog is set.
                    var call = new MibeVio.Comercial.SaidaUI_EnviarNFe(obj, false, true, false, false, false, false, false, false);
                    call.ShowDialog();
                    obj = call.selObject;

                    //SALVA CONDUTORES ATUALMENTE ADICIONADOS A LIST
                    if (obj.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
                    {
                        // On authorization, every driver now on obj is marked non-pending and
                        // saved, matching the print path.
                        obj.Efetivado = true;
                        obj.MDFeCondutor.ForEach(i => i.CondutorPendente = false);
                        MovimentoBLL.saveMDFeCondutoresTransaction(obj);
                    }

                    fillDocFiscais();
                    fillDadosMovimento();
                    fillCondutor();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ((Exception)ex).getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biEncerrarMDFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEncerrarMDFe();
        }

        /// <summary>
        /// Closes an authorized manifest through SaidaUI_EncerrarMDFe. It rejects the 'E' status
        /// and any status other than 'A' before the permission check, so wrong-status attempts fail
        /// without a permission prompt.
        /// </summary>
        void callEncerrarMDFe()
        {
            try
            {
                if (obj.Sequencia != 0)
                {
                    obj.setTipo_NFe_Emissao = Movimento_NFe.MODELO.MDFE;
                    // 'E' has its own message because it is checked before the general "must be
                    // 'A'" rule.
                    if (obj.Dados_NFe.NFe_Situacao.Equals('E'.ToString()))
                        throw new ExceptionFP("MDF-e já encerrada");
                    else if (!obj.Dados_NFe.NFe_Situacao.Equals('A'.ToString()))
                        throw new ExceptionFP("MDF-e deve estar Autorizada para ser encerrada");

                    // The close action has its own screen permission, separate from the MDFe
                    // screen checked at start-up.
                    CommonBLL.valPermissao(Entity.Tela.EncerrarMDFe, Tipo.ALTERAR);

                    SaidaUI_EncerrarMDFe call = new SaidaUI_EncerrarMDFe(obj);
                    call.ShowDialog();

                    // Encerrado is read from obj after the dialog closes, so the log line is
                    // written only if that flag is set at that point.
                    if (obj.Dados_NFe.Encerrado)
                        LogBLL.save(Tipo.ALTERAR, "Encerrou MDF-e Filial " + obj.Filial.Codigo.ToString() + " Ide " + obj.Ide.ToString(), Entity.Tela.EncerrarMDFe);

                    fillDocFiscais();
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ((Exception)ex).getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biCancelar_ItemClick(object sender, ItemClickEventArgs e)
        {
            callCancelarMDFe();
        }

        /// <summary>
        /// Cancels a manifest whose status is 'A' through the cancel dialog. Then it logs, but only
        /// if Dados_NFe.Cancelado is set afterwards, and refreshes the fiscal-document panel.
        /// </summary>
        void callCancelarMDFe()
        {
            try
            {
                if (obj.Sequencia != 0)
                {
                    obj.setTipo_NFe_Emissao = Movimento_NFe.MODELO.MDFE;
                    // Only status 'A' can be cancelled. Every other code, including empty, gets
                    // the same message.
                    if (!obj.Dados_NFe.NFe_Situacao.Equals('A'.ToString()))
                        throw new ExceptionFP("MDF-e deve estar Autorizada para ser cancelada");

                    CommonBLL.valPermissao(Entity.Tela.CancelarMDFe, Tipo.ALTERAR);

                    SaidaUI_CancelarNFe call = new SaidaUI_CancelarNFe(obj);
                    call.ShowDialog();

                    // The log entry names the branch code and the movement Ide.
                    if (obj.Dados_NFe.Cancelado)
                        LogBLL.save(Tipo.ALTERAR, "Cancelou MDF-e Filial " + obj.Filial.Codigo.ToString() + " Ide " + obj.Ide.ToString(), Entity.Tela.CancelarMDFe);

                    fillDocFiscais();
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ((Exception)ex).getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biEnviarCondutorMDFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            callEnviarCondutor();
        }

        /// <summary>
        /// Sends one pending driver to an authorized manifest. Order: permission check, save the
        /// form, check the status, then act on the selected driver row.
        /// </summary>
        void callEnviarCondutor()
        {
            try
            {
                CommonBLL.valPermissao(Entity.Tela.AdicionarCondutorMDFe, Tipo.ALTERAR);

                // Saving first stores pending header edits and gives a new manifest its Sequencia
                // before the zero check below. A failed save only writes to the status bar, so the
                // checks below still run.
                saveForm();

                if (obj.Sequencia != 0)
                {
                    obj.setTipo_NFe_Emissao = Movimento_NFe.MODELO.MDFE;
                    // Adding a driver needs status 'A'. An unsent or closed manifest is rejected.
                    if (!obj.Dados_NFe.NFe_Situacao.Equals('A'.ToString()))
                        throw new ExceptionFP("MDF-e deve estar Autorizada para adicionar condutor");

                    // Takes the first selected row of the driver grid. If no row is selected,
                    // First throws InvalidOperationException, which ends up in the message box.
                    var selRow = ((MovimentoMDFe)((DevExpress.Xpf.Grid.GridViewBase)this.tblCondutor).GetSelectedRows().Select(i => (MovimentoMDFe)i.Row).First());

                    // Only drivers still flagged CondutorPendente can be sent. Ones already
                    // accepted get the "already added" message.
                    if (selRow.CondutorPendente)
                    {
                        SaidaUI_AdicionarCondutorMDFe call = new SaidaUI_AdicionarCondutorMDFe(obj, selRow);
                        call.ShowDialog();

                        fillCondutor();
                    }
                    else
                        throw new ExceptionFP("Condutor já adicionado ao MDF-e");

                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ((Exception)ex).getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biExportarMDFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            callExportarMDFe();
        }

        /// <summary>
        /// Opens the export dialog for status 'A', 'E' or 'C'. Any other code raises an
        /// ExceptionFP.
        /// </summary>
        void callExportarMDFe()
        {
            try
            {
                if (obj.Sequencia != 0)
                {
                    obj.setTipo_NFe_Emissao = Movimento_NFe.MODELO.MDFE;
                    if (obj.Dados_NFe.NFe_Situacao.Equals('A'.ToString())
                        || obj.Dados_NFe.NFe_Situacao.Equals('E'.ToString())
                        || obj.Dados_NFe.NFe_Situacao.Equals('C'.ToString()))
                    {
                        SaidaUI_ExportarNFe call = new SaidaUI_ExportarNFe(obj);
                        call.ShowDialog();
                    }
                    else
                        throw new ExceptionFP("Nota Fiscal deve estar Autorizada ou Cancelada para ser exportada");
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ((Exception)ex).getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biEmailMDFe_ItemClick(object sender, ItemClickEventArgs e) => callSendMail();

        /// <summary>
        /// Emails the manifest only when its status equals AUTORIZADA's description. Every
        /// exception, not just ExceptionFP, goes to the status bar.
        /// </summary>
        void callSendMail()
        {
            try
            {
                obj.setTipo_NFe_Emissao = Movimento_NFe.MODELO.MDFE;

                if (obj.Dados_NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
                {
                    var call = new MibeVio.Comercial.SaidaUI_Enviar_EmailNFe(obj);
                    call.ShowDialog();
                }
                else
                    throw new ExceptionFP("Documento fiscal deve estar autorizado para impressão");
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        //CAMPOS
        #region CamposCompostos

        private void cbVeiculo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                // The handler also fires when the selection is cleared (fillForm may set -1), and
                // that case is skipped so obj.Veiculo is kept.
                if (cbVeiculo.SelectedItem == null) return;

                Veiculo selectVeiculo = (Veiculo)cbVeiculo.SelectedItem;
                if (selectVeiculo != null)
                {
                    // Choosing a vehicle writes it straight into obj. No save happens until
                    // saveForm.
                    obj.Veiculo = selectVeiculo;
                    fillVeiculoDados();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        //FILTRO
        #region Selecionar Documento Fiscal

        private void grbSequencia_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callSearchSeq();
        }

        /// <summary>
        /// Lets the user pick an existing movement from the sequence search dialog and loads it as
        /// a full manifest, replacing the current form.
        /// </summary>
        void callSearchSeq()
        {
            try
            {
                bStatus.Content = string.Empty;

                var tipoBusca = Venda_RapidaUI_Sequencia.TIPO_BUSCA_SEQUENCIA.MIBEVIO;

                // Owner makes the search dialog modal over this window.
                var call = new MibeVio.Comercial.SaidaUIs.Venda_RapidaUI_Sequencia(tipoBusca);
                call.Owner = this;

                // ShowDialog returns a nullable bool. Closing without confirming (false or null)
                // leaves the form untouched.
                if (call.ShowDialog().GetValueOrDefault(false))
                {
                    // The chosen movement is validated before clearForm runs, so a rejected choice
                    // keeps the current manifest on screen.
                    MovimentoBLL.isValidCarregarMovimentoTipoMdfe(call.movimento);

                    clearForm();
                    // The complete manifest is loaded by Ide instead of using the search row, and
                    // the load happens after clearForm so the reset cannot overwrite it.
                    obj = MovimentoBLL.getMDFe(call.movimento.Ide);
                    fillForm();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                // The finally block closes any active splash screen on success and on failure, so
                // it does not stay open after an error.
                if (DXSplashScreen.IsActive)
                {
                    DXSplashScreen.Close();
                }
            }
        }

        private void txtSearch_Seq_KeyUp(object sender, KeyEventArgs e) { if (e.Key == Key.Return) callSearchMovNF(); }

        private void btnBuscarMov_Click(object sender, RoutedEventArgs e) { callSearchMovNF(); }

        /// <summary>
        /// Searches movements in a date range, optionally filtered by sequence, invoice range and
        /// plate. It then drops those already on the manifest and shows the rest in the search
        /// grid.
        /// </summary>
        void callSearchMovNF()
        {
            try
            {
                bStatus.Content = string.Empty;
                // A date error throws before the search runs, so lmb and the grid keep their
                // previous contents.
                isValidSearchMov();

                lmb = new List<Movimento>();

                //BUSCA POR QUALQUER REGISTRO QUE TENHA MDFe NA DATA INFORMADA
                lmb =
                    MovimentoBLL.listSearchMovByMDFe(
                        cbTipoDataMov.getIntValue(),
                        txtDataIN.getDateTimeValue(),
                        txtDataFN.getDateTimeValue(),
                        txtSearch_Seq.Text.toInt(),
                        txtNotaInicial.Text.toInt(),
                        txtNotaFinal.Text.toInt(),
                        txtPlacaSearch.Text);

                // Without this step a movement could be added twice. For example, if the search
                // returns Ides A, B, C and A is already on the manifest, only B and C are listed.
                lmb.RemoveAll(i => listIdeMovAdicinados.Contains(i.Ide));

                fillSearchMovNF();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Both dates are required and must be in order. For example, a start of the 10th and an
        /// end of the 5th throws the "start after end" message, while equal dates pass.
        /// </summary>
        void isValidSearchMov()
        {
            if (txtDataIN.getDateTimeValue().isDefaultDate()) throw new ExceptionFP("Data inicial é obrigatório");
            if (txtDataFN.getDateTimeValue().isDefaultDate()) throw new ExceptionFP("Data final é obrigatório");
            if (txtDataIN.getDateTimeValue() > txtDataFN.getDateTimeValue()) throw new ExceptionFP("Data inicial não pode ser superior a data final");
        }

        #endregion

        //NOTA FISCAL
        #region Adicionar e retirar movimentos

        private void btnAdicionarMov_Click(object sender, RoutedEventArgs e) { addMovInMDFe(); }

        /// <summary>
        /// Adds every selected search row to the manifest as a related movement. Before each add,
        /// it fills in the client's city from UF and name when the row has no city Ide.
        /// </summary>
        void addMovInMDFe()
        {
            try
            {
                bStatus.Content = string.Empty;
                isValidForAddMovInMDFe();

                List<Movimento> listSelectedRows =
                    ((GridViewBase)tblNota).GetSelectedRows().Select(i => (Movimento)i.Row).ToList();

                // Rows are added one by one, so if one throws, the ones before it stay on the
                // manifest.
                foreach (var i in listSelectedRows)
                {
                    // An empty city Ide means the client's city entity was not loaded, so it is
                    // looked up by the client's UF and city name before the movement is added.
                    if (i.Cli_For.Cidades.Ide.Equals(Guid.Empty))
                        i.Cli_For.Cidades = CidadesBLL.get(i.Cli_For.UF, i.Cli_For.Cidade);
                    obj.addMDFeMovimento(i);
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                // This runs in finally, so even after a partial failure the added-Ide list, the
                // search results and the grids all match what really reached obj.
                listIdeMovAdicinados = obj.MDFeOnlyAtivos.Where(i => i.Tipo.Equals((int)MovimentoMDFe.TIPO.MOVIMENTO_RELACIONADO)).Select(i => i.MovimentoRelacionado.Ide).ToList();
                lmb.RemoveAll(i => listIdeMovAdicinados.Contains(i.Ide));
                fillMovInMDFe();
            }
        }

        void isValidForAddMovInMDFe()
        {
            if (((GridViewBase)tblNota).GetSelectedRows().Count.Equals(0))
                throw new ExceptionFP("Selecione ao menos um movimento.");
        }

        private void btnRetirarMov_Click(object sender, RoutedEventArgs e) { delMovInMDFe(); }

        /// <summary>
        /// Removes the selected related movements from the manifest and puts their Movimento back
        /// into the search results so they can be added again.
        /// </summary>
        void delMovInMDFe()
        {
            try
            {
                bStatus.Content = string.Empty;
                isValidForDelMovInMDFe();

                var listSelectedRows = ((GridViewBase)tblNFAdicionada).GetSelectedRows().Select(i => (MovimentoMDFe)i.Row).ToList();

                // removeMDFeMovimento receives the MovimentoMDFe wrappers; the Ide list is rebuilt
                // from obj right after.
                obj.removeMDFeMovimento(listSelectedRows);
                listIdeMovAdicinados = obj.MDFeOnlyAtivos.Where(i => i.Tipo.Equals((int)MovimentoMDFe.TIPO.MOVIMENTO_RELACIONADO)).Select(i => i.MovimentoRelacionado.Ide).ToList();

                // The underlying MovimentoRelacionado is put back in lmb, and fillMovInMDFe then
                // re-sorts the search grid.
                lmb.AddRange(listSelectedRows.Select(i => i.MovimentoRelacionado).ToList());
                fillMovInMDFe();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        void isValidForDelMovInMDFe()
        {
            if (((GridViewBase)tblNFAdicionada).GetSelectedRows().Count.Equals(0))
                throw new ExceptionFP("Selecione ao menos um movimento adicionado.");
        }

        /// <summary>
        /// Rebinds the added-movement grid, newest first (date, then sequence), and refreshes every
        /// section that depends on those movements, plus the total.
        /// </summary>
        void fillMovInMDFe()
        {
            // Soft-deleted children never appear because the source is MDFeOnlyAtivos. UnselectAll
            // below stops a stale selection from being removed by mistake.
            gcNFAdicionada.ItemsSource = obj.MDFeOnlyAtivos.Where(i => i.Tipo.Equals((int)MovimentoMDFe.TIPO.MOVIMENTO_RELACIONADO)).OrderByDescending(i => i.MovimentoRelacionado.Data).ThenByDescending(i => i.MovimentoRelacionado.Sequencia);
            gcNFAdicionada.RefreshData();
            gcNFAdicionada.UnselectAll();

            fillSearchMovNF();
            // Loading and unloading are refreshed because they depend on the movements, and the
            // unloading refresh may delete unloadings when no document is left.
            fillCarregamento();
            fillDescarregamento();

            // The "n" format shows the cargo total with group separators and two decimals, for
            // example 1234.5 as 1,234.50 under an en-US culture.
            lblTotal_Final.Label = obj.getTotalValorCargaMDFe.ToString("n");
        }

        /// <summary>
        /// Binds lmb newest first. Callers update lmb before calling this, since the grid only
        /// shows what the list holds at this moment.
        /// </summary>
        void fillSearchMovNF()
        {
            gcNota.ItemsSource = lmb.OrderByDescending(i => i.Data).ThenByDescending(i => i.Sequencia);
            gcNota.RefreshData();
            gcNota.UnselectAll();
        }

        #endregion

        //NOTA AVULSA
        #region NFE Avulsa

        private void cbUFNFeAvulsa_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillCidadesNFeAvulsa();
        }

        /// <summary>
        /// Reloads the loose-invoice city list for the selected UF. The selected city is not reset
        /// here.
        /// </summary>
        void fillCidadesNFeAvulsa()
        {
            var siglaEstado = cbUFNFeAvulsa.getStringValue();
            cbCidadeNFeAvulsa.ItemsSource = CidadesBLL.listByUF(siglaEstado);
        }

        private void btnAdicionarNFeAvulsa_Click(object sender, RoutedEventArgs e)
        {
            addNFeAvulsaInMDFe();
        }

        /// <summary>
        /// Adds a loose invoice from its access key, weight, total and city. The key, weight, total
        /// and city are all passed to addMDFeNotaAvulsa; any exception it raises is shown in the
        /// status bar and the grid is not refreshed.
        /// </summary>
        void addNFeAvulsaInMDFe()
        {
            try
            {
                bStatus.Content = string.Empty;

                // With no city selected, a new empty Cidades is passed instead of null.
                var CidadePercurso = cbCidadeNFeAvulsa.SelectedItem == null ? new Entity.Cidades() : cbCidadeNFeAvulsa.SelectedItem as Cidades;

                obj.addMDFeNotaAvulsa(
                    txtChaveNFeAvulsa.Text, txtPesoNFeAvulsa.getDecimalValue(), txtTotalNFeAvulsa.getDecimalValue(),
                    CidadePercurso
                );

                fillNotasAvulsas();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void gcNotaAvulsa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                delNotaAvulsaInMDFe();
            }
        }

        /// <summary>
        /// Soft-deletes the single selected loose invoice and refreshes that grid, the unloadings
        /// and the total.
        /// </summary>
        void delNotaAvulsaInMDFe()
        {
            try
            {
                bStatus.Content = string.Empty;
                isValidForDelNotaAvulsaInMDFe();

                // The first selected row handle is turned back into an int to fetch the row. The
                // validator guarantees exactly one handle exists.
                var row = gcNotaAvulsa.GetRow(int.Parse(tblNotaAvulsa.Grid.GetSelectedRowHandles().GetValue(0).ToString())) as MovimentoMDFe;
                // Setting Status to Deletado hides the row from MDFeOnlyAtivos-based grids; the
                // row itself stays in obj.
                row.Status = Enumerators.Registro.Status.Deletado.toInt();
                fillNotasAvulsas();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Effective manifests cannot lose loose invoices, and exactly one row must be selected.
        /// Two selected rows are rejected rather than deleting only the first.
        /// </summary>
        void isValidForDelNotaAvulsaInMDFe()
        {
            if (obj.Efetivado) throw new ExceptionFP("Movimento já efetivado.");
            if (tblNotaAvulsa.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro antes de deletar");
        }

        /// <summary>
        /// Lists active children of type NOTA_AVULSA. Because loose invoices count toward the
        /// cargo, the unloadings and the total are refreshed too.
        /// </summary>
        void fillNotasAvulsas()
        {
            gcNotaAvulsa.ItemsSource = obj.MDFeOnlyAtivos.Where(i => i.Tipo.Equals((int)MovimentoMDFe.TIPO.NOTA_AVULSA));
            gcNotaAvulsa.RefreshData();
            gcNotaAvulsa.UnselectAll();

            fillDescarregamento();
            lblTotal_Final.Label = obj.getTotalValorCargaMDFe.ToString("n");
        }

        #endregion

        //DESCARREGAMENTO
        #region Descarregamento

        private void cbUFDescarregamento_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillCidadesForDescarregamento();
        }

        /// <summary>
        /// Reloads the unloading city list for the selected UF. It also runs when
        /// fillDescarregamento switches that UF.
        /// </summary>
        void fillCidadesForDescarregamento()
        {
            var siglaEstado = cbUFDescarregamento.getStringValue();
            cbCidadeDescarregamento.ItemsSource = CidadesBLL.listByUF(siglaEstado);
        }

        private void btnAdicionarDescarregamento_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                bStatus.Content = string.Empty;

                // A blank Cidades is used when no unloading city is chosen.
                var CidadeDescarregamento = cbCidadeDescarregamento.SelectedItem == null ? new Entity.Cidades() : cbCidadeDescarregamento.SelectedItem as Cidades;

                obj.addMDFeDescarregamento(CidadeDescarregamento);

                fillDescarregamento();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void gcDescarregamento_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                try
                {
                    bStatus.Content = string.Empty;
                    isValidForDelDescarregamento();

                    // The unloading row is found the same way as the other single-row deletes: the
                    // first selected handle, parsed to int.
                    var row = gcDescarregamento.GetRow(int.Parse(tblDescarregamento.Grid.GetSelectedRowHandles().GetValue(0).ToString())) as MovimentoMDFe;
                    row.Status = Enumerators.Registro.Status.Deletado.toInt();
                    fillDescarregamento();
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }
        }

        /// <summary>
        /// Same rule as the other deletes: blocked on an effective manifest, and exactly one row
        /// selected.
        /// </summary>
        void isValidForDelDescarregamento()
        {
            if (obj.Efetivado) throw new ExceptionFP("Movimento já efetivado.");
            if (tblDescarregamento.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro antes de deletar");
        }

        /// <summary>
        /// Rebinds the unloading grid and keeps the UF and destination controls in line with the
        /// first unloading city.
        /// </summary>
        void fillDescarregamento()
        {
            // Runs first so that unloadings left without documents are soft-deleted before the
            // grid is bound.
            controlaUFDescarregamento();

            gcDescarregamento.ItemsSource = obj.MDFeOnlyAtivosDescarregamentos;
            gcDescarregamento.RefreshData();

            // The alignment below only runs when at least one active unloading remains.
            if (obj.MDFeOnlyAtivosDescarregamentos.Count > 0)
            {
                // A null CidadeDescarregamento is replaced by a blank Cidades, whose Ide check
                // below then skips the alignment.
                var cid = obj.MDFeOnlyAtivosDescarregamentos.FirstOrDefault().CidadeDescarregamento ?? new Cidades();
                // When the first unloading city's UF differs from the selected unloading UF, three
                // combos move to that UF and their city lists are reloaded. For example, a branch
                // in SP with a first unloading in MG switches the loose-invoice, unloading and
                // destination UF to MG.
                if (!cid.Ide.Equals(Guid.Empty) && !cid.UF.equalsIgnoreCaseAccents(cbUFDescarregamento.getStringValue()))
                {
                    cbUFNFeAvulsa.selectIndexFromStringValue(cid.UF);
                    cbUFDescarregamento.selectIndexFromStringValue(cid.UF);
                    cbUFDestino.selectIndexFromStringValue(cid.UF);
                    fillCidadesNFeAvulsa();
                    fillCidadesForDescarregamento();
                    fillCidadesDestino();

                    // The destination city is replaced only if it matches none of the unloading
                    // city names, so a destination already among the unloadings is kept.
                    if (obj.MDFeOnlyAtivosDescarregamentos.FindIndex(i => i.CidadeNomeDescarregamento.equalsIgnoreCaseAccents(cbCidadeDestino.getStringValue())).Equals(-1))
                        cbCidadeDestino.SelectedItem = cidadesDestino.Where(i => i.Cidade.equalsIgnoreCaseAccents(cid.Cidade)).FirstOrDefault();
                }
            }
        }

        #endregion

        //PERCURSO
        #region Percurso

        private void btnAdicionarPercurso_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                bStatus.Content = string.Empty;

                // The route entry stores the chosen UF's text value as it comes from the combo.
                obj.addMDFePercurso(cbUFPercurso.getStringValue());

                fillPercurso();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void gcPercurso_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                try
                {
                    bStatus.Content = string.Empty;
                    isValidForDelPercurso();

                    // The route row is found from the first selected handle, parsed to int.
                    var row = gcPercurso.GetRow(int.Parse(tblPercurso.Grid.GetSelectedRowHandles().GetValue(0).ToString())) as MovimentoMDFe;
                    row.Status = Enumerators.Registro.Status.Deletado.toInt();
                    fillPercurso();
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }
        }

        void isValidForDelPercurso()
        {
            if (obj.Efetivado) throw new ExceptionFP("Movimento já efetivado.");
            if (tblPercurso.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro antes de deletar");
        }

        /// <summary>
        /// Lists active children of type PERCURSO in the collection's own order.
        /// </summary>
        void fillPercurso()
        {
            gcPercurso.ItemsSource = obj.MDFeOnlyAtivos.Where(i => i.Tipo.Equals((int)MovimentoMDFe.TIPO.PERCURSO));
            gcPercurso.RefreshData();
        }

        #endregion

        //CARREGAMENTO
        #region Carregamento

        private void cbUFCarregamento_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillCidadesForCarregamento();
        }

        /// <summary>
        /// Reloads the loading city list for the selected UF.
        /// </summary>
        void fillCidadesForCarregamento()
        {
            var siglaEstado = cbUFCarregamento.getStringValue();
            cbCidadeCarregamento.ItemsSource = CidadesBLL.listByUF(siglaEstado);
        }

        private void btnAdicionarCarregamento_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                // Despite the variable's name, this holds the selected loading city, or a blank
                // Cidades when none is chosen.
                var CidadeDescarregamento = cbCidadeCarregamento.SelectedItem == null ? new Entity.Cidades() : cbCidadeCarregamento.SelectedItem as Cidades;

                obj.addMDFeCarregamento(CidadeDescarregamento);

                fillCarregamento();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void gcCarregamento_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                try
                {
                    bStatus.Content = string.Empty;
                    isValidForDelCarregamento();

                    var row = gcCarregamento.GetRow(int.Parse(tblCarregamento.Grid.GetSelectedRowHandles().GetValue(0).ToString())) as MovimentoMDFe;
                    row.Status = Enumerators.Registro.Status.Deletado.toInt();
                    fillCarregamento();
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }
        }

        void isValidForDelCarregamento()
        {
            if (obj.Efetivado) throw new ExceptionFP("Movimento já efetivado.");
            if (tblCarregamento.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro antes de deletar");
        }

        /// <summary>
        /// Lists active children of type CARREGAMENTO. fillMovInMDFe also calls it after movements
        /// change.
        /// </summary>
        void fillCarregamento()
        {
            gcCarregamento.ItemsSource = obj.MDFeOnlyAtivos.Where(i => i.Tipo.Equals((int)MovimentoMDFe.TIPO.CARREGAMENTO));
            gcCarregamento.RefreshData();
        }

        #endregion

        //DOCUMENTO FISCAL
        #region Documento Fiscal

        void fillDocFiscais()
        {
            // The text fields are filled even when no fiscal document exists yet. The status badge
            // below depends on Dados_NFe.Ide.
            txtSerie.EditValue = obj.Dados_NFe.Serie;
            txtNumero.EditValue = obj.Dados_NFe.Numero_Nota;
            txtSituacao.EditValue = obj.Dados_NFe.getNFe_Situacao;
            txtChaveAcesso.EditValue = obj.Dados_NFe.Chave_Acesso;
            txtProtocoloAutorizacao.EditValue = obj.Dados_NFe.Protocolo_Autorizacao;

            // An empty Dados_NFe Ide means nothing has been generated yet, so the badge group is
            // collapsed.
            if (!obj.Dados_NFe.Ide.Equals(Guid.Empty))
            {
                txtNumMDFe.Text = obj.Dados_NFe.Numero_Nota.ToString();
                this.lycMDFe.Visibility = Visibility.Visible;

                // Each known status code gets its own two-stop gradient. An unknown code keeps
                // this empty brush, which has no stops and paints nothing.
                var cor = new LinearGradientBrush();
                if (obj.Dados_NFe.NFe_Situacao.Equals('A'.ToString()))
                {
                    cor = new LinearGradientBrush
                    {
                        StartPoint = new System.Windows.Point(0.5, 0.5),
                        EndPoint = new System.Windows.Point(0.5, 1),
                        GradientStops = new GradientStopCollection
                    {
                        new GradientStop(Color.FromRgb(44, 79, 37), 0),
                        new GradientStop(Color.FromRgb(69, 112, 63), 1),
                    }
                    };
                }
                else if (obj.Dados_NFe.NFe_Situacao.Equals('P'.ToString()))
                {
                    cor = new LinearGradientBrush
                    {
                        StartPoint = new System.Windows.Point(0.5, 0.5),
                        EndPoint = new System.Windows.Point(0.5, 1),
                        GradientStops = new GradientStopCollection
                    {
                        new GradientStop(Color.FromRgb(255, 175, 75), 0),
                        new GradientStop(Color.FromRgb(255, 146, 10), 1),
                    }
                    };
                }
                else if (obj.Dados_NFe.NFe_Situacao.Equals('C'.ToString()))
                {
                    cor = new LinearGradientBrush
                    {
                        StartPoint = new System.Windows.Point(0.5, 0.5),
                        EndPoint = new System.Windows.Point(0.5, 1),
                        GradientStops = new GradientStopCollection
                    {
                        new GradientStop(Color.FromRgb(242, 0, 0), 0),
                        new GradientStop(Color.FromRgb(201, 0, 0), 1),
                    }
                    };
                }
                else if (obj.Dados_NFe.NFe_Situacao.Equals('I'.ToString()))
                {
                    cor = new LinearGradientBrush
                    {
                        StartPoint = new System.Windows.Point(0.5, 0.5),
                        EndPoint = new System.Windows.Point(0.5, 1),
                        GradientStops = new GradientStopCollection
                    {
                        new GradientStop(Color.FromRgb(69, 72, 77), 0),
                        new GradientStop(Color.FromRgb(0, 0, 0), 1)
                    }
                    };
                }

                // This check is a separate if rather than part of the else-if chain. A status is a
                // single code, so the outcome is the same.
                if (obj.Dados_NFe.NFe_Situacao.Equals('E'.ToString()))
                {
                    cor = new LinearGradientBrush
                    {
                        StartPoint = new System.Windows.Point(0.5, 0.5),
                        EndPoint = new System.Windows.Point(0.5, 1),
                        GradientStops = new GradientStopCollection
                    {
                        new GradientStop(Color.FromRgb(51, 117, 146), 0),
                        new GradientStop(Color.FromRgb(1, 83, 119), 1)
                    }
                    };
                }

                // One brush is shared by both borders and both number boxes, so they always show
                // the same status colour.
                borderMDFe.BorderBrush = cor;
                borderNumMDFe.BorderBrush = cor;

                txtMDFe.Background = cor;
                txtNumMDFe.Background = cor;
            }
            else
                this.lycMDFe.Visibility = Visibility.Collapsed;
        }

        #endregion

        //VEICULOS
        #region Veiculos

        void fillVeiculoDados()
        {
            // Shows the read-only data of obj.Veiculo. The placeholder vehicle shows its own
            // default values.
            txtTipoCarroceria.Text = obj.Veiculo.getTipoCarroceria;
            txtTipoRodado.Text = obj.Veiculo.getTipoRodado;
            // "n0" rounds to a whole number with group separators, for example 1234.6 as 1,235
            // under an en-US culture.
            txtTara.Text = obj.Veiculo.Tara.ToString("n0");
            txtCapacidadeKG.Text = obj.Veiculo.CapacidadeKG.ToString("n0");
            txtCapacidadeM3.Text = obj.Veiculo.CapacidadeM3.ToString("n0");
            txtPlaca.Text = obj.Veiculo.Placa;
            txtPlacaUF.Text = obj.Veiculo.Placa_UF;
            txtRenavam.Text = obj.Veiculo.Renavam;
            txtRNTRC.Text = obj.Veiculo.RNTC;
            txtCodigoInternoVeiculo.Text = obj.Veiculo.CodigoInternoVeiculo;
        }

        #endregion

        //DADOS MOVIMENTO
        #region DadosMovimento

        void fillDadosMovimento()
        {
            //INICIO E FIM DA VIAGEM
            if (obj.UFIniMDFe.Equals(string.Empty))
                cbUFOrigem.selectIndexFromStringValue(Login.get.Filial.UF);
            else
                cbUFOrigem.selectIndexFromStringValue(obj.UFIniMDFe);

            // An empty end UF means the manifest has none stored, so the branch UF is used. The
            // same UF drives the loose-invoice, unloading and destination combos.
            if (obj.UFFimMDFe.Equals(string.Empty))
            {
                cbUFNFeAvulsa.selectIndexFromStringValue(Login.get.Filial.UF);
                cbUFDescarregamento.selectIndexFromStringValue(Login.get.Filial.UF);
                cbUFDestino.selectIndexFromStringValue(Login.get.Filial.UF);
            }
            else
            {
                cbUFNFeAvulsa.selectIndexFromStringValue(obj.UFFimMDFe);
                cbUFDescarregamento.selectIndexFromStringValue(obj.UFFimMDFe);
                cbUFDestino.selectIndexFromStringValue(obj.UFFimMDFe);
            }

            // The city lists must be reloaded after the UF changes, before the destination city is
            // chosen from cidadesDestino.
            fillCidadesNFeAvulsa();
            fillCidadesForDescarregamento();
            fillCidadesDestino();

            // An unset destination falls back to the branch city. Otherwise the stored UF and city
            // name are looked up, falling back to the branch city when the lookup returns null.
            if (obj.UFFimMDFe.Equals(string.Empty))
                cbCidadeDestino.SelectedItem = cidadesDestino.Where(i => i.Cidade.equalsIgnoreCaseAccents(Login.get.Filial.Cidade)).FirstOrDefault();
            else
            {
                Cidades cid = CidadesBLL.get(obj.UFFimMDFe, obj.CidadeFimMDFe) ?? Login.get.Filial.Cidades;
                cbCidadeDestino.SelectedItem = cidadesDestino.Where(i => i.Cidade.equalsIgnoreCaseAccents(cid.Cidade)).FirstOrDefault();
            }

            // A default Data_Saida leaves the trip start field as clearForm set it, instead of
            // showing the minimum date.
            if (!obj.Data_Saida.isDefaultDate()) txtInicioViagem.EditValue = obj.Data_Saida;
            cbUnidMedidaCarga.selectIndexFromIntValue(obj.CodUnidMedidaCargaMDFe);

            //OBERVAÇÃO
            txtObs.Text = obj.Observacao;

            // Once the manifest is effective, the header fields are locked. saveForm still copies
            // them, but they can no longer change.
            cbVeiculo.IsEnabled = !obj.Efetivado;
            cbUFOrigem.IsEnabled = !obj.Efetivado;
            cbCidadeDestino.IsEnabled = !obj.Efetivado;
            txtInicioViagem.IsEnabled = !obj.Efetivado;
            cbUnidMedidaCarga.IsEnabled = !obj.Efetivado;
            txtObs.IsEnabled = !obj.Efetivado;
        }

        private void cbUFDestino_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            fillCidadesDestino();
        }

        /// <summary>
        /// Keeps cidadesDestino and the combo source the same list, since other methods select
        /// destination items from cidadesDestino by name.
        /// </summary>
        void fillCidadesDestino()
        {
            var siglaEstado = cbUFDestino.getStringValue();
            cidadesDestino = CidadesBLL.listByUF(siglaEstado);
            cbCidadeDestino.ItemsSource = cidadesDestino;
        }

        #endregion

        //CONDUTOR
        #region Condutor

        private void cbCondutores_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                // A null selection or the placeholder (empty Ide) means a hand-typed driver.
                Guid select = cbCondutores.SelectedItem == null ? Guid.Empty : (cbCondutores.SelectedItem as Funcionario).Ide;
                txtCondutorNome.Text = string.Empty;
                txtCondutorCPF.Text = string.Empty;

                // The manual name and CPF fields are shown only for a hand-typed driver, and they
                // are cleared on every change so old text is not reused.
                if (select.isEmpty())
                    llgCondutorAvulso.Visibility = Visibility.Visible;
                else
                    llgCondutorAvulso.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnAdicionarCondutor_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                bStatus.Content = string.Empty;

                // A null selection is treated like the placeholder and reads the typed name and
                // CPF.
                var condutor = cbCondutores.SelectedItem == null ? new Funcionario() : cbCondutores.SelectedItem as Funcionario;
                string nome = string.Empty, cpf = string.Empty;
                // DisplayText is used for the typed values, so the CPF is taken as the editor
                // shows it.
                if (condutor.Ide.isEmpty())
                {
                    nome = txtCondutorNome.DisplayText;
                    cpf = txtCondutorCPF.DisplayText;
                }
                else
                {
                    nome = condutor.Nome;
                    cpf = condutor.CPF;
                }

                // The driver is added to obj. Its CondutorPendente flag stays set until the send
                // or print path marks all drivers as accepted.
                obj.addMDFeCondutor(nome, cpf, true);

                fillCondutor();
                clearCamposCondutor();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void gcCondutor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                try
                {
                    bStatus.Content = string.Empty;
                    isValidForDelCondutor();

                    var row = gcCondutor.GetRow(int.Parse(tblCondutor.Grid.GetSelectedRowHandles().GetValue(0).ToString())) as MovimentoMDFe;
                    row.Status = Enumerators.Registro.Status.Deletado.toInt();
                    fillCondutor();
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }
        }

        /// <summary>
        /// Needs exactly one selected row, and only pending drivers can be deleted. This check uses
        /// CondutorPendente rather than obj.Efetivado, so pending drivers can still be removed from
        /// an effective manifest.
        /// </summary>
        void isValidForDelCondutor()
        {
            if (tblCondutor.Grid.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro antes de deletar");

            var rowSelected = (MovimentoMDFe)gcCondutor.GetRow(int.Parse(tblCondutor.Grid.GetSelectedRowHandles().GetValue(0).ToString()));
            // The row is read here only to check its flag. The delete handler fetches it again the
            // same way.
            if (!rowSelected.CondutorPendente) throw new ExceptionFP("Condutor já efetivado.");
        }

        /// <summary>
        /// Lists active children of type CONDUTOR. After a send, the pending flags shown here
        /// reflect the result.
        /// </summary>
        void fillCondutor()
        {
            gcCondutor.ItemsSource = obj.MDFeOnlyAtivos.Where(i => i.Tipo.Equals((int)MovimentoMDFe.TIPO.CONDUTOR));
            gcCondutor.RefreshData();
        }

        /// <summary>
        /// Resetting to index 0 selects the placeholder driver, which fires the selection handler
        /// and shows the manual fields again.
        /// </summary>
        void clearCamposCondutor()
        {
            cbCondutores.SelectedIndex = 0;
            txtCondutorNome.EditValue = string.Empty;
            txtCondutorCPF.EditValue = string.Empty;
        }

        #endregion
    }
}
