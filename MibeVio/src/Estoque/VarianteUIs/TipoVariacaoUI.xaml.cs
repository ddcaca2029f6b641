/*
 * Edit window for a TipoVariacao record, identified by an integer code typed in txtCodigo. Both
 * constructors run initializeWindow, which checks the active user, bridge-mode blocking and save
 * permission, logs the access and resets the form. The overloaded constructor then shows the given
 * record and locks its code. Leaving the code field reloads the entity by that code, and saveForm
 * copies code and name into it before TipoVariacaoBLL.save. The single tipoVariacao field is the
 * state every handler reads or replaces.
 */
using System;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using MibeVio;
using static BLL.CommonBLL;
using BLL;
using Entity;
using static Entity.Extensions;
using client = MibeVio.App;
using static Entity.Keys;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.IntExtension;

namespace MibeVio.Estoque.VarianteUIs
{
    public partial class TipoVariacaoUI : ThemedWindow
    {
        /// <summary>
        /// Entity being edited. clearForm, the overloaded constructor and txtCodigo_LostFocus
        /// replace it, and saveForm writes into it.
        /// </summary>
        private TipoVariacao tipoVariacao = new TipoVariacao();

        public TipoVariacaoUI()
        {
            initializeWindow();
        }

        public TipoVariacaoUI(TipoVariacao tipoVariacao)
        {
            initializeWindow();

            // This is assigned after initializeWindow because clearForm inside it resets the field
            // to a new entity.
            this.tipoVariacao = tipoVariacao;

            fillForm();

            // The code of a passed record is locked. clearForm re-enables it.
            this.txtCodigo.IsEnabled = false;
        }

        private void initializeWindow()
        {
            InitializeComponent();

            // These checks run before clearForm, so both constructors apply them before any record
            // is shown.
            client.valCurrentUserActive(TIPO_SERIAL.EMPRESA);
            verifBlockedByModoBridge();
            valPermissao(Tela.TipoVariacao, Tipo.SALVAR);
            LogBLL.save(Tipo.SALVAR, Tela.TipoVariacao.logAcessou(), Tela.TipoVariacao);

            clearForm();
        }

        private void clearForm()
        {
            this.txtNome.EditValue = string.Empty;
            this.bStatus.Content = string.Empty;

            this.txtCodigo.IsEnabled = true;
            this.txtCodigo.EditValue = string.Empty;
            // The fresh entity has an empty Ide again, which fillForm and fillNewCodigo treat as
            // "not a stored record".
            tipoVariacao = new TipoVariacao();
        }

        private void saveForm(bool close)
        {
            try
            {
                tipoVariacao.Codigo = txtCodigo.getIntValue();
                tipoVariacao.Nome = txtNome.getStringValue();

                TipoVariacaoBLL.save(tipoVariacao);
                this.bStatus.Content = "Gravado.";

                // The code is locked only after save returns. If save throws, the catch shows the
                // message, the field keeps its state and close is skipped.
                this.txtCodigo.IsEnabled = false;

                if (close)
                    this.Close();
            }
            catch (Exception Ex)
            {
                this.bStatus.Content = Ex.getCompleteExceptionMessage();
            }
        }

        private void fillForm()
        {
            // If no stored record is held, the fields keep whatever was typed.
            if (tipoVariacao.Ide.isEmpty())
                return;

            this.txtCodigo.EditValue = tipoVariacao.Codigo.emptyIfZero();
            this.txtNome.EditValue = tipoVariacao.Nome;
        }

        void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // These are the same actions as the bar items: F2 is biSalvar, F3 is biSalvarContinue
            // and F5 is biNovo.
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

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            fillNewCodigo();
        }

        private void fillNewCodigo()
        {
            // A code is suggested only while the entity is unsaved. For a loaded record the button
            // does nothing.
            if (tipoVariacao.Ide.isEmpty())
            {
                this.txtCodigo.EditValue = TipoVariacaoBLL.getNextCodigo();
                txtNome.focusAndSelectAll();
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            // The entity is replaced whatever was typed. When the result has an empty Ide,
            // fillForm returns early, so a name typed beforehand stays on screen and is what
            // saveForm reads.
            tipoVariacao = TipoVariacaoBLL.get(txtCodigo.getIntValue());

            // The code stays editable until a stored record is found.
            this.txtCodigo.IsEnabled = tipoVariacao.Ide.isEmpty();

            fillForm();
        }
    }
}
