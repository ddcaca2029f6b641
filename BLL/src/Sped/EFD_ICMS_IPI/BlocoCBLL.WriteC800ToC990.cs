/*
 * Writes the C800 through C990 records of an EFD ICMS/IPI SPED file to a StreamWriter that the
 * caller supplies, one text line per record. A parent writer emits its own line and then calls its
 * child writers at once. So C810 lines (each followed by its C815) and then C850 lines sit under
 * their C800, and C870 lines (each followed by its C880) and then C890 lines sit under their C860.
 * The writeSPEDField extension appends each record's fields in order to a StringBuilder before the
 * whole line goes to the file. Every writer skips records whose REG_001 is empty and passes any
 * exception, with the data it was writing, to SpedBLL.customException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Entity;
using Util.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    partial class BlocoCBLL
    {
        /// <summary>
        /// Takes the C800 records in list order; each kept record writes its own line and then its
        /// C810 and C850 children, so the children always follow their parent directly. The caller
        /// decides where these lines fall relative to C860 and C990.
        /// </summary>
        public static void writeRegistroC800(StreamWriter file, List<Entity.Sped.EFD_ICMS_IPI.RegistroC800> lr)
        {
            try
            {
                foreach (Entity.Sped.EFD_ICMS_IPI.RegistroC800 reg in lr)
                {
                    // A record with an empty REG_001 is dropped together with its C810 and C850
                    // children, because the child calls sit inside this check.
                    if (reg.REG_001.isNotEmpty())
                    {
                        // The line is built in full before anything is written, so an exception
                        // while formatting a field leaves no partial line in the file; lines
                        // already written for earlier records stay.
                        StringBuilder lineReg = new StringBuilder();
                        // Every writer here passes REG_001 with the extra true and 4 arguments. On
                        // other fields the trailing number is 2 for values and quantities and 0
                        // for item numbers, CFOP and counts, and some fields are passed without
                        // one.
                        lineReg.writeSPEDField(reg.REG_001, true, 4);
                        lineReg.writeSPEDField(reg.COD_MOD_002, 2);
                        lineReg.writeSPEDField(reg.COD_SIT_003, 2);
                        lineReg.writeSPEDField(reg.NUM_CFE_004, 0);
                        lineReg.writeSPEDField(reg.DT_DOC_005);
                        lineReg.writeSPEDField(reg.VL_CFE_006, 2);
                        lineReg.writeSPEDField(reg.VL_PIS_007, 2);
                        lineReg.writeSPEDField(reg.VL_COFINS_008, 2);
                        lineReg.writeSPEDField(reg.CNPJ_CPF_009);
                        lineReg.writeSPEDField(reg.NR_SAT_010, 0);
                        lineReg.writeSPEDField(reg.CHV_CFE_011);
                        lineReg.writeSPEDField(reg.VL_DESC_012, 2);
                        lineReg.writeSPEDField(reg.VL_MERC_013, 2);
                        lineReg.writeSPEDField(reg.VL_OUT_DA_014, 2);
                        lineReg.writeSPEDField(reg.VL_ICMS_015, 2);
                        lineReg.writeSPEDField(reg.VL_PIS_ST_016, 2);
                        lineReg.writeSPEDField(reg.VL_COFINS_ST_017, 2);
                        // WriteLine writes the builder's text followed by the writer's line
                        // terminator.
                        file.WriteLine(lineReg);
                        // C810 is written before C850, so all item lines of this C800 (each with
                        // its C815) come before its summary lines.
                        writeRegistroC810(file, reg.C810);
                        writeRegistroC850(file, reg.C850);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in this loop, including one from a null list, goes to
                // customException with the whole C800 list. Exceptions inside the C810 or C850
                // writers are caught there and reported with their own lists instead.
                SpedBLL.customException(lr, ex);
            }
        }
        /// <summary>
        /// Called once per written C800 with that record's C810 list; each item line is followed at
        /// once by its C815 record.
        /// </summary>
        public static void writeRegistroC810(StreamWriter file, List<Entity.Sped.EFD_ICMS_IPI.RegistroC810> lr)
        {
            try
            {
                foreach (Entity.Sped.EFD_ICMS_IPI.RegistroC810 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder lineReg = new StringBuilder();
                        lineReg.writeSPEDField(reg.REG_001, true, 4);
                        lineReg.writeSPEDField(reg.NUM_ITEM_002, 0);
                        lineReg.writeSPEDField(reg.COD_ITEM_003);
                        lineReg.writeSPEDField(reg.QTD_004, 2);
                        lineReg.writeSPEDField(reg.UNID_005);
                        lineReg.writeSPEDField(reg.VL_ITEM_006, 2);
                        lineReg.writeSPEDField(reg.CST_ICMS_007);
                        lineReg.writeSPEDField(reg.CFOP_008, 0);
                        file.WriteLine(lineReg);
                        // C815 is a single object, not a list, so at most one C815 line follows
                        // each C810.
                        writeRegistroC815(file, reg.C815);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }
        /// <summary>
        /// Takes one record rather than a list; a null record throws when REG_001 is read, and the
        /// catch hands that exception to customException along with the null record.
        /// </summary>
        public static void writeRegistroC815(StreamWriter file, Entity.Sped.EFD_ICMS_IPI.RegistroC815 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder lineReg = new StringBuilder();
                    lineReg.writeSPEDField(reg.REG_001, true, 4);
                    lineReg.writeSPEDField(reg.COD_MOT_REST_COMPL_002);
                    lineReg.writeSPEDField(reg.QUANT_CONV_003);
                    lineReg.writeSPEDField(reg.UNID_004);
                    lineReg.writeSPEDField(reg.VL_UNIT_CONV_005);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_NA_OPERACAO_CONV_006);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_OP_CONV_007, 2);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_OP_ESTOQUE_CONV_008);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_ST_ESTOQUE_CONV_009);
                    lineReg.writeSPEDField(reg.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_010);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_ST_CONV_REST_011);
                    lineReg.writeSPEDField(reg.VL_UNIT_FCP_ST_CONV_REST_012);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_ST_CONV_COMPL_013);
                    lineReg.writeSPEDField(reg.VL_UNIT_FCP_ST_CONV_COMPL_014);
                    file.WriteLine(lineReg);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }
        /// <summary>
        /// Writes the C850 lines for one C800 after all of its C810 lines; these records have no
        /// children.
        /// </summary>
        public static void writeRegistroC850(StreamWriter file, List<Entity.Sped.EFD_ICMS_IPI.RegistroC850> lr)
        {
            try
            {
                foreach (Entity.Sped.EFD_ICMS_IPI.RegistroC850 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder lineReg = new StringBuilder();
                        lineReg.writeSPEDField(reg.REG_001, true, 4);
                        lineReg.writeSPEDField(reg.CST_ICMS_002);
                        lineReg.writeSPEDField(reg.CFOP_003, 0);
                        lineReg.writeSPEDField(reg.ALIQ_ICMS_004, 2);
                        lineReg.writeSPEDField(reg.VL_OPR_005, 2);
                        lineReg.writeSPEDField(reg.VL_BC_ICMS_006, 2);
                        lineReg.writeSPEDField(reg.VL_ICMS_007, 2);
                        lineReg.writeSPEDField(reg.COD_OBS_008);
                        file.WriteLine(lineReg);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }
        /// <summary>
        /// Mirrors writeRegistroC800 for the C860 group: each kept record writes its line, then its
        /// C870 lines and then its C890 lines. The other writers here never call it, so its place
        /// in the file comes from the caller.
        /// </summary>
        public static void writeRegistroC860(StreamWriter file, List<Entity.Sped.EFD_ICMS_IPI.RegistroC860> lr)
        {
            try
            {
                foreach (Entity.Sped.EFD_ICMS_IPI.RegistroC860 reg in lr)
                {
                    // An empty REG_001 also drops this record's C870, C880 and C890 lines.
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder lineReg = new StringBuilder();
                        lineReg.writeSPEDField(reg.REG_001, true, 4);
                        lineReg.writeSPEDField(reg.COD_MOD_002, 0);
                        lineReg.writeSPEDField(reg.NR_SAT_003, 0);
                        lineReg.writeSPEDField(reg.DT_DOC_004);
                        lineReg.writeSPEDField(reg.DOC_INI_005, 0);
                        lineReg.writeSPEDField(reg.DOC_FIM_006, 0);
                        file.WriteLine(lineReg);
                        // C870 comes before C890, matching the C810-then-C850 order under C800.
                        writeRegistroC870(file, reg.C870);
                        writeRegistroC890(file, reg.C890);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }
        /// <summary>
        /// Same loop as writeRegistroC810, with each C870 line followed by its C880.
        /// </summary>
        public static void writeRegistroC870(StreamWriter file, List<Entity.Sped.EFD_ICMS_IPI.RegistroC870> lr)
        {
            try
            {
                foreach (Entity.Sped.EFD_ICMS_IPI.RegistroC870 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder lineReg = new StringBuilder();
                        lineReg.writeSPEDField(reg.REG_001, true, 4);
                        lineReg.writeSPEDField(reg.COD_ITEM_002);
                        lineReg.writeSPEDField(reg.QTD_003, 2);
                        lineReg.writeSPEDField(reg.UNID_004);
                        lineReg.writeSPEDField(reg.CST_ICMS_005);
                        lineReg.writeSPEDField(reg.CFOP_006, 0);
                        file.WriteLine(lineReg);
                        writeRegistroC880(file, reg.C880);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }
        /// <summary>
        /// Same shape as writeRegistroC815, but every value field after REG_001 is written without
        /// a trailing number.
        /// </summary>
        public static void writeRegistroC880(StreamWriter file, Entity.Sped.EFD_ICMS_IPI.RegistroC880 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder lineReg = new StringBuilder();
                    lineReg.writeSPEDField(reg.REG_001, true, 4);
                    lineReg.writeSPEDField(reg.COD_MOT_REST_COMPL_002);
                    lineReg.writeSPEDField(reg.QUANT_CONV_003);
                    lineReg.writeSPEDField(reg.UNID_004);
                    lineReg.writeSPEDField(reg.VL_UNIT_CONV_005);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_NA_OPERACAO_CONV_006);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_OP_CONV_007);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_OP_ESTOQUE_CONV_008);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_ST_ESTOQUE_CONV_009);
                    lineReg.writeSPEDField(reg.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_010);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_ST_CONV_REST_011);
                    lineReg.writeSPEDField(reg.VL_UNIT_FCP_ST_CONV_REST_012);
                    lineReg.writeSPEDField(reg.VL_UNIT_ICMS_ST_CONV_COMPL_013);
                    lineReg.writeSPEDField(reg.VL_UNIT_FCP_ST_CONV_COMPL_014);
                    file.WriteLine(lineReg);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }
        /// <summary>
        /// Same field layout and call pattern as writeRegistroC850, for the summary lines under one
        /// C860.
        /// </summary>
        public static void writeRegistroC890(StreamWriter file, List<Entity.Sped.EFD_ICMS_IPI.RegistroC890> lr)
        {
            try
            {
                foreach (Entity.Sped.EFD_ICMS_IPI.RegistroC890 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder lineReg = new StringBuilder();
                        lineReg.writeSPEDField(reg.REG_001, true, 4);
                        lineReg.writeSPEDField(reg.CST_ICMS_002);
                        lineReg.writeSPEDField(reg.CFOP_003, 0);
                        lineReg.writeSPEDField(reg.ALIQ_ICMS_004, 2);
                        lineReg.writeSPEDField(reg.VL_OPR_005, 2);
                        lineReg.writeSPEDField(reg.VL_BC_ICMS_006, 2);
                        lineReg.writeSPEDField(reg.VL_ICMS_007, 2);
                        lineReg.writeSPEDField(reg.COD_OBS_008);
                        file.WriteLine(lineReg);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }
        /// <summary>
        /// Writes the single closing line of block C. QTD_LIN_C_002 is taken from the record as
        /// given; nothing here counts the lines written above.
        /// </summary>
        public static void writeRegistroC990(StreamWriter file, Entity.Sped.EFD_ICMS_IPI.RegistroC990 reg)
        {
            try
            {
                // An empty REG_001 suppresses the closing line entirely.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder lineReg = new StringBuilder();
                    lineReg.writeSPEDField(reg.REG_001, true, 4);
                    lineReg.writeSPEDField(reg.QTD_LIN_C_002, 0);
                    file.WriteLine(lineReg);
                }
            }
            catch (Exception ex)
            {
                // A null record or a failed write is reported together with the record itself.
                SpedBLL.customException(reg, ex);
            }
        }
    }
}
