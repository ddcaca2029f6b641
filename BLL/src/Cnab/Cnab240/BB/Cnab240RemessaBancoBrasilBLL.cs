/*
 * Writes a CNAB 240 remittance file from a layout entity the caller has already filled in. The
 * public entry method names the file, opens it and writes one line per record in a fixed order.
 * Each line comes from a private builder for its record type, which only maps entity fields onto
 * fixed column ranges. All counts, sequence numbers and codes are taken from the entity as they
 * are, and nothing here computes them. The builders share nothing but the two format constants,
 * and the writer belongs to the entry method alone.
 */
using System;
using System.IO;
using System.Text;
using Util.Extensions;
using Entity.Cnab;
using Entity.Cnab.Cnab240;
using Util;

namespace BLL.Cnab.Cnab240.BB
{
    /// <summary>
    /// Has no instance members and no mutable static fields, so each call depends only on its
    /// arguments, the clock and the target folder.
    /// </summary>
    public class Cnab240RemessaBancoBrasilBLL
    {
        /// <summary>
        /// Gives eight digits: day, month, then a four-digit year. This fits the eight-position
        /// date fields used throughout, such as 144-151 in the file header and 78-85 in segment P.
        /// </summary>
        private const string formatoData = "ddMMyyyy";
        /// <summary>
        /// Gives six digits for hours, minutes and seconds, which fills the time field at 152-157
        /// of the file header exactly.
        /// </summary>
        private const string formatoHora = "HHmmss";

        /// <summary>
        /// Builds one CNAB 240 remittance file: file header, batch header, then a P, Q, R and S
        /// segment per title, batch trailer and file trailer, in that order. Returns the file name
        /// without extension.
        /// </summary>
        public static string processarArquivoBancoBrasil(Cnab240LayoutRemessa cnab, string caminho)
        {
            // Overwrites any bank name the caller set, so the file header always carries this text
            // in positions 103-132.
            cnab.Header.NomeBanco = "BANCO DO BRASIL S.A.";
            // The file name is the current time to the second; if a file with that name already
            // exists, the name is taken again until the time moves on to a free one.
            string fileAux = DateTime.Now.ToString("yyMMddHHmmss");
            // The existence check and the later Create use the same concatenated path, so the name
            // that is returned matches the file that was actually written.
            while (File.Exists(caminho + "\\" + fileAux + ".REM"))
                fileAux = DateTime.Now.ToString("yyMMddHHmmss");
            // Create truncates, so no old content can stay after the written lines.
            StreamWriter writer = new StreamWriter(new FileStream(caminho + "\\" + fileAux + ".REM", FileMode.Create, FileAccess.ReadWrite), Encoding.Default);

            // The file header is built after NomeBanco has been overwritten above, so it carries
            // that fixed text whatever the caller supplied.
            string linha = bancoBrasilHeader(cnab.Header);
            writer.WriteLine(linha);
            // The batch header follows directly. Only one batch header and one batch trailer are
            // written, so every title lands in a single batch.
            linha = bancoBrasilHeaderLote(cnab.HeaderLote);
            writer.WriteLine(linha);

            // Each P record must carry a Q, the Q an R and the R an S; a null link throws a
            // NullReferenceException and leaves the file partly written and unclosed.
            foreach (var p in cnab.Cnab240SegmentoP)
            {
                // Writes one P line per entry in the list; with an empty list the loop writes
                // nothing.
                linha = bancoBrasilSegmentoP(p);
                writer.WriteLine(linha);

                // Q, R and S are reached through links rather than lists, so each title produces
                // exactly four lines, in the order P, Q, R, S.
                linha = bancoBrasilSegmentoQ(p.Cnab240SegmentoQ);
                writer.WriteLine(linha);

                // R hangs off Q rather than P, and S hangs off R, so a missing link anywhere in
                // that chain stops the whole file.
                linha = bancoBrasilSegmentoR(p.Cnab240SegmentoQ.Cnab240SegmentoR);
                writer.WriteLine(linha);

                linha = bancoBrasilSegmentoS(p.Cnab240SegmentoQ.Cnab240SegmentoR.Cnab240SegmentoS);
                writer.WriteLine(linha);
            }

            // Both trailers come after the loop. With zero titles the file still has four lines:
            // two headers followed by two trailers.
            linha = bancoBrasilTraillerLote(cnab.TraillerLote);
            writer.WriteLine(linha);
            linha = bancoBrasilTrailler(cnab.Trailler);
            writer.WriteLine(linha);

            // Closing flushes the buffered writer; an exception before this point can leave the
            // file missing its trailers.
            writer.Close();

            // The returned name has neither the folder nor the ".REM" extension, so a caller must
            // add both to find the file on disk.
            return fileAux;
        }

        /// <summary>
        /// Each builder starts from 240 spaces and fills 1-based inclusive ranges, e.g. (9, 17)
        /// writes nine characters at offsets 8 to 16; unfilled positions stay blank.
        /// </summary>
        private static string bancoBrasilHeader(Cnab240Header reg)
        {
            string linha = new String(' ', 240);

            // Positions 1-8 (bank, batch, record type) open every record built in this class,
            // using the same three fields in the same places.
            linha = Tool.inserirString(linha, 1, 3,     reg.Controle.Banco);
            linha = Tool.inserirString(linha, 4, 7,     reg.Controle.Lote);
            linha = Tool.inserirString(linha, 8, 8,     reg.Controle.Registro);
            // Takes a nine-position field from the entity. In the batch header, positions 9-17
            // hold service fields instead.
            linha = Tool.inserirString(linha, 9, 17,    reg.Cnab);
            linha = Tool.inserirString(linha, 18, 18,   reg.Empresa.Inscricao.Tipo);
            linha = Tool.inserirString(linha, 19, 32,   reg.Empresa.Inscricao.Numero);
            // The agreement code goes in as an integer here, while segment P passes it
            // unconverted.
            linha = Tool.inserirString(linha, 33, 41,   reg.Empresa.Convenio.toInt());
            // Fixed text written in positions 42-45 of the file header; the batch header writes
            // the same text in 43-46.
            linha = Tool.inserirString(linha, 42, 45,   "0014");
            // Portfolio and portfolio variation are written as given, two and three positions
            // wide.
            linha = Tool.inserirString(linha, 46, 47,   reg.Empresa.Carteira);
            linha = Tool.inserirString(linha, 48, 50,   reg.Empresa.VariacaoCarteira);
            // Writes an empty value into positions 51-52.
            linha = Tool.inserirString(linha, 51, 52,   String.Empty);
            linha = Tool.inserirString(linha, 53, 57,   reg.Empresa.ContaCorrente.Agencia.Codigo);
            linha = Tool.inserirString(linha, 58, 58,   reg.Empresa.ContaCorrente.Agencia.Dv);
            linha = Tool.inserirString(linha, 59, 70,   reg.Empresa.ContaCorrente.Conta.Numero);
            linha = Tool.inserirString(linha, 71, 71,   reg.Empresa.ContaCorrente.Conta.Dv);
            linha = Tool.inserirString(linha, 72, 72,   "0");
            // The company name gets 30 positions here, 73-102. In the batch header the same name
            // sits one position later, at 74-103.
            linha = Tool.inserirString(linha, 73, 102,  reg.Empresa.Nome);
            linha = Tool.inserirString(linha, 103, 132, reg.NomeBanco);
            linha = Tool.inserirString(linha, 133, 142, reg.Cnab2);
            linha = Tool.inserirString(linha, 143, 143, reg.Arquivo.Codigo);
            // The same generation timestamp feeds both the date field (ddMMyyyy) and the time
            // field (HHmmss) that follows.
            linha = Tool.inserirString(linha, 144, 151, reg.Arquivo.DataHoraGeracao, formatoData);
            linha = Tool.inserirString(linha, 152, 157, reg.Arquivo.DataHoraGeracao, formatoHora);
            // The file sequence number fills six positions, 158-163, and is taken from the entity
            // as it is.
            linha = Tool.inserirString(linha, 158, 163, reg.Arquivo.Sequencia);
            linha = Tool.inserirString(linha, 164, 166, reg.Arquivo.Layout);
            linha = Tool.inserirString(linha, 167, 171, reg.Arquivo.Densidade);
            linha = Tool.inserirString(linha, 172, 191, reg.ReservadoBanco);
            linha = Tool.inserirString(linha, 192, 211, reg.ReservadoEmpresa);
            // The last field runs from 212 to 240, 29 positions, which carries the line to its
            // final column.
            linha = Tool.inserirString(linha, 212, 240, reg.Cnab3);

            return linha;
        }

        /// <summary>
        /// Batch header: compared with the file header, the registration number field is one
        /// position wider (19-33), so every later company field starts one position further on.
        /// </summary>
        private static string bancoBrasilHeaderLote(Cnab240HeaderLote reg)
        {
            // Starts from 240 spaces like the file header, but fills a different field set:
            // service fields, two free-text information blocks and collection control dates.
            string linha = new String(' ', 240);

            linha = Tool.inserirString(linha, 1, 3,     reg.Controle.Banco);
            linha = Tool.inserirString(linha, 4, 7,     reg.Controle.Lote);
            linha = Tool.inserirString(linha, 8, 8,     reg.Controle.Registro);
            // Positions 9-16 hold operation, service type, a reserved pair and the batch layout.
            // Position 17 is a single reserved character.
            linha = Tool.inserirString(linha, 9, 9,     reg.Servico.Operacao);
            linha = Tool.inserirString(linha, 10, 11,   reg.Servico.TipoServico);
            linha = Tool.inserirString(linha, 12, 13,   reg.Servico.Cnab);
            linha = Tool.inserirString(linha, 14, 16,   reg.Servico.LayoutLote);
            linha = Tool.inserirString(linha, 17, 17,   reg.Cnab);
            linha = Tool.inserirString(linha, 18, 18,   reg.Empresa.Inscricao.Tipo);
            linha = Tool.inserirString(linha, 19, 33,   reg.Empresa.Inscricao.Numero);
            // The agreement code is converted to an integer here as well, at 34-42, matching the
            // file header and unlike segment P.
            linha = Tool.inserirString(linha, 34, 42,   reg.Empresa.Convenio.toInt());
            linha = Tool.inserirString(linha, 43, 46,   "0014");
            linha = Tool.inserirString(linha, 47, 48,   reg.Empresa.Carteira);
            linha = Tool.inserirString(linha, 49, 51,   reg.Empresa.VariacaoCarteira);
            linha = Tool.inserirString(linha, 52, 53,   String.Empty);
            linha = Tool.inserirString(linha, 54, 58,   reg.Empresa.ContaCorrente.Agencia.Codigo);
            linha = Tool.inserirString(linha, 59, 59,   reg.Empresa.ContaCorrente.Agencia.Dv);
            linha = Tool.inserirString(linha, 60, 71,   reg.Empresa.ContaCorrente.Conta.Numero);
            linha = Tool.inserirString(linha, 72, 72,   reg.Empresa.ContaCorrente.Conta.Dv);
            // Positions 73 and 72 both come from account data: this one is the combined
            // agency/account check digit, the one above is the account check digit.
            linha = Tool.inserirString(linha, 73, 73,   reg.Empresa.ContaCorrente.Dv);
            linha = Tool.inserirString(linha, 74, 103,  reg.Empresa.Nome);
            // Two 40-position free-text fields, 104-143 and 144-183, take the place of the bank
            // name and the reserved fields of the file header.
            linha = Tool.inserirString(linha, 104, 143, reg.Informacao1);
            linha = Tool.inserirString(linha, 144, 183, reg.Informacao2);
            // Remittance number at 184-191, then the recording date at 192-199 and the credit date
            // at 200-207, both eight digits in formatoData.
            linha = Tool.inserirString(linha, 184, 191, reg.ControleCobranca.NumRemessaRetorno);
            linha = Tool.inserirString(linha, 192, 199, reg.ControleCobranca.DataGravacao, formatoData);
            linha = Tool.inserirString(linha, 200, 207, reg.DataCredito, formatoData);
            linha = Tool.inserirString(linha, 208, 240, reg.Cnab2);

            return linha;
        }

        /// <summary>
        /// Segment P holds the title itself: account, agreement, title number, due date, value,
        /// interest, discount, protest and write-off terms.
        /// </summary>
        private static string bancoBrasilSegmentoP(Cnab240SegmentoP reg)
        {
            string linha = new String(' ', 240);

            linha = Tool.inserirString(linha, 1, 3,     reg.Controle.Banco);
            linha = Tool.inserirString(linha, 4, 7,     reg.Controle.Lote);
            linha = Tool.inserirString(linha, 8, 8,     reg.Controle.Registro);
            // Positions 9-17 (record number, segment letter, reserved character, movement code)
            // have the same layout in P, Q, R and S.
            linha = Tool.inserirString(linha, 9, 13,    reg.Servico.NumRegistro);
            linha = Tool.inserirString(linha, 14, 14,   reg.Servico.Segmento);
            linha = Tool.inserirString(linha, 15, 15,   reg.Servico.Cnab);
            linha = Tool.inserirString(linha, 16, 17,   reg.Servico.CodMovimento);
            linha = Tool.inserirString(linha, 18, 22,   reg.ContaCorrente.Agencia.Codigo);
            linha = Tool.inserirString(linha, 23, 23,   reg.ContaCorrente.Agencia.Dv);
            // The account block runs from 18 to 37: agency code and check digit, account number
            // and check digit, then a combined check digit. This is the same shape as 54-73 in the
            // batch header.
            linha = Tool.inserirString(linha, 24, 35,   reg.ContaCorrente.Conta.Numero);
            linha = Tool.inserirString(linha, 36, 36,   reg.ContaCorrente.Conta.Dv);
            linha = Tool.inserirString(linha, 37, 37,   reg.ContaCorrente.Dv);
            // The agreement field is seven positions wide here, against nine in both headers.
            linha = Tool.inserirString(linha, 38, 44,   reg.Empresa.Convenio);
            // The title number occupies ten positions, 45-54.
            linha = Tool.inserirString(linha, 45, 54,   reg.NossoNumero.NumTitulo);
            // Positions 55-57 receive an empty value.
            linha = Tool.inserirString(linha, 55, 57,   String.Empty);
            linha = Tool.inserirString(linha, 58, 58,   reg.CaracteristicaCobranca.Carteira);
            linha = Tool.inserirString(linha, 59, 59,   reg.CaracteristicaCobranca.Cadastramento);
            linha = Tool.inserirString(linha, 60, 60,   reg.CaracteristicaCobranca.Documento);
            linha = Tool.inserirString(linha, 61, 61,   reg.CaracteristicaCobranca.EmissaoBoleto);
            linha = Tool.inserirString(linha, 62, 62,   reg.CaracteristicaCobranca.DistribBoleto);
            linha = Tool.inserirString(linha, 63, 77,   reg.NumDocumento);
            linha = Tool.inserirString(linha, 78, 85,   reg.DataVencimento, formatoData);
            // Money fields take a decimal-place count of 2, e.g. 123.45 is written as the digits
            // 12345 across the 15 positions.
            linha = Tool.inserirString(linha, 86, 100,  reg.ValorTitulo, 2);
            linha = Tool.inserirString(linha, 101, 105, reg.AgenciaCobradora);
            linha = Tool.inserirString(linha, 106, 106, reg.Dv);
            linha = Tool.inserirString(linha, 107, 108, reg.EspecieTitulo);
            linha = Tool.inserirString(linha, 109, 109, reg.Aceite);
            linha = Tool.inserirString(linha, 110, 117, reg.DataEmissao, formatoData);
            // The interest block is a one-position code, an eight-digit date and a 15-position
            // amount. The discount block at 142-165 has the same shape.
            linha = Tool.inserirString(linha, 118, 118, reg.Juros.CodJurosMora);
            linha = Tool.inserirString(linha, 119, 126, reg.Juros.DataJurosMora, formatoData);
            linha = Tool.inserirString(linha, 127, 141, reg.Juros.JurosMora, 2);
            linha = Tool.inserirString(linha, 142, 142, reg.Desconto.CodDesconto);
            linha = Tool.inserirString(linha, 143, 150, reg.Desconto.DataDesconto, formatoData);
            linha = Tool.inserirString(linha, 151, 165, reg.Desconto.ValorDesconto, 2);
            // IOF and rebate amounts each fill 15 positions with two decimal places, like every
            // other money field.
            linha = Tool.inserirString(linha, 166, 180, reg.ValorIof, 2);
            linha = Tool.inserirString(linha, 181, 195, reg.ValorAbatimento, 2);
            linha = Tool.inserirString(linha, 196, 220, reg.UsoBeneficiario);
            linha = Tool.inserirString(linha, 221, 221, reg.CodProtesto);
            linha = Tool.inserirString(linha, 222, 223, reg.PrazoProtesto);
            linha = Tool.inserirString(linha, 224, 224, reg.CodBaixaDevolucao);
            linha = Tool.inserirString(linha, 225, 227, reg.PrazoBaixaDevolucao);
            linha = Tool.inserirString(linha, 228, 229, reg.CodMoeda);
            // The contract number fills 230-239, leaving position 240 for the single reserved
            // character.
            linha = Tool.inserirString(linha, 230, 239, reg.NumContrato);
            linha = Tool.inserirString(linha, 240, 240, reg.Cnab);

            return linha;
        }

        /// <summary>
        /// Segment Q carries payer and guarantor data only. It has no dates or amounts, so only
        /// plain value insertions are used.
        /// </summary>
        private static string bancoBrasilSegmentoQ(Cnab240SegmentoQ reg)
        {
            string linha = new String(' ', 240);

            linha = Tool.inserirString(linha, 1, 3,     reg.Controle.Banco);
            linha = Tool.inserirString(linha, 4, 7,     reg.Controle.Lote);
            linha = Tool.inserirString(linha, 8, 8,     reg.Controle.Registro);
            linha = Tool.inserirString(linha, 9, 13,    reg.Servico.NumRegistro);
            linha = Tool.inserirString(linha, 14, 14,   reg.Servico.Segmento);
            linha = Tool.inserirString(linha, 15, 15,   reg.Servico.Cnab);
            linha = Tool.inserirString(linha, 16, 17,   reg.Servico.CodMovimento);
            linha = Tool.inserirString(linha, 18, 18,   reg.DadosPagador.TipoInscricao);
            linha = Tool.inserirString(linha, 19, 33,   reg.DadosPagador.NumInscricao);
            // The payer name and address each take 40 positions, 34-73 and 74-113.
            linha = Tool.inserirString(linha, 34, 73,   reg.DadosPagador.Nome);
            linha = Tool.inserirString(linha, 74, 113,  reg.DadosPagador.Endereco);
            linha = Tool.inserirString(linha, 114, 128, reg.DadosPagador.Bairro);
            // The postal code is split into five positions at 129-133 and a three-position suffix
            // at 134-136.
            linha = Tool.inserirString(linha, 129, 133, reg.DadosPagador.Cep);
            linha = Tool.inserirString(linha, 134, 136, reg.DadosPagador.SufixoCep);
            linha = Tool.inserirString(linha, 137, 151, reg.DadosPagador.Cidade);
            linha = Tool.inserirString(linha, 152, 153, reg.DadosPagador.Uf);
            // The guarantor block at 154-209 repeats the payer's first three fields: one-position
            // type, 15-position number and 40-position name.
            linha = Tool.inserirString(linha, 154, 154, reg.SacadorAvalista.TipoInscricao);
            linha = Tool.inserirString(linha, 155, 169, reg.SacadorAvalista.NumInscricao);
            linha = Tool.inserirString(linha, 170, 209, reg.SacadorAvalista.Nome);
            linha = Tool.inserirString(linha, 210, 212, reg.CodigoCorrespondenteCompensacao);
            linha = Tool.inserirString(linha, 213, 232, reg.NossoNumeroBancoCorrespondente);
            linha = Tool.inserirString(linha, 233, 240, reg.Cnab);

            return linha;
        }

        /// <summary>
        /// Segment R holds the second and third discounts, the fine, free-text information and a
        /// debit account.
        /// </summary>
        private static string bancoBrasilSegmentoR(Cnab240SegmentoR reg)
        {
            string linha = new String(' ', 240);

            linha = Tool.inserirString(linha, 1, 3,     reg.Controle.Banco);
            linha = Tool.inserirString(linha, 4, 7,     reg.Controle.Lote);
            linha = Tool.inserirString(linha, 8, 8,     reg.Controle.Registro);
            linha = Tool.inserirString(linha, 9, 13,    reg.Servico.NumRegistro);
            linha = Tool.inserirString(linha, 14, 14,   reg.Servico.Segmento);
            linha = Tool.inserirString(linha, 15, 15,   reg.Servico.Cnab);
            linha = Tool.inserirString(linha, 16, 17,   reg.Servico.CodMovimento);
            // Each discount block takes 24 positions: a code, an eight-digit date and a
            // 15-position amount. Desconto2 fills 18-41 and Desconto3 fills 42-65.
            linha = Tool.inserirString(linha, 18, 18,   reg.Desconto2.CodDesconto);
            linha = Tool.inserirString(linha, 19, 26,   reg.Desconto2.DataDesconto, formatoData);
            linha = Tool.inserirString(linha, 27, 41,   reg.Desconto2.ValorDesconto, 2);
            linha = Tool.inserirString(linha, 42, 42,   reg.Desconto3.CodDesconto);
            linha = Tool.inserirString(linha, 43, 50,   reg.Desconto3.DataDesconto, formatoData);
            linha = Tool.inserirString(linha, 51, 65,   reg.Desconto3.ValorDesconto, 2);
            // The fine block reuses the interest field names and the same 1+8+15 shape, filling
            // 66-89.
            linha = Tool.inserirString(linha, 66, 66,   reg.Multa.CodJurosMora);
            linha = Tool.inserirString(linha, 67, 74,   reg.Multa.DataJurosMora, formatoData);
            linha = Tool.inserirString(linha, 75, 89,   reg.Multa.JurosMora, 2);
            linha = Tool.inserirString(linha, 90, 99,   reg.InformacaoPagador);
            linha = Tool.inserirString(linha, 100, 139, reg.Informacao3);
            linha = Tool.inserirString(linha, 140, 179, reg.Informacao4);
            linha = Tool.inserirString(linha, 180, 199, reg.Cnab);
            linha = Tool.inserirString(linha, 200, 207, reg.CodOcorrenciaSacado);
            // The debit account at 208-230 starts with a three-position bank code. The agency and
            // account parts that follow match the account layout of segment P.
            linha = Tool.inserirString(linha, 208, 210, reg.ContaDebito.Banco);
            linha = Tool.inserirString(linha, 211, 215, reg.ContaDebito.Agencia.Codigo);
            linha = Tool.inserirString(linha, 216, 216, reg.ContaDebito.Agencia.Dv);
            linha = Tool.inserirString(linha, 217, 228, reg.ContaDebito.Conta.Numero);
            linha = Tool.inserirString(linha, 229, 229, reg.ContaDebito.Conta.Dv);
            linha = Tool.inserirString(linha, 230, 230, reg.ContaDebito.Dv);
            linha = Tool.inserirString(linha, 231, 231, reg.IdentEmissaoAvisoDebito);
            linha = Tool.inserirString(linha, 232, 240, reg.Cnab2);

            return linha;
        }

        /// <summary>
        /// Segment S has two layouts chosen by the print type: message types 1 and 2 write a line
        /// number, one 140-character message and a font code; any other type writes five
        /// 40-character information fields.
        /// </summary>
        private static string bancoBrasilSegmentoS(Cnab240SegmentoS reg)
        {
            // Only positions 1-17 are shared by both S layouts. From position 18 onward the
            // content depends on the print type.
            string linha = new String(' ', 240);

            linha = Tool.inserirString(linha, 1, 3,     reg.Controle.Banco);
            linha = Tool.inserirString(linha, 4, 7,     reg.Controle.Lote);
            linha = Tool.inserirString(linha, 8, 8,     reg.Controle.Registro);
            linha = Tool.inserirString(linha, 9, 13,    reg.Servico.NumRegistro);
            linha = Tool.inserirString(linha, 14, 14,   reg.Servico.Segmento);
            linha = Tool.inserirString(linha, 15, 15,   reg.Servico.Cnab);
            linha = Tool.inserirString(linha, 16, 17,   reg.Servico.CodMovimento);

            // The print type is compared against two identifiers, and in both branches the chosen
            // value is written at position 18 as an integer.
            if (reg.TipoImpressao.Equals(Cnab240SegmentoS.IdentificadorImpressao.MENSAGEM_1) || reg.TipoImpressao.Equals(Cnab240SegmentoS.IdentificadorImpressao.MENSAGEM_2))
            {
                linha = Tool.inserirString(linha, 18, 18,   reg.TipoImpressao.toInt());
                // Message layout: line number (2) + message (140) + font code (2) = 144 positions,
                // 19-162. The reserved Cnab field then fills the remaining 78 positions, 163-240.
                linha = Tool.inserirString(linha, 19, 20,   reg.NumLinha);
                linha = Tool.inserirString(linha, 21, 160,  reg.Mensagem);
                linha = Tool.inserirString(linha, 161, 162, reg.TipoFonte);
                linha = Tool.inserirString(linha, 163, 240, reg.Cnab);
            }
            else
            {
                linha = Tool.inserirString(linha, 18, 18,   reg.TipoImpressao.toInt());
                // Information layout: five 40-position fields cover 19-218, 200 positions in all.
                // The reserved field fills the last 22 positions, 219-240.
                linha = Tool.inserirString(linha, 19, 58,   reg.Informacao5);
                linha = Tool.inserirString(linha, 59, 98,   reg.Informacao6);
                linha = Tool.inserirString(linha, 99, 138,  reg.Informacao7);
                linha = Tool.inserirString(linha, 139, 178, reg.Informacao8);
                linha = Tool.inserirString(linha, 179, 218, reg.Informacao9);
                linha = Tool.inserirString(linha, 219, 240, reg.Cnab);
            }
            return linha;
        }

        /// <summary>
        /// The batch trailer writes only control fields, one reserved field and the six-position
        /// record count. Everything from 24 onward comes from Cnab2.
        /// </summary>
        private static string bancoBrasilTraillerLote(Cnab240TraillerLote reg)
        {
            string linha = new String(' ', 240);

            linha = Tool.inserirString(linha, 1, 3,     reg.Controle.Banco);
            linha = Tool.inserirString(linha, 4, 7,     reg.Controle.Lote);
            linha = Tool.inserirString(linha, 8, 8,     reg.Controle.Registro);
            linha = Tool.inserirString(linha, 9, 17,    reg.Cnab);
            // The record count is taken from the entity as given; nothing here counts the lines
            // actually written.
            linha = Tool.inserirString(linha, 18, 23,   reg.QtdeRegistros);
            linha = Tool.inserirString(linha, 24, 240,  reg.Cnab2);

            return linha;
        }

        /// <summary>
        /// The file trailer carries three six-position totals from the entity: batches at 18-23,
        /// records at 24-29 and reconciliation accounts at 30-35.
        /// </summary>
        private static string bancoBrasilTrailler(Cnab240Trailler reg)
        {
            string linha = new String(' ', 240);

            linha = Tool.inserirString(linha, 1, 3,     reg.Controle.Banco);
            linha = Tool.inserirString(linha, 4, 7,     reg.Controle.Lote);
            linha = Tool.inserirString(linha, 8, 8,     reg.Controle.Registro);
            linha = Tool.inserirString(linha, 9, 17,    reg.Cnab);
            linha = Tool.inserirString(linha, 18, 23,   reg.Totais.QtdeLotes);
            linha = Tool.inserirString(linha, 24, 29,   reg.Totais.QtdeRegistros);
            linha = Tool.inserirString(linha, 30, 35,   reg.Totais.QtdeContasConciliacao);
            // The reserved field covers 36-240, 205 positions, so nothing else is written after
            // the totals.
            linha = Tool.inserirString(linha, 36, 240,  reg.Cnab2);

            return linha;
        }

    }
}
