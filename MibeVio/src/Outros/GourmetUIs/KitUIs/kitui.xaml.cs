/*
 * Edits the composition of a kit product. A kit product is chosen first. Market classifications
 * are then added to it, each with a maximum quantity and a value, and component products are
 * placed under the classification they belong to. State lives in selObj (the kit), listClassMerc
 * (classifications, each holding its own Adicionais list) and the working selections selClassMerc
 * and selProdutoAdicional. Deletions only mark items APAGADO, set their Ordem to 0 and renumber
 * the rest, and the grid shows only non-deleted items sorted by Ordem. Saving hands selObj and
 * listClassMerc to AdicionalBLL.saveAdicionaisForKit, and closing the window refreshes the parent
 * view's grid.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using MibeVio.Estoque;
using MibeVio.Estoque.Classificacao_MercadologicaUIs;
using Entity;
using Entity.Parameter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BLL;
using Util.Exceptions;
using Entity.Configs;
using Util.Extensions;

namespace MibeVio.Outros.GourmetUIs.KitUIs
{
    /// <summary>
    /// Interaction logic for KitUI.xaml
    /// </summary>
    public partial class KitUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        /// <summary>
        /// Parent view whose grid is refreshed in win_Closed; the null check there allows this to
        /// be absent.
        /// </summary>
        private Kit_View formPai;
        /// <summary>
        /// Working copy of the kit's classifications. Deleted entries are not removed but stay here
        /// with status APAGADO, and the whole list, deleted entries included, is passed to the
        /// save.
        /// </summary>
        private List<Classificacao_Mercadologica> listClassMerc = new List<Classificacao_Mercadologica>();
        /// <summary>
        /// Raw composition read by fillProduto; it replaces listClassMerc only when it has at least
        /// one item.
        /// </summary>
        private List<Adicional> composicaoKit = new List<Adicional>();
        /// <summary>
        /// Kit product being edited, replaced by the edit constructor, by product lookups and
        /// searches, and by clearForm.
        /// </summary>
        private Produto selObj;
        /// <summary>
        /// Component product currently typed or searched in the component area, checked by
        /// validaAddProduto_Adicional before it is added.
        /// </summary>
        private Produto selProdutoAdicional;
        /// <summary>
        /// Classification shown in the classification panel; callInserirClassMercadologica replaces
        /// it with an empty instance after each insert or update.
        /// </summary>
        private Classificacao_Mercadologica selClassMerc;
        /// <summary>
        /// One search parameter instance is shared by the kit search and the component search, so
        /// each search first calls configBuscaKit or resetBuscaDefault to set its own filter on it.
        /// </summary>
        private SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);

        /// <summary>
        /// Constructor for a new kit: no product is loaded, so the grid stays empty and focus goes
        /// to the product code box.
        /// </summary>
        public KitUI(Kit_View pai)
        {
            formPai = pai;
            initializeWindow(pai);
            txtCodProduto.Focus();
        }

        /// <summary>
        /// Constructor for editing: loads the given product and its composition, then locks the
        /// code box so a different kit cannot be loaded into this window.
        /// </summary>
        public KitUI(Produto o, Kit_View pai)
        {
            formPai = pai;
            initializeWindow(pai);
            selObj = o;
            fillForm();
            txtCodProduto.IsEnabled = false;
        }

        /// <summary>
        /// InitializeComponent runs first so the named controls exist. The App and CommonBLL checks
        /// and the READ permission check for Cadastrar_Kit then run, and the access is logged.
        /// </summary>
        private void initializeWindow(System.Windows.Controls.UserControl pai)
        {
            InitializeComponent();
            App.valCurrentUserActive();
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.Cadastrar_Kit, Tipo.READ);
            LogBLL.save(Tipo.READ, Tela.Cadastrar_Kit.logAcessou(), Tela.Cadastrar_Kit);
        }

        /// <summary>
        /// fillProduto must run before fillGridKit because it rebuilds listClassMerc, which
        /// fillGridKit then binds.
        /// </summary>
        private void fillForm()
        {
            fillProduto();
            fillGridKit();
        }

        private void clearForm()
        {
            selObj = selProdutoAdicional = new Produto();
            selClassMerc = new Classificacao_Mercadologica();
            listClassMerc.Clear();
            fillClassMercadologica();
            fillForm();
            txtCodProduto.Text = string.Empty;
            lblProduto_Nome.Label = string.Empty;
            clearCadastroProduto_Adicional();                                   //limpa os campos para inserir produtos_adicionais
            txtCodProduto.IsEnabled = true;
            txtCodProduto.Focus();
        }

        /// <summary>
        /// Checks WRITE permission before anything else. If any exception occurs, its message is
        /// shown in the status bar and the window stays open even when close is true. Salvar and F2
        /// pass true; the "continue" button and F3 pass false.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                CommonBLL.valPermissao(Tela.Cadastrar_Kit, Tipo.WRITE);        //valida se o usuário tem a permissão de gravar o registro

                bStatus.Content = "Aguarde, salvando...";
                AdicionalBLL.saveAdicionaisForKit(selObj, listClassMerc);
                bStatus.Content = "Gravado com sucesso!";

                if (close) Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }

        }

        /// <summary>
        /// Expands every visible master row so each classification shows its component rows. It
        /// uses the row count at the moment of the call, which is why it runs after each rebind.
        /// </summary>
        private void expandGrid()
        {
            for (int c = 0; c < gridKit.VisibleRowCount; c++)
                gridKit.ExpandMasterRow(c);
        }

        #region Eventos dos Botões

        private void btnSalvar_Click(object sender, RoutedEventArgs e) { saveForm(true); }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) { saveForm(false); }

        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
            txtCodProduto.IsEnabled = true;
            bStatus.Content = string.Empty;
        }

        #endregion

        /// <summary>
        /// Keyboard shortcuts that mirror the buttons: F2 saves and closes, F3 saves and stays
        /// open, F5 starts a new kit.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2) saveForm(true);
            else if (e.Key == Key.F3) saveForm(false);
            else if (e.Key == Key.F5) clearForm();
        }

        /// <summary>
        /// Runs on every close, whether or not anything was saved.
        /// </summary>
        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                formPai.updateGrid();
        }

        #region Métodos de Produto

        /// <summary>
        /// Loads the KIT-type Adicionais onto selObj only when it has a code, shows its code and
        /// name, then reads the kit composition. When that composition is empty, listClassMerc
        /// keeps whatever it already held.
        /// </summary>
        private void fillProduto()
        {
            if (selObj.Codigo.isNotEmpty())
                selObj.Adicionais = AdicionalBLL.listJoinByProdutoCodigo(selObj.Codigo, Adicional.MODELO_ADICIONAL.KIT);

            txtCodProduto.Text = selObj.Codigo.ToString();
            lblProduto_Nome.Label = selObj.Nome;

            composicaoKit = AdicionalBLL.getByProdutoForKit(selObj.Codigo);       //carrega a composição do kit
            if (composicaoKit.Any())
                listClassMerc = AdicionalBLL.arrangeComposicaoKitForGrid(composicaoKit);
        }

        /// <summary>
        /// The search opens as a modal dialog, and its selectedObject always replaces selObj before
        /// the form is refilled. Any failure is shown in the status bar.
        /// </summary>
        private void callSearchProduto(string start_filtro)
        {
            bStatus.Content = string.Empty;
            try
            {
                ProdutoSearchUI search = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, Produto_Search_Config.WINDOWS_PROD_SEARCH.PADRAO);
                search.ShowDialog();
                selObj = search.selectedObject;
                fillForm();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Down arrow opens the kit-filtered product search, using the typed text as the starting
        /// filter.
        /// </summary>
        private void txtCodProduto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Down == e.Key)
            {
                superBuscaProdutoParameter.configBuscaKit();                          //preenche o objeto que determina o filtro de busca 
                callSearchProduto(txtCodProduto.Text);
            }
        }

        /// <summary>
        /// Skipped while the box is disabled, which happens once the kit has classifications, so
        /// leaving the box cannot reload the kit. A couvert product is rejected by first resetting
        /// the form to an empty product and then throwing, so its message reaches the status bar.
        /// </summary>
        private void txtCodProduto_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtCodProduto.Text) && txtCodProduto.IsEnabled)
                {
                    selObj = ProdutoBLL.get(txtCodProduto.DisplayText);             //busca o produto pelo código

                    if (selObj.Produto_Couvert)
                    {
                        selObj = new Produto();
                        fillForm();
                        throw new Util.Exceptions.ExceptionFP("Produtos marcados para couvert não podem ter adicionais");
                    }

                    fillForm();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchProduto_Click(object sender, RoutedEventArgs e)
        {
            superBuscaProdutoParameter.configBuscaKit();                          //preenche o objeto que determina o filtro de busca 
            callSearchProduto(txtCodProduto.Text);
        }

        /// <summary>
        /// Only a dialog result of true replaces the kit product with the newly registered one.
        /// </summary>
        private void newProduto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ProdutoUI ui = new ProdutoUI())
                {
                    if (ui.ShowDialog().Value)
                    {
                        selObj = ui.obj;
                        fillForm();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region Métodos ClassificacaoMercadologica

        /// <summary>
        /// Rules are checked in order and the first failure throws ExceptionFP. The product must
        /// have a code and UtilizaKit set, and the classification must have an Ide. The quantity
        /// must be above 0, but a value of 0 is accepted because only negatives are rejected.
        /// </summary>
        private void validInserirClassMercadologica()
        {
            if (string.IsNullOrEmpty(selObj.Codigo) || !selObj.UtilizaKit)
                throw new ExceptionFP("Selecione um produto do tipo kit antes de inserir a classificação");

            if (selClassMerc.Ide.isEmpty())
                throw new ExceptionFP("Selecione uma classificação válida");

            if (txtQtdeMaxima.getIntValue() <= 0 || txtQtdeMaxima.HasValidationError)
                throw new ExceptionFP("Insira uma qtde válida pra classificação");

            if (txtValorTotal.getDecimalValue() < 0 || txtValorTotal.HasValidationError)
                throw new ExceptionFP("Insira um valor válido pra classificação");
        }

        /// <summary>
        /// Requires exactly one selected row; zero rows or several rows both throw.
        /// </summary>
        private void validSelectedClassMerc()
        {
            if (tblViewClassMerc.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione uma classificação");
        }

        /// <summary>
        /// Marks the classification and all its components APAGADO and sets each component's Ordem
        /// to 0. recalculeOrdemClassificacoes then renumbers the list before the grid is rebound.
        /// </summary>
        private void callDeleteClassificacao(Guid ide)
        {
            validSelectedClassificacao();

            var classificacao = listClassMerc.Find(i => i.Ide.Equals(ide));
            classificacao.Status = Util.Enumerators.Registro.Status.APAGADO.toInt();

            classificacao.Adicionais.ForEach(i =>
            {
                i.Ordem = 0;
                i.Status = classificacao.Status;
            });

            AdicionalBLL.recalculeOrdemClassificacoes(listClassMerc);
            fillGridKit();
        }

        /// <summary>
        /// Next position is the count of non-deleted classifications plus one. Example: with three
        /// entries, one of them deleted, this gives 2 + 1 = 3.
        /// </summary>
        private int calcLinhasClassificacao()
        {
            return listClassMerc.Where(i => i.Status.isNotApagado()).ToList().Count + 1;
        }

        /// <summary>
        /// When the Ide is new, the selection is appended at the next position with the typed
        /// quantity and value. When the Ide is already present, the instance in the list is updated
        /// instead. A deleted one is restored as INSERIDO at the end, and the quantity and value
        /// are copied to each of its components so they match the classification. Errors propagate
        /// to the button handler, which shows them.
        /// </summary>
        private void callInserirClassMercadologica()
        {
            bStatus.Content = string.Empty;
            try
            {
                validInserirClassMercadologica();
                if (!(listClassMerc.Any(i => i.Ide.Equals(selClassMerc.Ide))))
                {
                    selClassMerc.Ordem = calcLinhasClassificacao();
                    selClassMerc.QtdeMax = txtQtdeMaxima.getIntValue();
                    selClassMerc.Valor = txtValorTotal.getDecimalValue();

                    listClassMerc.Add(selClassMerc);
                }
                else
                {
                    selClassMerc = listClassMerc.Find(i => i.Ide.Equals(selClassMerc.Ide));
                    selClassMerc.QtdeMax = txtQtdeMaxima.getIntValue();
                    selClassMerc.Valor = txtValorTotal.getDecimalValue();

                    if (selClassMerc.Status.Equals(Util.Enumerators.Registro.Status.APAGADO.toInt()))
                    {
                        selClassMerc.Ordem = calcLinhasClassificacao();
                        selClassMerc.Status = (int)Util.Enumerators.Registro.Status.INSERIDO;
                    }

                    foreach (var adc in selClassMerc.Adicionais)
                    {
                        adc.QtdeMax = selClassMerc.QtdeMax;
                        adc.Valor = selClassMerc.Valor;
                    }

                    selClassMerc.recalculeOrdemAdicionais();
                }

                selClassMerc = new Classificacao_Mercadologica();
                fillGridKit();
                expandGrid();
                clearClassMercadologica();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Switches to the first tab and shows the current selection's path, quantity and value.
        /// </summary>
        private void fillClassMercadologica()
        {
            tabKit.SelectedIndex = 0;
            lblC_Mercadologica.Label = montaNomeC_Mercadologica(selClassMerc);
            txtQtdeMaxima.EditValue = selClassMerc.QtdeMax;
            txtValorTotal.EditValue = selClassMerc.Valor;
        }

        /// <summary>
        /// The chosen classification gets an empty component list. If its Ide is already in
        /// listClassMerc, callInserirClassMercadologica updates the listed instance, so existing
        /// components are kept.
        /// </summary>
        private void callSearchClassMercadologica()
        {
            try
            {
                Classificacao_Mercadologica_SearchUI search = new Classificacao_Mercadologica_SearchUI("");
                search.ShowDialog();
                selClassMerc = search.selectedObject;
                selClassMerc.Adicionais = new List<Adicional>();
                fillClassMercadologica();
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// The boxes are blanked after fillClassMercadologica has written the empty object's values
        /// into them.
        /// </summary>
        private void clearClassMercadologica()
        {
            selClassMerc = new Classificacao_Mercadologica();
            fillClassMercadologica();
            txtQtdeMaxima.EditValue = string.Empty;
            txtValorTotal.EditValue = string.Empty;
        }

        #endregion

        #region Métodos Adicionais

        /// <summary>
        /// ordem_class picks a classification by its position. An unknown position yields an empty
        /// classification, so nothing is marked. ordem_adc 0 deletes all of its non-deleted
        /// components; any other value deletes only the component at that position. Remaining
        /// components are renumbered afterwards.
        /// </summary>
        private void callDeleteAdicional(int ordem_class, int ordem_adc)
        {
            var classificacao = listClassMerc.Where(i => i.Ordem.Equals(ordem_class)).FirstOrDefault() ?? new Classificacao_Mercadologica();

            var list_adc = classificacao.AdicionaisNaoApagados;

            if (ordem_adc.Equals(0))
            {
                foreach (var adc in list_adc)
                {
                    adc.Ordem = 0;
                    adc.Status = Util.Enumerators.Registro.Status.APAGADO.toInt();
                }
            }
            else
            {
                Adicional adicional = list_adc.Where(i => i.Ordem.Equals(ordem_adc)).FirstOrDefault();
                if (adicional != null)
                {
                    adicional.Ordem = 0;
                    adicional.Status = Util.Enumerators.Registro.Status.APAGADO.toInt();
                }
            }

            classificacao.recalculeOrdemAdicionais();
            fillGridKit();
        }

        /// <summary>
        /// Builds the path Classe &gt; Subclasse &gt; Grupo &gt; Familia, stopping at the first
        /// empty level. Example: Classe "Bebidas", Subclasse "Sucos" and an empty Grupo give
        /// "Bebidas &gt; Sucos", and Familia is ignored.
        /// </summary>
        private string montaNomeC_Mercadologica(Classificacao_Mercadologica obj)
        {
            string nome = obj.Classe.Nome;
            if (!string.IsNullOrEmpty(obj.Subclasse.Nome))
            {
                nome += " > " + obj.Subclasse.Nome;

                if (!string.IsNullOrEmpty(obj.Grupo.Nome))
                {
                    nome += " > " + obj.Grupo.Nome;

                    if (!string.IsNullOrEmpty(obj.Familia.Nome))
                        nome += " > " + obj.Familia.Nome;
                }
            }
            return nome;
        }

        /// <summary>
        /// Delete soft-deletes the classification whose Ide is in the selected row; F5 resets the
        /// whole form.
        /// </summary>
        private void gridKit_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (Key.Delete == e.Key)
                {
                    if ((gridKit.GetSelectedRowHandles().Any()))
                    {
                        Guid ide = gridKit.getValueFromRow<Guid>(tblViewClassMerc, "Ide");
                        callDeleteClassificacao(ide);
                    }
                    else
                        throw new Exception("Selecione um registro de classificação mercadológica");
                }
                if (Key.F5 == e.Key) { clearForm(); }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        /// <summary>
        /// Loads the same instance from listClassMerc into the panel, so a following insert updates
        /// it in place. Rows with an empty Ide are ignored.
        /// </summary>
        private void tblViewClassMerc_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                validSelectedClassMerc();

                Guid ideClass = gridKit.getValueFromRow<Guid>(tblViewClassMerc, "Ide");
                if (!ideClass.Equals(Guid.Empty))
                {
                    selClassMerc = listClassMerc.Where(i => i.Ide.Equals(ideClass)).FirstOrDefault() ?? new Classificacao_Mercadologica();
                    fillClassMercadologica();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnInserirClassMerc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callInserirClassMercadologica();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnLimparClassMerc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                clearClassMercadologica();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchC_Mercadologica_Click(object sender, RoutedEventArgs e)
        {
            callSearchClassMercadologica();
        }

        /// <summary>
        /// Whatever the dialog's obj holds becomes the selection, whatever the dialog result was.
        /// </summary>
        private void newC_Mercadologica_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Classificacao_MercadologicaUI ui = new Classificacao_MercadologicaUI();
                ui.ShowDialog();
                selClassMerc = ui.obj;
                fillClassMercadologica();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #region Métodos da Grid de Kit

        /// <summary>
        /// Same single-row rule as validSelectedClassMerc, with a different message; used before a
        /// classification is deleted.
        /// </summary>
        private void validSelectedClassificacao()
        {
            if (tblViewClassMerc.Grid.GetSelectedRowHandles().Length != 1)
                throw new Exception("Selecione um registro");
        }

        #endregion

        #region adicionais = produto_adicional

        /// <summary>
        /// A component must have a code and must not itself be a kit or a manufactured item.
        /// </summary>
        private void validaAddProduto_Adicional()
        {
            bStatus.Content = string.Empty;

            if (selProdutoAdicional.Codigo.isEmpty())
                throw new ExceptionFP("Informe um produto para o kit");

            // The component's own market classification must be one of the groupings already added
            // to the kit and not deleted from it.
            if (!listClassMerc.Any(i => i.Ide.Equals(selProdutoAdicional.Classificacao_Mercadologica__Ide) && i.Status.isNotApagado()))
                throw new ExceptionFP("O produto não está relacionado à nenhuma das classificações inseridas no kit");

            if (selProdutoAdicional.UtilizaKit)
                throw new ExceptionFP("Não é possível inserir um kit como composição");

            if (selProdutoAdicional.Fabricado)
                throw new ExceptionFP("Não é possível inserir um item fabricado como composição");
        }

        /// <summary>
        /// Validation guarantees a non-deleted classification matches the component's own
        /// classification. A component whose code is already present is reused: it keeps its
        /// position if it has one, and a previously deleted one (position 0) gets the next position
        /// and is set back to INSERIDO. Its quantity and value always come from the classification,
        /// and only a new component is appended.
        /// </summary>
        private void callAddProdutoAdicional()
        {
            try
            {
                validaAddProduto_Adicional();

                var classificacao = listClassMerc.Where(i => i.Ide.Equals(selProdutoAdicional.Classificacao_Mercadologica__Ide) && !i.Status.Equals(Util.Enumerators.Registro.Status.APAGADO.toInt())).FirstOrDefault() ?? new Classificacao_Mercadologica();

                Adicional adicional = classificacao.Adicionais.Where(i => i.Adicional__Codigo.Equals(selProdutoAdicional.Codigo)).FirstOrDefault() ?? new Adicional();

                adicional.Ordem = adicional.Ordem.isZero() ? classificacao.getNextOrdemParaAdicional() : adicional.Ordem;
                adicional.Produto = selObj;
                adicional.ClassificacaoMercadologica = selProdutoAdicional.Classificacao_Mercadologica;
                adicional.ProdutoAdicional = selProdutoAdicional;
                adicional.SolicitarObservacao = chkSolicitar_Observacao.IsChecked.Value;
                adicional.SolicitarQtde = false;
                adicional.QtdeMax = classificacao.QtdeMax;
                adicional.Valor = classificacao.Valor;
                adicional.TipoAdc = (int)Adicional.MODELO_ADICIONAL.KIT;
                adicional.Status = (int)Util.Enumerators.Registro.Status.INSERIDO;

                if (!(classificacao.Adicionais.Any(i => i.Adicional__Codigo.Equals(selProdutoAdicional.Codigo))))
                    classificacao.Adicionais.Add(adicional);

                classificacao.Adicionais.OrderBy(i => i.Ordem);

                fillGridKit();
                tblViewAdicional.MoveLastRow();
                expandGrid();
                clearCadastroProduto_Adicional();
                txtCodAdicional.Focus();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Binds only non-deleted classifications in position order. The kit code box is locked as
        /// soon as listClassMerc holds any entry, even if every entry is deleted.
        /// </summary>
        private void fillGridKit()
        {
            try
            {
                gridKit.ItemsSource = listClassMerc.Where(i => i.Status.isNotApagado()).OrderBy(i => i.Ordem);

                if (listClassMerc.Any())
                    txtCodProduto.IsEnabled = false;

                gridKit.RefreshData();
                expandGrid();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillProduto_Adicional()
        {
            txtCodAdicional.Text = selProdutoAdicional.Codigo;
            lblAdicional_Nome.Label = selProdutoAdicional.Nome;
        }

        /// <summary>
        /// The search result always replaces the component selection and is shown at once; no kit
        /// rules are checked until insert.
        /// </summary>
        private void callSearchProduto_Adicional(string start_filtro)
        {
            bStatus.Content = string.Empty;

            ProdutoSearchUI search = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, Produto_Search_Config.WINDOWS_PROD_SEARCH.PADRAO);
            search.ShowDialog();
            selProdutoAdicional = search.selectedObject;
            fillProduto_Adicional();
        }

        private void clearCadastroProduto_Adicional()
        {
            txtCodAdicional.Text = string.Empty;
            lblAdicional_Nome.Label = string.Empty;
            chkSolicitar_Observacao.IsChecked = false;
        }

        /// <summary>
        /// The popup returns a classification position and a component position. A component
        /// position of 0 removes every component of that classification.
        /// </summary>
        private void btnRemoverAdicional_Click(object sender, RoutedEventArgs e)
        {
            KitUI_PopupRemove frm = new KitUI_PopupRemove();
            if (frm.ShowDialog().Value)
            {
                callDeleteAdicional(frm.ClassificacaoLinha, frm.AdicionalLinha);
            }
        }

        /// <summary>
        /// The component search uses the default filter, unlike the kit-filtered search for the
        /// main product.
        /// </summary>
        private void txtCodAdicional_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Key.Down == e.Key)
            {
                superBuscaProdutoParameter.resetBuscaDefault();                              //preenche o objeto que determina o filtro de busca 
                callSearchProduto_Adicional(txtCodAdicional.Text);
            }
        }

        private void searchAdicional_Click(object sender, RoutedEventArgs e)
        {
            superBuscaProdutoParameter.resetBuscaDefault();                              //preenche o objeto que determina o filtro de busca 
            callSearchProduto_Adicional(txtCodAdicional.Text);
        }

        /// <summary>
        /// Looks up the component by the typed code; the kit rules are checked only when it is
        /// inserted.
        /// </summary>
        private void txtCodAdicional_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtCodAdicional.Text))
                {
                    selProdutoAdicional = ProdutoBLL.get(txtCodAdicional.Text);
                    fillProduto_Adicional();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnInserirAdicional_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callAddProdutoAdicional();
            }
            catch (Exception) { throw; }
        }

        #endregion
    }
}
