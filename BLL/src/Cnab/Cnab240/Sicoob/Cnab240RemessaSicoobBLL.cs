/*
 * Builds a SICOOB CNAB 240 remittance file from a filled layout object and writes it to disk as
 * fixed-width lines of 240 characters. processarArquivoSicoob drives the order: the file header,
 * then the batch header, then for each segment P its linked Q, R and S records, then the batch
 * trailer and the file trailer. Each private builder starts from 240 spaces and places every field
 * by start and end column through inserirString. Segment P is the only builder that changes its
 * input, storing the check digit that mod11SicoobNossoNumero computes.
 */
using Entity.Cnab;
using Entity.Cnab.Cnab240;
using System;
using System.IO;
using System.Text;
using System.Windows;
using Util;
using Util.Extensions;

namespace BLL.Cnab.Cnab240.Sicoob
{
    /// <summary>
    /// Holds no instance state: every member is static or const, so the class is used without
    /// creating an instance.
    /// </summary>
    public class Cnab240RemessaSicoobBLL
    {
        #region Atributos

        /// <summary>
        /// Two-digit day, two-digit month and four-digit year, eight characters in all, used for
        /// every 8-column date field below.
        /// </summary>
        const string formatoData = "ddMMyyyy";
        /// <summary>
        /// Hour, minute and second in 24-hour form, six characters, used only for columns 152-157
        /// of the file header.
        /// </summary>
        const string formatoHora = "HHmmss";

        #endregion

        /// <summary>
        /// Writes into the folder caminho and returns the file's base name without ".REM". The name
        /// is the local time as yyMMddHHmmss, so two calls in the same second produce the same
        /// name, and the second call overwrites the first file. The caller must fill every object
        /// the builders read; a null Q, R or S under a segment P raises an exception partway
        /// through the file.
        /// </summary>
        public static string processarArquivoSicoob(Cnab240LayoutRemessa cnab, string caminho)
        {
            // Set before sicoobHeader runs because that builder copies NomeBanco into columns
            // 103-132, so any value the caller put there is replaced.
            cnab.Header.NomeBanco = "SICOOB";

            string nomeArquivo = DateTime.Now.ToString("yyMMddHHmmss");

            // Create truncates a file that already has this name, so none of its old content
            // remains after the new content. The file is written in the system's
            // default ANSI code page.
            StreamWriter _arquivoGerado = new StreamWriter(new FileStream(caminho + "\\" + nomeArquivo + ".REM", FileMode.Create, FileAccess.ReadWrite), Encoding.Default);

            string _linha;

            // Records go out in a fixed order: file header, batch header, detail segments, batch
            // trailer, file trailer, with WriteLine ending each 240-character record.
            _linha = sicoobHeader(cnab.Header);
            _arquivoGerado.WriteLine(_linha);

            _linha = sicoobHeaderLote(cnab.HeaderLote);
            _arquivoGerado.WriteLine(_linha);

            // Q is reached through P, and R and S through Q, so each title produces four
            // consecutive lines. Sequence numbers and totals are not computed here, so the trailer
            // counts in cnab must already match the number of segments.
            foreach (Cnab240SegmentoP seg in cnab.Cnab240SegmentoP)
            {
                _linha = sicoobSegmentoP(seg);
                _arquivoGerado.WriteLine(_linha);

                _linha = sicoobSegmentoQ(seg.Cnab240SegmentoQ);
                _arquivoGerado.WriteLine(_linha);

                _linha = sicoobSegmentoR(seg.Cnab240SegmentoQ.Cnab240SegmentoR);
                _arquivoGerado.WriteLine(_linha);

                _linha = sicoobSegmentoS(seg.Cnab240SegmentoQ.Cnab240SegmentoR.Cnab240SegmentoS);
                _arquivoGerado.WriteLine(_linha);
            }

            // Record and title counts and amounts are written exactly as found in
            // cnab.TraillerLote.
            _linha = sicoobTraillerLote(cnab.TraillerLote);
            _arquivoGerado.WriteLine(_linha);

            _linha = sicoobTrailler(cnab.Trailler);
            _arquivoGerado.WriteLine(_linha);
            // Close flushes the buffered text and releases the file, so the last records reach
            // disk only after this call.
            _arquivoGerado.Close();

            return nomeArquivo;
        }

        /// <summary>
        /// Builds the file header line from the company's registration, agency and account data.
        /// The date and time columns both come from DataHoraGeracao, so they describe one moment.
        /// </summary>
        private static string sicoobHeader(Cnab240Header reg)
        {
            string _r = new string(' ', 240);
            _r = _r.inserirString(1, 3, reg.Controle.Banco);
            _r = _r.inserirString(4, 7, reg.Controle.Lote);
            _r = _r.inserirString(8, 8, reg.Controle.Registro);
            _r = _r.inserirString(9, 17, reg.Cnab);
            _r = _r.inserirString(18, 18, reg.Empresa.Inscricao.Tipo);
            _r = _r.inserirString(19, 32, reg.Empresa.Inscricao.Numero);
            // Columns 33-52 get an empty value rather than any entity field.
            _r = _r.inserirString(33, 52, string.Empty);
            _r = _r.inserirString(53, 57, reg.Empresa.ContaCorrente.Agencia.Codigo);
            _r = _r.inserirString(58, 58, reg.Empresa.ContaCorrente.Agencia.Dv);
            _r = _r.inserirString(59, 70, reg.Empresa.ContaCorrente.Conta.Numero);
            _r = _r.inserirString(71, 71, reg.Empresa.ContaCorrente.Conta.Dv);
            // Column 72 is always "0", whatever the input.
            _r = _r.inserirString(72, 72, "0");
            _r = _r.inserirString(73, 102, reg.Empresa.Nome);
            _r = _r.inserirString(103, 132, reg.NomeBanco);
            _r = _r.inserirString(133, 142, reg.Cnab2);
            _r = _r.inserirString(143, 143, reg.Arquivo.Codigo);
            _r = _r.inserirString(144, 151, reg.Arquivo.DataHoraGeracao, formatoData, false);
            _r = _r.inserirString(152, 157, reg.Arquivo.DataHoraGeracao, formatoHora, false);
            _r = _r.inserirString(158, 163, reg.Arquivo.Sequencia);
            _r = _r.inserirString(164, 166, reg.Arquivo.Layout);
            // Columns 167-171 take the integer 0, not a field of reg.
            _r = _r.inserirString(167, 171, 0);
            _r = _r.inserirString(172, 191, reg.ReservadoBanco);
            _r = _r.inserirString(192, 211, reg.ReservadoEmpresa);
            _r = _r.inserirString(212, 240, reg.Cnab3);

            return _r;
        }

        /// <summary>
        /// Builds the batch header. Its layout is shifted by one column from the file header: the
        /// registration number spans 19-33 instead of 19-32, so the agency starts at 54, and column
        /// 73 carries ContaCorrente.Dv, which the file header does not write.
        /// </summary>
        private static string sicoobHeaderLote(Cnab240HeaderLote reg)
        {
            string _r = new string(' ', 240);
            _r = _r.inserirString(1, 3, reg.Controle.Banco);
            _r = _r.inserirString(4, 7, reg.Controle.Lote);
            _r = _r.inserirString(8, 8, reg.Controle.Registro);
            _r = _r.inserirString(9, 9, reg.Servico.Operacao);
            _r = _r.inserirString(10, 11, reg.Servico.TipoServico);
            _r = _r.inserirString(12, 13, reg.Servico.Cnab);
            _r = _r.inserirString(14, 16, reg.Servico.LayoutLote);
            _r = _r.inserirString(17, 17, reg.Cnab);
            _r = _r.inserirString(18, 18, reg.Empresa.Inscricao.Tipo);
            _r = _r.inserirString(19, 33, reg.Empresa.Inscricao.Numero);
            _r = _r.inserirString(34, 53, string.Empty);
            _r = _r.inserirString(54, 58, reg.Empresa.ContaCorrente.Agencia.Codigo);
            _r = _r.inserirString(59, 59, reg.Empresa.ContaCorrente.Agencia.Dv);
            _r = _r.inserirString(60, 71, reg.Empresa.ContaCorrente.Conta.Numero);
            _r = _r.inserirString(72, 72, reg.Empresa.ContaCorrente.Conta.Dv);
            _r = _r.inserirString(73, 73, reg.Empresa.ContaCorrente.Dv);
            _r = _r.inserirString(74, 103, reg.Empresa.Nome);
            _r = _r.inserirString(104, 143, reg.Informacao1);
            _r = _r.inserirString(144, 183, reg.Informacao2);
            _r = _r.inserirString(184, 191, reg.ControleCobranca.NumRemessaRetorno);
            // Recording date and credit date are separate fields, taken from ControleCobranca and
            // from the batch header itself.
            _r = _r.inserirString(192, 199, reg.ControleCobranca.DataGravacao, formatoData, false);
            _r = _r.inserirString(200, 207, reg.DataCredito, formatoData, false);
            _r = _r.inserirString(208, 240, reg.Cnab2);

            return _r;
        }

        /// <summary>
        /// Builds the segment P line with the title's own data: number, due date, amount, interest,
        /// first discount, protest and write-off settings.
        /// </summary>
        private static string sicoobSegmentoP(Cnab240SegmentoP reg)
        {
            // The check digit is computed first because column 47 writes it. It is stored back
            // into reg, so the caller's object keeps it after the call. The inputs are the company
            // agency, the convenio converted with toInt, its digit, and the title number.
            reg.NossoNumero.NumTituloDv = mod11SicoobNossoNumero(reg.Empresa.ContaCorrente.Agencia.Codigo, reg.Empresa.Convenio.toInt(), reg.Empresa.DigitoConvenio, reg.NossoNumero.NumTitulo);

            string _r = new string(' ', 240);
            _r = _r.inserirString(1, 3, reg.Controle.Banco);
            _r = _r.inserirString(4, 7, reg.Controle.Lote);
            _r = _r.inserirString(8, 8, reg.Controle.Registro);
            _r = _r.inserirString(9, 13, reg.Servico.NumRegistro);
            _r = _r.inserirString(14, 14, reg.Servico.Segmento);
            _r = _r.inserirString(15, 15, reg.Servico.Cnab);
            _r = _r.inserirString(16, 17, reg.Servico.CodMovimento);
            _r = _r.inserirString(18, 22, reg.ContaCorrente.Agencia.Codigo);
            _r = _r.inserirString(23, 23, reg.ContaCorrente.Agencia.Dv);
            _r = _r.inserirString(24, 35, reg.ContaCorrente.Conta.Numero);
            _r = _r.inserirString(36, 36, reg.ContaCorrente.Conta.Dv);
            _r = _r.inserirString(37, 37, reg.ContaCorrente.Dv);
            // The title number takes nine columns, 38-46, while its check digit is computed over
            // the number formatted to seven positions. The return reader takes these same nine
            // columns.
            _r = _r.inserirString(38, 46, reg.NossoNumero.NumTitulo);
            _r = _r.inserirString(47, 47, reg.NossoNumero.NumTituloDv);
            _r = _r.inserirString(48, 49, reg.NossoNumero.Parcela);
            _r = _r.inserirString(50, 51, reg.NossoNumero.Modalidade);
            _r = _r.inserirString(52, 52, reg.NossoNumero.TipoFormulario);
            _r = _r.inserirString(53, 57, reg.NossoNumero.Espaco);
            _r = _r.inserirString(58, 58, reg.CaracteristicaCobranca.Carteira);
            _r = _r.inserirString(59, 59, reg.CaracteristicaCobranca.Cadastramento);
            _r = _r.inserirString(60, 60, reg.CaracteristicaCobranca.Documento);
            _r = _r.inserirString(61, 61, reg.CaracteristicaCobranca.EmissaoBoleto);
            _r = _r.inserirString(62, 62, reg.CaracteristicaCobranca.DistribBoleto);
            _r = _r.inserirString(63, 77, reg.NumDocumento);
            _r = _r.inserirString(78, 85, reg.DataVencimento, formatoData, false);
            // Every amount in this file passes 2 to inserirString; the return reader divides the
            // matching fields by 100.
            _r = _r.inserirString(86, 100, reg.ValorTitulo, 2, false);
            _r = _r.inserirString(101, 105, reg.AgenciaCobradora);
            _r = _r.inserirString(106, 106, reg.Dv);
            _r = _r.inserirString(107, 108, reg.EspecieTitulo);
            _r = _r.inserirString(109, 109, reg.Aceite);
            _r = _r.inserirString(110, 117, reg.DataEmissao, formatoData, false);
            _r = _r.inserirString(118, 118, reg.Juros.CodJurosMora);
            _r = _r.inserirString(119, 126, reg.Juros.DataJurosMora, formatoData, false);
            _r = _r.inserirString(127, 141, reg.Juros.JurosMora, 2, false);
            _r = _r.inserirString(142, 142, reg.Desconto.CodDesconto);
            _r = _r.inserirString(143, 150, reg.Desconto.DataDesconto, formatoData, false);
            _r = _r.inserirString(151, 165, reg.Desconto.ValorDesconto, 2, false);
            _r = _r.inserirString(166, 180, reg.ValorIof, 2, false);
            _r = _r.inserirString(181, 195, reg.ValorAbatimento, 2, false);
            _r = _r.inserirString(196, 220, reg.UsoBeneficiario);
            _r = _r.inserirString(221, 221, reg.CodProtesto);
            _r = _r.inserirString(222, 223, reg.PrazoProtesto);
            _r = _r.inserirString(224, 224, reg.CodBaixaDevolucao);
            _r = _r.inserirString(225, 227, reg.PrazoBaixaDevolucao);
            _r = _r.inserirString(228, 229, reg.CodMoeda);
            _r = _r.inserirString(230, 239, reg.NumContrato);
            _r = _r.inserirString(240, 240, reg.Cnab);

            return _r;
        }

        /// <summary>
        /// Builds the segment Q line with the payer's registration, name and address and the
        /// guarantor's data. The postal code is split into a 5-column part and a 3-column suffix.
        /// </summary>
        private static string sicoobSegmentoQ(Cnab240SegmentoQ reg)
        {
            string _r = new string(' ', 240);
            _r = _r.inserirString(1, 3, reg.Controle.Banco);
            _r = _r.inserirString(4, 7, reg.Controle.Lote);
            _r = _r.inserirString(8, 8, reg.Controle.Registro);
            _r = _r.inserirString(9, 13, reg.Servico.NumRegistro);
            _r = _r.inserirString(14, 14, reg.Servico.Segmento);
            _r = _r.inserirString(15, 15, reg.Servico.Cnab);
            _r = _r.inserirString(16, 17, reg.Servico.CodMovimento);
            _r = _r.inserirString(18, 18, reg.DadosPagador.TipoInscricao);
            _r = _r.inserirString(19, 33, reg.DadosPagador.NumInscricao);
            _r = _r.inserirString(34, 73, reg.DadosPagador.Nome);
            _r = _r.inserirString(74, 113, reg.DadosPagador.Endereco);
            _r = _r.inserirString(114, 128, reg.DadosPagador.Bairro);
            _r = _r.inserirString(129, 133, reg.DadosPagador.Cep);
            _r = _r.inserirString(134, 136, reg.DadosPagador.SufixoCep);
            _r = _r.inserirString(137, 151, reg.DadosPagador.Cidade);
            _r = _r.inserirString(152, 153, reg.DadosPagador.Uf);
            _r = _r.inserirString(154, 154, reg.SacadorAvalista.TipoInscricao);
            _r = _r.inserirString(155, 169, reg.SacadorAvalista.NumInscricao);
            _r = _r.inserirString(170, 209, reg.SacadorAvalista.Nome);
            _r = _r.inserirString(210, 212, reg.CodigoCorrespondenteCompensacao);
            _r = _r.inserirString(213, 232, reg.NossoNumeroBancoCorrespondente);
            _r = _r.inserirString(233, 240, reg.Cnab);

            return _r;
        }

        /// <summary>
        /// Builds the segment R line with the second and third discounts, the fine, message text
        /// and a debit account.
        /// </summary>
        private static string sicoobSegmentoR(Cnab240SegmentoR reg)
        {
            string _r = new string(' ', 240);
            _r = _r.inserirString(1, 3, reg.Controle.Banco);
            _r = _r.inserirString(4, 7, reg.Controle.Lote);
            _r = _r.inserirString(8, 8, reg.Controle.Registro);
            _r = _r.inserirString(9, 13, reg.Servico.NumRegistro);
            _r = _r.inserirString(14, 14, reg.Servico.Segmento);
            _r = _r.inserirString(15, 15, reg.Servico.Cnab);
            _r = _r.inserirString(16, 17, reg.Servico.CodMovimento);
            _r = _r.inserirString(18, 18, reg.Desconto2.CodDesconto);
            _r = _r.inserirString(19, 26, reg.Desconto2.DataDesconto, formatoData, false);
            _r = _r.inserirString(27, 41, reg.Desconto2.ValorDesconto, 2, false);
            _r = _r.inserirString(42, 42, reg.Desconto3.CodDesconto);
            _r = _r.inserirString(43, 50, reg.Desconto3.DataDesconto, formatoData, false);
            _r = _r.inserirString(51, 65, reg.Desconto3.ValorDesconto, 2, false);
            // The fine uses a type whose members are named CodJurosMora, DataJurosMora and
            // JurosMora, the same shape segment P uses for interest.
            _r = _r.inserirString(66, 66, reg.Multa.CodJurosMora);
            _r = _r.inserirString(67, 74, reg.Multa.DataJurosMora, formatoData, false);
            _r = _r.inserirString(75, 89, reg.Multa.JurosMora, 2, false);
            _r = _r.inserirString(90, 99, reg.InformacaoPagador);
            _r = _r.inserirString(100, 139, reg.Informacao3);
            _r = _r.inserirString(140, 179, reg.Informacao4);
            _r = _r.inserirString(180, 199, reg.Cnab);
            _r = _r.inserirString(200, 207, reg.DataLimitePagamento, formatoData, false);
            _r = _r.inserirString(208, 210, reg.ContaDebito.Banco);
            _r = _r.inserirString(211, 215, reg.ContaDebito.Agencia.Codigo);
            _r = _r.inserirString(216, 216, reg.ContaDebito.Agencia.Dv);
            _r = _r.inserirString(217, 228, reg.ContaDebito.Conta.Numero);
            _r = _r.inserirString(229, 229, reg.ContaDebito.Conta.Dv);
            _r = _r.inserirString(230, 230, reg.ContaDebito.Dv);
            _r = _r.inserirString(231, 231, reg.IdentEmissaoAvisoDebito);
            _r = _r.inserirString(232, 240, reg.Cnab2);

            return _r;
        }

        /// <summary>
        /// Builds the segment S line. Columns 1-17 match the other segments; the layout of the rest
        /// depends on TipoImpressao.
        /// </summary>
        private static string sicoobSegmentoS(Cnab240SegmentoS reg)
        {
            string _r = new string(' ', 240);
            _r = _r.inserirString(1, 3, reg.Controle.Banco);
            _r = _r.inserirString(4, 7, reg.Controle.Lote);
            _r = _r.inserirString(8, 8, reg.Controle.Registro);
            _r = _r.inserirString(9, 13, reg.Servico.NumRegistro);
            _r = _r.inserirString(14, 14, reg.Servico.Segmento);
            _r = _r.inserirString(15, 15, reg.Servico.Cnab);
            _r = _r.inserirString(16, 17, reg.Servico.CodMovimento);

            // If TipoImpressao is either of these two values, the line holds a line number, a
            // 140-column message and a font code. Any other value gets five 40-column information
            // fields in columns 19-218. Both branches write the numeric value of TipoImpressao at
            // column 18.
            if (reg.TipoImpressao.Equals(Cnab240SegmentoS.IdentificadorImpressao.SegmentoMensagem) || reg.TipoImpressao.Equals(Cnab240SegmentoS.IdentificadorImpressao.BBTornaMaisSimples))
            {
                _r = _r.inserirString(18, 18, reg.TipoImpressao.toInt());
                _r = _r.inserirString(19, 20, reg.NumLinha);
                _r = _r.inserirString(21, 160, reg.Mensagem);
                _r = _r.inserirString(161, 162, reg.TipoFonte);
                _r = _r.inserirString(163, 240, reg.Cnab);
            }
            else
            {
                _r = _r.inserirString(18, 18, reg.TipoImpressao.toInt());
                _r = _r.inserirString(19, 58, reg.Informacao5);
                _r = _r.inserirString(59, 98, reg.Informacao6);
                _r = _r.inserirString(99, 138, reg.Informacao7);
                _r = _r.inserirString(139, 178, reg.Informacao8);
                _r = _r.inserirString(179, 218, reg.Informacao9);
                _r = _r.inserirString(219, 240, reg.Cnab);
            }
            return _r;
        }

        /// <summary>
        /// Builds the batch trailer with the record count and four quantity-and-amount pairs:
        /// simple, linked, pledged and discounted collection. Each quantity is 6 columns and each
        /// amount 17.
        /// </summary>
        private static string sicoobTraillerLote(Cnab240TraillerLote reg)
        {
            string _r = new string(' ', 240);
            _r = _r.inserirString(1, 3, reg.Controle.Banco);
            _r = _r.inserirString(4, 7, reg.Controle.Lote);
            _r = _r.inserirString(8, 8, reg.Controle.Registro);
            _r = _r.inserirString(9, 17, reg.Cnab);
            _r = _r.inserirString(18, 23, reg.QtdeRegistros);
            _r = _r.inserirString(24, 29, reg.TotalCobrancaSimples.QtdeTitulos);
            _r = _r.inserirString(30, 46, reg.TotalCobrancaSimples.ValorTitulos, 2, false);
            _r = _r.inserirString(47, 52, reg.TotalCobrancaVinculada.QtdeTitulos);
            _r = _r.inserirString(53, 69, reg.TotalCobrancaVinculada.ValorTitulos, 2, false);
            _r = _r.inserirString(70, 75, reg.TotalCobrancaCaucionada.QtdeTitulos);
            _r = _r.inserirString(76, 92, reg.TotalCobrancaCaucionada.ValorTitulos, 2, false);
            _r = _r.inserirString(93, 98, reg.TotalCobrancaDescontada.QtdeTitulos);
            _r = _r.inserirString(99, 115, reg.TotalCobrancaDescontada.ValorTitulos, 2, false);
            _r = _r.inserirString(116, 123, reg.NumAviso);
            _r = _r.inserirString(124, 240, reg.Cnab2);

            return _r;
        }

        /// <summary>
        /// Builds the file trailer with the batch, record and reconciliation counts, six columns
        /// each, and Cnab2 filling columns 36-240.
        /// </summary>
        private static string sicoobTrailler(Cnab240Trailler reg)
        {
            string _r = new string(' ', 240);
            _r = _r.inserirString(1, 3, reg.Controle.Banco);
            _r = _r.inserirString(4, 7, reg.Controle.Lote);
            _r = _r.inserirString(8, 8, reg.Controle.Registro);
            _r = _r.inserirString(9, 17, reg.Cnab);
            _r = _r.inserirString(18, 23, reg.Totais.QtdeLotes);
            _r = _r.inserirString(24, 29, reg.Totais.QtdeRegistros);
            _r = _r.inserirString(30, 35, reg.Totais.QtdeContasConciliacao);
            _r = _r.inserirString(36, 240, reg.Cnab2);

            return _r;
        }

        /// <summary>
        /// Computes a modulo-11 digit over a 21-digit text. The text joins the agency (4 digits),
        /// the convenio (9), its digit (1) and the title number (7), each left-padded with zeros.
        /// Example: agency 1, convenio 2, digit 3 and number 4 give "000100000000230000004". The
        /// nonzero digits are 1 at index 3 (weight 7), 2 at index 12 (weight 3), 3 at index 13
        /// (weight 1) and 4 at index 20 (weight 3). The sum is 7+6+3+12 = 28, so the result is 11 -
        /// 6 = 5.
        /// </summary>
        private static int mod11SicoobNossoNumero(int codAgencia, int codCedente, int digitoCedente, long nossoNumero)
        {
            // There is one weight per digit, and the weights repeat 3, 1, 9, 7. A text longer than
            // 21 characters would index past this array.
            int[] peso = { 3, 1, 9, 7, 3, 1, 9, 7, 3, 1, 9, 7, 3, 1, 9, 7, 3, 1, 9, 7, 3 };
            int soma = 0, calculo = 0;
            string txtCodigo;

            txtCodigo = codAgencia.ToString().PadLeft(4, '0').right(4) + codCedente.ToString().PadLeft(9, '0').right(9) + digitoCedente.ToString().PadLeft(1, '0').right(1) + nossoNumero.ToString().PadLeft(7, '0').right(7);

            // The loop runs from the last digit to the first, but the order does not change the
            // sum, because each digit is multiplied by the weight at its own index.
            for (int i = txtCodigo.Length - 1; i >= 0; i--)
            {
                int num = Convert.ToInt32(txtCodigo.Substring(i, 1));
                soma += (num * peso[i]);
            }

            // Remainders 0 and 1 give 11 and 10, and the next line turns both into 0. Any other
            // remainder r gives 11 - r, so a sum of 105 (remainder 6) yields 5.
            calculo = 11 - (soma % 11);

            if (calculo > 9) return 0;
            else return calculo;
        }
    }
}
