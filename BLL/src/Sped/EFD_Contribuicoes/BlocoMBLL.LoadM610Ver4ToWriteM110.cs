/*
 * Builds the COFINS part of SPED block M from lists of outgoing product movements and writes block
 * M records to a text stream. The loaders group and sum the movements into records, or create
 * records with every field empty, and attach them to the parent record or block they are given.
 * The writers walk the block in a fixed order, writing each parent line and then its child lines,
 * so the text follows the parent-child nesting. Each method catches its own exceptions and passes
 * the record or list involved, with the exception, to SpedBLL.customException. Writers skip any
 * record whose REG_001 is empty.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Util;
using Util.Extensions;
using Entity;
using Entity.Sped.EFD_Contribuicoes;

namespace BLL.Sped.EFD_Contribuicoes
{
    public partial class BlocoMBLL
    {
        /// <summary>
        /// Fills rM.OldM610Ver4 with one old-layout M610 totals record per distinct pair of COFINS
        /// contribution code and COFINS rate among the taxed outgoing movements in prodSaidas.
        /// </summary>
        private static void loadOldRegistroM610Ver4(RegistroM600 rM, List<Movimento_Produto> prodSaidas)
        {
            try
            {
                // Taxed CSTs. "05" also appears in the non-taxed list used for M800, and the rate
                // test keeps the two apart. Here a CST 05 line counts only when its rate is above
                // zero, and for M800 only when it is exactly zero.
                List<string> cstSaidasTrib = new List<string>() { "01", "02", "03", "05", "49" };
                // Each Select wraps the previous anonymous object in a member named a, so the
                // number of ".a" steps in the final projection says how many wrappers back a value
                // was added. The four adjustment values are fixed at 0, so VL_CONT_PER always
                // equals VL_CONT_APUR. Example: two CST 01 lines at rate 7.6 with Base_COFINS 100
                // and 200 and Valor_Final 110 and 210 form one group. That group gives VL_REC_BRT
                // 320, VL_BC_CONT 300, and VL_CONT_APUR 7.6 + 15.2 = 22.8. If nothing passes the
                // filter, the result is an empty list.
                List<OldRegistroM610Ver4> ls =
                prodSaidas.
                Where(contribuicoes => cstSaidasTrib.Contains(contribuicoes.COFINS_CST) && contribuicoes.COFINS_Perc > 0).
                GroupBy(contribuicoes => new { contribuicoes.getCod_Cont_COFINS, contribuicoes.COFINS_Perc }, contribuicoes => new { contribuicoes }).
                Select(gp => new
                {
                    gp,
                    VL_REC_BRT = gp.Sum(i => i.contribuicoes.Valor_Final)
                }).
                Select(a => new
                {
                    a,
                    VL_BC_CONT = a.gp.Sum(i => i.contribuicoes.Base_COFINS)
                }).
                Select(a => new
                {
                    a,
                    VL_CONT_APUR = a.a.gp.Sum(i => (i.contribuicoes.Base_COFINS * i.contribuicoes.COFINS_Perc) / 100)
                }).
                Select(a => new
                {
                    a,
                    VL_AJUS_ACRES = 0
                }).
                Select(a => new
                {
                    a,
                    VL_AJUS_REDUC = 0
                }).
                Select(a => new
                {
                    a,
                    VL_CONT_DIFER = 0
                }).
                Select(a => new
                {
                    a,
                    VL_CONT_DIFER_ANT = 0
                }).
                Select(a => new
                {
                    a,
                    VL_CONT_PER = (a.a.a.a.a.VL_CONT_APUR + a.a.a.a.VL_AJUS_ACRES - a.a.a.VL_AJUS_REDUC - a.a.VL_CONT_DIFER + a.VL_CONT_DIFER_ANT)
                }).
                Select(a => new OldRegistroM610Ver4()
                {
                    REG_001 = "M610",
                    COD_CONT_002 = a.a.a.a.a.a.a.a.gp.Key.getCod_Cont_COFINS,
                    VL_REC_BRT_003 = a.a.a.a.a.a.a.a.VL_REC_BRT,
                    VL_BC_CONT_004 = a.a.a.a.a.a.a.VL_BC_CONT,
                    ALIQ_COFINS_005 = a.a.a.a.a.a.a.a.gp.Key.COFINS_Perc,
                    QUANT_BC_COFINS_006 = null,
                    ALIQ_COFINS_QUANT_007 = null,
                    VL_CONT_APUR_008 = a.a.a.a.a.a.VL_CONT_APUR,
                    VL_AJUS_ACRES_009 = a.a.a.a.a.VL_AJUS_ACRES,
                    VL_AJUS_REDUC_010 = a.a.a.a.VL_AJUS_REDUC,
                    VL_CONT_DIFER_011 = a.a.a.VL_CONT_DIFER,
                    VL_CONT_DIFER_ANT_012 = a.a.VL_CONT_DIFER_ANT,
                    VL_CONT_PER_013 = a.VL_CONT_PER
                }
                ).ToList();

                // The list is assigned only after ToList succeeds. The previous list is replaced,
                // not extended.
                rM.OldM610Ver4 = ls;
            }
            catch (Exception eReg)
            {
                // If the query throws, the failure is reported with rM.M610, and rM.OldM610Ver4
                // keeps whatever it held before.
                SpedBLL.customException(rM.M610, eReg);
            }
        }

        /// <summary>
        /// Sets rM.M611 to a single placeholder record with every data field empty, replacing any
        /// earlier M611.
        /// </summary>
        private static void loadRegistroM611(RegistroM610 rM)
        {
            try
            {
                RegistroM611 reg = new RegistroM611()
                {
                    REG_001 = "M611",
                    IND_TIP_COOP_002 = string.Empty,/* string.Empty para todos */
                    VL_BC_CONT_ANT_EXC_COO_003 = string.Empty,/* string.Empty para todos */
                    VL_EXC_COOP_GER_004 = string.Empty,/* string.Empty para todos */
                    VL_EXC_ESP_COOP_005 = string.Empty,/* string.Empty para todos */
                    VL_BC_CONT_006 = string.Empty,/* string.Empty para todos */
                };
                rM.M611 = reg;
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(rM.M611, eReg);
            }
        }
        /// <summary>
        /// Appends one placeholder M615 with every data field empty. Calling it again appends
        /// another record instead of replacing the first.
        /// </summary>
        private static void loadRegistroM615(RegistroM610 rM)
        {
            try
            {
                RegistroM615 reg = new RegistroM615()
                {
                    REG_001 = "M615",
                    IND_AJ_BC_002 = string.Empty,/* string.Empty para todos */
                    VL_AJ_BC_003 = string.Empty,/* string.Empty para todos */
                    COD_AJ_BC_004 = string.Empty,/* string.Empty para todos */
                    NUM_DOC_005 = string.Empty,/* string.Empty para todos */
                    DESCR_AJ_BC_006 = string.Empty,/* string.Empty para todos */
                    DT_REF_007 = string.Empty,/* string.Empty para todos */
                    COD_CTA_008 = string.Empty,/* string.Empty para todos */
                    CNPJ_009 = string.Empty,/* string.Empty para todos */
                    INFO_COMPL_010 = string.Empty,/* string.Empty para todos */
                };
                rM.M615.Add(reg);
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(rM.M615, eReg);
            }
        }

        /// <summary>
        /// Appends one empty M620 to rM.M620, already carrying one empty M625 child.
        /// </summary>
        private static void loadRegistroM620(RegistroM610 rM)
        {
            try
            {
                RegistroM620 reg = new RegistroM620()
                {
                    REG_001 = "M620",
                    IND_AJ_002 = string.Empty,/* string.Empty para todos */
                    VL_AJ_003 = string.Empty,/* string.Empty para todos */
                    COD_AJ_004 = string.Empty,/* string.Empty para todos */
                    NUM_DOC_005 = string.Empty,/* string.Empty para todos */
                    DESCR_AJ_006 = string.Empty,/* string.Empty para todos */
                    DT_REF_007 = string.Empty,/* string.Empty para todos */
                };
                // The child is attached before the parent joins the list. loadRegistroM625 catches
                // its own failures, so the M620 is still added even if building the M625 fails.
                loadRegistroM625(reg);
                rM.M620.Add(reg);
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(rM.M620, eReg);
            }
        }

        /// <summary>
        /// Appends one M625 with every data field empty to the given M620.
        /// </summary>
        private static void loadRegistroM625(RegistroM620 rM)
        {
            try
            {
                RegistroM625 reg = new RegistroM625()
                {
                    REG_001 = "M625",
                    DET_VALOR_AJ_002 = string.Empty,/* string.Empty para todos */
                    CST_COFINS_003 = string.Empty,/* string.Empty para todos */
                    DET_BC_CRED_004 = string.Empty,/* string.Empty para todos */
                    DET_ALIQ_005 = string.Empty,/* string.Empty para todos */
                    DT_OPER_AJ_006 = string.Empty,/* string.Empty para todos */
                    DESC_AJ_007 = string.Empty,/* string.Empty para todos */
                    COD_CTA_008 = string.Empty,/* string.Empty para todos */
                    INFO_COMPL_009 = string.Empty,/* string.Empty para todos */
                };
                rM.M625.Add(reg);
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(rM.M625, eReg);
            }
        }

        /// <summary>
        /// Appends one M630 with every data field empty to rM.M630.
        /// </summary>
        private static void loadRegistroM630(RegistroM610 rM)
        {
            try
            {
                RegistroM630 reg = new RegistroM630()
                {
                    REG_001 = "M630",
                    CNPJ_002 = string.Empty,/* string.Empty para todos */
                    VL_VEND_003 = string.Empty,/* string.Empty para todos */
                    VL_NAO_RECEB_004 = string.Empty,/* string.Empty para todos */
                    VL_CONT_DIF_005 = string.Empty,/* string.Empty para todos */
                    VL_CRED_DIF_006 = string.Empty,/* string.Empty para todos */
                    COD_CRED_007 = string.Empty,/* string.Empty para todos */
                };
                rM.M630.Add(reg);
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(rM.M630, eReg);
            }
        }
        /// <summary>
        /// Appends one M700 with every data field empty directly to the block, not to an M600 or
        /// M610 record.
        /// </summary>
        private static void loadRegistroM700(BlocoM bM)
        {
            try
            {
                RegistroM700 reg = new RegistroM700()
                {
                    REG_001 = "M700",
                    COD_CONT_002 = string.Empty,/* string.Empty para todos */
                    VL_CONT_APUR_DIFER_003 = string.Empty,/* string.Empty para todos */
                    NAT_CRED_DESC_004 = string.Empty,/* string.Empty para todos */
                    VL_CRED_DESC_DIFER_005 = string.Empty,/* string.Empty para todos */
                    VL_CONT_DIFER_ANT_006 = string.Empty,/* string.Empty para todos */
                    PER_APUR_007 = string.Empty,/* string.Empty para todos */
                    DT_RECEB_008 = string.Empty,/* string.Empty para todos */
                };
                bM.M700.Add(reg);
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(bM.M700, eReg);
            }
        }

        /// <summary>
        /// Replaces bM.M800 with one record per CST among the non-taxed, zero-rate outgoing
        /// movements, then loads the M810 children of each record.
        /// </summary>
        private static void loadRegistroM800(BlocoM bM, List<Movimento_Produto> prodSaidas)
        {
            try
            {
                // CST 05 appears in both CST lists. The "== 0" rate test below decides that such a
                // line lands here only when it carries no COFINS rate.
                List<string> cstSaidasNaoTrib = new List<string>() { "04", "05", "06", "07", "08", "09" };
                // Each group sums Valor_Final into VL_TOT_REC_003. COD_CTA_004 is the same fixed
                // account string for every record. Example: CST 06 lines worth 50 and 70 plus one
                // CST 07 line worth 30 give two M800 records, one with 120 and one with 30. If no
                // line matches, the list is empty and no M810 is loaded.
                List<RegistroM800> ls =
                    prodSaidas.
                    Where(contribuicoes => cstSaidasNaoTrib.Contains(contribuicoes.COFINS_CST) && contribuicoes.COFINS_Perc == 0).
                    GroupBy(contribuicoes => new { contribuicoes.COFINS_CST }, contribuicoes => new { contribuicoes }).
                    Select(gp => new
                    {
                        gp,
                        VL_TOT_REC = gp.Sum(i => i.contribuicoes.Valor_Final)
                    }).
                    Select(a => new RegistroM800()
                    {
                        REG_001 = "M800",
                        CST_COFINS_002 = a.gp.Key.COFINS_CST,
                        VL_TOT_REC_003 = a.VL_TOT_REC,
                        COD_CTA_004 = "3.1.1",
                        DESC_COMPL_005 = string.Empty,
                    }
                    ).ToList();
                bM.M800 = ls;
                // Each M800 gets the full prodSaidas list. loadRegistroM810 reselects the lines
                // that belong to that M800 by CST.
                foreach (var o in bM.M800)
                    loadRegistroM810(o, prodSaidas);
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(bM.M800, eReg);
            }
        }

        /// <summary>
        /// Replaces rM.M810 with one record per NatRecPisCofins value among the zero-rate movements
        /// that match this M800's CST.
        /// </summary>
        private static void loadRegistroM810(RegistroM800 rM, List<Movimento_Produto> prodSaidas)
        {
            try
            {
                List<RegistroM810> ls =
                prodSaidas.
                Where(contribuicoes => rM.CST_COFINS_002.Contains(contribuicoes.COFINS_CST) && contribuicoes.COFINS_Perc == 0).
                GroupBy(contribuicoes => new { contribuicoes.NatRecPisCofins }, contribuicoes => new { contribuicoes }).
                Select(gp => new
                {
                    gp,
                    VL_REC = gp.Sum(i => i.contribuicoes.Valor_Final)
                }).
                Select(a => new RegistroM810()
                {
                    REG_001 = "M810",
                    NAT_REC_002 = a.gp.Key.NatRecPisCofins,
                    VL_REC_003 = a.VL_REC,
                    COD_CTA_004 = "3.1.1",
                    DESC_COMPL_005 = string.Empty,
                }
                ).ToList();

                rM.M810 = ls;
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(rM.M810, eReg);
            }
        }

        /// <summary>
        /// Sets bM.M990, the closing record of block M, holding the line count.
        /// </summary>
        private static void loadRegistroM990(BlocoM bM)
        {
            try
            {
                RegistroM990 reg = new RegistroM990()
                {
                    REG_001 = "M990",
                };
                bM.M990 = reg;
                // QTD_LIN_M_002 is set from bM.QuantRegistros when this line runs. The count
                // therefore reflects the block's records as they stand at that moment.
                bM.M990.QTD_LIN_M_002 = bM.QuantRegistros;
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(bM.M990, eReg);
            }
        }
        /// <summary>
        /// Writes all of block M. The order of the calls below is the order of the lines in the
        /// output, ending with the M990 count record.
        /// </summary>
        public static void writeBlocoM(StreamWriter file, BlocoM bM)
        {
            try
            {
                // Each writer catches its own exceptions. A failure in one register group
                // therefore does not stop the groups after it from being written.
                writeRegistroM001(file, bM.M001);
                writeRegistroM100(file, bM.M100);
                writeRegistroM200(file, bM.M200);
                writeRegistroM300(file, bM.M300);
                writeRegistroM350(file, bM.M350);
                writeRegistroM400(file, bM.M400);
                writeRegistroM500(file, bM.M500);
                writeRegistroM600(file, bM.M600);
                writeRegistroM700(file, bM.M700);
                writeRegistroM800(file, bM.M800);
                writeRegistroM990(file, bM.M990);
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(bM, eReg);
            }
        }
        /// <summary>
        /// Writes the single M001 line, but only when its REG_001 is filled in.
        /// </summary>
        public static void writeRegistroM001(StreamWriter file, RegistroM001 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sbReg = new StringBuilder();
                    // The register code goes first. The other arguments to writeSPEDField differ
                    // by field: most code and text fields are passed with false and 0, and numeric
                    // fields with 2 or 0.
                    sbReg.writeSPEDField(reg.REG_001, true, 4);
                    sbReg.writeSPEDField(reg.IND_MOV_002, 0);
                    file.WriteLine(sbReg);
                }
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(reg, eReg);
            }
        }

        /// <summary>
        /// Writes each M100 line followed at once by its M105 lines and then its M110 lines, so the
        /// children sit under their parent.
        /// </summary>
        public static void writeRegistroM100(StreamWriter file, List<RegistroM100> lr)
        {
            try
            {
                // The try block encloses the whole loop. An exception on one record therefore
                // stops the rest of the list from being written.
                foreach (RegistroM100 reg in lr)
                {
                    if ((reg.REG_001.isNotEmpty()))
                    {
                        StringBuilder sbReg = new StringBuilder();
                        sbReg.writeSPEDField(reg.REG_001, true, 4);
                        sbReg.writeSPEDField(reg.COD_CRED_002, false, 0);
                        sbReg.writeSPEDField(reg.IND_CRED_ORI_003, 0);
                        // The base, rate, quantity, credit and balance fields are all passed with
                        // 2. The indicator fields, IND_CRED_ORI_003 and IND_DESC_CRED_013, are
                        // passed with 0.
                        sbReg.writeSPEDField(reg.VL_BC_PIS_004, 2);
                        sbReg.writeSPEDField(reg.ALIQ_PIS_005, 2);
                        sbReg.writeSPEDField(reg.QUANT_BC_PIS_006, 2);
                        sbReg.writeSPEDField(reg.ALIQ_PIS_QUANT_007, 2);
                        sbReg.writeSPEDField(reg.VL_CRED_008, 2);
                        sbReg.writeSPEDField(reg.VL_AJUS_ACRES_009, 2);
                        sbReg.writeSPEDField(reg.VL_AJUS_REDUC_010, 2);
                        sbReg.writeSPEDField(reg.VL_CRED_DIF_011, 2);
                        sbReg.writeSPEDField(reg.VL_CRED_DISP_012, 2);
                        sbReg.writeSPEDField(reg.IND_DESC_CRED_013, 0);
                        sbReg.writeSPEDField(reg.VL_CRED_DESC_014, 2);
                        sbReg.writeSPEDField(reg.SLD_CRED_015, 2);
                        file.WriteLine(sbReg);
                        // The children are written right after their parent's WriteLine and before
                        // the next M100, which keeps each M105 and M110 group directly under the
                        // M100 it belongs to.
                        writeRegistroM105(file, reg.M105);
                        writeRegistroM110(file, reg.M110);
                    }
                }
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(lr, eReg);
            }
        }

        /// <summary>
        /// Writes one line per M105 with a filled REG_001. M105 has no children, so nothing follows
        /// each line.
        /// </summary>
        public static void writeRegistroM105(StreamWriter file, List<RegistroM105> lr)
        {
            try
            {
                foreach (RegistroM105 reg in lr)
                {
                    if ((reg.REG_001.isNotEmpty()))
                    {
                        StringBuilder sbReg = new StringBuilder();
                        sbReg.writeSPEDField(reg.REG_001, true, 4);
                        sbReg.writeSPEDField(reg.NAT_BC_CRED_002, false, 0);
                        sbReg.writeSPEDField(reg.CST_PIS_003, false, 0);
                        sbReg.writeSPEDField(reg.VL_BC_PIS_TOT_004, 2);
                        sbReg.writeSPEDField(reg.VL_BC_PIS_CUM_005, 2);
                        sbReg.writeSPEDField(reg.VL_BC_PIS_NC_006, 2);
                        sbReg.writeSPEDField(reg.VL_BC_PIS_007, 2);
                        sbReg.writeSPEDField(reg.QUANT_BC_PIS_TOT_008, 2);
                        sbReg.writeSPEDField(reg.QUANT_BC_PIS_009, 2);
                        sbReg.writeSPEDField(reg.DESC_CRED_010, false, 0);
                        file.WriteLine(sbReg);
                    }
                }
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(lr, eReg);
            }
        }
        /// <summary>
        /// Writes each M110 line and then its M115 lines, skipping records with an empty REG_001.
        /// </summary>
        public static void writeRegistroM110(StreamWriter file, List<RegistroM110> lr)
        {
            try
            {
                foreach (RegistroM110 reg in lr)
                {
                    if ((reg.REG_001.isNotEmpty()))
                    {
                        StringBuilder sbReg = new StringBuilder();
                        sbReg.writeSPEDField(reg.REG_001, true, 4);
                        sbReg.writeSPEDField(reg.IND_AJ_002, false, 0);
                        // VL_AJ_003 is passed the same way as the text fields (false, 0), unlike
                        // the numeric values in M100 and M105, which are passed with 2.
                        sbReg.writeSPEDField(reg.VL_AJ_003, false, 0);
                        sbReg.writeSPEDField(reg.COD_AJ_004, false, 0);
                        sbReg.writeSPEDField(reg.NUM_DOC_005, false, 0);
                        sbReg.writeSPEDField(reg.DESCR_AJ_006, false, 0);
                        sbReg.writeSPEDField(reg.DT_REF_007, false, 0);
                        file.WriteLine(sbReg);
                        // The M115 children are written only after their M110 line has been
                        // written, so they follow that line in the output.
                        writeRegistroM115(file, reg.M115);
                    }
                }
            }
            catch (Exception eReg)
            {
                SpedBLL.customException(lr, eReg);
            }
        }
    }
}
