/*
 * Models a block made of an opening record, two lists of detail records and a closing record, and
 * totals how many lines the block holds. Bloco1 creates every slot up front, so the counting
 * properties never meet a null member. Its total adds R1001, every R1010 subtree, every R1050 and
 * R1990, and each of these counts 1 only when its REG_001 is not empty. Registro1010 is the one
 * nested record here: its count includes its R1011 children, while QuantRegistroUnico reports just
 * the parent line.
 */
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using DevExpress.Mvvm;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// The lists start empty, so a block with nothing added totals only its opening and closing
    /// records, and those only if their REG_001 is set.
    /// </summary>
    public class Bloco1
    {
        public Registro1001 R1001 { get; set; }
        public List<Registro1010> R1010 { get; set; }
        public List<Registro1050> R1050 { get; set; }
        public Registro1990 R1990 { get; set; }

        public Bloco1()
        {
            R1001 = new Registro1001();
            R1010 = new List<Registro1010>();
            R1050 = new List<Registro1050>();
            R1990 = new Registro1990();
        }
        /// <summary>
        /// Example: R1001 and R1990 set, one R1010 with three filled R1011 entries, and no R1050
        /// gives 1 + (1 + 3) + 0 + 1 = 6.
        /// </summary>
        public int QuantRegistros =>
            R1001.QuantRegistros + R1010.Sum(i => i.QuantRegistros) + R1050.Sum(i => i.QuantRegistros)
            + R1990.QuantRegistros;
    }

    public class Registro1001
    {
        public string REG_001 { get; set; }
        public int IND_MOV_002 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro1010
    {
        public string REG_001 { get; set; }
        public string NUM_PROC_002 { get; set; }
        public string ID_SEC_JUD_003 { get; set; }
        public string ID_VARA_004 { get; set; }
        public string IND_NAT_ACAO_005 { get; set; }
        public string DESC_DEC_JUD_006 { get; set; }
        /// <summary>
        /// Kept as text, unlike the DateTime fields used for dates in Registro0500 and
        /// Registro0600.
        /// </summary>
        public string DT_SENT_JUD_007 { get; set; }

        public List<Registro1011> R1011 { get; set; }

        /// <summary>
        /// The child list starts empty, so the Sum in QuantRegistros never reads a null list.
        /// </summary>
        public Registro1010()
        {
            R1011 = new List<Registro1011>();
        }

        /// <summary>
        /// As in Registro0200, when REG_001 is empty the R1011 children are not counted at all,
        /// even if the list holds filled entries.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + R1011.Sum(i => i.QuantRegistros);
        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }

    /// <summary>
    /// Every field, amounts and rates included, is a string. No numeric type is enforced, so values
    /// are kept exactly as the caller supplies them.
    /// </summary>
    public class Registro1011
    {
        public string REG_001 { get; set; }
        public string REG_REF_002 { get; set; }
        public string CHAVE_DOC_003 { get; set; }
        public string COD_PART_004 { get; set; }
        public string COD_ITEM_005 { get; set; }
        public string DT_OPER_006 { get; set; }
        public string VL_OPER_007 { get; set; }
        public string CST_PIS_008 { get; set; }
        public string VL_BC_PIS_009 { get; set; }
        public string ALIQ_PIS_010 { get; set; }
        public string VL_PIS_011 { get; set; }
        public string CST_COFINS_012 { get; set; }
        public string VL_BC_COFINS_013 { get; set; }
        public string ALIQ_COFINS_014 { get; set; }
        public string VL_COFINS_015 { get; set; }
        public string CST_PIS_SUSP_016 { get; set; }
        public string VL_BC_PIS_SUSP_017 { get; set; }
        public string ALIQ_PIS_SUSP_018 { get; set; }
        public string VL_PIS_SUSP_019 { get; set; }
        public string CST_COFINS_SUSP_020 { get; set; }
        public string VL_BC_COFINS_SUSP_021 { get; set; }
        public string ALIQ_COFINS_SUSP_022 { get; set; }
        public string VL_COFINS_SUSP_023 { get; set; }
        public string COD_CTA_024 { get; set; }
        public string COD_CCUS_025 { get; set; }
        public string DESC_DOC_OPER_026 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    /// <summary>
    /// Like Registro1011, this record holds its amounts as strings, and it has no children, so it
    /// adds at most one line.
    /// </summary>
    public class Registro1050
    {
        public string REG_001 { get; set; }
        public string DT_REF_002 { get; set; }
        public string IND_AJ_BC_003 { get; set; }
        public string CNPJ_004 { get; set; }
        public string VL_AJ_TOT_005 { get; set; }
        public string VL_AJ_CST01_006 { get; set; }
        public string VL_AJ_CST02_007 { get; set; }
        public string VL_AJ_CST03_008 { get; set; }
        public string VL_AJ_CST04_009 { get; set; }
        public string VL_AJ_CST05_010 { get; set; }
        public string VL_AJ_CST06_011 { get; set; }
        public string VL_AJ_CST07_012 { get; set; }
        public string VL_AJ_CST08_013 { get; set; }
        public string VL_AJ_CST09_014 { get; set; }
        public string VL_AJ_CST49_015 { get; set; }
        public string VL_AJ_CST99_016 { get; set; }
        public string IND_APROP_017 { get; set; }
        public string NUM_REC_018 { get; set; }
        public string INFO_COMPL_019 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class Registro1990
    {
        public string REG_001 { get; set; }
        /// <summary>
        /// Set by the caller; this class does not derive it from any QuantRegistros.
        /// </summary>
        public int QTD_LIN_1_002 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }
}
