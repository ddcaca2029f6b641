/*
 * Partial code-behind for a themed window that edits a commercial outgoing movement (a Movimento
 * held in selObject). Every constructor calls initializeWindow first. The parameterless one then
 * starts a new Movimento and resets the form with clearForm, while the other two load the given
 * Movimento into the form through fillForm.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.XtraPrinting;
using Util;
using DevExpress.Xpf.Editors;
using Entity;
using Entity.Enumerators;
using Entity.Parameter;
using BLL;
using System.Windows.Forms;
using ConstantManager;
using static Entity.Keys;
using DevExpress.Xpf.NavBar;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Core;
using MibeVio.Comercial.SaidaUIs;
using Entity.Configs;
using DevExpress.Xpf.Bars;
using System.Windows.Threading;

namespace MibeVio.Comercial
{
	/// <summary>
	/// Interaction logic for SaidaUI.xaml
	/// </summary>
	public partial class SaidaUI : ThemedWindow
    {
        #region Propriedades da Classe

        /// <summary>
        /// Portuguese user-facing messages for a missing operation, client or seller.
        /// </summary>
        private const string EXCEPTION_OPERACAO_NAO_ENCONTRADA = "Selecione uma operação";
        private const string EXCEPTION_CLIENTE_NAO_ENCONTRADO = "É obrigatório informar o cliente do movimento!";
        private const string EXCEPTION_VENDEDOR_NAO_ENCONTRADO = "É obrigatório informar o vendedor!";
        /// <summary>
        /// The movement the window works on, assigned by every constructor. It is public, so
        /// callers can read it after the window closes.
        /// </summary>
        public Movimento selObject;

        private List<TabelaPreco> selTabelaPreco;
        private Produto selProduto;
        private Movimento selMovimentoTransportadora = new Movimento();
        private ProdutoComposicao selComposicao;

        private bool blnAlterado = false;
        private bool flagFatorConversao;
        private bool flagVendaPorDimensao;
        
        /// <summary>
        /// Created with the window, so it is never null before initializeWindow runs.
        /// </summary>
        private Saida_Config configTela = new Saida_Config();
        private Operacao OperacaoPadrao = new Operacao();
        private Operacao operacaoRetornoReserva = new Operacao();
        private Operacao operacaoBaixaReserva = new Operacao();
        private Cli_For ClientePadrao = new Cli_For();
        private Funcionario VendedorPadrao = new Funcionario();
        private decimal dcmEstoqueAtual = 0;
        private decimal dcmValorFinal = 0;

        private decimal acrescimoProduto = 0;
        public string strComplemento = string.Empty;

        private bool _handler = false;
        private bool clienteHandler = true;

        private decimal dimensaoLargura = 0;
        private decimal dimensaoAltura = 0;
        private decimal dimensaoProfundidade = 0;

        private List<Entity.OS_Tipo> tiposOS;
        private List<Entity.OS_Situacao> situacaoOS;

        private Movimento movFilho = new Movimento();

        private MovimentoOsConfig osConfig = new MovimentoOsConfig();

        private MibeVio.Comercial.SaidaUIs.Venda_RapidaUI_ExigeSenhaUser pass;

        private bool FixarFrete = false;
        private bool isWindowClosing = false;
        private bool skipLostFocusCliente = false;

        private SuperBuscaProdutoParameter superBuscaProdutoParameter = new SuperBuscaProdutoParameter(false, false, false, false);
        #endregion

        #region Construtor / Destructor
        public SaidaUI()
        {
            // Runs before selObject is assigned, so initialization must not depend on the
            // movement.
            this.initializeWindow();
            selObject = new Movimento();
            // Resets the fields for the new, empty movement.
            clearForm();
        }

        /// <summary>
        /// The window keeps the caller's instance rather than a copy, so edits made on the form can
        /// reach that object.
        /// </summary>
        public SaidaUI(Movimento o)
        {
            this.initializeWindow();
            selObject = o;
            fillForm(selObject);            
        }

        public SaidaUI(Movimento o, TIPO tipo)
        {
            this.initializeWindow();
            // Behaves the same as the single-argument constructor: tipo is not used here.
            selObject = o;
            fillForm(selObject);
        }
        #endregion
        /// <summary>
        /// Static, so this value is shared by every SaidaUI instance and outlives any single
        /// window.
        /// </summary>
        static Guid clienteHistorico;
        static string idEquipamento;
        private TipoBuscaProduto tipoProduto;
    }
}
