/*
 * Configures one reusable WPF input panel for several kinds of prompt: supervisor authorization by
 * user and password, password-only confirmation for a known employee, masked numeric entry, and an
 * embedded TEF payment view. Each setTipoInput overload stores the requested TIPO_INPUT in Tipo,
 * calls hideAllLayouts, then reveals one layout and fills its labels, so later handlers can branch
 * on Tipo. The grid helpers build the search grid's columns from TipoSearch, for products, clients
 * or suppliers, or chart of accounts. ExceptionFP errors are routed to principal.setResult, while
 * any other exception is shown in a MessageBox.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using BLL;
using BLL.GridConfig;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using MibeVio.Comercial;
using MibeVio.Financeiro;
using Util.Exceptions;
using Util.Extensions;
using WpfKb.Controls;
using static Entity.Configs.Cli_For_Search_Config;
using static Entity.Configs.Produto_Search_Config;
using static Entity.Extensions;
using static Entity.FormaPagamento;
using static Entity.Movimento;
using System.Windows.Controls.Primitives;
using BLL.Configs;
using System.Xml.Serialization;
using Entity.Configs;

namespace Gourmet
{
    public partial class Input_View : UserControl
    {
        /// <summary>
        /// Authorization overload: only the LIBERA_* values listed below and CADASTRAR_AREA_ENTREGA
        /// are accepted. Any other value throws ExceptionFP before Tipo or the permission fields
        /// are touched, so a new authorization type must be added to this list.
        /// </summary>
        public void setTipoInput(string titulo, TIPO_INPUT tipoInput, Entity.Tela permissao, BLL.Tipo tipoPermissao, bool isPermissaoNegativa = false)
        {
            if (tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_RECEBIMENTO) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_TODOS_RECEBIMENTOS) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_COMISSAO_MOVIMENTO) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_FECHAMENTO_MESA_NAO_EFETIVADA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_ULTIMO_ITEM) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_QUALQUER_ITEM) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_HABILITAR_PRODUTO_COUVERT) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_DESABILITAR_PRODUTO_COUVERT) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_COMISSAO_ITEM) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_JUNTAR_MESAS) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_MESA_EM_CONFERENCIA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_MESA_ASSOCIADA_EM_CONFERENCIA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_CONFERENCIA_MESA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_CONFERENCIA_MESA_ASSOCIADA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_MOVER_ITENS) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_REIMPRIMIR_ITEM) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_TAXA_DELIVERY) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_DELIVERY) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_ENTRADA_CAIXA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_RETIRADA_CAIXA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_ABRIR_GAVETA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_RESUMO_CAIXA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_NFCE) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_CFE) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_GERAR_CREDITO_CLIENTE) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CONSULTAR_MOVIMENTOS)||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAMENTO_DELIVERY_TELA_GERENCIAR_DELIVERY)||
                tipoInput.Equals(TIPO_INPUT.LIBERA_DESEFETIVAR_MOVIMENTO)||
                tipoInput.Equals(TIPO_INPUT.LIBERA_RETIRADA_CAIXA_COM_CONTA)||
                tipoInput.Equals(TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_AO_BUSCAR_VENDA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_VOLTAR_P_LANCAMENTO) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_LIMPAR_TELA_PEDIDO_VOLTAR_P_INICIO) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_ACESSAR_PEDIDO_EM_ESPERA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_ABRIR_MESA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_ABRIR_MESA_SEARCH_COMANDA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_ABRIR_PEDIDO) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CONSULTA_NOTAS_EM_CONTINGENCIA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_PERMISSAO_RESERVAR_MESA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_PERMISSAO_FINALIZAR_RESERVA_MESA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_PERMISSAO_EDITAR_RESERVA_MESA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_MOVER_PEDIDO_BALCAO_PARA_MESA) ||
                tipoInput.Equals(TIPO_INPUT.LIBERA_CANCELAR_TRANSITO_DELIVERY) ||
                tipoInput.Equals(TIPO_INPUT.CADASTRAR_AREA_ENTREGA))
            {
                // Screen, permission type and the negative-permission flag are only stored here;
                // this method performs no permission check itself.
                Tipo = tipoInput;
                permissaoTela = permissao;
                permissaoTipo = tipoPermissao;
                permissaoNegativa = isPermissaoNegativa;

                // Hiding every layout first keeps a layout from an earlier prompt from staying
                // visible next to the user and password fields.
                hideAllLayouts();
                showUserAndPasswordLayout(titulo);
            }
            else
                throw new ExceptionFP("Não foi possível configurar o input view");
        }

        /// <summary>
        /// Password-only overload for an already chosen employee. Unlike the other overloads, an
        /// unsupported tipoInput is ignored silently: nothing changes and no exception is raised.
        /// </summary>
        public void setTipoInput(string titulo, Entity.Funcionario user, TIPO_INPUT tipoInput)
        {
            if (tipoInput.Equals(TIPO_INPUT.CANCELAMENTO_RECEBIMENTO) ||
                tipoInput.Equals(TIPO_INPUT.CANCELAMENTO_TODOS_RECEBIMENTOS) ||
                tipoInput.Equals(TIPO_INPUT.CANCELAMENTO_COMISSAO_MOVIMENTO) ||
                tipoInput.Equals(TIPO_INPUT.LOGIN) ||
                tipoInput.Equals(TIPO_INPUT.CANCELAMENTO_COMISSAO_ITEM))
            {
                Tipo = tipoInput;
                // Must be set before showOnlyPasswordLayout, which reads Codigo and Apelido from
                // it; a null user would fail there.
                this.selFuncionario = user;

                hideAllLayouts();
                showOnlyPasswordLayout(titulo);
                // The net effect of the two assignments is that the password box ends Visible,
                // even if a previous numeric prompt from showOnlyNumbers had hidden it.
                this.txtPassword.Visibility = Visibility.Hidden;
                this.txtPassword.Visibility = Visibility.Visible;
                // Focus is queued at Background priority, so it runs only after higher-priority
                // dispatcher work such as layout of the newly shown controls. The Invoke call
                // waits until the focus action has run.
                this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate
                {
                    this.txtPassword.Focus();
                }));
            }
        }

        /// <summary>
        /// Numeric overload: no tipoInput is rejected, so any value is stored in Tipo. The field1
        /// label gets a trailing colon and mask is applied to spinEdit.
        /// </summary>
        public void setTipoInput(string titulo, string field1, TIPO_INPUT tipoInput, string mask)
        {
            Tipo = tipoInput;

            hideAllLayouts();
            showOnlyNumbers(titulo, field1, mask);
            // The scale-reading button is made visible only for the two weight types; for any
            // other type this method leaves its visibility unchanged.
            switch (Tipo)
            {
                case TIPO_INPUT.INFORMA_PESO_BALANCA:
                case TIPO_INPUT.INFORMA_PESO_BALANCA_REPETIR_PRODUTO:
                    this.btnLerPesoBalanca.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// TEF overload: only GERAR_TEF is accepted and any other value throws ExceptionFP. It
        /// builds a SaidaUI_EnviarTEF control for the given movement and payment and hosts it
        /// inside gridTEF.
        /// </summary>
        public void setTipoInput(string titulo, TIPO_INPUT tipoInput, Entity.Tela permissao, BLL.Tipo tipoPermissao, Entity.Movimento mov, Entity.FormaPagamento fpg, decimal valorPag, bool trocoEmCredito, bool clienteAtraso, bool obrigaCxAberto, decimal trocoValor = 0)
        {
            if (tipoInput.Equals(TIPO_INPUT.GERAR_TEF))
            {
                Tipo = tipoInput;
                permissaoTela = permissao;
                permissaoTipo = tipoPermissao;

                hideAllLayouts();
                this.layTEF.Visibility = Visibility.Visible;
                // The TEF field and keyboard containers are hidden and their columns are set to
                // width 0, so only the title and the embedded TEF control take up space.
                this.layTEFCampos.Visibility = Visibility.Hidden;
                this.layTEFKeyboard.Visibility = Visibility.Hidden;
                var defaultGridLength = new GridLength(0);
                this.colTEFLabels.Width = defaultGridLength;
                this.colTEFKeyboard.Width = defaultGridLength;
                this.lblTituloTEF.Content = titulo;
                this.txtField1TEF.Text = "Usuário";
                this.txtField2TEF.Text = "Senha";
                // trocoEmCredito selects the financial movement type: true gives
                // CREDITO_POR_DEVOLUCAO, and false gives RECEBIMENTO.
                Entity.Movimento_Financeiro.TIPO tipoMov1 = trocoEmCredito ? Entity.Movimento_Financeiro.TIPO.CREDITO_POR_DEVOLUCAO : Entity.Movimento_Financeiro.TIPO.RECEBIMENTO;
                saidaTEF = new SaidaUI_EnviarTEF(mov, fpg, valorPag, tipoMov1, clienteAtraso, obrigaCxAberto, trocoValor, true, true, null);
                // Each call builds a new TEF control and subscribes these two handlers to it,
                // which report completion and errors back to this view.
                saidaTEF.TerminouExecucao += saidaTEF_StatusUpdated;
                saidaTEF.ExceptionRaised += saidaTEF_ExceptionRaised;
                //NÃO PERMITIR QUE O CLIENTE CANCELE E PROSSIGA COM OUTRA FORMA DE PAGAMENTO EM TEF
                saidaTEF.btnCancelar.Visibility = Visibility.Hidden;
                // The control only becomes visible once it is added to gridTEF; everything above
                // merely prepares it.
                gridTEF.Children.Add(saidaTEF);
            }
            else
                throw new ExceptionFP("Não foi possível configurar o input view");
        }

        /// <summary>
        /// Fills the title and the two option captions of the yes/no text-area prompt; it does not
        /// change any visibility.
        /// </summary>
        private void configSimNao(string titulo, string strSim, string strNao)
        {
            this.lblTituloSimNaoTextArea.Content = titulo;
            this.lblSim.Content = strSim;
            this.lblNao.Content = strNao;
        }

        #region Configs Grid Search
        /// <summary>
        /// Dispatches on TipoSearch. Clients and suppliers share one builder, and any value not
        /// listed here leaves the grid columns as they were.
        /// </summary>
        private void configureGrid()
        {
            switch (TipoSearch)
            {
                case TIPO_SEARCH.PRODUTOS:
                    configureGridProdutos();
                    break;
                case TIPO_SEARCH.CLIENTES:
                case TIPO_SEARCH.FORNECEDORES:
                    configureGridCliente();
                    break;
                case TIPO_SEARCH.PLANO_CONTAS:
                    configureGridCodigoENome();
                    break;
            }
        }

        private void configureGridCliente()
        {
            try
            {
                // The configuration is chosen from Tipo, not TipoSearch: only SEARCH_CLIENTE maps
                // to PRINCIPAL, and every other Tipo maps to FORNECEDOR.
                WINDOWS_CLI_FOR_SEARCH tela = Tipo.Equals(TIPO_INPUT.SEARCH_CLIENTE) ? WINDOWS_CLI_FOR_SEARCH.PRINCIPAL : WINDOWS_CLI_FOR_SEARCH.FORNECEDOR;
                configTelaCliFor = Cli_For_Search_ConfigBLL.get(tela);

                // Clearing first keeps the columns of an earlier search from accumulating when
                // GridCliForConfigBLL adds its own columns.
                gridControl.Columns.Clear();

                GridCliForConfigBLL.configureGrid(configTelaCliFor, gridControl);

                // A nonzero system button size aligns the alphabetic keyboard to the left; at zero
                // its alignment is left as it is.
                if (Entity.Login.get.Gourmet.TamanhoBotoesSistema.isNotZero())
                    this.layKeyboardAlpha.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
            catch (ExceptionFP ex)
            {
                // Business errors go to the main view's result area, while unexpected ones get a
                // MessageBox; neither is rethrown.
                this.principal.setResult(ex);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.getExceptionMessage());
            }
        }

        private void configureGridProdutos()
        {
            try
            {
                configTelaProd = Produto_Search_ConfigBLL.get(WINDOWS_PROD_SEARCH.GOURMET);
                // estoqueComposicao is passed by ref, so GridProdutoConfigBLL can assign a new
                // value to this field while configuring the grid.
                GridProdutoConfigBLL.configureGrid(configTelaProd, ref estoqueComposicao, gridControl);

            }
            catch (ExceptionFP ex)
            {
                this.principal.setResult(ex);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.getExceptionMessage());
            }
        }

        /// <summary>
        /// Builds a fixed three-column grid for rows exposing Ide, Codigo and Nome properties. Ide
        /// is bound but hidden, and Codigo and Nome are shown.
        /// </summary>
        private void configureGridCodigoENome()
        {
            gridControl.Columns.Clear();

            GridColumn colIde = new GridColumn()
            {
                Header = "Ide",
                FieldName = "Ide",
                Tag = "Ide",
                Width = double.Parse("25"),
                Visible = false,
            };
            gridControl.Columns.Add(colIde);

            GridColumn colCodigo = new GridColumn()
            {
                Header = "Código",
                FieldName = "Codigo",
                Tag = "Codigo",
                Width = double.Parse("25")
            };
            gridControl.Columns.Add(colCodigo);
            // Alignment is set through ActualEditSettings after the column has been added, so the
            // code column renders left-aligned.
            colCodigo.ActualEditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left;

            GridColumn colNome = new GridColumn()
            {
                Header = "Nome",
                FieldName = "Nome",
                Tag = "Nome"
            };
            gridControl.Columns.Add(colNome);

            // Rows start sorted by Nome, not by Codigo.
            gridControl.DefaultSorting = "Nome";
        }
        #endregion
        /// <summary>
        /// Sets the search box placeholder from TipoSearch; clients get the longer hint listing the
        /// extra fields. A value not listed leaves NullText unchanged.
        /// </summary>
        private void setNullText()
        {
            switch (this.TipoSearch)
            {
                case TIPO_SEARCH.PRODUTOS:
                case TIPO_SEARCH.FORNECEDORES:
                case TIPO_SEARCH.PLANO_CONTAS:
                    txtBuscar.NullText = "Buscar por nome";
                    break;

                case TIPO_SEARCH.CLIENTES:
                    txtBuscar.NullText = "Buscar por nome, CPF, telefone, endereço ou e-mail ";
                    break;
            }
        }

        /// <summary>
        /// Sets up a read-only view of a client's observation. The text box is disabled and wraps,
        /// the keyboard and the back button are hidden, and only the clear and confirm buttons stay
        /// usable.
        /// </summary>
        private void configObsCliente(string titulo)
        {
            this.txtObs.IsEnabled = false;
            this.txtObs.TextWrapping = TextWrapping.Wrap;
            this.txtObs.VerticalAlignment = VerticalAlignment.Stretch;
            this.showOnlyAlphaObs(titulo);
            this.KeyboardAlpha.Visibility = Visibility.Hidden;
            this.btnVoltar.Visibility = Visibility.Hidden;
            this.btnApagarObs.Visibility = Visibility.Visible;
            this.btnConfirmar.Visibility = Visibility.Visible;
        }

        #region Show Layouts
        /// <summary>
        /// allowScrollButons false collapses the scroll buttons, so they take no layout space; true
        /// shows them.
        /// </summary>
        private void showSearchLayout(bool allowScrollButons)
        {
            try
            {
                hideAllLayouts();

                this.layAlphaSearch.Visibility = this.btnSelecionar.Visibility = Visibility.Visible;

                this.layScroll.Visibility = allowScrollButons ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reuses the numeric layout for password entry by collapsing the first field label and
        /// spinEdit, leaving only the password label and the employee line.
        /// </summary>
        private void showOnlyPasswordLayout(string titulo)
        {
            this.layOnlyNumbers.Visibility = Visibility.Visible;
            this.txtField1.Visibility = Visibility.Collapsed;
            this.spinEdit.Visibility = Visibility.Collapsed;
            this.lblTitulo.Content = titulo;
            this.txtField2.Text = "Informe sua senha";

            // Shows the employee as code and nickname, for example Codigo 7 and Apelido "Caixa1"
            // give "7 - Caixa1".
            this.lblFuncionario.Text = this.selFuncionario.Codigo.ToString() + " - " + this.selFuncionario.Apelido;
        }

        private void showOnlySimNao()
        {
            this.layTipoAdicional.Visibility = Visibility.Visible;
        }

        private void showOnlyDescAcresc()
        {
            this.layDescAcresc.Visibility = Visibility.Visible;
        }

        private void showOnlyAlphaObs(string titulo)
        {
            this.layAlphaOBS.Visibility = Visibility.Visible;
            this.lblTituloTextArea.Content = titulo;
        }

        /// <summary>
        /// The employee line is hidden because no employee is preselected in this layout. Focus
        /// goes to spinEdit, where the user is typed first.
        /// </summary>
        private void showUserAndPasswordLayout(string titulo)
        {
            this.layOnlyNumbers.Visibility = Visibility.Visible;
            this.lblTitulo.Content = titulo;
            this.txtField1.Text = "Usuário";
            this.txtField2.Text = "Senha";
            layFuncionario.Visibility = Visibility.Hidden;
            this.spinEdit.Focus();
        }

        /// <summary>
        /// Enter moves focus through the reservation fields in order: date, time, number of people,
        /// pre-block, then observation. When focus is already on the observation or outside these
        /// fields, nothing happens.
        /// </summary>
        private void setFocusOnReservaView()
        {
            if (this.txtDataReservaMesa.IsKeyboardFocusWithin)
                this.txtHoraReservaMesa.Focus();
            else if (this.txtHoraReservaMesa.IsKeyboardFocusWithin)
                this.txtQtdePessoasReservaMesa.Focus();
            else if (this.txtQtdePessoasReservaMesa.IsKeyboardFocusWithin)
                this.txtPreBloquearReservaMesa.Focus();
            else if (this.txtPreBloquearReservaMesa.IsKeyboardFocusWithin)
                this.txtObsReservaMesa.Focus();
        }
        /// <summary>
        /// Every key press clears the main view's result message. A validation error in spinEdit
        /// stops the handling early, so Enter will not advance focus while the value is invalid.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.principal.bResult.Content = string.Empty;

            try
            {
                if (spinEdit.HasValidationError) return;

                // F13 and Return are handled the same way. Only RESERVA_MESA reacts, and e.Handled
                // is not set, so the key still reaches the other handlers.
                if (e.Key.Equals(Key.F13) || e.Key.Equals(Key.Return))
                {
                    switch (Tipo)
                    {
                        case TIPO_INPUT.RESERVA_MESA:
                            setFocusOnReservaView();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (ExceptionFP ex)
            {
                principal.setResult(ex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        /// <summary>
        /// Numeric-only layout: the password box and its label are hidden and the employee line is
        /// collapsed, leaving just the labelled, masked spinEdit.
        /// </summary>
        private void showOnlyNumbers(string titulo, string field1, string mask)
        {
            this.layOnlyNumbers.Visibility = Visibility.Visible;
            this.lblTitulo.Content = titulo;
            this.txtField1.Text = field1 + ":";
            this.spinEdit.Mask = mask;
            this.layFuncionario.Visibility = Visibility.Collapsed;
            this.txtField2.Visibility = Visibility.Hidden;
            this.txtPassword.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The mask type and mask are cleared before the value is rewritten, so EditValue then
        /// receives the filterChar result of the text as it is displayed.
        /// </summary>
        private void removeMaskCPF()
        {
            this.txtEdit.MaskType = MaskType.None;
            this.txtEdit.Mask = string.Empty;
            this.txtEdit.EditValue = this.txtEdit.DisplayText.filterChar();
        }
        #endregion
    }
}
