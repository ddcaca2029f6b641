/*
 * Holds fourteen string properties of a block 1 record and reports whether it counts as present.
 * Every value, including each IND_ field, is kept as text and is not checked here.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro1010
    {
        public string REG_001 { get; set; }
        public string IND_EXP_002 { get; set; }
        public string IND_CCRF_003 { get; set; }
        public string IND_COMB_004 { get; set; }
        public string IND_USINA_005 { get; set; }
        public string IND_VA_006 { get; set; }
        public string IND_EE_007 { get; set; }
        public string IND_CART_008 { get; set; }
        public string IND_FORM_009 { get; set; }
        public string IND_AER_010 { get; set; }
        public string IND_GIAF1_011 { get; set; }
        public string IND_GIAF3_012 { get; set; }
        public string IND_GIAF4_013 { get; set; }
        public string IND_REST_RESSARC_COMPL_ICMS_014 { get; set; }

        /// <summary>
        /// Counting looks only at REG_001, so filling the IND_ fields without it still gives 0.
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
