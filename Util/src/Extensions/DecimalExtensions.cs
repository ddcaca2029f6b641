/*
 * Rounding, percentage, interest and formatting helpers for decimal money values. getRound is the
 * hub: most percentage and interest helpers pass their raw products through it, so the
 * TipoArredondamento given there decides how results are rounded. The compound-interest helpers
 * compute the power term in double, so the final rounding works on a double-precision value. The
 * text formatters depend on the current culture's separators.
 */
using System;
using System.Data.SqlTypes;
using Util.Enumerators;

namespace Util.Extensions
{
    public static class DecimalExtensions
    {
        public static decimal getArredondaBaixo(this decimal val, int casas = 2)
        {
            decimal decCasas = Convert.ToDecimal(Math.Pow(10, casas));
            // Math.Floor rounds toward negative infinity, so -1.235 with 2 places gives -1.24, not
            // -1.23.
            return Math.Floor(val * decCasas) / decCasas;
        }

        public static decimal truncaEmDuasCasas(this decimal value)
        {
            // Truncates toward zero: -1.239 gives -1.23 and 1.239 gives 1.23.
            return Math.Truncate(value * 100) / 100;
        }

        public static bool isInteger(this decimal value)
        {
            return (value % 1) == 0;
        }

        public static decimal calcValorDesconto(this decimal valor, decimal perc, int casasDecimais = 2, MidpointRounding midpointRounding = MidpointRounding.ToEven)
        {
            // The default ToEven rounding gives 10% of 12.25 = 1.225 → 1.22, whereas AwayFromZero
            // would give 1.23.
            return decimal.Round(perc / 100 * valor, casasDecimais, midpointRounding);
        }

        public static decimal getPercentual_Do_Valor(this decimal valor, decimal valor_calcular)
        {
            // A zero base returns 0 instead of dividing by zero; otherwise a base of 200 and 50
            // gives 25.00.
            if (valor == 0)
                return 0;

            return decimal.Round((valor_calcular / valor) * 100, 2, MidpointRounding.AwayFromZero);
        }

        public static decimal calcPercByValor(this decimal valor, decimal bruto, int casasDecimais = 2)
        {
            if (bruto != 0)
                return decimal.Round((valor / bruto) * 100, casasDecimais, MidpointRounding.AwayFromZero);
            else
                return 0;
        }


        // https://forum.imasters.com.br/topic/205997-arredondamento-abnt-no-c-sharp/#:~:text=Intelligence%2C%20Developer-,O%20algoritmo%20de%20arredondamento%20para%20a%20ABNT%20comparado%20com%20as%20funções,os%20resultados%20são%20as%20mesmas.
        public static decimal getRound(this decimal value, int qtdeDecimal = 2, TipoArredondamento tipoArredondamento = TipoArredondamento.Padrao)
        {
            decimal poweCasasDecimais = (decimal)Math.Pow(10, qtdeDecimal);

            // Padrao rounds half away from zero; ParaCima uses Math.Ceiling, which moves negatives
            // toward zero (-1.231 → -1.23); ParaBaixoOuTruncar drops extra digits toward zero.
            if (tipoArredondamento.Equals(TipoArredondamento.Padrao))
                return decimal.Round(value, qtdeDecimal, MidpointRounding.AwayFromZero);
            else if (tipoArredondamento.Equals(TipoArredondamento.ParaCima))
                return Math.Ceiling(value * poweCasasDecimais) / poweCasasDecimais;
            else if (tipoArredondamento.Equals(TipoArredondamento.ParaBaixoOuTruncar))
                return Math.Truncate(value * poweCasasDecimais) / poweCasasDecimais;
            else if (tipoArredondamento.Equals(TipoArredondamento.Abnt))
            {
                // Splits the value into the floor at the kept precision and the remainder; with 2
                // places, 2.346 gives 2.34 and a remainder of 0.006.
                decimal tmpTrunc = Math.Floor(value * poweCasasDecimais) / poweCasasDecimais;
                decimal diff = value - tmpTrunc;
                // The threshold 5 / 10^(places+1) is half a unit of the last kept digit (0.005 for
                // 2 places); 0.006 exceeds it, so 2.346 rounds up to 2.35. An exact half rounds up
                // only when isImpar holds for the last kept digit.
                bool roundingUp = (diff > 5 / (decimal)Math.Pow(10, qtdeDecimal + 1)) || (((int)(tmpTrunc * (decimal.One * poweCasasDecimais) % 10)).isImpar() && (diff >= 5 / (decimal)Math.Pow(10, qtdeDecimal + 1)));
                return tmpTrunc + (roundingUp ? (decimal.One / poweCasasDecimais) : 0);
            }

            // Any other enum value falls back to the Padrao rounding.
            return decimal.Round(value, qtdeDecimal, MidpointRounding.AwayFromZero);
        }

        public static decimal applyDescontoPerc(this decimal value, decimal perc, int casasDecimais = 2, TipoArredondamento tipoArredondamento = TipoArredondamento.Padrao)
        {
            // Only the discount is rounded before it is subtracted; 100 at 12.345% gives a
            // discount of 12.35 and a result of 87.65.
            return value - (perc / 100 * value).getRound(casasDecimais, tipoArredondamento);
        }

        public static decimal applyJurosSimples(this decimal value, decimal perc, int tempo, int casasDecimais = 2)
        {
            // Rounds the interest, then the total again; 1000 at 2% for 3 periods gives 60
            // interest and 1060.00.
            return (value + (value * (perc / 100) * tempo).getRound(casasDecimais)).getRound(casasDecimais);
        }

        public static decimal applyJurosComposto(this decimal value, decimal perc, int tempo, int casasDecimais = 2)
        {
            // Multiplies by (1 + rate)^periods; 1000 at 10% for 2 periods gives 1.21 × 1000 =
            // 1210.00.
            return (value * Convert.ToDecimal(Math.Pow(decimal.ToDouble(perc.toPercent() + decimal.One), tempo))).getRound(casasDecimais);
        }

        public static decimal applyJurosCompostoAmortizacao(this decimal value, decimal perc, int tempo, int casasDecimais = 2)
        {
            // Computes the installment value × (1+i)^n × i / ((1+i)^n − 1), multiplied by the
            // periods, giving the total paid; 1000 at 10% for 2 gives 576.19… × 2 = 1152.38. A
            // zero rate returns the value unrounded, avoiding division by zero.
            return perc.isNotZero() ? (value * Convert.ToDecimal(Math.Pow(decimal.ToDouble(decimal.One + perc.toPercent()), tempo)) * perc.toPercent() / (Convert.ToDecimal(Math.Pow(decimal.ToDouble(decimal.One + perc.toPercent()), tempo)) - decimal.One) * tempo).getRound(casasDecimais) : value;
        }

        /// <summary>
        /// Calcula o percentual entre o valor
        /// </summary>
        /// <param name="value"></param>
        /// <param name="compare"></param>
        /// <returns></returns>
        public static decimal calcPercBetweenValues(this decimal value, decimal compare)
        {
            // Percent change from value to compare, unrounded; 80 to 100 gives 25. A value of zero
            // or less returns 0.
            return value.isGreaterThanZero() ? (((compare - value) / Math.Abs(value)) * 100) : 0;
        }

        public static string toCurrencyString(this decimal valor)
        {
            // n2 uses the current culture's group and decimal separators after the "R$ " prefix.
            return "R$ " + valor.ToString("n2");
        }

        public static decimal calcSomaPercValor(this decimal valor, decimal perc, int qtdeDecimal = 2, TipoArredondamento tipoArredondamento = TipoArredondamento.Padrao)
        {
            // Returns only the percentage part, not value plus percentage; 200 at 15% gives 30.00.
            return (perc / 100 * valor).getRound(qtdeDecimal, tipoArredondamento);
        }

        public static decimal calcSomaPercValor(this decimal valor, decimal perc, TipoArredondamento tipoArredondamento) => valor.calcSomaPercValor(perc, 2, tipoArredondamento);

        public static decimal calcSomaPercFinal(this decimal valor, decimal perc, TipoArredondamento tipoArredondamento) => valor.calcSomaPercFinal(perc, 2, tipoArredondamento);

        public static decimal calcSomaPercFinal(this decimal valor, decimal perc, int qtdeDecimal = 2, TipoArredondamento tipoArredondamento = TipoArredondamento.Padrao)
        {
            // Returns value plus the percentage; 200 at 15% gives 230.00.
            return (valor + perc / 100 * valor).getRound(qtdeDecimal, tipoArredondamento);
        }

        /// <summary>
        /// Separador de milhar não será utilizado.
        /// Separadorde decimal sera definido por '.'
        /// </summary>
        /// <param name="valor"></param>
        /// <returns></returns>
        public static string toNFeDecimal(this decimal valor)
        {
            // With a culture that groups with '.' and separates decimals with ',', "1.234,56"
            // becomes "1234.56"; "n" uses the culture's default number of decimals.
            string val = valor.ToString("n");
            // Separador de milhar não será utilizado.
            // Separadorde decimal sera definido por '.'
            return val.Replace(".", string.Empty).Replace(",", ".");
        }

        public static string toNFeDecimal(this decimal valor, int qtde_decimais)
        {
            // The "0.00…" pattern has no group separator, so only the culture's decimal comma has
            // to be turned into '.'; 1234.5 with 2 decimals gives "1234,50", then "1234.50".
            var format = new string('0', qtde_decimais);
            string val = valor.ToString("0." + format);
            return val.Replace(".", string.Empty).Replace(",", ".");
        }

        public static bool hasDecimal(this decimal value)
        {
            var parts = decimal.GetBits(value);

            var bits = parts[3];
            // Bits 16–23 of the fourth element hold the decimal's scale, which counts trailing
            // zeros too: 1.0m has scale 1 and reports true, while 1m reports false.
            var scale = (byte)((bits & 0x00FF0000) >> 16);
            return scale != 0;
        }

        /// <summary>
        /// Returns a boxed decimal or int, so callers must check the runtime type. The value makes
        /// a round trip through culture-formatted text, and "n" keeps only the culture's default
        /// number of decimals.
        /// </summary>
        public static object toIntOrDecimal(this decimal value)
        {
            if (hasDecimal(value))
                return value.ToString("n").toDecimal();
            else
                return value.ToString("n0").toInt();
        }

        public static string toIntOrDecimalString(this decimal value)
        {
            return hasDecimal(value) ? value.ToString("n") : value.ToString("n0");
        }

        public static bool isZero(this decimal value)
        {
            // Decimal equality ignores scale, so 0m, 0.00m and negative zero all count as zero.
            return value.Equals(0.0000M);
        }

        public static bool isNotZero(this decimal value)
        {
            return !isZero(value);
        }

        /// <summary>
        /// Valida se o valor pode ser aceito no banco de dados, evitando exeption de precisão e escala de bancos numericos
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precisionMax">Precisão máxima do banco</param>
        /// <param name="scaleMax">Casas decimais máximas</param>
        /// <returns></returns>
        public static bool isNotValidPrecisionAndScale(this decimal value, int precisionMax, int scaleMax)
        {
            // Integer digits of the value are compared against the column's allowed integer
            // digits; e.g. precision 5, scale 2 accepts 123.4 but rejects 1234.5 since 4 > 3.
            SqlDecimal decimalValue = new SqlDecimal(value);
            // Digits before the decimal point in the value, e.g. 1234.5 has precision 5 and scale
            // 1, giving 4.
            int precision = decimalValue.Precision - decimalValue.Scale;
            int scale = precisionMax - scaleMax;
            return precision > scale ? true : false;
        }

        public static decimal toPercent(this decimal value)
        {
            return value / 100;
        }

        public static bool isGreaterThanZero(this decimal value)
        {
            return value > 0;
        }

        public static bool isLessThanZero(this decimal value)
        {
            return value < 0;
        }

        public static bool isGreaterThanEqualToZero(this decimal value)
        {
            return value >= 0;
        }

        public static bool isLessThanEqualToZero(this decimal value)
        {
            return value <= 0;
        }

        public static int toInt(this decimal value)
        {
            // Convert.ToInt32 rounds halves to even (2.5 → 2, 3.5 → 4) and throws
            // OverflowException outside the int range.
            return Convert.ToInt32(value);
        }

        public static decimal toPositiveValue(this decimal value)
        {
            return Math.Abs(value);
        }
        public static decimal toNegativeValue(this decimal value)
        {
            return Math.Abs(value) * -1;
        }

        public static string toStringOrZeroToEmpty(this decimal value, int qtdeDecimal = 2)
        {
            // Zero gives an empty string; other values are rounded half away from zero before
            // being formatted with the same number of decimals.
            return value.isNotZero() ? value.getRound(qtdeDecimal).ToString($"n{qtdeDecimal}") : string.Empty;
        }

        public static string toExtenso(this decimal value)
        {
            return Util.CustomClasses.ConversorDinheiroPorExtenso.toExtenso(value);
        }
    }
}
