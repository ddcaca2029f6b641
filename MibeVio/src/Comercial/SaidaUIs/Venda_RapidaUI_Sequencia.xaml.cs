/*
 * Dialog that reads a code typed into one box, loads the matching Movimento through MovimentoBLL
 * and hands it back to the caller through the public movimento field and DialogResult. confirmForm
 * picks the lookup from the text's shape: a short integer is a sequence, a leading "*" marks an
 * exit id, and longer text is a GUID or a big integer. When a record is found, the search type and
 * the operation decide whether its products are recalculated. Return in the box runs confirmForm
 * and Escape closes the window.
 */
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.ComponentModel;
using System.Numerics;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class Venda_RapidaUI_Sequencia : DevExpress.Xpf.Core.DXWindow
    {
        #region .: Variaveis :.

        /// <summary>
        /// Set once in the constructor; confirmForm uses it to choose which configuration decides
        /// recalculation.
        /// </summary>
        TIPO_BUSCA_SEQUENCIA tipoBusca;

        #endregion

        #region .: Construtores :.

        /// <summary>
        /// Read by the caller after the dialog closes with true; it holds a new, empty Movimento
        /// when nothing matched.
        /// </summary>
        public Movimento movimento = new Movimento();

        private TabelaPreco selTabelaPreco = null;
        public Venda_RapidaUI_Sequencia(TIPO_BUSCA_SEQUENCIA tipo, TabelaPreco selTabela = null)
        {
            InitializeComponent();
            BLL.CommonBLL.valPermissaoNegativa(Tela.NaoPermiteLerSequencia, BLL.Tipo.VENDAPREFERENCIAL);
            tipoBusca = tipo;
            selTabelaPreco = selTabela;
            // Starting with an empty string rather than null lets isValid call ToString on the
            // value.
            txtSeq.EditValue = string.Empty;
            txtSeq.Focus();
        }

        #endregion

        #region .: Enum :.

        public enum TIPO_BUSCA_SEQUENCIA
        {
            [Description("Mibevio")]
            MIBEVIO = 1,

            [Description("PDV")]
            PDV = 2
        }

        #endregion

        #region .: RotinasForm :.

        private void isValid()
        {
            if (string.IsNullOrEmpty(txtSeq.EditValue.ToString()))
                throw new ExceptionFP("Informe uma Sequência ou Ide");
        }

        private void confirmForm()
        {
            bool blnRecalcular = false;
            bool blnExibicao = false;
            try
            {
                isValid();
                if (!DXSplashScreen.IsActive)
                {
                    DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);
                    DXSplashScreen.SetState("Carregando movimento...");
                }
                int codseq = 0;
                int ide_saida = 0;
                Guid ide = Guid.Empty;
                int seq;

                // Branch order matters: "12345" becomes a sequence, "*77" an exit id 77, a
                // 36-character GUID a Guid. A non-numeric text after "*" makes int.Parse throw,
                // which the catch reports.
                if (txtSeq.EditValue != null && txtSeq.EditValue.ToString().Length <= 9 && int.TryParse(txtSeq.EditValue.ToString(), out seq))
                    codseq = txtSeq.getIntValue();
                else if (txtSeq.EditValue != null && txtSeq.EditValue.ToString().StartsWith("*"))
                    ide_saida = int.Parse(txtSeq.EditValue.ToString().Substring(1));
                else if (txtSeq.EditValue != null && txtSeq.EditValue.ToString().Length > 9 && Guid.TryParse(txtSeq.EditValue.ToString(), out Guid guid))
                    ide = txtSeq.getGuidValue();
                else if (txtSeq.EditValue != null && BigInteger.TryParse(txtSeq.EditValue.ToString(), out BigInteger big_bit))
                    ide = new Guid(BigInteger.Parse(txtSeq.EditValue.ToString()).ToByteArray());

                // A sequence of 0 or less falls through to the Guid lookup.
                if (codseq > 0)
                    movimento = BLL.MovimentoBLL.get(Login.get.Filial.Codigo, txtSeq.getIntValue());
                else if (ide_saida > 0)
                    movimento = BLL.MovimentoBLL.getSaida(ide_saida);
                else
                    movimento = BLL.MovimentoBLL.get(ide);

                // An empty Ide means no match, yet DialogResult is still set to true below.
                if (movimento.Ide.isEmpty())
                    movimento = new Movimento();
                else
                {
                    // PDV takes the flag from the logged-in PDV configuration; MIBEVIO takes it
                    // from the exit configuration only for exit operations, so entries stay
                    // unrecalculated.
                    if (tipoBusca.Equals(TIPO_BUSCA_SEQUENCIA.PDV))
                        blnRecalcular = ((Entity.Configs.Saida_Config)Login.get.PDV).Recalcular_Produtos_Movimento;
                    else if (tipoBusca.Equals(TIPO_BUSCA_SEQUENCIA.MIBEVIO))
                    {
                        if (movimento.Operacao.Entrada_Saida.Equals(Entity.Operacao.ENTRADA_SAIDA.SAIDA))
                            blnRecalcular = BLL.Configs.Saida_ConfigBLL.get().Recalcular_Produtos_Movimento;
                    }

                    blnExibicao = BLL.MovimentoBLL.recalcularProdutosMovimento(movimento, blnRecalcular);
                }
                DialogResult = true;
            }
            catch (Exception ex)
            {
                // On failure DialogResult stays unset, so the dialog remains open for another try.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                MessageBox.Show(ex.getExceptionMessage());
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
                // Shown only after the splash is closed, when the recalculation call reported a
                // change.
                if (blnExibicao && movimento.Ide.isNotEmpty())
                {
                    MessageBox.Show("Itens foram recalculados pois ultrapassou a data de validade dos preços.", "Movimento recalculado", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        #endregion

        #region .: WpfKb :.

        private void txtSeq_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                confirmForm();
            else if (e.Key == Key.Escape)
            {
                // Marked handled so the Escape key goes no further once the window closes.
                e.Handled = true;
                Close();
            }
        }

        #endregion
    }
}
