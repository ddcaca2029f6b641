/*
 * Builds the Block C records from C510 to C860 of the EFD ICMS/IPI file. Most loaders here read no
 * data: they create one record with empty fields and append it to the parent record passed in, and
 * some chain into child loaders first (C600 into C601, C610 and C690; C700 into C790, which goes
 * into C791). Only C800, C810, C850 and C860 carry real values. C800 turns period sale movements
 * with a CFe number into records, and for statuses that are not cancelled it adds C810 items and a
 * C850 summary grouped from those items. C860 then groups the finished bC.C800 list by SAT serial,
 * model and day, so it must run after C800. Each loader catches its own exceptions and hands them,
 * with the collection it was filling, to SpedBLL.customException.
 */
using DAL;
using Entity;
using Entity.Enumerators;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    partial class BlocoCBLL
    {
		#region método para carregar registro C510
		/// <summary>
		/// Appends a single C510 to the given C500 with REG_001 set and every other field an empty
		/// string; no movement data is read.
		/// </summary>
		private static void loadRegistroC510(RegistroC500 rC)
        {
            try
            {
                RegistroC510 regC510 = new RegistroC510()
                {
                    REG_001 = "C510",
                    NUM_ITEM_002 = string.Empty,
                    COD_ITEM_003 = string.Empty,
                    COD_CLASS_004 = string.Empty,
                    QTD_005 = string.Empty,
                    UNID_006 = string.Empty,
                    VL_ITEM_007 = string.Empty,
                    VL_DESC_008 = string.Empty,
                    CST_ICMS_009 = string.Empty,
                    CFOP_010 = string.Empty,
                    VL_BC_ICMS_011 = string.Empty,
                    ALIQ_ICMS_012 = string.Empty,
                    VL_ICMS_013 = string.Empty,
                    VL_BC_ICMS_ST_014 = string.Empty,
                    ALIQ_ST_015 = string.Empty,
                    VL_ICMS_ST_016 = string.Empty,
                    IND_REC_017 = string.Empty,
                    COD_PART_018 = string.Empty,
                    VL_PIS_019 = string.Empty,
                    VL_COFINS_020 = string.Empty,
                    COD_CTA_021 = string.Empty
                };

                rC.C510.Add(regC510);
            }
            catch (Exception e)
            {
                // The exception is not rethrown here, so the caller carries on whether or not the
                // record was added.
                SpedBLL.customException(rC.C510, e);
            }
        }
        #endregion

        #region método para carregar registro C590
        /// <summary>
        /// Appends one placeholder C590 to the C500; VL_ICMS_007 is the one field set to a numeric
        /// 0 rather than an empty string.
        /// </summary>
        private static void loadRegistroC590(RegistroC500 rC)
        {
            try
            {
                RegistroC590 regC590 = new RegistroC590()
                {
                    REG_001 = "C590",
                    CST_ICMS_002 = string.Empty,
                    CFOP_003 = string.Empty,
                    ALIQ_ICMS_004 = string.Empty,
                    VL_OPR_005 = string.Empty,
                    VL_BC_ICMS_006 = string.Empty,
                    VL_ICMS_007 = 0,
                    VL_BC_ICMS_ST_008 = string.Empty,
                    VL_ICMS_ST_009 = string.Empty,
                    VL_RED_BC_010 = string.Empty,
                    COD_OBS_011 = string.Empty,
                };

                rC.C590.Add(regC590);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C590, e);
            }
        }
        #endregion

        #region método para carregar registro C600 
        /// <summary>
        /// Creates one empty C600, fills its C601, C610 and C690 lists, and only then appends it to
        /// bC.C600, so the block receives a record whose children are already attached.
        /// </summary>
        private static void loadRegistroC600(BlocoC bC)
        {
            try
            {
                RegistroC600 regC600 = new RegistroC600()
                {
                    REG_001 = "C600",
                    COD_MOD_002 = string.Empty,
                    COD_MUN_003 = string.Empty,
                    SER_004 = string.Empty,
                    SUB_005 = string.Empty,
                    COD_CONS_006 = string.Empty,
                    QTD_CONS_007 = string.Empty,
                    QTD_CANC_008 = string.Empty,
                    DT_DOC_009 = string.Empty,
                    VL_DOC_010 = string.Empty,
                    VL_DESC_011 = string.Empty,
                    CONS_012 = string.Empty,
                    VL_FORN_013 = string.Empty,
                    VL_SERV_NT_014 = string.Empty,
                    VL_TERC_015 = string.Empty,
                    VL_DA_016 = string.Empty,
                    VL_BC_ICMS_017 = string.Empty,
                    VL_ICMS_018 = string.Empty,
                    VL_BC_ICMS_ST_019 = string.Empty,
                    VL_ICMS_ST_020 = string.Empty,
                    VL_PIS_021 = string.Empty,
                    VL_COFINS_022 = string.Empty,
                };

                // Each child loader catches its own exceptions, so a failure in one of them
                // neither skips the others nor stops the C600 from being appended.
                loadRegistroC601(regC600);
                loadRegistroC610(regC600);
                loadRegistroC690(regC600);

                bC.C600.Add(regC600);
            }
            catch (Exception e)
            {
                SpedBLL.customException(bC.C600, e);
            }
        }
        #endregion

        #region método para carregar registro C601
        /// <summary>
        /// Appends one C601 whose only data field, NUM_DOC_CANC_002, is empty.
        /// </summary>
        private static void loadRegistroC601(RegistroC600 rC)
        {
            try
            {
                RegistroC601 regC601 = new RegistroC601()
                {
                    REG_001 = "C601",
                    NUM_DOC_CANC_002 = string.Empty,
                };

                rC.C601.Add(regC601);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C601, e);
            }
        }
        #endregion

        #region método para carregar registro C610
        /// <summary>
        /// Appends one placeholder C610 with all seventeen fields empty to the parent C600.
        /// </summary>
        private static void loadRegistroC610(RegistroC600 rC)
        {
            try
            {
                RegistroC610 regC610 = new RegistroC610()
                {
                    REG_001 = "C610",
                    COD_CLASS_002 = string.Empty,
                    COD_ITEM_003 = string.Empty,
                    QTD_004 = string.Empty,
                    UNID_005 = string.Empty,
                    VL_ITEM_006 = string.Empty,
                    VL_DESC_007 = string.Empty,
                    CST_ICMS_008 = string.Empty,
                    CFOP_009 = string.Empty,
                    ALIQ_ICMS_010 = string.Empty,
                    VL_BC_ICMS_011 = string.Empty,
                    VL_ICMS_012 = string.Empty,
                    VL_BC_ICMS_ST_013 = string.Empty,
                    VL_ICMS_ST_014 = string.Empty,
                    VL_PIS_015 = string.Empty,
                    VL_COFINS_016 = string.Empty,
                    COD_CTA_017 = string.Empty,

                };

                rC.C610.Add(regC610);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C610, e);
            }
        }
        #endregion

        #region método para carregar registro C690
        /// <summary>
        /// Appends one placeholder C690; as in C590 and C790, VL_ICMS_007 is numeric 0 while the
        /// rest are empty strings.
        /// </summary>
        private static void loadRegistroC690(RegistroC600 rC)
        {
            try
            {
                RegistroC690 regC690 = new RegistroC690()
                {
                    REG_001 = "C690",
                    CST_ICMS_002 = string.Empty,
                    CFOP_003 = string.Empty,
                    ALIQ_ICMS_004 = string.Empty,
                    VL_OPR_005 = string.Empty,
                    VL_BC_ICMS_006 = string.Empty,
                    VL_ICMS_007 = 0,
                    VL_RED_BC_008 = string.Empty,
                    VL_BC_ICMS_ST_009 = string.Empty,
                    VL_ICMS_ST_010 = string.Empty,
                    COD_OBS_011 = string.Empty,
                };

                rC.C690.Add(regC690);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C690, e);
            }
        }
        #endregion

        #region método para carregar registro C700 
        /// <summary>
        /// Creates one empty C700, attaches its C790 (which in turn carries a C791) and then
        /// appends it to bC.C700.
        /// </summary>
        private static void loadRegistroC700(BlocoC bC)
        {
            try
            {
                RegistroC700 regC700 = new RegistroC700()
                {
                    REG_001 = "C700",
                    COD_MOD_002 = string.Empty,
                    SER_003 = string.Empty,
                    NRO_ORD_INI_004 = string.Empty,
                    NRO_ORD_FIN_005 = string.Empty,
                    DT_DOC_INI_006 = string.Empty,
                    DT_DOC_FIN_007 = string.Empty,
                    NOM_MEST_008 = string.Empty,
                    CHV_COD_DIG_009 = string.Empty,
                };

                loadRegistroC790(regC700);
                bC.C700.Add(regC700);
            }
            catch (Exception e)
            {
                SpedBLL.customException(bC.C700, e);
            }
        }
        #endregion

        #region método para carregar registro C790
        private static void loadRegistroC790(RegistroC700 rC)
        {
            try
            {
                RegistroC790 regC790 = new RegistroC790()
                {
                    REG_001 = "C790",
                    CST_ICMS_002 = string.Empty,
                    CFOP_003 = string.Empty,
                    ALIQ_ICMS_004 = string.Empty,
                    VL_OPR_005 = string.Empty,
                    VL_BC_ICMS_006 = string.Empty,
                    VL_ICMS_007 = 0,
                    VL_BC_ICMS_ST_008 = string.Empty,
                    VL_ICMS_ST_009 = string.Empty,
                    VL_RED_BC_010 = string.Empty,
                    COD_OBS_011 = string.Empty,
                };

                // C791 is attached while the C790 is still local, so the C790 already holds its
                // child when it is appended to the C700.
                loadRegistroC791(regC790);
                rC.C790.Add(regC790);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C790, e);
            }
        }
        #endregion

        #region método para carregar registro C791
        /// <summary>
        /// Appends one C791 with empty UF and ST amounts to the given C790.
        /// </summary>
        private static void loadRegistroC791(RegistroC790 rC)
        {
            try
            {
                RegistroC791 regC791 = new RegistroC791()
                {
                    REG_001 = "C791",
                    UF_002 = string.Empty,
                    VL_BC_ICMS_ST_003 = string.Empty,
                    VL_ICMS_ST_004 = string.Empty,
                };

                rC.C791.Add(regC791);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C791, e);
            }
        }
        #endregion

        #region método para carregar registro C800 
        /// <summary>
        /// Creates one C800 per outgoing movement with a CFe number whose SPED date falls inside
        /// the period. Identity fields are always filled, but amounts, items and summaries are
        /// filled only when the status is not cancelled, voided or denied. versao decides whether
        /// C810 items are built.
        /// </summary>
        private static void loadRegistroC800(BlocoC bC, Util.Collections.DateRange periodo, List<Movimento> movimentos, int versao)
        {
            try
            {
                // Status codes for which the record keeps only its identity fields;
                // loadRegistroC860 repeats this same list to skip these records.
                List<int> canceladas = new List<int>()
                {
                    CodigoSituacaoDfe.INUTILIZADO.toInt(),
                    CodigoSituacaoDfe.CANCELADO.toInt(),
                    CodigoSituacaoDfe.CANCELADO_EXTEMPORANEO.toInt(),
                    CodigoSituacaoDfe.DENEGADO.toInt()
                };

                // A movement is taken only when its Tipo matches the SAIDA description and its CFe
                // number is not zero; incoming movements and sales without a CFe produce nothing.
                foreach (Movimento m in movimentos.Where(i => i.Tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription()) && i.CFe.Numero_Nota.isNotZero()))
                {
                    // Set before the period test, so every movement that passed the filter gets
                    // this value, including those that are later skipped by date.
                    m.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                    // Both bounds are inclusive: a movement dated exactly on StartDate or EndDate
                    // is kept.
                    if (m.getDataForSintegraOrSped >= periodo.StartDate && m.getDataForSintegraOrSped <= periodo.EndDate)
                    {
                        // These fields are set for every status, so even a cancelled CFe is listed
                        // with its model, number, SAT serial and access key.
                        RegistroC800 regC800 = new RegistroC800()
                        {
                            REG_001 = "C800",
                            COD_SIT_003 = SpedBLL.sitNFe(m.CFe),
                            NUM_CFE_004 = m.CFe.Numero_Nota,
                            NR_SAT_010 = m.CFe.NumeroSerieSatEmissao,
                            COD_MOD_002 = m.CFe.Modelo,
                            CHV_CFE_011 = m.CFe.Chave_Acesso
                        };

                        // Only this branch assigns DT_DOC_005. loadRegistroC860 reads
                        // DT_DOC_005.Value only after filtering out the same codes, which keeps it
                        // off records that skipped this step.
                        if (!canceladas.Contains(regC800.COD_SIT_003))
                        {
                            regC800.DT_DOC_005 = m.Data;
                            regC800.VL_CFE_006 = m.Total_Final;
                            regC800.VL_PIS_007 = m.Valor_PIS;
                            regC800.VL_COFINS_008 = m.Valor_COFINS;
                            // Keeps only the digits of the customer's CNPJ/CPF, dropping
                            // punctuation.
                            regC800.CNPJ_CPF_009 = m.Cli_For.CNPJ.filterNumbers();
                            regC800.VL_DESC_012 = m.Total_Desconto;
                            regC800.VL_MERC_013 = m.Total_Produtos;
                            regC800.VL_OUT_DA_014 = m.Valor_Outro;
                            regC800.VL_ICMS_015 = m.Valor_ICMS;
							// PIS and COFINS under ST are always reported as zero, whatever the
							// movement holds.
							regC800.VL_PIS_ST_016 = 0;
							regC800.VL_COFINS_ST_017 = 0;

							// Item records are built only for layout version V014 or later; for
							// older versions C810 is not filled here.
							if (versao >= Registro0000.CODIGO_VERSAO.V014.toInt())
								loadRegistroC810(regC800, m);

                            // Must follow loadRegistroC810, because the C850 summary is computed
                            // from rC.C810; with no items it yields an empty list.
                            loadRegistroC850(regC800);
                        }
                        bC.C800.Add(regC800);
                    }
                }
            }
            catch (Exception e)
            {
                SpedBLL.customException(bC.C800, e);
            }
        }
        #endregion

        #region método para carregar registro C810
        /// <summary>
        /// Adds one C810 per product in ProdutosOnlyEntradaSaida, numbered from 1 in iteration
        /// order, with CST, CFOP, rate and ICMS adjusted as below.
        /// </summary>
        private static void loadRegistroC810(RegistroC800 rC, Movimento mov)
        {
            try
            {
                int _itemRegistro810 = 0;

                foreach (Movimento_Produto i in mov.ProdutosOnlyEntradaSaida)
                {
                    string _situacaoTriburaria;

                    // For a Simples Nacional branch, a three-character CSOSN is used as is.
                    // Otherwise the CST is used if it already has three characters, or is prefixed
                    // with the goods origin: origin 0 and CST "00" give "000".
                    if (mov.Filial.OptanteSimples && i.CSOSN.Length.Equals(3))
                        _situacaoTriburaria = i.CSOSN;
                    else
                        _situacaoTriburaria = i.ICMS_CST.Length.Equals(3) ? i.ICMS_CST : (i.Origem_Mercadoria + i.ICMS_CST);

                    RegistroC810 regC810 = new RegistroC810()
                    {
                        REG_001 = "C810",
                        NUM_ITEM_002 = ++_itemRegistro810,
                        COD_ITEM_003 = i.Produto.Codigo,
                        QTD_004 = i.Qtde,
                        UNID_005 = i.Produto.Unidade.Unidade,
                        VL_ITEM_006 = i.Valor_Final,
                        CST_ICMS_007 = _situacaoTriburaria,
                        CFOP_008 = i.CFOP < 5000 ? (i.CFOP + 4000) : i.CFOP,
                        ALIQ_ICMS = i.ICMS_Perc + i.pFCP,
                        VL_BC_ICMS = i.Base_ICMS,
                        VL_ICMS = i.Valor_ICMS + i.vFCP,
                    };

                    rC.C810.Add(regC810);
                }
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C810, e);
            }
        }
        #endregion

        #region método para carregar registro C815
        /// <summary>
        /// Assigns one placeholder C815 to the C810 as a single object, not a list item;
        /// VL_UNIT_ICMS_OP_CONV_007 is numeric 0 and the rest are empty strings.
        /// </summary>
        private static void loadRegistroC815(RegistroC810 rC)
        {
            try
            {
                RegistroC815 regC815 = new RegistroC815()
                {
                    REG_001 = "C815",
                    COD_MOT_REST_COMPL_002 = string.Empty,
                    QUANT_CONV_003 = string.Empty,
                    UNID_004 = string.Empty,
                    VL_UNIT_CONV_005 = string.Empty,
                    VL_UNIT_ICMS_NA_OPERACAO_CONV_006 = string.Empty,
                    VL_UNIT_ICMS_OP_CONV_007 = 0,
                    VL_UNIT_ICMS_OP_ESTOQUE_CONV_008 = string.Empty,
                    VL_UNIT_ICMS_ST_ESTOQUE_CONV_009 = string.Empty,
                    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_010 = string.Empty,
                    VL_UNIT_ICMS_ST_CONV_REST_011 = string.Empty,
                    VL_UNIT_FCP_ST_CONV_REST_012 = string.Empty,
                    VL_UNIT_ICMS_ST_CONV_COMPL_013 = string.Empty,
                    VL_UNIT_FCP_ST_CONV_COMPL_014 = string.Empty,
                };

                rC.C815 = regC815;
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C815, e);
            }
        }
        #endregion

        #region método para carregar registro C850
        /// <summary>
        /// Summarises the C800's items: one C850 per distinct CST, CFOP and rate, adding up item
        /// value, ICMS base and ICMS. Two items with CST 000, CFOP 5102 and rate 18 worth 10.00 and
        /// 15.00 give one C850 with VL_OPR_005 25.00.
        /// </summary>
        private static void loadRegistroC850(RegistroC800 rC)
        {
            try
            {
                var resumo850 = (from aliquotas in rC.C810
                                 group aliquotas by new { aliquotas.CST_ICMS_007, aliquotas.CFOP_008, aliquotas.ALIQ_ICMS} into gp
                                 select new { gp, VL_ITEM_006 = gp.Sum(i => i.VL_ITEM_006), VL_BC_ICMS = gp.Sum(i => i.VL_BC_ICMS), VL_ICMS = gp.Sum(i => i.VL_ICMS) })
                                  .Select(a => new RegistroC850()
                                  {
                                      REG_001 = "C850",
                                      CST_ICMS_002 = a.gp.Key.CST_ICMS_007,
                                      CFOP_003 = a.gp.Key.CFOP_008,
                                      ALIQ_ICMS_004 = a.gp.Key.ALIQ_ICMS,
                                      VL_OPR_005 = a.VL_ITEM_006,
                                      VL_BC_ICMS_006 = a.VL_BC_ICMS,
                                      VL_ICMS_007 = a.VL_ICMS,
                                      COD_OBS_008 = string.Empty,
                                  });

                // ToList runs the query once, and the assignment replaces whatever list the C800
                // held.
                rC.C850 = resumo850.ToList();
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C850, e);
            }
        }
        #endregion

        #region método para carregar registro C860
        /// <summary>
        /// Builds one C860 per SAT serial, model and day from the C800 records already in the
        /// block, then adds the records that hang under each C860. It relies on loadRegistroC800
        /// having run first.
        /// </summary>
        private static void loadRegistroC860(BlocoC bC, int versao)
        {
            try
            {
				// Same status codes as in loadRegistroC800; excluding them here also avoids
				// reading DT_DOC_005, which those records never receive.
				List<int> canceladas = new List<int>()
				{
					CodigoSituacaoDfe.INUTILIZADO.toInt(),
					CodigoSituacaoDfe.CANCELADO.toInt(),
					CodigoSituacaoDfe.CANCELADO_EXTEMPORANEO.toInt(),
					CodigoSituacaoDfe.DENEGADO.toInt()
				};

				// Grouping uses only the calendar date, so CFes from the same SAT and model on one
				// day form one record. Numbers 40, 41 and 45 give DOC_INI_005 40 and DOC_FIM_006
				// 45, even with gaps in the sequence.
				var resumo860sat = bC.C800.Where(i => !canceladas.Contains(i.COD_SIT_003))
									.GroupBy(equipamentos => new { NR_SAT_003 = equipamentos.NR_SAT_010, equipamentos.COD_MOD_002, Date = equipamentos.DT_DOC_005.Value.Date }, equipamentos => new { equipamentos })
									.Select(gp => new { gp, DOC_INI = gp.Min(i => i.equipamentos.NUM_CFE_004) })
									.Select(a => new { a, DOC_FIM = a.gp.Max(i => i.equipamentos.NUM_CFE_004) }).Select(a => new RegistroC860()
									{
										REG_001 = "C860",
										COD_MOD_002 = a.a.gp.Key.COD_MOD_002,
										NR_SAT_003 = a.a.gp.Key.NR_SAT_003,
										DT_DOC_004 = a.a.gp.Key.Date,
										DOC_INI_005 = a.a.DOC_INI,
										DOC_FIM_006 = a.DOC_FIM,
									});

                // Replaces any existing C860 list with the newly grouped records.
                bC.C860 = resumo860sat.ToList();

                // Each C860 gets a C870 only for layout version V014 or later, and a C890 in every
                // version; both loaders receive the whole block as well as the current summary.
                foreach (RegistroC860 rC in bC.C860)
                {
					if (versao >= Registro0000.CODIGO_VERSAO.V014.toInt())
						loadRegistroC870(bC, rC);

                    loadRegistroC890(bC, rC);
                }
            }
            catch (Exception e)
            {
                SpedBLL.customException(bC.C860, e);
            }
        }
        #endregion


    }
}
