/*
 * Builds block M of an EFD-Contribuições SPED file from a list of movements. loadBlocoM splits the
 * products of movements flagged for SPED totals into entry and exit lists. It fills the PIS credit
 * records (M100 with M105 children) from the entries and the contribution records from the exits,
 * passing the layout version to the loaders whose output depends on it. M001 and M990 are built
 * last because they read what earlier loaders added to the shared BlocoM. Each loader shown here
 * catches its own exceptions and passes them to SpedBLL.customException with the record it was
 * filling.
 */
using Entity.Sped.EFD_Contribuicoes;
using System;
using System.Linq;
using Util.Extensions;

namespace BLL.Sped.EFD_Contribuicoes
{
    public partial class BlocoMBLL
    {
        public static void loadBlocoM(SpedEFD sped, System.Collections.Generic.List<Entity.Movimento> movimentos)
        {
            // The layout version from register 0000 decides which M210 shape loadRegistroM200
            // builds, so Bloco0 must be loaded before this method runs.
            Int32 _versaoLayout = sped.Bloco0.R0000.COD_VER_002;
            BlocoM _bloco = new BlocoM();
            try
            {
                // Only movements whose TotalizaSPED is true and whose Tipo equals the enum's
                // description string exactly are kept. Their products are flattened into one list,
                // and a movement with no products adds nothing.
                var _prodEntradas = movimentos.Where(i => i.TotalizaSPED == true && i.Tipo.Equals(Entity.Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription())).SelectMany(i => i.ProdutosOnlyEntradaSaida).ToList();
                var _prodSaidas = movimentos.Where(i => i.TotalizaSPED == true && i.Tipo.Equals(Entity.Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription())).SelectMany(i => i.ProdutosOnlyEntradaSaida).ToList();

                loadRegistroM100(_bloco, _prodEntradas);
                loadRegistroM200(_bloco, _prodSaidas, _versaoLayout);
                loadRegistroM400(_bloco, _prodSaidas);
                loadRegistroM500(_bloco, _prodEntradas);
                loadRegistroM600(_bloco, _prodSaidas, _versaoLayout);
                loadRegistroM800(_bloco, _prodSaidas);
                // M001 must come after every record loader because it sets its movement indicator
                // from the counts of the M100 to M800 lists.
                loadRegistroM001(_bloco);
                loadRegistroM990(_bloco);
                // Assigned only after every loader returns; if an exception escapes to the catch
                // below, sped.BlocoM keeps its previous value.
                sped.BlocoM = _bloco;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(_bloco.M001, ex);
            }
        }
        private static void loadRegistroM001(BlocoM bM)
        {
            try
            {
                // Starts from the no-data indicator and switches to COM_DADOS when at least one
                // child list or counter is non-zero. M350 and M600 are checked through
                // QuantRegistros, the others through Count.
                Int32 _indMov = Entity.Enumerators.IndicadorMovimento.INICIO_DO_PERIODO.toInt();
                if ((bM.M100.Count > 0
                || bM.M300.Count > 0
                || bM.M300.Count > 0
                || bM.M350.QuantRegistros > 0
                || bM.M400.Count > 0
                || bM.M500.Count > 0
                || bM.M600.QuantRegistros > 0
                || bM.M700.Count > 0)

                || bM.M800.Count > 0)
                    _indMov = Entity.Enumerators.IndicadorMovimento.COM_DADOS.toInt();

                RegistroM001 _m001 = new RegistroM001
                {
                    REG_001 = "M001",
                    IND_MOV_002 = _indMov
                };

                bM.M001 = _m001;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bM.M001, ex);
            }
        }
        private static void loadRegistroM100(BlocoM bM, System.Collections.Generic.List<Entity.Movimento_Produto> prodEntradas)
        {
            try
            {
                // Only entry products whose PIS CST is one of these credit codes produce M100
                // records. Any other CST is dropped, and an empty list leaves M100 unchanged.
                var cst = new System.Collections.Generic.List<string>() { "50", "51", "52", "53", "54", "55", "56", "60", "61", "62", "63", "64", "65", "66" };
                // One M100 per distinct pair of CST and PIS rate. For example, two products with
                // CST 50 at 1.65% and bases 1000 and 500 give VL_BC_PIS 1500 and VL_CRED 1500 ×
                // 1.65 / 100 = 24.75. The credit is summed per product, so rounding happens on the
                // total, not per item.
                var _lstM100 = prodEntradas.Where(contribuicoes => cst.Contains(contribuicoes.PIS_CST))
                    .GroupBy(contribuicoes => new { contribuicoes.PIS_CST, contribuicoes.PIS_Perc }, contribuicoes => new { contribuicoes })
                    .Select(gp => new { gp, VL_BC_PIS = gp.Sum(i => i.contribuicoes.Base_PIS) })
                    .Select(a => new RegistroM100
                    {
                        REG_001 = "M100",
                        COD_CRED_002 = "102",
                        IND_CRED_ORI_003 = 0,
                        VL_BC_PIS_004 = a.VL_BC_PIS,
                        ALIQ_PIS_005 = a.gp.Key.PIS_Perc,
                        QUANT_BC_PIS_006 = 0,
                        ALIQ_PIS_QUANT_007 = null,
                        VL_CRED_008 = a.gp.Sum(i => i.contribuicoes.Base_PIS * i.contribuicoes.PIS_Perc / 100),
                        VL_AJUS_ACRES_009 = 0,
                        VL_AJUS_REDUC_010 = 0,
                        VL_CRED_DIF_011 = 0,
                        VL_CRED_DISP_012 = 0,
                        IND_DESC_CRED_013 = 0,
                        VL_CRED_DESC_014 = 0,
                        SLD_CRED_015 = 0
                    }).ToList();
                bM.M100.AddRange(_lstM100);

                // Each M100 gets an M105 list built only from the entry products of its own
                // CST and rate group.
                var _gruposM100 = prodEntradas.Where(contribuicoes => cst.Contains(contribuicoes.PIS_CST))
                    .GroupBy(contribuicoes => new { contribuicoes.PIS_CST, contribuicoes.PIS_Perc }).ToList();
                // Indexing works because both GroupBy calls use the same source, filter and key,
                // and LINQ GroupBy yields groups in the order each key first appears. This keeps
                // _lstM100[i] and _gruposM100[i] on the same CST and rate.
                for (int i = 0; i < _lstM100.Count; i++)
                {
                    loadRegistroM105(_lstM100[i], _gruposM100[i].ToList());
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bM.M100, ex);
            }
        }
        private static void loadRegistroM105(RegistroM100 rM, System.Collections.Generic.List<Entity.Movimento_Produto> prodEntradas)
        {
            try
            {
                var cstEntradas = new System.Collections.Generic.List<string>() { "50", "51", "52", "53", "54", "55", "56", "60", "61", "62", "63", "64", "65", "66" };
                // The incoming list is already one CST and rate group, so this grouping by CST
                // yields a single M105 for its M100. The whole base goes to the non-cumulative and
                // credit-base fields, and the cumulative base stays null.
                var _lstM105 = prodEntradas.Where(contribuicoes => cstEntradas.Contains(contribuicoes.PIS_CST))
                    .GroupBy(contribuicoes => new { contribuicoes.PIS_CST }, contribuicoes => new { contribuicoes })
                    .Select(gp => new { gp, VL_BC_PIS_TOT = gp.Sum(i => i.contribuicoes.Base_PIS) })
                    .Select(a => new RegistroM105
                    {
                        REG_001 = "M105",
                        NAT_BC_CRED_002 = "01",
                        CST_PIS_003 = a.gp.Key.PIS_CST,
                        VL_BC_PIS_TOT_004 = a.VL_BC_PIS_TOT,
                        VL_BC_PIS_CUM_005 = null,
                        VL_BC_PIS_NC_006 = a.VL_BC_PIS_TOT,
                        VL_BC_PIS_007 = a.VL_BC_PIS_TOT,
                        QUANT_BC_PIS_TOT_008 = null,
                        QUANT_BC_PIS_009 = 0,
                        DESC_CRED_010 = string.Empty
                    }).ToList();
                rM.M105.AddRange(_lstM105);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rM.M105, ex);
            }
        }
        private static void loadRegistroM110(RegistroM100 rM)
        {
            try
            {
                // Builds one M110 with every field empty and attaches a single empty M115 before
                // adding it to the given M100.
                RegistroM110 _m110 = new RegistroM110
                {
                    REG_001 = "M110",
                    IND_AJ_002 = String.Empty,
                    VL_AJ_003 = String.Empty,
                    COD_AJ_004 = String.Empty,
                    NUM_DOC_005 = String.Empty,
                    DESCR_AJ_006 = String.Empty,
                    DT_REF_007 = String.Empty,
                };
                loadRegistroM115(_m110);
                rM.M110.Add(_m110);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rM.M110, ex);
            }
        }
        private static void loadRegistroM115(RegistroM110 rM)
        {
            try
            {
                // Every field is empty; the record only fills the M115 list of the M110 passed in.
                RegistroM115 _m115 = new RegistroM115
                {
                    REG_001 = "M115",
                    DET_VALOR_AJ_002 = String.Empty,
                    CST_PIS_003 = String.Empty,
                    DET_BC_CRED_004 = String.Empty,
                    DET_ALIQ_005 = String.Empty,
                    DT_OPER_AJ_006 = String.Empty,
                    DESC_AJ_007 = String.Empty,
                    COD_CTA_008 = String.Empty,
                    INFO_COMPL_009 = String.Empty,
                };
                rM.M115.Add(_m115);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rM.M115, ex);
            }
        }
        private static void loadRegistroM200(BlocoM bM, System.Collections.Generic.List<Entity.Movimento_Produto> prodSaidas, Int32 versao)
        {
            try
            {
                RegistroM200 _m200 = new RegistroM200();

                // M205 is filled from the exit products before the version branch, so it is loaded
                // under both layouts.
                loadRegistroM205(_m200, prodSaidas);

                // Code 32 is in both lists, so an M210 with that code adds to both the
                // non-cumulative and the cumulative totals.
                System.Collections.Generic.List<Int32> codContaNaoCumulativa = new System.Collections.Generic.List<Int32>() { 1, 2, 3, 4, 32, 71 };
                System.Collections.Generic.List<Int32> codContaCumulativa = new System.Collections.Generic.List<Int32>() { 31, 32, 51, 52, 53, 54, 72 };

                // From version 005 on, the totals come from M210 field 016. Older layouts fill
                // OldM210Ver4 and sum its field 013 instead, leaving M210 empty.
                if (versao >= Registro0000.CODIGO_VERSAO.VERSAO005.toInt())
                {
                    loadRegistroM210(_m200, prodSaidas);
                    _m200.VL_TOT_CONT_NC_PER_002 = _m200.M210.Where(i => codContaNaoCumulativa.Contains(i.COD_CONT_002)).Sum(i => i.VL_CONT_PER_016);
                    _m200.VL_TOT_CONT_CUM_PER_009 = _m200.M210.Where(i => codContaCumulativa.Contains(i.COD_CONT_002)).Sum(i => i.VL_CONT_PER_016);
                }
                else
                {
                    loadOldRegistroM210Ver4(_m200, prodSaidas);
                    _m200.VL_TOT_CONT_NC_PER_002 = _m200.OldM210Ver4.Where(i => codContaNaoCumulativa.Contains(i.COD_CONT_002)).Sum(i => i.VL_CONT_PER_013);
                    _m200.VL_TOT_CONT_CUM_PER_009 = _m200.OldM210Ver4.Where(i => codContaCumulativa.Contains(i.COD_CONT_002)).Sum(i => i.VL_CONT_PER_013);
                }

                _m200.REG_001 = "M200";
                // Sums the discounted credit of the M100 records already in the block, so M100
                // must be loaded first. The M100s built above all set VL_CRED_DESC_014 to 0.
                _m200.VL_TOT_CRED_DESC_003 = bM.M100.Sum(i => i.VL_CRED_DESC_014);
                _m200.VL_TOT_CRED_DESC_ANT_004 = 0;
                // Payable non-cumulative amount is the period total minus the credits and previous
                // credits discounted. Example: 500 − 0 − 0 = 500, and with withholding and other
                // deductions at 0 that same 500 reaches field 008.
                _m200.VL_TOT_CONT_NC_DEV_005 = _m200.VL_TOT_CONT_NC_PER_002 - _m200.VL_TOT_CRED_DESC_003 - _m200.VL_TOT_CRED_DESC_ANT_004;
                _m200.VL_RET_NC_006 = 0;
                _m200.VL_OUT_DED_NC_007 = 0;
                _m200.VL_CONT_NC_REC_008 = _m200.VL_TOT_CONT_NC_DEV_005 - _m200.VL_RET_NC_006 - _m200.VL_OUT_DED_NC_007;
                _m200.VL_RET_CUM_010 = 0;
                _m200.VL_OUT_DED_CUM_011 = 0;
                _m200.VL_CONT_CUM_REC_012 = _m200.VL_TOT_CONT_CUM_PER_009 - _m200.VL_RET_CUM_010 - _m200.VL_OUT_DED_CUM_011;
                // Total payable is the non-cumulative plus the cumulative amount to be paid.
                // Example: 500 + 120 = 620.
                _m200.VL_TOT_CONT_REC_013 = _m200.VL_CONT_NC_REC_008 + _m200.VL_CONT_CUM_REC_012;

                // Replaces any M200 already in the block. On an exception, bM.M200 keeps its
                // previous value and that value is what customException receives.
                bM.M200 = _m200;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bM.M200, ex);
            }
        }
    }
}
