/*
 * Splits the amount into reais and centavos. toExtenso rounds it and adds the unit words and
 * joins. inteiroPorExtenso spells the integer part in three-digit groups from the lowest up, and
 * centenaPorExtenso spells any value from 1 to 999, both for a group and for the cents.
 */
using System;

namespace Util.CustomClasses
{
    /// <summary>
    /// Writes an amount of money in Brazilian Portuguese words, as printed on receipts and
    /// promissory notes: 1234.56 gives "mil duzentos e trinta e quatro reais e cinquenta e seis centavos".
    /// </summary>
    public static class ConversorDinheiroPorExtenso
    {
        private static readonly string[] unidades = { "zero", "um", "dois", "três", "quatro", "cinco", "seis", "sete", "oito", "nove", "dez", "onze", "doze", "treze", "quatorze", "quinze", "dezesseis", "dezessete", "dezoito", "dezenove" };
        private static readonly string[] dezenas = { "", "", "vinte", "trinta", "quarenta", "cinquenta", "sessenta", "setenta", "oitenta", "noventa" };
        private static readonly string[] centenas = { "", "cento", "duzentos", "trezentos", "quatrocentos", "quinhentos", "seiscentos", "setecentos", "oitocentos", "novecentos" };
        /// <summary>
        /// Indexed by group position, from 0 for units up to 4 for trillions, so the integer part
        /// has to stay below one quadrillion.
        /// </summary>
        private static readonly string[] escalasSingular = { "", "mil", "milhão", "bilhão", "trilhão" };
        private static readonly string[] escalasPlural = { "", "mil", "milhões", "bilhões", "trilhões" };

        public static string toExtenso(decimal valor)
        {
            // The sign is dropped, so -5 reads 'cinco reais'. Rounding half away from zero turns
            // 2.345 into 2.35, so reais is 2 and centavos exactly 35.
            valor = Math.Round(Math.Abs(valor), 2, MidpointRounding.AwayFromZero);
            long reais = (long)Math.Truncate(valor);
            int centavos = (int)((valor - reais) * 100);

            if (reais == 0 && centavos == 0)
                return "zero reais";

            string texto = string.Empty;
            if (reais > 0)
            {
                texto = inteiroPorExtenso(reais);
                // "um milhão de reais", "dois milhões de reais": whole millions take "de".
                if (reais >= 1000000 && reais % 1000000 == 0)
                    texto += " de";
                texto += reais == 1 ? " real" : " reais";
            }

            if (centavos > 0)
            {
                if (texto.Length > 0)
                    texto += " e ";
                texto += centenaPorExtenso(centavos) + (centavos == 1 ? " centavo" : " centavos");
            }

            return texto;
        }

        private static string inteiroPorExtenso(long valor)
        {
            string texto = string.Empty;
            int escala = 0;
            // Set from the lowest nonzero group only. If that group is under 100 or a whole
            // hundred, the group above joins it with ' e ', otherwise with a space: 1100 gives
            // 'mil e cem', 1234 gives 'mil duzentos e trinta e quatro'.
            bool ultimoGrupoMenorQueCemOuRedondo = false;

            while (valor > 0)
            {
                int grupo = (int)(valor % 1000);
                if (grupo > 0)
                {
                    // A group of 1 at the thousands place is plain 'mil', not 'um mil'. At higher
                    // places it takes the singular word: 1000000 gives 'um milhão', 2000000 'dois
                    // milhões'.
                    string parte = (escala == 1 && grupo == 1) ? "mil" : centenaPorExtenso(grupo) + (escala > 0 ? " " + (grupo == 1 ? escalasSingular[escala] : escalasPlural[escala]) : string.Empty);

                    if (texto.Length == 0)
                    {
                        texto = parte;
                        ultimoGrupoMenorQueCemOuRedondo = grupo < 100 || grupo % 100 == 0;
                    }
                    else
                        texto = parte + (ultimoGrupoMenorQueCemOuRedondo ? " e " : " ") + texto;
                }

                valor /= 1000;
                escala++;
            }

            return texto;
        }

        private static string centenaPorExtenso(int valor)
        {
            // 100 alone is 'cem', while 101 gives 'cento e um'.
            if (valor == 100)
                return "cem";

            string texto = string.Empty;
            int centena = valor / 100;
            int resto = valor % 100;

            if (centena > 0)
                texto = centenas[centena];

            if (resto > 0)
            {
                if (texto.Length > 0)
                    texto += " e ";
                // Below 20 the word comes straight from unidades. From 20 on, the tens word is
                // joined to any nonzero unit with ' e ', so 45 gives 'quarenta e cinco'.
                texto += resto < 20 ? unidades[resto] : dezenas[resto / 10] + (resto % 10 > 0 ? " e " + unidades[resto % 10] : string.Empty);
            }

            return texto;
        }
    }
}
