/*
 * Builds and writes block 9 of an EFD ICMS/IPI SPED file, the block that reports how many lines
 * each record code has. loadBloco9 first creates the 9001 opening record. loadRegistro9900 then
 * walks blocks 0, B, C, D, E, G, H, K, 1 and 9 in that order and appends one 9900 entry per record
 * code with a positive count. Empty 9990 and 9999 records come last, and their line totals are
 * filled in once the block is attached to the SpedEFD. writeBloco9 later emits 9001, each 9900
 * line in list order, then 9990 and 9999 to a StreamWriter, and every step hands its failures to
 * SpedBLL.customException along with the record being built or written.
 */
using Entity;
using Entity.Enumerators;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using System.IO;
using System.Linq;
using Util;
using Util.Extensions;
using static Entity.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// All members are static and receive the Bloco9 under construction as an argument, so no state
    /// is kept between calls except what is stored on the SpedEFD passed in.
    /// </summary>
    public class Bloco9BLL
    {
        /// <summary>
        /// The order of the four loads matters. countRegistrosBloco9, reached through
        /// loadRegistro9900, reads b9.R9001, so 9001 must exist before counting starts. 9990 and
        /// 9999 are only created after counting, which is why block 9's own count enters them as
        /// literal 1s instead of reading them.
        /// </summary>
        public static void loadBloco9(SpedEFD sped)
        {
            try
            {
                Bloco9 b9 = new Bloco9();

                loadRegistro9001(b9);
                loadRegistro9900(b9, sped);
                loadRegistro9990(b9);
                loadRegistro9999(b9);

                // When no 9900 entry was collected, the 9001 indicator is switched from the
                // BlocoComDados value set in loadRegistro9001 to BlocoSemDados. Otherwise it stays
                // as first set.
                if (!b9.R9900.Any())
                    b9.R9001.IND_MOV_002 = Entity.Enumerators.IndicadorMovimento.BlocoSemDados.toInt();

                // b9 is attached to sped before the totals are read, so sped.QuantRegistros below
                // is taken with this block 9 already in place. The 9990 total comes from b9's own
                // count.
                sped.Bloco9 = b9;
                sped.Bloco9.R9990.QTD_LIN_9_002 = b9.QuantRegistros;
                sped.Bloco9.R9999.QTD_LIN_002 = sped.QuantRegistros;
            }
            catch (Exception ex)
            {
                // A fresh empty Bloco9 is handed to the handler instead of b9. If the failure came
                // before the assignment to sped.Bloco9, sped keeps whatever block 9 it had before.
                SpedBLL.customException(new Bloco9(), ex);
            }
        }

        /// <summary>
        /// Always marks the block as having data. loadBloco9 may change this to BlocoSemDados after
        /// counting.
        /// </summary>
        static void loadRegistro9001(Bloco9 b9)
        {
            try
            {
                int IndicadorMovimento = Entity.Enumerators.IndicadorMovimento.BlocoComDados.toInt();

                Registro9001 r = new Registro9001
                {
                    REG_001 = "9001",
                    IND_MOV_002 = IndicadorMovimento,
                };

                b9.R9001 = r;
            }
            catch(Exception ex)
            {
                // b9.R9001 may still be unset here if the exception came before the assignment.
                SpedBLL.customException(b9.R9001, ex);
            }
        }
        /// <summary>
        /// Every 9900 entry passes through here, and counts that fail isGreaterThanZero are
        /// dropped. Because of this, callers such as the C990, H001 and block 1 counts pass their
        /// totals without a check and still produce no line for zero. Each accepted call appends,
        /// so entries appear in call order, and a code counted twice would produce two lines rather
        /// than one merged total.
        /// </summary>
        static void createRegistro (Bloco9 b9, string reg, int qtd)
        {
            if (qtd.isGreaterThanZero())
            {
                // REG_001 is always the 9900 code. REG_BLC_002 carries the code of the record
                // being counted and QTD_REG_BLC_003 its total.
                Registro9900 r = new Registro9900
                {
                    REG_001 = "9900",
                    REG_BLC_002 = reg,
                    QTD_REG_BLC_003 = qtd,
                };

                b9.R9900.Add(r);
            }
        }
        /// <summary>
        /// Single records contribute their QuantRegistros and list records their Count. The code
        /// comes from the record itself; for lists it comes from the first element, which exists
        /// because Count was checked just before.
        /// </summary>
        static void countRegistrosBloco0(Bloco9 b9, SpedEFD sped)
        {
            if (sped.Bloco0.b0000.QuantRegistros.isNotZero()) createRegistro(b9, sped.Bloco0.b0000.REG_001, sped.Bloco0.b0000.QuantRegistros);
            if (sped.Bloco0.b0001.QuantRegistros.isNotZero()) createRegistro(b9, sped.Bloco0.b0001.REG_001, sped.Bloco0.b0001.QuantRegistros);
            if (sped.Bloco0.b0002.QuantRegistros.isNotZero()) createRegistro(b9, sped.Bloco0.b0002.REG_001, sped.Bloco0.b0002.QuantRegistros);
            if (sped.Bloco0.b0005.QuantRegistros.isNotZero()) createRegistro(b9, sped.Bloco0.b0005.REG_001, sped.Bloco0.b0005.QuantRegistros);
            if (sped.Bloco0.b0100.QuantRegistros.isNotZero()) createRegistro(b9, sped.Bloco0.b0100.REG_001, sped.Bloco0.b0100.QuantRegistros);
            if (sped.Bloco0.b0150.Count.isNotZero()) createRegistro(b9, sped.Bloco0.b0150.FirstOrDefault().REG_001, sped.Bloco0.b0150.Count);
            if (sped.Bloco0.b0190.Count.isNotZero()) createRegistro(b9, sped.Bloco0.b0190.FirstOrDefault().REG_001, sped.Bloco0.b0190.Count);
            // 0206 and 0220 hang under each 0200, so they are only counted when at least one 0200
            // exists, and their totals span all 0200 items.
            if (sped.Bloco0.b0200.Count.isNotZero())
            {
                createRegistro(b9, sped.Bloco0.b0200.FirstOrDefault().REG_001, sped.Bloco0.b0200.Count);

                // v0206 and v0220 only hold a code and a sum and are never added to b9;
                // createRegistro builds the real entries. Example: two 0200 items whose
                // Registro0206 report 1 and 0 and whose 0220 lists hold 2 and 3 items give 0206 =
                // 1 and 0220 = 5.
                Registro9900 v0206 = new Registro9900
                {
                    REG_BLC_002 = "0206",
                    QTD_REG_BLC_003 = sped.Bloco0.b0200.Sum(i => i.Registro0206.QuantRegistros),
                };

                Registro9900 v0220 = new Registro9900
                {
                    REG_BLC_002 = "0220",
                    QTD_REG_BLC_003 = sped.Bloco0.b0200.Sum(i => i.Lista_Registro0220.Count)
                };

                // Appended right after the 0200 entry, with 0206 before 0220, so the child codes
                // follow their parent in the 9900 list.
                if (v0206.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, v0206.REG_BLC_002, v0206.QTD_REG_BLC_003);
                if (v0220.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, v0220.REG_BLC_002, v0220.QTD_REG_BLC_003);
            }
            if (sped.Bloco0.b0400.Count.isNotZero()) createRegistro(b9, sped.Bloco0.b0400.FirstOrDefault().REG_001, sped.Bloco0.b0400.Count);
            if (sped.Bloco0.b0450.Count.isNotZero()) createRegistro(b9, sped.Bloco0.b0450.FirstOrDefault().REG_001, sped.Bloco0.b0450.Count);
            if (sped.Bloco0.b0460.Count.isNotZero()) createRegistro(b9, sped.Bloco0.b0460.FirstOrDefault().REG_001, sped.Bloco0.b0460.Count);
            // 0990 is counted last, so its 9900 line follows every other block 0 code.
            if (sped.Bloco0.b0990.QuantRegistros.isNotZero()) createRegistro(b9, sped.Bloco0.b0990.REG_001, sped.Bloco0.b0990.QuantRegistros);
        }
        /// <summary>
        /// Block B uses the same pattern as block 0. Lists (b020, b030, b350, b420, b440, b460) are
        /// counted by Count and single records (b001, b470, b500, b990) by QuantRegistros, and no
        /// record below these is counted.
        /// </summary>
        static void countRegistrosBlocoB(Bloco9 b9, SpedEFD sped)
        {
            if (sped.BlocoB.b001.QuantRegistros.isNotZero()) createRegistro(b9, sped.BlocoB.b001.REG_001, sped.BlocoB.b001.QuantRegistros);

            if (sped.BlocoB.b020.Count.isNotZero())
            {
                createRegistro(b9, sped.BlocoB.b020.FirstOrDefault().REG_001, sped.BlocoB.b020.Count);
            }

            if (sped.BlocoB.b030.Count.isNotZero())
            {
                createRegistro(b9, sped.BlocoB.b030.FirstOrDefault().REG_001, sped.BlocoB.b030.Count);
            }

            if (sped.BlocoB.b350.Count.isNotZero())
            {
                createRegistro(b9, sped.BlocoB.b350.FirstOrDefault().REG_001, sped.BlocoB.b350.Count);
            }

            if (sped.BlocoB.b420.Count.isNotZero()) createRegistro(b9, sped.BlocoB.b420.FirstOrDefault().REG_001, sped.BlocoB.b420.Count);
            if (sped.BlocoB.b440.Count.isNotZero()) createRegistro(b9, sped.BlocoB.b440.FirstOrDefault().REG_001, sped.BlocoB.b440.Count);
            if (sped.BlocoB.b460.Count.isNotZero()) createRegistro(b9, sped.BlocoB.b460.FirstOrDefault().REG_001, sped.BlocoB.b460.Count);
            if (sped.BlocoB.b470.QuantRegistros.isNotZero()) createRegistro(b9, sped.BlocoB.b470.REG_001, sped.BlocoB.b470.QuantRegistros);

            if (sped.BlocoB.b500.QuantRegistros.isNotZero())
            {
                createRegistro(b9, sped.BlocoB.b500.REG_001, sped.BlocoB.b500.QuantRegistros);
            }

            if (sped.BlocoB.b990.QuantRegistros.isNotZero()) createRegistro(b9, sped.BlocoB.b990.REG_001, sped.BlocoB.b990.QuantRegistros);
        }
        /// <summary>
        /// Takes BlocoC directly instead of the SpedEFD. Children of C100 are summed across all
        /// C100 records, and grandchildren (C113 under C110, C180 and C181 under C170) are summed
        /// across all of their parents.
        /// </summary>
        static void countRegistrosBlocoC(Bloco9 b9, BlocoC blocoC)
        {
            // quant is reused for each group below and overwritten before every createRegistro
            // call.
            int quant = 0;

            if (blocoC.C001.QuantRegistros.isNotZero()) createRegistro(b9, blocoC.C001.REG_001, blocoC.C001.QuantRegistros);

            if (blocoC.C100.Count.isNotZero())
            {
                createRegistro(b9, blocoC.C100.FirstOrDefault().REG_001, blocoC.C100.Count);


                // These Registro9900 objects only carry a code and a total until the checks below
                // and are never added to b9 themselves. C101 is a single record per C100 summed by
                // QuantRegistros; the others are lists summed by Count.
                Registro9900 c101 = new Registro9900
                {
                    REG_BLC_002 = "C101",
                    QTD_REG_BLC_003 = blocoC.C100.Sum(i => i.C101.QuantRegistros),
                };

                Registro9900 c110 = new Registro9900
                {
                    REG_BLC_002 = "C110",
                    QTD_REG_BLC_003 = blocoC.C100.Sum(i => i.C110.Count)
                };

                Registro9900 c113 = new Registro9900
                {
                    REG_BLC_002 = "C113",
                    QTD_REG_BLC_003 = blocoC.C100.Sum(i => i.C110.Sum(j => j.C113.Count))
                };


                // Example: two C100 records holding 3 and 2 C170 items give C170 = 5. If those
                // five C170 items hold 1, 0, 2, 0 and 0 C181 items, C181 = 3.
                Registro9900 c170 = new Registro9900
                {
                    REG_BLC_002 = "C170",
                    QTD_REG_BLC_003 = blocoC.C100.Sum(i => i.C170.Count)
                };

                Registro9900 c180 = new Registro9900
                {
                    REG_BLC_002 = "C180",
                    QTD_REG_BLC_003 = blocoC.C100.Sum(i => i.C170.Sum(j => j.C180.QuantRegistros))
                };

                Registro9900 c181 = new Registro9900
                {
                    REG_BLC_002 = "C181",
                    QTD_REG_BLC_003 = blocoC.C100.Sum(i => i.C170.Sum(j => j.C181.Count))
                };


                Registro9900 c185 = new Registro9900
                {
                    REG_BLC_002 = "C185",
                    QTD_REG_BLC_003 = blocoC.C100.Sum(i => i.C185.Count)
                };

                Registro9900 c186 = new Registro9900
                {
                    REG_BLC_002 = "C186",
                    QTD_REG_BLC_003 = blocoC.C100.Sum(i => i.C186.Count)
                };


                Registro9900 c190 = new Registro9900
                {
                    REG_BLC_002 = "C190",
                    QTD_REG_BLC_003 = blocoC.C100.Sum(i => i.C190.Count)
                };

                Registro9900 c195 = new Registro9900
                {
                    REG_BLC_002 = "C195",
                    QTD_REG_BLC_003 = blocoC.C100.Sum(i => i.C195.Count)
                };


                // Appended after the C100 entry in this fixed order, whatever order the sums were
                // computed in.
                if (c101.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, c101.REG_BLC_002, c101.QTD_REG_BLC_003);
                if (c110.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, c110.REG_BLC_002, c110.QTD_REG_BLC_003);
                if (c113.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, c113.REG_BLC_002, c113.QTD_REG_BLC_003);
                if (c170.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, c170.REG_BLC_002, c170.QTD_REG_BLC_003);
                if (c180.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, c180.REG_BLC_002, c180.QTD_REG_BLC_003);
                if (c181.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, c181.REG_BLC_002, c181.QTD_REG_BLC_003);
                if (c185.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, c185.REG_BLC_002, c185.QTD_REG_BLC_003);
                if (c186.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, c186.REG_BLC_002, c186.QTD_REG_BLC_003);
                if (c190.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, c190.REG_BLC_002, c190.QTD_REG_BLC_003);
                if (c195.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, c195.REG_BLC_002, c195.QTD_REG_BLC_003);
            }

            // C800 is summed by QuantRegistroUnico. Its C810 and C850 children are only looked at
            // when that sum is positive, and C815 only when the C810 sum is too.
            quant = blocoC.C800.Sum(i => i.QuantRegistroUnico);
            if (quant.isGreaterThanZero())
            {
                createRegistro(b9, "C800", quant);
                quant = blocoC.C800.Sum(i => i.C810.Sum(j => j.QuantRegistroUnico));
                if (quant.isGreaterThanZero())
                {
                    createRegistro(b9, "C810", quant);
                    quant = blocoC.C800.Sum(i => i.C810.Sum(j => j.C815.QuantRegistros));
                    // Passed without a check of its own; createRegistro drops the C815 entry if
                    // the sum is zero, and the same holds for C850 below.
                    createRegistro(b9, "C815", quant);
                }
                quant = blocoC.C800.Sum(i => i.C850.Sum(j => j.QuantRegistros));
                createRegistro(b9, "C850", quant);
            }

            // C860 mirrors the C800 group: C870 and its C880 nest the same way, and C890 hangs
            // directly under C860.
            quant = blocoC.C860.Sum(i => i.QuantRegistroUnico);
            if (quant.isGreaterThanZero())
            {
                createRegistro(b9, "C860", quant);
                quant = blocoC.C860.Sum(i => i.C870.Sum(j => j.QuantRegistroUnico));
                if (quant.isGreaterThanZero())
                {
                    createRegistro(b9, "C870", quant);
                    quant = blocoC.C860.Sum(i => i.C870.Sum(j => j.C880.QuantRegistros));
                    createRegistro(b9, "C880", quant);
                }
                quant = blocoC.C860.Sum(i => i.C890.Sum(j => j.QuantRegistros));
                createRegistro(b9, "C890", quant);
            }


            // C990 is always passed, and a zero count yields no 9900 line.
            quant = blocoC.C990.QuantRegistros;
            createRegistro(b9, "C990", quant);
        }
        /// <summary>
        /// Walks each parent list in turn (D100, D300, D350, D400, D500, D600, D695) together with
        /// its descendants. A child is only examined when its parent list is non-empty, and a
        /// grandchild only when the sum over its own parent type is positive.
        /// </summary>
        static void countRegistrosBlocoD(Bloco9 b9, SpedEFD sped)
        {
            if (sped.BlocoD.d001.QuantRegistros.isNotZero()) createRegistro(b9, sped.BlocoD.d001.REG_001, sped.BlocoD.d001.QuantRegistros);

            if (sped.BlocoD.d100.Count.isNotZero())
            {
                // For each child type under D100, the count is summed over all D100 records. The
                // record code is read from the first child record of that type, or, for a single
                // child, from the first D100.
                createRegistro(b9, sped.BlocoD.d100.FirstOrDefault().REG_001, sped.BlocoD.d100.Count);

                /*d101*/
                if (sped.BlocoD.d100.Sum(i => i.d101.QuantRegistros).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d100.FirstOrDefault().d101.REG_001, sped.BlocoD.d100.Sum(i => i.d101.QuantRegistros));
                /*d110*/
                if (sped.BlocoD.d100.Sum(i => i.d110.Count).isGreaterThanZero())
                {
                    // A positive sum of d110 counts means at least one d110 exists across all D100
                    // records, so First() on the flattened list always finds an element. The same
                    // reasoning covers every First() call in this method.
                    createRegistro(b9, sped.BlocoD.d100.SelectMany(i => i.d110).First().REG_001, sped.BlocoD.d100.Sum(i => i.d110.Count));
                    /*d120*/
                    if (sped.BlocoD.d100.Sum(i => i.d110.Sum(j => j.d120.Count)).isGreaterThanZero())
                        createRegistro(b9, sped.BlocoD.d100.SelectMany(i => i.d110).SelectMany(j => j.d120).First().REG_001, sped.BlocoD.d100.Sum(i => i.d110.Sum(j => j.d120.Count)));
                }
                /*d130*/
                if (sped.BlocoD.d100.Sum(i => i.d130.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d100.SelectMany(i => i.d130).First().REG_001, sped.BlocoD.d100.Sum(i => i.d130.Count));
                /*d140*/
                if (sped.BlocoD.d100.Sum(i => i.d140.QuantRegistros).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d100.FirstOrDefault().d140.REG_001, sped.BlocoD.d100.Sum(i => i.d140.QuantRegistros));
                /*d150*/
                if (sped.BlocoD.d100.Sum(i => i.d150.QuantRegistros).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d100.FirstOrDefault().d150.REG_001, sped.BlocoD.d100.Sum(i => i.d150.QuantRegistros));
                /*160*/
                if (sped.BlocoD.d100.Sum(i => i.d160.Count).isGreaterThanZero())
                {
                    // D161 is a single record on each D160, so its code comes from the first D160
                    // found and its total sums QuantRegistros. D162 is a list and is flattened the
                    // same way as D120.
                    createRegistro(b9, sped.BlocoD.d100.SelectMany(i => i.d160).First().REG_001, sped.BlocoD.d100.Sum(i => i.d160.Count));
                    /*d161*/
                    if (sped.BlocoD.d100.Sum(i => i.d160.Sum(j => j.d161.QuantRegistros)).isGreaterThanZero())
                        createRegistro(b9, sped.BlocoD.d100.SelectMany(i => i.d160).First().d161.REG_001, sped.BlocoD.d100.Sum(i => i.d160.Sum(j => j.d161.QuantRegistros)));
                    /*d162*/
                    if (sped.BlocoD.d100.Sum(i => i.d160.Sum(j => j.d162.Count)).isGreaterThanZero())
                        createRegistro(b9, sped.BlocoD.d100.SelectMany(i => i.d160).SelectMany(j => j.d162).First().REG_001, sped.BlocoD.d100.Sum(i => i.d160.Sum(j => j.d162.Count)));
                }
                /*d170*/
                if (sped.BlocoD.d100.Sum(i => i.d170.QuantRegistros).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d100.FirstOrDefault().d170.REG_001, sped.BlocoD.d100.Sum(i => i.d170.QuantRegistros));
                /*d180*/
                if (sped.BlocoD.d100.Sum(i => i.d180.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d100.SelectMany(i => i.d180).First().REG_001, sped.BlocoD.d100.Sum(i => i.d180.Count));
                /*d190*/
                if (sped.BlocoD.d100.Sum(i => i.d190.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d100.SelectMany(i => i.d190).First().REG_001, sped.BlocoD.d100.Sum(i => i.d190.Count));
                /*195*/
                if (sped.BlocoD.d100.Sum(i => i.d195.Count).isGreaterThanZero())
                {
                    createRegistro(b9, sped.BlocoD.d100.SelectMany(i => i.d195).First().REG_001, sped.BlocoD.d100.Sum(i => i.d195.Count));
                    /*d197*/
                    if (sped.BlocoD.d100.Sum(i => i.d195.Sum(j => j.d197.Count)).isGreaterThanZero())
                        createRegistro(b9, sped.BlocoD.d100.SelectMany(i => i.d195).SelectMany(j => j.d197).First().REG_001, sped.BlocoD.d100.Sum(i => i.d195.Sum(j => j.d197.Count)));
                }
            }

            /*d300*/
            if (sped.BlocoD.d300.Count.isNotZero())
            {
                // D301 and D310 are direct lists under D300, summed across all D300 records.
                createRegistro(b9, sped.BlocoD.d300.FirstOrDefault().REG_001, sped.BlocoD.d300.Count);

                if (sped.BlocoD.d300.Sum(i => i.d301.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d300.SelectMany(i => i.d301).First().REG_001, sped.BlocoD.d300.Sum(i => i.d301.Count));

                if (sped.BlocoD.d300.Sum(i => i.d310.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d300.SelectMany(i => i.d310).First().REG_001, sped.BlocoD.d300.Sum(i => i.d310.Count));
            }

            /*d350*/
            if (sped.BlocoD.d350.Count.isNotZero())
            {
                createRegistro(b9, sped.BlocoD.d350.FirstOrDefault().REG_001, sped.BlocoD.d350.Count);

                if (sped.BlocoD.d350.Sum(i => i.d355.Count).isGreaterThanZero())
                {
                    // D355 carries a single D360 plus lists of D365 and D390, and D370 sits one
                    // level further down under D365. Its code is therefore found by flattening
                    // D350 to D355 to D365 to D370.
                    createRegistro(b9, sped.BlocoD.d350.SelectMany(i => i.d355).First().REG_001, sped.BlocoD.d350.Sum(i => i.d355.Count));

                    if (sped.BlocoD.d350.Sum(i => i.d355.Sum(j => j.d360.QuantRegistros)).isGreaterThanZero())
                        createRegistro(b9, sped.BlocoD.d350.SelectMany(i => i.d355).First().d360.REG_001, sped.BlocoD.d350.Sum(i => i.d355.Sum(j => j.d360.QuantRegistros)));

                    if (sped.BlocoD.d350.Sum(i => i.d355.Sum(j => j.d365.Count)).isGreaterThanZero())
                    {
                        createRegistro(b9, sped.BlocoD.d350.SelectMany(i => i.d355).SelectMany(j => j.d365).First().REG_001, sped.BlocoD.d350.Sum(i => i.d355.Sum(j => j.d365.Count)));

                        // Example: one D350 with two D355 records, whose D365 lists hold 1 and 2
                        // items each carrying one D370, gives D365 = 3 and D370 = 3.
                        if (sped.BlocoD.d350.Sum(i => i.d355.Sum(j => j.d365.Sum(k => k.d370.Count))).isGreaterThanZero())
                            createRegistro(b9, sped.BlocoD.d350.SelectMany(i => i.d355).SelectMany(j => j.d365).SelectMany(k => k.d370).First().REG_001, sped.BlocoD.d350.Sum(i => i.d355.Sum(j => j.d365.Sum(k => k.d370.Count))));
                    }

                    if (sped.BlocoD.d350.Sum(i => i.d355.Sum(j => j.d390.Count)).isGreaterThanZero())
                        createRegistro(b9, sped.BlocoD.d350.SelectMany(i => i.d355).SelectMany(j => j.d390).First().REG_001, sped.BlocoD.d350.Sum(i => i.d355.Sum(j => j.d390.Count)));
                }
            }

            /*d400*/
            if (sped.BlocoD.d400.Count.isNotZero())
            {
                createRegistro(b9, sped.BlocoD.d400.FirstOrDefault().REG_001, sped.BlocoD.d400.Count);

                if (sped.BlocoD.d400.Sum(i => i.d410.Count).isGreaterThanZero())
                {
                    // D411 is only counted when some D410 exists, and it is summed across every
                    // D410 of every D400.
                    createRegistro(b9, sped.BlocoD.d400.SelectMany(i => i.d410).First().REG_001, sped.BlocoD.d400.Sum(i => i.d410.Count));

                    if (sped.BlocoD.d400.Sum(i => i.d410.Sum(j => j.d411.Count)).isGreaterThanZero())
                        createRegistro(b9, sped.BlocoD.d400.SelectMany(i => i.d410).SelectMany(j => j.d411).First().REG_001, sped.BlocoD.d400.Sum(i => i.d410.Sum(j => j.d411.Count)));
                }

                if (sped.BlocoD.d400.Sum(i => i.d420.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d400.SelectMany(i => i.d420).First().REG_001, sped.BlocoD.d400.Sum(i => i.d420.Count));


            }


            /*d500*/
            if (sped.BlocoD.d500.Count.isNotZero())
            {
                // D500 and D600 only have direct children, so each child list is summed across its
                // parents with no further nesting.
                createRegistro(b9, sped.BlocoD.d500.FirstOrDefault().REG_001, sped.BlocoD.d500.Count);

                if (sped.BlocoD.d500.Sum(i => i.d510.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d500.SelectMany(i => i.d510).First().REG_001, sped.BlocoD.d500.Sum(i => i.d510.Count));

                if (sped.BlocoD.d500.Sum(i => i.d530.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d500.SelectMany(i => i.d530).First().REG_001, sped.BlocoD.d500.Sum(i => i.d530.Count));

                if (sped.BlocoD.d500.Sum(i => i.d590.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d500.SelectMany(i => i.d590).First().REG_001, sped.BlocoD.d500.Sum(i => i.d590.Count));
            }

            if (sped.BlocoD.d600.Count.isNotZero())
            {
                createRegistro(b9, sped.BlocoD.d600.FirstOrDefault().REG_001, sped.BlocoD.d600.Count);

                if (sped.BlocoD.d600.Sum(i => i.d610.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d600.SelectMany(i => i.d610).First().REG_001, sped.BlocoD.d600.Sum(i => i.d610.Count));

                if (sped.BlocoD.d600.Sum(i => i.d690.Count).isGreaterThanZero())
                    createRegistro(b9, sped.BlocoD.d600.SelectMany(i => i.d690).First().REG_001, sped.BlocoD.d600.Sum(i => i.d690.Count));
            }

            if (sped.BlocoD.d695.Count.isNotZero())
            {
                // D695 nests D697 under D696, following the same two-level pattern as D410 and
                // D411.
                createRegistro(b9, sped.BlocoD.d695.FirstOrDefault().REG_001, sped.BlocoD.d695.Count);

                if (sped.BlocoD.d695.Sum(i => i.d696.Count).isGreaterThanZero())
                {
                    createRegistro(b9, sped.BlocoD.d695.SelectMany(i => i.d696).First().REG_001, sped.BlocoD.d695.Sum(i => i.d696.Count));

                    if (sped.BlocoD.d695.Sum(i => i.d696.Sum(j => j.d697.Count)).isGreaterThanZero())
                        createRegistro(b9, sped.BlocoD.d695.SelectMany(i => i.d696).SelectMany(j => j.d697).First().REG_001, sped.BlocoD.d695.Sum(i => i.d696.Sum(j => j.d697.Count)));
                }
            }

            // D990 is counted last, so it closes block D's run of 9900 lines.
            if (sped.BlocoD.d990.QuantRegistros.isNotZero()) createRegistro(b9, sped.BlocoD.d990.REG_001, sped.BlocoD.d990.QuantRegistros);
        }
        /// <summary>
        /// Block E counts its single records by QuantRegistroUnico. E110, E210 and E310 are single
        /// children of each E100, E200 and E300, and E116, E250 and E316 are lists under those
        /// children, so their totals span all parents.
        /// </summary>
        static void countRegistrosBlocoE(Bloco9 b9, SpedEFD sped)
        {
            if (sped.BlocoE.e001.QuantRegistroUnico.isNotZero()) createRegistro(b9, sped.BlocoE.e001.REG_001, sped.BlocoE.e001.QuantRegistroUnico);

            if (sped.BlocoE.e100.Count.isNotZero())
            {
                createRegistro(b9, sped.BlocoE.e100.FirstOrDefault().REG_001, sped.BlocoE.e100.Count);

                // Example: three E100 records whose E110 each report a QuantRegistroUnico of 1,
                // with E116 lists of 0, 2 and 1 items each reporting 1, give E110 = 3 and E116 =
                // 3.
                Registro9900 e110 = new Registro9900
                {
                    REG_BLC_002 = "E110",
                    QTD_REG_BLC_003 = sped.BlocoE.e100.Sum(i => i.e110.QuantRegistroUnico)
                };
                if (e110.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, e110.REG_BLC_002, e110.QTD_REG_BLC_003);

                Registro9900 e116 = new Registro9900
                {
                    REG_BLC_002 = "E116",
                    QTD_REG_BLC_003 = sped.BlocoE.e100.Sum(i => i.e110.e116.Sum(j => j.QuantRegistroUnico))
                };
                if (e116.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, e116.REG_BLC_002, e116.QTD_REG_BLC_003);
            }

            if (sped.BlocoE.e200.Count.isNotZero())
            {
                // E210 and E250 follow the E110 and E116 pattern: one child per E200 plus a list
                // under that child.
                createRegistro(b9, sped.BlocoE.e200.FirstOrDefault().REG_001, sped.BlocoE.e200.Count);

                Registro9900 e210 = new Registro9900
                {
                    REG_BLC_002 = "E210",
                    QTD_REG_BLC_003 = sped.BlocoE.e200.Sum(i => i.e210.QuantRegistroUnico)
                };
                if (e210.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, e210.REG_BLC_002, e210.QTD_REG_BLC_003);

                Registro9900 e250 = new Registro9900
                {
                    REG_BLC_002 = "E250",
                    QTD_REG_BLC_003 = sped.BlocoE.e200.Sum(i => i.e210.e250.Sum(j => j.QuantRegistroUnico))
                };
                if (e250.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, e250.REG_BLC_002, e250.QTD_REG_BLC_003);
            }

            if (sped.BlocoE.e300.Count.isNotZero())
            {
                createRegistro(b9, sped.BlocoE.e300.FirstOrDefault().REG_001, sped.BlocoE.e300.Count);

                Registro9900 e310 = new Registro9900
                {
                    REG_BLC_002 = "E310",
                    QTD_REG_BLC_003 = sped.BlocoE.e300.Sum(i => i.e310.QuantRegistroUnico)
                };
                if (e310.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, e310.REG_BLC_002, e310.QTD_REG_BLC_003);

                Registro9900 e316 = new Registro9900
                {
                    REG_BLC_002 = "E316",
                    QTD_REG_BLC_003 = sped.BlocoE.e300.Sum(i => i.e310.e316.Sum(j => j.QuantRegistroUnico))
                };
                if (e316.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, e316.REG_BLC_002, e316.QTD_REG_BLC_003);
            }

            if (sped.BlocoE.e500.Count.isNotZero())
            {
                // E510 is a list counted by Count while E520 is a single record counted by
                // QuantRegistroUnico. Both entries follow E500, with E510 first.
                createRegistro(b9, sped.BlocoE.e500.FirstOrDefault().REG_001, sped.BlocoE.e500.Count);

                Registro9900 e510 = new Registro9900
                {
                    REG_BLC_002 = "E510",
                    QTD_REG_BLC_003 = sped.BlocoE.e500.Sum(i => i.e510.Count)
                };

                Registro9900 e520 = new Registro9900
                {
                    REG_BLC_002 = "E520",
                    QTD_REG_BLC_003 = sped.BlocoE.e500.Sum(i => i.e520.QuantRegistroUnico)
                };

                if (e510.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, e510.REG_BLC_002, e510.QTD_REG_BLC_003);
                if (e520.QTD_REG_BLC_003.isGreaterThanZero()) createRegistro(b9, e520.REG_BLC_002, e520.QTD_REG_BLC_003);
            }

            if (sped.BlocoE.e990.QuantRegistroUnico.isNotZero()) createRegistro(b9, sped.BlocoE.e990.REG_001, sped.BlocoE.e990.QuantRegistroUnico);
        }
        /// <summary>
        /// Only the opening and closing records of block G are counted.
        /// </summary>
        static void countRegistrosBlocoG(Bloco9 b9, SpedEFD sped)
        {
            if (sped.BlocoG.g001.QuantRegistroUnico.isNotZero()) createRegistro(b9, sped.BlocoG.g001.REG_001, sped.BlocoG.g001.QuantRegistroUnico);
            if (sped.BlocoG.g990.QuantRegistroUnico.isNotZero()) createRegistro(b9, sped.BlocoG.g990.REG_001, sped.BlocoG.g990.QuantRegistroUnico);
        }
        /// <summary>
        /// Like the block C counter, this takes BlocoH directly and passes H001 and H990
        /// unconditionally, relying on createRegistro to drop zero counts. H010 is only counted
        /// when H005 is positive, and H020 (a list on each H010) and H030 (a single record on each
        /// H010) only when H010 is.
        /// </summary>
        static void countRegistrosBlocoH(Bloco9 b9, BlocoH blocoH)
        {
            int quant = 0;

            quant = blocoH.H001.QuantRegistros;
            createRegistro(b9, "H001", quant);

            quant = blocoH.H005.Sum(i => i.QuantRegistroUnico);
            if (quant.isGreaterThanZero())
            {
                createRegistro(b9, "H005", quant);
                quant = blocoH.H005.Sum(i => i.H010.Sum(j => j.QuantRegistroUnico));
                if (quant.isGreaterThanZero())
                {
                    createRegistro(b9, "H010", quant);
                    quant = blocoH.H005.Sum(i => i.H010.Sum(j => j.H020.Sum(k => k.QuantRegistros)));
                    createRegistro(b9, "H020", quant);
                    quant = blocoH.H005.Sum(i => i.H010.Sum(j => j.H030.QuantRegistros));
                    createRegistro(b9, "H030", quant);
                }
            }

            quant = blocoH.H990.QuantRegistros;
            createRegistro(b9, "H990", quant);
        }
        /// <summary>
        /// Block K gets the same opening-and-closing-only treatment as block G.
        /// </summary>
        static void countRegistrosBlocoK(Bloco9 b9, SpedEFD sped)
        {
            if (sped.BlocoK.k001.QuantRegistroUnico.isNotZero()) createRegistro(b9, sped.BlocoK.k001.REG_001, sped.BlocoK.k001.QuantRegistroUnico);
            if (sped.BlocoK.k990.QuantRegistroUnico.isNotZero()) createRegistro(b9, sped.BlocoK.k990.REG_001, sped.BlocoK.k990.QuantRegistroUnico);
        }
        /// <summary>
        /// Block 1 counts only 1001, 1010, 1600 (summed over its list) and 1990. Each total is
        /// passed without a check, so zero totals leave no line.
        /// </summary>
        static void countRegistrosBloco1(Bloco9 b9, SpedEFD sped)
        {
            int quant = 0;

            quant = sped.Bloco1.R1001.QuantRegistros;
            createRegistro(b9, "1001", quant);

            quant = sped.Bloco1.R1010.QuantRegistros;
            createRegistro(b9, "1010", quant);

            quant = sped.Bloco1.R1600.Sum(i => i.QuantRegistros);
            createRegistro(b9, "1600", quant);

            quant = sped.Bloco1.R1990.QuantRegistros;
            createRegistro(b9, "1990", quant);

        }
        /// <summary>
        /// Runs last, after every other block's entries, so the 9900 sum below covers all of them
        /// plus the 9001, 9990 and 9999 entries just added. Example: if the entries collected so
        /// far report 40, the 9900 entry gets 41.
        /// </summary>
        static void countRegistrosBloco9(Bloco9 b9, SpedEFD sped)
        {
            int quant = 0;

            // Reads R9001, so loadRegistro9001 must already have run.
            quant = b9.R9001.QuantRegistros;
            createRegistro(b9, "9001", quant);

            //Registro 9990 - sempre será 1
            createRegistro(b9, "9990", 1);

            //Registro 9999 - sempre será 1
            createRegistro(b9, "9999", 1);

            //Registro 9900 - sempre será o valor dos registros existentes + 1 (9900)
            quant = b9.R9900.Sum(i => i.QuantRegistros) + 1;
            createRegistro(b9, "9900", quant);
        }

        /// <summary>
        /// The order of the calls here fixes the order of the 9900 lines in the output. If one
        /// counter throws, the entries already appended stay in b9.R9900 and the blocks after it
        /// are not counted.
        /// </summary>
        private static void loadRegistro9900(Bloco9 b9, SpedEFD sped)
        {
            try
            {
                countRegistrosBloco0(b9, sped);
                countRegistrosBlocoB(b9, sped);
                countRegistrosBlocoC(b9, sped.BlocoC);
                countRegistrosBlocoD(b9, sped);
                countRegistrosBlocoE(b9, sped);
                countRegistrosBlocoG(b9, sped);
                countRegistrosBlocoH(b9, sped.BlocoH);
                countRegistrosBlocoK(b9, sped);
                countRegistrosBloco1(b9, sped);
                countRegistrosBloco9(b9, sped);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b9.R9900, ex);
            }

        }
        /// <summary>
        /// Only the code is set here; QTD_LIN_9_002 is filled in by loadBloco9 after b9 is attached
        /// to the SpedEFD.
        /// </summary>
        static void loadRegistro9990(Bloco9 b9)
        {
            try
            {
                Registro9990 r = new Registro9990
                {
                    REG_001 = "9990"
                };

                b9.R9990 = r;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b9.R9990, ex);
            }
        }
        /// <summary>
        /// QTD_LIN_002 is likewise left for loadBloco9, which sets it from sped.QuantRegistros.
        /// </summary>
        static void loadRegistro9999(Bloco9 b9)
        {
            try
            {
                Registro9999 r = new Registro9999
                {
                    REG_001 = "9999"
                };

                b9.R9999 = r;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b9.R9999, ex);
            }
        }

        /// <summary>
        /// Requires loadBloco9 to have run, since every step reads sped.Bloco9. Writes in the fixed
        /// order 9001, 9900, 9990, 9999 and returns the same writer it was given.
        /// </summary>
        public static StreamWriter writeBloco9(StreamWriter file, SpedEFD sped)
        {
            try
            {
                writeRegistro9001(file, sped.Bloco9.R9001);
                writeRegistro9900(file, sped.Bloco9.R9900);
                writeRegistro9990(file, sped);
                writeRegistro9999(file, sped);

            }
            catch (Exception ex)
            {
                SpedBLL.customException(new Bloco9(), ex);
            }
            return file;
        }

        /// <summary>
        /// The line is built in a StringBuilder through the writeSPEDField extension and then
        /// written with a single WriteLine call.
        /// </summary>
        static StreamWriter writeRegistro9001(StreamWriter file, Registro9001 reg)
        {
            try
            {
                System.Text.StringBuilder linha = new System.Text.StringBuilder();

                linha.writeSPEDField(reg.REG_001, true, 4);
                linha.writeSPEDField(reg.IND_MOV_002, 1);

                file.WriteLine(linha);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }

            return file;
        }
        /// <summary>
        /// Writes one output line per entry, in the order loadRegistro9900 appended them. If a
        /// failure happens midway, the lines already written stay in the file.
        /// </summary>
        static StreamWriter writeRegistro9900(StreamWriter file, System.Collections.Generic.List<Registro9900> lr)
        {
            try
            {
                foreach (Registro9900 reg in lr)
                {
                    System.Text.StringBuilder linha = new System.Text.StringBuilder();

                    linha.writeSPEDField(reg.REG_001, true, 4);
                    linha.writeSPEDField(reg.REG_BLC_002, false, 4);
                    linha.writeSPEDField(reg.QTD_REG_BLC_003, 0);

                    file.WriteLine(linha);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }

            return file;
        }
        static StreamWriter writeRegistro9990(StreamWriter file, SpedEFD sped)
        {
            try
            {
                System.Text.StringBuilder linha = new System.Text.StringBuilder();

                linha.writeSPEDField(sped.Bloco9.R9990.REG_001, true, 4);
                // The total is read from sped.Bloco9.QuantRegistros at write time, not from the
                // R9990.QTD_LIN_9_002 field set by loadBloco9.
                linha.writeSPEDField(sped.Bloco9.QuantRegistros, 0);

                file.WriteLine(linha);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(sped.Bloco9.R9990, ex);
            }

            return file;
        }
        static StreamWriter writeRegistro9999(StreamWriter file, SpedEFD sped)
        {
            try
            {
                System.Text.StringBuilder linha = new System.Text.StringBuilder();

                linha.writeSPEDField(sped.Bloco9.R9999.REG_001, true, 4);
                // The file total is likewise read live from sped.QuantRegistros at write time, not
                // from R9999.QTD_LIN_002.
                linha.writeSPEDField(sped.QuantRegistros, 0);

                file.WriteLine(linha);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(sped.Bloco9.R9999, ex);
            }

            return file;
        }

    }
}
