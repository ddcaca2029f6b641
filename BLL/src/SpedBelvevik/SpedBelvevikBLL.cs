/*
 * Builds five fixed-width text files for an accounting layout: purchase-note entries, the items of
 * those notes, the invoice installments, products and business partners. Each public gerar method
 * replaces its own static record list, calls Tool.createDirectory, maps the input into layout
 * records, and hands the list to a matching export method. Many columns in these records are set
 * to string.Empty or to fixed values. The export method writes one blank-padded line per record to
 * a timestamped .txt under caminho and returns the path it built. The entries method leaves its
 * records in the static entradas list. The item and invoice methods look notes up there by Ide, so
 * they need that method to have run first on the same notes. Failures reach callers as
 * ExceptionFP, thrown by each gerar method's catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity;
using Entity.SpedBelvevik;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.SpedBelvevik
{
    /// <summary>
    /// All members are static, so there is no instance state. The five static lists below hold the
    /// records of the most recent call of each gerar method until the next call of that method
    /// replaces them.
    /// </summary>
    public class SpedBelvevikBLL
    {
        /// <summary>
        /// These static lists are shared by all callers. The entry list must be filled before the
        /// item and invoice exports read it, and concurrent calls would overwrite one another's
        /// data.
        /// </summary>
        private static List<SpedBelvevikEntrada> entradas;
        /// <summary>
        /// Item records for the entry-items file. Only gerarSpedBelvevikEntradaProduto writes or
        /// reads this list, and it is rebuilt at the start of each call of that method.
        /// </summary>
        private static List<SpedBelvevikEntradaProduto> produtosEntrada;
        /// <summary>
        /// Partner records for the partners file. gerarSpedBelvevikTerceiros assigns a new list
        /// before its try block, so the list is replaced even when that call later fails.
        /// </summary>
        private static List<SpedBelvevikTerceiro> terceiros;
        /// <summary>
        /// Product records for the products file. gerarSpedBelvevikProduto adds only products that
        /// have a tax class for the requested operation code.
        /// </summary>
        private static List<SpedBelvevikProduto> produtos;
        /// <summary>
        /// Invoice records for the invoices file. gerarSpedBelvevikFaturas adds one per financial
        /// account of each note, so its length is the total number of those accounts across the
        /// notes passed in.
        /// </summary>
        private static List<SpedBelvevikFatura> faturas;

        /// <summary>
        /// Turns each note into one or more entry records, one per distinct combination of original
        /// CFOP, ICMS CST and ICMS rate among its items. It then writes them with exportEntradas
        /// and returns the file path. The records stay in the static entradas list afterwards,
        /// where gerarSpedBelvevikEntradaProduto and gerarSpedBelvevikFaturas find them by note
        /// Ide. A note with no items produces no entry line at all.
        /// </summary>
        public static string gerarSpedBelvevikEntradas(List<MovimentoWrapper> movimentos, string caminho)
        {
            // Everything from the list reset to the file write sits inside this try. A failure
            // anywhere, including inside exportEntradas, leaves through the catch below as
            // ExceptionFP.
            try
            {
                // The list is static and replaced on each call, so the item and invoice exports
                // see only the entries from the latest call.
                entradas = new List<SpedBelvevikEntrada>();

                // The folder is created before any file is written.
                Tool.createDirectory(caminho);

                // Notes are processed in list order, and each note's lines follow the previous
                // note's, so the file keeps the input order. An empty list still reaches
                // exportEntradas, which then writes a file with no lines.
                foreach (MovimentoWrapper m in movimentos)
                {
                    //Verifica se tem alguma parcela a prazo
                    bool aPrazo = m.Financeiro.Exists(i => i.Tipo == "G");

                    // Groups the note's items by original CFOP, ICMS CST and ICMS rate; each group
                    // becomes one entry line. totalMercadorias is the items' value net of
                    // discount. totalProdutos adds that group's IPI and ICMS ST. Example: items of
                    // 100.00 (IPI 5.00) and 50.00 with a 10.00 discount give totalMercadorias
                    // 140.00 and totalProdutos 145.00.
                    var gruposNcm = m.Mov_ProdWrapper.GroupBy(prod => new { prod.Movimento_Produto.CFOP_Original, prod.Movimento_Produto.ICMS_CST, prod.Movimento_Produto.ICMS_Perc }, prod => new { prod })
                        .Select(gp => new { gp, tipi = gp.Sum(i => i.prod.Movimento_Produto.Valor_IPI) })
                        .Select(a => new { a, tprod = a.gp.Sum(i => i.prod.Movimento_Produto.Valor_Total - i.prod.Movimento_Produto.getValorDescontoTotal) })
                        .Select(a => new { a, tst = a.a.gp.Sum(i => i.prod.Movimento_Produto.Valor_ICMS_ST) })
                        .Select(a => new { cst = a.a.a.gp.Key.ICMS_CST, cfopProd = a.a.a.gp.Key.CFOP_Original, totalIPI = a.a.a.tipi, totalST = a.tst, aliquota = a.a.a.gp.Key.ICMS_Perc, totalMercadorias = a.a.tprod, totalProdutos = a.a.tprod + a.a.a.tipi + a.tst });

                    // A note with a single group writes 0 in the breakdown column. With several
                    // groups, the lines are numbered 1, 2, 3… in group order, one step per line
                    // added. Example: three groups give 1, 2 and 3. The column at 43 is one
                    // character wide.
                    int numDesdobramento;
                    //adiciona um desdobramento caso tenha mais que um NCM na entrada
                    if (gruposNcm.Count() > 1)
                        numDesdobramento = 1;
                    else
                        numDesdobramento = 0;

                    //atributo criado para indicar se a base é isenta (I), outras (O) ou tributada (T);
                    string tipoMovimento;

                    // gruposNcm is a deferred query; Count() above and ToList() here each run the
                    // grouping again. The lambda changes numDesdobramento in the enclosing loop,
                    // so the numbering carries from one group to the next.
                    gruposNcm.ToList().ForEach(d =>
                       {
                           //totalizador criado para lançar as bases isentas/nao tributadas separadas
                           decimal isentasNaoTributadas = 0, outrasMercadorias = 0;

                           // Each group starts blank. One of the three branches below then sets
                           // the I, O or T letter that this record carries and that the item
                           // export later copies onto every item of the group.
                           tipoMovimento = "";
                           // These CSTs are written as exempt/non-taxed (I). The whole group
                           // total, including IPI and ST, goes to the exempt column.
                           if (d.cst == "30" || d.cst == "40" || d.cst == "41" || d.cst == "50" || d.cst == "51" || d.cst == "103" || d.cst == "203"
                               || d.cst == "300" || d.cst == "400")
                           {
                               // CST matching uses exact string equality. A value such as "040",
                               // or one with surrounding spaces, matches none of these and falls
                               // through to the T branch.
                               tipoMovimento = "I";
                               // The exempt column takes totalProdutos. Example: a CST "40" group
                               // with goods of 140.00, IPI of 5.00 and no ST puts 145.00 at column
                               // 94 and leaves the other column at 0.
                               isentasNaoTributadas = d.totalProdutos;
                           }
                           else if (d.cst == "60" || d.cst == "500")
                           {
                               // CSTs "60" and "500" are written as other (O). The item export
                               // treats only "60" apart, putting the item value into its own
                               // other-ICMS column.
                               tipoMovimento = "O";
                               // The other column takes totalMercadorias, which leaves out the
                               // group's IPI and ST. Example: goods of 140.00 with IPI of 5.00 put
                               // 140.00 at column 108, not 145.00.
                               outrasMercadorias = d.totalMercadorias;
                           }
                           else
                           {
                               // Every CST not listed above, including null, lands here, and both
                               // the exempt and other columns stay at 0. The group's value then
                               // shows only through the ICMS base and credit, which are 0 when the
                               // rate is 0.
                               tipoMovimento = "T";
                           }

                           // BaseCalculoIcms is filled only when the rate is above 0.
                           // IcmsCreditado is always totalProdutos × rate / 100, which is 0 at
                           // rate 0. Example: 145.00 at 18 gives 26.10. ValTotaNotaContabil
                           // carries the goods value, while the group's IPI goes to
                           // ValorOutrasDespesas_0844. ideMovimento, CST and IndicadorTrib are not
                           // written to the file; the item and invoice exports use them to find
                           // this line again.
                           SpedBelvevikEntrada entradaTemp = new SpedBelvevikEntrada()
                           {
                               Filler_0001 = string.Empty,
                               CnpjEmitente_0005 = m.Mov.Cli_For.CNPJ.filterNumbers(),
                               DataEntrada_0019 = m.Mov.Data,
                               DataEmissao_0025 = m.Mov.Nota_Entrada_Emissao,
                               NumeroDocumento_0031 = string.Empty,
                               EspecieDocumento_0037 = string.Empty,
                               SerieSubserie_0040 = string.Empty,
                               ItensDesdobramento_0043 = numDesdobramento,
                               CodContabilPcontas_0044 = string.Empty,
                               CfopOld_0049 = string.Empty,
                               ValorTotalMercadorias_0052 = d.totalMercadorias,
                               BaseCalculoIcms_0066 = d.aliquota > 0 ? d.totalProdutos : 0,
                               IcmsCreditado_0080 = (d.totalProdutos * d.aliquota) / 100,
                               IsentaNaoTributada_0094 = isentasNaoTributadas,
                               Outras_0108 = outrasMercadorias,
                               IpiNaoCreditado_0122 = string.Empty,
                               AliquotaIcms_0136 = d.aliquota,
                               BaseCalculoIpi_0141 = string.Empty,
                               IpiCreditado_0155 = string.Empty,
                               IpiCreditadoMetade_0169 = string.Empty,
                               IsentaNaoTributada_0183 = string.Empty,
                               Outras_0197 = string.Empty,
                               ValTotaNotaContabil_0211 = d.totalMercadorias,
                               CondicoesPagamento_0225 = aPrazo ? 1 : 0,
                               ClassfContabilIntegracao_0226 = string.Empty,
                               SitEspecialCodigo_0228 = string.Empty,
                               SitEspecialValor1_0231 = string.Empty,
                               SitEspecialValor2_0243 = string.Empty,
                               SitEspecialValor3_0255 = string.Empty,
                               SitEspecialValor4_0267 = string.Empty,
                               Observacao_0279 = string.Empty,
                               F1oVencimento_0379 = string.Empty,
                               F1aParcela_0385 = string.Empty,
                               F2oVencimento_0399 = string.Empty,
                               F2aParcela_0405 = string.Empty,
                               F3oVencimento_0419 = string.Empty,
                               F3aParcela_0425 = string.Empty,
                               F4oVencimento_0439 = string.Empty,
                               F4aParcela_0445 = string.Empty,
                               F5oVencimento_0459 = string.Empty,
                               F5aParcela_0465 = string.Empty,
                               F6oVencimento_0479 = string.Empty,
                               F6aParcela_0485 = string.Empty,
                               InscEstadualFornecedor_0499 = m.Cli_For.Inscricao,
                               UfInscEstadualFornecedor_0517 = m.Cli_For.UF,
                               TipoFrete_0519 = string.Empty,
                               SiglaSitTribSaida1_0520 = string.Empty,
                               ValorSitTribSaida1_0525 = string.Empty,
                               DigitoCfopX99EstadoSp_0539 = string.Empty,
                               SiglaSitTribSaida2_0540 = string.Empty,
                               ValorSitTribSaida2_0545 = string.Empty,
                               SiglaSitTribSaida3_0559 = string.Empty,
                               ValorSitTribSaida3_0564 = string.Empty,
                               SiglaSitTribSaida4_0578 = string.Empty,
                               ValorSitTribSaida4_0583 = string.Empty,
                               ValorParcelaIsentaSaida_0597 = string.Empty,
                               DigitoCfopX99outrosEstados_0611 = string.Empty,
                               AnoAidf_0614 = string.Empty,
                               NumeroAidf_0618 = string.Empty,
                               CfopNovo4digitos_0624 = cfopFinal(d.cfopProd),
                               CodigoMunicipioFornecedor_0628 = string.Empty,
                               CnpjCpf_0638 = string.Empty,
                               InscricaoEstadual_0652 = string.Empty,
                               Uf_0670 = string.Empty,
                               CnpjCpf_0672 = string.Empty,
                               IncricaoEstadual_0686 = string.Empty,
                               Uf_0704 = string.Empty,
                               Cnpj_0706 = string.Empty,
                               IncricaoEstadual_0720 = string.Empty,
                               Uf_0738 = string.Empty,
                               Modal_0740 = string.Empty,
                               Placa1_0741 = string.Empty,
                               UfPlaca1_0748 = string.Empty,
                               Placa2_0750 = string.Empty,
                               UfPlaca2_0757 = string.Empty,
                               Placa3_0759 = string.Empty,
                               UfPlaca3_0766 = string.Empty,
                               MovFiscalCombustivel_0768 = string.Empty,
                               ClassContabilIntegracao_0769 = classContabil(aPrazo),
                               CodDipam_0773 = string.Empty,
                               BaseCalculoSubstTribut_0775 = string.Empty,
                               ImpostoRetidoSubstTribut_0789 = string.Empty,
                               CodRecolhimentoPisCofins_0803 = string.Empty,
                               NotaCancelada_0809 = 0,
                               EspacoReservado_0810 = string.Empty,
                               ValorFrete_0816 = string.Empty,
                               ValorSeguro_0830 = string.Empty,
                               ValorOutrasDespesas_0844 = d.totalIPI,
                               EspecieDocumentoWindows_0858 = m.Mov.Nota_Entrada_Modelo == 65 ? "NFC-e" : "NF-e",
                               IpiBaseIcms_0863 = string.Empty,
                               Serie_0864 = m.Mov.Nota_Entrada_Serie,
                               Subserie_0867 = string.Empty,
                               NumeroDocumento10digitos_0869 = m.NFe__Numero_Nota,
                               NumeroDispositivoInicial_0879 = string.Empty,
                               NumeroDispositivoFinal_0889 = string.Empty,
                               CodCentroCusto_0899 = string.Empty,
                               CodTabelaSimpleNacional_0904 = string.Empty,
                               HoraEmissaoNf_0907 = m.Mov.Nota_Entrada_Emissao, //a data da nota é a mesma porém sem a hora, data e hora são o mesmo atributo na sped
                               HoraEntrada_0915 = m.Mov.Data, //a data de entrada é a mesma porém sem a hora, data e hora são o mesmo atributo na sped
                               SpedValorCobradoTerceiros_0923 = string.Empty,
                               Mggam57ValorFrete_0937 = string.Empty,
                               Mggam57AliquotaIcmsFrete_0951 = string.Empty,
                               Mggam57ValorIcmsSobreFrete_0959 = string.Empty,
                               SpedChaveFiscalEletronica_0973 = m.Mov.Nota_Entrada_Chave_Acesso,
                               SpedTipoTituloCobranca_1017 = string.Empty,
                               SpedDescricaoTituloCobranca_1019 = string.Empty,
                               SpedNumeroProcesso_1059 = string.Empty,
                               SpedIndicadorOrigemProcesso_1089 = string.Empty,
                               SubstitutoTributario_1090 = string.Empty,
                               TipoNotaAssociada_1091 = string.Empty,
                               SubSerie_1094 = string.Empty,
                               SpedAguaCodigoClasseConsumo_1097 = string.Empty,
                               SpedGasCodigoClasseConsumo_1099 = string.Empty,
                               SitEspecialCod4Digitos_1101 = string.Empty,
                               PisCofinsNumeroProcessoPisCofins_1105 = string.Empty,
                               PisCofinsOrigemProcPisCofins_1125 = string.Empty,
                               ValorDesconto_1126 = string.Empty,
                               ideMovimento = m.Mov.Ide,
                               CST = d.cst,
                               IndicadorTrib = tipoMovimento,
                           };
                           // Records are appended in group order, after the records of earlier
                           // notes. Nothing removes repeats, so a note passed twice gives two sets
                           // of lines with the same Ide, and the item lookup then takes the first
                           // match.
                           entradas.Add(entradaTemp);

                           // Only a note that started at 1 is renumbered; a single-group note
                           // keeps 0.
                           if (numDesdobramento > 0)
                               numDesdobramento++;
                       });
                }

                // Returns the full path of the written file.
                string retorno = exportEntradas(entradas, caminho);
                // The path comes from exportEntradas and names the file just written for this
                // batch of notes.
                return retorno;
            }
            catch (Exception ex)
            {
                // Wraps any failure in ExceptionFP with a message naming this export; the inner
                // exception passed is ex.InnerException, not ex itself.
                throw new ExceptionFP("Erro ao gerar aquivo de entrada.", ex.InnerException);
            }
        }

        /// <summary>
        /// The accounting class is 26 when any installment has type "G" and 25 otherwise; it is
        /// written at columns 769 to 772.
        /// </summary>
        private static int classContabil(bool aPrazo)
        {
            // Example: a note with a single installment of type "G" among others gets 26. A note
            // with no "G" installment, including one with no installments at all, gets 25.
            if (aPrazo)
                return 26;
            else
                return 25;
        }

        /// <summary>
        /// Maps CFOP 5405 to 1403 and 5102 to 1102; any other code passes through unchanged. The
        /// item export calls it on the item's CFOP too, so its lookup keys match what was stored
        /// here.
        /// </summary>
        private static int cfopFinal(int cfop)
        {
            // Example: an item with original CFOP 5405 is written and matched as 1403, while one
            // with 6102 stays 6102. The item export calls this same method, so both sides map
            // alike and any change here changes both files.
            if (cfop == 5405)
                return 1403;
            else if (cfop == 5102)
                return 1102;
            else
                return cfop;
        }


        /// <summary>
        /// Reads the static entradas list built by gerarSpedBelvevikEntradas, so that export must
        /// run first in the same process. Each item takes its breakdown number and I/O/T indicator
        /// from the entry whose CFOP, CST and ICMS rate match its own.
        /// </summary>
        public static string gerarSpedBelvevikEntradaProduto(List<MovimentoWrapper> movimentos, string caminho)
        {
            // Covers the list reset, the entry lookups and the file write. The catch below wraps
            // anything thrown, including a lookup made before entradas was ever filled.
            try
            {
                // Replaced on every call; an earlier call's items are dropped.
                produtosEntrada = new List<SpedBelvevikEntradaProduto>();

                // Called before any record is built, as in the other four gerar methods.
                Tool.createDirectory(caminho);

                //Monta a entrada
                foreach (MovimentoWrapper m in movimentos)
                {
                    //para cada nota entrada é gerado os itens para NCM com base no que foi criado na entrada
                    foreach (Movimento_ProdutoWrapper prod in m.Mov_ProdWrapper)
                    {
                        //recupera os dados de entrada gerados inicialmente para pegar as informações
                        int itemDesdobramentoEntrada = entradas.Where(i => i.ideMovimento == m.Mov.Ide && i.CfopNovo4digitos_0624 == cfopFinal(prod.Movimento_Produto.CFOP_Original) && i.CST == prod.Movimento_Produto.ICMS_CST && i.AliquotaIcms_0136 == prod.Movimento_Produto.ICMS_Perc).Select(i => i.ItensDesdobramento_0043).FirstOrDefault();
                        // Same filter as the line above, repeated to take the I/O/T indicator. The
                        // match uses the note's Ide together with CFOP, CST and rate, so only
                        // entries of the same note are considered. With no match, the
                        // indicator is null and the breakdown number is 0.
                        string indicadorTrib = entradas.Where(i => i.ideMovimento == m.Mov.Ide && i.CfopNovo4digitos_0624 == cfopFinal(prod.Movimento_Produto.CFOP_Original) && i.CST == prod.Movimento_Produto.ICMS_CST && i.AliquotaIcms_0136 == prod.Movimento_Produto.ICMS_Perc).Select(i => i.IndicadorTrib).FirstOrDefault();

                        // BaseCalculoIcms and the ST base are written only when the matching tax
                        // value is nonzero. OutrasICMS holds the item's final value only for CST
                        // "60". The PIS and COFINS CST fields all take the single PIS_COFINS_ST
                        // value.
                        SpedBelvevikEntradaProduto spedEntProdTemp = new SpedBelvevikEntradaProduto()
                        {
                            CnpjEmitente_0001 = m.Mov.Cli_For.CNPJ.filterNumbers(),
                            DataEntrada_0015 = m.Mov.Data,
                            NumeroDocumento_0023 = string.Empty,
                            SerieSubserie_0029 = string.Empty,
                            ItemDesdobramentoNota_0032 = itemDesdobramentoEntrada,
                            NumeroItem_0033 = string.Empty,
                            CodProduto_0035 = prod.Movimento_Produto.Produto__Codigo,
                            NaturezaOperacao_0055 = string.Empty,
                            ItemDesdobNatOperacao_0058 = string.Empty,
                            UnidadeMedida_0059 = prod.Produto.Unidade.Unidade,
                            SituacaoTributaria_0062 = prod.Movimento_Produto.ICMS_CST,
                            Quantidade_0065 = prod.Movimento_Produto.Qtde,
                            PrecoUnitario_0079 = prod.Movimento_Produto.Valor_Unit,
                            Desconto_0093 = prod.Movimento_Produto.Desc_Valor,
                            ValorItem_0107 = prod.Movimento_Produto.Valor_Final,
                            AliquotaIpi_0121 = string.Empty,
                            ValorIpi_0126 = string.Empty,
                            BaseCalculoIcms_0140 = prod.Movimento_Produto.Valor_ICMS != 0 ? prod.Movimento_Produto.Base_ICMS : 0,
                            IcmsSTBaseCalculoST_0154 = prod.Movimento_Produto.Valor_ICMS_ST != 0 ? prod.Movimento_Produto.Base_ICMS_ST : 0,
                            ProdutoDescricaoProduto_0168 = prod.Produto.Nome,
                            ProdutoGrupoProduto_0248 = string.Empty,
                            ProdutoCodClassificacaoFiscal_0250 = prod.Produto.NCM,
                            ProdutoItemDesdobramentoCCF_0260 = string.Empty,
                            ProdutoAliquotaIcmsOpInternas_0262 = string.Empty,
                            ProdutoPercReducaoBaseICMS_0267 = string.Empty,
                            ProdutoBaseCalcSubTributaria_0272 = string.Empty,
                            ProdutoAliquotaIPI_0286 = string.Empty,
                            ProdutoEspecieProdutoIN5999_0291 = string.Empty,
                            ProdutoSituacaoTributaria_0293 = prod.Movimento_Produto.ICMS_CST,
                            Reservado_0296 = string.Empty,
                            NumeroItem3digitos_0326 = prod.Movimento_Produto.Linha,
                            MovimentouMercadoria_0329 = "S",
                            BaseCalculoIPI_0330 = string.Empty,
                            IndicadorTributacaoIPI_0344 = string.Empty,
                            AliquotaICMS_0345 = prod.Movimento_Produto.ICMS_Perc,
                            ValorICMS_0350 = prod.Movimento_Produto.Valor_ICMS,
                            IndicadorTributacaoICMS_0364 = indicadorTrib,
                            ICMSst_0365 = prod.Movimento_Produto.Valor_ICMS_ST,
                            BaseCalcSTinterstadual_0379 = string.Empty,
                            ICMSstInterstadual_0393 = string.Empty,
                            ICMSstInterACompletar_0407 = string.Empty,
                            BaseCalculoRetencao_0421 = string.Empty,
                            ParcelaImpRetido_0435 = string.Empty,
                            ProdutoGrupoProduto3digitosDOS_0449 = string.Empty,
                            ProdutoProdepeCodigoApuracao_0452 = string.Empty,
                            ProdutoProdepeIndicIncentivoEntr_0454 = string.Empty,
                            ReservaDadosProduto_0456 = string.Empty,
                            NumeroDI_0552 = string.Empty,
                            DataDI_0562 = string.Empty,
                            CodInfReg88GT_0570 = string.Empty,
                            ICMSdeferidoDilatado_0571 = string.Empty,
                            ProdepeCodApuracao_0585 = string.Empty,
                            GeraRegistro88_0587 = string.Empty,
                            IsentasNtributICMS_0588 = string.Empty,
                            OutrasICMS_0602 = prod.Movimento_Produto.ICMS_CST == "60" ? prod.Movimento_Produto.Valor_Final : 0,
                            IsentasNtributIPI_0616 = string.Empty,
                            OutrasIPI_0630 = string.Empty,
                            ProdutosGrupoProdutos_0644 = string.Empty,
                            Serie_0648 = m.Mov.Nota_Entrada_Serie,
                            Subserie_0651 = string.Empty,
                            NumeroDocumento10digitos_0653 = m.Mov.NFe__Numero_Nota,
                            ValorDespesasAcessorias_0663 = prod.Movimento_Produto.Valor_IPI,
                            InscricaoEstadualEmitente_0677 = string.Empty,
                            UFemitente_0695 = string.Empty,
                            CodigoSituacaoTributariaIPI_0697 = string.Empty,
                            CodigoSituacaoTributariaPIS_0699 = prod.Movimento_Produto.PIS_COFINS_ST,
                            CodigoSituacaoTributariaCOFINS_0701 = prod.Movimento_Produto.PIS_COFINS_ST,
                            MedicamentoNumeroLoteFabricacao_0703 = string.Empty,
                            MedicamentoQuantidadeItemPLote_0724 = string.Empty,
                            MedicamentoDataFabricacao_0740 = string.Empty,
                            MedicamentoDataValidade_0748 = string.Empty,
                            MedicamentoPrecoTabelaOuValorPrecoMaximo_0756 = string.Empty,
                            VeiculoIndicadorTipoOperacao_0770 = string.Empty,
                            DataEscrituracao_0771 = string.Empty,
                            NumeroNota_0779 = m.Mov.NFe__Numero_Nota,
                            Serie_0789 = m.Mov.Nota_Entrada_Serie,
                            Subserie_0795 = string.Empty,
                            NumeroItemDesdobramentoNota_0801 = prod.Movimento_Produto.Linha,
                            CnpjFornecedor_0804 = string.Empty,
                            InscricaoEstadualFornecedor_0818 = string.Empty,
                            RessarcimentoSubstTributariaAnoNFultimaEntrada_0836 = string.Empty,
                            RessarcimentoSubstTributariaQuantItemUltimaEntrada_0840 = string.Empty,
                            RessarcimentoSubstTributariaValorUnitMercadoriaNfUltimaEntrada_0855 = string.Empty,
                            RessarcimentoSubstTributariaValorUnitBaseCalcImposto_0869 = string.Empty,
                            ValorReducaoBaseCalculo_0883 = string.Empty,
                            ProdutoSpedTipoItem_0897 = 0,
                            ProdutoCodSeloControleIPI_0899 = string.Empty,
                            ProdutoClasseEnquadramentoIPI_0905 = string.Empty,
                            ProdutoMedicamentoReferenciaBaseCalculo_0910 = string.Empty,
                            ProdutoMedicamentoTipoProduto_0911 = string.Empty,
                            ProdutoMedicamentoTabelaPrecoOuPrecoMaximo_0912 = string.Empty,
                            ProdutoComunicacaoCodClassificacaoItem_0926 = string.Empty,
                            ProdutoComunicacaoTipoReceita_0930 = string.Empty,
                            ProdutoEnergiaEletricaCodClassificacaoItem_0931 = string.Empty,
                            ProdutoEnergiaEletricaTipoReceita_0935 = string.Empty,
                            ProdutoVeiculoNumeroChassi_0936 = string.Empty,
                            ProdutoIpiValorUnidadePadraoTributacao_0953 = string.Empty,
                            CodEnquadramentoLegalIPI_0967 = string.Empty,
                            CodMovimento_0970 = string.Empty,
                            ProdutoTipoProduto_0971 = 0,
                            ProdutoCodProdutoRelevantes_0972 = string.Empty,
                            ProdutoCodSefazReg88SP_0979 = string.Empty,
                            PrecoUnit6CasaDecimais_0983 = prod.Movimento_Produto.Valor_Unit,
                            ProdutoTipoProdutoServicoDiefCE_0999 = string.Empty,
                            ProdutoANPcodProdutoTabela12SIMP_1000 = string.Empty,
                            ICMSaliquotaST_1010 = string.Empty,
                            ProdutoClasseRecolhimentoPisCofins_1015 = string.Empty,
                            Subserie_1021 = string.Empty,
                            CodRecolhimentoPisCofinsItem_1024 = string.Empty,
                            ValorFrete_1030 = string.Empty,
                            ValorSeguro_1044 = string.Empty,
                            ProdutoComunicacaoTipoReceitaSpedPisCofins_1058 = string.Empty,
                            ProdutoSujeitoSubstTributPisCofins_1059 = string.Empty,
                            ProdutoSujeitoRegimeCumulativo_1060 = string.Empty,
                            ProdutoEmbalagemDireitoCreditoAquisicaoVenda_1061 = string.Empty,
                            ProdutoCstPis_1062 = prod.Movimento_Produto.PIS_COFINS_ST,
                            ProdutoCstCofins_1064 = prod.Movimento_Produto.PIS_COFINS_ST,
                            ProdutoNaturezaReceita_1066 = string.Empty,
                            ProdutoCFOPsaidaCupomFiscal_1070 = string.Empty,
                            ProdutoBebidasFriasTabela_1074 = string.Empty,
                            ProdutoBebidasFriasGrupo_1076 = string.Empty,
                            ProdutoBebidasFriasMarca_1078 = string.Empty,
                            ProdutoContaCTBvendas_1138 = "61102",
                            ProdutoContaCTBcompras_1198 = "42812",
                            DIsimplificada_1258 = string.Empty,
                            IndicatorTipoCredito_1259 = 1,
                            CodBaseCalculoCredito_1261 = 1,
                            PisCofinsNaturezaFreteContratado_1263 = string.Empty,
                            PisCofinsReceita_1264 = 0,
                            PisCofinsBCvalor_1278 = 0,
                            PisCofinsAlqPisPerc_1292 = 0,
                            PisCofinsAlqCofinsPerc_1300 = 0,
                            PisCofinsBCquantidade_1308 = string.Empty,
                            PisCofinsAlqPisValor_1322 = string.Empty,
                            PisCofinsAlqCofinsValor_1330 = string.Empty,
                            PisCofinsValorPIS_1338 = 0,
                            PisCofinsValorCOFINS_1352 = 0,
                            PisCofinsImportacaoPISpago_1366 = string.Empty,
                            PisCofinsImportacaoCofinspaga_1380 = string.Empty,
                            PisCofinsImportacaoNatoRegimeDrawback_1394 = string.Empty,
                            CodigoCTB_1414 = string.Empty
                        };

                        // Unlike the entry export, items are not grouped. Every item of every note
                        // gives its own line, in note order and then item order, so items from the
                        // same group share one breakdown number.
                        produtosEntrada.Add(spedEntProdTemp);
                    }
                }

                // Writes the item records and returns the path of that file.
                string retorno = exportEntradaProdutos(produtosEntrada, caminho);
                return retorno;
            }
            catch (Exception ex)
            {
                // Wraps failures in ExceptionFP the same way; a null entradas list surfaces here.
                throw new ExceptionFP("Erro ao gerar aquivo de produtos da entrada.", ex.InnerException);
            }
        }


        /// <summary>
        /// Reads the static entradas list filled by gerarSpedBelvevikEntradas, so that export must
        /// run first in the same process. Before that, entradas is null and this line throws. Max
        /// over an empty sequence throws InvalidOperationException, so every movement passed here
        /// also needs at least one entry built for its Ide. With three breakdown groups the entries
        /// carry 1, 2 and 3, and every installment of the note gets 3.
        /// </summary>
        public static string gerarSpedBelvevikFaturas(List<MovimentoWrapper> movimentos, string caminho)
        {
            // Wraps the Max lookup, record building and exportFaturas, so an empty lookup for a
            // note arrives at the caller as ExceptionFP.
            try
            {
                // Replaced on every call; an earlier call's invoices are dropped.
                faturas = new List<SpedBelvevikFatura>();

                // The folder call runs before the first lookup, so it happens even when that
                // lookup then throws.
                Tool.createDirectory(caminho);
                // Every movement here must also have been passed to the entry export, or the
                // lookup below finds nothing.
                foreach (MovimentoWrapper m in movimentos)
                {
                    //verifica o maior desdobramento encontrado na sped de entradas para pegar os dados da nota
                    int itemDesdobramentoEntrada = entradas.Where(i => i.ideMovimento == m.Mov.Ide).Max(i => i.ItensDesdobramento_0043);

                    //para cada nota fiscal é gerado as informações de parcelas de fatura correspondentes
                    foreach (Financeiro_Conta item in m.Financeiro_Conta)
                    {

                        // IRRF, PIS, COFINS and CSLL are fixed at 0, so the net value equals the
                        // gross installment value. The fine and the interest are summed into one
                        // column.
                        SpedBelvevikFatura spedFaturaTemp = new SpedBelvevikFatura()
                        {
                            OrigemFatura_0001 = "0",
                            TipoOrigemFatura_0002 = "1",
                            TerceiroCnpjCpf_0003 = m.Cli_For.CNPJ.filterNumbers(),
                            TerceiroUf_0017 = m.Cli_For.UF,
                            TerceiroInscricaoEstadual_0019 = m.Cli_For.Inscricao.filterNumbers(),
                            NotaFiscalSerie_0039 = m.Mov.Nota_Entrada_Serie,
                            NotaFiscalSubSerie_0045 = string.Empty,
                            NotaFiscalNumeroNota_0051 = m.Mov.NFe__Numero_Nota,
                            NotaFiscalItemDesdobramento_0061 = itemDesdobramentoEntrada,
                            NotaFiscalFaturaDataEscrituracao_0064 = m.Mov.Data,
                            NumeroFaturaDuplicata_0072 = item.Parcela_Descricao,
                            DataVencimentoFatura_0092 = item.Vencimento,
                            ValorBrutoFaturaOriginal_0100 = item.Valor,
                            ValorIrrf_0114 = 0,
                            ValorPis_0128 = 0,
                            ValorCofins_0142 = 0,
                            ValorCsll_0156 = 0,
                            ValorLiquidoFatura_0170 = item.Valor,
                            DataCompensacao_0184 = string.Empty,
                            CodContabilValorLiquido_0192 = 0,
                            DataPagamento_0203 = item.Quitacao,
                            DataRazao_0211 = string.Empty,
                            ValorPago_0219 = item.Valor_Quitado,
                            CodContabilValorPago_0233 = 0,
                            ValorMultaJuros_0244 = item.Juros + item.Multa,
                            CodContabilMultaJuros_0258 = 0,
                            ValorDesconto_0269 = item.Desconto,
                            CodContabilDesconto_0283 = 0,
                            PercJurosMes_0294 = 0,
                            IntegraContabilidade_0300 = "0",
                        };

                        // One invoice line per financial account of the note, all with the same
                        // breakdown number.
                        faturas.Add(spedFaturaTemp);
                    }
                }

                // Invoice records are written in note order, then in the order of each note's
                // Financeiro_Conta list.
                string retorno = exportFaturas(faturas, caminho);
                return retorno;
            }
            catch (Exception ex)
            {
                // Wraps failures in ExceptionFP the same way; an empty or null entry lookup
                // surfaces here.
                throw new ExceptionFP("Erro ao gerar aquivo de faturas.", ex.InnerException);
            }
        }


        /// <summary>
        /// Builds one product line for the given default operation code. A product with no tax
        /// class for that operation is skipped, so the file can have fewer lines than the input
        /// list.
        /// </summary>
        public static string gerarSpedBelvevikProduto(List<ProdutoWrapper> produtosLista, string caminho, int operacaoPadrao)
        {
            // Covers the tax-class lookup, record building and export; failures leave through the
            // catch as ExceptionFP.
            try
            {
                // Replaced on every call; an earlier call's products are dropped.
                produtos = new List<SpedBelvevikProduto>();

                Tool.createDirectory(caminho);

                // Products are written in input order. A null entry in the list, or a product
                // whose Classe_Imposto_Operacao is null, throws inside this loop.
                foreach (ProdutoWrapper prod in produtosLista)
                {
                    // When several tax classes share the operation code, only the first is used.
                    ClasseImpostoOperacao temp = prod.Classe_Imposto_Operacao.Where(i => i.Operacao__Codigo == operacaoPadrao).FirstOrDefault();

                    // Products without a matching tax class are skipped with no line, placeholder
                    // or error, so the caller cannot tell from the file which ones were left out.
                    if (temp != null)
                    {
                        // Rates come from the tax class chosen for the operation, not from the
                        // product record. SujeitoSubstituicaoTributaria is "N" only when the
                        // coupon situation is "F", and "S" otherwise. PIS/COFINS CSTs and
                        // accounting accounts are fixed values for every product.
                        SpedBelvevikProduto spedProdTemp = new SpedBelvevikProduto()
                        {
                            CodigoDoProduto_0001 = prod.Produto.Codigo,
                            DescricaoDoProduto_0021 = prod.Produto.Nome,
                            GrupoDoProduto_0101 = string.Empty,
                            UnidadeDeMedida_0103 = prod.Produto.Unidade.Unidade,
                            CodClassificacaoFiscal_0106 = prod.Produto.NCM,
                            ItemDesdobramentoDoCCF_0116 = string.Empty,
                            AliquotaICMSopInterna_0118 = temp.IcmsPerc,
                            PorcentagemReducaoBaseDoICMS_0123 = string.Empty,
                            BaseCalcSubTributaria_0128 = string.Empty,
                            AliquotaIPI_0142 = temp.IpiPerc,
                            EspecieProdutoIN6301_0147 = string.Empty,
                            SituacaoTributaria_0149 = temp.IcmsCst,
                            CodigoMedidaPadrao_0152 = string.Empty,
                            FatorDeConversao_0154 = string.Empty,
                            CodigoEAN_0168 = prod.Produto.Codigo_EAN,
                            CodProdutoRelevantes_0182 = string.Empty,
                            TipoDeProduto_0189 = string.Empty,
                            CodigoDescricaoProduto_0190 = string.Empty,
                            IncentivoFiscal_0195 = string.Empty,
                            SitTributCupomFiscal_0196 = temp.getSituacaoTributariaCupom(),
                            DifBebidasTipoProfutos_0200 = string.Empty,
                            DifBebidasCodigoInsumo_0202 = string.Empty,
                            DifBebidasCapacRecipie_0205 = string.Empty,
                            DifBebidasCodSRF_0210 = string.Empty,
                            DnfCodigoDoProduto_0217 = string.Empty,
                            CodigoSEFAZ_0220 = string.Empty,
                            GrupoDoProdutoNovo_0224 = string.Empty,
                            AliqPisRecupInventario_0227 = temp.PisPerc,
                            AliqCofinsRecInventario_0232 = temp.CofinsPerc,
                            PeProdepeCodApuracao_0237 = string.Empty,
                            PeProdepeIncentEntrada_0239 = string.Empty,
                            CodigoRecolhimentoPisCofins_0241 = string.Empty,
                            Reservado_0247 = string.Empty,
                            DescricaoDoGrupo_0277 = string.Empty,
                            CodigoDoGrupoPai_0307 = string.Empty,
                            GrupoDoProduto_0311 = string.Empty,
                            TareItemDaPortaria_0315 = string.Empty,
                            PorcentagemReducaoOperInterna_0320 = string.Empty,
                            SujeitoSubstituicaoTributaria_0328 = temp.getSituacaoTributariaCupom().Equals("F") ? "N" : "S",
                            ProdutoSpedTipoDoItem_0329 = "00",
                            CodigoDoSeloDeControleIPI_0331 = string.Empty,
                            ClasseEnquadramentoDoIPI_0337 = string.Empty,
                            MedicamentoReferenciaBaseCalculo_0342 = string.Empty,
                            MedicamentoTipoDeProduto_0343 = string.Empty,
                            MedicamentoPrecoTabeladoMaximo_0344 = string.Empty,
                            ComunicacaoCodigoClassificacaoDoItem_0358 = string.Empty,
                            ProdutoComunicacaoTipoReceita_0362 = string.Empty,
                            EnergiaEletricaCodigoDeClassificacaoDoItem_0363 = string.Empty,
                            EnergiaEletricaTipoDeReceita_0367 = string.Empty,
                            VeiculoNumeroDoChassi_0368 = string.Empty,
                            IpiValorporUnidadePadraoDeTributacao_0385 = string.Empty,
                            CodigoEX_0399 = string.Empty,
                            TipoProduto_0403 = string.Empty,
                            ProdutoTipoProdutoServico_0404 = string.Empty,
                            AnpCodigoDeProduto_0405 = string.Empty,
                            ContaCTB_0415 = "42812",
                            ComunicacaoTipoReceitaSpedPisCofins_0475 = string.Empty,
                            ProdutoSujeitoSubTribPisCofins_0476 = string.Empty,
                            ProdutoSempreSujRegimeCumulativo_0477 = string.Empty,
                            EmbalagemDireitoCreditoAquisicaoVenda_0478 = string.Empty,
                            CstPis_0479 = "01",
                            CstCofins_0481 = "01",
                            NaturezaDaReceita_0483 = string.Empty,
                            CfopSaidaCuponFiscal_0487 = string.Empty,
                            BebidasFriasTabela_0491 = string.Empty,
                            BebidasFriasCupon_0493 = string.Empty,
                            BabidasFriasMarca_0495 = string.Empty,
                            ContaCTBvendas_0555 = "61102",
                            ContaCTBcompra_0615 = "42812"
                        };
                        // Only products with a tax class for the operation reach this point.
                        produtos.Add(spedProdTemp);
                    }
                }

                // Writes only the products that passed the tax-class check. When none passed, the
                // file is still created, with no lines.
                string retorno = exportProdutos(produtos, caminho);
                return retorno;
            }
            catch (Exception ex)
            {
                // Wraps failures in ExceptionFP the same way as the other exports.
                throw new ExceptionFP("Erro ao gerar aquivo de produtos.", ex.InnerException);
            }
        }


        /// <summary>
        /// The list is replaced before the try, so a failure partway leaves the earlier partners in
        /// it.
        /// </summary>
        public static string gerarSpedBelvevikTerceiros(List<Cli_For> terceirosLista, string caminho)
        {

            // Assigned outside the try. A null terceirosLista or a failed folder call still leaves
            // terceiros as this new list.
            terceiros = new List<SpedBelvevikTerceiro>();

            // A null terceirosLista throws at the foreach below and is wrapped like any other
            // failure.
            try
            {
                Tool.createDirectory(caminho);

                // Partners are written in list order, one line each, so a repeated entry in the
                // list gives a repeated line.
                foreach (Cli_For t in terceirosLista)
                {
                    // Any value of FisicaJuridica other than "J" is written as 1, including null.
                    // Country code and main-address flag are the same for every partner.
                    SpedBelvevikTerceiro ter = new SpedBelvevikTerceiro()
                    {
                        TipoRegistro_0001 = "TRC",
                        Ordem_0004 = string.Empty,
                        Filler_0009 = string.Empty,
                        Personalidade_0011 = t.FisicaJuridica == "J" ? 0 : 1,
                        CnpjCpf_0012 = t.CNPJ.filterNumbers(),
                        Nome_0026 = t.Nome,
                        Apelido_0086 = t.Fantasia,
                        EndTipoLogradouro_0106 = string.Empty,
                        EndLogradouro_0116 = t.Endereco,
                        EndNumero_0176 = t.Numero,
                        EndComplemento_0186 = t.Complemento,
                        EndCEP_0206 = t.CEP,
                        EndBairro_0215 = t.Bairro,
                        EndMunicipio_0245 = t.Cidade,
                        EndUF_0275 = t.UF,
                        DataNasc_0277 = t.Nascimento,
                        TelDDD_0285 = string.Empty,
                        TelNUmero_0290 = t.Fone1.filterNumbers(),
                        TelFaxDDD_0300 = string.Empty,
                        TelFaxNumero_0305 = t.Fone2.filterNumbers(),
                        Email_0315 = t.Email,
                        Homepage_0365 = string.Empty,
                        InscricaoEstadual_0425 = t.Inscricao,
                        InscricaoMunicipal_0445 = string.Empty,
                        CNAE_0465 = string.Empty,
                        RGNumero_0475 = string.Empty,
                        RGOrgao_0493 = string.Empty,
                        RGEstadoEmissor_0498 = string.Empty,
                        RGDataEmissao_0500 = string.Empty,
                        Sexo_0508 = string.Empty,
                        CodPais_0509 = "1058",
                        CodIBGE_0513 = string.Empty,
                        Filler_0518 = string.Empty,
                        CodMunicipioEstadual_0604 = string.Empty,
                        EnderecoTipoBairro_0614 = string.Empty,
                        EnderecoPrincipal_0624 = "S"
                    };
                    terceiros.Add(ter);
                }
                // Returns the path of the partners file.
                string retorno = exportTerceiros(terceiros, caminho);
                return retorno;
            }
            catch (Exception ex)
            {
                // Wraps failures in ExceptionFP the same way as the other exports.
                throw new ExceptionFP("Erro ao gerar aquivo de terceiros.", ex.InnerException);
            }
        }



        #region Exportacao
        /// <summary>
        /// Exporta o conteúdo para um arquivo txt de Entradas
        /// </summary>
        private static string exportEntradas(List<SpedBelvevikEntrada> spedEntradas, string caminho)
        {
            // Positions passed to inserirString run in pairs such as 1–4 then 5–18, so each pair
            // is a 1-based inclusive start and end. The blank line is exactly as long as the last
            // end column (1139). The file name carries the time to the second, so two entry
            // exports in the same second get the same name. Encoding.Default is the machine's ANSI
            // code page, so accented names are written in that code page.
            string caminhoAndNome = caminho + "\\Entrada_" + DateTime.Now.ToString("yyMMddHHmmss") + ".txt";
            // Only the writer creation, the loop and Close are inside. The catch rethrows
            // unchanged, so gerarSpedBelvevikEntradas receives the original exception to wrap.
            try
            {
                // The writer is closed only after the whole loop ends; an exception before Close
                // leaves it open until finalization.
                System.IO.StreamWriter file = new System.IO.StreamWriter(new System.IO.FileStream(caminhoAndNome, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite), System.Text.Encoding.Default);
                // Each record becomes exactly one line. A fresh blank line is built per record, so
                // nothing carries over from the record before.
                foreach (SpedBelvevikEntrada item in spedEntradas)
                {
                    //cria um espaco para inserir as informacoes nas posicoes
                    string linha = new string(' ', 1139);

                    //Nota Fiscal Entrada
                    linha = linha.inserirString(1, 4, item.Filler_0001);
                    // Columns 5 to 18 hold 14 characters for the issuer CNPJ. It comes from the
                    // note's Mov.Cli_For after filterNumbers, while the invoices file reads
                    // m.Cli_For.
                    linha = linha.inserirString(5, 18, item.CnpjEmitente_0005);
                    // This layout takes dates as ddMMyy. The item file uses yyyyMMdd and the
                    // invoice file ddMMyyyy, so the formats are not interchangeable.
                    linha = linha.inserirString(19, 24, item.DataEntrada_0019, "ddMMyy", true);
                    // The emission date comes from Nota_Entrada_Emissao and the entry date above
                    // from Mov.Data; both are six columns wide.
                    linha = linha.inserirString(25, 30, item.DataEmissao_0025, "ddMMyy", true);
                    // Columns 31 to 42 hold the short document number, species and series, all set
                    // to string.Empty. The series and number used are written at 864 and 869.
                    linha = linha.inserirString(31, 36, item.NumeroDocumento_0031);
                    linha = linha.inserirString(37, 39, item.EspecieDocumento_0037);
                    linha = linha.inserirString(40, 42, item.SerieSubserie_0040);
                    // One character wide; it holds the breakdown number set in
                    // gerarSpedBelvevikEntradas.
                    linha = linha.inserirString(43, 43, item.ItensDesdobramento_0043);
                    // The chart-of-accounts code and the three-column old CFOP are string.Empty.
                    // The CFOP used is written in four columns at 624.
                    linha = linha.inserirString(44, 48, item.CodContabilPcontas_0044);
                    linha = linha.inserirString(49, 51, item.CfopOld_0049);
                    // Money columns are 14 characters with 2 decimals. The rate field at 136 is 5
                    // characters with 2 decimals.
                    linha = linha.inserirString(52, 65, item.ValorTotalMercadorias_0052, 2, true);
                    // ICMS base, 14 columns: totalProdutos when the group rate is above 0,
                    // otherwise 0. Example: totalProdutos of 145.00 at rate 0 writes 0 here.
                    linha = linha.inserirString(66, 79, item.BaseCalculoIcms_0066, 2, true);
                    // ICMS credit, 14 columns. Example: 145.00 × 12 / 100 = 17.40; the product is
                    // passed unrounded to inserirString with the argument 2.
                    linha = linha.inserirString(80, 93, item.IcmsCreditado_0080, 2, true);
                    // Nonzero only for groups marked I.
                    linha = linha.inserirString(94, 107, item.IsentaNaoTributada_0094, 2, true);
                    // Nonzero only for groups marked O.
                    linha = linha.inserirString(108, 121, item.Outras_0108, 2, true);
                    // IPI not credited is string.Empty; the group IPI is written at 844 instead.
                    linha = linha.inserirString(122, 135, item.IpiNaoCreditado_0122);
                    // The group's ICMS rate. Since the rate is part of the group key, all items
                    // behind this line share it.
                    linha = linha.inserirString(136, 140, item.AliquotaIcms_0136, 2, true);
                    // Columns 141 to 210 hold five 14-column fields: IPI base, IPI credited, half
                    // IPI, and the second exempt and other columns. All five are set to
                    // string.Empty.
                    linha = linha.inserirString(141, 154, item.BaseCalculoIpi_0141);
                    linha = linha.inserirString(155, 168, item.IpiCreditado_0155);
                    linha = linha.inserirString(169, 182, item.IpiCreditadoMetade_0169);
                    linha = linha.inserirString(183, 196, item.IsentaNaoTributada_0183);
                    linha = linha.inserirString(197, 210, item.Outras_0197);
                    // totalMercadorias again, the same number as column 52, so it excludes the
                    // group's IPI and ST.
                    linha = linha.inserirString(211, 224, item.ValTotaNotaContabil_0211, 2, true);
                    // One column: 1 when the note has a "G" installment, 0 otherwise.
                    linha = linha.inserirString(225, 225, item.CondicoesPagamento_0225);
                    // Columns 226 to 378 are set to string.Empty: the accounting class, the
                    // special situation code, four special values and the 100-column note.
                    linha = linha.inserirString(226, 227, item.ClassfContabilIntegracao_0226);
                    linha = linha.inserirString(228, 230, item.SitEspecialCodigo_0228);
                    linha = linha.inserirString(231, 242, item.SitEspecialValor1_0231);
                    linha = linha.inserirString(243, 254, item.SitEspecialValor2_0243);
                    linha = linha.inserirString(255, 266, item.SitEspecialValor3_0255);
                    linha = linha.inserirString(267, 278, item.SitEspecialValor4_0267);
                    linha = linha.inserirString(279, 378, item.Observacao_0279);
                    // Columns 379 to 498 hold six due-date and installment pairs, 6 and 14 columns
                    // wide, all set to string.Empty. Installment details appear only in the file
                    // written by exportFaturas.
                    linha = linha.inserirString(379, 384, item.F1oVencimento_0379);
                    linha = linha.inserirString(385, 398, item.F1aParcela_0385);
                    linha = linha.inserirString(399, 404, item.F2oVencimento_0399);
                    linha = linha.inserirString(405, 418, item.F2aParcela_0405);
                    linha = linha.inserirString(419, 424, item.F3oVencimento_0419);
                    linha = linha.inserirString(425, 438, item.F3aParcela_0425);
                    linha = linha.inserirString(439, 444, item.F4oVencimento_0439);
                    linha = linha.inserirString(445, 458, item.F4aParcela_0445);
                    linha = linha.inserirString(459, 464, item.F5oVencimento_0459);
                    linha = linha.inserirString(465, 478, item.F5aParcela_0465);
                    linha = linha.inserirString(479, 484, item.F6oVencimento_0479);
                    linha = linha.inserirString(485, 498, item.F6aParcela_0485);
                    // Supplier state registration, 18 columns, taken from m.Cli_For.Inscricao
                    // without filterNumbers; the invoices file applies filterNumbers to the same
                    // field.
                    linha = linha.inserirString(499, 516, item.InscEstadualFornecedor_0499);
                    // Supplier UF in two columns.
                    linha = linha.inserirString(517, 518, item.UfInscEstadualFornecedor_0517);
                    // Columns 519 to 623 are set to string.Empty: freight type, four output tax
                    // situations, the exempt parcel, CFOP digits, and the AIDF year and number.
                    linha = linha.inserirString(519, 519, item.TipoFrete_0519);
                    linha = linha.inserirString(520, 524, item.SiglaSitTribSaida1_0520);
                    linha = linha.inserirString(525, 538, item.ValorSitTribSaida1_0525);
                    linha = linha.inserirString(539, 539, item.DigitoCfopX99EstadoSp_0539);
                    linha = linha.inserirString(540, 544, item.SiglaSitTribSaida2_0540);
                    linha = linha.inserirString(545, 558, item.ValorSitTribSaida2_0545);
                    linha = linha.inserirString(559, 563, item.SiglaSitTribSaida3_0559);
                    linha = linha.inserirString(564, 577, item.ValorSitTribSaida3_0564);
                    linha = linha.inserirString(578, 582, item.SiglaSitTribSaida4_0578);
                    linha = linha.inserirString(583, 596, item.ValorSitTribSaida4_0583);
                    linha = linha.inserirString(597, 610, item.ValorParcelaIsentaSaida_0597);
                    linha = linha.inserirString(611, 613, item.DigitoCfopX99outrosEstados_0611);
                    linha = linha.inserirString(614, 617, item.AnoAidf_0614);
                    linha = linha.inserirString(618, 623, item.NumeroAidf_0618);
                    // Four-column CFOP after cfopFinal. The item export matches on this stored
                    // value, so it has to stay in the form cfopFinal returns.
                    linha = linha.inserirString(624, 627, item.CfopNovo4digitos_0624);
                    // Columns 628 to 739 are set to string.Empty: supplier municipality and three
                    // blocks of CNPJ/CPF, state registration and UF.
                    linha = linha.inserirString(628, 637, item.CodigoMunicipioFornecedor_0628);
                    linha = linha.inserirString(638, 651, item.CnpjCpf_0638);
                    linha = linha.inserirString(652, 669, item.InscricaoEstadual_0652);
                    linha = linha.inserirString(670, 671, item.Uf_0670);
                    linha = linha.inserirString(672, 685, item.CnpjCpf_0672);
                    linha = linha.inserirString(686, 703, item.IncricaoEstadual_0686);
                    linha = linha.inserirString(704, 705, item.Uf_0704);
                    linha = linha.inserirString(706, 719, item.Cnpj_0706);
                    linha = linha.inserirString(720, 737, item.IncricaoEstadual_0720);
                    linha = linha.inserirString(738, 739, item.Uf_0738);
                    // Columns 740 to 768 are set to string.Empty: modal, three plates with their
                    // UFs, and the fuel flag.
                    linha = linha.inserirString(740, 740, item.Modal_0740);
                    linha = linha.inserirString(741, 747, item.Placa1_0741);
                    linha = linha.inserirString(748, 749, item.UfPlaca1_0748);
                    linha = linha.inserirString(750, 756, item.Placa2_0750);
                    linha = linha.inserirString(757, 758, item.UfPlaca2_0757);
                    linha = linha.inserirString(759, 765, item.Placa3_0759);
                    linha = linha.inserirString(766, 767, item.UfPlaca3_0766);
                    linha = linha.inserirString(768, 768, item.MovFiscalCombustivel_0768);
                    // Four columns receive the integer 25 or 26 from classContabil.
                    linha = linha.inserirString(769, 772, item.ClassContabilIntegracao_0769);
                    // Columns 773 to 808 are set to string.Empty: the DIPAM code, ST base and
                    // withheld tax, and the PIS/COFINS code. The group's ST total enters
                    // totalProdutos rather than these columns.
                    linha = linha.inserirString(773, 774, item.CodDipam_0773);
                    linha = linha.inserirString(775, 788, item.BaseCalculoSubstTribut_0775);
                    linha = linha.inserirString(789, 802, item.ImpostoRetidoSubstTribut_0789);
                    linha = linha.inserirString(803, 808, item.CodRecolhimentoPisCofins_0803);
                    // Cancelled flag, the integer 0 for every entry.
                    linha = linha.inserirString(809, 809, item.NotaCancelada_0809);
                    // Reserved space, freight and insurance, columns 810 to 843, are set to
                    // string.Empty.
                    linha = linha.inserirString(810, 815, item.EspacoReservado_0810);
                    linha = linha.inserirString(816, 829, item.ValorFrete_0816);
                    linha = linha.inserirString(830, 843, item.ValorSeguro_0830);
                    // The group's IPI total. Example: two items with IPI of 5.00 and 3.00 in one
                    // group write 8.00.
                    linha = linha.inserirString(844, 857, item.ValorOutrasDespesas_0844, 2, true);
                    // Five columns: "NFC-e" when Nota_Entrada_Modelo is 65, otherwise "NF-e". Both
                    // strings fit the width.
                    linha = linha.inserirString(858, 862, item.EspecieDocumentoWindows_0858);
                    linha = linha.inserirString(863, 863, item.IpiBaseIcms_0863);
                    // Series from Nota_Entrada_Serie in three columns. The items file writes the
                    // same value in three and in six columns, and the invoices file in six.
                    linha = linha.inserirString(864, 866, item.Serie_0864);
                    linha = linha.inserirString(867, 868, item.Subserie_0867);
                    // Ten-column number taken from the wrapper's NFe__Numero_Nota; the item and
                    // invoice files read m.Mov.NFe__Numero_Nota.
                    linha = linha.inserirString(869, 878, item.NumeroDocumento10digitos_0869);
                    // Columns 879 to 906 are set to string.Empty: device range, cost center and
                    // Simples Nacional table.
                    linha = linha.inserirString(879, 888, item.NumeroDispositivoInicial_0879);
                    linha = linha.inserirString(889, 898, item.NumeroDispositivoFinal_0889);
                    linha = linha.inserirString(899, 903, item.CodCentroCusto_0899);
                    linha = linha.inserirString(904, 906, item.CodTabelaSimpleNacional_0904);
                    // Both time columns come from the same DateTime values as the date columns
                    // above; only the format differs.
                    linha = linha.inserirString(907, 914, item.HoraEmissaoNf_0907, "HH:mm:ss", true);
                    // Eight columns, the length of an HH:mm:ss string, filled from Mov.Data as the
                    // entry date at 19 is.
                    linha = linha.inserirString(915, 922, item.HoraEntrada_0915, "HH:mm:ss", true);
                    // Columns 923 to 972 are set to string.Empty: the amount charged to third
                    // parties and three freight values.
                    linha = linha.inserirString(923, 936, item.SpedValorCobradoTerceiros_0923);
                    linha = linha.inserirString(937, 950, item.Mggam57ValorFrete_0937);
                    linha = linha.inserirString(951, 958, item.Mggam57AliquotaIcmsFrete_0951);
                    linha = linha.inserirString(959, 972, item.Mggam57ValorIcmsSobreFrete_0959);
                    // Forty-four columns for Nota_Entrada_Chave_Acesso, the length of an
                    // electronic invoice access key.
                    linha = linha.inserirString(973, 1016, item.SpedChaveFiscalEletronica_0973);
                    // Columns 1017 to 1139 are all set to string.Empty, including the discount at
                    // 1126. Discounts therefore show only through the net goods value at 52.
                    linha = linha.inserirString(1017, 1018, item.SpedTipoTituloCobranca_1017);
                    linha = linha.inserirString(1019, 1058, item.SpedDescricaoTituloCobranca_1019);
                    linha = linha.inserirString(1059, 1088, item.SpedNumeroProcesso_1059);
                    linha = linha.inserirString(1089, 1089, item.SpedIndicadorOrigemProcesso_1089);
                    linha = linha.inserirString(1090, 1090, item.SubstitutoTributario_1090);
                    linha = linha.inserirString(1091, 1093, item.TipoNotaAssociada_1091);
                    linha = linha.inserirString(1094, 1096, item.SubSerie_1094);
                    linha = linha.inserirString(1097, 1098, item.SpedAguaCodigoClasseConsumo_1097);
                    linha = linha.inserirString(1099, 1100, item.SpedGasCodigoClasseConsumo_1099);
                    linha = linha.inserirString(1101, 1104, item.SitEspecialCod4Digitos_1101);
                    linha = linha.inserirString(1105, 1124, item.PisCofinsNumeroProcessoPisCofins_1105);
                    linha = linha.inserirString(1125, 1125, item.PisCofinsOrigemProcPisCofins_1125);
                    linha = linha.inserirString(1126, 1139, item.ValorDesconto_1126);

                    // One fixed-width line per entry, in the order the entries were added.
                    file.WriteLine(linha);

                }
                // Close flushes the buffered text; lines are not on disk until this runs.
                file.Close();
                // Returned only after Close, so the caller gets the path of a fully written file.
                return caminhoAndNome;
            }
            catch (Exception)
            {
                // Rethrows with the original stack; gerarSpedBelvevikEntradas does the wrapping
                // into ExceptionFP.
                throw;
            }
        }


        /// <summary>
        /// Exporta o conteúdo para um arquivo txt de EntradaProdutos
        /// </summary>
        public static string exportEntradaProdutos(List<SpedBelvevikEntradaProduto> spedEntradaProdutos, string caminho)
        {
            // Same naming and encoding rules as exportEntradas, with an "EntradaProdutos_" prefix.
            // Each line is 1425 characters, matching the last end column.
            string caminhoAndNome = caminho + "\\EntradaProdutos_" + DateTime.Now.ToString("yyMMddHHmmss") + ".txt";
            // Same try and rethrow shape as exportEntradas.
            try
            {
                // FileMode.Create truncates an existing file with the same name. Two item exports
                // within the same second therefore leave only the second one's lines.
                System.IO.StreamWriter file = new System.IO.StreamWriter(new System.IO.FileStream(caminhoAndNome, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite), System.Text.Encoding.Default);
                // One line per item record, in the order gerarSpedBelvevikEntradaProduto added
                // them.
                foreach (SpedBelvevikEntradaProduto item in spedEntradaProdutos)
                {
                    //cria um espaco para inserir as informacoes nas posicoes
                    string linha = new string(' ', 1425);

                    //Nota Fiscal Entrada
                    linha = linha.inserirString(1, 14, item.CnpjEmitente_0001);
                    // Entry date in eight columns as yyyyMMdd.
                    linha = linha.inserirString(15, 22, item.DataEntrada_0015, "yyyyMMdd", true);
                    // The short document number and series/subseries are string.Empty. The number
                    // goes to 653 and 779, and the series to 648 and 789.
                    linha = linha.inserirString(23, 28, item.NumeroDocumento_0023);
                    linha = linha.inserirString(29, 31, item.SerieSubserie_0029);
                    // One character wide; it receives the breakdown number looked up from the
                    // entries, or 0 when none matched.
                    linha = linha.inserirString(32, 32, item.ItemDesdobramentoNota_0032);
                    // The two-column item number is string.Empty; the item's Linha is written at
                    // 326 and again at 801.
                    linha = linha.inserirString(33, 34, item.NumeroItem_0033);
                    // Product code, 20 columns, from Produto__Codigo on the movement line rather
                    // than from the product record.
                    linha = linha.inserirString(35, 54, item.CodProduto_0035);
                    // The operation nature and its breakdown are string.Empty.
                    linha = linha.inserirString(55, 57, item.NaturezaOperacao_0055);
                    linha = linha.inserirString(58, 58, item.ItemDesdobNatOperacao_0058);
                    // Unit, three columns, from the product's Unidade.
                    linha = linha.inserirString(59, 61, item.UnidadeMedida_0059);
                    // The item's ICMS CST in three columns; the same value goes to 293.
                    linha = linha.inserirString(62, 64, item.SituacaoTributaria_0062);
                    // Quantity is written with 3 decimals and the unit price with 4. The same unit
                    // price is written again at 983 with 6 decimals, the count matching the field
                    // name.
                    linha = linha.inserirString(65, 78, item.Quantidade_0065, 3, true);
                    // Unit price, passed 4 here and 6 at 983. Desconto then takes Desc_Valor, and
                    // the item value takes Valor_Final.
                    linha = linha.inserirString(79, 92, item.PrecoUnitario_0079, 4, true);
                    linha = linha.inserirString(93, 106, item.Desconto_0093, 2, true);
                    linha = linha.inserirString(107, 120, item.ValorItem_0107, 2, true);
                    // IPI rate and value are string.Empty here; the item IPI is written at 663.
                    linha = linha.inserirString(121, 125, item.AliquotaIpi_0121);
                    linha = linha.inserirString(126, 139, item.ValorIpi_0126);
                    // Base_ICMS when Valor_ICMS is nonzero, otherwise 0. Example: a base of 100.00
                    // with ICMS 0 writes 0.
                    linha = linha.inserirString(140, 153, item.BaseCalculoIcms_0140, 2, true);
                    // Base_ICMS_ST when Valor_ICMS_ST is nonzero, otherwise 0.
                    linha = linha.inserirString(154, 167, item.IcmsSTBaseCalculoST_0154, 2, true);
                    // Product name in 80 columns.
                    linha = linha.inserirString(168, 247, item.ProdutoDescricaoProduto_0168);
                    linha = linha.inserirString(248, 249, item.ProdutoGrupoProduto_0248);
                    // The product's NCM in ten columns.
                    linha = linha.inserirString(250, 259, item.ProdutoCodClassificacaoFiscal_0250);
                    // Columns 260 to 292 are string.Empty: CCF breakdown, internal ICMS rate, base
                    // reduction, ST base, IPI rate and species.
                    linha = linha.inserirString(260, 261, item.ProdutoItemDesdobramentoCCF_0260);
                    linha = linha.inserirString(262, 266, item.ProdutoAliquotaIcmsOpInternas_0262);
                    linha = linha.inserirString(267, 271, item.ProdutoPercReducaoBaseICMS_0267);
                    linha = linha.inserirString(272, 285, item.ProdutoBaseCalcSubTributaria_0272);
                    linha = linha.inserirString(286, 290, item.ProdutoAliquotaIPI_0286);
                    linha = linha.inserirString(291, 292, item.ProdutoEspecieProdutoIN5999_0291);
                    linha = linha.inserirString(293, 295, item.ProdutoSituacaoTributaria_0293);
                    // A 30-column reserved block, string.Empty.
                    linha = linha.inserirString(296, 325, item.Reservado_0296);
                    // Item line number in three columns from Linha; it is written again at 801.
                    linha = linha.inserirString(326, 328, item.NumeroItem3digitos_0326);
                    // A fixed "S" for every item.
                    linha = linha.inserirString(329, 329, item.MovimentouMercadoria_0329);
                    // IPI base and IPI tax indicator are string.Empty.
                    linha = linha.inserirString(330, 343, item.BaseCalculoIPI_0330);
                    linha = linha.inserirString(344, 344, item.IndicadorTributacaoIPI_0344);
                    // The item's own ICMS rate and value, not the group totals from the entries
                    // file.
                    linha = linha.inserirString(345, 349, item.AliquotaICMS_0345, 2, true);
                    linha = linha.inserirString(350, 363, item.ValorICMS_0350, 2, true);
                    // The I/O/T indicator copied from the matching entry; it stays blank when the
                    // lookup found nothing.
                    linha = linha.inserirString(364, 364, item.IndicadorTributacaoICMS_0364);
                    // The item's ICMS ST value. The group sum of these values also entered
                    // totalProdutos in the entries file.
                    linha = linha.inserirString(365, 378, item.ICMSst_0365, 2, true);
                    // Columns 379 to 601 are string.Empty: interstate ST, retention, product
                    // group, PRODEPE, the reserved block, import declaration, deferred ICMS and
                    // exempt ICMS.
                    linha = linha.inserirString(379, 392, item.BaseCalcSTinterstadual_0379);
                    linha = linha.inserirString(393, 406, item.ICMSstInterstadual_0393);
                    linha = linha.inserirString(407, 420, item.ICMSstInterACompletar_0407);
                    linha = linha.inserirString(421, 434, item.BaseCalculoRetencao_0421);
                    linha = linha.inserirString(435, 448, item.ParcelaImpRetido_0435);
                    linha = linha.inserirString(449, 451, item.ProdutoGrupoProduto3digitosDOS_0449);
                    linha = linha.inserirString(452, 453, item.ProdutoProdepeCodigoApuracao_0452);
                    linha = linha.inserirString(454, 455, item.ProdutoProdepeIndicIncentivoEntr_0454);
                    linha = linha.inserirString(456, 551, item.ReservaDadosProduto_0456);
                    linha = linha.inserirString(552, 561, item.NumeroDI_0552);
                    linha = linha.inserirString(562, 569, item.DataDI_0562);
                    linha = linha.inserirString(570, 570, item.CodInfReg88GT_0570);
                    linha = linha.inserirString(571, 584, item.ICMSdeferidoDilatado_0571);
                    linha = linha.inserirString(585, 586, item.ProdepeCodApuracao_0585);
                    linha = linha.inserirString(587, 587, item.GeraRegistro88_0587);
                    linha = linha.inserirString(588, 601, item.IsentasNtributICMS_0588);
                    // Valor_Final when the CST is exactly "60", otherwise 0. CST "500", which the
                    // entries file also marks O, gets 0 here.
                    linha = linha.inserirString(602, 615, item.OutrasICMS_0602, 2, true);
                    // IPI exempt and other, and the product group columns, are string.Empty.
                    linha = linha.inserirString(616, 629, item.IsentasNtributIPI_0616);
                    linha = linha.inserirString(630, 643, item.OutrasIPI_0630);
                    linha = linha.inserirString(644, 647, item.ProdutosGrupoProdutos_0644);
                    // Series in three columns and note number in ten, both read from m.Mov.
                    linha = linha.inserirString(648, 650, item.Serie_0648);
                    linha = linha.inserirString(651, 652, item.Subserie_0651);
                    linha = linha.inserirString(653, 662, item.NumeroDocumento10digitos_0653);
                    // IPI goes to the accessory-expenses column here, as it does at 844 in the
                    // entry file.
                    linha = linha.inserirString(663, 676, item.ValorDespesasAcessorias_0663, 2, true);
                    // Issuer state registration, UF and IPI CST are string.Empty.
                    linha = linha.inserirString(677, 694, item.InscricaoEstadualEmitente_0677);
                    linha = linha.inserirString(695, 696, item.UFemitente_0695);
                    linha = linha.inserirString(697, 698, item.CodigoSituacaoTributariaIPI_0697);
                    // Two columns each. These are two of the four places PIS_COFINS_ST is written;
                    // the others are 1062 and 1064.
                    linha = linha.inserirString(699, 700, item.CodigoSituacaoTributariaPIS_0699);
                    linha = linha.inserirString(701, 702, item.CodigoSituacaoTributariaCOFINS_0701);
                    // Columns 703 to 778 are string.Empty: medicine batch data, vehicle operation
                    // and bookkeeping date.
                    linha = linha.inserirString(703, 723, item.MedicamentoNumeroLoteFabricacao_0703);
                    linha = linha.inserirString(724, 739, item.MedicamentoQuantidadeItemPLote_0724);
                    linha = linha.inserirString(740, 747, item.MedicamentoDataFabricacao_0740);
                    linha = linha.inserirString(748, 755, item.MedicamentoDataValidade_0748);
                    linha = linha.inserirString(756, 769, item.MedicamentoPrecoTabelaOuValorPrecoMaximo_0756);
                    linha = linha.inserirString(770, 770, item.VeiculoIndicadorTipoOperacao_0770);
                    linha = linha.inserirString(771, 778, item.DataEscrituracao_0771);
                    // Note number and series again, now ten and six columns wide, from the same
                    // fields as 653 and 648.
                    linha = linha.inserirString(779, 788, item.NumeroNota_0779);
                    linha = linha.inserirString(789, 794, item.Serie_0789);
                    linha = linha.inserirString(795, 800, item.Subserie_0795);
                    // Item line number again, three columns.
                    linha = linha.inserirString(801, 803, item.NumeroItemDesdobramentoNota_0801);
                    // Columns 804 to 896 are string.Empty: supplier CNPJ and registration, ST
                    // refund data and base reduction.
                    linha = linha.inserirString(804, 817, item.CnpjFornecedor_0804);
                    linha = linha.inserirString(818, 835, item.InscricaoEstadualFornecedor_0818);
                    linha = linha.inserirString(836, 839, item.RessarcimentoSubstTributariaAnoNFultimaEntrada_0836);
                    linha = linha.inserirString(840, 854, item.RessarcimentoSubstTributariaQuantItemUltimaEntrada_0840);
                    linha = linha.inserirString(855, 868, item.RessarcimentoSubstTributariaValorUnitMercadoriaNfUltimaEntrada_0855);
                    linha = linha.inserirString(869, 882, item.RessarcimentoSubstTributariaValorUnitBaseCalcImposto_0869);
                    linha = linha.inserirString(883, 896, item.ValorReducaoBaseCalculo_0883);
                    // The integer 0 in two columns for the item type.
                    linha = linha.inserirString(897, 898, item.ProdutoSpedTipoItem_0897);
                    // Columns 899 to 970 are string.Empty: IPI seal and class, medicine,
                    // communication, energy, chassis, IPI unit value, legal framework and movement
                    // code.
                    linha = linha.inserirString(899, 904, item.ProdutoCodSeloControleIPI_0899);
                    linha = linha.inserirString(905, 909, item.ProdutoClasseEnquadramentoIPI_0905);
                    linha = linha.inserirString(910, 910, item.ProdutoMedicamentoReferenciaBaseCalculo_0910);
                    linha = linha.inserirString(911, 911, item.ProdutoMedicamentoTipoProduto_0911);
                    linha = linha.inserirString(912, 925, item.ProdutoMedicamentoTabelaPrecoOuPrecoMaximo_0912);
                    linha = linha.inserirString(926, 929, item.ProdutoComunicacaoCodClassificacaoItem_0926);
                    linha = linha.inserirString(930, 930, item.ProdutoComunicacaoTipoReceita_0930);
                    linha = linha.inserirString(931, 934, item.ProdutoEnergiaEletricaCodClassificacaoItem_0931);
                    linha = linha.inserirString(935, 935, item.ProdutoEnergiaEletricaTipoReceita_0935);
                    linha = linha.inserirString(936, 952, item.ProdutoVeiculoNumeroChassi_0936);
                    linha = linha.inserirString(953, 966, item.ProdutoIpiValorUnidadePadraoTributacao_0953);
                    linha = linha.inserirString(967, 969, item.CodEnquadramentoLegalIPI_0967);
                    linha = linha.inserirString(970, 970, item.CodMovimento_0970);
                    // The integer 0 for the product type; columns 972 to 982 after it are
                    // string.Empty.
                    linha = linha.inserirString(971, 971, item.ProdutoTipoProduto_0971);
                    linha = linha.inserirString(972, 978, item.ProdutoCodProdutoRelevantes_0972);
                    linha = linha.inserirString(979, 982, item.ProdutoCodSefazReg88SP_0979);
                    // Unit price again, 16 columns wide.
                    linha = linha.inserirString(983, 998, item.PrecoUnit6CasaDecimais_0983, 6, true);
                    // Columns 999 to 1061 are string.Empty.
                    linha = linha.inserirString(999, 999, item.ProdutoTipoProdutoServicoDiefCE_0999);
                    linha = linha.inserirString(1000, 1009, item.ProdutoANPcodProdutoTabela12SIMP_1000);
                    linha = linha.inserirString(1010, 1014, item.ICMSaliquotaST_1010);
                    linha = linha.inserirString(1015, 1020, item.ProdutoClasseRecolhimentoPisCofins_1015);
                    linha = linha.inserirString(1021, 1023, item.Subserie_1021);
                    linha = linha.inserirString(1024, 1029, item.CodRecolhimentoPisCofinsItem_1024);
                    linha = linha.inserirString(1030, 1043, item.ValorFrete_1030);
                    linha = linha.inserirString(1044, 1057, item.ValorSeguro_1044);
                    linha = linha.inserirString(1058, 1058, item.ProdutoComunicacaoTipoReceitaSpedPisCofins_1058);
                    linha = linha.inserirString(1059, 1059, item.ProdutoSujeitoSubstTributPisCofins_1059);
                    linha = linha.inserirString(1060, 1060, item.ProdutoSujeitoRegimeCumulativo_1060);
                    linha = linha.inserirString(1061, 1061, item.ProdutoEmbalagemDireitoCreditoAquisicaoVenda_1061);
                    // PIS and COFINS CST again, both from PIS_COFINS_ST.
                    linha = linha.inserirString(1062, 1063, item.ProdutoCstPis_1062);
                    linha = linha.inserirString(1064, 1065, item.ProdutoCstCofins_1064);
                    // Columns 1066 to 1137 are string.Empty.
                    linha = linha.inserirString(1066, 1069, item.ProdutoNaturezaReceita_1066);
                    linha = linha.inserirString(1070, 1073, item.ProdutoCFOPsaidaCupomFiscal_1070);
                    linha = linha.inserirString(1074, 1075, item.ProdutoBebidasFriasTabela_1074);
                    linha = linha.inserirString(1076, 1077, item.ProdutoBebidasFriasGrupo_1076);
                    linha = linha.inserirString(1078, 1137, item.ProdutoBebidasFriasMarca_1078);
                    // Fixed account codes, "61102" for sales and "42812" for purchases, each in 60
                    // columns. The products file writes the same pair.
                    linha = linha.inserirString(1138, 1197, item.ProdutoContaCTBvendas_1138);
                    linha = linha.inserirString(1198, 1257, item.ProdutoContaCTBcompras_1198);
                    linha = linha.inserirString(1258, 1258, item.DIsimplificada_1258);
                    // Credit type and credit base code are the integer 1, in two columns each, for
                    // every item.
                    linha = linha.inserirString(1259, 1260, item.IndicatorTipoCredito_1259);
                    linha = linha.inserirString(1261, 1262, item.CodBaseCalculoCredito_1261);
                    linha = linha.inserirString(1263, 1263, item.PisCofinsNaturezaFreteContratado_1263);
                    // PIS/COFINS revenue, base, percentage rates and tax values are fixed at 0.
                    // The quantity base and per-unit rates among them are string.Empty.
                    linha = linha.inserirString(1264, 1277, item.PisCofinsReceita_1264, 2, true);
                    linha = linha.inserirString(1278, 1291, item.PisCofinsBCvalor_1278, 2, true);
                    linha = linha.inserirString(1292, 1299, item.PisCofinsAlqPisPerc_1292, 2, true);
                    linha = linha.inserirString(1300, 1307, item.PisCofinsAlqCofinsPerc_1300, 2, true);
                    linha = linha.inserirString(1308, 1321, item.PisCofinsBCquantidade_1308);
                    linha = linha.inserirString(1322, 1329, item.PisCofinsAlqPisValor_1322);
                    linha = linha.inserirString(1330, 1337, item.PisCofinsAlqCofinsValor_1330);
                    linha = linha.inserirString(1338, 1351, item.PisCofinsValorPIS_1338, 2, true);
                    linha = linha.inserirString(1352, 1365, item.PisCofinsValorCOFINS_1352, 2, true);
                    // Columns 1366 to 1425 are string.Empty: import PIS and COFINS, drawback, and
                    // the CTB code.
                    linha = linha.inserirString(1366, 1379, item.PisCofinsImportacaoPISpago_1366);
                    linha = linha.inserirString(1380, 1393, item.PisCofinsImportacaoCofinspaga_1380);
                    linha = linha.inserirString(1394, 1413, item.PisCofinsImportacaoNatoRegimeDrawback_1394);
                    linha = linha.inserirString(1414, 1425, item.CodigoCTB_1414);

                    file.WriteLine(linha);

                }
                // Close flushes and releases the file before the path is returned.
                file.Close();
                return caminhoAndNome;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Exporta o conteúdo para um arquivo txt de Produtos
        /// </summary>
        public static string exportProdutos(List<SpedBelvevikProduto> spedProdutos, string caminho)
        {
            // Same naming and encoding rules, with a "Produtos_" prefix. Each line is 674
            // characters.
            string caminhoAndNome = caminho + "\\Produtos_" + DateTime.Now.ToString("yyMMddHHmmss") + ".txt";
            // Same try and rethrow shape as the other export methods.
            try
            {
                System.IO.StreamWriter file = new System.IO.StreamWriter(new System.IO.FileStream(caminhoAndNome, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite), System.Text.Encoding.Default);
                // One line per product record, in the order they passed the tax-class check.
                foreach (SpedBelvevikProduto item in spedProdutos)
                {
                    //cria um espaco para inserir as informacoes nas posicoes
                    string linha = new string(' ', 674);

                    // Product code in 20 columns and name in 80, the same widths as in the items
                    // file.
                    linha = linha.inserirString(1, 20, item.CodigoDoProduto_0001);
                    linha = linha.inserirString(21, 100, item.DescricaoDoProduto_0021);
                    linha = linha.inserirString(101, 102, item.GrupoDoProduto_0101);
                    linha = linha.inserirString(103, 105, item.UnidadeDeMedida_0103);
                    linha = linha.inserirString(106, 115, item.CodClassificacaoFiscal_0106);
                    linha = linha.inserirString(116, 117, item.ItemDesdobramentoDoCCF_0116);
                    // ICMS rate of the tax class chosen for the operation.
                    linha = linha.inserirString(118, 122, item.AliquotaICMSopInterna_0118, 2, true);
                    linha = linha.inserirString(123, 125, item.PorcentagemReducaoBaseDoICMS_0123);
                    // Columns 126 and 127 are never written and stay as spaces.
                    linha = linha.inserirString(128, 141, item.BaseCalcSubTributaria_0128);
                    // IPI rate from the same tax class.
                    linha = linha.inserirString(142, 146, item.AliquotaIPI_0142, 2, true);
                    linha = linha.inserirString(147, 148, item.EspecieProdutoIN6301_0147);
                    // ICMS CST from the tax class, not from any movement line.
                    linha = linha.inserirString(149, 151, item.SituacaoTributaria_0149);

                    // Columns 152 to 167 are string.Empty: standard measure code and conversion
                    // factor.
                    linha = linha.inserirString(152, 153, item.CodigoMedidaPadrao_0152);
                    linha = linha.inserirString(154, 167, item.FatorDeConversao_0154);
                    // EAN code from the product, 14 columns.
                    linha = linha.inserirString(168, 181, item.CodigoEAN_0168);
                    linha = linha.inserirString(182, 188, item.CodProdutoRelevantes_0182);

                    // Columns 189 to 195 are string.Empty.
                    linha = linha.inserirString(189, 189, item.TipoDeProduto_0189);
                    linha = linha.inserirString(190, 194, item.CodigoDescricaoProduto_0190);
                    linha = linha.inserirString(195, 195, item.IncentivoFiscal_0195);
                    // Four columns for getSituacaoTributariaCupom. The same call decides the S/N
                    // flag at 328.
                    linha = linha.inserirString(196, 199, item.SitTributCupomFiscal_0196);
                    // Columns 200 to 226 are string.Empty: beverage, DNF, SEFAZ and new group
                    // fields.
                    linha = linha.inserirString(200, 201, item.DifBebidasTipoProfutos_0200);
                    linha = linha.inserirString(202, 204, item.DifBebidasCodigoInsumo_0202);
                    linha = linha.inserirString(205, 209, item.DifBebidasCapacRecipie_0205);
                    linha = linha.inserirString(210, 216, item.DifBebidasCodSRF_0210);
                    linha = linha.inserirString(217, 219, item.DnfCodigoDoProduto_0217);
                    linha = linha.inserirString(220, 223, item.CodigoSEFAZ_0220);
                    linha = linha.inserirString(224, 226, item.GrupoDoProdutoNovo_0224);
                    // PIS and COFINS rates from the tax class.
                    linha = linha.inserirString(227, 231, item.AliqPisRecupInventario_0227, 2, true);
                    linha = linha.inserirString(232, 236, item.AliqCofinsRecInventario_0232, 2, true);
                    // Columns 237 to 327 are string.Empty.
                    linha = linha.inserirString(237, 238, item.PeProdepeCodApuracao_0237);
                    linha = linha.inserirString(239, 240, item.PeProdepeIncentEntrada_0239);
                    linha = linha.inserirString(241, 246, item.CodigoRecolhimentoPisCofins_0241);
                    linha = linha.inserirString(247, 276, item.Reservado_0247);
                    linha = linha.inserirString(277, 306, item.DescricaoDoGrupo_0277);
                    linha = linha.inserirString(307, 310, item.CodigoDoGrupoPai_0307);
                    linha = linha.inserirString(311, 314, item.GrupoDoProduto_0311);
                    linha = linha.inserirString(315, 319, item.TareItemDaPortaria_0315);
                    linha = linha.inserirString(320, 327, item.PorcentagemReducaoOperInterna_0320);
                    // "N" when the coupon situation equals "F", otherwise "S". The comparison is
                    // case-sensitive, so "f" gives "S".
                    linha = linha.inserirString(328, 328, item.SujeitoSubstituicaoTributaria_0328);
                    // A fixed "00" for every product.
                    linha = linha.inserirString(329, 330, item.ProdutoSpedTipoDoItem_0329);
                    // Columns 331 to 414 are string.Empty.
                    linha = linha.inserirString(331, 336, item.CodigoDoSeloDeControleIPI_0331);
                    linha = linha.inserirString(337, 341, item.ClasseEnquadramentoDoIPI_0337);
                    linha = linha.inserirString(342, 342, item.MedicamentoReferenciaBaseCalculo_0342);
                    linha = linha.inserirString(343, 343, item.MedicamentoTipoDeProduto_0343);
                    linha = linha.inserirString(344, 357, item.MedicamentoPrecoTabeladoMaximo_0344);
                    linha = linha.inserirString(358, 361, item.ComunicacaoCodigoClassificacaoDoItem_0358);
                    linha = linha.inserirString(362, 362, item.ProdutoComunicacaoTipoReceita_0362);
                    linha = linha.inserirString(363, 366, item.EnergiaEletricaCodigoDeClassificacaoDoItem_0363);
                    linha = linha.inserirString(367, 367, item.EnergiaEletricaTipoDeReceita_0367);
                    linha = linha.inserirString(368, 384, item.VeiculoNumeroDoChassi_0368);
                    linha = linha.inserirString(385, 398, item.IpiValorporUnidadePadraoDeTributacao_0385);
                    linha = linha.inserirString(399, 402, item.CodigoEX_0399);
                    linha = linha.inserirString(403, 403, item.TipoProduto_0403);
                    linha = linha.inserirString(404, 404, item.ProdutoTipoProdutoServico_0404);
                    linha = linha.inserirString(405, 414, item.AnpCodigoDeProduto_0405);
                    // Account "42812" in 60 columns; the same code is written at 615.
                    linha = linha.inserirString(415, 474, item.ContaCTB_0415);
                    // Columns 475 to 478 are string.Empty.
                    linha = linha.inserirString(475, 475, item.ComunicacaoTipoReceitaSpedPisCofins_0475);
                    linha = linha.inserirString(476, 476, item.ProdutoSujeitoSubTribPisCofins_0476);
                    linha = linha.inserirString(477, 477, item.ProdutoSempreSujRegimeCumulativo_0477);
                    linha = linha.inserirString(478, 478, item.EmbalagemDireitoCreditoAquisicaoVenda_0478);
                    // A fixed CST "01" for both PIS and COFINS, whatever the tax class holds.
                    linha = linha.inserirString(479, 480, item.CstPis_0479);
                    linha = linha.inserirString(481, 482, item.CstCofins_0481);
                    // Columns 483 to 554 are string.Empty: nature of revenue, coupon CFOP and
                    // beverage fields.
                    linha = linha.inserirString(483, 486, item.NaturezaDaReceita_0483);
                    linha = linha.inserirString(487, 490, item.CfopSaidaCuponFiscal_0487);
                    linha = linha.inserirString(491, 492, item.BebidasFriasTabela_0491);
                    linha = linha.inserirString(493, 494, item.BebidasFriasCupon_0493);
                    linha = linha.inserirString(495, 554, item.BabidasFriasMarca_0495);
                    // Sales and purchase accounts, "61102" and "42812", 60 columns each.
                    linha = linha.inserirString(555, 614, item.ContaCTBvendas_0555);
                    linha = linha.inserirString(615, 674, item.ContaCTBcompra_0615);

                    file.WriteLine(linha);
                }
                file.Close();
                return caminhoAndNome;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Exporta o conteúdo para um arquivo txt de Terceiros
        /// </summary>
        public static string exportTerceiros(List<SpedBelvevikTerceiro> spedTerceiros, string caminho)
        {
            // Same naming and encoding rules, with a "Terceiros_" prefix. Each line is 624
            // characters.
            string caminhoAndNome = caminho + "\\Terceiros_" + DateTime.Now.ToString("yyMMddHHmmss") + ".txt";
            // Same try and rethrow shape as the other export methods.
            try
            {
                System.IO.StreamWriter file = new System.IO.StreamWriter(new System.IO.FileStream(caminhoAndNome, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite), System.Text.Encoding.Default);
                // One line per partner record.
                foreach (SpedBelvevikTerceiro item in spedTerceiros)
                {
                    //cria um espaco para inserir as informacoes nas posicoes
                    string linha = new string(' ', 624);

                    // A fixed "TRC" record type; order and filler after it are string.Empty.
                    linha = linha.inserirString(1, 3, item.TipoRegistro_0001);
                    linha = linha.inserirString(4, 8, item.Ordem_0004);
                    linha = linha.inserirString(9, 10, item.Filler_0009);
                    // One column: 0 for FisicaJuridica "J", 1 for anything else.
                    linha = linha.inserirString(11, 11, item.Personalidade_0011);
                    // CNPJ or CPF after filterNumbers, 14 columns.
                    linha = linha.inserirString(12, 25, item.CnpjCpf_0012);
                    // Name in 60 columns and trade name in 20.
                    linha = linha.inserirString(26, 85, item.Nome_0026);
                    linha = linha.inserirString(86, 105, item.Apelido_0086);
                    linha = linha.inserirString(106, 115, item.EndTipoLogradouro_0106);
                    // Street in 60 columns; the street type before it is string.Empty.
                    linha = linha.inserirString(116, 175, item.EndLogradouro_0116);
                    // Number 10, complement 20, CEP 9, district 30, city 30 and UF 2 columns, all
                    // taken as stored on Cli_For.
                    linha = linha.inserirString(176, 185, item.EndNumero_0176);
                    linha = linha.inserirString(186, 205, item.EndComplemento_0186);
                    linha = linha.inserirString(206, 214, item.EndCEP_0206);
                    linha = linha.inserirString(215, 244, item.EndBairro_0215);
                    linha = linha.inserirString(245, 274, item.EndMunicipio_0245);
                    linha = linha.inserirString(275, 276, item.EndUF_0275);
                    // Birth date is written as yyyyMMdd.
                    linha = linha.inserirString(277, 284, item.DataNasc_0277, "yyyyMMdd", true);
                    // DDD columns are string.Empty. Phone and fax take Fone1 and Fone2 after
                    // filterNumbers, ten columns each.
                    linha = linha.inserirString(285, 289, item.TelDDD_0285);
                    linha = linha.inserirString(290, 299, item.TelNUmero_0290);
                    linha = linha.inserirString(300, 304, item.TelFaxDDD_0300);
                    linha = linha.inserirString(305, 314, item.TelFaxNumero_0305);
                    // E-mail in 50 columns; the homepage is string.Empty.
                    linha = linha.inserirString(315, 364, item.Email_0315);
                    linha = linha.inserirString(365, 424, item.Homepage_0365);
                    // State registration as stored, without filterNumbers, in 20 columns.
                    linha = linha.inserirString(425, 444, item.InscricaoEstadual_0425);
                    // Columns 445 to 508 are string.Empty.
                    linha = linha.inserirString(445, 464, item.InscricaoMunicipal_0445);
                    linha = linha.inserirString(465, 474, item.CNAE_0465);
                    linha = linha.inserirString(475, 492, item.RGNumero_0475);
                    linha = linha.inserirString(493, 497, item.RGOrgao_0493);
                    linha = linha.inserirString(498, 499, item.RGEstadoEmissor_0498);
                    linha = linha.inserirString(500, 507, item.RGDataEmissao_0500);
                    linha = linha.inserirString(508, 508, item.Sexo_0508);
                    // Country code "1058" in four columns for every partner.
                    linha = linha.inserirString(509, 512, item.CodPais_0509);
                    // Columns 513 to 623 are string.Empty.
                    linha = linha.inserirString(513, 517, item.CodIBGE_0513);
                    linha = linha.inserirString(518, 603, item.Filler_0518);
                    linha = linha.inserirString(604, 613, item.CodMunicipioEstadual_0604);
                    linha = linha.inserirString(614, 623, item.EnderecoTipoBairro_0614);
                    // The last column of the 624-character line.
                    linha = linha.inserirString(624, 624, item.EnderecoPrincipal_0624);
                    file.WriteLine(linha);
                }
                file.Close();
                return caminhoAndNome;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Exporta o conteúdo para um arquivo txt de Faturas
        /// </summary>
        public static string exportFaturas(List<SpedBelvevikFatura> spedFaturas, string caminho)
        {
            // Same naming and encoding rules, with a "Faturas_" prefix. Each line is 300
            // characters.
            string caminhoAndNome = caminho + "\\Faturas_" + DateTime.Now.ToString("yyMMddHHmmss") + ".txt";
            // Same try and rethrow shape as the other export methods.
            try
            {
                System.IO.StreamWriter file = new System.IO.StreamWriter(new System.IO.FileStream(caminhoAndNome, System.IO.FileMode.Create,
                    System.IO.FileAccess.ReadWrite), System.Text.Encoding.Default);
                // One line per installment record.
                foreach (SpedBelvevikFatura item in spedFaturas)
                {
                    //cria um espaco para inserir as informacoes nas posicoes
                    string linha = new string(' ', 300);

                    // A fixed "0" for origin and "1" for origin type.
                    linha = linha.inserirString(1, 1, item.OrigemFatura_0001);
                    linha = linha.inserirString(2, 2, item.TipoOrigemFatura_0002);
                    // Partner CNPJ from m.Cli_For after filterNumbers in 14 columns, then the UF
                    // in two.
                    linha = linha.inserirString(3, 16, item.TerceiroCnpjCpf_0003);
                    linha = linha.inserirString(17, 18, item.TerceiroUf_0017);
                    // State registration after filterNumbers, 20 columns.
                    linha = linha.inserirString(19, 38, item.TerceiroInscricaoEstadual_0019);
                    // Series in six columns, subseries string.Empty, and the note number in ten.
                    linha = linha.inserirString(39, 44, item.NotaFiscalSerie_0039);
                    linha = linha.inserirString(45, 50, item.NotaFiscalSubSerie_0045);
                    linha = linha.inserirString(51, 60, item.NotaFiscalNumeroNota_0051);
                    // Three columns here for the breakdown number, which the entries and items
                    // files write in one column.
                    linha = linha.inserirString(61, 63, item.NotaFiscalItemDesdobramento_0061);
                    // Invoice dates use ddMMyyyy with a four-digit year, unlike the entry file.
                    linha = linha.inserirString(64, 71, item.NotaFiscalFaturaDataEscrituracao_0064, "ddMMyyyy", true);
                    // The installment description serves as the invoice number, 20 columns.
                    linha = linha.inserirString(72, 91, item.NumeroFaturaDuplicata_0072);
                    // Due date from Vencimento.
                    linha = linha.inserirString(92, 99, item.DataVencimentoFatura_0092, "ddMMyyyy", true);
                    // Gross value from item.Valor.
                    linha = linha.inserirString(100, 113, item.ValorBrutoFaturaOriginal_0100, 2, true);
                    // IRRF, PIS, COFINS and CSLL are each fixed at 0.
                    linha = linha.inserirString(114, 127, item.ValorIrrf_0114, 2, true);
                    linha = linha.inserirString(128, 141, item.ValorPis_0128, 2, true);
                    linha = linha.inserirString(142, 155, item.ValorCofins_0142, 2, true);
                    linha = linha.inserirString(156, 169, item.ValorCsll_0156, 2, true);
                    // Net value, equal to the gross value at column 100.
                    linha = linha.inserirString(170, 183, item.ValorLiquidoFatura_0170, 2, true);
                    // Compensation date is string.Empty.
                    linha = linha.inserirString(184, 191, item.DataCompensacao_0184);
                    // Accounting code columns are 11 characters and are passed 4 as the decimal
                    // argument, unlike the money columns, which get 2.
                    linha = linha.inserirString(192, 202, item.CodContabilValorLiquido_0192, 4, true);
                    // Payment date from Quitacao; the ledger date at 211 is string.Empty.
                    linha = linha.inserirString(203, 210, item.DataPagamento_0203, "ddMMyyyy", true);
                    linha = linha.inserirString(211, 218, item.DataRazao_0211);
                    // Amount paid from Valor_Quitado.
                    linha = linha.inserirString(219, 232, item.ValorPago_0219, 2, true);
                    linha = linha.inserirString(233, 243, item.CodContabilValorPago_0233, 4, true);
                    // Interest plus fine. Example: Juros of 1.50 and Multa of 2.00 write 3.50.
                    linha = linha.inserirString(244, 257, item.ValorMultaJuros_0244, 2, true);
                    linha = linha.inserirString(258, 268, item.CodContabilMultaJuros_0258, 4, true);
                    // Discount from item.Desconto.
                    linha = linha.inserirString(269, 282, item.ValorDesconto_0269, 2, true);
                    linha = linha.inserirString(283, 293, item.CodContabilDesconto_0283, 4, true);
                    // Monthly interest percentage, fixed at 0, six columns.
                    linha = linha.inserirString(294, 299, item.PercJurosMes_0294, 2, true);
                    // Integration flag "0", in the 300th and last column.
                    linha = linha.inserirString(300, 300, item.IntegraContabilidade_0300);

                    file.WriteLine(linha);
                }
                file.Close();
                // Path of the invoices file, returned after Close.
                return caminhoAndNome;
            }
            catch
            {
                // A bare rethrow keeps the original exception for gerarSpedBelvevikFaturas to
                // wrap.
                throw;
            }
        }
        #endregion
    }
}
