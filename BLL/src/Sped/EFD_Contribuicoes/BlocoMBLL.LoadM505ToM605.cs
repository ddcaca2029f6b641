/*
 * Builds the COFINS records of block M from product movements. Entry items with credit CSTs are
 * grouped into base-of-credit records under an M500, and an M510 adjustment with one M515 detail
 * is attached, all left blank. loadRegistroM600 fills M605 debit details from exit items, loads
 * M610 or the older-version list by file version, and derives the period totals from those lists
 * and from bM.M500. It must run after bM.M500 is filled. Every method catches its own exceptions
 * and hands the target list to SpedBLL.customException instead of rethrowing.
 */
using Entity;
using Entity.Sped.EFD_Contribuicoes;
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Util.Extensions;

namespace BLL.Sped.EFD_Contribuicoes
{
    public partial class BlocoMBLL
    {
        private static void loadRegistroM505(RegistroM500 rM, List<Movimento_Produto> prodEntradas)
        {
            try
            {
                // Entry items whose COFINS CST is outside 50–56 and 60–66 are ignored here.
                List<string> cstEntradas = new List<string> { "50", "51", "52", "53", "54", "55", "56", "60", "61", "62", "63", "64", "65", "66" };

                // One M505 per distinct CST, with the summed base copied to fields 004, 006 and
                // 007. For example, two CST "50" items with bases 100 and 50 give one record of
                // 150; the cumulative base stays null.
                var c = prodEntradas.Where(contribuicoes => cstEntradas.Contains(contribuicoes.COFINS_CST))
                                    .GroupBy(contribuicoes => new { contribuicoes.COFINS_CST }, contribuicoes => new { contribuicoes })
                                    .Select(gp => new { gp, VL_BC_COFINS_TOT = gp.Sum(i => i.contribuicoes.Base_COFINS) })
                                    .Select(a => new RegistroM505
                                    {
                                        REG_001 = "M505",
                                        NAT_BC_CRED_002 = "01",
                                        CST_COFINS_003 = a.gp.Key.COFINS_CST,
                                        VL_BC_COFINS_TOT_004 = a.VL_BC_COFINS_TOT,
                                        VL_BC_COFINS_CUM_005 = null,
                                        VL_BC_COFINS_NC_006 = a.VL_BC_COFINS_TOT,
                                        VL_BC_COFINS_007 = a.VL_BC_COFINS_TOT,
                                        QUANT_BC_COFINS_TOT_008 = null,
                                        QUANT_BC_COFINS_009 = 0,
                                        DESC_CRED_010 = string.Empty
                                    })
                                    .ToList();

                // Appends without clearing, so a second call for the same M500 duplicates records.
                rM.M505.AddRange(c);
            }
            catch (Exception e)
            {
                // The query runs fully in ToList before AddRange, so a failure leaves M505
                // unchanged.
                SpedBLL.customException(rM.M505, e);
            }
        }
        private static void loadRegistroM510(RegistroM500 rM)
        {
            try
            {
                // Every adjustment field is blank; only the record type is set.
                RegistroM510 m510 = new RegistroM510
                {
                    REG_001 = "M510",
                    IND_AJ_002 = string.Empty,
                    VL_AJ_003 = string.Empty,
                    COD_AJ_004 = string.Empty,
                    NUM_DOC_005 = string.Empty,
                    DESCR_AJ_006 = string.Empty,
                    DT_REF_007 = string.Empty,
                };

                // The child is attached before the parent is added. loadRegistroM515 handles its
                // own exceptions, so m510 is still added if it fails.
                loadRegistroM515(m510);
                rM.M510.Add(m510);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rM.M510, e);
            }
        }
        private static void loadRegistroM515(RegistroM510 rM)
        {
            try
            {
                // Every detail field is blank apart from the record type.
                RegistroM515 m515 = new RegistroM515
                {
                    REG_001 = "M515",
                    DET_VALOR_AJ_002 = string.Empty,
                    CST_COFINS_003 = string.Empty,
                    DET_BC_CRED_004 = string.Empty,
                    DET_ALIQ_005 = string.Empty,
                    DT_OPER_AJ_006 = string.Empty,
                    DESC_AJ_007 = string.Empty,
                    COD_CTA_008 = string.Empty,
                    INFO_COMPL_009 = string.Empty,
                };

                rM.M515.Add(m515);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rM.M515, e);
            }
        }
        private static void loadRegistroM600(BlocoM bM, List<Movimento_Produto> prodSaidas, int versao)
        {
            try
            {
                // Built on a new object and stored in bM.M600 only at the end, so a failure keeps
                // the previous bM.M600.
                RegistroM600 c = new RegistroM600();
                // The M605 details are filled first, but none of the totals below read them.
                loadRegistroM605(c, prodSaidas);
                // Code 32 is in both lists, so its entries add to both the non-cumulative and
                // cumulative totals.
                List<int> codContaNaoCumulativa = new List<int> { 1, 2, 3, 4, 32, 71 };
                List<int> codContaCumulativa = new List<int> { 31, 32, 51, 52, 53, 54, 72 };

                // Files at version 005 or later use the M610 layout, where the period contribution
                // is field 016. Older files use OldM610Ver4, where it is field 013.
                if (versao >= Registro0000.CODIGO_VERSAO.VERSAO_005.toInt())
                {
                    loadRegistroM610(c, prodSaidas);
                    c.VL_TOT_CONT_NC_PER_002 = c.M610.Where(i => codContaNaoCumulativa.Contains(i.COD_CONT_002)).Sum(i => i.VL_CONT_PER_016);
                    c.VL_TOT_CONT_CUM_PER_009 = c.M610.Where(i => codContaCumulativa.Contains(i.COD_CONT_002)).Sum(i => i.VL_CONT_PER_016);
                }
                else
                {
                    loadOldRegistroM610Ver4(c, prodSaidas);
                    c.VL_TOT_CONT_NC_PER_002 = c.OldM610Ver4.Where(i => codContaNaoCumulativa.Contains(i.COD_CONT_002)).Sum(i => i.VL_CONT_PER_013);
                    c.VL_TOT_CONT_CUM_PER_009 = c.OldM610Ver4.Where(i => codContaCumulativa.Contains(i.COD_CONT_002)).Sum(i => i.VL_CONT_PER_013);
                }


                c.REG_001 = "M600";
                // Credits to deduct are summed over every M500 already in the block, which is why
                // M500 must be loaded first.
                c.VL_TOT_CRED_DESC_003 = bM.M500.Sum(i => i.VL_CRED_DESC_014);
                // Previous-period credits, withholdings and other deductions are fixed at zero, so
                // payable equals due. For example, non-cumulative 1000 minus credits 300 gives 700
                // due and 700 payable, and adding cumulative 200 gives a total of 900.
                c.VL_TOT_CRED_DESC_ANT_004 = 0;
                c.VL_TOT_CONT_NC_DEV_005 = c.VL_TOT_CONT_NC_PER_002 - c.VL_TOT_CRED_DESC_003 - c.VL_TOT_CRED_DESC_ANT_004;
                c.VL_RET_NC_006 = 0;
                c.VL_OUT_DED_NC_007 = 0;
                c.VL_CONT_NC_REC_008 = c.VL_TOT_CONT_NC_DEV_005 - c.VL_RET_NC_006 - c.VL_OUT_DED_NC_007;
                c.VL_RET_CUM_010 = 0;
                c.VL_OUT_DED_CUM_011 = 0;
                c.VL_CONT_CUM_REC_012 = c.VL_TOT_CONT_CUM_PER_009 - c.VL_RET_CUM_010 - c.VL_OUT_DED_CUM_011;
                c.VL_TOT_CONT_REC_013 = c.VL_CONT_NC_REC_008 + c.VL_CONT_CUM_REC_012;
                bM.M600 = c;
            }
            catch (Exception e)
            {
                SpedBLL.customException(bM.M600, e);
            }
        }
        private static void loadRegistroM605(RegistroM600 rM, List<Movimento_Produto> prodSaidas)
        {
            try
            {
                // Only exit items with these taxed CSTs and a positive rate produce debit details.
                List<string> cstSaidasTrib = new List<string> { "01", "02", "03", "05", "49" };
                // Same codes as the non-cumulative list in loadRegistroM600.
                List<int> cod_cont08 = new List<int> { 1, 2, 3, 4, 32, 71 };

                // One record per revenue-nature code, each item contributing base × rate / 100;
                // base 1000 at 7.6 gives 76. The adjustment and deferral terms are all zero, so
                // VL_CONT_APUR equals VL_CONT_PER.
                var c = (from contribuicoes in prodSaidas
                         where cstSaidasTrib.Contains(contribuicoes.COFINS_CST) &&
                               contribuicoes.COFINS_Perc > 0 &&
                               cod_cont08.Contains(contribuicoes.getCod_Cont_COFINS)
                         group new { contribuicoes } by new { contribuicoes.DctfNatRecCofins } into gp
                         let VL_CONT_PER = gp.Sum(i => i.contribuicoes.Base_COFINS * i.contribuicoes.COFINS_Perc / 100)
                         let VL_AJUS_ACRES = 0
                         let VL_AJUS_REDUC = 0
                         let VL_CONT_DIFER = 0
                         let VL_CONT_DIFER_ANT = 0
                         let VL_CONT_APUR = VL_CONT_PER + VL_AJUS_ACRES - VL_AJUS_REDUC - VL_CONT_DIFER + VL_CONT_DIFER_ANT
                         select new RegistroM605
                         {
                             // Number 8 matches VL_CONT_NC_REC_008 in M600, the non-cumulative
                             // payable field.
                             REG_001 = "M605",
                             NUM_CAMPO_002 = 8,
                             COD_REC_003 = gp.Key.DctfNatRecCofins,
                             VL_DEBITO_004 = VL_CONT_APUR
                         })
                         .ToList();


                rM.M605.AddRange(c);


                // Code 32 again appears here, so such an item also yields a record in this second
                // pass.
                List<int> cod_cont12 = new List<int> { 31, 32, 51, 52, 53, 54, 72 };

                c = (from contribuicoes in prodSaidas
                     where cstSaidasTrib.Contains(contribuicoes.COFINS_CST) &&
                           contribuicoes.COFINS_Perc > 0 &&
                           cod_cont12.Contains(contribuicoes.getCod_Cont_COFINS)
                     group new { contribuicoes } by new { contribuicoes.DctfNatRecCofins } into gp
                     let VL_CONT_PER = gp.Sum(i => i.contribuicoes.Base_COFINS * i.contribuicoes.COFINS_Perc / 100)
                     let VL_AJUS_ACRES = 0
                     let VL_AJUS_REDUC = 0
                     let VL_CONT_DIFER = 0
                     let VL_CONT_DIFER_ANT = 0
                     let VL_CONT_APUR = VL_CONT_PER + VL_AJUS_ACRES - VL_AJUS_REDUC - VL_CONT_DIFER + VL_CONT_DIFER_ANT
                     select new RegistroM605
                     {
                         // Number 12 matches VL_CONT_CUM_REC_012 in M600, the cumulative payable
                         // field.
                         REG_001 = "M605",
                         NUM_CAMPO_002 = 12,
                         COD_REC_003 = gp.Key.DctfNatRecCofins,
                         VL_DEBITO_004 = VL_CONT_APUR
                     })
                     .ToList();

                // The non-cumulative batch is already added, so if this second query throws, it
                // stays.
                rM.M605.AddRange(c);

            }
            catch (Exception e)
            {
                // Only the records added before the failure remain in M605.
                SpedBLL.customException(rM.M605, e);
            }
        }
    }
}
