using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// REGISTRO C179: ICMS-ST RECOLHIDO PARA UF DIVERSA DO DESTINATÁRIO OU ICMS-ST CONSUMIDOR NÃO CONTRIBUINTE - ITENS 
    /// DO DOCUMENTO (CÓDIGO 1 E 55)
    /// OBSERVAÇÃO: SE O CONTRIBUINTE BRASILEIRO, SUBSTITUTO, POSSUI ESTABELECIMENTO POR TODO TERRITÓRIO NACIONAL, 
    /// INFORMAR NESTE REGISTRO E NOS SUBSEQÜENTES NÍVEIS OS VALORES DO ICMS-ST EFETIVAMENTE SUPORTADO PELO COMPRADOR NO 
    /// MOMENTO DA COMPRA
    /// </summary>
    public class RegistroC179
    {
        /// <summary>
        /// Texto fixo contendo “C179”
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// Valor da base de cálculo da ST Origem/Destino, não contribuinte (VL_BC_ICMS_ST) - Emitir exclusivamente se no Item do 
        /// documento do Registro C179, o CFOP e o campo IND_ORIG_CRED do registro C176 estejam da respectiva correspondência.
        /// </summary>
        public string BC_ST_ORIG_DEST_002 { get; set; }
        /// <summary>
        /// Valor de ICMS ST, não contribuinte, repassado pelo substituto no estado de origem (estado do destinatário) - Emitir exclusivamente 
        /// se no Item do documento do Registro C179, o CFOP e o campo IND_ORIG_CRED do registro C176 estejam da respectiva correspondência
        /// </summary>
        public string ICMS_ST_REP_003 { get; set; }
        /// <summary>
        /// Valor de ICMS ST, não contribuinte, complementar ou de estorno de ICMS ST, repassado pelo substituto no estado de origem 
        /// (estado do destinatário) - Emitir exclusivamente se no Item do documento do Registro C179, o CFOP e o campo IND_ORIG_CRED 
        /// do registro C176 estejam da respectiva correspondência.
        /// </summary>
        public string ICMS_ST_COMPL_004 { get; set; }
        /// <summary>
        /// Valor da base de cálculo da retenção do ICMS ST - Emitir exclusivamente se no Item do documento do Registro C179, o CFOP e o campo 
        /// IND_ORIG_CRED do registro C176 estejam da respectiva correspondência
        /// </summary>
        public string BC_RET_005 { get; set; }
        /// <summary>
        /// Valor do ICMS ST da retenção - Emitir exclusivamente se no Item do documento do Registro C179, o CFOP e o campo 
        /// IND_ORIG_CRED do registro C176 estejam da respectiva correspondência
        /// </summary>
        public string ICMS_RET_006 { get; set; }
        /// <summary>
        /// Counts one line only when REG_001 is set; otherwise zero. The bases and amounts are
        /// strings. The condition on CFOP and IND_ORIG_CRED in the field descriptions is not
        /// checked by this class. C170 creates a blank instance by default, so this record appears
        /// in the totals only after its tag is assigned.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;        
    }
}
