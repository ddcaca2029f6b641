using System;
using System.Windows.Forms;
using Util;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// CODIGO BLOCO: C
    /// NOME BLOCO: Itens dos Documentos Fiscais  
    /// **************************************
    /// CODIGO REGISTRO: C321     
    /// NOME REGISTRO: Registro Analítico do Resumo Diário das Operações de Venda 
    /// </summary>
    public class RegistroC321
    {
        public string REG_001 { get; set; }
        public string COD_ITEM_002 { get; set; }
        public string QTD_003 { get; set; }
        public string UNID_004 { get; set; }
        public string VL_ITEM_005 { get; set; }
        public string VL_DESC_006 { get; set; }
        public string VL_BC_ICMS_007 { get; set; }
        public string VL_ICMS_008 { get; set; }
        public string VL_PIS_009 { get; set; }
        public string VL_COFINS_010 { get; set; }

        #region SPED EFD

        /// <summary>
        /// Counts one line when REG_001 holds a value and zero otherwise, so a record left with an
        /// empty REG_001 is treated as absent from the file.
        /// </summary>
        public Int32 QuantRegistros { get { return REG_001.isEmpty() ? 0 : 1; } }

        #endregion
    }
}
