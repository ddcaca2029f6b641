/*
 * Collects one decimal amount on a numeric keypad and applies it in one of two ways, chosen by
 * TIPO. In VALOR_DELIVERY mode the field starts at the selected quick sale's freight, and
 * confirming sets that sale as delivery with the new value. In GERAR_CREDITO mode it starts at
 * zero, and confirming generates credit for the given client through the table view. Enter or F13
 * confirms; errors go to principal.setResult, and a confirmed value returns to the main layout.
 */
#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using Entity;
using Entity.Enumerators;
using Util.Exceptions;
using DevExpress.Xpf.Editors;
using Util;
using System.Windows.Threading;
using BLL;
using DAL;
using DevExpress.Xpf.Grid;
using System.Windows.Media.Animation;
using System.Net.NetworkInformation;
using Entity.Configs;
using DevExpress.Xpf.Ribbon;
using Util.Extensions;
using Theme = Entity.Enumerators.Theme;

namespace Gourmet.InputView
{
    /// <summary>
    /// Interaction logic for InformaValorUI.xaml
    /// </summary>
    public partial class InformaValorUI : UserControl
    {
        private Principal principal;
        Cli_For selCliente;

        // DEFAULT:
        private bool buttonResized = false;

        public enum TIPO
        {
            GERAR_CREDITO,
            VALOR_DELIVERY
        }

        TIPO tipo;
       
        public InformaValorUI(Principal principal, string title, string description, TIPO tipo, Cli_For cliente = null)
        {
            InitializeComponent();

            // Default
            this.principal = principal;
            this.tipo = tipo;
            // A null client is replaced by an empty Cli_For, so gerarCreditoCliente never receives
            // null from this control.
            this.selCliente = cliente == null ? new Cli_For() : cliente;
            changeTheme(Theme.Padrao);

            // Load        
            this.lblText.Text = title;
            this.lblTitulo.Content = description;

            principal.configInputView(this);

            // Teclado Numérico:
            kbNumpad.criaTecladoNumerico(true, false);
            // Delivery mode starts from the freight already on the sale, so confirming without
            // typing keeps that value; credit mode starts at 0.00.
            if(tipo.Equals(TIPO.VALOR_DELIVERY))
                this.txtValor.EditValue = this.principal.vendaRapidaView.selObject.Valor_Frete;
            else
                this.txtValor.EditValue = 0.00m;

            focusOnTextField();
        }

        private void focusOnTextField()
        {
            // Background priority queues the focus call behind pending higher-priority dispatcher
            // work, such as layout, so the text box is ready when it takes focus.
            this.Dispatcher.Invoke(
                 DispatcherPriority.Background,
                 new Action(() =>
                 {
                     this.txtValor.Focus();
                 }
            ));
        }

        private void changeTheme(Theme theme)
        {
            ResourceDictionary dicTema = new ResourceDictionary();

            string temaDefualtStr = @"pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            dicTema.Source = new Uri(temaDefualtStr, UriKind.RelativeOrAbsolute);

            string temaStr = @"pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            ResourceDictionary dic = new ResourceDictionary() { Source = new Uri(temaStr, UriKind.RelativeOrAbsolute) };

            // Clearing first stops dictionaries from piling up on repeated calls; the theme
            // dictionary is added after the default one, so its keys override shared ones.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(dicTema);
            this.Resources.MergedDictionaries.Add(dic);

            principal.changeTheme(theme);
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            principal.showLayoutTelas();
        }

        public void confirmForm()
        {
            // The negative-value check throws before either branch runs, so a rejected value
            // changes neither the sale nor the client; the exception reaches the caller, and
            // UserControl_KeyUp reports it.
            principal.clearResult();

            decimal valor = txtValor.getDecimalValue();
            Movimento_MesaBLL.validValorNegativoInformarDelivery(valor);

            if (tipo.Equals(TIPO.VALOR_DELIVERY))
                principal.vendaRapidaView.setMovimentoAsDelivery(valor);
            else
                principal.mesaView.gerarCreditoCliente(valor, selCliente);

            principal.showLayoutTelas();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The flag goes to App.resizeSimpleButtons and the result is stored back, so its state
            // carries over to later Loaded events.
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }

        private void UserControl_KeyUp(object sender, KeyEventArgs e)
        {
            principal.clearResult();
            try
            {
                if (e.Key.Equals(Key.F13) || e.Key.Equals(Key.Return))
                    confirmForm();
            }
            catch (Exception ex)
            {
                principal.setResult(ex);
            }
        }

        private void callAddClientePorCPF()
        {
            new CadastrarClienteUI(principal, this, CadastrarClienteUI.FINALIDADE.SOMENTE_CADASTRO, this.txtValor.DisplayText.filterChar(), CadastrarClienteUI.USAR_COMO.NOME, "", true);
        }
    }
}

#pragma warning restore 1591
