/*
 * Turns one fixed-width line of a Sicoob return file into a CnabRetorno using zero-based Substring
 * offsets, then replaces the bank's occurrence code with a category name. The line must be at
 * least 356 characters long, which is where the payer document field ends, or Substring throws.
 */
using System;
using Entity.Cnab;
using Entity.Cnab.Cnab400;
using Util.Extensions;

namespace BLL.Cnab.Cnab400.Sicoob
{
    public class Cnab400RetornoSicoobBLL
    {
        public static CnabRetorno processarRetornoSicoob(string linha)
        {
            // Most money fields are 13 digits with two implied decimals, so "0000000012345" gives
            // 123.45. The fee is only 7 digits, but it ends at offset 188, where the next field
            // starts. Unlike the Santander reader, DebitoCredito is the digit at offset 318 as
            // read. Both dates must be valid ddMMyy text, or ParseExact throws.
            var cnab = new CnabRetorno
            {
                BancoCodigo = CnabRemessa.CnabBancoCodigo.Sicoob.toInt(),
                CnpjCpfBeneficiario = linha.Substring(03, 14),
                CodAgenciaBeneficiario = linha.Substring(17, 04).toInt(),
                DigitoAgenciaBeneficiario = string.Empty,
                ContaCorrenteBeneficiario = linha.Substring(22, 08).toInt(),
                DigitoContaCorrenteBeneficiario = string.Empty,
                CodCarteira = linha.Substring(106, 02),
                CodOcorrencia = linha.Substring(108, 02),
                NossoNumero = linha.Substring(062, 11).toLong(),
                DataVencimentoTitulo = DateTime.ParseExact(linha.Substring(146, 06), "ddMMyy", System.Globalization.CultureInfo.InvariantCulture),
                DataQuitacaoTitulo = DateTime.ParseExact(linha.Substring(110, 06), "ddMMyy", System.Globalization.CultureInfo.InvariantCulture),
                ValTituloMoedaCorrente = decimal.Parse(linha.Substring(152, 13)) / 100,
                ValTarifa = decimal.Parse(linha.Substring(181, 07)) / 100,
                ValOutrasDespesas = decimal.Parse(linha.Substring(188, 13)) / 100,
                ValJurosAtraso = decimal.Parse(linha.Substring(201, 13)) / 100,
                ValIOF = decimal.Parse(linha.Substring(214, 13)) / 100,
                ValAbatimento = decimal.Parse(linha.Substring(227, 13)) / 100,
                ValDesconto = decimal.Parse(linha.Substring(240, 13)) / 100,
                ValTotalRecebido = decimal.Parse(linha.Substring(253, 13)) / 100,
                ValJurosMora = decimal.Parse(linha.Substring(266, 13)) / 100,
                ValOutrosCreditos = decimal.Parse(linha.Substring(279, 13)) / 100,
                NomeSacador = string.Empty,
                CnpjCpfSacador = linha.Substring(342, 14),
                DebitoCredito = linha.Substring(318, 1).toInt()
            };

            // Codes 05, 06 and 15 become Liquidacao, and any other code becomes Outros.
            if (cnab.CodOcorrencia == "05" || 
                cnab.CodOcorrencia == "06" ||
                cnab.CodOcorrencia == "15")
                cnab.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString();
            else
                cnab.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Outros.ToString();

            return cnab;
        }

    }
}
