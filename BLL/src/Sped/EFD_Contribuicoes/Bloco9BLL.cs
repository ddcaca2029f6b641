/*
 * Builds and writes the closing block of an EFD-Contribuições SPED file: register 9001, one 9900
 * line per register code with its count, and the 9990 and 9999 totals. loadBloco9 walks the filled
 * blocks 0, C, F, M and 1 of a SpedEFD in that order. It sums counts down each parent-child tree
 * and appends a Registro9900 through createRegistro for each count that passes isGreaterThanZero.
 * It then attaches the new Bloco9 to the SpedEFD and copies bloco9.QuantRegistros into 9990 and
 * sped.QuantRegistros into 9999. writeBloco9 later emits the four register kinds to a StreamWriter
 * in a fixed order, and every step hands its failures to SpedBLL.customException with the object
 * it was working on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Entity;
using Entity.Sped.EFD_Contribuicoes;
using Util.Extensions;
using Enumerators = Entity.Enumerators;

namespace BLL.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Every member is static and all state lives in the Bloco9 and SpedEFD passed in. loadBloco9
    /// must therefore run after the other blocks of the SpedEFD are filled and before sped.Bloco9
    /// is given to writeBloco9.
    /// </summary>
    public class Bloco9BLL
    {

        /// <summary>
        /// Reads sped.Bloco0, BlocoC, BlocoF, BlocoM and Bloco1, so those must already be
        /// populated. On success it replaces sped.Bloco9 with a fresh instance.
        /// </summary>
        public static void loadBloco9(SpedEFD sped)
        {
            try
            {
                Bloco9 bloco9 = new Bloco9();

                // 9001 must be created before the counting step, because countRegistrosBloco9
                // reads b9.R9001.QuantRegistros while filling the 9900 list.
                loadRegistro9001(bloco9);
                // Counting happens before 9990 and 9999 exist. The 9900 entries for those two use
                // a fixed count of 1 instead of reading the objects, so this order is safe.
                loadRegistro9900(bloco9, sped);
                loadRegistro9990(bloco9);
                loadRegistro9999(bloco9);

                // Falls back to SemDados only when no 9900 entry was added. countRegistrosBloco9
                // adds fixed entries for 9990 and 9999, so the list is non-empty whenever
                // loadRegistro9900 reaches that method.
                if (!bloco9.R9900.Any())
                    bloco9.R9001.IND_MOV_002 = Enumerators.IndicadorMovimento.SemDados.toInt();

                // The block is attached before the totals are copied, so sped.QuantRegistros on
                // the last line is read with this Bloco9 already in place.
                sped.Bloco9 = bloco9;
                // The 9990 total is taken only after all four registers are set. loadRegistro9990
                // leaves QTD_LIN_9_002 unset, and this is the only place it is filled.
                sped.Bloco9.R9990.QTD_LIN_9_002 = bloco9.QuantRegistros;
                sped.Bloco9.R9999.QTD_LIN_002 = sped.QuantRegistros;
            }
            catch (Exception err)
            {
                // Receives sped.Bloco9 as context. If the failure came before the assignment
                // above, that is whatever Bloco9 the SpedEFD held before this call.
                SpedBLL.customException(sped.Bloco9, err);
            }

        }

        /// <summary>
        /// Creates the opening register with movement indicator ComDados. loadBloco9 may later
        /// change it to SemDados when the 9900 list ends up empty.
        /// </summary>
        private static void loadRegistro9001(Bloco9 b9)
        {
            try
            {
                int ind_mov = Enumerators.IndicadorMovimento.ComDados.toInt();

                Registro9001 r9001 = new Registro9001()
                {
                    REG_001 = "9001",
                    IND_MOV_002 = ind_mov
                };

                b9.R9001 = r9001;
            }
            catch (Exception err)
            {
                SpedBLL.customException(b9.R9001, err);
            }
        }

        /// <summary>
        /// Appends one 9900 line for code reg with count qtd. A count that fails isGreaterThanZero
        /// adds nothing, so a register type absent from the file gets no line. Codes are not
        /// merged: every call adds its own entry at the end of R9900, and that order is the order
        /// writeRegistro9900 prints.
        /// </summary>
        private static void createRegistro(Bloco9 b9, String reg, int qtd)
        {
            if (qtd.isGreaterThanZero())
            {
                Registro9900 r9900 = new Registro9900()
                {
                    REG_001 = "9900",
                    REG_BLC_002 = reg,
                    QTD_REG_BLC_003 = qtd
                };
                b9.R9900.Add(r9900);
            }
        }

        /// <summary>
        /// Registers that own children (0110, 0140 and 0200) are counted with QuantRegistroUnico,
        /// and their children are counted only when that parent total passes isGreaterThanZero.
        /// Single objects such as R0000, R0001, R0900 and R0990 are read directly, and lists are
        /// summed.
        /// </summary>
        private static void countRegistrosBloco0(Bloco9 b9, Bloco0 bloco0)
        {
            int qtd = 0;

            qtd = bloco0.R0000.QuantRegistros;
            createRegistro(b9, "0000", qtd);

            qtd = bloco0.R0001.QuantRegistros;
            createRegistro(b9, "0001", qtd);

            // Summing an empty R0035 list yields 0, so no 0035 line is added.
            qtd = bloco0.R0035.Sum(i => i.QuantRegistros);
            createRegistro(b9, "0035", qtd);

            qtd = bloco0.R0100.Sum(i => i.QuantRegistros);
            createRegistro(b9, "0100", qtd);

            // R0110 is a single object, so its QuantRegistroUnico is read directly instead of
            // summed.
            qtd = bloco0.R0110.QuantRegistroUnico;
            if (qtd.isGreaterThanZero())
            {
                createRegistro(b9, "0110", qtd);

                // R0111 hangs off the single R0110 object and is only counted when 0110 itself was
                // counted.
                qtd = bloco0.R0110.R0111.QuantRegistros;
                createRegistro(b9, "0111", qtd);
            }

            qtd = bloco0.R0120.Sum(i => i.QuantRegistros);
            createRegistro(b9, "0120", qtd);

            // Summing QuantRegistroUnico over the 0140 list gates 0145, 0150, 0190, 0200, 0400 and
            // 0450 together. An empty list gives 0 and skips all of them.
            qtd = bloco0.R0140.Sum(i => i.QuantRegistroUnico);
            if (qtd.isGreaterThanZero())
            {
                createRegistro(b9, "0140", qtd);

                qtd = bloco0.R0140.Sum(i => i.R0145.QuantRegistros);
                createRegistro(b9, "0145", qtd);

                // Children are summed across every 0140 entry. With two 0140 entries whose R0150
                // items report 3 and 2 in total, the single 0150 line gets 3 + 2 = 5.
                qtd = bloco0.R0140.Sum(i => i.R0150.Sum(j => j.QuantRegistros));
                createRegistro(b9, "0150", qtd);

                qtd = bloco0.R0140.Sum(i => i.R0190.Sum(j => j.QuantRegistros));
                createRegistro(b9, "0190", qtd);

                qtd = bloco0.R0140.Sum(i => i.R0200.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "0200", qtd);

                    // This is a three-level sum over 0140, then 0200, then 0205. R0206 and R0208
                    // are single objects per 0200, so below they are read per 0200 entry without
                    // an inner Sum.
                    qtd = bloco0.R0140.Sum(i => i.R0200.Sum(j => j.R0205.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "0205", qtd);

                    qtd = bloco0.R0140.Sum(i => i.R0200.Sum(j => j.R0206.QuantRegistros));
                    createRegistro(b9, "0206", qtd);

                    qtd = bloco0.R0140.Sum(i => i.R0200.Sum(j => j.R0208.QuantRegistros));
                    createRegistro(b9, "0208", qtd);
                }

                // 0400 and 0450 hang from 0140 but sit outside the 0200 gate, so they are counted
                // whenever any 0140 was counted.
                qtd = bloco0.R0140.Sum(i => i.R0400.Sum(j => j.QuantRegistros));
                createRegistro(b9, "0400", qtd);

                qtd = bloco0.R0140.Sum(i => i.R0450.Sum(j => j.QuantRegistros));
                createRegistro(b9, "0450", qtd);
            }

            // 0500 and 0600 are top-level lists of block 0 and are counted regardless of the 0140
            // gate.
            qtd = bloco0.R0500.Sum(i => i.QuantRegistros);
            createRegistro(b9, "0500", qtd);

            qtd = bloco0.R0600.Sum(i => i.QuantRegistros);
            createRegistro(b9, "0600", qtd);

            qtd = bloco0.R0900.QuantRegistros;
            createRegistro(b9, "0900", qtd);

            qtd = bloco0.R0990.QuantRegistros;
            createRegistro(b9, "0990", qtd);
        }

        /// <summary>
        /// Every child register of block C hangs from C010, so the C010 QuantRegistroUnico total
        /// gates all of them. Inside that gate, each parent family (C100, C180, C190, C380, C395,
        /// C400, C490, C500, C600, C800, C860) gates its own children the same way. C001 and C990
        /// sit outside and are always passed to createRegistro.
        /// </summary>
        private static void countRegistrosBlocoC(Bloco9 b9, BlocoC blocoC)
        {

            int qtd = 0;

            qtd = blocoC.C001.QuantRegistros;
            createRegistro(b9, "C001", qtd);

            // An empty C010 list sums to 0, so no child line is added and only C001 and C990 can
            // appear for this block.
            qtd = blocoC.C010.Sum(i => i.QuantRegistroUnico);
            if (qtd.isGreaterThanZero())
            {
                createRegistro(b9, "C010", qtd);

                // Each family sum walks from C010 to the parent list to the child list and adds
                // across all C010 entries, so one 9900 line covers every occurrence in the block.
                qtd = blocoC.C010.Sum(i => i.C100.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C100", qtd);

                    qtd = blocoC.C010.Sum(i => i.C100.Sum(j => j.C110.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C110", qtd);

                    qtd = blocoC.C010.Sum(i => i.C100.Sum(j => j.C111.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C111", qtd);

                    qtd = blocoC.C010.Sum(i => i.C100.Sum(j => j.C120.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C120", qtd);

                    qtd = blocoC.C010.Sum(i => i.C100.Sum(j => j.C170.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C170", qtd);

                    qtd = blocoC.C010.Sum(i => i.C100.Sum(j => j.C175.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C175", qtd);
                }

                qtd = blocoC.C010.Sum(i => i.C180.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C180", qtd);

                    qtd = blocoC.C010.Sum(i => i.C180.Sum(j => j.C181.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C181", qtd);

                    qtd = blocoC.C010.Sum(i => i.C180.Sum(j => j.C185.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C185", qtd);

                    qtd = blocoC.C010.Sum(i => i.C180.Sum(j => j.C188.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C188", qtd);
                }

                qtd = blocoC.C010.Sum(i => i.C190.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C190", qtd);

                    qtd = blocoC.C010.Sum(i => i.C190.Sum(j => j.C191.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C191", qtd);

                    qtd = blocoC.C010.Sum(i => i.C190.Sum(j => j.C195.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C195", qtd);

                    qtd = blocoC.C010.Sum(i => i.C190.Sum(j => j.C198.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C198", qtd);

                    qtd = blocoC.C010.Sum(i => i.C190.Sum(j => j.C199.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C199", qtd);
                }

                qtd = blocoC.C010.Sum(i => i.C380.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C380", qtd);

                    qtd = blocoC.C010.Sum(i => i.C380.Sum(j => j.C381.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C381", qtd);

                    qtd = blocoC.C010.Sum(i => i.C380.Sum(j => j.C385.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C385", qtd);
                }

                qtd = blocoC.C010.Sum(i => i.C395.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C395", qtd);

                    qtd = blocoC.C010.Sum(i => i.C395.Sum(j => j.C396.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C396", qtd);
                }

                qtd = blocoC.C010.Sum(i => i.C400.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C400", qtd);

                    // C405 is a third-level parent under C400. C481 and C485 are summed four
                    // levels deep and only when C405 was counted, while C489 hangs directly under
                    // C400 and is counted whenever C400 is.
                    qtd = blocoC.C010.Sum(i => i.C400.Sum(j => j.C405.Sum(k => k.QuantRegistroUnico)));
                    if (qtd.isGreaterThanZero())
                    {
                        createRegistro(b9, "C405", qtd);

                        qtd = blocoC.C010.Sum(i => i.C400.Sum(j => j.C405.Sum(k => k.C481.Sum(l => l.QuantRegistros))));
                        createRegistro(b9, "C481", qtd);

                        qtd = blocoC.C010.Sum(i => i.C400.Sum(j => j.C405.Sum(k => k.C485.Sum(l => l.QuantRegistros))));
                        createRegistro(b9, "C485", qtd);
                    }

                    qtd = blocoC.C010.Sum(i => i.C400.Sum(j => j.C489.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C489", qtd);
                }

                qtd = blocoC.C010.Sum(i => i.C490.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C490", qtd);

                    qtd = blocoC.C010.Sum(i => i.C490.Sum(j => j.C491.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C491", qtd);

                    qtd = blocoC.C010.Sum(i => i.C490.Sum(j => j.C495.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C495", qtd);

                    qtd = blocoC.C010.Sum(i => i.C490.Sum(j => j.C499.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C499", qtd);
                }

                qtd = blocoC.C010.Sum(i => i.C500.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C500", qtd);

                    qtd = blocoC.C010.Sum(i => i.C500.Sum(j => j.C501.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C501", qtd);

                    qtd = blocoC.C010.Sum(i => i.C500.Sum(j => j.C505.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C505", qtd);

                    qtd = blocoC.C010.Sum(i => i.C500.Sum(j => j.C509.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C509", qtd);
                }

                qtd = blocoC.C010.Sum(i => i.C600.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C600", qtd);

                    qtd = blocoC.C010.Sum(i => i.C600.Sum(j => j.C601.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C601", qtd);

                    qtd = blocoC.C010.Sum(i => i.C600.Sum(j => j.C605.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C605", qtd);

                    qtd = blocoC.C010.Sum(i => i.C600.Sum(j => j.C609.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C609", qtd);
                }

                qtd = blocoC.C010.Sum(i => i.C800.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C800", qtd);

                    qtd = blocoC.C010.Sum(i => i.C800.Sum(j => j.C810.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C810", qtd);

                    qtd = blocoC.C010.Sum(i => i.C800.Sum(j => j.C820.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C820", qtd);

                    qtd = blocoC.C010.Sum(i => i.C800.Sum(j => j.C830.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C830", qtd);
                }

                qtd = blocoC.C010.Sum(i => i.C860.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "C860", qtd);

                    qtd = blocoC.C010.Sum(i => i.C860.Sum(j => j.C870.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C870", qtd);

                    qtd = blocoC.C010.Sum(i => i.C860.Sum(j => j.C880.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C880", qtd);

                    qtd = blocoC.C010.Sum(i => i.C860.Sum(j => j.C890.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "C890", qtd);
                }
            }

            // C990 lies outside the C010 gate, so it is counted even when no C010 exists.
            qtd = blocoC.C990.QuantRegistros;
            createRegistro(b9, "C990", qtd);
        }

        /// <summary>
        /// Only the opening and closing registers of block F are read; nothing else in BlocoF
        /// contributes a 9900 line.
        /// </summary>
        private static void countRegistrosBlocoF(Bloco9 b9, BlocoF blocoF)
        {
            int qtd = 0;

            qtd = blocoF.F001.QuantRegistros;
            createRegistro(b9, "F001", qtd);

            qtd = blocoF.F990.QuantRegistros;
            createRegistro(b9, "F990", qtd);
        }

        /// <summary>
        /// M200 and M600 are single objects whose QuantRegistroUnico gates their lists. The lists
        /// M100, M400, M500 and M800 gate their children by their own QuantRegistroUnico sums.
        /// M300, M350 and M700 have no children here and are counted directly.
        /// </summary>
        private static void countRegistrosBlocoM(Bloco9 b9, BlocoM blocoM)
        {
            int qtd = 0;

            qtd = blocoM.M001.QuantRegistros;
            createRegistro(b9, "M001", qtd);

            qtd = blocoM.M100.Sum(i => i.QuantRegistroUnico);
            if (qtd.isGreaterThanZero())
            {
                createRegistro(b9, "M100", qtd);

                qtd = blocoM.M100.Sum(i => i.M105.Sum(j => j.QuantRegistros));
                createRegistro(b9, "M105", qtd);

                qtd = blocoM.M100.Sum(i => i.M110.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "M110", qtd);

                    qtd = blocoM.M100.Sum(i => i.M110.Sum(j => j.M115.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "M115", qtd);
                }
            }

            // M200 is a single object, so its total is read directly instead of summed.
            qtd = blocoM.M200.QuantRegistroUnico;
            if (qtd.isGreaterThanZero())
            {
                createRegistro(b9, "M200", qtd);

                // M205 sits under M200 but outside the M210 gate.
                qtd = blocoM.M200.M205.Sum(i => i.QuantRegistros);
                createRegistro(b9, "M205", qtd);

                qtd = blocoM.M200.M210.Sum(i => i.QuantRegistroUnico);
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "M210", qtd);

                    // M211 is a single object per M210 entry, so it is read per entry without an
                    // inner Sum. M230 below lies inside the M210 gate but outside the M220 gate.
                    qtd = blocoM.M200.M210.Sum(i => i.M211.QuantRegistros);
                    createRegistro(b9, "M211", qtd);

                    qtd = blocoM.M200.M210.Sum(i => i.M215.Sum(j => j.QuantRegistros));
                    createRegistro(b9, "M215", qtd);

                    qtd = blocoM.M200.M210.Sum(i => i.M220.Sum(j => j.QuantRegistroUnico));
                    if (qtd.isGreaterThanZero())
                    {
                        createRegistro(b9, "M220", qtd);

                        qtd = blocoM.M200.M210.Sum(i => i.M220.Sum(j => j.M225.Sum(k => k.QuantRegistros)));
                        createRegistro(b9, "M225", qtd);
                    }

                    qtd = blocoM.M200.M210.Sum(i => i.M230.Sum(j => j.QuantRegistros));
                    createRegistro(b9, "M230", qtd);
                }

                // OldM210Ver4 is counted separately under the same code strings. When both it and
                // M210 hold entries, separate 9900 lines for M210, M211, M220, M225 and M230 are
                // appended instead of one combined line per code.
                qtd = blocoM.M200.OldM210Ver4.Sum(i => i.QuantRegistroUnico);
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "M210", qtd);

                    qtd = blocoM.M200.OldM210Ver4.Sum(i => i.M211.QuantRegistros);
                    createRegistro(b9, "M211", qtd);

                    qtd = blocoM.M200.OldM210Ver4.Sum(i => i.M220.Sum(j => j.QuantRegistroUnico));
                    if (qtd.isGreaterThanZero())
                    {
                        createRegistro(b9, "M220", qtd);

                        qtd = blocoM.M200.OldM210Ver4.Sum(i => i.M220.Sum(j => j.M225.Sum(k => k.QuantRegistros)));
                        createRegistro(b9, "M225", qtd);
                    }

                    qtd = blocoM.M200.OldM210Ver4.Sum(i => i.M230.Sum(j => j.QuantRegistros));
                    createRegistro(b9, "M230", qtd);
                }
            }

            qtd = blocoM.M300.Sum(i => i.QuantRegistros);
            createRegistro(b9, "M300", qtd);

            // M350 is a single object, so its QuantRegistros is used as is.
            qtd = blocoM.M350.QuantRegistros;
            createRegistro(b9, "M350", qtd);

            qtd = blocoM.M400.Sum(i => i.QuantRegistroUnico);
            if (qtd.isGreaterThanZero())
            {
                createRegistro(b9, "M400", qtd);

                qtd = blocoM.M400.Sum(i => i.M410.Sum(j => j.QuantRegistros));
                createRegistro(b9, "M410", qtd);
            }

            qtd = blocoM.M500.Sum(i => i.QuantRegistroUnico);
            if (qtd.isGreaterThanZero())
            {
                createRegistro(b9, "M500", qtd);

                qtd = blocoM.M500.Sum(i => i.M505.Sum(j => j.QuantRegistros));
                createRegistro(b9, "M505", qtd);

                qtd = blocoM.M500.Sum(i => i.M510.Sum(j => j.QuantRegistroUnico));
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "M510", qtd);

                    qtd = blocoM.M500.Sum(i => i.M510.Sum(j => j.M515.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "M515", qtd);
                }
            }

            qtd = blocoM.M600.QuantRegistroUnico;
            if (qtd.isGreaterThanZero())
            {
                createRegistro(b9, "M600", qtd);

                qtd = blocoM.M600.M605.Sum(i => i.QuantRegistros);
                createRegistro(b9, "M605", qtd);

                qtd = blocoM.M600.M610.Sum(i => i.QuantRegistroUnico);
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "M610", qtd);

                    qtd = blocoM.M600.M610.Sum(i => i.M611.QuantRegistros);
                    createRegistro(b9, "M611", qtd);

                    qtd = blocoM.M600.M610.Sum(i => i.M615.Sum(j => j.QuantRegistros));
                    createRegistro(b9, "M615", qtd);

                    qtd = blocoM.M600.M610.Sum(i => i.M620.Sum(j => j.QuantRegistroUnico));
                    if (qtd.isGreaterThanZero())
                    {
                        createRegistro(b9, "M620", qtd);

                        qtd = blocoM.M600.M610.Sum(i => i.M620.Sum(j => j.M625.Sum(k => k.QuantRegistros)));
                        createRegistro(b9, "M625", qtd);
                    }

                    qtd = blocoM.M600.M610.Sum(i => i.M630.Sum(j => j.QuantRegistros));
                    createRegistro(b9, "M630", qtd);
                }

                // As with OldM210Ver4, this list produces its own M610, M611, M620, M625 and M630
                // lines, separate from those of M610.
                qtd = blocoM.M600.OldM610Ver4.Sum(i => i.QuantRegistroUnico);
                if (qtd.isGreaterThanZero())
                {
                    createRegistro(b9, "M610", qtd);

                    qtd = blocoM.M600.OldM610Ver4.Sum(i => i.M611.QuantRegistros);
                    createRegistro(b9, "M611", qtd);

                    qtd = blocoM.M600.OldM610Ver4.Sum(i => i.M620.Sum(j => j.QuantRegistroUnico));
                    if (qtd.isGreaterThanZero())
                    {
                        createRegistro(b9, "M620", qtd);

                        qtd = blocoM.M600.OldM610Ver4.Sum(i => i.M620.Sum(j => j.M625.Sum(k => k.QuantRegistros)));
                        createRegistro(b9, "M625", qtd);
                    }

                    qtd = blocoM.M600.OldM610Ver4.Sum(i => i.M630.Sum(j => j.QuantRegistros));
                    createRegistro(b9, "M630", qtd);
                }
            }

            qtd = blocoM.M700.Sum(i => i.QuantRegistros);
            createRegistro(b9, "M700", qtd);

            // M810 is counted only when the M800 list has a total that passes isGreaterThanZero.
            qtd = blocoM.M800.Sum(i => i.QuantRegistroUnico);
            if (qtd.isGreaterThanZero())
            {
                createRegistro(b9, "M800", qtd);

                qtd = blocoM.M800.Sum(i => i.M810.Sum(j => j.QuantRegistros));
                createRegistro(b9, "M810", qtd);
            }

            qtd = blocoM.M990.QuantRegistros;
            createRegistro(b9, "M990", qtd);
        }

        /// <summary>
        /// 1010 gates 1011, while 1001, 1050 and 1990 are counted directly.
        /// </summary>
        private static void countRegistrosBloco1(Bloco9 b9, Bloco1 bloco1)
        {
            int qtd = 0;

            qtd = bloco1.R1001.QuantRegistros;
            createRegistro(b9, "1001", qtd);

            qtd = bloco1.R1010.Sum(i => i.QuantRegistroUnico);
            if (qtd.isGreaterThanZero())
            {
                createRegistro(b9, "1010", qtd);

                qtd = bloco1.R1010.Sum(i => i.R1011.Sum(j => j.QuantRegistros));
                createRegistro(b9, "1011", qtd);
            }
            qtd = bloco1.R1050.Sum(i => i.QuantRegistros);
            createRegistro(b9, "1050", qtd);

            qtd = bloco1.R1990.QuantRegistros;
            createRegistro(b9, "1990", qtd);
        }

        /// <summary>
        /// Must run last in loadRegistro9900, because the 9900 total sums the entries already added
        /// by every other block.
        /// </summary>
        private static void countRegistrosBloco9(Bloco9 b9)
        {
            int qtd = 0;

            // 9001 is counted from the register created earlier by loadRegistro9001.
            qtd = b9.R9001.QuantRegistros;
            createRegistro(b9, "9001", qtd);

            //fixo
            createRegistro(b9, "9990", 1);

            //fixo
            createRegistro(b9, "9999", 1);

            // Sums QuantRegistros over all 9900 entries present so far, then adds 1 for the 9900
            // line this call is about to append for itself. If the existing entries sum to 30, the
            // 9900 line reports 31.
            qtd = b9.R9900.Sum(i => i.QuantRegistros);
            qtd = qtd + 1;
            createRegistro(b9, "9900", qtd);
        }

        private static void loadRegistro9900(Bloco9 b9, SpedEFD sped)
        {
            try
            {
                // The call order fixes the order of 9900 lines: block 0, C, F, M, 1, then 9.
                countRegistrosBloco0(b9, sped.Bloco0);
                countRegistrosBlocoC(b9, sped.BlocoC);
                countRegistrosBlocoF(b9, sped.BlocoF);
                countRegistrosBlocoM(b9, sped.BlocoM);
                countRegistrosBloco1(b9, sped.Bloco1);
                countRegistrosBloco9(b9);

            }
            catch (Exception err)
            {
                // A failure in one block skips the counting of the blocks after it. Entries
                // already added stay in R9900.
                SpedBLL.customException(b9.R9900, err);
            }
        }

        /// <summary>
        /// Creates 9990 with only its code; loadBloco9 fills its total after all four registers
        /// exist.
        /// </summary>
        private static void loadRegistro9990(Bloco9 b9)
        {
            try
            {
                Registro9990 r9990 = new Registro9990()
                {
                    REG_001 = "9990"
                };
                b9.R9990 = r9990;
            }
            catch (Exception err)
            {
                SpedBLL.customException(b9.R9990, err);
            }
        }

        /// <summary>
        /// Creates 9999 with only its code; loadBloco9 sets QTD_LIN_002 afterwards from
        /// sped.QuantRegistros.
        /// </summary>
        private static void loadRegistro9999(Bloco9 b9)
        {
            try
            {
                Registro9999 r9999 = new Registro9999()
                {
                    REG_001 = "9999"
                };
                b9.R9999 = r9999;
            }
            catch (Exception err)
            {
                SpedBLL.customException(b9.R9999, err);
            }
        }

        /// <summary>
        /// Writes 9001, then the whole 9900 list, then 9990 and 9999. Each writer catches its own
        /// exceptions, and each skips a register whose REG_001 is empty.
        /// </summary>
        public static void writeBloco9(StreamWriter file, Bloco9 b9)
        {
            try
            {
                writeRegistro9001(file, b9.R9001);
                writeRegistro9900(file, b9.R9900);
                writeRegistro9990(file, b9.R9990);
                writeRegistro9999(file, b9.R9999);

            }
            catch (Exception err)
            {
                SpedBLL.customException(b9, err);
            }
        }

        /// <summary>
        /// Builds one line in a StringBuilder with writeSPEDField: the register code first, then
        /// the remaining fields in field order. A register with an empty REG_001 produces no line.
        /// </summary>
        private static void writeRegistro9001(StreamWriter file, Registro9001 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder str = new StringBuilder();
                    str.writeSPEDField(reg.REG_001, true, 4);
                    str.writeSPEDField(reg.IND_MOV_002);
                    // WriteLine on a StringBuilder writes its ToString text followed by the
                    // writer's line terminator.
                    file.WriteLine(str);
                }
            }
            catch (Exception err)
            {
                SpedBLL.customException(reg, err);
            }
        }

        private static void writeRegistro9900(StreamWriter file, List<Registro9900> lr)
        {
            try
            {
                // Writes one line per entry in list order. An entry with an empty REG_001 is
                // skipped on its own, and the rest are still written.
                foreach (Registro9900 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder str = new StringBuilder();
                        str.writeSPEDField(reg.REG_001, true, 4);
                        str.writeSPEDField(reg.REG_BLC_002, false, 4);
                        str.writeSPEDField(reg.QTD_REG_BLC_003);
                        file.WriteLine(str);
                    }
                }
            }
            catch (Exception err)
            {
                SpedBLL.customException(lr, err);
            }
        }

        private static void writeRegistro9990(StreamWriter file, Registro9990 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder str = new StringBuilder();
                    str.writeSPEDField(reg.REG_001, true, 4);
                    // QTD_LIN_9_002 is only set by loadBloco9, so a Bloco9 built elsewhere writes
                    // whatever value the field holds.
                    str.writeSPEDField(reg.QTD_LIN_9_002);
                    file.WriteLine(str);
                }
            }
            catch (Exception err)
            {
                SpedBLL.customException(reg, err);
            }
        }

        private static void writeRegistro9999(StreamWriter file, Registro9999 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder str = new StringBuilder();
                    str.writeSPEDField(reg.REG_001, true, 4);
                    // QTD_LIN_002 is likewise only set by loadBloco9, from sped.QuantRegistros.
                    str.writeSPEDField(reg.QTD_LIN_002);
                    file.WriteLine(str);
                }
            }
            catch (Exception err)
            {
                SpedBLL.customException(reg, err);
            }
        }
    }
}
