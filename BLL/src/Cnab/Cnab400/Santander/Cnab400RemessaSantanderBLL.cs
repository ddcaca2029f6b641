/*
 * Writes a Santander CNAB 400 remittance file made of one header line, one detail line per
 * movement and one trailer line. processarArquivoSantander sets the order of calls: it writes the
 * header, then for each movement sets InfMulta and UnidValorMoeda on the caller's object and
 * formats it, then writes the trailer. Each record starts as 400 spaces, and its fields are placed
 * with Tool.inserirString over column ranges that follow one another with no gaps. The detail
 * record adds a mod-11 check digit computed from NossoNumero, and the method returns the
 * time-stamped base name.
 */
using Entity.Cnab.Cnab400;
using System;
using System.IO;
using System.Text;
using Util;
using Util.Extensions;

namespace BLL.Cnab.Cnab400.Santander
{
    /// <summary>
    /// Same file structure as the Sicoob writer, but with Santander's column layout and check
    /// digit.
    /// </summary>
    public class Cnab400RemessaSantanderBLL
    {
        /// <summary>
        /// Shares the per-second file naming and the Create behaviour of the Sicoob writer, so a
        /// file with the same name is truncated before it is written.
        /// </summary>
        public static string processarArquivoSantander(Cnab400Layout cnab, string caminho)
        {
            var caminhoFileName = DateTime.Now.ToString("yyMMddHHmmss");
            try
            {
                // Encoding.Default depends on the runtime and the machine, so accented characters
                // in names and addresses come out in whatever encoding that resolves to.
                var linha = new StreamWriter(new FileStream(caminho + "\\" + caminhoFileName + ".REM", FileMode.Create, FileAccess.ReadWrite), Encoding.Default);
                // Sequence numbers, record counts and totals are all taken as the caller set them;
                // nothing here numbers or counts the lines it writes.
                var lin = santanderHeader(cnab.Header);
                linha.WriteLine(lin);

                // An empty Movimentos still produces a valid file with only the header and the
                // trailer.
                foreach (Cnab400Movimento m in cnab.Movimentos)
                {
                    // The fine flag is derived from the percentage before formatting, so a zero
                    // percentage is always written as "without fine".
                    m.InfMulta = m.PercentMulta.isNotZero()
                        ? Cnab400Movimento.INFO_MULTA_SANTANDER.ComMulta.toStringDescription()
                        : Cnab400Movimento.INFO_MULTA_SANTANDER.SemMulta.toStringDescription();
                    // Every movement gets "00" here, where the Sicoob writer uses "9". TipoAceite
                    // is not forced, so column 150 carries whatever value the caller gave.
                    m.UnidValorMoeda = "00";
                    lin = santanderMovimento(m);
                    linha.WriteLine(lin);
                }

                lin = santanderTrailler(cnab.Trailler);
                linha.WriteLine(lin);
                // If any formatter throws, this Close is skipped and the partly written file stays
                // open.
                linha.Close();
                return caminhoFileName;
            }
            catch
            {
                // The bare throw rethrows the exception with its original stack, so this catch has
                // no effect on behaviour.
                throw;
            }
        }

        #region 400 - Santander

        private static string santanderHeader(Cnab400Header c)
        {
            // The ranges below cover columns 1..400 in order, so widening one field means shifting
            // every field after it.
            var linha = new string(' ', 400);
            linha = Tool.inserirString(linha, 1, 1, c.CodRegistro);
            linha = Tool.inserirString(linha, 2, 2, c.CodRemessa);
            linha = Tool.inserirString(linha, 3, 9, c.LitTransmissao);
            linha = Tool.inserirString(linha, 10, 11, c.CodServico);
            linha = Tool.inserirString(linha, 12, 26, c.LitServico);
            linha = Tool.inserirString(linha, 27, 46, c.CodTransmissao);
            linha = Tool.inserirString(linha, 47, 76, c.NomeCedente);
            linha = Tool.inserirString(linha, 77, 79, c.CodBanco);
            linha = Tool.inserirString(linha, 80, 94, c.NomeBanco);
            linha = Tool.inserirString(linha, 95, 100, c.DataGravacao, "ddMMyy", false);
            // Columns 101..116 get a numeric zero rather than blanks.
            linha = Tool.inserirString(linha, 101, 116, 0);
            linha = Tool.inserirString(linha, 117, 163, c.Mensagem1);
            linha = Tool.inserirString(linha, 164, 210, c.Mensagem2);
            linha = Tool.inserirString(linha, 211, 257, c.Mensagem3);
            linha = Tool.inserirString(linha, 258, 304, c.Mensagem4);
            linha = Tool.inserirString(linha, 305, 351, c.Mensagem5);
            // Columns 352..391 stay blank in two separate ranges.
            linha = Tool.inserirString(linha, 352, 385, string.Empty);
            linha = Tool.inserirString(linha, 386, 391, string.Empty);
            // NumRemessa gets 3 columns here, against 7 in the Sicoob header.
            linha = Tool.inserirString(linha, 392, 394, c.NumRemessa);
            linha = Tool.inserirString(linha, 395, 400, c.NumSeqRegistro);
            return linha;
        }

        private static string santanderMovimento(Cnab400Movimento c)
        {
            var linha = new string(' ', 400);
            linha = Tool.inserirString(linha, 1, 1, c.CodRegistro);
            linha = Tool.inserirString(linha, 2, 3, c.TipoInscCedente);
            // PadLeft fills a short document with leading zeros up to 14 but never shortens a
            // longer one. A null CnpjCpfCedente throws here.
            linha = Tool.inserirString(linha, 4, 17, c.CnpjCpfCedente.PadLeft(14, '0'));
            linha = Tool.inserirString(linha, 18, 37, c.CodTransmissao);
            linha = Tool.inserirString(linha, 38, 62, c.NumControleParticipante);
            // Only 7 columns are reserved for NossoNumero, and the check digit below is computed
            // over the full number, not over what fits.
            linha = Tool.inserirString(linha, 63, 69, c.NossoNumero);
            // The check digit always goes in the single column right after the seven NossoNumero
            // columns.
            linha = Tool.inserirString(linha, 70, 70, mod11SantanderNossoNumero(c.NossoNumero));
            linha = Tool.inserirString(linha, 71, 76, c.DataSegundoDesconto, "ddMMyy", false);
            linha = Tool.inserirString(linha, 77, 77, string.Empty);
            linha = Tool.inserirString(linha, 78, 78, c.InfMulta);
            // PercentMulta is passed with 2 decimal places, where the Sicoob record passes 4 for
            // the same field.
            linha = Tool.inserirString(linha, 79, 82, c.PercentMulta, 2, false);
            linha = Tool.inserirString(linha, 83, 84, c.UnidValorMoeda);
            // Foreign-currency amount and IOF use 5 implied decimals, unlike the 2 used for the
            // other amounts.
            linha = Tool.inserirString(linha, 85, 97, c.ValOutraMoeda, 5, false);
            linha = Tool.inserirString(linha, 98, 101, string.Empty);
            linha = Tool.inserirString(linha, 102, 107, c.DataCobrancaMulta, "ddMMyy", false);
            linha = Tool.inserirString(linha, 108, 108, c.CodCarteiraRemessa);
            linha = Tool.inserirString(linha, 109, 110, c.CodOcorrencia);
            linha = Tool.inserirString(linha, 111, 120, c.SeuNumero);
            linha = Tool.inserirString(linha, 121, 126, c.DataVencimentoTitulo, "ddMMyy", false);
            // Amounts in currency use 2 implied decimals, the same as ValMoraDia, ValDesconto and
            // ValAbatimento below.
            linha = Tool.inserirString(linha, 127, 139, c.ValTituloMoedaCorrente, 2, false);
            linha = Tool.inserirString(linha, 140, 142, c.NumBanco);
            linha = Tool.inserirString(linha, 143, 147, c.CodAgenciaBeneficiario);
            linha = Tool.inserirString(linha, 148, 149, c.EspecieDocumento);
            linha = Tool.inserirString(linha, 150, 150, c.TipoAceite);
            linha = Tool.inserirString(linha, 151, 156, c.DataEmissaoTitulo, "ddMMyy", false);
            linha = Tool.inserirString(linha, 157, 158, c.PrimeiraInstrucaoCobranca);
            linha = Tool.inserirString(linha, 159, 160, c.SegundaInstrucaoCobranca);
            linha = Tool.inserirString(linha, 161, 173, c.ValMoraDia, 2, false);
            linha = Tool.inserirString(linha, 174, 179, c.DataLimiteDesconto, "ddMMyy", false);
            linha = Tool.inserirString(linha, 180, 192, c.ValDesconto, 2, false);
            // ValIOF starts at column 193, where the Sicoob layout puts the currency unit before a
            // 12-column IOF field.
            linha = Tool.inserirString(linha, 193, 205, c.ValIOF, 5, false);
            linha = Tool.inserirString(linha, 206, 218, c.ValAbatimento, 2, false);
            linha = Tool.inserirString(linha, 219, 220, c.TipoInscSacado);
            // Like the payer's own document above, CpfSacado is zero-padded and throws if null.
            linha = Tool.inserirString(linha, 221, 234, c.CpfSacado.PadLeft(14, '0'));
            linha = Tool.inserirString(linha, 235, 274, c.NomeSacado);
            linha = Tool.inserirString(linha, 275, 314, c.EndSacado);
            linha = Tool.inserirString(linha, 315, 326, c.BairroSacado);
            linha = Tool.inserirString(linha, 327, 331, c.CepSacado);
            linha = Tool.inserirString(linha, 332, 334, c.ComplCepSacado);
            linha = Tool.inserirString(linha, 335, 349, c.MunicipioSacado);
            linha = Tool.inserirString(linha, 350, 351, c.UfSacado);
            linha = Tool.inserirString(linha, 352, 381, c.NomeSacador);
            linha = Tool.inserirString(linha, 382, 382, string.Empty);
            // Column 383 is "I" only when DigitoCedente is non-empty; a null DigitoCedente also
            // counts as non-empty here.
            linha = Tool.inserirString(linha, 383, 383, c.DigitoCedente != string.Empty ? "I" : string.Empty);
            linha = Tool.inserirString(linha, 384, 385, c.DigitoCedente);
            linha = Tool.inserirString(linha, 386, 391, string.Empty);
            linha = Tool.inserirString(linha, 392, 393, c.DiasProtesto);
            linha = Tool.inserirString(linha, 394, 394, string.Empty);
            linha = Tool.inserirString(linha, 395, 400, c.NumSeqRegistro);
            return linha;
        }

        private static string santanderTrailler(Cnab400Trailler c)
        {
            var linha = new string(' ', 400);
            linha = Tool.inserirString(linha, 1, 1, c.CodRegistro);
            // QuantRegistros and ValTotal come straight from the trailer object, so the caller
            // must keep them in step with the movements written.
            linha = Tool.inserirString(linha, 2, 7, c.QuantRegistros);
            linha = Tool.inserirString(linha, 8, 20, c.ValTotal, 2, false);
            // Unlike the Sicoob trailer, the unused middle columns are filled with zeros rather
            // than spaces.
            linha = Tool.inserirString(linha, 21, 394, 0);
            linha = Tool.inserirString(linha, 395, 400, c.NumSeqRegistro);
            return linha;
        }

        /// <summary>
        /// Weights 2..10 repeat, starting from the rightmost digit. Example: 123 gives 3*2 + 2*3 +
        /// 1*4 = 16, 16 % 11 = 5, and 11 - 5 = 6.
        /// </summary>
        private static string mod11SantanderNossoNumero(long nossoNumero)
        {
            var resultado = 0;
            var soma = 0;
            // The weight starts at 2 for the rightmost digit.
            var multiplicador = 2;

            // A negative number keeps its minus sign, and Convert.ToInt32 throws when it reaches
            // that character. Zero gives "0", a sum of 0, then 11 - 0 = 11, so the result is "0".
            var parseNossoNumero = nossoNumero.ToString();
            for (int i = parseNossoNumero.Length; i >= 1; i--)
            {
                int parse = Convert.ToInt32(parseNossoNumero.Substring(i - 1, 1));
                soma += parse * multiplicador;
                multiplicador++;
                // After weight 10 the next digit starts again at 2. For a ten-digit number, the
                // leftmost digit gets weight 2.
                if (multiplicador > 10) multiplicador = 2;
            }

            // soma % 11 is between 0 and 10, so resultado is between 1 and 11 before the final
            // mapping.
            resultado = 11 - (soma % 11);

            // Remainders 0 and 1 give 11 and 10, and both are written as "0".
            return resultado > 9 ? 0.ToString() : resultado.ToString();
        }

        #endregion

    }
}
