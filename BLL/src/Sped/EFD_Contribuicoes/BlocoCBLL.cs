/*
 * Builds the C block of an EFD-Contribuições SPED file from one branch's movements, then writes
 * that block out line by line. loadBlocoC drives the loading in three steps. First it builds one
 * C010 for the branch, holding C100 document records with their C110, C170 or C175 children, and
 * C180 product records that each get one C181 and one C185. Next it builds C001 from whether C010
 * has entries, and last it builds C990 with the block's line count. writeBlocoC walks the same
 * tree depth first, writing each parent line before its children, and passes the layout version
 * down to the C500 writer. Every method has its own try and passes any exception to
 * customException, together with the record or list it was filling.
 */
using Entity;
using Entity.Sped.EFD_Contribuicoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Util;
using Util.Collections;
using Util.Extensions;
using Entity.Enumerators;
using static Entity.Movimento;
using static Entity.Movimento_NFe;
using static Entity.Sped.EFD_ICMS_IPI.BlocoC;
using static Entity.Sped.EFD_Contribuicoes.RegistroC010;
using static Entity.Sped.EFD_Contribuicoes.Registro0000;
using static BLL.Sped.SpedBLL;
using TIPO_EMISSAO = Entity.Movimento.TIPO_EMISSAO;

namespace BLL.Sped.EFD_Contribuicoes
{
    /// <summary>
    /// BlocoCBLL has no fields and every method is static. The only state the loaders share is the
    /// BlocoC tree passed between them and the caller's movement list, whose TotalizaSPED flags
    /// loadRegistroC100 changes.
    /// </summary>
    public class BlocoCBLL
    {

        /// <summary>
		/// Informações sobre fornecimento de mercadorias e serviços relacionados a operações com documentos fiscais eletrônicos modelos 55, 65 e 66.
		/// </summary>
		public static void loadBlocoC(SpedEFD sped, List<Entity.Movimento> lo, Entity.Filial filial, DateRange periodo)
        {
            // Each loader called in this try also catches its own exceptions. A failure inside one
            // of them reaches this catch only if customException lets it out. If it does not, the
            // later loaders still run on whatever the failed one left behind, and sped.BlocoC is
            // still assigned.
            try
            {
                // C010 must be loaded before C001, because C001 sets its movement indicator from
                // whether C010 has entries. C990 is built last so its line count sees every other
                // record.
                BlocoC bC = new BlocoC();
                // lo and periodo go unchanged to the C100 and C180 loaders, and filial is read
                // only for its CNPJ. Movements that the C100 loader accepts with a reportable
                // situation leave this call with TotalizaSPED set to true.
                loadRegistroC010(bC, filial, lo, periodo);
                loadRegistroC001(bC);
                // loadRegistroC990 reads bC.QuantRegistros once, when it runs. Any record added to
                // bC after this call is not counted in the closing line.
                loadRegistroC990(bC);

                // sped.BlocoC is assigned only after all three loaders return, so an exception
                // leaves any earlier block on sped in place.
                sped.BlocoC = bC;
            }
            catch (Exception ex)
            {
                // On failure, customException gets whatever sped.BlocoC held before this call, not
                // the partly built bC.
                customException(sped.BlocoC, ex);
            }
        }

        /// <summary>
        /// Reads only bC.C010 and replaces bC.C001 rather than adding to anything. If it is called
        /// twice on the same block, only the second opening record remains.
        /// </summary>
        public static void loadRegistroC001(BlocoC bC)
        {
            try
            {
                // The indicator starts as "no data" and switches to "with data" only when at least
                // one C010 was added.
                int indMov = IndicadorMovimento.SemDados.toInt();

                // Any() tests for presence only, not for content. loadRegistroC010 adds its C010
                // whenever it finishes without an exception, so an empty lo still yields one C010
                // and therefore the "with data" indicator, even though no C100 or C180 exists
                // under it.
                if (bC.C010.Any())
                {
                    indMov = IndicadorMovimento.ComDados.toInt();
                }

                // Opening record of the block: the register code plus the movement indicator.
                RegistroC001 reg = new RegistroC001
                {
                    REG_001 = "C001",
                    IND_MOV_002 = indMov
                };

                // C001 is a single property, not a list, so the block can hold at most one opening
                // record and writeRegistroC001 writes at most one opening line.
                bC.C001 = reg;
            }
            catch (Exception ex)
            {
                // The assignment above is the last statement in the try. If anything before it
                // throws, customException receives whatever bC.C001 held before this call.
                customException(bC.C001, ex);
            }
        }

        /// <summary>
        /// Builds one C010 per branch, identified by its CNPJ with punctuation removed, and hangs
        /// the document records (C100) and the per-product records (C180) under it.
        /// </summary>
        public static void loadRegistroC010(BlocoC bC, Entity.Filial filial, List<Entity.Movimento> lo, DateRange periodo)
        {
            // The try covers building the C010, both child loaders and the final Add. If an
            // exception reaches this catch before the Add, this C010 is left out of the block
            // entirely.
            try
            {
                // IND_ESCRI_003 is stored as the description text of the enum member, through
                // toStringDescription, not as its integer. The written field therefore carries
                // whatever that description holds.
                RegistroC010 reg = new RegistroC010
                {
                    REG_001 = "C010",
                    CNPJ_002 = filial.CNPJ.clearCaracteresEspeciais(),
                    IND_ESCRI_003 = RegistroC010.IND_ESCRI.EscrituracaoConsolidadaNivelPJJuridica.toStringDescription()
                };

                // C100 and C180 fill their own lists on reg before reg is added to the block, so a
                // C010 is added even when neither finds anything.
                loadRegistroC100(reg, lo, periodo);
                // C180 does not read TotalizaSPED or anything else loadRegistroC100 writes. It
                // picks movements by Dados_NFe alone, so the C180 list does not depend on which
                // documents C100 accepted or skipped.
                loadRegistroC180(reg, lo, periodo);

                // One call yields one C010 for the filial passed in. Nothing here compares a
                // movement's branch with filial, so every movement in lo can feed this record's
                // C100 and C180 lists.
                bC.C010.Add(reg);
            }
            catch (Exception ex)
            {
                // If this catch runs before the Add above, bC.C010 stays empty. That later makes
                // loadRegistroC001 pick the "no data" indicator for the whole block.
                customException(bC.C001, ex);
            }
        }

        /// <summary>
        /// Turns each movement into one C100 document record. A movement qualifies through the
        /// first match of three tests: its own NFe numbered and dated in the period, its own NFCe
        /// numbered and dated in the period, or an effected model-55 entry note with number and
        /// access key whose SPED date falls in the period.
        /// </summary>
        public static void loadRegistroC100(RegistroC010 c010, List<Entity.Movimento> lo, DateRange periodo)
        {
            try
            {
                // Movements are read in list order, so c010.C100 follows the order of lo and
                // nothing here sorts by date or number. Desefetivado is tested only in the third
                // branch of the admission test. A movement admitted through its own NFe or NFCe is
                // therefore kept whatever that flag holds. An entry note must have Efetivado true
                // and Desefetivado false. For example, a model-55 entry note with number 123, a
                // non-empty key and a SPED date inside the period is kept, but the same note with
                // Desefetivado true is skipped.
                foreach (var mov in lo)
                {
                    // For entry notes dados_NF stays this fresh instance. The later lines test
                    // dados_NF.Modelo to tell own-issued documents from entry notes.
                    Movimento_NFe dados_NF = new Movimento_NFe();
                    // The period bounds are inclusive on both ends. Own NFe is tried before own
                    // NFCe, so a movement carrying both is reported as NFe.
                    if (mov.NFe.Numero_Nota.isNotZero() && mov.Data >= periodo.StartDate && mov.Data <= periodo.EndDate)
                        dados_NF = mov.NFe;
                    else if (mov.NFCe.Numero_Nota.isNotZero() && mov.Data >= periodo.StartDate && mov.Data <= periodo.EndDate)
                        dados_NF = mov.NFCe;
                    else if (!(mov.Nota_Entrada_Modelo.Equals(MODELO.NFe.toInt()) && mov.Nota_Entrada.isNotZero() && mov.Nota_Entrada_Chave_Acesso.isNotEmpty() && mov.getDataForSintegraOrSped >= periodo.StartDate && mov.getDataForSintegraOrSped <= periodo.EndDate && mov.Efetivado) || mov.Desefetivado) continue;

                    // A new C100 is built for each accepted movement. A movement never yields more
                    // than one C100, even when it carries both an NFe and an NFCe.
                    RegistroC100 reg = new RegistroC100();

                    // REG_001 is set first and is never cleared afterwards, so every C100 built
                    // here passes the empty-code check in writeRegistroC100.
                    reg.REG_001 = "C100";

                    // The negation wraps the whole condition, so an output needs both parts to
                    // hold. A movement whose Tipo equals the SAIDA description and whose dados_NF
                    // has a nonzero model is an output. The same movement with a zero model, or
                    // any movement with another Tipo, is reported as an entry. IND_OPER_002 then
                    // decides the date fields and whether C110 is added.
                    reg.IND_OPER_002 = !(mov.Tipo.Equals(TIPO_MOVIMENTO.SAIDA.toStringDescription()) && dados_NF.Modelo.isNotZero()) ? IND_OPER.EntradaTerceirosEmitidosContribuinte.toInt() : IND_OPER.SaidaPrestacaoServicoMercadoria.toInt();
                    // Own emission is chosen only when the movement says so and an own model was
                    // found. Entry notes are always reported as third-party.
                    reg.IND_EMIT_003 = (mov.getTipoEmissao.Equals(TIPO_EMISSAO.Propia) && dados_NF.Modelo.isNotZero()) ? TIPO_EMISSAO.Propia.toInt() : TIPO_EMISSAO.Terceiros.toInt();
                    // Own-issued documents take their model from the NFe/NFCe data, third-party
                    // ones from the entry note's model.
                    reg.COD_MOD_005 = reg.IND_EMIT_003.Equals(TIPO_EMISSAO.Propia.toInt()) ? dados_NF.Modelo : mov.Nota_Entrada_Modelo;
                    // NFCe documents carry no participant code, so the field is left empty for
                    // model 65.
                    reg.COD_PART_004 = !reg.COD_MOD_005.Equals(MODELO.NFCe.toInt()) ? mov.Cli_For__Codigo.ToString() : string.Empty;
                    // Own documents take their situation from sitNFe. Entry notes always get the
                    // regular-extemporaneous code.
                    reg.COD_SIT_006 = dados_NF.Modelo.isNotZero() ? sitNFe(dados_NF) : CodigoSituacaoDfe.RegularExtempestiva.toInt();
                    // Series and number come from the same source as the situation: the NFe/NFCe
                    // data when an own model exists, otherwise the entry note fields.
                    reg.SER_007 = dados_NF.Modelo.isNotZero() ? dados_NF.Serie : mov.Nota_Entrada_Serie;
                    // Series and number follow the same switch. When dados_NF.Modelo is nonzero
                    // they come from the NFe/NFCe data, for example note 88 of series 1 gives
                    // SER_007 1 and NUM_DOC_008 88. When it is zero, an entry note numbered 4521
                    // gives NUM_DOC_008 4521 with the entry note's series.
                    reg.NUM_DOC_008 = dados_NF.Modelo.isNotZero() ? dados_NF.Numero_Nota : mov.Nota_Entrada;
                    // The access key comes from the same source: an own-issued document, entry or
                    // output, takes its NFe/NFCe key and an entry note takes the entry note key.
                    reg.CHV_NFE_009 = dados_NF.Modelo.isNotZero() ? dados_NF.Chave_Acesso : mov.Nota_Entrada_Chave_Acesso;

                    // Denied, unusable and cancelled documents are still written, but only with
                    // the identifying fields above. Dates, values and child records are left out.
                    List<int> sit = new List<int>
                    {
                        CodigoSituacaoDfe.DenegadaDentroPerioPermitidoEntrega.toInt(),
						CodigoSituacaoDfe.DenegadaForaPerioPermitidoEntrega.toInt(),
						CodigoSituacaoDfe.Inutilizada.toInt(),
						CodigoSituacaoDfe.Cancelada.toInt(),
					};

                    // Everything inside this block, including the TotalizaSPED flag on the
                    // movement, applies only to documents whose situation is not in the list
                    // above.
                    if (!sit.Contains(reg.COD_SIT_006))
                    {
                        // This flag is set on the caller's movement object, so the input list is
                        // changed as a side effect of loading the block.
                        mov.TotalizaSPED = true;
                        // Outputs use the movement date. Entries use the SPED date that was also
                        // used to admit them to the period.
                        reg.DT_DOC_010 = reg.IND_OPER_002.Equals(IND_OPER.SaidaPrestacaoServicoMercadoria.toInt()) ? mov.Data : mov.getDataForSintegraOrSped;
                        // For outputs the exit date is never earlier than the document date. For
                        // example, a document dated the 10th with an exit date of the 8th is
                        // written with the 10th.
                        reg.DT_E_S_011 = reg.IND_OPER_002.Equals(IND_OPER.SaidaPrestacaoServicoMercadoria.toInt()) ? (dados_NF.Data_Saida < mov.Data ? mov.Data : dados_NF.Data_Saida) : mov.getDataForSintegraOrSped;
                        // Total_Final is copied as stored on the movement and is not rebuilt from
                        // the product lines. It matches the sum of the C170 item values only when
                        // the movement's totals agree with its lines.
                        reg.VL_DOC_012 = mov.Total_Final;
                        // The payment indicator is copied from the movement's getIndPag with no
                        // mapping or check in this method.
                        reg.IND_PGTO_013 = mov.getIndPag;
                        // This is the movement-level discount. The line discounts written to C170
                        // and C175 come from each product's Desc_Valor, so the two agree only when
                        // the movement's discount total matches its lines.
                        reg.VL_DESC_014 = mov.Total_Desconto;
                        // The non-taxed rebate is always zero.
                        reg.VL_ABAT_NT_015 = default(decimal);
                        // The merchandise value repeats the document total. It does not subtract
                        // discount or add freight.
                        reg.VL_MERC_016 = mov.Total_Final;
                        // NFCe is forced to "no transport". Other models keep the movement's
                        // freight type.
                        reg.IND_FRT_017 = reg.COD_MOD_005.Equals(MODELO.NFCe.toInt()) ? TIPO_FRETE.SemOcorrenciaTransporte.toInt() : mov.Frete_Tipo;
                        // For NFCe the freight indicator above is forced to "no transport", but
                        // this value is still copied from the movement. A nonzero freight on an
                        // NFCe is therefore written next to that indicator.
                        reg.VL_FRT_018 = mov.getValor_Frete;
                        // Insurance, and the other expenses on the next line, are copied for every
                        // model. They get no NFCe special case like the one applied to the freight
                        // type.
                        reg.VL_SEG_019 = mov.Valor_Seguro;
                        reg.VL_OUT_DA_020 = mov.Valor_Outro;
                        // The ICMS base and value, and the ST pair below, are movement totals.
                        // They are not sums of the product lines that C170 writes, so the two
                        // agree only if the movement's figures are consistent.
                        reg.VL_BC_ICMS_021 = mov.Base_ICMS;
                        reg.VL_ICMS_022 = mov.Valor_ICMS;
                        reg.VL_BC_ICMS_ST_023 = mov.Base_ICMS_ST;
                        reg.VL_ICMS_ST_024 = mov.Valor_ICMS_ST;
                        // Only the IPI value is carried at document level. The base and rate for
                        // IPI appear per line in C170.
                        reg.VL_IPI_025 = mov.Valor_IPI;
                        // PIS and COFINS here are the movement's totals. For an NFCe the C175
                        // records hold the same taxes broken down by CFOP, CST and rate, and their
                        // sums match these totals only if the movement's lines do.
                        reg.VL_PIS_026 = mov.Valor_PIS;
                        reg.VL_COFINS_027 = mov.Valor_COFINS;
                        // PIS and COFINS substitution values are always zero in this record.
                        reg.VL_PIS_ST_028 = default(decimal);
                        // Both substitution values use default(decimal), which is 0, whatever the
                        // model, direction or situation of the document.
                        reg.VL_COFINS_ST_029 = default(decimal);
                        // Only model 55 gets item-level C170 records (plus C110 for outputs).
                        // Every other model goes to C175, which itself returns at once unless the
                        // model is NFCe.
                        if (reg.COD_MOD_005.Equals(MODELO.NFe.toInt()))
                        {
                            // C110 is added only for outputs that have complementary information.
                            // Entry notes never get it.
                            if (mov.Informacoes_Complementares.isNotEmpty() && reg.IND_OPER_002.Equals(IND_OPER.SaidaPrestacaoServicoMercadoria.toInt())) loadRegistroC110(reg, mov);
                            // One C170 is built per product line, in the order
                            // ProdutosOnlyEntradaSaida yields them, and an NFe with no lines keeps
                            // its C100 without items. Entry notes reported as third-party also
                            // reach this branch. Their COD_MOD_005 is Nota_Entrada_Modelo, which
                            // the admission test required to equal the NFe model.
                            foreach (var mp in mov.ProdutosOnlyEntradaSaida) loadRegistroC170(reg, mp, mov);
                        }
                        else loadRegistroC175(reg, mov, dados_NF);
                    }
                    // The record is added whatever its situation, so cancelled or denied documents
                    // still appear with their identifying fields.
                    c010.C100.Add(reg);
                }
            }
            catch (Exception ex)
            {
                // The foreach sits inside this try, so an exception on one movement ends the loop.
                // C100 records already added for earlier movements stay in c010.C100, and later
                // movements are not processed.
                customException(c010.C100, ex);
            }
        }

        /// <summary>
        /// Adds a single C110 holding the movement's complementary information, always under
        /// information code 1.
        /// </summary>
        public static void loadRegistroC110(RegistroC100 c100, Entity.Movimento mov)
        {
            try
            {
                // COD_INF_002 is the constant 1 for every movement. The text is copied unchanged,
                // with no length limit or character filter applied here.
                RegistroC110 reg = new RegistroC110
                {
                    REG_001 = "C110",
                    COD_INF_002 = 1,
                    TXT_COMPL_003 = mov.Informacoes_Complementares
                };
                // The record is appended, not assigned. A second call for the same C100 would add
                // a second C110 under the same code, but loadRegistroC100 calls this at most once
                // per C100.
                c100.C110.Add(reg);
            }
            catch (Exception ex)
            {
                // Records already in c100.C110 are untouched by a failure here, because the Add is
                // the last step of the try.
                customException(c100.C110, ex);
            }
        }

        /// <summary>
        /// Builds a C111 whose process number is empty and whose indicator is zero.
        /// </summary>
        public static void loadRegistroC111(RegistroC100 c100)
        {
            try
            {
                // The process indicator is numeric 0 while the process number is an empty string.
                // writeRegistroC111 therefore passes them through different writeSPEDField
                // overloads.
                RegistroC111 reg = new RegistroC111
                {
                    REG_001 = "C111",
                    NUM_PROC_002 = string.Empty,
                    IND_PROC_003 = 0
                };
                // Appended to the parent's list. When written, C111 lines come after that C100's
                // C110 lines and before its C120 lines.
                c100.C111.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c100.C111, ex);
            }
        }

        /// <summary>
        /// Builds a C120 with empty document fields and zero values.
        /// </summary>
        public static void loadRegistroC120(RegistroC100 c100)
        {
            try
            {
                // The two document fields are empty strings, while NUM_ACD_RAW_006 and the two tax
                // values are numeric zeros. How each appears in the file depends on the
                // writeSPEDField overload its type selects.
                RegistroC120 reg = new RegistroC120
                {
                    REG_001 = "C120",
                    COD_DOC_IMP_002 = "",
                    NUM_DOC_IMP_003 = "",
                    VL_PIS_IMP_004 = 0,
                    VL_COFINS_IMP_005 = 0,
                    NUM_ACD_RAW_006 = 0,
                };
                // Appended, so repeated calls for one C100 stack identical placeholder lines under
                // it.
                c100.C120.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c100.C120, ex);
            }
        }

        /// <summary>
        /// Builds one C170 item line from a product line of an NFe document. The accounting code is
        /// fixed at "3.1.1", and the quantity-based PIS/COFINS fields are left null.
        /// </summary>
        public static void loadRegistroC170(RegistroC100 c100, Movimento_Produto mp, Movimento mov)
        {
            try
            {

                // cst is declared without a value, but both branches of the if assign it before it
                // is used, so every C170 gets a CST_ICMS_010. For example, a Simples branch with
                // CSOSN "102" gives "102". The same branch with a two-character CSOSN falls
                // through to the CST path. A non-Simples line with CST "060" keeps "060", and
                // origin 1 with CST "60" gives "160".
                string cst;
                // For a Simples Nacional branch, the CSOSN is used only when it has exactly three
                // characters. Otherwise the ICMS CST is used, and a two-character CST gets the
                // goods' origin digit in front. For example, origin 0 and CST "00" give "000".
                if (mov.Filial.OptanteSimples && mp.CSOSN.Length.Equals(3))
                    cst = mp.CSOSN;
                else
                    cst = mp.ICMS_CST.Length.Equals(3) ? mp.ICMS_CST : (mp.Origem_Mercadoria.ToString() + mp.ICMS_CST);

                // Several fields are fixed for every line: an empty description, the movement
                // indicator SIM, monthly IND_APUR, an empty COD_ENQ and the account "3.1.1".
                // COD_NAT_012 comes from the movement's operation code, so all lines of a document
                // share it, while CFOP and the tax fields come from each line.
                RegistroC170 reg = new RegistroC170
                {
                    REG_001 = "C170",
                    NUM_ITEM_002 = mp.Linha,
                    COD_ITEM_003 = mp.Produto.Codigo,
                    DESCR_COMPL_004 = string.Empty,
                    QTD_005 = mp.Qtde,
                    UNID_006 = mp.Produto.Unidade.Unidade,
                    VL_ITEM_007 = mp.Valor_Final,
                    VL_DESC_008 = mp.Desc_Valor,
                    IND_MOV_009 = IND_MOV.SIM.toInt(),
                    CST_ICMS_010 = cst,
                    CFOP_011 = mp.CFOP.ToString(),
                    COD_NAT_012 = mov.Operacao__Codigo.ToString(),
                    VL_BC_ICMS_013 = mp.Base_ICMS,
                    ALIQ_ICMS_014 = mp.ICMS_Perc,
                    VL_ICMS_015 = mp.Valor_ICMS,
                    VL_BC_ICMS_ST_016 = mp.Base_ICMS_ST,
                    ALIQ_ST_017 = mp.ICMS_Perc_ST,
                    VL_ICMS_ST_018 = mp.Valor_ICMS_ST,
                    IND_APUR_019 = IND_APUR.MENSAL.toInt(),
                    CST_IPI_020 = mp.IPI_CST,
                    COD_ENQ_021 = string.Empty,
                    VL_BC_IPI_022 = mp.Base_IPI,
                    ALIQ_IPI_023 = mp.Perc_IPI,
                    VL_IPI_024 = mp.Valor_IPI,
                    CST_PIS_025 = mp.PIS_CST,
                    VL_BC_PIS_026 = mp.Base_PIS,
                    ALIQ_PIS_027 = mp.PIS_Perc,
                    QUANT_BC_PIS_028 = null,
                    ALIQ_PIS_QUANT_029 = null,
                    VL_PIS_030 = mp.Valor_PIS,
                    CST_COFINS_031 = mp.COFINS_CST,
                    VL_BC_COFINS_032 = mp.Base_COFINS,
                    ALIQ_COFINS_033 = mp.COFINS_Perc,
                    QUANT_BC_COFINS_034 = null,
                    ALIQ_COFINS_QUANT_035 = null,
                    VL_COFINS_036 = mp.Valor_COFINS,
                    COD_CTA_037 = "3.1.1",
                };


                // Appended in call order, so the item order in the file follows the product list.
                // NUM_ITEM_002 is mp.Linha as stored and is not renumbered here.
                c100.C170.Add(reg);
            }
            catch (Exception ex)
            {
                // The catch sits inside this method. A failing line therefore does not stop
                // loadRegistroC100's loop from building the next line, unless customException
                // rethrows.
                customException(c100.C170, ex);
            }
        }

        /// <summary>
        /// Summarises an NFCe's product lines into C175 records, one per distinct combination of
        /// CFOP, PIS CST, COFINS CST, PIS rate and COFINS rate.
        /// </summary>
        public static void loadRegistroC175(RegistroC100 c100, Entity.Movimento mov, Entity.Movimento_NFe dados_NF)
        {
            // This guard sits outside the try, so non-NFCe documents return without touching
            // c100.C175.
            if (!dados_NF.Modelo.Equals(MODELO.NFCe.toInt())) return;
            // The model guard has already returned for non-NFCe documents, so everything in this
            // try runs only for model 65.
            try
            {
                // Lines that share all five key values are merged. For example, two lines with the
                // same CFOP, CSTs and rates, valued 10.00 and 15.00, become one C175 with VL_OPR
                // 25.00, and their bases and tax values are summed the same way.
                var produtos = from itens in mov.ProdutosOnlyEntradaSaida
                               group itens by new
                               {
                                   // The rates are part of the key. Two lines with the same CFOP
                                   // and CSTs but a PIS rate of 0.65 on one and 1.65 on the other
                                   // give two C175 records, not one.
                                   itens.CFOP,
                                   itens.PIS_CST,
                                   itens.COFINS_CST,
                                   itens.PIS_Perc,
                                   itens.COFINS_Perc
                               } into gp
                               select new
                               {
                                   // Apart from the summed values, every group gets the same
                                   // constants: empty quantity fields, account "3.1.1" and empty
                                   // complementary information. These match what C170, C181 and
                                   // C185 use for the account.
                                   gp,
                                   cfop = gp.Key.CFOP.ToString(),
                                   valorOpr = gp.Sum(i => i.Valor_Final),
                                   valorDesc = gp.Sum(i => i.Desc_Valor),
                                   PIS_CST = gp.Key.PIS_CST,
                                   Base_PIS = gp.Sum(i => i.Base_PIS),
                                   PIS_Perc = gp.Key.PIS_Perc,
                                   QUANT_BC_PIS = string.Empty,
                                   ALIQ_PIS_QUANT = string.Empty,
                                   Valor_PIS = gp.Sum(i => i.Valor_PIS),
                                   COFINS_CST = gp.Key.COFINS_CST,
                                   Base_COFINS = gp.Sum(i => i.Base_COFINS),
                                   COFINS_Perc = gp.Key.COFINS_Perc,
                                   QUANT_BC_COFINS = string.Empty,
                                   ALIQ_COFINS_QUANT = string.Empty,
                                   Valor_COFINS = gp.Sum(i => i.Valor_COFINS),
                                   COD_CTA = "3.1.1",
                                   INFO_COMPL = string.Empty
                               };

                // The grouping query is deferred, and ToList is where the product list is actually
                // enumerated, so errors from that enumeration surface inside this try.
                // Enumerable.GroupBy yields groups in the order their keys first appear, so C175
                // order follows the first product line of each combination.
                List<RegistroC175> reg = (from a in produtos
                                          select new RegistroC175
                                          {
                                              // Each record gets the literal "C175" as its code,
                                              // so writeRegistroC175 writes every group built
                                              // here.
                                              REG_001 = "C175",
                                              CFOP_002 = a.cfop,
                                              VL_OPR_003 = a.valorOpr,
                                              VL_DESC_004 = a.valorDesc,
                                              CST_PIS_005 = a.PIS_CST,
                                              VL_BC_PIS_006 = a.Base_PIS,
                                              ALIQ_PIS_007 = a.PIS_Perc,
                                              QUANT_BC_PIS_008 = a.QUANT_BC_PIS,
                                              ALIQ_PIS_QUANT_009 = a.ALIQ_PIS_QUANT,
                                              VL_PIS_010 = a.Valor_PIS,
                                              CST_COFINS_011 = a.COFINS_CST,
                                              VL_BC_COFINS_012 = a.Base_COFINS,
                                              ALIQ_COFINS_013 = a.COFINS_Perc,
                                              QUANT_BC_COFINS_014 = a.QUANT_BC_COFINS,
                                              ALIQ_COFINS_QUANT_015 = a.ALIQ_COFINS_QUANT,
                                              VL_COFINS_016 = a.Valor_COFINS,
                                              COD_CTA_017 = a.COD_CTA,
                                              INFO_COMPL_018 = a.INFO_COMPL
                                          }).ToList();
                // The list replaces any previous C175 content, so calling this twice for the same
                // C100 keeps only the last result.
                c100.C175 = reg;
            }
            catch (Exception ex)
            {
                // If the query fails, the assignment to c100.C175 has not happened yet, so the
                // C100 keeps whatever C175 list it held before.
                customException(c100.C175, ex);
            }
        }

        /// <summary>
        /// Produces one C180 per product line of every movement whose Dados_NFe model is NFe or
        /// NFCe. Lines are not grouped by item, and each record's date range is the whole reporting
        /// period.
        /// </summary>
        public static void loadRegistroC180(RegistroC010 c010, List<Movimento> lo, DateRange periodo)
        {
            // The try wraps both loops. An exception stops the remaining movements and lines, but
            // C180 records already added stay in c010.C180.
            try
            {
                // This filter uses Dados_NFe and does not check the period, the situation codes or
                // the TotalizaSPED flag that loadRegistroC100 applies.
                List<Movimento> lMov = lo.Where(i => i.Dados_NFe.Modelo.Equals(MODELO.NFe.toInt()) || i.Dados_NFe.Modelo.Equals(MODELO.NFCe.toInt())).ToList();
                // Where stays lazy, but ToList fixes the selection here, in the order of lo. A
                // movement whose Dados_NFe model is neither NFe nor NFCe contributes no C180, even
                // if it produced a C100.
                foreach (var mov in lMov)
                {
                    // No grouping is done. A movement with three product lines gives three C180
                    // records, each with one C181 and one C185, so nine records in all.
                    foreach (var mp in mov.ProdutosOnlyEntradaSaida)
                    {
                        // The model is read for each line but comes from the movement, so all C180
                        // records of one movement share it.
                        var codModItem = mov.Dados_NFe.Modelo;
                        // DT_DOC_INI and DT_DOC_FIN are always the period bounds, not the document
                        // dates.
                        var dtDocIni = periodo.StartDate;
                        // With a period running from the first to the last day of a month, every
                        // C180 of this branch carries those same two dates, whatever the document
                        // dates are.
                        var dtDocFim = periodo.EndDate;
                        // The same product sold in two movements yields two C180 records with the
                        // same COD_ITEM, because records are kept per line and never merged.
                        var codItem = mp.Produto.Codigo;
                        // The NCM is taken from the product record, not from the movement line, so
                        // all lines of one product share it.
                        var codNcm = mp.Produto.NCM;
                        // The IPI exception code is always empty.
                        var exIpis = string.Empty;
                        // The line's final value becomes the C180 total. C181 and C185 read the
                        // same Valor_Final for their VL_ITEM, so parent and children carry the
                        // same amount.
                        var vlTotItem = mp.Valor_Final;

                        // The record is built complete before any child is attached. Its code is
                        // the literal "C180", so the writer outputs it.
                        RegistroC180 reg = new RegistroC180
                        {
                            REG_001 = "C180",
                            COD_MOD_002 = codModItem,
                            DT_DOC_INI_003 = dtDocIni,
                            DT_DOC_FIN_004 = dtDocFim,
                            COD_ITEM_005 = codItem,
                            COD_NCM_006 = codNcm,
                            EX_IPIS_007 = exIpis,
                            VL_TOT_ITEM_008 = vlTotItem,
                        };
                        // Each C180 gets exactly one C181 and one C185, both built from the same
                        // product line.
                        loadRegistroC181(reg, mp);
                        // C181 and C185 are filled before the Add below, so a C180 enters
                        // c010.C180 already carrying its two children, in the same order
                        // writeRegistroC180 writes them.
                        loadRegistroC185(reg, mp);
                        // Appended to the branch record, so C180 order follows the movement order
                        // and then the line order within each movement.
                        c010.C180.Add(reg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Like the C100 loader, a failure keeps the C180 records added before it and drops
                // the rest of the period's lines.
                customException(c010.C180, ex);
            }
        }

        /// <summary>
        /// Adds the PIS detail for one product line. The quantity base is null and the quantity
        /// rate is an empty string, so only the value-based fields are filled.
        /// </summary>
        public static void loadRegistroC181(RegistroC180 c180, Entity.Movimento_Produto mp)
        {
            try
            {
                // The CST is copied as the line stores it, with no reformatting, unlike the ICMS
                // CST in C170, which may get the origin digit in front.
                var cstPis = mp.PIS_CST;
                // CFOP is turned into text here, so whatever numeric form mp.CFOP holds is written
                // through its ToString.
                var cfop = mp.CFOP.ToString();
                // The line value, and the discount on the next line, repeat what the parent C180
                // and the sibling C185 use, so the three records agree on the line amount.
                var vlItem = mp.Valor_Final;
                var vlDesc = mp.Desc_Valor;
                var vlBcPis = mp.Base_PIS;
                var aliqPis = mp.PIS_Perc;
                // quantBcPis is a null decimal?, while aliqPisQuant is an empty string. The two
                // blank quantity fields therefore go through different writeSPEDField overloads.
                decimal? quantBcPis = null;
                var aliqPisQuant = string.Empty;
                var vlPis = mp.Valor_PIS;
                // The account code is the same fixed "3.1.1" used by C170, C175 and C185, so every
                // PIS and COFINS detail in this block points to one account.
                var codCta = "3.1.1";

                RegistroC181 reg = new RegistroC181
                {
                    REG_001 = "C181",
                    CST_PIS_002 = cstPis,
                    CFOP_003 = cfop,
                    VL_ITEM_004 = vlItem,
                    VL_DESC_005 = vlDesc,
                    VL_BC_PIS_006 = vlBcPis,
                    ALIQ_PIS_007 = aliqPis,
                    QUANT_BC_PIS_008 = quantBcPis,
                    ALIQ_PIS_QUANT_009 = aliqPisQuant,
                    VL_PIS_010 = vlPis,
                    COD_CTA_011 = codCta,
                };
                // Appended to the C180's list. loadRegistroC180 calls this once per C180, so each
                // C180 ends up with one C181.
                c180.C181.Add(reg);
            }
            catch (Exception ex)
            {
                // A failure leaves c180.C181 without the new record. The parent C180 is still
                // added by loadRegistroC180, because this catch does not rethrow on its own.
                customException(c180.C181, ex);
            }
        }

        /// <summary>
        /// Adds the COFINS detail for one product line, following the same rules as the PIS detail
        /// in C181.
        /// </summary>
        public static void loadRegistroC185(RegistroC180 c180, Entity.Movimento_Produto mp)
        {
            try
            {
                // The COFINS CST is copied as stored, the same way the PIS detail copies the PIS
                // CST.
                var cstCofins = mp.COFINS_CST;
                var cfop = mp.CFOP.ToString();
                var vlItem = mp.Valor_Final;
                var vlDesc = mp.Desc_Valor;
                // Base and rate come straight from the line. Nothing here checks them against
                // Valor_COFINS, so an inconsistent line is written as it is.
                var vlBcCofins = mp.Base_COFINS;
                var aliqCofins = mp.COFINS_Perc;
                // As in C181, the quantity base is a null decimal? and the quantity rate an empty
                // string.
                decimal? quantBcCofins = null;
                var aliqCofinsQuant = string.Empty;
                var vlCofins = mp.Valor_COFINS;
                // The same fixed account as every other detail record built in this block.
                var codCta = "3.1.1";

                RegistroC185 reg = new RegistroC185
                {
                    REG_001 = "C185",
                    CST_COFINS_002 = cstCofins,
                    CFOP_003 = cfop,
                    VL_ITEM_004 = vlItem,
                    VL_DESC_005 = vlDesc,
                    VL_BC_COFINS_006 = vlBcCofins,
                    ALIQ_COFINS_007 = aliqCofins,
                    QUANT_BC_COFINS_008 = quantBcCofins,
                    ALIQ_COFINS_QUANT_009 = aliqCofinsQuant,
                    VL_COFINS_010 = vlCofins,
                    COD_CTA_011 = codCta,
                };
                // Added after the C181 of the same C180, matching the writer, which prints C181
                // lines before C185 lines.
                c180.C185.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c180.C185, ex);
            }
        }
        /// <summary>
        /// Builds a C188 with empty process fields.
        /// </summary>
        public static void loadRegistroC188(RegistroC180 c180)
        {
            try
            {
                // Both process fields are empty strings here. In C111, C489 and C509 the indicator
                // is numeric 0, so the C188 indicator goes through the string overload instead.
                RegistroC188 reg = new RegistroC188
                {
                    REG_001 = "C188",
                    NUM_PROC_002 = "",
                    IND_PROC_003 = "",
                };
                // Appended to the C180's C188 list, whose lines writeRegistroC180 prints after
                // C181 and C185.
                c180.C188.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c180.C188, ex);
            }
        }

        /// <summary>
        /// Builds a C190 whose fields are all blank, zero or the default date, with one placeholder
        /// of each child record (C191, C195, C198, C199).
        /// </summary>
        public static void loadRegistroC190(RegistroC010 c010)
        {
            try
            {
                // Dates come from Tool.getDefaultDateTime, while COD_ITEM_005 and EX_IPI_007 are
                // numeric zeros and the model and NCM are empty strings. Each type selects its own
                // writeSPEDField overload.
                RegistroC190 reg = new RegistroC190
                {
                    REG_001 = "C190",
                    COD_MOD_002 = "",
                    DT_REF_INI_003 = Tool.getDefaultDateTime(),
                    DT_REF_FIN_004 = Tool.getDefaultDateTime(),
                    COD_ITEM_005 = 0,
                    COD_NCM_006 = "",
                    EX_IPI_007 = 0,
                    VL_TOT_ITEM_008 = 0,
                };

                // The children are loaded before reg is added to c010, so a failure in a child
                // leaves the parent out.
                loadRegistroC191(reg);
                // The four children are attached in the same order writeRegistroC190 prints them:
                // C191, C195, C198, C199.
                loadRegistroC195(reg);
                loadRegistroC198(reg);
                loadRegistroC199(reg);

                // Appended after its children are complete, so c010.C190 only ever receives a
                // record with all four placeholders in place.
                c010.C190.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c010.C190, ex);
            }
        }

        /// <summary>
        /// Builds a C191 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC191(RegistroC190 c190)
        {
            try
            {
                // The participant and CFOP fields are empty strings, but CST_PIS_003 and
                // COD_CTA_012 are numeric zeros, unlike C181, where the CST and account are taken
                // as stored and the account is text.
                RegistroC191 reg = new RegistroC191
                {
                    REG_001 = "C191",
                    CNPJ_CPF_PART_002 = "",
                    CST_PIS_003 = 0,
                    CFOP_004 = "",
                    VL_ITEM_005 = 0,
                    VL_DESC_006 = 0,
                    VL_BC_PIS_007 = 0,
                    ALIQ_PIS_008 = 0,
                    QUANT_BC_PIS_009 = 0,
                    ALIQ_PIS_QUANT_010 = 0,
                    VL_PIS_011 = 0,
                    COD_CTA_012 = 0,
                };
                // Appended to the parent C190, under which it is written before C195.
                c190.C191.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c190.C191, ex);
            }
        }

        /// <summary>
        /// Builds a C195 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC195(RegistroC190 c190)
        {
            try
            {
                // Mirrors C191 for COFINS: empty participant and CFOP, and numeric zeros for the
                // CST, values, quantities and account.
                RegistroC195 reg = new RegistroC195
                {
                    REG_001 = "C195",
                    CNPJ_CPF_PART_002 = "",
                    CST_COFINS_003 = 0,
                    CFOP_004 = "",
                    VL_ITEM_005 = 0,
                    VL_DESC_006 = 0,
                    VL_BC_COFINS_007 = 0,
                    ALIQ_COFINS_008 = 0,
                    QUANT_BC_COFINS_009 = 0,
                    ALIQ_COFINS_QUANT_010 = 0,
                    VL_COFINS_011 = 0,
                    COD_CTA_012 = 0,
                };
                // Appended after the C191 of the same C190, keeping the PIS-then-COFINS order the
                // writer uses.
                c190.C195.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c190.C195, ex);
            }
        }

        /// <summary>
        /// Builds a C198 with empty process fields.
        /// </summary>
        public static void loadRegistroC198(RegistroC190 c190)
        {
            try
            {
                // Both process fields are empty strings, the same shape as C188 and C609.
                RegistroC198 reg = new RegistroC198
                {
                    REG_001 = "C198",
                    NUM_PROC_002 = "",
                    IND_PROC_003 = "",
                };
                // Appended, so repeated calls stack identical lines under one C190.
                c190.C198.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c190.C198, ex);
            }
        }

        /// <summary>
        /// Builds a C199 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC199(RegistroC190 c190)
        {
            try
            {
                // COD_DOC_IMP_002 is numeric 0 here. In C120 the same field is an empty string, so
                // the two records write it through different overloads.
                RegistroC199 reg = new RegistroC199
                {
                    REG_001 = "C199",
                    COD_DOC_IMP_002 = 0,
                    NUM_DOC_IMP_003 = "",
                    VL_PIS_IMP_004 = 0,
                    VL_COFINS_IMP_005 = 0,
                    NUM_ACDRAW_006 = "",
                };
                // The last child attached by loadRegistroC190, matching its position as the last
                // child the writer prints.
                c190.C199.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c190.C199, ex);
            }
        }

        /// <summary>
        /// Builds a C380 with empty, zero and default-date fields, plus one C381 and one C385
        /// placeholder.
        /// </summary>
        public static void loadRegistroC380(RegistroC010 c010)
        {
            try
            {
                // Both dates use Tool.getDefaultDateTime, and the document numbers and values are
                // zero.
                RegistroC380 reg = new RegistroC380
                {
                    REG_001 = "C380",
                    COD_MOD_002 = "",
                    DT_DOC_INI_003 = Tool.getDefaultDateTime(),
                    DT_DOC_FIN_004 = Tool.getDefaultDateTime(),
                    NUM_DOC_INI_005 = 0,
                    NUM_DOC_FIN_006 = 0,
                    VL_DOC_007 = 0,
                    VL_DOC_CANC_008 = 0,
                };

                // C381 and C385 are filled before the parent is added, so a failure in either
                // keeps this C380 out of c010.C380 if the exception reaches this catch.
                loadRegistroC381(reg);
                loadRegistroC385(reg);
                // Appended after both children, in the order writeRegistroC380 prints them.
                c010.C380.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c010.C380, ex);
            }
        }

        /// <summary>
        /// Builds a C381 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC381(RegistroC380 c380)
        {
            try
            {
                // CST and item code are empty strings, while the account COD_CTA_010 is numeric 0.
                RegistroC381 reg = new RegistroC381
                {
                    REG_001 = "C381",
                    CST_PIS_002 = "",
                    COD_ITEM_003 = "",
                    VL_ITEM_004 = 0,
                    VL_BC_PIS_005 = 0,
                    ALIQ_PIS_006 = 0,
                    QUANT_BC_PIS_007 = 0,
                    ALIQ_PIS_QUANT_008 = 0,
                    VL_PIS_009 = 0,
                    COD_CTA_010 = 0,
                };
                // Appended to the parent C380, and written immediately after it.
                c380.C381.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c380.C381, ex);
            }
        }

        /// <summary>
        /// Builds a C385 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC385(RegistroC380 c380)
        {
            try
            {
                // Same field types as C381, with the COFINS fields in place of the PIS fields.
                RegistroC385 reg = new RegistroC385
                {
                    REG_001 = "C385",
                    CST_COFINS_002 = "",
                    COD_ITEM_003 = "",
                    VL_ITEM_004 = 0,
                    VL_BC_COFINS_005 = 0,
                    ALIQ_COFINS_006 = 0,
                    QUANT_BC_COFINS_007 = 0,
                    ALIQ_COFINS_QUANT_008 = 0,
                    VL_COFINS_009 = 0,
                    COD_CTA_010 = 0,
                };
                // Added after the C381 of the same C380.
                c380.C385.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c380.C385, ex);
            }
        }

        /// <summary>
        /// Builds a C395 with blank fields, plus one C396 placeholder.
        /// </summary>
        public static void loadRegistroC395(RegistroC010 c010)
        {
            try
            {
                // Every text field is empty and the date comes from Tool.getDefaultDateTime. The
                // document value is 0.
                RegistroC395 reg = new RegistroC395
                {
                    REG_001 = "C395",
                    COD_MOD_002 = "",
                    COD_PART_003 = "",
                    SER_004 = "",
                    SUB_SER_005 = "",
                    NUM_DOC_006 = "",
                    DT_DOC_007 = Tool.getDefaultDateTime(),
                    VL_DOC_008 = 0,
                };

                // The single C396 child is attached before the parent joins c010.C395.
                loadRegistroC396(reg);
                // Appended, so each call adds one more C395 with its own C396.
                c010.C395.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c010.C395, ex);
            }
        }

        /// <summary>
        /// Builds a C396 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC396(RegistroC395 c395)
        {
            try
            {
                // NAT_BC_CRED_005 and COD_CTA_014 are empty strings here. In C501 the credit
                // nature is also text, while C381 uses a numeric account.
                RegistroC396 reg = new RegistroC396
                {
                    REG_001 = "C396",
                    COD_ITEM_002 = "",
                    VL_ITEM_003 = 0,
                    VL_DESC_004 = 0,
                    NAT_BC_CRED_005 = "",
                    CST_PIS_006 = "",
                    VL_BC_PIS_007 = 0,
                    ALIQ_PIS_008 = 0,
                    VL_PIS_009 = 0,
                    CST_COFINS_010 = "",
                    VL_BC_COFINS_011 = 0,
                    ALIQ_COFINS_012 = 0,
                    VL_COFINS_013 = 0,
                    COD_CTA_014 = "",
                };
                // Appended to the parent C395, which writeRegistroC395 prints just before it.
                c395.C396.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c395.C396, ex);
            }
        }

        /// <summary>
        /// Builds a C400 with blank equipment fields, plus one C405 (with its own children) and one
        /// C489.
        /// </summary>
        public static void loadRegistroC400(RegistroC010 c010)
        {
            try
            {
                // All four equipment fields are empty strings. The record has no date or value of
                // its own.
                RegistroC400 reg = new RegistroC400
                {
                    REG_001 = "C400",
                    COD_MOD_002 = "",
                    ECF_MOD_003 = "",
                    ECF_FAB_004 = "",
                    ECF_CX_005 = "",
                };

                // C405 brings its own C481 and C485 with it, so one call here builds four records
                // in all: C400, C405, C481 and C485, plus C489 on the next line.
                loadRegistroC405(reg);
                loadRegistroC489(reg);
                // Added last, after C405 and C489 are attached, so the whole subtree joins
                // c010.C400 together.
                c010.C400.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c010.C400, ex);
            }
        }

        /// <summary>
        /// Builds a C405 with a default date and zero totals, plus one C481 and one C485.
        /// </summary>
        public static void loadRegistroC405(RegistroC400 c400)
        {
            try
            {
                // The counters CRO, CRZ and final COO are empty strings, while the grand total and
                // gross value are numeric zeros.
                RegistroC405 reg = new RegistroC405
                {
                    REG_001 = "C405",
                    DT_DOC_002 = Tool.getDefaultDateTime(),
                    CRO_003 = "",
                    CRZ_004 = "",
                    NUM_COO_FIN_005 = "",
                    GT_FIN_006 = 0,
                    VL_BRT_007 = 0,
                };

                // The C481 and C485 children are attached before the C405 joins its parent C400.
                loadRegistroC481(reg);
                loadRegistroC485(reg);
                // Appended to the C400 before loadRegistroC400 attaches C489, matching the writer,
                // which prints every C405 subtree before C489.
                c400.C405.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c400.C405, ex);
            }
        }

        /// <summary>
        /// Builds a C481 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC481(RegistroC405 c405)
        {
            try
            {
                // CST, item code and account are empty strings. The values, rates and quantities
                // are numeric zeros.
                RegistroC481 reg = new RegistroC481
                {
                    REG_001 = "C481",
                    CST_PIS_002 = "",
                    VL_ITEM_003 = 0,
                    VL_BC_PIS_004 = 0,
                    ALIQ_PIS_005 = 0,
                    QUANT_BC_PIS_006 = 0,
                    ALIQ_PIS_QUANT_007 = 0,
                    VL_PIS_008 = 0,
                    COD_ITEM_009 = "",
                    COD_CTA_010 = "",
                };
                c405.C481.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c405.C481, ex);
            }
        }

        /// <summary>
        /// Builds a C485 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC485(RegistroC405 c405)
        {
            try
            {
                // The COFINS mirror of C481, with the same field types.
                RegistroC485 reg = new RegistroC485
                {
                    REG_001 = "C485",
                    CST_COFINS_002 = "",
                    VL_ITEM_003 = 0,
                    VL_BC_COFINS_004 = 0,
                    ALIQ_COFINS_005 = 0,
                    QUANT_BC_COFINS_006 = 0,
                    ALIQ_COFINS_QUANT_007 = 0,
                    VL_COFINS_008 = 0,
                    COD_ITEM_009 = "",
                    COD_CTA_010 = "",
                };
                c405.C485.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c405.C485, ex);
            }
        }

        /// <summary>
        /// Builds a C489 with empty process fields.
        /// </summary>
        public static void loadRegistroC489(RegistroC400 c400)
        {
            try
            {
                // The indicator is numeric 0 and the process number an empty string, the same
                // shape as C111 and C509.
                RegistroC489 reg = new RegistroC489
                {
                    REG_001 = "C489",
                    NUM_PROC_002 = "",
                    IND_PROC_003 = 0,
                };
                // Appended after the C405 subtree, so it is the last C400 child in both the object
                // and the file.
                c400.C489.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c400.C489, ex);
            }
        }

        /// <summary>
        /// Builds a C490 with default dates, plus one C491, one C495 and one C499.
        /// </summary>
        public static void loadRegistroC490(RegistroC010 c010)
        {
            try
            {
                // Both dates come from Tool.getDefaultDateTime and the model is an empty string.
                RegistroC490 reg = new RegistroC490
                {
                    REG_001 = "C490",
                    DT_DOC_INI_002 = Tool.getDefaultDateTime(),
                    DT_DOC_FIN_003 = Tool.getDefaultDateTime(),
                    COD_MOD_004 = "",
                };

                // Three children are attached in writer order, C491, C495 and then C499, before
                // the parent is added.
                loadRegistroC491(reg);
                loadRegistroC495(reg);
                loadRegistroC499(reg);
                // Appended to c010.C490 only after all three children exist.
                c010.C490.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c010.C490, ex);
            }
        }

        /// <summary>
        /// Builds a C491 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC491(RegistroC490 c490)
        {
            try
            {
                // Item code, CST, CFOP and account are empty strings. Every numeric field is zero.
                RegistroC491 reg = new RegistroC491
                {
                    REG_001 = "C491",
                    COD_ITEM_002 = "",
                    CST_PIS_003 = "",
                    CFOP_004 = "",
                    VL_ITEM_005 = 0,
                    VL_BC_PIS_006 = 0,
                    ALIQ_PIS_007 = 0,
                    QUANT_BC_PIS_008 = 0,
                    ALIQ_PIS_QUANT_009 = 0,
                    VL_PIS_010 = 0,
                    COD_CTA_011 = "",
                };
                c490.C491.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c490.C491, ex);
            }
        }

        /// <summary>
        /// Builds a C495 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC495(RegistroC490 c490)
        {
            try
            {
                // The COFINS mirror of C491, with matching field types.
                RegistroC495 reg = new RegistroC495
                {
                    REG_001 = "C495",
                    COD_ITEM_002 = "",
                    CST_COFINS_003 = "",
                    CFOP_004 = "",
                    VL_ITEM_005 = 0,
                    VL_BC_COFINS_006 = 0,
                    ALIQ_COFINS_007 = 0,
                    QUANT_BC_COFINS_008 = 0,
                    ALIQ_COFINS_QUANT_009 = 0,
                    VL_COFINS_010 = 0,
                    COD_CTA_011 = "",
                };
                c490.C495.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c490.C495, ex);
            }
        }

        /// <summary>
        /// Builds a C499 whose fields are all zero.
        /// </summary>
        public static void loadRegistroC499(RegistroC490 c490)
        {
            try
            {
                // Both fields are numeric zeros here, where the other process records use text for
                // the process number.
                RegistroC499 reg = new RegistroC499
                {
                    REG_001 = "C499",
                    NUM_PROC_002 = 0,
                    COD_MOD_003 = 0,
                };
                c490.C499.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c490.C499, ex);
            }
        }

        /// <summary>
        /// Builds a C500 with blank fields, plus one C501, one C505 and one C509. CHV_DOCe_015 is
        /// not set here, yet writeRegistroC500 reads it for newer layouts.
        /// </summary>
        public static void loadRegistroC500(RegistroC010 c010)
        {
            try
            {
                // COD_SIT_004 and COD__INF_012 are strings here, while C100 stores its situation
                // as an integer. The two dates use Tool.getDefaultDateTime.
                RegistroC500 reg = new RegistroC500
                {
                    REG_001 = "C500",
                    COD_PART_002 = "",
                    COD_MOD_003 = "",
                    COD_SIT_004 = "",
                    SER_005 = "",
                    SUB_006 = "",
                    NUM_DOC_007 = "",
                    DT_DOC_008 = Tool.getDefaultDateTime(),
                    DT_ENT_009 = Tool.getDefaultDateTime(),
                    VL_DOC_010 = 0,
                    VL_ICMS_011 = 0,
                    COD__INF_012 = "",
                    VL_PIS_013 = 0,
                    VL_COFINS_014 = 0,
                };

                // C501, C505 and C509 are attached before the parent joins c010.C500, in the order
                // writeRegistroC500 prints them.
                loadRegistroC501(reg);
                loadRegistroC505(reg);
                loadRegistroC509(reg);
                c010.C500.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c010.C500, ex);
            }
        }

        /// <summary>
        /// Builds a C501 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC501(RegistroC500 c500)
        {
            try
            {
                // The credit nature and account are empty strings. Values and rate are zero.
                RegistroC501 reg = new RegistroC501
                {
                    REG_001 = "C501",
                    CST_PIS_002 = "",
                    VL_ITEM_003 = 0,
                    NAT_BC_CRED_004 = "",
                    VL_BC_PIS_005 = 0,
                    ALIQ_PIS_006 = 0,
                    VL_PIS_007 = 0,
                    COD_CTA_008 = "",
                };
                c500.C501.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c500.C501, ex);
            }
        }

        /// <summary>
        /// Builds a C505 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC505(RegistroC500 c500)
        {
            try
            {
                // The COFINS mirror of C501.
                RegistroC505 reg = new RegistroC505
                {
                    REG_001 = "C505",
                    CST_COFINS_002 = "",
                    VL_ITEM_003 = 0,
                    NAT_BC_CRED_004 = "",
                    VL_BC_COFINS_005 = 0,
                    ALIQ_COFINS_006 = 0,
                    VL_COFINS_007 = 0,
                    COD_CTA_008 = "",
                };
                c500.C505.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c500.C505, ex);
            }
        }

        /// <summary>
        /// Builds a C509 with empty process fields.
        /// </summary>
        public static void loadRegistroC509(RegistroC500 c500)
        {
            try
            {
                // The indicator is numeric 0 and the process number an empty string.
                RegistroC509 reg = new RegistroC509
                {
                    REG_001 = "C509",
                    NUM_PROC_002 = "",
                    IND_PROC_003 = 0,
                };
                c500.C509.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c500.C509, ex);
            }
        }

        /// <summary>
        /// Builds a C600 whose fields are all zero or default, plus one C601, one C605 and one
        /// C609.
        /// </summary>
        public static void loadRegistroC600(RegistroC010 c010)
        {
            try
            {
                // Every count and value is numeric 0, including COD_CONS_006 and CONS_012. The
                // single date uses Tool.getDefaultDateTime.
                RegistroC600 reg = new RegistroC600
                {
                    REG_001 = "C600",
                    COD_MOD_002 = "",
                    COD_MUN_003 = "",
                    SER_004 = "",
                    SUB_005 = "",
                    COD_CONS_006 = 0,
                    QTD_CONS_007 = 0,
                    QTD_CANC_008 = 0,
                    DT_DOC_009 = Tool.getDefaultDateTime(),
                    VL_DOC_010 = 0,
                    VL_DESC_011 = 0,
                    CONS_012 = 0,
                    VL_FORN_013 = 0,
                    VL_SERV_NT_014 = 0,
                    VL_TERC_015 = 0,
                    VL_DA_016 = 0,
                    VL_BC_ICMS_017 = 0,
                    VL_ICMS_018 = 0,
                    VL_BC_ICMS_ST_019 = 0,
                    VL_ICMS_ST_020 = 0,
                    VL_PIS_021 = 0,
                    VL_COFINS_022 = 0,
                };

                // The three children are attached in the order writeRegistroC600 prints them,
                // before the parent is added.
                loadRegistroC601(reg);
                loadRegistroC605(reg);
                loadRegistroC609(reg);
                c010.C600.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c010.C600, ex);
            }
        }

        /// <summary>
        /// Builds a C601 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC601(RegistroC600 c600)
        {
            try
            {
                // CST and account are empty strings. Value, base, rate and tax are zero.
                RegistroC601 reg = new RegistroC601
                {
                    REG_001 = "C601",
                    CST_PIS_002 = "",
                    VL_ITEM_003 = 0,
                    VL_BC_PIS_004 = 0,
                    ALIQ_PIS_005 = 0,
                    VL_PIS_006 = 0,
                    COD_CTA_007 = "",
                };
                c600.C601.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c600.C601, ex);
            }
        }

        /// <summary>
        /// Builds a C605 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC605(RegistroC600 c600)
        {
            try
            {
                // The COFINS mirror of C601.
                RegistroC605 reg = new RegistroC605
                {
                    REG_001 = "C605",
                    CST_COFINS_002 = "",
                    VL_ITEM_003 = 0,
                    VL_BC_COFINS_004 = 0,
                    ALIQ_COFINS_005 = 0,
                    VL_COFINS_006 = 0,
                    COD_CTA_007 = "",
                };
                c600.C605.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c600.C605, ex);
            }
        }

        /// <summary>
        /// Builds a C609 with empty process fields.
        /// </summary>
        public static void loadRegistroC609(RegistroC600 c600)
        {
            try
            {
                // Both process fields are empty strings, like C188 and C198.
                RegistroC609 reg = new RegistroC609
                {
                    REG_001 = "C609",
                    NUM_PROC_002 = "",
                    IND_PROC_003 = "",
                };
                c600.C609.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c600.C609, ex);
            }
        }

        /// <summary>
        /// Builds a C800 whose fields are all blank or zero, plus one C810, one C820 and one C830.
        /// </summary>
        public static void loadRegistroC800(RegistroC010 c010)
        {
            try
            {
                // Text fields such as the model, situation, number, SAT and key are empty strings.
                // Every amount is numeric 0, and the date comes from Tool.getDefaultDateTime.
                RegistroC800 reg = new RegistroC800
                {
                    REG_001 = "C800",
                    COD_MOD_002 = "",
                    COD_SIT_003 = "",
                    NUM_CFE_004 = "",
                    DT_DOC_005 = Tool.getDefaultDateTime(),
                    VL_CFE_006 = 0,
                    VL_PIS_007 = 0,
                    VL_COFINS_008 = 0,
                    CNPJ_CPF_009 = "",
                    NR_SAT_010 = "",
                    CHV_CFE_011 = "",
                    VL_DESC_012 = 0,
                    VL_MERC_013 = 0,
                    VL_OUT_DA_014 = 0,
                    VL_ICMS_015 = 0,
                    VL_PIS_ST_016 = 0,
                    VL_COFINS_ST_017 = 0,
                };


                // The three children are attached in writer order, C810, C820 and then C830,
                // before the parent joins c010.C800.
                loadRegistroC810(reg);
                loadRegistroC820(reg);
                loadRegistroC830(reg);
                c010.C800.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c010.C800, ex);
            }
        }

        /// <summary>
        /// Builds a C810 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC810(RegistroC800 c800)
        {
            try
            {
                // CFOP, item code, both CSTs and the account are empty strings. Every amount and
                // rate is zero.
                RegistroC810 reg = new RegistroC810
                {
                    REG_001 = "C810",
                    CFOP_002 = "",
                    VL_ITEM_003 = 0,
                    COD_ITEM_004 = "",
                    CST_PIS_005 = "",
                    VL_BC_PIS_006 = 0,
                    ALIQ_PIS_007 = 0,
                    VL_PIS_008 = 0,
                    CST_COFINS_009 = "",
                    VL_BC_COFINS_010 = 0,
                    ALIQ_COFINS_011 = 0,
                    VL_COFINS_012 = 0,
                    COD_CTA_013 = "",
                };
                c800.C810.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c800.C810, ex);
            }
        }

        /// <summary>
        /// Builds a C820 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC820(RegistroC800 c800)
        {
            try
            {
                // QUANT_BC_COFINS_010 is an empty string while QUANT_BC_PIS_006 is numeric 0, so
                // the two quantity bases are written through different overloads.
                RegistroC820 reg = new RegistroC820
                {
                    REG_001 = "C820",
                    CFOP_002 = "",
                    VL_ITEM_003 = 0,
                    COD_ITEM_004 = "",
                    CST_PIS_005 = "",
                    QUANT_BC_PIS_006 = 0,
                    ALIQ_PIS_QUANT_007 = 0,
                    VL_PIS_008 = 0,
                    CST_COFINS_009 = "",
                    QUANT_BC_COFINS_010 = "",
                    ALIQ_COFINS_QUANT_011 = 0,
                    VL_COFINS_012 = 0,
                    COD_CTA_013 = "",
                };
                c800.C820.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c800.C820, ex);
            }
        }

        /// <summary>
        /// Builds a C830 with empty process fields.
        /// </summary>
        public static void loadRegistroC830(RegistroC800 c800)
        {
            try
            {
                // The process field is named NMU_PROC_002 here, and the writer reads it under that
                // name. Its indicator is numeric 0.
                RegistroC830 reg = new RegistroC830
                {
                    REG_001 = "C830",
                    NMU_PROC_002 = "",
                    IND_PROC_003 = 0,
                };
                c800.C830.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c800.C830, ex);
            }
        }

        /// <summary>
        /// Builds a C860 with blank and default-date fields, plus one C870, one C880 and one C890.
        /// </summary>
        public static void loadRegistroC860(RegistroC010 c010)
        {
            try
            {
                // The date and both document bounds all use Tool.getDefaultDateTime. The model and
                // SAT number are empty strings.
                RegistroC860 reg = new RegistroC860
                {
                    REG_001 = "C860",
                    COD_MOD_002 = "",
                    NR_SAT_003 = "",
                    DT_DOC_004 = Tool.getDefaultDateTime(),
                    DOC_INI_005 = Tool.getDefaultDateTime(),
                    DOC_FIM_006 = Tool.getDefaultDateTime(),
                };

                // The three children are attached in the order writeRegistroC860 prints them.
                loadRegistroC870(reg);
                loadRegistroC880(reg);
                loadRegistroC890(reg);
                c010.C860.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c010.C860, ex);
            }
        }

        /// <summary>
        /// Builds a C870 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC870(RegistroC860 c860)
        {
            try
            {
                // The item code, CFOP, CSTs and account are empty strings. Values, bases and rates
                // are zero.
                RegistroC870 reg = new RegistroC870
                {
                    REG_001 = "C870",
                    COD_ITEM_002 = "",
                    CFOP_003 = "",
                    VL_ITEM_004 = 0,
                    VL_DESC_005 = 0,
                    CST_PIS_006 = "",
                    VL_BC_PIS_007 = 0,
                    ALIQ_PIS_008 = 0,
                    VL_PIS_009 = 0,
                    CST_COFINS_010 = "",
                    VL_BC_COFINS_011 = 0,
                    ALIQ_COFINS_012 = 0,
                    VL_COFINS_013 = 0,
                    COD_CTA_014 = "",
                };
                c860.C870.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c860.C870, ex);
            }
        }

        /// <summary>
        /// Builds a C880 whose fields are all empty or zero.
        /// </summary>
        public static void loadRegistroC880(RegistroC860 c860)
        {
            try
            {
                // Uses quantity fields where C870 uses bases and rates, all of them numeric zeros.
                RegistroC880 reg = new RegistroC880
                {
                    REG_001 = "C880",
                    COD_ITEM_002 = "",
                    CFOP_003 = "",
                    VL_ITEM_004 = 0,
                    VL_DESC_005 = 0,
                    CST_PIS_006 = "",
                    QUANT_BC_PIS_007 = 0,
                    ALIQ_PIS_QUANT_008 = 0,
                    VL_PIS_009 = 0,
                    CST_COFINS_010 = "",
                    QUANT_BC_COFINS_011 = 0,
                    ALIQ_COFINS_QUANT_012 = 0,
                    VL_COFINS_013 = 0,
                    COD_CTA_014 = "",
                };
                c860.C880.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c860.C880, ex);
            }
        }

        /// <summary>
        /// Builds a C890 with empty process fields.
        /// </summary>
        public static void loadRegistroC890(RegistroC860 c860)
        {
            try
            {
                // Both process fields are empty strings.
                RegistroC890 reg = new RegistroC890
                {
                    REG_001 = "C890",
                    NUM_PROC_002 = "",
                    IND_PROC_003 = "",
                };
                c860.C890.Add(reg);
            }
            catch (Exception ex)
            {
                customException(c860.C890, ex);
            }
        }



        /// <summary>
		/// Encerramento do bloco C
		/// </summary>
		private static void loadRegistroC990(BlocoC bC)
        {
            try
            {
                // Only the code is set at construction. The line count is filled after the record
                // is attached to bC.
                RegistroC990 reg = new RegistroC990
                {
                    REG_001 = "C990"
                };


                // C990 is assigned to the block before the count is read, so QuantRegistros is
                // taken with the closing record already in place.
                bC.C990 = reg;
                // The line count must equal the number of lines the writers emit. Any record whose
                // REG_001 is empty is skipped by the writers, but it is still part of the block
                // object.
                bC.C990.QTD_LIN_C_002 = bC.QuantRegistros;
            }
            catch (Exception ex)
            {
                // If reading QuantRegistros throws, bC.C990 is already attached but has no count
                // set, and that record is what customException receives.
                customException(bC.C990, ex);
            }
        }

        /// <summary>
		/// Função de escrita no arquivo
		/// </summary>
		/// <param name="file">Arquivo para escrita do Registro</param>
		/// <param name="bC">Bloco C</param>
		public static void writeBlocoC(System.IO.StreamWriter file, BlocoC bC, int versao)
        {
            // The write order C001, then C010 with all its descendants, then C990 is the file
            // order. Moving a call changes the layout.
            try
            {
                // Each writer below checks REG_001 itself, so a block whose C001 or C990 was never
                // loaded can reach these calls. What happens with a null record then depends on
                // each writer's catch.
                writeRegistroC001(file, bC.C001);
                // versao reaches only the C010 writer, which passes it on to the C500 writer. No
                // other record's layout changes with the version here.
                writeRegistroC010(file, bC.C010, versao);
                // C990 is written last, after every C010 subtree, so its line closes the block in
                // the file.
                writeRegistroC990(file, bC.C990);
            }
            catch (Exception ex)
            {
                // The whole block object is handed to customException, not the record that was
                // being written.
                customException(bC, ex);
            }
        }

        private static void writeRegistroC001(System.IO.StreamWriter file, RegistroC001 reg)
        {
            try
            {
                // Every writer skips a record whose REG_001 is empty. This is the only filter
                // applied at write time.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder s = new StringBuilder();
                    // The true flag is passed only for the first field of each line, the register
                    // code.
                    s.writeSPEDField(reg.REG_001, true);
                    // IND_MOV_002 is an integer, so it is written through the numeric overload,
                    // not as text.
                    s.writeSPEDField(reg.IND_MOV_002);
                    // StreamWriter.WriteLine(object) writes the StringBuilder's ToString followed
                    // by the writer's newline, so each record becomes exactly one line.
                    file.WriteLine(s);
                }
            }
            catch (Exception ex)
            {
                customException(reg, ex);
            }
        }

        /// <summary>
        /// A block may hold several C010 records, each followed by its own descendants. The loaders
        /// shown add one per loadBlocoC call.
        /// </summary>
        private static void writeRegistroC010(System.IO.StreamWriter file, List<RegistroC010> lr, int versao)
        {
            try
            {
                // Each C010 is written immediately followed by all its children, in
                // register-number order. A child list must never be written before its parent
                // line.
                foreach (var reg in lr)
                {
                    // The empty-code check on a parent also gates its children. A C010 with an
                    // empty code suppresses every C100, C180 and other child line under it.
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CNPJ_002);
                        s.writeSPEDField(reg.IND_ESCRI_003);

                        // The parent line reaches the writer before any child writer runs, which
                        // is what keeps the parent-then-children order in the file.
                        file.WriteLine(s);

                        // The child writers run only after the parent line has been written, which
                        // keeps the parent-then-children order in the file.
                        writeRegistroC100(file, reg.C100);
                        // C180 records come after all C100 subtrees of the same branch, whatever
                        // order the movements had.
                        writeRegistroC180(file, reg.C180);
                        writeRegistroC190(file, reg.C190);
                        writeRegistroC380(file, reg.C380);
                        writeRegistroC395(file, reg.C395);
                        writeRegistroC400(file, reg.C400);
                        writeRegistroC490(file, reg.C490);
                        // Only C500 takes versao, because its last field depends on the layout
                        // version.
                        writeRegistroC500(file, reg.C500, versao);
                        writeRegistroC600(file, reg.C600);
                        writeRegistroC800(file, reg.C800);
                        writeRegistroC860(file, reg.C860);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC100(System.IO.StreamWriter file, List<RegistroC100> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.IND_OPER_002);
                        s.writeSPEDField(reg.IND_EMIT_003);
                        s.writeSPEDField(reg.COD_PART_004);
                        // COD_MOD_005 is an integer, so model 55 or 65 is written through the
                        // numeric overload.
                        s.writeSPEDField(reg.COD_MOD_005);
                        // The situation code is written through the overload that takes 2, unlike
                        // the other fields of this line.
                        s.writeSPEDField(reg.COD_SIT_006, 2);
                        s.writeSPEDField(reg.SER_007);
                        s.writeSPEDField(reg.NUM_DOC_008);
                        s.writeSPEDField(reg.CHV_NFE_009);
                        // For denied, unusable or cancelled documents, loadRegistroC100 sets
                        // neither date nor any of the values that follow. Those fields are written
                        // with whatever the record holds without that assignment.
                        s.writeSPEDField(reg.DT_DOC_010);
                        s.writeSPEDField(reg.DT_E_S_011);
                        s.writeSPEDField(reg.VL_DOC_012);
                        s.writeSPEDField(reg.IND_PGTO_013);
                        s.writeSPEDField(reg.VL_DESC_014);
                        s.writeSPEDField(reg.VL_ABAT_NT_015);
                        s.writeSPEDField(reg.VL_MERC_016);
                        s.writeSPEDField(reg.IND_FRT_017);
                        s.writeSPEDField(reg.VL_FRT_018);
                        s.writeSPEDField(reg.VL_SEG_019);
                        s.writeSPEDField(reg.VL_OUT_DA_020);
                        s.writeSPEDField(reg.VL_BC_ICMS_021);
                        s.writeSPEDField(reg.VL_ICMS_022);
                        s.writeSPEDField(reg.VL_BC_ICMS_ST_023);
                        s.writeSPEDField(reg.VL_ICMS_ST_024);
                        s.writeSPEDField(reg.VL_IPI_025);
                        s.writeSPEDField(reg.VL_PIS_026);
                        s.writeSPEDField(reg.VL_COFINS_027);
                        s.writeSPEDField(reg.VL_PIS_ST_028);
                        s.writeSPEDField(reg.VL_COFINS_ST_029);


                        // The parent's line is written before its children, and a C100 with no
                        // children still produces this single line.
                        file.WriteLine(s);

                        // The children of a C100 follow it in fixed order: C110, C111, C120, C170,
                        // C175. Empty lists write nothing.
                        writeRegistroC110(file, reg.C110);
                        writeRegistroC111(file, reg.C111);
                        writeRegistroC120(file, reg.C120);
                        writeRegistroC170(file, reg.C170);
                        writeRegistroC175(file, reg.C175);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC110(System.IO.StreamWriter file, List<RegistroC110> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // COD_INF_002 is numeric and TXT_COMPL_003 is text, so the line mixes the
                        // numeric and string overloads.
                        s.writeSPEDField(reg.COD_INF_002);
                        s.writeSPEDField(reg.TXT_COMPL_003);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }


        private static void writeRegistroC111(System.IO.StreamWriter file, List<RegistroC111> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // Two fields follow the code, so each C111 line has three fields.
                        s.writeSPEDField(reg.NUM_PROC_002);
                        s.writeSPEDField(reg.IND_PROC_003);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC120(System.IO.StreamWriter file, List<RegistroC120> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_DOC_IMP_002);
                        s.writeSPEDField(reg.NUM_DOC_IMP_003);
                        s.writeSPEDField(reg.VL_PIS_IMP_004);
                        s.writeSPEDField(reg.VL_COFINS_IMP_005);
                        // NUM_ACD_RAW_006 is numeric, so the placeholder value 0 goes through the
                        // numeric overload.
                        s.writeSPEDField(reg.NUM_ACD_RAW_006);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC170(System.IO.StreamWriter file, List<RegistroC170> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // NUM_ITEM_002 is mp.Linha as stored. Gaps or repeats in the line numbers
                        // pass straight into the file.
                        s.writeSPEDField(reg.NUM_ITEM_002);
                        s.writeSPEDField(reg.COD_ITEM_003);
                        s.writeSPEDField(reg.DESCR_COMPL_004);
                        // The field calls follow the register layout position by position.
                        // Reordering them shifts every later column.
                        s.writeSPEDField(reg.QTD_005);
                        s.writeSPEDField(reg.UNID_006);
                        s.writeSPEDField(reg.VL_ITEM_007);
                        s.writeSPEDField(reg.VL_DESC_008);
                        s.writeSPEDField(reg.IND_MOV_009);
                        // CST_ICMS_010 is the three-character value chosen in loadRegistroC170,
                        // either the CSOSN or the origin plus CST.
                        s.writeSPEDField(reg.CST_ICMS_010);
                        s.writeSPEDField(reg.CFOP_011);
                        s.writeSPEDField(reg.COD_NAT_012);
                        s.writeSPEDField(reg.VL_BC_ICMS_013);
                        s.writeSPEDField(reg.ALIQ_ICMS_014);
                        s.writeSPEDField(reg.VL_ICMS_015);
                        s.writeSPEDField(reg.VL_BC_ICMS_ST_016);
                        s.writeSPEDField(reg.ALIQ_ST_017);
                        s.writeSPEDField(reg.VL_ICMS_ST_018);
                        s.writeSPEDField(reg.IND_APUR_019);
                        s.writeSPEDField(reg.CST_IPI_020);
                        s.writeSPEDField(reg.COD_ENQ_021);
                        s.writeSPEDField(reg.VL_BC_IPI_022);
                        s.writeSPEDField(reg.ALIQ_IPI_023);
                        s.writeSPEDField(reg.VL_IPI_024);
                        s.writeSPEDField(reg.CST_PIS_025);
                        s.writeSPEDField(reg.VL_BC_PIS_026);
                        s.writeSPEDField(reg.ALIQ_PIS_027);
                        // The quantity fields are null for C170, so their output depends on how
                        // writeSPEDField renders null.
                        s.writeSPEDField(reg.QUANT_BC_PIS_028);
                        s.writeSPEDField(reg.ALIQ_PIS_QUANT_029);
                        s.writeSPEDField(reg.VL_PIS_030);
                        s.writeSPEDField(reg.CST_COFINS_031);
                        s.writeSPEDField(reg.VL_BC_COFINS_032);
                        s.writeSPEDField(reg.ALIQ_COFINS_033);
                        s.writeSPEDField(reg.QUANT_BC_COFINS_034);
                        s.writeSPEDField(reg.ALIQ_COFINS_QUANT_035);
                        s.writeSPEDField(reg.VL_COFINS_036);
                        // COD_CTA_037 is the 37th and last field, so a C170 line always has 37
                        // fields.
                        s.writeSPEDField(reg.COD_CTA_037);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC175(System.IO.StreamWriter file, List<RegistroC175> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // CFOP_002 holds the CFOP text of the group's key, so each line names one
                        // CFOP.
                        s.writeSPEDField(reg.CFOP_002);
                        s.writeSPEDField(reg.VL_OPR_003);
                        s.writeSPEDField(reg.VL_DESC_004);
                        s.writeSPEDField(reg.CST_PIS_005);
                        s.writeSPEDField(reg.VL_BC_PIS_006);
                        s.writeSPEDField(reg.ALIQ_PIS_007);
                        // The quantity fields were built as empty strings, so they go through the
                        // string overload.
                        s.writeSPEDField(reg.QUANT_BC_PIS_008);
                        s.writeSPEDField(reg.ALIQ_PIS_QUANT_009);
                        s.writeSPEDField(reg.VL_PIS_010);
                        s.writeSPEDField(reg.CST_COFINS_011);
                        s.writeSPEDField(reg.VL_BC_COFINS_012);
                        s.writeSPEDField(reg.ALIQ_COFINS_013);
                        s.writeSPEDField(reg.QUANT_BC_COFINS_014);
                        s.writeSPEDField(reg.ALIQ_COFINS_QUANT_015);
                        s.writeSPEDField(reg.VL_COFINS_016);
                        s.writeSPEDField(reg.COD_CTA_017);
                        s.writeSPEDField(reg.INFO_COMPL_018);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC180(System.IO.StreamWriter file, List<RegistroC180> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // COD_MOD_002 holds the model integer from Dados_NFe, so the same line
                        // layout serves NFe and NFCe movements.
                        s.writeSPEDField(reg.COD_MOD_002);
                        // Both dates are the period bounds set at load time, not the document
                        // dates.
                        s.writeSPEDField(reg.DT_DOC_INI_003);
                        s.writeSPEDField(reg.DT_DOC_FIN_004);
                        s.writeSPEDField(reg.COD_ITEM_005);
                        s.writeSPEDField(reg.COD_NCM_006);
                        s.writeSPEDField(reg.EX_IPIS_007);
                        s.writeSPEDField(reg.VL_TOT_ITEM_008);

                        // The C180 line is written before its C181 and C185 lines, matching the
                        // order the loader attached them.
                        file.WriteLine(s);
                        // Each C180 is followed by its C181, C185 and C188 children in that order.
                        writeRegistroC181(file, reg.C181);
                        writeRegistroC185(file, reg.C185);
                        writeRegistroC188(file, reg.C188);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC181(System.IO.StreamWriter file, List<RegistroC181> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CST_PIS_002);
                        s.writeSPEDField(reg.CFOP_003);
                        s.writeSPEDField(reg.VL_ITEM_004);
                        s.writeSPEDField(reg.VL_DESC_005);
                        s.writeSPEDField(reg.VL_BC_PIS_006);
                        s.writeSPEDField(reg.ALIQ_PIS_007);
                        // QUANT_BC_PIS_008 is a null decimal?, so its output depends on how the
                        // nullable overload renders null.
                        s.writeSPEDField(reg.QUANT_BC_PIS_008);
                        s.writeSPEDField(reg.ALIQ_PIS_QUANT_009);
                        s.writeSPEDField(reg.VL_PIS_010);
                        s.writeSPEDField(reg.COD_CTA_011);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC185(System.IO.StreamWriter file, List<RegistroC185> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CST_COFINS_002);
                        s.writeSPEDField(reg.CFOP_003);
                        s.writeSPEDField(reg.VL_ITEM_004);
                        s.writeSPEDField(reg.VL_DESC_005);
                        s.writeSPEDField(reg.VL_BC_COFINS_006);
                        s.writeSPEDField(reg.ALIQ_COFINS_007);
                        // The null quantity base goes through the nullable overload, as in C181.
                        s.writeSPEDField(reg.QUANT_BC_COFINS_008);
                        s.writeSPEDField(reg.ALIQ_COFINS_QUANT_009);
                        s.writeSPEDField(reg.VL_COFINS_010);
                        // Like C181, a C185 line has 11 fields.
                        s.writeSPEDField(reg.COD_CTA_011);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC188(System.IO.StreamWriter file, List<RegistroC188> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.NUM_PROC_002);
                        // IND_PROC_003 is text in C188, so it goes through the string overload.
                        s.writeSPEDField(reg.IND_PROC_003);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC190(System.IO.StreamWriter file, List<RegistroC190> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_MOD_002);
                        // Both reference dates carry the Tool.getDefaultDateTime value set by the
                        // placeholder loader.
                        s.writeSPEDField(reg.DT_REF_INI_003);
                        s.writeSPEDField(reg.DT_REF_FIN_004);
                        s.writeSPEDField(reg.COD_ITEM_005);
                        s.writeSPEDField(reg.COD_NCM_006);
                        s.writeSPEDField(reg.EX_IPI_007);
                        s.writeSPEDField(reg.VL_TOT_ITEM_008);

                        // The C190 line is written before its four children.
                        file.WriteLine(s);

                        writeRegistroC191(file, reg.C191);
                        writeRegistroC195(file, reg.C195);
                        writeRegistroC198(file, reg.C198);
                        writeRegistroC199(file, reg.C199);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC191(System.IO.StreamWriter file, List<RegistroC191> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CNPJ_CPF_PART_002);
                        // CST_PIS_003 is numeric in C191, so the placeholder 0 is written through
                        // the numeric overload, unlike the CST text in C181.
                        s.writeSPEDField(reg.CST_PIS_003);
                        s.writeSPEDField(reg.CFOP_004);
                        s.writeSPEDField(reg.VL_ITEM_005);
                        s.writeSPEDField(reg.VL_DESC_006);
                        s.writeSPEDField(reg.VL_BC_PIS_007);
                        s.writeSPEDField(reg.ALIQ_PIS_008);
                        s.writeSPEDField(reg.QUANT_BC_PIS_009);
                        s.writeSPEDField(reg.ALIQ_PIS_QUANT_010);
                        s.writeSPEDField(reg.VL_PIS_011);
                        // COD_CTA_012 is numeric here, unlike the account text written in C181 and
                        // C185.
                        s.writeSPEDField(reg.COD_CTA_012);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC195(System.IO.StreamWriter file, List<RegistroC195> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CNPJ_CPF_PART_002);
                        // The COFINS CST is numeric in C195, as the PIS CST is in C191.
                        s.writeSPEDField(reg.CST_COFINS_003);
                        s.writeSPEDField(reg.CFOP_004);
                        s.writeSPEDField(reg.VL_ITEM_005);
                        s.writeSPEDField(reg.VL_DESC_006);
                        s.writeSPEDField(reg.VL_BC_COFINS_007);
                        s.writeSPEDField(reg.ALIQ_COFINS_008);
                        s.writeSPEDField(reg.QUANT_BC_COFINS_009);
                        s.writeSPEDField(reg.ALIQ_COFINS_QUANT_010);
                        s.writeSPEDField(reg.VL_COFINS_011);
                        s.writeSPEDField(reg.COD_CTA_012);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC198(System.IO.StreamWriter file, List<RegistroC198> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.NUM_PROC_002);
                        // A C198 line has three fields: the code, the process number and the
                        // indicator.
                        s.writeSPEDField(reg.IND_PROC_003);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC199(System.IO.StreamWriter file, List<RegistroC199> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // COD_DOC_IMP_002 is numeric in C199, whereas C120 writes the same field
                        // as text.
                        s.writeSPEDField(reg.COD_DOC_IMP_002);
                        s.writeSPEDField(reg.NUM_DOC_IMP_003);
                        s.writeSPEDField(reg.VL_PIS_IMP_004);
                        s.writeSPEDField(reg.VL_COFINS_IMP_005);
                        // NUM_ACDRAW_006 closes the line, giving a C199 line six fields.
                        s.writeSPEDField(reg.NUM_ACDRAW_006);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC380(System.IO.StreamWriter file, List<RegistroC380> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_MOD_002);
                        // The two dates come from the placeholder loader, so each C380 line
                        // carries the default date twice.
                        s.writeSPEDField(reg.DT_DOC_INI_003);
                        s.writeSPEDField(reg.DT_DOC_FIN_004);
                        s.writeSPEDField(reg.NUM_DOC_INI_005);
                        s.writeSPEDField(reg.NUM_DOC_FIN_006);
                        s.writeSPEDField(reg.VL_DOC_007);
                        s.writeSPEDField(reg.VL_DOC_CANC_008);

                        // C381 and C385 lines follow, in that order.
                        file.WriteLine(s);
                        writeRegistroC381(file, reg.C381);
                        writeRegistroC385(file, reg.C385);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC381(System.IO.StreamWriter file, List<RegistroC381> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CST_PIS_002);
                        s.writeSPEDField(reg.COD_ITEM_003);
                        s.writeSPEDField(reg.VL_ITEM_004);
                        s.writeSPEDField(reg.VL_BC_PIS_005);
                        s.writeSPEDField(reg.ALIQ_PIS_006);
                        s.writeSPEDField(reg.QUANT_BC_PIS_007);
                        s.writeSPEDField(reg.ALIQ_PIS_QUANT_008);
                        s.writeSPEDField(reg.VL_PIS_009);
                        // The account is numeric in C381, so this line ends with the numeric
                        // overload.
                        s.writeSPEDField(reg.COD_CTA_010);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC385(System.IO.StreamWriter file, List<RegistroC385> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CST_COFINS_002);
                        s.writeSPEDField(reg.COD_ITEM_003);
                        s.writeSPEDField(reg.VL_ITEM_004);
                        s.writeSPEDField(reg.VL_BC_COFINS_005);
                        s.writeSPEDField(reg.ALIQ_COFINS_006);
                        s.writeSPEDField(reg.QUANT_BC_COFINS_007);
                        s.writeSPEDField(reg.ALIQ_COFINS_QUANT_008);
                        s.writeSPEDField(reg.VL_COFINS_009);
                        // Like C381, a C385 line has ten fields ending in a numeric account.
                        s.writeSPEDField(reg.COD_CTA_010);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC395(System.IO.StreamWriter file, List<RegistroC395> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_MOD_002);
                        s.writeSPEDField(reg.COD_PART_003);
                        s.writeSPEDField(reg.SER_004);
                        s.writeSPEDField(reg.SUB_SER_005);
                        s.writeSPEDField(reg.NUM_DOC_006);
                        // DT_DOC_007 is the only date on the line, set from
                        // Tool.getDefaultDateTime by the loader.
                        s.writeSPEDField(reg.DT_DOC_007);
                        s.writeSPEDField(reg.VL_DOC_008);

                        file.WriteLine(s);

                        // Each C395 is followed by its C396 lines only.
                        writeRegistroC396(file, reg.C396);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC396(System.IO.StreamWriter file, List<RegistroC396> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_ITEM_002);
                        s.writeSPEDField(reg.VL_ITEM_003);
                        s.writeSPEDField(reg.VL_DESC_004);
                        // NAT_BC_CRED_005 is text, written between the discount and the PIS CST.
                        s.writeSPEDField(reg.NAT_BC_CRED_005);
                        s.writeSPEDField(reg.CST_PIS_006);
                        s.writeSPEDField(reg.VL_BC_PIS_007);
                        s.writeSPEDField(reg.ALIQ_PIS_008);
                        s.writeSPEDField(reg.VL_PIS_009);
                        s.writeSPEDField(reg.CST_COFINS_010);
                        s.writeSPEDField(reg.VL_BC_COFINS_011);
                        s.writeSPEDField(reg.ALIQ_COFINS_012);
                        s.writeSPEDField(reg.VL_COFINS_013);
                        s.writeSPEDField(reg.COD_CTA_014);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC400(System.IO.StreamWriter file, List<RegistroC400> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_MOD_002);
                        s.writeSPEDField(reg.ECF_MOD_003);
                        s.writeSPEDField(reg.ECF_FAB_004);
                        s.writeSPEDField(reg.ECF_CX_005);

                        // The C400 line comes first, then every C405 with its own children, then
                        // the C489 lines.
                        file.WriteLine(s);

                        // C405 subtrees come before C489, which keeps the process lines at the end
                        // of the C400 group.
                        writeRegistroC405(file, reg.C405);
                        writeRegistroC489(file, reg.C489);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC405(System.IO.StreamWriter file, List<RegistroC405> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // DT_DOC_002 is written right after the code, before the three counter
                        // fields.
                        s.writeSPEDField(reg.DT_DOC_002);
                        s.writeSPEDField(reg.CRO_003);
                        s.writeSPEDField(reg.CRZ_004);
                        s.writeSPEDField(reg.NUM_COO_FIN_005);
                        s.writeSPEDField(reg.GT_FIN_006);
                        s.writeSPEDField(reg.VL_BRT_007);

                        file.WriteLine(s);

                        // Each C405 is followed by its C481 lines and then its C485 lines.
                        writeRegistroC481(file, reg.C481);
                        writeRegistroC485(file, reg.C485);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC481(System.IO.StreamWriter file, List<RegistroC481> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CST_PIS_002);
                        s.writeSPEDField(reg.VL_ITEM_003);
                        s.writeSPEDField(reg.VL_BC_PIS_004);
                        s.writeSPEDField(reg.ALIQ_PIS_005);
                        s.writeSPEDField(reg.QUANT_BC_PIS_006);
                        s.writeSPEDField(reg.ALIQ_PIS_QUANT_007);
                        s.writeSPEDField(reg.VL_PIS_008);
                        // COD_ITEM_009 is placed after the tax value here, not near the start as
                        // in C491.
                        s.writeSPEDField(reg.COD_ITEM_009);
                        s.writeSPEDField(reg.COD_CTA_010);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC485(System.IO.StreamWriter file, List<RegistroC485> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CST_COFINS_002);
                        s.writeSPEDField(reg.VL_ITEM_003);
                        s.writeSPEDField(reg.VL_BC_COFINS_004);
                        s.writeSPEDField(reg.ALIQ_COFINS_005);
                        s.writeSPEDField(reg.QUANT_BC_COFINS_006);
                        s.writeSPEDField(reg.ALIQ_COFINS_QUANT_007);
                        s.writeSPEDField(reg.VL_COFINS_008);
                        // As in C481, the item code comes after the tax value and before the
                        // account.
                        s.writeSPEDField(reg.COD_ITEM_009);
                        s.writeSPEDField(reg.COD_CTA_010);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC489(System.IO.StreamWriter file, List<RegistroC489> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.NUM_PROC_002);
                        // The indicator is numeric in C489, unlike the text indicator in C188.
                        s.writeSPEDField(reg.IND_PROC_003);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC490(System.IO.StreamWriter file, List<RegistroC490> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // The two dates come first, then the model, so a C490 line has four
                        // fields.
                        s.writeSPEDField(reg.DT_DOC_INI_002);
                        s.writeSPEDField(reg.DT_DOC_FIN_003);
                        s.writeSPEDField(reg.COD_MOD_004);

                        file.WriteLine(s);

                        // The three child writers run in the same order loadRegistroC490 attached
                        // them.
                        writeRegistroC491(file, reg.C491);
                        writeRegistroC495(file, reg.C495);
                        writeRegistroC499(file, reg.C499);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC491(System.IO.StreamWriter file, List<RegistroC491> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // COD_ITEM_002 leads the line here, unlike C481, where the item code
                        // follows the tax value.
                        s.writeSPEDField(reg.COD_ITEM_002);
                        s.writeSPEDField(reg.CST_PIS_003);
                        s.writeSPEDField(reg.CFOP_004);
                        s.writeSPEDField(reg.VL_ITEM_005);
                        s.writeSPEDField(reg.VL_BC_PIS_006);
                        s.writeSPEDField(reg.ALIQ_PIS_007);
                        s.writeSPEDField(reg.QUANT_BC_PIS_008);
                        s.writeSPEDField(reg.ALIQ_PIS_QUANT_009);
                        s.writeSPEDField(reg.VL_PIS_010);
                        s.writeSPEDField(reg.COD_CTA_011);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC495(System.IO.StreamWriter file, List<RegistroC495> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_ITEM_002);
                        s.writeSPEDField(reg.CST_COFINS_003);
                        s.writeSPEDField(reg.CFOP_004);
                        s.writeSPEDField(reg.VL_ITEM_005);
                        s.writeSPEDField(reg.VL_BC_COFINS_006);
                        s.writeSPEDField(reg.ALIQ_COFINS_007);
                        s.writeSPEDField(reg.QUANT_BC_COFINS_008);
                        s.writeSPEDField(reg.ALIQ_COFINS_QUANT_009);
                        s.writeSPEDField(reg.VL_COFINS_010);
                        // Like C491, a C495 line has 11 fields.
                        s.writeSPEDField(reg.COD_CTA_011);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC499(System.IO.StreamWriter file, List<RegistroC499> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // Both fields after the code are numeric in C499.
                        s.writeSPEDField(reg.NUM_PROC_002);
                        s.writeSPEDField(reg.COD_MOD_003);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC500(System.IO.StreamWriter file, List<RegistroC500> lr, int versao)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        // Fields 1 to 14 are always written. Only the access key after them
                        // depends on versao.
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_PART_002);
                        s.writeSPEDField(reg.COD_MOD_003);
                        s.writeSPEDField(reg.COD_SIT_004);
                        s.writeSPEDField(reg.SER_005);
                        s.writeSPEDField(reg.SUB_006);
                        s.writeSPEDField(reg.NUM_DOC_007);
                        s.writeSPEDField(reg.DT_DOC_008);
                        s.writeSPEDField(reg.DT_ENT_009);
                        s.writeSPEDField(reg.VL_DOC_010);
                        s.writeSPEDField(reg.VL_ICMS_011);
                        // The field is named COD__INF_012 with a double underscore, and it is read
                        // as it stands.
                        s.writeSPEDField(reg.COD__INF_012);
                        s.writeSPEDField(reg.VL_PIS_013);
                        s.writeSPEDField(reg.VL_COFINS_014);
                        // The access-key field 15 is appended only when versao is at least the
                        // V006 layout. Older versions end the line at field 14.
                        if (versao >= Registro0000.CODIGO_VERSAO.V006.toInt()) s.writeSPEDField(reg.CHV_DOCe_015);

                        file.WriteLine(s);

                        // The children follow in the order C501, C505, C509, after the line whose
                        // length may vary with versao.
                        writeRegistroC501(file, reg.C501);
                        writeRegistroC505(file, reg.C505);
                        writeRegistroC509(file, reg.C509);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC501(System.IO.StreamWriter file, List<RegistroC501> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CST_PIS_002);
                        s.writeSPEDField(reg.VL_ITEM_003);
                        // NAT_BC_CRED_004 sits between the item value and the PIS base.
                        s.writeSPEDField(reg.NAT_BC_CRED_004);
                        s.writeSPEDField(reg.VL_BC_PIS_005);
                        s.writeSPEDField(reg.ALIQ_PIS_006);
                        s.writeSPEDField(reg.VL_PIS_007);
                        s.writeSPEDField(reg.COD_CTA_008);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC505(System.IO.StreamWriter file, List<RegistroC505> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CST_COFINS_002);
                        s.writeSPEDField(reg.VL_ITEM_003);
                        // Mirrors C501, with the credit nature in the same position.
                        s.writeSPEDField(reg.NAT_BC_CRED_004);
                        s.writeSPEDField(reg.VL_BC_COFINS_005);
                        s.writeSPEDField(reg.ALIQ_COFINS_006);
                        s.writeSPEDField(reg.VL_COFINS_007);
                        s.writeSPEDField(reg.COD_CTA_008);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC509(System.IO.StreamWriter file, List<RegistroC509> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.NUM_PROC_002);
                        // The indicator is numeric in C509.
                        s.writeSPEDField(reg.IND_PROC_003);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC600(System.IO.StreamWriter file, List<RegistroC600> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_MOD_002);
                        s.writeSPEDField(reg.COD_MUN_003);
                        s.writeSPEDField(reg.SER_004);
                        s.writeSPEDField(reg.SUB_005);
                        s.writeSPEDField(reg.COD_CONS_006);
                        s.writeSPEDField(reg.QTD_CONS_007);
                        s.writeSPEDField(reg.QTD_CANC_008);
                        s.writeSPEDField(reg.DT_DOC_009);
                        s.writeSPEDField(reg.VL_DOC_010);
                        s.writeSPEDField(reg.VL_DESC_011);
                        s.writeSPEDField(reg.CONS_012);
                        s.writeSPEDField(reg.VL_FORN_013);
                        s.writeSPEDField(reg.VL_SERV_NT_014);
                        s.writeSPEDField(reg.VL_TERC_015);
                        s.writeSPEDField(reg.VL_DA_016);
                        s.writeSPEDField(reg.VL_BC_ICMS_017);
                        s.writeSPEDField(reg.VL_ICMS_018);
                        s.writeSPEDField(reg.VL_BC_ICMS_ST_019);
                        s.writeSPEDField(reg.VL_ICMS_ST_020);
                        s.writeSPEDField(reg.VL_PIS_021);
                        s.writeSPEDField(reg.VL_COFINS_022);

                        file.WriteLine(s);



                        // C601, C605 and C609 lines follow in that order.
                        writeRegistroC601(file, reg.C601);
                        writeRegistroC605(file, reg.C605);
                        writeRegistroC609(file, reg.C609);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC601(System.IO.StreamWriter file, List<RegistroC601> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CST_PIS_002);
                        s.writeSPEDField(reg.VL_ITEM_003);
                        s.writeSPEDField(reg.VL_BC_PIS_004);
                        s.writeSPEDField(reg.ALIQ_PIS_005);
                        s.writeSPEDField(reg.VL_PIS_006);
                        // A C601 line has seven fields, ending in the account text.
                        s.writeSPEDField(reg.COD_CTA_007);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC605(System.IO.StreamWriter file, List<RegistroC605> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CST_COFINS_002);
                        s.writeSPEDField(reg.VL_ITEM_003);
                        s.writeSPEDField(reg.VL_BC_COFINS_004);
                        s.writeSPEDField(reg.ALIQ_COFINS_005);
                        s.writeSPEDField(reg.VL_COFINS_006);
                        // Like C601, a C605 line has seven fields.
                        s.writeSPEDField(reg.COD_CTA_007);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC609(System.IO.StreamWriter file, List<RegistroC609> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.NUM_PROC_002);
                        // Both process fields are text in C609.
                        s.writeSPEDField(reg.IND_PROC_003);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC800(System.IO.StreamWriter file, List<RegistroC800> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_MOD_002);
                        s.writeSPEDField(reg.COD_SIT_003);
                        s.writeSPEDField(reg.NUM_CFE_004);
                        // DT_DOC_005 is the only date on the line and comes after the CFe number.
                        s.writeSPEDField(reg.DT_DOC_005);
                        s.writeSPEDField(reg.VL_CFE_006);
                        s.writeSPEDField(reg.VL_PIS_007);
                        s.writeSPEDField(reg.VL_COFINS_008);
                        s.writeSPEDField(reg.CNPJ_CPF_009);
                        s.writeSPEDField(reg.NR_SAT_010);
                        s.writeSPEDField(reg.CHV_CFE_011);
                        s.writeSPEDField(reg.VL_DESC_012);
                        s.writeSPEDField(reg.VL_MERC_013);
                        s.writeSPEDField(reg.VL_OUT_DA_014);
                        s.writeSPEDField(reg.VL_ICMS_015);
                        s.writeSPEDField(reg.VL_PIS_ST_016);
                        // VL_COFINS_ST_017 is the 17th and last field.
                        s.writeSPEDField(reg.VL_COFINS_ST_017);

                        file.WriteLine(s);

                        // C810, C820 and C830 lines follow, in that order.
                        writeRegistroC810(file, reg.C810);
                        writeRegistroC820(file, reg.C820);
                        writeRegistroC830(file, reg.C830);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC810(System.IO.StreamWriter file, List<RegistroC810> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CFOP_002);
                        s.writeSPEDField(reg.VL_ITEM_003);
                        s.writeSPEDField(reg.COD_ITEM_004);
                        s.writeSPEDField(reg.CST_PIS_005);
                        s.writeSPEDField(reg.VL_BC_PIS_006);
                        s.writeSPEDField(reg.ALIQ_PIS_007);
                        s.writeSPEDField(reg.VL_PIS_008);
                        s.writeSPEDField(reg.CST_COFINS_009);
                        s.writeSPEDField(reg.VL_BC_COFINS_010);
                        s.writeSPEDField(reg.ALIQ_COFINS_011);
                        s.writeSPEDField(reg.VL_COFINS_012);
                        s.writeSPEDField(reg.COD_CTA_013);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC820(System.IO.StreamWriter file, List<RegistroC820> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.CFOP_002);
                        s.writeSPEDField(reg.VL_ITEM_003);
                        s.writeSPEDField(reg.COD_ITEM_004);
                        s.writeSPEDField(reg.CST_PIS_005);
                        s.writeSPEDField(reg.QUANT_BC_PIS_006);
                        s.writeSPEDField(reg.ALIQ_PIS_QUANT_007);
                        s.writeSPEDField(reg.VL_PIS_008);
                        s.writeSPEDField(reg.CST_COFINS_009);
                        // QUANT_BC_COFINS_010 is text while QUANT_BC_PIS_006 is numeric, so the
                        // two quantity bases take different overloads.
                        s.writeSPEDField(reg.QUANT_BC_COFINS_010);
                        s.writeSPEDField(reg.ALIQ_COFINS_QUANT_011);
                        s.writeSPEDField(reg.VL_COFINS_012);
                        s.writeSPEDField(reg.COD_CTA_013);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC830(System.IO.StreamWriter file, List<RegistroC830> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        // The field is read as NMU_PROC_002, the name used by RegistroC830 and by
                        // its loader.
                        s.writeSPEDField(reg.NMU_PROC_002);
                        s.writeSPEDField(reg.IND_PROC_003);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC860(System.IO.StreamWriter file, List<RegistroC860> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_MOD_002);
                        s.writeSPEDField(reg.NR_SAT_003);
                        s.writeSPEDField(reg.DT_DOC_004);
                        // Both document bounds are date fields in C860, so they go through the
                        // date overload.
                        s.writeSPEDField(reg.DOC_INI_005);
                        s.writeSPEDField(reg.DOC_FIM_006);

                        file.WriteLine(s);

                        // C870, C880 and C890 lines follow, in that order.
                        writeRegistroC870(file, reg.C870);
                        writeRegistroC880(file, reg.C880);
                        writeRegistroC890(file, reg.C890);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC870(System.IO.StreamWriter file, List<RegistroC870> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_ITEM_002);
                        s.writeSPEDField(reg.CFOP_003);
                        s.writeSPEDField(reg.VL_ITEM_004);
                        s.writeSPEDField(reg.VL_DESC_005);
                        s.writeSPEDField(reg.CST_PIS_006);
                        s.writeSPEDField(reg.VL_BC_PIS_007);
                        s.writeSPEDField(reg.ALIQ_PIS_008);
                        s.writeSPEDField(reg.VL_PIS_009);
                        s.writeSPEDField(reg.CST_COFINS_010);
                        s.writeSPEDField(reg.VL_BC_COFINS_011);
                        s.writeSPEDField(reg.ALIQ_COFINS_012);
                        s.writeSPEDField(reg.VL_COFINS_013);
                        s.writeSPEDField(reg.COD_CTA_014);

                        file.WriteLine(s);
                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC880(System.IO.StreamWriter file, List<RegistroC880> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.COD_ITEM_002);
                        s.writeSPEDField(reg.CFOP_003);
                        s.writeSPEDField(reg.VL_ITEM_004);
                        s.writeSPEDField(reg.VL_DESC_005);
                        s.writeSPEDField(reg.CST_PIS_006);
                        // C880 writes quantity bases and quantity rates where C870 writes value
                        // bases and percentage rates.
                        s.writeSPEDField(reg.QUANT_BC_PIS_007);
                        s.writeSPEDField(reg.ALIQ_PIS_QUANT_008);
                        s.writeSPEDField(reg.VL_PIS_009);
                        s.writeSPEDField(reg.CST_COFINS_010);
                        s.writeSPEDField(reg.QUANT_BC_COFINS_011);
                        s.writeSPEDField(reg.ALIQ_COFINS_QUANT_012);
                        s.writeSPEDField(reg.VL_COFINS_013);
                        s.writeSPEDField(reg.COD_CTA_014);

                        file.WriteLine(s);

                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }

        private static void writeRegistroC890(System.IO.StreamWriter file, List<RegistroC890> lr)
        {
            try
            {
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder s = new StringBuilder();
                        s.writeSPEDField(reg.REG_001, true);
                        s.writeSPEDField(reg.NUM_PROC_002);
                        // The indicator is text in C890, as in C188 and C609.
                        s.writeSPEDField(reg.IND_PROC_003);

                        file.WriteLine(s);

                    }
                }
            }
            catch (Exception ex)
            {
                customException(lr, ex);
            }
        }


        /// <summary>
		/// Encerramento do Bloco C
		/// </summary>
		private static void writeRegistroC990(System.IO.StreamWriter file, RegistroC990 reg)
        {
            try
            {
                // A C990 with an empty code writes nothing. A block built by loadBlocoC always has
                // "C990" here, because the loader assigns it before anything that can throw.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder s = new StringBuilder();
                    s.writeSPEDField(reg.REG_001, true);
                    // The count written here is the value captured at load time. Lines skipped by
                    // the writers are not subtracted from it.
                    s.writeSPEDField(reg.QTD_LIN_C_002);

                    // This is the last line written for the block. Nothing in this class writes
                    // after it.
                    file.WriteLine(s);
                }
            }
            catch (Exception ex)
            {
                customException(reg, ex);
            }
        }
    }
}
