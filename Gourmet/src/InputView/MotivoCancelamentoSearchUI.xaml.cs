using BLL;
using DevExpress.Xpf.Data;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util.Extensions;
using Entity.Enumerators;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;

namespace Gourmet.InputView
{
    /// <summary>
    /// Interaction logic for MotivoCancelamentoSearchUI.xaml
    /// </summary>
    public partial class MotivoCancelamentoSearchUI : UserControl
    {
        /// <summary>
        /// These are static, so the last chosen reason and type outlive this screen and are shared
        /// by every instance; FetchRows, being static, reads tipoMotivo from here.
        /// </summary>
        private static MotivoCancelamento selMotivo = new MotivoCancelamento();
        private static int tipoMotivo = MotivoCancelamento.TIPO_CANCELAMENTO.Outros.toInt();

        private Principal principal;
        private Movimento selMov;
        private Movimento_Produto selMovProd;
        private bool buttonResized = false;

        public MotivoCancelamentoSearchUI(Principal principal, int tipo, Movimento movimento = null)
        {
            InitializeComponent();

            this.principal = principal;
            selMov = principal.vendaRapidaView.selObject;

            //Verifica se o movimento não é uma devolução, caso não for ele substitui pelo movimento parametrizado
            //que sempre será uma devolução
            if (selMov.Ide.isEmpty()) selMov = movimento;

            selMovProd = principal.vendaRapidaView.selMov_Prod;

            // This must be set before updateGrid, because the static FetchRows filters the reasons
            // by it.
            tipoMotivo = tipo;
            updateGrid();
            changeTheme(Theme.LightGray);

            configInputViewMotivoCancelamentoSearch();
            selecionarTitulo(tipo);
        }

        public void configInputViewMotivoCancelamentoSearch()
        {
            // minimiza grpUserControl
            principal.grpUserControl.Visibility = Visibility.Collapsed;

            // maximiza layInput , que a area onde é executado o principal.grpUserControl
            principal.layInput.Visibility = Visibility.Visible;

            // Only one input screen is shown at a time: whatever was in the input area is replaced
            // by this one.
            principal.layInput.Children.Clear();
            principal.layInput.Children.Add(this);
        }

        private void changeTheme(Theme theme)
        {
            // Carrega o resource padrao do pdv
            string uriPDVStr = "pack://application:,,,/Gourmet;component/Resources/styles/PDV_Default.xaml";
            ResourceDictionary pdvDefaultResource = new ResourceDictionary();
            pdvDefaultResource.Source = new Uri(uriPDVStr, UriKind.RelativeOrAbsolute);

            // Carrega o resourse da temas
            string uriThemeStr = "pack://application:,,,/Gourmet;component/Resources/styles/" + Common.getThemeFileName(theme);
            ResourceDictionary themeResource = new ResourceDictionary() { Source = new Uri(uriThemeStr, UriKind.RelativeOrAbsolute) };

            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(pdvDefaultResource);
            this.Resources.MergedDictionaries.Add(themeResource);

            // O tema deve mudar da principal sempre, ja que as telas auxiliares são apagadas ao trocar o tema
            principal.changeTheme(theme);
        }

        private void closeAndSetTheme()
        {
            changeTheme(Theme.Default);
            principal.showLayoutTelasAfterCancelamento();
        }

        /// <summary>
        /// Atualiza o dataGrid id que está exibido o modelo
        /// </summary>
        public void updateGrid()
        {
            try
            {
                InfiniteSource source = new InfiniteSource() { ElementType = typeof(MotivoCancelamento) };
                // The source is disposed when the control unloads, so that it stops fetching rows
                // for a grid that no longer exists.
                Unloaded += delegate
                {
                    source.Dispose();
                };
                source.FetchRows += (o, e) =>
                {
                    var fetchRowsResult = FetchRows(e);
                    e.Result = fetchRowsResult.Rows;
                    e.HasMoreRows = fetchRowsResult.HasMoreRows;
                };
                gridControl.ItemsSource = source;
            }
            catch (Exception ex)
            {
                this.principal.bResult.Content = ex.getExceptionMessage();
            }
        }

        static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var result = MotivoCancelamentoBLL.list(string.Empty, e.getOrderBy(), e.Skip
                , Login.get.User.Linhas, tipoMotivo);

            object[] rows = result.ToArray();
            // More rows are assumed only when a page comes back full; with a 50-row page, 50
            // results ask for another page and 49 stop the fetching.
            return new FetchRowsResult(rows, result.Count.Equals(Login.get.User.Linhas), null);
        }

        private void callConfirmar()
        {
            try
            {
                //Valida se existe um item configurado em um estado correto para pegar o ID do objeto selecionado
                gridControl.validSelectedRow();

                // The grid row supplies only the Ide; the full reason is loaded again from the
                // database.
                selMotivo = MotivoCancelamentoBLL.get(gridControl.getGuidValueFromSelectedItem("Ide"));

                if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.Movimento.toInt()))
                {
                    selMov.setMotivoCancelamentoMovimento(selMotivo);

                    MotivoCancelamentoBLL.updateMotivoMovimento(selMov, tipoMotivo.toInt());

                    // The reason is written to the sale before the sale is undone, so the undo
                    // step can see which reason was chosen.
                    MovimentoBLL.desefetivarSaidaTransaction(selMov, Tela.Desefetivar_Saida, true);

                    principal.setIconsFooter(selMov);
                    principal.bResult.Content = "Movimento desefetivado com sucesso.";
                }
                else if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.Item.toInt()))
                {
                    //Atualizando o motivo no item para recuperar os dados para impressão no setPedidoPrinter.
                    //Se o ID do motivo for nulo, o método que está lidando com os itens do movimento, atribui o motivo do movimento para o item.
                    selMovProd.MotivoCancelamento__Ide = selMotivo.Ide;

                    //Atualiza a tabela MotivoCancelamento com a informação do registro selecionado.
                    MotivoCancelamentoBLL.updateMotivoItem(selMovProd, tipoMotivo);

                    // The reason's Ide is passed directly as well as set on the item, so the
                    // cancellation gets it either way.
                    MovimentoBLL.cancelaItemTransaction(selMov, selMovProd, Login.get.User, null, true, Movimento_Produto.TIPO.Cancelado_Motivo, selMotivo.Ide);

                    // A cancellation ticket is printed only when automatic printing is switched on
                    // and the item had already been printed; an item never sent to a print area
                    // gets no ticket.
                    if (Login.get.Gourmet.ImprimeCancelAuto && !selMovProd.Impressao_Data.isDefaultDate())
                        MovimentoBLL.imprimeItemNasAreasDeImpressao(selMov, selMovProd, TIPO_IMPRESSAO_ITEM.CANCELAMENTO, Login.get.Gourmet.AreasImpressao, false);
                }
                else if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.DescontoAcrescimoItem.toInt()))
                {
                    //Atualizando o motivo no item para recuperar os dados para impressão no setPedidoPrinter.
                    //Se o ID do motivo for nulo, o método que está lidando com os itens do movimento, atribui o motivo do movimento para o item.
                    selMovProd.MotivoDescontoAcrescimo__Ide = selMotivo.Ide;

                    //Atualiza a tabela Movimento_Produto com o Ide do motivo de Desconto/Acrescimo.
                    MotivoCancelamentoBLL.updateMotivoItem(selMovProd, tipoMotivo);
                }
                else if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.DescontoAcrescimoMovimento.toInt()))
                {
                    //Atualizando o motivo no movimento.
                    selMov.MotivoDescontoAcrescimo__Ide = selMotivo.Ide;

                    MotivoCancelamentoBLL.updateMotivoMovimento(selMov, tipoMotivo.toInt());
                }

                // This is reached only when every step succeeded; on an exception the screen stays
                // open, showing the message.
                closeAndSetTheme();
            }
            catch(Exception ex)
            {
                this.principal.setResult(ex.getExceptionMessage());
            }
        }

        private void btnVoltar_Click(object sender, RoutedEventArgs e)
        {
            closeAndSetTheme();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            callConfirmar();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            buttonResized = App.resizeSimpleButtons(this, buttonResized);
        }

        private void tableView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callConfirmar();
        }

        private void selecionarTitulo(int tipoMotivo)
        {
            if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.Item.toInt()))
            {
                lblTituloTextArea.Content = "Selecione o motivo para o cancelamento de item.";
            }
            else if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.Movimento.toInt()))
            {
                lblTituloTextArea.Content = "Selecione o motivo para o cancelamento do movimento.";
            }
            else if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.DescontoAcrescimoItem.toInt()))
            {
                lblTituloTextArea.Content = "Selecione o motivo para o desconto do item.";
            }
            else if (tipoMotivo.Equals(MotivoCancelamento.TIPO_CANCELAMENTO.DescontoAcrescimoMovimento.toInt()))
            {
                lblTituloTextArea.Content = "Selecione o motivo para o desconto do movimento.";
            }
        }
    }
}
