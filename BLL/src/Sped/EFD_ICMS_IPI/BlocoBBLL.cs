/*
 * Builds the in-memory records of SPED block B and writes them out as text lines. On load,
 * loadBlocoB sets the opening record B001, whose movement indicator depends on whether any block B
 * collection already has content, and then the closing record B990, whose count comes from the
 * block's QuantRegistros. The other load methods each build one record of their type with every
 * field empty, and some attach a child record. On write, writeBlocoB emits one line per record in
 * a fixed order, and each child list follows its parent line directly. Every method passes its
 * exceptions to SpedBLL.customException together with the object it was working on.
 */
using Entity;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using System.IO;
using System.Linq;
using Util.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Holds only static methods and no fields, so every method works solely on the SpedEFD, BlocoB
    /// or record objects passed to it.
    /// </summary>
    class BlocoBBLL
    {
        /// <summary>
        /// Builds a new BlocoB and stores it on sped.BlocoB. The assignment comes after both
        /// loaders, so sped.BlocoB is replaced only if neither loader lets an exception escape.
        /// Otherwise sped keeps whatever block it had, and the failure is reported against
        /// entity.b001.
        /// </summary>
        public static void loadBlocoB(SpedEFD sped)
        {
            BlocoB entity = new BlocoB();

            try
            {
                // B001 has to be built before B990, because B990 takes its line count from
                // bb.QuantRegistros at the time it runs. B001 must already be attached for that
                // count to see it.
                loadRegistroB001(entity);
                loadRegistroB990(entity);

                // This is reached only when both loaders return normally; until then, callers
                // never see the partly built block through sped.
                sped.BlocoB = entity;
            }
            catch (Exception ex)
            {
                // entity.b001 is passed as the context object, which can still be null if the
                // failure happened before loadRegistroB001 assigned it.
                SpedBLL.customException(entity.b001, ex);
            }
        }

        /// <summary>
        /// Sets bb.b001 to a B001 record whose IND_MOV_002 says whether block B carries data. It
        /// reads the block's collections as they are at the moment of the call, so any records
        /// added afterwards do not change the flag.
        /// </summary>
        private static void loadRegistroB001(BlocoB bb)
        {
            try
            {
                // The flag starts at the no-data value and is switched below only when some part
                // of the block has content.
                int intFlag = RegistroB001.IND_MOV.Sem_Dados.toInt();

                // The flag switches when any of the lists b020, b030, b350, b420, b440 or b460
                // holds at least one item, when b470.QuantRegistros is above zero, or when
                // b500.QuantRegistros is above zero. For example, with every list empty and both
                // counts at 0 the flag stays Sem_Dados. With one B420 in b420, the negated
                // conjunction becomes true and the flag is set to the Com_Dados_de_Bloco value.
                // Reading b470 and b500 requires both to be non-null; otherwise the
                // NullReferenceException goes to the catch below.
                if (!(bb.b020.Count <= 0 && bb.b030.Count <= 0 && bb.b350.Count <= 0 && bb.b420.Count <= 0 && bb.b440.Count <= 0 && bb.b460.Count <= 0 && bb.b470.QuantRegistros <= 0) || bb.b500.QuantRegistros > 0)
                    intFlag = RegistroC001.IND_MOV.Com_Dados_de_Bloco.toInt();

                // REG_001 must be non-empty, because writeRegistroB001 skips the record entirely
                // when it is null or empty.
                RegistroB001 registro = new RegistroB001()
                {
                    REG_001 = "B001",
                    IND_MOV_002 = intFlag
                };
                // This replaces any earlier B001 on the block rather than adding a second one.
                bb.b001 = registro;
            }
            catch (Exception ex)
            {
                // bb.b001 is passed as context, so it is null when the failure happened before the
                // assignment above.
                SpedBLL.customException(bb.b001, ex);
            }
        }

        /// <summary>
        /// Appends one B020 record to bb.b020 with every data field empty and a single B025 child.
        /// Each call adds another entry, so calling it twice leaves two B020 records.
        /// </summary>
        private static void loadRegistroB020(BlocoB bb)
        {
            try
            {
                RegistroB020 registroB020 = new RegistroB020()
                {
                    REG_001 = "B020",
                    IND_OPER_002 = string.Empty,
                    IND_EMIT_003 = string.Empty,
                    COD_PART_004 = string.Empty,
                    COD_MOD_005 = string.Empty,
                    COD_SIT_006 = string.Empty,
                    SER_007 = string.Empty,
                    NUM_DOC_008 = string.Empty,
                    CHV_NFE_009 = string.Empty,
                    DT_DOC_010 = string.Empty,
                    COD_MUN_SERV_011 = string.Empty,
                    VL_CONT_012 = string.Empty,
                    VL_MAT_TERC_013 = string.Empty,
                    VL_SUB_014 = string.Empty,
                    VL_ISNT_ISS_015 = string.Empty,
                    VL_DED_BC_016 = string.Empty,
                    VL_BC_ISS_017 = string.Empty,
                    VL_BC_ISS_RT_018 = string.Empty,
                    VL_ISS_RT_019 = string.Empty,
                    VL_ISS_020 = string.Empty,
                    COD_INF_OBS_021 = string.Empty
                };

                // The child is attached before the parent is added to the list. loadRegistroB025
                // catches its own failures, so a B020 is still appended even if its B025 could not
                // be built.
                loadRegistroB025(registroB020);

                // This requires bb.b020 to be an existing list; if it is null, the exception is
                // reported against the null list.
                bb.b020.Add(registroB020);
            }
            catch (Exception ex)
            {
                // The whole b020 list is reported as context, not the single record that failed.
                SpedBLL.customException(bb.b020, ex);
            }
        }

        /// <summary>
        /// Adds one B025 record with empty fields to the given B020's b025 list, which must already
        /// exist. Its layout matches B035 field for field.
        /// </summary>
        private static void loadRegistroB025(RegistroB020 rb)
        {
            try
            {
                RegistroB025 registroB025 = new RegistroB025()
                {
                    REG_001 = "B025",
                    VL_CONT_P_002 = string.Empty,
                    VL_BC_ISS_P_003 = string.Empty,
                    ALIQ_ISS_004 = string.Empty,
                    VL_ISS_P_005 = string.Empty,
                    VL_ISNT_ISS_P_006 = string.Empty,
                    COD_SERV_007 = string.Empty
                };

                // The child list belongs to the parent record, so writeRegistroB020 emits these
                // lines right after that parent's line.
                rb.b025.Add(registroB025);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rb.b025, ex);
            }
        }

        /// <summary>
        /// Appends one B030 record with empty fields to bb.b030 after giving it a single B035
        /// child; it follows the same pattern as loadRegistroB020.
        /// </summary>
        private static void loadRegistroB030(BlocoB bb)
        {
            try
            {
                RegistroB030 registroB030 = new RegistroB030()
                {
                    REG_001 = "B030",
                    COD_MOD_002 = string.Empty,
                    SER_003 = string.Empty,
                    NUM_DOC_INI_004 = string.Empty,
                    NUM_DOC_FIN_005 = string.Empty,
                    DT_DOC_006 = string.Empty,
                    QTD_CANC_007 = string.Empty,
                    VL_CONT_008 = string.Empty,
                    VL_ISNT_ISS_009 = string.Empty,
                    VL_BC_ISS_010 = string.Empty,
                    VL_ISS_011 = string.Empty,
                    COD_INF_OBS_012 = string.Empty
                };

                // The child is added before the parent joins bb.b030. A failure here is handled
                // inside loadRegistroB035 and does not stop the append.
                loadRegistroB035(registroB030);

                bb.b030.Add(registroB030);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bb.b030, ex);
            }
        }

        /// <summary>
        /// Adds one B035 record with empty fields to the given B030's b035 list; its field set is
        /// the same as B025.
        /// </summary>
        private static void loadRegistroB035(RegistroB030 rb)
        {
            try
            {
                RegistroB035 registroB035 = new RegistroB035()
                {
                    REG_001 = "B035",
                    VL_CONT_P_002 = string.Empty,
                    VL_BC_ISS_P_003 = string.Empty,
                    ALIQ_ISS_004 = string.Empty,
                    VL_ISS_P_005 = string.Empty,
                    VL_ISNT_ISS_P_006 = string.Empty,
                    COD_SERV_007 = string.Empty
                };

                rb.b035.Add(registroB035);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rb.b035, ex);
            }
        }

        /// <summary>
        /// Appends one B350 record with all data fields empty to bb.b350; it has no child records.
        /// </summary>
        private static void loadRegistroB350(BlocoB bb)
        {
            try
            {
                RegistroB350 registroB350 = new RegistroB350()
                {
                    REG_001 = "B350",
                    COD_CTD_002 = string.Empty,
                    CTA_ISS_003 = string.Empty,
                    CTA_COSIF_004 = string.Empty,
                    QTD_OCOR_005 = string.Empty,
                    COD_SERV_006 = string.Empty,
                    VL_CONT_007 = string.Empty,
                    VL_BC_ISS_008 = string.Empty,
                    ALIQ_ISS_009 = string.Empty,
                    VL_ISS_010 = string.Empty,
                    COD_INF_OBS_011 = string.Empty
                };

                bb.b350.Add(registroB350);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bb.b350, ex);
            }
        }

        /// <summary>
        /// Appends one B420 record with empty fields to bb.b420; it has no children.
        /// </summary>
        private static void loadRegistroB420(BlocoB bb)
        {
            try
            {
                RegistroB420 registroB420 = new RegistroB420()
                {
                    REG_001 = "B420",
                    VL_CONT_002 = string.Empty,
                    VL_BC_ISS_003 = string.Empty,
                    ALIQ_ISS_004 = string.Empty,
                    VL_ISNT_ISS_005 = string.Empty,
                    VL_ISS_006 = string.Empty,
                    COD_SERV_007 = string.Empty
                };

                bb.b420.Add(registroB420);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bb.b420, ex);
            }
        }

        /// <summary>
        /// Appends one B440 record with empty fields to bb.b440; it has no children.
        /// </summary>
        private static void loadRegistroB440(BlocoB bb)
        {
            try
            {
                RegistroB440 registroB440 = new RegistroB440()
                {
                    REG_001 = "B440",
                    IND_OPER_002 = string.Empty,
                    COD_PART_003 = string.Empty,
                    VL_CONT_RT_004 = string.Empty,
                    VL_BC_ISS_RT_005 = string.Empty,
                    VL_ISS_RT_006 = string.Empty,
                };

                bb.b440.Add(registroB440);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bb.b440, ex);
            }
        }

        /// <summary>
        /// Appends one B460 record with empty fields to bb.b460; it has no children.
        /// </summary>
        private static void loadRegistroB460(BlocoB bb)
        {
            try
            {

                RegistroB460 registroB460 = new RegistroB460()
                {
                    REG_001 = "B460",
                    IND_DED_002 = string.Empty,
                    VL_DED_003 = string.Empty,
                    NUM_PROC_004 = string.Empty,
                    IND_PROC_005 = string.Empty,
                    PROC_006 = string.Empty,
                    COD_INF_OBS_007 = string.Empty,
                    IND_OBR_008 = string.Empty
                };

                bb.b460.Add(registroB460);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bb.b460, ex);
            }
        }
        /// <summary>
        /// Unlike the list-based loaders, this replaces bb.b470 with a single new record, so
        /// repeated calls leave just one B470. loadRegistroB001 checks b470 through QuantRegistros
        /// rather than a list count.
        /// </summary>
        private static void loadRegistroB470(BlocoB bb)
        {
            try
            {
                RegistroB470 registroB470 = new RegistroB470()
                {
                    REG_001 = "B470",
                    VL_CONT_002 = string.Empty,
                    VL_MAT_TERC_003 = string.Empty,
                    VL_MAT_PROP_004 = string.Empty,
                    VL_SUB_005 = string.Empty,
                    VL_ISNT_006 = string.Empty,
                    VL_DED_BC_007 = string.Empty,
                    VL_BC_ISS_008 = string.Empty,
                    VL_BC_ISS_RT_009 = string.Empty,
                    VL_ISS_010 = string.Empty,
                    VL_ISS_RT_011 = string.Empty,
                    VL_DED_012 = string.Empty,
                    VL_ISS_REC_013 = string.Empty,
                    VL_ISS_ST_014 = string.Empty,
                    VL_ISS_REC_UNI_015 = string.Empty
                };

                // Assigning, not adding, means any previous B470 on the block is discarded.
                bb.b470 = registroB470;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bb.b470, ex);
            }
        }
        /// <summary>
        /// Replaces bb.b500 with one new B500 that has empty fields and a single B510 child. Like
        /// B470, it is a single record rather than a list entry.
        /// </summary>
        private static void loadRegistroB500(BlocoB bb)
        {
            try
            {
                RegistroB500 registroB500 = new RegistroB500()
                {
                    REG_001 = "B500",
                    VL_REC_002 = string.Empty,
                    QTD_PROF_003 = string.Empty,
                    VL_OR_004 = string.Empty
                };

                // The child is attached while the record is still local, so bb.b500 is only set
                // once a B510 has been added or its failure has been handled.
                loadRegistroB510(registroB500);

                bb.b500 = registroB500;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bb.b500, ex);
            }
        }

        /// <summary>
        /// Adds one B510 record with empty fields to the given B500's b510 list, which
        /// writeRegistroB500 emits right after the B500 line.
        /// </summary>
        private static void loadRegistroB510(RegistroB500 rb)
        {
            try
            {
                RegistroB510 registroB510 = new RegistroB510()
                {
                    REG_001 = "B510",
                    IND_PROF_002 = string.Empty,
                    IND_ESC_003 = string.Empty,
                    IND_SOC_004 = string.Empty,
                    CPF_005 = string.Empty,
                    NOME_006 = string.Empty,
                };
                rb.b510.Add(registroB510);

            }
            catch (Exception ex)
            {
                SpedBLL.customException(rb.b510, ex);
            }
        }
        /// <summary>
        /// Sets bb.b990 to the closing record, whose QTD_LIN_B_002 takes the block's current
        /// QuantRegistros. Callers should run this last, after every other record in the block is
        /// in place.
        /// </summary>
        private static void loadRegistroB990(BlocoB bb)
        {
            try
            {
                RegistroB990 registroB990 = new RegistroB990()
                {
                    REG_001 = "B990",
                    QTD_LIN_B_002 = 0
                };

                // The record is attached before the count is read, so whatever QuantRegistros
                // tallies already sees the block with B990 on it.
                bb.b990 = registroB990;
                // The 0 from the initializer is overwritten here. If QuantRegistros throws,
                // bb.b990 stays attached with a count of 0.
                bb.b990.QTD_LIN_B_002 = bb.QuantRegistros;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bb.b990, ex);
            }
        }

        /// <summary>
        /// Writes every record of the block to file in a fixed order and returns the same writer so
        /// callers can chain calls. Each writer catches its own errors, so a failing record type
        /// normally does not stop the ones after it. The catch here handles errors thrown outside
        /// them, such as a null blocoB.
        /// </summary>
        public static StreamWriter writeBlocoB(StreamWriter file, BlocoB blocoB)
        {
            try
            {
                // The opening record goes first, and each following call appends after it in the
                // order shown.
                writeRegistroB001(file, blocoB.b001);

                // The B025 children are written from inside writeRegistroB020, directly below
                // their own parent line, not as a separate pass.
                writeRegistroB020(file, blocoB.b020);
                writeRegistroB030(file, blocoB.b030);
                writeRegistroB350(file, blocoB.b350);
                writeRegistroB420(file, blocoB.b420);
                writeRegistroB440(file, blocoB.b440);
                writeRegistroB460(file, blocoB.b460);
                // B470 and B500 are single records, so they go through the single-record writers
                // rather than list loops.
                writeRegistroB470(file, blocoB.b470);
                writeRegistroB500(file, blocoB.b500);
                // The closing record is written last; its count comes from the load step, not from
                // the lines actually written here.
                writeRegistroB990(file, blocoB.b990);

            }
            catch (Exception ex)
            {
                // blocoB is the context for failures not caught by an individual record writer.
                SpedBLL.customException(blocoB, ex);
            }

            // The writer is returned whether or not an error occurred, and it is neither flushed
            // nor closed here.
            return file;
        }

        /// <summary>
        /// Writes the opening record as one line. REG_001 is written with the true flag and 4, and
        /// the integer indicator goes through the two-argument overload with 1.
        /// </summary>
        public static StreamWriter writeRegistroB001(StreamWriter file, RegistroB001 r)
        {
            try
            {
                // A record whose type code is null or empty produces no line at all; a null r
                // throws and is reported instead.
                if (!string.IsNullOrEmpty(r.REG_001))
                {
                    // A fresh builder per record keeps each line's fields separate; all of them
                    // are assembled before the single WriteLine.
                    System.Text.StringBuilder line = new System.Text.StringBuilder();
                    //1
                    line.writeSPEDField(r.REG_001, true, 4);
                    //2
                    line.writeSPEDField(r.IND_MOV_002, 1);

                    // The StringBuilder is passed directly, so its accumulated text becomes the
                    // line content.
                    file.WriteLine(line);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r, ex);
            }

            return file;
        }

        /// <summary>
        /// Writes one line per B020 in list order. Each parent line is followed immediately by the
        /// lines of its B025 children, so parent and children stay adjacent.
        /// </summary>
        public static StreamWriter writeRegistroB020(StreamWriter file, System.Collections.Generic.List<RegistroB020> reg)
        {
            try
            {
                // An exception on any record ends the loop, so later B020 records and their
                // children are not written.
                foreach (RegistroB020 r in reg)
                {
                    // Records with an empty type code are skipped together with their children,
                    // because the child call is inside this branch.
                    if (!string.IsNullOrEmpty(r.REG_001))
                    {
                        System.Text.StringBuilder line = new System.Text.StringBuilder();
                        //1
                        line.writeSPEDField(r.REG_001, true, 4);
                        //2
                        line.writeSPEDField(r.IND_OPER_002, false, 0);
                        //3
                        line.writeSPEDField(r.IND_EMIT_003, false, 0);
                        //4
                        line.writeSPEDField(r.COD_PART_004, false, 0);
                        //5
                        line.writeSPEDField(r.COD_MOD_005, false, 0);
                        //6
                        line.writeSPEDField(r.COD_SIT_006, false, 0);
                        //7
                        line.writeSPEDField(r.SER_007, false, 0);
                        //8
                        line.writeSPEDField(r.NUM_DOC_008, false, 0);
                        //9
                        line.writeSPEDField(r.CHV_NFE_009, false, 0);
                        //10
                        line.writeSPEDField(r.DT_DOC_010, false, 0);
                        //11
                        line.writeSPEDField(r.COD_MUN_SERV_011, false, 0);
                        //12
                        line.writeSPEDField(r.VL_CONT_012, false, 0);
                        //13
                        line.writeSPEDField(r.VL_MAT_TERC_013, false, 0);
                        //14
                        line.writeSPEDField(r.VL_SUB_014, false, 0);
                        //15
                        line.writeSPEDField(r.VL_ISNT_ISS_015, false, 0);
                        //16
                        line.writeSPEDField(r.VL_DED_BC_016, false, 0);
                        //17
                        line.writeSPEDField(r.VL_BC_ISS_017, false, 0);
                        //18
                        line.writeSPEDField(r.VL_BC_ISS_RT_018, false, 0);
                        //19
                        line.writeSPEDField(r.VL_ISS_RT_019, false, 0);
                        //20
                        line.writeSPEDField(r.VL_ISS_020, false, 0);
                        //21
                        line.writeSPEDField(r.COD_INF_OBS_021, false, 0);

                        // The parent must be written before its children so that the children's
                        // lines follow it in the output.
                        file.WriteLine(line);

                        // Children are written per parent, not once for the whole list; a null
                        // b025 is reported inside writeRegistroB025 against that null list.
                        writeRegistroB025(file, r.b025);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }

            return file;
        }

        /// <summary>
        /// Writes one line per B025 child in list order, with seven fields each; it is called only
        /// from writeRegistroB020.
        /// </summary>
        public static StreamWriter writeRegistroB025(StreamWriter file, System.Collections.Generic.List<RegistroB025> reg)
        {
            try
            {
                foreach (RegistroB025 r in reg)
                {
                    if (!string.IsNullOrEmpty(r.REG_001))
                    {
                        System.Text.StringBuilder line = new System.Text.StringBuilder();
                        //1
                        line.writeSPEDField(r.REG_001, true, 4);
                        //2
                        line.writeSPEDField(r.VL_CONT_P_002, false, 0);
                        //3
                        line.writeSPEDField(r.VL_BC_ISS_P_003, false, 0);
                        //4
                        line.writeSPEDField(r.ALIQ_ISS_004, false, 0);
                        //5
                        line.writeSPEDField(r.VL_ISS_P_005, false, 0);
                        //6
                        line.writeSPEDField(r.VL_ISNT_ISS_P_006, false, 0);
                        //7
                        line.writeSPEDField(r.COD_SERV_007, false, 0);

                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }

            return file;
        }
            
        /// <summary>
        /// Writes one line per B030, each followed by the lines of its B035 children, in the same
        /// way as the B020 and B025 pair.
        /// </summary>
        public static StreamWriter writeRegistroB030(StreamWriter file, System.Collections.Generic.List<RegistroB030> reg)
        {
            try
            {
                foreach (RegistroB030 r in reg)
                {
                    if (!string.IsNullOrEmpty(r.REG_001))
                    {
                        System.Text.StringBuilder line = new System.Text.StringBuilder();
                        //1
                        line.writeSPEDField(r.REG_001, true, 4);
                        //2
                        line.writeSPEDField(r.COD_MOD_002, false, 0);
                        //3
                        line.writeSPEDField(r.SER_003, false, 0);
                        //4
                        line.writeSPEDField(r.NUM_DOC_INI_004, false, 0);
                        //5
                        line.writeSPEDField(r.NUM_DOC_FIN_005, false, 0);
                        //6
                        line.writeSPEDField(r.DT_DOC_006, false, 0);
                        //7
                        line.writeSPEDField(r.QTD_CANC_007, false, 0);
                        //8
                        line.writeSPEDField(r.VL_CONT_008, false, 0);
                        //9
                        line.writeSPEDField(r.VL_ISNT_ISS_009, false, 0);
                        //10
                        line.writeSPEDField(r.VL_BC_ISS_010, false, 0);
                        //11
                        line.writeSPEDField(r.VL_ISS_011, false, 0);
                        //12
                        line.writeSPEDField(r.COD_INF_OBS_012, false, 0);

                        file.WriteLine(line);

                        // The child lines come right after their parent line. Skipped parents,
                        // whose type code is empty, get no child lines either.
                        writeRegistroB035(file, r.b035);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }

            return file;
        }

        /// <summary>
        /// Writes one line per B035 child; its field order matches writeRegistroB025, since both
        /// record types have the same layout.
        /// </summary>
        public static StreamWriter writeRegistroB035(StreamWriter file, System.Collections.Generic.List<RegistroB035> reg)
        {
            try
            {
                foreach (RegistroB035 r in reg)
                {
                    if (!string.IsNullOrEmpty(r.REG_001))
                    {
                        System.Text.StringBuilder line = new System.Text.StringBuilder();
                        //1
                        line.writeSPEDField(r.REG_001, true, 4);
                        //2
                        line.writeSPEDField(r.VL_CONT_P_002, false, 0);
                        //3
                        line.writeSPEDField(r.VL_BC_ISS_P_003, false, 0);
                        //4
                        line.writeSPEDField(r.ALIQ_ISS_004, false, 0);
                        //5
                        line.writeSPEDField(r.VL_ISS_P_005, false, 0);
                        //6
                        line.writeSPEDField(r.VL_ISNT_ISS_P_006, false, 0);
                        //7
                        line.writeSPEDField(r.COD_SERV_007, false, 0);

                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }

            return file;
        }

        /// <summary>
        /// Writes one line per B350 with eleven fields; it has no child records.
        /// </summary>
        public static StreamWriter writeRegistroB350(StreamWriter file, System.Collections.Generic.List<RegistroB350> reg)
        {
            try
            {
                foreach (RegistroB350 r in reg)
                {
                    if (!string.IsNullOrEmpty(r.REG_001))
                    {
                        System.Text.StringBuilder line = new System.Text.StringBuilder();
                        //1
                        line.writeSPEDField(r.REG_001, true, 4);
                        //2
                        line.writeSPEDField(r.COD_CTD_002, false, 0);
                        //3
                        line.writeSPEDField(r.CTA_ISS_003, false, 0);
                        //4
                        line.writeSPEDField(r.CTA_COSIF_004, false, 0);
                        //5
                        line.writeSPEDField(r.QTD_OCOR_005, false, 0);
                        //6
                        line.writeSPEDField(r.COD_SERV_006, false, 0);
                        //7
                        line.writeSPEDField(r.VL_CONT_007, false, 0);
                        //8
                        line.writeSPEDField(r.VL_BC_ISS_008, false, 0);
                        //9
                        line.writeSPEDField(r.ALIQ_ISS_009, false, 0);
                        //10
                        line.writeSPEDField(r.VL_ISS_010, false, 0);
                        //11
                        line.writeSPEDField(r.COD_INF_OBS_011, false, 0);

                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }

            return file;
        }

        /// <summary>
        /// Writes one line per B420 with seven fields; it has no child records.
        /// </summary>
        public static StreamWriter writeRegistroB420(StreamWriter file, System.Collections.Generic.List<RegistroB420> reg)
        {
            try
            {
                foreach (RegistroB420 r in reg)
                {
                    if (!string.IsNullOrEmpty(r.REG_001))
                    {
                        System.Text.StringBuilder line = new System.Text.StringBuilder();
                        //1
                        line.writeSPEDField(r.REG_001, true, 4);
                        //2
                        line.writeSPEDField(r.VL_CONT_002, false, 0);
                        //3
                        line.writeSPEDField(r.VL_BC_ISS_003, false, 0);
                        //4
                        line.writeSPEDField(r.ALIQ_ISS_004, false, 0);
                        //5
                        line.writeSPEDField(r.VL_ISNT_ISS_005, false, 0);
                        //6
                        line.writeSPEDField(r.VL_ISS_006, false, 0);
                        //7
                        line.writeSPEDField(r.COD_SERV_007, false, 0);

                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }

            return file;
        }

        /// <summary>
        /// Writes one line per B440 with six fields; it has no child records.
        /// </summary>
        public static StreamWriter writeRegistroB440(StreamWriter file, System.Collections.Generic.List<RegistroB440> reg)
        {
            try
            {
                foreach (RegistroB440 r in reg)
                {
                    if (!string.IsNullOrEmpty(r.REG_001))
                    {
                        System.Text.StringBuilder line = new System.Text.StringBuilder();
                        //1
                        line.writeSPEDField(r.REG_001, true, 4);
                        //2
                        line.writeSPEDField(r.IND_OPER_002, false, 0);
                        //3
                        line.writeSPEDField(r.COD_PART_003, false, 0);
                        //4
                        line.writeSPEDField(r.VL_CONT_RT_004, false, 0);
                        //5
                        line.writeSPEDField(r.VL_BC_ISS_RT_005, false, 0);
                        //6
                        line.writeSPEDField(r.VL_ISS_RT_006, false, 0);

                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }

            return file;
        }

        /// <summary>
        /// Writes one line per B460 with eight fields; it has no child records.
        /// </summary>
        public static StreamWriter writeRegistroB460(StreamWriter file, System.Collections.Generic.List<RegistroB460> reg)
        {
            try
            {
                foreach (RegistroB460 r in reg)
                {
                    if (!string.IsNullOrEmpty(r.REG_001))
                    {
                        System.Text.StringBuilder line = new System.Text.StringBuilder();
                        //1
                        line.writeSPEDField(r.REG_001, true, 4);
                        //2
                        line.writeSPEDField(r.IND_DED_002, false, 0);
                        //3
                        line.writeSPEDField(r.VL_DED_003, false, 0);
                        //4
                        line.writeSPEDField(r.NUM_PROC_004, false, 0);
                        //5
                        line.writeSPEDField(r.IND_PROC_005, false, 0);
                        //6
                        line.writeSPEDField(r.PROC_006, false, 0);
                        //7
                        line.writeSPEDField(r.COD_INF_OBS_007, false, 0);
                        //8
                        line.writeSPEDField(r.IND_OBR_008, false, 0);

                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }

            return file;
        }
        /// <summary>
        /// Writes the single B470 record as one line of fifteen fields, or nothing when its type
        /// code is empty.
        /// </summary>
        public static StreamWriter writeRegistroB470(StreamWriter file, RegistroB470 r)
        {
            try
            {
                if (!string.IsNullOrEmpty(r.REG_001))
                {
                    System.Text.StringBuilder line = new System.Text.StringBuilder();
                    //1
                    line.writeSPEDField(r.REG_001, true, 4);
                    //2
                    line.writeSPEDField(r.VL_CONT_002, false, 0);
                    //3
                    line.writeSPEDField(r.VL_MAT_TERC_003, false, 0);
                    //4
                    line.writeSPEDField(r.VL_MAT_PROP_004, false, 0);
                    //5
                    line.writeSPEDField(r.VL_SUB_005, false, 0);
                    //6
                    line.writeSPEDField(r.VL_ISNT_006, false, 0);
                    //7
                    line.writeSPEDField(r.VL_DED_BC_007, false, 0);
                    //8
                    line.writeSPEDField(r.VL_BC_ISS_008, false, 0);
                    //9
                    line.writeSPEDField(r.VL_BC_ISS_RT_009, false, 0);
                    //10
                    line.writeSPEDField(r.VL_ISS_010, false, 0);
                    //11
                    line.writeSPEDField(r.VL_ISS_RT_011, false, 0);
                    //12
                    line.writeSPEDField(r.VL_DED_012, false, 0);
                    //13
                    line.writeSPEDField(r.VL_ISS_REC_013, false, 0);
                    //14
                    line.writeSPEDField(r.VL_ISS_ST_014, false, 0);
                    //15
                    line.writeSPEDField(r.VL_ISS_REC_UNI_015, false, 0);

                    file.WriteLine(line);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r, ex);
            }

            return file;
        }
        /// <summary>
        /// Writes the single B500 line, then its B510 children. If REG_001 is empty, neither the
        /// B500 nor any B510 is written.
        /// </summary>
        public static StreamWriter writeRegistroB500(StreamWriter file, RegistroB500 r)
        {
            try
            {
                if (!string.IsNullOrEmpty(r.REG_001))
                {
                    System.Text.StringBuilder line = new System.Text.StringBuilder();
                    //1
                    line.writeSPEDField(r.REG_001, true, 4);
                    //2
                    line.writeSPEDField(r.VL_REC_002, false, 0);
                    //3
                    line.writeSPEDField(r.QTD_PROF_003, false, 0);
                    //4
                    line.writeSPEDField(r.VL_OR_004, false, 0);

                    file.WriteLine(line);

                    // The children follow the parent line immediately, and only when the parent
                    // itself was written.
                    writeRegistroB510(file, r.b510);
                }


            }
            catch (Exception ex)
            {
                SpedBLL.customException(r, ex);
            }

            return file;
        }

        /// <summary>
        /// Writes one line per B510 in list order; it is called only from writeRegistroB500.
        /// </summary>
        public static StreamWriter writeRegistroB510(StreamWriter file, System.Collections.Generic.List<RegistroB510> reg)
        {
            try
            {
                foreach (RegistroB510 r in reg)
                {
                    if (!string.IsNullOrEmpty(r.REG_001))
                    {
                        System.Text.StringBuilder line = new System.Text.StringBuilder();
                        //1
                        line.writeSPEDField(r.REG_001, true, 4);
                        //2
                        line.writeSPEDField(r.IND_PROF_002, false, 0);
                        //3
                        line.writeSPEDField(r.IND_ESC_003, false, 0);
                        //4
                        line.writeSPEDField(r.IND_SOC_004, false, 0);
                        //5
                        line.writeSPEDField(r.CPF_005, false, 0);
                        //6
                        line.writeSPEDField(r.NOME_006, false, 0);

                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
            return file;
        }
        /// <summary>
        /// Writes the closing record as one line. Its integer count goes through the two-argument
        /// overload with 0, while REG_001 uses the same true, 4 form as every other record.
        /// </summary>
        public static StreamWriter writeRegistroB990(StreamWriter file, RegistroB990 r)
        {
            try
            {
                if (!string.IsNullOrEmpty(r.REG_001))
                {
                    System.Text.StringBuilder line = new System.Text.StringBuilder();
                    //1
                    line.writeSPEDField(r.REG_001, true, 4);
                    //2
                    line.writeSPEDField(r.QTD_LIN_B_002, 0);

                    // This line is the last one the block writes, because writeBlocoB calls this
                    // method last.
                    file.WriteLine(line);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(r, ex);
            }

            return file;
        }
    }
}
