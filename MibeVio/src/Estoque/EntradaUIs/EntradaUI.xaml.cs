/*
 * A WPF ribbon window for creating, editing and finalizing an inbound stock movement. The movement
 * holds an operation, supplier, seller, price table, fiscal note header and a grid of items, all
 * kept in the shared selObject. Field LostFocus handlers and search dialogs load entities into
 * selObject, then call the matching fill method to repaint. Item entry flows through fillItem,
 * fillItemCalculate and addItem, and every list change ends in fillListProdutos, which
 * recalculates totals. Saving, payment, NF-e actions, printing, XML import and order editing are
 * ribbon commands: each checks its preconditions, opens a modal dialog and often adopts the
 * movement the dialog hands back.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.WindowsUI;
using System.Windows.Media;
using Util.CustomClasses;
using Entity;
using Util.Collections;
using Util.Exceptions;
using Entity.Configs;
using System.Collections.Generic;
using BLL;
using BLL.Configs;
using Util.Extensions;
using Entity.Enumerators;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using MibeVio.Estoque.ImpostoUIs;
using MibeVio.Estoque.ProdutoUIs;
using MibeVio.CRM;
using MibeVio.Comercial;
using MibeVio.Configuracoes.OperacaoUIs;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Comercial.AcertoEmprestimoUIs;
using MibeVio.Comercial.SaidaUIs;
using Entity.Parameter;
using Entity.Parameters;
using MibeVio.Configuracoes.ImpressaoUIs;
using MibeVio.Configuracoes;
using MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs;
using MibeVio.Estoque.Relatorios.EstoqueUIs;
using MibeVio.Estoque.EntradaUIs.PedidoUIs;
using DevExpress.Xpf.Bars;

namespace MibeVio.Estoque.EntradaUIs
{
    public partial class EntradaUI : ThemedWindow
    {
        /// <summary>
        /// Product currently typed into the item-entry row. Searches, code lookups and grade
        /// selection replace it, and clearProduto resets it to an empty Produto after each item is
        /// added.
        /// </summary>
        Produto selProduto;
        /// <summary>
        /// The movement being edited. Many dialogs receive it and hand back their own instance,
        /// which is then assigned here, so code should always read the movement through this field
        /// after a dialog returns.
        /// </summary>
        public Movimento selObject = new Movimento();
        /// <summary>
        /// Dirty flag that gates payment, ticket printing, conference, order editing, price
        /// adjustment and XML import. Every fill method sets it and only a successful saveForm
        /// clears it, so a sequence just loaded from search also counts as changed until it is
        /// saved.
        /// </summary>
        public bool blnAlterado = false;
        /// <summary>
        /// Screen settings loaded once in initializeWindow. They supply the default operation, the
        /// default cost table, manual-quantity mode, the commission groups and the cost options
        /// used when items are added.
        /// </summary>
        public Entrada_Config configTela = new Entrada_Config();
        /// <summary>
        /// Price tables offered in cbxTabela. Both the default cost table and a supplier's
        /// mandatory table are looked up in this list by Ide.
        /// </summary>
        private List<TabelaPreco> selTabelaPreco = new List<TabelaPreco>();
        /// <summary>
        /// Operation that clearForm assigns to each new movement, loaded from
        /// configTela.OperacaoPadrao.
        /// </summary>
        private Operacao OperacaoPadrao = new Operacao();
        /// <summary>
        /// Set by fillItem just before it moves focus to the quantity field. The LostFocus of the
        /// code field raised by that focus move then returns without looking the product up again.
        /// </summary>
        bool _handler = false;
        /// <summary>
        /// Free-text complement for the item being entered. The complement dialog sets it, addItem
        /// sends it, and it is cleared whenever a product is filled or the row is cleared.
        /// </summary>
        public string strComplemento = string.Empty;

        /// <summary>
        /// Access key and XML content of a fiscal note to import; only the XML constructor sets
        /// them. When either is non-empty the import runs once the window has rendered, and
        /// cancelling that import closes the window.
        /// </summary>
        string chaveXmlImport = string.Empty;
        string XmlImport = string.Empty;
        /// <summary>
        /// Search options handed unchanged to every product search dialog opened from this window.
        /// </summary>
        SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter();

        /// <summary>
        /// Creates the window for a new movement. The clearForm call inside initializeWindow builds
        /// the actual starting movement with the current user, branch and default operation.
        /// </summary>
        public EntradaUI()
        {
            selObject = new Movimento();
            initializeWindow();
        }
        /// <summary>
        /// Opens an existing movement. initializeWindow must run first because its clearForm
        /// replaces selObject; the given movement is assigned only afterwards and then painted into
        /// the form.
        /// </summary>
        public EntradaUI(Movimento o)
        {
            initializeWindow();
            selObject = o;
            fillForm(selObject);
        }
        /// <summary>
        /// Opens a new movement for importing a fiscal note XML. The key and XML are stored after
        /// initializeWindow, because initializeWindow blanks both fields;
        /// DXRibbonWindow_ContentRendered consumes them.
        /// </summary>
        public EntradaUI(string chaveXml, string xmlNota)
        {
            initializeWindow();
            fillForm(selObject);
            chaveXmlImport = chaveXml;
            XmlImport = xmlNota;
        }

        /// <summary>
        /// Shared setup for all constructors. The permission to open the screen is checked before
        /// anything loads, and the access is logged. An exception from the check propagates out of
        /// the constructor.
        /// </summary>
        private void initializeWindow()
        {
            InitializeComponent();
            CommonBLL.valPermissao(Tela.Entrada, Tipo.ABRIR);
            LogBLL.save(Tipo.ABRIR, Tela.Entrada.logAcessou(), Tela.Entrada);

            // Settings and price tables must be loaded before clearForm, which picks the default
            // cost table from selTabelaPreco and the default operation from OperacaoPadrao.
            configTela = Entrada_ConfigBLL.get();
            // The result of the permission check for hiding product cost prices is passed to
            // TabelaPrecoBLL.listAll.
            selTabelaPreco = TabelaPrecoBLL.listAll(CommonBLL.valPermissaoNegativaBoolean(Tela.NaoPermiteVerPrecoDeCustoProduto, Tipo.ESPECIAL));
            cbxTabela.ItemsSource = selTabelaPreco;
            cbxTabela.RefreshData();
            OperacaoPadrao = OperacaoBLL.get(configTela.OperacaoPadrao);
            chaveXmlImport = string.Empty;
            XmlImport = string.Empty;
            clearForm();

            // Registers a class handler, so it applies to every DevExpress TextEdit in the
            // application, not only this window's editors. SelectAll is queued through the
            // dispatcher so it runs after focus handling has finished rather than during GotFocus,
            // where the caret placement that follows could replace the selection.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), GotFocusEvent, new RoutedEventHandler((s, e) =>
            {
                var tb = (DevExpress.Xpf.Editors.TextEdit)s;
                tb.Dispatcher.BeginInvoke(new SimpleDelegate(tb.SelectAll));
            }));
        }

        /// <summary>
        /// Paints every part of the form from a movement. Apart from the two labels, each fill
        /// method reads selObject rather than the parameter, so callers assign selObject before
        /// calling this.
        /// </summary>
        void fillForm(Movimento o)
        {
            lblSequencia.Label = o.Sequencia.ToString();
            lblData.Label = o.Data.ToShortDateString();
            fillOperacao();
            fillCliente();
            fillFuncionario();
            fillListProdutos();
            fillIconEfetivado();
            fillDocFiscais();
            fillNota();
            fillDadosPedido();
        }
        /// <summary>
        /// Resets the screen to a brand-new inbound movement owned by the logged-in user and
        /// branch, with the default operation and cost table. The icons and the item buttons are
        /// hidden here because fillIconEfetivado only ever makes icons visible.
        /// </summary>
        private void clearForm()
        {
            lblSequencia.Label = string.Empty;
            lblData.Label = DateTime.Now.ToShortDateString();
            selObject = new Movimento();
            selObject.Vendedor = Login.get.copyUser;
            // The movement type is the single character of the Entrada enum value, stored as a
            // string.
            selObject.Tipo = ((char)Operacao.ENTRADA_SAIDA.Entrada).ToString();
            selObject.Filial = Login.get.copyFilial;
            selObject.Operacao = OperacaoPadrao;
            // The default cost table is selected only when it exists in the loaded list; otherwise
            // the combo keeps its previous selection.
            if (selTabelaPreco.Any(i => i.Ide.Equals(configTela.Tabela_Padrao_Custo))) cbxTabela.SelectedItem = selTabelaPreco.First(i => i.Ide.Equals(configTela.Tabela_Padrao_Custo));
            fillOperacao();
            fillCliente();
            fillFuncionario();
            // selProduto is reset before clearProduto so that clearProduto's fillItem takes the
            // empty branch and blanks the entry fields.
            selProduto = new Produto();
            clearProduto();
            fillListProdutos();
            fillDocFiscais();
            fillNota();

            btnComplemento.Visibility = Visibility.Collapsed;
            btnAlteraImposto.Visibility = Visibility.Collapsed;
            imgEfetivado_Estoque.Visibility = Visibility.Collapsed;
            imgEfetivado_Financ.Visibility = Visibility.Collapsed;
        }
        
        /// <summary>
        /// Loan operations need a settlement date. When the operation type is one of the two loan
        /// types and the date is still the default, the date dialog opens. That dialog throws if
        /// the date is left empty, which aborts the save that called this method.
        /// </summary>
        private void verificaDataAcertoEmprestimo()
        {
            List<string> tiposEmprestimo = new List<string>() { Operacao.TIPO.Emprest_Item.toStringDescription(), Operacao.TIPO.Emprest_Mercadoria.toStringDescription() };
            if (tiposEmprestimo.Contains(selObject.Operacao.Tipo) && selObject.DataAcerto.isDefaultDate()) callDataAcertoEmprestimo();
        }
        /// <summary>
        /// Copies the header editors into selObject and persists the movement through one
        /// transactional BLL call, then shows the assigned sequence. A finalized movement is
        /// refused. Any exception, including a failed loan-date check, ends in the status bar and
        /// leaves the window open even when close is true.
        /// </summary>
        void saveForm(bool close)
        {
            try
            {
                // DoEvents lets the status text render before the save blocks the UI thread.
                bStatus.Content = "Aguarde salvando...";
                App.DoEvents();

                verificaDataAcertoEmprestimo();

                // Edit permission is checked on every save, for new and existing movements alike.
                CommonBLL.valPermissao(Tela.Entrada, Tipo.EDITAR);
                if (!selObject.Efetivado)
                {
                    // With no table selected, the table name comes from an empty TabelaPreco.
                    selObject.Tabela_Preco = (cbxTabela.SelectedItem as TabelaPreco ?? new TabelaPreco()).Nome;
                    selObject.Tipo_Operacao = selObject.Operacao.Tipo;
                    // The final total is read back from the label that calcTotalNota formats with
                    // "n", so the parse uses the current culture. For example, 1,234.50 in an
                    // en-US culture parses back to 1234.50.
                    selObject.Total_Final = decimal.Parse(lblTotal_Final.Label.ToString());
                    selObject.Nota_Entrada_Modelo = cbTipoNF.getIntValue();
                    selObject.Nota_Entrada_Serie = txtSerie.getIntValue();
                    selObject.Nota_Entrada = txtNota.getIntValue();
                    selObject.Nota_Entrada_Emissao = txtData_Original.getDateTimeValue();
                    selObject.NotaEntradaRecebimento = txtNotaEntradaRecebimento.getDateTimeValue();
                    
                    // After this call selObject carries the sequence assigned by the save, which
                    // the label then shows.
                    MovimentoBLL.saveEntradaTransaction(selObject);
                    blnAlterado = false;
                    bStatus.Content = "Gravado com sucesso!";
                    lblSequencia.Label = selObject.Sequencia.ToString();
                    fillIconEfetivado();
                }
                else
                    throw new ExceptionFP("Operação já efetivada não é permitido alterar");
                if (close) this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void biGravar_ItemClick(object sender, ItemClickEventArgs e)
        {
            saveForm(false);
        }

        /// <summary>
        /// Opens the payment dialog that finalizes the movement. Checks run in order: a saved
        /// sequence, no unsaved edits unless already finalized, a positive total, and, for
        /// non-superusers under the restriction, a completed conference. The dialog's movement
        /// replaces selObject so the icons reflect the result.
        /// </summary>
        void callFinanceiro()
        {
            try
            {
                // confere se grade está gravado sequência
                if (string.IsNullOrEmpty(lblSequencia.Label.ToString())) throw new ExceptionFP("Grave a sequência antes");

                // verifica se houve alteração
                if (blnAlterado && !selObject.Efetivado) throw new ExceptionFP("Sequência teve alterações, grave antes de prosseguir");

                // verifica se valor final está maior que zero
                if (selObject.Total_Final.isLessThanEqualToZero()) throw new ExceptionFP("Valor final não pode ser menor ou igual a 0.");

                // Example: a non-superuser who holds the restriction permission is refused while
                // the movement's situation is anything other than Conferido; superusers always
                // skip this check.
                if (!Login.get.User.Permissao_Grupo.Superusuario && CommonBLL.valPermissaoBool(Tela.NaoPermiteEfetivarSemConferenciaRealizadaComSucesso, Tipo.ESPECIAL) && !selObject.SituacaoMovimento.Equals(Movimento.SITUACAO_MOVIMENTO.Conferido.toInt())) throw new ExceptionFP("Sem permissão para efetiver sem conferir itens.");

                // The two screen settings, for ignoring discounts and for adding DIFAL and ICMS
                // anticipation to cost, are passed straight through to the payment dialog.
                EntradaUI_Pagamento fs = new EntradaUI_Pagamento(selObject, Movimento_Financeiro.FINALIDADE.Normal, configTela.IgnorarDescontoCusto, configTela.AdicionarDifalAntecipacaoIcmsCusto);
                fs.ShowDialog();
                selObject = fs.selObject;
                fillIconEfetivado();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Shows the stock and financial state icons with tooltips. For a reversed movement both
        /// icons show the reversal date. Otherwise the stock icon shows the latest item stock date
        /// and the financial icon its own finalization date. This method only shows icons;
        /// clearForm hides them.
        /// </summary>
        void fillIconEfetivado()
        {
            if (selObject.Desefetivado)
            {
                // The stock icon appears only when every stock entry is reversed; in the other
                // branch, only when every one is finalized.
                if (selObject.isAllEstoqueDesefetivado())
                {
                    imgEfetivado_Estoque.Visibility = Visibility.Visible;
                    imgEfetivado_Estoque.Source = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri(@"SvgImages\Business Objects\BO_Price_Item.svg"), null, null, null, null, null, true);
                    imgEfetivado_Estoque.ToolTip = "Desefetivado Estoque em " + selObject.Desefetivado_Data.toStringDateTimeOrEmpty();
                }
                if (selObject.EfetivadoFinanceiro)
                {
                    imgEfetivado_Financ.Visibility = Visibility.Visible;
                    imgEfetivado_Financ.Source = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri(@"SvgImages\Outlook Inspired\BuyNow.svg"), null, null, null, null, null, true);
                    imgEfetivado_Financ.ToolTip = "Desefetivado Financeiro em " + selObject.Desefetivado_Data.toStringDateTimeOrEmpty();
                }
            }
            else
            {
                if (selObject.isAllEstoqueEfetivado())
                {
                    imgEfetivado_Estoque.Visibility = Visibility.Visible;
                    imgEfetivado_Estoque.Source = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri(@"SvgImages\Business Objects\BO_Security_Permission_Type.svg"), null, null, null, null, null, true);
                    // Max picks the latest Efetivado_Estoque_Data among the entry and exit items.
                    imgEfetivado_Estoque.ToolTip = "Efetivado Estoque em " + selObject.ProdutosOnlyEntradaSaida.Max(i => i.Efetivado_Estoque_Data).toStringDateTimeOrEmpty();
                }
                if (selObject.EfetivadoFinanceiro)
                {
                    imgEfetivado_Financ.Visibility = Visibility.Visible;
                    imgEfetivado_Financ.Source = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri(@"SvgImages\Icon Builder\Travel_CurrencyExchange.svg"), null, null, null, null, null, true);
                    imgEfetivado_Financ.ToolTip = "Efetivado Financeiro em " + selObject.EfetivadoFinanceiroData.toStringDateTimeOrEmpty();
                }
            }
            // DoEvents forces the icon change to render before the caller continues.
            App.DoEvents();
        }
        /// <summary>
        /// Hides the NF-e block when the movement has no NF-e identifier. Otherwise it shows the
        /// note number and colours the borders and backgrounds with a gradient chosen by situation.
        /// A situation outside the four handled keeps an empty gradient brush.
        /// </summary>
        void fillDocFiscais()
        {
            if (selObject.NFe_Identificador.Equals(Guid.Empty))
            {
                lycNFe.Visibility = Visibility.Collapsed;
                rpgDadosNFe.IsVisible = false;
            }
            else
            {
                lycNFe.Visibility = Visibility.Visible;
                // The custom format groups digits with the culture's separator; for example,
                // 1234567 shows as 1,234,567 in an en-US culture.
                txtNumNFe.Text = selObject.NFe.Numero_Nota.ToString("###,###,###");
                var brush = new LinearGradientBrush();
                if (selObject.NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.AUTORIZADA).ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(44, 79, 37), Color.FromRgb(69, 112, 63), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (selObject.NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.PENDENTE).ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(255, 175, 75), Color.FromRgb(255, 146, 10), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (selObject.NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.CANCELADA).ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(242, 0, 0), Color.FromRgb(201, 0, 0), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (selObject.NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.INUTILIZADA).ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(69, 72, 77), Color.FromRgb(0, 0, 0), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                borderNFe.BorderBrush = brush;
                borderNumNFe.BorderBrush = brush;
                txtNFe.Background = brush;
                txtNumNFe.Background = brush;

                rpgDadosNFe.IsVisible = true;
                biNumeroNFe.Content = selObject.NFe.Numero_Nota;
                biStatusNFe.Content = selObject.NFe.getNFe_Situacao;
            }
        }

        private void biFinanceiro_ItemClick(object sender, ItemClickEventArgs e)
        {
            callFinanceiro();
        }
        /// <summary>
        /// New movement: resets the form and focuses the operation, the first field to fill.
        /// </summary>
        private void biNovo_ItemClick(object sender, ItemClickEventArgs e)
        {
            clearForm();
            txtOperacao.Focus();
        }

        /// <summary>
        /// Keyboard shortcuts for the whole window: F2 save, F3 payment, F4 ticket, F5 new, F6
        /// delivery labels and Alt+D discount. Only F3 and Alt+D mark the event handled.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                saveForm(false);
            }
            else if (e.Key == Key.F3)
            {
                callFinanceiro();
                e.Handled = true;
            }
            else if (e.Key == Key.F4)
            {
                printTicketTermica();
            }
            else if (e.Key == Key.F5)
            {
                clearForm();
                txtOperacao.Focus();
            }
            else if (e.SystemKey == Key.D && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                callDesconto();
                e.Handled = true;
            }
            else if (e.Key == Key.F6)
            {
                callPrintEtiquetas();
            }
        }
        /// <summary>
        /// A new movement has no sequence, so focus starts at the operation; a loaded movement
        /// starts at the supplier.
        /// </summary>
        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(lblSequencia.Label.ToString())) txtOperacao.Focus(); else txtCliente.Focus();
        }

        /// <summary>
        /// The XML import starts only after the window content has rendered, so its dialog opens
        /// over a visible window. It runs only when the XML constructor supplied a key or content.
        /// </summary>
        private void DXRibbonWindow_ContentRendered(object sender, EventArgs e)
        {
            if (chaveXmlImport.isNotEmpty() || XmlImport.isNotEmpty()) importXML(chaveXmlImport, XmlImport);
        }

        /// <summary>
        /// Paints the supplier code and name and applies the supplier rules. A code of 0 shows an
        /// empty box rather than "0".
        /// </summary>
        private void fillCliente()
        {
            txtCliente.Text = selObject.Cli_For.Codigo.ToString();
            lblCliente__Nome.Label = selObject.Cli_For.Nome;
            blnAlterado = true;
            if (selObject.Cli_For.Codigo == 0) txtCliente.Text = string.Empty;
            // A supplier with a mandatory price table forces that table and locks the combo.
            // Any other supplier unlocks the combo again.
            if (!selObject.Cli_For.Tabela_Obrigatoria.Ide.Equals(Guid.Empty))
            {
                // Find returns null if the mandatory table is missing from the loaded list, which
                // leaves the combo with no selection while it is locked.
                cbxTabela.SelectedItem = selTabelaPreco.Find(i => i.Ide.Equals(selObject.Cli_For.Tabela_Obrigatoria.Ide));
                cbxTabela.IsEnabled = false;
            }
            else
                cbxTabela.IsEnabled = true;
            // Called last so the seller rule sees the supplier just assigned.
            verificaVendedorObrigatorio();
        }
        /// <summary>
        /// Applies the supplier's mandatory seller. When one is set and the movement is finalized
        /// in neither sense, alteraVendedorObrigatorio sets the seller and the field is locked for
        /// users without the override permission. Otherwise the field is unlocked. Exceptions
        /// propagate to the caller of fillCliente.
        /// </summary>
        void verificaVendedorObrigatorio()
        {
            try
            {
                if (!selObject.Cli_For.Vendedor_Obrigatorio.Codigo.Equals(0) && !selObject.Efetivado && !selObject.EfetivadoEstoque)
                {
                    MovimentoBLL.alteraVendedorObrigatorio(selObject, true);
                    fillFuncionario();
                    if (!CommonBLL.valPermissao(Tela.Altera_Vendedor_Obrigatorio_Cliente, Tipo.ESPECIAL, Login.get.User))
                        txtFuncionario.IsEnabled = false;
                }
                else
                {
                    txtFuncionario.IsEnabled = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Moves the fiscal note header from selObject into the editors. Model NFCe selects index 1
        /// of the combo and any other value selects index 0. Default dates leave the date boxes
        /// empty instead of showing a minimum date.
        /// </summary>
        void fillNota()
        {
            if (selObject.Nota_Entrada_Modelo == (int)Movimento_NFe.MODELO.NFCe)
                cbTipoNF.SelectedIndex = 1;
            else
                cbTipoNF.SelectedIndex = 0;

            txtSerie.EditValue = selObject.Nota_Entrada_Serie;
            txtNota.EditValue = selObject.Nota_Entrada;
            if (selObject.Nota_Entrada_Emissao.isNotDefaultDate())
                txtData_Original.EditValue = selObject.Nota_Entrada_Emissao;
            else
                txtData_Original.Text = string.Empty;

            if (selObject.NotaEntradaRecebimento.isNotDefaultDate())
                txtNotaEntradaRecebimento.EditValue = selObject.NotaEntradaRecebimento;
            else
                txtNotaEntradaRecebimento.Text = string.Empty;
        }

        /// <summary>
        /// The supplier search opens in buying mode; whatever the dialog returns becomes the
        /// supplier and is painted.
        /// </summary>
        void callSearchCliente(string start_filtro)
        {
            using (CRM.Cliente_SearchUI fs = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.NaoDefinido, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.Comprar))
            {
                fs.ShowDialog();
                selObject.Cli_For = fs.selectedObject;
                fillCliente();
            }

        }
        private void txtCliente_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCliente(txtCliente.Text);
            }
        }
        /// <summary>
        /// Text that does not parse as a long, or an empty box, clears the supplier to an empty
        /// Cli_For. fillCliente then also re-evaluates the table lock and the seller rule.
        /// </summary>
        private void txtCliente_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCliente.Text))
            {
                long value;
                if (long.TryParse(txtCliente.Text, out value))
                    selObject.Cli_For = Cli_ForBLL.get(txtCliente.getLongValue());
                else
                    selObject.Cli_For = new Cli_For();
            }
            else
                selObject.Cli_For = new Cli_For();

            fillCliente();
        }
        /// <summary>
        /// Creates a supplier in the client editor and adopts the result. ExceptionFP messages go
        /// to the status bar and other exceptions to a message box, the pattern most handlers in
        /// this window follow.
        /// </summary>
        private void newCliente_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClienteUI fs = new ClienteUI(true))
                {
                    fs.ShowDialog();
                    selObject.Cli_For = fs.selectedObject;
                    fillCliente();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }

        }
        private void searchCliente_Click(object sender, RoutedEventArgs e)
        {
            callSearchCliente(txtCliente.Text);
        }

        /// <summary>
        /// Paints the operation and applies its rules. For a real operation code, the Financeiro
        /// button is enabled only when the operation allows financial movement, and the items grid
        /// is repainted when items exist. The two commission groups show only for commission-entry
        /// operations whose matching setting is on.
        /// </summary>
        void fillOperacao()
        {
            txtOperacao.Text = selObject.Operacao.Codigo.ToString();
            lblOperacao__Nome.Label = selObject.Operacao.Nome;
            blnAlterado = true;

            // An empty code text or "0" means no operation, so the financial button and status
            // keep their previous state.
            if (!string.IsNullOrEmpty(txtOperacao.Text) && !txtOperacao.Text.Equals("0"))
            {
                if (selObject.Operacao.Financeiro)
                {
                    bStatus.Content = string.Empty;
                    biFinanceiro.IsEnabled = true;
                }
                else
                {
                    bStatus.Content = "O botão 'Financeiro' foi desabilitado, pois esta operação não permite movimentação financeira.";
                    biFinanceiro.IsEnabled = false;
                }
            }

            if (selObject.Operacao.Codigo == 0) txtOperacao.Text = string.Empty;
            else
            {
                if (selObject.Produtos.Any()) fillListProdutos();


            }
            // Example: with HabilitarClienteComissionado1 on and HabilitarClienteComissionado2
            // off, a commission-entry operation shows only the first group.
            lgpClientesComissao1.Visibility = configTela.HabilitarClienteComissionado1 && selObject.Operacao.Tipo.Equals(Operacao.TIPO.Entrada_Comissao.toStringDescription()) ? Visibility.Visible : Visibility.Collapsed;
            lgpClientesComissao2.Visibility = configTela.HabilitarClienteComissionado2 && selObject.Operacao.Tipo.Equals(Operacao.TIPO.Entrada_Comissao.toStringDescription()) ? Visibility.Visible : Visibility.Collapsed;
        }
        /// <summary>
        /// The operation search is limited to entry operations.
        /// </summary>
        void callSearchOperacao(string start_filtro)
        {
            try
            {
                // Search Operacao
                using (OperacaoSearchUI fs = new OperacaoSearchUI(start_filtro, ((char)Operacao.ENTRADA_SAIDA.Entrada).ToString(), "", false))
                {
                    fs.ShowDialog();
                    selObject.Operacao = fs.selectedObject;
                    fillOperacao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchOperacao_Click(object sender, RoutedEventArgs e)
        {
            callSearchOperacao(txtOperacao.Text);
        }
        private void txtOperacao_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchOperacao(txtOperacao.Text);
            }
        }
        /// <summary>
        /// Resolves a typed operation code. The user's right to that operation is checked before
        /// the load. An ExceptionFP from the check or the load resets the operation to empty,
        /// repaints and shows the message in the status bar; other exceptions reset the same way
        /// but use a message box.
        /// </summary>
        private void txtOperacao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtOperacao.Text))
                {
                    int value;
                    if (int.TryParse(txtOperacao.Text, out value))
                    {
                        FuncionarioBLL.validOperacao(Login.get.User, txtOperacao.getIntValue());
                        // The load passes Entrada as the direction, together with the typed code.
                        selObject.Operacao = OperacaoBLL.get(txtOperacao.getIntValue(), Operacao.ENTRADA_SAIDA.Entrada);
                    }
                    else
                        selObject.Operacao = new Operacao();
                }
                else
                    selObject.Operacao = new Operacao();

                fillOperacao();
            }
            catch (ExceptionFP ex)
            {
                selObject.Operacao = new Operacao();
                fillOperacao();
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                selObject.Operacao = new Operacao();
                fillOperacao();
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Paints the seller, showing an empty box for code 0.
        /// </summary>
        void fillFuncionario()
        {
            txtFuncionario.Text = selObject.Vendedor.Codigo.ToString();
            lblFuncionario__Nome.Label = selObject.Vendedor.Nome;
            blnAlterado = true;
            if (selObject.Vendedor.Codigo == 0) txtFuncionario.Text = string.Empty;
        }
        void callSearchFuncionario(string start_filtro)
        {
            using (FuncionarioUI_Search fs = new FuncionarioUI_Search(start_filtro, true))
            {
                fs.ShowDialog();
                selObject.Vendedor = fs.selectedObject;
                fillFuncionario();
            }
        }
        private void txtFuncionario_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchFuncionario(txtFuncionario.Text);
            }
        }
        /// <summary>
        /// Non-numeric or empty text clears the seller to an empty Funcionario.
        /// </summary>
        private void txtFuncionario_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtFuncionario.Text))
            {
                int value;
                if (int.TryParse(txtFuncionario.Text, out value))
                    selObject.Vendedor = FuncionarioBLL.get(value);
                else
                    selObject.Vendedor = new Funcionario();
            }
            else
                selObject.Vendedor = new Funcionario();

            fillFuncionario();
        }
        private void searchFuncionario_Click(object sender, RoutedEventArgs e)
        {
            callSearchFuncionario(txtFuncionario.Text);
        }

        /// <summary>
        /// The chosen product's code is written into the code box, and fillItem then loads its
        /// price and masks.
        /// </summary>
        void callSearchProduto(string start_filtro)
        {
            using (ProdutoSearchUI fs = new ProdutoSearchUI(start_filtro, superBuscaProdutoParameter, Produto_Search_Config.WINDOWS_PROD_SEARCH.ENTRADA))
            {
                fs.ShowDialog();
                selProduto = fs.selectedObject;
                txtCodigo.Text = selProduto.Codigo.ToString();
                fillItem();
            }
        }
        /// <summary>
        /// The new product is adopted only when the product editor closes with a true result.
        /// </summary>
        private void newProduto_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ProdutoUI fs = new ProdutoUI())
                {
                    var dialog = fs.ShowDialog().Value;
                    if (dialog)
                    {
                        selProduto = fs.obj;
                        txtCodigo.Text = selProduto.Codigo;
                        fillItem();
                    }
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Arrow Down opens the product search. Arrow Up looks the typed code up and, when it is
        /// found, opens the grade picker so a grade product can be entered.
        /// </summary>
        private void txtCodigo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchProduto(txtCodigo.Text);
                else if (e.Key == Key.Up)
                {
                    selProduto = ProdutoBLL.get(txtCodigo.Text);

                    if (!string.IsNullOrEmpty(selProduto.Codigo))
                    {
                        callGradeProduto(txtCodigo.Text);
                    }
                    else
                        throw new ExceptionFP("Não foi possível encontrar um produto com esse código digitado");
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// The grade dialog returns the product with a selected grade, and the grade's own code
        /// replaces the typed one.
        /// </summary>
        void callGradeProduto(string codigo)
        {
            using (ProdutosUI_SearchGrade fs = new ProdutosUI_SearchGrade(selProduto))
            {
                fs.ShowDialog();
                selProduto = fs.selProduto;
                txtCodigo.Text = selProduto.SelectedGrade.Codigo.ToString();
                fillItem();
            }
        }
        /// <summary>
        /// Looks the typed code up when the code field loses focus. If fillItem caused the focus
        /// loss by moving to quantity, the flag is consumed and nothing reloads. Empty text clears
        /// the entry row.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_handler)
                {
                    _handler = false;
                    return;
                }

                if (txtCodigo.getStringValue().Trim().isNotEmpty())
                {
                    selProduto = ProdutoBLL.getAllCodigoForMovimento(txtCodigo.Text);
                    fillItem();
                }
                else
                {
                    selProduto = new Produto();
                    fillItem();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void searchCodigo_Click(object sender, RoutedEventArgs e)
        {
            callSearchProduto(txtCodigo.Text);
        }
        /// <summary>
        /// Fills the entry row from selProduto. A grade product without a chosen grade is rejected
        /// with a status message. The price comes from the selected table and the masks from the
        /// product. Quantity starts at 1, and boxes per unit come from the supplier's entry for
        /// this grade, else 1. An empty product resets every field to zero with an integer mask.
        /// </summary>
        void fillItem()
        {
            try
            {
                if (!string.IsNullOrEmpty(selProduto.Codigo))
                {
                    if (selProduto.isGrade())
                    {
                        if (string.IsNullOrEmpty(selProduto.SelectedGrade.Codigo)) throw new ExceptionFP("Produto de grade pressione seta para cima para escolher a grade");
                    }

                    txtCodigo.EditValue = selProduto.getCodigo;
                    lblProduto__Nome.Label = selProduto.Nome;
                    TabelaPreco tabela = cbxTabela.SelectedItem as TabelaPreco;
                    decimal valor = selProduto.getPrecoTabela(tabela);
                    txtValor_Unit.Mask = selProduto.getMaskValor;
                    txtValor_Unit.EditValue = valor;

                    txtQtde.Mask = selProduto.getMaskQtde;
                    txtCaixasCom.Mask = selProduto.getMaskQtde;
                    txtQtdeTotal.Mask = selProduto.getMaskQtde;
                    txtQtde.EditValue = decimal.One;
                    // Example: if this supplier buys the grade in boxes of 12, txtCaixasCom shows
                    // 12; with no matching supplier entry it shows 1.
                    txtCaixasCom.EditValue = selProduto.Fornecedores.FirstOrDefault(i => i.Cli_For__Ide.Equals(selObject.Cli_For.Ide) && i.ProdutoGrade__Ide.Equals(selProduto.SelectedGrade.Ide))?.Caixa_Com ?? decimal.One;
                    // With quantity 1 and no discount, total and final equal the unit price, so
                    // the unit's display text is copied into both.
                    txtValor_Total.EditValue = txtValor_Unit.DisplayText;
                    txtValor_Final.EditValue = txtValor_Unit.DisplayText;
                    txtDesc_Valor.EditValue = decimal.Zero;
                    txtDesc_Perc.EditValue = decimal.Zero;

                    txtCodigo.SelectAll();
                    // The label shows the current stock of the product at the login branch,
                    // formatted with the product's quantity mask.
                    lblCodigo.Label = "Código [" + Estoque_AtualBLL.getEstoque__Qtde(Login.get.Filial.Codigo, selProduto).ToString(selProduto.getMaskQtde) + "]";

                    btnAlteraImposto.Visibility = selProduto.PermiteAlterarImposto ? Visibility.Visible : Visibility.Collapsed;
                    strComplemento = string.Empty;
                    if (selProduto.Complemento) btnComplemento.Visibility = Visibility.Visible;
                    else btnComplemento.Visibility = Visibility.Collapsed;

                    // Set just before the focus move so the code field's LostFocus skips its
                    // reload.
                    _handler = true;
                    txtQtde.Focus();
                    txtQtde.SelectAll();
                }
                else
                {
                    txtQtde.Mask = "f0";
                    txtQtde.EditValue = decimal.Zero;
                    txtCaixasCom.Mask = "f0";
                    txtCaixasCom.EditValue = decimal.Zero;
                    txtQtdeTotal.Mask = "f0";
                    txtQtdeTotal.EditValue = decimal.Zero;
                    txtValor_Unit.EditValue = decimal.Zero;
                    txtValor_Total.EditValue = decimal.Zero;
                    txtDesc_Valor.EditValue = decimal.Zero;
                    txtDesc_Perc.EditValue = decimal.Zero;
                    txtValor_Final.EditValue = decimal.Zero;
                    lblProduto__Nome.Label = string.Empty;
                    txtCodigo.EditValue = string.Empty;
                    lblCodigo.Label = "Código";
                }

            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Recomputes the entry row totals. Total quantity is quantity times boxes, with zero boxes
        /// counting as one. Total is that quantity times the unit price, and final is total minus
        /// the discount value. Example: quantity 2, boxes 12, unit 1.50 and discount 6 give 24, 36
        /// and 30. For products bought by price, total and final show zero.
        /// </summary>
        void fillItemCalculate()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtCodigo.DisplayText))
                {

                    decimal result = (txtQtde.getDecimalValue() * (txtCaixasCom.getDecimalValue().isZero() ? decimal.One : txtCaixasCom.getDecimalValue()));
                    txtQtdeTotal.EditValue = result;
                    var total = result * txtValor_Unit.getDecimalValue();
                    txtValor_Total.EditValue = (selProduto.Compra_Por_Preco ? decimal.Zero : total);
                    var resultDesconto = total - txtDesc_Valor.getDecimalValue();
                    txtValor_Final.EditValue = (selProduto.Compra_Por_Preco ? decimal.Zero : resultDesconto);
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #region Calculation

        private void txtQtde_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing the flag here means a later LostFocus on the code field looks the
                // product up again.
                _handler = false;
                fillItemCalculate();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtCaixasCom_LostFocus(object sender, RoutedEventArgs e)
        {
            fillItemCalculate();
        }
        private void txtPreco_Unit_LostFocus(object sender, RoutedEventArgs e)
        {
            fillItemCalculate();
        }
        /// <summary>
        /// Turns a percentage into a discount value based on the current total, then recomputes.
        /// For example, 10 percent of a 200.00 total sets a discount of 20.00. A percentage of 0
        /// leaves the value unchanged.
        /// </summary>
        private void txtDesc_Perc_LostFocus(object sender, RoutedEventArgs e)
        {
            var valor_total = App.getDecimalTextBox(txtValor_Total.DisplayText);
            var desc_perc = App.getDecimalTextBox(txtDesc_Perc.DisplayText);

            if (desc_perc > 0)
            {
                var perc = desc_perc / 100;
                var calc_valor = (valor_total * perc);
                txtDesc_Valor.EditValue = calc_valor;
            }
            fillItemCalculate();
        }
        /// <summary>
        /// Turns a discount value into a percentage of the total; for example, 20.00 on 200.00
        /// gives 10. The total must be above zero so the division cannot fail.
        /// </summary>
        private void txtDesc_Valor_LostFocus(object sender, RoutedEventArgs e)
        {
            var valor_total = App.getDecimalTextBox(txtValor_Total.DisplayText);
            var desc_valor = App.getDecimalTextBox(txtDesc_Valor.DisplayText);

            if (desc_valor > 0 && valor_total.isGreaterThanZero())
            {
                var valor = desc_valor / valor_total;
                var calc_perc = valor * 100;
                txtDesc_Perc.EditValue = calc_perc;
            }
            fillItemCalculate();
        }


        #endregion

        #region Selecionar texto

        /// <summary>
        /// Selecting all on mouse capture lets a single click replace the whole value in each entry
        /// editor.
        /// </summary>
        private void txtQtde_GotMouseCapture(object sender, MouseEventArgs e)
        {
            txtQtde.SelectAll();
        }
        private void txtCaixasCom_GotMouseCapture(object sender, MouseEventArgs e)
        {
            txtCaixasCom.SelectAll();
        }
        private void txtPreco_Unit_GotMouseCapture(object sender, MouseEventArgs e)
        {
            txtValor_Unit.SelectAll();
        }
        private void txtDesc_Perc_GotMouseCapture(object sender, MouseEventArgs e)
        {
            txtDesc_Perc.SelectAll();
        }
        private void txtDesc_Valor_GotMouseCapture(object sender, MouseEventArgs e)
        {
            txtDesc_Valor.SelectAll();
        }
        #endregion

        #region KeyDown
        /// <summary>
        /// Enter on the code field looks the product up and, unless manual quantity is on, adds the
        /// item at once. A leading asterisk forces manual quantity for that one item: "*789" loads
        /// code 789 and moves to the quantity field. Empty text clears the row.
        /// </summary>
        private void txtCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txtCodigo.getStringValue().Trim().isNotEmpty())
                {
                    bool qtdeManual = txtCodigo.Text.First().Equals('*') || configTela.QtdeManual;
                    // Every asterisk is stripped from the code, not only the leading one.
                    string codigo = txtCodigo.Text.Replace("*", "");
                    selProduto = ProdutoBLL.getAllCodigoForMovimento(codigo);
                    fillItem();
                    if (qtdeManual) txtQtde.Focus(); else addItem();
                }
                else
                    clearProduto();
            }
        }
        /// <summary>
        /// Enter on any of the entry editors adds the item with the values currently shown.
        /// </summary>
        private void txtQtde_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                addItem();
            }
        }
        private void txtCaixasCom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                addItem();
            }
        }
        private void txtValor_Unit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                addItem();
            }
        }
        private void txtDesc_Perc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                addItem();
            }
        }
        private void txtDesc_Valor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                addItem();
            }
        }
        #endregion

        #region KeyUp
        /// <summary>
        /// Each key release recalculates, so the totals follow typing.
        /// </summary>
        private void txtQtde_KeyUp(object sender, KeyEventArgs e)
        {
            fillItemCalculate();
        }
        private void txtCaixasCom_KeyUp(object sender, KeyEventArgs e)
        {
            fillItemCalculate();
        }
        private void txtValor_Unit_KeyUp(object sender, KeyEventArgs e)
        {
            fillItemCalculate();
        }
        private void txtDesc_Perc_KeyUp(object sender, KeyEventArgs e)
        {
            fillItemCalculate();
        }

        private void txtDesc_Valor_KeyUp(object sender, KeyEventArgs e)
        {
            fillItemCalculate();
        }

        #endregion

        /// <summary>
        /// Clears the entry row for the next item, hiding the complement and tax buttons and
        /// clearing the status message.
        /// </summary>
        void clearProduto()
        {
            selProduto = new Produto();
            strComplemento = string.Empty;
            btnComplemento.Visibility = Visibility.Collapsed;
            btnAlteraImposto.Visibility = Visibility.Collapsed;
            fillItem();
            bStatus.Content = string.Empty;
        }

        /// <summary>
        /// Recomputes the movement totals and shows the final total. Once any item exists the
        /// operation box is locked, and biTrocarOperacao_ItemClick reads that lock as the sign that
        /// items exist.
        /// </summary>
        void calcTotalNota()
        {
            selObject.calcTotais();
            lblTotal_Final.Label = selObject.Total_Final.ToString("n");
            if (selObject.Produtos.Count == 0) txtOperacao.IsEnabled = true; else txtOperacao.IsEnabled = false;
        }
        int getNextLinha()
        {
            int linha = 0;
            foreach (Movimento_Produto item in selObject.Produtos)
            {
                linha += 1;
                item.Linha = linha;
            }
            linha += 1;

            return linha;
        }
        /// <summary>
        /// Binds the entry and exit items to the grid, scrolls to the last row, marks the movement
        /// changed and recalculates totals. Items stay hidden only when all three hold: the user is
        /// not a superuser, has the restriction on seeing items in conference, and the movement is
        /// in Processando. In that case a status message asks for a conference and totals are not
        /// recalculated.
        /// </summary>
        void fillListProdutos()
        {
            if (!(!Login.get.User.Superusuario && CommonBLL.valPermissaoBool(Tela.NaoPermiteVerItensNaConferenciaDaEntrada, Tipo.ESPECIAL)) || !selObject.SituacaoMovimento.Equals(Movimento.SITUACAO_MOVIMENTO.Processando.toInt()))
            {
                gridControl.DataContext = selObject.ProdutosOnlyEntradaSaida;
                gridControl.RefreshData();
                gridControl.View.MoveLastRow();
                blnAlterado = true;
                calcTotalNota();
            }
            else
                bStatus.Content = "Faça uma conferência para ver os itens.";
        }
        /// <summary>
        /// Adds the entry row to the movement. The pending-billing check runs first and can abort.
        /// The total quantity, the boxes value, unit price, discount value, complement and selected
        /// table are all passed. On success the list repaints and the row clears for the next code.
        /// </summary>
        void addItem()
        {
            try
            {
                checkFaturamentoPendente(selObject, selProduto);

                MovimentoBLL.addItemForEntrada(selObject, selProduto, selObject.Vendedor, configTela, txtQtdeTotal.getDecimalValue(), txtValor_Unit.getDecimalValue(), txtDesc_Valor.getDecimalValue(), strComplemento, cbxTabela.SelectedItem as TabelaPreco, txtCaixasCom.getDecimalValue());

                fillListProdutos();
                clearProduto();
                txtCodigo.Focus();
                blnAlterado = true;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Applies only to service products while the login reports pending billing. When the tax
        /// class for this operation and supplier state computes ISS automatically, the billing
        /// dialog opens, and the item is refused if billing is still pending after it closes.
        /// </summary>
        void checkFaturamentoPendente(Movimento mov, Produto prod)
        {
            if (prod.Tipo.Equals(Produto.TIPO.Servico.toStringDescription()) && Login.get.FaturamentoPendente)
            {
                ClasseImpostoOperacao cio = ClasseImpostoOperacaoBLL.get(prod.ClasseImposto.Ide, mov.Operacao.Codigo, mov.Cli_For.UF);
                if (cio.CalculoAutomaticoIssPerc)
                {
                    TabelaSimplesNacionalFaturamentoUI tabSN = new TabelaSimplesNacionalFaturamentoUI();
                    tabSN.ShowDialog();
                    if (Login.get.FaturamentoPendente) throw new ExceptionFP("Não é possivel lançar esse produto com dados do faturamento pendente.");
                }
            }
        }
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            addItem();
        }

        /// <summary>
        /// Items of a finalized movement cannot be removed.
        /// </summary>
        void validRemoveItem()
        {
            if (selObject.Efetivado) throw new ExceptionFP("Movimento já efetivado.");
        }
        void callRemoveProduto()
        {
            try
            {
                validRemoveItem();

                using (Popup_Remove fs = new Popup_Remove())
                {
                    if (fs.ShowDialog().Value)
                    {
                        if (fs.Linha == 0)
                        {
                            blnAlterado = true;
                            foreach (var item in selObject.ProdutosOnlyEntradaSaida)
                            {
                                MovimentoBLL.cancelaItem(selObject, item, Login.get.copyUser, Tela.Entrada);
                            }
                        }
                        else if (fs.Linha <= selObject.Produtos.Count)
                        {
                            blnAlterado = true;
                            // A line number with no matching item passes an empty
                            // Movimento_Produto to cancelaItem.
                            Movimento_Produto mp = selObject.ProdutosOnlyEntradaSaida.FirstOrDefault(i => i.Linha.Equals(fs.Linha)) ?? new Movimento_Produto();
                            MovimentoBLL.cancelaItem(selObject, mp, Login.get.copyUser, Tela.Entrada);
                        }

                        if (selObject.Produtos.Count == 0) throw new ExceptionFP("Não existem linhas a remover");
                        fillListProdutos();
                        txtCodigo.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
        }
        private void btnRemoveProduto_Click(object sender, RoutedEventArgs e)
        {
            callRemoveProduto();
        }

        /// <summary>
        /// Opens the change-operation dialog for the current code. The change applies only when the
        /// dialog returns true with a non-zero operation, after which the header repaints.
        /// </summary>
        void callTrocaOperacao(int operacao)
        {
            try
            {
                using (SaidaUI_TrocarOperacao fs = new SaidaUI_TrocarOperacao(operacao, selObject))
                {
                    bool? result = fs.ShowDialog();
                    if (result.HasValue && result.Value)
                    {
                        if (fs.selectedObject.Codigo != 0)
                        {
                            MovimentoBLL.changeOperacao(selObject, fs.selectedObject);
                            fillOperacao();
                        }
                    }
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// A still-enabled operation box means no items exist yet, so the change is refused.
        /// Otherwise the code in the box is parsed as the current operation.
        /// </summary>
        private void biTrocarOperacao_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (txtOperacao.IsEnabled) bStatus.Content = "Adicione ao menos um item";
            else callTrocaOperacao(int.Parse(txtOperacao.Text));
        }
        /// <summary>
        /// Opens the movement discount dialog inside a window built by App.criaWindow. When it
        /// closes with true, totals are recalculated and the items repainted.
        /// </summary>
        public void callDesconto()
        {
            try
            {
                var desconto = new Comercial.SaidaUIs.Desconto_PDV(selObject, null, true, null, TipoDescontoAcrescimo.Desconto, Login.get.copyUser) { WindowStyle = WindowStyle.SingleBorderWindow, ShowIcon = false };
                Window fs = App.criaWindow(desconto, this);
                var result = fs.ShowDialog().Value;
                if (result)
                {
                    selObject.calcTotais();
                    fillListProdutos();
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }

        }
        private void biDesconto_ItemClick(object sender, ItemClickEventArgs e)
        {
            callDesconto();
        }
        /// <summary>
        /// Previews the NF-e from the in-memory movement. It requires a saved sequence, an
        /// operation that allows notes and a movement that has not been reversed.
        /// </summary>
        private void biPreVisualizar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    if (!selObject.Operacao.Nota) throw new ExceptionFP("Operação não permite a emissão de NF-e");
                    // The movement is set to the NFe model before the reversal check and the
                    // preview.
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                    validEnviaNFe();

                    NFe_Print page = new NFe_Print(selObject);
                    page.ShowDialog();
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Unlike preview, sending reloads the movement from the database first, so unsaved screen
        /// edits are not sent. It then adopts the dialog's movement and repaints the fiscal block.
        /// </summary>
        private void biEnviarNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject = MovimentoBLL.get(selObject.Ide);
                    if (!selObject.Operacao.Nota) throw new ExceptionFP("Operação não permite a emissão de NF-e");
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                    SaidaUI_EnviarNFe fs = new SaidaUI_EnviarNFe(selObject, false);
                    fs.ShowDialog();
                    selObject = fs.selObject;
                    fillDocFiscais();
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void biVerificarTotais_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaidaUI_Totais fs = new SaidaUI_Totais(selObject);
                fs.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// A reversed movement cannot emit notes.
        /// </summary>
        void validEnviaNFe()
        {
            if (selObject.Desefetivado) throw new ExceptionFP("Sequência desefetivada não é possível enviar Nota Fiscal");
        }
        /// <summary>
        /// Reloads the movement, then acts on the NF-e situation: empty or pending opens the send
        /// dialog with printing enabled, authorized prints directly, and anything else is refused.
        /// </summary>
        private void biPrintNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject = MovimentoBLL.get(selObject.Ide);
                    if (!selObject.Operacao.Nota) throw new ExceptionFP("Operação não permite a emissão de NF-e");
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;
                    validEnviaNFe();

                    if (string.IsNullOrEmpty(selObject.Dados_NFe.NFe_Situacao) || selObject.Dados_NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.PENDENTE).ToString()))
                    {
                        SaidaUI_EnviarNFe fs = new SaidaUI_EnviarNFe(selObject, true);
                        fs.ShowDialog();
                        selObject = fs.selObject;
                        fillDocFiscais();
                    }
                    else
                    {
                        if (selObject.Dados_NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.AUTORIZADA).ToString()))
                        {
                            NFe_Print page = new NFe_Print(selObject);
                            page.ShowDialog();
                        }
                        else
                            throw new ExceptionFP("Nota Fiscal deve estar Autorizada para impressão");
                    }
                }
                else
                {
                    bStatus.Content = "Encontre ou grave uma sequência antes";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Prints the thermal ticket for a saved movement with no unsaved edits. When the operation
        /// asks for them, the user picks a printer and a ticket layout, and cancelling either
        /// dialog aborts. Credit receipts print afterwards when the finance entries include
        /// credits.
        /// </summary>
        private void printTicketTermica()
        {
            try
            {
                if (lblSequencia.Label.ToString().isNotEmpty())
                {
                    // verifica se houve alteração
                    if (blnAlterado && !selObject.Efetivado) throw new ExceptionFP("Sequência teve alterações, grave antes de prosseguir");

                    string printerName = string.Empty;
                    if (selObject.Operacao.Solicitar_Impressora)
                    {
                        ImpressoraUI_Search impressoraUI = new ImpressoraUI_Search() { Owner = this };
                        using (var impSearch = impressoraUI)
                        {
                            if (impSearch.ShowDialog().Value) printerName = impSearch.selObj; else throw new ExceptionFP("Selecione uma impressora!");
                        }
                    }
                    if (selObject.Operacao.Solicitar_Ticket)
                    {
                        LayoutImpressaoUISearch layoutImpUISearch = new LayoutImpressaoUISearch(LayoutImpressao.TIPO_IMPRESSAO_TICKET.Venda) { Owner = this };
                        using (var layoutImpSearch = layoutImpUISearch)
                        {
                            // The chosen layout is written into the movement's operation before
                            // printing.
                            if (layoutImpSearch.ShowDialog().Value) selObject.Operacao.Layout_Ticket = layoutImpSearch.selObj; else throw new ExceptionFP("Selecione uma impressora!");
                        }
                    }
                    TicketBLL.printTermica_Ticket(selObject, printerName, LayoutImpressao.TIPO_IMPRESSAO_TICKET.Venda, false, false, false);
                    checkPrintComprovanteCreditoCliente();
                }
                else
                    throw new ExceptionFP("Encontre ou grave uma sequência antes");
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Only active financial entries that return or generate credit trigger the extra receipt.
        /// </summary>
        private void checkPrintComprovanteCreditoCliente()
        {
            // verificar se existem movimento financeiro do tipo gerar credito
            if (selObject.FinanceiroOnlyAtivos.Any(i => i.isCreditoDevolucao() || i.isGerarCredito()))
                TicketBLL.printTermica_ComprovanteCreditoCliente(selObject, null, decimal.Zero);
        }

        private void biImprimirTicket_ItemClick(object sender, ItemClickEventArgs e)
        {
            printTicketTermica();
        }

        /// <summary>
        /// Email is allowed only for an authorized note.
        /// </summary>
        private void biEmailNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;
                    if (selObject.Dados_NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.AUTORIZADA).ToString()))
                    {
                        SaidaUI_Enviar_EmailNFe fs = new SaidaUI_Enviar_EmailNFe(selObject);
                        fs.ShowDialog();
                    }
                    else
                        throw new ExceptionFP("Nota Fiscal deve estar Autorizada");

                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Cancelling requires an authorized note and the cancel permission. When the movement
        /// reports the note cancelled after the dialog, the action is logged and the movement is
        /// reversed without the reversal permission check, once the user confirms.
        /// </summary>
        private void biCancelarNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                    if (!selObject.Dados_NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.AUTORIZADA).ToString())) throw new ExceptionFP("Nota Fiscal deve estar Autorizada para ser cancelada");

                    CommonBLL.valPermissao(Tela.Cancelar_NFe, Tipo.ESPECIAL);
                    SaidaUI_CancelarNFe fs = new SaidaUI_CancelarNFe(selObject);
                    fs.ShowDialog();
                    if (selObject.Dados_NFe.Cancelado)
                    {
                        LogBLL.save(Tipo.ESPECIAL, "Cancelou NF-e saída Filial " + selObject.Filial.Codigo + " Ide " + selObject.Ide, Tela.Cancelar_NFCe);
                        callDesefetivar(false);
                    }
                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Opens the NF-e export dialog for a saved sequence without checking the note's situation.
        /// </summary>
        private void biExportarNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;
                    SaidaUI_ExportarNFe fs = new SaidaUI_ExportarNFe(selObject);
                    fs.ShowDialog();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Voiding a number range requires its own permission and logs the access before the dialog
        /// opens.
        /// </summary>
        private void biInutilizarNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;
                    CommonBLL.valPermissao(Tela.InutilizarNF, Tipo.ESPECIAL);
                    LogBLL.save(Tipo.ESPECIAL, Tela.InutilizarNF.logAcessou(), Tela.InutilizarNF);
                    SaidaUI_InutilizacaoNFe fs = new SaidaUI_InutilizacaoNFe(selObject, true);
                    fs.ShowDialog();
                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Correction letters are allowed only for authorized notes.
        /// </summary>
        private void biCartaCorrecaoNFe_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    selObject.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;
                    if (!selObject.Dados_NFe.NFe_Situacao.Equals(((char)Movimento_NFe.SITUACAO.AUTORIZADA).ToString())) throw new ExceptionFP("Só é permitido emitir Carta de Correção para notas Autorizadas");
                    SaidaUI_CartaCorrecaoNFe fs = new SaidaUI_CartaCorrecaoNFe(selObject);
                    fs.ShowDialog();
                    fillDocFiscais();
                }
                else
                    bStatus.Content = "Encontre ou grave uma sequência antes";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Opens the purchase-order report non-modally; distribuicao selects the distribution
        /// variant. Only movements whose operation type is Pedido are accepted.
        /// </summary>
        void callVisualizaReport(bool distribuicao)
        {
            try
            {
                Movimento o = selObject;
                if (!o.Operacao.Tipo.Equals(Operacao.TIPO.Pedido.toStringDescription())) throw new ExceptionFP("O movimento selecionado não é um pedido de compra");
                var page = new EstoqueRelUIResult(o, distribuicao);
                page.Show();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// The freight dialog returns its movement, which replaces selObject before the items
        /// repaint.
        /// </summary>
        private void biFrete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaidaUIFrete fs = new SaidaUIFrete(selObject, false, true, true);
                fs.ShowDialog();
                selObject = fs.movimento;
                fillListProdutos();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void biDesefetivar_ItemClick(object sender, ItemClickEventArgs e)
        {
            callDesefetivar(true);
        }
        /// <summary>
        /// Reverses a finalized movement after a yes/no confirmation; the movement must have a
        /// sequence and be finalized. The permission check is skipped when validPermissao is false,
        /// as when this is called after an NF-e cancellation. Success is logged and the icons
        /// updated.
        /// </summary>
        void callDesefetivar(bool validPermissao)
        {
            try
            {
                MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), "Deseja DESEFETIVAR o movimento?\n\nEssa operação não poderá ser revertida.", "Desefetivar movimento", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                    {
                        if (!selObject.Efetivado) throw new ExceptionFP("A operação deve estar efetivada para ser desfeita");
                        if (validPermissao) CommonBLL.valPermissao(Tela.Desefetivar_Entrada, Tipo.ESPECIAL);
                        MovimentoBLL.desefetivarEntradaTransaction(selObject);
                        fillIconEfetivado();
                        LogBLL.save(Tipo.ESPECIAL, "Desefetivou entrada Filial " + selObject.Filial.Codigo + " Ide " + selObject.Ide, Tela.Desefetivar_Entrada);
                        bStatus.Content = "Desefetivado com sucesso";
                    }
                    else
                        bStatus.Content = "Encontre ou grave uma operação antes";
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// The observation, referenced-document and note-information dialogs each hand back the
        /// movement they edited, and that movement replaces selObject.
        /// </summary>
        private void biObservacao_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaidaUI_Obs fs = new SaidaUI_Obs(selObject);
                fs.ShowDialog();
                selObject = fs.selObj;
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        private void biDocReferenciado_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaidaUIDocReferenciado fs = new SaidaUIDocReferenciado(selObject);
                fs.ShowDialog();
                selObject = fs.selObj;
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biInfoNota_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                SaidaUIInformacoesNota fs = new SaidaUIInformacoesNota(selObject);
                fs.ShowDialog();
                selObject = fs.selMovimento;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Validates the sequence and dirty state through EtiquetaBLL, then schedules label
        /// printing; the DesabilitarGeracaoEtiquetaRelacionado setting is passed along.
        /// </summary>
        void callAgendarImpressao()
        {
            bStatus.Content = string.Empty;
            try
            {
                EtiquetaBLL.isValidAgendarImpressao(selObject, lblSequencia.Label.ToString(), blnAlterado);
                EtiquetaBLL.createAgendamentoImpressao(selObject, configTela.DesabilitarGeracaoEtiquetaRelacionado);
                bStatus.Content = "As impressões de etiqueta foram agendadas com sucesso!";
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void biGerarEtiquetas_ItemClick(object sender, ItemClickEventArgs e)
        {
            callAgendarImpressao();
        }
        /// <summary>
        /// Deletes the movement after a confirmation stating that stock and finance are not
        /// reversed. The delete permission is checked only after the user agrees, and the form then
        /// resets.
        /// </summary>
        private void biApagar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(lblSequencia.Label.ToString()))
                {
                    MessageBoxResult result = WinUIMessageBox.Show(Window.GetWindow(this), "Apagar o movimento não reverte estoque e financeiro, apenas remove o movimento da tela.\nConsidere desefetivar o movimento ao invés de apagar. \n\nDeseja prosseguir?", "apagar movimento", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        CommonBLL.valPermissao(Tela.Entrada, Tipo.DELETAR);
                        MovimentoBLL.apagarMovimento(selObject, Tela.Entrada);
                        clearForm();
                        bStatus.Content = "Apagado com sucesso";
                    }

                }
                else
                    bStatus.Content = "Encontre ou grave uma operação antes";
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Opens the screen settings dialog. This window keeps the configTela it loaded at start.
        /// </summary>
        private void biConfigurar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                EntradaUI_Config fs = new EntradaUI_Config();
                fs.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Preconditions for importing an XML, checked in order. The movement must not be
        /// finalized. An operation, a seller and a price table must be chosen, and a default cost
        /// table must be configured. A saved movement must have no unsaved edits, and the movement
        /// must have no items at all, removed ones included.
        /// </summary>
        void validImportXML()
        {
            if (selObject.Efetivado) throw new ExceptionFP("Operação já efetivada não é permitido alterar");
            if (selObject.Operacao.Codigo == 0) throw new ExceptionFP("Operação é obrigatório");
            if (selObject.Vendedor.Codigo == 0) throw new ExceptionFP("Informe um funcionário");
            if ((cbxTabela.SelectedItem as TabelaPreco ?? new TabelaPreco()).Ide.Equals(Guid.Empty)) throw new ExceptionFP("Selecione uma tabela de preço");
            if (TabelaPrecoBLL.getTabela_Padrao_Custo().Ide.Equals(Guid.Empty)) throw new ExceptionFP("É necessário informar uma tabela de custo padrão antes de importar o XML");
            if (selObject.Ide.isNotEmpty() && blnAlterado) throw new ExceptionFP("Sequência teve alterações, grave antes de prosseguir");
            if (selObject.Produtos.Any()) throw new ExceptionFP("Movimento possui itens ativos ou removidos, obrigatório limpar a tela para importar um xml.");

        }
        private void biImportXML_ItemClick(object sender, ItemClickEventArgs e)
        {
            importXML();
        }
        /// <summary>
        /// Passes a deep copy of the movement to the import dialog, so cancelling leaves selObject
        /// untouched. On confirm the dialog's movement is adopted and the items, supplier and note
        /// header repaint. When the XML constructor supplied the data, cancelling closes the
        /// window.
        /// </summary>
        void importXML(string chaveXml = "", string xml = "")
        {
            try
            {
                validImportXML();

                using (EntradaUI_ImportXML fs = new EntradaUI_ImportXML(configTela, DeepCopyByExpressionTrees.deepCloneByExpressionTree(selObject, null), cbxTabela.SelectedItem as TabelaPreco ?? new TabelaPreco(), chaveXml, xml))
                {
                    if (fs.ShowDialog().Value)
                    {
                        selObject = fs.selObj;
                        fillListProdutos();
                        fillCliente();
                        fillNota();
                    }
                    else
                    {
                        if (chaveXml.isNotEmpty() ||  xml.isNotEmpty()) Close();
                    }
                }
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Price adjustment needs a saved movement with no unsaved edits; its window opens
        /// non-modally.
        /// </summary>
        void validReajustePrecos()
        {
            if (selObject.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Grave o movimento antes");
            if (selObject.Ide.isNotEmpty() && blnAlterado) throw new ExceptionFP("Sequência teve alterações, grave antes de prosseguir");
        }
        private void biReajustarPrecos_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validReajustePrecos();
                EntradaUI_ReajustarPrecos fs = new EntradaUI_ReajustarPrecos(selObject, configTela);
                fs.Show();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void biEditarPedido_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callEditarPedido();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Exactly one selected grid row is required.
        /// </summary>
        void validSelectedRow()
        {
            if (!(tableView1.Grid.GetSelectedRowHandles().Length == 1)) throw new Exception("Selecione um registro.");
        }

        #region Nota de Entrada

        /// <summary>
        /// The note header fields are written straight into selObject as each editor changes, ahead
        /// of saveForm.
        /// </summary>
        private void cbTipoNF_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            selObject.Nota_Entrada_Modelo = cbTipoNF.getIntValue();
        }
        private void txtSerie_LostFocus(object sender, RoutedEventArgs e)
        {
            // Text that does not parse leaves the series at 0.
            int value;
            int.TryParse(txtSerie.Text, out value);
            selObject.Nota_Entrada_Serie = value;
        }
        private void txtNota_LostFocus(object sender, RoutedEventArgs e)
        {
            selObject.Nota_Entrada = txtNota.getIntValue();
            // The duplicate check runs after every number change, using whatever model, series and
            // supplier are already set.
            verificaNotaDuplicada();
        }
        private void txtData_Original_LostFocus(object sender, RoutedEventArgs e)
        {
            selObject.Nota_Entrada_Emissao = txtData_Original.getDateTimeValue();
        }
        private void txtNotaEntradaRecebimento_LostFocus(object sender, RoutedEventArgs e)
        {
            selObject.NotaEntradaRecebimento = txtNotaEntradaRecebimento.getDateTimeValue();
        }

        private void biInformacoesEntrada_ItemClick(object sender, ItemClickEventArgs e)
        {
            callInformacoesEntrada();
        }
        /// <summary>
        /// The entry information dialog edits the movement, and the note header is repainted from
        /// selObject afterwards.
        /// </summary>
        void callInformacoesEntrada()
        {
            try
            {
                EntradaUI_NF fs = new EntradaUI_NF(selObject);
                fs.ShowDialog();
                fillNota();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Warns, without blocking, when another entry already exists for the same model, series,
        /// number and supplier. A zero field or an empty supplier skips the check; for example, a
        /// number typed before its series is checked only when the number is left again.
        /// </summary>
        void verificaNotaDuplicada()
        {
            if (selObject.Nota_Entrada_Modelo != 0 && selObject.Nota_Entrada_Serie != 0 && selObject.Nota_Entrada != 0 && selObject.Cli_For__Ide != Guid.Empty)
            {
                if (MovimentoBLL.valExisteNotaEntrada((Movimento_NFe.MODELO)selObject.Nota_Entrada_Modelo, selObject.Nota_Entrada_Serie, selObject.Nota_Entrada, selObject.Cli_For__Ide)) MessageBox.Show("Já foi feito uma entrada referente a esta nota fiscal.");
            }
        }

        #endregion

        /// <summary>
        /// The order data group lists the order's branches for a Pedido operation and is hidden
        /// otherwise.
        /// </summary>
        void fillDadosPedido()
        {
            if (selObject.Operacao.Tipo.Equals(Operacao.TIPO.Pedido.toStringDescription()))
            {
                biFilialPedido.Content = selObject.getFiliaisPedido();
                rpgDadosPedido.IsVisible = true;
            }
            else
            {
                biFilialPedido.Content = string.Empty;
                rpgDadosPedido.IsVisible = false;
            }
        }
        void validEditarPedido()
        {
            if (blnAlterado && !selObject.Efetivado) throw new ExceptionFP("Sequência teve alterações, grave antes de prosseguir");
            if (!selObject.Operacao.Tipo.Equals(Operacao.TIPO.Pedido.toStringDescription())) throw new ExceptionFP("O movimento selecionado não é um pedido de compra");
        }
        /// <summary>
        /// Edits a purchase order in PedidoUI. The splash must close before the modal dialog opens,
        /// and it shows again while the movement reloads from the database and repaints. The order
        /// query covers one month before today up to today and includes this movement. The finally
        /// block closes any splash left open after an error.
        /// </summary>
        void callEditarPedido()
        {
            try
            {
                validEditarPedido();

                DXSplashScreen.Show<SplashScreen_View>();
                DXSplashScreen.SetState("Carregando pedido para edição...");

                var pedidoParameter = new PedidoParameter(new DateRange(DateTime.Now.AddMonths(-1).Date, DateTime.Now.Date), Pedido_ConfigBLL.get(), new List<Movimento>() { selObject }, new Cli_For()) { MovimentoPedidoWrapper = MovimentoPedidoWrapperBLL.convertMovimentoToMovimentoPedidoWrapper(selObject) };
                var listMovPedido = MovimentoPedidoWrapperBLL.listForPedidoByMovimento(pedidoParameter);


                PedidoUI ped = new PedidoUI(selObject, listMovPedido) { Owner = this };
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
                ped.ShowDialog();

                DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);
                DXSplashScreen.SetState("Atualizando dados do movimento...");
                selObject = MovimentoBLL.get(selObject.Ide);
                fillForm(selObject);
                
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.Message;
            }
            finally
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
            }
        }
        private void biGerarTransferencia_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callGeraTransferencia();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Builds a transfer from the order's items. Pedido_Filial 0 means the items target several
        /// branches, so the user picks one and only that branch's items are used; cancelling
        /// returns. Otherwise all items go to the movement's branch. An empty transfer Ide is an
        /// error, and exceptions reach biGerarTransferencia_ItemClick.
        /// </summary>
        void callGeraTransferencia()
        {
            try
            {
                Transferencia trans = new Transferencia();

                if (selObject.Pedido_Filial.Equals(0))
                {
                    using (Configuracoes.FilialUI_Search fs = new Configuracoes.FilialUI_Search(selObject.ProdutosOnlyEntradaSaida.getFiliais_Pedido()))
                    {
                        if (fs.ShowDialog().Value)
                            trans = TransferenciaBLL.geraTransferenciaByListMovimento_Produto(fs.filialSelected.Codigo, selObject.ProdutosOnlyEntradaSaida.Where(i => i.Pedido_Filial.Equals(fs.filialSelected.Codigo)).ToList(), selObject);
                        else
                            return;
                    }
                }
                else
                {
                    trans = TransferenciaBLL.geraTransferenciaByListMovimento_Produto(selObject.Pedido_Filial, selObject.ProdutosOnlyEntradaSaida, selObject);
                }
                if (trans.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Não foi possível gerar a transferência");

                var tr = new Estoque.TransferenciaUIs.TransferenciaUI(trans);
                tr.Show();
            }
            catch (Exception)
            {
                throw;
            }

        }

        private void biRelatorioPedido_ItemClick(object sender, ItemClickEventArgs e)
        {
            callVisualizaReport(false);
        }
        private void biRelatorioDistribuicao_ItemClick(object sender, ItemClickEventArgs e)
        {
            callVisualizaReport(true);
        }

        private void biInformacoesCompra_ItemClick(object sender, ItemClickEventArgs e)
        {
            callInformacoesEntrada();
        }

        private void biAbrirProduto_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                validSelectedRow();
                // The first selected handle is converted through its string form to an int to
                // fetch the row.
                object row = tableView1.Grid.GetRow(int.Parse(tableView1.Grid.GetSelectedRowHandles().GetValue(0).ToString()));
                Movimento_Produto obj = row as Movimento_Produto;

                ProdutoUI fs = new ProdutoUI(ProdutoBLL.get(obj.Produto.Codigo));
                fs.Show();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// After the supplier is edited, the movement reloads it by Ide to pick up the changes, and
        /// the navigation is logged.
        /// </summary>
        private void biAbrirCliente_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (selObject.Cli_For.Ide.Equals(Guid.Empty)) throw new ExceptionFP("Selecione um fornecedor");
                CRM.ClienteUI Ui = new CRM.ClienteUI(Cli_ForBLL.get(selObject.Cli_For.Ide), true);
                Ui.ShowDialog();
                selObject.Cli_For = Cli_ForBLL.get(selObject.Cli_For.Ide);
                lblCliente__Nome.Label = selObject.Cli_For.Nome;

                // log navegação
                LogBLL.save(Tipo.EDITAR, string.Format("Funcionário {0} acessou a tela de edição dos dados do cliente: {1} no movimento: {2}", Login.get.copyUser.Apelido, selObject.Cli_For.Ide, selObject.Ide), Tela.Saida, selObject.Ide);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// The complement dialog starts from the current text, and its result is stored for the
        /// next addItem.
        /// </summary>
        private void btnComplemento_Click(object sender, RoutedEventArgs e)
        {
            using (Comercial.SaidaUIs.SaidaUI_Complemento fs = new Comercial.SaidaUIs.SaidaUI_Complemento(strComplemento))
            {
                fs.ShowDialog();
                strComplemento = fs.strComplemento;
            }
        }
        private void btnAlteraImposto_Click(object sender, RoutedEventArgs e)
        {
            callAlteraImpostos();
        }

        /// <summary>
        /// Opens the loan settlement date dialog. It throws when the date is still default for a
        /// loan operation; otherwise it adopts the dialog's movement and repaints the items.
        /// </summary>
        void callDataAcertoEmprestimo()
        {
            AcertoEmprestimoUI_DataAcerto sa = new AcertoEmprestimoUI_DataAcerto(selObject);
            sa.ShowDialog();
            if (selObject.DataAcerto.isDefaultDate() && selObject.Operacao.isEmprestimo()) throw new ExceptionFP("É necessário informar a data de acerto para operações do tipo empréstimo");

            selObject = sa.selObject;
            fillListProdutos();
        }

        private void biDataAcertoEmprestimo_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                callDataAcertoEmprestimo();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void grbSequencia_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            callSearchSeq();
        }

        /// <summary>
        /// Loads a movement chosen in the sequence search, once MovimentoBLL confirms it can be
        /// opened as an entry.
        /// </summary>
        public void callSearchSeq()
        {
            bStatus.Content = string.Empty;
            try
            {
                // Search movimento
                Comercial.SaidaUIs.Venda_RapidaUI_Sequencia fs = new Comercial.SaidaUIs.Venda_RapidaUI_Sequencia(Comercial.SaidaUIs.Venda_RapidaUI_Sequencia.TIPO_BUSCA_SEQUENCIA.MIBEVIO, null) { Owner = this };
                bool? result = fs.ShowDialog();
                if (result.HasValue && result.Value)
                {
                    // valida se pode carrega o movimento
                    MovimentoBLL.isValidCarregarMovimentoTipoEntrada(fs.movimento);
                    selObject = fs.movimento;
                    fillForm(selObject);
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            finally
            {
                if (DXSplashScreen.IsActive) DXSplashScreen.Close();
            }
        }

        private void biImportProdutosOutroMovimento_ItemClick(object sender, ItemClickEventArgs e)
        {
            importProdutos();
        }

        /// <summary>
        /// Validates the movement, opens the dialog for importing items from another movement, then
        /// repaints the items.
        /// </summary>
        void importProdutos()
        {
            try
            {
                MovimentoBLL.validImportProdutos(selObject);
                var editarUI = new EntradaUIImportProdutos(selObject);
                editarUI.ShowDialog();
                fillListProdutos();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #region Imposto

        /// <summary>
        /// Tax editing for the item in the entry row. A deep copy of the movement is kept, the item
        /// is added with the extra true flag to obtain its Movimento_Produto, and the tax dialog
        /// edits it. Confirming keeps the item and clears the row. Cancelling or any error restores
        /// the copy, which drops the item just added.
        /// </summary>
        void callAlteraImpostos()
        {
            Movimento backUpMov = DeepCopyByExpressionTrees.deepCloneByExpressionTree(selObject, null);
            try
            {
                bStatus.Content = string.Empty;
                checkFaturamentoPendente(selObject, selProduto);
                Movimento_Produto mp = MovimentoBLL.addItemForEntrada(selObject, selProduto, selObject.Vendedor, configTela, txtQtdeTotal.getDecimalValue(), txtValor_Unit.getDecimalValue(), txtDesc_Valor.getDecimalValue(), strComplemento, cbxTabela.SelectedItem as TabelaPreco, txtCaixasCom.getDecimalValue(), true);

                SaidaUILancarImposto fs = new SaidaUILancarImposto(mp, selObject);
                if (fs.ShowDialog().Value)
                {
                    selObject.calcTotais();
                    fillListProdutos();
                    clearProduto();
                    txtCodigo.Focus();
                    blnAlterado = true;
                }
                else
                    selObject = backUpMov;
            }
            catch (Exception ex)
            {
                selObject = backUpMov;
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Cliente Comissionado 1
        /// <summary>
        /// Paints commission client 1, showing an empty box for code 0.
        /// </summary>
        void fillClienteComissao1()
        {
            try
            {
                txtClienteComissao1.EditValue = selObject.ClienteComissionado1.Codigo.isNotZero() ? selObject.ClienteComissionado1.Codigo.ToString() : string.Empty;
                lblClienteComissao1__Nome.Label = selObject.ClienteComissionado1.Nome;
                blnAlterado = true;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchClienteComissao1_Click(object sender, RoutedEventArgs e)
        {
            callSearchClienteComissao1(txtClienteComissao1.DisplayText);
        }
        /// <summary>
        /// The search is limited to Vendedor-type clients and uses the neutral search mode.
        /// </summary>
        void callSearchClienteComissao1(string start_filtro)
        {
            try
            {
                using (CRM.Cliente_SearchUI fs = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.Vendedor, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.Nenhum) { Owner = this })
                {
                    fs.ShowDialog();
                    selObject.ClienteComissionado1 = fs.selectedObject;
                    fillClienteComissao1();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtClienteComissao1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchClienteComissao1(txtClienteComissao1.DisplayText);
        }
        private void txtClienteComissao1_LostFocus(object sender, RoutedEventArgs e)
        {
            clienteComissao1LostFocus();
        }
        /// <summary>
        /// Loads the client by typed code and saves the commission clients at once through
        /// MovimentoBLL, unlike other header fields, which wait for saveForm.
        /// </summary>
        void clienteComissao1LostFocus()
        {
            try
            {
                selObject.ClienteComissionado1 = Cli_ForBLL.get(txtClienteComissao1.getLongValue());
                MovimentoBLL.updateClienteComissao(selObject);
                fillClienteComissao1();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        #region Cliente Comissionado 2

        /// <summary>
        /// Commission client 2 follows the same paint, search and immediate-save path as client 1.
        /// </summary>
        void fillClienteComissao2()
        {
            try
            {
                txtClienteComissao2.EditValue = selObject.ClienteComissionado2.Codigo.isNotZero() ? selObject.ClienteComissionado2.Codigo.ToString() : string.Empty;
                lblClienteComissao2__Nome.Label = selObject.ClienteComissionado2.Nome;
                blnAlterado = true;
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchClienteComissao2_Click(object sender, RoutedEventArgs e)
        {
            callSearchClienteComissao2(txtClienteComissao2.DisplayText);
        }
        void callSearchClienteComissao2(string start_filtro)
        {
            try
            {
                using (CRM.Cliente_SearchUI fs = new CRM.Cliente_SearchUI(start_filtro, Cli_For.TIPO.Vendedor, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.Nenhum) { Owner = this })
                {
                    fs.ShowDialog();
                    selObject.ClienteComissionado2 = fs.selectedObject;
                    fillClienteComissao2();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void txtClienteComissao2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down)) callSearchClienteComissao2(txtClienteComissao2.DisplayText);
        }
        private void txtClienteComissao2_LostFocus(object sender, RoutedEventArgs e)
        {
            clienteComissao2LostFocus();
        }
        void clienteComissao2LostFocus()
        {
            try
            {
                selObject.ClienteComissionado2 = Cli_ForBLL.get(txtClienteComissao2.getLongValue());
                MovimentoBLL.updateClienteComissao(selObject);
                fillClienteComissao2();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #endregion

        /// <summary>
        /// The delivery label dialog receives a one-item list holding this movement.
        /// </summary>
        void callPrintEtiquetas()
        {
            try
            {
                SaidaUIEtiquetaEntrega fs = new SaidaUIEtiquetaEntrega(new List<Movimento>() { selObject }, this);
                fs.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void btnEtiqueta_Click(object sender, ItemClickEventArgs e)
        {
            callPrintEtiquetas();
        }

        /// <summary>
        /// Conference needs a saved sequence with no unsaved edits. Only ExceptionFP is caught
        /// here.
        /// </summary>
        private void biConferencia_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(lblSequencia.Label.ToString())) throw new ExceptionFP("Grave a sequência antes");
                // verifica se houve alteração
                if (blnAlterado && !selObject.Efetivado) throw new ExceptionFP("Sequência teve alterações, grave antes de prosseguir");

                EntradaUIConferencia ui = new EntradaUIConferencia(this, selObject);
                ui.ShowDialog();
            }
            catch (ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biSituacao_ItemClick(object sender, ItemClickEventArgs e)
        {
            callGerenciarSituacao();
        }

        /// <summary>
        /// Opens the situation management dialog owned by this window; errors go to the status bar.
        /// </summary>
        void callGerenciarSituacao()
        {
            try
            {
                EntradaUIGerenciarSituacao ui = new EntradaUIGerenciarSituacao(selObject) { Owner = this };
                ui.ShowDialog();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #region Delegate
        /// <summary>
        /// Parameterless delegate so that tb.SelectAll can be passed to Dispatcher.BeginInvoke,
        /// which takes a Delegate.
        /// </summary>
        private delegate void SimpleDelegate();
        #endregion
    }
}
