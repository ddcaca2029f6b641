/*
 * Generates a CNAB remittance file for one bank-account wallet's processed bank slips within a
 * date range. The constructor restores the last wallet and destination folder from the export
 * configuration. The wallet can be chosen by typing its code, by pressing Down, or with the search
 * button, which opens a search window. callExportar validates the form, lists the slips, has
 * CnabRemessaBLL write the file, and only then saves the wallet and folder for the next opening.
 * Errors appear in the status bar only.
 */
using DevExpress.Xpf.Ribbon;
using System;
using System.ComponentModel;
using System.Windows.Input;
using Entity;
using BLL.Cnab;
using BLL.Configs;
using Util.Exceptions;
using Util.Extensions;
using System.Windows.Forms;
using static Util.Extensions.IntExtension;
using static Entity.Extensions;
using System.Linq;
using BLL;
using static BLL.CommonBLL;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace MibeVio.Financeiro.ContaBancariaUIs
{
    public partial class ExportarRemessaUI : DXRibbonWindow, IDisposable
    {
        readonly BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Current wallet selection. The code lookup, the search window and the constructor's
        /// restore all replace it, and fillContaCorrenteCarteira shows it.
        /// </summary>
        private ContaBancariaCarteira selConta_Corrente_Carteira = new ContaBancariaCarteira();

        public ExportarRemessaUI()
        {
            InitializeComponent();

            valPermissao(Tela.Exportar_Cnab, Tipo.Acesso);

            // The saved wallet Ide string is converted to a Guid and loaded, so the form opens on
            // the previously used wallet.
            selConta_Corrente_Carteira = ContaBancariaCarteiraBLL.get(Exportar_Remessa_ConfigBLL.getUltimaCarteira().toGuid());
            txtContaCorrenteCarteira.EditValue = selConta_Corrente_Carteira.Codigo.emptyIfZero();
            lblContaCorrenteCarteira__Nome.Label = selConta_Corrente_Carteira.getNomeFormat;
            txtDestino.EditValue = Exportar_Remessa_ConfigBLL.getUltimoCaminho();

            txtContaCorrenteCarteira.Focus();
        }

        private void validForm()
        {
            // Checks run in this order: wallet, destination, start date, end date, then the range.
            // The first failure is the message shown. Equal start and end dates pass the range
            // check.
            if (selConta_Corrente_Carteira.Codigo.isZero()) throw new ExceptionFP("A carteira é obrigatória.");
            if (txtDestino.getStringValue().isEmpty()) throw new ExceptionFP("Não foi possível carregar o arquivo.");
            if (txtDataIN.getDateTimeValue().isDefaultDate()) throw new ExceptionFP("Data inicial é obrigatória.");
            if (txtDataFN.getDateTimeValue().isDefaultDate()) throw new ExceptionFP("Data final é obrigatória.");
            if (txtDataIN.getDateTimeValue() > txtDataFN.getDateTimeValue()) throw new ExceptionFP("A data inicial não pode ser maior que a data final.");
        }

        private void biExportar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            callExportar();
        }

        private void callExportar()
        {
            try
            {
                validForm();
                bStatus.Content = "Gerando arquivo TXT...";
                App.DoEvents();

                var boletas = Financeiro_ContaBLL.listBoletasProcessadas(selConta_Corrente_Carteira.Ide, txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue());
                // An empty slip list stops the export before any file is generated or any
                // configuration is saved.
                if (!boletas.Any()) throw new ExceptionFP("Nenhum boleto encontrado");

                string nomeArquivoGerado = CnabRemessaBLL.gerarCNAB(selConta_Corrente_Carteira, boletas, txtDestino.getStringValue());
                // The status shows the returned name plus ".REM" only when a name came back. For a
                // returned "ABC123" it reads "Arquivo gerado: ABC123.REM".
                if (nomeArquivoGerado.isNotEmpty()) bStatus.Content = "Arquivo gerado: " + nomeArquivoGerado + ".REM";

                // Reached only after generation succeeds, so a failed export leaves the remembered
                // wallet and folder unchanged.
                Exportar_Remessa_ConfigBLL.saveConfiguracoes(new Entity.Configs.Exportar_Remessa_Config()
                {
                    UltimoCaminhoSalvo = txtDestino.getStringValue(),
                    UltimaCarteiraUsada = selConta_Corrente_Carteira.Ide.ToString(),
                });
                App.DoEvents();
            }
            catch (Exception ex)
            {
                // Unlike the cost-centre windows, failures here are not shown in a message box,
                // only in the status bar.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnLocalizar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            // Only an OK result changes the destination. Cancelling keeps the previous path.
            if (folderBrowserDialog.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK))
            {
                txtDestino.EditValue = folderBrowserDialog.SelectedPath;
            }
        }

        public void Dispose()
        {
        }

        private void txtContaCorrenteCarteira_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;
            // Down opens the wallet search, seeded with whatever code text is typed.
            if (e.Key.Equals(Key.Down)) callSearchContaCorrenteCarteira(txtContaCorrenteCarteira.getStringValue());
        }

        private void txtContaCorrenteCarteira_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // Leaving the code box reloads the wallet by the typed integer code, replacing any
            // selection made earlier.
            selConta_Corrente_Carteira = ContaBancariaCarteiraBLL.get(txtContaCorrenteCarteira.getIntValue());
            fillContaCorrenteCarteira();
        }

        private void searchContaCorrenteCarteira_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            callSearchContaCorrenteCarteira(txtContaCorrenteCarteira.getStringValue());
        }

        private void callSearchContaCorrenteCarteira(string startFiltro)
        {
            using (ContaBancariaCarteiraUI_Search uiSearch = new ContaBancariaCarteiraUI_Search(startFiltro))
            {
                uiSearch.ShowDialog();
                // Whatever the search window holds after closing replaces the current selection,
                // and the using block then disposes the window.
                selConta_Corrente_Carteira = uiSearch.selectedObject;
                fillContaCorrenteCarteira();
            }
        }

        private void fillContaCorrenteCarteira()
        {
            // A zero code shows as an empty box instead of "0".
            txtContaCorrenteCarteira.EditValue = selConta_Corrente_Carteira.Codigo.emptyIfZero();
            lblContaCorrenteCarteira__Nome.Label = selConta_Corrente_Carteira.getNomeFormat;
        }

        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 runs the same export as the Exportar ribbon item.
            if (e.Key.Equals(Key.F2)) callExportar();
        }
    }
}
