/*
 * Lists the date-range shortcuts numbered 0 to 13 in the order shown, each with a label in its
 * Description attribute.
 */
using System.ComponentModel;

namespace Entity.Enumerators {
    /// <summary>
    /// Date range shortcuts. Customizado leaves the range for the user to enter.
    /// </summary>
    public enum AtalhoData {

        [Description("Hoje")]
        Hoje = 0,

        [Description("Ontem")]
        Ontem = 1,

        [Description("Essa semana")]
        EssaSemana = 2,

        [Description("Última semana")]
        UltimaSemana = 3,

        [Description("Últimos 7 dias")]
        Ultimos7Dias = 4,

        [Description("Próxima semana")]
        ProximaSemana = 5,

        [Description("Esse mês")]
        EsseMes = 6,

        [Description("Último mês")]
        UltimoMes = 7,

        [Description("Últimos 30 dias")]
        Ultimos30Dias = 8,

        [Description("Próximo mês")]
        ProximoMes = 9,

        [Description("Esse ano")]
        EsseAno = 10,

        [Description("Último ano")]
        UltimoAno = 11,

        [Description("Próximo ano")]
        ProximoAno = 12,

        [Description("Customizado")]
        Customizado = 13,
        /// <summary>
        /// Mes_Atual is an alias holding EsseMes's value 6 with the same Description, so both names
        /// parse to one value, and turning 6 back into a name may give either.
        /// </summary>
        [Description("Esse mês")] Mes_Atual = EsseMes
    }
}
