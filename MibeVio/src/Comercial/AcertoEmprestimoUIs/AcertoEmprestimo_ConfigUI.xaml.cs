/*
 * Edits which sale/purchase operation and which return operation a loan settlement uses, for the
 * exit flow (the default) or the entry flow chosen by the constructor's type. Construction loads
 * the stored config and resolves the two codes for that flow into selOpVendaCompra and
 * selOpDevolucao. It then switches the search filters for the entry flow. Each field can be filled
 * from a search dialog (button or Down key) or by typing a code and leaving the field. Saving
 * writes both codes back to the matching pair of config properties, persists them and closes with
 * DialogResult true.
 */
using DevExpress.Xpf.Editors; 
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;
using Util.Exceptions;

namespace MibeVio.Comercial.AcertoEmprestimoUIs
{ 
    public partial class AcertoEmprestimo_ConfigUI :DevExpress.Xpf.Core.ThemedWindow, IDisposable
    {
        public void Dispose() { }
        /// <summary>
        /// These are static, so every instance of the window shares them; fillForm overwrites both
        /// on each construction.
        /// </summary>
        private static Entity.Operacao selOpVendaCompra = new Entity.Operacao(), selOpDevolucao = new Entity.Operacao();
        private static Entity.Operacao.TIPO selTipoOperacao = Entity.Operacao.TIPO.INDEFINIDO;
        public Entity.Configs.AcertoEmprestimoConfig config = new Entity.Configs.AcertoEmprestimoConfig();

        /// <summary>
        /// The defaults describe the exit flow, and setupBuscaOperacoes replaces all three for
        /// entry loans.
        /// </summary>
        private Entity.Operacao.ENTRADA_SAIDA searchEntradaSaida = Entity.Operacao.ENTRADA_SAIDA.SAIDA;
        private Entity.Operacao.TIPO searchTipoOperacao = Entity.Operacao.TIPO.INDEFINIDO;
        private Entity.Operacao.TIPO searchTipoOperacaoDevolucao = Entity.Operacao.TIPO.ENTRADA_DEVOLUCAO;

        public AcertoEmprestimo_ConfigUI(Entity.Operacao.TIPO tipoOperacao)
        {
            // This must be set before initializeWindow, because both fillForm and
            // setupBuscaOperacoes branch on it.
            selTipoOperacao = tipoOperacao;
            initializeWindow();
        }

        private void initializeWindow()
        {
            InitializeComponent();
            // The stored config replaces the field's initial instance before fillForm reads its
            // codes.
            config = BLL.Configs.AcertoEmprestimoConfigBLL.get();
            fillForm();
            setupBuscaOperacoes();
        }

        private void fillForm()
        {
            // Only ENTRADA_EMPRESTIMO selects the entry pair; any other type, INDEFINIDO included,
            // uses the exit pair.
            if (selTipoOperacao.Equals(Entity.Operacao.TIPO.ENTRADA_EMPRESTIMO))
            {
                selOpVendaCompra = BLL.OperacaoBLL.get(config.OperacaoEntradaCompra);
                selOpDevolucao = BLL.OperacaoBLL.get(config.OperacaoEntradaDevolucao);
            }
            else
            {
                selOpVendaCompra = BLL.OperacaoBLL.get(config.OperacaoSaidaVenda);
                selOpDevolucao = BLL.OperacaoBLL.get(config.OperacaoSaidaDevolucao);
            }
            fillOperacaoVendaCompra();
            fillOperacaoDevolucao();
        }

        private void DXWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 saves, and Escape closes without saving.
            if (e.Key == Key.F2) callSalvar();
            else if (e.Key == Key.Escape) callFechar();
        }

        /// <summary>
        /// This runs after fillForm, so it affects only later searches and typed lookups, not the
        /// initial load.
        /// </summary>
        private void setupBuscaOperacoes()
        {
            if (selTipoOperacao.Equals(Entity.Operacao.TIPO.ENTRADA_EMPRESTIMO))
            {
                searchEntradaSaida = Entity.Operacao.ENTRADA_SAIDA.ENTRADA;
                searchTipoOperacao = Entity.Operacao.TIPO.ENTRADA_COMPRA;
                searchTipoOperacaoDevolucao = Entity.Operacao.TIPO.SAIDA_DEVOLUCAO;
                Title = "Configuração empréstimo - Entrada";
                lblOpVendaCompra.Label = "Compra";
            }
        }

        #region Operação Venda/Compra
        private void fillOperacaoVendaCompra()
        {
            txtOperacao.EditValue = selOpVendaCompra.Codigo.ToString();
            lblOperacao__Nome.Label = selOpVendaCompra.Nome;
            // A zero code means no operation is chosen, so the field is cleared instead of showing
            // "0".
            if (selOpVendaCompra.Codigo.isZero()) txtOperacao.EditValue = string.Empty;
        }

        private void callSearchOperacaoVendaCompra(string start_filtro)
        {
            // The search is limited to the current direction and type, which are passed as their
            // description strings.
            using (var f = new MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, searchEntradaSaida.toStringDescription(), searchTipoOperacao.toStringDescription(), false))
            {
                bool? showDialog = f.ShowDialog();
                selOpVendaCompra = f.selectedObject;
                fillOperacaoVendaCompra();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e) { callSearchOperacaoVendaCompra(txtOperacao.DisplayText); }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down) callSearchOperacaoVendaCompra(txtOperacao.DisplayText);
        }

        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // A typed code is resolved only within the current direction and type, and an
                // empty field resets to a blank Operacao. ExceptionFP messages go to the status
                // bar, and any other error goes to a message box.
                if (txtOperacao.DisplayText.isNotEmpty()) selOpVendaCompra = BLL.OperacaoBLL.getByTipo(txtOperacao.getIntValue(), searchEntradaSaida, searchTipoOperacao);
                else selOpVendaCompra = new Entity.Operacao();
                fillOperacaoVendaCompra();
            }
            catch (ExceptionFP f)
            {
                bStatus.Content = f.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        #endregion

        #region Operação Devolução
        private void fillOperacaoDevolucao()
        {
            txtOperacaoDevolucao.EditValue = selOpDevolucao.Codigo.ToString();
            lblOpDevolucao__Nome.Label = selOpDevolucao.Nome;
            if (selOpDevolucao.Codigo.isZero()) txtOperacaoDevolucao.EditValue = string.Empty;
        }

        private void callSearchOperacaoDevolucao(string start_filtro)
        {
            // Returns are searched in the opposite direction to the flow. For example, the default
            // SAIDA flow searches ENTRADA operations of type ENTRADA_DEVOLUCAO, and the entry flow
            // searches SAIDA operations of type SAIDA_DEVOLUCAO.
            var ENTRADA_SAIDA = searchEntradaSaida.Equals(Entity.Operacao.ENTRADA_SAIDA.ENTRADA) ? Entity.Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription() : Entity.Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription();
            using (var f = new MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI(start_filtro, ENTRADA_SAIDA, searchTipoOperacaoDevolucao.toStringDescription(), false))
            {
                bool? showDialog = f.ShowDialog();
                selOpDevolucao = f.selectedObject;
                fillOperacaoDevolucao();
            }
        }

        private void searchOperacaoDevolucao_Click(object sender, RoutedEventArgs e)
        {
            callSearchOperacaoDevolucao(txtOperacaoDevolucao.DisplayText);
        }

        private void txtOperacaoDevolucao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down) callSearchOperacaoDevolucao(txtOperacaoDevolucao.DisplayText);
        }

        private void txtOperacaoDevolucao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is the same inversion as in the search, kept as an enum because getByTipo
                // takes the enum.
                var ENTRADA_SAIDA = searchEntradaSaida.Equals(Entity.Operacao.ENTRADA_SAIDA.ENTRADA) ? Entity.Operacao.ENTRADA_SAIDA.SAIDA : Entity.Operacao.ENTRADA_SAIDA.ENTRADA;
                if (txtOperacaoDevolucao.DisplayText.isNotEmpty()) selOpDevolucao = BLL.OperacaoBLL.getByTipo(txtOperacaoDevolucao.getIntValue(), ENTRADA_SAIDA, searchTipoOperacaoDevolucao);
                else selOpDevolucao = new Entity.Operacao();
                fillOperacaoDevolucao();
            }
            catch (ExceptionFP f)
            {
                bStatus.Content = f.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        #endregion

        private void btnSalvar_Click(object sender, RoutedEventArgs e) { callSalvar(); }

        private void callSalvar()
        {
            try
            {
                // The branch matches fillForm, so each code goes back to the property it was read
                // from.
                if (selTipoOperacao.Equals(Entity.Operacao.TIPO.ENTRADA_EMPRESTIMO))
                {
                    config.OperacaoEntradaCompra = selOpVendaCompra.Codigo;
                    config.OperacaoEntradaDevolucao = selOpDevolucao.Codigo;
                }
                else
                {
                    config.OperacaoSaidaVenda = selOpVendaCompra.Codigo;
                    config.OperacaoSaidaDevolucao = selOpDevolucao.Codigo;
                }

                // DialogResult becomes true only after the save succeeds; a failure leaves the
                // window open with the message in the status bar.
                BLL.Configs.AcertoEmprestimoConfigBLL.save(config);
                DialogResult = true;
                Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e) { callFechar(); }

        private void callFechar()
        {
            // A false result tells the caller that nothing was saved.
            DialogResult = false;
            this.Close();
        }

    }
}
