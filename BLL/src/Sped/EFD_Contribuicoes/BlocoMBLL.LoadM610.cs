using System;
using System.Collections.Generic;
using System.Linq;
using Entity.Sped.EFD_Contribuicoes;
using System.Data;
using Entity.Sped;
using System.Data.Common;
using System.Data.OleDb;
using Entity;
using Util;
using Util.Extensions;

namespace BLL.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// Representa um Bloco 'M'
    /// </summary>
    public partial class BlocoMBLL
    {
        private static void loadRegistroM610(RegistroM600 rM, List<Movimento_Produto> prodSaidas)
        {
            try
            {
                // CST codes are matched as exact two-character strings, so "1" does not match
                // "01".
                List<string> cstSaidasTrib = new List<string>() { "01", "02", "03", "05" };
                // Lines whose contribution code is outside this list are dropped before grouping,
                // even when their CST and rate qualify.
                List<int> codContribuicaoSocial = new List<int> { 1, 2, 31, 32, 51, 52 };

                // Each Select wraps the previous anonymous object in a new field named a, so the
                // depth of the a chain picks the stage. For example, a.a.a.a.VL_AJUS_ACRES is four
                // levels up from VL_CONT_PER. Adding or removing a stage shifts every such path
                // below it.
                var lstMovContrib = (from contribuicoes in prodSaidas
                                     where cstSaidasTrib.Contains(contribuicoes.COFINS_CST)
                                     && contribuicoes.COFINS_Perc > 0
                                     && codContribuicaoSocial.Contains(contribuicoes.getCod_Cont_COFINS)
                                     && (cstSaidasTrib.Contains(contribuicoes.COFINS_CST) && contribuicoes.COFINS_Perc.isGreaterThanZero()
                                     || contribuicoes.PIS_CST.Equals("49"))
                                     select new
                                     {
                                         // One record per pair of contribution code and rate, so
                                         // one code at two rates gives two M610 records.
                                         // VL_CONT_APUR sums base × rate / 100 per line, for
                                         // example 1000 × 7.6 / 100 = 76. Because every adjustment
                                         // and deferral term is zero, VL_BC_CONT_AJUS equals
                                         // VL_BC_CONT and VL_CONT_PER equals VL_CONT_APUR.
                                         contribuicoes
                                     }).GroupBy(gp => new { gp.contribuicoes.getCod_Cont_COFINS, gp.contribuicoes.COFINS_Perc }).Select(gp => new { gp, VL_REC_BRT = gp.Sum(i => i.contribuicoes.Valor_Final) })
                    .Select(a => new { a, VL_BC_CONT = a.gp.Sum(i => i.contribuicoes.Base_COFINS) }).Select(a => new { a, VL_CONT_APUR = a.a.gp.Sum(i => i.contribuicoes.Base_COFINS * i.contribuicoes.COFINS_Perc / 100) })
                    .Select(a => new { a, VL_AJUS_ACRESC_BC_COFINS = 0 }).Select(a => new { a, VL_AJUS_REDUC_BC_COFINS = 0 })
                    .Select(a => new { a, VL_BC_CONT_AJUS = a.a.a.a.VL_BC_CONT + a.a.VL_AJUS_ACRESC_BC_COFINS - a.VL_AJUS_REDUC_BC_COFINS })
                    .Select(a => new { a, VL_AJUS_ACRES = 0 }).Select(a => new { a, VL_AJUS_REDUC = 0 }).Select(a => new { a, VL_CONT_DIFER = 0 })
                    .Select(a => new { a, VL_CONT_DIFER_ANT = 0 })
                    .Select(a => new { a, VL_CONT_PER = a.a.a.a.a.a.a.a.VL_CONT_APUR + a.a.a.a.VL_AJUS_ACRES - a.a.a.VL_AJUS_REDUC - a.a.VL_CONT_DIFER + a.VL_CONT_DIFER_ANT })
                    .Select(a => new RegistroM610
                    {
                        REG_001 = "M610",
                        COD_CONT_002 = a.a.a.a.a.a.a.a.a.a.a.gp.Key.getCod_Cont_COFINS /*ISEMPTY(cod_cont)*/
                    , VL_REC_BRT_003 = a.a.a.a.a.a.a.a.a.a.a.VL_REC_BRT /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    , VL_BC_CONT_004 = a.a.a.a.a.a.a.a.a.a.VL_BC_CONT /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    , VL_AJUS_ACRES_BC_COFINS_005 = a.a.a.a.a.a.a.a.VL_AJUS_ACRESC_BC_COFINS /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    , VL_AJUS_ACRES_BC_COFINS_006 = a.a.a.a.a.a.a.VL_AJUS_REDUC_BC_COFINS /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    , VL_BC_CONT_AJUS_007 = a.a.a.a.a.a.VL_BC_CONT_AJUS /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    , ALIQ_COFINS_008 = a.a.a.a.a.a.a.a.a.a.a.gp.Key.COFINS_Perc /*'TAMANHO [01-05] PARA INTEIRO E [06-8] PARA DECIMAIS */
                    , QUANT_BC_COFINS_009 = null /*'TAMANHO [01-12] PARA INTEIRO E [13-15] PARA DECIMAIS */
                    , ALIQ_COFINS_QUANT_010 = null /*'TAMANHO [01-05] PARA INTEIRO E [06-8] PARA DECIMAIS */
                    , VL_CONT_APUR_011 = a.a.a.a.a.a.a.a.a.VL_CONT_APUR /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    , VL_AJUS_ACRES_012 = a.a.a.a.a.VL_AJUS_ACRES /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    , VL_AJUS_REDUC_013 = a.a.a.a.VL_AJUS_REDUC /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    , VL_CONT_DIFER_014 = a.a.a.VL_CONT_DIFER /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    , VL_CONT_DIFER_ANT_015 = a.a.VL_CONT_DIFER_ANT /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    , VL_CONT_PER_016 = a.VL_CONT_PER /*'TAMANHO [01-18] PARA INTEIRO E [19-21] PARA DECIMAIS */
                    }).ToList();

                // ToList has already run, so a failure during the query leaves M610 unchanged. An
                // input with no qualifying lines adds nothing.
                rM.M610.AddRange(lstMovContrib);
            }
            catch (Exception ex)
            {
                // The failure is recorded against the M610 list itself, and the method returns
                // normally.
                SpedBLL.customException(rM.M610, ex);
            }
        }
    }
}
