/*
 * Builds an Itaú CNAB 400 remittance file: a header, then for each movement a detail record
 * followed at once by its fine record, then a trailer, all 400-character lines written in that
 * order. Records start as spaces, and fields are placed into 1-based inclusive column ranges with
 * Tool.inserirString. The file is named from the current time, and several movement fields are
 * overwritten with fixed values before each record is built. Sequence numbers come unchanged from
 * the entities; nothing here renumbers records to follow the two-records-per-title layout.
 */
using Entity.Cnab.Cnab400;
using System;
using System.IO;
using System.Text;
using Util;
using Util.Extensions;

namespace BLL.Cnab.Cnab400.Itau
{
    public class Cnab400RemessaItauBLL
    {
        /// <summary>
        /// Returns the base name: year, month, day and hour as two digits each, eight characters
        /// with no prefix.
        /// </summary>
        public static string processarArquivoItau(Cnab400Layout cnab, string caminho)
        {
            string numArquivo = DateTime.Now.ToString("yyMMddHH");

            try
            {
                // Create truncates an existing file, so a rerun within the same hour replaces it
                // entirely.
                StreamWriter linhaCnab400 = new StreamWriter(new FileStream(caminho + "\\" + numArquivo + ".REM", FileMode.Create, FileAccess.ReadWrite), Encoding.Default);

                string linha = itauHeader(cnab.Header);
                linhaCnab400.WriteLine(linha);

                foreach (var movimento in cnab.Movimentos)
                {
                    // These fixed values overwrite whatever the caller set, for every movement.
                    // CodMulta lands at column 2 of the fine record, and Cnab400Multa must not be
                    // null or the next line throws NullReferenceException.
                    movimento.UnidValorMoeda = "00";
                    movimento.InfMulta = "2";
                    movimento.Cnab400Multa.CodMulta = "2";

                    linha = itauMovimento(movimento);
                    linhaCnab400.WriteLine(linha);

                    // The fine record is written straight after its own detail line, so titles
                    // appear as consecutive pairs of lines.
                    linha = itauMulta(movimento.Cnab400Multa);
                    linhaCnab400.WriteLine(linha);
                }

                linha = itauTrailler(cnab.Trailler);
                linhaCnab400.WriteLine(linha);

                linhaCnab400.Close();

                return numArquivo;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Lays out the header: agency in 27-30, zeros in 31-32, account in 33-37 and its digit in
        /// 38. Unlike the Bradesco header, the company name is not uppercased. Columns 101-394 are
        /// blank.
        /// </summary>
        private static string itauHeader(Cnab400Header c)
        {
            string headerArquivo = new string(' ', 400);

			headerArquivo = Tool.inserirString(headerArquivo, 1, 1, c.CodRegistro);
            headerArquivo = Tool.inserirString(headerArquivo, 2, 2, c.CodRemessa);
            headerArquivo = Tool.inserirString(headerArquivo, 3, 9, c.LitTransmissao);
            headerArquivo = Tool.inserirString(headerArquivo, 10, 11, c.CodServico);
            headerArquivo = Tool.inserirString(headerArquivo, 12, 26, c.LitServico);
            headerArquivo = Tool.inserirString(headerArquivo, 27, 30, c.CodAgenciaCedente);
            headerArquivo = Tool.inserirString(headerArquivo, 31, 32, 0);
            headerArquivo = Tool.inserirString(headerArquivo, 33, 37, c.ContaCorrenteCedente);
            headerArquivo = Tool.inserirString(headerArquivo, 38, 38, c.DigitoContaCorrenteCedente);
            headerArquivo = Tool.inserirString(headerArquivo, 39, 46, string.Empty);
            headerArquivo = Tool.inserirString(headerArquivo, 47, 76, c.NomeCedente);
            headerArquivo = Tool.inserirString(headerArquivo, 77, 79, c.CodBanco);
            headerArquivo = Tool.inserirString(headerArquivo, 80, 94, c.NomeBanco);
            headerArquivo = Tool.inserirString(headerArquivo, 95, 100, c.DataGravacao, "ddMMyy", false);
            headerArquivo = Tool.inserirString(headerArquivo, 101, 394, string.Empty);
            headerArquivo = Tool.inserirString(headerArquivo, 395, 400, c.NumSeqRegistro);

            return headerArquivo;
        }

        /// <summary>
        /// Lays out one detail record. NossoNumero fills only the eight columns 63-70, and no check
        /// digit is computed for it here.
        /// </summary>
        private static string itauMovimento(Cnab400Movimento c)
        {
            string movArquivo = new string(' ', 400);

            movArquivo = Tool.inserirString(movArquivo, 1, 1, c.CodRegistro);
            movArquivo = Tool.inserirString(movArquivo, 2, 3, c.TipoInscCedente);
            // The company document is left-padded with zeros to fill exactly the 14 columns 4-17.
            movArquivo = Tool.inserirString(movArquivo, 4, 17, c.CnpjCpfCedente.PadLeft(14, '0'));
            movArquivo = Tool.inserirString(movArquivo, 18, 21, c.CodAgenciaBeneficiario);
            movArquivo = Tool.inserirString(movArquivo, 22, 23, 0);
            movArquivo = Tool.inserirString(movArquivo, 24, 28, c.ContaCorrenteBeneficiario);
            movArquivo = Tool.inserirString(movArquivo, 29, 29, c.DigitoContaCorrenteBeneficiario);
            movArquivo = Tool.inserirString(movArquivo, 30, 33, string.Empty);
            movArquivo = Tool.inserirString(movArquivo, 34, 37, 0);
            movArquivo = Tool.inserirString(movArquivo, 38, 62, c.NumControleParticipante);
            movArquivo = Tool.inserirString(movArquivo, 63, 70, c.NossoNumero);
            // ValOutraMoeda is passed with 5 where every other amount uses 2.
            movArquivo = Tool.inserirString(movArquivo, 71, 83, c.ValOutraMoeda, 5, false);
            movArquivo = Tool.inserirString(movArquivo, 84, 86, c.CodCarteira);
            movArquivo = Tool.inserirString(movArquivo, 87, 107, string.Empty);
            movArquivo = Tool.inserirString(movArquivo, 108, 108, c.CodCarteiraRemessa);
            movArquivo = Tool.inserirString(movArquivo, 109, 110, c.CodOcorrencia);
            movArquivo = Tool.inserirString(movArquivo, 111, 120, c.SeuNumero);
            movArquivo = Tool.inserirString(movArquivo, 121, 126, c.DataVencimentoTitulo, "ddMMyy", false);
            movArquivo = Tool.inserirString(movArquivo, 127, 139, c.ValTituloMoedaCorrente, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 140, 142, c.NumBanco);
            movArquivo = Tool.inserirString(movArquivo, 143, 147, 0);
			movArquivo = Tool.inserirString(movArquivo, 148, 149, c.EspecieDocumento);
            movArquivo = Tool.inserirString(movArquivo, 150, 150, c.TipoAceite);
            movArquivo = Tool.inserirString(movArquivo, 151, 156, c.DataEmissaoTitulo, "ddMMyy", false);
            movArquivo = Tool.inserirString(movArquivo, 157, 158, c.PrimeiraInstrucaoCobranca);
            movArquivo = Tool.inserirString(movArquivo, 159, 160, c.SegundaInstrucaoCobranca);
            movArquivo = Tool.inserirString(movArquivo, 161, 173, c.ValMoraDia, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 174, 179, c.DataLimiteDesconto, "ddMMyy", false);
            movArquivo = Tool.inserirString(movArquivo, 180, 192, c.ValDesconto, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 193, 205, c.ValIOF, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 206, 218, c.ValAbatimento, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 219, 220, c.TipoInscSacado);
            movArquivo = Tool.inserirString(movArquivo, 221, 234, c.CpfSacado.PadLeft(14, '0'));
            movArquivo = Tool.inserirString(movArquivo, 235, 274, c.NomeSacado);
            movArquivo = Tool.inserirString(movArquivo, 275, 314, c.EndSacado);
            movArquivo = Tool.inserirString(movArquivo, 315, 326, c.BairroSacado);
            // CEP and its complement are joined into the eight columns 327-334, e.g. "12345" +
            // "678" gives "12345678".
            movArquivo = Tool.inserirString(movArquivo, 327, 334, c.CepSacado + c.ComplCepSacado);
            movArquivo = Tool.inserirString(movArquivo, 335, 349, c.MunicipioSacado);
            movArquivo = Tool.inserirString(movArquivo, 350, 351, c.UfSacado);
            movArquivo = Tool.inserirString(movArquivo, 352, 381, c.NomeSacador);
            movArquivo = Tool.inserirString(movArquivo, 382, 385, string.Empty);
            // DataCobrancaMulta takes six ddMMyy digits in 386-391, and DiasProtesto follows in
            // 392-393.
            movArquivo = Tool.inserirString(movArquivo, 386, 391, c.DataCobrancaMulta, "ddMMyy", false);
            movArquivo = Tool.inserirString(movArquivo, 392, 393, c.DiasProtesto);
            movArquivo = Tool.inserirString(movArquivo, 394, 394, string.Empty);
            movArquivo = Tool.inserirString(movArquivo, 395, 400, c.NumSeqRegistro);

            return movArquivo;
        }

        /// <summary>
        /// Lays out the fine record. DataMulta uses a four-digit year (ddMMyyyy) to fill the eight
        /// columns 3-10, unlike the six-digit dates elsewhere. The percentage goes in 11-23, and
        /// 24-394 are blank.
        /// </summary>
        private static string itauMulta(Cnab400Multa c)
        {
            string multaArquivo = new string(' ', 400);

            multaArquivo = Tool.inserirString(multaArquivo, 1, 1, c.CodRegistro);
            multaArquivo = Tool.inserirString(multaArquivo, 2, 2, c.CodMulta);
            multaArquivo = Tool.inserirString(multaArquivo, 3, 10, c.DataMulta, "ddMMyyyy", false);
            multaArquivo = Tool.inserirString(multaArquivo, 11, 23, c.PercentMulta, 2, false);
            multaArquivo = Tool.inserirString(multaArquivo, 24, 394, string.Empty);
            multaArquivo = Tool.inserirString(multaArquivo, 395, 400, c.NumSeqRegistro);

            return multaArquivo;
        }

        /// <summary>
        /// The trailer carries only its record code and sequence number.
        /// </summary>
        private static string itauTrailler(Cnab400Trailler c)
        {
            string traillerArquivo = new string(' ', 400);

            traillerArquivo = Tool.inserirString(traillerArquivo, 1, 1, c.CodRegistro);
            traillerArquivo = Tool.inserirString(traillerArquivo, 2, 394, string.Empty);
            traillerArquivo = Tool.inserirString(traillerArquivo, 395, 400, c.NumSeqRegistro);

            return traillerArquivo;
        }
    }
}
