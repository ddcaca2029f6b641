/*
 * Builds a Sicoob CNAB 400 remittance file with one 400-character header line, one detail line per
 * movement and then a trailer line, written in that order to a new .REM file. Each line starts as
 * 400 spaces, and Tool.inserirString fills columns whose 1-based inclusive ranges cover the line
 * from 1 to 400. The detail formatter also computes the check digit next to the nosso número and
 * takes the interest rate from the logged-in branch, not from the movement.
 */
using Entity.Cnab.Cnab400;
using System;
using System.IO;
using System.Text;
using Util;
using Util.Extensions;

namespace BLL.Cnab.Cnab400.Sicoob
{
    public class Cnab400RemessaSicoobBLL
    {
        public static string processarArquivoSicoob(Cnab400Layout cnab, string caminho)
        {
            // The name is twelve digits of local year, month, day, hour, minute and second, and it
            // is returned without the .REM extension. Two runs into the same folder within one
            // second get the same name, and the later run replaces the earlier file.
            var caminhoFileName = DateTime.Now.ToString("yyMMddHHmmss");
            try
            {
                // Create truncates any existing file with this name, so none of its old
                // content stays after the new lines.
                var linha = new StreamWriter(new FileStream(caminho + "\\" + caminhoFileName + ".REM", FileMode.Create, FileAccess.ReadWrite), Encoding.Default);
                var lin = sicoobHeader(cnab.Header);
                linha.WriteLine(lin);

                foreach (Cnab400Movimento m in cnab.Movimentos)
                {
                    // These two values are set on every movement before it is formatted,
                    // overwriting whatever the caller set, and the change remains on the caller's
                    // objects after the call.
                    m.TipoAceite = "0";
                    m.UnidValorMoeda = "9";
                    lin = sicoobMovimento(m);
                    linha.WriteLine(lin);
                }

                lin = sicoobTrailler(cnab.Trailler);
                linha.WriteLine(lin);
                // Closing flushes the buffered lines, so the file is complete only after this
                // call.
                linha.Close();
                return caminhoFileName;
            }
            catch
            {
                throw;
            }
        }

        #region 400 - Sicoob

        /// <summary>
        /// Header fields come straight from the Cnab400Header, the recording date is written as
        /// ddMMyy, and the ranges given string.Empty carry no header data.
        /// </summary>
        private static string sicoobHeader(Cnab400Header c)
        {
            var linha = new string(' ', 400);
            linha = Tool.inserirString(linha, 1, 1, c.CodRegistro);
            linha = Tool.inserirString(linha, 2, 2, c.CodRemessa);
            linha = Tool.inserirString(linha, 3, 9, c.LitTransmissao);
            linha = Tool.inserirString(linha, 10, 11, c.CodServico);
            linha = Tool.inserirString(linha, 12, 19, c.LitServico);
            linha = Tool.inserirString(linha, 20, 26, string.Empty);
            linha = Tool.inserirString(linha, 27, 30, c.CodAgenciaCedente);
            linha = Tool.inserirString(linha, 31, 31, c.DigitoAgenciaCedente);
            linha = Tool.inserirString(linha, 32, 39, c.CodCedente);
            linha = Tool.inserirString(linha, 40, 40, c.DigitoCedente);
            linha = Tool.inserirString(linha, 41, 46, string.Empty);
            linha = Tool.inserirString(linha, 47, 76, c.NomeCedente);
            linha = Tool.inserirString(linha, 77, 79, c.CodBanco);
            linha = Tool.inserirString(linha, 80, 94, c.NomeBanco);
            linha = Tool.inserirString(linha, 95, 100, c.DataGravacao.ToString("ddMMyy"));
            linha = Tool.inserirString(linha, 101, 107, c.NumRemessa);
            linha = Tool.inserirString(linha, 108, 394, string.Empty);
            linha = Tool.inserirString(linha, 395, 400, c.NumSeqRegistro);
            return linha;
        }

        private static string sicoobMovimento(Cnab400Movimento c)
        {
            var linha = new string(' ', 400);
            linha = Tool.inserirString(linha, 1, 1, c.CodRegistro);
            linha = Tool.inserirString(linha, 2, 3, c.TipoInscCedente);
            // Both document numbers are left-padded with zeros to 14 digits, so an 11-digit CPF
            // fills the same field width as a CNPJ.
            linha = Tool.inserirString(linha, 4, 17, c.CnpjCpfCedente.PadLeft(14, '0'));
            linha = Tool.inserirString(linha, 18, 21, c.CodAgenciaBeneficiario);
            linha = Tool.inserirString(linha, 22, 22, c.DigitoAgenciaBeneficiario);
            linha = Tool.inserirString(linha, 23, 30, c.ContaCorrenteBeneficiario);
            linha = Tool.inserirString(linha, 31, 31, c.DigitoContaCorrenteBeneficiario);
            linha = Tool.inserirString(linha, 32, 37, 0);
            linha = Tool.inserirString(linha, 38, 62, string.Empty);
            linha = Tool.inserirString(linha, 63, 73, c.NossoNumero);
            // Column 74 holds the check digit from mod11SicoobNossoNumero, built from the agency,
            // the cedente code and its digit, and the nosso número written before it. Changing any
            // of these inputs changes the digit.
            linha = Tool.inserirString(linha, 74, 74, mod11SicoobNossoNumero(c.CodAgenciaBeneficiario, c.CodCedente, c.DigitoCedente, c.NossoNumero));
            linha = Tool.inserirString(linha, 75, 76, "01");
            linha = Tool.inserirString(linha, 77, 78, "00");
            linha = Tool.inserirString(linha, 79, 81, string.Empty);
            linha = Tool.inserirString(linha, 82, 82, string.Empty);
            linha = Tool.inserirString(linha, 83, 85, string.Empty);
            linha = Tool.inserirString(linha, 86, 88, 0);
            linha = Tool.inserirString(linha, 89, 89, 0);
            linha = Tool.inserirString(linha, 90, 94, 0);
            linha = Tool.inserirString(linha, 95, 95, 0);
            linha = Tool.inserirString(linha, 96, 101, 0);
            linha = Tool.inserirString(linha, 102, 105, string.Empty);
            linha = Tool.inserirString(linha, 106, 106, 2);
            linha = Tool.inserirString(linha, 107, 108, c.CodCarteiraRemessa);
            linha = Tool.inserirString(linha, 109, 110, c.CodOcorrencia);
            linha = Tool.inserirString(linha, 111, 120, c.SeuNumero);
            // Date overloads take a format string, and numeric overloads take a count of decimal
            // places: 2 for money amounts and 4 for the interest and fine rates.
            linha = Tool.inserirString(linha, 121, 126, c.DataVencimentoTitulo, "ddMMyy", false);
            linha = Tool.inserirString(linha, 127, 139, c.ValTituloMoedaCorrente, 2, false);
            linha = Tool.inserirString(linha, 140, 142, c.NumBanco);
            linha = Tool.inserirString(linha, 143, 146, c.CodAgenciaBeneficiario);
            linha = Tool.inserirString(linha, 147, 147, c.DigitoAgenciaBeneficiario);
            linha = Tool.inserirString(linha, 148, 149, c.EspecieDocumento);
            linha = Tool.inserirString(linha, 150, 150, c.TipoAceite);
            linha = Tool.inserirString(linha, 151, 156, c.DataEmissaoTitulo, "ddMMyy", false);
            linha = Tool.inserirString(linha, 157, 158, c.PrimeiraInstrucaoCobranca);
            linha = Tool.inserirString(linha, 159, 160, c.SegundaInstrucaoCobranca);
            // The interest rate comes from the logged-in branch through Entity.Login.get, not from
            // the movement, so every detail line in one file carries the same rate.
            linha = Tool.inserirString(linha, 161, 166, Entity.Login.get.Filial.Juros, 4, false);
            linha = Tool.inserirString(linha, 167, 172, c.PercentMulta, 4, false);
            linha = Tool.inserirString(linha, 173, 173, "2");
            linha = Tool.inserirString(linha, 174, 179, c.DataLimiteDesconto, "ddMMyy", false);
            linha = Tool.inserirString(linha, 180, 192, c.ValDesconto, 2, false);
            linha = Tool.inserirString(linha, 193, 193, c.UnidValorMoeda);
            linha = Tool.inserirString(linha, 194, 205, c.ValIOF, 2, false);
            linha = Tool.inserirString(linha, 206, 218, c.ValAbatimento, 2, false);
            linha = Tool.inserirString(linha, 219, 220, c.TipoInscSacado);
            linha = Tool.inserirString(linha, 221, 234, c.CpfSacado.PadLeft(14, '0'));
            linha = Tool.inserirString(linha, 235, 274, c.NomeSacado);
            linha = Tool.inserirString(linha, 275, 311, c.EndSacado);
            linha = Tool.inserirString(linha, 312, 326, c.BairroSacado);
            linha = Tool.inserirString(linha, 327, 331, c.CepSacado);
            linha = Tool.inserirString(linha, 332, 334, c.ComplCepSacado);
            linha = Tool.inserirString(linha, 335, 349, c.MunicipioSacado);
            linha = Tool.inserirString(linha, 350, 351, c.UfSacado);
            linha = Tool.inserirString(linha, 352, 391, string.Empty);
            linha = Tool.inserirString(linha, 392, 393, c.DiasProtesto);
            linha = Tool.inserirString(linha, 394, 394, string.Empty);
            linha = Tool.inserirString(linha, 395, 400, c.NumSeqRegistro);
            return linha;
        }

        /// <summary>
        /// The trailer carries only the record code and the sequence number, and every column
        /// between them is filled with string.Empty.
        /// </summary>
        private static string sicoobTrailler(Cnab400Trailler c)
        {
            var linha = new string(' ', 400);
            linha = Tool.inserirString(linha, 1, 1, c.CodRegistro);
            linha = Tool.inserirString(linha, 2, 194, string.Empty);
            linha = Tool.inserirString(linha, 195, 234, string.Empty);
            linha = Tool.inserirString(linha, 235, 274, string.Empty);
            linha = Tool.inserirString(linha, 275, 314, string.Empty);
            linha = Tool.inserirString(linha, 315, 354, string.Empty);
            linha = Tool.inserirString(linha, 355, 394, string.Empty);
            linha = Tool.inserirString(linha, 395, 400, c.NumSeqRegistro);
            return linha;
        }

        /// <summary>
        /// Returns a single check digit as text, computed over a 21-digit string whose length
        /// matches the 21 weights.
        /// </summary>
        private static string mod11SicoobNossoNumero(int codAgencia, int codCedente, string digitoCedente, long nossoNumero)
        {
            string value;
            var mod11 = new int[21] { 3, 1, 9, 7, 3, 1, 9, 7, 3, 1, 9, 7, 3, 1, 9, 7, 3, 1, 9, 7, 3 };
            var soma = 0;
            var resultado = 0;
            // Agency takes 4 digits, cedente code 9, its digit 1 and nosso número 7, each
            // left-padded with zeros and cut by right to that width. An empty digitoCedente pads
            // to "0". A non-digit character, such as the minus sign of a negative number, makes
            // Convert.ToInt32 throw inside the loop.
            value = codAgencia.ToString().PadLeft(4, '0').right(4) + codCedente.ToString().PadLeft(9, '0').right(9) + digitoCedente.PadLeft(1, '0').right(1) + nossoNumero.ToString().PadLeft(7, '0').right(7);
            // The digit at position i from the left is paired with weight mod11[i]; the loop runs
            // backwards, but the sum does not depend on that order.
            for (int i = value.Length - 1; i >= 0; i--)
            {
                var parseNossoNumero = Convert.ToInt32(value.Substring(i, 1));
                soma += parseNossoNumero * mod11[i];
            }

            // Remainders 0 and 1 give 11 and 10, which become "0". For example, a sum of 105
            // leaves 6 and gives "5", while a sum of 100 leaves 1 and gives "0".
            resultado = 11 - (soma % 11);

            return resultado > 9 ? 0.ToString() : resultado.ToString();
        }

        #endregion

    }
}
