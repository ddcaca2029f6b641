/*
 * Builds the minimal Bloco1 record set for an SpedEFD, and writes any Bloco1 out as text lines.
 * Loading creates an opening 1001 with the SemDadosPeriodo movement indicator and a closing 1990
 * that stores the block's record count. It then attaches the block to the SpedEFD. Helpers for
 * 1010 (with an optional 1011 child) and for 1050 add blank records to the block's lists. Writing
 * goes through 1001, each 1010 followed by its 1011 children, all 1050 records, and finally 1990,
 * with one WriteLine per record whose REG_001 is not empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Entity;
using Entity.Sped.EFD_Contribuicoes;
using Util.Extensions;
using Enumerators = Entity.Enumerators;

namespace BLL.Sped.EFD_Contribuicoes
{
    public class Bloco1BLL
    {
        /// <summary>
        /// Expects sped.Bloco0.R0000 to be loaded already, because its version code is read before
        /// the try block; a null Bloco0 or R0000 throws out of this method instead of reaching
        /// customException.
        /// </summary>
        public static void loadBloco1(SpedEFD sped)
        {
            int codVersao = sped.Bloco0.R0000.COD_VER_002;
            Bloco1 bloco1 = new Bloco1();

            try
            {

                // 1001 must be created before 1990, because loadRegistro1990 reads
                // b1.QuantRegistros when it runs, and records added to b1 afterwards do not change
                // the stored count.
                loadRegistro1001(bloco1);
                //Registros filhos
                loadRegistro1990(bloco1);

                // Reached only when neither call lets an exception escape; if one does, the catch
                // receives the partly built block and sped.Bloco1 keeps its previous value.
                sped.Bloco1 = bloco1;
            }
            catch (Exception ex) { SpedBLL.customException(bloco1,ex); }
        }

        /// <summary>
        /// Creates the block's opening record, with IND_MOV_002 set to the integer of
        /// IndicadorMovimento.SemDadosPeriodo; R1001 is replaced, not appended, so calling this
        /// twice keeps only the latest record.
        /// </summary>
        private static void loadRegistro1001(Bloco1 b1)
        {
            try
            {
                Registro1001 reg1001 = new Registro1001()
                {
                    REG_001 = "1001",
                    IND_MOV_002 = Enumerators.IndicadorMovimento.SemDadosPeriodo.toInt()
                };

                b1.R1001 = reg1001;
            }
            catch (Exception ex) { SpedBLL.customException(b1.R1001, ex); }
        }

        /// <summary>
        /// Appends one 1010 record to b1.R1010, which must already be a non-null list; every data
        /// field starts as String.Empty.
        /// </summary>
        private static void loadRegistro1010(Bloco1 b1, int versao)
        {
            try
            {
                Registro1010 reg1010 = new Registro1010()
                {
                    REG_001 = "1010",
                    NUM_PROC_002 = String.Empty,
                    ID_SEC_JUD_003 = String.Empty,
                    ID_VARA_004 = String.Empty,
                    IND_NAT_ACAO_005 = String.Empty,
                    DESC_DEC_JUD_006 = String.Empty,
                    DT_SENT_JUD_007 = String.Empty
                };

                // Version gate: the 1011 child is added only when versao is at least the integer
                // of CODIGO_VERSAO.CODIGO_006; for a lower version the 1010 is added without a
                // child from here.
                if (versao >= Registro0000.CODIGO_VERSAO.CODIGO_006.toInt())
                    loadRegistro1011(reg1010);

                // The child is attached before the parent goes into the list, so writeRegistro1010
                // emits both together.
                b1.R1010.Add(reg1010);

            }
            catch (Exception ex) { SpedBLL.customException(b1.R1001, ex); }

        }
        /// <summary>
        /// Appends one 1011 to the parent's R1011 list, with all 25 data fields set to
        /// String.Empty; writeRegistro1011 later writes these lines directly after that parent's
        /// 1010 line.
        /// </summary>
        private static void loadRegistro1011(Registro1010 r1)
        {
            try
            {
                Registro1011 reg1011 = new Registro1011()
                {
                    REG_001 = "1011",
                    REG_REF_002 = String.Empty,
                    CHAVE_DOC_003 = String.Empty,
                    COD_PART_004 = String.Empty,
                    COD_ITEM_005 = String.Empty,
                    DT_OPER_006 = String.Empty,
                    VL_OPER_007 = String.Empty,
                    CST_PIS_008 = String.Empty,
                    VL_BC_PIS_009 = String.Empty,
                    ALIQ_PIS_010 = String.Empty,
                    VL_PIS_011 = String.Empty,
                    CST_COFINS_012 = String.Empty,
                    VL_BC_COFINS_013 = String.Empty,
                    ALIQ_COFINS_014 = String.Empty,
                    VL_COFINS_015 = String.Empty,
                    CST_PIS_SUSP_016 = String.Empty,
                    VL_BC_PIS_SUSP_017 = String.Empty,
                    ALIQ_PIS_SUSP_018 = String.Empty,
                    VL_PIS_SUSP_019 = String.Empty,
                    CST_COFINS_SUSP_020 = String.Empty,
                    VL_BC_COFINS_SUSP_021 = String.Empty,
                    ALIQ_COFINS_SUSP_022 = String.Empty,
                    VL_COFINS_SUSP_023 = String.Empty,
                    COD_CTA_024 = String.Empty,
                    COD_CCUS_025 = String.Empty,
                    DESC_DOC_OPER_026 = String.Empty
                };

                r1.R1011.Add(reg1011);

            }
            catch (Exception ex) { SpedBLL.customException(r1.R1011, ex); }
        }

        /// <summary>
        /// Appends one 1050 to b1.R1050 with all 18 data fields empty; these records are written
        /// after every 1010/1011 line and before 1990.
        /// </summary>
        private static void loadRegistro1050(Bloco1 b1)
        {
            try
            {
                Registro1050 reg1050 = new Registro1050()
                {
                    REG_001 = "1050",
                    DT_REF_002 = String.Empty,
                    IND_AJ_BC_003 = String.Empty,
                    CNPJ_004 = String.Empty,
                    VL_AJ_TOT_005 = String.Empty,
                    VL_AJ_CST01_006 = String.Empty,
                    VL_AJ_CST02_007 = String.Empty,
                    VL_AJ_CST03_008 = String.Empty,
                    VL_AJ_CST04_009 = String.Empty,
                    VL_AJ_CST05_010 = String.Empty,
                    VL_AJ_CST06_011 = String.Empty,
                    VL_AJ_CST07_012 = String.Empty,
                    VL_AJ_CST08_013 = String.Empty,
                    VL_AJ_CST09_014 = String.Empty,
                    VL_AJ_CST49_015 = String.Empty,
                    VL_AJ_CST99_016 = String.Empty, 
                    IND_APROP_017 = String.Empty, 
                    NUM_REC_018 = String.Empty, 
                    INFO_COMPL_019 = String.Empty            
                };

                b1.R1050.Add(reg1050);

            }
            catch (Exception ex) { SpedBLL.customException(b1.R1001, ex); }

        }

        /// <summary>
        /// Creates the closing record, which carries the block's record count.
        /// </summary>
        private static void loadRegistro1990(Bloco1 b1)
        {
            try
            {
                Registro1990 reg1990 = new Registro1990()
                {
                    REG_001 = "1990"
                };

                b1.R1990 = reg1990;

                // The count is read once here and not recomputed by writeRegistro1990, so the
                // written value reflects only what b1 held at this moment.
                b1.R1990.QTD_LIN_1_002 = b1.QuantRegistros;

            }
            catch (Exception ex) { SpedBLL.customException(b1.R1990, ex); }
        }

        #region Inicio - Write - Bloco 1
        /// <summary>
        /// Writes in a fixed order (1001, each 1010 with its 1011 lines, all 1050, then 1990) and
        /// returns the same StreamWriter it received so the caller can keep writing to it. A null
        /// b1 makes the first member access throw, and the catch here reports that with b1.
        /// </summary>
        public static StreamWriter writeBloco1(StreamWriter file, Bloco1 b1)
        {
            try
            {
                writeRegistro1001(file, b1.R1001);
                //Registros filhos
                writeRegistro1010(file, b1.R1010);
                writeRegistro1050(file, b1.R1050);
                writeRegistro1990(file, b1.R1990);
            }
            catch (Exception ex) { SpedBLL.customException(b1,ex); }

            return file;
        }

        private static void writeRegistro1001(StreamWriter file, Registro1001 reg)
        {
            try
            {
                // A record with an empty REG_001 produces no line; every writer in this class uses
                // the same test.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder line = new StringBuilder();

                    // Fields are appended in their numbered order, so a value's position in the
                    // line follows the suffix of its property name; only the record-code field is
                    // written with the extra arguments.
                    line.writeSPEDField(reg.REG_001, true, 4);
                    line.writeSPEDField(reg.IND_MOV_002);

                    file.WriteLine(line);
                }
            }
            catch (Exception ex) { SpedBLL.customException(reg, ex); }
        }

        private static void writeRegistro1010(StreamWriter file, List<Registro1010> lr)
        {
            try
            {
                // A 1010 whose REG_001 is empty is skipped together with all of its 1011 children,
                // since the child write sits inside the same test.
                foreach (Registro1010 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder line = new StringBuilder();

                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.NUM_PROC_002);
                        line.writeSPEDField(reg.ID_SEC_JUD_003);
                        line.writeSPEDField(reg.ID_VARA_004);
                        line.writeSPEDField(reg.IND_NAT_ACAO_005);
                        line.writeSPEDField(reg.DESC_DEC_JUD_006);
                        line.writeSPEDField(reg.DT_SENT_JUD_007);

                        // The parent line is written before the child call below, so each group of
                        // 1011 lines directly follows the 1010 it belongs to.
                        file.WriteLine(line);

                        //FILHO 1
                        writeRegistro1011(file, reg.R1011);
                    }
                }
            }
            catch (Exception ex) { SpedBLL.customException(lr, ex); }
        }

        /// <summary>
        /// Called from writeRegistro1010 for one parent at a time; writes one line per 1011, with
        /// 26 fields from REG_001 to DESC_DOC_OPER_026 in numbered order.
        /// </summary>
        private static void writeRegistro1011(StreamWriter file, List<Registro1011> lr)
        {
            try
            {
                foreach (Registro1011 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder line = new StringBuilder();

                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.REG_REF_002);
                        line.writeSPEDField(reg.CHAVE_DOC_003);
                        line.writeSPEDField(reg.COD_PART_004);
                        line.writeSPEDField(reg.COD_ITEM_005);
                        line.writeSPEDField(reg.DT_OPER_006);
                        line.writeSPEDField(reg.VL_OPER_007);
                        line.writeSPEDField(reg.CST_PIS_008);
                        line.writeSPEDField(reg.VL_BC_PIS_009);
                        line.writeSPEDField(reg.ALIQ_PIS_010);
                        line.writeSPEDField(reg.VL_PIS_011);
                        line.writeSPEDField(reg.CST_COFINS_012);
                        line.writeSPEDField(reg.VL_BC_COFINS_013);
                        line.writeSPEDField(reg.ALIQ_COFINS_014);
                        line.writeSPEDField(reg.VL_COFINS_015);
                        line.writeSPEDField(reg.CST_PIS_SUSP_016);
                        line.writeSPEDField(reg.VL_BC_PIS_SUSP_017);
                        line.writeSPEDField(reg.ALIQ_PIS_SUSP_018);
                        line.writeSPEDField(reg.VL_PIS_SUSP_019);
                        line.writeSPEDField(reg.CST_COFINS_SUSP_020);
                        line.writeSPEDField(reg.VL_BC_COFINS_SUSP_021);
                        line.writeSPEDField(reg.ALIQ_COFINS_SUSP_022);
                        line.writeSPEDField(reg.VL_COFINS_SUSP_023);
                        line.writeSPEDField(reg.COD_CTA_024);
                        line.writeSPEDField(reg.COD_CCUS_025);
                        line.writeSPEDField(reg.DESC_DOC_OPER_026);

                        file.WriteLine(line);

                    }
                }
            }
            catch (Exception ex) { SpedBLL.customException(lr, ex); }
        }

        /// <summary>
        /// Writes each 1050 as one line of 19 fields in numbered order; an exception inside the
        /// loop is reported with the whole list, and any remaining 1050 records are not written.
        /// </summary>
        private static void writeRegistro1050(StreamWriter file, List<Registro1050> lr)
        {
            try
            {
                foreach (Registro1050 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder line = new StringBuilder();

                        line.writeSPEDField(reg.REG_001, true, 4);
                        line.writeSPEDField(reg.DT_REF_002);
                        line.writeSPEDField(reg.IND_AJ_BC_003);
                        line.writeSPEDField(reg.CNPJ_004);
                        line.writeSPEDField(reg.VL_AJ_TOT_005);
                        line.writeSPEDField(reg.VL_AJ_CST01_006);
                        line.writeSPEDField(reg.VL_AJ_CST02_007);
                        line.writeSPEDField(reg.VL_AJ_CST03_008);
                        line.writeSPEDField(reg.VL_AJ_CST04_009);
                        line.writeSPEDField(reg.VL_AJ_CST05_010);
                        line.writeSPEDField(reg.VL_AJ_CST06_011);
                        line.writeSPEDField(reg.VL_AJ_CST07_012);
                        line.writeSPEDField(reg.VL_AJ_CST08_013);
                        line.writeSPEDField(reg.VL_AJ_CST09_014);
                        line.writeSPEDField(reg.VL_AJ_CST49_015);
                        line.writeSPEDField(reg.VL_AJ_CST99_016);
                        line.writeSPEDField(reg.IND_APROP_017);
                        line.writeSPEDField(reg.NUM_REC_018);
                        line.writeSPEDField(reg.INFO_COMPL_019);

                        file.WriteLine(line);

                    }
                }
            }
            catch (Exception ex) { SpedBLL.customException(lr, ex); }
        }

        /// <summary>
        /// Writes the count that loadRegistro1990 stored in QTD_LIN_1_002; nothing here counts the
        /// lines actually written to file.
        /// </summary>
        private static void writeRegistro1990(StreamWriter file, Registro1990 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder line = new StringBuilder();

                    line.writeSPEDField(reg.REG_001, true, 4);
                    line.writeSPEDField(reg.QTD_LIN_1_002);

                    file.WriteLine(line);
                }
            }
            catch (Exception ex) { SpedBLL.customException(reg, ex); }
        }

        #endregion
    }
}
