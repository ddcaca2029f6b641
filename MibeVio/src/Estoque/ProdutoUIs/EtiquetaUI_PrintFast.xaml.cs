/*
 * A window that prints product labels or queues them for later printing. Each constructor builds
 * loProdutos: from one product, from a given list, or from Etiqueta entries with each product
 * repeated once per unit of its Qtde. initializeWindow fills the price-table and model combos
 * first and then restores the saved selections, since the restore looks items up in those lists.
 * Printing sends the products, quantities, chosen tables, model, order and printer to
 * EtiquetaBLL.printEtiquetaProdutos, and scheduling sends them to agendarImpressoes. When the
 * window closes, the current model and table choices are saved for next time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Core;
using Entity;
using BLL;
using DAL;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using Util.CustomClasses;

namespace MibeVio.Estoque.ProdutoUIs
{
    public partial class EtiquetaUI_PrintFast : ThemedWindow
    {
        Produto obj = new Produto();
        /// <summary>
        /// Holds the products to label. When the window is built from Etiqueta entries, the same
        /// product appears once for each unit of its Qtde.
        /// </summary>
        List<Produto> loProdutos = new List<Produto>();
        /// <summary>
        /// Stays empty unless the Etiqueta constructor runs. Its emptiness chooses which layout is
        /// hidden and sets the flag passed to printing.
        /// </summary>
        List<Etiqueta> loEtiquetas = new List<Etiqueta>();

        List<ItemCombobox> listPrints = new List<ItemCombobox>();
        /// <summary>
        /// A single list shared as the source of all six price combos. Its first item is a blank
        /// TabelaPreco that stands for "no table".
        /// </summary>
        List<TabelaPreco> selTabelaPreco = new List<TabelaPreco>();
        List<EtiquetaReport> selEtiquetas = new List<EtiquetaReport>();
        XtraReport selreport = new XtraReport();

        public EtiquetaUI_PrintFast(Produto obj)
        {
            initializeWindow();
            loProdutos.Add(obj);
        }

        public EtiquetaUI_PrintFast(List<Produto> lo)
        {
            initializeWindow();
            loProdutos = lo;
        }

        public EtiquetaUI_PrintFast(List<Etiqueta> lo)
        {

            // Assigned before initializeWindow because that method checks loEtiquetas.Count to
            // decide which layout to hide.
            loEtiquetas = lo;
            initializeWindow();

            btnAgendar.Visibility = System.Windows.Visibility.Collapsed;
            
            lytQtde.Visibility = System.Windows.Visibility.Collapsed;
            // Expands the entries: an Etiqueta with Qtde 3 adds its Produto three times, and a
            // Qtde of 0 adds nothing. The hidden quantity field keeps the value 1 set in
            // initializeWindow.
            foreach (Etiqueta e in loEtiquetas)
            {
                for (int i = 0; i < e.Qtde; i++)
                    loProdutos.Add(e.Produto);
            }

        }
        void initializeWindow()
        {
            App.valCurrentUserActive(Keys.TIPO_SERIAL.PRINT_LABEL);
            InitializeComponent();

            // Must run before fillConfig, because fillConfig matches the saved Ides against
            // selEtiquetas and selTabelaPreco, which are filled here.
            fillCombos();
            fillConfig();

            // Without this permission, the printer group is hidden and cbPrint is never given
            // items or a default printer.
            if (CommonBLL.valPermissaoBool(Tela.Configurar_Impressora, Tipo.SOFT))
                fillImpressoras();
            else
                grpPrint.Visibility = System.Windows.Visibility.Collapsed;

            txtQtde_Etiqueta.EditValue = 1;

            // For product lists, the print options start hidden and appear through F3 or
            // btnImprimir. For Etiqueta lists they are visible at once and the header is hidden.
            if (loEtiquetas.Count.Equals(0))
                layOpcoesImpressao.Visibility = System.Windows.Visibility.Collapsed;
            else
                layCabecalho.Visibility = System.Windows.Visibility.Collapsed;

        }

        #region Validations
        void validForm()
        {
            if (string.IsNullOrEmpty(txtQtde_Etiqueta.DisplayText))
                throw new Util.Exceptions.ExceptionFP("Informe a Qtde de etiquetas");

            // int.Parse throws on text that is not a number. callImprimir catches that and shows
            // it in bStatus. A value of 1 passes and 0 is rejected.
            if (int.Parse(txtQtde_Etiqueta.DisplayText) < 1)
                throw new Util.Exceptions.ExceptionFP("Quantidade deve ser superio a 1");


        }
        #endregion

        #region Methods
        void callImprimir()
        {
            // Clears any earlier message so only this attempt's outcome is shown.
            bStatus.Content = string.Empty;
            try
            {
                validForm();
                // Any validation or printing exception ends the attempt, and its message is shown
                // in bStatus instead of being raised.
                EtiquetaBLL.printEtiquetaProdutos(loProdutos,
                    txtQtde_Etiqueta.getIntValue(),
                    txtEtiquetas_Branco.getIntValue(),
                    cbPreco1.toObj<TabelaPreco>(),
                    cbPreco2.toObj<TabelaPreco>(),
                    cbPreco3.toObj<TabelaPreco>(),
                    cbPreco4.toObj<TabelaPreco>(),
                    cbPreco5.toObj<TabelaPreco>(),
                    cbPreco6.toObj<TabelaPreco>(),
                    loEtiquetas.Any(),
                    cbModelo.toObj<EtiquetaReport>(),
                    null,
                    cbOrdem.getIntValue(),
                    cbPrint.getStringValue());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        void fillCombos()
        {
            // The blank entry goes first so every combo offers an empty choice. saveConfig stores
            // its Ide when it is selected.
            selTabelaPreco.Add(new TabelaPreco());
            selTabelaPreco.AddRange(TabelaPrecoBLL.listAll(false, false, true).OrderBy(i => i.Nome).ToList());
            cbPreco1.ItemsSource = selTabelaPreco;
            cbPreco1.RefreshData();
            cbPreco2.ItemsSource = selTabelaPreco;
            cbPreco2.RefreshData();
            cbPreco3.ItemsSource = selTabelaPreco;
            cbPreco3.RefreshData();
            cbPreco4.ItemsSource = selTabelaPreco;
            cbPreco4.RefreshData();
            cbPreco5.ItemsSource = selTabelaPreco;
            cbPreco5.RefreshData();
            cbPreco6.ItemsSource = selTabelaPreco;
            cbPreco6.RefreshData();

            // Replaces the field's initial list, which is why this must run before fillConfig
            // reads selEtiquetas.
            selEtiquetas = EtiquetaReportBLL.listByTipo(EtiquetaReport.TIPO.ETIQUETA);
            cbModelo.ItemsSource = selEtiquetas;
        }
        public void fillImpressoras()
        {
            // Preselects the configured label printer from the installed printers.
            cbPrint.ItemsSource = Impressoras.listImpressorasInstaladas;
            cbPrint.EditValue = Impressoras.printLabel;
        }
        #endregion
        #region Events


        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            callImprimir();
        }

        private void btnImprimir_Click(object sender, RoutedEventArgs e)
        {
            callOpcoesImpressao();
        }

        private void btnAgendar_Click(object sender, RoutedEventArgs e)
        {
            callAgendarImpressao();
        }

        #region metodos

        void callOpcoesImpressao()
        {
            layOpcoesImpressao.Visibility = System.Windows.Visibility.Visible;
        }
        void callAgendarImpressao()
        {
            bStatus.Content = string.Empty;
            try
            {
                EtiquetaBLL.agendarImpressoes(loProdutos, txtQtde_Etiqueta.getIntValue(), null);
                bStatus.Content = "As impressões de etiqueta foram agendadas com sucesso!";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        private void DXRibbonWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F2 prints only while the options panel is visible. That happens after F3 or
            // btnImprimir, or from the start when the window is opened from Etiqueta entries.
            if (e.Key.Equals(System.Windows.Input.Key.F3))
                callOpcoesImpressao();
            else if (e.Key.Equals(System.Windows.Input.Key.F4))
                callAgendarImpressao();
            else if (e.Key.Equals(System.Windows.Input.Key.F2) && layOpcoesImpressao.Visibility.Equals(System.Windows.Visibility.Visible))
                callImprimir();
        }

        private void DXRibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            txtQtde_Etiqueta.Focus();
        }

        private void DXRibbonWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // An error while saving is shown in the status bar of the window that is closing.
                saveConfig();
            }
            catch (Exception ex)
            {

                bStatus.Content = ex.getExceptionMessage();
            }
        }
        void saveConfig()
        {


            try
            {
                // A combo with nothing selected falls back to the Ide of a new instance, so a
                // default Ide is saved instead of a null reference.
                Entity.Configs.Etiqueta_Report_Config c = new Entity.Configs.Etiqueta_Report_Config
                {
                    DefaultReport = ((EtiquetaReport)cbModelo.SelectedItem ?? new EtiquetaReport()).Ide,
                    TabelaPreco1 = ((TabelaPreco)cbPreco1.SelectedItem ?? new TabelaPreco()).Ide,
                    TabelaPreco2 = ((TabelaPreco)cbPreco2.SelectedItem ?? new TabelaPreco()).Ide,
                    TabelaPreco3 = ((TabelaPreco)cbPreco3.SelectedItem ?? new TabelaPreco()).Ide,
                    TabelaPreco4 = ((TabelaPreco)cbPreco4.SelectedItem ?? new TabelaPreco()).Ide,
                    TabelaPreco5 = ((TabelaPreco)cbPreco5.SelectedItem ?? new TabelaPreco()).Ide,
                    TabelaPreco6 = ((TabelaPreco)cbPreco6.SelectedItem ?? new TabelaPreco()).Ide,
                };
                BLL.Configs.Etiqueta_Report_ConfigBLL.save(c);

            }
            catch (Exception)
            {

                throw;
            }
        }
        void fillConfig()
        {
            try
            {
                Entity.Configs.Etiqueta_Report_Config config = BLL.Configs.Etiqueta_Report_ConfigBLL.get();

                // FirstOrDefault returns null when a saved Ide is no longer in the list. The combo
                // is then left without a selection.
                cbModelo.SelectedItem = selEtiquetas.Where(i => i.Ide.Equals(config.DefaultReport)).FirstOrDefault();
                cbPreco1.SelectedItem = selTabelaPreco.Where(i => i.Ide.Equals(config.TabelaPreco1)).FirstOrDefault();
                cbPreco2.SelectedItem = selTabelaPreco.Where(i => i.Ide.Equals(config.TabelaPreco2)).FirstOrDefault();
                cbPreco3.SelectedItem = selTabelaPreco.Where(i => i.Ide.Equals(config.TabelaPreco3)).FirstOrDefault();
                cbPreco4.SelectedItem = selTabelaPreco.Where(i => i.Ide.Equals(config.TabelaPreco4)).FirstOrDefault();
                cbPreco5.SelectedItem = selTabelaPreco.Where(i => i.Ide.Equals(config.TabelaPreco5)).FirstOrDefault();
                cbPreco6.SelectedItem = selTabelaPreco.Where(i => i.Ide.Equals(config.TabelaPreco6)).FirstOrDefault();
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion
    }
}
