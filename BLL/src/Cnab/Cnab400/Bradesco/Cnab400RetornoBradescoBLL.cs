/*
 * Parses one fixed-width Bradesco return line into a CnabRetorno in a single object initializer.
 * Each field is cut by position, and numeric codes go through the toInt and toLong extensions.
 * Dates are parsed as ddMMyy with the invariant culture, and each 13-digit amount is divided by
 * 100 to restore its two decimal places. The bank's occurrence code is then reduced to a
 * paid-or-other label, and each call stands alone with no shared state.
 */
using Entity.Cnab;
using Util.Extensions;
using System;
using System.Globalization;

namespace BLL.Cnab.Cnab400.Bradesco
{
    /// <summary>
    /// Turns one Bradesco return-file line into a settlement record using 0-based Substring
    /// offsets.
    /// </summary>
    public class Cnab400RetornoBradescoBLL
    {
        /// <summary>
        /// The line must reach at least column 292, the end of the last field read at offset 279,
        /// or Substring throws. Example: amount text "0000000012345" parses to 12345 and becomes
        /// 123.45.
        /// </summary>
        public static CnabRetorno processarRetornoBradesco(string linha)
        {
            var retorno = new CnabRetorno
            {
                BancoCodigo = CnabRemessa.CnabBancoCodigo.Bradesco.toInt(),
                CnpjCpfBeneficiario = linha.Substring(3, 14),
                CodAgenciaBeneficiario = linha.Substring(24, 5).toInt(),
				DigitoAgenciaBeneficiario = string.Empty,
				ContaCorrenteBeneficiario = linha.Substring(29,7).toInt(),
				DigitoContaCorrenteBeneficiario = linha.Substring(36,1),
				CodCarteira = linha.Substring(22, 2),
                CodOcorrencia = linha.Substring(108, 2),
                NossoNumero = linha.Substring(126, 19).toLong(),
                DataVencimentoTitulo = DateTime.ParseExact(linha.Substring(146, 6), "ddMMyy", CultureInfo.InvariantCulture),
                DataQuitacaoTitulo = DateTime.ParseExact(linha.Substring(110, 6), "ddMMyy", CultureInfo.InvariantCulture),
                ValTituloMoedaCorrente = decimal.Parse(linha.Substring(152, 13)) / 100,
                ValTarifa = decimal.Parse(linha.Substring(175, 13)) / 100,
                ValOutrasDespesas = decimal.Parse(linha.Substring(188, 13)) / 100,
                ValJurosAtraso = decimal.Parse(linha.Substring(201, 13)) / 100,
                ValIOF = decimal.Parse(linha.Substring(214, 13)) / 100,
                ValAbatimento = decimal.Parse(linha.Substring(227, 13)) / 100,
                ValDesconto = decimal.Parse(linha.Substring(240, 13)) / 100,
                ValTotalRecebido = decimal.Parse(linha.Substring(253, 13)) / 100,
                ValJurosMora = decimal.Parse(linha.Substring(266, 13)) / 100,
                ValOutrosCreditos = decimal.Parse(linha.Substring(279, 13)) / 100,
                NomeSacador = string.Empty,
                DebitoCredito = "2".toInt()
            };

            // Only occurrence 06 is classified as paid; every other code becomes Outras.
            if (retorno.CodOcorrencia == "06")
                retorno.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString();
            else
                retorno.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Outros.ToString();

            // CodOcorrencia now holds the enum name text, not the two-digit bank code.
            return retorno;
        }
    }
}
