/*
 * Provides a window for editing the product search settings of one screen type. It loads a
 * Produto_Search_Config and a BuscaProdutosConfig (the latter also keyed by the logged-in branch),
 * shows the product fields in a DevExpress grid and the searchable fields in a checked combo, and
 * saves both. Grid events work as a chain: InitNewRow seeds Ide, Posicao and Tamanho, ValidateCell
 * and ValidateRow check input and append new rows to obj.Fields, Delete marks rows EXCLUIDO
 * instead of removing them, and fillGrids re-filters obj.Fields. The save button, the confirm
 * button and F2 all save and then close the window.
 */
using BLL;
using BLL.Configs;
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using static Util.Enumerators.Registro;
using static BLL.Tipo;
using Util;
using Util.Exceptions;
using Util.Extensions;
using static Entity.LayoutImpressao;
using Util.CustomClasses;
using System.Windows.Controls;

namespace MibeVio.Estoque.ProdutoUIs
{
    public partial class ProdutoSearchUIConfig : DevExpress.Xpf.Core.ThemedWindow, IDisposable
    {
        /// <summary>
        /// Shared source of the grid rows: its Fields list keeps rows marked EXCLUIDO so their
        /// status is saved with the rest.
        /// </summary>
        public Produto_Search_Config obj;

        /// <summary>
        /// Set once in the constructor; it selects which configs load and is written into TELA as
        /// its enum name.
        /// </summary>
        Produto_Search_Config.WINDOWS_PROD_SEARCH windowsType;

        /// <summary>
        /// Scratch reference overwritten by several grid handlers with the row they last touched.
        /// </summary>
        public LayoutImpressaoField newItem = new LayoutImpressaoField();

        public Field fields = new Field();

        /// <summary>
        /// Rebuilt by every fillGrids call, so a reference to an earlier collection goes stale.
        /// </summary>
        public ObservableCollection<LayoutImpressaoField> itemsProd = new ObservableCollection<LayoutImpressaoField>();

        /// <summary>
        /// Raised when focusing the new-item row starts a new row and cleared in RowUpdated, so
        /// only one AddNewRow runs until a row is updated.
        /// </summary>
        bool isLocked = false;

        public BuscaProdutosConfig buscaProdutosConfig = new BuscaProdutosConfig();

        /// <summary>
        /// Messages carried by ExceptionFP into the status bar.
        /// </summary>
        public const string EXCEPTION_VALOR_ZERO = "Valor não pode ser zero";
        public const string EXCEPTION_CAMPO_VAZIO = "Informe o campo";

        /// <summary>
        /// Both configs must be loaded before initializeWindow, because fillForm reads them to fill
        /// the grid, combo and checkbox.
        /// </summary>
        public ProdutoSearchUIConfig(Produto_Search_Config.WINDOWS_PROD_SEARCH windows_type)
        {
            windowsType = windows_type;

            obj = BLL.Configs.Produto_Search_ConfigBLL.get(windowsType);

            this.buscaProdutosConfig = BLL.Configs.BuscaProdutoConfigBLL.get(Login.get.Filial.Codigo, windows_type);

            initializeWindow();
        }

        public void Dispose()
        {
        }

        private void initializeWindow()
        {
            // The theme is set before InitializeComponent so the controls are built with it.
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());

            InitializeComponent();

            fields = FieldBLL.createListFields(Field.TipoFields.FIELD);

            DataContext = fields;

            // Checks SELECT permission before the access is logged and the form is filled.
            CommonBLL.valPermissao(Tela.Configurar_Busca_Produto, Tipo.SELECT);

            LogBLL.save(Tipo.Log, Tela.Configurar_Busca_Produto.logAcessou(), Tela.Configurar_Busca_Produto);

            fillForm();

            // The class handler applies to every TextEdit in the application, and each time a
            // window is constructed it adds another one.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), DevExpress.Xpf.Editors.TextEdit.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                var tb = s as DevExpress.Xpf.Editors.TextEdit;
                // SelectAll is queued on the dispatcher so it runs after the current focus event
                // has finished.
                tb.Dispatcher.BeginInvoke(new SimpleDelegate(tb.SelectAll));
            }));
        }

        /// <summary>
        /// obj is saved first; if the combo is empty, getCamposForSearch then throws a plain
        /// Exception, so obj is stored but buscaProdutosConfig is not, a message box appears and
        /// the window stays open.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                Produto_Search_ConfigBLL.save(obj);

                getCamposForSearch();

                buscaProdutosConfig.NaoBuscarRallenormente = this.chkNaoBuscarRallenormente.IsChecked.Value;
                buscaProdutosConfig.TELA = this.windowsType.ToString();
                buscaProdutosConfig.Filial__Codigo = Login.get.Filial.Codigo;

                BuscaProdutoConfigBLL.save(this.buscaProdutosConfig);

                LogBLL.save(Tipo.Alteracao, Tela.Configurar_Busca_Produto.logGravou("Gravou configurações da busca de produto"), Tela.Configurar_Busca_Produto);

                bStatus.Content = "Gravado";

                if (close)
                    Close();
            }
            catch (ExceptionFP f)
            {
                // Expected validation errors go to the status bar; anything else goes to a message
                // box.
                bStatus.Content = f.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void fillGrids()
        {
            // Only FIELD_PRODUTO rows with NORMAL status are shown; rows marked EXCLUIDO stay in
            // obj.Fields but drop out of the grid.
            itemsProd = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(GRUPO.FIELD_PRODUTO.toInt()) &&
                                                                                        i.Status.Equals(Status.NORMAL.toInt())));

            // Because the collection is new, a row added in the grid reaches obj only through
            // addFieldItem in ValidateRow.
            gcProduto.ItemsSource = itemsProd;

            gcProduto.RefreshData();
        }

        private void fillForm()
        {
            fillGrids();
            fillCbCampos();

            // The "don't search rallenorlly" option is hidden for RomaneioNotaFiscalOferta, but
            // its value is still loaded and saved.
            this.chkNaoBuscarRallenormente.Visibility = this.windowsType.Equals(Produto_Search_Config.WINDOWS_PROD_SEARCH.RomaneioNotaFiscalOferta) ? Visibility.Collapsed : Visibility.Visible;
            this.chkNaoBuscarRallenormente.IsChecked = buscaProdutosConfig.NaoBuscarRallenormente;
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                saveForm(true);
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        /// <summary>
        /// Marks the selected rows deleted by matching the Ide column text to obj.Fields. An Ide
        /// with no match sets the status on a throwaway object, so nothing changes, and text that
        /// is not a Guid makes Guid.Parse throw.
        /// </summary>
        private void delProduto()
        {
            bStatus.Content = string.Empty;

            if (tableView1.Grid.GetSelectedRowHandles().Length == 0)
                throw new ExceptionFP("Selecione ao menos um registro antes de deletar");

            foreach (int handle in tableView1.Grid.GetSelectedRowHandles())
            {
                var ide = gcProduto.GetCellDisplayText(handle, tableView1.Grid.Columns["Ide"]).ToString();
                
                (obj.Fields.FirstOrDefault(i => i.Ide.Equals(Guid.Parse(ide))) ?? new LayoutImpressaoField()).Status = Status.EXCLUIDO.toInt();
            }

            fillGrids();
        }

        private void gcProduto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete is acted on only outside cell editing and away from the new-item row, so the
            // key still works inside an editor.
            if (e.Key == Key.Delete &&
               !tableView1.IsEditing &&
               !(tableView1.FocusedRowHandle == GridControl.NewItemRowHandle))
            {
                try
                {
                    delProduto();
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.Message;
                }
            }
        }

        private void tableView1_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                // Posicao must be non-zero; for example, typing 0 cancels the row edit and shows
                // EXCEPTION_VALOR_ZERO.
                if (e.Column == gcProduto.Columns["Posicao"])
                {
                    if (e.Value == null || (int)e.Value == 0)
                        throw new ExceptionFP(EXCEPTION_VALOR_ZERO);
                }
                else if (e.Column == gcProduto.Columns["Nome"])
                {
                    if (e.Value == null || ((string)e.Value).isEmpty())
                        throw new ExceptionFP(EXCEPTION_CAMPO_VAZIO);
                }
                else
                {
                    // Other columns on existing rows are committed at once; the new-item row waits
                    // for ValidateRow.
                    if (e.RowHandle != DataControlBase.NewItemRowHandle)
                        tableView1.CommitEditing();
                }
            }
            catch (ExceptionFP f)
            {
                tableView1.CancelRowEdit();
                bStatus.Content = f.Message;
            }
            catch (Exception ex)
            {
                tableView1.CancelRowEdit();
                MessageBox.Show(ex.Message);
            }
        }

        private void tableView1_ValidateRow(object sender, GridRowValidationEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;

                var item = gcProduto.GetRow(e.RowHandle);

                if (item == null) return;

                newItem = item as LayoutImpressaoField;
                newItem.Grupo = (LayoutImpressao.GRUPO.FIELD_PRODUTO).toInt();
                newItem.LayoutImpressao__Ide = obj.getIdeDefault;
                newItem.Linha = 1;

                LayoutImpressaoFieldBLL.isValid(newItem);

                // A new row joins obj.Fields only after it passes validation.
                if (e.RowHandle == GridControl.NewItemRowHandle)
                    obj.addFieldItem(newItem);
            }
            catch (ExceptionFP f)
            {
                tableView1.CancelRowEdit();
                bStatus.Content = f.Message;
                // Refreshes the grid so it shows the values again after the cancelled edit.
                gcProduto.RefreshData();
            }
            catch (Exception ex)
            {
                tableView1.CancelRowEdit();
                MessageBox.Show(ex.Message);
            }
        }

        private void tableView1_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            TableView view = sender as TableView;

            GridControl grid = view.Grid;

            if (e.Column == gcProduto.Columns["Tamanho"])
            {
                var item = tableView1.Grid.GetRow(e.RowHandle);

                newItem = item as LayoutImpressaoField;

                // For the QUANTIDADE field, Tamanho is forced to 0 and its editor is never shown.
                if (newItem.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.QUANTIDADE.ToString()))
                {
                    gcProduto.SetCellValue(e.RowHandle, gcProduto.Columns["Tamanho"], 0);
                    e.Cancel = true;
                }
            }
        }

        private void tableView1_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                var item = tableView1.Grid.GetRow(e.RowHandle);

                newItem = item as LayoutImpressaoField;

                // The Guid gives the row the key that delProduto looks up, and Posicao 1 already
                // passes the non-zero check in ValidateCell.
                gcProduto.SetCellValue(e.RowHandle, colIde, Guid.NewGuid());
                gcProduto.SetCellValue(e.RowHandle, colPosicao, 1);
                gcProduto.SetCellValue(e.RowHandle, colTamanho, 0);
            }
            catch (ExceptionFP f)
            {
                bStatus.Content = f.Message;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tableView1_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            if (!isLocked && tableView1.FocusedRowHandle == GridControl.NewItemRowHandle)
            {
                isLocked = true;
                // Starts the new row as soon as the new-item row gains focus; isLocked blocks
                // repeat calls until RowUpdated.
                tableView1.AddNewRow();
            }
        }

        private void tableView1_RowUpdated(object sender, DevExpress.Xpf.Grid.RowEventArgs e)
        {
            gcProduto.RefreshData();

            isLocked = false;
        }

        /// <summary>
        /// Throws a plain Exception rather than ExceptionFP, so saveForm reports an empty combo in
        /// a message box, not in the status bar.
        /// </summary>
        private void getCamposForSearch()
        {
            if (cbCamposForSearch.EditValue == null) throw new Exception(EXCEPTION_CAMPO_VAZIO);

            this.buscaProdutosConfig.FieldsForSearch = Entity.Extensions.getIntValues(cbCamposForSearch);
        }

        private void fillCbCampos()
        {
            try
            {
                var items = cbCamposForSearch.Items;

                // Builds one combo item per FieldsForSearch value, with the enum description as
                // text and its integer as a string value.
                var its = Enum.GetValues(typeof(Util.Enumerators.FieldsForSearch)).OfType<Util.Enumerators.FieldsForSearch>().ToList().
                    Select(i => new ItemCombobox { Text = i.toStringDescription(), Value = i.toInt().ToString() }).ToArray();

                items.AddRange(its);

                // Saved values are selected by matching their string forms; with none saved, every
                // item is selected, so a new config searches all fields.
                if (this.buscaProdutosConfig.FieldsForSearch.Any())
                    cbCamposForSearch.selectIndexFromStringValues(this.buscaProdutosConfig.FieldsForSearch.ConvertAll(i => i.ToString()));
                else
                    cbCamposForSearch.SelectAllItems();

            }
            catch (Exception ex)
            {
                // A failure here leaves the combo partly filled and shows the full exception chain
                // in the status bar.
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }


        /// <summary>
        /// Lets TextEdit.SelectAll be queued through Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void SimpleDelegate();
    }
}
