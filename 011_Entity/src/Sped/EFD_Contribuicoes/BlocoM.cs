using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using DevExpress.Mvvm;

namespace Entity.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Block M; lists and summary records are created in the constructor so the line count never
    /// meets null unless a caller replaces them.
    /// </summary>
    public class BlocoM
    {
        public RegistroM001 OpeningRecord { get; set; }

        public List<RegistroM100> PisCredits { get; set; }
        public RegistroM200 PisContributionSummaryRecord { get; set; }

        public List<RegistroM300> PisDeferredRecords { get; set; }
        public RegistroM350 PisDeferredSummary { get; set; }

        public List<RegistroM400> PisNonTaxableRevenues { get; set; }

        public List<RegistroM500> CofinsCredits { get; set; }
        public RegistroM600 CofinsContributionSummaryRecord { get; set; }

        public List<RegistroM700> CofinsContributions { get; set; }

        public List<RegistroM800> CofinsAdjustments { get; set; }

        public RegistroM990 ClosingRecord { get; set; }

        public BlocoM()
        {
            OpeningRecord = new RegistroM001();
            PisCredits = new List<RegistroM100>();
            PisContributionSummaryRecord = new RegistroM200();
            PisDeferredRecords = new List<RegistroM300>();
            PisDeferredSummary = new RegistroM350();
            PisNonTaxableRevenues = new List<RegistroM400>();
            CofinsCredits = new List<RegistroM500>();
            CofinsContributionSummaryRecord = new RegistroM600();
            CofinsContributions = new List<RegistroM700>();
            CofinsAdjustments = new List<RegistroM800>();
            ClosingRecord = new RegistroM990();
        }

        /// <summary>
        /// Sum order follows the declared members; each child reports its own subtree, so nested
        /// 105, 110, 115, 205, 210 and 211 to 230 lines are counted through their parents. Empty
        /// RecordType anywhere removes that record's whole subtree.
        /// </summary>
        public int QuantRegistros => OpeningRecord.QuantRegistros + PisCredits.Sum(i => i.QuantRegistros) + PisContributionSummaryRecord.QuantRegistros +
                                     PisDeferredRecords.Sum(i => i.QuantRegistros) + PisDeferredSummary.QuantRegistros +
                                     PisNonTaxableRevenues.Sum(i => i.QuantRegistros) + CofinsCredits.Sum(i => i.QuantRegistros) +
                                     CofinsContributionSummaryRecord.QuantRegistros + CofinsContributions.Sum(i => i.QuantRegistros) + CofinsAdjustments.Sum(i => i.QuantRegistros)
                                     + ClosingRecord.QuantRegistros;
    }

    public class RegistroM001
    {
        public string RecordType { get; set; }
        public int MovementIndicator { get; set; }
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }

    public class RegistroM100
    {
        public string RecordType { get; set; }
        public string COD_CRED_002 { get; set; }
        public int IND_CRED_ORI_003 { get; set; }
        public decimal PisBaseValue { get; set; }
        public decimal ALIQ_PIS_005 { get; set; }
        public decimal QUANT_BC_PIS_006 { get; set; }
        /// <summary>
        /// Nullable so an absent quantity rate can be told apart from zero.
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

        public List<RegistroM105> CreditBaseDetails { get; set; }
        public List<RegistroM110> CreditAdjustments { get; set; }
        public RegistroM100()
        {
            CreditBaseDetails = new List<RegistroM105>();
            CreditAdjustments = new List<RegistroM110>();
        }

        /// <summary>
        /// One for the credit plus all 105 and 110 lines, including the 115 details under each 110.
        /// Example: one 105 and one 110 with two 115 gives 1 + 1 + 3 = 5.
        /// </summary>
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1 + CreditBaseDetails.Sum(i => i.QuantRegistros) + CreditAdjustments.Sum(i => i.QuantRegistros);
        /// <summary>
        /// Only this record, without its children.
        /// </summary>
        public int QuantRegistroUnico => RecordType.isEmpty() ? 0 : 1;
    }

    public class RegistroM105
    {
        public string RecordType { get; set; }
        public string NAT_BC_CRED_002 { get; set; }
        public string PisTaxSituation { get; set; }
        public decimal TotalPisBaseValue { get; set; }
        /// <summary>
        /// Nullable, unlike the neighbouring base values, so no value can be kept apart from zero.
        /// </summary>
        public decimal? CumulativePisBaseValue { get; set; }
        public decimal NonCumulativePisBaseValue { get; set; }
        public decimal PisBaseValue { get; set; }
        public decimal? QUANT_BC_PIS_TOT_008 { get; set; }
        public decimal QUANT_BC_PIS_009 { get; set; }
        public string DESC_CRED_010 { get; set; }

        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }

    public class RegistroM110
    {
        public string RecordType { get; set; }
        public string AdjustmentIndicator { get; set; }
        /// <summary>
        /// Held as text, not decimal, unlike the values on 100.
        /// </summary>
        public string AdjustmentValue { get; set; }
        public string AdjustmentCode { get; set; }
        public string NUM_DOC_005 { get; set; }
        public string DESCR_AJ_006 { get; set; }
        public string DT_REF_007 { get; set; }

        public List<RegistroM115> AdjustmentDetails { get; set; }

        public RegistroM110()
        {
            AdjustmentDetails = new List<RegistroM115>();
        }

        /// <summary>
        /// An untyped 110 contributes nothing, its 115 details included.
        /// </summary>
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1 + AdjustmentDetails.Sum(i => i.QuantRegistros);
        public int QuantRegistroUnico => RecordType.isEmpty() ? 0 : 1;
    }

    public class RegistroM115
    {
        public string RecordType { get; set; }
        public string DET_VALOR_AJ_002 { get; set; }
        public string PisTaxSituation { get; set; }
        public string DET_BC_CRED_004 { get; set; }
        public string DET_ALIQ_005 { get; set; }
        public string DT_OPER_AJ_006 { get; set; }
        public string DESC_AJ_007 { get; set; }
        public string AccountCode { get; set; }
        public string INFO_COMPL_009 { get; set; }

        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }

    public class RegistroM200
    {
        public string RecordType { get; set; }
        public decimal VL_TOT_CONT_NC_PER_002 { get; set; }
        public decimal VL_TOT_CRED_DESC_003 { get; set; }
        public decimal VL_TOT_CRED_DESC_ANT_004 { get; set; }
        public decimal VL_TOT_CONT_NC_DEV_005 { get; set; }
        public decimal NonCumulativeWithholding { get; set; }
        public decimal VL_OUT_DED_NC_007 { get; set; }
        public decimal VL_CONT_NC_REC_008 { get; set; }
        public decimal VL_TOT_CONT_CUM_PER_009 { get; set; }
        public decimal CumulativeWithholding { get; set; }
        public decimal VL_OUT_DED_CUM_011 { get; set; }
        public decimal VL_CONT_CUM_REC_012 { get; set; }
        public decimal VL_TOT_CONT_REC_013 { get; set; }

        public List<RegistroM205> DebitDetails { get; set; }
        public List<RegistroM210> ContributionDetails { get; set; }
        /// <summary>
        /// Old-layout rows are counted alongside current 210 rows, so filling both lists adds lines
        /// from each.
        /// </summary>
        public List<OldRegistroM210Ver4> OldM210Ver4 { get; set; }

        public RegistroM200()
        {
            DebitDetails = new List<RegistroM205>();
            ContributionDetails = new List<RegistroM210>();
            OldM210Ver4 = new List<OldRegistroM210Ver4>();
        }

        /// <summary>
        /// One for this summary plus 205 lines, 210 subtrees and old-layout rows. Example: two 205,
        /// one 210 with a typed 211, none old: 1 + 2 + 2 = 5.
        /// </summary>
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1 + DebitDetails.Sum(i => i.QuantRegistros) + ContributionDetails.Sum(i => i.QuantRegistros) + OldM210Ver4.Sum(i=>i.QuantRegistros);
        public int QuantRegistroUnico => RecordType.isEmpty() ? 0 : 1;
    }

    public class RegistroM205
    {
        public string RecordType { get; set; }
        public int NUM_CAMPO_002 { get; set; }
        public string COD_REC_003 { get; set; }
        public decimal VL_DEBITO_004 { get; set; }

        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1;
    }

    public class RegistroM210
    {
        public string RecordType { get; set; }
        public int COD_CONT_002 { get; set; }
        public decimal VL_REC_BRT_003 { get; set; }
        public decimal VL_BC_CONT_004 { get; set; }
        public decimal VL_AJUS_ACRESC_BC_PIS_005 { get; set; }
        public decimal VL_AJUS_REDUC_BC_PIS_006 { get; set; }
        public decimal VL_BC_CONT_AJUS_007 { get; set; }
        public decimal ALIQ_PIS_008 { get; set; }
        /// <summary>
        /// Nullable quantity fields allow leaving them out when the rate is by percentage.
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
        /// Always created, so it counts only when its own RecordType is set.
        /// </summary>
        public RegistroM211 ContributionSubDetail { get; set; }
        public List<RegistroM215> ContributionAdjustments { get; set; }
        public List<RegistroM220> ContributionReclassifications { get; set; }
        public List<RegistroM230> ContributionRevenueDetails { get; set; }
        public RegistroM210()
        {
            ContributionSubDetail = new RegistroM211();
            ContributionAdjustments = new List<RegistroM215>();
            ContributionReclassifications = new List<RegistroM220>();
            ContributionRevenueDetails = new List<RegistroM230>();
        }

        /// <summary>
        /// One for this record plus the 211 detail and every 215, 220 and 230 entry; nothing is
        /// counted when RecordType is empty.
        /// </summary>
        public int QuantRegistros => RecordType.isEmpty() ? 0 : 1 + ContributionSubDetail.QuantRegistros + ContributionAdjustments.Sum(i => i.QuantRegistros) + ContributionReclassifications.Sum(i => i.QuantRegistros) + ContributionRevenueDetails.Sum(i => i.QuantRegistros);
        public int QuantRegistroUnico => RecordType.isEmpty() ? 0 : 1;
    }
}
