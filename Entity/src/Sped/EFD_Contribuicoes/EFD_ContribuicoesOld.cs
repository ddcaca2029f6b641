using System.Collections.Generic;
using Util.Extensions;
using System.Linq;

namespace Entity.Sped.EFD_Contribuicoes {
    #region Bloco M

    /// <summary>
    /// Superseded layout of M210, kept so older files can still be modelled; it lacks the
    /// base-adjustment children and fields that the current layout carries.
    /// </summary>
    public class OldRegistroM210Ver4 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - COD_CONT
        /// </summary>
        public int COD_CONT_002 { get; set; }

        /// <summary>
        /// 003 - VL_REC_BRT
        /// </summary>
        public decimal VL_REC_BRT_003 { get; set; }

        /// <summary>
        /// 004 - VL_BC_CONT
        /// </summary>
        public decimal VL_BC_CONT_004 { get; set; }

        /// <summary>
        /// 005 - ALIQ_PIS
        /// </summary>
        public decimal ALIQ_PIS_005 { get; set; }

        /// <summary>
        /// 006 - QUANT_BC_PIS
        /// </summary>
        public decimal? QUANT_BC_PIS_006 { get; set; }

        /// <summary>
        /// 007 - ALIQ_PIS_QUANT
        /// </summary>
        public decimal? ALIQ_PIS_QUANT_007 { get; set; }

        /// <summary>
        /// 008 - VL_CONT_APUR
        /// </summary>
        public decimal VL_CONT_APUR_008 { get; set; }

        /// <summary>
        /// 009 - VL_AJUS_ACRES
        /// </summary>
        public decimal VL_AJUS_ACRES_009 { get; set; }

        /// <summary>
        /// 010 - VL_AJUS_REDUC
        /// </summary>
        public decimal VL_AJUS_REDUC_010 { get; set; }

        /// <summary>
        /// 011 - VL_CONT_DIFER
        /// </summary>
        public decimal VL_CONT_DIFER_011 { get; set; }

        /// <summary>
        /// 012 - VL_CONT_DIFER_ANT
        /// </summary>
        public decimal VL_CONT_DIFER_ANT_012 { get; set; }

        /// <summary>
        /// 013 - VL_CONT_PER
        /// </summary>
        public decimal VL_CONT_PER_013 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public RegistroM211 M211 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public List<RegistroM220> M220 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public List<RegistroM230> M230 { get; set; }

        /// <summary>
        /// Children start as an empty M211 and empty lists, so QuantRegistros never meets a null
        /// child; a null M211 or list assigned later makes the count throw.
        /// </summary>
        public OldRegistroM210Ver4() {
            M211 = new RegistroM211();
            M220 = new List<RegistroM220>();
            M230 = new List<RegistroM230>();
        }

        /// <summary>
        /// Line count for this record and its children: 1 for itself, plus M211 (0 or 1), plus
        /// every M220 subtree and every M230. Example: REG set, M211 filled, two M220 each with
        /// three M225, one M230 gives 1 + 1 + (1+3)*2 + 1 = 11. An empty REG_001 yields 0 and hides
        /// all children, even filled ones.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M211.QuantRegistros + M220.Sum(i => i.QuantRegistros) + M230.Sum(i => i.QuantRegistros);

        /// <summary>
        /// Counts only this record, ignoring children; for totals per record type rather than per
        /// subtree.
        /// </summary>
        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;

    }

    /// <summary>
    /// Single optional child of M210; it counts as a line only when REG_001 is set, so an unused
    /// instance costs nothing.
    /// </summary>
    public class RegistroM211 {

        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - IND_TIP_COOP
        /// </summary>
        public string IND_TIP_COOP_002 { get; set; }

        /// <summary>
        /// 003 - VL_BC_CONT_ANT_EXC_COOP
        /// </summary>
        public string VL_BC_CONT_ANT_EXC_COOP_003 { get; set; }

        /// <summary>
        /// 004 - VL_EXC_COOP_GER
        /// </summary>
        public string VL_EXC_COOP_GER_004 { get; set; }

        /// <summary>
        /// 005 - VL_EXC_ESP_COOP
        /// </summary>
        public string VL_EXC_ESP_COOP_005 { get; set; }

        /// <summary>
        /// 006 - VL_BC_CONT
        /// </summary>
        public string VL_BC_CONT_006 { get; set; }

        /// <summary>
        /// A record with an empty REG_001 is treated as absent and adds 0 lines.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    public class RegistroM215 {

        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - IND_AJ_BC
        /// </summary>
        public string IND_AJ_BC_002 { get; set; }

        /// <summary>
        /// 003 - VL_AJ_BC
        /// </summary>
        public string VL_AJ_BC_003 { get; set; }

        /// <summary>
        /// 004 - COD_AJ_BC
        /// </summary>
        public string COD_AJ_BC_004 { get; set; }

        /// <summary>
        /// 005 - NUM_DOC
        /// </summary>
        public string NUM_DOC_005 { get; set; }

        /// <summary>
        /// 006 - DESCR_AJ_BC
        /// </summary>
        public string DESCR_AJ_BC_006 { get; set; }

        /// <summary>
        /// 007 - DT_REF
        /// </summary>
        public string DT_REF_007 { get; set; }

        /// <summary>
        /// 008 - COD_CTA
        /// </summary>
        public string COD_CTA_008 { get; set; }

        /// <summary>
        /// 009 - CNPJ
        /// </summary>
        public string CNPJ_009 { get; set; }

        /// <summary>
        /// 010 - INFO_COMPL
        /// </summary>
        public string INFO_COMPL_010 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    /// <summary>
    /// Adjustment record; its M225 detail lines are counted under it, not directly under the
    /// parent.
    /// </summary>
    public class RegistroM220 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - IND_AJ
        /// </summary>
        public string IND_AJ_002 { get; set; }

        /// <summary>
        /// 003 - VL_AJ
        /// </summary>
        public string VL_AJ_003 { get; set; }

        /// <summary>
        /// 004- COD_AJ
        /// </summary>
        public string COD_AJ_004 { get; set; }

        /// <summary>
        /// 005 - NUM_DOC
        /// </summary>
        public string NUM_DOC_005 { get; set; }

        /// <summary>
        /// 006 - DESCR_AJ
        /// </summary>
        public string DESCR_AJ_006 { get; set; }

        /// <summary>
        /// 007 - DT_REF
        /// </summary>
        public string DT_REF_007 { get; set; }

        /// <summary>
        /// Sub-Resgitro
        /// </summary>
        public List<RegistroM225> M225 { get; set; }

        /// <summary>
        /// Starts M225 empty so the count sums to zero instead of failing on null.
        /// </summary>
        public RegistroM220() {
            M225 = new List<RegistroM225>();
        }

        /// <summary>
        /// Example: REG set with four M225 gives 5; an empty REG_001 gives 0 even with M225 entries
        /// present.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M225.Sum(i => i.QuantRegistros);

        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM225 {

        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - DET_VALOR_AJ
        /// </summary>
        public string DET_VALOR_AJ_002 { get; set; }

        /// <summary>
        /// 003 - CST_PIS
        /// </summary>
        public string CST_PIS_003 { get; set; }

        /// <summary>
        /// 004 - DET_BC_CRED
        /// </summary>
        public string DET_BC_CRED_004 { get; set; }

        /// <summary>
        /// 005 - DET_ALIQ
        /// </summary>
        public string DET_ALIQ_005 { get; set; }

        /// <summary>
        /// 006 - DT_OPER_AJ
        /// </summary>
        public string DT_OPER_AJ_006 { get; set; }

        /// <summary>
        /// 007 - DESC_AJ
        /// </summary>
        public string DESC_AJ_007 { get; set; }

        /// <summary>
        /// 008 - COD_CTA
        /// </summary>
        public string COD_CTA_008 { get; set; }

        /// <summary>
        /// 009 - INFO_COMPL
        /// </summary>
        public string INFO_COMPL_009 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    public class RegistroM230 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - CNPJ
        /// </summary>
        public string CNPJ_002 { get; set; }

        /// <summary>
        /// 003 - VL_VEND
        /// </summary>
        public string VL_VEND_003 { get; set; }

        /// <summary>
        /// 004 - VL_NAO_RECEB
        /// </summary>
        public string VL_NAO_RECEB_004 { get; set; }

        /// <summary>
        /// 005 - VL_CONT_DIF
        /// </summary>
        public string VL_CONT_DIF_005 { get; set; }

        /// <summary>
        /// 006 - VL_CRED_DIF
        /// </summary>
        public string VL_CRED_DIF_006 { get; set; }

        /// <summary>
        /// 007 - COD_CRED
        /// </summary>
        public string COD_CRED_007 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    public class RegistroM300 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - COD_CONT
        /// </summary>
        public string COD_CONT_002 { get; set; }

        /// <summary>
        /// 003 - VL_CONT_APUR_DIFER 
        /// </summary>
        public string VL_CONT_APUR_DIFER_003 { get; set; }

        /// <summary>
        /// 004 - NAT_CRED_DESC
        /// </summary>
        public string NAT_CRED_DESC_004 { get; set; }

        /// <summary>
        /// 005 - VL_CRED_DESC_DIFER
        /// </summary>
        public string VL_CRED_DESC_DIFER_005 { get; set; }

        /// <summary>
        /// 006 - VL_CONT_DIFER_ANT
        /// </summary>
        public string VL_CONT_DIFER_ANT_006 { get; set; }

        /// <summary>
        /// 007 - PER_APUR
        /// </summary>
        public string PER_APUR_007 { get; set; }

        /// <summary>
        /// 008 - DT_RECEB
        /// </summary>
        public string DT_RECEB_008 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    public class RegistroM350 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// 002 - VL_TOT_FOL
        /// </summary>
        public string VL_TOT_FOL_002 { get; set; }
        /// <summary>
        /// 003 - VL_EXC_BC
        /// </summary>
        public string VL_EXC_BC_003 { get; set; }
        /// <summary>
        /// 004 - VL_TOT_BC
        /// </summary>
        public string VL_TOT_BC_004 { get; set; }
        /// <summary>
        /// 005 - ALIQ_PIS_FOL
        /// </summary>
        public string ALIQ_PIS_FOL_005 { get; set; }
        /// <summary>
        /// 006 - VL_TOT_CONT_FOL
        /// </summary>
        public string VL_TOT_CONT_FOL_006 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    /// <summary>
    /// Revenue record whose M410 detail lines are counted in its subtree.
    /// </summary>
    public class RegistroM400 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// 002 - CST_PIS
        /// </summary>
        public string CST_PIS_002 { get; set; }
        /// <summary>
        /// 003 - VL_TOT_REC
        /// </summary>
        public decimal VL_TOT_REC_003 { get; set; }
        /// <summary>
        /// 004 - COD_CTA
        /// </summary>
        public string COD_CTA_004 { get; set; }
        /// <summary>
        /// 005 - DESC_COMPL
        /// </summary>
        public string DESC_COMPL_005 { get; set; }
        /// <summary>
        /// Sub-Resgitro
        /// </summary>
        public List<RegistroM410> M410 { get; set; }

        public RegistroM400() {
            M410 = new List<RegistroM410>();
        }

        /// <summary>
        /// Example: REG set with three M410 gives 4.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M410.Sum(i => i.QuantRegistros);

        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM410 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// 002 - NAT_REC
        /// </summary>
        public string NAT_REC_002 { get; set; }
        /// <summary>
        /// 003 - VL_REC
        /// </summary>
        public decimal VL_REC_003 { get; set; }
        /// <summary>
        /// 004 - COD_CTA
        /// </summary>
        public string COD_CTA_004 { get; set; }
        /// <summary>
        /// 005 - DESC_COMPL
        /// </summary>
        public string DESC_COMPL_005 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    /// <summary>
    /// Credit record; counts itself plus its M505 and M510 subtrees.
    /// </summary>
    public class RegistroM500 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// 002 - COD_CRED
        /// </summary>
        public string COD_CRED_002 { get; set; }
        /// <summary>
        /// 003 - IND_CRED_ORI
        /// </summary>
        public int IND_CRED_ORI_003 { get; set; }
        /// <summary>
        /// 004 - VL_BC_COFINS
        /// </summary>
        public decimal VL_BC_COFINS_004 { get; set; }
        /// <summary>
        /// 005 - ALIQ_COFINS
        /// </summary>
        public decimal ALIQ_COFINS_005 { get; set; }
        /// <summary>
        /// 006 - QUANT_BC_COFINS
        /// </summary>
        public decimal QUANT_BC_COFINS_006 { get; set; }
        /// <summary>
        /// 007 - ALIQ_COFINS_QUANT
        /// </summary>
        public decimal? ALIQ_COFINS_QUANT_007 { get; set; }
        /// <summary>
        /// 008 - VL_CRED
        /// </summary>
        public decimal VL_CRED_008 { get; set; }
        /// <summary>
        /// 009 - VL_AJUS_ACRES
        /// </summary>
        public decimal VL_AJUS_ACRES_009 { get; set; }
        /// <summary>
        /// 010 - VL_AJUS_REDUC
        /// </summary>
        public decimal VL_AJUS_REDUC_010 { get; set; }
        /// <summary>
        /// 011 - VL_CRED_DIFER
        /// </summary>
        public decimal VL_CRED_DIFER_011 { get; set; }
        /// <summary>
        /// 012 - VL_CRED_DISP
        /// </summary>
        public decimal VL_CRED_DISP_012 { get; set; }
        /// <summary>
        /// 013 - IND_DESC_CRED
        /// </summary>
        public int IND_DESC_CRED_013 { get; set; }
        /// <summary>
        // 014 - VL_CRED_DESC
        /// </summary>
        public decimal VL_CRED_DESC_014 { get; set; }
        /// <summary>
        /// 015 - SLD_CRED
        /// </summary>
        public decimal SLD_CRED_015 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public List<RegistroM505> M505 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public List<RegistroM510> M510 { get; set; }

        /// <summary>
        /// Both child lists start empty so the Sum calls in QuantRegistros never see null.
        /// </summary>
        public RegistroM500() {
            M505 = new List<RegistroM505>();
            M510 = new List<RegistroM510>();
        }

        /// <summary>
        /// Example: REG set, two M505, one M510 with two M515 gives 1 + 2 + (1+2) = 6.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M505.Sum(i => i.QuantRegistros) + M510.Sum(i => i.QuantRegistros);

        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;

    }

    public class RegistroM505 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// 002 - NAT_BC_CRED
        /// </summary>
        public string NAT_BC_CRED_002 { get; set; }
        /// <summary>
        /// 003 - CST_COFINS
        /// </summary>
        public string CST_COFINS_003 { get; set; }
        /// <summary>
        /// 004 - VL_BC_COFINS_TOT
        /// </summary>
        public decimal VL_BC_COFINS_TOT_004 { get; set; }
        /// <summary>
        /// 005 - VL_BC_COFINS_CUM
        /// </summary>
        public decimal? VL_BC_COFINS_CUM_005 { get; set; }
        /// <summary>
        /// 006 - VL_BC_COFINS_NC
        /// </summary>
        public decimal VL_BC_COFINS_NC_006 { get; set; }
        /// <summary>
        /// 007 - VL_BC_COFINS
        /// </summary>
        public decimal VL_BC_COFINS_007 { get; set; }
        /// <summary>
        /// 008 - QUANT_BC_COFINS_TOT
        /// </summary>
        public decimal? QUANT_BC_COFINS_TOT_008 { get; set; }
        /// <summary>
        /// 009 - QUANT_BC_COFINS
        /// </summary>
        public decimal QUANT_BC_COFINS_009 { get; set; }
        /// <summary>
        /// 010 - DESC_CRED
        /// </summary>
        public string DESC_CRED_010 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    /// <summary>
    /// Adjustment to a credit; its M515 details are counted in its own subtree.
    /// </summary>
    public class RegistroM510 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - IND_AJ
        /// </summary>
        public string IND_AJ_002 { get; set; }
        /// <summary>
        /// 003 - VL_AJ
        /// </summary>
        public string VL_AJ_003 { get; set; }
        /// <summary>
        /// 004- COD_AJ
        /// </summary>
        public string COD_AJ_004 { get; set; }
        /// <summary>
        /// 005 - NUM_DOC
        /// </summary>
        public string NUM_DOC_005 { get; set; }
        /// <summary>
        /// 006 - DESCR_AJ
        /// </summary>
        public string DESCR_AJ_006 { get; set; }
        /// <summary>
        /// 007 - DT_REF
        /// </summary>
        public string DT_REF_007 { get; set; }

        /// <summary>
        /// Sub-Resgitro
        /// </summary>
        public List<RegistroM515> M515 { get; set; }

        public RegistroM510() {
            M515 = new List<RegistroM515>();
        }

        /// <summary>
        /// 1 plus all M515 lines when REG_001 is set, otherwise 0 regardless of children.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M515.Sum(i => i.QuantRegistros);

        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;

    }

    public class RegistroM515 {

        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - DET_VALOR_AJ
        /// </summary>
        public string DET_VALOR_AJ_002 { get; set; }

        /// <summary>
        /// 003 - CST_COFINS
        /// </summary>
        public string CST_COFINS_003 { get; set; }

        /// <summary>
        /// 004 - DET_BC_CRED
        /// </summary>
        public string DET_BC_CRED_004 { get; set; }

        /// <summary>
        /// 005 - DET_ALIQ
        /// </summary>
        public string DET_ALIQ_005 { get; set; }

        /// <summary>
        /// 006 - DT_OPER_AJ
        /// </summary>
        public string DT_OPER_AJ_006 { get; set; }

        /// <summary>
        /// 007 - DESC_AJ
        /// </summary>
        public string DESC_AJ_007 { get; set; }

        /// <summary>
        /// 008 - COD_CTA
        /// </summary>
        public string COD_CTA_008 { get; set; }

        /// <summary>
        /// 009 - INFO_COMPL
        /// </summary>
        public string INFO_COMPL_009 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    /// <summary>
    /// Contribution summary; the current-layout M610 list and the older-layout OldM610Ver4 list are
    /// both summed, so a contribution placed in both lists is counted twice.
    /// </summary>
    public class RegistroM600 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - VL_TOT_CONT_NC_PER
        /// </summary>
        public decimal VL_TOT_CONT_NC_PER_002 { get; set; }

        /// <summary>
        /// 003 - VL_TOT_CRED_DESC
        /// </summary>
        public decimal VL_TOT_CRED_DESC_003 { get; set; }

        /// <summary>
        /// 004 - VL_TOT_CRED_DESC_ANT
        /// </summary>
        public decimal VL_TOT_CRED_DESC_ANT_004 { get; set; }

        /// <summary>
        /// 005 - VL_TOT_CONT_NC_DEV
        /// </summary>
        public decimal VL_TOT_CONT_NC_DEV_005 { get; set; }

        /// <summary>
        /// 006 - VL_RET_NC
        /// </summary>
        public decimal VL_RET_NC_006 { get; set; }

        /// <summary>
        /// 007 - VL_OUT_DED_NC
        /// </summary>
        public decimal VL_OUT_DED_NC_007 { get; set; }

        /// <summary>
        /// 008 - VL_CONT_NC_REC
        /// </summary>
        public decimal VL_CONT_NC_REC_008 { get; set; }

        /// <summary>
        /// 009 - VL_TOT_CONT_CUM_PER
        /// </summary>
        public decimal VL_TOT_CONT_CUM_PER_009 { get; set; }

        /// <summary>
        /// 010 - VL_RET_CUM
        /// </summary>
        public decimal VL_RET_CUM_010 { get; set; }

        /// <summary>
        /// 011 - VL_OUT_DED_CUM
        /// </summary>
        public decimal VL_OUT_DED_CUM_011 { get; set; }

        /// <summary>
        /// 012 - VL_CONT_CUM_REC
        /// </summary>
        public decimal VL_CONT_CUM_REC_012 { get; set; }

        /// <summary>
        /// 013 - VL_TOT_CONT_REC
        /// </summary>
        public decimal VL_TOT_CONT_REC_013 { get; set; }

        /// <summary>
        /// Sub-Resgitro
        /// </summary>
        public List<RegistroM605> M605 { get; set; }

        /// <summary>
        /// Sub-Resgitro
        /// </summary>
        public List<RegistroM610> M610 { get; set; }

        /// <summary>
        /// Sub-Resgitro
        /// </summary>
        public List<OldRegistroM610Ver4> OldM610Ver4 { get; set; }

        /// <summary>
        /// All three lists start empty so QuantRegistros works before any child is added.
        /// </summary>
        public RegistroM600() {
            M605 = new List<RegistroM605>();
            M610 = new List<RegistroM610>();
            OldM610Ver4 = new List<OldRegistroM610Ver4>();
        }

        /// <summary>
        /// Example: REG set, one M605, one M610 subtree of 3 lines, no old records gives 1 + 1 + 3
        /// + 0 = 5.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M605.Sum(i => i.QuantRegistros) + M610.Sum(i => i.QuantRegistros) + OldM610Ver4.Sum(i => i.QuantRegistros);

        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;

    }

    public class RegistroM605 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - NUM_CAMPO
        /// </summary>
        public int NUM_CAMPO_002 { get; set; }

        /// <summary>
        /// 003 - COD_REC
        /// </summary>
        public string COD_REC_003 { get; set; }

        /// <summary>
        /// 004 - VL_DEBITO
        /// </summary>
        public decimal VL_DEBITO_004 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    public class RegistroM610 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - COD_CONT
        /// </summary>
        public int COD_CONT_002 { get; set; }

        /// <summary>
        /// 003 - VL_REC_BRT
        /// </summary>
        public decimal VL_REC_BRT_003 { get; set; }

        /// <summary>
        /// 004 - VL_BC_CONT
        /// </summary>
        public decimal VL_BC_CONT_004 { get; set; }

        /// <summary>
        /// 005 - VL_AJUS_ACRES_BC_COFINS
        /// </summary>
        public decimal VL_AJUS_ACRES_BC_COFINS_005 { get; set; }

        /// <summary>
        /// 006 - VL_AJUS_ACRES_BC_COFINS
        /// </summary>
        public decimal VL_AJUS_ACRES_BC_COFINS_006 { get; set; }

        /// <summary>
        /// 007 - VL_BC_CONT_AJUS
        /// </summary>
        public decimal VL_BC_CONT_AJUS_007 { get; set; }

        /// <summary>
        /// 008 - ALIQ_COFINS
        /// </summary>
        public decimal ALIQ_COFINS_008 { get; set; }

        /// <summary>
        /// 009 - QUANT_BC_COFINS
        /// </summary>
        public decimal? QUANT_BC_COFINS_009 { get; set; }

        /// <summary>
        /// 010 - ALIQ_COFINS_QUANT
        /// </summary>
        public decimal? ALIQ_COFINS_QUANT_010 { get; set; }

        /// <summary>
        /// 011 - VL_CONT_APUR
        /// </summary>
        public decimal VL_CONT_APUR_011 { get; set; }

        /// <summary>
        /// 012 - VL_AJUS_ACRES
        /// </summary>
        public decimal VL_AJUS_ACRES_012 { get; set; }

        /// <summary>
        /// 013 - VL_AJUS_REDUC
        /// </summary>
        public decimal VL_AJUS_REDUC_013 { get; set; }

        /// <summary>
        /// 014 - VL_CONT_DIFER
        /// </summary>
        public decimal VL_CONT_DIFER_014 { get; set; }

        /// <summary>
        /// 015 - VL_CONT_DIFER_ANT
        /// </summary>
        public decimal VL_CONT_DIFER_ANT_015 { get; set; }

        /// <summary>
        /// 016 - VL_CONT_PER
        /// </summary>
        public decimal VL_CONT_PER_016 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public RegistroM611 M611 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public List<RegistroM615> M615 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public List<RegistroM620> M620 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public List<RegistroM630> M630 { get; set; }

        /// <summary>
        /// Constructs an empty M611 so M611.QuantRegistros can be read without a null check; it
        /// reports 0 until its REG_001 is set.
        /// </summary>
        public RegistroM610() {
            M611 = new RegistroM611();
            M615 = new List<RegistroM615>();
            M620 = new List<RegistroM620>();
            M630 = new List<RegistroM630>();
        }

        /// <summary>
        /// Sums the M611 line (0 or 1) with the M615, M620 and M630 subtrees; M620 includes its
        /// M625 lines.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M611.QuantRegistros + M615.Sum(i => i.QuantRegistros) + M620.Sum(i => i.QuantRegistros) + M630.Sum(i => i.QuantRegistros);

        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }

    /// <summary>
    /// Older M610 layout without the M615 list and base-adjustment fields; its count adds only
    /// M611, M620 and M630.
    /// </summary>
    public class OldRegistroM610Ver4 {

        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - COD_CONT
        /// </summary>
        public int COD_CONT_002 { get; set; }

        /// <summary>
        /// 003 - VL_REC_BRT
        /// </summary>
        public decimal VL_REC_BRT_003 { get; set; }

        /// <summary>
        /// 004 - VL_BC_CONT
        /// </summary>
        public decimal VL_BC_CONT_004 { get; set; }

        /// <summary>
        /// 005 - ALIQ_COFINS
        /// </summary>
        public decimal ALIQ_COFINS_005 { get; set; }

        /// <summary>
        /// 006 - QUANT_BC_COFINS
        /// </summary>
        public decimal? QUANT_BC_COFINS_006 { get; set; }

        /// <summary>
        /// 007 - ALIQ_COFINS_QUANT
        /// </summary>
        public decimal? ALIQ_COFINS_QUANT_007 { get; set; }

        /// <summary>
        /// 008 - VL_CONT_APUR
        /// </summary>
        public decimal VL_CONT_APUR_008 { get; set; }

        /// <summary>
        /// 009 - VL_AJUS_ACRES
        /// </summary>
        public decimal VL_AJUS_ACRES_009 { get; set; }

        /// <summary>
        /// 010 - VL_AJUS_REDUC
        /// </summary>
        public decimal VL_AJUS_REDUC_010 { get; set; }

        /// <summary>
        /// 011 - VL_CONT_DIFER
        /// </summary>
        public decimal VL_CONT_DIFER_011 { get; set; }

        /// <summary>
        /// 012 - VL_CONT_DIFER_ANT
        /// </summary>
        public decimal VL_CONT_DIFER_ANT_012 { get; set; }

        /// <summary>
        /// 013 - VL_CONT_PER
        /// </summary>
        public decimal VL_CONT_PER_013 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public RegistroM611 M611 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public List<RegistroM620> M620 { get; set; }

        /// <summary>
        /// Sub-Registro
        /// </summary>
        public List<RegistroM630> M630 { get; set; }

        public OldRegistroM610Ver4() {
            M611 = new RegistroM611();
            M620 = new List<RegistroM620>();
            M630 = new List<RegistroM630>();
        }

        /// <summary>
        /// Example: REG set, M611 set, one M620 with one M625, no M630 gives 1 + 1 + 2 + 0 = 4.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M611.QuantRegistros + M620.Sum(i => i.QuantRegistros) + M630.Sum(i => i.QuantRegistros);

        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;

    }

    /// <summary>
    /// Optional single child of both M610 layouts; all values are held as strings.
    /// </summary>
    public class RegistroM611 {
        
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - IND_TIP_COOP 
        /// </summary>
        public string IND_TIP_COOP_002 { get; set; }

        /// <summary>
        /// 003 - VL_BC_CONT_ANT_EXC_COO
        /// </summary>
        public string VL_BC_CONT_ANT_EXC_COO_003 { get; set; }

        /// <summary>
        /// 004 - VL_EXC_COOP_GER
        /// </summary>
        public string VL_EXC_COOP_GER_004 { get; set; }

        /// <summary>
        /// 005 - VL_EXC_ESP_COOP
        /// </summary>
        public string VL_EXC_ESP_COOP_005 { get; set; }

        /// <summary>
        /// 006 - VL_BC_COFINS
        /// </summary>
        public string VL_BC_CONT_006 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM615 {
        
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - IND_AJ_BC
        /// </summary>
        public string IND_AJ_BC_002 { get; set; }

        /// <summary>
        /// 003 - VL_AJ_BC
        /// </summary>
        public string VL_AJ_BC_003 { get; set; }

        /// <summary>
        /// 004 - COD_AJ_BC
        /// </summary>
        public string COD_AJ_BC_004 { get; set; }

        /// <summary>
        /// 005 - NUM_DOC
        /// </summary>
        public string NUM_DOC_005 { get; set; }

        /// <summary>
        /// 006 - DESCR_AJ_BC
        /// </summary>
        public string DESCR_AJ_BC_006 { get; set; }

        /// <summary>
        /// 007 - DT_REF
        /// </summary>
        public string DT_REF_007 { get; set; }

        /// <summary>
        /// 008 - COD_CTA
        /// </summary>
        public string COD_CTA_008 { get; set; }

        /// <summary>
        /// 009 - CNPJ
        /// </summary>
        public string CNPJ_009 { get; set; }

        /// <summary>
        /// 010 - INFO_COMPL
        /// </summary>
        public string INFO_COMPL_010 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    /// <summary>
    /// Same shape as M220 for the COFINS side; its M625 details count beneath it.
    /// </summary>
    public class RegistroM620 {

        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - IND_AJ
        /// </summary>
        public string IND_AJ_002 { get; set; }

        /// <summary>
        /// 003 - VL_AJ
        /// </summary>
        public string VL_AJ_003 { get; set; }

        /// <summary>
        /// 004- COD_AJ
        /// </summary>
        public string COD_AJ_004 { get; set; }

        /// <summary>
        /// 005 - NUM_DOC
        /// </summary>
        public string NUM_DOC_005 { get; set; }

        /// <summary>
        /// 006 - DESCR_AJ
        /// </summary>
        public string DESCR_AJ_006 { get; set; }

        /// <summary>
        /// 007 - DT_REF
        /// </summary>
        public string DT_REF_007 { get; set; }

        /// <summary>
        /// Sub-Resgitro
        /// </summary>
        public List<RegistroM625> M625 { get; set; }

        /// <summary>
        /// Starts M625 empty so the count is defined from construction.
        /// </summary>
        public RegistroM620() {
            M625 = new List<RegistroM625>();
        }

        /// <summary>
        /// 1 plus its M625 lines when REG_001 is set, otherwise 0.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M625.Sum(i => i.QuantRegistros);
        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM625 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - DET_VALOR_AJ
        /// </summary>
        public string DET_VALOR_AJ_002 { get; set; }

        /// <summary>
        /// 003 - CST_COFINS
        /// </summary>
        public string CST_COFINS_003 { get; set; }

        /// <summary>
        /// 004 - DET_BC_CRED
        /// </summary>
        public string DET_BC_CRED_004 { get; set; }

        /// <summary>
        /// 005 - DET_ALIQ
        /// </summary>
        public string DET_ALIQ_005 { get; set; }

        /// <summary>
        /// 006 - DT_OPER_AJ
        /// </summary>
        public string DT_OPER_AJ_006 { get; set; }

        /// <summary>
        /// 007 - DESC_AJ
        /// </summary>
        public string DESC_AJ_007 { get; set; }

        /// <summary>
        /// 008 - COD_CTA
        /// </summary>
        public string COD_CTA_008 { get; set; }

        /// <summary>
        /// 009 - INFO_COMPL
        /// </summary>
        public string INFO_COMPL_009 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM630 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - CNPJ
        /// </summary>
        public string CNPJ_002 { get; set; }

        /// <summary>
        /// 003 - VL_VEND
        /// </summary>
        public string VL_VEND_003 { get; set; }

        /// <summary>
        /// 004 - VL_NAO_RECEB
        /// </summary>
        public string VL_NAO_RECEB_004 { get; set; }

        /// <summary>
        /// 005 - VL_CONT_DIF
        /// </summary>
        public string VL_CONT_DIF_005 { get; set; }

        /// <summary>
        /// 006 - VL_CRED_DIF
        /// </summary>
        public string VL_CRED_DIF_006 { get; set; }

        /// <summary>
        /// 007 - COD_CRED
        /// </summary>
        public string COD_CRED_007 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM700 {

        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - COD_CONT
        /// </summary>
        public string COD_CONT_002 { get; set; }

        /// <summary>
        /// 003 - VL_CONT_APUR_DIFER 
        /// </summary>
        public string VL_CONT_APUR_DIFER_003 { get; set; }

        /// <summary>
        /// 004 - NAT_CRED_DESC
        /// </summary>
        public string NAT_CRED_DESC_004 { get; set; }

        /// <summary>
        /// 005 - VL_CRED_DESC_DIFER
        /// </summary>
        public string VL_CRED_DESC_DIFER_005 { get; set; }

        /// <summary>
        /// 006 - VL_CONT_DIFER_ANT
        /// </summary>
        public string VL_CONT_DIFER_ANT_006 { get; set; }

        /// <summary>
        /// 007 - PER_APUR
        /// </summary>
        public string PER_APUR_007 { get; set; }

        /// <summary>
        /// 008 - DT_RECEB
        /// </summary>
        public string DT_RECEB_008 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    /// <summary>
    /// COFINS counterpart of M400; M810 details count under it.
    /// </summary>
    public class RegistroM800 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// 002 - CST_COFINS
        /// </summary>
        public string CST_COFINS_002 { get; set; }
        /// <summary>
        /// 003 - VL_TOT_REC
        /// </summary>
        public decimal VL_TOT_REC_003 { get; set; }
        /// <summary>
        /// 004 - COD_CTA
        /// </summary>
        public string COD_CTA_004 { get; set; }
        /// <summary>
        /// 005 - DESC_COMPL
        /// </summary>
        public string DESC_COMPL_005 { get; set; }
        /// <summary>
        /// Sub-Resgitro
        /// </summary>
        public List<RegistroM810> M810 { get; set; }
        
        public RegistroM800() {
            M810 = new List<RegistroM810>();
        }

        /// <summary>
        /// 1 plus its M810 lines when REG_001 is set, otherwise 0.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1 + M810.Sum(i => i.QuantRegistros);

        public int QuantRegistroUnico => REG_001.isEmpty() ? 0 : 1;
    }

    public class RegistroM810 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }
        /// <summary>
        /// 002 - NAT_REC
        /// </summary>
        public string NAT_REC_002 { get; set; }
        /// <summary>
        /// 003 - VL_REC
        /// </summary>
        public decimal VL_REC_003 { get; set; }
        /// <summary>
        /// 004 - COD_CTA
        /// </summary>
        public string COD_CTA_004 { get; set; }
        /// <summary>
        /// 005 - DESC_COMPL
        /// </summary>
        public string DESC_COMPL_005 { get; set; }

        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    /// <summary>
    /// Block closing record; QTD_LIN_M_002 is a stored value and is not derived from the records
    /// above in this class.
    /// </summary>
    public class RegistroM990 {
        /// <summary>
        /// REG - TEXTO FIXO
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// 002 - QTD_LIN_M
        /// </summary>
        public int QTD_LIN_M_002 { get; set; }

        /// <summary>
        /// The closing record counts as one line only once its REG_001 is set.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;

    }

    #endregion

    #region Sped EFD

    public class SpedEFD {
        /// <summary>
        /// Bloco 0 - Abertura, Identificação e Referências 
        /// </summary>
        public Bloco0 Bloco0 { get; set; }

        /// <summary>
        /// Bloco C - Documentos Fiscais I 
        /// </summary>
        public BlocoC BlocoC { get; set; }

        /// <summary>
        /// Bloco F - Demais Documentos e Operações
        /// </summary>
        public BlocoF BlocoF { get; set; }

        /// <summary>
        /// Bloco M - Crédito e Débito
        /// </summary>
        public BlocoM BlocoM { get; set; }

        /// <summary>
        /// Bloco 1 - Informações Complementares da Escrituração
        /// </summary>
        public Bloco1 Bloco1 { get; set; }

        /// <summary>
        /// Bloco 9 - Controle e Encerramento do Arquivo Digital 
        /// </summary>
        public Bloco9 Bloco9 { get; set; }

        /// <summary>
        /// File line total is the plain sum of the six blocks' counts, so each block must already
        /// include its own opening and closing records; a record added to a block but left out of
        /// that block's QuantRegistros is silently missing here too.
        /// </summary>
        public int QuantRegistros => this.Bloco0.QuantRegistros + this.BlocoC.QuantRegistros +
                                    this.BlocoF.QuantRegistros + this.BlocoM.QuantRegistros +
                                    this.Bloco1.QuantRegistros + this.Bloco9.QuantRegistros;

        /// <summary>
        /// Every block is created up front so QuantRegistros can read all six without null checks;
        /// replacing a block with null makes the total throw.
        /// </summary>
        public SpedEFD() {
            this.Bloco0 = new Bloco0();
            this.BlocoC = new BlocoC();

            this.BlocoF = new BlocoF();

            this.BlocoM = new BlocoM();

            this.Bloco1 = new Bloco1();

            this.Bloco9 = new Bloco9();
        }

    }

    /// <summary>
    /// Document block holding opening, identification list and closing; its total is their sum.
    /// </summary>
    public class BlocoC {

        /// <summary>
        /// Abertura do Bloco C
        /// </summary>
        public RegistroC001 C001 { get; set; }

        /// <summary>
        /// Identificação
        /// </summary>
        public List<RegistroC010> C010 { get; set; }

        /// <summary>
        /// Encerramento do bloco C
        /// </summary>
        public RegistroC990 C990 { get; set; }

        /// <summary>
        /// Opening and closing records start empty, and so report 0 until their REG_001 is filled.
        /// </summary>
        public BlocoC() {
            C001 = new RegistroC001();
            C010 = new List<RegistroC010>();
            C990 = new RegistroC990();
        }

        /// <summary>
        /// Example: C001 and C990 set and two C010 subtrees of 5 lines each gives 1 + 10 + 1 = 12.
        /// </summary>
        public int QuantRegistros => C001.QuantRegistros + C010.Sum(i => i.QuantRegistros) + C990.QuantRegistros;
    }

    /// <summary>
    /// Opening record of block C; IND_MOV_002 is carried as an int.
    /// </summary>
    public class RegistroC001 {
        /// <summary>
        /// REG - Texto fixo contendo "C001". 
        /// </summary>
        public string REG_001 { get; set; }

        /// <summary>
        /// IND_MOV - Indicador de movimento
        /// </summary>
        public int IND_MOV_002 { get; set; }

        /// <summary>
        /// Adds 1 only once REG_001 is set, so an unset opening record leaves the block total one
        /// short.
        /// </summary>
        public int QuantRegistros => REG_001.isEmpty() ? 0 : 1;
    }

    #endregion
}
