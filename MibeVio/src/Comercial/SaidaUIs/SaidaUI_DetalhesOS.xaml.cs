/*
 * Shows the service-order details of one Movimento in a ribbon window. Construction loads every OS
 * type and situation into the two combos, then copies the movement's Movimento_OS values and its
 * client's data into the form fields. The combo lists are kept in fields so that fillForm can
 * select the entries that match the order by Ide.
 */
using BLL;
using DevExpress.Xpf.Ribbon;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Util.Extensions;
using System.Windows;
using Util;
using DevExpress.Xpf.Grid;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary>
    /// Interação lógica para SaidaUI_DetalhesOS.xaml
    /// </summary>
    public partial class SaidaUI_DetalhesOS : DXRibbonWindow, IDisposable
    {
        Movimento selObject = null;
        /// <summary>
        /// These lists are the same instances bound as the combos' ItemsSource, so an item found in
        /// them is one the combo can select.
        /// </summary>
        List<OS_Tipo> tiposOS;
        List<OS_Situacao> situacaoOS;

        public SaidaUI_DetalhesOS(Movimento selObject)
        {
            this.selObject = selObject;
            initializeWindow();
        }


        private void initializeWindow()
        {
            InitializeComponent();
            // Must run before fillForm, which searches tiposOS and situacaoOS; without it those
            // lists would still be null.
            fillCombos();
            fillForm();
        }

        private void fillForm()
        {
            // An empty Ide means the movement has no service order, and every field is left blank.
            if (!selObject.Movimento_OS.Ide.Equals(Guid.Empty))
            {
                // OS
                txtCodigoOS.EditValue = selObject.Movimento_OS.Codigo_OS;
                // Matching is by Ide rather than by reference; when no entry matches, Find returns
                // null and the combo shows no selection.
                cbxTipoOS.SelectedItem = tiposOS.Find(i => i.Ide.Equals(selObject.Movimento_OS.OS_Tipo.Ide));
                cbxSituacaoOS.SelectedItem = situacaoOS.Find(i => i.Ide.Equals(selObject.Movimento_OS.OS_Situacao.Ide));
                // The priority is matched against the combo's entries through its string form.
                cbxPrioridade.selectIndexFromStringValue(selObject.Movimento_OS.Prioridade.ToString());
                txtResponsavel.EditValue = selObject.Movimento_OS.Responsavel;
                txtPrevisao.EditValue = selObject.Movimento_OS.Data_Prevista_Conclusao.toDateTimeOrNull();
                txtConclusao.EditValue = selObject.Movimento_OS.Data_Conclusao.toDateTimeOrNull();

                // Cliente
                fillCliente();

                // Equipamento (Geral)
                fillEqpto();

                // Problema
                txtProblemaRelatado.EditValue = selObject.Movimento_OS.Problema_Relatado;
                txtProblemaEncontrado.EditValue = selObject.Movimento_OS.Problema_Encontrado;
            }
        }

        private void fillCliente()
        {
            // Client fields are filled only when the movement has a client with a non-empty Ide;
            // otherwise they stay empty while the rest of the order is shown.
            if (!selObject.Cli_For.Ide.Equals(Guid.Empty))
            {
                Cli_For clienteOS = selObject.Cli_For;
                txtCodCliente.Text = clienteOS.Codigo.ToString();
                txtNomeCliente.Text = clienteOS.Nome;
                txtEmailCliente.Text = clienteOS.Email;
                txtEndCliente.Text = clienteOS.getEndereco_Completo;
                txtTel1Cliente.Text = clienteOS.Fone1;
                txtTel2Cliente.Text = clienteOS.Fone2;
                txtObsCliente.Text = clienteOS.Obs;
            }
        }

        private void fillEqpto()
        {
            txtIdentEqpto.Text= selObject.Movimento_OS.Campo1;
            txtEqpto.Text = selObject.Movimento_OS.Campo2;
            txtDescricaoEqpto.Text = selObject.Movimento_OS.Descricao_Equip;
        }

        private void fillCombos()
        {
            fillComboTipoOS();
            fillComboSituacaoOS();
            cbxPrioridade.fillFrom_PRIORIDADE( false);
        }

        private void fillComboTipoOS()
        {
            // String.Empty is passed to the list call, and ToList keeps a copy for the Ide
            // lookups.
            tiposOS = OS_TipoBLL.list(String.Empty).ToList();
            cbxTipoOS.ItemsSource = tiposOS;
        }

        private void fillComboSituacaoOS()
        {
            situacaoOS = OS_SituacaoBLL.list(String.Empty).ToList();
            cbxSituacaoOS.ItemsSource = situacaoOS;
        }

        public void Dispose()
        {

        }

        private void btnSalvar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
