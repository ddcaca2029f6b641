/*
 * Modal prompt for a line number plus a cancellation or discount reason and a note. The
 * constructor puts one blank reason ahead of those loaded for the given TIPO_CANCELAMENTO and caps
 * the line field at maxLinhas. In cancelaByCodigo mode it fixes Linha to maxLinhas and hides the
 * line field. alterarcomposicao sets bypassMotivo, which hides the reason and drops the note
 * requirement. OK runs validCampo: an ExceptionFP shows its message and keeps the window open,
 * while success fills Linha, Obs and MotivoCancelamento.Ide and closes with true.
 */
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using static BLL.CommonBLL;
using Util.Exceptions;
using static Entity.MotivoCancelamento;
using Util.Extensions;

namespace PDV
{
    /// <summary>
    /// Interação lógica para Cancela_ItemUI.xam.
    /// </summary>
    public partial class Cancela_ItemUI : DXWindow, IDisposable
    {
        /// <summary>
        /// -1 means no line was chosen, and click_OK can still close with true in that state.
        /// </summary>
        public int Linha = -1;
        public string Obs = string.Empty;
        public Funcionario selFuncionario = new Funcionario();
        public MotivoCancelamento MotivoCancelamento = new MotivoCancelamento();
        /// <summary>
        /// Starts with a blank MotivoCancelamento, so the combo offers an empty choice ahead of the
        /// loaded reasons.
        /// </summary>
        public List<MotivoCancelamento> listMotivos = new List<MotivoCancelamento>() { new MotivoCancelamento() };
        /// <summary>
        /// The GERAL default would skip every reason check in validCampo, but the constructor
        /// always overwrites it with tipoCancelamento, which defaults to CANCELAMENTO_ITEM.
        /// </summary>
        public TIPO_CANCELAMENTO tipoMotivo = TIPO_CANCELAMENTO.GERAL;
        public bool bypassMotivo = false;
        public bool cancelaByCodigo = false;

        public Cancela_ItemUI(int maxLinhas, Funcionario Vendedor, bool selecionarProd = false, bool alterarcomposicao = false, TIPO_CANCELAMENTO tipoCancelamento = TIPO_CANCELAMENTO.CANCELAMENTO_ITEM, bool cancelaByCodigo = false)
        {
            InitializeComponent();
            selFuncionario = Vendedor;
            this.cancelaByCodigo = cancelaByCodigo;
            listMotivos.AddRange(BLL.MotivoCancelamentoBLL.listByTipo(tipoCancelamento.toInt()));
            cbMotivoCancelamento.ItemsSource = listMotivos;
            cbMotivoCancelamento.RefreshData();
            tipoMotivo = tipoCancelamento;
            bypassMotivo = alterarcomposicao;
            if (bypassMotivo)
                layMotivo.Visibility = Visibility.Collapsed;

            // MaxValue bounds the entry, and validCampo checks against it again outside
            // cancelaByCodigo.
            txtLinha.MaxValue = maxLinhas;
            if (!cancelaByCodigo)
                Linha = -1;
            else
            {
                // In cancelaByCodigo mode maxLinhas carries the chosen line itself. For example, a
                // caller passing 3 gets Linha 3 and is never asked for a line.
                Linha = maxLinhas;
                liLinha.Visibility = Visibility.Collapsed;
            }
                

            // The question label changes only in line-entry mode.
            if (selecionarProd && !cancelaByCodigo)
            {
                liLinha.Label = "Qual linha deseja selecionar?";
            }
        }

        #region Eventos
        private void btnOK_Click(object sender, RoutedEventArgs e) => click_OK();

        private void click_OK()
        {
            try
            {
                // When the line field has a validation error, OK does nothing and shows no
                // message.
                if (!txtLinha.HasValidationError)
                {
                    validCampo();
                    // In line-entry mode, an empty line field gives Linha -1 and leaves Obs and
                    // the reason unassigned, yet the dialog still closes with true.
                    if (txtLinha.DisplayText.isEmpty() && !cancelaByCodigo)
                        Linha = -1;
                    else
                    {
                        if (!cancelaByCodigo)
                            Linha = txtLinha.getIntValue();

                        Obs = txtObs.DisplayText;
                        // Only the Ide of the existing MotivoCancelamento object is overwritten. A
                        // blank combo sets it to the empty Guid.
                        if (cbMotivoCancelamento.DisplayText.isNotEmpty())
                            MotivoCancelamento.Ide = (cbMotivoCancelamento.SelectedItemValue as MotivoCancelamento).Ide;
                        else
                            MotivoCancelamento.Ide = new Guid();
                    }
                    DialogResult = true;
                    Close();
                }
            }
            catch (ExceptionFP ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void validCampo()
        {
            // The line checks apply only outside cancelaByCodigo. For example, with maxLinhas 5,
            // entering 0 fails the first check and 7 fails the second.
            if (txtLinha.getIntValue().isLessThanEqualToZero() && !cancelaByCodigo)
            {
                txtLinha.focusAndSelectAll();
                throw new ExceptionFP("Digite um número de linha válido.");
            }

            if (txtLinha.getIntValue() > txtLinha.MaxValue && !cancelaByCodigo)
            {
                txtLinha.focusAndSelectAll();
                throw new ExceptionFP("Número superior a quantidade de linhas");
            }

            if (txtLinha.getIntValue() < txtLinha.MinValue && !cancelaByCodigo)
            {
                txtLinha.focusAndSelectAll();
                throw new ExceptionFP("Número inferior ao mínimo");
            }


            // GERAL skips all reason checks. For item or movement cancellation, or item or
            // movement discount, an empty combo fails only when the matching Tela permission check
            // for selFuncionario makes the reason mandatory, and the message names cancellation or
            // discount.
            if (tipoMotivo != TIPO_CANCELAMENTO.GERAL)
                if ((cbMotivoCancelamento.DisplayText.isEmpty() && ((tipoMotivo.Equals(TIPO_CANCELAMENTO.CANCELAMENTO_ITEM) && valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoItem, BLL.Tipo.CANCELAMENTO, selFuncionario))
                    || (tipoMotivo.Equals(TIPO_CANCELAMENTO.CANCELAMENTO_MOVIMENTO) && valPermissaoObrigatoriedadeBool(Tela.MotivoCancelamentoMovimento, BLL.Tipo.CANCELAMENTO, selFuncionario)))))
                {
                    cbMotivoCancelamento.focusAndSelectAll();
                    throw new ExceptionFP("É obrigatório selecionar o motivo do cancelamento.");
                }
                else if (cbMotivoCancelamento.DisplayText.isEmpty() && ((tipoMotivo.Equals(TIPO_CANCELAMENTO.DESCONTO_ITEM) && valPermissaoObrigatoriedadeBool(Tela.MotivoDescontoItem, BLL.Tipo.CANCELAMENTO, selFuncionario))
                    || (tipoMotivo.Equals(TIPO_CANCELAMENTO.DESCONTO_MOVIMENTO) && valPermissaoObrigatoriedadeBool(Tela.MotivoDescontoMovimento, BLL.Tipo.CANCELAMENTO, selFuncionario))))
                {
                    cbMotivoCancelamento.focusAndSelectAll();
                    throw new ExceptionFP("É obrigatório selecionar o motivo do desconto.");
                }
            

            // A note is required only for non-superusers, only when ObsCancelamento is mandatory
            // for them, and never when bypassMotivo is set.
            if (!selFuncionario.Permissao_Grupo.Superusuario && valPermissaoObrigatoriedadeBool(Tela.ObsCancelamento, BLL.Tipo.CANCELAMENTO, selFuncionario) && (!bypassMotivo && txtObs.DisplayText.isEmpty()))
            {
                txtObs.focusAndSelectAll();
                throw new ExceptionFP("O campo de observação é obrigatório.");
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void Grid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
            {
                e.Handled = true;
                // Unlike Cancel, Escape only hides the window and does not set DialogResult.
                Hide();
            }
        }
        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Looks up the template's PART_CloseButton and collapses it, removing the title-bar
            // close button.
            DXButton closeButton = DevExpress.Xpf.Core.Native.LayoutHelper.FindElement(sender as FrameworkElement,
                   (FrameworkElement frameworkElement) => frameworkElement != null && frameworkElement.Name == "PART_CloseButton") as DXButton;
            if (closeButton != null)
            {
                closeButton.Visibility = Visibility.Collapsed;
            }

            // Focus starts in the line field.
            txtLinha.Focus();
        }
        #endregion Eventos

        /// <summary>
        /// Empty; it exists so callers can dispose the window through a using block.
        /// </summary>
        public void Dispose() { }
    }
}
