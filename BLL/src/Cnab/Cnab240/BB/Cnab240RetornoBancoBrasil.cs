/*
 * Builds one CnabRetorno from a pair of Banco do Brasil CNAB 240 return lines, segment T and
 * segment U, reading fixed-width fields by position. Dates are parsed as ddMMyyyy, and amounts
 * carry two implied decimals. The bank's occurrence code is then reduced to Liquidacao for "06"
 * and Outros for everything else.
 */
using System;
using System.Globalization;
using Entity.Cnab;
using Util.Extensions;

namespace BLL.Cnab.Cnab240.BB
{
    public class Cnab240RetornoBancoBrasil
    {
        public static CnabRetorno processarRetornoBancoBrasil(string segmentoT, string segmentoU)
        {
            CnabRetorno ocorrencia = new CnabRetorno();

            ocorrencia.BancoCodigo = CnabRemessa.CnabBancoCodigo.BancoBrasil.toInt();
            ocorrencia.CodCarteira = "17";
            ocorrencia.CodTransmissao = string.Empty;
            // Substring offsets are zero-based, so this reads columns 16-17. A line shorter than
            // the farthest offset read throws.
            ocorrencia.CodOcorrencia = segmentoT.Substring(15, 2);
            // The 10-digit number at columns 45-54 follows the 7-digit agreement, as the remittance
            // writes it.
            ocorrencia.NossoNumero = segmentoT.Substring(44, 10).toLong();
            ocorrencia.DataVencimentoTitulo = DateTime.ParseExact(segmentoT.Substring(73, 8), "ddMMyyyy", CultureInfo.InvariantCulture);
            // A field of "000000000012345" parses to 12345, and dividing by 100 gives 123.45.
            ocorrencia.ValTituloMoedaCorrente = (segmentoT.Substring(81, 15).toDecimal()) / 100;
            ocorrencia.ValTarifa = (segmentoT.Substring(198, 15).toDecimal()) / 100;
            ocorrencia.ValOutrasDespesas = (segmentoU.Substring(107, 15).toDecimal()) / 100;
            ocorrencia.ValOutrosCreditos = (segmentoU.Substring(122, 15).toDecimal()) / 100;
            ocorrencia.DataQuitacaoTitulo = DateTime.ParseExact(segmentoU.Substring(137, 8), "ddMMyyyy", CultureInfo.InvariantCulture);
            ocorrencia.ValDesconto = (segmentoU.Substring(32, 15).toDecimal()) / 100;
            ocorrencia.ValAbatimento = (segmentoU.Substring(47, 15).toDecimal()) / 100;
            ocorrencia.ValIOF = (segmentoU.Substring(62, 15).toDecimal()) / 100;
            ocorrencia.ValJurosAtraso = (segmentoU.Substring(17, 15).toDecimal()) / 100;
            ocorrencia.ValTotalRecebido = (segmentoU.Substring(77, 15).toDecimal()) / 100;
            ocorrencia.DebitoCredito = 2;

            // CodOcorrencia first holds the raw two-digit code and is then replaced by the enum
            // name.
            if (ocorrencia.CodOcorrencia == "06") ocorrencia.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString();
            else ocorrencia.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Outros.ToString();

            return ocorrencia;
        }


    }
}
