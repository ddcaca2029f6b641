/*
 * Asks for a date range and an optional cashier operator, then prints a thermal ticket summarizing
 * products sold. The constructor checks the active user and the screen permission, logs the access
 * and preloads today's full day. Print and Enter both run confirmForm, which builds the filter,
 * queries sales and prints, closing the window only when there is data. Its exceptions come back
 * to those two handlers, which show them. The operator can be typed as a code and resolved on
 * leaving the field, or picked from a search dialog with the Down key or the search button.
 */
using BLL;
using BLL.Reports;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using MibeVio.Configuracoes.FuncionarioUIs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Util.Collections;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Comercial.RelatorioUIs.PdvGerencialUIs
{
    /// <summary>
    /// Interaction logic for ResumoProdutoVendidoRelatorioUI.xaml
    /// </summary>
    public partial class ResumoProdutoVendidoRelatorioUI : DevExpress.Xpf.Core.DXWindow
    {
        private DateTime dtInicial;
        private DateTime dtFinal;
        Funcionario selOperador = new Funcionario();
        private Entity.Keys.TIPO tipoKey;

        public ResumoProdutoVendidoRelatorioUI(Entity.Keys.TIPO tipoKey)
        {
            InitializeComponent();
            this.tipoKey = tipoKey;
            // These checks run in the constructor, so anything they throw reaches the code
            // creating the window before it is shown.
            App.valCurrentUserActive(tipoKey);
            CommonBLL.valPermissao(Tela.RelResumo_ProdutosVendidos, Tipo.PDV);
            LogBLL.save(Tipo.PDV, Tela.RelResumo_ProdutosVendidos.logAcessou(), Tela.RelResumo_ProdutosVendidos);
            setDefaultDates();
            txtSearch_DataIN.Focus();
        }

        private void setDefaultDates()
        {
            // Covers the whole current day; at 14:30, for example, the range is today 00:00:00 to
            // 23:59:59.
            this.dtInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            this.dtFinal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            this.txtSearch_DataIN.EditValue = this.dtInicial;
            this.txtSearch_DataFN.EditValue = this.dtFinal;
        }

        public bool mensagemPdv(string msg, MessageBoxImage img = MessageBoxImage.None)
        {
            var response = DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, msg, MessageBoxButton.OK, img, MessageBoxResult.None, MessageBoxOptions.None);
            return response == MessageBoxResult.OK;
        }

        private void confirmForm()
        {
            try
            {
                // The range is parsed from the editors' display text rather than dtInicial and
                // dtFinal, so the user's edits are what count.
                RelVendaProdutoParameter filtro = new RelVendaProdutoParameter(Login.get.Filial,
                 new DateRange(txtSearch_DataIN.DisplayText.toDateTime(), txtSearch_DataFN.DisplayText.toDateTime()))
                {
                    // Whatever the operator field last resolved to, a new blank Funcionario when
                    // nothing was chosen.
                    OperadorCaixa = selOperador,
                    Ordem = RelVendaParameter.ORDEM_REL_VENDA.ORDEM_DATAE_OPERADOR,
                    TipoData = TipoData.DATA,
                };

                filtro.isValid();
                List<RelVendas> list = RelVendasBLL.list(filtro);

                // An empty result raises ExceptionFP, shown as a warning, and the window stays
                // open to try another range.
                if (!list.Any())
                    throw new ExceptionFP("Não foram encontrados registros para o relatório.");

                TicketBLL.printTermica_ProdutosVendidos(filtro, list);
                this.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Escape))
                this.Close();
        }

        private void DXWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter prints from any control except the close button, where it is left to the
            // button itself.
            if (e.Key.Equals(Key.Return) && !btnFechar.IsFocused)
            {
                e.Handled = true;
                try
                {
                    this.confirmForm();
                }
                catch (ExceptionFP exceptionFp)
                {
                    this.mensagemPdv(exceptionFp.getExceptionMessage(), MessageBoxImage.Warning);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.getExceptionMessage());
                }
            }
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.confirmForm();
            }
            catch (ExceptionFP exceptionFp)
            {
                this.mensagemPdv(exceptionFp.getExceptionMessage(), MessageBoxImage.Warning);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.getExceptionMessage());
            }
        }

        #region TXT_OPERADOR

        private void fillOperador()
        {
            txtOperador.Text = selOperador.Codigo.ToString();
            lblOperador__Nome.Label = selOperador.Nome;
            // Code 0 is shown as an empty box rather than "0".
            if (selOperador.Codigo == 0)
                txtOperador.Text = string.Empty;
        }

        private void callSearchOperador(string start_filtro)
        {
            using (FuncionarioUI_Search search = new FuncionarioUI_Search(start_filtro, false, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
            {
                var result = search.ShowDialog();
                // selectedObject is taken whatever the dialog returned and replaces the previous
                // operator.
                selOperador = search.selectedObject;
                fillOperador();
            }
        }

        private void txtOperador_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchOperador(txtOperador.Text);
            }
        }

        private void txtOperador_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtOperador.Text))
            {
                int result;
                // Numeric text is looked up by code; non-numeric or empty text resets to a new
                // Funcionario, so "abc" clears the selection.
                if (int.TryParse(txtOperador.Text, out result))
                    selOperador = FuncionarioBLL.get(int.Parse(txtOperador.Text));
                else
                    selOperador = new Funcionario();
            }
            else
                selOperador = new Funcionario();

            fillOperador();
        }

        private void searchOperador_Click(object sender, RoutedEventArgs e)
        {
            callSearchOperador(txtOperador.Text);
        }

        #endregion
    }
}
