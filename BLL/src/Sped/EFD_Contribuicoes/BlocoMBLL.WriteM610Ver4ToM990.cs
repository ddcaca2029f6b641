/*
 * Writes the M-block records from M610 through M990 of an EFD-Contribuições file as text lines on
 * a shared StreamWriter. Each method builds one line per record by appending fields with
 * writeSPEDField to a StringBuilder, then writes it with WriteLine. Parent writers call their
 * child writers right after writing their own line. So M611, M620 with its M625 lines, and M630
 * follow each M610 line, and M810 lines follow each M800 line. A record whose REG_001 is empty is
 * skipped together with its children, and any exception ends that method's writing and goes to
 * SpedBLL.customException with the record or list being written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Entity;
using Entity.Sped.EFD_Contribuicoes;
using Util.Extensions;

namespace BLL.Sped.EFD_Contribuicoes
{
    public partial class BlocoMBLL
    {
        #region Saída

        /// <summary>
        /// Writes one M610 line per record in list order, then that record's M611, M620 and M630
        /// lines before the next record. A null child list or M611 record fails inside that child
        /// writer and is handled by that writer's own catch.
        /// </summary>
        public static void writeOldRegistroM610Ver4(StreamWriter file, List<OldRegistroM610Ver4> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    // Records without a register code are left out entirely, and none of their
                    // child lines are written either.
                    if (reg.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();
                        // The register code goes first with the extra arguments true and 4, and
                        // every writer in this file starts its line the same way.
                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.COD_CONT_002);
                        // The value and rate fields here pass 2, where most writers below pass
                        // false, so they go through a different writeSPEDField overload.
                        // COD_CONT_002 above passes no extra argument.
                        line.writeSPEDField(reg.VL_REC_BRT_003, 2);
                        line.writeSPEDField(reg.VL_BC_CONT_004, 2);
                        line.writeSPEDField(reg.ALIQ_COFINS_005, 2);
                        line.writeSPEDField(reg.QUANT_BC_COFINS_006, 2);
                        line.writeSPEDField(reg.ALIQ_COFINS_QUANT_007, 2);
                        line.writeSPEDField(reg.VL_CONT_APUR_008, 2);
                        line.writeSPEDField(reg.VL_AJUS_ACRES_009, 2);
                        line.writeSPEDField(reg.VL_AJUS_REDUC_010, 2);
                        line.writeSPEDField(reg.VL_CONT_DIFER_011, 2);
                        line.writeSPEDField(reg.VL_CONT_DIFER_ANT_012, 2);
                        line.writeSPEDField(reg.VL_CONT_PER_013, 2);
                        // The line is written before the children so that the M611, M620 and M630
                        // lines appear below their own M610.
                        file.WriteLine(line);

                        writeRegistroM611(file, reg.M611);
                        writeRegistroM620(file, reg.M620);
                        writeRegistroM630(file, reg.M630);
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch wraps the whole loop, so a failure on one record stops the rest of lr
                // from being written by this call. The whole list, not the failing record, is
                // passed on.
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes a single M611 line for one record rather than a list. A null reg fails on
        /// reg.REG_001 and lands in the catch.
        /// </summary>
        public static void writeRegistroM611(StreamWriter file, RegistroM611 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var line = new StringBuilder();
                    line.writeSPEDField(reg.REG_001, true, 4);
                    line.writeSPEDField(reg.IND_TIP_COOP_002, false);
                    line.writeSPEDField(reg.VL_BC_CONT_ANT_EXC_COO_003, false);
                    line.writeSPEDField(reg.VL_EXC_COOP_GER_004, false);
                    line.writeSPEDField(reg.VL_EXC_ESP_COOP_005, false);
                    line.writeSPEDField(reg.VL_BC_CONT_006, false);
                    file.WriteLine(line);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /// <summary>
        /// Writes M615 lines from a flat list. The M610 writer above does not call it, so these
        /// lines are placed wherever another caller invokes it.
        /// </summary>
        public static void writeRegistroM615(StreamWriter file, List<RegistroM615> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();
                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.IND_AJ_BC_002, false);
                        line.writeSPEDField(reg.VL_AJ_BC_003, false);
                        line.writeSPEDField(reg.COD_AJ_BC_004, false);
                        line.writeSPEDField(reg.NUM_DOC_005, false);
                        line.writeSPEDField(reg.DESCR_AJ_BC_006, false);
                        line.writeSPEDField(reg.DT_REF_007, false);
                        line.writeSPEDField(reg.COD_CTA_008, false);
                        line.writeSPEDField(reg.CNPJ_009, false);
                        line.writeSPEDField(reg.INFO_COMPL_010, false);
                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes each M620 line followed at once by its M625 detail lines, keeping the nested
        /// order under the enclosing M610.
        /// </summary>
        public static void writeRegistroM620(StreamWriter file, List<RegistroM620> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();
                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.IND_AJ_002, false);
                        line.writeSPEDField(reg.VL_AJ_003, false);
                        line.writeSPEDField(reg.COD_AJ_004, false);
                        line.writeSPEDField(reg.NUM_DOC_005, false);
                        line.writeSPEDField(reg.DESCR_AJ_006, false);
                        line.writeSPEDField(reg.DT_REF_007, false);
                        file.WriteLine(line);

                        // Called after WriteLine so the M625 lines follow their own M620 and not
                        // the next one.
                        writeRegistroM625(file, reg.M625);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// In this file it is reached only through writeRegistroM620, once for each M620 line
        /// actually written.
        /// </summary>
        public static void writeRegistroM625(StreamWriter file, List<RegistroM625> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();
                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.DET_VALOR_AJ_002, false);
                        line.writeSPEDField(reg.CST_COFINS_003, false);
                        line.writeSPEDField(reg.DET_BC_CRED_004, false);
                        line.writeSPEDField(reg.DET_ALIQ_005, false);
                        line.writeSPEDField(reg.DT_OPER_AJ_006, false);
                        line.writeSPEDField(reg.DESC_AJ_007, false);
                        line.writeSPEDField(reg.COD_CTA_008, false);
                        line.writeSPEDField(reg.INFO_COMPL_009, false);
                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes M630 lines, the last child group written under each M610. They have no children
        /// of their own.
        /// </summary>
        public static void writeRegistroM630(StreamWriter file, List<RegistroM630> lr)
        {
            try
            {

                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();
                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.CNPJ_002, false);
                        line.writeSPEDField(reg.VL_VEND_003, false);
                        line.writeSPEDField(reg.VL_NAO_RECEB_004, false);
                        line.writeSPEDField(reg.VL_CONT_DIF_005, false);
                        line.writeSPEDField(reg.VL_CRED_DIF_006, false);
                        line.writeSPEDField(reg.COD_CRED_007, false);
                        file.WriteLine(line);

                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes M700 lines from a flat list with no child records. Every field after the register
        /// code passes false.
        /// </summary>
        public static void writeRegistroM700(StreamWriter file, List<RegistroM700> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();
                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.COD_CONT_002, false);
                        line.writeSPEDField(reg.VL_CONT_APUR_DIFER_003, false);
                        line.writeSPEDField(reg.NAT_CRED_DESC_004, false);
                        line.writeSPEDField(reg.VL_CRED_DESC_DIFER_005, false);
                        line.writeSPEDField(reg.VL_CONT_DIFER_ANT_006, false);
                        line.writeSPEDField(reg.PER_APUR_007, false);
                        line.writeSPEDField(reg.DT_RECEB_008, false);
                        file.WriteLine(line);

                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /// <summary>
        /// Writes each M800 line followed by its M810 lines. VL_TOT_REC_003 passes 2, while the
        /// other fields after the register code pass false.
        /// </summary>
        public static void writeRegistroM800(StreamWriter file, List<RegistroM800> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();
                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.CST_COFINS_002, false);
                        line.writeSPEDField(reg.VL_TOT_REC_003, 2);
                        line.writeSPEDField(reg.COD_CTA_004, false);
                        line.writeSPEDField(reg.DESC_COMPL_005, false);
                        file.WriteLine(line);

                        writeRegistroM810(file, reg.M810);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }
        /// <summary>
        /// Writes M810 lines. VL_REC_003 is the only field after the register code that is passed
        /// with 2.
        /// </summary>
        public static void writeRegistroM810(StreamWriter file, List<RegistroM810> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();
                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.NAT_REC_002, false);
                        line.writeSPEDField(reg.VL_REC_003, 2);
                        line.writeSPEDField(reg.COD_CTA_004, false);
                        line.writeSPEDField(reg.DESC_COMPL_005, false);
                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }
        /// <summary>
        /// Writes the single M990 line from one record. QTD_LIN_M_002 is written as stored on reg,
        /// and nothing here counts the lines written above.
        /// </summary>
        public static void writeRegistroM990(StreamWriter file, RegistroM990 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var line = new StringBuilder();
                    line.writeSPEDField(reg.REG_001, true, 4);
                    line.writeSPEDField(reg.QTD_LIN_M_002);
                    file.WriteLine(line);
                }
            }
            catch(Exception ex)
            {
                // A null reg or a failing field write ends here, and reg is passed to
                // SpedBLL.customException.
                SpedBLL.customException(reg, ex);
            }
        }
        #endregion
    }
}
