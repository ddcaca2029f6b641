/*
 * Turns SPED EFD ICMS/IPI block C record objects into text lines, one per record, written to an
 * open StreamWriter in parent-then-children order. Every writer follows the same steps. It skips
 * records whose REG_001 is empty, appends the fields in register order to a fresh StringBuilder
 * through writeSPEDField, writes the line, then calls the writers of the child registers. The
 * trees handled are C405 with C410, C420/C425, C460/C465/C470 and C490; C500 with C510 and C590;
 * C600 with C601, C610 and C690; and C700 with C790/C791. C495 has a list writer with no children.
 * Each writer wraps its work in one try block and hands any exception, with the object or list it
 * received, to SpedBLL.customException.
 */
using Entity;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Util;
using Util.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    partial class BlocoCBLL
    {

        /// <summary>
        /// Writes each C405 daily-reduction line followed at once by its child records, so every
        /// C410, C420, C460 and C490 line sits directly under the C405 it belongs to. Reordering
        /// the calls below changes the record order in the file.
        /// </summary>
        public static void writeRegistroC405(StreamWriter file, List<RegistroC405> lreg)
        {
            // The try covers the whole loop, so an exception from any C405 ends this call. Lines
            // already written stay in the file, later C405 records are not written, and the
            // handler receives the entire list rather than the record that failed.
            try
            {
                // A null list makes the foreach throw, which lands in the catch with nothing
                // written. An empty list writes nothing and calls no child writer.
                foreach (var reg in lreg)
                {
                    // Records whose REG_001 is empty are skipped together with all their children,
                    // so a blank register code drops the whole subtree from the output.
                    if (reg.REG_001.isNotEmpty())
                    {
                        // A new builder per record keeps one record's fields from leaking into the
                        // next line.
                        StringBuilder sb = new StringBuilder();
                        // The register code is written with the extra arguments true and 4, unlike
                        // every other field; this same pattern opens every record in the block.
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        // Fields are appended in the order of their numeric suffixes, 002 to 007.
                        // That suffix is the field's position in the line, so a new field must go
                        // at the matching place in this sequence.
                        sb.writeSPEDField(reg.DT_DOC_002);
                        sb.writeSPEDField(reg.CRO_003);
                        sb.writeSPEDField(reg.CRZ_004);
                        sb.writeSPEDField(reg.NUM_COO_FIN_005);
                        sb.writeSPEDField(reg.GT_FIN_006);
                        sb.writeSPEDField(reg.VL_BRT_007);
                        // The record goes out as one line only after all its fields are appended,
                        // so a failure while building the fields leaves no partial line in the
                        // file.
                        file.WriteLine(sb);

                        // C410 is a single object rather than a list, so a C405 contributes at
                        // most one C410 line, placed before the totals, coupons and summaries.
                        writeRegistroC410(file, reg.C410);
                        // Each child writer has its own try, so a failure inside the C420 subtree
                        // is handled there, and if that handler returns normally this loop goes on
                        // to C460 of the same C405. For a C405 with two C420 totals of three C425
                        // items each, the lines run C405, C420, C425, C425, C425, C420, C425,
                        // C425, C425, then the C460 group.
                        writeRegistroC420(file, reg.C420);
                        // Coupons come after all the totals and items of this C405, and each
                        // coupon carries its own C465 and C470 lines with it.
                        writeRegistroC460(file, reg.C460);
                        // C490 summaries are written last, so they close the C405 subtree before
                        // the loop moves to the next C405.
                        writeRegistroC490(file, reg.C490);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lreg, e); }
        }

        /// <summary>
        /// Writes the single C410 record for one daily reduction. Unlike the list writers, this one
        /// receives one object, so a null argument fails on the REG_001 access and is passed to the
        /// exception handler.
        /// </summary>
        public static void writeRegistroC410(StreamWriter file, RegistroC410 reg)

        {
            // The handler here receives the C410 object itself, possibly null, instead of a list
            // as in the list writers.
            try
            {
                // An empty REG_001 writes nothing, but the parent C405 line is already out, so a
                // C405 can end up with no C410 line beneath it.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.VL_PIS_002);
                    sb.writeSPEDField(reg.VL_COFINS_003);

                    // The builder's text goes out followed by the writer's line terminator, so
                    // each record occupies exactly one line.
                    file.WriteLine(sb);
                }
            }
            catch (Exception e) { SpedBLL.customException(reg, e); }
        }
        /// <summary>
        /// Writes each C420 total and, right after it, its C425 items, so the items always follow
        /// the total they break down.
        /// </summary>
        public static void writeRegistroC420(StreamWriter file, List<RegistroC420> lr)
        {
            // An exception from any C420 stops the rest of this list, and the handler gets the
            // whole list. The C405 loop above is not aborted by it unless the handler throws.
            try
            {
                // A C405 whose C420 list is null fails here, inside this try, rather than in
                // writeRegistroC405.
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_TOT_PAR_002);
                        sb.writeSPEDField(reg.VLR_ACUM_TOT_003);
                        sb.writeSPEDField(reg.NR_TOT_004);
                        sb.writeSPEDField(reg.DESCR_NR_TOT_005);
                        // The C420 line must be written before the call below so that its C425
                        // items appear after it in the file.
                        file.WriteLine(sb);

                        // C425 lines are emitted only for a C420 that was itself written; if
                        // REG_001 is empty, its items are skipped as well.
                        writeRegistroC425(file, reg.C425);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        /// <summary>
        /// Writes the C425 item lines of one C420 total. This method has no children, so its output
        /// order is simply the list order.
        /// </summary>
        public static void writeRegistroC425(StreamWriter file, List<RegistroC425> lr)
        {
            // A failing item ends this call before the remaining items of the same C420 are
            // written. Earlier items of the list stay in the file.
            try
            {
                // Each C425 with a set REG_001 gives exactly one line. A list of three items, one
                // with an empty REG_001, yields two lines in their original relative order.
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_ITEM_002);
                        sb.writeSPEDField(reg.QTD_003);
                        sb.writeSPEDField(reg.UNID_004);
                        sb.writeSPEDField(reg.VL_ITEM_005);
                        sb.writeSPEDField(reg.VL_PIS_006);
                        sb.writeSPEDField(reg.VL_COFINS_007);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        /// <summary>
        /// Writes each C460 coupon followed by its single C465 and its list of C470 items. C465
        /// must come before C470 under the same coupon.
        /// </summary>
        public static void writeRegistroC460(StreamWriter file, List<RegistroC460> lr)
        {
            try
            {
                // Each coupon is emitted with its whole subtree before the next coupon starts. For
                // two coupons the order is C460, C465, its C470 items, then C460, C465, its C470
                // items.
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        // The ten fields, 001 to 010, go out in suffix order. A field's position
                        // in the line comes from this sequence alone, so reordering these calls
                        // shifts every later field.
                        sb.writeSPEDField(reg.COD_MOD_002);
                        sb.writeSPEDField(reg.COD_SIT_003);
                        sb.writeSPEDField(reg.NUM_DOC_004);
                        sb.writeSPEDField(reg.DT_DOC_005);
                        sb.writeSPEDField(reg.VL_DOC_006);
                        sb.writeSPEDField(reg.VL_PIS_007);
                        sb.writeSPEDField(reg.VL_COFINS_008);
                        sb.writeSPEDField(reg.CPF_CNPJ_009);
                        sb.writeSPEDField(reg.NOM_ADQ_010);
                        file.WriteLine(sb);

                        // C465 is a single object per coupon, so each C460 has at most one C465
                        // line.
                        writeRegistroC465(file, reg.C465);
                        // C470 items are written even when the C465 call wrote nothing or met an
                        // exception, provided that call's handler returned.
                        writeRegistroC470(file, reg.C470);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }

        /// <summary>
        /// Writes the single C465 record of one coupon. A null object is reported through the
        /// exception handler rather than being skipped.
        /// </summary>
        public static void writeRegistroC465(StreamWriter file, RegistroC465 reg)
        {
            // Because a failure stays inside this method, the coupon loop in writeRegistroC460 is
            // not interrupted unless the handler throws.
            try
            {
                // An empty REG_001 leaves the coupon without a C465 line, while its C470 items
                // still follow.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.CHV_CFE_002);
                    sb.writeSPEDField(reg.NUM_CCF_003);
                    file.WriteLine(sb);
                }
            }
            catch (Exception e) { SpedBLL.customException(reg, e); }
        }
        /// <summary>
        /// Writes the C470 item lines of one coupon in list order.
        /// </summary>
        public static void writeRegistroC470(StreamWriter file, List<RegistroC470> lr)
        {
            try
            {
                // A null C470 list throws on the foreach and is handled here, so writeRegistroC460
                // still goes on to the next coupon if the handler returns.
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_ITEM_002);
                        sb.writeSPEDField(reg.QTD_003);
                        // QTD_CANC_004 sits between QTD_003 and UNID_005. The field positions in
                        // the line depend on keeping these calls in suffix order.
                        sb.writeSPEDField(reg.QTD_CANC_004);
                        sb.writeSPEDField(reg.UNID_005);
                        sb.writeSPEDField(reg.VL_ITEM_006);
                        sb.writeSPEDField(reg.CST_ICMS_007);
                        sb.writeSPEDField(reg.CFOP_008);
                        sb.writeSPEDField(reg.ALIQ_ICMS_009);
                        sb.writeSPEDField(reg.VL_PIS_010);
                        sb.writeSPEDField(reg.VL_COFINS_011);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }

        //C490
        public static void writeRegistroC490(StreamWriter file, List<RegistroC490> lr)
        {
            // C490 has no children, so this writer only turns each summary with a non-empty
            // REG_001 into one line. Any exception ends the rest of the list.
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.CST_ICMS_002);
                        sb.writeSPEDField(reg.CFOP_003);
                        sb.writeSPEDField(reg.ALIQ_ICMS_004);
                        sb.writeSPEDField(reg.VL_OPR_005);
                        sb.writeSPEDField(reg.VL_BC_ICMS_006);
                        // VL_ICMS_007 is the only field here given an explicit 2, which sets it
                        // apart from the neighbouring value fields; the same field in C590, C690
                        // and C790 is written the same way.
                        sb.writeSPEDField(reg.VL_ICMS_007, 2);
                        sb.writeSPEDField(reg.COD_OBS_008);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        //C495
        public static void writeRegistroC495(StreamWriter file, List<RegistroC495> lr)
        {
            // Like C490, this writer has no children. Each C495 with a non-empty REG_001 becomes
            // one line in list order, and an exception ends the remaining records with the whole
            // list sent to the handler.
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        // The fourteen fields after the register code, 002 to 015, are appended in
                        // suffix order. VL_ICMS_012 here uses the default call, unlike VL_ICMS_007
                        // in the summary records.
                        sb.writeSPEDField(reg.ALIQ_ICMS_002);
                        sb.writeSPEDField(reg.COD_ITEM_003);
                        sb.writeSPEDField(reg.QTD_004);
                        sb.writeSPEDField(reg.QTD_CANC_005);
                        sb.writeSPEDField(reg.UNID_006);
                        sb.writeSPEDField(reg.VL_ITEM_007);
                        sb.writeSPEDField(reg.VL_DESC_008);
                        sb.writeSPEDField(reg.VL_CANC_009);
                        sb.writeSPEDField(reg.VL_ACMO_010);
                        sb.writeSPEDField(reg.VL_BC_ICMS_011);
                        sb.writeSPEDField(reg.VL_ICMS_012);
                        sb.writeSPEDField(reg.VL_ISEN_013);
                        sb.writeSPEDField(reg.VL_NT_014);
                        sb.writeSPEDField(reg.VL_ICMS_ST_015);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }

        //C500
        public static void writeRegistroC500(StreamWriter file, List<RegistroC500> lr)
        {
            // One try covers every C500 and its subtree. An exception raised directly here, such
            // as from a null list or a null record, stops the later C500 records.
            try
            {
                // For a C500 with two C510 items and one C590 summary, the output is C500, C510,
                // C510, C590, and only then the next C500.
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.IND_OPER_002);
                        sb.writeSPEDField(reg.IND_EMIT_003);
                        sb.writeSPEDField(reg.COD_PART_004);
                        sb.writeSPEDField(reg.COD_MOD_005);
                        // COD_SIT_006 is the one C500 field written with an explicit 0 argument;
                        // the other fields use the default call.
                        sb.writeSPEDField(reg.COD_SIT_006, 0);
                        sb.writeSPEDField(reg.SER_007);
                        sb.writeSPEDField(reg.SUB_008);
                        sb.writeSPEDField(reg.COD_CONS_009);
                        sb.writeSPEDField(reg.NUM_DOC_010);
                        // DT_DOC_011 and DT_E_S_012 follow NUM_DOC_010 directly, and the 27 fields
                        // of the line depend on this exact call order.
                        sb.writeSPEDField(reg.DT_DOC_011);
                        sb.writeSPEDField(reg.DT_E_S_012);
                        sb.writeSPEDField(reg.VL_DOC_013);
                        sb.writeSPEDField(reg.VL_DESC_014);
                        sb.writeSPEDField(reg.VL_FORN_015);
                        sb.writeSPEDField(reg.VL_SERV_NT_016);
                        sb.writeSPEDField(reg.VL_TERC_017);
                        sb.writeSPEDField(reg.VL_DA_018);
                        sb.writeSPEDField(reg.VL_BC_ICMS_019);
                        sb.writeSPEDField(reg.VL_ICMS_020);
                        sb.writeSPEDField(reg.VL_BC_ICMS_ST_021);
                        sb.writeSPEDField(reg.VL_ICMS_ST_022);
                        sb.writeSPEDField(reg.COD_INF_023);
                        sb.writeSPEDField(reg.VL_PIS_024);
                        sb.writeSPEDField(reg.VL_COFINS_025);
                        // TP_LIGACAO_026 and COD_GRUPO_TENSAO_027 end the line, so a field added
                        // after them goes just before the WriteLine.
                        sb.writeSPEDField(reg.TP_LIGACAO_026);
                        sb.writeSPEDField(reg.COD_GRUPO_TENSAO_027);
                        file.WriteLine(sb);

                        // C510 items are written before the C590 summaries. Swapping these two
                        // calls would put the summaries above the items they total.
                        writeRegistroC510(file, reg.C510);
                        // The summaries are written even if the C510 call failed, because that
                        // failure is handled inside writeRegistroC510 when its handler returns.
                        writeRegistroC590(file, reg.C590);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        //C510
        public static void writeRegistroC510(StreamWriter file, List<RegistroC510> lr)
        {
            // An exception from one C510 stops the remaining items of this C500 only. The caller
            // then moves on to C590 if the handler returns.
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        // NUM_ITEM_002 comes right after the register code, and the item fields
                        // continue in suffix order up to COD_CTA_021.
                        sb.writeSPEDField(reg.NUM_ITEM_002);
                        sb.writeSPEDField(reg.COD_ITEM_003);
                        sb.writeSPEDField(reg.COD_CLASS_004);
                        sb.writeSPEDField(reg.QTD_005);
                        sb.writeSPEDField(reg.UNID_006);
                        sb.writeSPEDField(reg.VL_ITEM_007);
                        sb.writeSPEDField(reg.VL_DESC_008);
                        sb.writeSPEDField(reg.CST_ICMS_009);
                        sb.writeSPEDField(reg.CFOP_010);
                        sb.writeSPEDField(reg.VL_BC_ICMS_011);
                        sb.writeSPEDField(reg.ALIQ_ICMS_012);
                        sb.writeSPEDField(reg.VL_ICMS_013);
                        sb.writeSPEDField(reg.VL_BC_ICMS_ST_014);
                        sb.writeSPEDField(reg.ALIQ_ST_015);
                        sb.writeSPEDField(reg.VL_ICMS_ST_016);
                        sb.writeSPEDField(reg.IND_REC_017);
                        sb.writeSPEDField(reg.COD_PART_018);
                        sb.writeSPEDField(reg.VL_PIS_019);
                        sb.writeSPEDField(reg.VL_COFINS_020);
                        sb.writeSPEDField(reg.COD_CTA_021);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        //C590
        public static void writeRegistroC590(StreamWriter file, List<RegistroC590> lr)
        {
            // Each C590 with a non-empty REG_001 becomes one line in list order. An exception ends
            // the rest of the list and passes the list to the handler.
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.CST_ICMS_002);
                        sb.writeSPEDField(reg.CFOP_003);
                        sb.writeSPEDField(reg.ALIQ_ICMS_004);
                        sb.writeSPEDField(reg.VL_OPR_005);
                        sb.writeSPEDField(reg.VL_BC_ICMS_006);
                        // VL_ICMS_007 again takes the explicit 2, matching C490.
                        sb.writeSPEDField(reg.VL_ICMS_007, 2);
                        sb.writeSPEDField(reg.VL_BC_ICMS_ST_008);
                        sb.writeSPEDField(reg.VL_ICMS_ST_009);
                        // VL_RED_BC_010 follows the two ST values, as in C790. C690 instead puts
                        // VL_RED_BC_008 before them, so the three summary writers cannot share one
                        // field sequence.
                        sb.writeSPEDField(reg.VL_RED_BC_010);
                        sb.writeSPEDField(reg.COD_OBS_011);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        //C600
        public static void writeRegistroC600(StreamWriter file, List<RegistroC600> lr)
        {
            // A single try covers all C600 records and their children. A null list or record met
            // here stops the later C600 records.
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_MOD_002);
                        sb.writeSPEDField(reg.COD_MUN_003);
                        sb.writeSPEDField(reg.SER_004);
                        sb.writeSPEDField(reg.SUB_005);
                        sb.writeSPEDField(reg.COD_CONS_006);
                        sb.writeSPEDField(reg.QTD_CONS_007);
                        sb.writeSPEDField(reg.QTD_CANC_008);
                        sb.writeSPEDField(reg.DT_DOC_009);
                        sb.writeSPEDField(reg.VL_DOC_010);
                        sb.writeSPEDField(reg.VL_DESC_011);
                        sb.writeSPEDField(reg.CONS_012);
                        sb.writeSPEDField(reg.VL_FORN_013);
                        sb.writeSPEDField(reg.VL_SERV_NT_014);
                        sb.writeSPEDField(reg.VL_TERC_015);
                        sb.writeSPEDField(reg.VL_DA_016);
                        sb.writeSPEDField(reg.VL_BC_ICMS_017);
                        sb.writeSPEDField(reg.VL_ICMS_018);
                        sb.writeSPEDField(reg.VL_BC_ICMS_ST_019);
                        sb.writeSPEDField(reg.VL_ICMS_ST_020);
                        sb.writeSPEDField(reg.VL_PIS_021);
                        sb.writeSPEDField(reg.VL_COFINS_022);
                        file.WriteLine(sb);

                        // The three children go in a fixed order under each C600: all C601 lines,
                        // then all C610 items, then all C690 summaries. A C600 with one C601, two
                        // C610 and one C690 gives five lines: C600, C601, C610, C610, C690.
                        writeRegistroC601(file, reg.C601);
                        writeRegistroC610(file, reg.C610);
                        // Each child writer catches its own exceptions, so a failure in C601 or
                        // C610 does not by itself prevent the C690 lines from being written.
                        writeRegistroC690(file, reg.C690);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        //C601
        public static void writeRegistroC601(StreamWriter file, List<RegistroC601> lr)
        {
            // C601 carries only NUM_DOC_CANC_002 after the register code, so each entry with a
            // non-empty REG_001 yields a two-field line.
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.NUM_DOC_CANC_002);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        //C610
        public static void writeRegistroC610(StreamWriter file, List<RegistroC610> lr)
        {
            try
            {
                // Each C610 is written on its own line in list order until one throws, which ends
                // the rest of the list.
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_CLASS_002);
                        sb.writeSPEDField(reg.COD_ITEM_003);
                        sb.writeSPEDField(reg.QTD_004);
                        sb.writeSPEDField(reg.UNID_005);
                        sb.writeSPEDField(reg.VL_ITEM_006);
                        sb.writeSPEDField(reg.VL_DESC_007);
                        sb.writeSPEDField(reg.CST_ICMS_008);
                        sb.writeSPEDField(reg.CFOP_009);
                        sb.writeSPEDField(reg.ALIQ_ICMS_010);
                        sb.writeSPEDField(reg.VL_BC_ICMS_011);
                        sb.writeSPEDField(reg.VL_ICMS_012);
                        sb.writeSPEDField(reg.VL_BC_ICMS_ST_013);
                        sb.writeSPEDField(reg.VL_ICMS_ST_014);
                        sb.writeSPEDField(reg.VL_PIS_015);
                        sb.writeSPEDField(reg.VL_COFINS_016);
                        sb.writeSPEDField(reg.COD_CTA_017);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        //C690
        public static void writeRegistroC690(StreamWriter file, List<RegistroC690> lr)
        {
            try
            {
                // Each C690 with a non-empty REG_001 gives one line in list order, and these
                // summaries are the last lines of their C600's subtree.
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.CST_ICMS_002);
                        sb.writeSPEDField(reg.CFOP_003);
                        sb.writeSPEDField(reg.ALIQ_ICMS_004);
                        sb.writeSPEDField(reg.VL_OPR_005);
                        sb.writeSPEDField(reg.VL_BC_ICMS_006);
                        sb.writeSPEDField(reg.VL_ICMS_007, 2);
                        sb.writeSPEDField(reg.VL_RED_BC_008);
                        sb.writeSPEDField(reg.VL_BC_ICMS_ST_009);
                        sb.writeSPEDField(reg.VL_ICMS_ST_010);
                        sb.writeSPEDField(reg.COD_OBS_011);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }

        //C700
        public static void writeRegistroC700(StreamWriter file, List<RegistroC700> lr)
        {
            // The try spans every C700 and its C790 subtree. An exception raised here stops the
            // later C700 records, and the handler receives the full list.
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_MOD_002);
                        sb.writeSPEDField(reg.SER_003);
                        sb.writeSPEDField(reg.NRO_ORD_INI_004);
                        sb.writeSPEDField(reg.NRO_ORD_FIN_005);
                        sb.writeSPEDField(reg.DT_DOC_INI_006);
                        sb.writeSPEDField(reg.DT_DOC_FIN_007);
                        sb.writeSPEDField(reg.NOM_MEST_008);
                        // CHV_COD_DIG_009 is the last field, so the C700 line is complete before
                        // its summaries are written below it.
                        sb.writeSPEDField(reg.CHV_COD_DIG_009);
                        file.WriteLine(sb);

                        // Each C790 writes its own C791 lines before the next C790 starts, so a
                        // C791 always follows the summary it belongs to.
                        writeRegistroC790(file, reg.C790);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        //C790
        public static void writeRegistroC790(StreamWriter file, List<RegistroC790> lr)
        {
            // A null C790 list or record fails inside this try, so it is handled here, and the
            // C700 loop in the caller is not interrupted unless the handler throws.
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.CST_ICMS_002);
                        sb.writeSPEDField(reg.CFOP_003);
                        sb.writeSPEDField(reg.ALIQ_ICMS_004);
                        sb.writeSPEDField(reg.VL_OPR_005);
                        sb.writeSPEDField(reg.VL_BC_ICMS_006);
                        // The explicit 2 on VL_ICMS_007 is kept consistent with the other summary
                        // records.
                        sb.writeSPEDField(reg.VL_ICMS_007, 2);
                        sb.writeSPEDField(reg.VL_BC_ICMS_ST_008);
                        sb.writeSPEDField(reg.VL_ICMS_ST_009);
                        sb.writeSPEDField(reg.VL_RED_BC_010);
                        sb.writeSPEDField(reg.COD_OBS_011);
                        file.WriteLine(sb);

                        // For a C700 with summaries A and B, where A holds two C791 entries, the
                        // lines run C700, A, C791, C791, B.
                        writeRegistroC791(file, reg.C791);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }
        //C791
        public static void writeRegistroC791(StreamWriter file, List<RegistroC791> lr)
        {
            // C791 is the deepest level of this tree. Each entry with a non-empty REG_001 becomes
            // one four-field line, and an exception ends the rest of the list with the list sent
            // to the handler.
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.UF_002);
                        sb.writeSPEDField(reg.VL_BC_ICMS_ST_003);
                        sb.writeSPEDField(reg.VL_ICMS_ST_004);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception e) { SpedBLL.customException(lr, e); }
        }




    }
}
