/*
 * Builds the item-level records of block C of an EFD ICMS/IPI file and attaches them to their
 * parent records. loadRegistroC170 goes through the products of a movement. For each one it works
 * out the CST and CFOP codes, optionally copies the tax values, and appends a numbered C170 to the
 * given C100. The other methods each build a single record in which every field except the
 * register code is an empty string. They attach it to a C170 (C171 to C181) or to a C100 (C185,
 * C186), either by appending to a list or by replacing a single property. Every method catches any
 * exception and passes the target record or list and the exception to SpedBLL.customException.
 */
using System;

using Entity;
using Entity.Sped.EFD_ICMS_IPI;
using Util.Extensions;
using Util;


namespace BLL.Sped.EFD_ICMS_IPI
{
    partial class BlocoCBLL
    {

        /// <summary>
        /// Appends one C170 to rC.C170 for each entrada/saída product of mov. The tax block is
        /// filled only for entrada movements of a branch that is not Simples, or for movements
        /// whose Tipo is "S". The versao parameter is not read here.
        /// </summary>
        private static void loadRegistroC170(RegistroC100 rC, Movimento mov, int versao) 
        {
            // The try wraps the whole loop, so the first exception stops the remaining products.
            // Records appended before the failure stay in rC.C170 when customException is called.
            try { 
            // The counter is local to this call, so item numbers restart for each C100. The prefix
            // increment makes the first item 1, then 2, 3 and so on, in enumeration order.
            int nrItem = 0;
         
              
                foreach (Entity.Movimento_Produto _mp in mov.ProdutosOnlyEntradaSaida)
                {                 
                    // CST choice: CSOSN is used only when the branch is OptanteSimples and CSOSN
                    // has exactly 3 characters. Otherwise a 3-character ICMS_CST is used
                    // unchanged, or the origin digit is prefixed. For example, origin 0 with
                    // ICMS_CST "40" gives "040". A Simples branch whose CSOSN is not 3 characters
                    // long falls through to the ICMS_CST path.
                    string cod = string.Empty;
                    if (mov.Filial.OptanteSimples && _mp.CSOSN.Length.Equals(3))
                        cod = _mp.CSOSN;
                    else
                        cod = _mp.ICMS_CST.Length.Equals(3) ? _mp.ICMS_CST : _mp.Origem_Mercadoria.ToString() + _mp.ICMS_CST;


                // Entrada movements get their CFOP from Cfop.getCfopForMovimentoEntrada. Any other
                // type keeps a CFOP of 5000 or more and adds 4000 to lower ones. For example, 1102
                // becomes 5102, 2102 becomes 6102, and 5405 stays 5405.
                int cfop = 0;
                if (mov.Tipo.Equals(Entity.Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription()))
                    cfop = Cfop.getCfopForMovimentoEntrada(_mp.CFOP);
                else
                    cfop = _mp.CFOP >= 5000 ? _mp.CFOP : _mp.CFOP + 4000;

    
                // The identifying fields are always set, whichever branch follows. DESCR_COMPL is
                // always empty, IND_MOV is always SIM, VL_ITEM comes from Valor_Final and COD_NAT
                // comes from the movement's operation code.
                RegistroC170 rg = new RegistroC170()
                {
                    REG_001 = "C170",
                    NUM_ITEM_002 = ++nrItem,
                    COD_ITEM_003 = _mp.Produto.Codigo,
                    DESCR_COMPL_004 = string.Empty,
                    QTD_005 = _mp.Qtde,
                    UNID_006 = _mp.Produto.Unidade.Unidade,
                    VL_ITEM_007 = _mp.Valor_Final,
                    VL_DESC_008 = _mp.Desc_Valor,
                    IND_MOV_009 = SpedBLL.IND_MOV.SIM.toInt(),
                    CST_ICMS_010 = cod,
                    CFOP_011 = cfop,
                    COD_NAT_012 = mov.Operacao__Codigo
                 };

                // && binds tighter than ||, so this reads as (entrada and not Simples) or Tipo
                // equals "S". An entrada of a Simples branch skips the block, and all fields from
                // VL_BC_ICMS onward keep whatever RegistroC170 initialises them to.
                if ((mov.Tipo.Equals(Entity.Movimento.TIPO_MOVIMENTO.ENTRADA.toStringDescription())) && !mov.Filial.OptanteSimples || mov.Tipo.Equals('S'.ToString()))
                {
                    rg.VL_BC_ICMS_013 = _mp.Base_ICMS;
                    // The ICMS rate and value include FCP. For example, ICMS_Perc 18 with pFCP 2
                    // reports 20, and Valor_ICMS 180 with vFCP 20 reports 200.
                    rg.ALIQ_ICMS_014 = _mp.ICMS_Perc + _mp.pFCP ;
                    rg.VL_ICMS_015 = _mp.Valor_ICMS + _mp.vFCP ;
                    rg.VL_BC_ICMS_ST_016 = _mp.Base_ICMS_ST;
                    // The ST rate and value fold in the ST part of FCP in the same way:
                    // ICMS_Perc_ST 12 plus pFCPST 2 reports 14.
                    rg.ALIQ_ST_017 = _mp.ICMS_Perc_ST + _mp.pFCPST;
                    rg.VL_ICMS_ST_018 = _mp.Valor_ICMS_ST + _mp.vFCPST;
                    // The apuração indicator is fixed to MENSAL for every item, and COD_ENQ is
                    // always empty.
                    rg.IND_APUR_019 = SpedBLL.IND_APUR.MENSAL.toInt();
                    rg.CST_IPI_020 = _mp.IPI_CST;
                    rg.COD_ENQ_021 = string.Empty;
                    rg.VL_BC_IPI_022 = _mp.Base_IPI;
                    rg.ALIQ_IPI_023 = _mp.Perc_IPI;
                    rg.VL_IPI_024 = _mp.Valor_IPI;
                    // PIS and COFINS carry the product's percentage rate and base as well as its
                    // quantity. Their per-unit rate fields (029 and 035) are always 0.
                    rg.CST_PIS_025 = _mp.PIS_CST;
                    rg.VL_BC_PIS_026 = _mp.Base_PIS;
                    rg.ALIQ_PIS_027 = _mp.PIS_Perc;
                    rg.QUANT_BC_PIS_028 = _mp.Qtde;
                    rg.ALIQ_PIS_029 = 0.0m;
                    rg.VL_PIS_030 = _mp.Valor_PIS;
                    rg.CST_COFINS_031 = _mp.COFINS_CST;
                    rg.VL_BC_COFINS_032 = _mp.Base_COFINS;
                    rg.ALIQ_COFINS_033 = _mp.COFINS_Perc;
                    rg.QUANT_BC_COFINS_034 = _mp.Qtde;
                    rg.ALIQ_COFINS_035 = 0.0m;
                    rg.VL_COFINS_036 = _mp.Valor_COFINS;
                    // COD_CTA is always empty and VL_ABAT_NT is always 0. The reduction below only
                    // divides when pRedBC is under 100, so a pRedBC of 100 or more yields 0
                    // instead of dividing by zero or going negative.
                    rg.COD_CTA_037 = string.Empty;
                    rg.VL_ABAT_NT_038 = 0.0m;
                    // The reduced portion is derived from the already reduced ICMS base by going
                    // back to the original base. For example, a reduced base of 900 with pRedBC 10 gives 100.
                    rg.VL_RED_BC = _mp.pRedBC < 100 ? _mp.Base_ICMS * _mp.pRedBC / (100 - _mp.pRedBC) : 0;                                 
                }
                    
               // Added whether or not the tax block ran, so every product yields exactly one C170.
               rC.C170.Add(rg);
                }
            }
            catch (Exception ex)
            {
                // Receives the list that was being filled, which may already hold the items
                // processed before the failure.
                SpedBLL.customException(rC.C170, ex);
            }
        }

        /// <summary>
        /// Appends one C171 to rC.C171, with the tank number and quantity left as empty strings.
        /// prod is not read. Each call adds another entry.
        /// </summary>
        private static void loadRegistroC171(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC171 rg = new RegistroC171()
                {
                    REG_001 = "C171",
                    NUM_TANQUE_002 = string.Empty,
                    QTDE_003 = string.Empty
                };
                rC.C171.Add(rg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C171, ex);
            }
        }

        /// <summary>
        /// Assigns a C172 with empty ISSQN base, rate and value to the single C172 property. A
        /// later call replaces any earlier record instead of adding to it.
        /// </summary>
        private static void loadRegistroC172(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC172 rg = new RegistroC172()
                {
                    REG_001 = "C172",             
                    VL_BC_ISSQN_002 = string.Empty,
                    ALIQ_ISSQN_003 = string.Empty,
                    VL_ISSQN_004 = string.Empty
                };
                rC.C172 = rg;
            }
            catch (Exception ex)
            {
                // On failure, customException receives the C172 property, which may still hold the
                // previous record or be unset.
                SpedBLL.customException(rC.C172, ex);
            }
        }

        /// <summary>
        /// Appends one C173 to rC.C173, with every medicine-batch field empty. Repeated calls
        /// append further empty entries.
        /// </summary>
        private static void loadRegistroC173(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC173 rg = new RegistroC173()
                {
                    REG_001 = "C173",
                    LOTE_MED_002 = string.Empty,
                    QTD_ITEM_003 = string.Empty,
                    DT_FAB_004 = string.Empty,
                    DT_VAL_005 = string.Empty,
                    IND_MED_006 = string.Empty,
                    TP_PROD_007 = string.Empty,
                    VL_TAB_MAX_008 = string.Empty
                };
                rC.C173.Add(rg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C173, ex);
            }
        }

        /// <summary>
        /// Appends one C174 to rC.C174, with the indicator, number and description all empty
        /// strings.
        /// </summary>
        private static void loadRegistroC174(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC174 rg = new RegistroC174()
                {
                    REG_001 = "C174",
                    IND_ARM_002 = string.Empty,
                    NUM_ARM_003 = string.Empty,
                    DESCR_COMPL_004 = string.Empty
                };
                rC.C174.Add(rg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C174, ex);
            }
        }

        /// <summary>
        /// Appends one C175 to rC.C175, with the vehicle indicator, CNPJ, UF and chassis all empty
        /// strings.
        /// </summary>
        private static void loadRegistroC175(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC175 rg = new RegistroC175()
                {
                    REG_001 = "C175",
                    IND_VEIC_OPER_002 = string.Empty,
                    CNPJ_003 = string.Empty,
                    UF_004 = string.Empty,
                    CHASSI_VEIC_005 = string.Empty
                };
                rC.C175.Add(rg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C175, ex);
            }
        }

        /// <summary>
        /// Appends one C176 to rC.C176. All 25 fields after the register code, covering the last
        /// entry, the retained-tax note and the collection document, are empty strings.
        /// </summary>
        private static void loadRegistroC176(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC176 rg = new RegistroC176()
                {
                    REG_001 = "C176",
                    COD_MOD_ULT_E_002 = string.Empty,
                    NUM_DOC_ULT_E_003 = string.Empty,
                    SER_ULT_E_004 = string.Empty,
                    DT_ULT_E_005 = string.Empty,
                    COD_PART_ULT_E_006 = string.Empty,
                    QUANT_ULT_E_007 = string.Empty,
                    VL_UNIT_ULT_E_008 = string.Empty,
                    VL_UNIT_BC_ST_009 = string.Empty,
                    CHAVE_NFE_ULT_E_010 = string.Empty,
                    NUM_ITEM_ULT_E_011 = string.Empty,
                    VL_UNIT_BC_ICMS_ULT_E_012 = string.Empty,
                    ALIQ_ICMS_ULT_E_013 = string.Empty,
                    VL_UNIT_LIMITE_BC_ICMS_ULT_E_014 = string.Empty,
                    VL_UNIT_ICMS_ULT_E_015 = string.Empty,
                    ALIQ_ST_ULT_E_016 = string.Empty,
                    VL_UNIT_RES_017 = string.Empty,
                    COD_RESP_RET_018 = string.Empty,
                    COD_MOT_RES_019 = string.Empty,
                    CHAVE_NFE_RET_020 = string.Empty,
                    COD_PART_NFE_RET_021 = string.Empty,
                    SER_NFE_RET_022 = string.Empty,
                    NUM_NFE_RET_023 = string.Empty,
                    ITEM_NFE_RET_024 = string.Empty,
                    COD_DA_025 = string.Empty,
                    NUM_DA_026 = string.Empty
                };
                rC.C176.Add(rg);
            }
            catch (Exception ex) 
            {
                SpedBLL.customException(rC.C176, ex);
            }
        }

        /// <summary>
        /// Replaces the single C177 property with a record whose IPI seal code and quantity are
        /// empty. Any earlier C177 on this C170 is lost.
        /// </summary>
        private static void loadRegistroC177(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC177 rg = new RegistroC177()
                {
                    REG_001 = "C177",
                    COD_SELO_IPI_002 = string.Empty,
                    QT_SELO_IPI_003 = string.Empty
                };
                rC.C177 = rg;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C177, ex);
            }
        }

        /// <summary>
        /// Replaces the single C178 property with a record whose class, unit value and standard
        /// quantity are empty.
        /// </summary>
        private static void loadRegistroC178(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC178 rg = new RegistroC178()
                {
                    REG_001 = "C178",
                    CL_ENQ_002 = string.Empty,
                    VL_UNID_003 = string.Empty,
                    QUANT_PAD_004 = string.Empty
                };
                rC.C178 = rg;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C178, ex);
            }
        }

        /// <summary>
        /// Replaces the single C179 property with a record whose five ST base and value fields are
        /// empty strings.
        /// </summary>
        private static void loadRegistroC179(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC179 rg = new RegistroC179()
                {
                    REG_001 = "C179",
                    BC_ST_ORIG_DEST_002 = string.Empty,
                    ICMS_ST_REP_003 = string.Empty,
                    ICMS_ST_COMPL_004 = string.Empty,
                    BC_RET_005 = string.Empty,
                    ICMS_RET_006 = string.Empty

                };
                rC.C179 = rg;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C179, ex);
            }
        }

        /// <summary>
        /// Replaces the single C180 property with a record whose ten conversion fields are empty
        /// strings. Unlike C181, it is stored as a property and not appended to a list.
        /// </summary>
        private static void loadRegistroC180(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC180 rg = new RegistroC180()
                {
                    REG_001 = "C180",                                     
                    COD_RESP_RET_002 = string.Empty,
                    QUANT_CONV_003 = string.Empty,
                    UNID_004 = string.Empty,
                    VL_UNIT_CONV_005 = string.Empty,
                    VL_UNIT_ICMS_OP_CONV_006 = string.Empty,
                    VL_UNIT_BC_ICMS_ST_CONV_007 = string.Empty,
                    VL_UNIT_ICMS_ST_CONV_008 = string.Empty,
                    VL_UNIT_FCP_ST_CONV_009 = string.Empty,
                    COD_DA_010 = string.Empty,
                    NUM_DA_011 = string.Empty

                };
                rC.C180 = rg;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C180, ex);
            }
        }

        /// <summary>
        /// Appends one C181 to rC.C181, with all twenty restitution and complement fields empty
        /// strings, so several can accumulate on the same C170.
        /// </summary>
        private static void loadRegistroC181(RegistroC170 rC,  Movimento_Produto prod)
        {
            try
            {
                RegistroC181 rg = new RegistroC181()
                {
                    REG_001 = "C181",                                     
                    COD_MOT_REST_COMPL_002 = string.Empty,
                    QUANT_CONV_003 = string.Empty,
                    UNID_004 = string.Empty,
                    COD_MOD_SAIDA_005 = string.Empty,
                    SERIE_SAIDA_006 = string.Empty,
                    ECF_FAB_SAIDA_007 = string.Empty,
                    NUM_DOC_SAIDA_008 = string.Empty,
                    CHV_DFE_SAIDA_009 = string.Empty,
                    DT_DOC_SAIDA_010 = string.Empty,
                    NUM_ITEM_SAIDA_011 = string.Empty,
                    VL_UNIT_CONV_SAIDA_012 = string.Empty,
                    VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA_013 = string.Empty,
                    VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA_014 = string.Empty,
                    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA_015 = string.Empty,
                    VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA_016 = string.Empty,
                    VL_UNIT_ICMS_OP_CONV_SAIDA_017 = string.Empty,
                    VL_UNIT_ICMS_ST_CONV_REST_018 = string.Empty,
                    VL_UNIT_FCP_ST_CONV_REST_019 = string.Empty,
                    VL_UNIT_ICMS_ST_CONV_COMPL_020 = string.Empty,
                    VL_UNIT_FCP_ST_CONV_COMPL_021 = string.Empty
                };
                rC.C181.Add(rg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C181, ex);
            }
        }

        /// <summary>
        /// Works on the C100 instead of a C170. It appends one C185 whose item number, code, CST,
        /// CFOP and conversion values are all empty strings. Nothing ties it to a particular C170.
        /// </summary>
        private static void loadRegistroC185(RegistroC100 rC)
        {
            try
            {
                RegistroC185 rg = new RegistroC185()
                {
                    REG_001 = "C185",
                    NUM_ITEM_002 = string.Empty,
                    COD_ITEM_003 = string.Empty,
                    CST_ICMS_004 = string.Empty,
                    CFOP_005 = string.Empty,
                    COD_MOT_REST_COMPL_006 = string.Empty,
                    QUANT_CONV_007 = string.Empty,
                    UNID_008 = string.Empty,
                    VL_UNIT_CONV_009 = string.Empty,
                    VL_UNIT_ICMS_NA_OPERACAO_CONV_010 = string.Empty,
                    VL_UNIT_ICMS_OP_CONV_011 = string.Empty,
                    VL_UNIT_ICMS_OP_ESTOQUE_CONV_012 = string.Empty,
                    VL_UNIT_ICMS_ST_ESTOQUE_CONV_013 = string.Empty,
                    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_014 = string.Empty,
                    VL_UNIT_ICMS_ST_CONV_REST_015 = string.Empty,
                    VL_UNIT_FCP_ST_CONV_REST_016 = string.Empty,
                    VL_UNIT_ICMS_ST_CONV_COMPL_017 = string.Empty,
                    VL_UNIT_FCP_ST_CONV_COMPL_018 = string.Empty
                };
                rC.C185.Add(rg);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C185, ex);
            }
        }
        
        /// <summary>
        /// Appends one C186 to the C100's C186 list, with every item and entry-document field
        /// empty. Like C185, it takes no product or movement argument.
        /// </summary>
        private static void loadRegistroC186(RegistroC100 rC)
        {
            try
            {
                RegistroC186 rg = new RegistroC186()
                {
                    REG_001 = "C186",
                    NUM_ITEM_002 = string.Empty,
                    COD_ITEM_003 = string.Empty,
                    CST_ICMS_004 = string.Empty,
                    CFOP_005 = string.Empty,
                    COD_MOT_REST_COMPL_006 = string.Empty,
                    QUANT_CONV_007 = string.Empty,
                    UNID_008 = string.Empty,
                    COD_MOD_ENTRADA_009 = string.Empty,
                    SERIE_ENTRADA_010 = string.Empty,
                    NUM_DOC_ENTRADA_011 = string.Empty,
                    CHV_DFE_ENTRADA_012 = string.Empty,
                    DT_DOC_ENTRADA_013 = string.Empty,
                    NUM_ITEM_ENTRADA_014 = string.Empty,
                    VL_UNIT_CONV_ENTRADA_015 = string.Empty,
                    VL_UNIT_ICMS_OP_CONV_ENTRADA_016 = string.Empty,
                    VL_UNIT_BC_ICMS_ST_CONV_ENTRADA_017 = string.Empty,
                    VL_UNIT_ICMS_ST_CONV_ENTRADA_018 = string.Empty,
                    VL_UNIT_FCP_ST_CONV_ENTRADA_019 = string.Empty
                };
                rC.C186.Add(rg);
            }
            catch (Exception ex)
            {
                // As in the other methods, the target passed to customException is the list being
                // appended to, not the record built here.
                SpedBLL.customException(rC.C186, ex);
            }
        }
    }
}
