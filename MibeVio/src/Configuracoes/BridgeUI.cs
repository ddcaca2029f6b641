/*
 * Lists the active-user log entries of one branch and lets the operator authorize or deauthorize
 * the selected entry for bridge use, or copy its token. The window can only be built while the
 * bridge configuration is not enabled. updateLinq stores a status filter in strStatus and binds a
 * new LinqInstantFeedbackSource to the grid. The grid then calls Linq_GetQueryable, which queries
 * with FilialCod and strStatus, and later calls Linq_DismissQueryable, which disposes the context
 * kept in the event Tag. The authorize and deauthorize actions each require exactly one selected
 * row and reload the grid afterwards.
 */
using BLL;
using BLL.Configs;
using Entity;
using Entity.Configs;
using static Entity.Keys;
using System;
using System.Windows;
using DevExpress.Xpf.Ribbon;
using DevExpress.Data.Linq;
using static Entity.Extensions;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using Util.Exceptions;

namespace MibeVio.Configuracoes
{
    /// <summary>
    /// Lógica interna para BridgeUI.xaml
    /// </summary>
    public partial class BridgeUI : DXRibbonWindow
    {
        /// <summary>
        /// This holds the bridge configuration read at construction; only its Ativado flag is used.
        /// </summary>
        Entity.Configs.Bridge_Config selObject;

        /// <summary>
        /// This is the status filter read by Linq_GetQueryable. It is empty for all entries, and
        /// the Autorizados and Desautorizados buttons pass "A" and "I".
        /// </summary>
        String strStatus = String.Empty;
        Boolean ModoBridge;
        /// <summary>
        /// This is the branch code used by every query; InitializeWindow sets it.
        /// </summary>
        Int32 FilialCod = 0;

        public BridgeUI(Int32 filial)
        {
            selObject = Bridge_ConfigBLL.get(false);
            ModoBridge = selObject.Ativado;

            // While bridge mode is active, the constructor throws, so no window is created.
            if (!ModoBridge)
                InitializeWindow(filial);
            else
                throw new Exception("Necessário desativar modo bridge.");
        }

        public void InitializeWindow(Int32 filial)
        {
            App.valCurrentUserActive(TIPO_SERIAL.Login);

            InitializeComponent();

            FilialCod = filial;

            bLicencas.Content = "Licenças: " + KeysBLL.countRedes(TIPO.SIGA, 0);
            updateLinq(String.Empty);
        }

        void validSelectedRow()
        {
            bStatus.Content = String.Empty;

            // Zero or several selected rows throw ExceptionFP, which the button handlers show in
            // the status bar.
            if (gControl.GetSelectedRowHandles().Length != 1)
                throw new ExceptionFP("Selecione um registro.");
        }

        void autorizarBridge()
        {
            validSelectedRow();

            // The log Ide and the branch code are both read from the same row of tableView1.
            Usuarios_Ativos_LogBLL.autorizarBridge(gControl.getValueFromRow<Guid>(tableView1, "UALog.Ide", -1),
                                                   gControl.getValueFromRow<Int32>(tableView1, "UALog.Filial__Codigo", -1));

            updateLinq(String.Empty);
        }

        void desautorizarBridge()
        {
            validSelectedRow();

            Guid recIDE = gControl.getValueFromRow<Guid>(tableView1, "UALog.Ide", -1);
            Int32 filCod = gControl.getValueFromRow<Int32>(tableView1, "UALog.Filial__Codigo", -1);

            // This marks the entry with status "I", the same code that the Desautorizados filter
            // uses.
            Usuarios_Ativos_LogBLL.updateUALogBridge(recIDE, "I", filCod, true);
            updateLinq(String.Empty);
        }

        private void biBuscaRapida_ItemClick(object sender, ItemClickEventArgs e)
        {
            updateLinq(String.Empty);
        }
        
        private void biAutorizados_ItemClick(object sender, ItemClickEventArgs e)
        {
            updateLinq("A");
        }

        private void biDesautorizados_ItemClick(object sender, ItemClickEventArgs e)
        {
            updateLinq("I");
        }

        private void biFechar_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Close();
        }

        private void gridControl_AsyncOperationStarted(object sender, RoutedEventArgs e)
        {
            gControl.ShowLoadingPanel = true;
        }

        private void gridControl_AsyncOperationCompleted(object sender, RoutedEventArgs e)
        {
            gControl.ShowLoadingPanel = false;

            // The message is shown when the finished query returns no visible rows.
            if (gControl.VisibleRowCount == 0)
                bStatus.Content = "Nenhum registro localizado";
            else
                bStatus.Content = String.Empty;
        }

        void updateLinq(String status = "")
        {
            // The field is set before binding because the grid runs the query asynchronously and
            // Linq_GetQueryable reads strStatus at that moment.
            strStatus = status;

            try
            {
                gControl.ShowLoadingPanel = true;

                // A new source on each call makes the grid run the query again with the current
                // filter. KeyExpression names the column that identifies each row.
                var queryable = new LinqInstantFeedbackSource();
                queryable.KeyExpression = "UALog.Ide";

                queryable.GetQueryable += Linq_GetQueryable;
                queryable.DismissQueryable += Linq_DismissQueryable;
                gControl.ItemsSource = queryable;
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Erro: " + ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The grid calls this when it releases the queryable. It disposes the context that
        /// Linq_GetQueryable stored in e.Tag.
        /// </summary>
        void Linq_DismissQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ((ormDataContext)e.Tag).Dispose();
        }

        void Linq_GetQueryable(object sender, DevExpress.Data.Linq.GetQueryableEventArgs e)
        {
            ormDataContext db = new ormDataContext { };
            e.QueryableSource = Usuarios_Ativos_LogBLL.listAll(FilialCod, strStatus);
            // The context is kept in Tag so that Linq_DismissQueryable can dispose it.
            e.Tag = db;
        }

        private void biAutorizarBrid_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = String.Empty;
            try
            {
                autorizarBridge();
            }
            catch (ExceptionFP ex)
            {
                // Validation errors (ExceptionFP) go to the status bar, and any other error opens
                // a message box.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro: " + ex.getExceptionMessage());
            }
        }

        private void biDesautorizarBrid_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = String.Empty;
            try
            {
                desautorizarBridge();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro: " + ex.getExceptionMessage());
            }
        }

        private void BiCopiarToken_ItemClick(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = String.Empty;
            try
            {
                // Any failure here, including a missing selection, is shown in the status bar
                // rather than in a message box.
                gControl.validSelectedRow();
                Clipboard.SetText(gControl.getStringValueFromSelectedItem("UALog.Token"));
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
    }
}
