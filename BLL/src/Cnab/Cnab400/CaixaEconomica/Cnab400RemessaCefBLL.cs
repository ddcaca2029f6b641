/*
 * Produces a Caixa CNAB 400 remittance file from a Cnab400Layout. processarArquivoCef opens a .REM
 * file named by the current timestamp in the given folder and writes the cefHeader line. It then
 * writes one cefMovimento line per movement in collection order, followed by the cefTrailler line,
 * closes the writer and returns the bare name. Each builder starts from 400 spaces and overwrites
 * fields through Tool.inserirString, so any column not written stays blank. Sequence and
 * remittance numbers come from the caller's objects, and nothing here counts records.
 */
using Entity.Cnab.Cnab400;
using System;
using System.IO;
using Util;
using Util.Extensions;

namespace BLL.Cnab.Cnab400.CaixaEconomica
{
    /// <summary>
    /// Writes a Caixa remittance file: a header, one 400-column line per bill, then a trailer.
    /// </summary>
    public class Cnab400RemessaCefBLL
    {
        /// <summary>
        /// caminho is joined to the name with a backslash, and the returned value has neither the
        /// folder nor the .REM extension, so a caller wanting the full path must rebuild it the
        /// same way.
        /// </summary>
        public static string processarArquivoCef(Cnab400Layout cnab, string caminho)
        {
            // Seconds are included in the name, so runs differ unless they fall within the same
            // second.
            string numArquivo = DateTime.Now.ToString("yyMMddHHmmss");

            try
            {
                // No encoding is passed, so StreamWriter writes UTF-8, while the Itau and Bradesco
                // writers use Encoding.Default.
                StreamWriter linhaCnab400 = new StreamWriter(new FileStream(caminho + "\\" + numArquivo + ".REM", FileMode.Create, FileAccess.ReadWrite));

                string linha = cefHeader(cnab.Header);
                linhaCnab400.WriteLine(linha);

                // An empty Movimentos collection still yields a file of just the header and
                // trailer.
                foreach (var movimento in cnab.Movimentos)
                {
                    // Every bill is stamped with unit "1" before formatting; it lands in column
                    // 394 of the bill record.
                    movimento.UnidValorMoeda = "1";

                    // cefMovimento reads UnidValorMoeda, so the assignment above must stay before
                    // this call; it also changes the caller's movement objects.
                    linha = cefMovimento(movimento);
                    linhaCnab400.WriteLine(linha);
                }

                linha = cefTrailler(cnab.Trailler);
                linhaCnab400.WriteLine(linha);

                // Close flushes the StreamWriter's buffer and releases the FileStream; the lines
                // are not guaranteed to be on disk before it runs.
                linhaCnab400.Close();

                return numArquivo;
            }
            catch
            {
                throw;
            }
        }

        private static string cefHeader(Cnab400Header c)
        {
            string headerArquivo = new string(' ', 400);

            // Record code, remittance code and the service literals fill columns 1 to 26, in the
            // same layout as the Itau and Bradesco headers.
            headerArquivo = Tool.inserirString(headerArquivo, 1, 1, c.CodRegistro);
            headerArquivo = Tool.inserirString(headerArquivo, 2, 2, c.CodRemessa);
            headerArquivo = Tool.inserirString(headerArquivo, 3, 9, c.LitTransmissao);
            headerArquivo = Tool.inserirString(headerArquivo, 10, 11, c.CodServico);
            headerArquivo = Tool.inserirString(headerArquivo, 12, 26, c.LitServico);
            headerArquivo = Tool.inserirString(headerArquivo, 27, 30, c.CodAgenciaCedente);
            headerArquivo = Tool.inserirString(headerArquivo, 31, 36, c.CodCedente);
            headerArquivo = Tool.inserirString(headerArquivo, 37, 46, string.Empty);
            // The company name is inserted as given, whereas the Bradesco header upper-cases it.
            headerArquivo = Tool.inserirString(headerArquivo, 47, 76, c.NomeCedente);
            headerArquivo = Tool.inserirString(headerArquivo, 77, 79, c.CodBanco);
            headerArquivo = Tool.inserirString(headerArquivo, 80, 94, c.NomeBanco);
            // The date is formatted here before insertion, rather than through the date overload
            // the other banks use.
            headerArquivo = Tool.inserirString(headerArquivo, 95, 100, c.DataGravacao.ToString("ddMMyy"));
            headerArquivo = Tool.inserirString(headerArquivo, 101, 389, string.Empty);
			// The remittance number sits near the end, at columns 390 to 394, while Bradesco
			// writes it at 111 to 117.
			headerArquivo = Tool.inserirString(headerArquivo, 390, 394, c.NumRemessa);
			headerArquivo = Tool.inserirString(headerArquivo, 395, 400, c.NumSeqRegistro);

            return headerArquivo;
        }

        /// <summary>
        /// Besides the fixed values noted below, columns 29 to 31, 143 to 147 and 390 to 391 are
        /// always written as zero, so no movement property reaches them.
        /// </summary>
        private static string cefMovimento(Cnab400Movimento c)
        {
            string movArquivo = new string(' ', 400);

            movArquivo = Tool.inserirString(movArquivo, 1, 1, c.CodRegistro);
            movArquivo = Tool.inserirString(movArquivo, 2, 3, c.TipoInscCedente);
            movArquivo = Tool.inserirString(movArquivo, 4, 17, c.CnpjCpfCedente.PadLeft(14, '0'));
            // The agency takes 4 columns here, one fewer than Bradesco's 5-column field at 25 to
            // 29.
            movArquivo = Tool.inserirString(movArquivo, 18, 21, c.CodAgenciaBeneficiario);
            // The beneficiary code fills columns 22 to 27 where Itau puts branch padding and
            // account.
            movArquivo = Tool.inserirString(movArquivo, 22, 27, c.CodCedente);
            movArquivo = Tool.inserirString(movArquivo, 28, 28, c.Emitente);
            movArquivo = Tool.inserirString(movArquivo, 29, 29, 0);
            movArquivo = Tool.inserirString(movArquivo, 30, 31, 0);
            // SeuNumero is written twice, here in a 25-column field and again at columns 111 to
            // 120.
            movArquivo = Tool.inserirString(movArquivo, 32, 56, c.SeuNumero);
            // This field is always the literal "14", whatever the movement holds.
            movArquivo = Tool.inserirString(movArquivo, 57, 58, "14");
            // No check digit is computed here, unlike the mod 11 digit the Bradesco writer adds.
            movArquivo = Tool.inserirString(movArquivo, 59, 73, c.NossoNumero);
            movArquivo = Tool.inserirString(movArquivo, 74, 75, string.Empty);
            movArquivo = Tool.inserirString(movArquivo, 76, 76, string.Empty);
            movArquivo = Tool.inserirString(movArquivo, 77, 77, string.Empty);
            movArquivo = Tool.inserirString(movArquivo, 78, 83, c.DataCobrancaMulta, "ddMMyy", false);
            // The discount type is always the no-discount value, whatever ValDesconto carries at
            // columns 180 to 192.
            movArquivo = Tool.inserirString(movArquivo, 84, 84, TipoDescontoCef.SemDesconto.toInt());
            movArquivo = Tool.inserirString(movArquivo, 85, 106, string.Empty);
			// The wallet code goes to columns 107 to 108, the same two columns the Caixa return
			// parser reads it from at offset 106.
			movArquivo = Tool.inserirString(movArquivo, 107, 108, c.CodCarteiraRemessa);
			movArquivo = Tool.inserirString(movArquivo, 109, 110, c.CodOcorrencia);
            movArquivo = Tool.inserirString(movArquivo, 111, 120, c.SeuNumero);
            movArquivo = Tool.inserirString(movArquivo, 121, 126, c.DataVencimentoTitulo, "ddMMyy", false);
            movArquivo = Tool.inserirString(movArquivo, 127, 139, c.ValTituloMoedaCorrente, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 140, 142, c.NumBanco);
            movArquivo = Tool.inserirString(movArquivo, 143, 147, 0);
			movArquivo = Tool.inserirString(movArquivo, 148, 149, c.EspecieDocumento);
            // The acceptance flag comes from TipoAceite, where the Bradesco record writes a fixed
            // "N".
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
            // The payer's name and address go in as given, without the ToUpper the Bradesco record
            // applies.
            movArquivo = Tool.inserirString(movArquivo, 235, 274, c.NomeSacado);
            movArquivo = Tool.inserirString(movArquivo, 275, 314, c.EndSacado);
            movArquivo = Tool.inserirString(movArquivo, 315, 326, c.BairroSacado);
            // The prefix at 327 to 331 and the complement at 332 to 334 together fill eight
            // columns.
            movArquivo = Tool.inserirString(movArquivo, 327, 331, c.CepSacado);
            movArquivo = Tool.inserirString(movArquivo, 332, 334, c.ComplCepSacado);
            movArquivo = Tool.inserirString(movArquivo, 335, 349, c.MunicipioSacado);
            movArquivo = Tool.inserirString(movArquivo, 350, 351, c.UfSacado);
            // The fine date appears both here and at columns 78 to 83.
            movArquivo = Tool.inserirString(movArquivo, 352, 357, c.DataCobrancaMulta, "ddMMyy", false);
            // The fine amount has 10 columns, 358 to 367, narrower than the 13-column amount
            // fields.
            movArquivo = Tool.inserirString(movArquivo, 358, 367, c.ValorMulta, 2, false);
            // The drawer name has only 22 columns here, 368 to 389, against 30 in the Itau record.
            movArquivo = Tool.inserirString(movArquivo, 368, 389, c.NomeSacador);
            movArquivo = Tool.inserirString(movArquivo, 390, 391, 0);
            // Columns 392 to 393 are always 90 rather than taken from DiasProtesto.
            movArquivo = Tool.inserirString(movArquivo, 392, 393, 90);
            movArquivo = Tool.inserirString(movArquivo, 394, 394, c.UnidValorMoeda);
            movArquivo = Tool.inserirString(movArquivo, 395, 400, c.NumSeqRegistro);

            return movArquivo;
        }

        /// <summary>
        /// The trailer carries no totals, only the record code and the caller's sequence number.
        /// </summary>
        private static string cefTrailler(Cnab400Trailler c)
        {
            string traillerArquivo = new string(' ', 400);

            traillerArquivo = Tool.inserirString(traillerArquivo, 1, 1, c.CodRegistro);
            traillerArquivo = Tool.inserirString(traillerArquivo, 2, 394, string.Empty);
            traillerArquivo = Tool.inserirString(traillerArquivo, 395, 400, c.NumSeqRegistro);

            return traillerArquivo;
        }
    }
}
