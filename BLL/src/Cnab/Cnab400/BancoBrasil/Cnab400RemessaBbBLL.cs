/*
 * Writes a Banco do Brasil CNAB 400 remittance file. The file has a header line, one line per
 * movement and a trailer line, written with the Latin-1 encoding (code page 28591). Each line
 * starts as 400 spaces, and its fields are overwritten at fixed 1-based, inclusive column ranges
 * through Util.Tool.inserirString. The file is named from the current time as yyMMddHHmmss plus
 * .REM inside caminho, and the name without the extension is returned.
 */
using System;
using System.IO;
using System.Text;
using Entity;
using Entity.Cnab.Cnab400;

namespace BLL.Cnab.Cnab400.BancoBrasil
{
    public class Cnab400RemessaBbBLL
    {

        public static string processarArquivoBb(Cnab400Layout cnab, string caminho)
        {
            // The name has one-second resolution, so two calls within the same second use the same
            // file name and the later one replaces the earlier file.
            string nomeArq = DateTime.Now.ToString("yyMMddHHmmss");

            try
            {
                string linha;
                Encoding objEncoding = Encoding.GetEncoding(28591);
                // Create truncates, so writing a shorter file over an existing one of the same
                // name leaves none of its old tail in place.
                StreamWriter arq = new StreamWriter(new FileStream((caminho + "\\" + nomeArq) + ".REM", FileMode.Create, FileAccess.ReadWrite), objEncoding);
                

                //Header
                linha = bancoBrasilHeader(cnab.Header);
                arq.WriteLine(linha);

                //Movimento
                foreach (Cnab400Movimento item in cnab.Movimentos)
                {
                    // Every movement gets SegundaInstrucaoCobranca = 7 before it is formatted,
                    // which also changes the caller's objects.
                    item.SegundaInstrucaoCobranca = 7;
                    linha = bancoBrasilMovimento(item);
                    arq.WriteLine(linha);                    
                }

                //Trailler
                linha = bancoBrasilTrailler(cnab.Trailler);
                arq.WriteLine(linha);
                // Close flushes the buffered lines to disk; the file is complete only after this
                // call.
                arq.Close();

                return nomeArq;
            }
            catch
            {
                throw;
            }
        }

        #region BancoBrasil
        //HEADER
        private static string bancoBrasilHeader(Cnab400Header c)
        {
            // Each call overwrites the columns from start to end, 1-based and inclusive, so 395 to
            // 400 is the six-character sequence number at the end of the line. Ranges given
            // string.Empty remain blank.
            string linha = new string(' ', 400);     
            linha = Util.Tool.inserirString(linha, 001, 001, c.CodRegistro);
            linha = Util.Tool.inserirString(linha, 002, 002, c.CodRemessa);
            linha = Util.Tool.inserirString(linha, 003, 009, c.LitTransmissao);
            linha = Util.Tool.inserirString(linha, 010, 011, c.CodServico);
            linha = Util.Tool.inserirString(linha, 012, 019, c.LitServico);
            linha = Util.Tool.inserirString(linha, 020, 026, string.Empty);
            linha = Util.Tool.inserirString(linha, 027, 030, c.CodAgenciaCedente);
            linha = Util.Tool.inserirString(linha, 031, 031, c.DigitoAgenciaCedente);
            linha = Util.Tool.inserirString(linha, 032, 039, c.ContaCorrenteCedente);
            linha = Util.Tool.inserirString(linha, 040, 040, c.DigitoContaCorrenteCedente);
            linha = Util.Tool.inserirString(linha, 041, 046, 0);
            linha = Util.Tool.inserirString(linha, 047, 076, c.NomeCedente);
            linha = Util.Tool.inserirString(linha, 077, 079, c.CodBanco);
            linha = Util.Tool.inserirString(linha, 080, 094, c.NomeBanco);
            linha = Util.Tool.inserirString(linha, 095, 100, c.DataGravacao.ToString("ddMMyy"));
            linha = Util.Tool.inserirString(linha, 101, 107, c.NumRemessa);
            linha = Util.Tool.inserirString(linha, 108, 129, string.Empty);
            linha = Util.Tool.inserirString(linha, 130, 136, c.CodCedenteLider);
            linha = Util.Tool.inserirString(linha, 137, 394, string.Empty);
            linha = Util.Tool.inserirString(linha, 395, 400, c.NumSeqRegistro);
            return linha;
        }



        //MOVIMENTOS
        private static string bancoBrasilMovimento(Cnab400Movimento c)
        {
            // Detail lines start with "7". CNPJ and CPF are left-padded with zeros to 14 digits.
            // CodCedente is written twice, at 32 to 38 and at 64 to 70. Dates use the overload
            // that takes the "ddMMyy" format, and amounts use the overload that takes a decimal
            // value.
            string linha = new string(' ', 400);
            linha = Util.Tool.inserirString(linha, 001, 001, "7");
            linha = Util.Tool.inserirString(linha, 002, 003, c.TipoInscCedente);
            linha = Util.Tool.inserirString(linha, 004, 017, c.CnpjCpfCedente.PadLeft(14, '0'));
            linha = Util.Tool.inserirString(linha, 18, 21, c.CodAgenciaBeneficiario);
            linha = Util.Tool.inserirString(linha, 22, 22, c.DigitoAgenciaBeneficiario);
            linha = Util.Tool.inserirString(linha, 23, 30, c.ContaCorrenteBeneficiario);
            linha = Util.Tool.inserirString(linha, 31, 31, c.DigitoContaCorrenteBeneficiario);
            linha = Util.Tool.inserirString(linha, 32, 38, c.CodCedente);
            linha = Util.Tool.inserirString(linha, 39, 63, c.NumControleParticipante);
            linha = Util.Tool.inserirString(linha, 64, 70, c.CodCedente);
            linha = Util.Tool.inserirString(linha, 71, 80, c.NossoNumero);
            linha = Util.Tool.inserirString(linha, 81, 82, 0);
            linha = Util.Tool.inserirString(linha, 83, 84, 0);
            linha = Util.Tool.inserirString(linha, 85, 87, string.Empty);
            linha = Util.Tool.inserirString(linha, 88, 88, string.Empty);
            linha = Util.Tool.inserirString(linha, 89, 91, string.Empty);
            linha = Util.Tool.inserirString(linha, 92, 94, c.DigitoCarteira);
            linha = Util.Tool.inserirString(linha, 95, 95, 0);
            linha = Util.Tool.inserirString(linha, 96, 101, 0);
            linha = Util.Tool.inserirString(linha, 102, 106, string.Empty);
            linha = Util.Tool.inserirString(linha, 107, 108, c.CodCarteira);
            linha = Util.Tool.inserirString(linha, 109, 110, c.CodOcorrencia);
            linha = Util.Tool.inserirString(linha, 111, 120, c.SeuNumero);
            linha = Util.Tool.inserirString(linha, 121, 126, c.DataVencimentoTitulo, "ddMMyy",false);
            linha = Util.Tool.inserirString(linha, 127, 139, c.ValTituloMoedaCorrente, 2, false);
            linha = Util.Tool.inserirString(linha, 140, 142, c.NumBanco);
            linha = Util.Tool.inserirString(linha, 143, 146, 0);
            linha = Util.Tool.inserirString(linha, 147, 147, string.Empty);
            linha = Util.Tool.inserirString(linha, 148, 149, c.EspecieDocumento);
            linha = Util.Tool.inserirString(linha, 150, 150, c.TipoAceite);
            linha = Util.Tool.inserirString(linha, 151, 156, c.DataEmissaoTitulo, "ddMMyy", false);
            linha = Util.Tool.inserirString(linha, 157, 158, c.PrimeiraInstrucaoCobranca);
            linha = Util.Tool.inserirString(linha, 159, 160, c.SegundaInstrucaoCobranca);
            // Columns 161 to 173 always receive a zero amount, whatever the movement holds.
            linha = Util.Tool.inserirString(linha, 161, 173, 0M, 2, false);
            linha = Util.Tool.inserirString(linha, 174, 179, c.DataLimiteDesconto, "ddMMyy", false);
            linha = Util.Tool.inserirString(linha, 180, 192, c.ValDesconto, 2, false);
            linha = Util.Tool.inserirString(linha, 193, 205, c.ValIOF, 2, false);
            linha = Util.Tool.inserirString(linha, 206, 218, c.ValAbatimento, 2, false);
            linha = Util.Tool.inserirString(linha, 219, 220, c.TipoInscSacado);
            linha = Util.Tool.inserirString(linha, 221, 234, c.CpfSacado.PadLeft(14, '0'));
            linha = Util.Tool.inserirString(linha, 235, 271, c.NomeSacado);
            linha = Util.Tool.inserirString(linha, 272, 274, string.Empty);
            linha = Util.Tool.inserirString(linha, 275, 314, c.EndSacado);
            linha = Util.Tool.inserirString(linha, 315, 326, c.BairroSacado);
            linha = Util.Tool.inserirString(linha, 327, 331, c.CepSacado);
            linha = Util.Tool.inserirString(linha, 332, 334, c.ComplCepSacado);
            linha = Util.Tool.inserirString(linha, 335, 349, c.MunicipioSacado);
            linha = Util.Tool.inserirString(linha, 350, 351, c.UfSacado);
            linha = Util.Tool.inserirString(linha, 352, 391, string.Empty);
            linha = Util.Tool.inserirString(linha, 392, 393, c.DiasProtesto);
            linha = Util.Tool.inserirString(linha, 394, 394, string.Empty);
            linha = Util.Tool.inserirString(linha, 395, 400, c.NumSeqRegistro);
            return linha;
        }



        //TRAILLER
        private static string bancoBrasilTrailler(Cnab400Trailler c)
        {
            // The trailer carries only its record code and sequence number; columns 2 to 394 stay
            // blank.
            string linha = new string(' ', 400);
            linha = Util.Tool.inserirString(linha, 001, 001, c.CodRegistro);
            linha = Util.Tool.inserirString(linha, 002, 394, string.Empty);
            linha = Util.Tool.inserirString(linha, 395, 400, c.NumSeqRegistro);
            return linha;
        }

        #endregion



    }
}
