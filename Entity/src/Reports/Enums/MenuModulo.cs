/*
 * Names the report modules and their display labels; CustomReport is a second name for
 * PERSONALIZADOS, sharing its value 5 and its label.
 */
using System.ComponentModel;

namespace Entity.Reports.Enums {
    /// <summary>
    /// Explicit values 1–5 identify report modules. 0 is not defined.
    /// </summary>
    public enum MenuModulo {
        [Description("Estoque")]
        ESTOQUE = 1,
        [Description("Comercial")]
        COMERCIAL = 2,
        [Description("Financeiro")]
        FINANCEIRO = 3,
        [Description("CRM")]
        CRM = 4,
        [Description("Personalizados")]
        PERSONALIZADOS = 5,
        [Description("Personalizados")] CustomReport = PERSONALIZADOS
    }
}
