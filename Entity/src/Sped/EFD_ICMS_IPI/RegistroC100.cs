/*
 * Holds the C100 fields as ints, strings and nullable dates and decimals. Its children are the
 * single C101, C105, C130, C140 and C160 records and lists of C110, C120, C165, C170, C185, C186,
 * C190 and C195. The constructor builds every child. QuantRegistros walks them all to report how
 * many lines this record and its children take. UF_PART is kept alongside the numbered fields but
 * is not part of that count.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Util.Extensions;

namespace Entity.Sped.EFD_ICMS_IPI
{
    public class RegistroC100
    {
        /// <summary>
        /// Children exist from construction, so QuantRegistros can read or sum each of them.
        /// Assigning null to any child makes the count throw.
        /// </summary>
        public RegistroC100()
        {
            C101 = new RegistroC101();
            C105 = new RegistroC105();
            C110 = new List<RegistroC110>();
            C120 = new List<RegistroC120>();
            C130 = new RegistroC130();
            C140 = new RegistroC140();
            C160 = new RegistroC160();
            C165 = new List<RegistroC165>();
            C170 = new List<RegistroC170>();
            C185 = new List<RegistroC185>();
            C186 = new List<RegistroC186>();
            C190 = new List<RegistroC190>();
            C195 = new List<RegistroC195>();
        }

        public string REG_001 { get; set; }

        public int IND_OPER_002 { get; set; }

        public int IND_EMIT_003 { get; set; }

        public string COD_PART_004 { get; set; }

        public int COD_MOD_005 { get; set; }

        public int COD_SIT_006 { get; set; }

        public int SER_007 { get; set; }

        public int NUM_DOC_008 { get; set; }

        public string CHV_NFE_009 { get; set; }

        /// <summary>
        /// Dates and most amounts are nullable, so an unset value stays null instead of becoming
        /// zero or DateTime.MinValue.
        /// </summary>
        public DateTime? DT_DOC_010 { get; set; }

        public DateTime? DT_E_S_011 { get; set; }

        public decimal? VL_DOC_012 { get; set; }

        public string IND_PGTO_013 { get; set; }

        public decimal? VL_DESC_014 { get; set; }

        public decimal? VL_ABAT_NT_015 { get; set; }

        public decimal? VL_MERC_016 { get; set; }

        public int? IND_FRT_017 { get; set; }

        public decimal? VL_FRT_018 { get; set; }

        public decimal? VL_SEG_019 { get; set; }

        public decimal? VL_OUT_DA_020 { get; set; }

        public decimal? VL_BC_ICMS_021 { get; set; }

        public decimal? VL_ICMS_022 { get; set; }

        public decimal? VL_BC_ICMS_ST_023 { get; set; }

        public decimal? VL_ICMS_ST_024 { get; set; }

        public decimal? VL_IPI_025 { get; set; }

        public decimal? VL_PIS_026 { get; set; }

        public decimal? VL_COFINS_027 { get; set; }

        public decimal? VL_PIS_ST_028 { get; set; }

        public decimal? VL_COFINS_ST_029 { get; set; }

        public RegistroC101 C101 { get; set; }

        public RegistroC105 C105 { get; set; }

        public List<RegistroC110> C110 { get; set; }

        public List<RegistroC120> C120 { get; set; }

        public RegistroC130 C130 { get; set; }

        public RegistroC140 C140 { get; set; }

        public RegistroC160 C160 { get; set; }

        public List<RegistroC165> C165 { get; set; }

        public List<RegistroC170> C170 { get; set; }

        public List<RegistroC185> C185 { get; set; }

        public List<RegistroC186> C186 { get; set; }

        public List<RegistroC190> C190 { get; set; }

        public List<RegistroC195> C195 { get; set; }

        /// <summary>
        /// Has no numeric suffix, unlike the other fields, and QuantRegistros does not use it.
        /// </summary>
        public string UF_PART { get; set; }

        public int QuantRegistros
        {
            get
            {
                // Unlike Registro0150 and Registro0200, an empty REG_001 gives 0 and also hides
                // every child. Example: a filled record with three filled C170, two filled C190
                // and all the singles empty gives 1 + 3 + 2 = 6.
                if (!StringExtension.isEmpty(this.REG_001))
                    return 1 + this.C101.QuantRegistros + this.C105.QuantRegistros + this.C110.Sum(i => i.QuantRegistros) + this.C120.Sum(i => i.QuantRegistros) + this.C130.QuantRegistros + this.C140.QuantRegistros + this.C160.QuantRegistros + this.C165.Sum(i => i.QuantRegistros) + this.C170.Sum(i => i.QuantRegistros) + this.C185.Sum(i => i.QuantRegistros) + this.C186.Sum(i => i.QuantRegistros) + this.C190.Sum(i => i.QuantRegistros) + this.C195.Sum(i => i.QuantRegistros);
                else
                    return 0;
            }
        }
    }
}
