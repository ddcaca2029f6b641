/*
 * Sets up a window where the user configures the client/supplier search. The window has a grid of
 * layout fields, limited to the Configuracao_Busca_Cli_For group and active status, and a
 * multi-select combo of searchable fields. The constructor applies the theme and builds obj.
 * initializeWindow then loads the field list as DataContext, checks permission, logs the access
 * and calls fillForm, which replaces obj with the stored configuration and fills the grid and
 * combo. Grid events change obj.Fields in memory. saveForm turns the combo selection into
 * buscaClienteConfig, saves both objects and closes. A second class opens a print preview of
 * mailing-label records.
 */
using BLL;
using BLL.Configs;
using BLL.Reports.CrmRelatorioBLL.CadastroClienteRelatorioBLL;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Util;
using Util.Exceptions;
using Util.Extensions;
using Util.CustomClasses;

namespace MibeVio.CRM
{
    public partial class Cliente_SearchUI_Config : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        public Cli_For_Search_Config obj;
        /// <summary>
        /// Loaded during field initialization, before the constructor body runs, for the logged-in
        /// branch. Its FieldsForSearch list decides which combo items start selected, and
        /// getCamposForSearch replaces it before saving.
        /// </summary>
        public BuscaClienteConfig buscaClienteConfig = BuscaClienteConfigBLL.get(Login.get.Filial.Codigo);
        public LayoutImpressaoField newItem = new LayoutImpressaoField();
        public Entity.Field fields = new Field();
        Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH windowsType;
        public System.Collections.ObjectModel.ObservableCollection<LayoutImpressaoField> itemsProd = new System.Collections.ObjectModel.ObservableCollection<LayoutImpressaoField>();
        public const string EXCEPTION_CAMPO_VAZIO = "Informe o campo";

        /// <summary>
        /// Lets TextEdit.SelectAll be queued through Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void SimpleDelegate();

        #region DECLARAÇÃO VARIÁVEIS
        /// <summary>
        /// Guards tvCliFor_FocusedRowHandleChanged so AddNewRow runs only once per new row.
        /// tvCliFor_RowUpdated clears it.
        /// </summary>
        private bool isLocked = false;
        private List<Cli_For.FIELDS_FOR_SEARCH> listCampos = new List<Cli_For.FIELDS_FOR_SEARCH>();
        #endregion

        public Cliente_SearchUI_Config(Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH windows_type)
        {
            // Herdando estilo
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());

            // Montando campos            
            windowsType = windows_type;
            // This instance only lasts until fillForm replaces obj with the one read through
            // Cli_For_Search_ConfigBLL.get.
            obj = new Cli_For_Search_Config(windowsType);

            // Inicializando tela
            initializeWindow();
        }

        private void initializeWindow()
        {
            // Must run before fillForm, which uses the named controls gcCliFor, cbCamposForSearch
            // and tvCliFor.
            InitializeComponent();

            // Carregando formulário
            fields = FieldBLL.createListFields(Field.TipoFields.Cli_For);
            DataContext = fields;

            // The permission check comes before the access log and before any data is loaded into
            // the form.
            CommonBLL.valPermissao(Tela.ConfigurarBuscaCliFor, Tipo.ABRIR_TELA);

            // Registrando acesso ao form
            BLL.LogBLL.save(Tipo.ACESSO, Tela.ConfigurarBuscaCliFor.logAcessou(), Tela.ConfigurarBuscaCliFor);

            // Preenchendo formulário
            fillForm();

            // Evento pra todos os txt selecionarem o texto ao receber o foco
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                var txtBox = ((DevExpress.Xpf.Editors.TextEdit)s);
                // SelectAll is queued instead of called directly, so it runs after the focus
                // change has been processed. The handler is registered for the TextEdit class, so
                // it affects every TextEdit instance, not just the ones in this window.
                txtBox.Dispatcher.BeginInvoke(new SimpleDelegate(txtBox.SelectAll));
            }));
        }

        #region MÉTODOS
        private void removeCloseButton()
        {            
            // Deferred through the dispatcher because it is called from OnLoaded, when the
            // template parts may not be reachable yet.
            Dispatcher.BeginInvoke(
            new Action(() =>
            {
                // The close button is disabled three ways: no hit testing, fully transparent and
                // collapsed. The null check covers templates that lack the part.
                System.Windows.Controls.Button closeButton = (System.Windows.Controls.Button)LayoutHelper.FindElementByName(this, DevExpress.Xpf.Core.DXWindow.ButtonParts.PART_CloseButton.ToString());
                if (closeButton != null)
                {
                    closeButton.IsHitTestVisible = false;
                    closeButton.Opacity = 0;
                    closeButton.Visibility = Visibility.Collapsed;
                }

                System.Windows.Controls.Grid PART_Buttons = (System.Windows.Controls.Grid)LayoutHelper.FindElementByName(this, "PART_Buttons");
                if (PART_Buttons != null)
                    PART_Buttons.Visibility = Visibility.Collapsed;

                // With no window chrome left, the window closes through Escape, btnFechar or a
                // successful save.
                WindowStyle = WindowStyle.None;
            })); 
        }

        /// <summary>
        /// Filla combobox dos campos que serão filtrados na pesquisa
        /// </summary>
        private void fillCbCampos()
        {
            // Clearing both collections first means calling this again rebuilds the list without
            // duplicates.
            cbCamposForSearch.Items.Clear();
            cbCamposForSearch.SelectedItems.Clear();

            foreach (Cli_For.FIELDS_FOR_SEARCH item in Enum.GetValues(typeof(Cli_For.FIELDS_FOR_SEARCH)))
            {
                // Value holds the enum's integer as a string. getCamposForSearch parses it back
                // with toInt.
                var itemCombobox = new ItemCombobox()
                {
                    Text = item.toStringDescription(),
                    Value = item.toInt().ToString()
                };

                cbCamposForSearch.Items.Add(itemCombobox);

                // An empty saved list selects every field. For example, with no saved
                // configuration every enum value starts checked, while a saved list {1, 3} checks
                // only the items whose values are 1 and 3.
                if (!buscaClienteConfig.FieldsForSearch.Any() || buscaClienteConfig.FieldsForSearch.Contains(item.toInt()))
                    cbCamposForSearch.SelectedItems.Add(itemCombobox);
            }
        }

        public void Dispose()
        {
        }

        private void saveForm()
        {
            try
            {
                // Runs first, so an empty selection throws before anything is saved. That plain
                // Exception goes to the MessageBox branch and the window stays open.
                getCamposForSearch();

                Cli_For_Search_ConfigBLL.save(obj);
                BuscaClienteConfigBLL.save(buscaClienteConfig);
                bStatus.Content = "Gravado";

                // Reached only when both saves succeed. An ExceptionFP shows its message in
                // bStatus, and any other exception shows in a message box.
                Close();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void getCamposForSearch()
        {
            // EditValue is null when no item is checked.
            if (cbCamposForSearch.EditValue == null)
                throw new Exception("Selecione um ou mais campos para realizar a busca.");

            // Each selected entry is one of the Value strings set in fillCbCampos. For example,
            // "3" becomes 3 in FieldsForSearch.
            var selectedItems = cbCamposForSearch.EditValue as System.Collections.Generic.List<object>;

            // A fresh list replaces the previous selection instead of appending to it.
            buscaClienteConfig.FieldsForSearch = new List<int>();

            foreach (var item in selectedItems)
                buscaClienteConfig.FieldsForSearch.Add(item.ToString().toInt());
        }

        /// <summary>
        /// Preenche os grids com os itens
        /// </summary>
        private void fillGrids()
        {
            // Builds a new collection from obj.Fields with only active rows of the search group.
            // Rows marked Inativo disappear from the grid but stay in obj.Fields, so their new
            // status is saved with obj.
            itemsProd = new System.Collections.ObjectModel.ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll((LayoutImpressaoField i) => i.Grupo.Equals((Int32)LayoutImpressao.GRUPO.Configuracao_Busca_Cli_For) && i.Status.Equals((Int32)Util.Enumerators.Registro.Status.Ativo)));
            gcCliFor.ItemsSource = itemsProd;
            gcCliFor.RefreshData();
        }

        /// <summary>
        /// Busca os campos do layout no banco de dados e seta os itens no objeto
        /// </summary>
        private void fillForm()
        {
            // Discards the instance built in the constructor and reloads the stored configuration
            // before the grid and combo are filled.
            obj = Cli_For_Search_ConfigBLL.get(windowsType);
            fillGrids();
            fillCbCampos();
        }

        #region DELETAR/EDITAR
        /// <summary>
        /// OnClick do botão deletar itens
        /// </summary>
        private void delRow()
        {
            bStatus.Content = string.Empty;

            // The ExceptionFP is caught by gcCliFor_PreviewKeyDown and shown in bStatus.
            if (tvCliFor.Grid.GetSelectedRowHandles().Length == 0)
                throw new ExceptionFP("Selecione ao menos um registro antes de deletar");

            foreach (int rowHandle in tvCliFor.Grid.GetSelectedRowHandles())
            {
                // Rows are found by reading the Ide column's display text and parsing it back to a
                // Guid. The matching field is soft-deleted by setting its status to Inativo. If no
                // field matches, the status goes to a throwaway LayoutImpressaoField and obj is
                // unchanged.
                string ide = gcCliFor.GetCellDisplayText(rowHandle, tvCliFor.Grid.Columns["Ide"]).ToString();

                (obj.Fields.FirstOrDefault(i => i.Ide.Equals(Guid.Parse(ide))) ?? new LayoutImpressaoField()).Status = (Int32)Util.Enumerators.Registro.Status.Inativo;
            }

            // Rebuilding the grid drops the rows just marked inactive.
            fillGrids();
        }

        /// <summary>
        /// PreviewKeyDown do grid principal (deletar com a tecla del)
        /// </summary>
        private void gcCliFor_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Delete removes rows only when no cell is being edited and the focus is not on the
            // new-item row. This way the Delete key still edits text inside an editor.
            if (e.Key == System.Windows.Input.Key.Delete && !tvCliFor.IsEditing && tvCliFor.FocusedRowHandle != DataControlBase.NewItemRowHandle)
            {
                try
                {
                    delRow();
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.Message;
                }
            }
        }
        #endregion

        /// <summary>
        /// Validação da valor do campo. Retira o foco do campo enquanto não informar um valor válido
        /// </summary>
        private void tvCliFor_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                if (e.Column.Equals(gcCliFor.Columns["Posicao"]))
                {
                    // A null or 0 position is rejected. The plain Exception lands in the second
                    // catch, which cancels the row edit and shows a message box.
                    if (e.Value == null || ((int)e.Value).isZero())
                        throw new Exception("Valor deve ser maior que 0 (zero)");
                }
                else if (e.Column.Equals(gcCliFor.Columns["Nome"]))
                {
                    if (e.Value == null || ((string)e.Value).isEmpty())
                        throw new ExceptionFP(Cliente_SearchUI_Config.EXCEPTION_CAMPO_VAZIO);
                }
                else
                {
                    // Edits in other columns of existing rows are committed right away. New rows
                    // wait for tvCliFor_ValidateRow.
                    if (e.RowHandle != DataControlBase.NewItemRowHandle)
                        tvCliFor.CommitEditing();
                }
            }
            catch (ExceptionFP ex)
            {
                // CancelRowEdit reverts the whole row, not just the cell being validated.
                tvCliFor.CancelRowEdit();
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                tvCliFor.CancelRowEdit();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Validação da linha como um todo. Retira o foco da linha enquanto não informar os valores válido
        /// </summary>
        private void tvCliFor_ValidateRow(object sender, GridRowValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                object row = gcCliFor.GetRow(e.RowHandle);

                // A missing row leaves the configuration untouched.
                if (row == null)
                    return;

                newItem = row as LayoutImpressaoField;
                newItem.Grupo = LayoutImpressao.GRUPO.Configuracao_Busca_Cli_For.toInt();
                newItem.LayoutImpressao__Ide = obj.getIdeDefault;
                newItem.Linha = 1;

                // If this throws, the item is never added to obj, and the catch cancels the row
                // edit.
                LayoutImpressaoFieldBLL.isValid(newItem);

                // Se for novo item, então adiciona o item ao objeto
                if (e.RowHandle == DataControlBase.NewItemRowHandle)
                    obj.addFieldItem(newItem);
            }
            catch (ExceptionFP ex)
            {
                tvCliFor.CancelRowEdit();
                bStatus.Content = ex.Message;

                // Refreshing after the cancel makes the grid show the reverted values again.
                gcCliFor.RefreshData();
            }
            catch (Exception ex)
            {
                tvCliFor.CancelRowEdit();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Bloqueia edição do campo tamanho no campo com texto livre, colocando tamanho 0
        /// </summary>
        private void tvCliFor_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            // For the free-text custom field, Tamanho is forced to 0 and its editor is blocked.
            if (e.Column == gcCliFor.Columns["Tamanho"])
            {
                object row = gcCliFor.GetRow(e.RowHandle);
                newItem = row as LayoutImpressaoField;

                if (newItem.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.TEXTO_PERSONALIZADO.ToString()))
                {
                    gcCliFor.SetCellValue(e.RowHandle, gcCliFor.Columns["Tamanho"], 0);

                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Init de nova linha
        /// </summary>
        private void tvCliFor_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                object row = gcCliFor.GetRow(e.RowHandle);
                newItem = row as LayoutImpressaoField;

                // The new Guid is what delRow later uses to find the row. Posicao 1 lets the row
                // pass the zero check in tvCliFor_ValidateCell, and Tamanho starts at 0.
                gcCliFor.SetCellValue(e.RowHandle, colIde, Guid.NewGuid());
                gcCliFor.SetCellValue(e.RowHandle, colPosicao, 1);
                gcCliFor.SetCellValue(e.RowHandle, colTamanho, 0);
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mudança de foco na linha
        /// </summary>
        private void tvCliFor_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            if (!isLocked)
            {
                // Moving focus onto the new-item row starts a new row. isLocked stays true until
                // tvCliFor_RowUpdated, so refocusing does not start another one.
                if (tvCliFor.FocusedRowHandle == DataControlBase.NewItemRowHandle)
                {
                    isLocked = true;
                    tvCliFor.AddNewRow();
                }
            }
        }

        /// <summary>
        /// Desbloqueia após a edição da linha
        /// </summary>
        private void tvCliFor_RowUpdated(object sender, RowEventArgs e)
        {
            // Refreshes the grid after the row is committed and unlocks new-row creation.
            gcCliFor.RefreshData();
            isLocked = false;
        }
        #endregion

        #region EVENTOS
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            removeCloseButton();
        }

        private void MetroWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F2 saves and Escape closes without saving, matching the two buttons.
            if (e.Key == System.Windows.Input.Key.F2)
                saveForm();
            else if (e.Key == System.Windows.Input.Key.Escape)
                Close();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            saveForm();
        }

        #endregion
    }

    public partial class Etiqueta_Mala_DiretaUI_Print : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Opens a print preview of mailing labels for records matching type, date, group, city,
        /// order and a reminder date range. Records are fetched before any report is built.
        /// </summary>
        public Etiqueta_Mala_DiretaUI_Print(Entity.Cli_For.TIPO tipo, DateTime data, Entity.Grupo_Mala_Direta grupo, Entity.Cidades cidade, Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter.ClienteRelatorioParameter.ORDEM order, DateTime dataLembrete, DateTime dataLembreteFim)
        {
            InitializeComponent();

            Etiqueta_Mala_DiretaUI_Source source = new Etiqueta_Mala_DiretaUI_Source();

            var lstCadFor = CadastroClienteRelatorioBLL.listMala_Direta(tipo, data, grupo, cidade, order, dataLembrete, dataLembreteFim);

            // An empty result throws from the constructor, so no preview window is shown.
            if (lstCadFor.Count == 0)
                throw new Util.Exceptions.ExceptionFP("Não foram encontrados registros");

            source.DataSource = lstCadFor;
            // The document is generated before it is given to DocumentPreview, so the preview
            // opens with the pages already built.
            source.CreateDocument();

            DocumentPreview.DocumentSource = source;
        }
    }
}
