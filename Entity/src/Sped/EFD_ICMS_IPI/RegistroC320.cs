using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C320: REGISTRO ANALÍTICO DO RESUMO DIÁRIO DAS NOTAS FISCAIS DE VENDA A CONSUMIDOR 
    /// (CÓDIGO 02). Este registro detalha as informações descritas no servidor C300 para as notas fiscais emitidas no modelo 02.
    /// </summary>
    public class RegistroC320
    {
        /// <summary>
        /// Texto fixo contendo “C320”.
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Código da Situação Tributária referente ao ICMS, conforme a Tabela indicada no item 4.3.1.
        /// </summary>
        public string CST_ICMS_002 { get; set; }
        /// <summary>
        /// Código Fiscal de Operação e Prestação
        /// </summary>
        public string CFOP_003 { get; set; }
        /// <summary>
        /// Alíquota do ICMS.
        /// </summary>
        public string ALIQ_ICMS_004 { get; set; }
        /// <summary>
        /// Valor total acumulado das operações, correspondentes à combinação de CST_ICMS, CFOP, e alíquota do ICMS.
        /// </summary>
        public string VL_OPR_005 { get; set; }
        /// <summary>
        /// Parcela correspondente ao "Valor Total Acumulado no Dia", vinculada à combinação de CST_ICMS, CFOP 
        /// e alíquota do ICMS 
        /// Preenchimento do Campo txt(15,2)
        /// </summary>
        public string VL_BC_ICMS_006 { get; set; }
        /// <summary>
        /// Valor acumulado do ICMS cobrado total pelo contribuinte, referente às operações com a combinação de CST_ICMS, CFOP, e alíquota
        /// </summary>
        public decimal VL_ICMS_007 { get; set; }
        /// <summary>
        /// Parcela, correspondente ao “Valor Total Acumulado no Dia”, que não integra a base de cálculo do ICMS, vinculada à combinação de CST_ICMS, CFOP e alíquota do ICMS.
        /// </summary>
        public string VL_RED_BC_008 { get; set; }
        /// <summary>
        /// Código de observação do documento fiscal.
        /// </summary>
        public string COD_OBS_009 { get; set; }
        /// <summary>
        /// REGISTRO C321: ITENS DO RESUMO DIÁRIO DOS DOCUMENTOS (CÓDIGO 02)
        /// </summary>
        public List<RegistroC321> C321 { get; set; }        
        
        /// <summary>
        /// The constructor always creates the C321 list, so the count can sum it without a null
        /// check.
        /// </summary>
        public RegistroC320()
        {
            C321 = new List<RegistroC321>();
        }

        /// <summary>
        /// Counts this analytic line plus each filled C321; a blank REG_001 yields zero even with
        /// filled children. VL_ICMS_007 is decimal while the other amounts are strings, so an unset
        /// record still holds 0 there.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + C321.Sum(i => i.QuantRegistros);        
    }
}
