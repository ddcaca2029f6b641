/*
 * Builds a Sintegra fiscal file for the logged-in branch over a date range, writes it as
 * fixed-width text lines, and can e-mail the result. gerarSintegra loads the configuration into a
 * static field and validates it. It then queries movements and, optionally, inventory.
 * loadRegistros turns these into record lists of types 10, 11, 50 to 54, 61/61R, 70, 74, 75, 88
 * and 90, held in one Sintegra object, and writeSintegra prints each list through its
 * writeRegistro method in a fixed order. Progress text, the step counter, the error list and the
 * last written file name live in public static fields shared by every call, so enviarEmailEmissao
 * sends whatever file the last generation produced.
 */
using BLL.Configs;
using DAL;
using Entity;
using Entity.Configs;
using Entity.Sintegra;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using Util;
using Util.Collections;
using Util.Enumerators;
using Util.Exceptions;
using Util.Extensions;


namespace BLL
{
    /// <summary>
    /// All members are static, so every caller shares config, step, strHistory, errorHistory and
    /// nomeArquivo; two generations running at once would write into the same fields.
    /// </summary>
    public class SintegraBLL
    {

        /// <summary>
        /// User-facing progress log. Each criaMensagemUsuario call appends one line, and
        /// gerarSintegra appends a blank line at the end. Nothing in this class clears it, so text
        /// from earlier runs remains.
        /// </summary>
        public static string strHistory;
        public static string strError;
        /// <summary>
        /// Replaced by Sintegra_ConfigBLL.get() at the start of gerarSintegra. validForm,
        /// loadRegistros, loadRegistro10 and loadRegistro75 all read this field, so calling them
        /// directly uses whatever configuration the last run loaded, or a freshly constructed one
        /// if no run has happened yet.
        /// </summary>
        static Sintegra_Config config = new Sintegra_Config();
        public static List<string> logHistory = new List<string>();
        /// <summary>
        /// gerarSintegra adds the message of any exception here before rethrowing it; entries are
        /// never removed in this class.
        /// </summary>
        public static List<string> errorHistory = new List<string>();
        public static int totalReg = 0;
        /// <summary>
        /// Counter shown as the "n&gt;" prefix of progress messages. It is reset to 0 at the start
        /// of each gerarSintegra, incremented by every criaMensagemUsuario call, and incremented
        /// once more after the file is written.
        /// </summary>
        public static int step = 0;
        /// <summary>
        /// Situations that admit an NFC-e, or an outgoing NF-e, in getMovimentosByModeloNota:
        /// authorized, cancelled, denied and voided. They are compared as their description
        /// strings, not as enum values.
        /// </summary>
        public static List<string> situacoesNfe = new List<string>() { Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription(), Movimento_NFe.SITUACAO.CANCELADA.toStringDescription(), Movimento_NFe.SITUACAO.Denegada.toStringDescription(), Movimento_NFe.SITUACAO.INUTILIZADA.toStringDescription() };
        /// <summary>
        /// Full path of the last file written by writeSintegra. enviarEmailEmissao attaches this
        /// file, so it must be called after a successful generation.
        /// </summary>
        public static string nomeArquivo = string.Empty;

        /// <summary>
        /// Runs the pre-generation checks in a fixed order: configuration, inventory against
        /// operation nature, date range, then the branch city lookup. It is called before any
        /// movement or inventory query, so a failed check stops gerarSintegra before data is
        /// loaded.
        /// </summary>
        private static void validForm(DateRange dateRange, bool gerarInventario)
        {
            
            Sintegra_ConfigBLL.isValid(config);

            if (!config.NaturezaOperacao.Equals(Sintegra.TIPO_NATUREZA_OPERACAO.INTERESTADUAIS.toInt()) & gerarInventario)
                throw new ExceptionFP("O registro de inventário não pode ser gerado para operações de natureza interestaduais.");

            dateRange.isValid();

            // Resolves the branch UF and city name through CidadesBLL. A zero Cod_Cidade means the
            // name has no IBGE match, and the generation is refused with ExceptionFP.
            if (CidadesBLL.get(Login.get.Filial.UF, Login.get.Filial.Cidade).Cod_Cidade.isZero())
                throw new ExceptionFP("Cidade da filial não encontrada na tabela IBGE.");
        }

        /// <summary>
        /// Throws ExceptionFP "Caminho inválido." for an empty path or for a directory that does
        /// not exist, and returns nothing on success.
        /// </summary>
        public static void valCaminhoDestino(string strCaminho)
        {
            if (strCaminho.isEmpty())
                throw new ExceptionFP("Caminho inválido.");

            // The trailing backslash is added only to the local copy, so it affects just the
            // Directory.Exists test below; the caller's string is unchanged. A path without a
            // final backslash is checked with one appended.
            if (!strCaminho.Substring(strCaminho.Length - 1).Equals(@"\"))
                strCaminho += @"\";

            if (!Directory.Exists(strCaminho))
                throw new ExceptionFP("Caminho inválido.");
        }

        /// <summary>
        /// Entry point for a generation run on a BackgroundWorker: validate, load data, build
        /// records, write the file and report progress. The worker must allow progress reporting,
        /// because ReportProgress is called at every step. dataInventario also feeds the 88 STES
        /// and STITNF rows, even when gerarInventario is false.
        /// </summary>
        public static void gerarSintegra(DateRange dateRange, BackgroundWorker worker, bool gerarInventario, DateTime dataInventario, bool gerarRegistroIpi)
        {
            try
            {
                // Only step is reset here; strHistory and errorHistory keep the text of earlier
                // runs.
                step = 0;
                DateTime timeInit = DateTime.Now;

                // Must come before validForm and loadRegistros, which read the static config field
                // rather than a parameter.
                config = Sintegra_ConfigBLL.get();

                validForm(dateRange, gerarInventario); //valida dados da empresa e tabelas para geracao do sintegra

                // Stays empty unless gerarInventario is set. An empty list later makes
                // loadRegistros take product data from the movements, and it yields no type-74
                // rows.
                List<Produto> listProdutosInventario = new List<Produto>();

                criaMensagemUsuario(worker, "Carregando dados para a geração do Sintegra", true);

                //filtro padrao para itens que serao considerados na geração do sintegra
                Login.get.FiltroEntradasSpedSintegra = (Movimento.FiltroDataSpedSintegra)config.FiltroDataEntrada;
                // Entries are filtered by the configured date choice, while exits are always
                // filtered by emission date. Both filters are stored on the shared Login object
                // just before the movement query runs.
                Login.get.FiltroSaidasSpedSintegra = Movimento.FiltroDataSpedSintegra.DataEmissao;

                // The last argument is true only for the ESTADUAIS nature. loadRegistros applies
                // its own nature filtering to the returned list afterwards.
                List<Movimento> listMovimentos = MovimentoBLL.listForSpedAndSintegra(Login.get.Filial.Codigo, dateRange, config.NaturezaOperacao.Equals(Sintegra.TIPO_NATUREZA_OPERACAO.ESTADUAIS.toInt()));

                // Inventory products are read with the default cost price table for the branch at
                // dataInventario.
                if (gerarInventario)
                    listProdutosInventario = ProdutoBLL.listInventarioForSpedAndSintegra(Tabela_Preco_ConfigBLL.get().Tabela_Padrao_Custo, Login.get.Filial, dataInventario);

                criaMensagemUsuario(worker, "Gerando Sintegra", true);

                // Building and writing are separate steps. loadRegistros returns the complete
                // Sintegra object, and only then does writeSintegra create the file, so a failure
                // while building records creates no file in this method.
                Sintegra sintegra = loadRegistros(listMovimentos, dateRange, listProdutosInventario, gerarInventario, dataInventario, gerarRegistroIpi);
                // The returned path is kept in the static nomeArquivo so a later
                // enviarEmailEmissao can attach it.
                nomeArquivo = writeSintegra(config.CaminhoPadrao, sintegra);
                criaMensagemUsuario(worker, "Sintegra gerado com sucesso. Tempo: " + (DateTime.Now - timeInit).ToString(), true);

                step++;
                strHistory += Environment.NewLine;
                // Earlier messages always report 15; this final call reports completion at 100.
                worker.ReportProgress(100);
            }
            catch (Exception x)
            {
                // The message is recorded for the user interface before the exception is rethrown
                // to the caller.
                errorHistory.Add(x.getExceptionMessage());
                throw x;
            }
        }

        /// <summary>
        /// Increments step even when showStep is false, so hidden messages still advance the
        /// numbering. With step at 0, "Gerando Sintegra" becomes "1&gt; Gerando Sintegra...". Every
        /// call reports 15 percent rather than a growing value.
        /// </summary>
        public static void criaMensagemUsuario(BackgroundWorker worker, string msg, bool showStep = true)
        {
            step++;
            msg = showStep ? string.Format("{0}> {1}...", step, msg) : msg;
            strHistory += msg + Environment.NewLine;
            worker.ReportProgress(15);
        }

        /// <summary>
        /// Mails the last generated file. path is only validated and is not used to locate the
        /// file: the attachment comes from nomeArquivo, so gerarSintegra must have succeeded first.
        /// </summary>
        public static void enviarEmailEmissao(string path, string email, Servidor_Email servidorEmail, DateRange dateRange)
        {
            valCaminhoDestino(path);

            MemoryStream memoryStreamSintegra = Tool.genMemoryStream(nomeArquivo, false);
            // A timestamp to the second, used only to make the attachment name distinct:
            // "SintegraNotaEmitida" followed by twelve digits, with no extension added.
            string strNameArq = DateTime.Now.ToString("yyMMddHHmmss");
            string strAssunto = "Arquivo Sintegra - " + dateRange.StartDate.toStringFormat() + " até " + dateRange.EndDate.toStringFormat() + " - " + Login.get.Filial.Razao;
            // HTML body, in which the trade name falls back to the company name when it is empty;
            // the plain-text version below uses Fantasia directly, without that fallback.
            string strMensagem = strAssunto + " <br>\r\n                             Segue em anexo copia do arquivo Sintegra. <br>\r\n                             Razão Social: " + Login.get.Filial.Razao + ". <br>\r\n                             Fantasia: " + (Login.get.Filial.Fantasia.isEmpty() ? Login.get.Filial.Razao : Login.get.Filial.Fantasia) + ". <br>\r\n                             CNPJ: " + Login.get.Filial.CNPJ + ". <br><br>\r\n                             ps.E-mail enviado rallenormente pelo sistema, favor nao responder.";

            string strMensagemSimples = "Segue em anexo copia do arquivo Sintegra " + Environment.NewLine +
                                 "\r\n                                 Razão Social: " + Login.get.Filial.Razao + ". " + Environment.NewLine +
                                 "\r\n                                 Fantasia: " + Login.get.Filial.Fantasia + ". " + Environment.NewLine +
                                 "\r\n                                 CNPJ: " + Login.get.Filial.CNPJ + ". " + Environment.NewLine +
                                 "\r\n                                 " + Environment.NewLine + Environment.NewLine +
                                 "\r\n                                 ps.E-mail enviado rallenormente pelo sistema, favor nao responder." + Environment.NewLine;

            // The bytes are copied into a new MemoryStream, so the attachment reads from its own
            // stream starting at position zero.
            List<Attachment> listaAnexos = new List<Attachment> { new Attachment(new MemoryStream(memoryStreamSintegra.ToArray()), "SintegraNotaEmitida" + strNameArq, "text/plain") };

            // Server code 0 selects the default server, which receives both the HTML and plain
            // bodies plus the branch. Any other code sends through that server with the HTML body
            // only.
            if(0.Equals(servidorEmail.Codigo))
                Servidor_EmailBLL.sendMailServidorPadrao(strMensagem, strMensagemSimples, strAssunto, email, Login.get.Filial, listaAnexos);
            else
                Servidor_EmailBLL.sendMailServidorProprio(servidorEmail, strMensagem, strAssunto, email, listaAnexos);

        }


        /// <summary>
        /// Builds the NF-e records. Type 50 takes every note passed in, and loadRegistro50 itself
        /// separates inutilized or denied notes. Types 51, 53 and 54 take only authorized notes, or
        /// manually keyed NF-e model entries with a nonzero number. Type 51 is filled only when
        /// gerarRegistroIpi is set; otherwise ListRegistro51 keeps whatever the Sintegra object
        /// already held.
        /// </summary>
        static Sintegra loadRegistrosGrupoNfe(Sintegra sintegra, List<Movimento> lo, List<Financeiro_Conta> lfc, bool gerarRegistroIpi)
        {
            sintegra.ListRegistro50 = loadRegistro50(lo, lfc);

            List<Movimento> listMovimentosNotaAutorizadaOuModelo55 = lo.Where(i => i.NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription())
            || (i.Nota_Entrada_Modelo.Equals(Movimento_NFe.MODELO.NFe.toInt()) && i.Nota_Entrada.isNotZero())).ToList();

            if (gerarRegistroIpi)
                sintegra.ListRegistro51 = loadRegistro51(listMovimentosNotaAutorizadaOuModelo55);

            sintegra.ListRegistro53 = loadRegistro53(listMovimentosNotaAutorizadaOuModelo55);
            sintegra.ListRegistro54 = loadRegistro54(listMovimentosNotaAutorizadaOuModelo55); // aceita notas de entrada / nota autorizada e saida


            return sintegra;
        }

        /// <summary>
        /// Builds the NFC-e summaries. dataEmissao is the range end date, and every 61R row carries
        /// it.
        /// </summary>
        static Sintegra loadRegistrosGrupoNfce(Sintegra sintegra, List<Movimento> lo, DateTime dataEmissao)
        {
            sintegra.ListRegistro61 = loadRegistro61(lo);
            sintegra.ListRegistro61R = loadRegistro61R(lo, dataEmissao);
            return sintegra;
        }

        /// <summary>
        /// Flattens the items of all movements and keeps one Produto per Sintegra code, taken from
        /// the first item seen. Two items sharing a code keep only the first item's product data.
        /// </summary>
        private static List<Produto> getListProdutosFromMovimentos(List<Movimento> movimentos) => movimentos.SelectMany(i => i.ProdutosOnlyEntradaSaida).GroupBy(i => i.Produto.getCodigoForSintegra).Select(i => i.FirstOrDefault()).Select(i => i.Produto).ToList();

        /// <summary>
        /// Selects movements for one document model. For NFCe, a movement needs an NFC-e identifier
        /// whose situation is in situacoesNfe, or must be a manual entry keyed with the NFC-e model
        /// and a nonzero number. For other models the NF-e identifier is required: exits accept any
        /// situation in situacoesNfe, entries need AUTORIZADA, and manual entries of that model
        /// also qualify.
        /// </summary>
        private static List<Movimento> getMovimentosByModeloNota(List<Movimento> movimentos, Movimento_NFe.MODELO modelo)
        {
            List<Movimento> movimentosPorModelo = new List<Movimento>();
            if(modelo.Equals(Movimento_NFe.MODELO.NFCe))
                movimentosPorModelo = movimentos.Where(i => ((i.NFCe_Identificador.isNotEmpty() && situacoesNfe.Contains(i.NFCe.NFe_Situacao)) || (i.Nota_Entrada_Modelo.Equals(modelo.toInt()) && i.Nota_Entrada.isNotZero()))).ToList();
            else
                movimentosPorModelo = movimentos.Where(i => (i.NFe_Identificador.isNotEmpty() && ((i.Tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()) && situacoesNfe.Contains(i.NFe.NFe_Situacao)) || (i.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) && i.NFe.NFe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription())))) || (i.Nota_Entrada_Modelo.Equals(modelo.toInt()) && i.Nota_Entrada.isNotZero())).ToList();

            return movimentosPorModelo;
        }

        /// <summary>
        /// Order matters here. Type 75 filters products by the codes found in types 54, 61R and 74,
        /// so those lists must be filled first. Type 90 counts every list, so it is built last.
        /// Accounts paid in the range feed both type 50 and type 70.
        /// </summary>
        private static Sintegra loadRegistros(List<Movimento> listMovimentos, DateRange dateRange, List<Produto> listProdutosInventario, bool gerarInventario, DateTime dataInventario, bool gerarRegistroIpi)
        {
            // For any nature other than INTERESTADUAIS, movements whose partner is in the branch's
            // UF are dropped, compared in upper case. ESTADUAIS further keeps only movements with
            // at least one item whose CST/CSOSN is in the ST list. INTERESTADUAIS keeps every
            // movement.
            if (!config.NaturezaOperacao.Equals(Sintegra.TIPO_NATUREZA_OPERACAO.INTERESTADUAIS.toInt()))
            {
                listMovimentos = listMovimentos.Where(i => !i.Cli_For.UF.ToUpper().Equals(Login.get.Filial.UF.ToUpper())).ToList(); // somente natureza interestadual não considera mesmo uf
                if (config.NaturezaOperacao.Equals(Sintegra.TIPO_NATUREZA_OPERACAO.ESTADUAIS.toInt()))
                    listMovimentos = listMovimentos.Where(i => i.ProdutosOnlyEntradaSaida.Any(j => Entity.ClasseImposto.listCST_ST.Contains(j.getCstOrCsosnForSintegra))).ToList(); // somente produtos ST
            }

            List<Financeiro_Conta> listContaPaga = Financeiro_ContaBLL.listContaPagaForSintegra(dateRange);

            // The header records come from the logged-in branch and the range, not from the
            // movements.
            Sintegra sintegra = new Sintegra()
            {
                Registro10 = loadRegistro10(dateRange),
                Registro11 = loadRegistro11()
            };

            //registro 51, 53 e 54
            List<Movimento> notasModeloNfe = getMovimentosByModeloNota(listMovimentos, Movimento_NFe.MODELO.NFe);
            sintegra = loadRegistrosGrupoNfe(sintegra, notasModeloNfe, listContaPaga, gerarRegistroIpi);

            //registros 61 e 61R
            List<Movimento> notasModeloNfce = getMovimentosByModeloNota(listMovimentos, Movimento_NFe.MODELO.NFCe);
            sintegra = loadRegistrosGrupoNfce(sintegra, notasModeloNfce, dateRange.EndDate);

            // Type 70 reuses the same paid accounts as type 50, keeping only the CT-e model.
            sintegra.ListRegistro70 = loadRegistro70(listContaPaga);
            sintegra.ListRegistro74 = loadRegistro74(listProdutosInventario, dataInventario);

            // AddRange changes notasModeloNfe only after both groups are built, so the merged list
            // feeds only the product fallback below.
            notasModeloNfe.AddRange(notasModeloNfce);
            // When inventory products exist, they are the only product source for types 75 and 88
            // EAN. Otherwise products come from the NF-e and NFC-e items, deduplicated by code.
            List<Produto> listProduto = Enumerable.Any(listProdutosInventario) ? listProdutosInventario : getListProdutosFromMovimentos(notasModeloNfe); //se não houver inventario as informacoes dos produtos será da movimentação

            List<string> prodUtilizados = produtosUtilizados(sintegra); //somente os produtos que utilizados a partir do tipo 54 em diante no sintegra
            // A product counted in the inventory but never moved still qualifies through its
            // type-74 row, as long as its stock is above zero.
            sintegra.ListRegistro75 = loadRegistro75(listProduto.Where(i => prodUtilizados.Contains(i.getCodigoForSintegra)).ToList(), dateRange);
            // The 88 SME and SMS markers depend on the filtered movement list; an entry or exit
            // without items does not count as movement.
            if (!listMovimentos.Any(i => i.Tipo.Equals(Operacao.ENTRADA_SAIDA.ENTRADA.toStringDescription()) && i.ProdutosOnlyEntradaSaida.Any())) //sem movimento entrada
                sintegra.Registro88Sme = loadRegistro88SME();

            if (!listMovimentos.Any(i => i.Tipo.Equals(Operacao.ENTRADA_SAIDA.SAIDA.toStringDescription()) && i.ProdutosOnlyEntradaSaida.Any()))//sem movimento saida
                sintegra.Registro88Sms = loadRegistro88SMS();

            sintegra.ListRegistro88Ean = loadregistro88Ean(listProduto); //ultilizar produtos utilizados no inventario e nas notas
            // STES and STITNF use the nature-filtered movements, not only the model-selected ones,
            // so movements outside the NF-e and NFC-e selections still contribute.
            sintegra.ListRegistro88Stes = loadRegistro88Stes(listMovimentos.SelectMany(i => i.ProdutosOnlyEntradaSaida).ToList(), dataInventario);
            // STITNF takes only movements that have a keyed entry note number.
            sintegra.ListRegistro88Stitnf = loadRegistro88Stitnf(listMovimentos.Where(i => i.Nota_Entrada.isNotZero()).ToList(), dataInventario);

            sintegra.ListRegistro90 = loadRegistro90(sintegra);

            return sintegra;
        }

        /// <summary>
        /// Header record taken from the branch. The CNPJ digits are padded with '0' to 14, the IE
        /// goes through filterChar, and the phone is padded to 12 for the fax field. It adds the
        /// range dates and the configured nature, read from the static config, so it depends on
        /// gerarSintegra having loaded it.
        /// </summary>
        public static Registro10 loadRegistro10(DateRange dateRange)
        {
            Registro10 r10 = new Registro10();
            r10.Tipo = 10;
            r10.Cnpj = Login.get.Filial.CNPJ.filterNumbers().formatString(14, '0');
            r10.InscricaoEstadual = Login.get.Filial.Inscricao_Estadual.filterChar();
            r10.NomeContribuinete = Login.get.Filial.Nome;
            r10.Municipio = Login.get.Filial.Cidade;
            r10.UnidadeFederacao = Login.get.Filial.UF.ToUpper();
            r10.Fax = Login.get.Filial.Telefone.filterChar().formatString(12, '0');
            r10.DataInicial = dateRange.StartDate;
            r10.DataFinal = dateRange.EndDate;
            r10.EstruturaArquivo = 3;
            r10.FinalidadeArquivo = 1;
            r10.NaturezaOperacoes = config.NaturezaOperacao;
            return r10;
        }

        /// <summary>
        /// Branch address record. The street number is converted with toInt, CEP and phone go
        /// through filterChar, and the phone is padded with '0' to 12 characters.
        /// </summary>
        public static Registro11 loadRegistro11()
        {
            Registro11 registro11 = new Registro11();
            registro11.Tipo = 11;
            registro11.Logradouro = Login.get.Filial.Endereco;
            registro11.Numero = Login.get.Filial.Num.toInt();
            registro11.Complemento = Login.get.Filial.Comp;
            registro11.Bairro = Login.get.Filial.Bairro;
            registro11.Cep = Login.get.Filial.CEP.filterChar();
            registro11.NomeDoContato = Login.get.Filial.Contato;
            registro11.Telefone = Login.get.Filial.Telefone.filterChar().formatString(12, '0');

            return registro11;
        }

        /// <summary>
        /// Produces type-50 rows from three sources. Normal notes are split by CFOP and ICMS rate.
        /// Inutilized or denied notes become one valueless row each. Paid accounts of the NF-e,
        /// energy, communication and telecommunication DF-e models are added last. The two note
        /// loops use complementary filters on getNFeSituacaoForSintegra.
        /// </summary>
        public static List<Registro50> loadRegistro50(List<Movimento> lo, List<Financeiro_Conta> lfc)
        {
            List<Registro50> ltr50 = new List<Registro50>();
            List<string> tiposNotasVazias = new List<string> { Sintegra.SITUACAO_DOC_FISCAL.INUTILIZADO.toStringDescription(), Sintegra.SITUACAO_DOC_FISCAL.DENEGADO.toStringDescription() };

            foreach (Movimento o in lo.Where(i => !tiposNotasVazias.Contains(i.Dados_NFe.getNFeSituacaoForSintegra)))
            {
                // Set on the movement before Dados_NFe or getTipoEmissaoSintegra is read in the
                // projection below.
                o.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                // One row per distinct pair of corrected CFOP and ICMS rate within the note. Items
                // 5102 at 18% worth 100 and 50, plus 5102 at 12% worth 30, give two rows:
                // ValorTotal 150 at rate 18 and 30 at rate 12.
                List<Registro50> confs50 = o.ProdutosOnlyEntradaSaida.GroupBy(i => new { i.getCfopCorrigido, i.ICMS_Perc }, i => new { mp = i }).Select(gp =>
                {
                    Registro50 ktr50 = new Registro50() { Tipo = 50 };
                    // Foreign partners, with UF EX, get an empty CNPJ, which is padded with '0' to
                    // 14 like any shorter CNPJ.
                    ktr50.Cnpj = (o.Cli_For.getUfForSintegra.Equals(UF.EX.toStringDescription()) ? string.Empty : o.Cli_For.CNPJ.filterChar()).formatString(14, '0');
                    ktr50.InscricaoEstadual = o.Cli_For.getInscricaoEstadualForSintegra;
                    ktr50.DataEmissaoOrRecebimento = o.getDataForSintegraOrSped;
                    ktr50.Uf = o.Cli_For.getUfForSintegra;
                    // For entries, the manually keyed model, series and number are used when
                    // nonzero; otherwise the NF-e data is used. Exits always use the NF-e data. An
                    // entry keyed with number 1234 reports 1234, while one keyed with 0 reports
                    // Dados_NFe.Numero_Nota.
                    ktr50.Modelo = o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Modelo.isZero() ? o.Dados_NFe.Modelo : o.Nota_Entrada_Modelo : o.Dados_NFe.Modelo;
                    ktr50.Serie = (o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Serie.isZero() ? o.Dados_NFe.Serie : o.Nota_Entrada_Serie : o.Dados_NFe.Serie).ToString();
                    ktr50.Numero = (o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada.isZero() ? o.Dados_NFe.Numero_Nota : o.Nota_Entrada : o.Dados_NFe.Numero_Nota);
                    ktr50.Cfop = gp.Key.getCfopCorrigido;
                    ktr50.ValorTotal = gp.Sum(i => i.mp.Valor_Final);
                    ktr50.BaseIcms = gp.Sum(i => i.mp.Base_ICMS);
                    ktr50.ValorIcms = gp.Sum(i => i.mp.Valor_ICMS);
                    ktr50.ValorIsencao = gp.Sum(i => i.mp.getValorIsencaoSintegra);
                    ktr50.ValorOutras = gp.Sum(i => i.mp.Valor_Outro);
                    ktr50.AliquotaIcms = gp.Key.ICMS_Perc;
                    // Third-party emission marks the row as third-party and forces the NORMAL
                    // situation; own notes report their NF-e situation instead.
                    ktr50.Emitente = o.getTipoEmissaoSintegra == Movimento.TIPO_EMISSAO.TERCEIROS ? Registro50.TIPO_EMITENTE.TERCEIRO.toStringDescription() : Registro50.TIPO_EMITENTE.PROPRIO.toStringDescription();
                    ktr50.SituacaoNota = o.getTipoEmissaoSintegra == Movimento.TIPO_EMISSAO.TERCEIROS ? Sintegra.SITUACAO_DOC_FISCAL.NORMAL.toStringDescription() : o.Dados_NFe.getNFeSituacaoForSintegra;
                    return ktr50;
                }).ToList();

                ltr50.AddRange(confs50);
            }

            // Inutilized and denied notes carry no items or values. The CNPJ is fourteen '0'
            // characters, IE, UF and CFOP are not set, and the NF-e situation is reported as it
            // is.
            foreach (Movimento o in lo.Where(i => tiposNotasVazias.Contains(i.Dados_NFe.getNFeSituacaoForSintegra)))
            {
                o.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                Registro50 ktr50 = new Registro50();

                ktr50.Tipo = 50;
                ktr50.Cnpj = new string('0', 14);
                ktr50.DataEmissaoOrRecebimento = o.getDataForSintegraOrSped;
                ktr50.Modelo = o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Modelo.isZero() ? o.Dados_NFe.Modelo : o.Nota_Entrada_Modelo : o.Dados_NFe.Modelo;
                ktr50.Serie = (o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Serie.isZero() ? o.Dados_NFe.Serie : o.Nota_Entrada_Serie : o.Dados_NFe.Serie).ToString();
                ktr50.Numero = (o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada.isZero() ? o.Dados_NFe.Numero_Nota : o.Nota_Entrada : o.Dados_NFe.Numero_Nota);
                ktr50.Emitente = o.getTipoEmissaoSintegra == Movimento.TIPO_EMISSAO.TERCEIROS ? Registro50.TIPO_EMITENTE.TERCEIRO.toStringDescription() : Registro50.TIPO_EMITENTE.PROPRIO.toStringDescription();
                ktr50.SituacaoNota = o.Dados_NFe.getNFeSituacaoForSintegra;

                ltr50.Add(ktr50);
            }


            // Only accounts whose DF-e model is one of these four become type-50 rows; CT-e
            // accounts become type 70 instead.
            int[] modelosDfe = new int[] { Financeiro_Conta.MODELO_DFE.NFE.toInt(), Financeiro_Conta.MODELO_DFE.ENERGIA_ELETRICA.toInt(), Financeiro_Conta.MODELO_DFE.COMUNICACAO.toInt(), Financeiro_Conta.MODELO_DFE.TELECOMUNICACAO.toInt() };
            foreach (Financeiro_Conta li in lfc.Where(i => modelosDfe.Contains(i.ModeloDfe)))
            {
                // Each account becomes a third-party document with NORMAL situation, and its
                // values come straight from its DF-e fields.
                ltr50.Add(new Registro50()
                {
                    Tipo = 50,
                    Cnpj = (li.Cliente.getUfForSintegra.Equals(UF.EX.toStringDescription()) ? string.Empty : li.Cliente.CNPJ.filterChar()).formatString(14, '0'),
                    InscricaoEstadual = li.Cliente.getInscricaoEstadualForSintegra,
                    DataEmissaoOrRecebimento = li.DataHoraEntradaDfe,
                    Uf = li.Cliente.getUfForSintegra,
                    Modelo = li.ModeloDfe,
                    Serie = li.SerieDfe,
                    Numero = li.NotaEntrada,
                    Cfop = li.CfopDfe,
                    Emitente = Registro50.TIPO_EMITENTE.TERCEIRO.toStringDescription(),
                    ValorTotal = li.ValorTotalDfe,
                    BaseIcms = li.BcIcmsDfe,
                    ValorIcms = li.ValorIcmsDfe,
                    ValorIsencao = li.ValorIsencaoDfe,
                    ValorOutras = li.ValorOutrosDfe,
                    AliquotaIcms = li.IcmsPercDfe,
                    SituacaoNota = Sintegra.SITUACAO_DOC_FISCAL.NORMAL.toStringDescription()
                });
            }

            return ltr50;
        }

        /// <summary>
        /// One type-51 row per pair of corrected CFOP and IPI CST, counting only items with a
        /// nonempty IPI CST; a note without such items contributes nothing. The total here uses
        /// Valor_Total, while type 50 uses Valor_Final.
        /// </summary>
        public static List<Registro51> loadRegistro51(List<Movimento> lo)
        {
            List<Registro51> ltr = new List<Registro51>();

            foreach (Movimento o in lo)
            {
                o.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                ltr.AddRange(o.ProdutosOnlyEntradaSaida.Where(mp => mp.IPI_CST.isNotEmpty()).GroupBy(mp => new { mp.getCfopCorrigido, mp.IPI_CST }, mp => new { mp }).Select(gp =>
                {
                    Registro51 ktr = new Registro51 { Tipo = 51 };
                    ktr.Cnpj = (o.Cli_For.getUfForSintegra.Equals(UF.EX.toStringDescription()) ? string.Empty : o.Cli_For.CNPJ.filterChar()).formatString(14, '0');
                    ktr.InscricaoEstadual = o.Cli_For.getInscricaoEstadualForSintegra;
                    ktr.DataEmissaoOrRecebimento = o.getDataForSintegraOrSped;
                    ktr.Uf = o.Cli_For.getUfForSintegra;
                    ktr.Serie = (o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Serie.isZero() ? o.Dados_NFe.Serie : o.Nota_Entrada_Serie : o.Dados_NFe.Serie).ToString();
                    ktr.Numero = (o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada.isZero() ? o.Dados_NFe.Numero_Nota : o.Nota_Entrada : o.Dados_NFe.Numero_Nota);
                    ktr.Cfop = gp.Key.getCfopCorrigido;
                    ktr.ValorTotal = gp.Sum(i => i.mp.Valor_Total);
                    ktr.ValorIpi = gp.Sum(i => i.mp.Valor_IPI);
                    ktr.ValorIsencao = gp.Sum(i => i.mp.getValorIsencaoSintegra);
                    ktr.ValorOutras = gp.Sum(i => i.mp.Valor_Outro);
                    ktr.SituacaoNota = o.getTipoEmissaoSintegra.Equals(Movimento.TIPO_EMISSAO.TERCEIROS) ? Sintegra.SITUACAO_DOC_FISCAL.NORMAL.toStringDescription() : o.Dados_NFe.getNFeSituacaoForSintegra;

                    return ktr;
                }).ToList());
            }

            return ltr;
        }

        /// <summary>
        /// Type-53 ST rows. An item counts only if the note's total Valor_ICMS_ST is nonzero and
        /// the item's CST/CSOSN is in the ST list. Qualifying items are then grouped by corrected
        /// CFOP and ICMS_CST.
        /// </summary>
        public static List<Registro53> loadRegistro53(List<Movimento> lo)
        {
            List<Registro53> ltr = new List<Registro53>();

            foreach (Movimento o in lo)
            {
                o.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                ltr.AddRange(o.ProdutosOnlyEntradaSaida.Where(mps => o.Valor_ICMS_ST.isNotZero() && ClasseImposto.listCST_ST.Contains(mps.getCstOrCsosn)).GroupBy(mps => new { mps.getCfopCorrigido, mps.ICMS_CST }, mps => new { mps }).Select(gp =>
                {
                    Registro53 ktr = new Registro53 { Tipo = 53 };
                    ktr.Cnpj = (o.Cli_For.getUfForSintegra.Equals(UF.EX.toStringDescription()) ? string.Empty : o.Cli_For.CNPJ.filterChar()).formatString(14, '0');
                    ktr.InscricaoEstadual = o.Cli_For.getInscricaoEstadualForSintegra;
                    ktr.DataEmissaoOrRecebimento = o.getDataForSintegraOrSped;
                    ktr.Uf = o.Cli_For.getUfForSintegra;
                    ktr.Modelo = o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Modelo.isZero() ? o.Dados_NFe.Modelo : o.Nota_Entrada_Modelo : o.Dados_NFe.Modelo;
                    ktr.Serie = (o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Serie.isZero() ? o.Dados_NFe.Serie : o.Nota_Entrada_Serie : o.Dados_NFe.Serie).ToString();
                    ktr.Numero = (o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada.isZero() ? o.Dados_NFe.Numero_Nota : o.Nota_Entrada : o.Dados_NFe.Numero_Nota);
                    ktr.Cfop = gp.Key.getCfopCorrigido;
                    ktr.Emitente = o.getTipoEmissaoSintegra == Movimento.TIPO_EMISSAO.TERCEIROS ? Registro50.TIPO_EMITENTE.TERCEIRO.toStringDescription() : Registro50.TIPO_EMITENTE.PROPRIO.toStringDescription();
                    ktr.BaseIcmsSt = gp.Sum(i => i.mps.Base_ICMS_ST);
                    // For each item, the retained ST value is used when it is nonzero, otherwise
                    // Valor_ICMS_ST. Items (retained 0, ST 12.50) and (retained 4.00, ST 9.00) sum
                    // to 16.50.
                    ktr.IcmsRetido = gp.Sum(i => i.mps.Valor_ICMS_ST_Ret.isZero() ? i.mps.Valor_ICMS_ST : i.mps.Valor_ICMS_ST_Ret);
                    ktr.DespesasAcessorias = 0;
                    ktr.SituacaoNota = o.getTipoEmissaoSintegra == Movimento.TIPO_EMISSAO.TERCEIROS ? Sintegra.SITUACAO_DOC_FISCAL.NORMAL.toStringDescription() : o.Dados_NFe.getNFeSituacaoForSintegra;
                    ktr.Brancos = string.Empty;
                    return ktr;
                }).ToList());

            }
            return ltr;
        }

        /// <summary>
        /// One type-54 row per item, using the item's Linha as its number, plus one extra row per
        /// note when its NF-e freight is above zero. Unlike types 50, 51 and 53, the CNPJ is not
        /// blanked for foreign partners.
        /// </summary>
        public static List<Registro54> loadRegistro54(List<Movimento> lo)
        {
            List<Registro54> ltr54 = new List<Registro54>();

            foreach (Movimento o in lo)
            {
                o.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                // ValorProduto folds other charges into the item value: an item of 200.00 with
                // 15.00 in Valor_Outro reports 215.00.
                List<Registro54> ltr = o.ProdutosOnlyEntradaSaida.Select(mp => new Registro54
                {
                    Tipo = 54,
                    Cnpj = o.Cli_For.CNPJ.filterChar().formatString(14, '0'),
                    Modelo = o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Modelo.isZero() ? o.Dados_NFe.Modelo : o.Nota_Entrada_Modelo : o.Dados_NFe.Modelo,
                    Serie = (o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Serie.isZero() ? o.Dados_NFe.Serie : o.Nota_Entrada_Serie : o.Dados_NFe.Serie).ToString(),
                    Numero = o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada.isZero() ? o.Dados_NFe.Numero_Nota : o.Nota_Entrada : o.Dados_NFe.Numero_Nota,
                    Cfop = mp.getCfopCorrigido,
                    Cst = mp.getCstOrCsosnForSintegra,
                    NumeroItem = mp.Linha,
                    CodigoProduto = mp.Produto.getCodigoForSintegra,
                    Quantidade = mp.Qtde,
                    ValorProduto = mp.Valor_Total + mp.Valor_Outro,
                    ValorDesconto = mp.Desc_Valor,
                    BaseIcms = mp.Base_ICMS,
                    BaseIcmsSt = mp.Base_ICMS_ST,
                    ValorIpi = mp.Valor_IPI,
                    AliquotaIcms = mp.ICMS_Perc
                }).ToList();

                ltr54.AddRange(ltr);

                // The freight row reuses the first item's CFOP, has no product code or CST, uses
                // item number 991, and puts the freight amount in the ValorDesconto column.
                if (o.getValorFreteNfe.isGreaterThanZero())
                {
                    ltr54.Add(new Registro54
                    {
                        Tipo = 54,
                        Cnpj = o.Cli_For.CNPJ.filterChar().formatString(14, '0'),
                        Modelo = o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Modelo.isZero() ? o.Dados_NFe.Modelo : o.Nota_Entrada_Modelo : o.Dados_NFe.Modelo,
                        Serie = (o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada_Serie.isZero() ? o.Dados_NFe.Serie : o.Nota_Entrada_Serie : o.Dados_NFe.Serie).ToString(),
                        Numero = o.Tipo.Equals(Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()) ? o.Nota_Entrada.isZero() ? o.Dados_NFe.Numero_Nota : o.Nota_Entrada : o.Dados_NFe.Numero_Nota,
                        Cfop = o.ProdutosOnlyEntradaSaida[0].getCfopCorrigido,
                        Cst = string.Empty,
                        NumeroItem = 991,
                        CodigoProduto = string.Empty,
                        Quantidade = decimal.Zero,
                        ValorProduto = decimal.Zero,
                        ValorDesconto = o.getValorFreteNfe,
                        BaseIcms = decimal.Zero,
                        BaseIcmsSt = decimal.Zero,
                        ValorIpi = decimal.Zero,
                        AliquotaIcms = decimal.Zero,
                    });
                }

            }
            return ltr54;
        }

        /// <summary>
        /// Type-61 rows for NFC-e exits. For each distinct ICMS rate found in any item, exits are
        /// grouped by emission day and NFC-e series, and each group sums its items at that rate.
        /// The row count is therefore the number of rates times the number of day/series groups.
        /// Entries in the list add to the rate set but never form a row.
        /// </summary>
        public static List<Registro61> loadRegistro61(List<Movimento> lo)
        {
            List<Registro61> ltr = new List<Registro61>();
            // Distinct rates in first-seen order; GroupBy followed by FirstOrDefault acts as
            // Distinct here.
            List<decimal> listAliquotas = lo.SelectMany(i => i.ProdutosOnlyEntradaSaida).Select(i => i.ICMS_Perc).Select(i => i).GroupBy(i => i).Select(i => i.FirstOrDefault()).ToList();

            foreach (decimal aliq in listAliquotas)
            {
                List<Registro61> ltr61 = lo.Where(i => i.Tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription())).GroupBy(m => new { dataEmissao = m.getDataForSintegraOrSped.Date, m.NFCe.Serie })
                .Select(gp =>
                {
                    Registro61 ktr = new Registro61() { Tipo = 61 };
                    ktr.DataEmissao = gp.Key.dataEmissao;
                    ktr.Modelo = Movimento_NFe.MODELO.NFCe.toInt();
                    ktr.Serie = gp.Key.Serie.ToString();
                    // First and last note numbers within the day and series. Notes 101, 102 and
                    // 105 give 101 and 105.
                    ktr.NumeroNotaInicial = gp.Min(i => i.NFCe.Numero_Nota);
                    ktr.NumeroNotaFinal = gp.Max(i => i.NFCe.Numero_Nota);
                    ktr.ValorTotal = gp.Sum(i => i.ProdutosOnlyEntradaSaida.Where(j => j.ICMS_Perc.Equals(aliq)).Sum(j => j.Valor_Final));
                    ktr.BaseCalculoIcms = gp.Sum(i => i.ProdutosOnlyEntradaSaida.Where(j => j.ICMS_Perc.Equals(aliq)).Sum(j => j.Base_ICMS));
                    ktr.ValorIcms = gp.Sum(i => i.ProdutosOnlyEntradaSaida.Where(j => j.ICMS_Perc.Equals(aliq)).Sum(j => j.Valor_ICMS));
                    ktr.ValorIsencao = gp.Sum(i => i.ProdutosOnlyEntradaSaida.Where(j => j.ICMS_Perc.Equals(aliq)).Sum(j => j.getValorIsencaoSintegra));
                    ktr.ValorOutras = gp.Sum(i => i.ProdutosOnlyEntradaSaida.Where(j => j.ICMS_Perc.Equals(aliq)).Sum(j => j.Valor_Outro));
                    ktr.AliquotaIcms = aliq;
                    // Sorted by date within each rate only, so the final list runs rate by rate
                    // rather than fully by date.
                    return ktr;
                }).ToList().OrderBy(i => i.DataEmissao).ToList();

                ltr.AddRange(ltr61);
            }

            return ltr;
        }

        /// <summary>
        /// Type-61R rows summarize items by product code and ICMS rate over the whole list, summing
        /// quantity, Valor_Final and ICMS base. Every row gets the same dataEmissao, the range end,
        /// and writeRegistro61R keeps only its month and year.
        /// </summary>
        public static List<Registro61R> loadRegistro61R(List<Movimento> lo, DateTime dataEmissao)
        {
            List<Registro61R> ltr = new List<Registro61R>();

            ltr.AddRange(lo.SelectMany(i => i.ProdutosOnlyEntradaSaida).GroupBy(mp => new { codigo = mp.Produto.getCodigoForSintegra, aliquota = mp.ICMS_Perc }, mp => new { mp }).Select(gp =>
                {
                    return new Registro61R
                    {
                        Tipo = 61,
                        Resumo = "R",
                        DataEmissao = dataEmissao,
                        CodigoProduto = gp.Key.codigo,
                        Quantidade = gp.Sum(i => i.mp.Qtde),
                        ValorBruto = gp.Sum(i => i.mp.Valor_Final),
                        BaseCalculoIcms = gp.Sum(i => i.mp.Base_ICMS),
                        AliquotaIcms = gp.Key.aliquota
                    };
                }).ToList());

            return ltr;

        }

        /// <summary>
        /// Type-70 rows come from paid CT-e accounts only. The "no transport" freight mode is
        /// written as 0, and any other mode as its own code. CNPJ blanking for foreign partners
        /// follows the type-50 rule.
        /// </summary>
        public static List<Registro70> loadRegistro70(List<Financeiro_Conta> lo)
        {
            List<Registro70> ltr = new List<Registro70>();

            foreach (Financeiro_Conta o in lo.Where(i => i.ModeloDfe.Equals(Financeiro_Conta.MODELO_DFE.CTE.toInt())))
            {
                ltr.Add(new Registro70()
                {
                    Tipo = 70,
                    Cnpj = (o.Cliente.getUfForSintegra.Equals(UF.EX.toStringDescription()) ? string.Empty : o.Cliente.CNPJ.filterChar()).formatString(14, '0'),
                    InscricaoEstadual = o.Cliente.getInscricaoEstadualForSintegra,
                    DataEmissao = o.DataHoraEntradaDfe,
                    Uf = o.Cliente.getUfForSintegra,
                    Modelo = o.ModeloDfe,
                    Serie = o.SerieDfe,
                    Subserie = o.SubserieDfe,
                    Numero = o.NotaEntrada,
                    Cfop = o.CfopDfe,
                    ValorTotal = o.ValorTotalDfe,
                    BaseCalculoIcms = o.BcIcmsDfe,
                    ValorIcms = o.ValorIcmsDfe,
                    ValorIsencao = o.ValorIsencaoDfe,
                    Outras = o.ValorOutrosDfe,
                    ModalidadeDoFrete = o.ModalidadeFreteDfe.Equals(Financeiro_Conta.MODALIDADE_FRETE.SEM_OCORRENCIA_TRANSPORTE.toInt()) ? 0 : o.ModalidadeFreteDfe,
                    Situação = Sintegra.SITUACAO_DOC_FISCAL.NORMAL.toStringDescription()
                });
            }

            return ltr;
        }

        /// <summary>
        /// Type-74 inventory rows for products with current stock above zero. Because the filter
        /// already excludes zero and negative stock, the value is always cost times stock: stock 4
        /// at Custo1 10.00 gives 40.00. Every row is marked as own stock, with the branch CNPJ and
        /// UF and an empty IE.
        /// </summary>
        public static List<Registro74> loadRegistro74(List<Produto> lo, DateTime dataInventario)
        {
            List<Registro74> ltr = new List<Registro74>();

            ltr.AddRange(lo.Where(i => i.Estoque_Atual.isGreaterThanZero()).Select(p =>
            {
                return new Registro74
                {
                    Tipo = 74,
                    DataInventario = dataInventario,
                    CodigoProduto = p.getCodigoForSintegra,
                    Quantidade = p.Estoque_Atual,
                    ValorProduto = p.Estoque_Atual > 0 ? p.Custo1 * p.Estoque_Atual : 0,
                    CodigoPosseMercadoria = Registro74.POSSE_MERCADORIAS_INVENTARIADAS.ESTOQUES_PROPRIA.toInt(),
                    Cnpj = Login.get.Filial.CNPJ.filterChar().formatString(14, '0'),
                    Inscricao = string.Empty,
                    Uf = Login.get.Filial.UF.ToUpper()
                };
            }).ToList());

            return ltr;
        }

        /// <summary>
        /// Type-75 product rows. Tax rates come from one ClasseImpostoOperacao lookup per distinct
        /// tax class, using config.OperacaoPadrao and the branch UF, and lookups with an empty Ide
        /// are discarded. A product without a matching lookup gets a new ClasseImpostoOperacao, so
        /// its IPI, ICMS, reduction and ST base take that object's default values.
        /// </summary>
        public static List<Registro75> loadRegistro75(List<Produto> listProdutos, DateRange dateRange)
        {
            List<Registro75> ltr = new List<Registro75>();
            List<ClasseImpostoOperacao> lcio = new List<ClasseImpostoOperacao>();
            ClasseImpostoOperacao cio;

            // Distinct by class Ide, keeping the first ClasseImposto object of each, so there is
            // one lookup per distinct class rather than one per product.
            foreach (ClasseImposto ci in listProdutos.Select(i => i.ClasseImposto).GroupBy(i => i.Ide).Select(i => i.FirstOrDefault()))
            {
                cio = ClasseImpostoOperacaoBLL.get(ci.Ide, config.OperacaoPadrao, Login.get.Filial.UF.ToUpper());
                if (cio.Ide.isNotEmpty())
                    lcio.Add(cio);
            }
            // Each product searches lcio linearly by class Ide. The product list is not
            // deduplicated here, so any repeated product gives a repeated row.
            ltr = listProdutos.Select(p => new
            {
                p,
                cio = lcio.Where(i => i.ClasseImposto__Ide.Equals(p.ClasseImposto.Ide)).FirstOrDefault() ?? new ClasseImpostoOperacao()
            }).Select(a => new Registro75()
            {
                Tipo = 75,
                DataInicial = dateRange.StartDate,
                DataFinal = dateRange.EndDate,
                CodigoProduto = a.p.getCodigoForSintegra,
                Ncm = a.p.NCM,
                Descricao = a.p.Nome.Trim(),
                UnidadeComercializacao = a.p.Unidade.Unidade,
                AliquotaIpi = a.cio.IpiPerc,
                AliquotaIcms = a.cio.IcmsPerc,
                ReducaoBaseCalculoIcms = a.cio.IcmsPercRedBc,
                BaseCalculoIcmsST = a.cio.getBaseIcmsSt()
            }).ToList();

            return ltr;
        }

        /// <summary>
        /// Marker record that loadRegistros creates only when no entry with items exists;
        /// writeRegistro88Sme decides whether to print it by checking Tipo.
        /// </summary>
        public static Registro88Sme loadRegistro88SME()
        {
            return new Registro88Sme()
            {
                Tipo = 88,
                Subtipo = "SME",
                Cnpj = Login.get.Filial.CNPJ.filterChar().formatString(14, '0'),
                Mensagem = "Sem Movimento de Entradas"
            };
        }

        /// <summary>
        /// Exit counterpart of the SME marker, created when no exit with items exists and printed
        /// under the same Tipo check.
        /// </summary>
        public static Registro88Sms loadRegistro88SMS()
        {
            return new Registro88Sms()
            {
                Tipo = 88,
                Subtipo = "SMS",
                Cnpj = Login.get.Filial.CNPJ.filterChar().formatString(14, '0'),
                Mensagem = "Sem Movimento de Saídas"
            };
        }

        /// <summary>
        /// EAN rows for products with a nonempty EAN. VersaoCodigoEan is the code's length, so a
        /// 13-digit code gives 13. The products come from the inventory or movement list chosen in
        /// loadRegistros, not from the type-75 subset.
        /// </summary>
        public static List<Registro88Ean> loadregistro88Ean(List<Produto> lp)
        {
            //ean
            List<Registro88Ean> ltr = lp.Where(i => i.Codigo_EAN.isNotEmpty()).Select(p => new Registro88Ean
            {
                Tipo = 88,
                Subtipo = "EAN",
                VersaoCodigoEan = p.Codigo_EAN.Length,
                CodigoProduto = p.getCodigoForSintegra,
                DescricaoProduto = p.Nome.Trim(),
                UnidadeComercializacao = p.Unidade.Unidade,
                CodigoBarra = p.Codigo_EAN
            }).ToList();

            return ltr;
        }

        /// <summary>
        /// STES rows for items whose CST/CSOSN is in the ST list, grouped by product code.
        /// Quantidade is the current stock of the first item's product, not a sum over items, while
        /// ST ICMS and own-operation ICMS credit are summed. The date is dataInventario whether or
        /// not an inventory was generated.
        /// </summary>
        public static List<Registro88Stes> loadRegistro88Stes(List<Movimento_Produto> o, DateTime dataInventario)
        {
            List<Registro88Stes> ltr = o.Where(mps => ClasseImposto.listCST_ST.Contains(mps.getCstOrCsosn)).GroupBy(mps => new { cod = mps.Produto.getCodigoForSintegra }, mps => new { mps }).Select(gp => new Registro88Stes()
            {
                Tipo = 88,
                Subtipo = "STES",
                Cnpj = Login.get.Filial.CNPJ.filterChar().formatString(14, '0'),
                DataInventario = dataInventario,
                CodigoProduto = gp.Key.cod,
                Quantidade = gp.First().mps.Produto.Estoque_Atual,
                ValorIcmsST = gp.Sum(i => i.mps.Valor_ICMS_ST),
                ValorIcmsOperacoesProprias = gp.Sum(i => i.mps.getValorCreditoIcmsForSintegra),
                Brancos = string.Empty
            }).ToList();

            return ltr;
        }

        /// <summary>
        /// One STITNF row per ST item of each movement passed in. Model, series and number come
        /// only from the keyed entry fields, and the access key comes from
        /// Nota_Entrada_Chave_Acesso. The ST test here uses getCstOrCsosnForSintegra, while STES
        /// uses getCstOrCsosn.
        /// </summary>
        public static List<Registro88Stitnf> loadRegistro88Stitnf(List<Movimento> lo, DateTime dataInventario)
        {
            List<Registro88Stitnf> ltr = new List<Registro88Stitnf>();

            foreach (Movimento o in lo)
            {

                List<Registro88Stitnf> ltr88 = o.ProdutosOnlyEntradaSaida.Where(mp => ClasseImposto.listCST_ST.Contains(mp.getCstOrCsosnForSintegra)).Select(mp => new Registro88Stitnf()
                {
                    Tipo = 88,
                    Subtipo = "STITNF",
                    Cnpj = Login.get.Filial.CNPJ.filterChar().formatString(14, '0'),
                    Modelo = o.Nota_Entrada_Modelo,
                    Serie = o.Nota_Entrada_Serie.ToString(),
                    Numero = o.Nota_Entrada,
                    NumeroDeItem = mp.Linha,
                    DataEntrada = o.getDataForSintegraOrSped,
                    CodigoProduto = mp.Produto.getCodigoForSintegra,
                    Cfop = mp.getCfopCorrigido,
                    Cst = mp.getCstOrCsosnForSintegra,
                    Quantidade = mp.Qtde,
                    ValorProduto = mp.Valor_Total,
                    ValorDesconto = mp.getValorDescontoTotal,
                    BaseCalculoIcmsOp = mp.Base_ICMS_ST_Ret,
                    BaseCalculoIcmsSt = mp.Base_ICMS_ST,
                    AliquotaIcmsOp = mp.ICMS_Perc_ST_Ret,
                    AliquotaIcmsSt = mp.ICMS_Perc_ST,
                    ValorIpi = mp.Valor_IPI,
                    ChaveNfe = o.Nota_Entrada_Chave_Acesso
                }).ToList();

                ltr.AddRange(ltr88);
            }
            return ltr;
        }

        /// <summary>
        /// Packs the 10-character "type plus count" entries into type-90 lines and recurses on what
        /// is left. The loop walks a copy made by ToList because entries are removed from ltr as
        /// they are taken. Ten entries give a first line of nine (90 characters, where the tenth
        /// would make 100) and a second line of one (10 characters, within 85). An empty input
        /// still returns one empty string.
        /// </summary>
        static List<string> getTotalizadoresConcatenados(List<string> ltr)
        {

            string registro = string.Empty;
            List<string> totalizadores = new List<string>();


            foreach (string totRegTipo in ltr.ToList())
            {
                // The check runs before appending, so a line never grows past 95 characters. The
                // first entry that does not fit stops this pass and is kept for the next call.
                // The last entry must also leave room for the 10-character file total.
                if ((registro + totRegTipo).Length > (ltr.Count == 1 ? 85 : 95)) //limite de registros por linha
                    break;

                ltr.Remove(totRegTipo);
                registro += totRegTipo;
            }

            totalizadores.Add(registro);

            // ltr now holds only the entries that did not fit. Each pass takes at least one entry,
            // since a 10-character entry always fits an empty line, so the recursion ends.
            if (ltr.Any())
                totalizadores.AddRange(getTotalizadoresConcatenados(ltr));

            return totalizadores;
        }

        /// <summary>
        /// Builds one entry per nonempty record type: 2 type digits plus the count left-padded to
        /// 8, so 37 type-50 rows give "5000000037". Types 10, 11 and 90 are not listed here. Type
        /// 61 also counts its 61R rows, but only when at least one 61 row exists, and all type-88
        /// subtypes share one entry.
        /// </summary>
        static List<string> createRegistrosTotalizados(Sintegra sintegra)
        {
            List<string> lsTipos = new List<string>();
            List<string> lse = new List<string>();


            if (sintegra.ListRegistro50.Any())
                lsTipos.Add("50" + sintegra.ListRegistro50.Count.ToString().PadLeft(8, '0'));

            if (sintegra.ListRegistro51.Any())
                lsTipos.Add("51" + sintegra.ListRegistro51.Count.ToString().PadLeft(8, '0'));

            if (sintegra.ListRegistro53.Any())
                lsTipos.Add("53" + sintegra.ListRegistro53.Count.ToString().PadLeft(8, '0'));

            if (sintegra.ListRegistro54.Any())
                lsTipos.Add("54" + sintegra.ListRegistro54.Count.ToString().PadLeft(8, '0'));

            if (sintegra.ListRegistro61.Any())
                lsTipos.Add("61" + (sintegra.ListRegistro61.Count + sintegra.ListRegistro61R.Count).ToString().PadLeft(8, '0'));

            if (sintegra.ListRegistro70.Any())
                lsTipos.Add("70" + sintegra.ListRegistro70.Count.ToString().PadLeft(8, '0'));

            if (sintegra.ListRegistro74.Any())
                lsTipos.Add("74" + sintegra.ListRegistro74.Count.ToString().PadLeft(8, '0'));

            if (sintegra.ListRegistro75.Any())
                lsTipos.Add("75" + sintegra.ListRegistro75.Count.ToString().PadLeft(8, '0'));

            // The SME and SMS contributions come from their QuantRegistro values and are added to
            // the EAN, STES and STITNF row counts.
            int totRed = sintegra.Registro88Sme.QuantRegistro + sintegra.Registro88Sms.QuantRegistro + sintegra.ListRegistro88Ean.Count + sintegra.ListRegistro88Stes.Count + sintegra.ListRegistro88Stitnf.Count;
            if (totRed > 0)
                lsTipos.Add("88" + totRed.ToString().PadLeft(8, '0'));

            lse = getTotalizadoresConcatenados(lsTipos);

            return lse;
        }

        /// <summary>
        /// One type-90 row per packed line from createRegistrosTotalizados, each carrying the
        /// branch CNPJ and IE and the total number of type-90 rows. Packing always returns at least
        /// one line, so this list is never empty.
        /// </summary>
        public static List<Registro90> loadRegistro90(Sintegra sintegra)
        {
            List<Registro90> ltr90 = new List<Registro90>();
            List<string> lse = createRegistrosTotalizados(sintegra);

            foreach (string lr in lse)
            {
                Registro90 r = new Registro90();
                r.Tipo = 90;
                r.Cnpj = Login.get.Filial.CNPJ.filterChar().formatString(14, '0');
                r.InscricaoEstadual = Login.get.Filial.Inscricao_Estadual.filterChar();
                r.RegistrosTotalizados = lr;
                r.NumeroRegistrosTipo90 = lse.Count;
                ltr90.Add(r);
            }

            return ltr90;
        }

        /// <summary>
        /// Collects product codes from types 54, 61R and 74 for the type-75 filter. Duplicates are
        /// kept, which does not matter because the list is only checked with Contains.
        /// </summary>
        public static List<string> produtosUtilizados(Sintegra sintegra)
        {

            List<string> codigosUtilizados = sintegra.ListRegistro54.Select(i => i.CodigoProduto).ToList();

            codigosUtilizados.AddRange(sintegra.ListRegistro61R.Select(i => i.CodigoProduto).ToList());

            codigosUtilizados.AddRange(sintegra.ListRegistro74.Select(i => i.CodigoProduto).ToList());

            return codigosUtilizados;
        }

        /// <summary>
        /// Writes every record group in a fixed order: 10, 11, 50, 51, 53, 54, 61, 61R, 70, 74, 75,
        /// then 88 SME, SMS, STES, STITNF, EAN, with 90 last. Returns the full path of the new
        /// file.
        /// </summary>
        private static string writeSintegra(string caminho, Sintegra sintegra)
        {
            try
            {
                // Runs first, so a missing configured folder is created before the FileStream
                // opens.
                Tool.createDirectory(caminho);
                var path = caminho + @"\SINTEGRA_" + DateTime.Now.ToString("yyMMddHHmmss") + ".txt";
                // The file name carries a timestamp to the second. Create truncates a file with the
                // same name if one already exists.
                var file = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.ReadWrite), Encoding.Default);

                writeRegistro10(file, sintegra.Registro10);
                writeRegistro11(file, sintegra.Registro11);
                writeRegistro50(file, sintegra.ListRegistro50);
                writeRegistro51(file, sintegra.ListRegistro51);
                writeRegistro53(file, sintegra.ListRegistro53);
                writeRegistro54(file, sintegra.ListRegistro54);
                writeRegistro61(file, sintegra.ListRegistro61);
                writeRegistro61R(file, sintegra.ListRegistro61R);
                writeRegistro70(file, sintegra.ListRegistro70);
                writeRegistro74(file, sintegra.ListRegistro74);
                writeRegistro75(file, sintegra.ListRegistro75);
                writeRegistro88Sme(file, sintegra.Registro88Sme);
                writeRegistro88Sms(file, sintegra.Registro88Sms);
                writeRegistro88Stes(file, sintegra.ListRegistro88Stes);
                writeRegistro88Stitnf(file, sintegra.ListRegistro88Stitnf);
                writeRegistro88Ean(file, sintegra.ListRegistro88Ean);
                writeRegistro90(file, sintegra);
                // Close flushes the writer's buffered text to the file.
                file.Close();

                return path;

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Every fixed-width writer follows the same pattern: start from a line of spaces, place
        /// each field with Tool.inserirString between a start and an end column, then write the
        /// line. Columns count from 1 and are inclusive: 1 to 2 hold the two-digit type, 3 to 16
        /// the 14-digit CNPJ, and the last column equals the line length.
        /// </summary>
        public static void writeRegistro10(StreamWriter file, Registro10 r)
        {
            try
            {
                // 126 characters is the line width of every record type except STITNF.
                var reg = new string(' ', 126);
                reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                reg = Tool.inserirString(reg, 3, 16, r.Cnpj);
                reg = Tool.inserirString(reg, 17, 30, r.InscricaoEstadual);
                reg = Tool.inserirString(reg, 31, 65, r.NomeContribuinete);
                reg = Tool.inserirString(reg, 66, 95, r.Municipio);
                reg = Tool.inserirString(reg, 96, 97, r.UnidadeFederacao);
                reg = Tool.inserirString(reg, 98, 107, r.Fax);
                reg = Tool.inserirString(reg, 108, 115, r.DataInicial, "yyyyMMdd");
                reg = Tool.inserirString(reg, 116, 123, r.DataFinal, "yyyyMMdd");
                // Single-column fields 124 to 126 hold the structure code, the configured nature
                // and the purpose code.
                reg = Tool.inserirString(reg, 124, 124, r.EstruturaArquivo);
                reg = Tool.inserirString(reg, 125, 125, r.NaturezaOperacoes);
                reg = Tool.inserirString(reg, 126, 126, r.FinalidadeArquivo);
                file.WriteLine(reg);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Address line; the numeric Numero goes into the five columns 37 to 41.
        /// </summary>
        private static void writeRegistro11(StreamWriter file, Registro11 r)
        {
            try
            {
                var reg = new string(' ', 126);
                reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                reg = Tool.inserirString(reg, 3, 36, r.Logradouro);
                reg = Tool.inserirString(reg, 37, 41, r.Numero);
                reg = Tool.inserirString(reg, 42, 63, r.Complemento);
                reg = Tool.inserirString(reg, 64, 78, r.Bairro);
                reg = Tool.inserirString(reg, 79, 86, r.Cep);
                reg = Tool.inserirString(reg, 87, 114, r.NomeDoContato);
                reg = Tool.inserirString(reg, 115, 126, r.Telefone);
                file.WriteLine(reg);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Numeric amounts pass a digit count of 2 with false. ValorTotal spans 57 to 69 (13
        /// columns), and the rate spans 122 to 125.
        /// </summary>
        private static void writeRegistro50(StreamWriter file, List<Registro50> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 16, r.Cnpj);
                    reg = Tool.inserirString(reg, 17, 30, r.InscricaoEstadual);
                    reg = Tool.inserirString(reg, 31, 38, r.DataEmissaoOrRecebimento, "yyyyMMdd");
                    reg = Tool.inserirString(reg, 39, 40, r.Uf);
                    reg = Tool.inserirString(reg, 41, 42, r.Modelo);
                    reg = Tool.inserirString(reg, 43, 45, r.Serie);
                    reg = Tool.inserirString(reg, 46, 51, r.Numero);
                    reg = Tool.inserirString(reg, 52, 55, r.Cfop);
                    reg = Tool.inserirString(reg, 56, 56, r.Emitente);
                    reg = Tool.inserirString(reg, 57, 69, r.ValorTotal, 2, false);
                    reg = Tool.inserirString(reg, 70, 82, r.BaseIcms, 2, false);
                    reg = Tool.inserirString(reg, 83, 95, r.ValorIcms, 2, false);
                    reg = Tool.inserirString(reg, 96, 108, r.ValorIsencao, 2, false);
                    reg = Tool.inserirString(reg, 109, 121, r.ValorOutras, 2, false);
                    reg = Tool.inserirString(reg, 122, 125, r.AliquotaIcms, 2, false);
                    reg = Tool.inserirString(reg, 126, 126, r.SituacaoNota);
                    file.WriteLine(reg);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Type 51 has no model field, so series moves to columns 41 to 43, and columns 106 to 125
        /// take Brancos.
        /// </summary>
        private static void writeRegistro51(StreamWriter file, List<Registro51> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 16, r.Cnpj);
                    reg = Tool.inserirString(reg, 17, 30, r.InscricaoEstadual);
                    reg = Tool.inserirString(reg, 31, 38, r.DataEmissaoOrRecebimento, "yyyyMMdd");
                    reg = Tool.inserirString(reg, 39, 40, r.Uf);
                    reg = Tool.inserirString(reg, 41, 43, r.Serie);
                    reg = Tool.inserirString(reg, 44, 49, r.Numero);
                    reg = Tool.inserirString(reg, 50, 53, r.Cfop);
                    reg = Tool.inserirString(reg, 54, 66, r.ValorTotal, 2, false);
                    reg = Tool.inserirString(reg, 67, 79, r.ValorIpi, 2, false);
                    reg = Tool.inserirString(reg, 80, 92, r.ValorIsencao, 2, false);
                    reg = Tool.inserirString(reg, 93, 105, r.ValorOutras, 2, false);
                    reg = Tool.inserirString(reg, 106, 125, r.Brancos);
                    reg = Tool.inserirString(reg, 126, 126, r.SituacaoNota);
                    file.WriteLine(reg);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The situation sits at column 96, before a 30-column Brancos filler, whereas in types 50
        /// and 51 it is the last column.
        /// </summary>
        private static void writeRegistro53(StreamWriter file, List<Registro53> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 16, r.Cnpj);
                    reg = Tool.inserirString(reg, 17, 30, r.InscricaoEstadual);
                    reg = Tool.inserirString(reg, 31, 38, r.DataEmissaoOrRecebimento, "yyyyMMdd");
                    reg = Tool.inserirString(reg, 39, 40, r.Uf);
                    reg = Tool.inserirString(reg, 41, 42, r.Modelo);
                    reg = Tool.inserirString(reg, 43, 45, r.Serie);
                    reg = Tool.inserirString(reg, 46, 51, r.Numero);
                    reg = Tool.inserirString(reg, 52, 55, r.Cfop);
                    reg = Tool.inserirString(reg, 56, 56, r.Emitente);
                    reg = Tool.inserirString(reg, 57, 69, r.BaseIcmsSt, 2, false);
                    reg = Tool.inserirString(reg, 70, 82, r.IcmsRetido, 2, false);
                    reg = Tool.inserirString(reg, 83, 95, r.DespesasAcessorias, 2, false);
                    reg = Tool.inserirString(reg, 96, 96, r.SituacaoNota);
                    reg = Tool.inserirString(reg, 97, 126, r.Brancos);
                    file.WriteLine(reg);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The CST is converted to a number and written with 0 digits in columns 32 to 34;
        /// quantities use 3 digits and values 2.
        /// </summary>
        private static void writeRegistro54(StreamWriter file, List<Registro54> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 16, r.Cnpj);
                    reg = Tool.inserirString(reg, 17, 18, r.Modelo);
                    reg = Tool.inserirString(reg, 19, 21, r.Serie);
                    reg = Tool.inserirString(reg, 22, 27, r.Numero);
                    reg = Tool.inserirString(reg, 28, 31, r.Cfop);
                    reg = Tool.inserirString(reg, 32, 34, r.Cst.toInt(), 0, false);
                    reg = Tool.inserirString(reg, 35, 37, r.NumeroItem);
                    reg = Tool.inserirString(reg, 38, 51, r.CodigoProduto);
                    reg = Tool.inserirString(reg, 52, 62, r.Quantidade, 3, false);
                    reg = Tool.inserirString(reg, 63, 74, r.ValorProduto, 2, false);
                    reg = Tool.inserirString(reg, 75, 86, r.ValorDesconto, 2, false);
                    reg = Tool.inserirString(reg, 87, 98, r.BaseIcms, 2, false);
                    reg = Tool.inserirString(reg, 99, 110, r.BaseIcmsSt, 2, false);
                    reg = Tool.inserirString(reg, 111, 122, r.ValorIpi, 2, false);
                    reg = Tool.inserirString(reg, 123, 126, r.AliquotaIcms, 2, false);
                    file.WriteLine(reg);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Columns 3 to 30 take BrancoUm and BrancoDois, and column 126 takes BrancoTres. The ICMS
        /// value gets 12 columns (84 to 95), while the other amounts get 13.
        /// </summary>
        private static void writeRegistro61(StreamWriter file, List<Registro61> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 16, r.BrancoUm);
                    reg = Tool.inserirString(reg, 17, 30, r.BrancoDois);
                    reg = Tool.inserirString(reg, 31, 38, r.DataEmissao, "yyyyMMdd");
                    reg = Tool.inserirString(reg, 39, 40, r.Modelo);
                    reg = Tool.inserirString(reg, 41, 43, r.Serie);
                    reg = Tool.inserirString(reg, 44, 45, r.SubSerie);
                    reg = Tool.inserirString(reg, 46, 51, r.NumeroNotaInicial);
                    reg = Tool.inserirString(reg, 52, 57, r.NumeroNotaFinal);
                    reg = Tool.inserirString(reg, 58, 70, r.ValorTotal, 2, false);
                    reg = Tool.inserirString(reg, 71, 83, r.BaseCalculoIcms, 2, false);
                    reg = Tool.inserirString(reg, 84, 95, r.ValorIcms, 2, false);
                    reg = Tool.inserirString(reg, 96, 108, r.ValorIsencao, 2, false);
                    reg = Tool.inserirString(reg, 109, 121, r.ValorOutras, 2, false);
                    reg = Tool.inserirString(reg, 122, 125, r.AliquotaIcms, 2, false);
                    reg = Tool.inserirString(reg, 126, 126, r.BrancoTres);
                    file.WriteLine(reg);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// DataEmissao is written as "MMyyyy" in six columns, so a range ending in March shows 03
        /// followed by the year. The value fields span 16 columns each.
        /// </summary>
        private static void writeRegistro61R(StreamWriter file, List<Registro61R> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 3, r.Resumo);
                    reg = Tool.inserirString(reg, 4, 9, r.DataEmissao, "MMyyyy");
                    reg = Tool.inserirString(reg, 10, 23, r.CodigoProduto);
                    reg = Tool.inserirString(reg, 24, 36, r.Quantidade, 3, false);
                    reg = Tool.inserirString(reg, 37, 52, r.ValorBruto, 2, false);
                    reg = Tool.inserirString(reg, 53, 68, r.BaseCalculoIcms, 2, false);
                    reg = Tool.inserirString(reg, 69, 72, r.AliquotaIcms, 2, false);
                    reg = Tool.inserirString(reg, 73, 126, r.Brancos);
                    file.WriteLine(reg);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Series takes a single column (43), followed by a two-column subseries; freight mode and
        /// situation take the last two columns.
        /// </summary>
        private static void writeRegistro70(StreamWriter file, List<Registro70> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 16, r.Cnpj);
                    reg = Tool.inserirString(reg, 17, 30, r.InscricaoEstadual);
                    reg = Tool.inserirString(reg, 31, 38, r.DataEmissao, "yyyyMMdd");
                    reg = Tool.inserirString(reg, 39, 40, r.Uf);
                    reg = Tool.inserirString(reg, 41, 42, r.Modelo);
                    reg = Tool.inserirString(reg, 43, 43, r.Serie);
                    reg = Tool.inserirString(reg, 44, 45, r.Subserie);
                    reg = Tool.inserirString(reg, 46, 51, r.Numero);
                    reg = Tool.inserirString(reg, 52, 55, r.Cfop);
                    reg = Tool.inserirString(reg, 56, 68, r.ValorTotal, 2, false);
                    reg = Tool.inserirString(reg, 69, 82, r.BaseCalculoIcms, 2, false);
                    reg = Tool.inserirString(reg, 83, 96, r.ValorIcms, 2, false);
                    reg = Tool.inserirString(reg, 97, 110, r.ValorIsencao, 2, false);
                    reg = Tool.inserirString(reg, 111, 124, r.Outras, 2, false);
                    reg = Tool.inserirString(reg, 125, 125, r.ModalidadeDoFrete);
                    reg = Tool.inserirString(reg, 126, 126, r.Situação);
                    file.WriteLine(reg);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Quantity uses 3 digits in 13 columns; columns 82 to 126 are filled from Brancos.
        /// </summary>
        private static void writeRegistro74(StreamWriter file, List<Registro74> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 10, r.DataInventario, "yyyyMMdd");
                    reg = Tool.inserirString(reg, 11, 24, r.CodigoProduto);
                    reg = Tool.inserirString(reg, 25, 37, r.Quantidade, 3, false);
                    reg = Tool.inserirString(reg, 38, 50, r.ValorProduto, 2, false);
                    reg = Tool.inserirString(reg, 51, 51, r.CodigoPosseMercadoria);
                    reg = Tool.inserirString(reg, 52, 65, r.Cnpj);
                    reg = Tool.inserirString(reg, 66, 79, r.Inscricao);
                    reg = Tool.inserirString(reg, 80, 81, r.Uf);
                    reg = Tool.inserirString(reg, 82, 126, r.Brancos);
                    file.WriteLine(reg);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The description gets 53 columns (41 to 93), the ICMS rate 4 columns, and the base
        /// reduction 5.
        /// </summary>
        private static void writeRegistro75(StreamWriter file, List<Registro75> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 10, r.DataInicial, "yyyyMMdd");
                    reg = Tool.inserirString(reg, 11, 18, r.DataFinal, "yyyyMMdd");
                    reg = Tool.inserirString(reg, 19, 32, r.CodigoProduto);
                    reg = Tool.inserirString(reg, 33, 40, r.Ncm);
                    reg = Tool.inserirString(reg, 41, 93, r.Descricao);
                    reg = Tool.inserirString(reg, 94, 99, r.UnidadeComercializacao);
                    reg = Tool.inserirString(reg, 100, 104, r.AliquotaIpi, 2, false);
                    reg = Tool.inserirString(reg, 105, 108, r.AliquotaIcms, 2, false);
                    reg = Tool.inserirString(reg, 109, 113, r.ReducaoBaseCalculoIcms, 2, false);
                    reg = Tool.inserirString(reg, 114, 126, r.BaseCalculoIcmsST, 2, false);
                    file.WriteLine(reg);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes only when Tipo is nonzero. In this class, Tipo is set to 88 only by
        /// loadRegistro88SME, which loadRegistros calls when there is no entry movement.
        /// </summary>
        private static void writeRegistro88Sme(StreamWriter file, Registro88Sme r)
        {
            try
            {
                if (r.Tipo.isNotZero())
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 5, r.Subtipo);
                    reg = Tool.inserirString(reg, 6, 19, r.Cnpj);
                    reg = Tool.inserirString(reg, 20, 53, r.Mensagem);
                    reg = Tool.inserirString(reg, 54, 126, r.Brancos);
                    file.WriteLine(reg);
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same guard for the exit marker, whose Tipo is set only by loadRegistro88SMS.
        /// </summary>
        private static void writeRegistro88Sms(StreamWriter file, Registro88Sms r)
        {
            try
            {
                if (r.Tipo.isNotZero())
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 5, r.Subtipo);
                    reg = Tool.inserirString(reg, 6, 19, r.Cnpj);
                    reg = Tool.inserirString(reg, 20, 53, r.Mensagem);
                    reg = Tool.inserirString(reg, 54, 126, r.Brancos);
                    file.WriteLine(reg);
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The subtype "STES" takes four columns (3 to 6), one more than the three-letter subtypes,
        /// and the product code field spans 60 columns.
        /// </summary>
        private static void writeRegistro88Stes(StreamWriter file, List<Registro88Stes> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 6, r.Subtipo);
                    reg = Tool.inserirString(reg, 7, 20, r.Cnpj);
                    reg = Tool.inserirString(reg, 21, 28, r.DataInventario, "yyyyMMdd");
                    reg = Tool.inserirString(reg, 29, 88, r.CodigoProduto);
                    reg = Tool.inserirString(reg, 89, 101, r.Quantidade, 3, false);
                    reg = Tool.inserirString(reg, 102, 113, r.ValorIcmsST, 2, false);
                    reg = Tool.inserirString(reg, 114, 125, r.ValorIcmsOperacoesProprias, 2, false);
                    reg = Tool.inserirString(reg, 126, 126, r.Brancos);
                    file.WriteLine(reg);
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses a 237-character line, wider than the 126 of every other record, to fit a 60-column
        /// product code and the 44-column access key at 194 to 237.
        /// </summary>
        private static void writeRegistro88Stitnf(StreamWriter file, List<Registro88Stitnf> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 237);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 8, r.Subtipo);
                    reg = Tool.inserirString(reg, 9, 22, r.Cnpj);
                    reg = Tool.inserirString(reg, 23, 24, r.Modelo);
                    reg = Tool.inserirString(reg, 25, 27, r.Serie);
                    reg = Tool.inserirString(reg, 28, 36, r.Numero);
                    reg = Tool.inserirString(reg, 37, 40, r.Cfop);
                    reg = Tool.inserirString(reg, 41, 43, r.Cst);
                    reg = Tool.inserirString(reg, 44, 46, r.NumeroDeItem);
                    reg = Tool.inserirString(reg, 47, 54, r.DataEntrada, "yyyyMMdd");
                    reg = Tool.inserirString(reg, 55, 114, r.CodigoProduto);
                    reg = Tool.inserirString(reg, 115, 125, r.Quantidade, 3, false);
                    reg = Tool.inserirString(reg, 126, 137, r.ValorProduto, 2, false);
                    reg = Tool.inserirString(reg, 138, 149, r.ValorDesconto, 2, false);
                    reg = Tool.inserirString(reg, 150, 161, r.BaseCalculoIcmsOp, 2, false);
                    reg = Tool.inserirString(reg, 162, 173, r.BaseCalculoIcmsSt, 2, false);
                    reg = Tool.inserirString(reg, 174, 177, r.AliquotaIcmsSt, 2, false);
                    reg = Tool.inserirString(reg, 178, 181, r.AliquotaIcmsOp, 2, false);
                    reg = Tool.inserirString(reg, 178, 181, r.AliquotaIcmsOp, 2, false);
                    reg = Tool.inserirString(reg, 182, 193, r.ValorIpi, 2, false);
                    reg = Tool.inserirString(reg, 194, 237, r.ChaveNfe);
                    file.WriteLine(reg);
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The EAN length goes into columns 6 and 7, and the barcode into 81 to 94.
        /// </summary>
        private static void writeRegistro88Ean(StreamWriter file, List<Registro88Ean> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    var reg = new string(' ', 126);
                    reg = Tool.inserirString(reg, 1, 2, r.Tipo);
                    reg = Tool.inserirString(reg, 3, 5, r.Subtipo);
                    reg = Tool.inserirString(reg, 6, 7, r.VersaoCodigoEan);
                    reg = Tool.inserirString(reg, 8, 21, r.CodigoProduto);
                    reg = Tool.inserirString(reg, 22, 74, r.DescricaoProduto);
                    reg = Tool.inserirString(reg, 75, 80, r.UnidadeComercializacao);
                    reg = Tool.inserirString(reg, 81, 94, r.CodigoBarra);
                    reg = Tool.inserirString(reg, 95, 126, string.Empty);
                    file.WriteLine(reg);
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Each type-90 line carries CNPJ, IE and its packed totals in columns 31 to 125. The last
        /// line also gets "99" and sintegra.QuantRegistros padded to 8 digits, the 10 characters
        /// that getTotalizadoresConcatenados leaves room for through its 85-character limit.
        /// </summary>
        private static void writeRegistro90(StreamWriter file, Sintegra sintegra)
        {
            try
            {
                var reg = new string(' ', 126);
                // Last() needs at least one type-90 row, which loadRegistro90 provides from the
                // packed lines.
                Registro90 last = sintegra.ListRegistro90.Last();
                foreach (var r90 in sintegra.ListRegistro90)
                {
                    reg = Tool.inserirString(reg, 1, 2, r90.Tipo);
                    reg = Tool.inserirString(reg, 3, 16, r90.Cnpj);
                    reg = Tool.inserirString(reg, 17, 30, r90.InscricaoEstadual);
                    if (r90.Equals(last))
                        reg = Tool.inserirString(reg, 31, 125, r90.RegistrosTotalizados + "99" + sintegra.QuantRegistros.ToString().PadLeft(8, '0'));
                    else
                        reg = Tool.inserirString(reg, 31, 125, r90.RegistrosTotalizados);
                    // The number of type-90 lines goes into the single column 126, so totals that
                    // took two lines write 2.
                    reg = Tool.inserirString(reg, 126, 126, sintegra.ListRegistro90.Count);
                    file.WriteLine(reg);
                }

            }
            catch
            {
                throw;
            }

        }
    }
}
