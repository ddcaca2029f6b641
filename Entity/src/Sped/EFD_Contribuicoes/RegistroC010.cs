using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Abertura do Bloco C.
    /// </summary>
    public class RegistroC010
    {
        /// <summary>
        /// Texto fixo contendo "C010".
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// CNPJ do escriturador.
        /// </summary>
        public string CNPJ_002 { get; set; }

        /// <summary>
        /// Indicador do tipo de escrituração. Preencher: 0- não informado; 1- contabilidade consolidada; 2- contabilidade individualizada por SCP;
        /// </summary>
        public string IND_ESCRI_003 { get; set; }

        /// <summary>
        /// Registro Analítico dos Documentos (Códigos 01, 1B, 04 e 55).
        /// </summary>
        public List<RegistroC100> C100 { get; set; }

        /// <summary>
        /// Consolidação das notas fiscais eletrônicas de venda a consumidor.
        /// </summary>
        public List<RegistroC180> C180 { get; set; }

        /// <summary>
        /// Registro analítico das operações consolidadas das notas fiscais eletrônicas de venda a consumidor.
        /// </summary>
        public List<RegistroC190> C190 { get; set; }

        /// <summary>
        /// Registro ECF – Cupom Fiscal - Consolidação do Resumo Diário de Documentos (Código 2D).
        /// </summary>
        public List<RegistroC380> C380 { get; set; }

        /// <summary>
        /// Registro analítico do resumo diário dos documentos fiscais (código 2D) relativos à ECF.
        /// </summary>
        public List<RegistroC395> C395 { get; set; }

        /// <summary>
        /// Registro do equipamento ECF.
        /// </summary>
        public List<RegistroC400> C400 { get; set; }

        /// <summary>
        /// Registro Consolidação das Operações do PDV – Sistemas de Processamento de Dados e Outras Formas de Documento Emitido por ECF.
        /// </summary>
        public List<RegistroC490> C490 { get; set; }

        /// <summary>
        /// Registro Documentos Fiscais – Notas Fiscais de Energia Elétrica (Código 06) e Notas Fiscais de Consumo de Fornecimento de Gás (Código 28).
        /// </summary>
        public List<RegistroC500> C500 { get; set; }

        /// <summary>
        /// Registro Consolidação Diária de Notas Fiscais de Venda a Consumidor (Código 2D) e Cupom Fiscal Emitido por ECF (Código 2B).
        /// </summary>
        public List<RegistroC600> C600 { get; set; }

        /// <summary>
        /// Registro Cupom Fiscal Eletrônico – CF-e SAT.
        /// </summary>
        public List<RegistroC800> C800 { get; set; }

        /// <summary>
        /// Registro do Demonstrativo de Apuração de Contribuições.
        /// </summary>
        public List<RegistroC860> C860 { get; set; }

        /// <summary>
        /// Every child list starts empty rather than null, so the Sum calls in QuantRegistros never
        /// throw on a fresh record; assigning null to any of them later would make the count throw.
        /// </summary>
        public RegistroC010()
        {
            C100 = new List<RegistroC100>();
            C180 = new List<RegistroC180>();
            C190 = new List<RegistroC190>();
            C380 = new List<RegistroC380>();
            C395 = new List<RegistroC395>();
            C400 = new List<RegistroC400>();
            C490 = new List<RegistroC490>();
            C500 = new List<RegistroC500>();
            C600 = new List<RegistroC600>();
            C800 = new List<RegistroC800>();
            C860 = new List<RegistroC860>();
        }

        /// <summary>
        /// Lines this record adds to the file: itself plus every descendant. When REG_001 is empty
        /// the whole subtree counts as zero, even if child lists hold records, so children are only
        /// counted under a populated opening record.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                // Example: REG_001 set, two C100 with three C170 each and one C180 with nothing
                // under it gives 1 + (2 + 6) + 1 = 10.
                return REG_001.isEmpty() ? 0 : 1 + C100.Sum(i => i.QuantRegistros) + C180.Sum(i => i.QuantRegistros) + C190.Sum(i => i.QuantRegistros) + C380.Sum(i => i.QuantRegistros) + C395.Sum(i => i.QuantRegistros) + C400.Sum(i => i.QuantRegistros) + C490.Sum(i => i.QuantRegistros) + C500.Sum(i => i.QuantRegistros) + C600.Sum(i => i.QuantRegistros) + C800.Sum(i => i.QuantRegistros) + C860.Sum(i => i.QuantRegistros);
            }
        }

        /// <summary>
        /// Counts only this opening line and ignores children, giving 1 when REG_001 is filled and
        /// 0 otherwise.
        /// </summary>
        public int QuantRegistroUnico
        {
            get { return REG_001.isEmpty() ? 0 : 1; }
        }

        /// <summary>
        /// The Description text is the single digit written to the file for IND_ESCRI_003; the
        /// member order matches the 0, 1, 2 codes in that field's comment.
        /// </summary>
        public enum IND_ESCRI
        {
            [Description("0")]
            NAO_INFORMADO,
            [Description("1")]
            CONSOLIDADO,
            [Description("2")]
            INDIVIDUALIZADO,
            [Description("1")]
            EscrituracaoConsolidadaNivelPJJuridica = CONSOLIDADO,
        }

    }
}
