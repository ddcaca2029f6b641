/*
 * Keeps a fixed catalogue of report menu entries, each with a numeric code, a display name and the
 * module and submodule it is shown under, plus entries built at runtime from custom reports.
 * Static initialisers build every predefined entry through the coded protected constructor, which
 * registers it both in a code-keyed dictionary and in an ordered list. Custom entries carry a Guid
 * instead of a code and go only into the list. The int and string conversions look entries up in
 * the dictionary, while getByCodigo, getBySubModulo and ReportsOrderByNome scan the list, so the
 * two kinds of lookup can disagree for custom entries. Both registries must exist before the first
 * entry is built, which is why they are declared ahead of all the entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity.Reports.Enums;

namespace Entity.Reports
{
    /// <summary>
    /// Static members are never part of an instance's serialized data, and only the two protected
    /// constructors register anything, so an entry recreated by deserialization is in neither
    /// values nor Reports.
    /// </summary>
    [Serializable]
    public class MenuReportItem
    {
        /// <summary>
        /// Keyed by Codigo and filled only by the coded constructor. Static initialisers run in
        /// textual order, so this field and Reports must stay above the entries; otherwise the
        /// constructor would call Add on a null reference during type initialisation and the whole
        /// class would become unusable.
        /// </summary>
        protected static readonly IDictionary<int, MenuReportItem> values = new Dictionary<int, MenuReportItem>();
        /// <summary>
        /// Holds every entry built by either protected constructor, in construction order: the
        /// predefined entries in declaration order, then custom entries as getByCustomReport
        /// creates them. It is public and not readonly, so outside code can modify or replace it,
        /// and every scan below sees the change.
        /// </summary>
        public static List<MenuReportItem> Reports = new List<MenuReportItem>();

        /// <summary>
        /// Predefined entries use 1 through 123. The custom-report constructor never sets it, so
        /// custom entries keep 0.
        /// </summary>
        public int Codigo { get; set; }
        /// <summary>
        /// Display text. It is not unique, even ignoring case, which matters for the string
        /// conversion below.
        /// </summary>
        public string Nome { get; set; }
        /// <summary>
        /// Set only for custom entries; predefined entries leave it at its default.
        /// </summary>
        public Guid Ide { get; set; }
        /// <summary>
        /// The grouping key that getBySubModulo filters on; custom entries always get
        /// PERSONALIZADOS here.
        /// </summary>
        public MenuModuloSub MenuModuloSub { get; set; }
        /// <summary>
        /// Not assigned by the custom-report constructor, so custom entries keep this property's
        /// default value.
        /// </summary>
        public MenuModulo MenuModulo { get; set; }

        /// <summary>
        /// Registers nothing, so an instance created through this constructor is absent from values
        /// and Reports and is never returned by any lookup here.
        /// </summary>
        public MenuReportItem()
        {
            
        }

        /// <summary>
        /// Registration happens inside the constructor, so declaring a static readonly field is
        /// enough to make an entry findable. For example, the field Vendas adds key 23 to values
        /// and appends itself to Reports.
        /// </summary>
        protected MenuReportItem(int codigo, string nome, MenuModuloSub menuModuloSub, MenuModulo menuModulo)
        {
            Codigo = codigo;
            Nome = nome;
            MenuModuloSub = menuModuloSub;
            MenuModulo = menuModulo;
            // Dictionary.Add throws ArgumentException on a key that is already present, before the
            // list append runs. A duplicate code therefore fails type initialisation with
            // TypeInitializationException instead of producing two entries.
            values.Add(codigo, this);
            Reports.Add(this);
        }

        /// <summary>
        /// Wraps a CustomReport as a menu entry under the given submodule, copying only its Ide and
        /// Nome. Codigo and MenuModulo stay unset.
        /// </summary>
        protected MenuReportItem(CustomReport report, MenuModuloSub menuModuloSub)
        {
            Ide = report.Ide;
            Nome = report.Nome;
            MenuModuloSub = menuModuloSub;
            // No values entry is added, so neither the int conversion nor the string conversion
            // ever returns a custom entry. Only the scans over Reports can see it.
            Reports.Add(this);
        }

        /// <summary>
        /// Codes run from 1 to 123 with no gaps across all predefined fields. A new entry needs an
        /// unused code, such as 124, or type initialisation throws.
        /// </summary>
        public static readonly MenuReportItem VendasPorCliente =
            new MenuReportItem(1, "Vendas por cliente", MenuModuloSub.COMERCIAL_CLIENTE, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorProduto =
            new MenuReportItem(2, "Vendas por produtos", MenuModuloSub.COMERCIAL_CLIENTE, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorMovimento =
            new MenuReportItem(3, "Vendas por movimento", MenuModuloSub.COMERCIAL_CLIENTE, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ClientesAbc =
            new MenuReportItem(4, "Clientes ABC", MenuModuloSub.COMERCIAL_CLIENTE, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem NfPorClientes = 
            new MenuReportItem(5, "NF por clientes", MenuModuloSub.COMERCIAL_CLIENTE, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorDiaSemanaResumido = new MenuReportItem(6,
            "Vendas por dia da semana resumido", MenuModuloSub.COMERCIAL_GRAFICO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem AgrupadoPorMovimento = new MenuReportItem(7, "Agrupado por movimento",
            MenuModuloSub.COMERCIAL_MOVIMENTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem AgrupadoPorProduto =
            new MenuReportItem(8, "Agrupado por produto", MenuModuloSub.COMERCIAL_MOVIMENTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ProdutoResumido =
            new MenuReportItem(9, "Produto resumido", MenuModuloSub.COMERCIAL_MOVIMENTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem LucratividadeAgrupada = new MenuReportItem(10,
            "Lucratividade agrupada", MenuModuloSub.COMERCIAL_LUCRATIVIDADE, MenuModulo.COMERCIAL);

        /// <summary>
        /// Code 80 and code 96 use the same text. getBySubModulo still separates them by submodule,
        /// but a lookup by name returns just one of the three.
        /// </summary>
        public static readonly MenuReportItem LucratividadePorProdutoDetalhado = new MenuReportItem(11,
            "Lucratividade por produto - detalhado", MenuModuloSub.COMERCIAL_LUCRATIVIDADE,
            MenuModulo.COMERCIAL);

        public static readonly MenuReportItem LucratividadePorProdutoAgrupado = new MenuReportItem(12,
            "Lucratividade por produto - agrupado", MenuModuloSub.COMERCIAL_LUCRATIVIDADE,
            MenuModulo.COMERCIAL);

        public static readonly MenuReportItem RankingDeLucratividade = new MenuReportItem(13,
            "Ranking de lucratividade", MenuModuloSub.COMERCIAL_LUCRATIVIDADE, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem LucratividadePorVendaDetalhado = new MenuReportItem(14,
            "Lucratividade por venda - detalhado", MenuModuloSub.COMERCIAL_LUCRATIVIDADE,
            MenuModulo.COMERCIAL);

        public static readonly MenuReportItem LucratividadePorVendaResumido = new MenuReportItem(15,
            "Lucratividade por venda - resumido", MenuModuloSub.COMERCIAL_LUCRATIVIDADE,
            MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ComissaoPorProduto = new MenuReportItem(16,
            "Por produtos/serviços", MenuModuloSub.COMERCIAL_COMISSAO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ComissaoPorVenda = new MenuReportItem(17, "Por vendas",
            MenuModuloSub.COMERCIAL_COMISSAO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ComissaoPorCliente = new MenuReportItem(18, "Por cliente",
            MenuModuloSub.COMERCIAL_COMISSAO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ComissaoResumoPorVendedor = new MenuReportItem(19,
            "Resumo por vendedor", MenuModuloSub.COMERCIAL_COMISSAO, MenuModulo.COMERCIAL);

        /// <summary>
        /// Same text as code 86, which sits under FINANCEIRO_ANALISE_FINANCEIRA in another module.
        /// </summary>
        public static readonly MenuReportItem ComissaoPorRecebiveisEfetivados = new MenuReportItem(20,
            "Comissões por recebíveis efetivados", MenuModuloSub.COMERCIAL_COMISSAO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ComissaoResumido = new MenuReportItem(21, "Comissão resumido",
            MenuModuloSub.COMERCIAL_COMISSAO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendedorAbc = new MenuReportItem(22, "Vendedor ABC",
            MenuModuloSub.COMERCIAL_COMISSAO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem Vendas =
            new MenuReportItem(23, "Vendas", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasDiariasComDesconto = new MenuReportItem(24,
            "Vendas diárias com desconto", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasMensaisComDesconto = new MenuReportItem(25,
            "Vendas mensais com desconto", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorRecebimento = new MenuReportItem(26,
            "Por tipo de recebimento", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorRecebimentoAgrupado = new MenuReportItem(27,
            "Por tipo de recebimento agrupado", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorFormaDePagamento = new MenuReportItem(28,
            "Por forma de pagamento", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorProdutoComDesconto = new MenuReportItem(29,
            "Produtos com desconto", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorProdutoComAcrescimo = new MenuReportItem(30,
            "Produtos com acréscimo", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorPordutoDiario =
            new MenuReportItem(31, "Produtos diários", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorProdutoPorDiaDaSemana = new MenuReportItem(32,
            "Produtos por dia da semana", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorDiaDaSemana = new MenuReportItem(33,
            "Vendas por dia da semana", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorProdutoCancelados = new MenuReportItem(34,
            "Produtos cancelados", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasRomaneioDeCompras = new MenuReportItem(35,
            "Romaneio de compra", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasTotalizadorDeVendas = new MenuReportItem(36,
            "Totalizador de vendas", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasTicketMedio =
            new MenuReportItem(37, "Ticket médio", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasProdutosAbc =
            new MenuReportItem(38, "Produtos ABC", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasPorClassificacao = new MenuReportItem(39,
            "Vendas por classificacao", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem OsTipoPorCliente = new MenuReportItem(40,
            "Tipos de OS por cliente", MenuModuloSub.COMERCIAL_OS, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem OsDetalhada = new MenuReportItem(41,
            "Ordem de serviço detalhada", MenuModuloSub.COMERCIAL_OS, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem OsServicoTecnico = new MenuReportItem(42,
            "Serviços por técnico", MenuModuloSub.COMERCIAL_OS, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem EmprestimoPorCliente = new MenuReportItem(43,
            "Emprestimo por cliente em aberto - Saída", MenuModuloSub.COMERCIAL_ACERTO_EMPRESTIMO,
            MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ProdutosEmprestadosEmAberto = new MenuReportItem(44,
            "Produtos emprestados em aberto - Saída", MenuModuloSub.COMERCIAL_ACERTO_EMPRESTIMO,
            MenuModulo.COMERCIAL);

        public static readonly MenuReportItem TotalProdutosEmprestadosEmAberto = new MenuReportItem(45,
            "Total de produtos emprestados em aberto - Saída", MenuModuloSub.COMERCIAL_ACERTO_EMPRESTIMO,
            MenuModulo.COMERCIAL);

        /// <summary>
        /// Starts the ESTOQUE entries. Further ESTOQUE entries appear later with codes 107 to 110,
        /// 114 and 117, so Reports is ordered by code, not grouped by module.
        /// </summary>
        public static readonly MenuReportItem EstoqueInventario = new MenuReportItem(46,
            "Registros de inventário", MenuModuloSub.ESTOQUE_INVENTARIO, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueInventarioPorFilial = new MenuReportItem(47,
            "Registros de inventário por filial", MenuModuloSub.ESTOQUE_INVENTARIO, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueInventarioComDuasTabelas = new MenuReportItem(48,
            "Estoque com duas tabelas de preços", MenuModuloSub.ESTOQUE_INVENTARIO, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueProdutoComprar = new MenuReportItem(49,
            "Produtos a comprar", MenuModuloSub.ESTOQUE_INVENTARIO, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueModeloP7 =
            new MenuReportItem(50, "Modelo P7", MenuModuloSub.ESTOQUE_INVENTARIO, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueProdutoVencer =
            new MenuReportItem(51, "Produtos a vencer", MenuModuloSub.ESTOQUE_INVENTARIO, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueAlteracaoPrecos = new MenuReportItem(52,
            "Alterações de Preços", MenuModuloSub.ESTOQUE_PRECO, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueProdutoPromocoes = new MenuReportItem(53,
            "Produtos em Promoção", MenuModuloSub.ESTOQUE_PRECO, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueRelatoriosPrecos = new MenuReportItem(54,
            "Relatório de preços", MenuModuloSub.ESTOQUE_PRECO, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueEntradaDetalhado = new MenuReportItem(55,
            "Entradas - Detalhado", MenuModuloSub.ESTOQUE_ENTRADA, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueEntradaResumido = new MenuReportItem(56,
            "Entradas - Resumido", MenuModuloSub.ESTOQUE_ENTRADA, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueDesempenhoDeCompras = new MenuReportItem(57,
            "Desempenho de compras", MenuModuloSub.ESTOQUE_ENTRADA, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueTransferenciaPorFilial = new MenuReportItem(58,
            "Resumo de transferências efetivadas por filial", MenuModuloSub.ESTOQUE_TRANSFERENCIA,
            MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueExtratoProdutos = new MenuReportItem(59,
            "Extrato de produtos", MenuModuloSub.ESTOQUE_TRANSFERENCIA, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueTransferenciasDetalhadas = new MenuReportItem(60,
            "Transferências detalhadas", MenuModuloSub.ESTOQUE_TRANSFERENCIA, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem CrmTelefone = new MenuReportItem(61,
            "Relatório por dia de nascimento",
            MenuModuloSub
                .CRM_CADASTRO,
            MenuModulo.CRM);

        public static readonly MenuReportItem CrmDetalhado = new MenuReportItem(62,
            "Relatório detalhado", MenuModuloSub.CRM_CADASTRO,
            MenuModulo.CRM);

        public static readonly MenuReportItem CrmCidade = new MenuReportItem(63,
            "Relatório de clientes por cidade",
            MenuModuloSub
                .CRM_CADASTRO,
            MenuModulo.CRM);

        public static readonly MenuReportItem CrmBairro = new MenuReportItem(64,
            "Relatório de totais por bairro",
            MenuModuloSub
                .CRM_CADASTRO,
            MenuModulo.CRM);

        public static readonly MenuReportItem CrmDependente = new MenuReportItem(65,
            "Relatório de dependentes", MenuModuloSub.CRM_CADASTRO,
            MenuModulo.CRM);

        public static readonly MenuReportItem FinanceiroCaixaFechamento = new MenuReportItem(66,
            "Fechamento de caixa", MenuModuloSub.FINANCEIRO_MOVIMENTO_CAIXA, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem FinanceiroCaixaDiario = new MenuReportItem(67, "Caixa diário",
            MenuModuloSub.FINANCEIRO_CAIXA_DIARIO, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisAbertoPorVencimento = new MenuReportItem(68,
            "Por Vencimento", MenuModuloSub.FINANCEIRO_RECEBIVEIS_ABERTO, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisAbertoPorEmissao = new MenuReportItem(69,
            "Por Emissão", MenuModuloSub.FINANCEIRO_RECEBIVEIS_ABERTO, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisAbertoPorCliente = new MenuReportItem(70,
            "Por Cliente", MenuModuloSub.FINANCEIRO_RECEBIVEIS_ABERTO, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisAbertoPorClienteResumido = new MenuReportItem(71,
            "Por Cliente - Resumido", MenuModuloSub.FINANCEIRO_RECEBIVEIS_ABERTO, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisAbertoPorDiaBase = new MenuReportItem(72,
            "Por Dia Base", MenuModuloSub.FINANCEIRO_RECEBIVEIS_ABERTO, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisAbertoPorVendedor = new MenuReportItem(73,
            "Por Vendedor", MenuModuloSub.FINANCEIRO_RECEBIVEIS_ABERTO, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisAbertoPorPlanoConta = new MenuReportItem(74,
            "Por Plano de Contas", MenuModuloSub.FINANCEIRO_RECEBIVEIS_ABERTO, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisPagosPorQuitacao = new MenuReportItem(75,
            "Por Data de Quitação", MenuModuloSub.FINANCEIRO_RECEBIVEIS_PAGOS, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisPagosPorRenegociacao = new MenuReportItem(76,
            "Por Data de Renegociação", MenuModuloSub.FINANCEIRO_RECEBIVEIS_PAGOS, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisPagosPorVendedor = new MenuReportItem(77,
            "Por Vendedor - Data de Quitação", MenuModuloSub.FINANCEIRO_RECEBIVEIS_PAGOS, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisPagosQuitadoAposVencimento = new MenuReportItem(78,
            "Quitados após o vencimento", MenuModuloSub.FINANCEIRO_RECEBIVEIS_PAGOS, MenuModulo.FINANCEIRO);

        /// <summary>
        /// Equal to the Nome of code 71 when case is ignored, the same collision as codes 18 and
        /// 70.
        /// </summary>
        public static readonly MenuReportItem RecebiveisPagosPorClienteResumido = new MenuReportItem(79,
            "Por cliente - Resumido", MenuModuloSub.FINANCEIRO_RECEBIVEIS_PAGOS, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem RecebiveisPagosPorPlanoConta = new MenuReportItem(80,
            "Por Plano de Contas", MenuModuloSub.FINANCEIRO_RECEBIVEIS_PAGOS, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem AnaliseFinanceiraDemonstrativoDeResultado = new MenuReportItem(81,
            "Demonstrativo de resultado", MenuModuloSub.FINANCEIRO_ANALISE_FINANCEIRA, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem AnaliseFinanceiraFluxoCaixaDetalhado = new MenuReportItem(82,
            "Fluxo de caixa efetivado - Detalhado", MenuModuloSub.FINANCEIRO_ANALISE_FINANCEIRA, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem AnaliseFinanceiraFluxoCaixaResumido = new MenuReportItem(83,
            "Fluxo de caixa efetivado - Resumido", MenuModuloSub.FINANCEIRO_ANALISE_FINANCEIRA, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem AnaliseFinanceiraFluxoCaixaEmAbertoDetalhado = new MenuReportItem(84,
            "Fluxo de caixa em aberto - Detalhado", MenuModuloSub.FINANCEIRO_ANALISE_FINANCEIRA, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem AnaliseFinanceiraFluxoCaixaEmAbertoResumido = new MenuReportItem(85,
            "Fluxo de caixa em aberto - Resumido", MenuModuloSub.FINANCEIRO_ANALISE_FINANCEIRA, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem AnaliseFinanceiraComissoesPorRecebiveisEfetivados = new MenuReportItem(86,
            "Comissões por recebíveis efetivados", MenuModuloSub.FINANCEIRO_ANALISE_FINANCEIRA, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagarPorVencimento = new MenuReportItem(87,
            "Vencimento", MenuModuloSub.FINANCEIRO_CONTA_PAGAR, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagarPorEmissao = new MenuReportItem(88,
            "Emissao", MenuModuloSub.FINANCEIRO_CONTA_PAGAR, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagarPorFornecedor = new MenuReportItem(89,
            "Fornecedor", MenuModuloSub.FINANCEIRO_CONTA_PAGAR, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagarPorPlanoConta = new MenuReportItem(90,
            "Plano Conta", MenuModuloSub.FINANCEIRO_CONTA_PAGAR, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagarPorDataCompetencia = new MenuReportItem(91,
            "Data Competencia", MenuModuloSub.FINANCEIRO_CONTA_PAGAR, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagasPorQuitacao = new MenuReportItem(92,
            "Por Data de Quitação", MenuModuloSub.FINANCEIRO_CONTA_PAGAS, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagasPorRenegociacao = new MenuReportItem(93,
            "Por Data de Renegociação", MenuModuloSub.FINANCEIRO_CONTA_PAGAS, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagasPorDataCompetencia = new MenuReportItem(94,
            "Por Data de Competência", MenuModuloSub.FINANCEIRO_CONTA_PAGAS, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagasPorFornecedor = new MenuReportItem(95,
            "Por Fornecedor", MenuModuloSub.FINANCEIRO_CONTA_PAGAS, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagasPorPlanoConta = new MenuReportItem(96,
            "Por Plano de Contas", MenuModuloSub.FINANCEIRO_CONTA_PAGAS, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ContaPagasPorEmissao = new MenuReportItem(97,
            "Por Emissão", MenuModuloSub.FINANCEIRO_CONTA_PAGAS, MenuModulo.FINANCEIRO);
        
        public static readonly MenuReportItem FinanceiroCreditoExtrato = new MenuReportItem(98,
            "Extrato", MenuModuloSub.FINANCEIRO_CREDITO, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem FinanceiroCreditoSaldoAtual = new MenuReportItem(99,
            "Saldo atual", MenuModuloSub.FINANCEIRO_CREDITO, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem FinanceiroContaBancaria = new MenuReportItem(100,
            "Por conta bancária", MenuModuloSub.FINANCEIRO_CONTA_BANCARIA, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem FinanceiroContaBancariaPorData = new MenuReportItem(101,
            "Por data", MenuModuloSub.FINANCEIRO_CONTA_BANCARIA, MenuModulo.FINANCEIRO);

        public static readonly MenuReportItem ComissoesPorClienteComissionado = new MenuReportItem(102,
            "Por cliente comissionado", MenuModuloSub.COMERCIAL_COMISSAO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ComercialNotaFiscalEmitidas = new MenuReportItem(103,
            "Notas emitidas", MenuModuloSub.COMERCIAL_NOTA_FISCAL, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ComercialNotaFiscalEmitidasPorCfop = new MenuReportItem(104,
            "Notas emitidas agrupadas por CFOP", MenuModuloSub.COMERCIAL_NOTA_FISCAL, MenuModulo.COMERCIAL);
        
        public static readonly MenuReportItem ComercialNotaFiscalVendasPorTipoRecebimento = new MenuReportItem(105,
            "Vendas por tipo de recebimento", MenuModuloSub.COMERCIAL_NOTA_FISCAL, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem ComercialNotaFiscalProdutoDiario = new MenuReportItem(106,
            "Produto diário", MenuModuloSub.COMERCIAL_NOTA_FISCAL, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem EstoqueEmprestimoPorCliente = new MenuReportItem(107,
            "Emprestimo por cliente em aberto - Entrada", MenuModuloSub.ESTOQUE_ACERTO_EMPRESTIMO,
            MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueProdutosEmprestadosEmAberto = new MenuReportItem(108,
            "Produtos emprestados em aberto - Entrada", MenuModuloSub.ESTOQUE_ACERTO_EMPRESTIMO,
            MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueTotalProdutosEmprestadosEmAberto = new MenuReportItem(109,
            "Total de produtos emprestados em aberto - Entrada", MenuModuloSub.ESTOQUE_ACERTO_EMPRESTIMO,
            MenuModulo.ESTOQUE);

        public static readonly MenuReportItem EstoqueProdutoNCMInvalido =
            new MenuReportItem(110, "Produtos com NCM inválido", MenuModuloSub.ESTOQUE_INVENTARIO, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem RecebiveisAbertoPorAdminCartao =
            new MenuReportItem(111, "Por Administradora de cartão", MenuModuloSub.FINANCEIRO_RECEBIVEIS_ABERTO, MenuModulo.FINANCEIRO);

        /// <summary>
        /// Same text as code 111 and differs from it only in submodule; use the code or
        /// getBySubModulo to tell them apart.
        /// </summary>
        public static readonly MenuReportItem RecebiveisPagosPorAdminCartao =
            new MenuReportItem(112, "Por Administradora de cartão", MenuModuloSub.FINANCEIRO_RECEBIVEIS_PAGOS, MenuModulo.FINANCEIRO);

        /// <summary>
        /// Shares COMERCIAL_GRAFICO with code 6. getBySubModulo for that submodule returns both,
        /// code 6 first because it was registered first.
        /// </summary>
        public static readonly MenuReportItem GraficoVendaPorHora = new MenuReportItem(113,
            "Vendas por hora", MenuModuloSub.COMERCIAL_GRAFICO, MenuModulo.COMERCIAL);
        
        /// <summary>
        /// Grouped with code 117 under PRODUTOS inside the ESTOQUE module.
        /// </summary>
        public static readonly MenuReportItem ProdutosPorClasseImposto = new MenuReportItem(114,
            "Por operação de classe de imposto",  MenuModuloSub.PRODUTOS, MenuModulo.ESTOQUE);

        public static readonly MenuReportItem ComissaoPorVendaLiquido = new MenuReportItem(115, "Por vendas - Liquido",
            MenuModuloSub.COMERCIAL_COMISSAO, MenuModulo.COMERCIAL);
        
        public static readonly MenuReportItem VendasPorPlataforma = new MenuReportItem(116, "Vendas por plataforma",
            MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem CatalogoProduto =
            new MenuReportItem(117, "Catalogo de produto", MenuModuloSub.PRODUTOS, MenuModulo.ESTOQUE);
        
        public static readonly MenuReportItem VendasPorPeriodos =
            new MenuReportItem(118, "Vendas por períodos", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendaDiariaPorVendedor =
            new MenuReportItem(119, "Vendas diária por vendedor", MenuModuloSub.COMERCIAL_COMISSAO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasTopProdutos =
            new MenuReportItem(120, "Top produtos vendidos por hora", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem MedicaoEmprestimo =
            new MenuReportItem(121, "Medição empréstimos", MenuModuloSub.COMERCIAL_ACERTO_EMPRESTIMO, MenuModulo.COMERCIAL);

        public static readonly MenuReportItem VendasSituacaoTributaria =
            new MenuReportItem(122, "Vendas por situacão tributaria", MenuModuloSub.COMERCIAL_PRODUTO, MenuModulo.COMERCIAL);

        /// <summary>
        /// Highest code in use, and it shares FINANCEIRO_MOVIMENTO_CAIXA with code 66.
        /// </summary>
        public static readonly MenuReportItem FinanceiroCaixaFechamentoComContadoDivergencia = new MenuReportItem(123,
            "Fechamento de caixa com contados e divergência", MenuModuloSub.FINANCEIRO_MOVIMENTO_CAIXA, MenuModulo.FINANCEIRO);


        /// <summary>
        /// Builds a new list on every read by sorting Reports on Nome with the default
        /// culture-sensitive string comparer. OrderBy is stable, so equal names such as those of
        /// codes 69 and 97 stay in registration order. Changing the returned list leaves Reports
        /// untouched.
        /// </summary>
        public static List<MenuReportItem> ReportsOrderByNome => Reports.OrderBy(o => o.Nome).ToList();

        /// <summary>
        /// Allows an entry wherever an int is expected; for example, int code =
        /// MenuReportItem.Vendas gives 23, and a custom entry gives 0.
        /// </summary>
        public static implicit operator int(MenuReportItem reportItem)
        {
            // Codigo is read without a null check, so converting a null entry throws
            // NullReferenceException.
            return reportItem.Codigo;
        }

        /// <summary>
        /// Resolves only codes present in values, so a custom entry's 0 or any unknown code comes
        /// back as null rather than throwing. For example, (MenuReportItem)2 is VendasPorProduto
        /// and (MenuReportItem)500 is null.
        /// </summary>
        public static implicit operator MenuReportItem(int codigo)
        {
            // When the key is missing, TryGetValue leaves item at its default of null, and that
            // null is returned unchanged.
            values.TryGetValue(codigo, out var item);
            return item;
        }

        /// <summary>
        /// Unlike the int conversion, this one tolerates null and returns null.
        /// </summary>
        public static implicit operator string(MenuReportItem reportItem)
        {
            // MenuReportItem does not override ToString, so for its own instances this yields
            // object's default, the full type name. It does not yield Nome, so passing the result
            // back through the string conversion finds no entry.
            return reportItem == null ? null : reportItem.ToString();
        }

        /// <summary>
        /// Searches values, so custom entries are never matched by name. A null name returns null
        /// without searching.
        /// </summary>
        public static implicit operator MenuReportItem(string nome)
        {
            // Compares using the current culture and ignoring case, and returns the first hit or
            // null; for example, "vendas por cliente" gives code 1. For names that several entries
            // share, the winner depends on the dictionary's enumeration order.
            return nome == null ? null : values.Values.FirstOrDefault(item => nome.Equals(item.Nome, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Filters Reports in registration order, so asking for PERSONALIZADOS returns the custom
        /// entries created so far. For example, FINANCEIRO_CREDITO yields codes 98 then 99, and a
        /// submodule with no entries gives an empty list, not null.
        /// </summary>
        public static List<MenuReportItem> getBySubModulo(MenuModuloSub menuModuloSub)
        {
            return Reports.Where(i => i.MenuModuloSub.Equals(menuModuloSub)).ToList();
        }

        public static MenuReportItem getByCodigo(int codigo)
        {
            // Scans Reports linearly instead of using values, so unlike the int conversion it can
            // return a custom entry. Their Codigo is 0, so getByCodigo(0) returns the first custom
            // entry registered, or null if none exist.
            return Reports.FirstOrDefault(i => i.Codigo.Equals(codigo));
        }

        /// <summary>
        /// Each call constructs a new entry, which the constructor appends to Reports. Nothing here
        /// checks for an existing entry with the same Ide, so two calls for one report leave two
        /// entries that getBySubModulo(PERSONALIZADOS) and ReportsOrderByNome both return.
        /// </summary>
        public static MenuReportItem getByCustomReport(CustomReport report)
        {
            return new MenuReportItem(report, MenuModuloSub.PERSONALIZADOS);
        }
    }
}
