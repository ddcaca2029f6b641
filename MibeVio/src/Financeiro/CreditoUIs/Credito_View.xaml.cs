/*
 * Shows Financeiro_Conta credit entries in a grid, filtered by branch, date range and client, and
 * opens windows to add, edit, link, report or quickly post entries. Nothing loads until callBuscar
 * runs. It reads the dates from the editors, builds a LinqInstantFeedbackSource and assigns it to
 * the grid. The source then calls linq_GetQueryable, which queries with the four filter fields,
 * and later linq_DismissQueryable, which disposes the data context kept in the event's Tag. The
 * advanced search dialog changes the client and branch filters and reruns the search, and a delete
 * reruns it as well. Row actions read cell display text from the first selected row handle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity;
using BLL;
using MibeVio.Financeiro.CreditoUIs;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Xpf.Data;
using MibeVio.Financeiro.Relatorios.CreditoUIs;
using Util.Exceptions;

namespace MibeVio.Financeiro.CreditoUIs {
    public partial class Credito_View: System.Windows.Controls.UserControl {

        public System.Collections.ObjectModel.ObservableCollection<Entity.Financeiro_Conta> Selection {
            get { return selection; }
        }

        private readonly System.Collections.ObjectModel.ObservableCollection<Entity.Financeiro_Conta> selection = new System.Collections.ObjectModel.ObservableCollection<Entity.Financeiro_Conta>();
        private Principal winPai;
        /// <summary>
        /// dtmDataIN, dtmDataFN, ideCliente and intFilial are the filters linq_GetQueryable reads
        /// when the source asks for data, so they must be set before callBuscar assigns the source.
        /// </summary>
        private DateTime dtmDataIN;
        private DateTime dtmDataFN;
        private Guid ideCliente;
        private int intFilial;
        public Credito_View(Principal p) {
            App.valCurrentUserActive();
            this.InitializeComponent();

            winPai = p;
            this.txtSearch_DataIN.EditValue = DateTime.Now.Date;
            this.txtSearch_DataFN.EditValue = DateTime.Now.Date;
            // The field starts one year back while the editor shows today. callBuscar overwrites
            // both date fields from the editors before the query it starts, so the editors' values
            // are the ones searched.
            dtmDataIN = DateTime.Now.Date.AddYears(-1);
            dtmDataFN = DateTime.Now.Date;
            ideCliente = Guid.Empty;
            // The client filter starts empty and the branch filter starts at the logged-in branch.
            // In this view, only the advanced search dialog changes them.
            intFilial = Login.get.Filial.Codigo;
            // The panel stays hidden until a search starts. AsyncOperationStarted and
            // AsyncOperationCompleted then toggle it while the source loads.
            gridControl.ShowLoadingPanel = false;
        }

        private void linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e) {
            // The context is stored in e.Tag so that linq_DismissQueryable can cast it back and
            // dispose it when the source releases the query.
            ormDataContext rcDataContext = new ormDataContext();
            e.QueryableSource = Financeiro_ContaBLL.listByCredito(intFilial, dtmDataIN, dtmDataFN, ideCliente);
            e.Tag = rcDataContext;
        }

        private void linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e) {
            ((ormDataContext)e.Tag).Dispose();
        }

        /// <summary>
        /// Requires exactly one selected row and throws a message for none or for several. On
        /// success it clears the result. Callers show the thrown message in their catch.
        /// </summary>
        private void validSelectedRow() {
            if (tableView1.Grid.GetSelectedRowHandles().Length == 0) throw new Exception("Selecione um registro.");
            if (tableView1.Grid.GetSelectedRowHandles().Length > 1) throw new Exception("Selecione apenas um registro");

            winPai.setResult(string.Empty);
        }

        private void callEdit() {
            try {
                this.validSelectedRow();
                // Takes the first selected row handle, reads the Ide column's display text and
                // parses it as a Guid. If the text is not a Guid, Guid.Parse throws and the catch
                // shows the message.
                String strIde = gridControl.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Ide"]).ToString();
                CreditoUI_Lancar frmCadUsuario = new CreditoUI_Lancar(Financeiro_ContaBLL.old_get(Guid.Parse(strIde)));
                frmCadUsuario.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = false;
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e) {
            gridControl.ShowLoadingPanel = true;
        }

        private void gridControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            this.callEdit();
        }

        private void callBuscar() {
            try {
                CommonBLL.valPermissaoNegativa(Tela.NaoPermiteVisualizarCredito);
                // Each search parses the dates from the editors' display text with
                // App.getDateTimeEdit, replacing the values set in the constructor.
                dtmDataIN = App.getDateTimeEdit(txtSearch_DataIN.DisplayText);
                dtmDataFN = App.getDateTimeEdit(txtSearch_DataFN.DisplayText);

                gridControl.ShowLoadingPanel = true;
                DevExpress.Data.Linq.LinqInstantFeedbackSource linqInstantFeedbackSource;
                linqInstantFeedbackSource = new DevExpress.Data.Linq.LinqInstantFeedbackSource();
                // Ide is the key column the source uses to identify rows.
                linqInstantFeedbackSource.KeyExpression = "Ide";
                linqInstantFeedbackSource.GetQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(this.linq_GetQueryable);
                linqInstantFeedbackSource.DismissQueryable += new EventHandler<DevExpress.Data.Linq.GetQueryableEventArgs>(this.linq_DismissQueryable);
                // Assigning the source starts loading. linq_GetQueryable then reads the filter
                // fields as they are at that moment.
                gridControl.ItemsSource = linqInstantFeedbackSource;
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        private void btnBuscar_Click(object sender, RoutedEventArgs e) {
            this.callBuscar();
        }

        private void biLancamento_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // An empty Financeiro_Conta opens the entry window for a new credit instead of an
                // edit of an existing one.
                Financeiro_Conta old_FContaPagar = new Financeiro_Conta();
                CreditoUI_Lancar winCadastro = new CreditoUI_Lancar(old_FContaPagar);
                winCadastro.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        private void validSelectedRowManutencao() {
            if (tableView1.Grid.GetSelectedRowHandles().Length == 0) throw new Exception("Selecione ao menos um registro");

            winPai.setResult(string.Empty);
        }

        private void biDelete_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                this.validSelectedRow();

                // This permission check runs after the single-row check and before any cell is
                // read. A user without delete permission therefore never sees the confirmation.
                CommonBLL.valPermissao(Tela.Credito_Cliente, Tipo.ApagaCadastro);

                String ide = gridControl.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Ide"]).ToString();
                // These display texts feed both the confirmation prompt and the log entry written
                // after a successful delete.
                String fcVenc = gridControl.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["FC.Vencimento"]).ToString();
                String clie = gridControl.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Cliente.Nome"]).ToString();
                String vlr = gridControl.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["FC.Valor"]).ToString();
                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), 
                    fcVenc + " - " + clie + " - " + vlr, "Tem certeza que deseja remover o item?", MessageBoxButton.OKCancel, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);

                // The log entry is written only after del returns; if del throws, the catch shows
                // the message and nothing is logged. The grid is then reloaded so the removed row
                // disappears.
                if (result == MessageBoxResult.OK) {
                    Financeiro_ContaBLL.del(this.gridControl.getIdeFromSelectedItemAndValidateRow("Ide"));
                    LogBLL.save(Tipo.ApagaCadastro, Tela.Credito_Cliente.logApagou("Cliente: " + clie + " - Data: " + fcVenc + " - Valor: " + vlr + " - Ide: " + ide), Tela.Credito_Cliente);
                    this.callBuscar();
                }
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        private void biEditar_ItemClick(object sender, ItemClickEventArgs e) {
            this.callEdit();
        }

        private void biBuscaAvancada_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // The filters are taken from the dialog only when it is confirmed, and the search
                // reruns with them.
                using (MibeVio.Financeiro.RecebiveisUIs.Recebiveis_SuperBuscaUI win = new RecebiveisUIs.Recebiveis_SuperBuscaUI(ideCliente, intFilial)) {
                    if (win.ShowDialog() != true) return;
                    ideCliente = win.selCliente.Ide;
                    intFilial = win.selFilial.Codigo;
                    callBuscar();
                }
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        private void biExtrato_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                CreditoRelUI win = new CreditoRelUI();
                win.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        private void biManutencaoRapido_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                // verifBlockedByModoBridge runs before the window is created. If it throws, the
                // message goes to bResult and nothing opens.
                CommonBLL.verifBlockedByModoBridge();
                RecebiveisUIs.Recebiveis_CarneRapidoUI win = new RecebiveisUIs.Recebiveis_CarneRapidoUI(Entity.Keys.TIPO.SaldoCliente);
                win.Show();
            } catch (Exception ex) {
                winPai.bResult.Content = (ex.getExceptionMessage());
            }
        }

        private void biOrigem_ItemClick(object sender, ItemClickEventArgs e) {
            try {
                validSelectedRow();

                String strIde = gridControl.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns["Ide"]).ToString();
                Financeiro_Conta contaOrigem = Financeiro_ContaBLL.old_get(Guid.Parse(strIde));

                // The window is opened with ShowDialog inside using, so it is disposed once it
                // closes.
                using (Financeiro_ContaUI_Link win = new Financeiro_ContaUI_Link(contaOrigem, Entity.Keys.TIPO.SaldoCliente)) {
                    win.ShowDialog();
                }
            } catch (ExceptionFP ex) {
                winPai.setResult(ex.getExceptionMessage());
            } catch (Exception ex) {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
    }
}
