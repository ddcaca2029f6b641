/*
 * A window that edits a movement's entry-invoice fields and sends recipient manifest events for
 * its access key. The constructor copies the movement's fields into the editors and then loads the
 * events already recorded for the key into the grid. Confirm only writes the editor values back
 * into the movement and closes with DialogResult true; nothing in this window saves them. Each
 * manifest button requires the movement to be efetivado, sends one event type for the key shown,
 * and reloads the grid.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Util.Extensions;

namespace MibeVio.Estoque.EntradaUIs
{
    /// <summary>
    /// Interação lógica para EntradaUI_NF.xam
    /// </summary>
    public partial class EntradaUI_NF : ThemedWindow, IDisposable
    {
        public void Dispose()
        {
        }

        /// <summary>
        /// The movement whose fields are shown; fillNF writes the edited values back into it.
        /// </summary>
        private Movimento selObj;

        /// <summary>
        /// The list bound to the manifest grid, replaced on every fillManifestos call.
        /// </summary>
        private List<Movimento_NFe_Evento> lo = new List<Movimento_NFe_Evento>();

        public EntradaUI_NF(Movimento o)
        {
            InitializeComponent();

            this.selObj = o;
            fillCamposNF();
        }

        private void fillCamposNF()
        {
            // Model 55 selects index 0; any other model, including 0, selects index 1.
            if (selObj.Nota_Entrada_Modelo == 55)
                cbTipoNF.SelectedIndex = 0;
            else
                cbTipoNF.SelectedIndex = 1;

            txtSerie.Text = selObj.Nota_Entrada_Serie.ToString();
            txtNota.Text = selObj.Nota_Entrada.ToString();

            // A default date is shown as an empty field rather than as that default value.
            if (selObj.Nota_Entrada_Emissao.isDefaultDate())
                txtData_Original.Text = string.Empty;
            else
                txtData_Original.EditValue = selObj.Nota_Entrada_Emissao;

            if (selObj.NotaEntradaRecebimento.isDefaultDate())
                txtNotaEntradaRecebimento.Text = string.Empty;
            else
                txtNotaEntradaRecebimento.EditValue = selObj.NotaEntradaRecebimento;

            // The key must be set before fillManifestos, which reads it from DisplayText.
            txtChave.Text = selObj.Nota_Entrada_Chave_Acesso;

            fillManifestos();

            // Once efetivado, the invoice fields can no longer be confirmed, but the manifest
            // buttons stay usable and in fact require this state.
            if (selObj.Efetivado)
                btnConfirmar.IsEnabled = false;
        }

        private void fillManifestos()
        {
            // 44 characters is the length of an NF-e access key; any other length, empty included,
            // skips the query and shows an empty grid.
            if (txtChave.DisplayText.Length == 44)
                lo = Movimento_NFe_EventoBLL.listByChave(txtChave.DisplayText);
            else
                lo = new List<Movimento_NFe_Evento>();

            gridManifesto.DataContext = lo;
            // Redraws the grid after its data source is swapped.
            gridManifesto.RefreshData();
        }

        /// <summary>
        /// int.Parse throws on an empty series or number field before anything is copied, and the
        /// confirm handler shows the message, so confirming with those fields blank fails.
        /// </summary>
        private void fillNF()
        {
            int serie = int.Parse(txtSerie.Text);
            int nota = int.Parse(txtNota.Text);
            selObj.Nota_Entrada_Modelo = cbTipoNF.getIntValue();
            selObj.Nota_Entrada_Serie = serie;
            selObj.Nota_Entrada = nota;
            selObj.Nota_Entrada_Emissao = txtData_Original.getDateTimeValue();
            selObj.Nota_Entrada_Chave_Acesso = txtChave.Text;
            selObj.NotaEntradaRecebimento = txtNotaEntradaRecebimento.getDateTimeValue();
        }

        #region   Campos da nota

        /// <summary>
        /// On an exception the handler returns before DialogResult is set, so the window stays open
        /// with the message shown.
        /// </summary>
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                fillNF();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
                return;
            }
            DialogResult = true;
            Close();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        #endregion

        #region   Manifestos

        /// <summary>
        /// Runs first in each manifest handler; when it throws, nothing is sent.
        /// </summary>
        private void validManifestos()
        {
            if (!selObj.Efetivado)
                throw new Util.Exceptions.ExceptionFP("O movimento deve estar efetivado para fazer o manifesto.");
        }

        private void btnCienciaOperacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validManifestos();
                // The four manifest handlers differ only in the event type and description; they
                // pass the logged-in branch, the displayed key and the same remaining arguments.
                // The grid is reloaded only after the send returns without an exception.
                ManifestoDestinatarioBLL.sendManifestoDestinatario(Login.get.Filial, txtChave.DisplayText,
                    Movimento_NFe_Evento.TIPO_EVENTO.Ciência_Operacao, Movimento_NFe_Evento.NOME_EVENTO.Ciencia_Operacao.toStringDescription(), @"91", null, false);
                fillManifestos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        private void btnConfirmarOperacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validManifestos();
                ManifestoDestinatarioBLL.sendManifestoDestinatario(Login.get.Filial, txtChave.DisplayText,
                    Movimento_NFe_Evento.TIPO_EVENTO.Confirmação, Movimento_NFe_Evento.NOME_EVENTO.Confirmacao.toStringDescription(), @"91", null, false);
                fillManifestos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        private void btnDesconhecimentoOperacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validManifestos();
                ManifestoDestinatarioBLL.sendManifestoDestinatario(Login.get.Filial, txtChave.DisplayText,
                    Movimento_NFe_Evento.TIPO_EVENTO.Desconhecimento, Movimento_NFe_Evento.NOME_EVENTO.Desconhecimento.toStringDescription(), @"91", null, false);
                fillManifestos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        private void btnNaoRealizadaOperacao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                validManifestos();
                ManifestoDestinatarioBLL.sendManifestoDestinatario(Login.get.Filial, txtChave.DisplayText,
                    Movimento_NFe_Evento.TIPO_EVENTO.Operação_não_Realizada, Movimento_NFe_Evento.NOME_EVENTO.Operacao_não_Realizada.toStringDescription(), @"91", null, false);
                fillManifestos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }

        #endregion
    }
}
