/*
 * Reads a CNAB 240 return file and returns only the liquidation entries. Lines that are not
 * exactly 240 characters long are skipped, and the character at index 7 selects the record type. A
 * "0" record is a file header, whose beneficiary fields are stored in thread-static state. A "3"
 * record is a detail that is parsed together with the next line by a bank-specific parser chosen
 * by the line's first three digits. The stored header fields are then copied into each parsed
 * detail, so a header must come before its details.
 */
using System.Collections.Generic;
using System.IO;
using Entity.Cnab;
using Util.Extensions;

namespace BLL.Cnab.Cnab240
{
    public class Cnab240RetornoBLL
    {
        /// <summary>
        /// These per-thread static fields carry header data from one line to later lines and are
        /// reset at the start of each call.
        /// </summary>
        [System.ThreadStatic]
        private static CnabRetorno cnabRetornoHeader = new CnabRetorno();
        [System.ThreadStatic]
        private static CnabRetorno boleto = new CnabRetorno();

        public static List<CnabRetorno> processarRetornoCnab240(StreamReader file)
        {
            string line;

            List<CnabRetorno> retorno = new List<CnabRetorno>();

            // A [ThreadStatic] field initializer runs only on the thread that first initializes
            // the class, so other threads would see null. These resets give every call on every
            // thread fresh objects and drop values from a previous file.
            cnabRetornoHeader = new CnabRetorno();
            boleto = new CnabRetorno();

            while ((line = file.ReadLine()) != null)
            {
                if (line.Length.Equals(240))
                {
                    // Substring(7, 1) reads the eighth character, which holds the record type.
                    if (line.Substring(7, 1).Equals("0"))
                        processarRetornoHeader(line);

                    else if (line.Substring(7, 1).Equals("3"))
                    {
                        CnabRetorno cnabRetorno = new CnabRetorno();

                        // file.ReadLine() consumes the detail's second line here, so the while
                        // loop never sees it; at end of file it passes null to the parser.
                        if (Util.Extensions.StringExtension.toInt(line.formatMaxLenght(3)).Equals((int)CnabRemessa.CnabBancoCodigo.BancoBrasil))
                            cnabRetorno = BB.Cnab240RetornoBancoBrasil.processarRetornoBancoBrasil(line, file.ReadLine());

                        else if (Util.Extensions.StringExtension.toInt(line.formatMaxLenght(3)).Equals((int)CnabRemessa.CnabBancoCodigo.SICOOB))
                            cnabRetorno = Sicoob.Cnab240RetornoSicoobBLL.processarRetornoSicoob(line, file.ReadLine());

                        else if (Util.Extensions.StringExtension.toInt(line.formatMaxLenght(3)).Equals((int)CnabRemessa.CnabBancoCodigo.SICREDI))
                            cnabRetorno = Sicredi.Cnab240RetornoSicrediBLL.processarRetornoSicredi(line, file.ReadLine());

                        // When no header line came before this detail, these copied fields hold
                        // the defaults of a new CnabRetorno.
                        cnabRetorno.CnpjCpfBeneficiario = boleto.CnpjCpfBeneficiario;
                        cnabRetorno.CodAgenciaBeneficiario = boleto.CodAgenciaBeneficiario;
                        cnabRetorno.DigitoAgenciaBeneficiario = boleto.DigitoAgenciaBeneficiario;
                        cnabRetorno.ContaCorrenteBeneficiario = boleto.ContaCorrenteBeneficiario;
                        cnabRetorno.DigitoContaCorrenteBeneficiario = boleto.DigitoContaCorrenteBeneficiario;
                        cnabRetorno.CodCedenteBeneficiario = boleto.CodCedenteBeneficiario;

                        // If the bank code is none of the handled banks, CodOcorrencia keeps the
                        // default of a new CnabRetorno and the Equals call depends on it not being
                        // null.
                        if (cnabRetorno.CodOcorrencia.Equals(CnabRetorno.TipoOcorrenciaRetorno.Liquidacao.ToString()))
                            retorno.Add(cnabRetorno);
                    }                   
                }
            }

            return retorno;
        }

        private static void processarRetornoHeader(string header)
        {
            // The whole header line is kept on the header object, while the individual fields
            // below are cut from fixed 0-based offsets into boleto.
            cnabRetornoHeader.CnpjCpfBeneficiario = header;
            // For example, characters 18 to 31 become the 14-character CNPJ/CPF, and the agency
            // and account numbers are converted to int, which drops leading zeros.
            boleto.CnpjCpfBeneficiario = header.Substring(18, 14);
            boleto.CodCedenteBeneficiario = header.Substring(32, 9).toInt();
            boleto.CodAgenciaBeneficiario = header.Substring(52, 5).toInt();
            boleto.DigitoAgenciaBeneficiario = header.Substring(57, 1);
            boleto.ContaCorrenteBeneficiario = header.Substring(58, 12).toInt();
            boleto.DigitoContaCorrenteBeneficiario = header.Substring(70, 1);
        }
    }
}
