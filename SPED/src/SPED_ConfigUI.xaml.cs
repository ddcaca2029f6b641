/*
 * Loads the SPED settings and the current branch's ICMS obligations into a dialog where the user
 * picks a default outgoing operation and an IPI taxpayer classification. The chosen operation
 * lives in selOperacao. It is set from the stored config at startup, then replaced by the search
 * dialog or by a typed code, and fillOperacao mirrors it into the text box and label. Saving with
 * F2 or the button writes the config, then commits any pending grid edit and saves the obligations
 * list, and closes with DialogResult true. Any exception keeps the window open and shows the
 * message in the status bar.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows.Input;
using BLL;
using Entity;
using Entity.Configs;
using Util.Extensions;
using MibeVio.Configuracoes.OperacaoUIs;
using BLL.Configs;

namespace SPED
{
    public partial class SPED_ConfigUI : DXWindow, IDisposable
    {
        public void Dispose()
        {
        }

        Operacao selOperacao = new Operacao();
        SPED_Config config = new SPED_Config();

        public SPED_ConfigUI()
        {
            initializeWindow();
        }

        void initializeWindow()
        {
            InitializeComponent();

            // Runs before any configuration or obligation data is loaded into the window.
            CommonBLL.verifBlockedByModoBridge();

            config = SPED_ConfigBLL.get();
            selOperacao = OperacaoBLL.get(config.OperacaoPadrao);
            fillOperacao();

            cbClassificacaoIPI.selectIndexFromIntValue(config.ClassificacaoContribuinteIpi);

            // The grid is bound to this same list instance, so the rows edited in the grid are the
            // objects that saveTransaction later receives.
            obrigacoes = ObrigacaoIcmsBLL.listObrigacoesIcmsFilial(Login.get.Filial.Codigo);
            grdObrigacoes.DataContext = obrigacoes;
            grdObrigacoes.RefreshData();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                callSalvar();
            else if (e.Key == Key.Escape)
                callFechar();
        }

        #region Operacao

        void fillOperacao()
        {
            txtOperacao.Text = selOperacao.Codigo.emptyIfZero();
            lblOperacao__Nome.Label = selOperacao.Nome;
        }


        void callSearchOperacao(string start_filtro)
        {
            using (OperacaoSearchUI ui = new OperacaoSearchUI(start_filtro, Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription(), "", false))
            {
                ui.ShowDialog();

                // The dialog's result replaces the current selection, and the text box and label
                // are refreshed from it.
                selOperacao = ui.selectedObject;
                fillOperacao();
            }
        }

        private void searchOperacao_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callSearchOperacao(txtOperacao.getStringValue());
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callSearchOperacao(txtOperacao.Text);
        }

        private void txtOperacao_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Resolves the typed code with the same SAIDA restriction the search dialog uses, so
            // both paths pick from outgoing operations.
            selOperacao = OperacaoBLL.get(txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.SAIDA);
            fillOperacao();
        }

        #endregion

        #region Obrigacoes

        System.Collections.Generic.List<ObrigacaoIcms> obrigacoes = new System.Collections.Generic.List<ObrigacaoIcms>();

        #endregion

        #region Buttons

        private void btnSalvar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callSalvar();
        }

        void callSalvar()
        {
            try
            {
                config.OperacaoPadrao = selOperacao.Codigo;
                config.ClassificacaoContribuinteIpi = cbClassificacaoIPI.getIntValue();

                SPED_ConfigBLL.save(config);

                // Commits the cell still being edited so its value reaches the obligations list
                // before that list is saved.
                tblObrigacoes.CommitEditing();
                ObrigacaoIcmsBLL.saveTransaction(obrigacoes);

                base.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnFechar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            callFechar();
        }

        void callFechar()
        {
            // A false result tells the caller that nothing was saved.
            base.DialogResult = false;
            this.Close();
        }

        #endregion

    }
}
