/*
 * Gives each report screen a fixed number from 1 to 26 and a display label, and no two of those
 * primary members share a label. Everything after PRODUTOS is an alternative name for one of those
 * numbers and repeats its label, so a stored value shows the same text whichever name the code
 * used. The module a screen belongs to appears only in its name prefix; nothing here ties a value
 * to MenuModulo.
 */
using System.ComponentModel;

namespace Entity.Reports.Enums {
    /// <summary>
    /// Values are explicit and not grouped by module: COMERCIAL_NOTA_FISCAL is 23 and
    /// ESTOQUE_ACERTO_EMPRESTIMO is 25, added after the financial ones. Append new members with the
    /// next number rather than renumbering.
    /// </summary>
    public enum MenuModuloSub {
        /// <summary>
        /// The COMERCIAL_* screens run from 1 to 8, plus 23 for Nota fiscal.
        /// </summary>
        [Description("Vendas por clientes")]
        COMERCIAL_CLIENTE = 1,
        [Description("Gráfico de vendas")]
        COMERCIAL_GRAFICO = 2,
        [Description("Movimentos")]
        COMERCIAL_MOVIMENTO = 3,
        [Description("Lucratividade")]
        COMERCIAL_LUCRATIVIDADE = 4,
        [Description("Comissões")]
        COMERCIAL_COMISSAO = 5,
        [Description("Vendas por produto")]
        COMERCIAL_PRODUTO = 6,
        [Description("OS")]
        COMERCIAL_OS = 7,
        /// <summary>
        /// The two loan entries share the "Empréstimo" prefix and differ only by "Saída" and
        /// "Entrada". Here 8 is the outgoing side and 25 the incoming side.
        /// </summary>
        [Description("Empréstimo - Saída")]
        COMERCIAL_ACERTO_EMPRESTIMO = 8,
        /// <summary>
        /// The ESTOQUE_* screens hold 9 to 12 plus 25, so a range check on 9 to 12 alone misses the
        /// incoming-loan screen.
        /// </summary>
        [Description("Inventário")]
        ESTOQUE_INVENTARIO = 9,
        [Description("Preços")]
        ESTOQUE_PRECO = 10,
        [Description("Entrada")]
        ESTOQUE_ENTRADA = 11,
        [Description("Transferência")]
        ESTOQUE_TRANSFERENCIA = 12,
        [Description("Cadastro de CRM")]
        CRM_CADASTRO = 13,
        /// <summary>
        /// The FINANCEIRO_* screens are contiguous, 14 to 22.
        /// </summary>
        [Description("Movimento de caixa")]
        FINANCEIRO_MOVIMENTO_CAIXA = 14,
        [Description("Caixa diário")]
        FINANCEIRO_CAIXA_DIARIO = 15,
        [Description("Recebíveis em aberto")]
        FINANCEIRO_RECEBIVEIS_ABERTO = 16,
        [Description("Recebíveis pagos")]
        FINANCEIRO_RECEBIVEIS_PAGOS = 17,
        [Description("Análise financeira")]
        FINANCEIRO_ANALISE_FINANCEIRA = 18,
        [Description("Contas a pagar")]
        FINANCEIRO_CONTA_PAGAR = 19,
        [Description("Contas pagas")]
        FINANCEIRO_CONTA_PAGAS = 20,
        [Description("Créditos")]
        FINANCEIRO_CREDITO = 21,
        [Description("Conta bancária")]
        FINANCEIRO_CONTA_BANCARIA = 22,
        [Description("Nota fiscal")]
        COMERCIAL_NOTA_FISCAL = 23,
        /// <summary>
        /// PERSONALIZADOS also exists in MenuModulo with value 5. Here it is 24, so the two enums
        /// cannot be cast into each other.
        /// </summary>
        [Description("Personalizados")]
        PERSONALIZADOS = 24,
        [Description("Empréstimo - Entrada")]
        ESTOQUE_ACERTO_EMPRESTIMO = 25,
        [Description("Produtos")]
        PRODUTOS = 26,
        /// <summary>
        /// Several values carry three or more names; for example, 18 is
        /// FINANCEIRO_ANALISE_FINANCEIRA, Analise_Financeira and AnaliseFinanceira. ToString may
        /// return any of them, but the label stays the same.
        /// </summary>
        [Description("Análise financeira")] Analise_Financeira = FINANCEIRO_ANALISE_FINANCEIRA,
        /// <summary>
        /// FINANCEIRO_RELATORIO is 22, the bank account screen, not a general financial entry.
        /// </summary>
        [Description("Conta bancária")] FINANCEIRO_RELATORIO = FINANCEIRO_CONTA_BANCARIA,
        [Description("Contas a pagar")] ContaPagarModulo = FINANCEIRO_CONTA_PAGAR,
        /// <summary>
        /// ContaPagar is 20, the paid-bills screen, while ContaPagarModulo above is 19, bills to
        /// pay.
        /// </summary>
        [Description("Contas pagas")] ContaPagar = FINANCEIRO_CONTA_PAGAS,
        [Description("Créditos")] FinanceiroCrediotoCliente = FINANCEIRO_CREDITO,
        /// <summary>
        /// Recebiveis (17, paid) and RECEBIVEIS (16, open) differ only in case yet mean different
        /// screens, so only a case-sensitive parse tells them apart.
        /// </summary>
        [Description("Recebíveis pagos")] Recebiveis = FINANCEIRO_RECEBIVEIS_PAGOS,
        [Description("Recebíveis em aberto")] RECEBIVEIS = FINANCEIRO_RECEBIVEIS_ABERTO,
        [Description("Caixa diário")] FinanceiroRelatorioCaixa = FINANCEIRO_CAIXA_DIARIO,
        // The stock reports' names: entries, transfers, prices.
        [Description("Entrada")] Estoque = ESTOQUE_ENTRADA, [Description("Transferência")] Estoque_Transferencia = ESTOQUE_TRANSFERENCIA, [Description("Preços")] Relatorios_Preco = ESTOQUE_PRECO,
        // RelatorioController's names of the report menus (one window each).
        [Description("Vendas por clientes")] RelatorioRemessa = COMERCIAL_CLIENTE, [Description("Gráfico de vendas")] GraficoVendas = COMERCIAL_GRAFICO, [Description("Gráfico de vendas")] Grafico = COMERCIAL_GRAFICO, [Description("Movimentos")] MovimentoVendas = COMERCIAL_MOVIMENTO,
        [Description("Lucratividade")] Lucratividade = COMERCIAL_LUCRATIVIDADE, [Description("Comissões")] Comissao = COMERCIAL_COMISSAO, [Description("Vendas por produto")] ProdutoVendido = COMERCIAL_PRODUTO,
        [Description("OS")] OrdemServico = COMERCIAL_OS, [Description("Empréstimo - Saída")] AcertoEmprestimoVenda = COMERCIAL_ACERTO_EMPRESTIMO, [Description("Preços")] TabelaPreco = ESTOQUE_PRECO,
        [Description("Entrada")] Entrada = ESTOQUE_ENTRADA, [Description("Transferência")] Transferencia = ESTOQUE_TRANSFERENCIA, [Description("Empréstimo - Entrada")] AcertoEmprestimoCompra = ESTOQUE_ACERTO_EMPRESTIMO,
        /// <summary>
        /// Cliente and CRM both mean 13. Caixa is the daily cash screen (15) and CaixaMov the cash
        /// movement screen (14).
        /// </summary>
        [Description("Cadastro de CRM")] Cliente = CRM_CADASTRO, [Description("Cadastro de CRM")] CRM = CRM_CADASTRO, [Description("Caixa diário")] Caixa = FINANCEIRO_CAIXA_DIARIO, [Description("Movimento de caixa")] CaixaMov = FINANCEIRO_MOVIMENTO_CAIXA,
        [Description("Recebíveis em aberto")] RecebivelAberto = FINANCEIRO_RECEBIVEIS_ABERTO, [Description("Recebíveis pagos")] RecebivelPago = FINANCEIRO_RECEBIVEIS_PAGOS, [Description("Análise financeira")] AnaliseFinanceira = FINANCEIRO_ANALISE_FINANCEIRA,
        [Description("Contas pagas")] ContaPagas = FINANCEIRO_CONTA_PAGAS, [Description("Créditos")] CreditoCliente = FINANCEIRO_CREDITO, [Description("Conta bancária")] ContaBancaria = FINANCEIRO_CONTA_BANCARIA,
        /// <summary>
        /// CustomReport is 24 here but 5 in MenuModulo, so the same name does not carry one number
        /// across both enums.
        /// </summary>
        [Description("Nota fiscal")] NFe = COMERCIAL_NOTA_FISCAL, [Description("Personalizados")] CustomReport = PERSONALIZADOS, [Description("Produtos")] Produto = PRODUTOS,
        // The report windows' own lists.
        [Description("Empréstimo - Entrada")] ACERTO_EMPRESTIMO_ENTRADA = ESTOQUE_ACERTO_EMPRESTIMO, [Description("Empréstimo - Saída")] ACERTO_EMPRESTIMO_SAIDA = COMERCIAL_ACERTO_EMPRESTIMO,
        /// <summary>
        /// Comercial_Nota_Fiscal, value 23, ends the enum. A member appended after it without an
        /// initializer would get 24 and become another name for PERSONALIZADOS.
        /// </summary>
        [Description("OS")] Comercial_OrdemServico = COMERCIAL_OS, [Description("Vendas por produto")] ComercialVendasRelatorios = COMERCIAL_PRODUTO, [Description("Nota fiscal")] Comercial_Nota_Fiscal = COMERCIAL_NOTA_FISCAL
    }
}
