/*
 * Links the items of an invoice XML to registered products and turns them into product lines of a
 * Movimento. The constructor validates access, deep-clones the caller's Movimento into selObj,
 * empties its product and referenced-document lists and validates it. The XML comes either from a
 * file dialog or, when the text box holds a 44-character value that is not an existing file, from
 * a two-step download through NFeBLL. fillXML converts that XML into lines of selObj. Every link,
 * whether from search, new product or the shortcut combo, goes through fillItemSearched, which
 * refreshes the counters and rebinds the grid. On confirm, selObj is replaced by MovimentoBLL's
 * result and the window closes with a true DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using DevExpress.Xpf.Grid;
using Entity;
using BLL;
using Util.Extensions;
using Util.Exceptions;
using Util.CustomClasses;
using DevExpress.Xpf.Ribbon;
using Entity.Parameter;
using Entity.Configs;
using DevExpress.Xpf.Editors;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using MibeVio.Estoque.ProdutoUIs;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using Util;

namespace MibeVio.Comercial.SaidaUIs
{
    public partial class SaidaUI_ImportXML : DXRibbonWindow, IDisposable
    {
        #region Dispose
        public void Dispose()
        {
        }
        #endregion

        #region Global
        /// <summary>
        /// The caller reads this after a true DialogResult; it starts as a deep clone of the
        /// constructor argument and is replaced by the confirm step, and it is passed by ref to the
        /// XML conversion.
        /// </summary>
        public Movimento selObj = new Movimento();
        /// <summary>
        /// Rebuilt from selObj.ProdutosOnlyEntradaSaida on every grid refresh, so it keeps no state
        /// of its own between refreshes.
        /// </summary>
        private ObservableCollection<Movimento_Produto> collectionMovProd = new ObservableCollection<Movimento_Produto>();
        /// <summary>
        /// The same instance is passed to every product search window opened from here.
        /// </summary>
        private SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter();

        /// <summary>
        /// Lets a method group such as TextEdit.SelectAll be queued on the dispatcher.
        /// </summary>
        private delegate void SimpleDelegate();
        #endregion

        #region construtores
        public SaidaUI_ImportXML(Movimento obj)
        {
            InitializeComponent();

            // These checks run before any state is touched: active user, then the mandatory
            // permission for this screen, then the access log entry; a failure throws out of the
            // constructor and the window is never shown.
            App.valCurrentUserActive();
            CommonBLL.valPermissao(Tela.Permite_ImportarProdutosXML_Saida, Tipo.Obrigatorio);
            LogBLL.save(BLL.Tipo.Historico, Tela.Permite_ImportarProdutosXML_Saida.logAcessou(), Tela.Permite_ImportarProdutosXML_Saida);
            // Default client data is filled on the caller's object before cloning, so the clone
            // starts with it.
            obj.Cli_For = Cli_ForBLL.fillDadosPadrao(obj.Cli_For);
            // Edits stay off the caller's Movimento until confirm; the product and
            // referenced-document lists are emptied because the XML fills them.
            selObj = obj.deepCloneByExpressionTree();
            selObj.Produtos.Clear();
            selObj.DocumentosReferenciados.Clear();
            validOpenWindow();
            lliAtalho.Visibility = Visibility.Collapsed;
            // Class handler for TextEdit focus: SelectAll is queued with BeginInvoke so it runs
            // after the current focus processing has finished.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                TextEdit textBox = s as TextEdit;
                textBox.Dispatcher.BeginInvoke(new SimpleDelegate(textBox.SelectAll));
            }));
        }
        #endregion

        #region valida
        private void validOpenWindow()
        {
            // The checks run in order, and the first missing client, seller or operation, or an
            // already effectivated movement, throws ExceptionFP with its message.
            CommonBLL.verifBlockedByModoBridge();//bridge
            if (selObj.Cli_For.Ide.isEmpty()) throw new ExceptionFP("Não foi possível identificar o cliente selecionado");
            if (selObj.Vendedor.Ide.isEmpty()) throw new ExceptionFP("Não foi possível identificar o vendedor selecionado.");
            if (selObj.Operacao.Codigo.isZero()) throw new ExceptionFP("Não foi possível identificar a operação selecionada.");
            if (selObj.Efetivado) throw new ExceptionFP("Movimento já efetivado.");
        }
        #endregion

        #region XML
        private void callLocalizar()
        {
            try
            {
                // Example: a 44-character value with no file of that name goes to the download;
                // any other text, including an empty box or an existing path, opens the file
                // dialog.
                if ((txtArquivo.Text.Length == 44 && !File.Exists(txtArquivo.Text)))
                    downloadXml();
                else
                    readFileXML();
            }
            catch (Exception ex)
            {
                // Errors from either path end as status text and do not reach the click or key
                // handlers.
                bStatus.Content = ex.Message;
            }
        }

        private void btnLocalizar_Click(object sender, RoutedEventArgs e)
        {
            callLocalizar();
        }

        private void downloadXml()
        {
            try
            {
                // The splash is shown only if it is not already up; fillXML does the same and
                // closes it in its own finally, so the IsActive check below avoids a second close.
                if (!DXSplashScreen.IsActive)
                    DXSplashScreen.Show<SplashScreen_View>();

                DXSplashScreen.SetState("Aguarde fazendo download do XML...");

                // Accents are removed from the typed key before both service calls.
                String chaveNFe = txtArquivo.Text.removeAccents();
                // The first call's result is handed to the second together with the same branch
                // and key, and the second returns the XML text given to fillXML.
                String xmlDownload = NFeBLL.getXmlDownloadNfe(Login.get.Filial, chaveNFe);
                String nfeXml = NFeBLL.nfeDownloadXML(Login.get.Filial, chaveNFe, xmlDownload);
                fillXML(nfeXml);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        private void readFileXML()
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            // The dialog starts in the application's base directory and accepts a single existing
            // file.
            dlg.InitialDirectory = Convert.ToString(AppDomain.CurrentDomain.BaseDirectory);
            dlg.Multiselect = false;
            dlg.DefaultExt = ".xml";
            dlg.Filter = "XML (*.xml)|*.xml|All files(*.*)|*.*";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            System.Windows.Forms.DialogResult result = dlg.ShowDialog();

            // On cancel nothing changes: the box keeps its text and no XML is read.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                txtArquivo.Text = dlg.FileName;
                fillXML(File.ReadAllText(txtArquivo.Text));
            }

        }

        private void fillXML(String xml)
        {

            try
            {
                if (!DXSplashScreen.IsActive)
                    DXSplashScreen.Show<SplashScreen_View>();

                DXSplashScreen.SetState("Aguarde estou carregando o XML e localizando os produtos...");
                bStatus.Content = string.Empty;
                // DoEvents lets the new splash text render before the conversion occupies the UI
                // thread.
                App.DoEvents();
                // Passed by ref so the conversion can fill or replace selObj; the found counter
                // then shows how many lines it produced.
                MovimentoBLL.XMLToMovSaida(ref selObj, xml);
                lblItensXML_Encontrados.Text = selObj.ProdutosOnlyEntradaSaida.Count.ToString();
                // The linked counter and its color are updated before the grid is rebound.
                fillItemXML();
                fillGridProdutos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();

            }
            finally
            {
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }

        private int getTotalRelacionados()
        {
            // Counts lines that have a product code, i.e. lines already linked. Example: 5 lines
            // with 3 codes set gives 3.
            int itensRelacionados = 0;
            foreach (Movimento_Produto prod in selObj.Produtos)
            {
                if (!String.IsNullOrEmpty(prod.Produto.Codigo))
                    itensRelacionados++;
            }
            return itensRelacionados;
        }

        private String getXML__InnerText(XmlNodeList nodes)
        {
            // Returns the inner text of the first node, or an empty string when the list is empty.
            if (nodes.Count > 0)
            {
                return ((XmlElement)nodes[0]).InnerText;
            }
            return String.Empty;
        }
        #endregion

        private void fillGridProdutos()
        {
            gridProdutos.ItemsSource = null;//para não dar erro na grid!
            gridProdutos.RefreshData(); //para não dar erro na grid!
            //no invoke - coloquei para gerar o link entre produto do xml e o produto no banco
            this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                // Runs at ContextIdle, after pending work on the dispatcher, and binds a fresh
                // collection built from selObj's current lines.
                collectionMovProd = new ObservableCollection<Movimento_Produto>(selObj.ProdutosOnlyEntradaSaida);
                gridProdutos.ItemsSource = collectionMovProd;
                gridProdutos.RefreshData();
            }));
            // The DataContext is set right away, before the deferred rebind runs.
            gridProdutos.DataContext = selObj.ProdutosOnlyEntradaSaida;
            gridProdutos.RefreshData();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // False tells the caller that nothing was imported.
            DialogResult = false;
            Close();
        }

        private void btnLocalizarProduto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchProduto();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #region localizar produto
        private void callSearchProduto()
        {
            // Opens the search with empty starting text; after it closes, the chosen product is
            // reloaded by code through ProdutoBLL before being linked.
            using (MibeVio.Estoque.ProdutoSearchUI ui = new MibeVio.Estoque.ProdutoSearchUI(string.Empty, this.superBuscaProdutoParameter, Produto_Search_Config.WINDOWS_PROD_SEARCH.SAIDA))
            {
                ui.ShowDialog();
                Produto selectedObj = ProdutoBLL.get(ui.selectedObject.Codigo);
                this.fillItemSearched(selectedObj);
            }
        }

        private void fillItemXML()
        {
            lblItensXML_Relacionados.Text = getTotalRelacionados().ToString();

            // The counters are compared as text; equal means every found line is linked. Example:
            // "4" and "4" gives the first color, "4" and "3" the second.
            if (lblItensXML_Encontrados.Text.Equals(lblItensXML_Relacionados.Text))
            {
                BrushConverter bc = new BrushConverter();
                Brush br = (Brush)bc.ConvertFromString("#10cfbd"); //verde claro
                llyRelacionados.Background = br;
            }
            else
            {
                BrushConverter bc = new BrushConverter();
                Brush br = (Brush)bc.ConvertFromString("#6d5cae"); //roxo
                llyRelacionados.Background = br;
            }
        }

        private void verificaGrade(ref Produto p)
        {
            try
            {
                // The grade picker opens only for a product with a grade and no grade chosen yet.
                if (p.isGrade() && string.IsNullOrEmpty(p.SelectedGrade.Codigo))
                    this.callGradeProduto(ref p);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void callGradeProduto(ref Produto p)
        {
            try
            {
                using (ProdutosUI_SearchGrade ui = new ProdutosUI_SearchGrade(p))
                {
                    Boolean? v = ui.ShowDialog();
                    // A confirmed dialog yields the product with its chosen grade; otherwise p
                    // becomes a new Produto. Dialog errors go to the status bar and leave p
                    // unchanged.
                    p = v.Value ? ui.selProduto : new Produto();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void fillItemSearched(Produto prod)
        {
            // The grade picker may replace the product before it is linked.
            verificaGrade(ref prod);

            if (!String.IsNullOrEmpty(prod.Codigo))
            {
                // The line number is parsed from the first column's display text in the first
                // selected row, so that column must show the Linha value used in the lookups
                // below.
                Int32 item = Int32.Parse(gridProdutos.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString());
                cbeAtalho.EditValue = null;
                selObj.Produtos.Find(i => i.Linha.Equals(item)).Produto = prod;

                String codXML = selObj.Produtos.Find(e => e.Linha == item).Produto__Codigo_XML;
                string codEan = selObj.Produtos.Find(e => e.Linha == item).ProdutoXML.Codigo_EAN;

                selObj.Produtos.FindAll(i => i.Produto__Codigo_XML.Equals(codXML) && i.ProdutoXML.Codigo_EAN.Equals(codEan)).ForEach(i =>
                {
                    i.Produto = prod;
                    // The box quantity comes from the product's supplier entry for this movement's
                    // client, or 1 when there is none; for a non-fractional product it is cut to a
                    // whole number.
                    i.getQtde_Caixas_Com = i.Produto.Fornecedores.Where(e => e.Cli_For__Ide.Equals(selObj.Cli_For.Ide)).FirstOrDefault()?.Caixa_Com ?? 1;
                    if (!i.Produto.Fracionado) i.getQtde_Caixas_Com = (Decimal)i.getQtde_Caixas_Com.toInt();
                    i.Vendedor = this.selObj.Vendedor;
                    // CFOP is looked up from tax class, operation and client state only when the
                    // operation type is Entrada.
                    if (this.selObj.Operacao.Tipo.Equals(Operacao.TIPO.Entrada.toStringDescription()))
                        i.CFOP = ClasseImpostoOperacaoBLL.get(i.Produto.ClasseImposto.Ide, this.selObj.Operacao.Codigo, selObj.Cli_For.UF).Cfop.Codigo;
                    // The branch's Simples flag decides the ICMS code: Simples sets CSOSN 900 with
                    // an empty CST and, for Entrada, zeroes the FCP and deson values; otherwise
                    // CST 90 with an empty CSOSN.
                    if (Login.get.Filial.OptanteSimples)
                    {
                        i.ICMS_CST = String.Empty;
                        i.CSOSN = "900";
                        if (this.selObj.Operacao.Tipo.Equals(Operacao.TIPO.Entrada.toStringDescription()))
                        {
                            i.pFCP = i.vFCP = i.pFCPSTRet = i.pFCPUFDest = i.vBCFCP = i.vBCFCPSTRet = i.vBCFCPUFDest = i.vFCPSTRet = i.vFCPUFDest = i.vICMSDeson = default(Decimal);
                        }
                    }
                    else
                    {
                        i.CSOSN = String.Empty;
                        i.ICMS_CST = "90";
                    }
                });
                fillGridProdutos();//itemsSource foi modificado - por isso esse preenchimento 2 vezes
            }
            // Counters are refreshed even when nothing was linked.
            fillItemXML();
        }

        /// <summary>
        /// Verifica se tem alguma linha selecionada e se a mesma contem apenas 1
        /// </summary>
        private void validSelectedRow()
        {
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }

        private void callNewProduto()
        {
            // Throws unless exactly one row is selected, so the row read below exists.
            validSelectedRow();
            Int32 item = Int32.Parse(gridProdutos.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString());
            // A product is built from that line's XML data; the edit window gets a clone, so
            // changes in the dialog do not touch this object.
            Produto prod = ProdutoBLL.searchProdutoCreateInXml(this.selObj, item);
            using (MibeVio.Estoque.ProdutoUI ui = new MibeVio.Estoque.ProdutoUI((Produto)Util.CustomClasses.Converter.Clone(prod), true) { closeOnDialog = true })
            {
                // Only a saved product is linked, and it goes through the same path as a searched
                // one.
                if (ui.ShowDialog().GetValueOrDefault())
                {
                    this.fillItemSearched(ui.obj);
                }
            }
        }
        #endregion

        private void btnNovoProduto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callNewProduto();
            }
            catch (Exception ex)
            {

                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void gridControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            fillItem();
        }

        private void fillItem()
        {
            // If no row is selected there is nothing to show, so the mouse handler returns early.
            if (tableView1.Grid.GetSelectedRowHandles().Length == 0) return;
            // Same parse as in fillItemSearched: the first column of the first selected row gives
            // the line number.
            Int32 item = Int32.Parse(gridProdutos.GetCellDisplayText(Int32.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString());

            // The index into selObj.Produtos is found by the invoice line number, so it does not
            // depend on the grid's sorting, filtering or row subset.
            Int32 vIndex = selObj.Produtos.FindIndex(i => i.Linha.Equals(item));

            txtItem.EditValue = item;
            // Lines whose listProdutosXML has entries show the shortcut combo bound to that list;
            // other lines hide it and unbind it.
            if (selObj.Produtos[vIndex].listProdutosXML.Count > 0)
            {
                lliAtalho.Visibility = Visibility.Visible;
                cbeAtalho.DataContext = selObj.Produtos[vIndex].listProdutosXML;
            }
            else
            {
                lliAtalho.Visibility = Visibility.Collapsed;
                cbeAtalho.DataContext = null;
            }
        }//fim do fillItens

        private void cbeAtalho_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Delete and Backspace are handled.
            if (e.Key != Key.Delete && e.Key != Key.Back)
                return;
            ComboBoxEdit comboBoxEdit = (ComboBoxEdit)sender;
            // When null input is allowed and the whole text is selected, the value is cleared and
            // the key is marked handled so the editor does not process it.
            if (comboBoxEdit.AllowNullInput && (comboBoxEdit.SelectionLength == comboBoxEdit.Text.Length))
            {
                comboBoxEdit.EditValue = null;
                e.Handled = true;
            }
        }

        private void cbeAtalho_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ComboBoxEdit comboBoxEdit = (ComboBoxEdit)sender;
            // A cleared combo passes a new Produto; a chosen item is reloaded by code so the full
            // record is linked.
            if (comboBoxEdit.EditValue == null)
                this.fillItemSearched(new Produto());
            else
                this.fillItemSearched(ProdutoBLL.get((comboBoxEdit.SelectedItem as Produto).Codigo));
        }//fim do cbeAtalho_SelectedIndexChanged

        #region valida
        private void validForm()
        {
            // The linked counter label is parsed, so it must be current; the quantity check covers
            // every line of selObj.Produtos, not only the grid's lines.
            if (Int32.Parse(lblItensXML_Relacionados.Text) <= 0) throw new ExceptionFP("Ao menos 1 produto deve ser relacionado no XML.");
            if (selObj.Produtos.Exists(x => x.Qtde <= 0)) throw new ExceptionFP("Qtde total não pode ser zero ou negativa.");
        }

        #endregion

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                validForm();
                // The returned movement replaces selObj for the caller; the window closes only if
                // this returns without throwing.
                selObj = MovimentoBLL.confirmImportXML_Saida(this.selObj);
                DialogResult = true;
                Close();
            }
            catch (ExceptionFP EX)
            {
                bStatus.Content = EX.getExceptionMessage();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }//fim do btnConfirmar_Click

        private void txtArquivo_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter searches only when the box has text.
            if (e.Key == Key.Return)
            {
                if (!string.IsNullOrEmpty(txtArquivo.Text))
                {
                    callLocalizar();
                }
            }
        }
        #region Validade


        private void TableView1_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            try
            {
                // Rows that are not Movimento_Produto are ignored.
                if (e.Row == null || !(e.Row is Entity.Movimento_Produto))
                    return;

                var mp = (Movimento_Produto)e.Row;

                // The BLL check gets the new value as a decimal, 0 for null, and rejects the edit
                // by throwing.
                BLL.Movimento_ProdutoBLL.validCellToEditImposto(mp, e.Cell.Property, e.Column.FieldName, e.Value == null ? 0 : e.Value.ToString().toDecimal());

                // The edit is committed before the line is flagged, so the row already holds the
                // new value.
                tableView1.CommitEditing();

                // Marks the line as changed from the XML and records the current user.
                mp.AlteradoXml = true;
                mp.AlteradoXmlPor = Login.get.User.Ide;

                // Only the Qtde column triggers a recalculation, with the old value from the cell
                // and the new one from the event. Example: editing 10 to 12 calls
                // recalculaValoresByNewQtde(12, 10).
                if (e.Column.FieldName.Equals(Tool.GETNAME<Decimal>(i => mp.Qtde)))
                {
                    Decimal oldQtde = e.Cell.Value == null ? 0 : e.Cell.Value.ToString().toDecimal();
                    Decimal newQtde = e.Value == null ? 0 : e.Value.ToString().toDecimal();
                    mp.recalculaValoresByNewQtde(newQtde, oldQtde);
                }
            }
            catch (Exception ex)
            {
                // Any failure cancels the row edit and shows the message, so nothing propagates
                // out of the grid event.
                this.tableView1.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void TableView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            Movimento_Produto mp = (Movimento_Produto)e.Row;
            var property = mp.GetType().GetProperty(e.Column.FieldName, BindingFlags.Public | BindingFlags.Instance);
            // A null written to a writable public string property is replaced by an empty string.
            // Example: clearing a text cell stores "" instead of null.
            if (e.Value == null && null != property && property.PropertyType.Equals(typeof(String)) && property.CanWrite)
                property.SetValue(mp, String.Empty, null);
        }
        #endregion
    }
}
