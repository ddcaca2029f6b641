/*
 * Shows a modal product-search filter window that edits the SuperBuscaProdutoParameter object
 * handed in by the caller, in place. The constructor loads the combo options, and then fillForm
 * copies the parameter onto the controls. The lookup fields (tax class, sale unit, market
 * classification) write into the parameter as soon as they change, through focus loss or a search
 * dialog. The checkboxes, combos and id boxes are copied back only in confirmForm. So Escape
 * closes without that copy-back but keeps any lookup changes already made, while F5 resets the
 * shared object itself.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using Entity.Parameter;
using MibeVio.Estoque.Classificacao_MercadologicaUIs;
using MibeVio.Estoque.UnidadesUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static MibeVio.Estoque.ProdutoUI;
using static Util.Extensions.EnumExtension;
using static Util.Extensions.IntExtension;

namespace MibeVio.Estoque.ProdutoUIs
{
    public partial class ProdutoSearchUISuperBusca : ThemedWindow, IDisposable
    {
        /// <summary>
        /// Caller-owned filter object; every handler reads and writes this same instance, and the
        /// window returns nothing else, so the caller sees results through it after the window
        /// closes.
        /// </summary>
        SuperBuscaProdutoParameter superBuscaProdutoParameter;

        /// <summary>
        /// The theme is set before InitializeComponent, and all combos are filled before fillForm
        /// runs, because fillForm selects entries by value among those items.
        /// </summary>
        public ProdutoSearchUISuperBusca(SuperBuscaProdutoParameter _superBuscaProdutoParameter)
        {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
            superBuscaProdutoParameter = _superBuscaProdutoParameter;

            cbClasse.Items.AddRange(ClasseBLL.listClasseComboBox());
            cbSubclasse.Items.AddRange(SubclasseBLL.listSubclasseComboBox());
            cbGrupo.Items.AddRange(GrupoBLL.listGrupoComboBox());
            cbFamilia.Items.AddRange(FamiliaBLL.listFamiliaComboBox());
            cbMarca.Items.AddRange(MarcaBLL.listMarcaComboBox());
            // The promotion-type combo is built from the ProdutoPromocao.TIPO enum rather than
            // from a BLL query like the other combos.
            cbTipoPromocao.Items.AddRange(Util.Enum<ProdutoPromocao.TIPO>.toItemCombobox.ToArray());

            fillForm();
        }

        private void ThemedWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Window-level shortcuts mirror the buttons: Escape closes without writing the
            // controls back, F2 confirms and F5 clears.
            if (e.Key.Equals(System.Windows.Input.Key.Escape))
                this.Close();
            else if (e.Key.Equals(System.Windows.Input.Key.F2))
                confirmForm();
            else if (e.Key.Equals(System.Windows.Input.Key.F5))
                clearForm();
        }

        /// <summary>
        /// Pushes the parameter onto the controls; it runs once on open and again after every
        /// reset.
        /// </summary>
        private void fillForm()
        {
            cbTipo.selectIndexFromStringValue(superBuscaProdutoParameter.TipoProduto.toStringDescription());
            chkInsumo.IsChecked = superBuscaProdutoParameter.Insumo;
            chkInativo.IsChecked = superBuscaProdutoParameter.Inativo;
            chkBloqueado.IsChecked = superBuscaProdutoParameter.Bloqueado;
            chkFracionado.IsChecked = superBuscaProdutoParameter.ProdutoFracionado;
            chkExportarBalanca.IsChecked = superBuscaProdutoParameter.ExportarBalanca;
            chkProdutoFabricado.IsChecked = superBuscaProdutoParameter.ProdutoFabricado;
            chkDesagregado.IsChecked = superBuscaProdutoParameter.Desagregado;
            chkAdicional.IsChecked = superBuscaProdutoParameter.Adicional;
            chkKit.IsChecked = superBuscaProdutoParameter.Kit;
            chkCouvert.IsChecked = superBuscaProdutoParameter.Couvert;
            // A zero id is shown as an empty box instead of "0".
            txtFiltroIdMercos.EditValue = superBuscaProdutoParameter.IdMercos.emptyIfZero();

            // The three lookup fields are painted from the objects stored in the parameter, not
            // from codes.
            fillClasseImposto();
            fillUnidade();
            fillClassificacaoMercadoligca();

            fillFieldsForClasse();
            fillFieldsForSubclasse();
            fillFieldsForGrupo();
            fillFieldsForFamilia();
            fillFieldsForMarca();

            // Promotion type is matched by its integer value, while product type and sync status
            // are matched by their description strings.
            cbTipoPromocao.selectIndexFromIntValue(superBuscaProdutoParameter.TipoPromocao.toInt());
            cbStatusImendes.selectIndexFromStringValue(superBuscaProdutoParameter.StatusSinconizacaoImendes.toStringDescription());
            txtFiltroIdImendes.EditValue = superBuscaProdutoParameter.IdImendes.emptyIfZero();
        }

        private void confirmForm()
        {
            // The combo value is a char, and casting it to int gives its code point, so the enum
            // values must equal those codes: for example an item value of 'A' becomes 65.
            superBuscaProdutoParameter.TipoProduto = (Entity.Produto.TIPO)(int)cbTipo.getCharValue();
            // The lookup fields are not copied here, because their handlers already stored them in
            // the parameter.
            superBuscaProdutoParameter.Insumo = chkInsumo.IsChecked;
            superBuscaProdutoParameter.Inativo = chkInativo.IsChecked;
            superBuscaProdutoParameter.Bloqueado = chkBloqueado.IsChecked;
            superBuscaProdutoParameter.ProdutoFracionado = chkFracionado.IsChecked;
            superBuscaProdutoParameter.ExportarBalanca = chkExportarBalanca.IsChecked;
            superBuscaProdutoParameter.ProdutoFabricado = chkProdutoFabricado.IsChecked;
            superBuscaProdutoParameter.Desagregado = chkDesagregado.IsChecked;
            superBuscaProdutoParameter.Adicional = chkAdicional.IsChecked;
            superBuscaProdutoParameter.Kit = chkKit.IsChecked;
            superBuscaProdutoParameter.Couvert = chkCouvert.IsChecked;
            superBuscaProdutoParameter.IdMercos = txtFiltroIdMercos.getIntValue();
            
            // Multi-select combos return every checked value; brands use Guid keys, while the
            // other four use int keys.
            superBuscaProdutoParameter.ClassesSelecionadasParaFiltro = cbClasse.getIntValues();
            superBuscaProdutoParameter.SubclassesSelecionadasParaFiltro = cbSubclasse.getIntValues();
            superBuscaProdutoParameter.GruposSelecionadasParaFiltro = cbGrupo.getIntValues();
            superBuscaProdutoParameter.FamiliasSelecionadasParaFiltro = cbFamilia.getIntValues();
            superBuscaProdutoParameter.MarcasSelecionadasParaFiltro = cbMarca.getGuidValues();

            superBuscaProdutoParameter.TipoPromocao = (ProdutoPromocao.TIPO)cbTipoPromocao.getIntValue();
            // Uses the same char-to-int cast as the product type.
            superBuscaProdutoParameter.StatusSinconizacaoImendes = (ProdutoImendes.StatusSinconizacaoImendes)(int)cbStatusImendes.getCharValue();
            superBuscaProdutoParameter.IdImendes = txtFiltroIdImendes.getIntValue();   
            

            // Closing right after the writes is the only signal of confirmation; no dialog result
            // is set.
            this.Close();
        }

        private void btnConfirmar_Click(object sender, System.Windows.RoutedEventArgs e) => confirmForm();
        private void btnLimpar_Click(object sender, System.Windows.RoutedEventArgs e) => clearForm();

        void clearForm()
        {
            // Resets the caller's object itself, so the defaults stay even if the window is then
            // closed with Escape.
            superBuscaProdutoParameter.resetBuscaDefault();
            fillForm();
        }

        private void fillClasseImposto()
        {
            // The null-conditional leaves both the code box and the name label null when no tax
            // class is set, and a code of zero shows as blank.
            txtClasse_Imposto.EditValue = superBuscaProdutoParameter.ClasseImposto?.Codigo.emptyIfZero();
            lblClasse_Imposto__Nome.Label = superBuscaProdutoParameter.ClasseImposto?.Nome;
        }

        private void txtClasse_Imposto_LostFocus(object sender, RoutedEventArgs e)
        {
            // Looks up the typed code when the box loses focus and replaces the stored tax class
            // with the result, then repaints so the label matches.
            superBuscaProdutoParameter.ClasseImposto = ClasseImpostoBLL.getByCodigo(txtClasse_Imposto.getIntValue());
            fillClasseImposto();
        }

        private void callSearchClasseImposto(string start_filtro)
        {
            try
            {
                // The dialog's selectedObject is assigned without any check once the dialog
                // closes, replacing the current tax class.
                using (var ui = new ClasseImpostoSearchUI(start_filtro))
                {
                    ui.ShowDialog();
                    superBuscaProdutoParameter.ClasseImposto = ui.selectedObject;
                    fillClasseImposto();
                }
            }
            catch (Exception ex)
            {
                // Failures go to the status bar instead of propagating out of the event handler.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtClasse_Imposto_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The Down arrow opens the search pre-filtered with the text already typed.
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchClasseImposto(txtClasse_Imposto.DisplayText);
        }

        /// <summary>
        /// The button opens the search with an empty filter, unlike the unit button below, which
        /// passes the typed text.
        /// </summary>
        private void searchClasse_Imposto_Click(object sender, RoutedEventArgs e) => callSearchClasseImposto(string.Empty);

        private void searchUnidade_Click(object sender, System.Windows.RoutedEventArgs e)
            => callSearchUnidade(txtUnidade.getStringValue());

        private void txtUnidade_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Units are looked up by their string code, not by a number.
            superBuscaProdutoParameter.UnidadeVenda = UnidadeBLL.getUnidade(txtUnidade.getStringValue());
            fillUnidade();
        }

        private void callSearchUnidade(string filtro)
        {
            try
            {
                using (Unidade_SearchUI ui = new Unidade_SearchUI(filtro))
                {
                    ui.ShowDialog();
                    // Same pattern as the tax class: the dialog's selection overwrites the stored
                    // unit.
                    superBuscaProdutoParameter.UnidadeVenda = ui.selectedObject;
                    fillUnidade();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtUnidade_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchUnidade(txtUnidade.getStringValue());
        }

        private void fillUnidade()
        {
            txtUnidade.EditValue = superBuscaProdutoParameter.UnidadeVenda?.Unidade;
            lblUnidade.Label = superBuscaProdutoParameter.UnidadeVenda?.Descricao;
        }

        private void fillFieldsForClasse()
        {
            try
            {
                // Stored ids are converted to strings to match the combo values, so [3, 7] becomes
                // ["3", "7"]; a null list is passed as an empty list.
                cbClasse.selectIndexFromStringValues(superBuscaProdutoParameter.ClassesSelecionadasParaFiltro?.Select(i => i.ToString()).ToList() ?? new List<string>());
            }
            catch (Exception ex)
            {
                // These selection helpers report the complete exception message, whereas the
                // search handlers use the shorter getExceptionMessage.
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void fillFieldsForSubclasse()
        {
            try
            {
                cbSubclasse.selectIndexFromStringValues(superBuscaProdutoParameter.SubclassesSelecionadasParaFiltro?.Select(i => i.ToString()).ToList() ?? new List<string>());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void fillFieldsForGrupo()
        {
            try
            {
                cbGrupo.selectIndexFromStringValues(superBuscaProdutoParameter.GruposSelecionadasParaFiltro?.Select(i => i.ToString()).ToList() ?? new List<string>());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void fillFieldsForFamilia()
        {
            try
            {
                cbFamilia.selectIndexFromStringValues(superBuscaProdutoParameter.FamiliasSelecionadasParaFiltro?.Select(i => i.ToString()).ToList() ?? new List<string>());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void fillFieldsForMarca()
        {
            try
            {
                // Guid.ToString() uses the hyphenated 36-character "D" format, so the brand combo
                // values must use that same format to be selected.
                cbMarca.selectIndexFromStringValues(superBuscaProdutoParameter.MarcasSelecionadasParaFiltro?.Select(i => i.ToString()).ToList() ?? new List<string>());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Only the default MERCADOLOGICA kind stores the selection; any other kind opens the
        /// dialog and discards the result. The callers shown always use the default.
        /// </summary>
        private void callSearchClassificao_Mercadologica(string start_filtro, TIPO_CLASSIFICACAO busca = TIPO_CLASSIFICACAO.MERCADOLOGICA)
        {
            try
            {
                using (var ui = new Classificacao_Mercadologica_SearchUI(start_filtro))
                {
                    ui.ShowDialog();

                    if (busca.Equals(TIPO_CLASSIFICACAO.MERCADOLOGICA))
                    {
                        superBuscaProdutoParameter.ClassificacaoMercadologica = ui.selectedObject;
                        fillClassificacaoMercadoligca();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillClassificacaoMercadoligca()
        {
            // The code box shows the Ide, and the label shows getNome; both are null when no
            // classification is set.
            txtClassificacao_Mecadologica.Text = superBuscaProdutoParameter.ClassificacaoMercadologica?.Ide.ToString();
            lbltxtClassificacao_Mecadologica_Nome.Label = superBuscaProdutoParameter.ClassificacaoMercadologica?.getNome;
        }

        private void txtClassificacao_Mecadologica_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                callSearchClassificao_Mercadologica(txtClassificacao_Mecadologica.getStringValue());
        }
        private void searchtxtClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
            => callSearchClassificao_Mercadologica(string.Empty);

        /// <summary>
        /// Opens the classification editor and stores whatever object it holds when it closes, so a
        /// newly created classification becomes the filter at once.
        /// </summary>
        private void newClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var ui = new Classificacao_MercadologicaUI())
                {
                    ui.ShowDialog();
                    superBuscaProdutoParameter.ClassificacaoMercadologica = ui.obj;
                    fillClassificacaoMercadoligca();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void removeClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the classification with a fresh default instance instead of null, and
            // clears only the name label; the code text box is not repainted here.
            superBuscaProdutoParameter.ClassificacaoMercadologica = new Classificacao_Mercadologica();
            lbltxtClassificacao_Mecadologica_Nome.Label = string.Empty;
        }

        /// <summary>
        /// Dispose does nothing; it exists so the window can be used in a using block, as this
        /// class does with its own search dialogs.
        /// </summary>
        public void Dispose() { }
    }
}
