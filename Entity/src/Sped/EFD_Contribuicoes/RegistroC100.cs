using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Nota Fiscal (Código 01), Nota Fiscal Avulsa (Código 1B), Nota Fiscal de Produtor (Código 04) e
    /// Nota Fiscal Eletrônica (Código 55).
    /// </summary>
    public class RegistroC100
    {
        /// <summary>
        /// Texto fixo contendo "C100".
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// Indicador do tipo de operação: 0- entrada; 1- saída.
        /// </summary>
        public int IND_OPER_002 { get; set; }

        /// <summary>
        /// Indicador do emitente do documento fiscal: 0- emissão própria; 1- terceiros.
        /// </summary>
        public int IND_EMIT_003 { get; set; }

        /// <summary>
        /// Código do participante (campo 02 do Registro 0150):
        /// a) do emitente do documento, para as notas fiscais de entrada;
        /// b) do adquirente, no caso de notas fiscais de saída.
        /// </summary>
        public string COD_PART_004 { get; set; }

        /// <summary>
        /// Código do modelo do documento fiscal, conforme a Tabela 4.1.1.
        /// </summary>
        public int COD_MOD_005 { get; set; }

        /// <summary>
        /// Código da situação do documento fiscal, conforme a Tabela 4.1.2.
        /// </summary>
        public int COD_SIT_006 { get; set; }

        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        public int SER_007 { get; set; }

        /// <summary>
        /// Número do documento fiscal
        /// </summary>
        public int NUM_DOC_008 { get; set; }

        /// <summary>
        /// Chave da Nota Fiscal Eletrônica
        /// </summary>
        public string CHV_NFE_009 { get; set; }

        /// <summary>
        /// Data da emissão do documento fiscal.
        /// </summary>
        public DateTime? DT_DOC_010 { get; set; }

        /// <summary>
        /// Data da entrada ou da saída da mercadoria.
        /// </summary>
        public DateTime? DT_E_S_011 { get; set; }

        /// <summary>
        /// Valor total do documento fiscal.
        /// </summary>
        public decimal? VL_DOC_012 { get; set; }

        /// <summary>
        /// Indicador do tipo de pagamento: 0 - à vista; 1 - à prazo; 9 - sem pagamento
        /// </summary>
        public string IND_PGTO_013 { get; set; }

        /// <summary>
        /// Valor total do desconto.
        /// </summary>
        public decimal? VL_DESC_014 { get; set; }

        /// <summary>
        /// Abatimento não tributado e Não Comercial Ex.: desconto Zona Franca de Manaus.
        /// </summary>
        public decimal? VL_ABAT_NT_015 { get; set; }

        /// <summary>
        /// Valor total das mercadorias constantes no documento.
        /// </summary>
        public decimal? VL_MERC_016 { get; set; }

        /// <summary>
        /// Indicador do tipo de frete: 0- por conta de terceiros; 1- por conta do emitente; 2- por conta do destinatário; 9- sem cobrança de frete.
        /// </summary>
        public int? IND_FRT_017 { get; set; }

        /// <summary>
        /// Valor do frete indicado no documento fiscal
        /// </summary>
        public decimal? VL_FRT_018 { get; set; }

        /// <summary>
        /// Valor do seguro indicado no documento fiscal.
        /// </summary>
        public decimal? VL_SEG_019 { get; set; }

        /// <summary>
        /// Valor de outras despesas acessórias
        /// </summary>
        public decimal? VL_OUT_DA_020 { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS.
        /// </summary>
        public decimal? VL_BC_ICMS_021 { get; set; }

        /// <summary>
        /// Valor total do ICMS.
        /// </summary>
        public decimal? VL_ICMS_022 { get; set; }

        /// <summary>
        /// Valor da base de cálculo do ICMS substituição tributária.
        /// </summary>
        public decimal? VL_BC_ICMS_ST_023 { get; set; }

        /// <summary>
        /// Valor total do ICMS retido por substituição tributária
        /// </summary>
        public decimal? VL_ICMS_ST_024 { get; set; }

        /// <summary>
        /// Valor total do IPI
        /// </summary>
        public decimal? VL_IPI_025 { get; set; }

        /// <summary>
        /// Valor total do PIS.
        /// </summary>
        public decimal? VL_PIS_026 { get; set; }

        /// <summary>
        /// Valor total da COFINS.
        /// </summary>
        public decimal? VL_COFINS_027 { get; set; }

        /// <summary>
        /// Valor total do PIS retido por substituição tributária.
        /// </summary>
        public decimal? VL_PIS_ST_028 { get; set; }

        /// <summary>
        /// Valor total da COFINS retido por substituição tributária.
        /// </summary>
        public decimal? VL_COFINS_ST_029 { get; set; }

        /// <summary>
        /// Informação proveniente de documento fiscal.
        /// </summary>
        public List<RegistroC110> C110 { get; set; }

        /// <summary>
        /// Processo referenciado
        /// </summary>
        public List<RegistroC111> C111 { get; set; }

        /// <summary>
        /// Registro de Declaração de Importação (código 05).
        /// </summary>
        public List<RegistroC120> C120 { get; set; }

        /// <summary>
        /// Nota Fiscal (código 01), Nota Fiscal Avulsa (código 1B) e Nota Fiscal de Produtor (código 04) - Itens do Documento.
        /// </summary>
        public List<RegistroC170> C170 { get; set; }

        /// <summary>
        /// Nota Fiscal de Venda a Consumidor (código 02).
        /// </summary>
        public List<RegistroC175> C175 { get; set; }

        /// <summary>
        /// Child lists are created here so the counting below can sum them without null checks.
        /// </summary>
        public RegistroC100()
        {
            C110 = new List<RegistroC110>();
            C111 = new List<RegistroC111>();
            C120 = new List<RegistroC120>();
            C170 = new List<RegistroC170>();
            C175 = new List<RegistroC175>();
        }

        /// <summary>
        /// One line for this document plus the lines of its C110, C111, C120, C170 and C175
        /// children. An empty REG_001 drops the document and all its children from the count.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                // Example: one document with one C110 and four C170 items gives 1 + 1 + 4 = 6.
                return REG_001.isEmpty() ? 0 : 1 + C110.Sum(i => i.QuantRegistros) + C111.Sum(i => i.QuantRegistros) + C120.Sum(i => i.QuantRegistros) + C170.Sum(i => i.QuantRegistros) + C175.Sum(i => i.QuantRegistros);
            }
        }

        /// <summary>
        /// Only this document's own line, without its children.
        /// </summary>
        public int QuantRegistroUnico
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

    }
}
