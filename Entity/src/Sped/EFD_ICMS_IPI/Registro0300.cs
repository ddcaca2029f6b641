/*
 * Holds string fields plus a single Registro0305 child that is created in the constructor.
 * QuantRegistros adds the child's count to this record's own even when REG_001 is empty. So an
 * empty parent with a filled 0305 still yields 0 + 1 = 1.
 */
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class Registro0300
    {
        public Registro0300()
        {
            Registro0305 = new Registro0305();
        }
        public string REG_001 { get; set; }

        public string COD_IND_BEM_002 { get; set; }

        public string IDENT_MERC_003 { get; set; }

        public string DESCR_ITEM_004 { get; set; }

        public string COD_PRNC_005 { get; set; }

        public string COD_CTA_006 { get; set; }

        public string NR_PARC_007 { get; set; }

        public Registro0305 Registro0305 { get; set; }

        public int QuantRegistros => (StringExtension.isEmpty(this.REG_001) ? 0 : 1) + this.Registro0305.QuantRegistros;

    }
}
