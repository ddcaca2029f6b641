/*
 * Parses one Banco do Brasil CNAB 400 return line into a CnabRetorno using fixed 0-based Substring
 * offsets. Amounts are digit strings divided by 100, and dates are read as ddMMyy with the
 * invariant culture. The bank's occurrence code is then replaced by either the Liquidacao or the
 * Outros name.
 */
using System;
using System.Globalization;
using Entity.Cnab;

namespace BLL.Cnab.Cnab400.BancoBrasil
{
    public class Cnab400RetornoBbBLL
    {
        public static CnabRetorno processarRetornoBb(string linha)
        {
            // The line must be at least 292 characters long, since the last field read is
            // Substring(279, 13), or Substring throws. Non-digit amounts or invalid dates make
            // Parse or ParseExact throw. As an example, an amount field of "0000000012345" becomes
            // 123.45.
            CnabRetorno cTitulo = new CnabRetorno
            {
                BancoCodigo = (int)CnabRemessa.CnabBancoCodigo.BancoBrasil,
                CodAgenciaBeneficiario = Util.Extensions.StringExtension.toInt(linha.Substring(17, 4)),
                DigitoAgenciaBeneficiario = linha.Substring(21, 1),
                ContaCorrenteBeneficiario = Util.Extensions.StringExtension.toInt(linha.Substring(22, 8)),
                DigitoContaCorrenteBeneficiario = linha.Substring(30, 1),
                CodCarteira = linha.Substring(106, 2),
                CodOcorrencia = linha.Substring(108, 2),
                NossoNumero = Util.Extensions.StringExtension.toLong(linha.Substring(116, 10)),
                DataVencimentoTitulo = System.DateTime.ParseExact(linha.Substring(146, 6), "ddMMyy", CultureInfo.InvariantCulture),
                DataQuitacaoTitulo = System.DateTime.ParseExact(linha.Substring(110, 6), "ddMMyy", CultureInfo.InvariantCulture),
                ValTituloMoedaCorrente = decimal.Parse(linha.Substring(152, 13)) / 100,
                ValTarifa = decimal.Parse(linha.Substring(181, 7)) / 100,
                ValOutrasDespesas = decimal.Parse(linha.Substring(188, 13)) / 100,
                ValJurosAtraso = decimal.Parse(linha.Substring(201, 13)) / 100,
                ValIOF = decimal.Parse(linha.Substring(214, 13)) / 100,
                ValAbatimento = decimal.Parse(linha.Substring(227, 13)) / 100,
                ValDesconto = decimal.Parse(linha.Substring(240, 13)) / 100,
                ValTotalRecebido = decimal.Parse(linha.Substring(253, 13)) / 100,
                ValJurosMora = decimal.Parse(linha.Substring(266, 13)) / 100,
                ValOutrosCreditos = decimal.Parse(linha.Substring(279, 13)) / 100,
                DebitoCredito = 2
            };
            // Codes 05, 06, 07, 08 and 15 become Liquidacao and every other code becomes Outros,
            // so the raw bank code is not kept in the result.
            if (cTitulo.CodOcorrencia == "05" || cTitulo.CodOcorrencia == "06" || cTitulo.CodOcorrencia == "07" || cTitulo.CodOcorrencia == "08" || cTitulo.CodOcorrencia == "15")
                cTitulo.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString();
            else
                cTitulo.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Outros.ToString();
            return cTitulo;
        }

    }
}
