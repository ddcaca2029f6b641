/*
 * Builds the records of block M of the EFD-Contribuições file from lists of product movements. The
 * computed records are the old-layout M210, with PIS contribution grouped by contribution code and
 * rate, M400 and M410, with zero-rate revenue grouped by CST and then by revenue nature, and M500,
 * with COFINS credit from entries grouped by CST and rate. The other methods attach records whose
 * data fields are all empty strings. Some methods load their children themselves: M400 loads M410,
 * M220 loads M225 and M500 loads M505. Every method catches its own exceptions and passes them to
 * SpedBLL.customException with the record or collection it was filling.
 */
using Entity.Sped.EFD_Contribuicoes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Sped.EFD_Contribuicoes
{
    public partial class BlocoMBLL
    {
        /// <summary>
        /// Two items with the same contribution code at rate 1.65, with Base_PIS 100 and 200 and
        /// Valor_Final 110 and 220, give one M210 with VL_REC_BRT 330, VL_BC_CONT 300 and
        /// VL_CONT_APUR 4.95. VL_CONT_PER is also 4.95 because every adjustment is zero.
        /// </summary>
        private static void loadOldRegistroM210Ver4(RegistroM200 rM, List<Entity.Movimento_Produto> prodSaidas)
        {
            try
            {
                // Only items with one of these CSTs and a PIS rate above zero are apportioned
                // here. "05" also appears in the M400 list, so a CST 05 item goes to M400 when its
                // rate is zero and here when it is positive.
                List<string> cstSaidasTrib = new List<string>() { "01", "02", "03", "05", "49" };

                // Each Select wraps the previous anonymous object in a new field named a, so the
                // depth of a.a... picks the step: seven levels reach the grouping, six reach
                // VL_CONT_APUR, one reaches VL_CONT_DIFER_ANT. Adding or removing a step shifts
                // every path below.
                var c = (from gp in
                             (
                             from contribuicoes in prodSaidas
                             where cstSaidasTrib.Contains(contribuicoes.PIS_CST) && contribuicoes.PIS_Perc > 0
                             group new { contribuicoes } by new { contribuicoes.getCod_Cont_PIS, contribuicoes.PIS_Perc } into gp

                             select new
                             {
                                 // The group is carried forward so that the next step can sum
                                 // Base_PIS over the same items. Revenue uses Valor_Final, while
                                 // the base and the contribution use Base_PIS.
                                 gp,
                                 VL_REC_BRT = gp.Sum(i => i.contribuicoes.Valor_Final),
                             }
                             )
                         select new
                         {
                             // Here gp is the previous anonymous object, so gp.gp is the LINQ
                             // grouping and holds the key with the code and the rate.
                             gp,
                             VL_BC_CONT = gp.gp.Sum(i => i.contribuicoes.Base_PIS)
                         }).Select(a => new
                         {
                             a,
                             VL_CONT_APUR = a.gp.gp.Sum(i => i.contribuicoes.Base_PIS * i.contribuicoes.PIS_Perc / 100),
                         })
                        .Select(a => new
                        {
                            a,
                            VL_AJUS_ACRES = 0,
                        })
                        .Select(a => new
                        {
                            a,
                            VL_AJUS_REDUC = 0,
                        })
                        .Select(a => new
                        {
                            a,
                            VL_CONT_DIFER = 0,
                        })
                        .Select(a => new
                        {
                            a,
                            VL_CONT_DIFER_ANT = 0,
                        }).Select(a => new
                        {
                            a,
                            VL_CONT_PER = (a.a.a.a.a.VL_CONT_APUR + a.a.a.a.VL_AJUS_ACRES - a.a.a.VL_AJUS_REDUC - a.a.VL_CONT_DIFER + a.VL_CONT_DIFER_ANT),
                        })

                         .Select(a => new Entity.Sped.EFD_Contribuicoes.OldRegistroM210Ver4()
                         {
                             REG_001 = "M210",
                             COD_CONT_002 = a.a.a.a.a.a.a.gp.gp.Key.getCod_Cont_PIS,
                             VL_REC_BRT_003 = a.a.a.a.a.a.a.gp.VL_REC_BRT,
                             VL_BC_CONT_004 = a.a.a.a.a.a.a.VL_BC_CONT,
                             ALIQ_PIS_005 = a.a.a.a.a.a.a.gp.gp.Key.PIS_Perc,
                             QUANT_BC_PIS_006 = null,
                             ALIQ_PIS_QUANT_007 = null,
                             VL_CONT_APUR_008 = a.a.a.a.a.a.VL_CONT_APUR,
                             VL_AJUS_ACRES_009 = a.a.a.a.a.VL_AJUS_ACRES,
                             VL_AJUS_REDUC_010 = a.a.a.a.VL_AJUS_REDUC,
                             VL_CONT_DIFER_011 = a.a.a.VL_CONT_DIFER,
                             VL_CONT_DIFER_ANT_012 = a.a.VL_CONT_DIFER_ANT,
                             VL_CONT_PER_013 = a.VL_CONT_PER,
                         }).ToList();

                // The whole list is replaced, not appended, so a repeated call leaves only the
                // latest grouping. An empty input gives an empty list.
                rM.OldM210Ver4 = c;

            }
            catch (Exception ex)
            {
                // When an exception is caught, the assignment above is skipped and OldM210Ver4
                // keeps its previous value.
                SpedBLL.customException(rM.M210, ex);
            }
        }

        /// <summary>
        /// Takes an old-layout M210 and hangs a single empty M211 on it. In the catch, the M211
        /// passed on is whatever the property held before the call, possibly null.
        /// </summary>
        private static void loadRegistroM211(OldRegistroM210Ver4 rM)
        {
            try
            {
                // All data fields start as empty strings. Only the record type is filled in.
                RegistroM211 regM211 = new Entity.Sped.EFD_Contribuicoes.RegistroM211()
                {
                    REG_001 = "M211",
                    IND_TIP_COOP_002 = string.Empty,
                    VL_BC_CONT_ANT_EXC_COOP_003 = string.Empty,
                    VL_EXC_COOP_GER_004 = string.Empty,
                    VL_EXC_ESP_COOP_005 = string.Empty,
                    VL_BC_CONT_006 = string.Empty
                };

                // Assignment replaces any existing M211 instead of adding a second one.
                rM.M211 = regM211;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rM.M211, ex);
            }
        }

        /// <summary>
        /// Unlike its neighbours, this takes a RegistroM210, not an OldRegistroM210Ver4. Its M215
        /// list must already exist, otherwise Add throws and the catch receives a null list.
        /// </summary>
        private static void loadRegistroM215(RegistroM210 rM)
        {
            try
            {
                RegistroM215 regM215 = new Entity.Sped.EFD_Contribuicoes.RegistroM215()
                {
                    REG_001 = "M215",
                    IND_AJ_BC_002 = string.Empty,
                    VL_AJ_BC_003 = string.Empty,
                    COD_AJ_BC_004 = string.Empty,
                    NUM_DOC_005 = string.Empty,
                    DESCR_AJ_BC_006 = string.Empty,
                    DT_REF_007 = string.Empty,
                    COD_CTA_008 = string.Empty,
                    CNPJ_009 = string.Empty,
                    INFO_COMPL_010 = string.Empty
                };

                // Add appends one empty M215 per call, so repeated calls stack multiple blank
                // records.
                rM.M215.Add(regM215);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rM.M215, ex);
            }
        }

        /// <summary>
        /// Only one empty M220 is created per call, each with one empty M225 child.
        /// </summary>
        private static void loadRegistroM220(OldRegistroM210Ver4 rM)
        {
            try
            {
                RegistroM220 regM220 = new Entity.Sped.EFD_Contribuicoes.RegistroM220()
                {
                    REG_001 = "M220",
                    IND_AJ_002 = string.Empty,
                    VL_AJ_003 = string.Empty,
                    COD_AJ_004 = string.Empty,
                    NUM_DOC_005 = string.Empty,
                    DESCR_AJ_006 = string.Empty,
                    DT_REF_007 = string.Empty
                };
                // The M225 child is attached before the M220 is added to its parent. If that step
                // throws, its catch handles the error and the M220 is still added.
                loadRegistroM225(regM220);
                // A second call appends another M220 instead of replacing the first.
                rM.M220.Add(regM220);

            }
            catch (Exception ex)
            {
                SpedBLL.customException(rM.M220, ex);
            }
        }

        /// <summary>
        /// Appends one empty M225 to the given M220. Repeated calls stack further blank rows.
        /// </summary>
        private static void loadRegistroM225(RegistroM220 rM)
        {
            try
            {
                RegistroM225 regM225 = new Entity.Sped.EFD_Contribuicoes.RegistroM225()
                {
                    REG_001 = "M225",
                    DET_VALOR_AJ_002 = string.Empty,
                    CST_PIS_003 = string.Empty,
                    DET_BC_CRED_004 = string.Empty,
                    DET_ALIQ_005 = string.Empty,
                    DT_OPER_AJ_006 = string.Empty,
                    DESC_AJ_007 = string.Empty,
                    COD_CTA_008 = string.Empty,
                    INFO_COMPL_009 = string.Empty
                };
                rM.M225.Add(regM225);

            }
            catch (Exception ex)
            {
                SpedBLL.customException(rM.M225, ex);
            }
        }

        /// <summary>
        /// Appends one empty M230 per call to the old-layout M210.
        /// </summary>
        private static void loadRegistroM230(OldRegistroM210Ver4 rM)
        {
            try
            {
                RegistroM230 regM230 = new Entity.Sped.EFD_Contribuicoes.RegistroM230()
                {
                    REG_001 = "M230",
                    CNPJ_002 = string.Empty,
                    VL_VEND_003 = string.Empty,
                    VL_NAO_RECEB_004 = string.Empty,
                    VL_CONT_DIF_005 = string.Empty,
                    VL_CRED_DIF_006 = string.Empty,
                    COD_CRED_007 = string.Empty
                };
                rM.M230.Add(regM230);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rM.M230, ex);
            }
        }

        /// <summary>
        /// Empty M300 records are attached to the block itself, not to an M210, and each call adds
        /// one more.
        /// </summary>
        private static void loadRegistroM300(BlocoM bM)
        {
            try
            {
                RegistroM300 regM300 = new Entity.Sped.EFD_Contribuicoes.RegistroM300()
                {
                    REG_001 = "M300",
                    COD_CONT_002 = string.Empty,
                    VL_CONT_APUR_DIFER_003 = string.Empty,
                    NAT_CRED_DESC_004 = string.Empty,
                    VL_CRED_DESC_DIFER_005 = string.Empty,
                    VL_CONT_DIFER_ANT_006 = string.Empty,
                    PER_APUR_007 = string.Empty,
                    DT_RECEB_008 = string.Empty
                };
                bM.M300.Add(regM300);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bM.M300, ex);
            }
        }

        private static void loadRegistroM350(BlocoM bM)
        {
            try
            {
                RegistroM350 regM350 = new Entity.Sped.EFD_Contribuicoes.RegistroM350()
                {
                    REG_001 = "M350",
                    VL_TOT_FOL_002 = string.Empty,
                    VL_EXC_BC_003 = string.Empty,
                    VL_TOT_BC_004 = string.Empty,
                    ALIQ_PIS_FOL_005 = string.Empty,
                    VL_TOT_CONT_FOL_006 = string.Empty
                };
                // M350 is a single record, and each call overwrites it.
                bM.M350 = regM350;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bM.M350, ex);
            }
        }

        /// <summary>
        /// Rate is compared to exactly zero, so a CST in this list with any positive rate never
        /// reaches M400.
        /// </summary>
        private static void loadRegistroM400(BlocoM bM, List<Entity.Movimento_Produto> prodSaidas)
        {
            try
            {
                // Only zero-rate items with these CSTs are summed here, one M400 per CST.
                List<string> cstSaidasNaoTrib = new List<string>() { "04", "05", "06", "07", "08", "09" };

                // Three items, CST "06" worth 50 and 70 and CST "04" worth 30, give two M400 rows,
                // 06 with 120 and 04 with 30, in the order their CSTs first appear. Assignment
                // replaces any earlier list.
                bM.M400 = (from gp in
                             (from contribuicoes in prodSaidas
                              where cstSaidasNaoTrib.Contains(contribuicoes.PIS_CST) && contribuicoes.PIS_Perc == 0
                              group new { contribuicoes } by new { contribuicoes.PIS_CST } into gp

                              select new
                              {
                                  gp,
                                  VL_TOT_REC = gp.Sum(i => i.contribuicoes.Valor_Final)
                              }
                             )
                           select new Entity.Sped.EFD_Contribuicoes.RegistroM400()
                           {
                               // The account code and the empty description are the same for every
                               // M400 row.
                               REG_001 = "M400",
                               CST_PIS_002 = gp.gp.Key.PIS_CST,
                               VL_TOT_REC_003 = gp.VL_TOT_REC,
                               COD_CTA_004 = "3.1.1",
                               DESC_COMPL_005 = string.Empty,
                           }).ToList();
                // The children are built after the parent list exists, so each M410 set hangs off
                // its own M400.
                foreach (RegistroM400 item in bM.M400)

                    loadRegistroM410(item, prodSaidas);
            }
            catch (Exception ex)
            {
                // The catch receives bM.M400, which holds the new list when the failure came after
                // the assignment and the previous list otherwise.
                SpedBLL.customException(bM.M400, ex);
            }
        }

        /// <summary>
        /// Replaces the M400's M410 list with items at rate zero whose PIS_CST matches the parent's
        /// CST through Contains. Those items are summed by NatRecPisCofins, so every revenue nature
        /// gives one row.
        /// </summary>
        private static void loadRegistroM410(RegistroM400 rM, List<Entity.Movimento_Produto> prodSaidas)
        {
            try
            {
                rM.M410 = (from gp in
                             (from contribuicoes in prodSaidas
                              where rM.CST_PIS_002.Contains(contribuicoes.PIS_CST) && contribuicoes.PIS_Perc == 0
                              group new { contribuicoes } by new { contribuicoes.NatRecPisCofins } into gp

                              select new
                              {
                                  gp,
                                  VL_REC = gp.Sum(i => i.contribuicoes.Valor_Final),
                              }
                             )
                           select new Entity.Sped.EFD_Contribuicoes.RegistroM410()
                           {
                               // NAT_REC takes the group key as is, so items with an empty or null
                               // nature still form a row of their own.
                               REG_001 = "M410",
                               NAT_REC_002 = gp.gp.Key.NatRecPisCofins,
                               VL_REC_003 = gp.VL_REC,
                               COD_CTA_004 = "3.1.1",
                               DESC_COMPL_005 = string.Empty,
                           }).ToList();
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rM.M410, ex);
            }
        }

        /// <summary>
        /// The filter looks at PIS_CST, while grouping uses COFINS_CST and COFINS_Perc, so one M500
        /// is made for each COFINS CST and rate pair among the selected entries.
        /// </summary>
        private static void loadRegistroM500(BlocoM bM, List<Entity.Movimento_Produto> prodEntradas)
        {
            try
            {
                List<string> codCst = new List<string>() { "50", "51", "52", "53", "54", "55", "56", "60", "61", "62", "63", "64", "65", "66" };

                List<RegistroM500> rM500 = (from gp in
                                  (from contribuicoes in prodEntradas
                                   where codCst.Contains(contribuicoes.PIS_CST)// apenas PIS_CST > 50 tem BC
                                   group new { contribuicoes } by new { contribuicoes.COFINS_CST, contribuicoes.COFINS_Perc } into gp

                                   select new
                                   {
                                       gp,
                                       VL_BC_COFINS = gp.Sum(i => i.contribuicoes.Base_COFINS),
                                   }
                                  )
                                            select new RegistroM500()
                                            {
                                                // Entries with Base_COFINS 1000 and 500 at rate 7.6
                                                // give VL_BC_COFINS 1500 and VL_CRED 114. The credit
                                                // is summed item by item, and every adjustment,
                                                // deferral and balance field is zero.
                                                REG_001 = "M500",
                                                COD_CRED_002 = "102",
                                                IND_CRED_ORI_003 = 0,
                                                VL_BC_COFINS_004 = gp.VL_BC_COFINS,
                                                ALIQ_COFINS_005 = gp.gp.Key.COFINS_Perc,
                                                QUANT_BC_COFINS_006 = 0,
                                                ALIQ_COFINS_QUANT_007 = null,
                                                VL_CRED_008 = gp.gp.Sum(i => i.contribuicoes.Base_COFINS * i.contribuicoes.COFINS_Perc / 100),
                                                VL_AJUS_ACRES_009 = 0,
                                                VL_AJUS_REDUC_010 = 0,
                                                VL_CRED_DIFER_011 = 0,
                                                VL_CRED_DISP_012 = 0,
                                                IND_DESC_CRED_013 = 0,
                                                VL_CRED_DESC_014 = 0,
                                                SLD_CRED_015 = 0
                                            }
                            ).ToList();

                // AddRange appends to any M500 already present. A second call adds duplicate rows
                // for the same groups.
                bM.M500.AddRange(rM500);

                // Each M500 gets an M505 list built only from the entry products of its own
                // CST and rate group.
                var _gruposM500 = prodEntradas.Where(contribuicoes => codCst.Contains(contribuicoes.PIS_CST))
                    .GroupBy(contribuicoes => new { contribuicoes.COFINS_CST, contribuicoes.COFINS_Perc }).ToList();
                // rM500[i] is paired by position with _gruposM500[i]. This holds only because both
                // groupings apply the same filter and key to the same list, and LINQ groups in the
                // order their keys first appear. Changing one filter or key without the other
                // breaks the pairing. Only the rows built in this call are visited, not M500 rows
                // added earlier.
                for (int i = 0; i < rM500.Count; i++)
                {
                    loadRegistroM505(rM500[i], _gruposM500[i].ToList());
                }

            }
            catch (Exception ex)
            {
                // If the failure happens after AddRange, the new M500 rows stay in the block even
                // though some of their M505 lists were not built.
                SpedBLL.customException(bM.M500, ex);
            }
        }
    }
}
