/*
 * Edits the stored settings of the stock-entry screen. The constructor checks the user's
 * permission to configure screens, logs the access, loads the price tables into the cost-table
 * combo and fills every control from the saved Entrada_Config. The chart-of-accounts and operation
 * fields each pair a text box and name label with a selected object (selPlano_Conta, selOperacao).
 * A search dialog (Down key or button) or a lookup when the box loses focus replaces that object,
 * and the matching fill method redraws the code and name. Confirm builds a new Entrada_Config from
 * the controls, checks edit permission on the entry screen, saves and logs it, then closes; any
 * exception there goes to the status bar.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Estoque.EntradaUIs
{
    public partial class EntradaUI_Config : DevExpress.Xpf.Core.ThemedWindow
    {
        public EntradaUI_Config()
        {
            this.InitializeComponent();

            CommonBLL.valPermissao(Tela.Configurar_Telas, Tipo.Consultar);
            LogBLL.save(Tipo.Consultar, "Acessou a tela de configuração de tela de Entradas", Tela.Entrada);
            // The price tables must be loaded before fillForm, which looks the stored default cost
            // table up in this list.
            this.selTabelaPreco = TabelaPrecoBLL.listAll(true, false, true);
            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();
            this.fillForm();
        }

        private void fillForm()
        {
            Entrada_Config obj = Entrada_ConfigBLL.get();
            cbxCodigo.selectIndexFromStringValue(obj.Codigo_Padrao);
            // Matched by Ide against the loaded list; if the stored table is not in it, Find
            // returns null, the combo stays empty and validForm blocks saving until a table is
            // picked.
            cbxTabela.SelectedItem = selTabelaPreco.Find(x => x.Ide.Equals(obj.Tabela_Padrao_Custo));
            cbTipoNovoItem.selectIndexFromStringValue(obj.ComportNovoItem);
            this.chkDescontoCusto.IsChecked = obj.IgnorarDescontoCusto;
            this.chkDifalAntecipacaoIcmsCusto.IsChecked = obj.AdicionarDifalAntecipacaoIcmsCusto;
            this.chkAtualizarComposicaoCusto.IsChecked = obj.AtualizarComposicaoCusto;
            this.chkQtdeManual.IsChecked = obj.QtdeManual;
            this.chkUpdateNcm.IsChecked = obj.AtualizarNcm;
            this.chkHabilitarClienteComissionado1.IsChecked = obj.HabilitarClienteComissionado1;
            this.chkHabilitarClienteComissionado2.IsChecked = obj.HabilitarClienteComissionado2;
            this.chkDesabilitarGeracaoEtiquetaRelacionado.IsChecked = obj.DesabilitarGeracaoEtiquetaRelacionado;
            // Both lookups use the stored ids without a type filter, unlike the LostFocus lookups,
            // which restrict the type.
            this.selPlano_Conta = PlanoConta1BLL.get(obj.PlanoContaFrete);
            this.fillPlano();
            this.selOperacao = OperacaoBLL.get(obj.OperacaoPadrao);
            this.fillOperacao();
        }

        private void validForm()
        {
            // The cost table is the only field checked before saving.
            if ((TabelaPreco)cbxTabela.SelectedItem == null) throw new ExceptionFP("Selecione uma tabela padrão para gravar os custos");
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Validation runs before the permission check, so a missing table is reported
                // first.
                this.validForm();
                CommonBLL.valPermissao(Tela.Entrada, Tipo.Alterar);
                // A fresh object is filled from every control, so nothing from the previously
                // stored settings carries over.
                Entrada_Config c = new Entrada_Config();
                c.Codigo_Padrao = cbxCodigo.getStringValue();
                // Falls back to the Ide of an empty TabelaPreco if nothing is selected.
                c.Tabela_Padrao_Custo = ((TabelaPreco)cbxTabela.SelectedItem ?? new TabelaPreco()).Ide;
                c.ComportNovoItem = cbTipoNovoItem.getStringValue();
                // Casting a nullable IsChecked throws if a box is in the indeterminate (null)
                // state; the catch below shows that in the status bar.
                c.IgnorarDescontoCusto = (bool)chkDescontoCusto.IsChecked;
                c.AdicionarDifalAntecipacaoIcmsCusto = (bool)chkDifalAntecipacaoIcmsCusto.IsChecked;
                c.AtualizarComposicaoCusto = (bool)chkAtualizarComposicaoCusto.IsChecked;
                c.QtdeManual = (bool)chkQtdeManual.IsChecked;
                c.AtualizarNcm = (bool)chkUpdateNcm.IsChecked;
                c.HabilitarClienteComissionado1 = (bool)chkHabilitarClienteComissionado1.IsChecked;
                c.HabilitarClienteComissionado2 = (bool)chkHabilitarClienteComissionado2.IsChecked;
                c.DesabilitarGeracaoEtiquetaRelacionado = (bool)chkDesabilitarGeracaoEtiquetaRelacionado.IsChecked;
                // Both ids come from the text boxes, not from selPlano_Conta or selOperacao, so
                // the saved value is whatever code the box shows.
                c.PlanoContaFrete = txtPlano.getIntValue();
                c.OperacaoPadrao = txtOperacao.getIntValue();
                Entrada_ConfigBLL.save(c);
                LogBLL.save(Tipo.Gravar, "Gravou configurações da tela de Entrada", Tela.Entrada);
                MessageBox.Show("Para que as configurações sejam aplicadas fecha e abra a tela novamente");
                this.Close();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private List<TabelaPreco> selTabelaPreco = new List<TabelaPreco>();
        private PlanoConta1 selPlano_Conta = new PlanoConta1();


        private void fillPlano()
        {
            // Code and name are always redrawn together from the same object so the box and label
            // stay in step.
            this.txtPlano.Text = selPlano_Conta.Codigo.emptyIfZero();
            this.lblPlano__Nome.Label = this.selPlano_Conta.Nome;
        }

        private void callSearchPlano(string startFiltro)
        {
            // The dialog is limited to ENTRADA_SAIDA accounts and code filtering; its selObject
            // replaces the selection however the dialog was closed, and the using block disposes
            // it afterwards.
            using (Financeiro.PlanoConta1UISearch search = new Financeiro.PlanoConta1UISearch(startFiltro, PlanoConta3.TIPO.ENTRADA_SAIDA, Keys.TIPO.FILTRO_CODIGO))
            {
                search.ShowDialog();
                this.selPlano_Conta = search.selObject;
                this.fillPlano();
            }
        }

        private void txtPlano_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                this.callSearchPlano(this.txtPlano.getStringValue());
        }

        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {
            // Uses the same ENTRADA_SAIDA restriction as the search dialog, so a typed code of
            // another type is not accepted as is.
            this.selPlano_Conta = PlanoConta1BLL.getTipo(this.txtPlano.getIntValue(), PlanoConta3.TIPO.ENTRADA_SAIDA);
            this.fillPlano();
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchPlano(this.txtPlano.getStringValue());
        }

        private Operacao selOperacao = new Operacao();

        private void fillOperacao()
        {
            this.txtOperacao.EditValue = this.selOperacao.Codigo.emptyIfZero();
            this.lblOperacao__Nome.Label = this.selOperacao.Nome;
        }

        private void callSearchOperacao(string startFiltro)
        {
            // Only entry operations are offered, which matches the ENTRADA filter used by the
            // LostFocus lookup.
            using (MibeVio.Configuracoes.OperacaoUIs.OperacaoSearchUI search = new Configuracoes.OperacaoUIs.OperacaoSearchUI(startFiltro,
                 Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription(), "", false))
            {
                search.ShowDialog();
                this.selOperacao = search.selectedObject;
                this.fillOperacao();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchOperacao(this.txtOperacao.getStringValue());
        }

        private void txtOperacao_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key.Equals(System.Windows.Input.Key.Down))
                this.callSearchOperacao(this.txtOperacao.getStringValue());
        }

        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            // Re-resolves the typed code each time focus leaves, replacing selOperacao and
            // redrawing the code and name.
            this.selOperacao = OperacaoBLL.get(this.txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.ENTRADA);
            this.fillOperacao();
        }
    }
}
