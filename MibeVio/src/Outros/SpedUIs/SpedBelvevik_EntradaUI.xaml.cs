/*
 * A window that gathers data for a set of SPED text files. The user picks a branch, a default
 * operation, a destination folder and a date range. Process validates these and loads entry
 * movements, products and active suppliers into three lists, which are shown in grids. Export
 * turns each non-empty list into text files through SpedBelvevikBLL, zips every file produced into
 * one archive named after the date range, and saves the folder and operation for the next session.
 * The lists are state shared by both buttons, so Export writes whatever the last Process loaded.
 * Errors in the button handlers are shown in the status bar.
 */
#pragma warning disable CS1591

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BLL;
using BLL.Configs;
using BLL.SpedBelvevik;
using DevExpress.Xpf.Grid;
using Entity;
using MibeVio.Configuracoes;
using MibeVio.Configuracoes.OperacaoUIs;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Outros.SpedUIs
{
    public partial class SpedBelvevik_EntradaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow
    {
        /// <summary>
        /// The selected branch. A Codigo of 0 means none is chosen: validForm rejects it and
        /// fillFilial shows it as an empty box.
        /// </summary>
        private Filial selFilial;
        /// <summary>
        /// The selected default operation. Its Codigo is passed to the product export, and the text
        /// of its box is saved as the last operation.
        /// </summary>
        private Operacao selOperacao;
        /// <summary>
        /// These three lists hold the results of the last Process and are read by Export. clearForm
        /// resets them to empty, so an Export before any Process writes no files.
        /// </summary>
        private List<MovimentoWrapper> entradas;
        private List<ProdutoWrapper> produtos;
        private List<Cli_For> terceiros;

        public SpedBelvevik_EntradaUI()
        {
            App.valCurrentUserActive();
            InitializeComponent();
            CommonBLL.valPermissao(Tela.SPED_Belvevik);
            LogBLL.save(Tipo.PERMISSAO, Tela.SPED_Belvevik.logAcessou(), Tela.SPED_Belvevik);

            clearForm();
        }

        private void clearForm()
        {
            txtDestino.Text = SPED_Belvevik_Entrada_ConfigBLL.getUltimoCaminho();
            txtDataIN.Text = string.Empty;
            txtDataFN.Text = string.Empty;

            selFilial = new Filial();
            fillFilial();

            // The last operation is stored as text, either a code or empty, since it is saved from
            // txtOperacao.Text. When present, it is parsed and loaded without a direction filter.
            // Otherwise selOperacao becomes an empty Operacao with Codigo 0.
            if (SPED_Belvevik_Entrada_ConfigBLL.getUltimaOperacao() != string.Empty && SPED_Belvevik_Entrada_ConfigBLL.getUltimaOperacao() != null)
                selOperacao = OperacaoBLL.get(int.Parse(SPED_Belvevik_Entrada_ConfigBLL.getUltimaOperacao()));
            else
                selOperacao = new Operacao();

            fillOperacao();

            entradas = new List<MovimentoWrapper>();
            produtos = new List<ProdutoWrapper>();
            terceiros = new List<Cli_For>();
        }

        /// <summary>
        /// The checks run in this order, and the first failure throws ExceptionFP with its message.
        /// btnProcessar_Click shows that message in the status bar.
        /// </summary>
        private void validForm()
        {
            if (selFilial.Codigo == 0)
                throw new ExceptionFP("Filial é obrigatória");

            if (selOperacao.Codigo == 0)
                throw new ExceptionFP("Operação Padrão é obrigatória");

            if (txtDestino.Text == string.Empty)
                throw new ExceptionFP("Pasta de destino inválida");

            // A value of 1 Jan 1900 is treated as no date entered.
            if (txtDataIN.getDateTimeValue() == new System.DateTime(1900, 1, 1))
                throw new ExceptionFP("Data inicial é obrigatória");

            if (txtDataFN.getDateTimeValue() == new System.DateTime(1900, 1, 1))
                throw new ExceptionFP("Data final é obrigatória");

            // Equal start and end dates pass; only a start after the end is rejected.
            if (txtDataIN.getDateTimeValue() > txtDataFN.getDateTimeValue())
                throw new ExceptionFP("Data inicial deve ser menor do que a final!");
        }

        private void DXRibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            txtDestino.Focus();
        }

        private void btnProcessar_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            try
            {
                validForm();

                // The three loads run in sequence. If one throws, the lists after it keep their
                // previous contents and the grids are not rebound, so the grids can differ from
                // what Export will write.
                processEntradas();
                processProdutos();
                processTerceiros();

                fillGrids();
            }
            catch (ExceptionFP exfp)
            {
                bStatus.Content = exfp.getExceptionMessage();
            }
            catch (System.Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnExportar_Click(object sender, RoutedEventArgs e)
        {
            List<string> arquivos = new List<string>();

            bStatus.Content = string.Empty;

            try
            {
                bStatus.Content = "Gerando arquivo TXT...";

                string caminho;

                // The entries file, the entry-items file and the invoices file are all built from
                // the same entradas list, and only when that list has rows.
                if (entradas.Count > 0)
                {
                    caminho = SpedBelvevikBLL.gerarSpedBelvevikEntradas(entradas, txtDestino.Text);
                    // An empty return means no file was produced, and that path is left out of the
                    // archive. The status text appends .txt to each returned path.
                    if (caminho != string.Empty)
                    {
                        arquivos.Add(caminho);
                        bStatus.Content = "Arquivo entradas: " + caminho + ".txt";
                        caminho = string.Empty;
                    }

                    caminho = SpedBelvevikBLL.gerarSpedBelvevikEntradaProduto(entradas, txtDestino.Text);
                    if (caminho != string.Empty)
                    {
                        arquivos.Add(caminho);
                        bStatus.Content = "Arquivo itens das notas de entrada: " + caminho + ".txt";
                        caminho = string.Empty;
                    }
                    
                    caminho = SpedBelvevikBLL.gerarSpedBelvevikFaturas(entradas, txtDestino.Text);
                    if (caminho != string.Empty)
                    {
                        arquivos.Add(caminho);
                        bStatus.Content = "Arquivo faturas: " + caminho + ".txt";
                        caminho = string.Empty;
                    }
                }

                if (produtos.Count > 0)
                {
                    // Only the product file receives the selected operation's code.
                    caminho = SpedBelvevikBLL.gerarSpedBelvevikProduto(produtos, txtDestino.Text, selOperacao.Codigo);
                    if (caminho != string.Empty)
                    {
                        arquivos.Add(caminho);
                        bStatus.Content = "Arquivo produtos: " + caminho + ".txt";
                        caminho = string.Empty;
                    }
                }

                if (terceiros.Count > 0)
                {
                    caminho = SpedBelvevikBLL.gerarSpedBelvevikTerceiros(terceiros, txtDestino.Text);
                    if (caminho != string.Empty)
                    {
                        arquivos.Add(caminho);
                        bStatus.Content = "Arquivo terceiros: " + caminho + ".txt";
                        caminho = string.Empty;
                    }
                }

                // The archive and the saved settings are written only when at least one text file
                // was produced.
                if (arquivos.Count > 0)
                {
                    bStatus.Content = "Compactando...";

                    // The name is built as folder, backslash, "Belvevik_", start date as ddMMyy,
                    // underscore, end date as ddMMyy, then ".zip". The dates are read from the
                    // boxes at export time, so changing them after Process renames the archive but
                    // does not reload the data.
                    caminho = txtDestino.Text + "\\" + "Belvevik_" + txtDataIN.getDateTimeValue().ToString("ddMMyy") + "_" + txtDataFN.getDateTimeValue().ToString("ddMMyy") + ".zip";

                    Common.zipFiles(caminho, arquivos, true);
                    // In content that WPF renders as access text, a single underscore marks an
                    // access key and is hidden. Doubling each underscore keeps the path shown as
                    // typed.
                    bStatus.Content = "Arquivo salvo em: " + caminho.Replace("_", "__");

                    // This is saved only after zipping succeeds. clearForm reads both values back
                    // when the window next opens.
                    SPED_Belvevik_Entrada_ConfigBLL.saveConfiguracoes(new Entity.Configs.SPED_Belvevik_Entrada_Config()
                    {
                        UltimoCaminhoSalvo = txtDestino.Text,
                        UltimaOperacao = txtOperacao.Text
                    });
                }
                else
                {
                    bStatus.Content = "Não foram encontradas informações referentes aos arquivos";
                }
            }
            catch (System.Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnLocalizar_Click(object sender, RoutedEventArgs e)
        {
            // Choosing OK replaces the destination folder; cancelling leaves it unchanged.
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                txtDestino.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        #region txtFilial
        /// <summary>
        /// After the dialog closes, selFilial takes its filialSelected, and the box and name label
        /// are refreshed from it.
        /// </summary>
        private void callFilialSearch(string start_filtro)
        {
            using (FilialUI_Search selectUI = new FilialUI_Search(start_filtro))
            {
                var result = selectUI.ShowDialog();
                selFilial = selectUI.filialSelected;
                fillFilial();
            }
        }

        private void txtFilial_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callFilialSearch(txtFilial.Text);
        }

        /// <summary>
        /// Typed numeric text is looked up with FilialBLL.get. Non-numeric or empty text resets the
        /// branch to Codigo 0. The box is then rewritten from the result.
        /// </summary>
        private void txtFilial_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;

            if (!string.IsNullOrEmpty(txtFilial.Text))
            {
                int n;
                if (int.TryParse(txtFilial.Text, out n))
                    selFilial = FilialBLL.get(int.Parse(txtFilial.Text));
                else
                    selFilial = new Filial();
            }
            else
                selFilial = new Filial();

            fillFilial();
        }

        private void searchFilial_Click(object sender, RoutedEventArgs e)
        {
            callFilialSearch(txtFilial.Text);
        }

        /// <summary>
        /// A Codigo of 0 is shown as an empty box rather than "0", which is what the LostFocus
        /// handlers and validForm treat as no selection.
        /// </summary>
        private void fillFilial()
        {
            txtFilial.Text = selFilial.Codigo.ToString();
            lblFilial__Nome.Label = selFilial.Nome;

            if (selFilial.Codigo == 0)
                txtFilial.Text = string.Empty;
        }
        #endregion

        #region txtOperacao
        private void fillOperacao()
        {
            txtOperacao.Text = selOperacao.Codigo.ToString();
            lblOperacao__Nome.Label = selOperacao.Nome;

            if (selOperacao.Codigo == 0)
                txtOperacao.Text = string.Empty;
        }

        private void callSearchOperacao(string start_filtro)
        {
            // The search receives the SAIDA value of ENTRADA_SAIDA as text, while typed codes are
            // looked up with ENTRADA_SAIDA.S. Both must be kept in step when changing which
            // operations are allowed.
            using (OperacaoSearchUI selectUI = new OperacaoSearchUI(start_filtro, ((char)Operacao.ENTRADA_SAIDA.SAIDA).ToString(), "", false))
            {
                var result = selectUI.ShowDialog();
                selOperacao = selectUI.selectedObject;
                fillOperacao();
            }
        }

        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            callSearchOperacao(txtOperacao.Text);
        }

        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callSearchOperacao(txtOperacao.Text);
        }

        /// <summary>
        /// Works the same way as txtFilial_LostFocus: numeric text is looked up, and anything else
        /// resets the operation to Codigo 0.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtOperacao.Text))
            {
                int n;
                if (int.TryParse(txtOperacao.Text, out n))
                    selOperacao = OperacaoBLL.get(int.Parse(txtOperacao.Text), Operacao.ENTRADA_SAIDA.S);
                else
                    selOperacao = new Operacao();
            }
            else
                selOperacao = new Operacao();

            fillOperacao();
        }
        #endregion

        /// <summary>
        /// Loads ENTRADA movements in the date range for the selected branch, in AMBOS search mode,
        /// filtered by the MERCADORIA_PARA_REVENDA type description. The trailing filters are
        /// passed as zero or as an empty Guid.
        /// </summary>
        private void processEntradas()
        {
            string operacao = ((char)Operacao.ENTRADA_SAIDA.ENTRADA).ToString();
            Movimento.TIPO_BUSCA_MOVIMENTO tipo_busca_movimento = Movimento.TIPO_BUSCA_MOVIMENTO.AMBOS;
            string tipo_descricao = Operacao.TIPO.MERCADORIA_PARA_REVENDA.toStringDescription();

            entradas = MovimentoBLL.listFull(txtDataIN.getDateTimeValue(), txtDataFN.getDateTimeValue(), operacao, tipo_busca_movimento, tipo_descricao, selFilial.Codigo, default(System.Guid), 0, 0, 0, default(System.Guid)).ToList();
        }

        private void processProdutos()
        {
            // Products and suppliers are loaded without the date range or the branch, so their
            // exports do not depend on those fields.
            produtos = ProdutoBLL.listWithJoin(string.Empty, false, false, false, false, true).ToList();
        }

        private void processTerceiros()
        {
            terceiros = Cli_ForBLL.listAllAtivosByTipo(Cli_For.TIPO.FORNECEDOR);
        }

        /// <summary>
        /// Each grid is rebound to its current list and refreshed. An error here is shown in the
        /// status bar and does not reach btnProcessar_Click's handlers.
        /// </summary>
        private void fillGrids()
        {
            try
            {
                gridEntradas.ItemsSource = entradas;
                gridEntradas.RefreshData();

                gridProdutos.ItemsSource = produtos;
                gridProdutos.RefreshData();

                gridTerceiros.ItemsSource = terceiros;
                gridTerceiros.RefreshData();
            }
            catch (System.Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
