/*
 * Lets the user map current CFOP and CST codes (ICMS, PIS, COFINS, IPI, ISS) to new codes, then
 * saves the mapping and applies it to SPED records in a chosen period. For each of the six
 * categories there is a saved mapping list parsed from a string in the SPED configuration, and a
 * query list of codes fetched for the period and shown in a grid. On load the grid's "novo" column
 * is prefilled from the saved mapping. On save, grid edits are merged into the saved list, turned
 * back into strings, persisted, and then applied through each category's strategy.
 */
using BLL;
using BLL.AjusteSped;
using BLL.Configs;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Collections;
using Util.Extensions;
using MessageBox = System.Windows.MessageBox;

namespace SPED
{
    public partial class SpedFieldConfigUI : ThemedWindow
    {
        /// <summary>
        /// Date range passed to every fetch and every update, so grids and applied changes cover
        /// the same records.
        /// </summary>
        private Util.Collections.DateRange periodo;

        /// <summary>
        /// Saved From→To mapping per category, parsed from the configuration string; the merge on
        /// save starts from these lists.
        /// </summary>
        private ObservableCollection<FromToCollection> configCfop = new ObservableCollection<FromToCollection>();

        private ObservableCollection<FromToCollection> configIcmsCst = new ObservableCollection<FromToCollection>();

        private ObservableCollection<FromToCollection> configPisCst = new ObservableCollection<FromToCollection>();

        private ObservableCollection<FromToCollection> configCofinsCst = new ObservableCollection<FromToCollection>();

        private ObservableCollection<FromToCollection> configIpiCst = new ObservableCollection<FromToCollection>();

        private ObservableCollection<FromToCollection> configIssCst = new ObservableCollection<FromToCollection>();

        /// <summary>
        /// Codes found in the period for each category, bound to the grids; the user's edits to the
        /// To values end up in these rows.
        /// </summary>
        private ObservableCollection<FromToCollection> queryCfop = new ObservableCollection<FromToCollection>();

        private ObservableCollection<FromToCollection> queryIcmsCst = new ObservableCollection<FromToCollection>();

        private ObservableCollection<FromToCollection> queryPisCst = new ObservableCollection<FromToCollection>();

        private ObservableCollection<FromToCollection> queryCofinsCst = new ObservableCollection<FromToCollection>();

        private ObservableCollection<FromToCollection> queryIpiCst = new ObservableCollection<FromToCollection>();

        private ObservableCollection<FromToCollection> queryIssCst = new ObservableCollection<FromToCollection>();

        /// <summary>
        /// Runs getFields and updateFields for whichever category BLL is passed to it.
        /// </summary>
        private AjusteSpedStrategyBLL AjusteSpedStrategy = new AjusteSpedStrategyBLL();

        private AjusteSpedCfopBLL AjusteSpedCfop = new AjusteSpedCfopBLL();

        private AjusteSpedIcmsCstBLL AjusteSpedIcmsCst = new AjusteSpedIcmsCstBLL();

        private AjusteSpedPisCstBLL AjusteSpedPisCst = new AjusteSpedPisCstBLL();

        private AjusteSpedCofinsCstBLL AjusteSpedCofinsCst = new AjusteSpedCofinsCstBLL();

        private AjusteSpedIpiCstBLL AjusteSpedIpiCst = new AjusteSpedIpiCstBLL();

        private AjusteSpedIssCstBLL AjusteSpedIssCst = new AjusteSpedIssCstBLL();

        private FromToCollection fromTo = new FromToCollection();

        /// <summary>
        /// Loaded in the constructor; createAllConfigFields writes the six mapping strings into it
        /// before it is saved.
        /// </summary>
        private Entity.Configs.SPED_Config config = new Entity.Configs.SPED_Config();

        /// <summary>
        /// Set by saveConfigSped so that saveAndClose can keep the window open after an error.
        /// </summary>
        private bool saveFailed;

        public SpedFieldConfigUI(DateTime dataIN, DateTime dataFN)
        {
            // The configuration is read before the window is built, and loadAllConfig runs only
            // after initializeWindow because it needs the grids and columns that
            // InitializeComponent creates.
            this.periodo = new DateRange(dataIN, dataFN);
            this.periodo.isValid();
            this.config = SPED_ConfigBLL.get();
            this.initializeWindow();
            this.loadAllConfig();
        }

        private void initializeWindow()
        {
            // Builds the controls first; the block and permission checks and the access log come
            // after it.
            this.InitializeComponent();

            CommonBLL.verifBlockedByModoBridge();

            CommonBLL.valPermissao(Tela.SpedFieldConfig, Tipo.Select);
            LogBLL.save(Tipo.Select, Tela.SpedFieldConfig.logAcessou(), Tela.SpedFieldConfig);
        }

        /// <summary>
        /// Resets all six categories after confirmation: the search box is emptied so no filter
        /// stays on, the saved and query lists are cleared, and the grid is refetched for the
        /// period. Because the saved lists are now empty, the save that follows keeps only those
        /// refetched rows whose To is not empty.
        /// </summary>
        private void clearConfigAndSave()
        {
            if (MessageBox.Show("Apagar as configurações de campo do SPED é um processo irreversível, tem certeza que deseja prosseguir?", "ATENÇÃO!", MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Exclamation).Equals(MessageBoxResult.OK))
            {
                this.txtBuscarCfop.EditValue = string.Empty;
                this.configCfop.Clear();
                this.queryCfop.Clear();
                this.updateGrid(ref queryCfop, AjusteSpedCfop, this.periodo, this.gridCfop);

                this.txtBuscarIcmsCst.EditValue = string.Empty;
                this.configIcmsCst.Clear();
                this.queryIcmsCst.Clear();
                this.updateGrid(ref queryIcmsCst, AjusteSpedIcmsCst, this.periodo, this.gridIcmsCst);

                this.txtBuscarPisCst.EditValue = string.Empty;
                this.configPisCst.Clear();
                this.queryPisCst.Clear();
                this.updateGrid(ref queryPisCst, AjusteSpedPisCst, this.periodo, this.gridPisCst);

                this.txtBuscarCofinsCst.EditValue = string.Empty;
                this.configCofinsCst.Clear();
                this.queryCofinsCst.Clear();
                this.updateGrid(ref queryCofinsCst, AjusteSpedCofinsCst, this.periodo, this.gridCofinsCst);

                this.txtBuscarIpiCst.EditValue = string.Empty;
                this.configIpiCst.Clear();
                this.queryIpiCst.Clear();
                this.updateGrid(ref queryIpiCst, AjusteSpedIpiCst, this.periodo, this.gridIpiCst);

                this.txtBuscarIssCst.EditValue = string.Empty;
                this.configIssCst.Clear();
                this.queryIssCst.Clear();
                this.updateGrid(ref queryIssCst, AjusteSpedIssCst, this.periodo, this.gridIssCst);

                this.saveConfigSped();
            }
        }

        #region SaveSPEDConfig

        private void saveConfigSped()
        {
            // Cleared first so that an earlier failure does not stop a later successful save from
            // closing the window.
            this.saveFailed = false;
            try
            {
                // Order matters: the grid edits must be copied into config before it is persisted,
                // and aplicarConfig reads the persisted strings. If applying throws after the
                // save, the configuration stays stored, saveFailed is set and the message is
                // shown.
                this.createAllConfigFields();
                SPED_ConfigBLL.save(this.config);

                this.aplicarConfig();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
                this.saveFailed = true;
            }
        }

        private void saveAndClose()
        {
            // The confirmation quotes the start and end dates of the period that will be changed.
            if (MessageBox.Show("As configurações serão salvas e aplicadas nos registros entre " + this.periodo.StartDate.toStringOrEmpty() + " e " + this.periodo.EndDate.toStringOrEmpty() + ". Este processo é irreversível, tem certeza que deseja prosseguir?", "ATENÇÃO!", MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Exclamation).Equals(MessageBoxResult.OK))
            {
                // The window stays open when saveConfigSped reported an error in the status bar.
                this.saveConfigSped();

                if (!this.saveFailed)
                    this.Close();
            }
        }

        private void aplicarConfig()
        {
            // Each mapping string is parsed again, and the strategy updates that category's fields
            // within the period.
            this.AjusteSpedStrategy.updateFields(this.AjusteSpedCfop, FromToCollection.fromStringToObservableCollection(this.config.ConfiguracaoDeCfop), this.periodo);
            this.AjusteSpedStrategy.updateFields(this.AjusteSpedIcmsCst, FromToCollection.fromStringToObservableCollection(this.config.ConfiguracaoDeIcmsCst), this.periodo);
            this.AjusteSpedStrategy.updateFields(this.AjusteSpedPisCst, FromToCollection.fromStringToObservableCollection(this.config.ConfiguracaoDePisCst), this.periodo);
            this.AjusteSpedStrategy.updateFields(this.AjusteSpedCofinsCst, FromToCollection.fromStringToObservableCollection(this.config.ConfiguracaoDeCofinsCst), this.periodo);
            this.AjusteSpedStrategy.updateFields(this.AjusteSpedIpiCst, FromToCollection.fromStringToObservableCollection(this.config.ConfiguracaoDeIpiCst), this.periodo);
            this.AjusteSpedStrategy.updateFields(this.AjusteSpedIssCst, FromToCollection.fromStringToObservableCollection(this.config.ConfiguracaoDeIssCst), this.periodo);
        }

        #endregion SaveSPEDConfig

        #region ClickEvents

        private void biNovo_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.clearConfigAndSave();
        }

        private void biSalvar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.saveAndClose();
        }

        #endregion ClickEvents

        #region CreateConfigFields

        private void createAllConfigFields()
        {
            // One string per category, each built from its saved list, its query rows and its
            // table view.
            this.config.ConfiguracaoDeCfop = this.createConfigField(this.configCfop, this.queryCfop, this.tableViewCfop);
            this.config.ConfiguracaoDeIcmsCst = this.createConfigField(this.configIcmsCst, this.queryIcmsCst, this.tableViewIcmsCst);
            this.config.ConfiguracaoDePisCst = this.createConfigField(this.configPisCst, this.queryPisCst, this.tableViewPisCst);
            this.config.ConfiguracaoDeCofinsCst = this.createConfigField(this.configCofinsCst, this.queryCofinsCst, this.tableViewCofinsCst);
            this.config.ConfiguracaoDeIpiCst = this.createConfigField(this.configIpiCst, this.queryIpiCst, this.tableViewIpiCst);
            this.config.ConfiguracaoDeIssCst = this.createConfigField(this.configIssCst, this.queryIssCst, this.tableViewIssCst);
        }

        private string createConfigField(ObservableCollection<FromToCollection> config, ObservableCollection<FromToCollection> query, TableView grid)
        {
            // Pushes any cell still being edited into its row; without this, the last value typed
            // would be left out.
            grid.CommitEditing();

            var fromToModel = new FromToCollection();
            // Copied into a List so RemoveAll can be used. The result comes back only as the
            // returned string.
            var list = new List<FromToCollection>(config);

            // Rows with an empty To are skipped, so clearing a cell does not delete a saved
            // mapping. Example: with 5102→5405 saved, a row 5102 set to 5403 replaces it with
            // 5102→5403, while a row 5102 left blank keeps 5102→5405.
            foreach (var item in query.Where(i => i.To.isNotEmpty()))
            {
                changeConfiguracaoSalva(fromToModel, item, list, query);
            }

            config = new ObservableCollection<FromToCollection>(list);
            return config.fromObservableCollectionToString();
        }

        /// <summary>
        /// Merges one grid row into the saved list. If the list holds the reverse pair, it is
        /// turned around in place: a saved 5102→5405 becomes 5405→5102 when the row maps 5405 to
        /// 5102. Otherwise entries with the same From and another To are removed, and the row is
        /// appended unless an exact duplicate is already present.
        /// </summary>
        private void changeConfiguracaoSalva(FromToCollection obj, FromToCollection fromTo, List<FromToCollection> lo, ObservableCollection<FromToCollection> query)
        {
            if (lo.Any(l => l.From.Equals(fromTo.To) && l.To.Equals(fromTo.From)))
            {
                obj = lo.FirstOrDefault(l => l.From.Equals(fromTo.To) && l.To.Equals(fromTo.From));
                obj.From = fromTo.From;
                obj.To = fromTo.To;
            }
            else
            {
                lo.RemoveAll(l => l.From.Equals(fromTo.From) && !l.To.Equals(fromTo.To));
                if (!lo.Any(l => l.From.Equals(fromTo.From) && l.To.Equals(fromTo.To)))
                    lo.Add(fromTo);
            }
        }

        #endregion CreateConfigFields

        #region LoadCongigs

        private void loadAllConfig()
        {
            // The fields are passed by ref so loadConfig can put new collections into them.
            this.loadConfig(ref this.configCfop, this.config.ConfiguracaoDeCfop, ref this.queryCfop, AjusteSpedCfop, this.periodo, this.gridCfop, this.colCfopAtual, this.colCfopNovo);
            this.loadConfig(ref this.configIcmsCst, this.config.ConfiguracaoDeIcmsCst, ref this.queryIcmsCst, AjusteSpedIcmsCst, this.periodo, this.gridIcmsCst, this.colIcmsCstAtual, this.colIcmsCstNovo);
            this.loadConfig(ref this.configPisCst, this.config.ConfiguracaoDePisCst, ref this.queryPisCst, AjusteSpedPisCst, this.periodo, this.gridPisCst, this.colPisCstAtual, this.colPisCstNovo);
            this.loadConfig(ref this.configCofinsCst, this.config.ConfiguracaoDeCofinsCst, ref this.queryCofinsCst, AjusteSpedCofinsCst, this.periodo, this.gridCofinsCst, this.colCofinsCstAtual, this.colCofinsCstNovo);
            this.loadConfig(ref this.configIpiCst, this.config.ConfiguracaoDeIpiCst, ref this.queryIpiCst, AjusteSpedIpiCst, this.periodo, this.gridIpiCst, this.colIpiCstAtual, this.colIpiCstNovo);
            this.loadConfig(ref this.configIssCst, this.config.ConfiguracaoDeIssCst, ref this.queryIssCst, AjusteSpedIssCst, this.periodo, this.gridIssCst, this.colIssCstAtual, this.colIssCstNovo);
        }

        private void loadConfig(ref ObservableCollection<FromToCollection> configField, string configSped, ref ObservableCollection<FromToCollection> query, AjusteSpedBLL strategy, DateRange periodo, GridControl grid, GridColumn columnFieldAtual, GridColumn columnFieldNovo)
        {
            // The parsed list replaces the field's previous collection.
            configField = FromToCollection.fromStringToObservableCollection(configSped);

            // The grid must hold the fetched rows before fillGrid reads their current codes.
            this.updateGrid(ref query, strategy, periodo, grid);
            this.fillGrid(configField, grid, columnFieldAtual, columnFieldNovo);
        }

        #endregion LoadCongigs

        private void txtBuscarCfop_KeyUp(object sender, KeyEventArgs e)
        {
            this.FieldKeyUp(this.queryCfop, this.gridCfop, this.txtBuscarCfop);
        }

        private void txtBuscarIcmsCst_KeyUp(object sender, KeyEventArgs e)
        {
            this.FieldKeyUp(this.queryIcmsCst, this.gridIcmsCst, this.txtBuscarIcmsCst);
        }

        private void txtBuscarPisCst_KeyUp(object sender, KeyEventArgs e)
        {
            this.FieldKeyUp(this.queryPisCst, this.gridPisCst, this.txtBuscarPisCst);
        }

        private void txtBuscarCofinsCst_KeyUp(object sender, KeyEventArgs e)
        {
            this.FieldKeyUp(this.queryCofinsCst, this.gridCofinsCst, this.txtBuscarCofinsCst);
        }

        private void txtBuscarIpiCst_KeyUp(object sender, KeyEventArgs e)
        {
            this.FieldKeyUp(this.queryIpiCst, this.gridIpiCst, this.txtBuscarIpiCst);
        }

        private void txtBuscarIssCst_KeyUp(object sender, KeyEventArgs e)
        {
            this.FieldKeyUp(this.queryIssCst, this.gridIssCst, this.txtBuscarIssCst);
        }

        /// <summary>
        /// Method FieldKeyUp.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="textEdit"></param>
        /// <param name="grid"></param>
        private void FieldKeyUp(ObservableCollection<FromToCollection> query, GridControl grid, TextEdit textEdit)
        {
            // Keeps rows whose From or To contains the search text. Only ItemsSource is swapped
            // for the filtered view; the query list keeps every row, so saving still looks at all
            // rows.
            grid.ItemsSource = query.Where(i => i.From.Contains(textEdit.getStringValue()) || i.To.Contains(textEdit.getStringValue()));
            grid.RefreshData();
        }

        #region UpdateGrid

        /// <summary>
        /// Method updateGrid.
        /// </summary>
        /// <param name="periodo"></param>
        public void updateGrid(ref ObservableCollection<FromToCollection> query, AjusteSpedBLL strategy, DateRange periodo, GridControl grid)
        {
            try
            {
                // Cleared first so that a message from an earlier error goes away once a fetch
                // succeeds.
                this.bStatus.Content = string.Empty;

                // If getFields throws, this assignment never happens, so the caller's list and the
                // grid keep their old contents and only the status bar changes.
                query = this.AjusteSpedStrategy.getFields(strategy, periodo);
                grid.ItemsSource = query;
                grid.RefreshData();
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion UpdateGrid

        #region FillGrid

        /// <summary>
        /// Method fillGrid.
        /// </summary>
        public void fillGrid(ObservableCollection<FromToCollection> configField, GridControl grid, GridColumn columnFieldAtual, GridColumn columnFieldNovo)
        {
            string fieldAtual;
            string atual = String.Empty;
            // Only visible row handles are visited. Each row's "atual" display text is looked up
            // among the saved From values; on a match the mapped To is written into the "novo"
            // cell. Example: with 5102→5405 saved, a row showing 5102 gets 5405.
            for (int i = 0; i < grid.VisibleRowCount; i++)
            {
                fieldAtual = this.getDisplayTextColunaFieldAtual(i, grid, columnFieldAtual);
                if (configField.Any(c => c.From.Equals(fieldAtual)))
                {
                    atual = configField.getToValueFromList(fieldAtual);
                    grid.SetCellValue(i, columnFieldNovo, atual);
                }
            }
        }

        private string getDisplayTextColunaFieldAtual(int rowhandle, GridControl grid, GridColumn column)
        {
            // The formatted display text is what gets compared with the saved From strings, so a
            // display format on the column changes which rows match.
            return grid.GetCellDisplayText(rowhandle, column);
        }

        #endregion FillGrid
    }
}
