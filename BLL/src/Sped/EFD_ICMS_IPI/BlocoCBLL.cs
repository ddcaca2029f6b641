using Entity;
using Entity.Sped;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using System.Collections.Generic;
using System.Linq;
using Util.Extensions;
using Util;
using Util.Collections;

namespace BLL.Sped.EFD_ICMS_IPI
{
    partial class BlocoCBLL
    {
        public static void loadBlocoC(SpedEFD sped, DateRange periodo, List<Movimento> movimentos)
        {
            BlocoC bC = new BlocoC();

            try
            {
                Filial filial     = Login.get.Filial;
                // The layout version comes from record 0000, so block 0 must be filled before this
                // block.
                int    versao_ato = sped.Bloco0.b0000.COD_VER_002;

                // C100 and C800 must be loaded before C001 and C990, because C001 decides "with
                // data" or "without data" from the record counts, and C990 closes the block over
                // what was loaded.
                loadRegistroC100(bC, periodo, movimentos, versao_ato);
                loadRegistroC800(bC, periodo, movimentos, versao_ato);
                loadRegistroC860(bC, versao_ato);

                #region [ C001 ]
                    loadRegistroC001(bC);
                #endregion

                #region TOTALIZADORES DO BLOCO
                    loadRegistroC990(bC);
                #endregion

                // sped.BlocoC is only assigned when every step succeeded. After an exception the
                // block is left unset on sped and the error goes to customException.
                sped.BlocoC = bC;
            }
            catch (Exception ex)
            {
                // Failures are reported against C001, which is still null if the error happened
                // before loadRegistroC001 ran.
                SpedBLL.customException(bC.C001, ex);
            }
        }

        private static void loadRegistroC001(BlocoC bC)
        {
            try
            {
                int ind_mov = (int)RegistroC001.IND_MOV.COM_DADOS;

                // The block is flagged as having data if any one of these lists holds at least one
                // record. It is flagged empty only when all of them are empty.
                if (bC.C100.Count <= 0 &&
                    bC.C300.Count <= 0 &&
                    bC.C350.Count <= 0 &&
                    bC.C400.Count <= 0 &&
                    bC.C495.Count <= 0 &&
                    bC.C500.Count <= 0 &&
                    bC.C600.Count <= 0 &&
                    bC.C700.Count <= 0 &&
                    bC.C800.Count <= 0 &&
                    bC.C860.Count <= 0)
                    ind_mov = (int)RegistroC001.IND_MOV.SEM_DADOS;

                RegistroC001 c001 = new RegistroC001()
                {
                    REG_001 = "C001",
                    IND_MOV_002 = ind_mov
                };

                bC.C001 = c001;
            }
            catch (Exception e)
            {
                SpedBLL.customException(bC.C001, e);
            }
        }

        private static void loadRegistroC100(BlocoC bC, DateRange periodo, List<Movimento> movimentos, int versao)
        {
            try
            {
                foreach (Movimento mov in movimentos)
                {
                    // One movement can yield up to three C100 records: an NF-e, an NFC-e and a
                    // purchase entry. Each is tested on its own.
                    if (mov.NFe.Numero_Nota.isNotZero())
                    {
                        // The emission type is set before the period check and before
                        // insertRegistroC100. Movements dated outside the period still have their
                        // type changed.
                        mov.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFe;

                        // The period bounds are inclusive on both ends and compare the full
                        // DateTime. An EndDate at midnight therefore excludes documents timed
                        // later that day.
                        if (mov.getDataForSintegraOrSped >= periodo.StartDate && mov.getDataForSintegraOrSped <= periodo.EndDate)
                            insertRegistroC100(bC, mov, mov.NFe, versao);
                    }

                    if (mov.NFCe.Numero_Nota.isNotZero())
                    {
                        mov.setTipo_NFe_Emissao = Movimento_NFe.MODELO.NFCe;

                        if (mov.getDataForSintegraOrSped >= periodo.StartDate && mov.getDataForSintegraOrSped <= periodo.EndDate)
                            insertRegistroC100(bC, mov, mov.NFCe, versao);
                    }

                    // A purchase entry is only reported when it has a number, an access key, falls
                    // within the period and is effectivated and not reverted. An empty
                    // Movimento_NFe is passed so that the entry-note fields are used.
                    if(mov.Nota_Entrada.isNotZero() && mov.Nota_Entrada_Chave_Acesso.isNotEmpty() &&
                       mov.getDataForSintegraOrSped >= periodo.StartDate && mov.getDataForSintegraOrSped <= periodo.EndDate &&
                       mov.Efetivado && !mov.Desefetivado )
                        insertRegistroC100(bC, mov, new Movimento_NFe(), versao);
                }

                List<RegistroC100> cList = bC.C100.Where(i => i.UF_PART == null).ToList();
            }
            catch (Exception e)
            {
                SpedBLL.customException(bC.C100, e);
            }
        }

        private static void insertRegistroC100(BlocoC bC, Movimento mov, Movimento_NFe Dados_NFe, int versao)
        {
            try
            {
                // Inbound transfers whose entry note or NF-e data carries the NFC-e model are left
                // out of block C altogether. No C100 is added for them.
                if (mov.Tipo.Equals(Movimento.TIPO_MOVIMENTO.TRANSFERENCIA.toStringDescription()) &&
                    (mov.Nota_Entrada_Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt()) ||
                     Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFCe.toInt())))
                    return;

                // A model of 0 in Dados_NFe marks a purchase entry built from an empty
                // Movimento_NFe. In that case the operation is always an entry from third parties,
                // and the model, series, number and key come from the Nota_Entrada fields.
                RegistroC100 r = new RegistroC100
                {
                    REG_001 = "C100",
                    IND_OPER_002 =
                    mov.Tipo.Equals(Movimento.TIPO_MOVIMENTO.SAIDA.toStringDescription())
                    && !Dados_NFe.Modelo.Equals(0)
                    ? (int)Entity.Sped.EFD_ICMS_IPI.BlocoC.IND_OPER.SAIDA : (int)Entity.Sped.EFD_ICMS_IPI.BlocoC.IND_OPER.ENTRADA,
                    IND_EMIT_003 =
                    (mov.getTipoEmissao.Equals(Entity.Movimento.TIPO_EMISSAO.PROPRIA) && !Dados_NFe.Modelo.Equals(0))
                    ? (int)Entity.Sped.EFD_ICMS_IPI.BlocoC.IND_EMIT.EMissao_PROPRIA
                    : (int)Entity.Sped.EFD_ICMS_IPI.BlocoC.IND_EMIT.TERCEIROS,
                    COD_MOD_005 =
                    (mov.getTipoEmissao.Equals(Entity.Movimento.TIPO_EMISSAO.PROPRIA) && !Dados_NFe.Modelo.Equals(0))
                    ? Dados_NFe.Modelo
                    : mov.Nota_Entrada_Modelo,
                    COD_SIT_006 = Dados_NFe.Modelo.isNotZero() ? SpedBLL.sitNFe(Dados_NFe) : Entity.Enumerators.CodigoSituacaoDfe.REGULAR.toInt(),
                    SER_007 = Dados_NFe.Modelo.isNotZero() ? Dados_NFe.Serie : mov.Nota_Entrada_Serie,
                    NUM_DOC_008 = Dados_NFe.Modelo.isNotZero() ? Dados_NFe.Numero_Nota : mov.Nota_Entrada,
                };

                // A voided number (INUTILIZADA) gets no access key and no child records. It still
                // gets UF_PART and is still added to C100 below.
                if (!r.COD_SIT_006.Equals(Entity.Enumerators.CodigoSituacaoDfe.INUTILIZADA.toInt()))
                {
                    r.CHV_NFE_009 = Dados_NFe.Chave_Acesso.isEmpty() ? mov.Nota_Entrada_Chave_Acesso.filterNumbers() : Dados_NFe.Chave_Acesso;

                    List<int> Cancelada = new List<int>() { Entity.Enumerators.CodigoSituacaoDfe.CANCELADA.toInt(), Entity.Enumerators.CodigoSituacaoDfe.CANCELADA_EXTEMPORANEA.toInt(), Entity.Enumerators.CodigoSituacaoDfe.DENEGADA.toInt() };

                    // Cancelled, late-cancelled and denied documents keep the key but get no
                    // children, and TotalizaSPED stays unchanged for them.
                    if (!Cancelada.Contains(r.COD_SIT_006))
                    {
                        // The order matters: C190 is built from the C170 items just loaded, and
                        // the C100 totals below are sums over r.C170. With no items, every total
                        // is 0.
                        mov.TotalizaSPED = true;

                        loadRegistroC101(r, mov);
                        loadRegistroC110(r, mov);
                        loadRegistroC170(r, mov, versao);
                        loadRegistroC190(r);
                        loadRegistroC195(r, mov);
                    }
                }

                if (!r.COD_SIT_006.Equals(Entity.Enumerators.CodigoSituacaoDfe.INUTILIZADA.toInt()) && !r.COD_SIT_006.Equals(Entity.Enumerators.CodigoSituacaoDfe.CANCELADA.toInt()) &&
                    !r.COD_SIT_006.Equals(Entity.Enumerators.CodigoSituacaoDfe.CANCELADA_EXTEMPORANEA.toInt()) && !r.COD_SIT_006.Equals(Entity.Enumerators.CodigoSituacaoDfe.CANCELADA.toInt()) &&
                    !r.COD_SIT_006.Equals(Entity.Enumerators.CodigoSituacaoDfe.DENEGADA.toInt()))
                {
                    r.DT_DOC_010 = mov.getDataForSintegraOrSped;
                    r.DT_E_S_011 = mov.getDataForSintegraOrSped;

                    // The document value is the sum of the item values. VL_MERC_016 adds the item
                    // discounts back. For example, items of 90 and 45 with discounts of 10 and 5
                    // give VL_DOC 135, VL_DESC 15 and VL_MERC 150.
                    r.VL_DOC_012 = r.C170.Sum(i => i.VL_ITEM_007);

                    r.IND_PGTO_013 = mov.getIndPag;

                    r.VL_DESC_014 = r.C170.Sum(i => i.VL_DESC_008);

                    r.VL_ABAT_NT_015 = 0;

                    r.VL_MERC_016 = r.C170.Sum(i => i.VL_ITEM_007 + i.VL_DESC_008);

                    //0 - Por conta do emitente
                    //1 - Por conta do destinatário
                    //2 - Por conta de terceiros
                    //3 - Transporte próprio por conta do remetente
                    //4 - Transporte próprio por conta do destinatário
                    //9 - Sem cobrança de frete
                    r.IND_FRT_017 = mov.Frete_Tipo;

                    r.VL_FRT_018 = mov.getValor_Frete;

                    r.VL_SEG_019 = mov.Valor_Seguro;//R$ Valor do seguro.

                    r.VL_OUT_DA_020 = mov.Valor_Outro;//R$ Outras despesas acessórias.

                    r.VL_BC_ICMS_021 = r.C170.Sum(i => i.VL_BC_ICMS_013);

                    r.VL_ICMS_022 = r.C170.Sum(i => i.VL_ICMS_015);

                    // NFC-e records carry no participant. ST, IPI, PIS and COFINS totals are set
                    // to null rather than 0, so that those fields are left empty in the file.
                    if (!r.COD_MOD_005.Equals(Movimento_NFe.MODELO.NFCe.toInt()))
                    {
                        r.COD_PART_004 = mov.Cli_For__Codigo.ToString();

                        r.VL_BC_ICMS_ST_023 = r.C170.Sum(i => i.VL_BC_ICMS_ST_016);

                        r.VL_ICMS_ST_024 = r.C170.Sum(i => i.VL_ICMS_ST_018);

                        r.VL_IPI_025 = r.C170.Sum(i => i.VL_IPI_024);

                        r.VL_PIS_026 = r.C170.Sum(i => i.VL_PIS_030);

                        r.VL_COFINS_027 = r.C170.Sum(i => i.VL_COFINS_036);

                        r.VL_PIS_ST_028 = 0.00m;

                        r.VL_COFINS_ST_029 = 0.00m;
                    }
                    else
                    {
                        r.COD_PART_004 = null;
                        r.VL_BC_ICMS_ST_023 =
                            r.VL_ICMS_ST_024 =
                                r.VL_IPI_025 =
                                    r.VL_PIS_026 =
                                        r.VL_COFINS_027 = r.VL_PIS_ST_028 = r.VL_COFINS_ST_029 = null;
                    }
                }

                // UF_PART is set for every status, including voided and cancelled documents, and
                // it is read from Cli_For. This makes Cli_For required for every movement passed
                // in.
                r.UF_PART = mov.Cli_For.UF;

                bC.C100.Add(r);

            }
            catch (Exception e)
            {
                SpedBLL.customException(bC.C100, e);
            }
        }

        /// <summary>
        /// INFORMAÇÃO DO FUNDO DE POBREZA (FCP), REFERENTE A PARTE DESTINADA À UF DE DESTINO 
        /// PARA AQUISIÇÃO DE MERCADORIAS E SERVIÇOS POR CONSUMIDORES FINAIS NÃO CONTRIBUINTES DO ICMS.
        /// NÃO GERAR O REGISTRO C101 PARA COD_MOD = 65 (NFCe)
        /// </summary>
        /// <param name="rC"></param>
        /// <param name="mov"></param>
        private static void loadRegistroC101(RegistroC100 rC, Movimento mov)
        {
            try
            {
                // C101 is produced only for model 55 (NF-e) movements that require ICMS sharing.
                // The three values are sums over the movement's entry/exit products, and an empty
                // list gives 0.
                if (mov.checkExigePartilhaICMS() && rC.COD_MOD_005.Equals(Movimento_NFe.MODELO.NFe.toInt()))
                {
                    RegistroC101 c101 = new RegistroC101()
                    {
                        REG_001             = "C101",
                        VL_FCP_UF_DEST_002  = mov.ProdutosOnlyEntradaSaida.Sum(i => i.vFCP),
                        VL_ICMS_UF_DEST_003 = mov.ProdutosOnlyEntradaSaida.Sum(i => i.vICMSUFDest),
                        VL_ICMS_UF_REM_004  = mov.ProdutosOnlyEntradaSaida.Sum(i => i.vICMSUFRemet)
                    };
    
                    rC.C101 = c101;
                }
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C101, e);
            }
        }

        /// <summary>
        /// Every field is filled with an empty string, and the method is not called from
        /// loadRegistroC100.
        /// </summary>
        private static void loadRegistroC105(RegistroC100 rC)
        {
            try
            {
                RegistroC105 c105 = new RegistroC105()
                {
                    REG_001 = "C105",
                    OPER_002 = string.Empty,
                    UF_003 = string.Empty
                };

                rC.C105 = c105;
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C105, e);
            }
        }

        /// <summary>
        /// INFORMAÇÕES COMPLEMENTARES DA NOTA FISCAL.
        /// </summary>
        /// <param name="rC"></param>
        /// <param name="mov"></param>
        private static void loadRegistroC110(RegistroC100 rC, Movimento mov)
        {
            try
            {
                // C110 needs a positive information index and is never produced for NFC-e. Its
                // C113 references are loaded before it is added, so a failure there still leaves
                // C110 added without them.
                if (mov.Indice_Informacoes_Complementares > 0 && !rC.COD_MOD_005.Equals(Movimento_NFe.MODELO.NFCe.toInt()))
                {
                    RegistroC110 c110 = new RegistroC110()
                    {
                        REG_001 = "C110",
                        COD_INF_002 = mov.Indice_Informacoes_Complementares,
                        TXT_COMPL_003 = mov.Informacoes_Complementares.removeCaracteresEspeciaisSPED()
                    };

                    loadRegistroC113(c110, mov);

                    rC.C110.Add(c110);
                }
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C110, e);
            }
        }

        /// <summary>
        /// PROCESSO REFERENCIADO
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC111(RegistroC110 rC)
        {
            try
            {
                RegistroC111 c111 = new RegistroC111()
                {
                    REG_001 = "C111",
                    NUM_PROC_002 = string.Empty,
                    IND_PROC_003 = string.Empty
                };

                rC.C111.Add(c111);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C111, e);

            }
        }

        /// <summary>
        /// INFORMAÇÕES ADICIONAIS DE DOCUMENTO DE ARRECADAÇÃO.
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC112(RegistroC110 rC)
        {
            try
            {
                RegistroC112 c112 = new RegistroC112()
                {
                    REG_001 = "C112",
                    COD_DA_002 = string.Empty,
                    UF_003 = string.Empty,
                    NUM_DA_004 = string.Empty,
                    COD_AUT_005 = string.Empty,
                    VL_DA_006 = string.Empty,
                    DT_VCTO_007 = string.Empty,
                    DT_PGTO_008 = string.Empty
                };

                rC.C112.Add(c112);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C112, e);

            }
        }

        /// <summary>
        /// DOCUMENTOS FISCAIS REFERENCIADOS
        /// Utilizado para relacionar DF referenciados no registro C110 (informações complementares da nota fiscal), 
        /// nos casos de lançamento de complemento de área (campo 06 - IND_APUR igual a 3) 
        /// e para informar os DF vinculados nas operações dos registros C181 e C185 que forem regularizadas, 
        /// num período de apuração subsequente, utilizando como origem os dados para ressarcimento/complemento 
        /// da substituição tributária do campo 3 do registro C197.
        /// Nota 1 – Nos registros filhos do C113, para os campos contendo informações referentes ao Imposto Sobre
        /// Serviços de Qualquer Natureza (ISS), deverão ser informados os campos correspondentes, não incluídos 
        /// neste Manual, constantes do leiaute do registro C114 (NFST), constantes no Ato COTEPE
        /// 
        /// NPS - Modelo 62 - Nota para Processamento de Serviços.
        /// 
        /// Veja chamada dentro do registro C110
        /// A escrituração deste registro caracteriza operação com crédito de ICMS PRESUMIDO DO SIMPLES NACIONAL, conforme disposto no art. 23 da LC 123/06
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC113(RegistroC110 rC, Movimento mov)
        {
            try
            {
                RegistroC113 c113;

                foreach (MovimentoDocumentoReferenciado doc in mov.DocumentosReferenciados)
                {
                    // Only 44-character access keys are read. Shorter or longer keys are skipped
                    // without a record, so every Substring call below stays inside the string.
                    if (doc.ChaveAcesso.Length.Equals(44))
                    {
                        // All fields are sliced from fixed positions of the key: the issuer CNPJ
                        // from position 6 (14 digits), the model from 20 (2), the series from 22
                        // (3), the number from 25 (9), and the year and month from 2 and 4. For a
                        // key whose characters 2 to 5 are "2403", DT_DOC_009 becomes 1 March 2024,
                        // always the first day of that month.
                        c113 = new RegistroC113()
                        {
                            REG_001 = "C113",
                            IND_OPER_002 = (Login.get.Filial.getFormatCNPJ().Equals(doc.ChaveAcesso.Substring(6, 14)) ? (int)Entity.Sped.EFD_ICMS_IPI.BlocoC.IND_OPER.SAIDA : (int)Entity.Sped.EFD_ICMS_IPI.BlocoC.IND_OPER.ENTRADA),
                            IND_EMIT_003 = (Login.get.Filial.getFormatCNPJ().Equals(doc.ChaveAcesso.Substring(6, 14)) ? (int)Entity.Sped.EFD_ICMS_IPI.BlocoC.IND_EMIT.EMissao_PROPRIA : (int)Entity.Sped.EFD_ICMS_IPI.BlocoC.IND_EMIT.TERCEIROS),
                            COD_PART_004 = (!doc.ChaveAcesso.Substring(20, 2).toInt().Equals(Movimento_NFe.MODELO.NFCe.toInt()) ? mov.Cli_For__Codigo.ToString() : string.Empty),
                            COD_MOD_005 = doc.ChaveAcesso.Substring(20, 2).toInt(),
                            SER_006 = doc.ChaveAcesso.Substring(22, 3).toInt(),
                            SUB_007 = 0,
                            NUM_DOC_008 = doc.ChaveAcesso.Substring(25, 9).toInt(),
                            DT_DOC_009 = new DateTime(doc.ChaveAcesso.Substring(2, 2).toInt() + 2000, doc.ChaveAcesso.Substring(4, 2).toInt(), 1),
                            CHV_DOCe_010 = doc.ChaveAcesso
                        };

                        rC.C113.Add(c113);
                    }
                }
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C113, e);

            }
        }

        /// <summary>
        /// EQUIPAMENTO ECF
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC114(RegistroC110 rC)
        {
            try
            {
                RegistroC114 c114 = new RegistroC114()
                {
                    REG_001 = "C114",
                    COD_MOD_002 = string.Empty,
                    ECF_FAB_003 = string.Empty,
                    ECF_CX_004 = string.Empty,
                    NUM_DOC_005 = string.Empty,
                    NUM_DOC_006 = string.Empty
                };

                rC.C114.Add(c114);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C114, e);

            }
        }

        /// <summary>
        /// COMPLEMENTO DE INFORMAÇÕES - NFST - Identificação da Carga e da Operação de Coleta, para fins de logística reversa"
        /// Nota 1 – Nos registros filhos do C110, para os campos contendo informações referentes ao Imposto Sobre Serviços de Qualquer Natureza (ISS), 
        /// deverão ser informados os campos correspondentes, não incluídos neste Manual, constantes do leiaute do registro C114 (NFST), 
        /// constantes no Ato COTEPE/ICMS PE 38/2014, vigente no período.
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC115(RegistroC110 rC)
        {
            try
            {
                RegistroC115 c115 = new RegistroC115()
                {
                    REG_001 = "C115",
                    IND_CARGA_OPER_002 = string.Empty,
                    CNPJ_COL_003 = string.Empty,
                    IE_COL_004 = string.Empty,
                    CPF_COL_005 = string.Empty,
                    COD_MUN_COL_006 = string.Empty,
                    CNPJ_ENTG_007 = string.Empty,
                    IE_ENTG_008 = string.Empty,
                    CPF_ENTG_009 = string.Empty,
                    COD_MUN_ENTG_010 = string.Empty
                };

                rC.C115.Add(c115);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C115, e);

            }
        }

        /// <summary>
        /// REGISTRO PARA ESCRITURAÇÃO DO DOCUMENTO FISCAL ELETRÔNICO DO CUPOM FISCAL ELETRÔNICO - NFC-e (MODELO 65). AJUSTE SINIEF 19/16 e Convenio 170/17
        /// AJUSTE SINIEF 19/16 – Implementação da Nota Fiscal ao Consumidor Eletrônica.
        /// Convenio 169/17 - Altera a sigla de registro da Nota Fiscal de Consumidor Eletrônica – NFC-e. 
        /// Convenio 170/17 - Institui a versão 4.00 da Nota Fiscal de Consumidor Eletrônica - NFC-e.
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC116(RegistroC110 rC)
        {
            try
            {
                RegistroC116 c116 = new RegistroC116()
                {
                    REG_001 = "C116",
                    COD_MOD_002 = string.Empty,
                    NR_SAT_003 = string.Empty,
                    CHV_CFE_004 = string.Empty,
                    NUM_CFE_005 = string.Empty,
                    DT_DOC_006 = string.Empty
                };

                rC.C116.Add(c116);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C116, e);

            }
        }

        /// <summary>
        /// DOCUMENTOS DE ARRECADAÇÃO REFERENCIADOS
        /// Utilizado para relacionar documentos de arrecadação referenciados no registro C100 (complemento do documento Fiscal - Mercadorias e Serviços). 
        /// Este registro não se aplica ao documento fiscal emitido por equipamento ECF.
        /// Nota 1 – O documento de arrecadação relacionado no registro C120 não deve ter valores já apropriados em registros C190 
        /// (registro analítico do documento)
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC120(RegistroC100 rC)
        {
            try
            {
                RegistroC120 c120 = new RegistroC120()
                {
                    REG_001 = "C120",
                    COD_DOC_IMP_002 = string.Empty,
                    NUM_DOC_IMP_003 = string.Empty,
                    PIS_IMP_004 = string.Empty,
                    COFINS_IMP_005 = string.Empty,
                    NUM_ACDRAW_006 = string.Empty
                };

                rC.C120.Add(c120);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C120, e);
            }
        }

        /// <summary>
        /// COMPLEMENTO DE INFORMAÇÕES - NFST - Dados complementares do ISSQN e IRRF referentes a prestação de serviços
        /// Nota 1 – Nos registros filhos do C100, para os campos contendo informações referentes ao Imposto Sobre Serviços de Qualquer Natureza (ISS), 
        /// deverão ser informados os campos correspondentes, não incluídos neste Manual, constantes do leiaute do registro C130 (NFST), constantes 
        /// no Ato COTEPE/ICMS PE 38/2014, vigente no período.
        /// Nota 2 - O valor do campo 02 deve ser igual a soma dos valores do campo 03 da tabela NF_TELECOM do registro C180, de acordo com as notas 
        /// canceladas, se houver, conforme Convênio ICMS 83/99
        /// 
        /// Estado do PERNAMBUCO
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC130(RegistroC100 rC)
        {
            try
            {
                RegistroC130 c130 = new RegistroC130()
                {
                    REG_001 = "C130",
                    VL_SERV_NT_002 = string.Empty,
                    VL_BC_ISSQN_003 = string.Empty,
                    VL_ISSQN_004 = string.Empty,
                    VL_BC_IRRF_005 = string.Empty,
                    VL_IRRF_006 = string.Empty,
                    VL_BC_PREV_007 = string.Empty,
                    VL_PREV_008 = string.Empty
                };

                rC.C130 = c130;
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C130, e);

            }
        }

        /// <summary>
        /// FATURA DO FORNECEDOR
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC140(RegistroC100 rC)
        {
            try
            {
                RegistroC140 c140 = new RegistroC140()
                {
                    REG_001 = "C140",
                    IND_EMIT_002 = string.Empty,
                    IND_TIT_003 = string.Empty,
                    DESC_TIT_004 = string.Empty,
                    NUM_TIT_005 = string.Empty,
                    QTD_PARC_006 = string.Empty,
                    VL_TIT_007 = string.Empty
                };

                #region REGISTROS FILHOS DO REGISTRO C140
                // C141 is loaded before C140 is attached to the parent, so each C140 built here
                // always carries one installment.
                loadRegistroC141(c140);
                #endregion

                rC.C140 = c140;
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C140, e);

            }
        }

        /// <summary>
        /// PARCELA DO TÍTULO
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC141(RegistroC140 rC)
        {
            try
            {
                RegistroC141 c141 = new RegistroC141()
                {
                    REG_001 = "C141",
                    NUM_PARC_002 = string.Empty,
                    DT_VCTO_003 = string.Empty,
                    VL_PARC_004 = string.Empty
                };

                rC.C141.Add(c141);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C141, e);

            }
        }

        /// <summary>
        /// DETALHE DO TRANSPORTE FERROVIÁRIO
        /// </summary>
        /// <param name="rC"></param>
        private static void loadRegistroC160(RegistroC100 rC)
        {
            try
            {
                RegistroC160 c160 = new RegistroC160()
                {
                    REG_001 = "C160",
                    COD_PART_002 = string.Empty,
                    VEIC_ID_003 = string.Empty,
                    QTD_VOL_004 = string.Empty,
                    PESO_BRT_005 = string.Empty,
                    PESO_LIQ_006 = string.Empty,
                    UF_ID_007 = string.Empty
                };

                rC.C160 = c160;
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C160, e);
            }
        }

        private static void loadRegistroC165(RegistroC100 rC)
        {
            try
            {
                RegistroC165 c165 = new RegistroC165()
                {
                    REG_001 = "C165",
                    COD_PART_002 = string.Empty,
                    VEIC_ID_003 = string.Empty,
                    COD_AUT_004 = string.Empty,
                    NR_PASSE_005 = string.Empty,
                    HORA_006 = string.Empty,
                    TEMPER_007 = string.Empty,
                    QTD_VOL_008 = string.Empty,
                    PESO_BRT_009 = string.Empty,
                    PESO_LIQ_010 = string.Empty,
                    NOM_MOT_011 = string.Empty,
                    CPF_012 = string.Empty,
                    UF_ID_013 = string.Empty
                };

                rC.C165.Add(c165);
            }
            catch (Exception e)
            {
                SpedBLL.customException(rC.C165, e);
            }
        }
    }
}
