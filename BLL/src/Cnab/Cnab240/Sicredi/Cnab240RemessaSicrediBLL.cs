/*
 * Serialises a CNAB 240 remittance object graph into a fixed-width text file of 240-column
 * records, and computes a check digit for each title along the way. processarArquivoSicredi is the
 * only public entry point. It opens the output file, then calls one private builder per record
 * type in layout order: file header, batch header, a P/Q/R/S group for each title, batch trailer
 * and file trailer. Each builder starts from a blank 240-character line and overlays the entity's
 * fields at fixed column ranges through Util.Tool.inserirString. The P builder also calls
 * mod11SicrediNossoNumero and stores its result on the entity before formatting.
 */
using Entity.Cnab.Cnab240;
using System;
using System.IO;
using System.Text;
using Util.Extensions;

namespace BLL.Cnab.Cnab240.Sicredi
{
    /// <summary>
    /// All members are static and the class holds no fields besides two constants, so separate
    /// calls share nothing except the target folder and whatever entity objects the caller passes
    /// in.
    /// </summary>
    public class Cnab240RemessaSicrediBLL
    {
        /// <summary>
        /// Gives two-digit day, two-digit month and four-digit year with no separators, 8
        /// characters, which matches every 8-column date field below.
        /// </summary>
        private const string formatoData = "ddMMyyyy";
        /// <summary>
        /// Uses a 24-hour clock, 6 characters, matching the 6-column generation time field (152 to
        /// 157) of the file header.
        /// </summary>
        private const string formatoHora = "HHmmss";

        /// <summary>
        /// Writes one file named after the current time to the second. Two runs within the same
        /// second produce the same name.
        /// </summary>
        public static string processarArquivoSicredi(Entity.Cnab.Cnab240.Cnab240LayoutRemessa cnab, string caminho)
        {
            // This overwrites whatever bank name the caller set on the header, and the caller's
            // object keeps the new value. sicrediHeader writes it at columns 103 to 132.
            cnab.Header.NomeBanco = "SICREDI";

            // The name is 12 digits from the local clock: two-digit year, month, day, hour,
            // minute, second. The caller gets this back without folder or extension.
            string nomeArquivo = DateTime.Now.ToString("yyMMddHHmmss");

            // FileMode.Create truncates a file that already has this name, so no earlier content
            // remains. Encoding.Default is the machine's ANSI code
            // page, so accented names depend on that setting.
            StreamWriter arq = new StreamWriter(new FileStream(caminho + @"\" + nomeArquivo + ".REM", FileMode.Create, FileAccess.ReadWrite), Encoding.Default);
            // Holds one record at a time. Each builder returns a fresh 240-character string, which
            // is written before the next builder runs.
            string codigoLinha;

            // Header
            codigoLinha = sicrediHeader(cnab.Header);
            // WriteLine appends the writer's newline after each record, so every record sits on
            // its own line of 240 characters plus the line terminator.
            arq.WriteLine(codigoLinha);

            // HeaderLote
            codigoLinha = sicrediHeaderLote(cnab.HeaderLote);
            // Only one batch header and one batch trailer are written, so the whole collection of
            // titles goes into a single batch.
            arq.WriteLine(codigoLinha);

            // Each P record must be followed by its own Q, R and S in that order. The chain is
            // reached through nested properties, so a null Q or R stops the writer partway,
            // leaving a partial file with the stream still open.
            foreach (Cnab240SegmentoP segmentoP in cnab.Cnab240SegmentoP)
            {
                // SegmentoP
                codigoLinha = sicrediSegmentoP(segmentoP);
                // sicrediSegmentoP runs before Q, R and S for the same title and sets NumTituloDv
                // on that title as it builds the line.
                arq.WriteLine(codigoLinha);

                // SegmentoQ
                codigoLinha = sicrediSegmentoQ(segmentoP.Cnab240SegmentoQ);
                // Q is reached through P, R through Q and S through R. The caller must link each
                // title's four records this way, not supply them as separate lists.
                arq.WriteLine(codigoLinha);

                // SegmentoR
                codigoLinha = sicrediSegmentoR(segmentoP.Cnab240SegmentoQ.Cnab240SegmentoR);
                // Payer data is in Q, while second and third discounts, fine and debit account
                // data are in R.
                arq.WriteLine(codigoLinha);

                // SegmentoS
                codigoLinha = sicrediSegmentoS(segmentoP.Cnab240SegmentoQ.Cnab240SegmentoR.Cnab240SegmentoS);
                // The print layout of S depends on its TipoImpressao (see sicrediSegmentoS).
                arq.WriteLine(codigoLinha);
            }
            // TraillerLote
            codigoLinha = sicrediTraillerLote(cnab.TraillerLote);
            // Nothing here counts the records or sums the amounts written. The trailer totals are
            // copied from the entity exactly as the caller set them, so they must already match
            // the lines above.
            arq.WriteLine(codigoLinha);

            // Trailler 
            codigoLinha = sicrediTrailler(cnab.Trailler);
            // The file trailer is the last record. No extra line follows it except the newline
            // that WriteLine adds.
            arq.WriteLine(codigoLinha);

            // Closing flushes the buffered lines. An exception before this point leaves the file
            // handle open.
            arq.Close();

            // Returns only the 12-digit stem. The full path is caminho, a backslash, this stem and
            // ".REM".
            return nomeArquivo;
        }

        /// <summary>
        /// Builds the file header record. Field width is end minus start plus one, so 1 to 3 holds
        /// three characters and 19 to 32 holds fourteen. The ranges run from 1 to 240 with no gaps
        /// or overlaps.
        /// </summary>
        private static string sicrediHeader(Cnab240Header reg)
        {
            // Every record starts as 240 spaces and fields are overlaid by 1-based inclusive
            // column ranges, so a field that is left unset stays blank.
            string codigoLinha = new string(' ', 240);

            // Columns 1 to 8 (bank, batch, record type) form the same control prefix at the start
            // of every record type in this class.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 1, 3, reg.Controle.Banco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 4, 7, reg.Controle.Lote);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 8, 8, reg.Controle.Registro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 9, 17, reg.Cnab);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 18, 18, reg.Empresa.Inscricao.Tipo);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 19, 32, reg.Empresa.Inscricao.Numero);
            // Convenio fills 20 columns here, but the batch header leaves this span blank. In the
            // P record the same value is converted to int for the check digit.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 33, 52, reg.Empresa.Convenio);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 53, 57, reg.Empresa.ContaCorrente.Agencia.Codigo);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 58, 58, reg.Empresa.ContaCorrente.Agencia.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 59, 70, reg.Empresa.ContaCorrente.Conta.Numero);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 71, 71, reg.Empresa.ContaCorrente.Conta.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 72, 72, reg.Empresa.ContaCorrente.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 73, 102, reg.Empresa.Nome);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 103, 132, reg.NomeBanco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 133, 142, reg.Cnab2);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 143, 143, reg.Arquivo.Codigo);
            // One DateTime supplies both the date (144 to 151) and the time (152 to 157), so the
            // two fields always describe the same moment.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 144, 151, reg.Arquivo.DataHoraGeracao, formatoData, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 152, 157, reg.Arquivo.DataHoraGeracao, formatoHora, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 158, 163, reg.Arquivo.Sequencia);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 164, 166, reg.Arquivo.Layout);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 167, 171, reg.Arquivo.Densidade);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 172, 191, reg.ReservadoBanco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 192, 211, reg.ReservadoEmpresa);
            // This is the last field and ends at column 240, so the line keeps exactly the 240
            // characters it started with.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 212, 240, reg.Cnab3);

            return codigoLinha;
        }

        /// <summary>
        /// Builds the batch header. From column 19 its fields sit one column to the right of the
        /// file header's matching fields, because the inscription number here is 15 columns wide,
        /// not 14. The two builders therefore cannot share a column map.
        /// </summary>
        private static string sicrediHeaderLote(Cnab240HeaderLote reg)
        {
            string codigoLinha = new string(' ', 240);

            codigoLinha = Util.Tool.inserirString(codigoLinha, 1, 3, reg.Controle.Banco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 4, 7, reg.Controle.Lote);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 8, 8, reg.Controle.Registro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 9, 9, reg.Servico.Operacao);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 10, 11, reg.Servico.TipoServico);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 12, 13, reg.Servico.Cnab);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 14, 16, reg.Servico.LayoutLote);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 17, 17, reg.Cnab);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 18, 18, reg.Empresa.Inscricao.Tipo);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 19, 33, reg.Empresa.Inscricao.Numero);
            // Columns 34 to 53 are written as empty, not from Convenio as in the file header.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 34, 53, string.Empty);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 54, 58, reg.Empresa.ContaCorrente.Agencia.Codigo);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 59, 59, reg.Empresa.ContaCorrente.Agencia.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 60, 71, reg.Empresa.ContaCorrente.Conta.Numero);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 72, 72, reg.Empresa.ContaCorrente.Conta.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 73, 73, reg.Empresa.ContaCorrente.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 74, 103, reg.Empresa.Nome);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 104, 143, reg.Informacao1);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 144, 183, reg.Informacao2);
            // The remittance number takes 8 columns here, while the file header's Sequencia takes
            // 6 (158 to 163).
            codigoLinha = Util.Tool.inserirString(codigoLinha, 184, 191, reg.ControleCobranca.NumRemessaRetorno);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 192, 199, reg.ControleCobranca.DataGravacao, formatoData, false);
            // DataCredito is formatted the same way as DataGravacao. Both are 8-column ddMMyyyy
            // fields.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 200, 207, reg.DataCredito, formatoData, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 208, 240, reg.Cnab2);

            return codigoLinha;
        }

        /// <summary>
        /// Builds segment P, the title record. The check digit reads reg.Empresa.ContaCorrente,
        /// while the line below writes reg.ContaCorrente, a separate property, so both objects must
        /// be filled. Agencia.Dv and Convenio are strings turned into ints for the calculation, and
        /// the year comes from the due date, not from the emission date.
        /// </summary>
        private static string sicrediSegmentoP(Cnab240SegmentoP reg)
        {
            // The check digit is computed and stored on the record before the line is built, so it
            // is written back into the caller's object as a side effect of serialising.
            reg.NossoNumero.NumTituloDv = mod11SicrediNossoNumero(reg.Empresa.ContaCorrente.Agencia.Codigo, reg.Empresa.ContaCorrente.Agencia.Dv.toInt(), reg.Empresa.Convenio.toInt(), reg.DataVencimento.Year, reg.NossoNumero.NumTitulo);

            // Template is built after the check digit call, so a failure in that call throws
            // before any line is produced for this title.
            string codigoLinha = new string(' ', 240);

            codigoLinha = Util.Tool.inserirString(codigoLinha, 1, 3, reg.Controle.Banco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 4, 7, reg.Controle.Lote);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 8, 8, reg.Controle.Registro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 9, 13, reg.Servico.NumRegistro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 14, 14, reg.Servico.Segmento);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 15, 15, reg.Servico.Cnab);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 16, 17, reg.Servico.CodMovimento);
            // Agency 5 columns, agency digit 1, account 12, account digit 1, then one digit for
            // the agency and account pair. Q and R use the same split for the debit account.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 18, 22, reg.ContaCorrente.Agencia.Codigo);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 23, 23, reg.ContaCorrente.Agencia.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 24, 35, reg.ContaCorrente.Conta.Numero);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 36, 36, reg.ContaCorrente.Conta.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 37, 37, reg.ContaCorrente.Dv);
            // NumTitulo goes into the 20-column field without its check digit. The digit computed
            // above uses only the last five digits of this same number.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 38, 57, reg.NossoNumero.NumTitulo);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 58, 58, reg.CaracteristicaCobranca.Carteira);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 59, 59, reg.CaracteristicaCobranca.Cadastramento);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 60, 60, reg.CaracteristicaCobranca.Documento);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 61, 61, reg.CaracteristicaCobranca.EmissaoBoleto);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 62, 62, reg.CaracteristicaCobranca.DistribBoleto);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 63, 77, reg.NumDocumento);
            // Each date field here uses formatoData and takes 8 columns: due date 78 to 85,
            // emission date 110 to 117, interest and discount dates at 119 and 143.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 78, 85, reg.DataVencimento, formatoData, false);
            // Monetary fields use 2 implied decimals with no separator, so 123.45 is written as
            // 000000000012345 in 15 columns.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 86, 100, reg.ValorTitulo, 2, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 101, 105, reg.AgenciaCobradora);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 106, 106, reg.Dv);
            // Fixed numeric values written straight into the layout rather than taken from the
            // record: 3 here, and 1 and 60 at columns 224 to 227.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 107, 108, 3);
            // Aceite is a single column, so only a one-character value fits.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 109, 109, reg.Aceite);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 110, 117, reg.DataEmissao, formatoData, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 118, 118, reg.Juros.CodJurosMora);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 119, 126, reg.Juros.DataJurosMora, formatoData, false);
            // Interest amount, with the same 15-column, 2-implied-decimal format as ValorTitulo.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 127, 141, reg.Juros.JurosMora, 2, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 142, 142, reg.Desconto.CodDesconto);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 143, 150, reg.Desconto.DataDesconto, formatoData, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 151, 165, reg.Desconto.ValorDesconto, 2, false);
            // IOF and abatement amounts follow the same 15-column money format, filling 166 to 195
            // with no gap between them.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 166, 180, reg.ValorIof, 2, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 181, 195, reg.ValorAbatimento, 2, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 196, 220, reg.UsoBeneficiario);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 221, 221, reg.CodProtesto);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 222, 223, reg.PrazoProtesto);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 224, 224, 1);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 225, 227, 60);
            // CodMoeda takes 2 columns and NumContrato 10, then column 240 is the last single
            // character of the record.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 228, 229, reg.CodMoeda);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 230, 239, reg.NumContrato);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 240, 240, reg.Cnab);

            return codigoLinha;
        }

        /// <summary>
        /// Builds segment Q, the payer and guarantor record. Columns 1 to 17 repeat the control and
        /// service prefix used by P, R and S.
        /// </summary>
        private static string sicrediSegmentoQ(Cnab240SegmentoQ reg)
        {
            string codigoLinha = new string(' ', 240);

            codigoLinha = Util.Tool.inserirString(codigoLinha, 1, 3, reg.Controle.Banco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 4, 7, reg.Controle.Lote);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 8, 8, reg.Controle.Registro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 9, 13, reg.Servico.NumRegistro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 14, 14, reg.Servico.Segmento);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 15, 15, reg.Servico.Cnab);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 16, 17, reg.Servico.CodMovimento);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 18, 18, reg.DadosPagador.TipoInscricao);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 19, 33, reg.DadosPagador.NumInscricao);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 34, 73, reg.DadosPagador.Nome);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 74, 113, reg.DadosPagador.Endereco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 114, 128, reg.DadosPagador.Bairro);
            // The postal code is split into a 5-column prefix and a 3-column suffix, so the caller
            // stores the two parts separately.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 129, 133, reg.DadosPagador.Cep);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 134, 136, reg.DadosPagador.SufixoCep);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 137, 151, reg.DadosPagador.Cidade);
            // State takes 2 columns. Cidade before it is limited to 15 columns and Bairro to 15,
            // shorter than the 40-column name and address.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 152, 153, reg.DadosPagador.Uf);
            // Guarantor inscription type, number and name mirror the payer's 1, 15 and 40 column
            // layout at 18 to 73.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 154, 154, reg.SacadorAvalista.TipoInscricao);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 155, 169, reg.SacadorAvalista.NumInscricao);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 170, 209, reg.SacadorAvalista.Nome);
            // Correspondent bank code (3) and its nosso número (20) come straight from the record,
            // followed by an 8-column Cnab field that closes the line.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 210, 212, reg.CodigoCorrespondenteCompensacao);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 213, 232, reg.NossoNumeroBancoCorrespondente);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 233, 240, reg.Cnab);

            return codigoLinha;
        }
        /// <summary>
        /// Builds segment R. Its fine uses the same juros type as P's interest (code, date,
        /// amount), and it carries two more discounts shaped like P's first discount.
        /// </summary>
        private static string sicrediSegmentoR(Cnab240SegmentoR reg)
        {
            string codigoLinha = new string(' ', 240);

            codigoLinha = Util.Tool.inserirString(codigoLinha, 1, 3, reg.Controle.Banco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 4, 7, reg.Controle.Lote);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 8, 8, reg.Controle.Registro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 9, 13, reg.Servico.NumRegistro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 14, 14, reg.Servico.Segmento);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 15, 15, reg.Servico.Cnab);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 16, 17, reg.Servico.CodMovimento);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 18, 18, reg.Desconto2.CodDesconto);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 19, 26, reg.Desconto2.DataDesconto, formatoData, false);
            // Discount 2 and discount 3 each take 24 columns: 1 for the code, 8 for the date and
            // 15 for the amount.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 27, 41, reg.Desconto2.ValorDesconto, 2, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 42, 42, reg.Desconto3.CodDesconto);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 43, 50, reg.Desconto3.DataDesconto, formatoData, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 51, 65, reg.Desconto3.ValorDesconto, 2, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 66, 66, reg.Multa.CodJurosMora);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 67, 74, reg.Multa.DataJurosMora, formatoData, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 75, 89, reg.Multa.JurosMora, 2, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 90, 99, reg.InformacaoPagador);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 100, 139, reg.Informacao3);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 140, 179, reg.Informacao4);
            // Here Cnab fills 20 columns (180 to 199) between the free text and the payment limit
            // date.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 180, 199, reg.Cnab);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 200, 207, reg.DataLimitePagamento, formatoData, false);
            // Debit account: bank 3 columns, then agency, account and digits in the same 5, 1, 12,
            // 1, 1 split as P's beneficiary account.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 208, 210, reg.ContaDebito.Banco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 211, 215, reg.ContaDebito.Agencia.Codigo);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 216, 216, reg.ContaDebito.Agencia.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 217, 228, reg.ContaDebito.Conta.Numero);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 229, 229, reg.ContaDebito.Conta.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 230, 230, reg.ContaDebito.Dv);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 231, 231, reg.IdentEmissaoAvisoDebito);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 232, 240, reg.Cnab2);

            return codigoLinha;
        }

        /// <summary>
        /// Builds segment S. Only the branch on TipoImpressao below differs between its two forms.
        /// The prefix up to column 17 is written the same way for both.
        /// </summary>
        private static string sicrediSegmentoS(Cnab240SegmentoS reg)
        {
            string codigoLinha = new string(' ', 240);

            codigoLinha = Util.Tool.inserirString(codigoLinha, 1, 3, reg.Controle.Banco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 4, 7, reg.Controle.Lote);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 8, 8, reg.Controle.Registro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 9, 13, reg.Servico.NumRegistro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 14, 14, reg.Servico.Segmento);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 15, 15, reg.Servico.Cnab);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 16, 17, reg.Servico.CodMovimento);

            // Simple and TooFolha use the line/message layout with a font field. Every other print
            // type uses five 40-column information blocks instead, so the column map depends on
            // TipoImpressao.
            if (reg.TipoImpressao.Equals(Cnab240SegmentoS.IdentificadorImpressao.Simples)
              || reg.TipoImpressao.Equals(Cnab240SegmentoS.IdentificadorImpressao.TooFolha))
            {
                // The print type's numeric value is written into one column in both branches, so
                // only single-digit values keep their full value.
                codigoLinha = Util.Tool.inserirString(codigoLinha, 18, 18, reg.TipoImpressao.toInt());
                // NumLinha takes 2 columns and Mensagem 80.
                codigoLinha = Util.Tool.inserirString(codigoLinha, 19, 20, reg.NumLinha);
                codigoLinha = Util.Tool.inserirString(codigoLinha, 21, 100, reg.Mensagem);
                // Informacao5 gets 60 columns in this branch but only 40 (19 to 58) in the other,
                // so the same property is cut at different lengths depending on the print type.
                codigoLinha = Util.Tool.inserirString(codigoLinha, 101, 160, reg.Informacao5);
                codigoLinha = Util.Tool.inserirString(codigoLinha, 161, 162, reg.TipoFonte);
                // Cnab fills the remaining 78 columns to 240.
                codigoLinha = Util.Tool.inserirString(codigoLinha, 163, 240, reg.Cnab);
            }
            else
            {
                codigoLinha = Util.Tool.inserirString(codigoLinha, 18, 18, reg.TipoImpressao.toInt());
                // Five consecutive 40-column blocks cover 19 to 218 with no gap. For example,
                // Informacao7 starts at 19 + 2 × 40 = 99.
                codigoLinha = Util.Tool.inserirString(codigoLinha, 19, 58, reg.Informacao5);
                codigoLinha = Util.Tool.inserirString(codigoLinha, 59, 98, reg.Informacao6);
                codigoLinha = Util.Tool.inserirString(codigoLinha, 99, 138, reg.Informacao7);
                codigoLinha = Util.Tool.inserirString(codigoLinha, 139, 178, reg.Informacao8);
                codigoLinha = Util.Tool.inserirString(codigoLinha, 179, 218, reg.Informacao9);
                // The last 22 columns are filler from reg.Cnab.
                codigoLinha = Util.Tool.inserirString(codigoLinha, 219, 240, reg.Cnab);
            }

            return codigoLinha;
        }

        /// <summary>
        /// Builds the batch trailer. Each of the four collection categories has a 6-column title
        /// count followed by a 17-column total with 2 implied decimals, so each pair takes 23
        /// columns. For example, simple totals use 24 to 46 and linked totals use 47 to 69.
        /// </summary>
        private static string sicrediTraillerLote(Cnab240TraillerLote reg)
        {
            string codigoLinha = new string(' ', 240);

            codigoLinha = Util.Tool.inserirString(codigoLinha, 1, 3, reg.Controle.Banco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 4, 7, reg.Controle.Lote);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 8, 8, reg.Controle.Registro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 9, 17, reg.Cnab);
            // Record count of the batch, 6 columns, taken as given and not counted from the lines
            // written.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 18, 23, reg.QtdeRegistros);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 24, 29, reg.TotalCobrancaSimples.QtdeTitulos);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 30, 46, reg.TotalCobrancaSimples.ValorTitulos, 2, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 47, 52, reg.TotalCobrancaVinculada.QtdeTitulos);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 53, 69, reg.TotalCobrancaVinculada.ValorTitulos, 2, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 70, 75, reg.TotalCobrancaCaucionada.QtdeTitulos);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 76, 92, reg.TotalCobrancaCaucionada.ValorTitulos, 2, false);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 93, 98, reg.TotalCobrancaDescontada.QtdeTitulos);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 99, 115, reg.TotalCobrancaDescontada.ValorTitulos, 2, false);
            // NumAviso takes 8 columns, and Cnab2 fills the remaining 117 columns to 240.
            codigoLinha = Util.Tool.inserirString(codigoLinha, 116, 123, reg.NumAviso);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 124, 240, reg.Cnab2);

            return codigoLinha;
        }

        /// <summary>
        /// Builds the file trailer. It has three 6-column counts from Totais (batches, records,
        /// reconciliation accounts), and Cnab2 fills the remaining 205 columns.
        /// </summary>
        private static string sicrediTrailler(Cnab240Trailler reg)
        {
            string codigoLinha = new string(' ', 240);

            codigoLinha = Util.Tool.inserirString(codigoLinha, 1, 3, reg.Controle.Banco);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 4, 7, reg.Controle.Lote);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 8, 8, reg.Controle.Registro);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 9, 17, reg.Cnab);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 18, 23, reg.Totais.QtdeLotes);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 24, 29, reg.Totais.QtdeRegistros);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 30, 35, reg.Totais.QtdeContasConciliacao);
            codigoLinha = Util.Tool.inserirString(codigoLinha, 36, 240, reg.Cnab2);

            return codigoLinha;
        }

        /// <summary>
        /// Returns a single digit from 0 to 9. The caller passes the agency's Dv as posto and
        /// Convenio as codCedente, so any int fits these parameters, but only their last digits
        /// reach the sum.
        /// </summary>
        private static int mod11SicrediNossoNumero(int codAgencia, int posto, int codCedente, int ano, long nossoNumero)
        {
            string numero;
            // Weights are indexed by the digit's position from the left, so the 19-digit composite
            // below must keep its exact length; a shorter or longer string misaligns or overruns
            // this array.
            int[] multiplicador = new int[] { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            // soma starts at 0 and collects one digit-times-weight product per position. digito is
            // overwritten before it is returned.
            int digito = 0, soma = 0;

            // Composite key: agency (4) + posto (2) + cedente (5) + two-digit year + the literal
            // "2" + sequence (5) = 19 digits. Each part is left-padded then cut to its rightmost
            // digits, so 2024 becomes "24" and a sequence of 123456 becomes "23456".
            numero = codAgencia.ToString().PadLeft(4, '0').right(4) + posto.ToString().PadLeft(2, '0').right(2) + codCedente.ToString().PadLeft(5, '0').right(5) + ano.ToString().PadLeft(2, '0').right(2) + "2" + nossoNumero.ToString().PadLeft(5, '0').right(5);

            // The loop direction does not matter for the sum; each digit is multiplied by the
            // weight at its own index. A non-digit character here makes Convert.ToInt32 throw.
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                // Substring takes one character at index i. After padding, only digits are
                // expected here, but a negative input keeps its minus sign and can reach this
                // conversion.
                int valor = Convert.ToInt32(numero.Substring(i, 1));
                // Worked step: if index 3 holds 7, its weight is 9 and it adds 63, and if the last
                // digit (index 18) is 5, its weight 2 adds 10.
                soma = soma + (valor * multiplicador[i]);
            }
            // Remainders 0 and 1 give 11 and 10, which are folded to 0 below. Example: soma = 100
            // gives 100 % 11 = 1, so 11 - 1 = 10, which becomes 0.
            digito = 11 - (soma % 11);

            // Example: soma = 98 gives 98 % 11 = 10, and 11 - 10 = 1, which is returned as is.
            // Only remainders 0 and 1 lead to the values above 9 caught here.
            if (digito > 9)
                return 0;
            else
                return digito;
        }
    }
}
