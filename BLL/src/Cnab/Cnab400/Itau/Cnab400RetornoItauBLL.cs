/*
 * Parses one Itaú CNAB 400 return detail line into a CnabRetorno using 0-based Substring offsets,
 * so a line shorter than 354 characters throws ArgumentOutOfRangeException. Amounts are 13-digit
 * fields divided by 100 for two implied decimals. The bank's occurrence code is reduced to
 * Liquidacao or Outros.
 */
using Entity.Cnab;
using Util.Extensions;
using System;
using System.Globalization;

namespace BLL.Cnab.Cnab400.Itau
{
    public class Cnab400RetornoItauBLL
    {
        public static CnabRetorno processarRetornoItau(string linha)
        {
            // NossoNumero is read from columns 127-134, the same eight-digit width the remittance
            // writes. decimal.Parse throws FormatException on a blank amount field. ValJurosAtraso
            // is fixed at zero, while the interest in columns 267-279 goes to ValJurosMora.
            var retorno = new CnabRetorno
            {
                BancoCodigo = CnabRemessa.CnabBancoCodigo.Itau.toInt(),
                CnpjCpfBeneficiario = linha.Substring(3, 14),
                CodAgenciaBeneficiario = linha.Substring(17, 4).toInt(),
                DigitoAgenciaBeneficiario = string.Empty,
                ContaCorrenteBeneficiario = linha.Substring(23, 5).toInt(),
                DigitoContaCorrenteBeneficiario = linha.Substring(28, 1),
                CodCarteira = linha.Substring(82, 3),
                CodOcorrencia = linha.Substring(108, 2),
                NossoNumero = linha.Substring(126, 8).toLong(), 
                DataVencimentoTitulo = DateTime.ParseExact(linha.Substring(146, 6), "ddMMyy", CultureInfo.InvariantCulture),
                DataQuitacaoTitulo = DateTime.ParseExact(linha.Substring(110, 6), "ddMMyy", CultureInfo.InvariantCulture),
                ValTituloMoedaCorrente = decimal.Parse(linha.Substring(152, 13)) / 100,
                ValTarifa = decimal.Parse(linha.Substring(175, 13)) / 100,
                ValOutrasDespesas = 0,
                ValJurosAtraso = 0,
                ValIOF = decimal.Parse(linha.Substring(214, 13)) / 100,
                ValAbatimento = decimal.Parse(linha.Substring(227, 13)) / 100,
                ValDesconto = decimal.Parse(linha.Substring(240, 13)) / 100,
                ValTotalRecebido = decimal.Parse(linha.Substring(253, 13)) / 100,
                ValJurosMora = decimal.Parse(linha.Substring(266, 13)) / 100,
                ValOutrosCreditos = decimal.Parse(linha.Substring(279, 13)) / 100,
                NomeSacador = linha.Substring(324, 30),
                DebitoCredito = "2".toInt()
            };

            // Codes found in listOcorrenciaQuitacaoItau become Liquidacao and every other code
            // becomes Outros, overwriting the raw code.
            if(CnabRetorno.listOcorrenciaQuitacaoItau().Contains(retorno.CodOcorrencia))
				retorno.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString();
			else
                retorno.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Outros.ToString();

            return retorno;
        }
    }
}
