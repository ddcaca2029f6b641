using System.ComponentModel;

namespace Util.Enumerators
{
    /// <summary>
    /// Days of the week numbered as System.DayOfWeek (Sunday is 0); Todos stands for every day.
    /// </summary>
    public enum DiasSemana
    {
        [Description("Domingo")]
        Domingo = 0,
        [Description("Segunda-feira")]
        Segunda = 1,
        [Description("Terça-feira")]
        Terca = 2,
        [Description("Quarta-feira")]
        Quarta = 3,
        [Description("Quinta-feira")]
        Quinta = 4,
        [Description("Sexta-feira")]
        Sexta = 5,
        [Description("Sábado")]
        Sabado = 6,
        [Description("Todos")]
        Todos = 7
    }
}
