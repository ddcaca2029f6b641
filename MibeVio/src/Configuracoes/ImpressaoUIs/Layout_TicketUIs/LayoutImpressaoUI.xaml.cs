/*
 * This window edits a single LayoutImpressao print layout: its name, type, printer, header and
 * footer images, page metrics and one grid of field rows per layout group. Construction runs
 * initializeWindow, which checks the user and the permission, logs the access, fills the combos
 * and resets the form; the overloaded constructor then loads the given layout through fillForm.
 * Page metrics are stored as LayoutImpressaoField entries in obj.Fields, one per GRUPO with the
 * value in Tamanho: fillForm reads them and the set* methods write them back just before saveForm
 * persists obj. Grid rows share the same objects as obj.Fields, pass through initNewRow,
 * validateCell and validateRow, and are removed only by marking their Status, so fillGrids must
 * run again to hide them. The state shared by the handlers is obj, newItem and the isLocked flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using BLL;
using Util;
using Util.CustomClasses;
using Util.Enumerators;
using Util.Extensions;
using Entity;
using Util.Exceptions;
using MibeVio.Configuracoes.ImpressaoUIs.LayoutImpressaoUIs;


namespace MibeVio.Configuracoes.ImpressaoUIs.Layout_TicketUIs
{

    /// <summary>
    /// Interaction logic for LayoutImpressaoUI.xaml
    /// </summary>
    public partial class LayoutImpressaoUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        #region Declaração de Variáveis
        /// <summary>
        /// Preview counter shared by every instance of this window; btnVisualizarImpressao passes
        /// it to the preview and reads it back, so the count carries over between previews for the
        /// whole process.
        /// </summary>
        public static int sequencia;
        /// <summary>
        /// The layout being edited. clearForm replaces it with a fresh instance, the second
        /// constructor replaces it with the given one, and every grid and metric editor reads from
        /// and writes to its Fields list.
        /// </summary>
        public LayoutImpressao obj = new LayoutImpressao();
        /// <summary>
        /// Row most recently read in initNewRow, showingEditor or validateRow; validateRow adds it
        /// to obj.Fields when it is the grid's new-item row.
        /// </summary>
        public LayoutImpressaoField newItem = new LayoutImpressaoField();
        /// <summary>
        /// List of available fields for the Cupom field type, set as the window's DataContext so
        /// the XAML bindings can offer it.
        /// </summary>
        public Field fields = new Field();

        /// <summary>
        /// One collection per grid. fillGrids rebuilds each one from obj.Fields, so any reference
        /// held to an earlier collection stops tracking the grid after the next refresh.
        /// </summary>
        public ObservableCollection<LayoutImpressaoField> itemsCab = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsProd = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsProdCab = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsServico = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsServicoCab = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsRod = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsTrocaCab = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsTroca = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsInsumoCab = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsInsumo = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsAdicionaisInsumoCab = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsAdicionaisInsumo = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsRecebCab = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsItensRecebCab = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsReceb = new ObservableCollection<LayoutImpressaoField>();
        public ObservableCollection<LayoutImpressaoField> itemsRecebRod = new ObservableCollection<LayoutImpressaoField>();

        /// <summary>
        /// Set when focus reaches a grid's new-item row and AddNewRow is called, and cleared in
        /// rowUpdated, so focus events cannot start a second new row while the first is still open.
        /// </summary>
        bool isLocked = false;
        #endregion

        public void Dispose()
        {
        }

        #region Construtor 
        public LayoutImpressaoUI()
        {
            this.initializeWindow();
        }
        /// <summary>
        /// initializeWindow already calls clearForm, which creates an empty layout and fills the
        /// form from it; the given layout then replaces it and fillForm runs a second time with the
        /// real values.
        /// </summary>
        public LayoutImpressaoUI(LayoutImpressao o)
        {
            this.initializeWindow();

            obj = o;
            this.fillForm();

        }

        /// <summary>
        /// Order matters here: the user and bridge-mode checks run before InitializeComponent, and
        /// the permission check runs before the access is logged. clearForm needs the controls, so
        /// it comes after InitializeComponent and after cbTipo has its items.
        /// </summary>
        void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            CustomGridResourceText.CustomGridLocalizer.Active = new CustomGridResourceText.CustomGridLocalizer();
            BLL.CommonBLL.verifBlockedByModoBridge();
            InitializeComponent();
            this.fields = BLL.FieldBLL.createListFields(Field.TipoFields.Cupom);
            this.DataContext = fields;
            BLL.CommonBLL.valPermissao(Tela.Layout_Ticket, Tipo.Acessar);
            BLL.LogBLL.save(Tipo.Acessar, Tela.Layout_Ticket.logAcessou(), Tela.Layout_Ticket);
            // The combo gets one item per LayoutImpressao.TIPO value. Setting its value later
            // raises cbTipo_EditValueChanged, which shows the tabs that fit the chosen type.
            cbTipo.Items.AddRange(Util.Enum<LayoutImpressao.TIPO>.toItemCombobox.ToArray());
            this.clearForm();

            // The handler is registered on the TextEdit class, so it applies to every TextEdit in
            // the application, and each window that is built registers one more.
            System.Windows.EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), System.Windows.UIElement.GotFocusEvent, new System.Windows.RoutedEventHandler(delegate (object s, System.Windows.RoutedEventArgs e)
            {
                var tbw = (DevExpress.Xpf.Editors.TextEdit)s;

              // SelectAll is queued through the dispatcher, so it runs after the focus change
              // finishes and its selection is not lost.
              tbw.Dispatcher.BeginInvoke((SimpleDelegate)tbw.SelectAll);
            }));

            cbOrdenacao_Itens.fillFrom_CAMPO_ORDENACAO();

            // A blank ItemCombobox is put at index 0 and selected, so no printer is chosen until
            // the user picks one; fillForm can later set the saved printer through EditValue.
            List<ItemCombobox> i = Impressoras.listImpressorasInstaladas;
            i.Insert(0, new ItemCombobox());
            cbImpressora.ItemsSource = i;
            cbImpressora.SelectedIndex = 0;
        }

        /// <summary>
        /// Every optional tab and the printer and ordering rows are hidden first, and only the ones
        /// for the current cbTipo value are shown again, so changing the type never leaves tabs
        /// from the previous type visible.
        /// </summary>
        void configTelaByTipo()
        {
            var tabCabecalho = taiCabecalho;
            var tabRodape = taiRodape;
            var tabRecebimentoRodape = taiRecebRodape;
            var tabProdutoCabecalho = taiProdutosCabecalho;
            var tabServico = taiServicos;
            var tabServicoCabecalho = taiServicosCabecalho;
            var tabTrocaCabecalho = taiTrocaCabecalho;
            var tabInsumoCabecalho = taiInsumosCabecalho;
            var tabAdicIndsumoCabecalho = taiAdicionaisInsumoCabecalho;
            var tabRecebimentoCabecalho = taiRecebiveisCabecalho;
            var tabItemRecebimentoCabecalho = taiItensRecebiveisCabecalho;
            var tabRecebimento = taiRecebiveis;
            var tabProduto = taiProdutos;
            var tabTroca = taiTroca;
            var tabInsumo = taiInsumos;
            var tabAdicIndsumo = taiAdicionaisInsumo;

            var laiOrdemItens = laiOrdenacaoItens;
            var laiImpress = laiImpressora;

            //Esconde ‘Impressora’ em ‘Configurações->aba ‘Impressão”
            laiImpress.Visibility = System.Windows.Visibility.Collapsed;

            //Ocultar ‘Ordenação de Itens” em “Configurações->aba ‘Impressão”
            laiOrdemItens.Visibility = System.Windows.Visibility.Collapsed;

            //desactiva as tabs no painel de configuração
            tabAdicIndsumo.Visibility = System.Windows.Visibility.Collapsed;
            tabAdicIndsumoCabecalho.Visibility = System.Windows.Visibility.Collapsed;
            tabInsumo.Visibility = System.Windows.Visibility.Collapsed;
            tabInsumoCabecalho.Visibility = System.Windows.Visibility.Collapsed;
            tabTroca.Visibility = System.Windows.Visibility.Collapsed;
            tabTrocaCabecalho.Visibility = System.Windows.Visibility.Collapsed;
            tabProduto.Visibility = System.Windows.Visibility.Collapsed;
            tabRecebimento.Visibility = System.Windows.Visibility.Collapsed;
            tabRecebimentoCabecalho.Visibility = System.Windows.Visibility.Collapsed;
            tabItemRecebimentoCabecalho.Visibility = System.Windows.Visibility.Collapsed;
            tabServicoCabecalho.Visibility = System.Windows.Visibility.Collapsed;
            tabServico.Visibility = System.Windows.Visibility.Collapsed;
            tabProdutoCabecalho.Visibility = System.Windows.Visibility.Collapsed;
            tabRecebimentoRodape.Visibility = System.Windows.Visibility.Collapsed;
            tabRodape.Visibility = System.Windows.Visibility.Collapsed;
            tabCabecalho.Visibility = System.Windows.Visibility.Collapsed;

            // Recebimentos layouts use only the receivables header, item header, body and footer
            // tabs plus the printer row; the product, service, supply and exchange tabs stay
            // hidden.
            if (cbTipo.getIntValue().Equals(LayoutImpressao.TIPO.Recebimentos.toInt()))
            {
                var tabCabecalhoRecebimento = taiRecebiveisCabecalho;
                var tabItensRecebimentoCabecalho = taiItensRecebiveisCabecalho;
                var tabRecebimentosRodape = taiRecebiveis;

                var laiImpressRecebimento = laiImpressora;

                var tabRecebimentosRodap = taiRecebRodape;

                //habilita as tabs no painel de configuração de recebimento
                tabCabecalhoRecebimento.Visibility = System.Windows.Visibility.Visible;
                tabItensRecebimentoCabecalho.Visibility = System.Windows.Visibility.Visible;
                tabRecebimentosRodape.Visibility = System.Windows.Visibility.Visible;
                laiImpressRecebimento.Visibility = System.Windows.Visibility.Visible;
                tabRecebimentosRodap.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                var tabDadosCabecalho = taiCabecalho;
                var tabDadosRodape = taiRodape;
                var tabDadosProdutoCabecalho = taiProdutosCabecalho;
                var tabDadosProduto = taiProdutos;
                var tabDadosServicoCabecalho = taiServicosCabecalho;
                var tabDadosServico = taiServicos;
                var tabDadosInsumoCabecalho = taiInsumosCabecalho;
                var tabDadosInsumo = taiInsumos;
                var tabDadosAdicionaisInsumoCabecalho = taiAdicionaisInsumoCabecalho;
                var tabDadosAdicionaisInsumo = taiAdicionaisInsumo;
                var laiOrdem = laiOrdenacaoItens;

                //habilita as tabs no painel de configuração
                //habilita tab Ordenação de Itens
                laiOrdem.Visibility = System.Windows.Visibility.Visible;

                tabDadosAdicionaisInsumo.Visibility = System.Windows.Visibility.Visible;
                tabDadosAdicionaisInsumoCabecalho.Visibility = System.Windows.Visibility.Visible;
                tabDadosInsumo.Visibility = System.Windows.Visibility.Visible;
                tabDadosInsumoCabecalho.Visibility = System.Windows.Visibility.Visible;
                tabDadosServicoCabecalho.Visibility = System.Windows.Visibility.Visible;
                tabDadosServico.Visibility = System.Windows.Visibility.Visible;
                tabDadosProdutoCabecalho.Visibility = System.Windows.Visibility.Visible;
                tabDadosProduto.Visibility = System.Windows.Visibility.Visible;
                tabDadosRodape.Visibility = System.Windows.Visibility.Visible;
                tabDadosCabecalho.Visibility = System.Windows.Visibility.Visible;

                // Every type other than Notas also gets the exchange header and exchange tabs.
                if (!cbTipo.getIntValue().Equals(LayoutImpressao.TIPO.Notas.toInt()))
                {
                    var tabTrocasCabecalho = taiTrocaCabecalho;
                    var tabTrocasTroca = taiTroca;

                    //habilita as tabs no painel de configuração
                    tabTrocasCabecalho.Visibility = System.Windows.Visibility.Visible;
                    tabTrocasTroca.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    if (cbTipo.getIntValue().Equals(LayoutImpressao.TIPO.Cupom_Cliente.toInt()))
                    {
                        var laiImpressCupom = laiImpressora;
                        //habilita os itens no painel de configuração
                        laiImpressCupom.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }

            // The TicketOS checkbox can be used only with Cupom_Cliente. For any other type it is
            // disabled and unchecked, so saveForm stores TicketOS as false.
            if (cbTipo.getIntValue().Equals(LayoutImpressao.TIPO.Cupom_Cliente.toInt()))
            {
                chkTciketOS.IsEnabled = true;
            }
            else
            {
                chkTciketOS.IsEnabled = false;
                chkTciketOS.IsChecked = false;
            }

            //reseta a aba de configuração ao mudar o tipo
            tabConfigurar.SelectedIndex = 0;
        }

        /// <summary>
        /// Resets the window to a new, unsaved layout. The name is cleared before fillForm copies
        /// the defaults of the new LayoutImpressao into the controls and grids, and the status bar
        /// message is cleared.
        /// </summary>
        void clearForm()
        {
            txtNome.EditValue = null;
            obj = new LayoutImpressao();
            this.fillForm();
            bStatus.Content = string.Empty;
            txtNome.Focus();
        }

        /// <summary>
        /// Copies the controls into obj, writes the six page metric fields, then saves and logs.
        /// ExceptionFP messages go to the status bar, other exceptions to a message box, and
        /// nothing is rethrown, so callers carry on whether or not the save worked.
        /// </summary>
        void saveForm(bool close)
        {
            try
            {
                obj.Nome = txtNome.DisplayText;
                obj.Tipo = cbTipo.getIntValue();
                obj.TicketOS = chkTciketOS.IsChecked == true;
                obj.FotoCabecalho = (byte[])imgCabecalho.EditValue;
                obj.FotoRodape = (byte[])imgRodape.EditValue;
                obj.OrdenacaoItens = cbOrdenacao_Itens.getIntValue();
                obj.Impressora = cbImpressora.getStringValue();

                //Atributos localds do modelo
                this.setCharacteresLinha();
                this.setLinhas();
                this.setMargem();
                this.setMargemDireita();
                this.setAlturaPagina();
                this.setLarguraPagina();
                // The form values and metric fields are copied into obj before the permission
                // check, so obj keeps them in memory even when the check throws.
                BLL.CommonBLL.valPermissao(Tela.Layout_Ticket, Tipo.Gravar);
                BLL.LayoutImpressaoBLL.saveTransaction(obj);
                BLL.LogBLL.save(Tipo.Gravar, Tela.Layout_Ticket.logGravou("Ide: " + obj.Ide.ToString() + " Nome: " + obj.Nome), Tela.Layout_Ticket);
                bStatus.Content = "Gravado";

                // When the save fails, the window stays open, because an exception skips this
                // line.
                if (close) this.Close();
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP carries a message meant for the user and is shown in the status bar.
                // Any other exception is shown in a message box.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Keeps exactly one CharactersPorLinha entry up to date. An existing entry is found by
        /// group and changed in place, because FirstOrDefault returns the object held in the list.
        /// Example: with txtCharacterLinha at 48, the entry gets Linha 1, Posicao 1, Tamanho 48 and
        /// Alinhamento 0.
        /// </summary>
        void setCharacteresLinha()
        {
            LayoutImpressaoField campo = obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CharactersPorLinha.toInt())) ?? new LayoutImpressaoField();

            campo.Linha = 1;
            campo.Posicao = 1;
            campo.Nome = LayoutImpressao.GRUPO.CharactersPorLinha.ToString();
            campo.Tamanho = txtCharacterLinha.getIntValue();
            campo.Alinhamento = 0;
            campo.Grupo = LayoutImpressao.GRUPO.CharactersPorLinha.toInt();

            // The entry is added to obj.Fields only while its Ide is Guid.Empty. An entry found in
            // the list with a non-empty Ide is already there and was updated in place.
            if (campo.Ide.Equals(Guid.Empty)) obj.Fields.Add(campo);
        }
        /// <summary>
        /// Same pattern as setCharacteresLinha, for the TipoLinhaPagina entry. Its Tamanho holds
        /// the integer value chosen in cbTipoPaginacao.
        /// </summary>
        void setLinhas()
        {
            LayoutImpressaoField campo = obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.TipoLinhaPagina.toInt())) ?? new LayoutImpressaoField();

            campo.Linha = 1;
            campo.Posicao = 1;
            campo.Nome = LayoutImpressao.GRUPO.TipoLinhaPagina.ToString();
            campo.Tamanho = cbTipoPaginacao.getIntValue();
            campo.Alinhamento = 0;
            campo.Grupo = LayoutImpressao.GRUPO.TipoLinhaPagina.toInt();

            if (campo.Ide.Equals(Guid.Empty)) obj.Fields.Add(campo);
        }
        /// <summary>
        /// Same pattern, storing the left margin from txtMargemEsquerda. The right margin, page
        /// height and page width follow below in the same way.
        /// </summary>
        void setMargem()
        {
            LayoutImpressaoField campo = obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.MargemEsquerda.toInt())) ?? new LayoutImpressaoField();

            campo.Linha = 1;
            campo.Posicao = 1;
            campo.Nome = LayoutImpressao.GRUPO.MargemEsquerda.ToString();
            campo.Tamanho = txtMargemEsquerda.getIntValue();
            campo.Alinhamento = 0;
            campo.Grupo = LayoutImpressao.GRUPO.MargemEsquerda.toInt();

            if (campo.Ide.Equals(Guid.Empty)) obj.Fields.Add(campo);
        }
        void setMargemDireita()
        {
            LayoutImpressaoField campo = obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.MargemDireita.toInt())) ?? new LayoutImpressaoField();

            campo.Linha = 1;
            campo.Posicao = 1;
            campo.Nome = LayoutImpressao.GRUPO.MargemDireita.ToString();
            campo.Tamanho = txtMargemDireita.getIntValue();
            campo.Alinhamento = 0;
            campo.Grupo = LayoutImpressao.GRUPO.MargemDireita.toInt();

            if (campo.Ide.Equals(Guid.Empty)) obj.Fields.Add(campo);
        }
        void setAlturaPagina()
        {
            LayoutImpressaoField campo = obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.AlturaPagina.toInt())) ?? new LayoutImpressaoField();

            campo.Linha = 1;
            campo.Posicao = 1;
            campo.Nome = LayoutImpressao.GRUPO.AlturaPagina.ToString();
            campo.Tamanho = txtAlturaPagina.getIntValue();
            campo.Alinhamento = 0;
            campo.Grupo = LayoutImpressao.GRUPO.AlturaPagina.toInt();

            if (campo.Ide.Equals(Guid.Empty)) obj.Fields.Add(campo);
        }
        void setLarguraPagina()
        {
            LayoutImpressaoField campo = obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.LarguraPagina.toInt())) ?? new LayoutImpressaoField();

            campo.Linha = 1;
            campo.Posicao = 1;
            campo.Nome = LayoutImpressao.GRUPO.LarguraPagina.ToString();
            campo.Tamanho = txtLarguraPagina.getIntValue();
            campo.Alinhamento = 0;
            campo.Grupo = LayoutImpressao.GRUPO.LarguraPagina.toInt();

            if (campo.Ide.Equals(Guid.Empty)) obj.Fields.Add(campo);
        }
        #endregion

        #region Eventos
        void btnGravar_Click(object sender, RoutedEventArgs e) => this.saveForm(true);

        void btnLimpar_Click(object sender, RoutedEventArgs e) => this.clearForm();

        /// <summary>
        /// Rebuilds every grid from obj.Fields. Each grid shows only the rows whose Grupo matches
        /// it and whose Status is Ativo, so rows marked Excluido by delRow disappear here but
        /// remain in obj.Fields with that status.
        /// </summary>
        void fillGrids()
        {
            // The new collection holds the same LayoutImpressaoField objects as obj.Fields, not
            // copies, so editing an existing row in a grid changes obj directly and validateRow
            // only needs to add new rows.
            itemsCab = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Cabecalho.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcCabecalho.ItemsSource = itemsCab; gcCabecalho.RefreshData();

            itemsProdCab = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CabecalhoProduto.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcProdCab.ItemsSource = itemsProdCab; gcProdCab.RefreshData();

            itemsProd = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Produtos.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcProduto.ItemsSource = itemsProd; gcProduto.RefreshData();

            itemsServicoCab = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CabecalhoServico.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcServicoCab.ItemsSource = itemsServicoCab; gcServicoCab.RefreshData();

            itemsServico = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Servicos.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcServico.ItemsSource = itemsServico; gcServico.RefreshData();

            itemsRod = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Rodape.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcRod.ItemsSource = itemsRod; gcRod.RefreshData();

            itemsTrocaCab = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CabecalhoTroca.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcTrocaCab.ItemsSource = itemsTrocaCab; gcTrocaCab.RefreshData();

            itemsTroca = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Trocas.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcTroca.ItemsSource = itemsTroca; gcTroca.RefreshData();

            itemsInsumoCab = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CabecalhoInsumos.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcInsumoCab.ItemsSource = itemsInsumoCab; gcInsumoCab.RefreshData();

            itemsInsumo = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Insumos.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcInsumo.ItemsSource = itemsInsumo; gcInsumo.RefreshData();

            itemsAdicionaisInsumoCab = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CabecalhoAdicionaisInsumo.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcAdicionaisInsumoCab.ItemsSource = itemsAdicionaisInsumoCab; gcAdicionaisInsumoCab.RefreshData();

            itemsAdicionaisInsumo = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.AdicionaisInsumo.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcAdicionaisInsumo.ItemsSource = itemsAdicionaisInsumo; gcAdicionaisInsumo.RefreshData();

            itemsRecebCab = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CabecalhoRecebivel.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcRecebCab.ItemsSource = itemsRecebCab; gcRecebCab.RefreshData();

            itemsItensRecebCab = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CabecalhoItemRecebivel.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcItensRecebCab.ItemsSource = itemsItensRecebCab; gcItensRecebCab.RefreshData();

            itemsReceb = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.Recebivel.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcReceb.ItemsSource = itemsReceb; gcReceb.RefreshData();

            itemsRecebRod = new ObservableCollection<LayoutImpressaoField>(obj.Fields.FindAll(i => i.Grupo.Equals(LayoutImpressao.GRUPO.RodapeRecebiveis.toInt()) && i.Status.Equals(Registro.Status.Ativo.toInt())).ToList());
            gcRecebRod.ItemsSource = itemsRecebRod; gcRecebRod.RefreshData();
        }

        /// <summary>
        /// Copies obj into the controls. The window is filled before fillGrids, and the images are
        /// set at the end.
        /// </summary>
        void fillForm()
        {
            txtNome.Text = obj.Nome;
            cbTipo.selectIndexFromIntValue(obj.Tipo);

            // When the layout has no entry for a metric group, the Tamanho of a fresh
            // LayoutImpressaoField is shown instead, and saveForm will create the entry.
            txtCharacterLinha.EditValue = (obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.CharactersPorLinha.toInt())) ?? new LayoutImpressaoField()).Tamanho;

            // This combo is selected by string value, so the stored integer is turned into text
            // first. Example: Tamanho 2 selects the item whose value is "2".
            cbTipoPaginacao.selectIndexFromStringValue((obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.TipoLinhaPagina.toInt())) ?? new LayoutImpressaoField()).Tamanho.ToString());


            txtMargemEsquerda.EditValue = (obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.MargemEsquerda.toInt())) ?? new LayoutImpressaoField()).Tamanho;
            txtMargemDireita.EditValue = (obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.MargemDireita.toInt())) ?? new LayoutImpressaoField()).Tamanho;
            txtAlturaPagina.EditValue = (obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.AlturaPagina.toInt())) ?? new LayoutImpressaoField()).Tamanho;
            txtLarguraPagina.EditValue = (obj.Fields.FirstOrDefault(i => i.Grupo.Equals(LayoutImpressao.GRUPO.LarguraPagina.toInt())) ?? new LayoutImpressaoField()).Tamanho;

            cbOrdenacao_Itens.selectIndexFromIntValue(obj.OrdenacaoItens);
            chkTciketOS.IsChecked = obj.TicketOS;

            fillGrids();

            // A null or zero-length image array both clear the editor, so an empty array never
            // reaches it.
            imgCabecalho.EditValue = !(obj.FotoCabecalho == null || obj.FotoCabecalho.Length == 0) ? obj.FotoCabecalho : null;
            imgRodape.EditValue = !(obj.FotoRodape == null || obj.FotoRodape.Length == 0) ? obj.FotoRodape : null;
            cbImpressora.EditValue = obj.Impressora;

        }

        /// <summary>
        /// Keyboard shortcuts: F2 saves and closes, F3 saves and keeps the window open, F5 clears
        /// the form for a new layout.
        /// </summary>
        void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.F2)) this.saveForm(true);
            else if (e.Key.Equals(Key.F3)) this.saveForm(false);
            else if (e.Key.Equals(Key.F5)) this.clearForm();
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) => this.saveForm(false);

        /// <summary>
        /// Header rows are first checked by obj.validaLinhasExclusivasCabecalho and only then by
        /// the shared validateRow. If the exclusivity check throws, the edit is cancelled, its
        /// message goes to the status bar and the grid is refreshed so the cancelled values are not
        /// shown.
        /// </summary>
        private void tableCabView_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                var item = this.tableCabView.Grid.GetRow(e.RowHandle);
                if (item == null) return;
                // The row is checked against the rules for header lines that must be exclusive
                // before its group is set. The order of the two checks matters.
                obj.validaLinhasExclusivasCabecalho(item as LayoutImpressaoField);
                this.validateRow(LayoutImpressao.GRUPO.Cabecalho, sender, e);
            }
            catch (Exception ex)
            {
                this.tableCabView.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
                this.gcCabecalho.RefreshData();
            }
        }

        /// <summary>
        /// The rest of the grids need no extra check: each handler only passes its own GRUPO to
        /// validateRow, which stamps it on the row.
        /// </summary>
        private void tableRodView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.Rodape, sender, e);

        private void tableView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.Produtos, sender, e);

        private void tableProdCabView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.CabecalhoProduto, sender, e);

        private void tableServicoCabView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.CabecalhoServico, sender, e);

        private void tableViewServico_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.Servicos, sender, e);

        private void tableTrocaCabView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.CabecalhoTroca, sender, e);

        private void tableTrocaView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.Trocas, sender, e);

        private void tableInsumoCabView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.CabecalhoInsumos, sender, e);

        private void tableInsumoView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.Insumos, sender, e);

        private void tableAdicionaisInsumoCabView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.CabecalhoAdicionaisInsumo, sender, e);

        private void tableAdicionaisInsumoView1_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.AdicionaisInsumo, sender, e);

        /// <summary>
        /// Same as the header handler, but the exclusivity check is validaLinhasExclusivasRecebivel
        /// for receivable objects, and the group is CabecalhoRecebivel.
        /// </summary>
        private void TableRecebCabView_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                var item = this.tableRecebCabView.Grid.GetRow(e.RowHandle);
                if (item == null) return;
                obj.validaLinhasExclusivasRecebivel(item as LayoutImpressaoField, Field.TypeObjetos.Recebivel);
                this.validateRow(LayoutImpressao.GRUPO.CabecalhoRecebivel, sender, e);
            }
            catch (Exception ex)
            {
                this.tableRecebCabView.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
                this.gcRecebCab.RefreshData();
            }
        }

        private void TableItensRecebCabView_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.CabecalhoItemRecebivel, sender, e);

        private void TableRecebView_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e) => this.validateRow(LayoutImpressao.GRUPO.Recebivel, sender, e);

        /// <summary>
        /// Same as the receivables header handler, but the exclusivity check uses RecebivelRodape
        /// objects, and the group is RodapeRecebiveis.
        /// </summary>
        private void TableRecebRodView_ValidateRow(object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                var item = this.tableRecebRodView.Grid.GetRow(e.RowHandle);
                if (item == null) return;
                obj.validaLinhasExclusivasRecebivel(item as LayoutImpressaoField, Field.TypeObjetos.RecebivelRodape);
                this.validateRow(LayoutImpressao.GRUPO.RodapeRecebiveis, sender, e);
            }
            catch (Exception ex)
            {
                this.tableRecebRodView.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
                this.gcRecebRod.RefreshData();
            }
        }

        /// <summary>
        /// Marks each selected row of the table as Excluido in obj.Fields and rebuilds the grids,
        /// which hides those rows; the records stay in the list. The rows are matched by parsing
        /// the text of the Ide column as a Guid.
        /// </summary>
        void delRow(DevExpress.Xpf.Grid.TableView table)
        {
            // An empty selection throws ExceptionFP, and previewKeyDown shows its message in the
            // status bar.
            if (table.Grid.GetSelectedRowHandles().Length.Equals(0)) throw new ExceptionFP("Selecione ao menos um registro antes de deletar");
            foreach (var item in table.Grid.GetSelectedRowHandles())
            {
                // A text that is not a Guid makes Guid.Parse throw, which stops the loop and skips
                // fillGrids. When no field matches, the status is set on a throwaway object and
                // nothing changes.
                string ide = table.Grid.GetCellDisplayText(item, table.Grid.Columns["Ide"]).ToString();
                (obj.Fields.FirstOrDefault(i => i.Ide.Equals(Guid.Parse(ide))) ?? new LayoutImpressaoField()).Status = Registro.Status.Excluido.toInt();
            }
            this.fillGrids();
        }

        /// <summary>
        /// Delete removes rows only when the table is not editing a cell and the focused row is not
        /// the new-item row, so pressing Delete while typing or on the add row leaves data
        /// untouched.
        /// </summary>
        void previewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            bStatus.Content = string.Empty;
            var tableViews = sender as DevExpress.Xpf.Grid.TableView;

            if (e.Key.Equals(Key.Delete) && !tableViews.IsEditing && !tableViews.FocusedRowHandle.Equals(DevExpress.Xpf.Grid.DataControlBase.NewItemRowHandle))
            {
                try
                {
                    this.delRow(tableViews);
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }
        }

        /// <summary>
        /// Moving focus to the new-item row starts a new row at once, so the user can type without
        /// an extra click. isLocked blocks repeated AddNewRow calls until rowUpdated clears it.
        /// </summary>
        void focusedRowHandleChanged(object sender, DevExpress.Xpf.Grid.FocusedRowHandleChangedEventArgs e)
        {
            var tableViews = sender as DevExpress.Xpf.Grid.TableView;

            if (!this.isLocked && tableViews.FocusedRowHandle.Equals(DevExpress.Xpf.Grid.DataControlBase.NewItemRowHandle))
            {
                this.isLocked = true;
                tableViews.AddNewRow();
            }
        }

        /// <summary>
        /// Sets default values for a new row by column index, so these indexes depend on the column
        /// order declared in the XAML. Column 0 gets a new Guid, columns 1 and 2 get 1, column 4 an
        /// empty string and column 5 zero; column 3 is left as it is.
        /// </summary>
        void initNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            try
            {
                var tableViews = sender as DevExpress.Xpf.Grid.TableView;

                var item = tableViews.Grid.GetRow(e.RowHandle);
                newItem = item as LayoutImpressaoField;
                // The row gets a fresh Guid here, so delRow can later find it in obj.Fields by its
                // Ide column.
                tableViews.Grid.SetCellValue(e.RowHandle, tableViews.Grid.Columns[0], Guid.NewGuid());
                tableViews.Grid.SetCellValue(e.RowHandle, tableViews.Grid.Columns[1], 1);
                tableViews.Grid.SetCellValue(e.RowHandle, tableViews.Grid.Columns[2], 1);
                tableViews.Grid.SetCellValue(e.RowHandle, tableViews.Grid.Columns[4], string.Empty);
                tableViews.Grid.SetCellValue(e.RowHandle, tableViews.Grid.Columns[5], 0);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Runs after a row is committed. It refreshes the grid and clears isLocked, so the next
        /// focus on the new-item row may start another row.
        /// </summary>
        void rowUpdated(object sender, DevExpress.Xpf.Grid.RowEventArgs e)
        {
            var tableViews = sender as DevExpress.Xpf.Grid.TableView;

            tableViews.Grid.RefreshData();

            this.isLocked = false;
        }

        /// <summary>
        /// Only rows named CONSTANTE may edit Texto, and only the other rows may edit Tamanho. The
        /// editor is cancelled for the other case, and the cell is reset to empty text or 0.
        /// </summary>
        void showingEditor(object sender, DevExpress.Xpf.Grid.ShowingEditorEventArgs e)
        {
            try
            {
                var tableViews = sender as DevExpress.Xpf.Grid.TableView;

                if (e.Column.Equals(tableViews.Grid.Columns["Texto"]))
                {
                    var item = tableViews.Grid.GetRow(e.RowHandle);
                    newItem = item as LayoutImpressaoField;
                    // A null row, such as a row not yet bound to an object, also blocks Texto
                    // editing.
                    if (newItem == null || !newItem.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CONSTANTE.ToString()))
                    {
                        tableViews.Grid.SetCellValue(e.RowHandle, tableViews.Grid.Columns["Texto"], string.Empty);
                        e.Cancel = true;
                    }
                }
                else if (e.Column.Equals(tableViews.Grid.Columns["Tamanho"]))
                {
                    var item = tableViews.Grid.GetRow(e.RowHandle);
                    newItem = item as LayoutImpressaoField;
                    // Here a null row also blocks Tamanho editing, so a row with no object behind
                    // it can edit neither column.
                    if (newItem == null || newItem.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CONSTANTE.ToString()))
                    {
                        tableViews.Grid.SetCellValue(e.RowHandle, tableViews.Grid.Columns["Tamanho"], 0);
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shared row check for every grid. It stamps the row's group and owning layout, keeps
        /// Texto only for CONSTANTE rows and Tamanho only for the others, validates through
        /// LayoutImpressaoFieldBLL.isValid, and adds the row to obj.Fields only when it is the
        /// new-item row.
        /// </summary>
        void validateRow(LayoutImpressao.GRUPO grupoLayoutImpressao, object sender, DevExpress.Xpf.Grid.GridRowValidationEventArgs e)
        {
            var tableViews = sender as DevExpress.Xpf.Grid.TableView;

            try
            {
                bStatus.Content = string.Empty;
                var item = tableViews.Grid.GetRow(e.RowHandle);
                if (item == null) return;

                newItem = item as LayoutImpressaoField;
                // The grid does not set the group itself; it comes from the handler that called
                // this method, and fillGrids uses it to put the row back in the same grid.
                newItem.Grupo = grupoLayoutImpressao.toInt();
                newItem.LayoutImpressao__Ide = obj.Ide;

                // The same rule as showingEditor is applied again on the stored object, so a value
                // set before the row was renamed cannot survive. Example: a row renamed to
                // CONSTANTE with Tamanho 10 is saved with Tamanho 0.
                if (!newItem.Nome.Equals(LayoutImpressao.CUSTOM_FIELDS.CONSTANTE.ToString()))
                {
                    newItem.Texto = string.Empty;
                    tableViews.Grid.SetCellValue(e.RowHandle, tableViews.Grid.Columns["Texto"], string.Empty);
                }
                else
                {
                    newItem.Tamanho = 0;
                    tableViews.Grid.SetCellValue(e.RowHandle, tableViews.Grid.Columns["Tamanho"], 0);
                }

                BLL.LayoutImpressaoFieldBLL.isValid(newItem);
                // Existing rows are already the objects held in obj.Fields, so only the new-item
                // row has to be added.
                if (e.RowHandle.Equals(DevExpress.Xpf.Grid.DataControlBase.NewItemRowHandle)) obj.addFieldItem(newItem);
            }
            catch (Exception ex)
            {
                // Any failure, including isValid throwing, cancels the whole row edit and shows
                // the message in the status bar; the refresh then redraws the previous values.
                tableViews.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
                tableViews.Grid.RefreshData();
            }
        }

        /// <summary>
        /// Checks single cells while they are edited. Linha and Posicao must be non-zero and Nome
        /// must be filled. A change to any other column of an existing row is committed at once,
        /// while a new row waits for validateRow.
        /// </summary>
        void validateCell(object sender, DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
        {
            var tableViews = sender as DevExpress.Xpf.Grid.TableView;

            try
            {
                bStatus.Content = string.Empty;
                if (e.Column.Equals(tableViews.Grid.Columns["Linha"]) || e.Column.Equals(tableViews.Grid.Columns["Posicao"]))
                {
                    // A null value is rejected before toInt is called, so an empty Linha or
                    // Posicao cell gets the same message as zero.
                    if (e.Value == null || e.Value.toInt().isZero()) throw new ExceptionFP("Valor não pode ser zero");
                }
                else if (e.Column.Equals(tableViews.Grid.Columns["Nome"]))
                {
                    if (e.Value == null || e.Value.ToString().isEmpty()) throw new ExceptionFP("Informe o campo");
                }
                else if (!e.RowHandle.Equals(DevExpress.Xpf.Grid.DataControlBase.NewItemRowHandle))
                {
                    // Committing here runs row validation straight away for existing rows, so a
                    // change to one column is stored without leaving the row.
                    tableViews.CommitEditing();
                }
            }
            catch (Exception ex)
            {
                // A failed cell check cancels the edit of the whole row, not just of that cell.
                tableViews.CancelRowEdit();
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        #endregion

        /// <summary>
        /// Saves the layout without closing, then exports it. saveForm handles its own errors, so
        /// the export still runs when the save failed.
        /// </summary>
        private void btnExportar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.saveForm(false);
                // The path in the message is built here from the application folder and the layout
                // name with the "etx" extension; export itself only receives obj.
                string pathApp = System.AppDomain.CurrentDomain.BaseDirectory + "\\";
                string fullName = pathApp + obj.Nome + ".etx";

                BLL.LayoutImpressaoBLL.export(obj);
                BLL.LogBLL.save(Tipo.Gravar, Tela.Layout_Ticket.logGravou($"Exportou o Ticket Ide: {obj.Ide} Nome: {obj.Nome}"), Tela.Layout_Ticket);
                MessageBox.Show("Arquivo exportado para: " + fullName);
                // Opens the application folder so the user can see the exported file.
                System.Diagnostics.Process.Start(pathApp);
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
        /// Imports a layout file chosen by the user into the current obj and shows the result.
        /// Nothing is written to storage until saveForm runs.
        /// </summary>
        private void btnImportar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string fullPath = BLL.CommonBLL.searchFile("etx");
                // A null or empty path means no file was chosen, so nothing happens.
                if (!string.IsNullOrEmpty(fullPath))
                {
                    // The import changes obj in place, so fillForm must run afterwards to bring
                    // the controls and grids in line with it.
                    BLL.LayoutImpressaoBLL.import(obj, fullPath);
                    fillForm();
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

        private void cbTipo_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e) => this.configTelaByTipo();

        private void DXRibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void tabConfigurar_SelectionChanged(object sender, DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Opens a modal print preview of the current layout. A layout whose Ide is empty is
        /// refused with a message in the status bar.
        /// </summary>
        private void btnVisualizarImpressao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (obj.Ide.isEmpty()) throw new ExceptionFP("Layout não possui campos adicionados");

                // The shared counter goes into the preview, and its new value is read back after
                // the dialog closes, so the next preview, even from another window, continues from
                // it.
                PreviewImpressao preview = new PreviewImpressao(obj, sequencia);
                preview.ShowDialog();
                sequencia = preview.sequencia;
            }

            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Delegate with no arguments, used to queue the TextEdit.SelectAll call through
        /// Dispatcher.BeginInvoke in the focus handler registered by initializeWindow.
        /// </summary>
        private delegate void SimpleDelegate();
    }
}
