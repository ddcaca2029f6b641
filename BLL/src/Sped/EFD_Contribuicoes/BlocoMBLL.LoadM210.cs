/*
 * Builds the M210 records of a RegistroM200 from a list of outgoing product movements. It keeps
 * the movements that carry PIS and groups them by contribution code and PIS rate. It sums each
 * group's revenue, base and computed contribution into one M210 record, and attaches the list to
 * the M200 passed in. The adjustment and deferral fields are fixed at zero, so the adjusted base
 * equals the base and the period contribution equals the computed contribution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entity.Sped.EFD_Contribuicoes;
using Entity;  
using Util.Extensions;

namespace BLL.Sped.EFD_Contribuicoes
{
    public partial class BlocoMBLL
    {
        /// <summary>
        /// Writes rM.M210 from prodSaidas, one record per distinct pair of getCod_Cont_PIS and
        /// PIS_Perc among the movements that pass the filter; if no movement passes, the list is
        /// empty.
        /// </summary>
        private static void loadRegistroM210(RegistroM200 rM, List<Movimento_Produto> prodSaidas)
        {
            // rM.M210 is assigned only after the whole query has run, so on any exception it keeps
            // the value it had before the call.
            try
            {
                // A movement with one of these CST codes counts only when its PIS_Perc is greater
                // than zero.
                List<string> cstSaidasTrib = new List<string>() { "01", "02", "03", "05" };
                // A movement whose getCod_Cont_PIS is not in this list is left out, whatever its
                // CST.
                List<int> codContribuicaoSocial = new List<int>() { 1, 2, 31, 32, 51, 52 };
                // CST "49" movements are kept at any rate, including zero, and grouped by rate
                // like the rest. Each Select wraps the previous anonymous object in a field named
                // a, so the number of a's in a path says how many steps back a value was added;
                // inserting or removing a step shifts every later path. For example, two movements
                // with code 1 at rate 1.65 and bases 1000 and 500 give VL_BC_CONT 1500 and
                // VL_CONT_APUR 24.75, which also become VL_BC_CONT_AJUS and VL_CONT_PER.
                List<RegistroM210> M210 = prodSaidas.Where(contribuicoes => codContribuicaoSocial.Contains(contribuicoes.getCod_Cont_PIS) && ((cstSaidasTrib.Contains(contribuicoes.PIS_CST) && contribuicoes.PIS_Perc.isGreaterThanZero()) || contribuicoes.PIS_CST.Equals("49")))
                                                      .GroupBy(contribuicoes => new { contribuicoes.getCod_Cont_PIS, contribuicoes.PIS_Perc }, contribuicoes => new { contribuicoes })
                                                      .Select(gp => new { gp, VL_REC_BRT = gp.Sum(i => i.contribuicoes.Valor_Final) })
                                                      .Select(a => new { a, VL_BC_CONT = a.gp.Sum(i => i.contribuicoes.Base_PIS) })
                                                      .Select(a => new { a, VL_CONT_APUR = a.a.gp.Sum(i => (i.contribuicoes.Base_PIS * i.contribuicoes.PIS_Perc) / 100) })
                                                      .Select(a => new { a, VL_AJUS_ACRESC_BC_PIS = 0 })
                                                      .Select(a => new { a, VL_AJUS_REDUC_BC_PIS = 0 })
                                                      .Select(a => new { a, VL_BC_CONT_AJUS = a.a.a.a.VL_BC_CONT + a.a.VL_AJUS_ACRESC_BC_PIS - a.VL_AJUS_REDUC_BC_PIS })
                                                      .Select(a => new { a, VL_AJUS_ACRES = 0 })
                                                      .Select(a => new { a, VL_AJUS_REDUC = 0 })
                                                      .Select(a => new { a, VL_CONT_DIFER = 0 })
                                                      .Select(a => new { a, VL_CONT_DIFER_ANT = 0 })
                                                      .Select(a => new { a, VL_CONT_PER = a.a.a.a.a.a.a.a.VL_CONT_APUR + a.a.a.a.VL_AJUS_ACRES - a.a.a.VL_AJUS_REDUC - a.a.VL_CONT_DIFER + a.VL_CONT_DIFER_ANT })
                                                      .Select(a => new RegistroM210
                                                      {
                                                          REG_001 = "M210",
                                                          COD_CONT_002 = a.a.a.a.a.a.a.a.a.a.a.gp.Key.getCod_Cont_PIS,
                                                          VL_REC_BRT_003 = a.a.a.a.a.a.a.a.a.a.a.VL_REC_BRT,
                                                          VL_BC_CONT_004 = a.a.a.a.a.a.a.a.a.a.VL_BC_CONT,
                                                          VL_AJUS_ACRESC_BC_PIS_005 = a.a.a.a.a.a.a.a.VL_AJUS_ACRESC_BC_PIS,
                                                          VL_AJUS_REDUC_BC_PIS_006 = a.a.a.a.a.a.a.VL_AJUS_REDUC_BC_PIS,
                                                          VL_BC_CONT_AJUS_007 = a.a.a.a.a.a.VL_BC_CONT_AJUS,
                                                          ALIQ_PIS_008 = a.a.a.a.a.a.a.a.a.a.a.gp.Key.PIS_Perc,
                                                          QUANT_BC_PIS_009 = null, //#QUANT_BC_PIS – Quantidade – Base de Cálculo da Contribuição para o PIS/Pasep
                                                          ALIQ_PIS_QUANT_010 = null, //#ALIQ_PIS_QUANT - Alíquota do PIS/Pasep (em reais) : 
                                                                                     //Preenchimento: informar alíquota do PIS/Pasep expressa em reais por unidade de medida de produto.
                                                                                     //Validação: se o valor informado no campo QUANT_BC_PIS for maior que 0, deve ser maior que 0.
                                                          VL_CONT_APUR_011 = a.a.a.a.a.a.a.a.a.VL_CONT_APUR,
                                                          VL_AJUS_ACRES_012 = a.a.a.a.a.VL_AJUS_ACRES,
                                                          VL_AJUS_REDUC_013 = a.a.a.a.VL_AJUS_REDUC,
                                                          VL_CONT_DIFER_014 = a.a.a.VL_CONT_DIFER,
                                                          VL_CONT_DIFER_ANT_015 = a.a.VL_CONT_DIFER_ANT,
                                                          VL_CONT_PER_016 = a.VL_CONT_PER
                                                      }).ToList();
                rM.M210 = M210;  
            }
            catch (Exception ex)
            {
                // rM.M210 is passed here as it was before the call, since the new list was never
                // assigned.
                SpedBLL.customException(rM.M210, ex);
            }
        }
    }
}
