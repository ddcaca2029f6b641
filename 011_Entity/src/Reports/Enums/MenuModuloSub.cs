using System.ComponentModel;

namespace Entity.Reports.Enums {
    /// <summary>
    /// Values are explicit and not grouped by module: COMERCIAL_NOTA_FISCAL is 23 and
    /// ESTOQUE_ACERTO_EMPRESTIMO is 25, added after the financial ones. Append new members with the
    /// next number rather than renumbering.
    /// </summary>
    public enum MenuModuloSub {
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
        PRODUTOS = 26
    }
}
