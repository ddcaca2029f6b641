/*
 * Turns one SICOOB CNAB 240 return pair, a segment T line and its segment U line, into a
 * CnabRetorno with the title number, dates, amounts and a reduced occurrence code. The offsets are
 * zero-based Substring starts, so Substring(15, 2) reads columns 16-17.
 */
using Entity.Cnab;
using Entity.Cnab.Cnab240;
using System;
using Util.Extensions;

namespace BLL.Cnab.Cnab240.Sicoob
{
    public class Cnab240RetornoSicoobBLL
    {
        /// <summary>
        /// Segment T must be at least 213 characters and segment U at least 145, or Substring
        /// throws. Both dates must match ddMMyyyy exactly, so a blank settlement date in U makes
        /// ParseExact throw.
        /// </summary>
        public static CnabRetorno processarRetornoSicoob(string segmentoT, string segmentoU)
        {
            CnabRetorno cnabRetF = new CnabRetorno();

            cnabRetF.BancoCodigo = CnabRemessa.CnabBancoCodigo.SICOOB.toInt();
            cnabRetF.CodCarteira = "1";
            cnabRetF.CodTransmissao = string.Empty;
            cnabRetF.CodOcorrencia = segmentoT.Substring(15, 2);
            cnabRetF.NossoNumero = segmentoT.Substring(37, 9).toLong();
            cnabRetF.DataVencimentoTitulo = DateTime.ParseExact(segmentoT.Substring(73, 8), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);
            // Amounts carry two implied decimals: a field that toDecimal reads as 12345 becomes
            // 123.45.
            cnabRetF.ValTituloMoedaCorrente = (segmentoT.Substring(81, 15).toDecimal() / 100);
            cnabRetF.ValTarifa = (segmentoT.Substring(198, 15).toDecimal() / 100);
            cnabRetF.CnpjCpfSacador = segmentoT.Substring(133, 15);
            cnabRetF.NomeSacador = segmentoT.Substring(148, 40);
            cnabRetF.ValOutrasDespesas = (segmentoU.Substring(107, 15).toDecimal() / 100);
            cnabRetF.ValOutrosCreditos = (segmentoU.Substring(122, 15).toDecimal() / 100);
            cnabRetF.DataQuitacaoTitulo = DateTime.ParseExact(segmentoU.Substring(137, 8), "ddMMyyyy", System.Globalization.CultureInfo.InvariantCulture);
            cnabRetF.ValDesconto = (segmentoU.Substring(32, 15).toDecimal() / 100);
            cnabRetF.ValAbatimento = (segmentoU.Substring(47, 15).toDecimal() / 100);
            cnabRetF.ValIOF = (segmentoU.Substring(62, 15).toDecimal() / 100);
            cnabRetF.ValJurosAtraso = (segmentoU.Substring(17, 15).toDecimal() / 100);
            cnabRetF.ValTotalRecebido = (segmentoU.Substring(77, 15).toDecimal() / 100);
            cnabRetF.DebitoCredito = 2;

            // Only code "06" maps to Liquidacao; every other code becomes Outros, and the field
            // then holds the enum name as text, not the bank's code.
            if (cnabRetF.CodOcorrencia == "06") cnabRetF.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString();
            else cnabRetF.CodOcorrencia = CnabRetorno.TipoOcorrenciaRetorno.Outros.ToString();

            return cnabRetF;
        }
    }
}
