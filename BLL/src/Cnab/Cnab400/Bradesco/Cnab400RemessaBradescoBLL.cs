/*
 * Builds a Bradesco CNAB 400 remittance file from a Cnab400Layout: one header record, one detail
 * record per movement, then one trailer, each a fixed 400-character line written in that order.
 * Every record starts as 400 spaces, and fields are stamped into 1-based inclusive column ranges
 * through Tool.inserirString, so each pair of column numbers must match the width of the field
 * placed there. The nosso número check digit is not taken from the entity; it is computed here by
 * a weighted modulo 11 over the carteira and the number. Sequence numbers are not computed; each
 * record carries the NumSeqRegistro already on its entity.
 */
using Entity.Cnab.Cnab400;
using System;
using System.IO;
using System.Text;
using Util;
using Util.Extensions;
using System.Web;

namespace BLL.Cnab.Cnab400.Bradesco
{
    public class Cnab400RemessaBradescoBLL
    {
        /// <summary>
        /// Writes the file into caminho and returns its base name without the extension: "CB" plus
        /// day, month and hour of the current time, e.g. day 05, month 03, hour 14 gives
        /// "CB050314". FileMode.Create truncates an existing file, so a second run in the same hour
        /// replaces the earlier one.
        /// </summary>
        public static string processarArquivoBradesco(Cnab400Layout cnab, string caminho)
        {
            string numArquivo = "CB" + DateTime.Now.ToString("ddMMHH");
            try
            {
                // Encoding.Default ties the bytes written for accented names to the platform's
                // default encoding, and each WriteLine ends a record with the writer's newline.
                StreamWriter linhaCnab400 = new StreamWriter(new FileStream(caminho + "\\" + numArquivo + ".REM", FileMode.Create, FileAccess.ReadWrite), Encoding.Default);

                string linha = bradescoHeader(cnab.Header);
                linhaCnab400.WriteLine(linha);

                foreach (var movimento in cnab.Movimentos)
                {
					// InfMulta has to be set before bradescoMovimento runs, because that method
					// writes it at column 66. A nonzero PercentMulta selects the percentage
					// indicator and zero selects the no-fine indicator. This changes the caller's
					// own movement objects.
					movimento.InfMulta = movimento.PercentMulta.isNotZero() 
						?  Cnab400Movimento.INFO_MULTA_BRADESCO.PercentualMulta.toInt().ToString()
						:  Cnab400Movimento.INFO_MULTA_BRADESCO.SemMulta.toInt().ToString();
					linha = bradescoMovimento(movimento);
                    linhaCnab400.WriteLine(linha);
                }

                linha = bradescoTrailler(cnab.Trailler);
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
        /// Lays out the header record. CodTransmissao is left-padded with zeros to exactly the 20
        /// columns 27-46, the company name is uppercased, and columns 101-108 and 118-394 are left
        /// blank.
        /// </summary>
        private static string bradescoHeader(Cnab400Header c)
        {
            string headerArquivo = new string(' ', 400);

			headerArquivo = Tool.inserirString(headerArquivo, 1, 1, c.CodRegistro);
            headerArquivo = Tool.inserirString(headerArquivo, 2, 2, c.CodRemessa);
            headerArquivo = Tool.inserirString(headerArquivo, 3, 9, c.LitTransmissao);
            headerArquivo = Tool.inserirString(headerArquivo, 10, 11, c.CodServico);
            headerArquivo = Tool.inserirString(headerArquivo, 12, 26, c.LitServico);
            headerArquivo = Tool.inserirString(headerArquivo, 27, 46, c.CodTransmissao.PadLeft(20, '0'));
            headerArquivo = Tool.inserirString(headerArquivo, 47, 76, c.NomeCedente.ToUpper());
            headerArquivo = Tool.inserirString(headerArquivo, 77, 79, c.CodBanco);
            headerArquivo = Tool.inserirString(headerArquivo, 80, 94, c.NomeBanco);
            // DataGravacao goes into columns 95-100 as six digits in ddMMyy order.
            headerArquivo = Tool.inserirString(headerArquivo, 95, 100, c.DataGravacao, "ddMMyy", false);
            headerArquivo = Tool.inserirString(headerArquivo, 101, 108, string.Empty);
            headerArquivo = Tool.inserirString(headerArquivo, 109, 110, c.IdentificacaoSistema);
            headerArquivo = Tool.inserirString(headerArquivo, 111, 117, c.NumRemessa);
            headerArquivo = Tool.inserirString(headerArquivo, 118, 394, string.Empty);
			headerArquivo = Tool.inserirString(headerArquivo, 395, 400, c.NumSeqRegistro);

            return headerArquivo;
        }

        /// <summary>
        /// Lays out one detail record. Columns 2-21 and 63-65 come from literal zeros, and columns
        /// 106 and 150 carry the fixed values 2 and "N" whatever the movement holds.
        /// </summary>
        private static string bradescoMovimento(Cnab400Movimento c)
        {
            string movArquivo = new string(' ', 400);

            movArquivo = Tool.inserirString(movArquivo, 1, 1, c.CodRegistro);
            movArquivo = Tool.inserirString(movArquivo, 2, 6, 0);
            movArquivo = Tool.inserirString(movArquivo, 7, 7, 0);
            movArquivo = Tool.inserirString(movArquivo, 8, 12, 0);
            movArquivo = Tool.inserirString(movArquivo, 13, 19, 0);
            movArquivo = Tool.inserirString(movArquivo, 20, 20, 0);
            movArquivo = Tool.inserirString(movArquivo, 21, 21, 0);
            // CodCarteira is converted to an integer here, so "09" is written as 9, while the
            // check digit at column 82 is computed from the string form.
            movArquivo = Tool.inserirString(movArquivo, 22, 24, c.CodCarteira.toInt());
            movArquivo = Tool.inserirString(movArquivo, 25, 29, c.CodAgenciaBeneficiario);
            movArquivo = Tool.inserirString(movArquivo, 30, 36, c.ContaCorrenteBeneficiario);
            movArquivo = Tool.inserirString(movArquivo, 37, 37, c.DigitoContaCorrenteBeneficiario);
            movArquivo = Tool.inserirString(movArquivo, 38, 62, c.NumControleParticipante);            
            movArquivo = Tool.inserirString(movArquivo, 63, 65, 0);   
            movArquivo = Tool.inserirString(movArquivo, 66, 66, c.InfMulta);                        
            movArquivo = Tool.inserirString(movArquivo, 67, 70, c.PercentMulta, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 71, 81, c.NossoNumero);
            // Column 82 holds the check digit for the nosso número in 71-81; it is recomputed from
            // CodCarteira and NossoNumero every time the line is built.
            movArquivo = Tool.inserirString(movArquivo, 82, 82, mod11BradescoNossoNumero(c.CodCarteira, c.NossoNumero));
            movArquivo = Tool.inserirString(movArquivo, 83, 92, c.ValDesconto, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 93, 93, c.Emitente);
            movArquivo = Tool.inserirString(movArquivo, 94, 94, string.Empty);
            movArquivo = Tool.inserirString(movArquivo, 95, 104, string.Empty);
            movArquivo = Tool.inserirString(movArquivo, 105, 105, string.Empty);
            movArquivo = Tool.inserirString(movArquivo, 106, 106, 2);
            movArquivo = Tool.inserirString(movArquivo, 107, 108, string.Empty);
			movArquivo = Tool.inserirString(movArquivo, 109, 110, c.CodOcorrencia);
            movArquivo = Tool.inserirString(movArquivo, 111, 120, c.SeuNumero);
            movArquivo = Tool.inserirString(movArquivo, 121, 126, c.DataVencimentoTitulo, "ddMMyy", false);
            movArquivo = Tool.inserirString(movArquivo, 127, 139, c.ValTituloMoedaCorrente, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 140, 142, 0);
            movArquivo = Tool.inserirString(movArquivo, 143, 147, 0);
			movArquivo = Tool.inserirString(movArquivo, 148, 149, c.EspecieDocumento);
            movArquivo = Tool.inserirString(movArquivo, 150, 150, "N");
            movArquivo = Tool.inserirString(movArquivo, 151, 156, c.DataEmissaoTitulo, "ddMMyy", false);
            movArquivo = Tool.inserirString(movArquivo, 157, 158, c.PrimeiraInstrucaoCobranca);
            movArquivo = Tool.inserirString(movArquivo, 159, 160, c.SegundaInstrucaoCobranca);
            movArquivo = Tool.inserirString(movArquivo, 161, 173, c.ValMoraDia, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 174, 179, c.DataLimiteDesconto, "ddMMyy", false);
            movArquivo = Tool.inserirString(movArquivo, 180, 192, c.ValDesconto, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 193, 205, c.ValIOF, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 206, 218, c.ValAbatimento, 2, false);
            movArquivo = Tool.inserirString(movArquivo, 219, 220, c.TipoInscSacado);
            // The payer document is left-padded with zeros to the 14 columns 221-234, so an
            // 11-digit CPF gains three leading zeros.
            movArquivo = Tool.inserirString(movArquivo, 221, 234, c.CpfSacado.PadLeft(14, '0'));            
            // Payer name and address are uppercased before insertion. Columns 315-326 and 335-394
            // stay blank, and no city or state is written in this layout.
            movArquivo = Tool.inserirString(movArquivo, 235, 274, c.NomeSacado.ToUpper());
            movArquivo = Tool.inserirString(movArquivo, 275, 314, c.EndSacado.ToUpper());
            movArquivo = Tool.inserirString(movArquivo, 315, 326, string.Empty);            
            movArquivo = Tool.inserirString(movArquivo, 327, 331, c.CepSacado);
            movArquivo = Tool.inserirString(movArquivo, 332, 334, c.ComplCepSacado);
            movArquivo = Tool.inserirString(movArquivo, 335, 394, string.Empty);
			movArquivo = Tool.inserirString(movArquivo, 395, 400, c.NumSeqRegistro);

            return movArquivo;
        }

        /// <summary>
        /// The trailer carries only its record code and sequence number; every column between them
        /// is blank.
        /// </summary>
        private static string bradescoTrailler(Cnab400Trailler c)
        {
            string traillerArquivo = new string(' ', 400);

            traillerArquivo = Tool.inserirString(traillerArquivo, 1, 1, c.CodRegistro);
            traillerArquivo = Tool.inserirString(traillerArquivo, 2, 394, string.Empty);
			traillerArquivo = Tool.inserirString(traillerArquivo, 395, 400, c.NumSeqRegistro);

            return traillerArquivo;
        }

        /// <summary>
        /// Builds the digit string from the carteira padded to two digits, followed by nossoNumero
        /// zero-padded to 11 digits. This gives 13 digits when the carteira has at most two
        /// characters. The digits are then weighted 2 to 7 from the right, with the weight going
        /// back to 2 after 7.
        /// </summary>
        private static string mod11BradescoNossoNumero(string carteira, long nossoNumero)
        {
            int modulo = 0;
            int somador = 0;
            int aux = 2;
            string numNossoNumero = carteira.PadLeft(2, '0') + nossoNumero.ToString("D11");

			// Worked example: carteira "9" and nosso número 1 give "0900000000001". The rightmost
			// 1 times 2 is 2, and the 9, twelfth from the right, has weight 7 and adds 63. The sum
			// is 65, 65 % 11 = 10, and 11 − 10 = 1, so the digit is "1".
			for (int i = numNossoNumero.Length; i >= 1; i--)
			{
				// Convert.ToInt32 throws FormatException if the carteira holds any non-digit
				// character.
				int numero = Convert.ToInt32(numNossoNumero.Substring(i - 1, 1));
				somador += numero * aux;

				aux++;

				if (aux > 7)
					aux = 2;
			}

			// A remainder of 0 gives 11, which maps to "0". A remainder of 1 gives 10, which maps
			// to the letter "P". Remainders 2 to 10 give the digits 9 down to 1.
			modulo = 11 - (somador % 11);
			if (modulo == 11)
				return "0";
			else if (modulo == 10)
				return "P";
			else
				return modulo.ToString();
		}
    }
}
