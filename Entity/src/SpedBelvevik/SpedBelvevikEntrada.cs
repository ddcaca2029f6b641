/*
 * Carries one incoming document (NF or CT-e, per its field comments) as a flat set of settable
 * properties with no behaviour of its own. Each numeric suffix reads as the field's starting
 * column in a fixed-width line, so a field's width is the next suffix minus its own:
 * CnpjEmitente_0005 spans 14 columns, up to DataEntrada_0019. Amounts are split between decimal
 * and string properties. The suffix-less ideMovimento, CST and IndicadorTrib hold no column.
 */
using System;

namespace Entity.SpedBelvevik
{
    /// <summary>
    /// Properties are declared in column order. ValorDesconto_1126 is the last suffixed field, and
    /// its width cannot be derived because no suffixed field follows it.
    /// </summary>
    public class SpedBelvevikEntrada
    {
        //Preencher com "N"
        public string Filler_0001 { get; set; }
        //CNPJ do Emitente
        public string CnpjEmitente_0005 { get; set; }
        //Data de Entrada
        public DateTime DataEntrada_0019 { get; set; }
        //Data de emissao
        public DateTime DataEmissao_0025 { get; set; }
        //Numero do documento (NF ou CT-e)
        public string NumeroDocumento_0031 { get; set; }
        //Especie do documento (NFE ou CTE para conhecimentos)
        public string EspecieDocumento_0037 { get; set; }
        //Serie vigente + subserie preenchidos com brancos (caracter 40 break)
        public string SerieSubserie_0040 { get; set; }
        //Itens do desdobramento (em branco)
        public int ItensDesdobramento_0043 { get; set; }
        //Código contábil das P.Contas (branco)
        public string CodContabilPcontas_0044 { get; set; }
        //CFOP (antigo)
        public string CfopOld_0049 { get; set; }
        //Valor Total das Mercadorias
        public decimal ValorTotalMercadorias_0052 { get; set; }
        //Base de Calculo do ICMS (Real)
        public decimal BaseCalculoIcms_0066 { get; set; }
        //ICMS Creditado
        public decimal IcmsCreditado_0080 { get; set; }
        //Demonstração de Isentas e Não Tributadas
        public decimal IsentaNaoTributada_0094 { get; set; }
        //Outras
        public decimal Outras_0108 { get; set; }
        //IPI Não Creditado
        public string IpiNaoCreditado_0122 { get; set; }
        //Demonstração da alícota do ICMS
        public decimal AliquotaIcms_0136 { get; set; }
        //Demonstração da Base de Calculo do IPI
        public string BaseCalculoIpi_0141 { get; set; }
        //Demonstração de IPI Creditado
        public string IpiCreditado_0155 { get; set; }
        //Demonstração de IPI Creditado Metade
        public string IpiCreditadoMetade_0169 { get; set; }
        //Demonstração de Isentas ou Não Tributadas
        public string IsentaNaoTributada_0183 { get; set; }
        //Demonstração de Outras
        public string Outras_0197 { get; set; }
        //Valir total da nota para efeitos contBeis
        public decimal ValTotaNotaContabil_0211 {get; set;}
        //Condicoes de Pagamento
        public int CondicoesPagamento_0225 { get; set; }
        //Classificação contável para integração
        public string ClassfContabilIntegracao_0226 { get; set; }
        //Situação Especial Código
        public string SitEspecialCodigo_0228 { get; set; }
        //Sit. Especial Valor 1, 12, 3, 4
        public string SitEspecialValor1_0231 { get; set; }
        /// <summary>
        /// The four SitEspecialValor fields start at 0231, 0243, 0255 and 0267, so each takes 12
        /// columns.
        /// </summary>
        public string SitEspecialValor2_0243 { get; set; }
        public string SitEspecialValor3_0255 { get; set; }
        public string SitEspecialValor4_0267 { get; set; }
        //Observação
        public string Observacao_0279 { get; set; }
        /// <summary>
        /// Six due-date and installment pairs repeat every 20 columns from 0379. Each due date
        /// spans 6 columns (0385−0379) and each installment 14 (0399−0385), and the last pair ends
        /// at 0499 after F6aParcela_0485.
        /// </summary>
        public string F1oVencimento_0379 { get; set; }
        public string F1aParcela_0385 { get; set; }
        public string F2oVencimento_0399 { get; set; }
        public string F2aParcela_0405 { get; set; }
        public string F3oVencimento_0419 { get; set; }
        public string F3aParcela_0425 { get; set; }
        public string F4oVencimento_0439 { get; set; }
        public string F4aParcela_0445 { get; set; }
        public string F5oVencimento_0459 { get; set; }
        public string F5aParcela_0465 { get; set; }
        public string F6oVencimento_0479 { get; set; }
        public string F6aParcela_0485 { get; set; }
        /// <summary>
        /// The supplier state registration spans 18 columns (0517−0499) and its UF 2 (0519−0517).
        /// </summary>
        public string InscEstadualFornecedor_0499 { get; set; }
        public string UfInscEstadualFornecedor_0517 { get; set; }
        //Modalidade do frete
        public string TipoFrete_0519 { get; set; }
        /// <summary>
        /// Each Saida pair is a 5-column code (0525−0520) followed by a 14-column value
        /// (0539−0525). The single-column digit at 0539 sits between the first and second pair,
        /// which is why pairs two to four start at 0540, 0559 and 0578.
        /// </summary>
        public string SiglaSitTribSaida1_0520 { get; set; }
        public string ValorSitTribSaida1_0525 { get; set; }
        public string DigitoCfopX99EstadoSp_0539 { get; set; }
        public string SiglaSitTribSaida2_0540 { get; set; }
        public string ValorSitTribSaida2_0545 { get; set; }
        public string SiglaSitTribSaida3_0559 { get; set; }
        public string ValorSitTribSaida3_0564 { get; set; }
        public string SiglaSitTribSaida4_0578 { get; set; }
        public string ValorSitTribSaida4_0583 { get; set; }
        public string ValorParcelaIsentaSaida_0597 { get; set; }
        public string DigitoCfopX99outrosEstados_0611 { get; set; }
        public string AnoAidf_0614 { get; set; }
        public string NumeroAidf_0618 { get; set; }
        /// <summary>
        /// This int fills a 4-column slot (0628−0624). It is separate from the 3-column string
        /// CfopOld_0049 (0052−0049).
        /// </summary>
        public int CfopNovo4digitos_0624 { get; set; }
        public string CodigoMunicipioFornecedor_0628 { get; set; }
        /// <summary>
        /// Three party blocks start at 0638, 0672 and 0706. Each block is a 14-column CNPJ/CPF, an
        /// 18-column state registration and a 2-column UF, and the third ends at 0740, where
        /// Modal_0740 begins.
        /// </summary>
        public string CnpjCpf_0638 { get; set; }
        public string InscricaoEstadual_0652 { get; set; }
        public string Uf_0670 { get; set; }
        public string CnpjCpf_0672 { get; set; }
        public string IncricaoEstadual_0686 { get; set; }
        public string Uf_0704 { get; set; }
        public string Cnpj_0706 { get; set; }
        public string IncricaoEstadual_0720 { get; set; }
        public string Uf_0738 { get; set; }
        public string Modal_0740 { get; set; }
        /// <summary>
        /// Each plate spans 7 columns and its UF 2, so the three pairs start 9 apart, at 0741, 0750
        /// and 0759.
        /// </summary>
        public string Placa1_0741 { get; set; }
        public string UfPlaca1_0748 { get; set; }
        public string Placa2_0750 { get; set; }
        public string UfPlaca2_0757 { get; set; }
        public string Placa3_0759 { get; set; }
        public string UfPlaca3_0766 { get; set; }
        public string MovFiscalCombustivel_0768 { get; set; }
        public int ClassContabilIntegracao_0769 { get; set; }
        public string CodDipam_0773 { get; set; }
        public string BaseCalculoSubstTribut_0775 { get; set; }
        public string ImpostoRetidoSubstTribut_0789 { get; set; }
        public string CodRecolhimentoPisCofins_0803 { get; set; }
        /// <summary>
        /// An int held in a single column (0810−0809).
        /// </summary>
        public int NotaCancelada_0809 { get; set; }
        public string EspacoReservado_0810 { get; set; }
        public string ValorFrete_0816 { get; set; }
        public string ValorSeguro_0830 { get; set; }
        public decimal ValorOutrasDespesas_0844 { get; set; }
        public string EspecieDocumentoWindows_0858 { get; set; }
        public string IpiBaseIcms_0863 { get; set; }
        /// <summary>
        /// Serie_0864 (3 columns) and Subserie_0867 (2 columns) are distinct from
        /// SerieSubserie_0040 and SubSerie_1094. Each column is set through its own property.
        /// </summary>
        public int Serie_0864 { get; set; }
        public string Subserie_0867 { get; set; }
        /// <summary>
        /// A long over 10 columns (0879−0869) holds every 10-digit value, up to 9,999,999,999,
        /// which is more than int's 2,147,483,647. NumeroDocumento_0031 is only 6 columns wide.
        /// </summary>
        public long NumeroDocumento10digitos_0869 { get; set; }
        public string NumeroDispositivoInicial_0879 { get; set; }
        public string NumeroDispositivoFinal_0889 { get; set; }
        public string CodCentroCusto_0899 { get; set; }
        public string CodTabelaSimpleNacional_0904 { get; set; }
        /// <summary>
        /// Both times occupy 8 columns each (0915−0907 and 0923−0915).
        /// </summary>
        public DateTime HoraEmissaoNf_0907 { get; set; }
        public DateTime HoraEntrada_0915 { get; set; }
        public string SpedValorCobradoTerceiros_0923 { get; set; }
        public string Mggam57ValorFrete_0937 { get; set; }
        public string Mggam57AliquotaIcmsFrete_0951 { get; set; }
        public string Mggam57ValorIcmsSobreFrete_0959 { get; set; }
        /// <summary>
        /// Spans 44 columns (1017−0973).
        /// </summary>
        public string SpedChaveFiscalEletronica_0973 { get; set; }
        public string SpedTipoTituloCobranca_1017 { get; set; }
        public string SpedDescricaoTituloCobranca_1019 { get; set; }
        public string SpedNumeroProcesso_1059 { get; set; }
        public string SpedIndicadorOrigemProcesso_1089 { get; set; }
        public string SubstitutoTributario_1090 { get; set; }
        public string TipoNotaAssociada_1091 { get; set; }
        public string SubSerie_1094 { get; set; }
        public string SpedAguaCodigoClasseConsumo_1097 { get; set; }
        public string SpedGasCodigoClasseConsumo_1099 { get; set; }
        public string SitEspecialCod4Digitos_1101 { get; set; }
        public string PisCofinsNumeroProcessoPisCofins_1105 { get; set; }
        public string PisCofinsOrigemProcPisCofins_1125 { get; set; }
        public string ValorDesconto_1126 { get; set; }
        /// <summary>
        /// A Guid outside the column layout; as a struct it stays Guid.Empty when never set.
        /// </summary>
        public Guid ideMovimento { get; set; }
        public string CST { get; set; }
        public string IndicadorTrib { get; set; }
    }
}
