/*
 * Parses one detail line of a Caixa CNAB 400 return file into a CnabRetorno. Substring offsets are
 * 0-based, so Substring(3, 14) reads columns 4-17. A line shorter than 292 characters throws
 * ArgumentOutOfRangeException, and ParseExact throws FormatException on a ddMMyy field that is not
 * a valid date, blanks included.
 */
using Entity.Cnab;
using Util.Extensions;
using System;
using System.Globalization;

namespace BLL.Cnab.Cnab400.CaixaEconomica
{
    public class Cnab400RetornoCefBLL
    {
        public static CnabRetorno processarRetornoCef(string linha)
        {
            var retorno = new CnabRetorno();

            retorno.BancoCodigo = CnabRemessa.CnabBancoCodigo.Caixa.toInt();
            retorno.CnpjCpfBeneficiario = linha.Substring(3, 14);
            retorno.CodAgenciaBeneficiario = linha.Substring(17, 4).toInt();
            retorno.CodCarteira = linha.Substring(106, 2);
            retorno.CodOcorrencia = linha.Substring(108, 2);
            retorno.NossoNumero = linha.Substring(116, 10).toLong();
            retorno.DataVencimentoTitulo = DateTime.ParseExact(linha.Substring(146, 6), "ddMMyy", CultureInfo.InvariantCulture);
            retorno.DataQuitacaoTitulo = DateTime.ParseExact(linha.Substring(110, 6), "ddMMyy", CultureInfo.InvariantCulture);
            // Amounts are 13-digit fields with two implied decimals: "0000000012345" becomes
            // 123.45.
            retorno.ValTituloMoedaCorrente = linha.Substring(152, 13).toDecimal() / 100;
            retorno.ValTarifa = linha.Substring(175, 13).toDecimal() / 100;
            // ValOutrasDespesas and ValOutrosCreditos are fixed at zero rather than read from the
            // line.
            retorno.ValOutrasDespesas = 0;
            retorno.ValJurosAtraso = linha.Substring(266, 13).toDecimal() / 100;
            retorno.ValIOF = linha.Substring(214, 13).toDecimal() / 100;
            retorno.ValAbatimento = linha.Substring(227, 13).toDecimal() / 100;
            retorno.ValDesconto = linha.Substring(240, 13).toDecimal() / 100;
            retorno.ValTotalRecebido = linha.Substring(253, 13).toDecimal() / 100;
            retorno.ValJurosMora = linha.Substring(279, 13).toDecimal() / 100;
            retorno.ValOutrosCreditos = 0;
            retorno.DebitoCredito = "2".toInt();

            // Occurrence codes 21, 22 and 35 collapse to Liquidacao and any other code to Outros,
            // so the bank's raw code is lost after this point.
            if (retorno.CodOcorrencia.Equals("21") || retorno.CodOcorrencia.Equals("22") || retorno.CodOcorrencia.Equals("35"))
                retorno.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString();
            else
                retorno.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Outros.ToString();

            return retorno;
        }
    }
}
