/*
 * Edits the order print configuration. The window checks view permission, logs the access, then
 * loads Pedido_Config and lists its active product-line fields in gcProduto. itemsProd holds the
 * same field objects as obj.Fields, so edits to existing rows change obj directly. New rows are
 * added to obj in ValidateRow, and deleted rows are only marked Excluido. fillGrids rebuilds the
 * list after each change, and saveForm checks write permission, saves the whole obj and logs the
 * change.
 */
using DevExpress.Xpf.Grid;
using Entity;
using Entity.Configs;
using System;
using System.Windows;
using System.Windows.Controls;
using Util;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;
using BLL;
using BLL.Configs;
using System.Windows.Input;
using System.Linq;
using System.Collections.ObjectModel;
using System.Drawing.Printing;

namespace MibeVio.Estoque.EntradaUIs.PedidoUIs
{
    /// <summary>
    /// Interaction logic for PedidoUI_Config.xaml
    /// </summary>
    public partial class PedidoUI_Config : IDisposable
    {
        #region Variáveis
        public Pedido_Config obj;
        /// <summary>
        /// A working reference that ShowingEditor, InitNewRow and ValidateRow each point at the
        /// grid row they handle.
        /// </summary>
        public LayoutImpressaoField newItem = new LayoutImpressaoField();
        public Entity.Field fields = new Entity.Field();
        /// <summary>
        /// Replaced by each fillGrids call, so a reference taken earlier goes stale.
        /// </summary>
        public ObservableCollection<LayoutImpressaoField> itemsProd = new ObservableCollection<LayoutImpressaoField>();
        /// <summary>
        /// Set when the new-item row gets focus and cleared in RowUpdated. This stops AddNewRow
        /// from running again while a new row is still being edited.
        /// </summary>
        private bool isLocked = false;
        #endregion

        private delegate void SimpleDelegate();

        public void Dispose()
        {
        }

        #region Construtores

        public PedidoUI_Config()
        {
            obj = new Pedido_Config();
            initializeWindow();
        }
        #endregion

        #region Métodos
        private void initializeWindow()
        {
            // The controls must exist before fillForm binds gcProduto.
            InitializeComponent();

            fields = FieldBLL.createListFields(Entity.Field.TipoFields.Pedido);
            DataContext = fields;


            #region Permissão e Registro de Logs
            // If the permission check throws, the access log is not written and no data is loaded.
            CommonBLL.valPermissao(Tela.Configurar_Pedido, Tipo.Consultar);
            LogBLL.save(Tipo.Consultar, Tela.Configurar_Pedido.logAcessou(), Tela.Configurar_Pedido);
            #endregion

            fillForm();

            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) => {
                DevExpress.Xpf.Editors.TextEdit editor = s as DevExpress.Xpf.Editors.TextEdit;
                editor.Dispatcher.BeginInvoke(new SimpleDelegate(editor.SelectAll));
            }));
        }
        /// <summary>
        /// Every caller passes true, so a successful save shows "Gravado" and then closes the
        /// window.
        /// </summary>
        private void saveForm(Boolean close)
        {
            try
            {
                #region Permissão e Validação
                CommonBLL.valPermissao(Tela.Configurar_Pedido, Tipo.Gravar);

                #endregion
                Pedido_ConfigBLL.save(obj);

                #region Log
                LogBLL.save(Tipo.Gravar, Tela.Configurar_Pedido.logGravou("Gravou configurações do pedido"), Tela.Configurar_Pedido);
                #endregion

                bStatus.Content = "Gravado";
                if (close)
                    this.Close();

            }
            catch (ExceptionFP e)
            {
                bStatus.Content = e.Message;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }
        private void fillGrids()
        {
            // Only fields of the product-line group with Ativo status are listed. Rows marked
            // Excluido drop out here but stay in obj.Fields, so they are saved with that status.
            itemsProd = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Customizar_Linha_Produto.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())));
            gcProduto.ItemsSource = itemsProd;
            gcProduto.RefreshData();
        }
        private void fillForm()
        {
            // Replaces the empty Pedido_Config created in the constructor.
            obj = Pedido_ConfigBLL.get();
            fillGrids();
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, like the Gravar and Confirmar buttons.
            if (e.Key == Key.F2)
                saveForm(true);
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }
        private void delProduto()
        {
            bStatus.Content = string.Empty;

            if (tableView1.Grid.GetSelectedRowHandles().Length == 0)
                throw new ExceptionFP("Selecione ao menos um registro antes de deletar");

            // If an Ide has no match in obj.Fields, the status is set on a throwaway object, so
            // nothing changes for that row.
            foreach (var handle in tableView1.Grid.GetSelectedRowHandles())
            {
                string Ide = gcProduto.GetCellDisplayText(handle, tableView1.Grid.Columns["Ide"]).ToString();
                (obj.Fields.FirstOrDefault(i => i.Ide.Equals(Guid.Parse(Ide))) ?? new LayoutImpressaoField()).Status = Registro.Status.Excluido.toInt();
            }

            fillGrids();
        }
        private void gcProduto_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete acts only when no cell is being edited and the focus is not on the new-item
            // row, so a key press while typing is left to the editor.
            if (e.Key == Key.Delete && !tableView1.IsEditing && tableView1.FocusedRowHandle != GridControl.NewItemRowHandle)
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

                if (e.Column == gcProduto.Columns["Posicao"])
                {
                    // A value that is not an int makes the cast throw, and that error goes to a
                    // message box rather than the status bar.
                    if (e.Value == null || (int)e.Value == 0) throw new ExceptionFP("Valor não pode ser zero");
                }
                else if (e.Column == gcProduto.Columns["Nome"])
                {
                    if (e.Value == null || string.IsNullOrEmpty((string)e.Value)) throw new ExceptionFP("Informe o campo");
                }
                else if (e.RowHandle != GridControl.NewItemRowHandle)
                    tableView1.CommitEditing();
            }
            catch (ExceptionFP ex)
            {
                // CancelRowEdit drops every pending change in the row, not just the bad cell.
                tableView1.CancelRowEdit();
                bStatus.Content = ex.Message;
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

                object row = tableView1.Grid.GetRow(e.RowHandle);
                if (row == null) return;
                newItem = row as LayoutImpressaoField;

                // These values are always overwritten, whatever the user typed, so a new row has
                // the group fillGrids filters on.
                newItem.Grupo = LayoutImpressao.GRUPO.Customizar_Linha_Produto.toInt();
                newItem.LayoutImpressao__Ide = obj.IdeDefault;
                newItem.Linha = 1;

                LayoutImpressaoFieldBLL.isValid(newItem);

                // Only new rows are added to obj. Existing rows already are objects in obj.Fields.
                if (e.RowHandle == GridControl.NewItemRowHandle)
                    obj.addFieldItem(newItem);
            }
            catch (ExceptionFP ex)
            {
                tableView1.CancelRowEdit();
                bStatus.Content = ex.Message;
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
            #region Validação de campos customizado
            TableView view = sender as TableView;
            GridControl grid = view.Grid;

            // For the Totalizador_Itens row, Tamanho is forced to 0 and its editor is not opened.
            if (e.Column == gcProduto.Columns["Tamanho"])
            {
                object row = tableView1.Grid.GetRow(e.RowHandle);
                newItem = row as LayoutImpressaoField;

                if (newItem != null && LayoutImpressao.CUSTOM_FIELDS.Totalizador_Itens.ToString().Equals(newItem.Nome))
                {
                    gcProduto.SetCellValue(e.RowHandle, gcProduto.Columns["Tamanho"], 0);
                    e.Cancel = true;
                }
            }
            #endregion
        }

        /// <summary>
        /// Sets a fresh Ide and defaults of Posicao 1 and Tamanho 0, so a new row passes the
        /// nonzero Posicao check unless the user changes it.
        /// </summary>
        private void tableView1_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                object row = tableView1.Grid.GetRow(e.RowHandle);
                newItem = row as LayoutImpressaoField;
                gcProduto.SetCellValue(e.RowHandle, colIde, Guid.NewGuid());
                gcProduto.SetCellValue(e.RowHandle, colPosicao, 1);
                gcProduto.SetCellValue(e.RowHandle, colTamanho, 0);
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

        private void tableView1_FocusedRowHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            // When focus moves to the new-item row, a row is started once. Later focus events are
            // ignored until RowUpdated clears isLocked.
            if (!isLocked && tableView1.FocusedRowHandle == GridControl.NewItemRowHandle)
            {
                isLocked = true;
                tableView1.AddNewRow();
            }
        }

        private void tableView1_RowUpdated(object sender, RowEventArgs e)
        {
            // Refreshing and then unlocking lets the next focus on the new-item row start another
            // row.
            gcProduto.RefreshData();
            isLocked = false;
        }
        #endregion
    }
}
