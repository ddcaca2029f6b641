/*
 * Lists the sub-screens of the menu modules, each with an explicit number from 0 to 39 and a
 * Portuguese Description text. Member names carry their module as a prefix (Inicio, Estoque,
 * Comercial, Financeiro, CRM, Configuracoes, Relatorios, Outros), echoing the top-level modules in
 * MenuModuloTela. The closing lowercase none is an alias of Nenhum, so both names share value 0
 * and the same text.
 */
using System.ComponentModel;

namespace Entity.Reports.Enums {
    public enum MenuModuloSubTela {
        [Description("Nenhum")]
        Nenhum = 0,
        /// <summary>
        /// Members run in module blocks: Inicio 1–2, Estoque 3–7, Comercial 8–10, Financeiro 11–16,
        /// CRM 17, Configuracoes 18–21, Relatorios 22–26, Outros 27–39.
        /// </summary>
        [Description("Tela inicial")]
        InicioTelaInicial = 1,
        [Description("Agenda Inicial")]
        InicioAgendaInicial = 2,
        [Description("Produtos")]
        EstoqueProdutos = 3,
        [Description("Entradas")]
        EstoqueEntradas = 4,
        [Description("Produção")]
        EstoqueProducao = 5,
        [Description("Transferência")]
        EstoqueTransferencia = 6,
        [Description("Empréstimo")]
        EstoqueEmprestimo = 7,
        [Description("Saída")]
        ComercialSaidas = 8,
        [Description("Ordem de Serviço")]
        ComercialOrdemDeServico = 9,
        [Description("Transporte")]
        ComercialTransporte = 10,
        [Description("Caixa")]
        FinanceiroCaixa = 11,
        [Description("Recebíveis")]
        FinanceiroRecebiveis = 12,
        [Description("Contas a Pagar")]
        FinanceiroContasPagar = 13,
        [Description("Crédito")]
        FinanceiroCredito = 14,
        [Description("Contas Bancárias")]
        FinanceiroContasBancarias = 15,
        [Description("Budget")]
        FinanceiroBudget = 16,
        [Description("Cliente e Fornecedor")]
        CRMClienteFornecedor = 17,
        [Description("Filial")]
        ConfiguracoesFilial = 18,
        [Description("Funcionario")]
        ConfiguracoesFuncionario = 19,
        [Description("Impressão e e-mail")]
        ConfiguracoesImpressaoEmail = 20,
        [Description("Operação")]
        ConfiguracoesOperacao = 21,
        [Description("Estoque")]
        RelatoriosEstoque = 22,
        [Description("Comercial")]
        RelatoriosComercial = 23,
        [Description("Financeiro")]
        RelatoriosFinanceiro = 24,
        [Description("CRM")]
        RelatoriosCRM = 25,
        [Description("Personalizados")]
        RelatoriosPersonalizados = 26,
        [Description("Backup")]
        OutrosBackup = 27,
        [Description("Busca preço")]
        OutrosBuscaPreco = 28,
        [Description("Bridge")]
        OutrosBridge = 29,
        [Description("Cemetery")]
        OutrosCemetery = 30,
        [Description("Fuel")]
        OutrosFuel = 31,
        [Description("Gourmet")]
        OutrosGourmet = 32,
        [Description("Importa texto")]
        OutrosImportaTexto = 33,
        [Description("PDV")]
        OutrosPDV = 34,
        [Description("Utilitário de banco")]
        OutrosUtilitariosBanco = 35,
        /// <summary>
        /// OutrosSped (36) and OutrosSpedBelvevik (37) are separate screens.
        /// </summary>
        [Description("SPED")]
        OutrosSped = 36,
        [Description("SPED Belvevik")]
        OutrosSpedBelvevik = 37,
        [Description("Sintegra")]
        OutrosSintegra = 38,
        /// <summary>
        /// A new screen would take 40; reusing an existing number makes an alias, not a new screen.
        /// </summary>
        [Description("Gourmet Droid")]
        OutrosGourmetDroid = 39,
        /// <summary>
        /// Repeats Nenhum's Description so the text is the same whichever name the value 0 resolves
        /// to.
        /// </summary>
        [Description("Nenhum")] none = Nenhum
    }
}
