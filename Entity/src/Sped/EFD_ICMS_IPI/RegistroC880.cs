/*
 * Holds unit values for one item line, every one as a string, so any numeric handling is left to
 * callers. QuantRegistros gives 0 or 1 by REG_001, and RegistroC870 adds that to its own count.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroC880
    {
        public string REG_001 { get; set; }
        public string COD_MOT_REST_COMPL_002 { get; set; }
        public string QUANT_CONV_003 { get; set; }
        public string UNID_004 { get; set; }
        public string VL_UNIT_CONV_005 { get; set; }
        public string VL_UNIT_ICMS_NA_OPERACAO_CONV_006 { get; set; }
        public string VL_UNIT_ICMS_OP_CONV_007 { get; set; }
        public string VL_UNIT_ICMS_OP_ESTOQUE_CONV_008 { get; set; }
        public string VL_UNIT_ICMS_ST_ESTOQUE_CONV_009 { get; set; }
        public string VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_010 { get; set; }
        public string VL_UNIT_ICMS_ST_CONV_REST_011 { get; set; }
        public string VL_UNIT_FCP_ST_CONV_REST_012 { get; set; }
        public string VL_UNIT_ICMS_ST_CONV_COMPL_013 { get; set; }
        public string VL_UNIT_FCP_ST_CONV_COMPL_014 { get; set; }

        /// <summary>
        /// Filling value fields without REG_001 still yields 0, which makes the parent C870 count
        /// only itself.
        /// </summary>
        public int QuantRegistros
        {
            get
            {
                if (REG_001.isEmpty())
                    return 0;

               return 1;
            }
        }
    }
}
