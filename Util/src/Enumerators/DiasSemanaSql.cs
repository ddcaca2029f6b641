using System.ComponentModel;

namespace Util.Enumerators
{
    /// <summary>
    /// Days of the week numbered as SQL Server's DATEPART(DW) with the default DATEFIRST (Sunday is 1);
    /// 0 is the empty default, left out of the day lists.
    /// </summary>
    public enum DiasSemanaSql
    {
        [Description("Todos")]
        Todos = 0,
        [Description("Domingo")]
        Domingo = 1,
        [Description("Segunda-feira")]
        Segunda = 2,
        [Description("Terça-feira")]
        Terca = 3,
        [Description("Quarta-feira")]
        Quarta = 4,
        [Description("Quinta-feira")]
        Quinta = 5,
        [Description("Sexta-feira")]
        Sexta = 6,
        [Description("Sábado")]
        Sabado = 7
    }
}
