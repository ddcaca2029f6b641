/*
 * Holds Portuguese captions for totals. They cover counts of registered customers and products,
 * counts of open sales, shipping lists, transfers, service and production orders, tables,
 * receivables, payables, counts and cash registers, and money figures for sales, gross profit,
 * payment kinds and balances. They are labels only; no number is computed here.
 */
namespace ConstantManager.Messages
{
    public class DesignerMessageConstant
    {
        public const string TOTAL_CLIENTE_CADASTRADO = "Clientes cadastrados";
        public const string TOTAL_PRODUTO_CADASTRADO = "Produtos cadastrados";
        public const string TOTAL_VENDAS_EM_ABERTO = "Vendas em aberto";
        public const string TOTAL_ROMANEIO_EM_ABERTO = "Romaneios em aberto";
        public const string TOTAL_TRANSFERENCIA_EM_ABERTO = "Transferências em aberto";
        public const string TOTAL_OS_EM_ABERTO = "Ordens de Serviço em aberto";
        public const string TOTAL_ORDEM_PRODUCAO_EM_ABERTO = "Produções em aberto";
        public const string TOTAL_MESAS_EM_ABERTO = "Mesas em aberto";
        public const string TOTAL_RECEBIVEIS_EM_ABERTO = "Recebíveis em aberto";
        public const string TOTAL_CONTA_PAGAR_EM_ABERTO = "Contas a pagar em aberto";
        public const string TOTAL_CONTAGEM_EM_ABERTO = "Contagens em aberto";
        public const string TOTAL_CAIXA_EM_ABERTO = "Caixas em aberto";
        /// <summary>
        /// Ends with "$" to mark the sales total as money, while TOTAL_VENDAS_QTDE captions the
        /// number of sales.
        /// </summary>
        public const string TOTAL_VENDAS_VALOR = "Total de vendas $";
        public const string LUCRO_BRUTO_TOTAL = "Lucro bruto total";
        public const string TOTAL_VENDAS_QTDE = "Total de vendas Qtde";
        public const string TICKET_MEDIO_VENDA = "Ticket médio por venda";
        public const string TOTAL_EM_DINHEIRO = "Total em dinheiro";
        public const string TOTAL_EM_CARTAO = "Total em cartão";
        public const string TOTAL_EM_CHEQUE = "Total em cheque";
        public const string TOTAL_EM_PARCELADO = "Total em parcelado";
        public const string TOTAL_EM_OUTROS = "Total em outros";
        public const string TOTAL_PAGO_CONTAS_PAGAS = "Total pago (contas pagas)";
        /// <summary>
        /// Both balances are marked current ("atual"), unlike the open and paid totals above.
        /// </summary>
        public const string SALDO_EM_CONTAS = "Saldo em contas (atual)";
        public const string SALDO_EM_CAIXAS = "Saldo em caixas (atual)";
    }
}
