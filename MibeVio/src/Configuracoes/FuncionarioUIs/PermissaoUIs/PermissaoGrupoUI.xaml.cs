/*
 * Edits a permission group in a window: its code, name, superuser and all-branches flags, a list
 * of per-branch permissions, a list of per-operation permissions and a tree of per-screen
 * permissions. A group is loaded by Guid in the constructor, by code when the code box loses
 * focus, or started empty by clearForm, and fillForm then reloads all three permission sets
 * through the BLL classes and redraws the grids and tree. Branch and operation edits stay in the
 * in-memory lists, with removals kept as rows whose Status is changed rather than deleted.
 * saveForm copies the controls and lists into selObj and hands it to
 * Permissao_GrupoBLL.saveTransaction. The same object can be exported to a file as JSON, and an
 * imported group replaces the lists and merges its screen permissions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BLL;
using Entity;
using Util.Extensions;

namespace MibeVio.Configuracoes.FuncionarioUIs.PermissaoUIs
{
    public partial class PermissaoGrupoUI :  DevExpress.Xpf.Core.ThemedWindow
    {
        #region Propriedades

        /// <summary>
        /// Group being edited. It is replaced by the Guid constructor, clearForm and
        /// txtCodigo_LostFocus. A fresh instance has an empty Ide, which fillForm treats as a group
        /// not yet stored.
        /// </summary>
        Entity.Permissao_Grupo selObj = new Entity.Permissao_Grupo();
        /// <summary>
        /// Branch last resolved by the lookup or the code box. callAddFilial reads the code from
        /// txtPermissaoFilial instead, so this only feeds the name label.
        /// </summary>
        Entity.Filial selFilial;

        /// <summary>
        /// Branch permission rows, removed ones included: deleting only changes Status, and the
        /// whole list is handed to selObj.Filiais on save. The grid shows a filtered view of it.
        /// </summary>
        List<Entity.Permissao_Grupo_Filial> selPermissoesFiliais = new List<Entity.Permissao_Grupo_Filial>();
        List<Entity.Permissao_Grupo_Operacao> selPermissoesOperacoes = new List<Entity.Permissao_Grupo_Operacao>();

        /// <summary>
        /// Operation resolved by the lookup or the code box. New operation rows take this object,
        /// so it has to match the code in txtOperacao when Adicionar is pressed.
        /// </summary>
        Entity.Operacao selOperacao = new Entity.Operacao();

        ObservableCollection<Entity.Permissao> collectionPermissoes = new ObservableCollection<Entity.Permissao>();

        /// <summary>
        /// Screen list for the unfiltered permission tree, loaded once in initializeWindow.
        /// </summary>
        List<Entity.Tela> allTelas = new List<Entity.Tela>();

        #endregion

        #region Construtores

        /// <summary>
        /// Opens with an empty group, so fillForm leaves the fields as designed and loads lists for
        /// an empty Ide.
        /// </summary>
        public PermissaoGrupoUI()
        {
            initializeWindow();
        }

        public PermissaoGrupoUI(Guid ide)
        {
            // Loaded before initializeWindow because fillForm reads selObj.Ide to decide whether
            // to fill and lock the fields.
            selObj = Permissao_GrupoBLL.get(ide);
            initializeWindow();
            this.DataContext = this;
        }

        #endregion

        #region Metodos
        private void initializeWindow()
        {
            // The active-user check runs before the window is built. InitializeComponent must come
            // before fillForm, which writes to the controls.
            App.valCurrentUserActive();
            InitializeComponent();
            CommonBLL.verifBlockedByModoBridge();
            // Access check and access log run before any group data is loaded; viewing needs only
            // the Pesquisar right.
            CommonBLL.valPermissao(Entity.Tela.Grupo_Permissoes, BLL.Tipo.Pesquisar);
            LogBLL.save(Tipo.Pesquisar, Entity.Tela.Grupo_Permissoes.logAcessou(), Entity.Tela.Grupo_Permissoes);
            allTelas = Entity.Tela.TelasOrderByNome;
            fillForm();
        }

        /// <summary>
        /// close is true for F2 and Salvar, false for F3 and Salvar e continuar. On failure the
        /// window stays open: ExceptionFP messages go to the status bar, any other exception to a
        /// message box.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                setStatusBar("Aguarde, salvando...");
                // Controls and lists are copied into selObj first, so the object saved is what the
                // screen shows.
                fillObjSave();
                // The Alterar right is checked only on save, so a user with Pesquisar alone can
                // open and browse the group but the save throws here.
                CommonBLL.valPermissao(Entity.Tela.Grupo_Permissoes, BLL.Tipo.Alterar);
                Permissao_GrupoBLL.saveTransaction(selObj);
                setStatusBar("Gravado com sucesso!");
                if (close)
                    this.Close();
            }
            catch (Util.Exceptions.ExceptionFP fp)
            {
                setStatusBar(fp.getExceptionMessage());
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Three cases: an existing group (non-empty Ide) fills the fields and locks the code; a
        /// new group with clear true resets the fields, unlocks the code and empties the screen
        /// search; a new group without clear leaves the fields untouched. The permission sets are
        /// reloaded in every case.
        /// </summary>
        private void fillForm(bool clear = false)
        {
            try
            {
                if (selObj.Ide.isNotEmpty())
                {
                    txtCodigo.EditValue = selObj.Codigo.ToString();
                    txtNome.EditValue = selObj.Nome;
                    chkSuperusuario.IsChecked = selObj.Superusuario;
                    chkAcessarTodasFiliais.IsChecked = selObj.Acessa_Todas_Filiais;

                    txtCodigo.IsEnabled = false;
                }
                else if (clear)
                {
                    txtCodigo.EditValue = selObj.Codigo.ToString();
                    txtNome.EditValue = selObj.Nome;
                    chkSuperusuario.IsChecked = false;
                    chkAcessarTodasFiliais.IsChecked = false;

                    txtCodigo.IsEnabled = true;
                    txtBuscarPermissao.EditValue = string.Empty;
                }

                // Screen permissions for selObj.Ide are rebuilt against the full screen list, so a
                // new group still gets one entry per screen to edit.
                selObj.Permissoes = PermissaoBLL.listPermissao(selObj.Ide, Entity.Tela.TelasOrderByNome);
                selPermissoesFiliais = Permissao_Grupo_FilialBLL.listByGrupoJoin(selObj);
                selPermissoesOperacoes = Permissao_Grupo_OperacaoBLL.listByGrupoJoin(selObj);

                // Entry boxes are reset before fillObj redraws both grids and the tree from the
                // reloaded lists.
                clearObj();
                fillObj();
            }
            catch (Util.Exceptions.ExceptionFP fp)
            {
                setStatusBar(fp.getExceptionMessage());
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// CommitEditing closes any cell still being edited in the tree so its value is in the rows
        /// before the fields are read.
        /// </summary>
        private void fillObjSave()
        {
            view.CommitEditing();

            // The code is read as an int from the box; the lists are assigned by reference, so
            // later edits to them also change selObj.
            selObj.Codigo = Entity.Extensions.getIntValue(this.txtCodigo);
            selObj.Nome = txtNome.DisplayText;
            selObj.Filiais = selPermissoesFiliais;
            selObj.Operacoes = selPermissoesOperacoes;
            // IsChecked is a nullable bool, and .Value throws unless both boxes hold true or
            // false.
            selObj.Superusuario = chkSuperusuario.IsChecked.Value;
            selObj.Acessa_Todas_Filiais = chkAcessarTodasFiliais.IsChecked.Value;
        }

        /// <summary>
        /// Redraws the branch grid, the operation grid and the screen tree from the current lists
        /// and selObj.
        /// </summary>
        private void fillObj()
        {
            fillListFilial();
            fillListOperacao();
            fillPermissoes();
        }

        /// <summary>
        /// Starts a new group: the empty instance has an empty Ide, so fillForm(true) takes the
        /// reset branch and unlocks the code.
        /// </summary>
        private void clearForm()
        {
            try
            {
                selObj = new Entity.Permissao_Grupo();
                fillForm(true);
            }
            catch (Util.Exceptions.ExceptionFP fp)
            {
                setStatusBar(fp.getExceptionMessage());
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Blanks the status bar and both entry areas; the lists themselves are not changed.
        /// </summary>
        private void clearObj()
        {
            setStatusBar("");

            clearFieldsPermissaoFilial();
            clearCamposPermissaoOperacao();
        }

        private void setStatusBar(string msg = "")
        {
            this.bStatus.Content = msg;
        }
        #endregion

        #region Atalhos

        /// <summary>
        /// F2 saves and closes, F3 saves and stays open, F5 starts a new group.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                saveForm(true);
            else if (e.Key.Equals(Key.F3))
                saveForm(false);
            else if (e.Key.Equals(Key.F5))
                clearForm();
        }
        #endregion

        #region Botoes Gerais
        /// <summary>
        /// Only fills a code while the code box is editable, which fillForm allows only for a group
        /// with an empty Ide.
        /// </summary>
        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (txtCodigo.IsEnabled)
                {
                    txtCodigo.EditValue = BLL.Permissao_GrupoBLL.nextCodigo();
                    txtNome.Focus();
                }
            }
            catch (Util.Exceptions.ExceptionFP fp)
            {
                setStatusBar(fp.getExceptionMessage());
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }

        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        #endregion

        #region Eventos dos Campos

        /// <summary>
        /// Looks up a stored group by the typed code. When one is found it becomes selObj and is
        /// shown with its code locked; when none is found selObj is kept, so the typed code stays
        /// for a new group.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                var next = Permissao_GrupoBLL.get(Entity.Extensions.getIntValue(txtCodigo));
                if (next.Ide.isNotEmpty())
                {
                    selObj = next;
                    fillForm();
                }
            }
            catch (Util.Exceptions.ExceptionFP fp)
            {
                setStatusBar(fp.getExceptionMessage());
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        #endregion

        #region Função para de Permissão Filial
        /// <summary>
        /// Opens the branch search modally with the typed text as its start filter and shows the
        /// chosen branch. A code of 0 means nothing was chosen, so the code box is emptied.
        /// </summary>
        private void callSearchFilial(string start_filtro)
        {
            try
            {
                using (FilialUI_Search uiSearch = new FilialUI_Search(start_filtro))
                {
                    uiSearch.ShowDialog();
                    selFilial = uiSearch.filialSelected;
                    txtPermissaoFilial.Text = selFilial.Codigo.ToString();
                    lblNomeFilial.Label = selFilial.Nome;

                    if (uiSearch.filialSelected.Codigo.Equals(0))
                        txtPermissaoFilial.Text = string.Empty;
                }
            }
            catch (Util.Exceptions.ExceptionFP fp)
            {
                setStatusBar(fp.getExceptionMessage());
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Copies the selected grid row into the entry fields so that Adicionar updates that
        /// branch. Apenas_Relatorio is read as the cell text and counts as set only when it equals
        /// "Checked".
        /// </summary>
        private void editPermissaoFilial()
        {
            try
            {
                gridPermissaoFilial.validSelectedRow();
                txtPermissaoFilial.EditValue = gridPermissaoFilial.getValueFromRow<int>(tblPermissaoFilial, "Filial.Codigo").toInt();
                lblNomeFilial.Label = gridPermissaoFilial.getValueFromRow<string>(tblPermissaoFilial, "Filial.Nome");
                chkSomenteRelatorio.IsChecked = gridPermissaoFilial.getValueFromRow<string>(tblPermissaoFilial, "Apenas_Relatorio").Equals("Checked");
            }
            catch (Util.Exceptions.ExceptionFP fp)
            {
                setStatusBar(fp.getExceptionMessage());
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// selFilial gets an empty Filial instead of null, so later reads of its Codigo or Nome do
        /// not fail.
        /// </summary>
        private void clearFieldsPermissaoFilial()
        {
            selFilial = new Entity.Filial();
            txtPermissaoFilial.Text = string.Empty;
            lblNomeFilial.Label = string.Empty;
            chkSomenteRelatorio.IsChecked = false;
        }

        /// <summary>
        /// Removal is logical: the matching row stays in selPermissoesFiliais with its Status
        /// changed, and fillListFilial's isApagado filter decides whether it is still shown.
        /// Nothing is stored until the group is saved.
        /// </summary>
        private void deletaPermissaoFilial()
        {
            try
            {
                gridPermissaoFilial.validSelectedRow();

                int codigo = gridPermissaoFilial.getValueFromRow<int>(tblPermissaoFilial, "Filial.Codigo");
                var obj = selPermissoesFiliais.Where(l => l.Filial__Codigo.Equals(codigo)).FirstOrDefault();

                // The selected grid row has no matching entry in the list.
                if (obj == null)
                    throw new Util.Exceptions.ExceptionFP("Selecione ao menos um registro.");

                obj.Status = Util.Enumerators.Registro.Status.EXCLUIDO.toInt();
                fillListFilial();
                clearFieldsPermissaoFilial();

                setStatusBar("Filial removida. Clique em salvar para gravar as alterações");
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Adds or updates by branch code. For example, code 5 with no matching row makes
        /// FirstOrDefault return null, the ?? gives a placeholder with an empty Ide, and a new row
        /// with a fresh Guid and the fetched Filial is added. If code 5 already exists, even as a
        /// removed row, only its report-only flag is updated and it is made active again.
        /// </summary>
        private void callAddFilial()
        {
            try
            {
                int filial = this.txtPermissaoFilial.getIntValue();
                if (filial.isZero())
                    throw new Util.Exceptions.ExceptionFP("Filial inválida.");

                // The placeholder is only used to test Ide, which relies on every row already in
                // the list having a non-empty Ide.
                var obj = selPermissoesFiliais.Where(l => l.Filial__Codigo.Equals(filial)).FirstOrDefault() ?? new Entity.Permissao_Grupo_Filial();

                if (obj.Ide.isEmpty())
                {
                    Entity.Permissao_Grupo_Filial objF = new Entity.Permissao_Grupo_Filial();
                    objF.Ide = Guid.NewGuid();
                    objF.Filial__Codigo = filial;
                    // For a group not yet saved, selObj.Ide is still empty here.
                    objF.Grupo__Ide = selObj.Ide;
                    objF.Apenas_Relatorio = chkSomenteRelatorio.IsChecked.Value;
                    objF.Filial = FilialBLL.get(filial);

                    selPermissoesFiliais.Add(objF);
                }
                else
                {
                    obj.Apenas_Relatorio = chkSomenteRelatorio.IsChecked.Value;

                    if (obj.Status.isApagado())
                        obj.Status = Util.Extensions.EnumExtension.toInt(Util.Enumerators.Registro.Status.ATIVO);
                }

                fillListFilial();
                clearFieldsPermissaoFilial();

            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// ItemsSource is a deferred LINQ query over the list, so the grid sees the list as it is
        /// each time the query is enumerated; RefreshData forces that after each change.
        /// </summary>
        private void fillListFilial()
        {
            this.gridPermissaoFilial.ItemsSource = selPermissoesFiliais.Where(i => !i.Status.isApagado()).OrderBy(i => i.Filial__Codigo);
            this.gridPermissaoFilial.RefreshData();
        }

        private void fillListOperacao()
        {
            this.gridPermissaoOperacao.ItemsSource = selPermissoesOperacoes.Where(i => !i.Status.isApagado()).OrderBy(i => i.Operacao__Codigo);
            this.gridPermissaoOperacao.RefreshData();
        }

        #endregion

        #region Eventos da Aba de Filial

        /// <summary>
        /// A code that FilialBLL.get cannot resolve comes back with Codigo 0; the box and the
        /// report-only flag are then cleared, while the label shows whatever name that empty result
        /// carries.
        /// </summary>
        private void txtPermissaoFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                selFilial = FilialBLL.get(txtPermissaoFilial.getIntValue());
                lblNomeFilial.Label = selFilial.Nome;
                if (selFilial.Codigo.isZero())
                {
                    txtPermissaoFilial.Text = string.Empty;
                    chkSomenteRelatorio.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Down arrow opens the branch search, using the typed text as its start filter.
        /// </summary>
        private void txtPermissaoFilial_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchFilial(txtPermissaoFilial.getStringValue());
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            callSearchFilial(txtPermissaoFilial.getStringValue());
        }

        #endregion

        /// <summary>
        /// Double-click loads the row into the entry fields for editing.
        /// </summary>
        private void tblPermissaoFilial_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            editPermissaoFilial();
        }

        /// <summary>
        /// Delete marks the selected branch row as removed.
        /// </summary>
        private void tblPermissaoFilial_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Delete))
                deletaPermissaoFilial();
        }

        private void btnAdicionarAbaFilial_Click(object sender, RoutedEventArgs e)
        {
            callAddFilial();
        }

        /// <summary>
        /// The tree nodes come from selObj's permission entries combined with allTelas.
        /// </summary>
        private void fillPermissoes()
        {
            // Always rebuilt from the full screen list, so any search filter is dropped.
            view.Nodes.Clear();
            PermissaoBLL.montarTreeViewPermissao(selObj, allTelas, "").ForEach(i => view.Nodes.Add(i));
        }

        /// <summary>
        /// Replaces selObj.Permissoes with a list built with clearPermissoes set, then redraws the
        /// tree. Individual edits made in the tree are lost, and nothing is stored until save.
        /// </summary>
        private void callLimparPermissoes()
        {
            try
            {
                selObj.Permissoes = PermissaoBLL.listPermissao(selObj.Ide, Entity.Tela.TelasOrderByNome, clearPermissoes: true);
                fillPermissoes();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Same as callLimparPermissoes but with checkAll set, replacing any individual edits.
        /// </summary>
        private void callCheckAllPermissoes()
        {
            try
            {
                selObj.Permissoes = PermissaoBLL.listPermissao(selObj.Ide, Entity.Tela.TelasOrderByNome, checkAll: true);
                fillPermissoes();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The sender's checked state decides the action: checked grants all screen permissions,
        /// unchecked clears them.
        /// </summary>
        private void chkSelecionaTodasPermissoes_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            DevExpress.Xpf.Editors.CheckEdit chk = new DevExpress.Xpf.Editors.CheckEdit();
            chk = (DevExpress.Xpf.Editors.CheckEdit)sender;
            if (chk.IsChecked.Value)
                callCheckAllPermissoes();
            else
                callLimparPermissoes();
        }

        /// <summary>
        /// Three cases: a numeric code is looked up for the selected type; a non-numeric or empty
        /// text clears the selection and the label. A code that resolves to Codigo 0 empties the
        /// box and reports it on the status bar.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                this.bStatus.Content = string.Empty;
                if (!string.IsNullOrEmpty(txtOperacao.Text))
                {
                    int operacaoCodigo;
                    if (int.TryParse(txtOperacao.Text, out operacaoCodigo))
                    {
                        // The first character of cbTipo's value is cast to ENTRADA_SAIDA, so the
                        // same code can resolve to different operations depending on the chosen
                        // type. An empty value makes the indexer throw, and that message ends up
                        // on the status bar.
                        selOperacao = OperacaoBLL.get(operacaoCodigo, (Entity.Operacao.ENTRADA_SAIDA)cbTipo.getStringValue()[0]);
                        lblNomeOperacao.Label = selOperacao.Nome;
                        if (selOperacao.Codigo.isZero())
                        {
                            txtOperacao.Text = string.Empty;
                            setStatusBar("Não foi possível identificar a operação selecionada.");
                        }
                    }
                    else
                    {
                        selOperacao = new Entity.Operacao();
                        lblNomeOperacao.Label = string.Empty;
                        txtOperacao.Text = string.Empty;
                        setStatusBar("");
                    }
                }
                else
                {
                    selOperacao = new Entity.Operacao();
                    lblNomeOperacao.Label = string.Empty;
                    txtOperacao.Text = string.Empty;
                    setStatusBar("");
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchOperacao(this.txtOperacao.getStringValue());
        }

        /// <summary>
        /// Opens the operation search modally with the start filter and the selected type. The
        /// dialog result is not used; a selected code of 0 means nothing was chosen, so the box is
        /// emptied.
        /// </summary>
        private void callSearchOperacao(string start_filtro)
        {
            try
            {
                using (MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI uiSearch = new MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, cbTipo.getStringValue()))
                {
                    var result = uiSearch.ShowDialog();
                    selOperacao = uiSearch.selectedObject;
                    txtOperacao.Text = selOperacao.Codigo.ToString();
                    lblNomeOperacao.Label = selOperacao.Nome;

                    if (uiSearch.selectedObject.Codigo.isZero())
                        txtOperacao.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            callSearchOperacao(txtOperacao.Text);
        }

        /// <summary>
        /// Adds or reactivates by operation code, like callAddFilial, but there is no flag to
        /// update on an existing row. New rows take selOperacao, so the code has to have been
        /// resolved by the lookup or the search first.
        /// </summary>
        private void addPermissao_Operacao()
        {
            try
            {
                // Valida se existe algo já gravado
                int operacao = txtOperacao.getIntValue();
                if (operacao.isZero())
                    throw new Util.Exceptions.ExceptionFP("Não foi possível identificar a operação selecionada.");

                var obj = selPermissoesOperacoes.Where(l => l.Operacao__Codigo.Equals(operacao)).FirstOrDefault() ?? new Entity.Permissao_Grupo_Operacao();

                if (obj.Ide.isEmpty())
                {
                    Entity.Permissao_Grupo_Operacao objF = new Entity.Permissao_Grupo_Operacao();
                    objF.Ide = Guid.NewGuid();
                    objF.Grupo__Ide = selObj.Ide;
                    objF.Operacao = selOperacao;

                    selPermissoesOperacoes.Add(objF);
                }
                else
                {
                    if (obj.Status.isApagado())
                        obj.Status = Util.Extensions.EnumExtension.toInt(Util.Enumerators.Registro.Status.ATIVO);
                }

                fillListOperacao();
                clearCamposPermissaoOperacao();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Throws when no operation has been resolved, or when the group's Operacoes list already
        /// holds its code. The check runs against selObj.Operacoes, which is the same list as
        /// selPermissoesOperacoes only after fillObjSave has assigned it.
        /// </summary>
        private void validAddPermissao_Operacao()
        {
            if (selOperacao.Codigo.isZero())
                throw new Util.Exceptions.ExceptionFP("Selecione uma operação");

            if (selObj.Operacoes.Any(i => i.Operacao__Codigo.Equals(selOperacao.Codigo)))
                throw new Util.Exceptions.ExceptionFP("O funcionário já possui o acesso à operação selecionada");
        }

        private void btnAdicionarAbaOperacao_Click(object sender, RoutedEventArgs e)
        {
            addPermissao_Operacao();
        }

        private void gridPermissaoOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Delete))
                deletaPermissaoOperacao();
        }

        /// <summary>
        /// Logical removal: the matching row stays in selPermissoesOperacoes with Status set to -1,
        /// then the grid is redrawn.
        /// </summary>
        private void deletaPermissaoOperacao()
        {
            try
            {
                gridPermissaoOperacao.validSelectedRow();

                int codigo = gridPermissaoOperacao.getValueFromRow<int>(tblOperacao, "Operacao.Codigo");

                var obj = selPermissoesOperacoes.Where(l => l.Operacao__Codigo.Equals(codigo)).FirstOrDefault();
                obj.Status = -1;
                fillListOperacao();
                clearCamposPermissaoOperacao();
                setStatusBar("Operação removida. Clique em salvar para gravar as alterações");
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Also resets chkSomenteRelatorio, which belongs to the branch entry area.
        /// </summary>
        private void clearCamposPermissaoOperacao()
        {
            try
            {
                txtOperacao.Text = string.Empty;
                lblNomeOperacao.Label = string.Empty;
                chkSomenteRelatorio.IsChecked = false;
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// fillObjSave runs first so the file reflects the screen, including uncommitted tree
        /// edits. selObj is written as Newtonsoft JSON whatever extension is chosen, and cancelling
        /// the dialog writes nothing.
        /// </summary>
        private void biExportarArquivo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                fillObjSave();

                Microsoft.Win32.SaveFileDialog saveDialog = new Microsoft.Win32.SaveFileDialog();
                saveDialog.DefaultExt = ".csv";
                saveDialog.Filter = "csv files(*.csv)|*.csv|txt files(*.txt)|*.txt";

                if (saveDialog.ShowDialog().Value)
                {
                    System.IO.File.WriteAllText(saveDialog.FileName, Newtonsoft.Json.JsonConvert.SerializeObject(selObj));
                    this.bStatus.Content = "Gerado com sucesso!";
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Only an imported group with at least one screen permission is applied. The flags are
        /// copied, the branch and operation lists are replaced entirely, and the screen permissions
        /// are merged into selObj through atualizaListPermissao. Code and name are left as they
        /// are, and nothing is stored until save.
        /// </summary>
        private void biImportarArquivo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                var objImportar = Permissao_GrupoBLL.importarArquivoPermissaoGrupo();

                if (objImportar.Permissoes.Count.isNotZero())
                {
                    chkSuperusuario.IsChecked = objImportar.Superusuario;
                    chkAcessarTodasFiliais.IsChecked = objImportar.Acessa_Todas_Filiais;

                    // Entry boxes are cleared before the lists are swapped, and fillObj then
                    // redraws everything from the imported data.
                    clearObj();
                    selPermissoesFiliais = objImportar.Filiais;
                    selPermissoesOperacoes = objImportar.Operacoes;
                    PermissaoBLL.atualizaListPermissao(this.selObj, objImportar.Permissoes);

                    fillObj();

                    this.bStatus.Content = "Importação concluída.";
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Commits each cell edit as soon as it changes, so the row object holds the new value
        /// right away.
        /// </summary>
        private void view_CellValueChanged(object sender, DevExpress.Xpf.Grid.TreeList.TreeListCellValueChangedEventArgs e)
        {
            view.CommitEditing();
        }

        /// <summary>
        /// Rebuilds the tree from the screens that match the search text and expands every node so
        /// the matches are visible. It runs on every key release in the search box.
        /// </summary>
        private void buscarPermissoes()
        {
            view.Nodes.Clear();
            PermissaoBLL.montarTreeViewPermissao(selObj, Permissao_GrupoBLL.filterTelaForPermissao(txtBuscarPermissao.getStringValue())).ForEach(i => view.Nodes.Add(i));
            view.ExpandAllNodes();
        }

        /// <summary>
        /// Keeps selObj.Permissoes in step with the tree by Permissao_Id: an existing entry is
        /// replaced in place by the tree's row object, and an unknown one is appended, so the list
        /// never holds two entries for one id.
        /// </summary>
        private void view_CellValueChanged_2(object sender, DevExpress.Xpf.Grid.TreeList.TreeListCellValueChangedEventArgs eTree)
        {
            Entity.Permissao permissaoTree = eTree.Cell.Row as Entity.Permissao;

            if (selObj.Permissoes.Any(i => i.Permissao_Id.Equals(permissaoTree.Permissao_Id)))
                selObj.Permissoes[selObj.Permissoes.IndexOf(selObj.Permissoes.Where(i => i.Permissao_Id.Equals(permissaoTree.Permissao_Id)).FirstOrDefault())] = permissaoTree;
            else
                selObj.Permissoes.Add(permissaoTree);
        }

        /// <summary>
        /// Refilters on every key release, Enter and arrow keys included.
        /// </summary>
        private void txtBuscarPermissao_KeyUp(object sender, KeyEventArgs e)
        {
            buscarPermissoes();
        }

        /// <summary>
        /// Expand and collapse act only on the nodes currently in the tree, filtered or not.
        /// </summary>
        private void biExpandir_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            view.ExpandAllNodes();
        }

        private void biRecolher_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            view.CollapseAllNodes();
        }
    }
}
