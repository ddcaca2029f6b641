/*
 * Builds one return record from the T and U detail lines of the same CNAB 240 title by reading
 * fixed-width fields at zero-based offsets. A line too short for any offset makes Substring throw.
 * A date field that is not a valid ddMMyyyy date, such as all zeros, makes ParseExact throw
 * FormatException.
 */
using System;
using Util.Extensions;

namespace BLL.Cnab.Cnab240.Sicredi
{
    public class Cnab240RetornoSicrediBLL
    {
        public static Entity.Cnab.CnabRetorno processarRetornoSicredi(string segmentoT, string segmentoU)
        {
            Entity.Cnab.CnabRetorno retorno = new Entity.Cnab.CnabRetorno();

            retorno.BancoCodigo = Entity.Cnab.CnabRemessa.CnabBancoCodigo.Sicoob.toInt();
            retorno.CodCarteira = "1";
            retorno.CodTransmissao = string.Empty;
            // Zero-based offset 15 reads the characters at positions 16 and 17 of the line. This
            // raw code is replaced by an enum name further down.
            retorno.CodOcorrencia = segmentoT.Substring(15, 2);
            retorno.NossoNumero = segmentoT.Substring(37, 9).toLong();
            retorno.DataVencimentoTitulo = DateTime.ParseExact(segmentoT.Substring(73, 8), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);
            // Money fields are whole numbers with two implied decimals. For example,
            // "000000000012345" gives 12345 / 100m = 123.45.
            retorno.ValTituloMoedaCorrente = segmentoT.Substring(81, 15).toDecimal() / 100m;
            retorno.ValTarifa = segmentoT.Substring(198, 15).toDecimal() / 100m;
            retorno.CnpjCpfSacador = segmentoT.Substring(133, 15);
            retorno.NomeSacador = segmentoT.Substring(148, 40);
            // From here the fields come from the U segment, so both lines must belong to the same
            // title.
            retorno.ValOutrasDespesas = segmentoU.Substring(107, 15).toDecimal() / 100m;
            retorno.ValOutrosCreditos = segmentoU.Substring(122, 15).toDecimal() / 100m;
            retorno.DataQuitacaoTitulo = DateTime.ParseExact(segmentoU.Substring(137, 8), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);
            retorno.ValDesconto = segmentoU.Substring(32, 15).toDecimal() / 100m;
            retorno.ValAbatimento = segmentoU.Substring(47, 15).toDecimal() / 100m;
            retorno.ValIOF = segmentoU.Substring(62, 15).toDecimal() / 100m;
            retorno.ValJurosAtraso = segmentoU.Substring(17, 15).toDecimal() / 100m;
            retorno.ValTotalRecebido = segmentoU.Substring(77, 15).toDecimal() / 100m;
            retorno.DebitoCredito = 2;

            // Only occurrence "06" maps to Liquidacao; every other code, including entry
            // confirmations and rejections, becomes Outros.
            if (retorno.CodOcorrencia == "06")
                retorno.CodOcorrencia = Entity.Cnab.CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString();
            else
                retorno.CodOcorrencia = Entity.Cnab.CnabRetorno.TipoOcorrenciaRetorno.Outros.ToString();

            return retorno;
        }
    }
}
