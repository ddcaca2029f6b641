/*
 * Shows the logged-in branch's destination-manifest records in a DevExpress grid that loads rows
 * page by page. From that grid the user can send manifest events for selected rows, sync records
 * from a sequence number, or open an entry window from one record's XML. updateLinq builds a new
 * InfiniteSource whose static FetchRows reads the static filtrarSemManifesto flag, so the view
 * toggles just set that flag and rebuild the source. Each action clears the status label first and
 * writes any exception message there instead of rethrowing.
 */
#region Referências
using BLL;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using static BLL.ManifestoDestinatarioBLL;
using static Entity.Movimento_NFe_Evento;
using Util.Extensions;
#endregion

namespace MibeVio.Estoque.EntradaUIs
{
    /// <summary>
    /// Lógica interna para EntradaUIManifestoDestinatario.xaml
    /// </summary>
    public partial class EntradaUIManifestoDestinatario : ThemedWindow
    {
        #region Atributos
        Operacao selOperacao = new Operacao();
        /// <summary>
        /// Static, so its value is shared by every instance of this window. The constructor does
        /// not reset it, so a new window starts with whatever filter was last chosen.
        /// </summary>
        private static bool filtrarSemManifesto = false;
        #endregion

        /// <summary>
        /// Wraps the parameterless TextEdit.SelectAll so it can be queued through
        /// Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void SimpleDelegate();

        #region Construtores
        public EntradaUIManifestoDestinatario()
        {
            InitializeComponent();

            // Checks the consult permission before the access is logged and before any rows are
            // requested.
            CommonBLL.valPermissao(Tela.ManifestoDestinatario, Tipo.CONSULTA);

            LogBLL.save(Tipo.ACESSO, Tela.ManifestoDestinatario.logAcessou(), Tela.ManifestoDestinatario);
            updateLinq();

            // Registers a class-wide handler, so it applies to every TextEdit of that type, not
            // only to this window's. Queuing SelectAll with BeginInvoke makes it run after the
            // focus change finishes rather than inside the GotFocus handler.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), DevExpress.Xpf.Editors.TextEdit.GotFocusEvent, new RoutedEventHandler(delegate (Object s, RoutedEventArgs e)
            {
                (s as DevExpress.Xpf.Editors.TextEdit).Dispatcher.BeginInvoke(new SimpleDelegate((s as DevExpress.Xpf.Editors.TextEdit).SelectAll), new object[] { });
            }));
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Each call replaces the grid's source with a new one, so paging restarts from skip 0 with
        /// the current filter.
        /// </summary>
        public void updateLinq()
        {
            try
            {
                var source = new InfiniteSource { ElementType = typeof(ManifestoDestinatario), AreSourceRowsThreadSafe = true };
                // Each source subscribes its own Dispose to Unloaded, so every source created over
                // the window's life is disposed when the window unloads.
                Unloaded += delegate { source.Dispose(); };
                // The source raises FetchRows whenever the grid needs another page; e.Skip holds
                // the number of rows already loaded.
                source.FetchRows += (o, e) =>
                {
                    var result = FetchRows(e);
                    e.Result = result.Rows;
                    e.HasMoreRows = result.HasMoreRows;
                };
                gridNotas.ItemsSource = source;
            }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }

        /// <summary>
        /// Static and driven only by its arguments plus Login and the static filter flag.
        /// </summary>
        private static FetchRowsResult FetchRows(FetchRowsEventArgs e)
        {
            var data = list(filtrarSemManifesto, Login.get.Filial.Codigo, e.Skip, Login.get.User.Linhas);
            // A page counts as having more rows only when it came back full. With Linhas = 50, a
            // first fetch of 50 rows asks again at skip 50; a fetch of 20 then stops paging. If
            // exactly 50 rows exist, one extra fetch returns 0 and ends it.
            return new FetchRowsResult(data.ToArray(), data.Count == Login.get.User.Linhas, null);
        }
        #endregion

        #region Ações
        private void biSincronizarUltimas_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Resumes from the branch's last stored NSU, so only newer documents are requested.
            sincronizar(FilialBLL.lastNSU(Login.get.Filial.Codigo));
        }

        private void biSincronizarTodas_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Passing 0 requests the full history from the start.
            sincronizar(0);
        }

        private void biManifestoConfirmar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            manifestoConfirmar();
        }

        private void biManifestoCiencia_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            manifestoCiencia();
        }

        private void biManifestoDesconhecimento_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            manifestoDesconhecimento();
        }

        private void biManifestoNaoRealizado_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            manifestoNaoRealizado();
        }

        private void biVisualizarTodas_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            visualizarTodas();
        }

        private void biVisualizarSemManifesto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            visualizarSemManifesto();
        }

        private void biImportarXML_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            importarXML();
        }
        #endregion

        #region Métodos Privados
        private void manifestoConfirmar()
        {
            try
            {
                bStatus.Content = string.Empty;
                validSelectedRow();

                App.setSplashScreen("Enviando manifesto...");

                // Sends one event per selected row, keyed by its access key. An exception on any
                // row skips the remaining rows and the refresh; events already sent stay sent.
                foreach (int i in tableView1.Grid.GetSelectedRowHandles())
                    sendManifestoDestinatario(Login.get.Filial, gridNotas.getStringValueFromSelectedItem(i, "ChaveAcesso"), Movimento_NFe_Evento.TIPO_EVENTO.CONFIRMACAO_DA_OPERACAO, NOME_EVENTO.CONFIRMACAO_DA_OPERACAO.toStringDescription());

                // Reloads the grid so the new manifest status appears.
                gridNotas.RefreshData();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                // The IsActive guard matters because validSelectedRow can throw before the splash
                // screen is shown.
                if (DXSplashScreen.IsActive) App.hideSplashScreen();
            }
        }

        /// <summary>
        /// Same flow as manifestoConfirmar, but sends the acknowledgement (ciência) event.
        /// </summary>
        private void manifestoCiencia()
        {
            try
            {
                bStatus.Content = string.Empty;
                validSelectedRow();

                App.setSplashScreen("Enviando manifesto...");
                foreach (int i in tableView1.Grid.GetSelectedRowHandles())
                    sendManifestoDestinatario(Login.get.Filial, gridNotas.getStringValueFromSelectedItem(i, "ChaveAcesso"), Movimento_NFe_Evento.TIPO_EVENTO.CIENCIA_DA_OPERACAO, NOME_EVENTO.CIENCIA_DA_OPERACAO.toStringDescription());

                gridNotas.RefreshData();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive) App.hideSplashScreen();
            }
        }

        /// <summary>
        /// Same flow, sending the unknown-operation event.
        /// </summary>
        private void manifestoDesconhecimento()
        {
            try
            {
                bStatus.Content = string.Empty;
                validSelectedRow();

                App.setSplashScreen("Enviando manifesto...");
                foreach (int i in tableView1.Grid.GetSelectedRowHandles())
                    sendManifestoDestinatario(Login.get.Filial, gridNotas.getStringValueFromSelectedItem(i, "ChaveAcesso"), Movimento_NFe_Evento.TIPO_EVENTO.DESCONHECIMENTO_DA_OPERACAO, NOME_EVENTO.DESCONHECIMENTO_DA_OPERACAO.toStringDescription());

                gridNotas.RefreshData();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive) App.hideSplashScreen();
            }
        }

        /// <summary>
        /// Same flow, sending the operation-not-performed event.
        /// </summary>
        private void manifestoNaoRealizado()
        {
            try
            {
                bStatus.Content = string.Empty;
                validSelectedRow();

                App.setSplashScreen("Enviando manifesto...");
                foreach (int i in tableView1.Grid.GetSelectedRowHandles())
                    sendManifestoDestinatario(Login.get.Filial, gridNotas.getStringValueFromSelectedItem(i, "ChaveAcesso"), Movimento_NFe_Evento.TIPO_EVENTO.OPERACAO_NAO_REALIZADA, NOME_EVENTO.OPERACAO_NAO_REALIZADA.toStringDescription());

                gridNotas.RefreshData();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive) App.hideSplashScreen();
            }
        }

        private void visualizarTodas()
        {
            try
            {
                bStatus.Content = string.Empty;
                // Clears the filter; updateLinq then reloads from the first page.
                filtrarSemManifesto = false;
                updateLinq();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void visualizarSemManifesto()
        {
            try
            {
                bStatus.Content = string.Empty;
                // Restricts the list to records without a manifest; the flag is read on every
                // later fetch.
                filtrarSemManifesto = true;
                updateLinq();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void importarXML()
        {
            try
            {
                bStatus.Content = string.Empty;
                // Only one record is imported at a time.
                validSelectedRow(false);

                ManifestoDestinatario manifesto = @get(gridNotas.getIdeFromSelectedItemAndValidateRow());

                // Downloads the XML only for a record that has an Ide but no stored document. The
                // result is saved, so later imports of the same record skip the download.
                if (manifesto.Ide.isNotEmpty() && manifesto.XmlDocumento.isEmpty())
                {
                    string xml = NFeBLL.getXmlDownloadNfe(Login.get.Filial, manifesto.ChaveAcesso);
                    manifesto.XmlDocumento = NFeBLL.nfeDownloadXML(Login.get.Filial, manifesto.ChaveAcesso, xml, true);
                    saveXmlDocumento(manifesto);
                }

                EntradaUI entradaUI = new EntradaUI(manifesto.ChaveAcesso, manifesto.XmlDocumento);

                // This is checked after EntradaUI is built but before it is shown, so a missing
                // default operation reports to the status label and no dialog opens.
                if (entradaUI.configTela.OperacaoPadrao.isZero()) throw new Util.Exceptions.ExceptionFP("Operação padrão não configurada na tela de Entrada.");

                entradaUI.ShowDialog();

                // Reloads after the modal dialog closes so any status change from the entry shows
                // up.
                updateLinq();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void sincronizar(int nsu)
        {
            try
            {
                bStatus.Content = string.Empty;
                App.setSplashScreen("Retornando últimas notas...");
                // listNFs brings in records from the given NSU onward; the grid is rebuilt
                // afterwards to show them.
                listNFs(Login.get.Filial, nsu);
                updateLinq();
            }
            catch (Exception ex)
            {
                // The splash screen is hidden here and again in finally. The IsActive check keeps
                // the second call from running when it is already hidden.
                if (DXSplashScreen.IsActive) App.hideSplashScreen();
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive) App.hideSplashScreen();
            }
        }

        private void validSelectedRow(bool multiRows = true)
        {
            // With no selected row, raises an error that the callers' catch blocks show in the
            // status label.
            if (tableView1.Grid.GetSelectedRowHandles().Length.isZero()) throw new Util.Exceptions.ExceptionFP("Selecione um manifesto.");
            // With multiRows false, two or more selected rows are rejected; with multiRows true,
            // three selected rows pass.
            if (tableView1.Grid.GetSelectedRowHandles().Length > 1 && !multiRows) throw new Util.Exceptions.ExceptionFP("Selecione apenas um manifesto.");
        }
        #endregion

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape closes the window.
            if (e.Key.Equals(Key.Escape)) Close();
        }

        private void biCopiarChaveAcesso_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow(false);
                ManifestoDestinatario mn = gridNotas.getSelectedItem<ManifestoDestinatario>();
                // Reached only when exactly one row is selected.
                Clipboard.SetText(mn?.ChaveAcesso);

                bStatus.Content = "Copiado: " + mn?.ChaveAcesso;
            }
            catch (Exception ex)
            {
                // Shows the full exception message instead of the short one used by the other
                // actions.
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
    }
}
