/*
 * Imports an incoming NF-e XML, read from a file or downloaded by its 44-character key, into a
 * stock entry, where the user matches the issuer to a supplier and each note line to a product
 * before confirming. Reading runs callLocalizar, then downloadXml or readFileXML, then fillXML,
 * which parses into selObj, checks for a duplicate note, fills the CST and CFOP grids and calls
 * fillFornec; that ends in carregarItens, which rebuilds the lines whenever the supplier changes.
 * selObj is a clone of the caller's entry, and collectionMovProd, the product grid's source,
 * becomes selObj.Produtos on confirmation.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Windows;
using System.Reflection;
using Entity;
using Util.Extensions;
using System.Windows.Input;
using Entity.Parameter;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using DevExpress.Xpf.LayoutControl;
using System.Collections.Generic;
using System.Reflection.Emit;
using DevExpress.Xpf.Editors.Settings;
using System.Collections.ObjectModel;
using System.Drawing.Printing;

namespace MibeVio.Estoque.EntradaUIs
{
    public partial class EntradaUI_ImportXML : DevExpress.Xpf.Core.ThemedWindow, IDisposable
    {
        // Objetos
        private Entity.Configs.Entrada_Config entradaConfig;
        /// <summary>
        /// The caller's entry as received. The shown code never edits it and only clones it: once
        /// into selObj in the constructor, and again in verificaNotaDuplicada to undo a rejected
        /// read.
        /// </summary>
        private Entity.Movimento movOriginal = new Entity.Movimento();
        /// <summary>
        /// The working entry that every step edits. Its reference changes when the XML parser
        /// replaces it through ref and when a rejected duplicate restores it from movOriginal, so
        /// code holding an older reference stops seeing later changes.
        /// </summary>
        public Entity.Movimento selObj = new Entity.Movimento();
        /// <summary>
        /// Filled from the config's Codigo_Padrao in the constructor and passed unchanged to both
        /// XML parsers, MovimentoBLL.XMLToMovEntrada and Movimento_ProdutoBLL.XMLToMov_Prod, and to
        /// nothing else.
        /// </summary>
        private string strField = string.Empty;
        /// <summary>
        /// Price table chosen by the caller; it is only read when the import is confirmed.
        /// </summary>
        private Entity.TabelaPreco selTabela = new Entity.TabelaPreco();
        /// <summary>
        /// Holds the issuer data parsed from the XML when that issuer is not registered, so the
        /// new-supplier form can start prefilled with it.
        /// </summary>
        private Entity.Cli_For fornecedorParaAdicionar = new Entity.Cli_For();
        /// <summary>
        /// The seven sel* fields from here on hold the supplier defaults shown on the Padrões tab.
        /// fillFornec loads them from the current supplier, the search, lost-focus and new handlers
        /// replace them one by one, and btnSalvarPadroes_Click writes them back onto
        /// selObj.Cli_For.
        /// </summary>
        private Entity.Classe selClasse = new Entity.Classe();
        private Entity.Subclasse selSubclasse = new Entity.Subclasse();
        private Entity.Grupo selGrupo = new Entity.Grupo();
        private Entity.Familia selFamilia = new Entity.Familia();
        private Entity.Marca selMarca = new Entity.Marca();
        private Entity.Area_Impressao selArea_Impressao = new Entity.Area_Impressao();
        private Entity.Classificacao_Mercadologica selClassMercad = new Entity.Classificacao_Mercadologica();
        /// <summary>
        /// Set by verificaFornecedorAlterado, which compares the supplier Ide before and after a
        /// pick; carregarItens only reparses the product lines when it is true. fillXML does not
        /// set it, so after a read it keeps the value left by the last pick.
        /// </summary>
        private bool fornecedorAlterado = false;
        /// <summary>
        /// Tracks cbIndicador_Escala through its SelectedIndexChanged handler and is copied into
        /// the supplier when the defaults are saved.
        /// </summary>
        private string indicadorEsacala = string.Empty;
        /// <summary>
        /// Every price table from TabelaPrecoBLL.listAll, loaded once in the constructor as the
        /// item source of cbxTabelaFornecedor.
        /// </summary>
        private List<Entity.TabelaPreco> listTabelaPreco = new List<Entity.TabelaPreco>();
        /// <summary>
        /// The table looked up from the text in cbxTabelaFornecedor when a default table is added;
        /// an empty Ide here makes validAddTabelaPreco reject the add.
        /// </summary>
        private Entity.TabelaPreco selTabelaPreco = new Entity.TabelaPreco();
        /// <summary>
        /// The supplier price-table row last picked by a double-click or a delete on gridTblPreco.
        /// </summary>
        private Entity.CliForTabelaPrecoPadrao selCliForTblPrecoPadrao = new Entity.CliForTabelaPrecoPadrao();
        /// <summary>
        /// Both code lists are rebuilt from selObj by fillGridCst and fillGridCfop, bound to their
        /// grids and passed on at confirmation; listCst is also saved row by row together with the
        /// supplier defaults.
        /// </summary>
        private List<Entity.Cst> listCst = new List<Entity.Cst>();
        private List<Entity.Cfop> listCfop = new List<Entity.Cfop>();
        private List<Entity.ClasseImposto> listClasseImposto = new List<Entity.ClasseImposto>();
        /// <summary>
        /// The XML text from the constructor or from the last download. readFileXML empties it, and
        /// an empty value tells carregarItens to read the file named in txtArquivo again instead.
        /// </summary>
        private string xml = string.Empty;
        /// <summary>
        /// The key that xml belongs to; downloadXml reuses xml without downloading only while
        /// txtArquivo still shows this key.
        /// </summary>
        private string chaveXml = string.Empty;
        /// <summary>
        /// Source of gridProdutos, replaced on every rebind by fillGridProdutos; at confirmation
        /// its contents become selObj.Produtos.
        /// </summary>
        private ObservableCollection<Entity.Movimento_Produto> collectionMovProd = new ObservableCollection<Entity.Movimento_Produto>();
        /// <summary>
        /// Passed unchanged to every product search opened from this window.
        /// </summary>
        private Entity.Parameter.SuperBuscaProdutoParameter superBuscaProdutoParameter = new Entity.Parameter.SuperBuscaProdutoParameter(null, false, false, false);

        //Metodos
        public EntradaUI_ImportXML(Entity.Configs.Entrada_Config config, Entity.Movimento obj, Entity.TabelaPreco tabela, string chaveXML = "", string xml = "")
        {
            InitializeComponent();
            entradaConfig = config;
            movOriginal = obj;
            // The entry is edited as a clone so the caller's object stays untouched until the
            // import is confirmed; verificaNotaDuplicada clones movOriginal again to roll back.
            selObj = (Entity.Movimento)obj.Clone();
            strField = entradaConfig.Codigo_Padrao;
            selTabela = tabela;
            cbxClasseImposto.ItemsSource = BLL.ClasseImpostoBLL.listAll().OrderBy(i => i.Nome).ToList();
            listTabelaPreco = BLL.TabelaPrecoBLL.listAll(false, false, true);
            cbxTabelaFornecedor.ItemsSource = listTabelaPreco;
            cbxTabelaFornecedor.RefreshData();
            // The rounding combos are filled before any supplier is shown, because fillFornec
            // selects their entries by value.
            fillCombosArredondamento();
            // validOpenWindow checks selObj, so it has to come after the clone; if it throws, the
            // constructor throws and the caller receives no window.
            validOpenWindow();
            // The chained assignment puts the same key in the text box and in chaveXml. A
            // non-empty chaveXml makes DXRibbonWindow_ContentRendered start a read, and when an
            // xml was also passed, downloadXml finds the box equal to chaveXml and uses that text
            // without downloading.
            txtArquivo.EditValue = chaveXml = chaveXML;
            this.xml = xml;
            // The Produtos ribbon group and the shortcut combo start hidden;
            // tabDados_SelectionChanged shows the group on the products tab, and fillItem shows
            // the combo for a line that has alternative products.
            rpgProdutos.IsVisible = false;
            lliAtalho.Visibility = Visibility.Collapsed;
            // This handler is registered for every TextEdit class-wide in the application, so
            // focusing any TextEdit selects its text. It is registered again each time this window
            // is opened.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) => ((DevExpress.Xpf.Editors.TextEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((DevExpress.Xpf.Editors.TextEdit)s).SelectAll))));
            // The data tabs stay disabled until fillXML has read a note that passes the duplicate
            // check.
            tabDados.IsEnabled = false;
            // Grid editing is only allowed for users with permission to change the XML entry.
            tableView1.AllowEditing = BLL.CommonBLL.valPermissaoBool(Entity.Tela.PermiteAlterarXmlEntrada, BLL.Tipo.Alterar);
        }
        public void Dispose()
        {
        }
        private void validOpenWindow()
        {
            // This call runs before the Efetivado check, so anything it raises also stops the
            // constructor.
            BLL.CommonBLL.verifBlockedByModoBridge();
            // Validation runs in the constructor, so an entry that is already confirmed makes the
            // constructor throw and the window never opens.
            if (selObj.Efetivado) throw new Util.Exceptions.ExceptionFP("Movimento já efetivado, não é possível abrir.");
        }
        /// <summary>
        /// Parameterless delegate used in the constructor to queue TextEdit.SelectAll through
        /// Dispatcher.BeginInvoke, so the selection runs after the GotFocus event has been handled
        /// rather than inside it.
        /// </summary>
        private delegate void SimpleDelegate();
        private void callLocalizar()
        {
            // The status bar is cleared at the start of each read so only this read's message
            // remains.
            bStatus.Content = string.Empty;
            try
            {
                // A 44-character entry that is not an existing file path is treated as an access
                // key and downloaded; anything else, including a path of exactly 44 characters
                // that exists, goes through the file dialog instead of being read directly.
                if (txtArquivo.Text.Length == 44 && !File.Exists(txtArquivo.Text)) downloadXml();
                else readFileXML();
            }
            catch (Exception ex)
            {
                // downloadXml and fillXML report their own errors, so this catch shows what
                // escapes readFileXML, such as a failure in File.ReadAllText.
                bStatus.Content = ex.Message;
            }
        }
        private void downloadXml()
        {
            try
            {
                // The splash is shown only when none is open, and the finally below hides it
                // whether or not the download worked.
                if (!DevExpress.Xpf.Core.DXSplashScreen.IsActive) DevExpress.Xpf.Core.DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen, null);
                // An XML passed to the constructor, or already downloaded, is used directly for its
                // own key and the download is skipped; any other key is downloaded. The downloaded
                // text is also kept in xml for reparsing when the supplier changes.
                if (Util.Extensions.StringExtension.isEmpty(xml) || !txtArquivo.Text.Equals(chaveXml))
                {
                    // The typed key, with removeAccents applied, is what both NFe calls receive
                    // under the name cnpjCpf.
                    String cnpjCpf = Util.Extensions.StringExtension.removeAccents(txtArquivo.Text);
                    // getXmlDownloadNfe must run first, because the xMotivo it returns is an
                    // argument of nfeDownloadXML.
                    String xMotivo = BLL.NFeBLL.getXmlDownloadNfe(Entity.Login.get.Filial, cnpjCpf);
                    xml = BLL.NFeBLL.nfeDownloadXML(Entity.Login.get.Filial, cnpjCpf, xMotivo, true);
                    // The key is recorded only after both calls succeed, so a failed download
                    // leaves chaveXml on the previous key and the next attempt downloads again.
                    chaveXml = txtArquivo.Text;
                }
                // fillXML catches its own errors, so the catch here mainly reports failures of the
                // two download calls.
                fillXML(xml);
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
            }
        }
        private void readFileXML()
        {
            // The WinForms dialog allows one existing file, defaulting to .xml with an all-files
            // option.
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog
            {
                Multiselect = false,
                DefaultExt = ".xml",
                Filter = "XML (*.xml)|*.xml|All files(*.*)|*.*",
                CheckFileExists = true,
                CheckPathExists = true
            };
            System.Windows.Forms.DialogResult result = openFileDialog.ShowDialog();
            // Cancelling the dialog leaves the text box, xml and the loaded entry as they were.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen path replaces the text in txtArquivo, which carregarItens reads again
                // when the supplier changes.
                txtArquivo.Text = openFileDialog.FileName;
                // A file replaces any XML kept from a download, so a supplier change reparses this
                // file.
                xml = string.Empty;
                fillXML(File.ReadAllText(txtArquivo.Text));
            }
        }
        /// <summary>
        /// Shows a supplier on the Fornecedor tab, loads its defaults into the sel* fields and the
        /// Padrões controls, and ends by calling carregarItens, which decides whether the product
        /// lines must be rebuilt.
        /// </summary>
        private void fillFornec(Entity.Cli_For o)
        {
            // A code of 0, as on an empty supplier, shows as a blank box.
            txtCodFor.Text = o.Codigo > 0 ? o.Codigo.ToString() : string.Empty;
            txtNomeFor.Text = o.Nome;
            txtEndLogrFor.Text = o.Endereco;
            txtEndNumFor.Text = o.Numero;
            txtEndComplFor.Text = o.Complemento;
            txtEndBairroFor.Text = o.Bairro;
            txtEndCidadeFor.Text = o.Cidade;
            txtEndUFFor.Text = o.UF;
            txtEndCepFor.Text = o.CEP;
            cbFisica.selectIndexFromStringValue(o.FisicaJuridica);
            // fillCbFisica follows the selection above, since it picks the CPF or CNPJ mask from
            // the selected item before the document number is written into the masked box.
            fillCbFisica();
            txtCNPJFor.Text = o.CNPJ;
            txtIEFor.Text = o.Inscricao;
            txtFoneFor.Text = o.Fone1;
            // The defaults are loaded onto selObj.Cli_For, not onto the argument o. When fillXML
            // passes an empty supplier for an unregistered issuer, the boxes show the empty
            // supplier while selObj.Cli_For still holds the issuer parsed from the XML.
            selObj.Cli_For = BLL.Cli_ForBLL.fillDadosPadrao(selObj.Cli_For);
            // The sel* fields start from the supplier's own defaults, so saving the defaults
            // without touching the tab writes the same objects back.
            selClasse = selObj.Cli_For.ClasseObj;
            selSubclasse = selObj.Cli_For.SubclasseObj;
            selGrupo = selObj.Cli_For.GrupoObj;
            selFamilia = selObj.Cli_For.FamiliaObj;
            selMarca = selObj.Cli_For.MarcaObj;
            selArea_Impressao = selObj.Cli_For.Area_ImpressaoObj;
            selClassMercad = selObj.Cli_For.Classificacao_MercadologicaObj;
            // The price-table grid is rebound to the current supplier's list.
            fillListTblPreco();
            // Each code box shows blank for a code of 0, and its label shows the object's name.
            txtClasse.Text = selObj.Cli_For.ClasseObj.Codigo.Equals(0) ? string.Empty : selObj.Cli_For.ClasseObj.Codigo.ToString();
            lblClasse__Nome.Label = selObj.Cli_For.ClasseObj.Nome;
            txtSubclasse.Text = selObj.Cli_For.SubclasseObj.Codigo.Equals(0) ? string.Empty : selObj.Cli_For.SubclasseObj.Codigo.ToString();
            lblSubclasse__Nome.Label = selObj.Cli_For.SubclasseObj.Nome;
            txtGrupo.Text = selObj.Cli_For.GrupoObj.Codigo.Equals(0) ? string.Empty : selObj.Cli_For.GrupoObj.Codigo.ToString();
            lblGrupo__Nome.Label = selObj.Cli_For.GrupoObj.Nome;
            txtFamilia.Text = selObj.Cli_For.FamiliaObj.Codigo.Equals(0) ? string.Empty : selObj.Cli_For.FamiliaObj.Codigo.ToString();
            lblFamilia__Nome.Label = selObj.Cli_For.FamiliaObj.Nome;
            txtMarca.Text = selObj.Cli_For.MarcaObj.Codigo.Equals(0) ? string.Empty : selObj.Cli_For.MarcaObj.Codigo.ToString();
            lblMarca__Nome.Label = selObj.Cli_For.MarcaObj.Nome;
            txtArea_Impressao.Text = selObj.Cli_For.Area_ImpressaoObj.Codigo.Equals(0) ? string.Empty : selObj.Cli_For.Area_ImpressaoObj.Codigo.ToString();
            lblArea_Impressao__Nome.Label = selObj.Cli_For.Area_ImpressaoObj.Nome;
            // The classification is shown only as a built name in its label; its text box is not
            // filled here.
            lbltxtClassificacao_Mecadologica_Nome.Label = montaNomeClassificacaoMercadologica(selObj.Cli_For.Classificacao_MercadologicaObj);
            cbIndicador_Escala.selectIndexFromStringValue(selObj.Cli_For.Indicador_Escala.ToString());
            // Rounding type and amount are selected by their integer values, and the amount box is
            // then enabled according to the type.
            cbxTipoArredondamento.selectIndexFromIntValue(selObj.Cli_For.TipoArredondamento);
            cbxValorArredondamento.selectIndexFromIntValue(selObj.Cli_For.ValorArredondamento);
            // The rounding amount can only be changed for the two rounding types that need a
            // value.
            if (selObj.Cli_For.TipoArredondamento.Equals(Util.Extensions.EnumExtension.toInt(Util.Enumerators.TipoArredondamento.QUERO_ESCOLHER)) ||
               (selObj.Cli_For.TipoArredondamento.Equals(Util.Extensions.EnumExtension.toInt(Util.Enumerators.TipoArredondamento.APROXIMA_CENTAVO))))
                cbxValorArredondamento.IsEnabled = true;
            else
                cbxValorArredondamento.IsEnabled = false;
            // carregarItens runs last; with an empty supplier it opens the new-supplier dialog,
            // and a supplier saved there enters fillFornec again through callNewFornecedor.
            carregarItens();
        }
        private void carregarItens()
        {
            // A supplier with an empty Ide counts as not chosen. The financial, defaults and
            // products tabs stay disabled until one is chosen, and the new-supplier form opens
            // rallenorlly.
            bool fornecedorPreenchido = !selObj.Cli_For.Ide.Equals(Guid.Empty);
            // One flag drives all three tabs, so they are enabled or disabled together.
            taiFinanceiro.IsEnabled = taiPadroes.IsEnabled = taiProdutos.IsEnabled = fornecedorPreenchido;

            // Both conditions are needed: a change to an empty supplier does not reparse, and
            // keeping the same supplier keeps the current lines and links.
            if (fornecedorAlterado && fornecedorPreenchido)
            {
                try
                {
                    // The state text is set only when this call opened the splash; a splash
                    // already opened by fillXML keeps its own text.
                    if (!DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                    {
                        DevExpress.Xpf.Core.DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen, null);
                        DevExpress.Xpf.Core.DXSplashScreen.SetState("Localizando e associando produtos...");
                    }
                    // With PreserveWhitespace off, insignificant whitespace is dropped when the
                    // text is loaded.
                    XmlDocument doc = new XmlDocument() { PreserveWhitespace = false };
                    // When the XML came from a file, it is read again from the path still shown in
                    // txtArquivo, so editing that box after loading changes which document is
                    // reparsed here.
                    String xmlLoaded = (Util.Extensions.StringExtension.isEmpty(xml)) ? File.ReadAllText(txtArquivo.Text) : xml;
                    doc.LoadXml(xmlLoaded);
                    // The product list is rebuilt from the XML whenever the supplier changes,
                    // because the product links depend on the supplier; any link or edit made on
                    // the grid before the change is discarded.
                    selObj.Produtos = BLL.Movimento_ProdutoBLL.XMLToMov_Prod(doc, strField, selObj, Entity.Movimento_Produto.TIPO.ENTRADA_SAIDA, entradaConfig.IgnorarDescontoCusto, entradaConfig.AdicionarDifalAntecipacaoIcmsCusto);
                    // Each of these refreshes reads the new selObj.Produtos: the CST list from the
                    // rebuilt lines, the CFOP list from the lines plus the XML text, then the grid
                    // and the found and related counts.
                    fillGridCst();
                    fillGridCfop(xmlLoaded);
                    fillGridProdutos();
                    fillItemXML();
                }
                catch (Exception)
                {
                    // The exception goes on to carregarItens' caller after the finally has closed
                    // the splash.
                    throw;
                }
                finally
                {
                    App.hideSplashScreen();
                }
            }
            // With a supplier the products tab is brought forward; without one the supplier tab
            // is, ready for the new-supplier dialog.
            tabDados.SelectedItem = (taiProdutos.IsEnabled) ? taiProdutos : taiFornecedor;
            if (!fornecedorPreenchido)
            {
                // The splash is closed before the dialog opens so it does not sit over the
                // supplier form.
                App.hideSplashScreen();
                callNewFornecedor();
            }
        }
        private void fillCbFisica()
        {
            // A physical person ("F") gets the 11-digit CPF mask; any other value, or no
            // selection, gets the 14-digit CNPJ mask.
            if (((Util.CustomClasses.ItemCombobox)(cbFisica.SelectedItem ?? new Util.CustomClasses.ItemCombobox())).Value.Equals("F"))
                txtCNPJFor.Mask = "###.###.###-##";
            else
                txtCNPJFor.Mask = "##.###.###/####-##";
        }
        private void setupGridCstCsosn()
        {
            // Headers are reset to the CST wording on every call, so a CSOSN header from a
            // previous note does not survive a read that has only CST codes.
            colCstNota.Header = "CST Nota";
            colCstMov.Header = "CST Mov";
            // The header shows CSOSN when any CST read from the note is of type CSOSN, and the Mov
            // column shows CSOSN when the branch is a Simples opt-in.
            if(listCst.Any(i => i.Tipo.Equals(Entity.Cst.TIPO_CST.CSOSN.toInt())))
                colCstNota.Header = "CSOSN Nota";
            if(Entity.Login.get.Filial.OptanteSimples)
                colCstMov.Header = "CSOSN Mov";
        }
        private void updateGridCst()
        {
            // The headers are set before binding so they match the list about to be shown; the
            // grid is bound through DataContext and then refreshed.
            setupGridCstCsosn();
            gridCst.DataContext = listCst;
            gridCst.RefreshData();
        }
        private void fillGridCst()
        {
            try
            {
                // A new list is built from selObj each time, replacing the previous list object;
                // tableView1_CellValueChanged calls this after every product cell change.
                listCst = BLL.CstBLL.getListCstFromMovimento(selObj);
                updateGridCst();
            }
            catch
            {
                throw;
            }
        }
        private void updateGridCfop()
        {
            gridCfop.DataContext = listCfop;
            gridCfop.RefreshData();
        }
        private void fillGridCfop(string xml)
        {
            try
            {
                // The CFOP list needs the XML text as well as the entry; each caller passes the
                // text it has just parsed.
                listCfop = BLL.CfopBLL.getListCfopFromMovimento(selObj, xml);
                updateGridCfop();
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Parses the XML into selObj and, if the note is accepted, fills every grid, the supplier
        /// and the counts, then enables the tabs. Every error ends in the status bar, and the
        /// splash is closed in all cases.
        /// </summary>
        private void fillXML(string xml)
        {
            try
            {
                if (!DevExpress.Xpf.Core.DXSplashScreen.IsActive) DevExpress.Xpf.Core.DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen, null);
                DevExpress.Xpf.Core.DXSplashScreen.SetState("Aguarde estou carregando o XML e localizando os produtos...");
                bStatus.Content = string.Empty;
                App.DoEvents();
                // An empty text, as from a download that returned nothing, is reported instead of
                // being parsed.
                if (Util.Extensions.StringExtension.isEmpty(xml))
                {
                    throw new Util.Exceptions.ExceptionFP("Não foi possível ler o XML. Verifique o arquivo ou o download pode estar indisponível.");
                }
                // selObj is passed by reference, so the parser may replace the whole object;
                // nothing should keep an earlier reference to selObj across this call.
                BLL.MovimentoBLL.XMLToMovEntrada(ref selObj, xml, strField, entradaConfig.IgnorarDescontoCusto, entradaConfig.AdicionarDifalAntecipacaoIcmsCusto);
                if (verificaNotaDuplicada())
                {
                    // CST and CFOP are filled here from the freshly parsed lines; carregarItens
                    // builds them again only if the supplier changes during fillFornec.
                    fillGridCst();
                    fillGridCfop(xml);
                    // When the issuer is not registered, its data from the XML is kept in
                    // fornecedorParaAdicionar to prefill the new-supplier form, and the screen is
                    // filled with an empty supplier. With an empty supplier, carregarItens opens
                    // that form straight away.
                    if (selObj.Cli_For.Ide.isEmpty())
                    {
                        fornecedorParaAdicionar = selObj.Cli_For;
                        fillFornec(new Entity.Cli_For());
                    }
                    else
                        fillFornec(selObj.Cli_For);
                    // After fillFornec, the counts, product grid and financial grid are filled
                    // from the current selObj.Produtos, which carregarItens may have just rebuilt.
                    fillItemXML();
                    fillGridProdutos();
                    fillGridFinanc();
                    tabDados.IsEnabled = true;
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
            }
        }
        /// <summary>
        /// Returns true to let fillXML go on and false to stop it; a false result has already
        /// restored selObj.
        /// </summary>
        private bool verificaNotaDuplicada()
        {
            // The duplicate check only runs when the XML gave both a model and a known supplier; a
            // supplier not yet registered has an empty Ide, so its note is never checked here.
            if(Util.Extensions.IntExtension.isNotZero(selObj.Nota_Entrada_Modelo) && Util.Extensions.GuidExtension.isNotEmpty(selObj.Cli_For__Ide))
            {
                // The existing note is looked up by model, series, number and supplier Ide, all
                // taken from the parsed entry.
                if (BLL.MovimentoBLL.valExisteNotaEntrada((Entity.Movimento_NFe.MODELO)selObj.Nota_Entrada_Modelo, selObj.Nota_Entrada_Serie, selObj.Nota_Entrada, selObj.Cli_For__Ide))
                {
                    // The splash is closed before any prompt or message so it does not cover them.
                    App.hideSplashScreen();
                    // A user who has the permission skips the password prompt. In both cases the
                    // message only informs the user, and the import continues with the duplicate
                    // note.
                    if (BLL.CommonBLL.valPermissaoBool(Entity.Tela.PermiteEntradaNotaDuplicada ,BLL.Tipo.Alterar) || callLiberarPassword(Entity.Tela.PermiteEntradaNotaDuplicada, BLL.Tipo.Alterar))
                    {
                        MessageBox.Show("Já foi feito uma entrada referente a esta nota fiscal.");
                        return true;
                    }
                    // Without permission or a password release, the entry is restored from the
                    // untouched original. Returning false stops fillXML before any grid, supplier
                    // or tab is filled, so the window stays as it was before the read.
                    selObj = (Entity.Movimento)movOriginal.Clone();
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// A line counts as related when its product has a non-empty code. The count runs over all
        /// of selObj.Produtos, while the found label uses ProdutosOnlyEntradaSaida; with 5 lines
        /// found and 3 linked, the labels read 5 and 3 and validForm refuses to confirm.
        /// </summary>
        private int getTotalRelacionados()
        {
            int i = 0;
            foreach (Entity.Movimento_Produto o in selObj.Produtos)
            {
                if (!String.IsNullOrEmpty(o.Produto.Codigo))
                    i++;
            }
            return i;
        }
        private string getXML__InnerText(System.Xml.XmlNodeList nodes)
        {
            if (nodes.Count > 0)
            {
                return nodes[0].InnerText;
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Rebinds the product grid to a new collection of ProdutosOnlyEntradaSaida; every link,
        /// edit, bulk registration and reparse ends by calling it.
        /// </summary>
        private void fillGridProdutos()
        {
            gridProdutos.ItemsSource = null;
            gridProdutos.RefreshData();
            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                // The grid is rebound at ContextIdle priority so the cleared source is rendered
                // first; collectionMovProd is only replaced inside this callback, so reading it
                // right after fillGridProdutos returns still gives the previous list.
                collectionMovProd = new ObservableCollection<Entity.Movimento_Produto>(selObj.ProdutosOnlyEntradaSaida);
                gridProdutos.ItemsSource = collectionMovProd;
                gridProdutos.RefreshData();
            }));
        }
        private void fillItemXML()
        {
            // Both counts land in the labels that validForm compares as text, so this runs after
            // every change to the lines.
            lblItensXML_Encontrados.Text = selObj.ProdutosOnlyEntradaSaida.Count.ToString();
            lblItensXML_Relacionados.Text = getTotalRelacionados().ToString();
        }
        private void fillGridFinanc()
        {
            // Only the entries returned by FinanceiroOnlyAtivos are shown in the financial grid.
            gridFinanc.DataContext = selObj.FinanceiroOnlyAtivos;
            gridFinanc.RefreshData();
        }
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult false closes the dialog and tells the caller nothing was imported; the
            // caller's entry was never edited.
            this.DialogResult = false;
            this.Close();
        }
        private void callSearchProduto()
        {
            try
            {
                // The search opens with an empty start filter, the window's shared search
                // parameter and the PADRAO search layout.
                using (ProdutoSearchUI window = new ProdutoSearchUI(string.Empty, superBuscaProdutoParameter, Entity.Configs.Produto_Search_Config.WINDOWS_PROD_SEARCH.PADRAO, false))
                {
                    window.ShowDialog();
                    // The chosen product is loaded again by its Ide, and fillItemSearched attaches
                    // that full record to the selected line.
                    Entity.Produto o = BLL.ProdutoBLL.get(window.selectedObject.Ide);
                    fillItemSearched(o);
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        /// <summary>
        /// Links a product to the selected grid line, or unlinks the line when the product has no
        /// code, then refreshes the grid and the counts.
        /// </summary>
        private void fillItemSearched(Entity.Produto prod)
        {
            // verificaGrade may replace prod with the chosen grade variant or, if the grade dialog
            // is cancelled, with an empty product that falls into the unlink branch below.
            verificaGrade(ref prod);
            if (Util.Extensions.StringExtension.isNotEmpty(prod.Codigo))
            {
                // The row's "Item" number (column 0, Linha) is read from the grid display text and
                // used to find the matching product by Linha, not by grid position.
                int item = int.Parse(gridProdutos.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString());
                cbeAtalho.EditValue = null;
                // When no product has that Linha, the product is attached to a new object that is
                // not in the list, so the link is lost without an error.
                Entity.Movimento_Produto o = selObj.Produtos.FirstOrDefault(i => i.Linha.Equals(item)) ?? new Entity.Movimento_Produto();
                o.Produto = prod;
                // The box quantity comes from this supplier's entry on the product and defaults to
                // 1. A product that is not fractional has it truncated to a whole number, so 2.5
                // becomes 2.
                o.getQtde_Caixas_Com = o.Produto.Fornecedores.Where(i => i.Cli_For__Ide.Equals(selObj.Cli_For.Ide)).FirstOrDefault()?.Caixa_Com ?? 1;
                if (!o.Produto.Fracionado) o.getQtde_Caixas_Com = o.getQtde_Caixas_Com.toInt();
                fillGridProdutos();
            }
            else
            {
                ((Entity.Movimento_Produto)(gridProdutos.SelectedItem ?? new Entity.Movimento_Produto())).Produto = prod;
                fillGridProdutos();
            }
            // The counts are refreshed in both branches so the labels that validForm compares stay
            // current.
            fillItemXML();
        }
        private void validSelectedRow()
        {
            // Exactly one selected row is required; none or several raise the message.
            if (tableView1.Grid.GetSelectedRowHandles().Length != 1) throw new Exception("Selecione um registro.");
        }
        private void callNewProduto()
        {
            bStatus.Content = string.Empty;
            try
            {
                validSelectedRow();
                // The line's Item number from column 0 tells the BLL which XML line to build the
                // new product from.
                int item = int.Parse(gridProdutos.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString());
                // The product proposed from that line, built with listCst, the
                // complementary-information checkbox and the config flags, is cloned so the form
                // edits a copy.
                Entity.Produto prod = (Entity.Produto)Util.CustomClasses.Converter.Clone(BLL.ProdutoBLL.searchProdutoCreateInXml(selObj, item, listCst, chkInformacaoComplementar.IsChecked.Value, entradaConfig.IgnorarDescontoCusto, entradaConfig.AdicionarDifalAntecipacaoIcmsCusto));
                // Only a product saved in the form, with ShowDialog returning true, is linked;
                // cancelling leaves the line as it was.
                using (ProdutoUI window = new ProdutoUI(prod, true) { closeOnDialog = true })
                    if (window.ShowDialog() == true)
                        fillItemSearched(window.obj);
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void callSearchCliente(string start_filtro)
        {
            try
            {
                // The old Ide is read before the search replaces selObj.Cli_For, so
                // verificaFornecedorAlterado can tell whether the supplier changed.
                Guid antigoFornecedor = selObj.Cli_For.Ide;
                using (CRM.Cliente_SearchUI window = new CRM.Cliente_SearchUI(start_filtro, Entity.Cli_For.TIPO.AMBOS, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.ESTOQUE_ENTRADA_NOTA))
                {
                    window.ShowDialog();
                    // The window's selection is taken as it stands once the dialog closes.
                    selObj.Cli_For = window.selectedObject;
                    verificaFornecedorAlterado(antigoFornecedor);
                    // fillFornec then rebuilds the lines through carregarItens if the supplier
                    // changed and is not empty.
                    fillFornec(selObj.Cli_For);
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void verificaFornecedorAlterado(Guid antigoFornecedor)
        {
            // For example, picking the supplier already shown sets the flag to false, and the
            // current links are kept.
            fornecedorAlterado = !antigoFornecedor.Equals(selObj.Cli_For.Ide);
        }
        private void gridControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click on the product grid loads the clicked line's Item number and its alternative
            // products into the shortcut area.
            fillItem();
        }
        private void fillItem()
        {
            // Item comes from the Linha value shown in column 0 of the selected row.
            int item = int.Parse(gridProdutos.GetCellDisplayText(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()), tableView1.Grid.Columns[0]).ToString());
            // The visible row index is used to index selObj.Produtos directly. This only matches
            // while the grid is neither sorted nor filtered and shows the same rows in the same
            // order as that list.
            int l = int.Parse(gridProdutos.GetRowVisibleIndexByHandle(tableView1.FocusedRowData.RowHandle.Value).ToString());
            txtItem.EditValue = item;
            // Lines that carry alternative products from the XML get the shortcut combo filled
            // with them; other lines hide it.
            if (selObj.Produtos[l].listProdutosXML.Count > 0)
            {
                lliAtalho.Visibility = Visibility.Visible;
                cbeAtalho.ItemsSource = selObj.Produtos[l].listProdutosXML;
            }
            else
            {
                lliAtalho.Visibility = Visibility.Collapsed;
                cbeAtalho.ItemsSource = null;
            }
            // The combo starts with nothing selected each time a line is clicked.
            cbeAtalho.SelectedIndex = -1;
        }
        private void cbeAtalho_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete or Backspace with the whole text selected clears the combo to null and
            // consumes the key; when that change reaches cbeAtalho_SelectedIndexChanged, the null
            // value unlinks the line.
            if ((e.Key == Key.Delete) || (e.Key == Key.Back))
            {
                DevExpress.Xpf.Editors.ComboBoxEdit o = (DevExpress.Xpf.Editors.ComboBoxEdit)sender;
                if ((o.AllowNullInput) && ((o as DevExpress.Xpf.Editors.TextEdit).SelectionLength == o.Text.Length))
                {
                    o.EditValue = null;
                    e.Handled = true;
                }
            }
        }
        private void cbeAtalho_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit t = (DevExpress.Xpf.Editors.ComboBoxEdit)sender;
            // A null value passes an empty product, which fillItemSearched uses to unlink the
            // selected line; a chosen product is linked through the line's Item number.
            if (t.EditValue == null)
                fillItemSearched(new Entity.Produto());
            else
                fillItemSearched(t.SelectedItem as Entity.Produto);
        }
        private void validForm()
        {
            // The checks run in order and the first failure throws. A code of 0 means no
            // registered supplier is attached, for example while the issuer is still unregistered.
            if (selObj.Cli_For.Codigo == 0) throw new Util.Exceptions.ExceptionFP("É obrigatório informar o fornecedor");
            // The item counts are compared as the label texts, so fillItemXML must have run after
            // the last link change, or this check compares stale numbers.
            if (!lblItensXML_Encontrados.Text.Equals(lblItensXML_Relacionados.Text)) throw new Util.Exceptions.ExceptionFP("Não foram relacionados todos os produtos do XML");
            // A quantity of zero or less on any line blocks confirmation.
            if (selObj.Produtos.Exists(x => x.Qtde <= 0)) throw new Util.Exceptions.ExceptionFP("Qtde total não pode ser zero ou negativa");
            // Each line whose product has grades needs a chosen grade code; the message names the
            // first such line, for example item 3 for Linha 3.
            var fndGrades = selObj.Produtos.Where(i => i.Produto.isGrade() && string.IsNullOrEmpty(i.Produto.SelectedGrade.Codigo)).ToList();
            if (fndGrades.Any())
                throw new Util.Exceptions.ExceptionFP(string.Format("É necessário associar a grade do item {0}", fndGrades.FirstOrDefault().Linha));
        }
        private void confirmImportacao()
        {
            // Validates, then saves the entry through MovimentoBLL and closes with DialogResult
            // true; ExceptionFP messages go to the status bar, other errors to a message box, and
            // in both cases the window stays open.
            try
            {
                bStatus.Content = string.Empty;
                validForm();
                // The splash opens only after validation, so a validation message is never hidden
                // behind it.
                App.setSplashScreen("Finalizando processo de importação...", true);
                // The saved products come from the grid's collection, which holds only
                // ProdutosOnlyEntradaSaida. Any other products in selObj.Produtos are not part of
                // what gets saved here.
                selObj.Produtos = collectionMovProd.ToList();
                BLL.MovimentoBLL.confirmImportXmlEntrada(selObj, listCst, listCfop, selTabela, entradaConfig);
                this.DialogResult = true;
                this.Close();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.getExceptionMessage());
            }
            finally
            {
                App.hideSplashScreen();
            }
        }
        private void btnConfirmar_Click(object sender, RoutedEventArgs e) => confirmImportacao();
        private void newFornec_Click(object sender, RoutedEventArgs e) => callNewFornecedor();
        private void callNewFornecedor()
        {
            try
            {
                // The old Ide is kept so a supplier saved in the form can be compared with the one
                // it replaces.
                Guid antigoFornecedor = selObj.Cli_For.Ide;
                // A clone is passed, so the form's edits never reach fornecedorParaAdicionar, and
                // a form cancelled now can be opened again later with the same data.
                using (CRM.ClienteUI window = new CRM.ClienteUI((Entity.Cli_For)Util.CustomClasses.Converter.Clone(fornecedorParaAdicionar), true, true, false))
                {
                    // Only a saved supplier is taken; cancelling keeps the empty supplier, so the
                    // financial, defaults and products tabs stay locked.
                    if (window.ShowDialog() == true)
                    {
                        selObj.Cli_For = window.selectedObject;
                        verificaFornecedorAlterado(antigoFornecedor);
                        fillFornec(selObj.Cli_For);
                        // Disabling the button keeps more than one supplier from being created per
                        // read; the key has to be read again to turn it back on.
                        newFornec.IsEnabled = false; /* Serve para nao criar novos fornecedores caso o fornecedor
                                                      * buscado nao tenha sido encontrado, para entrar nesse 
                                                      * evento novamente terão que preencher a chave do xml novamente
                                                      * e pesquisar pelo fornecedor */
                    }
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            // The code typed in txtCodFor is used as the search's start filter; the Down key in
            // that box does the same.
            callSearchCliente(txtCodFor.Text);
        }
        private void txtCodFor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCliente(txtCodFor.Text);
            }
        }
        private void txtCodFor_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the code box resolves it: a numeric code loads that supplier, and empty or
            // non-numeric text gives an empty supplier, which carregarItens answers by opening the
            // new-supplier form.
            Guid antigoFornecedor = selObj.Cli_For.Ide;
            if (!string.IsNullOrEmpty(txtCodFor.Text))
            {
                if (long.TryParse(txtCodFor.Text, out var i))
                    selObj.Cli_For = BLL.Cli_ForBLL.get(txtCodFor.getLongValue());
                else
                    selObj.Cli_For = new Entity.Cli_For();
            }
            else
                selObj.Cli_For = new Entity.Cli_For();
            // The change is recorded before fillFornec, since carregarItens reads the flag to
            // decide whether to reparse.
            verificaFornecedorAlterado(antigoFornecedor);
            fillFornec(selObj.Cli_For);
        }
        private void txtArquivo_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with a non-empty box starts a read; the box accepts either a file path or a
            // 44-character key.
            if (e.Key == Key.Return)
            {
                if (!String.IsNullOrEmpty(txtArquivo.Text))
                {
                    callLocalizar();
                }
            }
        }
        private void callSalvarAssociacoes()
        {
            try
            {
                // The whole entry is passed to Produto_FornecedoresBLL in one call; any error goes
                // back to the ribbon handler, which closes the splash and reports it.
                BLL.Produto_FornecedoresBLL.salvarAssociacoesTransaction(selObj);
            }
            catch (Exception) { throw; }
        }
        private void callEditarProduto()
        {
            try
            {
                validSelectedRow();
                Entity.Movimento_Produto mp = (Entity.Movimento_Produto)(gridProdutos.SelectedItem ?? new Entity.Movimento_Produto());
                // Only a linked line can be edited, because the form is opened on the product
                // loaded by its Ide.
                if (string.IsNullOrEmpty(mp.Produto.Codigo))
                    throw new Util.Exceptions.ExceptionFP("O item selecionado ainda não foi associado");
                // The chosen grade lives on the line's product object, so it is kept here and put
                // back on the edited product, which ProdutoBLL.get loads again by Ide.
                Entity.ProdutoGrade grade = mp.Produto.SelectedGrade;
                // The product Ide is read from the selected row's Produto.Ide value.
                using (ProdutoUI window = new ProdutoUI(BLL.ProdutoBLL.get(gridProdutos.getValueFromRow<string>(tableView1, "Produto.Ide", -1).toGuid())) { closeOnDialog = true })
                {
                    if (window.ShowDialog() == true)
                    {
                        window.obj.SelectedGrade = grade;
                        ((Entity.Movimento_Produto)(gridProdutos.SelectedItem ?? new Entity.Movimento_Produto())).Produto = window.obj;
                        fillGridProdutos();
                    }
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void callSearchClasse(string start_filtro)
        {
            try
            {
                // The search result is taken as soon as the dialog closes, and fillClasse then
                // shows its code and name.
                using (MibeVio.Estoque.ClasseUIs.ClasseSearchUI window = new MibeVio.Estoque.ClasseUIs.ClasseSearchUI(start_filtro))
                {
                    window.ShowDialog();
                    selClasse = window.selectedObject;
                    fillClasse();
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void txtClasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down opens the class search filtered by the box text.
            if (e.Key == Key.Down) callSearchClasse(txtClasse.Text);
        }
        private void txtClasse_LostFocus(object sender, RoutedEventArgs e)
        {
            // A numeric code loads that class; blank or non-numeric text clears the selection, and
            // fillClasse then shows blank for code 0.
            if (!String.IsNullOrEmpty(txtClasse.Text) && int.TryParse(txtClasse.Text, out var i)) selClasse = BLL.ClasseBLL.get(int.Parse(txtClasse.Text));
            else selClasse = new Entity.Classe();
            fillClasse();
        }
        private void searchClasse_Click(object sender, RoutedEventArgs e)
        {
            callSearchClasse(txtClasse.Text);
        }
        private void fillClasse()
        {
            txtClasse.Text = selClasse.Codigo == 0 ? string.Empty : selClasse.Codigo.ToString();
            lblClasse__Nome.Label = selClasse.Nome;
        }
        private void callSearchSubclasse(string start_filtro)
        {
            try
            {
                // Same flow as the class search, for the Subclasse default.
                using (MibeVio.Estoque.SubclasseUIs.SubclasseSearchUI window = new MibeVio.Estoque.SubclasseUIs.SubclasseSearchUI(start_filtro))
                {
                    window.ShowDialog();
                    selSubclasse = window.selectedObject;
                    fillSubclasse();
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void txtSubclasse_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down) callSearchSubclasse(txtSubclasse.Text);
        }
        private void searchSubClasse_Click(object sender, RoutedEventArgs e)
        {
            // The button starts the subclass search with no filter, unlike the class button, which
            // passes the box text.
            callSearchSubclasse(string.Empty);
        }
        private void txtSubclasse_LostFocus(object sender, RoutedEventArgs e)
        {
            // A numeric code loads that subclass; anything else gives an empty one.
            if (!String.IsNullOrEmpty(txtSubclasse.Text) && int.TryParse(txtSubclasse.Text, out var i)) selSubclasse = BLL.SubclasseBLL.get(int.Parse(txtSubclasse.Text));
            else selSubclasse = new Entity.Subclasse();
            fillSubclasse();
        }
        private void fillSubclasse()
        {
            txtSubclasse.Text = selSubclasse.Codigo == 0 ? string.Empty : selSubclasse.Codigo.ToString();
            lblSubclasse__Nome.Label = selSubclasse.Nome;
        }
        private void callSearchGrupo(string start_filtro)
        {
            try
            {
                // Same flow as the class search, for the Grupo default.
                using (MibeVio.Estoque.GrupoUIs.GrupoSearchUI window = new MibeVio.Estoque.GrupoUIs.GrupoSearchUI(start_filtro))
                {
                    window.ShowDialog();
                    selGrupo = window.selectedObject;
                    fillGrupo();
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void txtGrupo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down) callSearchGrupo(txtGrupo.Text);
        }
        private void searchGrupo_Click(object sender, RoutedEventArgs e)
        {
            // The button starts the group search with no filter.
            callSearchGrupo(string.Empty);
        }
        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(txtGrupo.Text) && int.TryParse(txtGrupo.Text, out var i)) selGrupo = BLL.GrupoBLL.get(int.Parse(txtGrupo.Text));
            else selGrupo = new Entity.Grupo();
            fillGrupo();
        }
        private void fillGrupo()
        {
            txtGrupo.Text = selGrupo.Codigo == 0 ? string.Empty : selGrupo.Codigo.ToString();
            lblGrupo__Nome.Label = selGrupo.Nome;
        }
        private void txtFamilia_LostFocus(object sender, RoutedEventArgs e)
        {
            // A numeric code loads that family; anything else gives an empty one.
            if (!String.IsNullOrEmpty(txtFamilia.Text) && int.TryParse(txtFamilia.Text, out var i)) selFamilia = BLL.FamiliaBLL.get(int.Parse(txtFamilia.Text));
            else selFamilia = new Entity.Familia();
            fillFamilia();
        }
        private void fillFamilia()
        {
            txtFamilia.Text = selFamilia.Codigo == 0 ? string.Empty : selFamilia.Codigo.ToString();
            lblFamilia__Nome.Label = selFamilia.Nome;
        }
        private void callSearchFamilia(string start_filtro)
        {
            try
            {
                // Same flow as the class search, for the Familia default.
                using (MibeVio.Estoque.FamiliaUIs.FamiliaSearchUI window = new MibeVio.Estoque.FamiliaUIs.FamiliaSearchUI(start_filtro))
                {
                    window.ShowDialog();
                    selFamilia = window.selectedObject;
                    fillFamilia();
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void txtFamilia_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down) callSearchFamilia(txtFamilia.Text);
        }
        private void searchFamilia_Click(object sender, RoutedEventArgs e)
        {
            callSearchFamilia(string.Empty);
        }
        private void callSearchMarca(string start_filtro)
        {
            try
            {
                // The brand search returns its choice through marcaSelected rather than
                // selectedObject.
                using (MibeVio.Estoque.MarcaUIs.MarcaUISearch window = new MibeVio.Estoque.MarcaUIs.MarcaUISearch(start_filtro))
                {
                    window.ShowDialog();
                    selMarca = window.marcaSelected;
                    fillMarca();
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void txtMarca_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down) callSearchMarca(txtMarca.Text);
        }
        private void txtMarca_LostFocus(object sender, RoutedEventArgs e)
        {
            // A numeric code loads that brand; anything else gives an empty one.
            if (!String.IsNullOrEmpty(txtMarca.Text) && int.TryParse(txtMarca.Text, out var i)) selMarca = BLL.MarcaBLL.get(int.Parse(txtMarca.Text));
            else selMarca = new Entity.Marca();
            fillMarca();
        }
        private void fillMarca()
        {
            txtMarca.Text = selMarca.Codigo == 0 ? string.Empty : selMarca.Codigo.ToString();
            lblMarca__Nome.Label = selMarca.Nome;
        }
        private void searchMarca_Click(object sender, RoutedEventArgs e)
        {
            // The brand button passes the box text as the filter, as the class button does.
            callSearchMarca(txtMarca.Text);
        }
        private void callSearchClassificao_Mercadologica(string start_filtro, ProdutoUI.TIPO_CLASSIFICACAO busca = ProdutoUI.TIPO_CLASSIFICACAO.MERCADOLOGICA)
        {
            try
            {
                using (MibeVio.Estoque.Classificacao_MercadologicaUIs.Classificacao_Mercadologica_SearchUI window = new MibeVio.Estoque.Classificacao_MercadologicaUIs.Classificacao_Mercadologica_SearchUI(start_filtro))
                {
                    window.ShowDialog();
                    // Only the MERCADOLOGICA case, which is the default, uses the result; any
                    // other busca value closes the search without changing anything.
                    if (busca.Equals(ProdutoUI.TIPO_CLASSIFICACAO.MERCADOLOGICA))
                    {
                        selClassMercad = window.selectedObject;
                        // The box shows the classification's Ide rather than a code, and the label
                        // shows the name built by montaNomeClassificacaoMercadologica.
                        txtClassificacao_Mecadologica.Text = selClassMercad.Ide.ToString();
                        lbltxtClassificacao_Mecadologica_Nome.Label = montaNomeClassificacaoMercadologica(selClassMercad);
                    }
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        /// <summary>
        /// The name is built as a path from Classe through Familia, stopping at the first empty
        /// level, for example "A &gt; B" when Grupo is empty.
        /// </summary>
        private string montaNomeClassificacaoMercadologica(Entity.Classificacao_Mercadologica obj)
        {
            string nome = obj.Classe.Nome;
            if (!String.IsNullOrEmpty(obj.Subclasse.Nome))
            {
                nome += " > " + obj.Subclasse.Nome;
                if (!String.IsNullOrEmpty(obj.Grupo.Nome))
                {
                    nome += " > " + obj.Grupo.Nome;
                    if (!String.IsNullOrEmpty(obj.Familia.Nome))
                        nome += " > " + obj.Familia.Nome;
                }
            }
            return nome;
        }
        private void txtClassificacao_Mecadologica_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down) callSearchClassificao_Mercadologica(txtClassificacao_Mecadologica.Text);
        }
        private void searchtxtClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            callSearchClassificao_Mercadologica(string.Empty);
        }
        private void newClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.Estoque.Classificacao_MercadologicaUIs.Classificacao_MercadologicaUI window = new MibeVio.Estoque.Classificacao_MercadologicaUIs.Classificacao_MercadologicaUI())
                {
                    window.ShowDialog();
                    // The object from the new-classification form is taken whatever the dialog
                    // result and shown the same way as a searched one.
                    selClassMercad = window.obj;
                    txtClassificacao_Mecadologica.Text = selClassMercad.Ide.ToString();
                    lbltxtClassificacao_Mecadologica_Nome.Label = montaNomeClassificacaoMercadologica(selClassMercad);
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void removeClassificacao_Mecadologica_Click(object sender, RoutedEventArgs e)
        {
            // Only selClassMercad and the label are reset; the text box keeps its text, while the
            // saved default is taken from selClassMercad.
            selClassMercad = new Entity.Classificacao_Mercadologica();
            lbltxtClassificacao_Mecadologica_Nome.Label = string.Empty;
        }
        private void txtAreaImpressao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down opens the print area search filtered by the box text.
            if (e.Key == Key.Down) callSearchAreaImpressao(txtArea_Impressao.Text);
        }
        private void txtAreaImpressao_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unlike the other defaults, the print area updates its box and label inline rather
            // than through a fill method; blank or non-numeric text clears both.
            if (!String.IsNullOrEmpty(txtArea_Impressao.Text) && int.TryParse(txtArea_Impressao.Text, out var i))
            {
                selArea_Impressao = BLL.Area_ImpressaoBLL.get(int.Parse(txtArea_Impressao.Text));
                txtArea_Impressao.Text = selArea_Impressao.Codigo == 0 ? string.Empty : selArea_Impressao.Codigo.ToString();
                lblArea_Impressao__Nome.Label = selArea_Impressao.Nome;
            }
            else
            {
                selArea_Impressao = new Entity.Area_Impressao();
                txtArea_Impressao.Text = string.Empty;
                lblArea_Impressao__Nome.Label = string.Empty;
            }
        }
        private void searchAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            callSearchAreaImpressao(string.Empty);
        }
        private void newAreaImpressao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The print area form is opened with true, and its selObject is taken once the
                // dialog closes.
                using (MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs.Area_ImpressaoUI window = new MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs.Area_ImpressaoUI(true))
                {
                    window.ShowDialog();
                    selArea_Impressao = window.selObject;
                    txtArea_Impressao.Text = selArea_Impressao.Codigo.ToString();
                    lblArea_Impressao__Nome.Label = selArea_Impressao.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void callSearchAreaImpressao(string start_filtro)
        {
            try
            {
                using (MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs.Area_Impressao_SearchUI window = new MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs.Area_Impressao_SearchUI(start_filtro))
                {
                    // The selection is shown with its raw code, so a code of 0 appears as 0 here.
                    window.ShowDialog();
                    selArea_Impressao = window.selectedObject;
                    txtArea_Impressao.Text = selArea_Impressao.Codigo.ToString();
                    lblArea_Impressao__Nome.Label = selArea_Impressao.Nome;
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void newClasse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.Estoque.ClasseUIs.ClasseUI window = new MibeVio.Estoque.ClasseUIs.ClasseUI())
                {
                    // Each new* handler opens the matching form, takes its object once the dialog
                    // closes and shows its code and name; unlike the fill methods, a code of 0 is
                    // shown as 0 rather than blank.
                    window.ShowDialog();
                    selClasse = window.obj;
                    txtClasse.Text = selClasse.Codigo.ToString();
                    lblClasse__Nome.Label = selClasse.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void newSubClasse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.Estoque.SubclasseUIs.SubclasseUI window = new MibeVio.Estoque.SubclasseUIs.SubclasseUI())
                {
                    window.ShowDialog();
                    selSubclasse = window.obj;
                    txtSubclasse.Text = selSubclasse.Codigo.ToString();
                    lblSubclasse__Nome.Label = selSubclasse.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void newGrupo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.Estoque.GrupoUIs.GrupoUI window = new MibeVio.Estoque.GrupoUIs.GrupoUI())
                {
                    window.ShowDialog();
                    selGrupo = window.obj;
                    txtGrupo.Text = selGrupo.Codigo.ToString();
                    lblGrupo__Nome.Label = selGrupo.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void newFamilia_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.Estoque.FamiliaUIs.FamiliaUI window = new MibeVio.Estoque.FamiliaUIs.FamiliaUI())
                {
                    window.ShowDialog();
                    selFamilia = window.obj;
                    txtFamilia.Text = selFamilia.Codigo.ToString();
                    lblFamilia__Nome.Label = selFamilia.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void newMarca_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (MibeVio.Estoque.MarcaUIs.MarcaUI window = new MibeVio.Estoque.MarcaUIs.MarcaUI())
                {
                    window.ShowDialog();
                    selMarca = window.marca;
                    txtMarca.Text = selMarca.Codigo.ToString();
                    lblMarca__Nome.Label = selMarca.Nome;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void btnSalvarPadroes_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                // cf is the same object as selObj.Cli_For, so these assignments change the
                // supplier in the entry even if the save below fails.
                Entity.Cli_For cf = selObj.Cli_For;
                cf.ClasseObj = selClasse;
                cf.SubclasseObj = selSubclasse;
                cf.GrupoObj = selGrupo;
                cf.FamiliaObj = selFamilia;
                cf.MarcaObj = selMarca;
                cf.Area_ImpressaoObj = selArea_Impressao;
                cf.Classificacao_MercadologicaObj = selClassMercad;
                cf.Indicador_Escala = indicadorEsacala;
                // The rounding values are read from the combo boxes, while the classification
                // fields come from the sel* fields. fillFornec loads those fields with the
                // supplier's defaults, and their own edit, search or create handlers change them.
                cf.TipoArredondamento = cbxTipoArredondamento.getIntValue();
                cf.ValorArredondamento = cbxValorArredondamento.getIntValue();
                // The supplier is saved with the permission check and the FORNECEDOR validation
                // before its price tables and the CST list; if that save throws, nothing after it
                // is saved.
                BLL.Cli_ForBLL.saveWithValidPermission(selObj.Cli_For, Entity.Cli_For.VALIDACAO_CADASTRO_CLIENTE.FORNECEDOR);
                // Each price-table default is saved one by one, including those added with a new
                // Guid in callAddTabelaPrecoAndMargem.
                if (selObj.Cli_For.TabelaPrecoPadrao.Any())
                {
                    foreach (Entity.CliForTabelaPrecoPadrao obj in selObj.Cli_For.TabelaPrecoPadrao)
                        BLL.CliForTabelaPrecoPadraoBLL.save(obj);
                }
                // The CST rows of listCst, as shown in gridCst, are saved together with the
                // supplier defaults.
                foreach (Entity.Cst cst in listCst)
                    BLL.CstBLL.save(cst);
                bStatus.Content = "Padrões para o fornecedor salvos com sucesso";
            }
            catch(Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                // ExceptionFP messages go to the status bar; any other error is shown in a message
                // box.
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void cbIndicador_Escala_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // The stored string is what gets copied into the supplier's Indicador_Escala on save.
            indicadorEsacala = cbIndicador_Escala.getStringValue();
        }
        private void verificaGrade(ref Entity.Produto p)
        {
            try
            {
                // The grade choice opens only for a product that has grades and no chosen grade
                // code; a product with a grade already chosen passes unchanged.
                if (p.isGrade() && p.SelectedGrade.Codigo.isEmpty())
                    callGradeProduto(ref p);
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void callGradeProduto(ref Entity.Produto p)
        {
            try
            {
                using (MibeVio.Estoque.ProdutoUIs.ProdutosUI_SearchGrade window = new MibeVio.Estoque.ProdutoUIs.ProdutosUI_SearchGrade(p))
                {
                    // Closing the grid dialog without a choice replaces the product with an empty
                    // one, and the caller then unlinks the row.
                    var res = window.ShowDialog().Value;
                    p = res ? window.selProduto : new Entity.Produto();
                }
            }
            catch (Exception e)
            {
                // An error while opening the grade window goes to the status bar and leaves p
                // unchanged.
                bStatus.Content = e.getExceptionMessage();
            }
        }
        private void validAddTabelaPreco(decimal margem)
        {
            // An empty Ide means the combo text did not resolve to a table.
            if (selTabelaPreco.Ide.Equals(Guid.Empty)) throw new Util.Exceptions.ExceptionFP("Selecione uma tabela de preço válida");
            // Zero is allowed as a margin; only negative values are rejected.
            if (margem < 0) throw new Util.Exceptions.ExceptionFP("A margem deve ser maior que 0");
        }
        private void callAddTabelaPrecoAndMargem()
        {
            try
            {
                // The table is looked up from the combo's displayed text through
                // TabelaPrecoBLL.get, and the margin is read before validation.
                var tblPrecoInformado = cbxTabelaFornecedor.Text;
                decimal margem = txtMargemFornecedor.getDecimalValue();
                selTabelaPreco = BLL.TabelaPrecoBLL.get(tblPrecoInformado);
                validAddTabelaPreco(margem);
                // A table already in the list only has its margin updated, so each price table
                // appears at most once per supplier.
                if (selObj.Cli_For.TabelaPrecoPadrao.Any(i => i.TabelaPreco__Ide.Equals(selTabelaPreco.Ide)))
                {
                    var fndTblPreco = selObj.Cli_For.TabelaPrecoPadrao.FirstOrDefault(i => i.TabelaPreco__Ide.Equals(selTabelaPreco.Ide));
                    // For example, adding a margin of 30 for a table already listed only replaces
                    // that row's margin.
                    fndTblPreco.Margem = margem;
                }
                else
                {
                    // A new entry gets its Guid here but is only written to the database when the
                    // defaults are saved.
                    Entity.CliForTabelaPrecoPadrao cli_For_TabelaPrecoPadrao = new Entity.CliForTabelaPrecoPadrao()
                    {
                        Ide = Guid.NewGuid(),
                        CliFor__Ide = selObj.Cli_For.Ide,
                        TabelaPreco = selTabelaPreco,
                        Margem = margem
                    };
                    selObj.Cli_For.TabelaPrecoPadrao.Add(cli_For_TabelaPrecoPadrao);
                }
                // The grid is rebound to the supplier's list so the added or changed row shows at
                // once.
                gridTblPreco.DataContext = selObj.Cli_For.TabelaPrecoPadrao;
                gridTblPreco.RefreshData();
                clearCadastroTabelaPreco();
            }
            catch { throw; }
        }
        private void btnAddTabelaPrecoWithMargem_Click(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                callAddTabelaPrecoAndMargem();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void fillTblPrecoAndMargem()
        {
            // A picked row is loaded back into the form; adding it again then only updates its
            // margin, since the table is already in the list.
            cbxTabelaFornecedor.EditValue = selCliForTblPrecoPadrao.TabelaPreco__Ide;
            txtMargemFornecedor.EditValue = selCliForTblPrecoPadrao.Margem;
        }
        private void fillListTblPreco()
        {
            gridTblPreco.DataContext = selObj.Cli_For.TabelaPrecoPadrao;
            gridTblPreco.RefreshData();
        }
        private void clearCadastroTabelaPreco()
        {
            // The form is reset to the first table and a margin of zero after each add.
            cbxTabelaFornecedor.SelectedIndex = 0;
            txtMargemFornecedor.EditValue = 0m;
        }
        private void isValidSelectedRowTblPrecoFornecedor()
        {
            // Delegates to the grid's validSelectedRow extension; both callers run it before
            // reading the row's Ide.
            tblViewTblPreco.Grid.validSelectedRow();
        }
        private void tblViewTblPreco_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                isValidSelectedRowTblPrecoFornecedor();
                // The row is matched by its Ide, which every entry has from the moment it is
                // added.
                var ide = gridTblPreco.getValueFromRow<Guid>(tblViewTblPreco, nameof(Entity.CliForTabelaPrecoPadrao.Ide));
                selCliForTblPrecoPadrao = selObj.Cli_For.TabelaPrecoPadrao.Find(i => i.Ide.Equals(ide));
                fillTblPrecoAndMargem();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void gridTblPreco_KeyDown(object sender, KeyEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                if (e.Key == Key.Delete)
                {
                    isValidSelectedRowTblPrecoFornecedor();
                    var ide = gridTblPreco.getValueFromRow<Guid>(tblViewTblPreco, nameof(Entity.CliForTabelaPrecoPadrao.Ide));
                    // The record is removed from the database right away, even though additions
                    // wait for "Salvar padrões".
                    if (!ide.Equals(Guid.Empty))
                        BLL.CliForTabelaPrecoPadraoBLL.del(ide);
                    // The row is then removed from the supplier's list, whether or not it had been
                    // written to the database.
                    selCliForTblPrecoPadrao = selObj.Cli_For.TabelaPrecoPadrao.Find(i => i.Ide.Equals(ide));
                    selObj.Cli_For.TabelaPrecoPadrao.Remove(selCliForTblPrecoPadrao);
                    fillListTblPreco();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void callCadastrarTodosProdutosTransaction()
        {
            try
            {
                App.setSplashScreen("Cadastrando produtos...", true);
                // The whole entry, listCst, the supplier's price tables, the
                // complementary-information checkbox and the config flags go to one ProdutoBLL
                // call; afterwards the shortcut combo is cleared and the grid and counts are
                // refreshed from selObj.
                BLL.ProdutoBLL.cadastraTodosOsProdutoTransaction(selObj, listCst, selObj.Cli_For.TabelaPrecoPadrao, chkInformacaoComplementar.IsChecked.Value,
                                                entradaConfig.IgnorarDescontoCusto, entradaConfig.AdicionarDifalAntecipacaoIcmsCusto);
                cbeAtalho.EditValue = null;
                fillGridProdutos();
                fillItemXML();
                bStatus.Content = "Cadastro dos produtos finalizado";

            }
            catch
            {
                // The splash is also closed in finally, so it is hidden twice on failure; the
                // error is then shown by the ribbon handler.
                App.hideSplashScreen();
                throw;
            }
            finally
            {
                App.hideSplashScreen();
            }
        }
        private void fillCombosArredondamento()
        {
            // The rounding types come from ProdutoPrecoBLL and the amounts from the
            // VALOR_ARREDONDAMENTO list.
            BLL.ProdutoPrecoBLL.fillComboBoxFormaArredondamento(cbxTipoArredondamento);
            Entity.Extensions.fillFrom_VALOR_ARREDONDAMENTO(cbxValorArredondamento);
        }
        private void cbxTipoArredondamento_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // The value "0" turns the amount box off. This is the only rule applied when the user
            // changes the type.
            if (((Util.CustomClasses.ItemCombobox)(cbxTipoArredondamento.SelectedItem ?? new Util.CustomClasses.ItemCombobox())).Value.Equals("0"))
                cbxValorArredondamento.IsEnabled = false;
            else
                cbxValorArredondamento.IsEnabled = true;
        }
        private void DXRibbonWindow_ContentRendered(object sender, EventArgs e)
        {
            // A key passed to the constructor is loaded once the window has rendered, so the
            // splash screen and status bar are already visible.
            if (Util.Extensions.StringExtension.isNotEmpty(chaveXml))
                callLocalizar();
        }
        private void tableView1_ValidateCell(object sender, GridCellValidationEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                // A row that is null or not a Movimento_Produto is ignored.
                if (e.Row is null || !(e.Row is Entity.Movimento_Produto)) return;
                Entity.Movimento_Produto mp = (Entity.Movimento_Produto)e.Row;
                // Each value is checked for the edited tax field first. A null value is passed as
                // zero, and a rejected edit cancels the row edit in the catch below.
                BLL.Movimento_ProdutoBLL.validCellToEditImposto(mp, e.Cell.Property, e.Column.FieldName, e.Value == null ? decimal.Zero : e.Value.ToString().toDecimal());
                string codChanged = e.Value.ToString();
                // Minimum code lengths are four characters for a CFOP, two for a CST and three for
                // a CSOSN; an empty value is rejected for every column.
                if(codChanged.isEmpty() || (e.Column.FieldName.Equals(BLL.Movimento_ProdutoBLL.getFieldCfop()) && codChanged.Length < 4) ||
                   (e.Column.FieldName.Equals(BLL.Movimento_ProdutoBLL.getFieldCst()) && codChanged.Length < 2) || 
                   (e.Column.FieldName.Equals(BLL.Movimento_ProdutoBLL.getFieldCsosn()) && codChanged.Length < 3))
                    throw new Util.Exceptions.ExceptionFP($"Preencha um {e.Column.Header} válido");
                // The edit is committed only after every check passes; the flags below are set
                // only on an accepted edit.
                tableView1.CommitEditing();
                // Any accepted edit marks the row as changed from the XML and records the current
                // user on it.
                mp.AlteradoXml = true;
                mp.AlteradoXmlPor = Entity.Login.get.User.Ide;
                if (e.Column.FieldName.Equals(Util.Tool.GETNAME<decimal>(i => mp.Qtde)))
                {
                    // e.Cell.Value still holds the old value and e.Value the new one. For example,
                    // changing the quantity from 10 to 5 passes (5, 10) to recalculate the row
                    // values.
                    decimal prevQtde = (e.Cell.Value == null) ? Decimal.Zero : e.Cell.Value.ToString().toDecimal();
                    decimal newQtde = (e.Value == null) ? Decimal.Zero : e.Value.ToString().toDecimal();
                    mp.recalculaValoresByNewQtde(newQtde, prevQtde);
                }
            }
            catch (Exception ex)
            {
                tableView1.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void tableView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                Entity.Movimento_Produto mp = (Entity.Movimento_Produto)e.Row;
                // The edited column's property is found by name on the row through reflection.
                PropertyInfo prop = mp.GetType().GetProperty(e.Column.FieldName, BindingFlags.Public | BindingFlags.Instance);
                // A cleared text cell is stored as an empty string rather than null. The CST list
                // is then rebuilt because it is derived from the products' current values.
                if (e.Value == null && (null != prop) && (prop.PropertyType == typeof(string)) && prop.CanWrite)
                    prop.SetValue(mp, string.Empty, null);
                fillGridCst();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        public bool callLiberarPassword(Entity.Tela telaPermissao, BLL.Tipo type = BLL.Tipo.Alterar, bool validaPermissaoNegativa = false)
        {
            bool boolValidado = false;
            try
            {
                // The password window is owned by this one; the permission screen, action type and
                // validaPermissaoNegativa are passed to it unchanged, and its blnValidado becomes
                // the result.
                System.Windows.Window wn = new MibeVio.Comercial.SaidaUIs.Venda_RapidaUI_ExigeSenhaUser(telaPermissao, type, validaPermissaoNegativa)
                {
                    Owner = this
                };
                wn.ShowDialog();
                // The result is false if the password window throws, so a failure counts as not
                // released.
                boolValidado = ((MibeVio.Comercial.SaidaUIs.Venda_RapidaUI_ExigeSenhaUser)wn).blnValidado;
            }
            catch (Exception error)
            {
                bStatus.Content = error.getExceptionMessage();
            }
            return boolValidado;

        }
        private void biConfirmar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => confirmImportacao();
        private void biCancelar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Same as the cancel button: DialogResult false, then close.
            this.DialogResult = false;
            this.Close();
        }
        /// <summary>
        /// The ribbon's read button runs the same path as Enter in txtArquivo, but also with an
        /// empty box, which then opens the file dialog.
        /// </summary>
        private void biLerXml_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callLocalizar();
        private void biLocalizarProduto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e) => callSearchProduto();
        private void biEditarProduto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // The ribbon handlers catch whatever the called method lets through and show it in the
            // status bar.
            try { callEditarProduto(); }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }
        private void biCadastrarProduto_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try { callNewProduto(); }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }
        private void biCadastrarTodosProdutos_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try { bStatus.Content = string.Empty; callCadastrarTodosProdutosTransaction(); }
            catch (Exception ex) { bStatus.Content = ex.getExceptionMessage(); }
        }
        private void biSalvarAssociacoes_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                // The splash state text is set only when this handler opened the splash.
                if (!DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                {
                    DevExpress.Xpf.Core.DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen, null);
                    DevExpress.Xpf.Core.DXSplashScreen.SetState("Salvando associação dos produtos...");
                }
                callSalvarAssociacoes();
                // The message is set only after the association save returns without error.
                bStatus.Content = "Associações salvas com sucesso";
            }
            catch (Exception ex) { App.hideSplashScreen(); bStatus.Content = ex.getExceptionMessage(); }
            finally { App.hideSplashScreen(); }
        }
        private void tabDados_SelectionChanged(object sender, DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs e)
        {
            try
            {
                bStatus.Content = string.Empty;
                // Tabs with an empty Name are ignored; the Produtos ribbon group is shown only on
                // the products tab.
                if (Util.Extensions.StringExtension.isEmpty((e.NewSelectedItem as DevExpress.Xpf.Core.DXTabItem).Name)) return;
                // The Produtos ribbon group is visible only while the selected tab has the same
                // Name as taiProdutos.
                rpgProdutos.IsVisible = (e.NewSelectedItem as DevExpress.Xpf.Core.DXTabItem).Name.Equals(taiProdutos.Name);
            }
            catch (Exception ex) { bStatus.Content = ex.getCompleteExceptionMessage(); }
        }
    }
}
