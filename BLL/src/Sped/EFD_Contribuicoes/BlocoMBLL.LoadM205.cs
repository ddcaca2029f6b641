/*
 * Builds M205 rows for an M200 record from output product movements, in two passes that differ
 * only in the contribution-code set and the value put in NUM_CAMPO_002 (8, then 12). Each pass
 * keeps items with a listed PIS CST, a positive PIS rate and a listed code, groups them by
 * DctfNatRecPIS and sums the PIS due per group. Both passes append to rM.M205, and any exception
 * is handed to SpedBLL.customException with that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Entity;
using Entity.Sped.EFD_Contribuicoes;
using System.Security.Cryptography;
using Util;
using DAL;

namespace BLL.Sped.EFD_Contribuicoes
{
    public partial class BlocoMBLL
    {
		private static void loadRegistroM205(RegistroM200 rM, List<Movimento_Produto> prodSaidas) {
			try {
				var cstSaidasTrib = new List<string>() { "01", "02", "03", "05", "49" };
				var cod_cont08 = new List<int>() { 1, 2, 3, 4, 32, 71 };
				// Each group sums Base_PIS * PIS_Perc / 100, so a base of 1000 at 1.65 adds 16.5.
				// The four adjustment terms are fixed at zero, so VL_CONT_PER equals that sum.
				var c = (from contribuicoes in prodSaidas where cstSaidasTrib.Contains(contribuicoes.PIS_CST) && contribuicoes.PIS_Perc > 0 && cod_cont08.Contains(contribuicoes.getCod_Cont_PIS) group new { contribuicoes } by new { contribuicoes.DctfNatRecPIS } into gp select new { gp, VL_CONT_APUR = gp.Sum(i => i.contribuicoes.Base_PIS * i.contribuicoes.PIS_Perc / 100) } into a select new { a, VL_AJUS_ACRES = 0 } into a select new { a, VL_AJUS_REDUC = 0 } into a select new { a, VL_CONT_DIFER = 0 } into a select new { a, VL_CONT_DIFER_ANT = 0 } into a select new { a, VL_CONT_PER = a.a.a.a.a.VL_CONT_APUR + a.a.a.a.VL_AJUS_ACRES - a.a.a.VL_AJUS_REDUC - a.a.VL_CONT_DIFER + a.VL_CONT_DIFER_ANT } into a select new RegistroM205() {
					REG_001 = "M205",
					NUM_CAMPO_002 = 8,
					COD_REC_003 = a.a.a.a.a.a.gp.Key.DctfNatRecPIS,
					VL_DEBITO_004 = a.VL_CONT_PER
				}).ToList();
				rM.M205.AddRange(c);

				// Code 32 is in both sets, so such items are counted in both passes.
				var cod_cont12 = new List<int>() { 31, 32, 51, 52, 53, 54, 72 };
				c = (from contribuicoes in prodSaidas where cstSaidasTrib.Contains(contribuicoes.PIS_CST) && contribuicoes.PIS_Perc > 0 && cod_cont12.Contains(contribuicoes.getCod_Cont_PIS) group new { contribuicoes } by new { contribuicoes.DctfNatRecPIS } into gp select new { gp, VL_CONT_APUR = gp.Sum(i => i.contribuicoes.Base_PIS * i.contribuicoes.PIS_Perc / 100) } into a select new { a, VL_AJUS_ACRES = 0 } into a select new { a, VL_AJUS_REDUC = 0 } into a select new { a, VL_CONT_DIFER = 0 } into a select new { a, VL_CONT_DIFER_ANT = 0 } into a select new { a, VL_CONT_PER = a.a.a.a.a.VL_CONT_APUR + a.a.a.a.VL_AJUS_ACRES - a.a.a.VL_AJUS_REDUC - a.a.VL_CONT_DIFER + a.VL_CONT_DIFER_ANT } into a select new RegistroM205 {
					REG_001 = "M205",
					NUM_CAMPO_002 = 12,
					COD_REC_003 = a.a.a.a.a.a.gp.Key.DctfNatRecPIS,
					VL_DEBITO_004 = a.VL_CONT_PER
				}).ToList();
				// If this pass throws, the rows from the first pass stay in rM.M205.
				rM.M205.AddRange(c);
			} catch (Exception e) { SpedBLL.customException(rM.M205, e); }
		}
	}
}
