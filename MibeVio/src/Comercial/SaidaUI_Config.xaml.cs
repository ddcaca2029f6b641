/*
 * Lets a user view and edit the stored settings for the sales-exit screen and save them back
 * through Saida_ConfigBLL. The constructor checks edit permission, logs the access, loads the
 * saved Saida_Config once, fills the lookup combos and then calls fillForm; the combos must be
 * filled first because fillForm selects items out of those same lists. Change handlers keep
 * dependent controls enabled or cleared while the user edits, and the Caixa and Vendedor lookups
 * keep selCaixa and selVendedor in step with their text boxes. btnConfirmar_Click builds a fresh
 * Saida_Config from the controls, saves and logs it, then closes the window.
 */
using System;
using System.Windows;
using MibeVio.Configuracoes.Components;
using Entity.Enumerators.ComercialEnumerators;
using BLL.Configs;
using BLL;
using MibeVio.Configuracoes.FuncionarioUIs;
using MibeVio.Financeiro.CaixaUIs;
using Entity;
using Entity.Configs;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using System.Windows.Input;
using Util.Extensions;
using SaidaEnumerators = Entity.Enumerators.ComercialEnumerators.SaidaEnumerators;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Interaction logic for SaidaUI_Config.xaml
    /// </summary>
    public partial class SaidaUI_Config : ThemedWindow
    {
        #region Vars

        public SaidaUI saidaUIParent = new SaidaUI();
        public const string SAIDA = "S";
        /// <summary>
        /// Shared by both OS situation combos as their ItemsSource and searched by fillForm to find
        /// the saved selections.
        /// </summary>
        List<OS_Situacao> selOS_Situacao; //The OS_Situacao list.
        /// <summary>
        /// Current Caixa for the txtCaixa lookup; a new Caixa stands for no selection, and the
        /// search and lost-focus handlers replace it.
        /// </summary>
        private Caixa selCaixa = new Caixa();
        /// <summary>
        /// Current salesperson; btnConfirmar_Click saves its Codigo, so only a value validated by
        /// the lookup or the search dialog reaches the saved config.
        /// </summary>
        private Funcionario selVendedor = new Funcionario();
        private List<TabelaPreco> selTabelaPreco = new List<TabelaPreco>(); //The TabelaPreco list;
        /// <summary>
        /// Loaded once in the constructor and read only by fillForm; saving builds a separate
        /// entity, so this copy is never written back.
        /// </summary>
        Saida_Config saidaConfig = new Saida_Config();
        #endregion

        #region Construtores

        public SaidaUI_Config()
        {
            InitializeComponent();
            // Runs before anything is loaded or logged, so a failing permission check leaves no
            // access log entry and no data read.
            BLL.CommonBLL.valPermissao(Tela.Saida_Config, Tipo.Editar);
            BLL.LogBLL.save(Tipo.Editar, Tela.Saida_Config.logAcessou(), Tela.Saida_Config);
            this.saidaConfig = Saida_ConfigBLL.get();
            this.fillCbSitPadraoFechOS();
            this.fillCbTabelaPreco();
            this.fillCbGuia();
            // Items come from the ETIQUETA_RETORNO enum and must exist before fillForm selects the
            // saved value by its string form.
            this.cbTipoEtiqueta.Items.AddRange(Util.Enum<Saida_Config.ETIQUETA_RETORNO>.toItemCombobox.ToArray());
            this.fillForm();
        }
        #endregion

        #region Functions


        /// <summary>
        /// Called with no argument it clears the status bar, which the lost-focus handlers do
        /// before validating.
        /// </summary>
        public void setStatus(string status = "") { bStatus.Content = status; }
        /// <summary>
        /// Fills The List of OS_Situacao and assign it to cbSituacaoPadraoFechamentoOS and cbSituacaoPadraoReaberturaOS.
        /// </summary>
        private void fillCbSitPadraoFechOS()
        {
            //Preenche a lista de Situacao e envia para a cb
            this.selOS_Situacao = BLL.OS_SituacaoBLL.list(string.Empty).ToList<OS_Situacao>();
            this.cbSituacaoPadraoFechamentoOS.ItemsSource = this.selOS_Situacao;
            this.cbSituacaoPadraoReaberturaOS.ItemsSource = this.selOS_Situacao;
        }
        //Preenche a lista de tabela de preco
        private void fillCbTabelaPreco()
        {
            // The three flags are passed through to listAll as they stand; the resulting list also
            // serves fillForm's lookup of the saved default table.
            this.selTabelaPreco = BLL.TabelaPrecoBLL.listAll(false, false, true);
            this.cbTabela.ItemsSource = this.selTabelaPreco;
            this.cbTabela.RefreshData();
        }
        //Preenche a lista de nomes de guia
        private void fillCbGuia()
        {
            // Tab names come from the AbasSaida enum; fillForm writes the saved GuiaPadrao as a
            // string and saving reads it back with getIntValue.
            this.cbGuia.ItemsSource = Util.Enum<SaidaEnumerators.AbasSaida>.toItemCombobox;
            this.cbGuia.RefreshData();
        }

        //Preenche o formulário com todas as configs gravadas no banco
        private void fillForm()
        {
            //Produtos
            this.chkProdSemEstoque.IsChecked = this.saidaConfig.ProdSemEstoque;
            // Applies the product-without-stock rule to the stock-check box right after its source
            // checkbox is set from the config.
            this.fillProdSemEstoque(this.saidaConfig.ProdSemEstoque);
            this.chkVerificarEsotque.IsChecked = this.saidaConfig.VerificarEstoque;
            this.chkProdAlteraPreco.IsChecked = this.saidaConfig.ProdAlteraPreco;
            this.chkBalancaUtiliza.IsChecked = this.saidaConfig.BalancaUtiliza;
            this.txtBalancaDigitos.EditValue = this.saidaConfig.BalancaDigitos;
            this.cbTipoEtiqueta.selectIndexFromStringValue(this.saidaConfig.BalancaEtiquetaTipoRetorno.ToString());

            //Contas
            //**Cliente**//
            this.chkClienteAtraso.IsChecked = this.saidaConfig.ClienteAtraso;
            this.chkVerificarContasVencidas.IsChecked = this.saidaConfig.VerificarContasVencidas; 
            this.chkVerificarLimiteCredito.IsChecked = this.saidaConfig.VerificarLimiteCredito;
            this.chkNaoVenderSemLimite.IsChecked = this.saidaConfig.NaoVenderSemLimite;
            this.chkMostrarCusto.IsChecked = this.saidaConfig.MostrarTabelaCusto; 
            this.chkQtdeManual.IsChecked = this.saidaConfig.QtdeManual;
            this.chkRecalcularPrecosMovimento.IsChecked = this.saidaConfig.Recalcular_Produtos_Movimento;
            this.chkPermiteCredito.IsChecked = this.saidaConfig.PermiteCredito;
            this.chkTrocoEmCredito.IsChecked = this.saidaConfig.TrocoEmCredito;
            // Credit change can only be chosen when credit is allowed, the same rule
            // chkPermiteCredito_EditValueChanged enforces during editing.
            this.chkTrocoEmCredito.IsEnabled = this.saidaConfig.PermiteCredito;
            this.chkPrintChaveAcesso.IsChecked = this.saidaConfig.PrintChaveAcesso;

            this.cbTipoNovoItem.selectIndexFromStringValue(this.saidaConfig.ComportNovoItem);

            //**Comissionado**//
            this.chkHabilitaLabelVendedor.IsChecked = this.saidaConfig.HabilitaLabelVendedor;
            this.chkAlterarTabelaRecalcula.IsChecked = this.saidaConfig.AlteraTabelaRecalcula;
            this.chkTrocarVendedorAlteraMovProd.IsChecked = this.saidaConfig.TrocarVendedorAlteraMovProd;
            this.chkHabilitarClienteComissionado1.IsChecked = this.saidaConfig.HabilitarClienteComissionado1;
            this.chkHabilitarClienteComissionado2.IsChecked = this.saidaConfig.HabilitarClienteComissionado2;


            this.chkModoMaximizado.IsChecked = this.saidaConfig.AbrirMaximizado;
            this.chkShowObsCliente.IsChecked = this.saidaConfig.ExibirObsCliente;
            this.cbFocoPadrao.selectIndexFromStringValue(this.saidaConfig.FocoPadrao);           
            //Ordens de Serviço
            this.cbSituacaoPadraoFechamentoOS.SelectedItem = selOS_Situacao.Find(i => i.Ide.Equals(this.saidaConfig.SituacaoPadrao_Fechamento_OS));
            this.cbSituacaoPadraoReaberturaOS.SelectedItem = selOS_Situacao.Find(i => i.Ide.Equals(this.saidaConfig.SituacaoPadrao_Reabertura_OS));
            //Tabela
            this.cbTabela.SelectedItem = this.selTabelaPreco.Find(x => x.Ide.Equals(this.saidaConfig.TabelaPadrao));
            this.cbGuia.EditValue = this.saidaConfig.GuiaPadrao.ToString();
            //Orçamento
            this.txtValidadeOrcamento.EditValue = this.saidaConfig.ValidadeVenda;
            this.chkEnvioEmailAutomaticoNFe.IsChecked = this.saidaConfig.EnvioEmailRallenormenteNFe;
            //Caixa
            int caixaPadrao = this.saidaConfig.CaixaPadrao;
            // With a code of 0 no lookup happens and selCaixa stays an empty Caixa, so the Caixa
            // text box and name label are left as they are.
            if (caixaPadrao.isGreaterThanZero())
            {
                this.selCaixa = BLL.CaixaBLL.get(caixaPadrao);
                this.txtCaixa.Text = this.selCaixa.Codigo.ToString();
                this.lblCaixa__Nome.Label = this.selCaixa.Nome;
            }
            //**Operações**//
            //Venda
            if (this.saidaConfig.OperacaoPadrao.Codigo.isGreaterThanZero())
                this.ocOperacao.Operacao = BLL.OperacaoBLL.get(this.saidaConfig.OperacaoPadrao.Codigo);
            //NF
            if (this.saidaConfig.OperacaoPadraoNF.isGreaterThanZero())
                this.ocOperacaoNF.Operacao = BLL.OperacaoBLL.get(this.saidaConfig.OperacaoPadraoNF);
            //Tipo de Saida: Recibo
            if (this.saidaConfig.OperacaoGerarMovTotal.Codigo.isGreaterThanZero())
                this.ocOperacaoGerarMovTotal.Operacao = BLL.OperacaoBLL.get(this.saidaConfig.OperacaoGerarMovTotal.Codigo);
            //Tipo de Saida: Entrega de mercadoria
            if (this.saidaConfig.OperacaoGerarMovParcial.Codigo.isGreaterThanZero())
                this.ocOperacaoGerarMovParcial.Operacao = BLL.OperacaoBLL.get(this.saidaConfig.OperacaoGerarMovParcial.Codigo);
            //Venda de Troca
            if (this.saidaConfig.OperacaoTroca.Codigo.isGreaterThanZero())
                this.ocOperacaoTroca.Operacao = BLL.OperacaoBLL.get(this.saidaConfig.OperacaoTroca.Codigo);
            //Operações da reserva
            if (this.saidaConfig.OperacaoRetornoReserva.Codigo.isGreaterThanZero())
                this.ocOperacaoRetornoReserva.Operacao = BLL.OperacaoBLL.get(this.saidaConfig.OperacaoRetornoReserva.Codigo);
            if (this.saidaConfig.OperacaoBaixaReserva.Codigo.isGreaterThanZero())
                this.ocOperacaoBaixaReserva.Operacao = BLL.OperacaoBLL.get(this.saidaConfig.OperacaoBaixaReserva.Codigo);
            //Cliente
            if (this.saidaConfig.ClientePadrao.isNotEmpty())
                this.pessoaCliente.Pessoa = BLL.Cli_ForBLL.get(this.saidaConfig.ClientePadrao);
            //Vendedor
            if (this.saidaConfig.FuncionarioPadrao.isGreaterThanZero())
            {
                this.selVendedor = BLL.FuncionarioBLL.get(this.saidaConfig.FuncionarioPadrao);
                // Shows the fetched salesperson's code and name; a code of 0 leaves the text box
                // blank.
                this.fillVendedor();
            }
        }

        //Salva dados
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            // Change permission is checked again at save time, separately from the edit permission
            // checked on opening.
            BLL.CommonBLL.valPermissao(Tela.Saida_Config, Tipo.Alterar);
            // Built from scratch from the controls, so every saved field reflects the form and
            // nothing carries over from saidaConfig.
            Saida_Config entity = new Saida_Config();
            //Produtos
            entity.ProdSemEstoque = this.chkProdSemEstoque.IsChecked.Value;
            entity.VerificarEstoque = this.chkVerificarEsotque.IsChecked.Value;
            entity.ProdAlteraPreco = this.chkProdAlteraPreco.IsChecked.Value;
            //Caixa
            entity.CaixaPadrao = string.IsNullOrEmpty(this.txtCaixa.DisplayText) ? 0 : int.Parse(this.txtCaixa.DisplayText);
            entity.BalancaUtiliza = this.chkBalancaUtiliza.IsChecked.Value;
            entity.BalancaDigitos = this.txtBalancaDigitos.getIntValue();
            entity.BalancaEtiquetaTipoRetorno = this.cbTipoEtiqueta.getIntValue();
            entity.ClienteAtraso = this.chkClienteAtraso.IsChecked.Value;
            entity.VerificarContasVencidas = this.chkVerificarContasVencidas.IsChecked.Value;
            entity.VerificarLimiteCredito = this.chkVerificarLimiteCredito.IsChecked.Value;
            entity.NaoVenderSemLimite = this.chkNaoVenderSemLimite.IsChecked.Value;
            entity.MostrarTabelaCusto = this.chkMostrarCusto.IsChecked.Value;
            entity.QtdeManual = this.chkQtdeManual.IsChecked.Value;
            entity.Recalcular_Produtos_Movimento = this.chkRecalcularPrecosMovimento.IsChecked.Value;
            entity.PermiteCredito = this.chkPermiteCredito.IsChecked.Value;
            entity.PrintChaveAcesso = this.chkPrintChaveAcesso.IsChecked.Value;
            entity.HabilitaLabelVendedor = this.chkHabilitaLabelVendedor.IsChecked.Value;
            entity.ComportNovoItem = this.cbTipoNovoItem.getStringValue();
            entity.AlteraTabelaRecalcula = this.chkAlterarTabelaRecalcula.IsChecked.Value;
            entity.FuncionarioPadrao = this.selVendedor.Codigo;
            entity.TrocarVendedorAlteraMovProd = this.chkTrocarVendedorAlteraMovProd.IsChecked.Value;
            entity.HabilitarClienteComissionado1 = this.chkHabilitarClienteComissionado1.IsChecked.Value;
            entity.HabilitarClienteComissionado2 = this.chkHabilitarClienteComissionado2.IsChecked.Value;
            entity.AbrirMaximizado = this.chkModoMaximizado.IsChecked.Value;
            entity.FocoPadrao = this.cbFocoPadrao.getStringValue();
            //OS
            entity.SituacaoPadrao_Fechamento_OS = (OS_Situacao)this.cbSituacaoPadraoFechamentoOS.SelectedItem != null ? ((OS_Situacao)this.cbSituacaoPadraoFechamentoOS.SelectedItem ?? new OS_Situacao()).Ide : Guid.Empty;
            entity.SituacaoPadrao_Reabertura_OS = (OS_Situacao)this.cbSituacaoPadraoReaberturaOS.SelectedItem != null ? ((OS_Situacao)this.cbSituacaoPadraoReaberturaOS.SelectedItem ?? new OS_Situacao()).Ide : Guid.Empty;
            //Tabela
            entity.TabelaPadrao = ((TabelaPreco)this.cbTabela.SelectedItem ?? new TabelaPreco()).Ide;
            entity.GuiaPadrao = this.cbGuia.getIntValue();
            // Change-as-credit is forced to false whenever credit is not allowed, whatever the
            // disabled checkbox shows.
            if (entity.PermiteCredito)
                entity.TrocoEmCredito = this.chkTrocoEmCredito.IsChecked.Value;
            else
                entity.TrocoEmCredito = false;

            entity.OperacaoPadrao = this.ocOperacao.Operacao;
            entity.OperacaoPadraoNF = this.ocOperacaoNF.Operacao.Codigo;
            //Tipo de Saídas
            entity.OperacaoGerarMovTotal = this.ocOperacaoGerarMovTotal.Operacao;
            entity.OperacaoGerarMovParcial = this.ocOperacaoGerarMovParcial.Operacao;
            //Tipo de Saídas
            entity.OperacaoTroca = this.ocOperacaoTroca.Operacao;
            entity.OperacaoRetornoReserva = this.ocOperacaoRetornoReserva.Operacao;
            entity.OperacaoBaixaReserva = this.ocOperacaoBaixaReserva.Operacao;
            // No customer picked saves Guid.Empty, which fillForm's isNotEmpty check then skips.
            entity.ClientePadrao = this.pessoaCliente.Pessoa != null ? this.pessoaCliente.Pessoa.Ide : Guid.Empty;
            entity.ExibirObsCliente = this.chkShowObsCliente.IsChecked.Value;
            // When price recalculation is off, its handler has already set this box to 0, so 0 is
            // saved.
            entity.ValidadeVenda = this.txtValidadeOrcamento.getIntValue();
            entity.EnvioEmailRallenormenteNFe = this.chkEnvioEmailAutomaticoNFe.IsChecked.Value;
            //Salva no banco
            Saida_ConfigBLL.save(entity);
            LogBLL.save(Tipo.Alterar, "Gravou configurações da tela de Saídas", Tela.Saida_Config);
            // The sales screen does not pick up the change while it stays open, so the user is
            // told to reopen it.
            MessageBox.Show("Para que as configurações sejam aplicadas feche e abra a tela novamente");
            this.Close();
        }

        //Cancela
        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void fillCaixa()
        {
            // Shows code and name; a Caixa with code 0 leaves the text box blank instead of
            // showing "0".
            this.txtCaixa.Text = this.selCaixa.Codigo.ToString();
            this.lblCaixa__Nome.Label = this.selCaixa.Nome;
            if (this.selCaixa.Codigo == 0) this.txtCaixa.Text = string.Empty;
        }

        private void callSearchCaixa(string start_filtro)
        {
            // Opens a modal search seeded with the typed text; once it closes, its selectedObject
            // becomes the current Caixa, and a result with code 0 blanks the box.
            using (CaixaUI_Search search = new CaixaUI_Search(start_filtro))
            {
                search.ShowDialog();
                this.selCaixa = search.selectedObject;
                this.txtCaixa.Text = this.selCaixa.Codigo.ToString();
                this.lblCaixa__Nome.Label = this.selCaixa.Nome;
                if (search.selectedObject.Codigo == 0) this.txtCaixa.Text = string.Empty;
            }
        }

        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down arrow opens the search using the current text as the starting filter.
            if (e.Key == Key.Down) this.callSearchCaixa(this.txtCaixa.Text);
        }

        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            this.setStatus("");
            // Empty text, non-numeric text such as "abc", and a lookup that returns code 0 all end
            // with a blank box; only a numeric code that resolves keeps its text.
            if (!String.IsNullOrEmpty(this.txtCaixa.Text))
            {
                int isInt;
                if (int.TryParse(this.txtCaixa.Text, out isInt))
                {
                    // Replaces selCaixa, so a code that finds nothing also discards the earlier
                    // selection.
                    this.selCaixa = BLL.CaixaBLL.get(int.Parse(this.txtCaixa.Text));
                    this.lblCaixa__Nome.Label = this.selCaixa.Nome;
                    if (this.selCaixa.Codigo == 0) this.txtCaixa.Text = string.Empty;
                }
                else
                {
                    this.selCaixa = new Caixa();
                    this.lblCaixa__Nome.Label = string.Empty;
                    this.txtCaixa.Text = string.Empty;
                }
            }
            else
            {
                this.selCaixa = new Caixa();
                this.lblCaixa__Nome.Label = string.Empty;
                this.txtCaixa.Text = string.Empty;
            }
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchCaixa(this.txtCaixa.Text);
        }

        private void chkBalancaUtiliza_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // The new instance is replaced straight away; the state comes from the sending
            // checkbox.
            CheckEdit chkEdit = new CheckEdit();
            chkEdit = (CheckEdit)sender;

            // Scale digits and label type can only be edited while the scale option is checked;
            // their values stay and are still saved when disabled.
            if ((bool)chkEdit.IsChecked)
            {
                this.txtBalancaDigitos.IsEnabled = true;
                this.cbTipoEtiqueta.IsEnabled = true; ;
            }
            else
            {
                this.txtBalancaDigitos.IsEnabled = false;
                this.cbTipoEtiqueta.IsEnabled = false;
            }
        }

        private void chkPermiteCredito_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            CheckEdit chkEdit = new CheckEdit();
            chkEdit = (CheckEdit)sender;

            // Unchecking credit also unchecks change-as-credit before disabling it, matching the
            // rule applied on save.
            if ((bool)chkEdit.IsChecked)
                this.chkTrocoEmCredito.IsEnabled = true;
            else
            {
                this.chkTrocoEmCredito.IsChecked = false;
                this.chkTrocoEmCredito.IsEnabled = false;
            }
        }

        private void chkVerificarEsotque_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            CheckEdit chkEdit = new CheckEdit();
            chkEdit = (CheckEdit)sender;

            // Passes the sender's state on, so a checked sender disables and clears the
            // stock-check box.
            this.fillProdSemEstoque(chkEdit.IsChecked.Value);
        }

        /// <summary>
        /// True disables and unchecks the stock check; false only re-enables it and keeps its
        /// current checked state.
        /// </summary>
        private void fillProdSemEstoque(bool value)
        {
            //Produto sem estoque
            if (value)
            {
                this.chkVerificarEsotque.IsEnabled = false;
                this.chkVerificarEsotque.IsChecked = false;
            }
            else
                this.chkVerificarEsotque.IsEnabled = true;

        }
        /// <summary>
        /// Empty or non-numeric text gives an empty Funcionario; a numeric code is fetched and kept
        /// unless the salesperson is inactive.
        /// </summary>
        private void verificaVendedor()
        {
            try
            {
                if (!string.IsNullOrEmpty(this.txtVendedor.Text))
                {
                    int isInt;
                    if (int.TryParse(this.txtVendedor.Text, out isInt))
                    {
                        this.selVendedor = BLL.FuncionarioBLL.get(int.Parse(this.txtVendedor.Text));
                        if (this.selVendedor.Inativo)
                        {
                            // The inactive salesperson is dropped and the fields are cleared here,
                            // because the throw skips the fillVendedor call after the if block.
                            this.selVendedor = new Funcionario();
                            this.fillVendedor();
                            // Caught just below and shown in the status bar, so the user sees why
                            // the code was cleared.
                            throw new Util.Exceptions.ExceptionFP("Vendedor informado está inativo");
                        }
                    }
                    else
                        this.selVendedor = new Funcionario();
                }
                else
                    this.selVendedor = new Funcionario();

                this.fillVendedor();
            }
            catch (Exception ex)
            {
                this.setStatus(ex.getExceptionMessage());
            }
        }

        private void fillVendedor()
        {
            // A code of 0 stands for no salesperson and is shown as a blank box, not "0".
            this.txtVendedor.Text = this.selVendedor.Codigo.ToString();
            this.lblVendedor__Nome.Label = this.selVendedor.Nome;
            if (this.selVendedor.Codigo == 0) this.txtVendedor.Text = string.Empty;
        }

        private void callSearchFuncionario(string start_filtro)
        {
            // The flags and search type are passed through as they stand; whatever the dialog
            // returns becomes the current salesperson.
            using (FuncionarioUI_Search search = new FuncionarioUI_Search(start_filtro, true, FuncionarioUI_Search.TIPO_BUSCA_VENDEDOR.MIBEVIO, false, false, false, false))
            {
                search.ShowDialog();
                this.selVendedor = search.selectedObject;
                this.fillVendedor();
            }
        }
        private void txtVendedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Down arrow opens the salesperson search; an ExceptionFP raised there is shown in
                // the status bar.
                if (e.Key == Key.Down) this.callSearchFuncionario(this.txtVendedor.Text);
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                this.setStatus(ex.getExceptionMessage());
            }
        }

        private void txtVendedor_LostFocus(object sender, RoutedEventArgs e)
        {
            // Checks the typed code when the box loses focus, the same way the Caixa box is
            // checked.
            this.verificaVendedor();
        }

        private void searchVendedor_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchFuncionario(this.txtVendedor.Text);
        }

        private void ChkClienteVerificaLimite_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            CheckEdit chkEdit = new CheckEdit();
            chkEdit = (CheckEdit)sender;

            // The "do not sell without limit" option can only be changed while the credit-limit
            // check is on.
            this.chkNaoVenderSemLimite.IsEnabled = (bool)chkEdit.IsChecked;
        }

        private void chkRecalcularPrecosMovimento_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Reads its own checkbox, not the sender: checking enables the quote-validity box and
            // focuses it with its text selected.
            if (this.chkRecalcularPrecosMovimento.IsChecked.Value)
            {
                this.txtValidadeOrcamento.IsEnabled = true;
                this.txtValidadeOrcamento.focusAndSelectAll();
            }
            else
            {
                this.txtValidadeOrcamento.IsEnabled = false;
                // Turning recalculation off resets validity to 0, and that 0 is what
                // btnConfirmar_Click saves.
                this.txtValidadeOrcamento.EditValue = 0;
            }
        }
        #endregion

    }
}
