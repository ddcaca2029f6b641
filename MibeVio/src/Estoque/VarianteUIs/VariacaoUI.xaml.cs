/*
 * Edit window for a Variacao record, which has its own integer code and name and carries a
 * TipoVariacao. The constructors run the user, bridge-mode and permission checks, log the access
 * and call clearForm. Leaving the code field reloads the entity by code, and saveForm writes code
 * and name into it before VariacaoBLL.save. The type is chosen either by typing its code, resolved
 * on LostFocus, Enter or Tab, or through TipoVariacaoUISearch, opened with Down arrow or the
 * search button. Either way it is stored straight into variacao.TipoVariacao, so saving never
 * reads txtTipoVariacao.
 */
using System;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using MibeVio.Estoque.VarianteUIs;
using static MibeVio.App;
using static Entity.Extensions;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.IntExtension;
using MibeVio;
using BLL;
using Entity;
using static Entity.Keys;

namespace MibeVio.Estoque.VarianteUIs
{
    public partial class VariacaoUI : ThemedWindow
    {
        /// <summary>
        /// Entity being edited. Every handler reads or replaces this one field.
        /// </summary>
        private Variacao variacao = new Variacao();

        public VariacaoUI()
        {
            initializeWindow();
        }

        public VariacaoUI(Variacao variacao)
        {
            initializeWindow();

            // This is assigned after initializeWindow because clearForm inside it resets the
            // field.
            this.variacao = variacao;

            fillForm();

            this.txtCodigo.IsEnabled = false;
            // This runs after fillForm and overrides its Ide-based setting. The type stays
            // editable only when the passed entity has no type yet.
            this.txtTipoVariacao.IsEnabled = this.searchTipoVariacao_Relacionado.IsEnabled = variacao.TipoVariacao.Ide.isEmpty();
        }

        private void initializeWindow()
        {
            InitializeComponent();

            // These checks run before clearForm, so both constructors apply them before any data
            // is shown.
            valCurrentUserActive(TIPO_SERIAL.EMPRESA);
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.Variacao, Tipo.SALVAR);
            LogBLL.save(Tipo.SALVAR, Tela.Variacao.logAcessou(), Tela.Variacao);

            clearForm();
        }

        private void clearForm()
        {
            this.txtCodigo.EditValue = string.Empty;
            this.txtTipoVariacao.EditValue = string.Empty;
            this.lblTipoVariacao.Label = string.Empty;
            this.txtNome.EditValue = string.Empty;
            this.bStatus.Content = string.Empty;

            // A new entity drops the previous record and its type. The next type must be picked
            // again before saving.
            this.variacao = new Variacao();

            this.txtCodigo.IsEnabled = true;
            this.txtTipoVariacao.IsEnabled = true;
            this.searchTipoVariacao_Relacionado.IsEnabled = true;
        }

        private void saveForm(bool close)
        {
            try
            {
                // Only code and name are copied here. The type is already on variacao, put there
                // by fillTipoProduto, callSearchTipoVariacao or txtCodigo_LostFocus.
                variacao.Codigo = txtCodigo.getIntValue();
                variacao.Nome = txtNome.getStringValue();

                VariacaoBLL.save(variacao);
                this.bStatus.Content = "Gravado.";

                // The code is locked only after a successful save. On an exception the catch shows
                // the message and close is skipped.
                this.txtCodigo.IsEnabled = false;

                if (close)
                    this.Close();
            }
            catch (Exception Ex)
            {
                this.bStatus.Content = Ex.getExceptionMessage();
            }
        }

        private void fillForm()
        {
            // A zero code, not an empty Ide, is the "nothing to show" test. In that case the
            // fields keep what was typed.
            if (variacao.Codigo.isZero())
                return;

            this.txtNome.EditValue = variacao.Nome;

            // No emptyIfZero is needed here, because a zero code has already returned above.
            this.txtCodigo.EditValue = variacao.Codigo;

            this.txtTipoVariacao.EditValue = variacao.TipoVariacao.Codigo.emptyIfZero();
            this.lblTipoVariacao.Label = variacao.TipoVariacao.Nome;
            // A stored record (non-empty Ide) locks code and type. An unsaved entity with a
            // nonzero code leaves all three editable.
            this.txtCodigo.IsEnabled = this.txtTipoVariacao.IsEnabled = this.searchTipoVariacao_Relacionado.IsEnabled = variacao.Ide.isEmpty();
        }

        void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2))
                saveForm(true);
            else if (e.Key.Equals(Key.F3))
                saveForm(false);
            else if (e.Key.Equals(Key.F5))
                clearForm();
        }

        private void biSalvar_ItemClick(object sender, ItemClickEventArgs e)
        {
            saveForm(true);
        }

        private void biSalvarContinue_ItemClick(object sender, ItemClickEventArgs e)
        {
            saveForm(false);
        }

        private void biNovo_ItemClick(object sender, ItemClickEventArgs e)
        {
            clearForm();
        }

        private void txtTipoVariacao_LostFocus(object sender, RoutedEventArgs e)
        {
            fillTipoProduto();
        }

        private void txtTipoVariacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down opens the search dialog. Enter and Tab resolve the typed code at once, without
            // waiting for focus to leave the field.
            if (e.Key.Equals(Key.Down))
                callSearchTipoVariacao();
            else if (e.Key.Equals(Key.Return))
                fillTipoProduto();
            else if (e.Key.Equals(Key.Tab))
                fillTipoProduto();
        }

        private void searchTipoVariacao_Relacionado_Click(object sender, RoutedEventArgs e)
        {
            callSearchTipoVariacao();
        }

        private void fillTipoProduto()
        {
            // Whatever the lookup returns becomes the type. The box is then rewritten with that
            // result's code rather than the text typed.
            variacao.TipoVariacao = TipoVariacaoBLL.get(txtTipoVariacao.getIntValue());

            this.txtTipoVariacao.EditValue = variacao.TipoVariacao.Codigo.emptyIfZero();
            this.lblTipoVariacao.Label = variacao.TipoVariacao.Nome;
        }

        public void callSearchTipoVariacao()
        {
            // Only a true DialogResult replaces the type. If the dialog is cancelled the current
            // type stays, and the fields below are refreshed from it either way.
            using (TipoVariacaoUISearch form = new TipoVariacaoUISearch())
                if (form.ShowDialog().Value)
                    variacao.TipoVariacao = form.tipoVariacao;

            this.txtTipoVariacao.EditValue = variacao.TipoVariacao.Codigo.emptyIfZero();
            this.lblTipoVariacao.Label = variacao.TipoVariacao.Nome;
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            fillNewCodigo();
        }

        private void fillNewCodigo()
        {
            if (variacao.Ide.isEmpty())
            {
                // A code is suggested only for an unsaved entity. Focus then jumps to the type
                // field, the next one to fill.
                this.txtCodigo.EditValue = VariacaoBLL.getLastCodigo();
                this.txtTipoVariacao.focusAndSelectAll();
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the code field replaces the whole entity. An unknown code gives an empty
            // entity, which keeps any type already picked and is then saved as a new record.
            var tipoVariacao = variacao.TipoVariacao;
            variacao = VariacaoBLL.get(txtCodigo.getIntValue());
            if (variacao.Ide.isEmpty())
                variacao.TipoVariacao = tipoVariacao;

            // The code stays editable until a stored record is found.
            this.txtCodigo.IsEnabled = variacao.Ide.isEmpty();

            fillForm();
        }
    }
}
