/*
 * Holds the user-facing validation messages, in Portuguese, for date ranges: invalid start or end
 * dates, start after end, the one-day minimum interval, a duplicate period and the period limit.
 */
namespace Util.Constants
{
    public class DateRangeConstant
    {
        public const string START_DATE_INVALIDA = "Data inicial inválida.";
        public const string END_DATE_INVALIDA = "Data final inválida.";
        public const string START_UPPER_END_DATE = "Data inicial maior que a data final.";
        public const string IntervaloMinimoUmDia = "O intervalo do período deve ser, no mínimo, de um dia.";
        public const string PeriodoAdicionado = "Período já adicionado.";
        public const string MaximoAtingido = "Não é possível adicionar mais períodos.";
    }
}
