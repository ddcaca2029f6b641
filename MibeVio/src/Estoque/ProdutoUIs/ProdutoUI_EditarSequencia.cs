/*
 * Applies one new value for a single chosen product field to every product in a list handed in by
 * a parent product view, as one batch. The constructor checks the run mode and permission, logs
 * access, resets the form and fills the field combo from ProdutoBLL. Picking a field in the combo
 * stores it in campos and shows only that field's input panels. Each lookup field keeps a "sel"
 * (current) and "nova" (new) value, set through search dialogs, create dialogs or by typing a code
 * and leaving the box, and mirrored back to the box and its label by a fill method. F3 or the edit
 * button runs saveForm, which branches on campos and hands the pair and the list to ProdutoBLL or
 * ProdutoPrecoBLL. Closing the window asks the parent to refresh its grid, and renaming supports a
 * [TAG] placeholder that is filled in for each product.
 */
using BLL;
using MibeVio.Estoque.ClasseUIs;
using MibeVio.Estoque.FamiliaUIs;
using MibeVio.Estoque.GrupoUIs;
using MibeVio.Estoque.MarcaUIs;
using MibeVio.Estoque.SubclasseUIs;
using Entity;
using MibeVio.Estoque.UnidadesUI;
using MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using Util.Extensions;
using MibeVio.Estoque.Classificacao_MercadologicaUIs;
using static Entity.Produto;

namespace MibeVio.Estoque.ProdutoUIs
{
    public partial class ProdutoUI_EditarSequencia : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        public string produtoOriginal;
        public string produtoClonado;
        /// <summary>
        /// Parent view whose grid is refreshed when this window closes; when null, closing
        /// refreshes nothing.
        /// </summary>
        private Produto_View formPai;

        /// <summary>
        /// Each lookup field has a pair: the "sel" member holds the value shown in the
        /// current-value panel and the "nova" member holds the replacement, and both are passed to
        /// the batch update for that field. clearForm resets every pair to fresh empty instances,
        /// so the fill methods can read Codigo and Nome right after a reset.
        /// </summary>
        private Classe selClasse, novaClasse;
        private Subclasse selSubclasse, novaSubclasse;
        private Grupo selGrupo, novoGrupo;
        private Familia selFamilia, novaFamilia;
        private Marca selMarca, novaMarca;
        private Area_Impressao selArea_Impressao, novaArea_Impressao;
        private Classificacao_Mercadologica selClassificacao_Mercadologica, novaClassificacao_Mercadologica;
        private ClasseImposto selClasse_Imposto, novaClasse_Imposto;
        private CEST selCEST, novaCEST;
        private Entity.Unidades selUnidade, novaUnidade;
        /// <summary>
        /// NCM has no entity or lookup; both sides are plain strings taken from their text boxes.
        /// </summary>
        private string selNCM, novaNCM;
        /// <summary>
        /// Products the batch applies to. The constructor replaces this initial empty list with the
        /// caller's list, and the same list is sent to every update, bound to the rename preview
        /// grid and tested with Any() to decide whether the current-value panels are shown.
        /// </summary>
        private List<Produto> loProdutos = new List<Produto>();

        public void Dispose()
        {

        }

        /// <summary>
        /// Field chosen in the combo. It starts as NENHUM, so saving before any choice raises the
        /// "Informe o campo" message in the status bar and changes nothing.
        /// </summary>
        private CAMPOS_FOR_ALTERACAO_LOTE campos = CAMPOS_FOR_ALTERACAO_LOTE.NENHUM;
        /// <summary>
        /// TAG is the literal placeholder searched for in the typed new name. TAGREPLACE is the
        /// same text with both brackets escaped for Regex, because an unescaped [TAG] would be a
        /// character class matching a single T, A or G. Example: new name "Pizza [tag]" and a row
        /// whose NomeAlterarTag is "Grande" give "Pizza Grande", since the match ignores case.
        /// </summary>
        private const string TAG = "[TAG]";
        private const string TAGREPLACE = "\\[TAG\\]";

        /// <summary>
        /// The order matters: initializeWindow creates the controls through InitializeComponent and
        /// runs clearForm while loProdutos is still the initial empty list. Only after that is the
        /// caller's list stored, and preencheComboCampo then builds the combo from it.
        /// </summary>
        public ProdutoUI_EditarSequencia(Produto_View pai, List<Produto> produtosAlterar)
        {
            initializeWindow();
            this.formPai = pai;
            loProdutos = produtosAlterar;
            preencheComboCampo();
        }

        /// <summary>
        /// Throws ExceptionFP in bridge mode, which escapes the constructor so no window is built.
        /// Otherwise it validates the current user against the serial type, builds the controls,
        /// checks the ProdutoClonar screen permission, logs the access and resets the form. The
        /// reset must follow InitializeComponent, since it touches every control.
        /// </summary>
        private void initializeWindow()
        {
            if (!Login.get.ModoBridge)
            {
                App.valCurrentUserActive(Login.get.TipoSerial);
                InitializeComponent();
                CommonBLL.valPermissao(Tela.ProdutoClonar, Tipo.PRODUTO);
                LogBLL.save(Tipo.PRODUTO, Tela.ProdutoClonar.logAcessou(), Tela.ProdutoClonar);
                clearForm();
            }
            else
                throw new ExceptionFP("Não possível abrir no modo bridge.");
        }

        /// <summary>
        /// The combo items come from ProdutoBLL for the given product list, and the NENHUM entry is
        /// then selected. Any error is written to the status bar instead of escaping the
        /// constructor, so the window still opens, possibly with an empty combo.
        /// </summary>
        private void preencheComboCampo()
        {
            try
            {
                cbCampo.Items.AddRange(ProdutoBLL.fillGridAlteracaoLote(loProdutos));
                // The entry is selected by the enum's integer value turned into text, which
                // matches the way callAtualizaCampos reads the value back with getIntValue.
                cbCampo.selectIndexFromStringValue(((int)CAMPOS_FOR_ALTERACAO_LOTE.NENHUM).ToString());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        
        #region MetodosMaster

        /// <summary>
        /// Hides every panel, clears the status, resets every sel/nova pair and redraws each lookup
        /// box. It also resets price, NCM and name text and the checkboxes, and sets the decimal
        /// count to 3 and disables it. callAtualizaCampos passes resetCampo false so that the combo
        /// whose change is being handled keeps the user's choice. The campos field itself is not
        /// touched here.
        /// </summary>
        private void clearForm(bool resetCampo = true)
        {
            if (resetCampo)
                cbCampo.selectIndexFromStringValue(((int)CAMPOS_FOR_ALTERACAO_LOTE.NENHUM).ToString());
            // Every current and new panel starts collapsed. callAtualizaCampos then shows only the
            // pair that belongs to the chosen field.
            llyLabel.Visibility = Visibility.Collapsed;
            llyClasse.Visibility = Visibility.Collapsed;
            llySubClasse.Visibility = Visibility.Collapsed;
            llyGrupo.Visibility = Visibility.Collapsed;
            llyFamilia.Visibility = Visibility.Collapsed;
            llyMarca.Visibility = Visibility.Collapsed;
            llyImpressao.Visibility = Visibility.Collapsed;
            llyClassificacao.Visibility = Visibility.Collapsed;
            llyClasseImposto.Visibility = Visibility.Collapsed;
            llyUnidade.Visibility = Visibility.Collapsed;
            llyCEST.Visibility = Visibility.Collapsed;
            llyNCM.Visibility = Visibility.Collapsed;
            llyNovaLabel.Visibility = Visibility.Collapsed;
            llyNovaClasse.Visibility = Visibility.Collapsed;
            llyNovaSubClasse.Visibility = Visibility.Collapsed;
            llyNovoGrupo.Visibility = Visibility.Collapsed;
            llyNovaFamilia.Visibility = Visibility.Collapsed;
            llyNovaMarca.Visibility = Visibility.Collapsed;
            llyNovaImpressao.Visibility = Visibility.Collapsed;
            llyNovaClassificacao.Visibility = Visibility.Collapsed;
            llyNovaClasseImposto.Visibility = Visibility.Collapsed;
            llyNovaUnidade.Visibility = Visibility.Collapsed;
            llyNovoCEST.Visibility = Visibility.Collapsed;
            llyNovaNCM.Visibility = Visibility.Collapsed;
            llyNovoNomeProduto.Visibility = Visibility.Collapsed;
            llyNovoPreco.Visibility = Visibility.Collapsed;
            llyNovoFracionado.Visibility = Visibility.Collapsed;
            llyNovoBalanca.Visibility = Visibility.Collapsed;

            // Clearing the status bar here also removes the "Atualizado." or error text left by an
            // earlier save.
            bStatus.Content = string.Empty;

            // Each chained assignment stores one single new instance in both fields of the pair.
            // The shown code only ever replaces these fields and never changes the instances, so
            // the two sides split as soon as either one is picked.
            selNCM = novaNCM = string.Empty;
            selCEST = novaCEST = new CEST();
            selMarca = novaMarca = new Marca();
            selGrupo = novoGrupo = new Grupo();
            selClasse = novaClasse = new Classe();
            selFamilia = novaFamilia = new Familia();
            selUnidade = novaUnidade = new Entity.Unidades();
            selSubclasse = novaSubclasse = new Subclasse();
            selArea_Impressao = novaArea_Impressao = new Area_Impressao();
            selClasse_Imposto = novaClasse_Imposto = new ClasseImposto();
            selClassificacao_Mercadologica = novaClassificacao_Mercadologica = new Classificacao_Mercadologica();
            // Redrawing with the empty entities clears the boxes: the fill methods show an empty
            // box for a Codigo of 0 and the empty entity's Nome in the label.
            fillClasse();
            fillSubclasse();
            fillGrupo();
            fillFamilia();
            fillMarca();
            fillAreaImpressao();
            fillClassificacaoMercadologica();
            fillClasseImposto();
            fillUnidade();
            fillCEST();
            txtNCM.Text = string.Empty;
            // The same redraw is done for each "nova" side so that no old replacement stays
            // visible after a reset.
            fillNovaClasse();
            fillNovaSubclasse();
            fillNovoGrupo();
            fillNovaFamilia();
            fillNovaMarca();
            fillNovaAreaImpressao();
            fillNovaClassificacaoMercadologica();
            fillNovaClasseImposto();
            fillNovaUnidade();
            fillNovaCEST();
            // Reloads the price table list from TabelaPrecoBLL on every reset, so each clear
            // fetches it again.
            fillNovaTabelaPreco();
            // The price box starts at zero as a decimal, and saveForm reads it with
            // getDecimalValue.
            txtNovoPreco.EditValue = 0.00M;
            txtNovaNCM.EditValue = string.Empty;
            txtNovoNomeProduto.EditValue = string.Empty;
            chkNovoExportarBalanca.IsChecked = false;
            chkNovoFracionado.IsChecked = false;
            // Three decimals is the default, and the box stays disabled until "fracionado" is
            // checked. The check handlers put back this same value.
            txtNovoQtdDecimais.EditValue = 3;
            txtNovoQtdDecimais.IsEnabled = false;
        }

        /// <summary>
        /// Sends the pending change for the field in campos and reports the outcome in the status
        /// bar. The lookup fields pass their sel and nova entities. NCM takes both strings straight
        /// from the boxes and stores them back into selNCM and novaNCM, so a value typed without
        /// leaving the box is still used. NOME passes null and the name's DisplayText, FRACIONADO a
        /// Produto carrying the flag and decimal count, and EXPORTAR_BALANCA the checkbox bool.
        /// PRECO goes to ProdutoPrecoBLL with a ProdutoPreco built from the chosen table and the
        /// price.
        /// </summary>
        private void saveForm()
        {
            // The grid's open cell editor is closed first, so a tag typed in a cell that is still
            // being edited is committed to its row before the list is sent.
            try
            {
                //salva do campo de nome.
                tableViewProdutos.CloseEditor();
                // NENHUM is rejected through an exception, so the message takes the same catch
                // path as a failure in the business layer.
                if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.NENHUM))
                    throw new ExceptionFP("Informe o campo que deseja alterar.");               
                //Alterar Classe
                if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.CLASSE))
                    ProdutoBLL.updateCamposEmLote(campos, selClasse, novaClasse, loProdutos);
                //Alterar SubClasse
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.SUBCLASSE))
                    ProdutoBLL.updateCamposEmLote(campos, selSubclasse, novaSubclasse, loProdutos);
                //Alterar Grupo
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.GRUPO))
                    ProdutoBLL.updateCamposEmLote(campos, selGrupo, novoGrupo, loProdutos);
                //Alterar Família
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.FAMILIA))
                    ProdutoBLL.updateCamposEmLote(campos, selFamilia, novaFamilia, loProdutos);
                //Alterar Marca
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.MARCA))
                    ProdutoBLL.updateCamposEmLote(campos, selMarca, novaMarca, loProdutos);
                //Alterar Area de Impressão
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.AREA_IMPRESSAO))
                    ProdutoBLL.updateCamposEmLote(campos, selArea_Impressao, novaArea_Impressao, loProdutos);
                //Alterar Classificação Mercadologica
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.CLASSIFICACAO_MERCADOLOGICA))
                    ProdutoBLL.updateCamposEmLote(campos, selClassificacao_Mercadologica, novaClassificacao_Mercadologica, loProdutos);
                //Alterar Classe de Imposto
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.CLASSE_IMPOSTO))
                    ProdutoBLL.updateCamposEmLote(campos, selClasse_Imposto, novaClasse_Imposto, loProdutos);
                //Alterar Unidade
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.UNIDADE))
                    ProdutoBLL.updateCamposEmLote(campos, selUnidade, novaUnidade, loProdutos);
                //Alterar CEST
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.CEST))
                    ProdutoBLL.updateCamposEmLote(campos, selCEST, novaCEST, loProdutos);
                //Alterar NCM
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.NCM))
                    ProdutoBLL.updateCamposEmLote(campos, selNCM = this.txtNCM.Text, novaNCM = this.txtNovaNCM.Text, loProdutos);
                //Alterar Nome 
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.NOME))
                    ProdutoBLL.updateCamposEmLote(campos, null, txtNovoNomeProduto.DisplayText, loProdutos);
                //Alterar Preco
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.PRECO))
                    ProdutoPrecoBLL.updateCamposEmLote(campos, loProdutos, new ProdutoPreco
                    {
                        TabelaPreco = (TabelaPreco)cbxNovaTabela.SelectedItem,
                        Preco = txtNovoPreco.getDecimalValue()
                    });
                //Alterar Fracionado
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.FRACIONADO))
                    ProdutoBLL.updateCamposEmLote(campos, null, new Produto
                    {
                        Fracionado = chkNovoFracionado.IsChecked.Value,
                        Qtde_Decimal = txtNovoQtdDecimais.getIntValue()
                    }, loProdutos);
                //Alterar exportar Balança
                else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.EXPORTAR_BALANCA))
                    ProdutoBLL.updateCamposEmLote(campos, null, chkNovoExportarBalanca.IsChecked.Value, loProdutos);
                // This line is reached only if the update call returned without throwing.
                bStatus.Content = "Atualizado.";

            }
            catch (Exception ex)
            {
                // On failure the window stays open with its inputs intact, so the user can correct
                // them and press F3 again.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Keyboard shortcuts on the window: F3 saves with the current inputs, and F5 does a full
        /// reset that also puts the field combo back to NENHUM. Other keys are ignored.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F3))
                saveForm();
            else if (e.Key.Equals(Key.F5))
                clearForm();
        }

        /// <summary>
        /// Same action as F3.
        /// </summary>
        private void BtnEditarLote_Click(object sender, RoutedEventArgs e)
        {
            saveForm();
        }

        /// <summary>
        /// Refreshing the parent grid on close lets it show the products as the batch left them.
        /// </summary>
        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null) formPai.updateGrid();
        }

        #endregion

        #region CampoCombo
        /// <summary>
        /// Every change of the combo selection rebuilds the visible panels through
        /// callAtualizaCampos.
        /// </summary>
        private void CbCampo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            callAtualizaCampos();
        }

        /// <summary>
        /// Reads the chosen enum from the combo's integer value, then resets all inputs except the
        /// combo. Switching fields therefore throws away values already picked for another field.
        /// It then shows the new-value header and panel for the field, plus the current-value
        /// panels only when loProdutos is empty. Example: with 5 products and CLASSE chosen,
        /// llyClasse stays collapsed and llyNovaClasse is visible. With an empty list both are
        /// shown.
        /// </summary>
        private void callAtualizaCampos()
        {
            campos = (CAMPOS_FOR_ALTERACAO_LOTE)cbCampo.getIntValue();
            clearForm(false);
            // The current-value header follows the same Any() rule as each field's current-value
            // panel below.
            llyLabel.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
            llyNovaLabel.Visibility = Visibility.Visible;
            // NENHUM shows nothing at all, which undoes the two header lines above.
            if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.NENHUM))
            {
                llyLabel.Visibility = Visibility.Collapsed;
                llyNovaLabel.Visibility = Visibility.Collapsed;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.CLASSE))
            {
                // Any() is true for a non-empty list, which gives Collapsed, so the current-value
                // panel appears only when no products were passed in.
                llyClasse.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovaClasse.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.SUBCLASSE))
            {
                llySubClasse.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovaSubClasse.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.GRUPO))
            {
                llyGrupo.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovoGrupo.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.FAMILIA))
            {
                llyFamilia.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovaFamilia.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.MARCA))
            {
                llyMarca.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovaMarca.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.AREA_IMPRESSAO))
            {
                llyImpressao.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovaImpressao.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.CLASSIFICACAO_MERCADOLOGICA))
            {
                llyClassificacao.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovaClassificacao.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.CLASSE_IMPOSTO))
            {
                llyClasseImposto.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovaClasseImposto.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.UNIDADE))
            {
                llyUnidade.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovaUnidade.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.CEST))
            {
                llyCEST.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovoCEST.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.NCM))
            {
                llyNCM.Visibility = loProdutos.Any() ? Visibility.Collapsed : Visibility.Visible;
                llyNovaNCM.Visibility = Visibility.Visible;
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.NOME))
            {
                // Renaming has no current-value panel. Instead the grid is bound to the product
                // list and refreshed, so each row can show its own tag and the resulting name.
                llyNovoNomeProduto.Visibility = Visibility.Visible;
                gridProdutos.DataContext = loProdutos;
                gridProdutos.RefreshData();
            }
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.PRECO))
                llyNovoPreco.Visibility = Visibility.Visible;
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.FRACIONADO))
                llyNovoFracionado.Visibility = Visibility.Visible;
            else if (campos.Equals(CAMPOS_FOR_ALTERACAO_LOTE.EXPORTAR_BALANCA))
                llyNovoBalanca.Visibility = Visibility.Visible;
        }

        #endregion

        /// <summary>
        /// The "Novo" button does the same full reset as F5.
        /// </summary>
        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        /// <summary>
        /// Rebuilds the preview name, NomeAlterar, of every product whenever the new name text
        /// changes. If the text holds [TAG] in any letter case (IndexOf returns 0 or more), the tag
        /// column is shown and every match is replaced with that product's own NomeAlterarTag.
        /// Otherwise the tag column is hidden and each product gets the typed text unchanged.
        /// Example: "Suco [TAG] 1L" with tags "Uva" and "Laranja" gives "Suco Uva 1L" and "Suco
        /// Laranja 1L".
        /// </summary>
        private void TxtNovoNomeProduto_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (txtNovoNomeProduto.Text.IndexOf(TAG, StringComparison.CurrentCultureIgnoreCase).isGreaterThanEqualToZero())
            {
                //mostra o campo do Tag na tela.
                colNomeNovoTag.Visible = true;
                //faz o replace. 
                foreach (Produto p in loProdutos)
                    p.NomeAlterar = System.Text.RegularExpressions.Regex.Replace(txtNovoNomeProduto.Text, TAGREPLACE, p.NomeAlterarTag, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            else
            {
                //esconde o campo do tag.
                colNomeNovoTag.Visible = false;
                //nome alterado recebe o texto digitado.
                foreach (Produto p in loProdutos)
                    p.NomeAlterar = txtNovoNomeProduto.Text;
            }
            // The products are changed in place, so the grid needs an explicit refresh to show the
            // new names.
            gridProdutos.RefreshData();
        }

        /// <summary>
        /// When the user edits a row's tag cell, only that row's NomeAlterar is rebuilt from the
        /// current name text and the new tag. If the text holds no [TAG], the Replace leaves it as
        /// typed. Edits in other columns are ignored.
        /// </summary>
        private void tableViewProdutos_CellValueChanged(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
        {
            try
            {
                // The status is cleared first, so a message left from an earlier edit does not
                // stay after a successful one.
                bStatus.Content = string.Empty;
                if (e.Column.FieldName.Equals("NomeAlterarTag"))
                {
                    // A row that is not a Produto gives null here, and the exception that follows
                    // is shown in the status bar through the catch below.
                    Produto p = e.Row as Produto;
                    //realiza a modificação do valor da linha, caso o usuario modifique o nome da tag.
                    p.NomeAlterar = System.Text.RegularExpressions.Regex.Replace(txtNovoNomeProduto.Text, TAGREPLACE, p.NomeAlterarTag, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    gridProdutos.RefreshData();
                }
            }
            catch (Exception ex)
            {
                // This handler reports the full exception message, unlike the shorter
                // getExceptionMessage used elsewhere.
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        #region Methods-WPF

        #region Classe

        /// <summary>
        /// Opens the class search modally, using the given text as its starting filter. Whatever
        /// the dialog leaves in selectedObject becomes the current class, and fillClasse redraws
        /// the box and label. The using block disposes the dialog even when an exception is shown
        /// in the status bar.
        /// </summary>
        private void callSearchClasse(string start_filtro)
        {
            try
            {
                using (ClasseSearchUI form = new ClasseSearchUI(start_filtro))
                {
                    form.ShowDialog();
                    this.selClasse = form.selectedObject;
                    this.fillClasse();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The Down arrow opens the search prefilled with whatever was typed in the box.
        /// </summary>
        private void txtClasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchClasse(txtClasse.Text);
        }

        /// <summary>
        /// Resolves the typed text on leaving the box. Empty or non-numeric text gives an empty
        /// Classe, while a number is looked up through ClasseBLL. Example: "12" loads class 12, and
        /// "abc" clears the box because the empty entity has Codigo 0.
        /// </summary>
        private void txtClasse_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtClasse.Text))
                if (Int32.TryParse(txtClasse.Text, out codigo))
                    this.selClasse = ClasseBLL.get(codigo);
                else
                    this.selClasse = new Classe();
            else
                this.selClasse = new Classe();
            this.fillClasse();
        }

        /// <summary>
        /// The search button also starts from the typed text.
        /// </summary>
        private void searchClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchClasse(txtClasse.Text);
        }

        /// <summary>
        /// A Codigo of 0 shows as an empty box rather than "0", so an empty entity looks
        /// unselected.
        /// </summary>
        private void fillClasse()
        {
            this.txtClasse.Text = this.selClasse.Codigo.Equals(0) ? string.Empty : this.selClasse.Codigo.ToString();
            this.lblClasse__Nome.Label = this.selClasse.Nome;
        }

        /// <summary>
        /// Opens the class creation form. When the resulting object has a Codigo of 0 or less,
        /// nothing was saved, and the method returns with the selection unchanged (the using block
        /// still disposes the form). Otherwise the new class becomes the current value and is
        /// written straight into the box and label.
        /// </summary>
        private void newClasse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClasseUI form = new ClasseUI())
                {
                    form.ShowDialog();
                    if (form.obj.Codigo <= 0) return;
                    this.selClasse = form.obj;
                    this.txtClasse.Text = this.selClasse.Codigo.ToString();
                    this.lblClasse__Nome.Label = this.selClasse.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #region Nova Classe
        /// <summary>
        /// Same search flow as callSearchClasse, but the result goes into the replacement class,
        /// novaClasse.
        /// </summary>
        private void callSearchNovaClasse(string start_filtro)
        {
            try
            {
                using (ClasseSearchUI form = new ClasseSearchUI(start_filtro))
                {
                    form.ShowDialog();
                    this.novaClasse = form.selectedObject;
                    this.fillNovaClasse();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The Down arrow searches for the new class, starting from the typed text.
        /// </summary>
        private void txtNovaClasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchNovaClasse(txtNovaClasse.Text);
        }

        /// <summary>
        /// Same text resolution as the current class box: a number is looked up, and anything else
        /// gives an empty Classe.
        /// </summary>
        private void txtNovaClasse_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtNovaClasse.Text))
                if (Int32.TryParse(txtNovaClasse.Text, out codigo))
                    this.novaClasse = ClasseBLL.get(codigo);
                else
                    this.novaClasse = new Classe();
            else
                this.novaClasse = new Classe();
            this.fillNovaClasse();
        }

        private void searchNovaClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchNovaClasse(txtNovaClasse.Text);
        }

        /// <summary>
        /// Mirrors novaClasse into its box and label, showing an empty box for a Codigo of 0.
        /// </summary>
        private void fillNovaClasse()
        {
            this.txtNovaClasse.Text = novaClasse.Codigo.Equals(0) ? string.Empty : novaClasse.Codigo.ToString();
            this.lblNovaClasse__Nome.Label = novaClasse.Nome;
        }

        /// <summary>
        /// Creates a class and adopts it as the replacement, but only when the form returns a
        /// positive Codigo.
        /// </summary>
        private void newNovaClasse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClasseUI form = new ClasseUI())
                {
                    form.ShowDialog();
                    if (form.obj.Codigo <= 0) return;
                    this.novaClasse = form.obj;
                    this.txtNovaClasse.Text = novaClasse.Codigo.ToString();
                    this.lblNovaClasse__Nome.Label = novaClasse.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Subclasse
        /// <summary>
        /// The subclass search works like the class search and stores its result in selSubclasse.
        /// </summary>
        private void callSearchSubclasse(string start_filtro)
        {
            try
            {
                using (SubclasseSearchUI form = new SubclasseSearchUI(start_filtro))
                {
                    form.ShowDialog();
                    this.selSubclasse = form.selectedObject;
                    this.fillSubclasse();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtSubclasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchSubclasse(txtSubclasse.Text);
        }

        /// <summary>
        /// Unlike the Down key, this button always opens the search unfiltered, whatever is typed
        /// in the box.
        /// </summary>
        private void searchSubClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchSubclasse(string.Empty);
        }

        /// <summary>
        /// TryParse has already confirmed the text is a number, so the second Parse reads the same
        /// valid number for the SubclasseBLL lookup. Empty or non-numeric text gives an empty
        /// Subclasse.
        /// </summary>
        private void txtSubclasse_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtSubclasse.Text))
                if (Int32.TryParse(txtSubclasse.Text, out codigo))
                    this.selSubclasse = SubclasseBLL.get(Int32.Parse(txtSubclasse.Text));
                else
                    this.selSubclasse = new Subclasse();
            else
                this.selSubclasse = new Subclasse();
            this.fillSubclasse();
        }

        /// <summary>
        /// An empty box is shown for a Codigo of 0, and the subclass name is shown in the label.
        /// </summary>
        private void fillSubclasse()
        {
            this.txtSubclasse.Text = this.selSubclasse.Codigo.Equals(0) ? string.Empty : this.selSubclasse.Codigo.ToString();
            this.lblSubclasse__Nome.Label = this.selSubclasse.Nome;
        }

        /// <summary>
        /// A created subclass is adopted only when its Codigo is positive, so a cancelled form
        /// leaves the selection as it was.
        /// </summary>
        private void newSubClasse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (SubclasseUI form = new SubclasseUI())
                {
                    form.ShowDialog();
                    if (form.obj.Codigo <= 0) return;
                    this.selSubclasse = form.obj;
                    this.txtSubclasse.Text = this.selSubclasse.Codigo.ToString();
                    this.lblSubclasse__Nome.Label = this.selSubclasse.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Nova Subclasse
        /// <summary>
        /// Search for the replacement subclass; the dialog's selectedObject becomes novaSubclasse.
        /// </summary>
        private void callSearchNovaSubclasse(string start_filtro)
        {
            try
            {
                using (SubclasseSearchUI form = new SubclasseSearchUI(start_filtro))
                {
                    form.ShowDialog();
                    this.novaSubclasse = form.selectedObject;
                    this.fillNovaSubclasse();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtNovaSubclasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchNovaSubclasse(txtNovaSubclasse.Text);
        }

        /// <summary>
        /// This button also opens the search without a filter.
        /// </summary>
        private void searchNovaSubClasse_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchNovaSubclasse(string.Empty);
        }

        /// <summary>
        /// Resolves the typed replacement subclass code on leaving the box, giving an empty entity
        /// for blank or non-numeric text.
        /// </summary>
        private void txtNovaSubclasse_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtNovaSubclasse.Text))
                if (Int32.TryParse(txtNovaSubclasse.Text, out codigo))
                    this.novaSubclasse = SubclasseBLL.get(codigo);
                else
                    this.novaSubclasse = new Subclasse();
            else
                this.novaSubclasse = new Subclasse();
            this.fillNovaSubclasse();
        }

        private void fillNovaSubclasse()
        {
            this.txtNovaSubclasse.Text = novaSubclasse.Codigo.Equals(0) ? string.Empty : novaSubclasse.Codigo.ToString();
            this.lblNovaSubclasse__Nome.Label = novaSubclasse.Nome;
        }

        /// <summary>
        /// Creates a subclass and uses it as the replacement, but only when the returned Codigo is
        /// positive.
        /// </summary>
        private void newNovaSubClasse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (SubclasseUI form = new SubclasseUI())
                {
                    form.ShowDialog();
                    if (form.obj.Codigo <= 0) return;
                    this.novaSubclasse = form.obj;
                    this.txtNovaSubclasse.Text = novaSubclasse.Codigo.ToString();
                    this.lblNovaSubclasse__Nome.Label = novaSubclasse.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Grupo
        /// <summary>
        /// The group search stores its result in selGrupo and redraws it.
        /// </summary>
        private void callSearchGrupo(string start_filtro)
        {
            try
            {
                using (GrupoSearchUI form = new GrupoSearchUI(start_filtro))
                {
                    form.ShowDialog();
                    this.selGrupo = form.selectedObject;
                    this.fillGrupo();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtGrupo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchGrupo(txtGrupo.Text);
        }

        /// <summary>
        /// The search button opens unfiltered, while the Down key passes the typed text.
        /// </summary>
        private void searchGrupo_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchGrupo(string.Empty);
        }

        /// <summary>
        /// A numeric code is loaded through GrupoBLL, and blank or non-numeric text gives an empty
        /// Grupo.
        /// </summary>
        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtGrupo.Text))
                if (Int32.TryParse(txtGrupo.Text, out codigo))
                    this.selGrupo = GrupoBLL.get(Int32.Parse(txtGrupo.Text));
                else
                    this.selGrupo = new Grupo();
            else
                this.selGrupo = new Grupo();
            this.fillGrupo();
        }

        private void fillGrupo()
        {
            this.txtGrupo.Text = this.selGrupo.Codigo.Equals(0) ? string.Empty : this.selGrupo.Codigo.ToString();
            this.lblGrupo__Nome.Label = this.selGrupo.Nome;
        }

        /// <summary>
        /// A created group is adopted only when the form returns a positive Codigo.
        /// </summary>
        private void newGrupo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (GrupoUI form = new GrupoUI())
                {
                    form.ShowDialog();
                    if (form.obj.Codigo <= 0) return;
                    this.selGrupo = form.obj;
                    this.txtGrupo.Text = this.selGrupo.Codigo.ToString();
                    this.lblGrupo__Nome.Label = this.selGrupo.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Nova Grupo
        /// <summary>
        /// Search for the replacement group, stored in novoGrupo.
        /// </summary>
        private void callSearchNovoGrupo(string start_filtro)
        {
            try
            {
                using (GrupoSearchUI form = new GrupoSearchUI(start_filtro))
                {
                    form.ShowDialog();
                    this.novoGrupo = form.selectedObject;
                    this.fillNovoGrupo();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtNovoGrupo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchNovoGrupo(txtNovoGrupo.Text);
        }

        private void searchNovoGrupo_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchNovoGrupo(string.Empty);
        }

        /// <summary>
        /// Resolves the replacement group code through GrupoBLL when the text is numeric, and
        /// otherwise sets an empty group.
        /// </summary>
        private void txtNovoGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtNovoGrupo.Text))
                if (Int32.TryParse(txtNovoGrupo.Text, out codigo))
                    this.novoGrupo = GrupoBLL.get(codigo);
                else
                    this.novoGrupo = new Grupo();
            else
                this.novoGrupo = new Grupo();
            this.fillNovoGrupo();
        }

        private void fillNovoGrupo()
        {
            this.txtNovoGrupo.Text = novoGrupo.Codigo.Equals(0) ? string.Empty : novoGrupo.Codigo.ToString();
            this.lblNovoGrupo__Nome.Label = novoGrupo.Nome;
        }

        /// <summary>
        /// Creates a group as the replacement, unless the returned Codigo is 0 or less.
        /// </summary>
        private void newNovoGrupo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (GrupoUI form = new GrupoUI())
                {
                    form.ShowDialog();
                    if (form.obj.Codigo <= 0) return;
                    this.novoGrupo = form.obj;
                    this.txtNovoGrupo.Text = novoGrupo.Codigo.ToString();
                    this.lblNovoGrupo__Nome.Label = novoGrupo.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Familia
        /// <summary>
        /// A numeric code is loaded through FamiliaBLL, and blank or non-numeric text gives an
        /// empty Familia. fillFamilia then redraws the box.
        /// </summary>
        private void txtFamilia_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtFamilia.Text))
                if (Int32.TryParse(txtFamilia.Text, out codigo))
                    this.selFamilia = FamiliaBLL.get(Int32.Parse(txtFamilia.Text));
                else
                    this.selFamilia = new Familia();
            else
                this.selFamilia = new Familia();
            this.fillFamilia();
        }

        private void fillFamilia()
        {
            this.txtFamilia.Text = this.selFamilia.Codigo.Equals(0) ? string.Empty : this.selFamilia.Codigo.ToString();
            this.lblFamilia__Nome.Label = this.selFamilia.Nome;
        }

        /// <summary>
        /// The family search stores selectedObject in selFamilia.
        /// </summary>
        private void callSearchFamilia(string start_filtro)
        {
            try
            {
                using (FamiliaSearchUI form = new FamiliaSearchUI(start_filtro))
                {
                    form.ShowDialog();
                    this.selFamilia = form.selectedObject;
                    this.fillFamilia();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtFamilia_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchFamilia(txtFamilia.Text);
        }

        /// <summary>
        /// Opens the family search with no starting filter.
        /// </summary>
        private void searchFamilia_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchFamilia(string.Empty);
        }

        /// <summary>
        /// A created family is adopted only when the form returns a positive Codigo.
        /// </summary>
        private void newFamilia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (FamiliaUI form = new FamiliaUI())
                {
                    form.ShowDialog();
                    if (form.obj.Codigo <= 0) return;
                    this.selFamilia = form.obj;
                    this.txtFamilia.Text = this.selFamilia.Codigo.ToString();
                    this.lblFamilia__Nome.Label = this.selFamilia.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Nova Familia
        /// <summary>
        /// Resolves the replacement family code typed into the box on leaving it.
        /// </summary>
        private void txtNovaFamilia_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtNovaFamilia.Text))
                if (Int32.TryParse(txtNovaFamilia.Text, out codigo))
                    this.novaFamilia = FamiliaBLL.get(codigo);
                else
                    this.novaFamilia = new Familia();
            else
                this.novaFamilia = new Familia();
            this.fillNovaFamilia();
        }

        private void fillNovaFamilia()
        {
            this.txtNovaFamilia.Text = novaFamilia.Codigo.Equals(0) ? string.Empty : novaFamilia.Codigo.ToString();
            this.lblNovaFamilia__Nome.Label = novaFamilia.Nome;
        }

        /// <summary>
        /// Search for the replacement family, stored in novaFamilia.
        /// </summary>
        private void callSearchNovaFamilia(string start_filtro)
        {
            try
            {
                using (FamiliaSearchUI form = new FamiliaSearchUI(start_filtro))
                {
                    form.ShowDialog();
                    this.novaFamilia = form.selectedObject;
                    this.fillNovaFamilia();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtNovaFamilia_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchNovaFamilia(txtNovaFamilia.Text);
        }

        private void searchNovaFamilia_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchNovaFamilia(string.Empty);
        }

        /// <summary>
        /// Creates a family as the replacement, unless the form returns a Codigo of 0 or less.
        /// </summary>
        private void newNovaFamilia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (FamiliaUI form = new FamiliaUI())
                {
                    form.ShowDialog();
                    if (form.obj.Codigo <= 0) return;
                    novaFamilia = form.obj;
                    this.txtNovaFamilia.Text = novaFamilia.Codigo.ToString();
                    this.lblNovaFamilia__Nome.Label = novaFamilia.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Marca
        /// <summary>
        /// The brand search exposes its result as marcaSelected rather than selectedObject, and it
        /// becomes selMarca.
        /// </summary>
        private void callSearchMarca(string start_filtro)
        {
            try
            {
                using (MarcaUISearch form = new MarcaUISearch(start_filtro))
                {
                    form.ShowDialog();
                    this.selMarca = form.marcaSelected;
                    this.fillMarca();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtMarca_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchMarca(txtMarca.Text);
        }

        /// <summary>
        /// A numeric code is loaded through MarcaBLL, and anything else gives an empty Marca.
        /// </summary>
        private void txtMarca_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtMarca.Text))
                if (Int32.TryParse(txtMarca.Text, out codigo))
                    this.selMarca = MarcaBLL.get(Int32.Parse(txtMarca.Text));
                else
                    this.selMarca = new Marca();
            else
                this.selMarca = new Marca();
            this.fillMarca();
        }

        private void fillMarca()
        {
            this.txtMarca.Text = this.selMarca.Codigo.Equals(0) ? string.Empty : this.selMarca.Codigo.ToString();
            this.lblMarca__Nome.Label = this.selMarca.Nome;
        }

        /// <summary>
        /// Unlike most search buttons, the brand button passes the typed text as the starting
        /// filter.
        /// </summary>
        private void searchMarca_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchMarca(txtMarca.Text);
        }

        /// <summary>
        /// The brand form exposes its result as marca, and it is adopted only when its Codigo is
        /// positive.
        /// </summary>
        private void newMarca_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MarcaUI form = new MarcaUI())
                {
                    form.ShowDialog();
                    if (form.marca.Codigo <= 0) return;
                    this.selMarca = form.marca;
                    this.txtMarca.Text = this.selMarca.Codigo.ToString();
                    this.lblMarca__Nome.Label = this.selMarca.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Nova Marca
        /// <summary>
        /// Search for the replacement brand, stored in novaMarca.
        /// </summary>
        private void callSearchNovaMarca(string start_filtro)
        {
            try
            {
                using (MarcaUISearch form = new MarcaUISearch(start_filtro))
                {
                    form.ShowDialog();
                    novaMarca = form.marcaSelected;
                    this.fillNovaMarca();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtNovaMarca_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchNovaMarca(txtNovaMarca.Text);
        }

        /// <summary>
        /// Resolves the replacement brand code through MarcaBLL, or sets an empty Marca for blank
        /// or non-numeric text.
        /// </summary>
        private void txtNovaMarca_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtNovaMarca.Text))
                if (Int32.TryParse(txtNovaMarca.Text, out codigo))
                    this.novaMarca = MarcaBLL.get(codigo);
                else
                    this.novaMarca = new Marca();
            else
                this.novaMarca = new Marca();
            this.fillNovaMarca();
        }

        private void fillNovaMarca()
        {
            this.txtNovaMarca.Text = novaMarca.Codigo.Equals(0) ? string.Empty : novaMarca.Codigo.ToString();
            this.lblNovaMarca__Nome.Label = novaMarca.Nome;
        }

        private void searchNovaMarca_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchNovaMarca(txtNovaMarca.Text);
        }

        /// <summary>
        /// Creates a brand as the replacement when the form returns a positive Codigo.
        /// </summary>
        private void newNovaMarca_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MarcaUI form = new MarcaUI())
                {
                    form.ShowDialog();
                    if (form.marca.Codigo <= 0) return;
                    novaMarca = form.marca;
                    this.txtNovaMarca.Text = novaMarca.Codigo.ToString();
                    this.lblNovaMarca__Nome.Label = novaMarca.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Area Impressão
        /// <summary>
        /// The Down arrow opens the print-area search with the typed text as its filter.
        /// </summary>
        private void txtAreaImpressao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchAreaImpressao(txtArea_Impressao.Text);
        }

        /// <summary>
        /// A numeric code is loaded through Area_ImpressaoBLL, and blank or non-numeric text gives
        /// an empty Area_Impressao.
        /// </summary>
        private void txtAreaImpressao_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtArea_Impressao.Text))
                if (Int32.TryParse(txtArea_Impressao.Text, out codigo))
                    this.selArea_Impressao = Area_ImpressaoBLL.get(Int32.Parse(txtArea_Impressao.Text));
                else
                    this.selArea_Impressao = new Area_Impressao();
            else
                this.selArea_Impressao = new Area_Impressao();
            this.fillAreaImpressao();
        }

        private void searchAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchAreaImpressao(string.Empty);
        }

        /// <summary>
        /// The print-area form is opened with true as its argument. Unlike the class forms there is
        /// no Codigo check, so whatever selObject holds when the form closes becomes the current
        /// value.
        /// </summary>
        private void newAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (Area_ImpressaoUI form = new Area_ImpressaoUI(true))
                {
                    form.ShowDialog();
                    this.selArea_Impressao = form.selObject;
                    this.fillAreaImpressao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The print-area search stores selectedObject in selArea_Impressao and redraws it.
        /// </summary>
        private void callSearchAreaImpressao(string start_filtro)
        {
            try
            {
                using (Area_Impressao_SearchUI form = new Area_Impressao_SearchUI(start_filtro))
                {
                    form.ShowDialog();
                    this.selArea_Impressao = form.selectedObject;
                    this.fillAreaImpressao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// A Codigo of 0 shows as an empty box, and the label shows the area name.
        /// </summary>
        private void fillAreaImpressao()
        {
            this.txtArea_Impressao.Text = this.selArea_Impressao.Codigo.Equals(0) ? string.Empty : this.selArea_Impressao.Codigo.ToString();
            this.lblArea_Impressao__Nome.Label = this.selArea_Impressao.Nome;
        }

        #endregion

        #region Nova Area de Impressão
        private void txtNovaAreaImpressao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchNovaAreaImpressao(txtNovaArea_Impressao.Text);
        }

        /// <summary>
        /// Resolves the replacement print-area code typed into the box on leaving it.
        /// </summary>
        private void txtNovaAreaImpressao_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtNovaArea_Impressao.Text))
                if (Int32.TryParse(txtNovaArea_Impressao.Text, out codigo))
                    novaArea_Impressao = Area_ImpressaoBLL.get(codigo);
                else
                    novaArea_Impressao = new Area_Impressao();
            else
                novaArea_Impressao = new Area_Impressao();
            this.fillNovaAreaImpressao();
        }

        private void searchNovaAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchNovaAreaImpressao(string.Empty);
        }

        /// <summary>
        /// Adopts the form's selObject as the replacement print area, with no Codigo check.
        /// </summary>
        private void newNovaAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (Area_ImpressaoUI form = new Area_ImpressaoUI(true))
                {
                    form.ShowDialog();
                    novaArea_Impressao = form.selObject;
                    this.fillNovaAreaImpressao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Search for the replacement print area, stored in novaArea_Impressao.
        /// </summary>
        private void callSearchNovaAreaImpressao(string start_filtro)
        {
            try
            {
                using (Area_Impressao_SearchUI form = new Area_Impressao_SearchUI(start_filtro))
                {
                    form.ShowDialog();
                    novaArea_Impressao = form.selectedObject;
                    this.fillNovaAreaImpressao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillNovaAreaImpressao()
        {
            this.txtNovaArea_Impressao.Text = novaArea_Impressao.Codigo.Equals(0) ? string.Empty : novaArea_Impressao.Codigo.ToString();
            this.lblNovaArea_Impressao__Nome.Label = novaArea_Impressao.Nome;
        }
        #endregion

        #region CEST
        /// <summary>
        /// The Down arrow opens the CEST search, starting from the typed text.
        /// </summary>
        private void txtCEST_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchCEST(this.txtCEST.Text);
        }

        /// <summary>
        /// The CEST search is opened with true as a second argument, and its selectedObject becomes
        /// selCEST.
        /// </summary>
        private void callSearchCEST(string start_filtro)
        {
            try
            {
                using (CESTUI_Search form = new CESTUI_Search(start_filtro, true))
                {
                    form.ShowDialog();
                    this.selCEST = form.selectedObject;
                    this.fillCEST();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// TryParse only confirms the text is numeric. The lookup receives the original text, not
        /// the parsed number, so leading zeros are kept: "0101" is looked up as "0101", not as 101.
        /// </summary>
        private void txtCEST_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtCEST.Text))
                if (Int32.TryParse(txtCEST.Text, out codigo))
                    this.selCEST = CESTBLL.get(this.txtCEST.Text, true);
                else
                    this.selCEST = new CEST();
            else
                this.selCEST=new CEST();
            this.fillCEST();
        }

        private void searchCEST_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchCEST(this.txtCEST.Text);
        }

        /// <summary>
        /// The CEST form is opened with true, and its obj becomes the current CEST with no code
        /// check.
        /// </summary>
        private void newCEST_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (CESTUI form = new CESTUI(true))
                {
                    form.ShowDialog();
                    this.selCEST = form.obj;
                    this.fillCEST();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shows Codigo converted to text without the empty-for-zero rule the other fill methods
        /// use, with Nome in the label.
        /// </summary>
        private void fillCEST()
        {
            if (this.selCEST.Ide.Equals(Guid.Empty))
                this.lblCEST__Nome.Label = string.Empty;
            this.txtCEST.Text = this.selCEST.Codigo.ToString();
            this.lblCEST__Nome.Label = this.selCEST.Nome;
        }
        #endregion

        #region CEST Novo
        private void txtNovaCEST_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callNovaSearchCEST(this.txtNovaCEST.Text);
        }

        /// <summary>
        /// Search for the replacement CEST, stored in novaCEST.
        /// </summary>
        private void callNovaSearchCEST(string start_filtro)
        {
            try
            {
                using (CESTUI_Search form = new CESTUI_Search(start_filtro, true))
                {
                    form.ShowDialog();
                    this.novaCEST = form.selectedObject;
                    this.fillNovaCEST();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// As with the current CEST, the text is only checked to be numeric and is then passed as
        /// text to the lookup, which keeps leading zeros.
        /// </summary>
        private void txtNovaCEST_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtNovaCEST.Text))
                if (Int32.TryParse(txtNovaCEST.Text, out codigo))
                     novaCEST = CESTBLL.get(txtNovaCEST.Text,true);
                else
                    novaCEST = new CEST();
            else
                novaCEST = new CEST();
            this.fillNovaCEST();
        }

        private void searchNovaCEST_Click(object sender, RoutedEventArgs e)
        {
            this.callNovaSearchCEST(this.txtNovaCEST.Text);
        }

        /// <summary>
        /// Adopts the CEST form's obj as the replacement, with no code check.
        /// </summary>
        private void newNovaCEST_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (CESTUI form = new CESTUI(true))
                {
                    form.ShowDialog();
                    novaCEST = form.obj;
                    this.fillNovaCEST();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillNovaCEST()
        {
            this.txtNovaCEST.Text = novaCEST.Codigo.ToString().Equals(0) ? string.Empty : novaCEST.Codigo.ToString();
            this.lblNovaCEST__Nome.Label = novaCEST.Nome;
        }
        #endregion

        #region Classificação Mercadologica
        /// <summary>
        /// The classification search stores its selectedObject in selClassificacao_Mercadologica
        /// and redraws it. The box has no lost-focus lookup, so only the search, the create form
        /// and the remove button change this value.
        /// </summary>
        private void callSearchClassificao_Mercadologica(string start_filtro)
        {
            try
            {
                using (Classificacao_Mercadologica_SearchUI form = new Classificacao_Mercadologica_SearchUI(start_filtro))
                {
                    form.ShowDialog();
                    selClassificacao_Mercadologica = form.selectedObject;
                    fillClassificacaoMercadologica();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Builds a breadcrumb from the four levels, separated by " &gt; ", and stops at the first
        /// level with an empty name. A deeper level is dropped when a shallower one is empty.
        /// Example: Bebidas, Sucos, empty group and Naturais give "Bebidas &gt; Sucos". The Classe,
        /// Subclasse, Grupo and Familia members are all read, so each must be set on the object
        /// passed in.
        /// </summary>
        private string montaNomeClassificacaoMercadologica(Classificacao_Mercadologica obj)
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
        /// Opens the classification search with no starting filter.
        /// </summary>
        private void searchtxtClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchClassificao_Mercadologica(string.Empty);
        }

        /// <summary>
        /// Removing resets the current classification to a fresh empty entity and redraws it.
        /// </summary>
        private void removeClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            selClassificacao_Mercadologica = new Classificacao_Mercadologica();
            fillClassificacaoMercadologica();
        }

        /// <summary>
        /// The box shows the identifier Ide as text, and the label shows the breadcrumb built from
        /// the levels.
        /// </summary>
        private void fillClassificacaoMercadologica()
        {
            txtClassificacao_Mecadologica.Text = selClassificacao_Mercadologica.Ide.ToString();
            lbltxtClassificacao_Mecadologica_Nome.Label = montaNomeClassificacaoMercadologica(selClassificacao_Mercadologica);
        }

        #endregion

        #region Nova Classificação Mercadologica
        /// <summary>
        /// Search for the replacement classification, stored in novaClassificacao_Mercadologica.
        /// </summary>
        private void callSearchNovaClassificao_Mercadologica(string start_filtro)
        {
            try
            {
                using (Classificacao_Mercadologica_SearchUI form = new Classificacao_Mercadologica_SearchUI(start_filtro))
                {
                    form.ShowDialog();
                    novaClassificacao_Mercadologica = form.selectedObject;
                    fillNovaClassificacaoMercadologica();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        /// <summary>
        /// Opens the replacement classification search unfiltered.
        /// </summary>
        private void searchtxtNovaClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchNovaClassificao_Mercadologica(string.Empty);
        }

        /// <summary>
        /// The created classification becomes the replacement with no code check, and its
        /// breadcrumb is redrawn.
        /// </summary>
        private void newNovaClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (Classificacao_MercadologicaUI form = new Classificacao_MercadologicaUI())
                {
                    form.ShowDialog();
                    novaClassificacao_Mercadologica = form.obj;
                    fillNovaClassificacaoMercadologica();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Clears the replacement classification back to an empty entity.
        /// </summary>
        private void removeNovaClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            novaClassificacao_Mercadologica = new Classificacao_Mercadologica();
            fillNovaClassificacaoMercadologica();
        }

        /// <summary>
        /// Shows the replacement's Ide in the box and its breadcrumb in the label.
        /// </summary>
        private void fillNovaClassificacaoMercadologica()
        {
            txtNovaClassificacao_Mecadologica.Text = novaClassificacao_Mercadologica.Ide.ToString();
            lbltxtNovaClassificacao_Mecadologica_Nome.Label = montaNomeClassificacaoMercadologica(novaClassificacao_Mercadologica);
        }

        /// <summary>
        /// The NCM is plain text with no lookup; the value is taken when the box loses focus and
        /// again on saving.
        /// </summary>
        private void TxtNCM_LostFocus(object sender, RoutedEventArgs e)
        {
            selNCM = this.txtNCM.Text;
        }

        /// <summary>
        /// The new NCM is also read on lost focus. Saving reads the box again, so F3 while the box
        /// still has focus uses the typed value.
        /// </summary>
        private void TxtNovaNCM_LostFocus(object sender, RoutedEventArgs e)
        {
            novaNCM = this.txtNovaNCM.Text;
        }

        #region Unidade
        /// <summary>
        /// Unit search starts from the text typed in the box.
        /// </summary>
        private void searchUnidade_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchUnidade(this.txtUnidade.Text);
        }

        /// <summary>
        /// Units are looked up by their text code through UnidadeBLL.getUnidade rather than by a
        /// parsed number. An empty box gives an empty Unidades.
        /// </summary>
        private void txtUnidade_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtUnidade.Text))
                this.selUnidade = UnidadeBLL.getUnidade(this.txtUnidade.Text);
            else
                this.selUnidade = new Entity.Unidades();
            this.fillUnidade();
        }

        /// <summary>
        /// The unit search's selectedObject becomes selUnidade, and fillUnidade redraws it.
        /// </summary>
        private void callSearchUnidade(string filtro)
        {
            try
            {
                using (Unidade_SearchUI form = new Unidade_SearchUI(filtro))
                {
                    form.ShowDialog();
                    this.selUnidade = form.selectedObject;
                    this.fillUnidade();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtUnidade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchUnidade(txtUnidade.Text);
        }

        /// <summary>
        /// The box's EditValue is set to the unit code, and the label shows the description.
        /// </summary>
        private void fillUnidade()
        {
            this.txtUnidade.EditValue = this.selUnidade.Unidade;
            this.lblUnidade.Label = this.selUnidade.Descricao;
        }
        #endregion

        #region Nova Unidade
        private void searchNovaUnidade_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchNovaUnidade(this.txtNovaUnidade.Text);
        }

        /// <summary>
        /// Looks up the replacement unit by its text code when the box is not empty.
        /// fillNovaUnidade then writes the unit's own code back into the box.
        /// </summary>
        private void txtNovaUnidade_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtNovaUnidade.Text))
            {
                this.novaUnidade = UnidadeBLL.getUnidade(this.txtNovaUnidade.Text);
                this.txtNovaUnidade.EditValue = this.txtNovaUnidade.DisplayText.Replace("*", "");
            }
            else
                this.novaUnidade = new Entity.Unidades();
            this.fillNovaUnidade();
        }

        /// <summary>
        /// Search for the replacement unit, stored in novaUnidade.
        /// </summary>
        private void callSearchNovaUnidade(string filtro)
        {
            try
            {
                using (Unidade_SearchUI form = new Unidade_SearchUI(filtro))
                {
                    form.ShowDialog();
                    this.novaUnidade = form.selectedObject;
                    this.fillNovaUnidade();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtNovaUnidade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                this.callSearchNovaUnidade(txtNovaUnidade.Text);
        }

        /// <summary>
        /// The unit form's selObj becomes the replacement unit with no code check.
        /// </summary>
        private void newNovaUnidade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (UnidadeUI form = new UnidadeUI())
                {
                    form.ShowDialog();
                    this.novaUnidade = form.selObj;
                    this.fillNovaUnidade();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shows the replacement unit's code and description.
        /// </summary>
        private void fillNovaUnidade()
        {
            this.txtNovaUnidade.EditValue = novaUnidade.Unidade;
            this.lblNovaUnidade.Label = novaUnidade.Descricao;
        }
        #endregion

        #region ClasseImposto
        /// <summary>
        /// The tax-class search stores selectedObject in selClasse_Imposto and redraws it.
        /// </summary>
        private void callSearchClasseImposto(string start_filtro)
        {
            try
            {
                using (ClasseImpostoSearchUI form = new ClasseImpostoSearchUI(start_filtro))
                {
                    form.ShowDialog();
                    selClasse_Imposto = form.selectedObject;
                    fillClasseImposto();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtClasse_Imposto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchClasseImposto(txtClasse_Imposto.Text);
        }

        /// <summary>
        /// Opens the tax-class search unfiltered.
        /// </summary>
        private void searchCalsse_Imposto_Click(object sender, RoutedEventArgs e)
        {
            callSearchClasseImposto(string.Empty);
        }

        /// <summary>
        /// After TryParse accepts the text, the code passed to ClasseImpostoBLL.getByCodigo is read
        /// from the box again with getIntValue. Blank or non-numeric text gives an empty
        /// ClasseImposto.
        /// </summary>
        private void txtClasse_Imposto_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtClasse_Imposto.Text))
                if (Int32.TryParse(txtClasse_Imposto.Text, out codigo))
                    this.selClasse_Imposto = ClasseImpostoBLL.getByCodigo(txtClasse_Imposto.getIntValue());
                else
                    this.selClasse_Imposto = new ClasseImposto();
            else
                this.selClasse_Imposto = new ClasseImposto();
            this.fillClasseImposto();
        }

        /// <summary>
        /// A Codigo of 0 shows as an empty box, and the label shows the tax-class name.
        /// </summary>
        private void fillClasseImposto()
        {
            this.txtClasse_Imposto.Text = this.selClasse_Imposto.Codigo.Equals(0) ? string.Empty : this.selClasse_Imposto.Codigo.ToString();
            this.lblClasse_Imposto__Nome.Label = this.selClasse_Imposto.Nome;
        }
        #endregion

        #region NovaClasseImposto
        /// <summary>
        /// Search for the replacement tax class, stored in novaClasse_Imposto.
        /// </summary>
        private void callSearchNovaClasseImposto(string start_filtro)
        {
            try
            {
                using (ClasseImpostoSearchUI form = new ClasseImpostoSearchUI(start_filtro))
                {
                    form.ShowDialog();
                    novaClasse_Imposto = form.selectedObject;
                    fillNovaClasseImposto();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtNovaClasse_Imposto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchNovaClasseImposto(txtNovaClasse_Imposto.Text);
        }

        private void searchNovaCalsse_Imposto_Click(object sender, RoutedEventArgs e)
        {
            callSearchNovaClasseImposto(string.Empty);
        }

        /// <summary>
        /// The replacement tax class is loaded with the parsed code, or reset to an empty entity
        /// for blank or non-numeric text.
        /// </summary>
        private void txtNovaClasse_Imposto_LostFocus(object sender, RoutedEventArgs e)
        {
            int codigo;
            if (!string.IsNullOrEmpty(txtNovaClasse_Imposto.Text))
                if (Int32.TryParse(txtNovaClasse_Imposto.Text, out codigo))
                    novaClasse_Imposto = ClasseImpostoBLL.getByCodigo(codigo);
                else
                    novaClasse_Imposto = new ClasseImposto();
            else
                novaClasse_Imposto = new ClasseImposto();
            this.fillNovaClasseImposto();
        }

        private void fillNovaClasseImposto()
        {
            this.txtNovaClasse_Imposto.Text = novaClasse_Imposto.Codigo.Equals(0) ? string.Empty : novaClasse_Imposto.Codigo.ToString();
            this.lblNovaClasse_Imposto__Nome.Label = novaClasse_Imposto.Nome;
        }

        /// <summary>
        /// The tax-class form exposes classeImposto, which becomes the replacement without a code
        /// check.
        /// </summary>
        private void NewNovaClasseImposto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClasseImpostoUI form = new ClasseImpostoUI())
                {
                    form.ShowDialog();
                    novaClasse_Imposto = form.classeImposto;
                    this.fillNovaClasseImposto();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        #endregion

        #region Fracionado
        /// <summary>
        /// Checking "fracionado" enables the decimal count and resets it to 3, so a value typed
        /// earlier is not kept.
        /// </summary>
        private void chkNovoFracionado_Checked(object sender, RoutedEventArgs e)
        {
            txtNovoQtdDecimais.IsEnabled = true;
            txtNovoQtdDecimais.EditValue = 3;
        }

        /// <summary>
        /// Unchecking disables the box and resets it to 3. saveForm still reads this value, so a
        /// non-fractional update sends Qtde_Decimal 3.
        /// </summary>
        private void chkNovoFracionado_Unchecked(object sender, RoutedEventArgs e)
        {
            txtNovoQtdDecimais.IsEnabled = false;
            txtNovoQtdDecimais.EditValue = 3;
        }
        #endregion

        #region TabelaPreco

        /// <summary>
        /// Loads the price tables that saveForm offers as targets for a price change. The
        /// grid-based combo is refreshed after ItemsSource is replaced so it shows the new rows.
        /// </summary>
        private void fillNovaTabelaPreco()
        {
            cbxNovaTabela.ItemsSource = TabelaPrecoBLL.listAll(true, false, false);
            cbxNovaTabela.RefreshData();
        }
        #endregion
    }
}
