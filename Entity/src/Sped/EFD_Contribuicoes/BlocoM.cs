/*
 * Models a block of records nested as property bags and computes how many lines the whole tree
 * holds. BlocoM creates every single record and every list in its constructor, and its
 * QuantRegistros adds the counts of all of them. Nested records such as RegistroM100,
 * RegistroM110, RegistroM200 and RegistroM210 in turn add their own children's counts. A record
 * counts only when its REG_001 is not empty, and an empty parent hides its children's counts. Each
 * QuantRegistroUnico property gives the parent line alone, without its subtree.
 */
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using DevExpress.Mvvm;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Single records and lists are mixed here: M001, M200, M350, M600 and M990 appear once per
    /// block, and the rest are lists.
    /// </summary>
    public class BlocoM
    {
        public RegistroM001 M001 { get; set; }

        public List<RegistroM100> M100 { get; set; }
        public RegistroM200 M200 { get; set; }

        public List<RegistroM300> M300 { get; set; }
        public RegistroM350 M350 { get; set; }

        public List<RegistroM400> M400 { get; set; }

        public List<RegistroM500> M500 { get; set; }
        public RegistroM600 M600 { get; set; }

        public List<RegistroM700> M700 { get; set; }

        public List<RegistroM800> M800 { get; set; }

        public RegistroM990 M990 { get; set; }

        public BlocoM()
        {
            M001 = new RegistroM001();
            M100 = new List<RegistroM100>();
            M200 = new RegistroM200();
            M300 = new List<RegistroM300>();
            M350 = new RegistroM350();
            M400 = new List<RegistroM400>();
            M500 = new List<RegistroM500>();
            M600 = new RegistroM600();
            M700 = new List<RegistroM700>();
            M800 = new List<RegistroM800>();
            M990 = new RegistroM990();
        }

        /// <summary>
        /// Lists are summed item by item, so adding an entry whose REG_001 is empty changes
        /// nothing. The single records always exist after construction, so none of them needs a
        /// null check here.
        /// </summary>
        public int QuantRegistros => M001.QuantRegistros + M100.Sum(i => i.QuantRegistros) + M200.QuantRegistros +
                                     M300.Sum(i => i.QuantRegistros) + M350.QuantRegistros +
                                     M400.Sum(i => i.QuantRegistros) + M500.Sum(i => i.QuantRegistros) +
                                     M600.QuantRegistros + M700.Sum(i => i.QuantRegistros) + M800.Sum(i => i.QuantRegistros)
                                     + M990.QuantRegistros;
    }

    public class RegistroM001
    {
        public string REG_001 { get; set; }
        public int IND_MOV_002 { get; set; }
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM100
    {
        public string REG_001 { get; set; }
        public string COD_CRED_002 { get; set; }
        public int IND_CRED_ORI_003 { get; set; }
        public decimal VL_BC_PIS_004 { get; set; }
        public decimal ALIQ_PIS_005 { get; set; }
        public decimal QUANT_BC_PIS_006 { get; set; }
        /// <summary>
        /// Nullable, unlike the other amounts, so an unset value is null rather than 0 and can be
        /// told apart from a real zero.
        /// </summary>
        public decimal? ALIQ_PIS_QUANT_007 { get; set; }
        public decimal VL_CRED_008 { get; set; }
        public decimal VL_AJUS_ACRES_009 { get; set; }
        public decimal VL_AJUS_REDUC_010 { get; set; }
        public decimal VL_CRED_DIF_011 { get; set; }
        public decimal VL_CRED_DISP_012 { get; set; }
        public int IND_DESC_CRED_013 { get; set; }
        public decimal VL_CRED_DESC_014 { get; set; }
        public decimal SLD_CRED_015 { get; set; }

        public List<RegistroM105> M105 { get; set; }
        public List<RegistroM110> M110 { get; set; }
        /// <summary>
        /// Both child lists start empty, so a new M100 counts only its own line once REG_001 is
        /// set.
        /// </summary>
        public RegistroM100()
        {
            M105 = new List<RegistroM105>();
            M110 = new List<RegistroM110>();
        }

        /// <summary>
        /// Example: REG_001 set, one filled M105, and one M110 holding two filled M115 entries
        /// gives 1 + 1 + (1 + 2) = 5. With REG_001 empty, the same children give 0.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M105.Sum(i => i.QuantRegistros) + M110.Sum(i => i.QuantRegistros);
        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM105
    {
        public string REG_001 { get; set; }
        public string NAT_BC_CRED_002 { get; set; }
        public string CST_PIS_003 { get; set; }
        public decimal VL_BC_PIS_TOT_004 { get; set; }
        /// <summary>
        /// The nullable fields in this record, here and QUANT_BC_PIS_TOT_008, let a missing value
        /// stay distinct from zero.
        /// </summary>
        public decimal? VL_BC_PIS_CUM_005 { get; set; }
        public decimal VL_BC_PIS_NC_006 { get; set; }
        public decimal VL_BC_PIS_007 { get; set; }
        public decimal? QUANT_BC_PIS_TOT_008 { get; set; }
        public decimal QUANT_BC_PIS_009 { get; set; }
        public string DESC_CRED_010 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM110
    {
        public string REG_001 { get; set; }
        public string IND_AJ_002 { get; set; }
        /// <summary>
        /// The adjustment amount is a string here, while the M100 amounts are decimals, so this
        /// class does no arithmetic with it.
        /// </summary>
        public string VL_AJ_003 { get; set; }
        public string COD_AJ_004 { get; set; }
        public string NUM_DOC_005 { get; set; }
        public string DESCR_AJ_006 { get; set; }
        public string DT_REF_007 { get; set; }

        public List<RegistroM115> M115 { get; set; }

        public RegistroM110()
        {
            M115 = new List<RegistroM115>();
        }

        /// <summary>
        /// The conditional covers the whole sum, so M115 entries under an M110 with an empty
        /// REG_001 are not counted.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M115.Sum(i => i.QuantRegistros);
        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM115
    {
        public string REG_001 { get; set; }
        public string DET_VALOR_AJ_002 { get; set; }
        public string CST_PIS_003 { get; set; }
        public string DET_BC_CRED_004 { get; set; }
        public string DET_ALIQ_005 { get; set; }
        public string DT_OPER_AJ_006 { get; set; }
        public string DESC_AJ_007 { get; set; }
        public string COD_CTA_008 { get; set; }
        public string INFO_COMPL_009 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM200
    {
        public string REG_001 { get; set; }
        public decimal VL_TOT_CONT_NC_PER_002 { get; set; }
        public decimal VL_TOT_CRED_DESC_003 { get; set; }
        public decimal VL_TOT_CRED_DESC_ANT_004 { get; set; }
        public decimal VL_TOT_CONT_NC_DEV_005 { get; set; }
        public decimal VL_RET_NC_006 { get; set; }
        public decimal VL_OUT_DED_NC_007 { get; set; }
        public decimal VL_CONT_NC_REC_008 { get; set; }
        public decimal VL_TOT_CONT_CUM_PER_009 { get; set; }
        public decimal VL_RET_CUM_010 { get; set; }
        public decimal VL_OUT_DED_CUM_011 { get; set; }
        public decimal VL_CONT_CUM_REC_012 { get; set; }
        public decimal VL_TOT_CONT_REC_013 { get; set; }

        public List<RegistroM205> M205 { get; set; }
        public List<RegistroM210> M210 { get; set; }
        /// <summary>
        /// Counted alongside M205 and M210 in QuantRegistros, so entries in this list add to the
        /// same total.
        /// </summary>
        public List<OldRegistroM210Ver4> OldM210Ver4 { get; set; }

        public RegistroM200()
        {
            M205 = new List<RegistroM205>();
            M210 = new List<RegistroM210>();
            OldM210Ver4 = new List<OldRegistroM210Ver4>();
        }

        /// <summary>
        /// Example: REG_001 set, three filled M205 entries and both M210 lists empty gives 1 + 3 +
        /// 0 + 0 = 4.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M205.Sum(i => i.QuantRegistros) + M210.Sum(i => i.QuantRegistros) + OldM210Ver4.Sum(i=>i.QuantRegistros);
        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM205
    {
        public string REG_001 { get; set; }
        public int NUM_CAMPO_002 { get; set; }
        public string COD_REC_003 { get; set; }
        public decimal VL_DEBITO_004 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM210
    {
        public string REG_001 { get; set; }
        public int COD_CONT_002 { get; set; }
        public decimal VL_REC_BRT_003 { get; set; }
        public decimal VL_BC_CONT_004 { get; set; }
        public decimal VL_AJUS_ACRESC_BC_PIS_005 { get; set; }
        public decimal VL_AJUS_REDUC_BC_PIS_006 { get; set; }
        public decimal VL_BC_CONT_AJUS_007 { get; set; }
        public decimal ALIQ_PIS_008 { get; set; }
        /// <summary>
        /// This field and ALIQ_PIS_QUANT_010 are nullable, so they can be left null when there is
        /// no quantity-based value, instead of being forced to 0.
        /// </summary>
        public decimal? QUANT_BC_PIS_009 { get; set; }
        public decimal? ALIQ_PIS_QUANT_010 { get; set; }
        public decimal VL_CONT_APUR_011 { get; set; }
        public decimal VL_AJUS_ACRES_012 { get; set; }
        public decimal VL_AJUS_REDUC_013 { get; set; }
        public decimal VL_CONT_DIFER_014 { get; set; }
        public decimal VL_CONT_DIFER_ANT_015 { get; set; }
        public decimal VL_CONT_PER_016 { get; set; }

        /// <summary>
        /// The only single child of this record. It is created in the constructor, so
        /// QuantRegistros can read it without a null check.
        /// </summary>
        public RegistroM211 M211 { get; set; }
        public List<RegistroM215> M215 { get; set; }
        public List<RegistroM220> M220 { get; set; }
        public List<RegistroM230> M230 { get; set; }
        public RegistroM210()
        {
            M211 = new RegistroM211();
            M215 = new List<RegistroM215>();
            M220 = new List<RegistroM220>();
            M230 = new List<RegistroM230>();
        }

        /// <summary>
        /// Counts this line plus M211 and every entry of the three lists. The result is 0 when
        /// REG_001 is empty, whatever the children hold.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M211.QuantRegistros + M215.Sum(i => i.QuantRegistros) + M220.Sum(i => i.QuantRegistros) + M230.Sum(i => i.QuantRegistros);
        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }
}
