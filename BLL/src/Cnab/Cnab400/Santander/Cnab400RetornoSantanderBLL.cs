/*
 * Turns one fixed-width line of a Santander return file into a CnabRetorno by reading each field
 * at zero-based Substring offsets, so Substring(03, 14) takes the 4th through 17th characters. The
 * bank's own occurrence code is read first and then replaced by a category name, so callers never
 * see the raw code. The line must be at least 380 characters long, which is where the last field
 * read ends, or Substring throws.
 */
using System;
using Entity.Cnab;
using Entity.Cnab.Cnab400;
using Util.Extensions;

namespace BLL.Cnab.Cnab400.Santander
{
    public class Cnab400RetornoSantanderBLL
    {
        public static CnabRetorno processarRetornoSantander(string linha)
        {
            // Money fields are 13 digits with two implied decimals: "0000000012345" parses to
            // 12345, and dividing by 100 gives 123.45. Both dates must be valid ddMMyy text,
            // because an all-zero date makes ParseExact throw. DebitoCredito is 1 only for "D",
            // and any other character gives 2.
            var cnab = new CnabRetorno
            {
                BancoCodigo = CnabRemessa.CnabBancoCodigo.Santander.toInt(),
                CnpjCpfBeneficiario = linha.Substring(03, 14),
                CodAgenciaBeneficiario = linha.Substring(17, 04).toInt(),
                DigitoAgenciaBeneficiario = string.Empty,
                ContaCorrenteBeneficiario = linha.Substring(21, 08).toInt(),
                DigitoContaCorrenteBeneficiario = string.Empty,
                CodCarteira = linha.Substring(107, 01),
                CodOcorrencia = linha.Substring(108, 02),
                NossoNumero = linha.Substring(126, 07).toLong(),
                DataVencimentoTitulo = DateTime.ParseExact(linha.Substring(146, 06), "ddMMyy", System.Globalization.CultureInfo.InvariantCulture),
                DataQuitacaoTitulo = DateTime.ParseExact(linha.Substring(110, 06), "ddMMyy", System.Globalization.CultureInfo.InvariantCulture),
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
                NomeSacador = linha.Substring(301, 36),
                DebitoCredito = linha.Substring(379, 01) == "D" ? 1 : 2,
            };

            // Codes 06, 07, 08 and 17 become Liquidacao, and every other code, blanks included,
            // becomes Outros.
            if (cnab.CodOcorrencia == "06" ||
                cnab.CodOcorrencia == "07" ||
                cnab.CodOcorrencia == "08" ||
                cnab.CodOcorrencia == "17")
                cnab.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString();
            else
                cnab.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Outros.ToString();

            return cnab;
        }

    }
}
