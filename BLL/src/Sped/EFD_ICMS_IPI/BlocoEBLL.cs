/*
 * Builds block E of an EFD ICMS/IPI file from the records already held in blocks 0, C and D of the
 * same SpedEFD, then writes it out line by line. loadBlocoE sets E001 from whether the movement
 * list has entries. When there is data, it builds one E100/E110/E116 chain for own ICMS. For each
 * state with a partner in the list, it builds an E200/E210/E250 chain for ST and an E300/E310/E316
 * chain for DIFAL and FCP. It adds E500/E510/E520 for IPI when the logged-in branch is industrial,
 * and ends with the E990 line count. Each apuração record is filled in passes: totals taken from
 * Block C first, then the fields that read those totals back from the record itself. writeBlocoE
 * then walks the finished tree depth first onto a StreamWriter, so the load has to finish before
 * the write is called.
 */
using System;
using Entity;
using System.Linq;
using Entity.Sped.EFD_ICMS_IPI;
using System.Collections.Generic;
using Entity.Sped;
using System.Text;
using System.IO;
using Util.Collections;
using static Util.Extensions.EnumExtension;
using static Entity.Sped.EFD_ICMS_IPI.BlocoC;

namespace BLL.Sped.EFD_ICMS_IPI
{

    /// <summary>
    /// Has only static members and no fields. Every load and write call works on the objects passed
    /// in, plus the branch read from Login.get, which supplies the activity indicator, the branch
    /// code and the branch state used in the E116, E250 and E316 lookups.
    /// </summary>
    public class BlocoEBLL
    {
        /// <summary>
        /// Entry point for building block E. It expects sped.BlocoC, sped.BlocoD and
        /// sped.Bloco0.b0000 to be loaded already, because the E110, E210, E310 and E510
        /// calculations read their documents from there. The list lo only decides whether E001
        /// reports data and which states receive an E200 and an E300. None of the amounts come from
        /// it.
        /// </summary>
        public static void loadBlocoE(SpedEFD sped, DateRange periodo, List<Entity.Movimento> lo)
        {

            try
            {
                 // be collects every record built below. The loaders call Add on its lists e100,
                 // e200, e300 and e500 and set its single records e001 and e990, so those lists
                 // must already exist on a new BlocoE for the Add calls to work.
                 var be = new BlocoE();

                // E001 has to be built first, because the condition just below reads its
                // IND_MOV_002 to decide whether any of the E100 to E500 records are produced at
                // all.
                LoadRegistroE001(be, lo);

                // The E100 to E500 records are built only when E001 reports data. Without data,
                // the block holds just E001 and E990.
                if (be.e001.IND_MOV_002.Equals(Entity.Enumerators.IndicadorMovimento.COM_DADOS_BLOCO.toInt()))
                {
                   
                    // One E100 covers the whole period. Its E110 takes its totals from the
                    // documents in sped.BlocoC and sped.BlocoD, and lo is passed along without
                    // being read for amounts.
                    LoadRegistroE100(be, lo, periodo, sped);
                    // Runs the per-state ST apuração. Each state in a fixed list gets an E200 only
                    // when some movement in lo has a partner in that state, and the values of each
                    // E210 come from the Block C documents of that state.
                    LoadRegistroE200(be, lo, periodo, sped);
                    // Uses the same per-state selection as E200, so both lists normally hold the
                    // same states in the same order. A state whose own build fails can be missing
                    // from one list and present in the other.
                    LoadRegistroE300(be, lo, periodo, sped);

                    // IPI (E500) is built only when the logged-in branch's activity indicator is
                    // industrial.
                    if (Login.get.Filial.Ind_Atividade.Equals(Entity.Filial.INDICADOR_ATIVIDADE_SPED.Industrial.toInt()))
                        LoadRegistroE500(be, lo, periodo, sped);

                    LoadRegistroE990(be);

                }

                // E990 is rebuilt after every child record so the line count covers everything
                // added to the block.
                LoadRegistroE990(be);

                // The block is attached only if no step threw. On failure, sped.BlocoE keeps its
                // previous value.
                sped.BlocoE = be;


            }
            catch (Exception ex)
            {
                // The catch passes a newly created empty BlocoE rather than be, so the partly
                // built block is not the object handed to customException.
                SpedBLL.customException(new BlocoE(), ex);

            }


        }

        #region E001 #####################################################################



        /// <summary>
        /// IND_MOV_002 depends only on whether lo has any element. An empty list gives the
        /// indicator for a block without data, and loadBlocoE then skips every record between E001
        /// and E990. A null lo makes Any throw, and that is handled by the catch below.
        /// </summary>
        private static void LoadRegistroE001(BlocoE be, List<Entity.Movimento> lo)
        {

            try
            {

              

                be.e001 = new RegistroE001
                {
                   
                    IND_MOV_002 = lo.Any()  ? Entity.Enumerators.IndicadorMovimento.COM_DADOS_BLOCO.toInt() : Entity.Enumerators.IndicadorMovimento.SEM_DADOS_BLOCO.toInt()

                };

            }

            catch (Exception ex)
            {
                SpedBLL.customException(be.e001, ex);

            }


        }



        #endregion REGISTRO_0000.#########################################################

        #region E100 #####################################################################



        /// <summary>
        /// Creates the single E100 for the period. Its E110 is filled before the E100 is added to
        /// be.e100, so by the time the record is listed it already carries its apuração and the
        /// E116 obligation hanging from it.
        /// </summary>
        private static void LoadRegistroE100(BlocoE be, List<Entity.Movimento> lo, DateRange periodo, SpedEFD sped)
        {
            try
            {
                // Both dates are copied from the range exactly as given. The range is not adjusted
                // to month boundaries, so a partial range produces a partial E100 period.
                var e100 = new RegistroE100
                {

                    DT_INI_002 = periodo.StartDate,
                    DT_FIN_003 = periodo.EndDate

                };
                // periodo.EndDate goes down to E116, where it becomes both the due date and the
                // reference month of the ICMS obligation.
                LoadRegistroE110(e100, lo, sped, periodo.EndDate);
                be.e100.Add(e100);


            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE100(), ex);

            }


        }



        #endregion

        #region E110 #####################################################################
        /// <summary>
        /// Total ICMS debit from own operations, summed over the analytic children of each Block C
        /// document type. For example, an exit C100 outside situations 01 and 07 with C190 rows of
        /// 180 under CFOP 5102 and 20 under CFOP 5605, plus one C500 with a C590 of 50, gives 180 +
        /// 50 = 230. Every collection walked here must be non-null for Sum to run.
        /// </summary>
        private static decimal calcRE110_002(SpedEFD sped)
        {
            var bc = sped.BlocoC;
            // Only exit documents outside situations 01 and 07 count here, and CFOP 5605 is left
            // out of the C190 totals. C300 to C700 are summed without a situation filter, while
            // C500 and C800 apply the same exclusion.
            return
                   (bc.C100.Where(i => i.COD_SIT_006 != 01
                                   && i.COD_SIT_006 != 07
                                   && i.IND_OPER_002.Equals(BlocoC.IND_OPER.Saida.toInt())
                              ).Sum(i => i.C190.Where(a => a.CFOP_003 != 5605).Sum(j => j.VL_ICMS_007)))
                   + (bc.C300.Sum(i => i.C320.Sum(j => j.VL_ICMS_007)))
                   + (bc.C350.Sum(i => i.C390.Sum(j => j.VL_ICMS_007)))
                   + (bc.C400.Sum(i => i.C405.Sum(j => j.C490.Sum(k => k.VL_ICMS_007))))
                   + (bc.C500.Where(i => i.COD_SIT_006 != 01
                                   && i.COD_SIT_006 != 07).Sum(i => i.C590.Sum(j => j.VL_ICMS_007)))
                   + (bc.C600.Sum(i => i.C690.Sum(j => j.VL_ICMS_007)))
                   + (bc.C700.Sum(i => i.C790.Sum(j => j.VL_ICMS_007)))
                   + (bc.C800.Where(i => i.COD_SIT_003 != 01
                                   && i.COD_SIT_003 != 07).Sum(i => i.C850.Sum(j => j.VL_ICMS_007)));
        }


        /// <summary>
        /// Each C197 under each C195 of the selected C100s is tested separately. When both
        /// characters match, its VL_ICMS_007 is added, and otherwise 0 is added. Empty C195 or C197
        /// lists add nothing, so a file without adjustments returns 0. A null COD_AJ_002 throws as
        /// well.
        /// </summary>
        private static decimal calcRE110_003(SpedEFD sped)
        {
            var bc = sped.BlocoC;
            // An adjustment counts when position 3 of COD_AJ_002 is 3, 4 or 5 and position 4 is 0
            // or 3 to 8. For example, a code whose third and fourth characters are "3" and "0"
            // adds its ICMS. Codes shorter than four characters throw and abort the whole E110.
            return bc.C100.Where(i => i.COD_SIT_006 != 01
                                   && i.COD_SIT_006 != 07)
                   .Sum(i =>
                        i.C195.Sum(j => j.C197.Sum(k =>
                                                      (
                                                        (((k.COD_AJ_002.Substring(2, 1)).Equals("3") || (k.COD_AJ_002.Substring(2, 1)).Equals("4") || (k.COD_AJ_002.Substring(2, 1)).Equals("5"))
                                                      && ((k.COD_AJ_002.Substring(3, 1)).Equals("0") || (k.COD_AJ_002.Substring(3, 1)).Equals("3") || (k.COD_AJ_002.Substring(3, 1)).Equals("4") || (k.COD_AJ_002.Substring(3, 1)).Equals("5") || (k.COD_AJ_002.Substring(3, 1)).Equals("6") || (k.COD_AJ_002.Substring(3, 1)).Equals("7") || (k.COD_AJ_002.Substring(3, 1)).Equals("8")))
                                                    ? k.VL_ICMS_007 : 0)
                                                  )
                                  ));
        }
        /// <summary>
        /// The fourth character of the code selects a single bucket, so an E111 adds to at most one
        /// of 004, 005, 008, 009 and the E111 parts of 012 and 015. For example, an E111 with "0"
        /// and "0" at positions 3 and 4 and value 75 adds 75 to 004 and nothing to the others.
        /// </summary>
        private static decimal calcRE110_004(RegistroE110 e110)
        {
            // The E111 buckets are selected by the third and fourth characters of the code: "00"
            // for other debits (004), "01" for credit reversals (005), "02" for other credits
            // (008), "03" for debit reversals (009), "04" for deductions and "05" for special
            // debits.
            return e110.e111.Sum(k => (((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("0")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("0"))) ? k.VL_AJ_APUR_004 : 0);
        }

        /// <summary>
        /// Same scan as 004 with fourth character "1". The result is stored as
        /// VL_ESTORNOS_CRED_005, which calcRE110_011 and calcRE110_014 add on the debit side of the
        /// balance.
        /// </summary>
        private static decimal calcRE110_005(RegistroE110 e110)
        {
            return e110.e111.Sum(k => (((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("0")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("1"))) ? k.VL_AJ_APUR_004 : 0);
        }

        /// <summary>
        /// Credits from entries. It adds the C190 ICMS of entry C100 documents except CFOP 1605,
        /// the ICMS of every C590, and VL_ICMS_020 of entry D100 documents. Entry C100s are not
        /// filtered by situation. For example, an entry note with C190 rows of 90 under CFOP 1102
        /// and 10 under CFOP 1605, plus a D100 entry of 12, gives 90 + 12 = 102.
        /// </summary>
        private static decimal calcRE110_006(SpedEFD sped)
        {
            return
                sped.BlocoC.C100.Where(i => i.IND_OPER_002.Equals(BlocoC.IND_OPER.Entrada.toInt()))
                .Sum(i => i.C190.Where(j => j.CFOP_003 != 1605).Sum(j => j.VL_ICMS_007))
                + sped.BlocoC.C500.Sum(i => i.C590.Sum(j => j.VL_ICMS_007))
                + sped.BlocoD.d100.Where(i => i.IND_OPER_002.Equals(BlocoC.IND_OPER.Entrada.toInt()) ).Sum(j => j.VL_ICMS_020);

        }
        /// <summary>
        /// Credit-side twin of calcRE110_003. It uses the same situation filter and the same
        /// fourth-character set, but the third character must be 0, 1 or 2 instead of 3, 4 or 5, so
        /// one C197 code never adds to both. For example, "1" and "0" at positions 3 and 4 put the
        /// value here.
        /// </summary>
        private static decimal calcRE110_007(SpedEFD sped)
        {
            var bc = sped.BlocoC;
            return bc.C100.Where(i => i.COD_SIT_006 != 01
                                   && i.COD_SIT_006 != 07)
                   .Sum(i =>
                        i.C195.Sum(j => j.C197.Sum(k =>
                                                      (
                                                        ((((k.COD_AJ_002.Substring(2, 1)).Equals("0")) || ((k.COD_AJ_002.Substring(2, 1)).Equals("1")) || ((k.COD_AJ_002.Substring(2, 1)).Equals("2")))
                                                      && ((k.COD_AJ_002.Substring(3, 1)).Equals("0") || (k.COD_AJ_002.Substring(3, 1)).Equals("3") || (k.COD_AJ_002.Substring(3, 1)).Equals("4") || (k.COD_AJ_002.Substring(3, 1)).Equals("5") || (k.COD_AJ_002.Substring(3, 1)).Equals("6") || (k.COD_AJ_002.Substring(3, 1)).Equals("7") || (k.COD_AJ_002.Substring(3, 1)).Equals("8")))
                                                    ? k.VL_ICMS_007 : 0)
                                                  )
                                  ));
        }
        /// <summary>
        /// Fourth character "2" routes E111 values into VL_TOT_AJ_CREDITOS_008, which calcRE110_011
        /// and calcRE110_014 subtract as part of the credit side.
        /// </summary>
        private static decimal calcRE110_008(RegistroE110 e110)
        {
            return e110.e111.Sum(k => (((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("0")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("2"))) ? k.VL_AJ_APUR_004 : 0);
        }

        /// <summary>
        /// Fourth character "3" routes E111 values into VL_ESTORNOS_DEB_009, which is also
        /// subtracted in the balance.
        /// </summary>
        private static decimal calcRE110_009(RegistroE110 e110)
        {
            return e110.e111.Sum(k => (((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("0")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("3"))) ? k.VL_AJ_APUR_004 : 0);
        }

        private static decimal calcRE110_011(RegistroE110 e110)
        {
            // The positive part of this signed balance is the balance owed, and method 014 returns
            // the negative part as a carry-forward credit. For example, debits 1000 and credits
            // 1200 give 0 here and 200 there.
            var total = (e110.VL_TOT_DEBITOS_002 + (e110.VL_AJ_DEBITOS_003 + e110.VL_TOT_AJ_DEBITOS_004) + e110.VL_ESTORNOS_CRED_005)
                    - (e110.VL_TOT_CREDITOS_006 + (e110.VL_AJ_CREDITOS_007 + e110.VL_TOT_AJ_CREDITOS_008) + e110.VL_ESTORNOS_DEB_009 + e110.VL_SLD_CREDOR_ANT_010);
            // A balance of exactly zero returns 0 here, and calcRE110_014 also returns 0 for it,
            // so when debits equal credits neither the balance nor the carry-forward field is
            // non-zero.
            return total > 0 ? total : 0;
        }

        /// <summary>
        /// Deductions combine two sources. The first is C197 codes with "6" and "0" at positions 3
        /// and 4 on C100s outside situations 01 and 07. The second is E111 codes with "0" and "4".
        /// For example, a matching C197 of 15 and a matching E111 of 5 give 20, which is stored as
        /// VL_TOT_DED_012.
        /// </summary>
        private static decimal calcRE110_012(SpedEFD sped, RegistroE110 e110)
        {
            var bc = sped.BlocoC;
            return bc.C100.Where(i => i.COD_SIT_006 != 01
                                   && i.COD_SIT_006 != 07)
                  .Sum(i =>
                       i.C195.Sum(j => j.C197.Sum(k =>
                                                     (
                                                       (((k.COD_AJ_002.Substring(2, 1)).Equals("6")) && ((k.COD_AJ_002.Substring(3, 1)).Equals("0")))
                                                   ? k.VL_ICMS_007 : 0)
                                                 )
                                 ))
                  + e110.e111.Sum(k => (((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("0")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("4"))) ? k.VL_AJ_APUR_004 : 0);
        }

        /// <summary>
        /// This method recomputes the same signed expression as calcRE110_011 instead of reusing
        /// that result, so the two formulas have to be kept identical for the balance and the
        /// carry-forward credit to stay complementary.
        /// </summary>
        private static decimal calcRE110_014(RegistroE110 e110)
        {
            var total = (e110.VL_TOT_DEBITOS_002 + (e110.VL_AJ_DEBITOS_003 + e110.VL_TOT_AJ_DEBITOS_004) + e110.VL_ESTORNOS_CRED_005)
                   - (e110.VL_TOT_CREDITOS_006 + (e110.VL_AJ_CREDITOS_007 + e110.VL_TOT_AJ_CREDITOS_008) + e110.VL_ESTORNOS_DEB_009 + e110.VL_SLD_CREDOR_ANT_010);

            // Zero and positive balances give no carry-forward credit. A negative balance gives
            // its magnitude.
            return total >= 0 ? 0 : Math.Abs(total);
        }

        /// <summary>
        /// Special debits are matching C197 codes on any C100 plus matching E111 codes. The result
        /// becomes DEB_ESP_015, which LoadRegistroE116 adds to the ICMS to collect. For example, a
        /// C197 of 8 and an E111 of 2 give 10.
        /// </summary>
        private static decimal calcRE110_015(SpedEFD sped, RegistroE110 e110)
        {
            var bc = sped.BlocoC;
            var be = sped.BlocoE;
            // Unlike the other C197 sums, this one does not exclude documents in situation 01 or
            // 07.
            return bc.C100.Sum(i => i.C195.Sum(j => j.C197.Sum(k =>
                                       (
                                       (((k.COD_AJ_002.Substring(2, 1)).Equals("7")) && ((k.COD_AJ_002.Substring(3, 1)).Equals("0")))
                                       ? k.VL_ICMS_007 : 0)
                                      )
                                      ))
                    + e110.e111.Sum(k => (((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("0")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("5"))) ? k.VL_AJ_APUR_004 : 0);

        }




        /// <summary>
        /// Fills e100.e110 in two passes. First come the Block C and D totals, set in the object
        /// initializer. Then come the fields whose calculators take the E110 itself. E116 is built
        /// last. dataFn is the period end and is used only by E116.
        /// </summary>
        private static void LoadRegistroE110(RegistroE100 e100, List<Entity.Movimento> lo, SpedEFD sped, DateTime dataFn)
        {

            try
            {

                // The document-based totals are placed in E110 first, because the adjustment and
                // balance methods below read them from e100.e110.
                var _002 = calcRE110_002(sped);
                var _003 = calcRE110_003(sped);
                var _006 = calcRE110_006(sped);
                var _007 = calcRE110_007(sped);
                // The previous creditor balance always starts at zero.
                var VL_SLD_CREDOR_ANT_010 = 0;
                e100.e110 = new RegistroE110
                 {

                     VL_TOT_DEBITOS_002 = _002,
                     VL_AJ_DEBITOS_003 = _003,
                     VL_TOT_CREDITOS_006 = _006,
                     VL_AJ_CREDITOS_007 = _007,
                     VL_SLD_CREDOR_ANT_010 = VL_SLD_CREDOR_ANT_010



                 };


                var _004 = calcRE110_004(e100.e110);
                var _005 = calcRE110_005(e100.e110);
                var _008 = calcRE110_008(e100.e110);
                var _009 = calcRE110_009(e100.e110);
                var _011 = calcRE110_011(e100.e110);
                var _012 = calcRE110_012(sped, e100.e110);
                // _013 is the clamped balance minus deductions, with no further clamping. For
                // example, a balance of 100 with deductions of 130 gives -30 as the ICMS to
                // collect, and that value also flows into the E116 amount.
                var _013 = _011 - _012;
                var _014 = calcRE110_014(e100.e110);
                var _015 = calcRE110_015(sped, e100.e110);


                e100.e110.VL_TOT_AJ_DEBITOS_004 = _004;
                e100.e110.VL_ESTORNOS_CRED_005 = _005;
                e100.e110.VL_TOT_AJ_CREDITOS_008 = _008;
                e100.e110.VL_ESTORNOS_DEB_009 = _009;
                // calcRE110_011 never returns a negative value, so this condition keeps _011
                // unchanged in every case.
                e100.e110.VL_SLD_APURADO_011 = _011 >= 0 ? _011 : 0;
                e100.e110.VL_TOT_DED_012 = _012;
                e100.e110.VL_ICMS_RECOLHER_013 = _013;
                e100.e110.VL_SLD_CREDOR_TRANSPORTAR_014 = _014;
                e100.e110.DEB_ESP_015 = _015;





                // E116 is built last because its amount is the ICMS to collect plus the special
                // debit assigned above.
                LoadRegistroE116(e100.e110, dataFn);


            }
            catch (Exception ex)
            {
                SpedBLL.customException(e100.e110, ex);

            }



        #endregion REGISTRO_1000.#########################################################


        #region E111 REGISTRO xls 1003 #####################################################################




        }
        private static void LoadRegistroE111(RegistroE110 e110)
        {

            try
            {

                var e111 = new RegistroE111
                {

                    COD_AJ_APUR_002 ="0",
                    DESCR_COMPL_AJ_003 = "0",
                    VL_AJ_APUR_004 =100
                   

                };

                e110.e111.Add(e111);

            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE111(), ex);

            }



        }
        #region E112 REGISTRO xls 1004 #####################################################################

        private static void LoadRegistroE112(RegistroE111 e111)
        {

            try
            {

                var e112 = new RegistroE112
                {



                        NUM_DA_002 = "",
                        NUM_PROC_003 = "",
                        IND_PROC_004 = "0",
                        PROC_005 = "",
                        TXT_COMPL_006 = ""


                    };
                

                e111.e112.Add(e112);


            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE112(), ex);

            }



        }

        #endregion


        #region E113 REGISTRO xls 1005 #####################################################################

        private static void LoadRegistroE113(RegistroE111 e111)
        {

            try
            {

                var e113 = new RegistroE113
                {



                    COD_PART_002 = "",
                    COD_MOD_003 = "",
                    SER_004 = "",
                    SUB_005 = 0,
                    NUM_DOC_006 = 0,
                    DT_DOC_007 = new DateTime(),
                    COD_ITEM_008 = "",
                    VL_AJ_ITEM_009 = 100,
                     CHV_DOCe_010 = ""
                    

                };


                e111.e113.Add(e113);


            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE113(), ex);

            }



        }

        #endregion


        #region E115 REGISTRO APURACAO AD PARA N11

        private static void LoadRegistroE115(RegistroE110 e110)
        {

            try
            {

                var e115 = new RegistroE115
                {

                    COD_INF_ADIC_002 = "",
                    VL_INF_ADIC_003 = 100,
                    DESCR_COMPL_AJ_004 = ""
                    
                };


                e110.e115.Add(e115);

            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE115(), ex);

            }



        }

        #endregion

        #region E116 REGISTRO_xls_1006 #####################################################################


       

        private static decimal calcRE116_003(RegistroE110 e110)
        {
            // For example, 500 to collect plus 20 of special debit gives an E116 amount of 520.
            return e110.VL_ICMS_RECOLHER_013 + e110.DEB_ESP_015;
        }

        /// <summary>
        /// Adds one E116 to e110.e116 per call, and LoadRegistroE110 calls it once, so each E110
        /// carries a single obligation line. The due date is the period end itself, with no offset.
        /// </summary>
        private static void LoadRegistroE116(RegistroE110 e110, DateTime dtFinal)
        {

            try
            {

                // The collection code comes from the ICMS obligation settings for the logged-in
                // branch and its own state.
                var dadosUf = ObrigacaoIcmsBLL.getByUF(Entity.Login.get.Filial.Codigo, Entity.Login.get.Filial.UF);

                // COD_OR takes the description text of the own-operations enum member through
                // toStringDescription. MES_REF uses the "MMyyyy" format, giving two month digits
                // followed by four year digits, six characters in all.
                var e116 = new RegistroE116
                {
                    COD_OR_002 = ((RegistroE116.CODIGO_OBRIGACAO_ICMS)(RegistroE116.CODIGO_OBRIGACAO_ICMS.ICMS_OPERACOES_PROPRIOS)).toStringDescription(),
                    VL_OR_003 = calcRE116_003(e110),
                    DT_VCTO_004 = dtFinal,
                    COD_REC_005 = dadosUf.IcmsCodObrigacao,
                    MES_REF_010 = dtFinal.ToString("MMyyyy")



                };

                e110.e116.Add(e116);
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE116(), ex);

            }




        }

        #endregion

        #endregion

        #region E200 #####################################################################

        /// <summary>
        /// Called once per state by LoadRegistroE200. lo only decides whether the state appears,
        /// and all E210 values come from sped. A movement whose Cli_For or Cli_For.UF is null
        /// throws inside the Where, and the catch below then reports that state.
        /// </summary>
        private static void readRegistroE200(BlocoE be, List<Entity.Movimento> lo, Util.Enumerators.UF uf, DateRange periodo, SpedEFD sped)
        {

            try
            {

                // An E200 is produced only when at least one movement has a partner (Cli_For) in
                // this state. The state comparison is ordinal and case-sensitive, so "sp" would
                // not match "SP".
                var lom = lo.Where(i => i.Cli_For.UF.Equals(uf.toStringDescription())).ToList();
                if (lom.Any())
                {

                    var e200 = new RegistroE200
                    {

                        UF_002 = uf.toStringDescription(),
                        DT_INI_003 = periodo.StartDate,
                        DT_FIN_004 = periodo.EndDate

                    };
                    // E210 and its E250 are attached before the E200 is added to be.e200, so a
                    // listed E200 already has its apuração.
                    LoadRegistroE210(e200, sped, uf, periodo.EndDate);
                    be.e200.Add(e200);




                }
            }

            catch (Exception ex)
            {
                // A failure is reported with the state in the message and stops only this state.
                // The other states in the loop still run.
                SpedBLL.customException(new RegistroE200(), " - UF: " + uf.toStringDescription() + " - ", ex);

            }



        }

        /// <summary>
        /// The 27 state codes are visited in alphabetical order, AC through TO. Each call is
        /// independent, so the result for one state never affects another.
        /// </summary>
        private static void LoadRegistroE200(BlocoE be, List<Entity.Movimento> lo, DateRange periodo, SpedEFD sped)
        {

            try
            {
                // The order of these calls sets the order of the E200 records in the file. A state
                // missing from this list never gets an E200.
                readRegistroE200(be, lo, Util.Enumerators.UF.AC, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.AL, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.AM, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.AP, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.BA, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.CE, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.DF, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.ES, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.GO, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.MA, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.MG, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.MS, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.MT, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.PA, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.PB, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.PE, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.PI, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.PR, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.RJ, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.RN, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.RO, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.RR, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.RS, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.SC, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.SE, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.SP, periodo, sped);
                readRegistroE200(be, lo, Util.Enumerators.UF.TO, periodo, sped);

            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE200(), ex);

            }



        }

        /// <summary>
        /// ST returns credit. It sums VL_ICMS_ST_009 of C190 rows whose CFOP is one of the fourteen
        /// listed, seven in the 1xxx range and seven in the 2xxx range, on C100s whose UF_PART
        /// matches the state ignoring case. No direction or situation filter applies. For example,
        /// a CFOP 2411 row with ST 40 adds 40.
        /// </summary>
        private static decimal calcRE210_004(SpedEFD sped, Util.Enumerators.UF uf)
        {
            var bc = sped.BlocoC;
            return
                  bc.C100.Where(i => i.UF_PART.Equals(uf.toStringDescription(), StringComparison.OrdinalIgnoreCase))
                  .Sum(i => i.C190.Where(j => j.CFOP_003 == 1410
                                             || j.CFOP_003 == 1411
                                             || j.CFOP_003 == 1414
                                             || j.CFOP_003 == 1415
                                             || j.CFOP_003 == 1660
                                             || j.CFOP_003 == 1661
                                             || j.CFOP_003 == 1662
                                             || j.CFOP_003 == 2410
                                             || j.CFOP_003 == 2411
                                             || j.CFOP_003 == 2414
                                             || j.CFOP_003 == 2415
                                             || j.CFOP_003 == 2660
                                             || j.CFOP_003 == 2661
                                             || j.CFOP_003 == 2662).Sum(k => k.VL_ICMS_ST_009));

        }

        /// <summary>
        /// Refund credit counts only CFOPs 1603 and 2603. These two and the fourteen of
        /// calcRE210_004 are all excluded in calcRE210_006, so a C190 row is counted by at most one
        /// of 004, 005 and 006.
        /// </summary>
        private static decimal calcRE210_005(SpedEFD sped, Util.Enumerators.UF uf)
        {
            var bc = sped.BlocoC;
            return
                  bc.C100.Where(i => i.UF_PART.Equals(uf.toStringDescription(), StringComparison.OrdinalIgnoreCase))
                  .Sum(i => i.C190.Where(j => j.CFOP_003 == 1603
                                             || j.CFOP_003 == 2603).Sum(k => k.VL_ICMS_ST_009));
        }


        /// <summary>
        /// Other ST credits combine two sources. The first is E220 adjustments with "1" followed by
        /// "2" or "3". The second is ST on C190 rows of the state whose CFOP starts with 1 or 2 and
        /// is none of the sixteen taken by 004 and 005. It reads e210.e220, so the E210 has to
        /// exist first. For example, a CFOP 1403 row with ST 25 adds 25.
        /// </summary>
        private static decimal calcRE210_006(SpedEFD sped, RegistroE210 e210, Util.Enumerators.UF uf)
        {
            var bc = sped.BlocoC;
            return e210.e220.Where(i => i.COD_AJ_APUR_002.Substring(2, 1).Equals("1") && (i.COD_AJ_APUR_002.Substring(3, 1).Equals("2") || i.COD_AJ_APUR_002.Substring(3, 1).Equals("3"))).Sum(i => i.VL_AJ_APUR_004)
                  + bc.C100.Where(i => i.UF_PART.Equals(uf.toStringDescription(), StringComparison.OrdinalIgnoreCase))
                  .Sum(i => i.C190.Where(j =>
                                        (j.CFOP_003.ToString().Substring(0, 1).Equals("1") || j.CFOP_003.ToString().Substring(0, 1).Equals("2"))
                                        && !j.CFOP_003.Equals(1410)
                                        && !j.CFOP_003.Equals(1411)
                                        && !j.CFOP_003.Equals(1414)
                                        && !j.CFOP_003.Equals(1415)
                                        && !j.CFOP_003.Equals(1660)
                                        && !j.CFOP_003.Equals(1661)
                                        && !j.CFOP_003.Equals(1662)
                                        && !j.CFOP_003.Equals(2410)
                                        && !j.CFOP_003.Equals(2411)
                                        && !j.CFOP_003.Equals(2414)
                                        && !j.CFOP_003.Equals(2415)
                                        && !j.CFOP_003.Equals(2660)
                                        && !j.CFOP_003.Equals(2661)
                                        && !j.CFOP_003.Equals(2662)
                                        && !j.CFOP_003.Equals(1603)
                                        && !j.CFOP_003.Equals(2603)).Sum(k => k.VL_ICMS_ST_009));
        }

        /// <summary>
        /// Entry-range CFOPs starting with 1 or 2 go to calcRE210_006, and those starting with 5 or
        /// 6 come here, so no row is counted on both sides. CFOPs starting with 3 or 7 reach
        /// neither method.
        /// </summary>
        private static decimal calcRE210_008(SpedEFD sped, Util.Enumerators.UF uf)
        {
            var bc = sped.BlocoC;
            // ST retained on lines whose CFOP starts with 5 or 6, from documents whose partner is
            // in this state, counts as a debit for that state.
            return bc.C100.Where(i => i.UF_PART.Equals(uf.toStringDescription(), StringComparison.OrdinalIgnoreCase))
                   .Sum(i => i.C190.Where(j => j.CFOP_003.ToString().Substring(0, 1) == "5"
                                             || j.CFOP_003.ToString().Substring(0, 1) == "6").Sum(k => k.VL_ICMS_ST_009));

        }

        /// <summary>
        /// E220 codes with "1" followed by "0" or "1" at positions 3 and 4 become other ST debits.
        /// An empty e220 list gives 0, as in every E220 scan.
        /// </summary>
        private static decimal calcRE210_009(RegistroE210 e210)
        {
            return e210.e220.Sum(k => ((k.COD_AJ_APUR_002.Substring(2, 1).Equals("1")) && ((k.COD_AJ_APUR_002.Substring(3, 1).Equals("0")) || (k.COD_AJ_APUR_002.Substring(3, 1).Equals("1")))) ? k.VL_AJ_APUR_004 : 0);
        }

        /// <summary>
        /// Sums C197 ICMS under documents of the state whose code has 3, 4 or 5 at position 3 and 1
        /// at position 4. The fourth character "1" keeps these apart from the own-ICMS set of
        /// calcRE110_003, which never accepts "1" there.
        /// </summary>
        private static decimal calcRE210_010(SpedEFD sped, Util.Enumerators.UF uf)
        {
            var bc = sped.BlocoC;

            return bc.C100.Where(i => i.UF_PART.Equals(uf.toStringDescription(), StringComparison.OrdinalIgnoreCase))
                   .Sum(i => i.C195.Sum(j => j.C197.Where(k => (k.COD_AJ_002.Substring(2, 1) == "3"
                                                              || k.COD_AJ_002.Substring(2, 1) == "4"
                                                              || k.COD_AJ_002.Substring(2, 1) == "5") && k.COD_AJ_002.Substring(3, 1) == "1").Sum(l => l.VL_ICMS_007)));
        }

        private static decimal calcRE210_011(RegistroE210 e210)
        {
            // The balance is signed, with retention, other debits and debit adjustments minus the
            // prior balance, returns, refunds and other credits. The caller keeps the positive
            // part as the debtor balance and the magnitude of a negative result as the credit to
            // carry forward.
            return (e210.VL_RETENCAO_ST_008 + e210.VL_OUT_DEB_ST_009 + e210.VL_AJ_DEBITOS_ST_010) - (e210.VL_SLD_CRED_ANT_ST_003 + e210.VL_DEVOL_ST_004 + e210.VL_RESSARC_ST_005 + e210.VL_OUT_CRED_ST_006 + e210.VL_AJ_CREDITOS_ST_007);
        }

        /// <summary>
        /// For example, a matching E220 of 10 and a matching C197 of 5 give 15. That value is
        /// stored as VL_DEDUÇÕES_ST_012 and subtracted from the debtor balance to get the ST to
        /// collect.
        /// </summary>
        private static decimal calcRE210_012(SpedEFD sped, RegistroE210 e210, Util.Enumerators.UF uf)
        {
            var bc = sped.BlocoC;

            // This adds two sources: E220 adjustments whose code has "1" then "4" at positions 3
            // and 4, and C197 adjustments with "6" then "1" on documents from this state.
            return e210.e220.Where(i => i.COD_AJ_APUR_002.Substring(2, 1).Equals("1") && i.COD_AJ_APUR_002.Substring(3, 1).Equals("4")).Sum(i => i.VL_AJ_APUR_004)
                  + bc.C100.Where(i => i.UF_PART.Equals(uf.toStringDescription(), StringComparison.OrdinalIgnoreCase))
                   .Sum(i => i.C195.Sum(j => j.C197.Where(k => k.COD_AJ_002.Substring(2, 1) == "6" && k.COD_AJ_002.Substring(3, 1) == "1").Sum(l => l.VL_ICMS_007)));

        }

        /// <summary>
        /// ST special debits are C197 codes with "7" and "1" on documents of this state, plus E220
        /// codes with "1" and "5". The sum becomes DEB_ESP_ST_015, which E250 adds to the amount
        /// due. For example, 8 from C197 and 2 from E220 give 10.
        /// </summary>
        private static decimal calcRE210_015(SpedEFD sped, RegistroE210 e210, Util.Enumerators.UF uf)
        {
            var bc = sped.BlocoC;
            var be = sped.BlocoE;
            return bc.C100.Where(i => i.UF_PART.Equals(uf.toStringDescription(), StringComparison.OrdinalIgnoreCase))
                   .Sum(i => i.C195.Sum(j => j.C197.Sum(k =>
                                 (
                                 (((k.COD_AJ_002.Substring(2, 1)).Equals("7")) && ((k.COD_AJ_002.Substring(3, 1)).Equals("1")))
                                 ? k.VL_ICMS_007 : 0)
                                )
                                ))
                    + e210.e220.Where(k => (((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("1")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("5")))).Sum(k => (k.VL_AJ_APUR_004));
        }


        /// <summary>
        /// Fills e200.e210 in stages. The fields that depend only on Block C and the state come
        /// first. Then come the E220-dependent fields and the balance, then the amounts to collect
        /// and carry, and finally E250. dataFn reaches only E250.
        /// </summary>
        private static void LoadRegistroE210(RegistroE200 e200, SpedEFD sped, Util.Enumerators.UF uf, DateTime dataFn)
        {

            try
            {



                // The ST movement flag looks at every C100 in the file for CST 10, 30 or 70, not
                // only documents from this state. Every E210 therefore gets the same flag.
                var IND_MOV_ST_002 = sped.BlocoC.C100.Any(i => i.C190.Any(j => j.CST_ICMS_002 == "10" || j.CST_ICMS_002 == "30" || j.CST_ICMS_002 == "70")) ? 1 : 0;
                // The previous ST credit balance and the credit adjustments always start at zero.
                var VL_SLD_CRED_ANT_ST_003 = Decimal.Zero;
                // Returns and refunds depend only on Block C and the state, so they can be
                // computed before the E210 object exists.
                var VL_DEVOL_ST_004 = calcRE210_004(sped, uf);
                var VL_RESSARC_ST_005 = calcRE210_005(sped, uf);
                var VL_AJ_CREDITOS_ST_007 = Decimal.Zero;
                var VL_RETENCAO_ST_008 = calcRE210_008(sped, uf);
                var VL_AJ_DEBITOS_ST_010 = calcRE210_010(sped, uf);





                e200.e210 = new RegistroE210
                {

                    IND_MOV_ST_002 = IND_MOV_ST_002,
                    VL_SLD_CRED_ANT_ST_003 = VL_SLD_CRED_ANT_ST_003,
                    VL_DEVOL_ST_004 = VL_DEVOL_ST_004,
                    VL_RESSARC_ST_005 = VL_RESSARC_ST_005,
                    VL_AJ_CREDITOS_ST_007 = VL_AJ_CREDITOS_ST_007,
                    VL_RETENCAO_ST_008 = VL_RETENCAO_ST_008,
                    VL_AJ_DEBITOS_ST_010 = VL_AJ_DEBITOS_ST_010
                  



                };
                // Other credits (006) and other debits (009) must be assigned before calcRE210_011
                // runs, because that method reads them from e210.
                var _006 = calcRE210_006(sped, e200.e210, uf);
                e200.e210.VL_OUT_CRED_ST_006 = _006;


                var _009 = calcRE210_009(e200.e210);
                e200.e210.VL_OUT_DEB_ST_009 = _009;

                // For example, retention 300 with no debit adjustments, against returns 50,
                // refunds 0 and other credits 100, gives a signed balance of 300 - 150 = 150.
                var _011 = calcRE210_011(e200.e210);

                // A negative balance is stored as zero here. The raw signed value is still needed
                // below for the credit to carry forward.
                e200.e210.VL_SLD_DEV_ANT_ST_011 = _011 >= 0 ? _011 : 0;

                var _012 = calcRE210_012(sped, e200.e210, uf);

                e200.e210.VL_DEDUÇÕES_ST_012 = _012;
                // This uses the clamped debtor balance minus deductions. For example, a balance of
                // 100 with deductions of 30 gives 70 to collect.
                var _013 = e200.e210.VL_SLD_DEV_ANT_ST_011 - e200.e210.VL_DEDUÇÕES_ST_012;
                e200.e210.VL_ICMS_RECOL_ST_013 = _013;
                // This uses the unclamped _011, so a balance of -40 is carried forward as 40.
                var _014 = _011 >= 0 ? 0 : Math.Abs(_011);
                var _015 = calcRE210_015(sped, e200.e210, uf);

                e200.e210.VL_SLD_CRED_ST_TRANSPORTAR_014 = _014;
                e200.e210.DEB_ESP_ST_015 = _015;





                // E250 is built last because it reads VL_ICMS_RECOL_ST_013 and DEB_ESP_ST_015,
                // both assigned just above.
                LoadRegistroE250(e200.e210, uf, dataFn);


            }
            catch (Exception ex)
            {
                SpedBLL.customException(e200.e210, ex);

            }



        }

        #region E220
        private static void LoadRegistroE220(RegistroE210 e210)
        {

            try
            {

                var e220 = new RegistroE220
                {



                    COD_AJ_APUR_002 = "",
                    DESCR_COMPL_AJ_003 = "",
                    VL_AJ_APUR_004 = 100


                };



                e210.e220.Add(e220);
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE220(), ex);

            }



        }
        #endregion REGISTRO_xls_1032



        #region E230
        private static void LoadRegistroE230(RegistroE220 e220)
        {

            try
            {


                var e230 = new RegistroE230
                {
                   
                    NUM_DA_002 = "",
                    NUM_PROC_003 = "",
                    
                    IND_PROC_004 = 0,
                    PROC_005 = "",
                    TXT_COMPL_006 = ""
                       
                };

                e220.e230.Add(e230);

            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE230(), ex);

            }


        }
        #endregion


        #region E240
        private static void LoadRegistroE240(RegistroE220 e220)
        {

            try
            {

                var e240= new RegistroE240
                {
                   
                    COD_PART_002 = "",
                    COD_MOD_003 = "",
                    SER_004 = "",
                    SUB_005 = 0,
                    NUM_DOC_006 = 0,
                    DT_DOC_007 = new DateTime(),
                    COD_ITEM_008 = "",
                    VL_AJ_ITEM_009 = 100,
                    CHV_DOCe_010 =""


                };


                e220.e240.Add(e240);

            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE240(), ex);

            }
        }

        #endregion
        #endregion
        #region E250

        private static decimal calcRE250_003(RegistroE210 e210)
        {
            // The amount due is the ST to collect plus the ST special debit.
            return e210.VL_ICMS_RECOL_ST_013 + e210.DEB_ESP_ST_015;
        }

        /// <summary>
        /// Adds one E250 per E210. As in E116, the due date and the reference month both come from
        /// the period end, and MES_REF uses the six-character "MMyyyy" form.
        /// </summary>
        private static void LoadRegistroE250(RegistroE210 e210, Util.Enumerators.UF uf, DateTime dtFinal)
        {

            try
            {

                // Collection codes are looked up per state. When this state equals the branch's
                // state, the "own state" obligation and code are used; otherwise the "other state"
                // pair is used.
                var dadosUf = ObrigacaoIcmsBLL.getByUF(Entity.Login.get.Filial.Codigo, uf.toStringDescription());

                // The comparison with the branch state ignores case, so a branch state stored in
                // lowercase still selects the own-state obligation and collection code.
                var e250 = new RegistroE250
                {
                    COD_OR_002 = uf.toStringDescription().Equals(Entity.Login.get.Filial.UF, StringComparison.OrdinalIgnoreCase) ? ((RegistroE116.CODIGO_OBRIGACAO_ICMS)RegistroE116.CODIGO_OBRIGACAO_ICMS.ICMS_ST_SAIDA_UF_ORIGEM_DESTINO).toStringDescription()
                                                                                                                                             : ((RegistroE116.CODIGO_OBRIGACAO_ICMS)RegistroE116.CODIGO_OBRIGACAO_ICMS.ICMS_ST_SAIDA_OUTRA_UF).toStringDescription(),
                    VL_OR_003 = calcRE250_003(e210),
                    DT_VCTO_004 = dtFinal,
                    COD_REC_005 = uf.toStringDescription().Equals(Entity.Login.get.Filial.UF, StringComparison.OrdinalIgnoreCase) ? dadosUf.IcmsStSaidaUfCodObrigacao : dadosUf.IcmsStSaidaOutraUfCodObrigacao,
                    MES_REF_010 = dtFinal.ToString("MMyyyy")
                   
                };

                e210.e250.Add(e250);
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE250(), ex);

            }




        }

        #endregion
        #region E300 #####################################################################

        #region E300 #####################################################################

        /// <summary>
        /// Called once per state by LoadRegistroE300. The E310 values come from sped, and lo only
        /// decides whether the state appears. The state filter on lo is the same case-sensitive
        /// comparison used for E200.
        /// </summary>
        private static void readRegistroE300( BlocoE be, List<Entity.Movimento> lo, Util.Enumerators.UF uf, DateRange periodo, SpedEFD sped)
        {

            try
            {

                // This has the same per-state rule as E200: an E300 is written only when a
                // movement's partner is in this state.
                var lom = lo.Where(i => i.Cli_For.UF.Equals(uf.toStringDescription())).ToList();
                if (lom.Any())
                {

                    var e300 = new RegistroE300
                    {

                        UF_002 = uf.toStringDescription(),
                        DT_INI_003 = periodo.StartDate,
                        DT_FIN_004 = periodo.EndDate

                    };
                    // The E310 and its E316 are attached before the E300 joins be.e300, so a
                    // listed E300 already carries its DIFAL and FCP apuração.
                    LoadRegistroE310(e300, sped, uf, periodo.EndDate);
                    be.e300.Add(e300);




                }
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE300(), " - UF: " + uf.toStringDescription() + " - ", ex);

            }




        }

        private static void LoadRegistroE300(BlocoE be, List<Entity.Movimento> lo, DateRange periodo, SpedEFD sped)
        {

            try
            {
                // These calls set the order of the E300 records, and the list must match the state
                // list used for E200.
                readRegistroE300(be, lo, Util.Enumerators.UF.AC, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.AL, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.AM, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.AP, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.BA, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.CE, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.DF, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.ES, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.GO, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.MA, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.MG, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.MS, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.MT, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.PA, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.PB, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.PE, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.PI, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.PR, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.RJ, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.RN, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.RO, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.RR, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.RS, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.SC, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.SE, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.SP, periodo, sped);
                readRegistroE300(be, lo, Util.Enumerators.UF.TO, periodo, sped);

            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE300(), ex);

            }



        }
        #endregion
        #region E310

        /// <summary>
        /// Every C100 read here must have a C101, because its fields are dereferenced. For example,
        /// an exit outside situations 01 and 07 with sender share 30 and destination share 70 to a
        /// partner in another state returns 30 on the home-state E300 and 70 on the partner state's
        /// E300.
        /// </summary>
        private static decimal calcRE310_004(RegistroE300 e300, SpedEFD sped)
        {
            var be = sped.BlocoE;
            var bc = sped.BlocoC;

            // The sender-state share counts only on the E300 of the declarant's own state (UF_009
            // of 0000), and only for exit documents outside situations 01 and 07. Every other
            // state gets zero for this part.
            var _004 = e300.UF_002.Equals(sped.Bloco0.b0000.UF_009, StringComparison.InvariantCultureIgnoreCase)
                    ? bc.C100.Where(i => i.IND_OPER_002 == 1 && (i.COD_SIT_006 != 01 && i.COD_SIT_006 != 07)).Sum(i => i.C101.VL_ICMS_UF_REM_004)
                    : 0;

            // Each state gets the destination share of exit documents whose partner is in that
            // state. For example, a sale to a partner in another state with destination share 80
            // adds 80 to that state's E300 debit.
            var _006 = bc.C100.Where(i => i.IND_OPER_002 == 1 && i.UF_PART.Equals(e300.UF_002, StringComparison.InvariantCultureIgnoreCase) && (i.COD_SIT_006 != 01 && i.COD_SIT_006 != 07)).Sum(i => i.C101.VL_ICMS_UF_DEST_003);

            return _004 + _006;

        }

        private static decimal calcRE310_005(RegistroE310 e310)
        {
            // Positions 3 and 4 of the adjustment code select the bucket. For example, a code
            // whose third character is "2" and fourth is "0" or "1" counts as another DIFAL debit.
            // Codes shorter than four characters throw ArgumentOutOfRangeException, which is
            // caught in LoadRegistroE310.
            return e310.e311.Sum(k => ((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("2")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("0") || (k.COD_AJ_APUR_002.Substring(3, 1)).Equals("1")) ? k.VL_AJ_APUR_004 : 0);

        }

        /// <summary>
        /// For example, an entry from a partner in another state with destination share 60 and
        /// sender share 15 gives 60 on the home-state E300 and 15 on the partner's. When the
        /// partner is in the home state itself, both parts land on the same E300.
        /// </summary>
        private static decimal calcRE310_006(RegistroE300 e300, SpedEFD sped)
        {
            var be = sped.BlocoE;
            var bc = sped.BlocoC;

            // For entry documents the roles swap. The home state receives the destination share of
            // all entries, while each partner state receives the sender share.
            var _007 = e300.UF_002.Equals(sped.Bloco0.b0000.UF_009, StringComparison.InvariantCultureIgnoreCase)
                       ? bc.C100.Where(i => i.IND_OPER_002 == 0).Sum(i => i.C101.VL_ICMS_UF_DEST_003)
                       : 0;
            // Unlike the debit side, this entry filter does not exclude situations 01 and 07.
            var _009 = bc.C100.Where(i => i.IND_OPER_002 == 0 && i.UF_PART.Equals(e300.UF_002, StringComparison.InvariantCultureIgnoreCase)).Sum(i => i.C101.VL_ICMS_UF_REM_004);
            return _007 + _009;

        }

        /// <summary>
        /// E311 codes with "2" followed by "2" or "3" give other DIFAL credits. Among the DIFAL
        /// buckets, 005 takes fourth characters "0" and "1", 009 takes "4" and 012 takes "5", so
        /// one code feeds a single bucket.
        /// </summary>
        private static decimal calcRE310_007(RegistroE310 e310)
        {
            return e310.e311.Sum(k => ((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("2")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("2") || (k.COD_AJ_APUR_002.Substring(3, 1)).Equals("3")) ? k.VL_AJ_APUR_004 : 0);

        }


        private static decimal calcRE310_008(RegistroE310 e310)
        {
            // The result is clamped at zero. Method 011 returns the opposite difference, so at
            // most one of the two is non-zero. For example, debits 100 and credits 150 give 0 here
            // and 50 from 011.
            var total = (e310.VL_TOT_DEBITOS_DIFAL_004 + e310.VL_OUT_DEB_DIFAL_005) - (e310.VL_SLD_CRED_ANT_DIFAL_003 + e310.VL_TOT_CREDITOS_DIFAL_006 + e310.VL_OUT_CRED_DIFAL_007);
            return total >= 0 ? total : 0;

        }

        /// <summary>
        /// DIFAL deductions use fourth character "4". They are stored as VL_DEDUCOES_DIFAL_009 and
        /// subtracted from the debtor balance in calcRE310_010.
        /// </summary>
        private static decimal calcRE310_009(RegistroE310 e310)
        {

            return e310.e311.Sum(k => ((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("2")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("4")) ? k.VL_AJ_APUR_004 : 0);

        }

        private static decimal calcRE310_010(RegistroE310 e310)
        {
            // The amount to pay is the debtor balance minus deductions, never below zero. For
            // example, a balance of 90 with deductions of 120 gives 0.
            var total = e310.VL_SLD_DEV_ANT_DIFAL_008 - e310.VL_DEDUCOES_DIFAL_009;
            return total >= 0 ? total : 0;

        }
        private static decimal calcRE310_011(RegistroE310 e310)
        {
            // This mirrors 008 with the sides swapped, so credits greater than debits become the
            // credit balance carried forward.
            var total = (e310.VL_SLD_CRED_ANT_DIFAL_003 + e310.VL_TOT_CREDITOS_DIFAL_006 + e310.VL_OUT_CRED_DIFAL_007) - (e310.VL_TOT_DEBITOS_DIFAL_004 + e310.VL_OUT_DEB_DIFAL_005);
            return total >= 0 ? total : 0;
        }

        /// <summary>
        /// For example, an exit in situation 01 with sender share 12 and destination share 48 to a
        /// partner in another state adds 12 on the home-state E300 and 48 on the partner state's
        /// E300, on top of any E311 special-debit adjustments.
        /// </summary>
        private static decimal calcRE310_012(RegistroE300 e300, SpedEFD sped)
        {
            var bc = sped.BlocoC;

            var _012 = e300.e310.e311.Sum(k => ((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("2")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("5")) ? k.VL_AJ_APUR_004 : 0);

            // Only exits in situation 01 or 07 are counted here, which is the opposite of the
            // debit filter. Their sender share goes to the home state and their destination share
            // goes to the partner state.
            var _016 = e300.UF_002.Equals(sped.Bloco0.b0000.UF_009, StringComparison.InvariantCultureIgnoreCase)
                       ? bc.C100.Where(i => i.IND_OPER_002 == 1 && (i.COD_SIT_006 == 01 || i.COD_SIT_006 == 07)).Sum(i => i.C101.VL_ICMS_UF_REM_004)
                       : 0;

            var _017 = bc.C100.Where(i => i.IND_OPER_002 == 1 && (i.COD_SIT_006 == 01 || i.COD_SIT_006 == 07) && i.UF_PART.Equals(e300.UF_002, StringComparison.InvariantCultureIgnoreCase)).Sum(i => i.C101.VL_ICMS_UF_DEST_003);

            return _012 + _016 + _017;

        }


        private static decimal calcRE310_014(RegistroE300 e300, SpedEFD sped)
        {
            var bc = sped.BlocoC;

            // The FCP debit is always zero on the declarant's own state. For other states it is
            // the FCP of non-01/07 exits to partners in that state.
            return e300.UF_002.Equals(sped.Bloco0.b0000.UF_009, StringComparison.InvariantCultureIgnoreCase) ?
                                                                Decimal.Zero
                                                              : bc.C100.Where(i => i.IND_OPER_002 == 1 && (i.COD_SIT_006 != 01 && i.COD_SIT_006 != 07) && i.UF_PART.Equals(e300.UF_002, StringComparison.InvariantCultureIgnoreCase)).Sum(i => i.C101.VL_FCP_UF_DEST_002);
        }
        private static decimal calcRE310_015(RegistroE310 e310)
        {
            // A third character of "3" marks FCP adjustments, while "2" marks the DIFAL ones in
            // the methods above.
            return e310.e311.Sum(k => ((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("3")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("0") || (k.COD_AJ_APUR_002.Substring(3, 1)).Equals("1")) ? k.VL_AJ_APUR_004 : 0);

        }

        private static decimal calcRE310_016(RegistroE300 e300, SpedEFD sped)
        {
            var bc = sped.BlocoC;
            // The FCP credit is also zero on the home state. For other states it comes from
            // entries whose partner is in that state, regardless of situation.
            return e300.UF_002.Equals(sped.Bloco0.b0000.UF_009, StringComparison.InvariantCultureIgnoreCase)
                                                                ? Decimal.Zero
                                                                : bc.C100.Where(i => i.IND_OPER_002 == 0 && i.UF_PART.Equals(e300.UF_002, StringComparison.InvariantCultureIgnoreCase)).Sum(i => i.C101.VL_FCP_UF_DEST_002);
        }

        /// <summary>
        /// FCP other credits use third character "3" and fourth "2" or "3", so this is the FCP twin
        /// of calcRE310_007.
        /// </summary>
        private static decimal calcRE310_017(RegistroE310 e310)
        {
            return e310.e311.Sum(k => ((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("3")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("2") || (k.COD_AJ_APUR_002.Substring(3, 1)).Equals("3")) ? k.VL_AJ_APUR_004 : 0);
        }

        private static decimal calcRE310_018(RegistroE310 e310)
        {
            // The FCP counterpart of 008 is clamped at zero, and method 021 holds the excess of
            // credits instead.
            var total = (e310.VL_TOT_DEB_FCP_014 + e310.VL_OUT_DEB_FCP_015) - (e310.VL_SLD_CRED_ANT_FCP_013 + e310.VL_TOT_CRED_FCP_016 + e310.VL_OUT_CRED_FCP_017);
            return total >= 0 ? total : 0;
        }

        /// <summary>
        /// FCP deductions use fourth character "4". They become VL_DEDUCOES_FCP_019 and are
        /// subtracted in calcRE310_020.
        /// </summary>
        private static decimal calcRE310_019(RegistroE310 e310)
        {
            return e310.e311.Sum(k => ((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("3")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("4")) ? k.VL_AJ_APUR_004 : 0);
        }

        private static decimal calcRE310_020(RegistroE310 e310)
        {
            // The FCP amount to pay is clamped at zero in the same way as the DIFAL one in 010.
            var total = e310.VL_SLD_DEV_ANT_FCP_018 - e310.VL_DEDUCOES_FCP_019;
            return total >= 0 ? total : 0;
        }

        private static decimal calcRE310_021(RegistroE310 e310)
        {
            // This mirrors 018: credits above debits become the FCP credit carried forward.
            var total = e310.VL_SLD_CRED_ANT_FCP_013 + e310.VL_TOT_CRED_FCP_016 + e310.VL_OUT_CRED_FCP_017 - (e310.VL_TOT_DEB_FCP_014 + e310.VL_OUT_DEB_FCP_015);
            return total >= 0 ? total : 0;
        }

        /// <summary>
        /// For example, an exit in situation 01 or 07 with FCP 6 to a partner in another state adds
        /// 6 on that state's E300 and nothing on the home-state E300.
        /// </summary>
        private static decimal calcRE310_022(RegistroE300 e300, SpedEFD sped)
        {
            var bc = sped.BlocoC;

            var _022 = e300.e310.e311.Sum(k => ((k.COD_AJ_APUR_002.Substring(2, 1)).Equals("3")) && ((k.COD_AJ_APUR_002.Substring(3, 1)).Equals("5")) ? k.VL_AJ_APUR_004 : 0);
            // This adds the FCP of exits in situation 01 or 07 to partner states other than the
            // declarant's, on top of the E311 special-debit adjustments.
            var _016 = e300.UF_002.Equals(sped.Bloco0.b0000.UF_009, StringComparison.InvariantCultureIgnoreCase)
                                                                ? decimal.Zero
                                                                : bc.C100.Where(i => i.IND_OPER_002 == 1 && (i.COD_SIT_006 == 01 || i.COD_SIT_006 == 07) && i.UF_PART.Equals(e300.UF_002, StringComparison.InvariantCultureIgnoreCase)).Sum(i => i.C101.VL_FCP_UF_DEST_002);

            return _022 + _016;

        }

        /// <summary>
        /// Fills e300.e310 in passes. The Block C totals go into the initializer. Next come the
        /// balances 008, 011, 018 and 021, then adjustments, amounts to pay and special debits, and
        /// E316 comes last. calcRE310_010 and calcRE310_020 read the balances assigned in the
        /// second pass.
        /// </summary>
        private static void LoadRegistroE310(RegistroE300 e300, SpedEFD sped, Util.Enumerators.UF uf, DateTime dtFinal)
        {

            try
            {

                // The flag is set to 1 when any C100 in the file, in any state, carries FCP
                // destination above zero. It is not limited to the state of this E300.
                var IND_MOV_FCP_DIFAL_002 = sped.BlocoC.C100.Any(i => i.C101.VL_FCP_UF_DEST_002 > decimal.Zero) ? 1 : 0;
                var VL_SLD_CRED_ANT_DIFAL_003 = 0;
                var _004 = calcRE310_004(e300, sped);
                var _006 = calcRE310_006(e300, sped);
                var VL_SLD_CRED_ANT_FCP_013 = 0;
                var _014 = calcRE310_014(e300, sped);
                var _016 = calcRE310_016(e300, sped);


                // The opening credit balances for DIFAL and FCP always start at zero.
                e300.e310 = new RegistroE310
                {
                    IND_MOV_FCP_DIFAL_002 = IND_MOV_FCP_DIFAL_002,
                    VL_SLD_CRED_ANT_DIFAL_003 = VL_SLD_CRED_ANT_DIFAL_003,
                    VL_TOT_DEBITOS_DIFAL_004 = _004,
                    VL_TOT_CREDITOS_DIFAL_006 = _006,
                    VL_SLD_CRED_ANT_FCP_013 = VL_SLD_CRED_ANT_FCP_013,
                    VL_TOT_DEB_FCP_014 = _014,
                    VL_TOT_CRED_FCP_016 = _016


                };



                var _008 = calcRE310_008(e300.e310);
                var _011 = calcRE310_011(e300.e310);
                var _018 = calcRE310_018(e300.e310);
                var _021 = calcRE310_021(e300.e310);

              
                e300.e310.VL_SLD_DEV_ANT_DIFAL_008 = _008;
                e300.e310.VL_SLD_CRED_TRANSPORTAR_DIFAL_011 = _011;
                e300.e310.VL_SLD_DEV_ANT_FCP_018 = _018;
                e300.e310.VL_SLD_CRED_TRANSPORTAR_FCP_021 = _021;




                var _005 = calcRE310_005(e300.e310);
                var _007 = calcRE310_007(e300.e310);
                var _009 = calcRE310_009(e300.e310);
                // _010 reads VL_SLD_DEV_ANT_DIFAL_008, which is assigned above, so this call must
                // stay after that assignment.
                var _010 = calcRE310_010(e300.e310);
                var _012 = calcRE310_012(e300, sped);
                var _015 = calcRE310_015(e300.e310);
                var _017 = calcRE310_017(e300.e310);
                var _019 = calcRE310_019(e300.e310);
                // _020 reads VL_SLD_DEV_ANT_FCP_018, which is also assigned above, so the same
                // ordering rule applies as for _010.
                var _020 = calcRE310_020(e300.e310);
                var _022 = calcRE310_022(e300, sped);

                e300.e310.VL_OUT_DEB_DIFAL_005 = _005;
                e300.e310.VL_OUT_CRED_DIFAL_007 = _007;
                e300.e310.VL_DEDUCOES_DIFAL_009 = _009;
                e300.e310.VL_RECOL_DIFAL_010 = _010;
                e300.e310.DEB_ESP_DIFAL_012 = _012;
                e300.e310.VL_OUT_DEB_FCP_015 = _015;
                e300.e310.VL_OUT_CRED_FCP_017 = _017;
                e300.e310.VL_DEDUCOES_FCP_019 = _019;
                e300.e310.VL_RECOL_FCP_020 = _020;
                e300.e310.DEB_ESP_FCP_022 = _022;




                // E316 is built last because it reads the amounts to pay and the special debits
                // assigned just above.
                LoadRegistroE316(e300.e310, uf, dtFinal);


            }
            catch (Exception ex)
            {
                SpedBLL.customException(e300.e310, ex);

            }



        }

        #endregion

        #region E311
        private static void LoadRegistroE311(RegistroE310 e310)
        {

            try
            {

                var e311 = new RegistroE311
                {



                    COD_AJ_APUR_002 = "",
                    DESCR_COMPL_AJ_003 = "",
                    VL_AJ_APUR_004 = 100


                };



                e310.e311.Add(e311);
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE311(), ex);

            }



        }

        #endregion
        #region E312
        private static void LoadRegistroE312(RegistroE311 e311)
        {

            try
            {

                var e312 = new RegistroE312
                {



                    NUM_DA_002 = "",
                    NUM_PROC_003 = "",
                    IND_PROC_004 = 1,
                    PROC_005 = "",
                    TXT_COMPL_006 = ""

                };

                e311.e312.Add(e312);
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE312(), ex);

            }



        }
        #endregion
        #region E313
        private static void LoadRegistroE313(RegistroE311 e311)
        {

            try
            {

                var e313 = new RegistroE313
                {



                    COD_PART_002 = "",
                    COD_MOD_003 = "",
                    SER_004 = "",
                    SUB_005 = 1,
                    NUM_DOC_006 = 1,
                    CHV_DOCe_007 = "",
                    DT_DOC_008 = new DateTime(2018,1,1),
                    COD_ITEM_009 = "",
                    VL_AJ_ITEM_010 = 20
                   
                    };


                e311.e313.Add(e313);
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE313(), ex);

            }



        }

        #endregion

        #region E316

        private static decimal calcRE316_003(RegistroE310 e310)
        {
            // The amount due is the sum of the DIFAL and FCP amounts to pay plus both special
            // debits. For example, 10 + 0 + 2 + 0 gives 12.
            return e310.VL_RECOL_DIFAL_010 + e310.DEB_ESP_DIFAL_012 + e310.VL_RECOL_FCP_020 + e310.DEB_ESP_FCP_022;
        }

        /// <summary>
        /// Adds one E316 per E310. The due date and the reference month both come from the period
        /// end, in the same layout as E116 and E250.
        /// </summary>
        private static void LoadRegistroE316(RegistroE310 e310, Util.Enumerators.UF uf, DateTime dtFinal)
        {

            try
            {

                var dadosUf = ObrigacaoIcmsBLL.getByUF(Entity.Login.get.Filial.Codigo, uf.toStringDescription());

                // The obligation code is always the own-operations code, while the collection code
                // is looked up for this E300's state and branch.
                var e316 = new RegistroE316
                {
                    COD_OR_002 = ((RegistroE116.CODIGO_OBRIGACAO_ICMS)RegistroE116.CODIGO_OBRIGACAO_ICMS.ICMS_OPERACOES_PROPRIOS).toStringDescription(),
                    VL_OR_003 = calcRE316_003(e310),
                    DT_VCTO_004 = dtFinal,
                    COD_REC_005 = dadosUf.IcmsCodObrigacao,
                    MES_REF_010 = dtFinal.ToString("MMyyyy")


                };

                e310.e316.Add(e316);
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE316(), ex);

            }




        }




        #endregion

        #endregion

        #region E500 #####################################################################



        /// <summary>
        /// The calculation is always monthly. E510 is built before E520 because E520 totals the
        /// E510 rows it finds.
        /// </summary>
        private static void LoadRegistroE500(BlocoE be, List<Movimento> lo, DateRange periodo, SpedEFD sped)
        {
            try
            {
                // IND_APUR is the enum member's integer turned into text, so the field carries
                // digits rather than the member name.
                var e500 = new RegistroE500
                {
                    IND_APUR_002 = ((RegistroE500.PERIODO_IPI)RegistroE500.PERIODO_IPI.Mensal).toInt().ToString(),
                    DT_INI_003 = periodo.StartDate,
                    DT_FIN_004 = periodo.EndDate
                };

                // E500 is added to the block before its children are filled. If a child step
                // throws, the E500 still stays in the output.
                be.e500.Add(e500);

                LoadRegistroE510(e500, sped);

                LoadRegistroE520(e500);
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE500(), ex);
            }
        }

        /// <summary>
        /// Replaces e500.e510 with a new list each time it runs, so a second call does not append
        /// to earlier rows.
        /// </summary>
        private static void LoadRegistroE510(RegistroE500 e500, SpedEFD sped)
        {

            try
            {

                // Items are taken from every C100, with no filter on direction or situation. Entry
                // and exit items both reach E510 and are separated into credit and debit only
                // later in E520, by the first digit of the CFOP.
                var c170 = sped.BlocoC.C100.SelectMany(i => i.C170);

                // C170 items from every C100 are grouped by the pair (CST_IPI, CFOP), and each
                // group becomes one E510 row. For example, three items with CST "50" and CFOP 5101
                // and bases 100, 200 and 50 give one row with base 350.
                var registros = from aliquotas in c170 group new { aliquotas } by new { aliquotas.CST_IPI_020, aliquotas.CFOP_011 } into gp select new { gp, VL_BC_IPI = gp.Sum(i => i.aliquotas.VL_BC_IPI_022)} into a select new { a, VL_IPI = a.gp.Sum(i => i.aliquotas.VL_IPI_024) } into a

                            select new RegistroE510
                            {
                                // The contábil value and the IPI base are both filled from the
                                // summed IPI base. Both columns carry the same number.
                                CFOP_002 = a.a.gp.Key.CFOP_011,
                                CST_IPI_003 = a.a.gp.Key.CST_IPI_020,
                                VL_CONT_IPI_004 = a.a.VL_BC_IPI,
                                VL_BC_IPI_005 = a.a.VL_BC_IPI,
                                VL_IPI_006 = a.VL_IPI
                            };

                // CFOP_002 is numeric, so its ToString() is never null or empty. A row is
                // therefore kept when it has a CST, or when it has no CST but its IPI total is
                // above zero.
                e500.e510 = registros.Where(i => !String.IsNullOrEmpty(i.CST_IPI_003) || (!String.IsNullOrEmpty(i.CFOP_002.ToString()) && i.VL_IPI_006 > 0) ).ToList();
            }
            catch (Exception e)
            {
                // The rethrow skips SpedBLL.customException, so a failure while building E510
                // reaches the caller's catch in LoadRegistroE500. In that case E500 is already in
                // be.e500 but has no E520.
                throw e;
            }

        }


        private static decimal calcRE520_003(RegistroE500 e500)
        {
            // Only the first digit of the CFOP is read, so 5101 and 6102 both count here. The
            // figures in the same CFOP are added together.
            return e500.e510.Where(i => i.CFOP_002.ToString().Substring(0, 1) == "5"
                                   || i.CFOP_002.ToString().Substring(0, 1) == "6").Sum(i => i.VL_IPI_006);
        }

        private static decimal calcRE520_004(RegistroE500 e500)
        {
            // This takes the E510 rows whose CFOP starts with 1, 2 or 3. Those rows feed the
            // credit side of E520.
            return e500.e510.Where(i => (i.CFOP_002.ToString().Substring(0, 1) == "1") || (i.CFOP_002.ToString().Substring(0, 1) == "2") || (i.CFOP_002.ToString().Substring(0, 1) == "3")).Sum(i => i.VL_IPI_006);

        }

        private static decimal calcRE520_005(RegistroE520 e520)
        {
            return e520.e530.Where(i => i.IND_AJ_002 == 0).Sum(i => i.VL_AJ_003);

        }

        private static decimal calcRE520_006(RegistroE520 e520)
        {
            return e520.e530.Where(i => i.IND_AJ_002 == 1).Sum(i => i.VL_AJ_003);

        }

        private static decimal calcRE520_007(RegistroE520 e520)
        {
            // The result is signed. For example, debit 300 and credit 500 with no prior balance
            // give -200, which the caller splits into the creditor and debtor fields.
            return (e520.VL_DEB_IPI_003 + e520.VL_OD_IPI_005) - (e520.VL_SD_ANT_IPI_002 + e520.VL_CRED_IPI_004 + e520.VL_OC_IPI_006);

        }

        private static void LoadRegistroE520(RegistroE500 e500)
        {

            try
            {

                // The prior IPI balance always starts at zero, so the opening creditor balance
                // from earlier periods is not brought forward.
                var VL_SD_ANT_IPI_002 = 0;
                // For example, E510 rows with CFOP 5101 and IPI 120 and CFOP 1102 and IPI 45, with
                // no other debits or credits, give debit 120 and credit 45. The balance is then
                // 75, stored as the debtor balance, with a creditor balance of 0.
                var _003 = calcRE520_003(e500);
                var _004 = calcRE520_004(e500);

                e500.e520 = new RegistroE520
                {
                    VL_SD_ANT_IPI_002 = VL_SD_ANT_IPI_002,
                    VL_DEB_IPI_003 = _003,
                    VL_CRED_IPI_004 = _004

                };

                // The signed balance is split into two fields. Only one of them can be non-zero:
                // the creditor gets the magnitude when the balance is negative, the debtor gets it
                // when it is zero or above.
                var total = calcRE520_007(e500.e520);
                var VL_SD_IPI_008 = total >= 0 ? total : 0;

                e500.e520.VL_SC_IPI_007 = (total < 0 ? Math.Abs(total) : 0);
                e500.e520.VL_SD_IPI_008 = VL_SD_IPI_008;

                var VL_SC_IPI_007 = calcRE520_005(e500.e520);
                var VL_SD_IPI_008Aux = calcRE520_006(e500.e520);



            }
            catch (Exception ex)
            {
                SpedBLL.customException(e500.e520, ex);

            }
        }




        #region E530

        private static void LoadRegistroE530(RegistroE520 e520)
        {

            try
            {

                var e530 = new RegistroE530
                {



                    IND_AJ_002 = 0,
                    VL_AJ_003 = 100,
                    COD_AJ_004 = "",
                    IND_DOC_005 = "",
                    NUM_DOC_006 = "",
                    DESCR_AJ_007 = ""


                };



                e520.e530.Add(e530);
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE530(), ex);

            }



        }
        #endregion
        #region E531
        private static void LoadRegistroE531(RegistroE530 e530)
        {

            try
            {

                var e531 = new RegistroE531
                {



                    COD_PART_002 = "",
                    COD_MOD_003 = "",
                    SER_004 = "",
                    SUB_005 = 1,
                    NUM_DOC_006 = 1,
                    DT_DOC_007 = new DateTime(),
                    COD_ITEM_008 = "",
                    VL_AJ_ITEM_009 = 100,
                    CHV_NFE_010 = ""

                };



                e530.e531.Add(e531);
            }

            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroE531(), ex);

            }



        }
        #endregion

        #endregion

        #region E990 #####################################################################



        /// <summary>
        /// Each call creates a new E990 from the count at that moment and replaces any earlier one.
        /// That is why loadBlocoE can call it more than once and the last call decides the number
        /// written.
        /// </summary>
        private static void LoadRegistroE990(BlocoE be)
        {

            try
            {

                // The block counts its own lines, so E990 must be created after all other records.
                be.e990 = new RegistroE990
                {
                    QTD_LIN_E_002 = be.QuantRegistros
                   

                };

            }

            catch (Exception ex)
            {
                SpedBLL.customException(be.e990, ex);

            }



        }




        #endregion REGISTRO_0990.#########################################################



        #region #### WRITES ####


        #region === #### BLOCO E ##############################################################


        /// <summary>
        /// The records are written as E001, then each E100 followed by its children, then E200,
        /// E300, E500 and finally E990. Each child is written right after its parent line.
        /// </summary>
        public static StreamWriter writeBlocoE(StreamWriter file, BlocoE blocoE)
        {
            try
            {


                #region REGISTO E001

                // E001 is written in every case. When the block has no data, its lists stay empty
                // and only the E001 and E990 lines come out.
                writeE001(file, blocoE.e001);
                #endregion REGISTO E001


                #region REGISTO E100
                foreach (RegistroE100 e100 in blocoE.e100)
                {

                    writeE100(file, e100);
                }
                #endregion REGISTO E100


                #region REGISTO E200
                foreach (RegistroE200 e200 in blocoE.e200)
                {

                    writeE200(file, e200);
                }
                #endregion REGISTO E200

                #region REGISTO E300
                foreach (RegistroE300 e300 in blocoE.e300)
                {

                    writeE300(file, e300);
                }
                #endregion REGISTO E300


                #region REGISTO E500
                foreach (RegistroE500 e500 in blocoE.e500)
                {

                    writeE500(file, e500);
                }
                #endregion REGISTO E500

                #region REGISTO E990

                writeE990(file, blocoE.e990);

                #endregion REGISTO E990

                // The same writer is returned so calls can be chained. Nothing here flushes or
                // closes it, so the caller owns the stream.
                return file;
            }
            catch (Exception)
            {
                // The bare throw keeps the original stack trace, and every write method below uses
                // the same pattern, so a failure anywhere reaches the caller of writeBlocoE.
                throw;
            }
        }
        #endregion ####BLOCO E #############################################################


        #region E001 ########################################################################

        private static void writeE001(StreamWriter file, RegistroE001 e001)
        {
            try
            {
                // Each write method builds a single line in a StringBuilder through writeSPEDField
                // and emits it with WriteLine. The register code always goes first, with the
                // arguments true and 4.
                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e001.REG_001, true, 4);
                // IND_MOV is written with argument 1, the same as IND_MOV_ST in E210 and
                // IND_MOV_FCP_DIFAL in E310.
                Entity.Extensions.writeSPEDField(line, e001.IND_MOV_002, 1);


                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion E001


        #region E100 ########################################################################

        private static void writeE100(StreamWriter file, RegistroE100 e100)
        {
            try
            {
                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e100.REG_001, true, 4);
                // Dates are passed with no extra argument, so their text form is decided entirely
                // by the writeSPEDField overload for dates.
                Entity.Extensions.writeSPEDField(line, e100.DT_INI_002);
                 Entity.Extensions.writeSPEDField(line, e100.DT_FIN_003);

                file.WriteLine(line);
                // E110 and its subtree follow their E100 directly. An E100 without an e110 would
                // fail when it is written.
                writeE110(file, e100.e110);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E100
        #region E110 ########################################################################

        /// <summary>
        /// Fields are written in numeric order from 002 to 015, and each monetary value is passed
        /// with the argument 2.
        /// </summary>
        private static void writeE110(StreamWriter file, RegistroE110 e110)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e110.REG_001, true, 4);
                Entity.Extensions.writeSPEDField(line, e110.VL_TOT_DEBITOS_002,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_AJ_DEBITOS_003,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_TOT_AJ_DEBITOS_004,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_ESTORNOS_CRED_005,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_TOT_CREDITOS_006,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_AJ_CREDITOS_007,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_TOT_AJ_CREDITOS_008,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_ESTORNOS_DEB_009,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_SLD_CREDOR_ANT_010,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_SLD_APURADO_011,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_TOT_DED_012,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_ICMS_RECOLHER_013,2);
                Entity.Extensions.writeSPEDField(line, e110.VL_SLD_CREDOR_TRANSPORTAR_014,2);
                Entity.Extensions.writeSPEDField(line, e110.DEB_ESP_015,2);

                file.WriteLine(line);
                // Children follow the E110 line in the order E111, E115, E116, each with its own
                // subtree. An empty list writes nothing.
                foreach (RegistroE111 e111 in e110.e111)
                {
                    writeE111(file, e111);
                }
                foreach (RegistroE115 e115 in e110.e115)
                {
                    writeE115(file, e115);
                }
                foreach (RegistroE116 e116 in e110.e116)
                {
                    writeE116(file, e116);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E110
        #region E111 ########################################################################

        private static void writeE111(StreamWriter file, RegistroE111 e111)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e111.REG_001, true, 4);
                Entity.Extensions.writeSPEDField(line, e111.COD_AJ_APUR_002, false, 0);
                Entity.Extensions.writeSPEDField(line, e111.DESCR_COMPL_AJ_003, false, 0);
                Entity.Extensions.writeSPEDField(line, e111.VL_AJ_APUR_004,2);

                file.WriteLine(line);

                // For the same E111, all E112 lines are written before any E113 line, so the two
                // kinds are never interleaved.
                foreach (RegistroE112 e112 in e111.e112)
                {
                    writeE112(file, e112);
                }
                foreach (RegistroE113 e113 in e111.e113)
                {
                    writeE113(file, e113);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E111
        #region E112 ########################################################################

        private static void writeE112(StreamWriter file, RegistroE112 e112)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e112.REG_001, true, 4);
                
                Entity.Extensions.writeSPEDField(line, e112.NUM_DA_002, false, 0);
                Entity.Extensions.writeSPEDField(line, e112.NUM_PROC_003, false, 0);
                // On E112, IND_PROC_004 is a string and goes through the text overload. E230 and
                // E312 hold the same field as a number and use the numeric overload.
                Entity.Extensions.writeSPEDField(line, e112.IND_PROC_004, false, 0);
                Entity.Extensions.writeSPEDField(line, e112.PROC_005, false, 0);
                Entity.Extensions.writeSPEDField(line, e112.TXT_COMPL_006, false, 0);


                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E112

        #region E113 ########################################################################

        private static void writeE113(StreamWriter file, RegistroE113 e113)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e113.REG_001, true, 4);
              
                Entity.Extensions.writeSPEDField(line, e113.COD_PART_002, false, 0);
                Entity.Extensions.writeSPEDField(line, e113.COD_MOD_003, false, 0);
                Entity.Extensions.writeSPEDField(line, e113.SER_004, false, 0);
                Entity.Extensions.writeSPEDField(line, e113.SUB_005, 0);
                Entity.Extensions.writeSPEDField(line, e113.NUM_DOC_006, 0);
                // The adjustment date is written like the E100 dates, with no extra argument.
                Entity.Extensions.writeSPEDField(line, e113.DT_DOC_007);
                Entity.Extensions.writeSPEDField(line, e113.COD_ITEM_008, false, 0);
                Entity.Extensions.writeSPEDField(line, e113.VL_AJ_ITEM_009,2);
                Entity.Extensions.writeSPEDField(line, e113.CHV_DOCe_010, false, 0);


                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E113

        #region E115 ########################################################################

        private static void writeE115(StreamWriter file, RegistroE115 e115)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e115.REG_001, true, 4);
                Entity.Extensions.writeSPEDField(line, e115.COD_INF_ADIC_002, false,0);
                // The additional-information value uses argument 2 like the other amounts, while
                // the code and description go through the text overload with arguments false and
                // 0.
                Entity.Extensions.writeSPEDField(line, e115.VL_INF_ADIC_003,2);
                Entity.Extensions.writeSPEDField(line, e115.DESCR_COMPL_AJ_004,  false, 0);


                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E115
        #region E116 ########################################################################

        private static void writeE116(StreamWriter file, RegistroE116 e116)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e116.REG_001, true, 4);
               
                // The width arguments here match the code lengths this file produces, for example
                // 6 for MES_REF built as "MMyyyy".
                Entity.Extensions.writeSPEDField(line, e116.COD_OR_002, false, 3);
                Entity.Extensions.writeSPEDField(line, e116.VL_OR_003,2);
                Entity.Extensions.writeSPEDField(line, e116.DT_VCTO_004);
                Entity.Extensions.writeSPEDField(line, e116.COD_REC_005, false, 255);
                Entity.Extensions.writeSPEDField(line, e116.NUM_PROC_006,false, 15);
                Entity.Extensions.writeSPEDField(line, e116.IND_PROC_007, false, 1);
                Entity.Extensions.writeSPEDField(line, e116.PROC_008, false, 255);
                Entity.Extensions.writeSPEDField(line, e116.TXT_COMPL_009, false, 255);
                Entity.Extensions.writeSPEDField(line, e116.MES_REF_010, false, 6);
 

                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E116


        #region E200 ########################################################################

        private static void writeE200(StreamWriter file, RegistroE200 e200)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e200.REG_001, true, 4);
                // UF goes through the text overload with argument 2, matching the two-letter codes
                // produced by toStringDescription in readRegistroE200.
                Entity.Extensions.writeSPEDField(line, e200.UF_002, false, 2);
                Entity.Extensions.writeSPEDField(line, e200.DT_INI_003);
                Entity.Extensions.writeSPEDField(line, e200.DT_FIN_004);


                file.WriteLine(line);

                // Every E200 must carry an E210, because it is written without a null check.
                writeE210(file, e200.e210);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E200

        #region E210 ########################################################################

        private static void writeE210(StreamWriter file, RegistroE210 e210)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e210.REG_001, true, 4);
                Entity.Extensions.writeSPEDField(line, e210.IND_MOV_ST_002, 1);
                Entity.Extensions.writeSPEDField(line, e210.VL_SLD_CRED_ANT_ST_003, 2);
                Entity.Extensions.writeSPEDField(line, e210.VL_DEVOL_ST_004,2);
                Entity.Extensions.writeSPEDField(line, e210.VL_RESSARC_ST_005,2);
                Entity.Extensions.writeSPEDField(line, e210.VL_OUT_CRED_ST_006,2);
                Entity.Extensions.writeSPEDField(line, e210.VL_AJ_CREDITOS_ST_007,2);
                Entity.Extensions.writeSPEDField(line, e210.VL_RETENCAO_ST_008,2);
                Entity.Extensions.writeSPEDField(line, e210.VL_OUT_DEB_ST_009,2);
                Entity.Extensions.writeSPEDField(line, e210.VL_AJ_DEBITOS_ST_010,2);
                Entity.Extensions.writeSPEDField(line, e210.VL_SLD_DEV_ANT_ST_011,2);
                Entity.Extensions.writeSPEDField(line, e210.VL_DEDUÇÕES_ST_012,2);
                Entity.Extensions.writeSPEDField(line, e210.VL_ICMS_RECOL_ST_013,2);
                Entity.Extensions.writeSPEDField(line, e210.VL_SLD_CRED_ST_TRANSPORTAR_014,2);
                Entity.Extensions.writeSPEDField(line, e210.DEB_ESP_ST_015,2);


                file.WriteLine(line);

                // E220 lines and their E230 and E240 subtrees come before the E250 lines of the
                // same E210.
                foreach (RegistroE220 e220 in e210.e220)
                {
                    writeE220(file, e220);
                }
                foreach (RegistroE250 e250 in e210.e250)
                {
                    writeE250(file, e250);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E210
        #region E220 ########################################################################

        private static void writeE220(StreamWriter file, RegistroE220 e220)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e220.REG_001, true, 4);
                Entity.Extensions.writeSPEDField(line, e220.COD_AJ_APUR_002, false, 0);
                Entity.Extensions.writeSPEDField(line, e220.DESCR_COMPL_AJ_003, false,0);
                Entity.Extensions.writeSPEDField(line, e220.VL_AJ_APUR_004,2);


                file.WriteLine(line);
                // E230 lines come before E240 lines under each E220, which is the same
                // parent-then-children order used for E111.
                foreach (RegistroE230 e230 in e220.e230)
                {
                    writeE230(file, e230);
                }
                foreach (RegistroE240 e240 in e220.e240)
                {
                    writeE240(file, e240);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E220
        #region E230 ########################################################################

        private static void writeE230(StreamWriter file, RegistroE230 e230)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e230.REG_001, true, 4);
               
                Entity.Extensions.writeSPEDField(line, e230.NUM_DA_002, false, 0);
                Entity.Extensions.writeSPEDField(line, e230.NUM_PROC_003, false, 0);
                // IND_PROC_004 is numeric on E230 and goes through the numeric overload with
                // argument 0.
                Entity.Extensions.writeSPEDField(line, e230.IND_PROC_004, 0);
                Entity.Extensions.writeSPEDField(line, e230.PROC_005, false, 0);
                Entity.Extensions.writeSPEDField(line, e230.TXT_COMPL_006, false, 0);

                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E230

        #region E240 ########################################################################

        private static void writeE240(StreamWriter file, RegistroE240 e240)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e240.REG_001, true, 4);
               
                Entity.Extensions.writeSPEDField(line, e240.COD_PART_002, false, 0);
                Entity.Extensions.writeSPEDField(line, e240.COD_MOD_003, false, 0);
                Entity.Extensions.writeSPEDField(line, e240.SER_004, false, 0);
                Entity.Extensions.writeSPEDField(line, e240.SUB_005, 0);
                Entity.Extensions.writeSPEDField(line, e240.NUM_DOC_006,0);
                Entity.Extensions.writeSPEDField(line, e240.DT_DOC_007);
                Entity.Extensions.writeSPEDField(line, e240.COD_ITEM_008, false, 0);
                Entity.Extensions.writeSPEDField(line, e240.VL_AJ_ITEM_009,2);
                // As on E113 and E531, the document key is a string, so it is written as text.
                Entity.Extensions.writeSPEDField(line, e240.CHV_DOCe_010, false, 0);

                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E240

        #region E250 ########################################################################

        private static void writeE250(StreamWriter file, RegistroE250 e250)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e250.REG_001, true, 4);
                // The layout and arguments are the same as in writeE116 and writeE316, so the
                // three obligation records come out in identical field shape.
                Entity.Extensions.writeSPEDField(line, e250.COD_OR_002, false, 3);
                Entity.Extensions.writeSPEDField(line, e250.VL_OR_003,2);
                Entity.Extensions.writeSPEDField(line, e250.DT_VCTO_004);
                Entity.Extensions.writeSPEDField(line, e250.COD_REC_005, false, 255);
                Entity.Extensions.writeSPEDField(line, e250.NUM_PROC_006, false, 15);
                Entity.Extensions.writeSPEDField(line, e250.IND_PROC_007, false, 1);
                Entity.Extensions.writeSPEDField(line, e250.PROC_008, false, 255);
                Entity.Extensions.writeSPEDField(line, e250.TXT_COMPL_009, false, 255);
                Entity.Extensions.writeSPEDField(line, e250.MES_REF_010, false, 6);


                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E250
        #region E300 ########################################################################

        private static void writeE300(StreamWriter file, RegistroE300 e300)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e300.REG_001, true, 4);
                Entity.Extensions.writeSPEDField(line, e300.UF_002, false, 2);
                Entity.Extensions.writeSPEDField(line, e300.DT_INI_003);
                Entity.Extensions.writeSPEDField(line, e300.DT_FIN_004);


                file.WriteLine(line);
                
                    // Every E300 is written together with its E310, in the same way.
                    writeE310(file, e300.e310);
                    

               
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E300
        #region E310 ########################################################################

        private static void writeE310(StreamWriter file, RegistroE310 e310)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e310.REG_001, true, 4);
                // The line has twenty-one fields after the register code: the DIFAL fields 002 to
                // 012, then the FCP fields 013 to 022, in numeric order.
                Entity.Extensions.writeSPEDField(line, e310.IND_MOV_FCP_DIFAL_002,1);
                Entity.Extensions.writeSPEDField(line, e310.VL_SLD_CRED_ANT_DIFAL_003,2);
                Entity.Extensions.writeSPEDField(line, e310.VL_TOT_DEBITOS_DIFAL_004, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_OUT_DEB_DIFAL_005, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_TOT_CREDITOS_DIFAL_006, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_OUT_CRED_DIFAL_007,2);
                Entity.Extensions.writeSPEDField(line, e310.VL_SLD_DEV_ANT_DIFAL_008,2);
                Entity.Extensions.writeSPEDField(line, e310.VL_DEDUCOES_DIFAL_009,2);
                Entity.Extensions.writeSPEDField(line, e310.VL_RECOL_DIFAL_010, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_SLD_CRED_TRANSPORTAR_DIFAL_011, 2);
                Entity.Extensions.writeSPEDField(line, e310.DEB_ESP_DIFAL_012,2);
                Entity.Extensions.writeSPEDField(line, e310.VL_SLD_CRED_ANT_FCP_013, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_TOT_DEB_FCP_014,2);
                Entity.Extensions.writeSPEDField(line, e310.VL_OUT_DEB_FCP_015, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_TOT_CRED_FCP_016, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_OUT_CRED_FCP_017, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_SLD_DEV_ANT_FCP_018, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_DEDUCOES_FCP_019, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_RECOL_FCP_020, 2);
                Entity.Extensions.writeSPEDField(line, e310.VL_SLD_CRED_TRANSPORTAR_FCP_021, 2);
                Entity.Extensions.writeSPEDField(line, e310.DEB_ESP_FCP_022, 2);

                file.WriteLine(line);

                // E311 lines and their E312 and E313 subtrees are written before the E316 lines of
                // the same E310.
                foreach (RegistroE311 e311 in e310.e311)
                {
                    writeE311(file, e311);
                }
                foreach (RegistroE316 e316 in e310.e316)
                {
                    writeE316(file, e316);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E310
        #region E311 ########################################################################

        private static void writeE311(StreamWriter file, RegistroE311 e311)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e311.REG_001, true, 4);
               
                Entity.Extensions.writeSPEDField(line, e311.COD_AJ_APUR_002, false, 0);
                Entity.Extensions.writeSPEDField(line, e311.DESCR_COMPL_AJ_003, false, 0);
                Entity.Extensions.writeSPEDField(line, e311.VL_AJ_APUR_004, 2);


                file.WriteLine(line);
                // E312 lines come before E313 lines under each E311.
                foreach (RegistroE312 e312 in e311.e312)
                {
                    writeE312(file, e312);
                }
                foreach (RegistroE313 e313 in e311.e313)
                {
                    writeE313(file, e313);
                }

            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion E311
        #region E312 ########################################################################

        private static void writeE312(StreamWriter file, RegistroE312 e312)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e312.REG_001, true, 4);
               
                Entity.Extensions.writeSPEDField(line, e312.NUM_DA_002, false, 0);
                Entity.Extensions.writeSPEDField(line, e312.NUM_PROC_003, false, 0);
                Entity.Extensions.writeSPEDField(line, e312.IND_PROC_004, 0);
                Entity.Extensions.writeSPEDField(line, e312.PROC_005, false, 0);
                Entity.Extensions.writeSPEDField(line, e312.TXT_COMPL_006, false, 0);

                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E312


        #region E313 ########################################################################

        private static void writeE313(StreamWriter file, RegistroE313 e313)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e313.REG_001, true, 4);
            
                Entity.Extensions.writeSPEDField(line, e313.COD_PART_002, false, 0);
                Entity.Extensions.writeSPEDField(line, e313.COD_MOD_003, false, 0);
                Entity.Extensions.writeSPEDField(line, e313.SER_004, false, 0);
                Entity.Extensions.writeSPEDField(line, e313.SUB_005, 0);
                Entity.Extensions.writeSPEDField(line, e313.NUM_DOC_006, 0);
                // On E313 the document key comes before the date. In E113, E240 and E531 the date
                // comes first and the key is written last.
                Entity.Extensions.writeSPEDField(line, e313.CHV_DOCe_007, false, 0);
                Entity.Extensions.writeSPEDField(line, e313.DT_DOC_008);
                Entity.Extensions.writeSPEDField(line, e313.COD_ITEM_009,false, 0);
                Entity.Extensions.writeSPEDField(line, e313.VL_AJ_ITEM_010,2);
                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E313


        #region E316 ########################################################################

        private static void writeE316(StreamWriter file, RegistroE316 e316)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e316.REG_001, true, 4);
                Entity.Extensions.writeSPEDField(line, e316.COD_OR_002, false, 3);
                Entity.Extensions.writeSPEDField(line, e316.VL_OR_003, 2);

                Entity.Extensions.writeSPEDField(line, e316.DT_VCTO_004);
                Entity.Extensions.writeSPEDField(line, e316.COD_REC_005,false, 255);
                Entity.Extensions.writeSPEDField(line, e316.NUM_PROC_006, false, 15);
                Entity.Extensions.writeSPEDField(line, e316.IND_PROC_007, false, 1);
                Entity.Extensions.writeSPEDField(line, e316.PROC_008, false, 255);
                Entity.Extensions.writeSPEDField(line, e316.TXT_COMPL_009, false, 255);
                Entity.Extensions.writeSPEDField(line, e316.MES_REF_010, false, 6);

                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E316


        #region E500 ########################################################################

        private static void writeE500(StreamWriter file, RegistroE500 e500)
        {
            try
            {

                StringBuilder line = new StringBuilder();

                Entity.Extensions.writeSPEDField(line, e500.REG_001, true, 4);
                // IND_APUR is written through the text overload with argument 1, because
                // LoadRegistroE500 stores it as a string.
                Entity.Extensions.writeSPEDField(line, e500.IND_APUR_002, false, 1);
                Entity.Extensions.writeSPEDField(line, e500.DT_INI_003);
                Entity.Extensions.writeSPEDField(line, e500.DT_FIN_004);


                file.WriteLine(line);


                // Rows come out in the order of the grouping query. LINQ grouping keeps the order
                // in which each pair of CST and CFOP first appears in the C170 sequence, and the
                // Where that follows keeps that order.
                foreach (RegistroE510 e510 in e500.e510)
                {

                    writeE510(file, e510);

                }



                // E520 is written after all E510 lines. It is always expected once E500 exists.
                writeE520(file, e500.e520);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E500


        #region E510 ########################################################################

        private static void writeE510(StreamWriter file, RegistroE510 e510)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e510.REG_001, true, 4);
                // CFOP is numeric and written with argument 4. CST goes through the text overload
                // with argument 2.
                Entity.Extensions.writeSPEDField(line, e510.CFOP_002, 4);
                Entity.Extensions.writeSPEDField(line, e510.CST_IPI_003, false, 2);
                Entity.Extensions.writeSPEDField(line, e510.VL_CONT_IPI_004,2);
                Entity.Extensions.writeSPEDField(line, e510.VL_BC_IPI_005,2);
                Entity.Extensions.writeSPEDField(line, e510.VL_IPI_006,2);


                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E510

        #region E520 ########################################################################

        private static void writeE520(StreamWriter file, RegistroE520 e520)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e520.REG_001, true, 4);
                Entity.Extensions.writeSPEDField(line, e520.VL_SD_ANT_IPI_002, 2);
                Entity.Extensions.writeSPEDField(line, e520.VL_DEB_IPI_003, 2);
                Entity.Extensions.writeSPEDField(line, e520.VL_CRED_IPI_004, 2);
                Entity.Extensions.writeSPEDField(line, e520.VL_OD_IPI_005, 2);
                Entity.Extensions.writeSPEDField(line, e520.VL_OC_IPI_006, 2);
                Entity.Extensions.writeSPEDField(line, e520.VL_SC_IPI_007, 2);
                Entity.Extensions.writeSPEDField(line, e520.VL_SD_IPI_008, 2);

                file.WriteLine(line);


                // E530 lines follow the E520, each with its E531 children. The balance fields 007
                // and 008 written above hold at most one non-zero value, as set in
                // LoadRegistroE520.
                foreach (RegistroE530 e530 in e520.e530)
                {

                    writeE530(file, e530);

                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E520

        #region E530 ########################################################################

        private static void writeE530(StreamWriter file, RegistroE530 e530)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e530.REG_001, true, 4);
                // IND_AJ is numeric and written with argument 0. The same field is compared with 0
                // and 1 by calcRE520_005 and calcRE520_006.
                Entity.Extensions.writeSPEDField(line, e530.IND_AJ_002, 0);
                Entity.Extensions.writeSPEDField(line, e530.VL_AJ_003,2);
                Entity.Extensions.writeSPEDField(line, e530.COD_AJ_004, false, 0);
                Entity.Extensions.writeSPEDField(line, e530.IND_DOC_005, false, 0);
                Entity.Extensions.writeSPEDField(line, e530.NUM_DOC_006, false, 0);
                Entity.Extensions.writeSPEDField(line, e530.DESCR_AJ_007, false, 0);
               



                file.WriteLine(line);

                // E531 lines follow their E530 directly, so each adjustment's document lines stay
                // grouped under it.
                foreach (RegistroE531 e531 in e530.e531)
                {

                    writeE531(file, e531);

                }

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E530

        #region E531 ########################################################################

        private static void writeE531(StreamWriter file, RegistroE531 e531)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e531.REG_001, true, 4);
                Entity.Extensions.writeSPEDField(line, e531.COD_PART_002, false, 0);
                Entity.Extensions.writeSPEDField(line, e531.COD_MOD_003, false, 0);
                Entity.Extensions.writeSPEDField(line, e531.SER_004, false, 0);
                Entity.Extensions.writeSPEDField(line, e531.SUB_005,0);
                Entity.Extensions.writeSPEDField(line, e531.NUM_DOC_006,0);
                Entity.Extensions.writeSPEDField(line, e531.DT_DOC_007);
                Entity.Extensions.writeSPEDField(line, e531.COD_ITEM_008, false, 0);
                Entity.Extensions.writeSPEDField(line, e531.VL_AJ_ITEM_009,2);
                Entity.Extensions.writeSPEDField(line, e531.CHV_NFE_010, false, 0);


                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion E531



        #region E990 ########################################################################

        private static void writeE990(StreamWriter file, RegistroE990 e990)
        {
            try
            {

                StringBuilder line = new StringBuilder();
                Entity.Extensions.writeSPEDField(line, e990.REG_001, true, 4);
                // The count written is the value captured when LoadRegistroE990 last ran. Lines
                // added to the block after that call are not reflected in it.
                Entity.Extensions.writeSPEDField(line, e990.QTD_LIN_E_002, 0);


                file.WriteLine(line);

            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion E990


        #endregion #######################################################################

    }
}
