/*
 * Top-level menu modules, numbered implicitly 0 to 8, each with a Portuguese Description. The
 * lowercase members after Outros are aliases onto those nine values, e.g. venda maps to Comercial
 * (3) and producao to Outros (8).
 */
using System.ComponentModel;

namespace Entity.Reports.Enums {
    public enum MenuModuloTela {
        [Description("Nenhum")]
        Nenhum,
        [Description("Inicio")]
        Inicio,
        [Description("Estoque")]
        Estoque,
        [Description("Comercial")]
        Comercial,
        [Description("Financeiro")]
        Financeiro,
        [Description("CRM")]
        CRM,
        [Description("Configurações")]
        Configurações,
        [Description("Relatórios")]
        Relatorios,
        [Description("Outros")]
        Outros,
        /// <summary>
        /// Each alias copies its target's Description, keeping text identical.
        /// </summary>
        [Description("Financeiro")] financeiro = Financeiro,
        [Description("Relatórios")] relatorios = Relatorios,
        [Description("Nenhum")] none = Nenhum,
        [Description("Configurações")] cadastro = Configurações,
        [Description("Estoque")] produtos = Estoque,
        [Description("Comercial")] venda = Comercial,
        [Description("Outros")] producao = Outros,
        [Description("Inicio")] indicadores = Inicio
    }
}
