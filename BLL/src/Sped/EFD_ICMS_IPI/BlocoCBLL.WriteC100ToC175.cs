using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Entity.Sped.EFD_ICMS_IPI;
using Util.Extensions;
using Entity;

namespace BLL.Sped.EFD_ICMS_IPI
{
    partial class BlocoCBLL
    {
        /*
         Registro REG: C100
        Texto fixo contendo "C100". 
        Código do documento fiscal, conforme a Tabela 4.1.1. 
        Preencher com "01"nos casos de NF-e/ NFC-e modelo 65 e "59" nos casos de CF-e modelo 59.
        Código do modelo do documento fiscal, conforme a Tabela 4.1.2.
        Introduzido pela Nota Técnica 2013.002 - Versão 1.20.
    */

        public static void writeRegistroC100(StreamWriter file, List<RegistroC100> lr)
        {
            // A failure anywhere in this loop ends it. Any C100 after the failing one is not
            // written, and the list goes to SpedBLL.customException. A null list fails on the
            // foreach and takes the same path.
            try
            {
                // Records are written in list order. Each C100 line is followed at once by all of
                // its child records, so the caller's list order becomes the file order of the
                // documents.
                foreach (RegistroC100 reg in lr)
                {
                    // A C100 with an empty type code is skipped together with all of its children,
                    // because the child writers are only called inside this branch.
                    if (reg.REG_001.isNotEmpty())
                    {
                        // The whole line is built in memory before anything reaches the file. If a
                        // field throws while it is being formatted, no partial C100 line is
                        // written.
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N003;
                        sb.writeSPEDField(reg.IND_OPER_002, 1);//N004;
                        sb.writeSPEDField(reg.IND_EMIT_003, 1);//N005;
                        sb.writeSPEDField(reg.COD_PART_004, false, 60);//N006;
                        sb.writeSPEDField(reg.COD_MOD_005, 2);//N007;
                        sb.writeSPEDField(reg.COD_SIT_006, 2);//N008;
                        sb.writeSPEDField(reg.SER_007, 0);//N009;
                        sb.writeSPEDField(reg.NUM_DOC_008, 0);//N010;
                        sb.writeSPEDField(reg.CHV_NFE_009, false, 44);//N011;
                        sb.writeSPEDField(reg.DT_DOC_010);//N012;
                        sb.writeSPEDField(reg.DT_E_S_011);//N013;
                        sb.writeSPEDField(reg.VL_DOC_012, 2);//N014;
                        sb.writeSPEDField(reg.IND_PGTO_013, false, 1);//N015;
                        sb.writeSPEDField(reg.VL_DESC_014, 2);//N016;
                        sb.writeSPEDField(reg.VL_ABAT_NT_015, 2);//N017;
                        sb.writeSPEDField(reg.VL_MERC_016, 2);//N018;
                        sb.writeSPEDField(reg.IND_FRT_017, 1);//N019;
                        sb.writeSPEDField(reg.VL_FRT_018, 2);//N020;
                        sb.writeSPEDField(reg.VL_SEG_019, 2);//N021;
                        sb.writeSPEDField(reg.VL_OUT_DA_020, 2);//N022;
                        sb.writeSPEDField(reg.VL_BC_ICMS_021, 2);//N023;	
                        sb.writeSPEDField(reg.VL_ICMS_022, 2);//N024;
                        sb.writeSPEDField(reg.VL_BC_ICMS_ST_023, 2);//N025;
                        sb.writeSPEDField(reg.VL_ICMS_ST_024, 2);//N026;
                        sb.writeSPEDField(reg.VL_IPI_025, 2);//N027;
                        sb.writeSPEDField(reg.VL_PIS_026, 2);//N028;
                        sb.writeSPEDField(reg.VL_COFINS_027, 2);//N029;
                        sb.writeSPEDField(reg.VL_PIS_ST_028, 2);//N030;
                        sb.writeSPEDField(reg.VL_COFINS_ST_029, 2);//N031;

                        // The parent line must be written before its children. Moving this below
                        // the child calls would put C101 to C195 lines ahead of the document they
                        // belong to.
                        file.WriteLine(sb);//N032;

                        // Each child writer catches its own exceptions. A bad child record is
                        // reported and skipped, and this loop continues with the next child type
                        // and the next C100.
                        writeRegistroC101(file, reg.C101);//N033,034;                                                                    

                        // The child writers are called in ascending code order, from C101 through
                        // C195. Reordering these calls reorders the lines in the output file.
                        writeRegistroC105(file, reg.C105);//N036,037,038;

                        writeRegistroC110(file, reg.C110);//N039,040,041,042;

                        writeRegistroC120(file, reg.C120);//N043,044,045,046,047,048;

                        writeRegistroC130(file, reg.C130);//N049,050,051,052,053,054,055,056;

                        writeRegistroC140(file, reg.C140);//N057,058,059,060,061,062,063;

                        writeRegistroC160(file, reg.C160);//N064,065,066,067,068,069,070;

                        writeRegistroC165(file, reg.C165);//N071,072,073,074,075,076,077,078,079,080,081,082,083;

                        // C170 item lines carry their own C171 to C181 children. Those are written
                        // before C185 begins, so all item detail for a document comes out in one
                        // unbroken run.
                        writeRegistroC170(file, reg.C170);//N084,085,086,087,088,089,090,091,092,093,094,095,096;
                        
                        writeRegistroC185(file, reg.C185);//N112,113,114,115,116,117,118;

                        writeRegistroC186(file, reg.C186);//N119,120,121,122,123,124,125,126,127,128,129;

                        writeRegistroC190(file, reg.C190);//N130,131,132,133,134,135,136,137,138,139,140,141;

                        writeRegistroC195(file, reg.C195);//N142,143,144,145,146,147,148,149,150,151,152;
                    }
                }

            }
            catch (Exception ex)
            {
                // The list itself, not the failing record, is handed over. The failing record is
                // therefore not identified by this argument.
                SpedBLL.customException(lr, ex);
            }
        }

        /*|Texto fixo contendo "C101".|VL_FCP_UF_DEST|N|V|-|   |Valor total do ICMS relativo ao Fundo de Combate à Pobreza (FCP) da UF de destino, nas operações que destinem mercadorias a consumidor final não contribuinte de outra UF. |
        |VL_ICMS_UF_DEST|N|V|-|   |Valor total do ICMS de partilha para a UF de destino, nas operações que destinem mercadorias a consumidor final não contribuinte de outra UF.|
        |VL_ICMS_UF_REM|N|V|-|   1 |Valor total do ICMS de partilha para a UF do remetente, nas operações que destinem mercadorias a consumidor final não contribuinte de outra UF.*/
        // Se informado, os campos VL_BC_ICMS_UF_DEST, PERC_ICMS_UF_DEST e VL_BC_ICMS_UF_REM, também passarão a ser obrigatórios*
        public static void writeRegistroC101(StreamWriter file, RegistroC101 reg)
        {
            // An exception here is caught locally so that the calling C100 loop can go on with the
            // remaining children.
            try
            {
                // An empty type code means the record is not written. This is how callers mark an
                // optional single child as absent.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();

                    // The type code is written first in every line. The rest of the fields follow
                    // in the fixed layout order, and reordering them shifts every later field.
                    sb.writeSPEDField(reg.REG_001, true, 4);//N033;
                    sb.writeSPEDField(reg.VL_FCP_UF_DEST_002, 2);//N034;
                    sb.writeSPEDField(reg.VL_ICMS_UF_DEST_003, 2);//N035;
                    sb.writeSPEDField(reg.VL_ICMS_UF_REM_004, 2);//N036;

                    file.WriteLine(sb);//N036;                                                           
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /*|Texto fixo contendo "C105".|OPER|N|N|-|   |Operação realizada pelo consumidor. |
        |UF|N|N|-|   |Sigla da UF do consumidor.|*/
        public static void writeRegistroC105(StreamWriter file, RegistroC105 reg)
        {
            try
            {
                // As with C101, an empty type code suppresses the line.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.writeSPEDField(reg.REG_001, true, 4);//N037;
                    sb.writeSPEDField(reg.OPER_002);//N038;
                    sb.writeSPEDField(reg.UF_003);//N039;

                    file.WriteLine(sb);                                                           
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /*Registro REG: C110
        Texto fixo contendo "C110".
         Código da informação complementar do documento fiscal (Tabela 4.5.1).
        Informação complementar do documento fiscal.*/
        public static void writeRegistroC110(StreamWriter file, List<RegistroC110> lr)
        {
            try
            {
                // Each C110 is written before its own C111 to C116 children, so the children
                // follow the complementary-information line they belong to.
                foreach (RegistroC110 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N040;
                        sb.writeSPEDField(reg.COD_INF_002);//N041;
                        sb.writeSPEDField(reg.TXT_COMPL_003, false,255);//N042;

                        file.WriteLine(sb);//N042;                                                            
                    }

                    // These calls sit outside the REG_001 check, so the children of a C110 are
                    // visited whatever its own type code holds. Each child still applies its own
                    // empty-code check.
                    writeRegistroC111(file, reg.C111);//N043;

                    writeRegistroC112(file, reg.C112);//N044,045,046,047,048,049;

                    writeRegistroC113(file, reg.C113);//N050,051,052,053,054,055,056,057,058;

                    writeRegistroC114(file, reg.C114);//N059,060,061,062,063,064;

                    writeRegistroC115(file, reg.C115);//N065,066,067,068,069,070,071,072,073,074;

                    writeRegistroC116(file, reg.C116);//N075,076,077,078,079,080;
                }
            }
            catch (Exception ex)
            {
                // A throw in one C110 stops the remaining C110 entries of this document. Failures
                // inside C111 to C116 are handled by those writers themselves.
                SpedBLL.customException(lr, ex);
            }
        }

        /*|Texto fixo contendo "C111".|NUM_PROC|C|-|-|   |Número do processo ou ato concessório.|
        |IND_PROC|C|0|-|   0 |Indicador da origem do processo: |*/
        public static void writeRegistroC111(StreamWriter file, List<RegistroC111> lr) 
        {
            try
            {
                // A null list throws on the foreach. The throw is caught below and no C111 lines
                // are written for this C110.
                foreach (RegistroC111 reg in lr)
                {
                    // Only records with a type code produce a line. The empty ones are dropped
                    // silently and nothing is reported.
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N043;
                        sb.writeSPEDField(reg.NUM_PROC_002);//N044;
                        sb.writeSPEDField(reg.IND_PROC_003);//N045;

                        file.WriteLine(sb);                                              
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /*Registro REG: C112
        Texto fixo contendo "C112". 
        Código da UF da repartição fiscal que emitiu a DA.
        Número da DA.*/
        public static void writeRegistroC112(StreamWriter file, List<RegistroC112> lr)
        {
            try
            {
                // The output order follows the list order. Nothing here sorts or removes duplicate
                // entries.
                foreach (RegistroC112 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N044;
                        sb.writeSPEDField(reg.COD_DA_002);//N045;
                        sb.writeSPEDField(reg.UF_003);//N046;
                        sb.writeSPEDField(reg.NUM_DA_004);//N047;
                        sb.writeSPEDField(reg.COD_AUT_005);//N048;
                        sb.writeSPEDField(reg.VL_DA_006);//N049;
                        sb.writeSPEDField(reg.DT_VCTO_007);//N050;
                        sb.writeSPEDField(reg.DT_PGTO_008);//N051;

                        file.WriteLine(sb);                                                             
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /*Registro REG: C113
        Texto fixo contendo "C113".
        Indicador do tipo de operação: 0- entrada; 1- saída 
        Indicador do emitente do documento fiscal: 0- emissão própria; 1- emissão por terceiros. 
        Código do modelo da Nota Fiscal. Ver Tabela 4.1.2
        Introduzido pela Nota Técnica 2013.002 - Versão 1.20
        Número do documento fiscal
        Data da emissão do documento fiscal 
        Chave de acesso da NF-e */
        public static void writeRegistroC113(StreamWriter file, List<RegistroC113> reg)
        {
            try
            {
                // The parameter here is the list, so r is the single record within it.
                foreach (RegistroC113 r in reg)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(r.REG_001, true, 4);//N051;
                        sb.writeSPEDField(r.IND_OPER_002, 1);//N052;
                        sb.writeSPEDField(r.IND_EMIT_003, 1);//N053;
                        sb.writeSPEDField(r.COD_PART_004, false,60);//N054;
                        sb.writeSPEDField(r.COD_MOD_005, 2);//N055;
                        sb.writeSPEDField(r.SER_006);//N056;
                        sb.writeSPEDField(r.SUB_007);//N057;
                        sb.writeSPEDField(r.NUM_DOC_008);//N058;
                        sb.writeSPEDField(r.DT_DOC_009);//N059;
                        // The access key is passed with the same arguments as the C100 key field,
                        // so both keys are written the same way.
                        sb.writeSPEDField(r.CHV_DOCe_010, false, 44);//N060;

                        file.WriteLine(sb);                                                                
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /*Registro REG: C114
        Texto fixo contendo "C114". 
        Código do modelo do documento fiscal. Utilizar o código "02" para identificar uma Nota Fiscal de Venda a consumidor. 
        Número de Fabricação do ECF
        Caixa do ECF
        Número do documento inicial
        Número do documento final*/
        public static void writeRegistroC114(StreamWriter file, List<RegistroC114> lr)
        {
            try
            {
                // C114 lines are written in list order for the current C110.
                foreach (RegistroC114 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N059;
                        sb.writeSPEDField(reg.COD_MOD_002);//N060;
                        sb.writeSPEDField(reg.ECF_FAB_003);//N061;
                        sb.writeSPEDField(reg.ECF_CX_004);//N062;
                        sb.writeSPEDField(reg.NUM_DOC_005);//N063;
                        // The initial and final document numbers are both read from NUM_DOC_
                        // properties, 005 and 006, in that order.
                        sb.writeSPEDField(reg.NUM_DOC_006);//N064;

                        file.WriteLine(sb);                                                               
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /*Registro REG: C115
        Texto fixo contendo "C115".
        Indicador de participação no transporte:0 - Contratação do frete por conta do remetente (CIF);1 - Contratação de frete por conta do destinatário (FOB);2 - Contratação de frete por conta de terceiros
        Informar o CNPJ do remetente da mercadoria 
        Informar a Inscrição Estadual do remetente, incluindo os zeros não significativos
        Informar o CPF do remetente da mercadoria. É obrigatório o preenchimento do CNPJ ou do CPF.
        Informar o Código IBGE do município do remetente 
        Informar o CNPJ do entregador da mercadoria 
        Informar a Inscrição Estadual do entregador, incluindo os zeros não significativos
        Informar o CPF do entregador da mercadoria
        Informar o Código IBGE do município de entrega 
        */
        public static void writeRegistroC115(StreamWriter file, List<RegistroC115> lr)
        {
            try
            {
                // C115 lines come out in list order.
                foreach (RegistroC115 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N065;
                        sb.writeSPEDField(reg.IND_CARGA_OPER_002);//N066;
                        sb.writeSPEDField(reg.CNPJ_COL_003);//N067;
                        sb.writeSPEDField(reg.IE_COL_004);//N068;
                        sb.writeSPEDField(reg.CPF_COL_005);//N069;
                        sb.writeSPEDField(reg.COD_MUN_COL_006);//N070;
                        sb.writeSPEDField(reg.CNPJ_ENTG_007);//N071;
                        sb.writeSPEDField(reg.IE_ENTG_008);//N072;
                        sb.writeSPEDField(reg.CPF_ENTG_009);//N073;
                        sb.writeSPEDField(reg.COD_MUN_ENTG_010);//N074;

                        file.WriteLine(sb);                                        
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /*Registro REG: C116
        Texto fixo contendo "C116". 
        Código do modelo do documento fiscal. Utilizar o código "59" para identificar cupom fiscal emitido por SAT 
        Número de Série do Equipamento SAT
        Chave do Cupom Fiscal Eletrônico SAT
        Número do Cupom Fiscal Eletrônico SAT
        Data da emissão do Cupom Fiscal
        */
        public static void writeRegistroC116(StreamWriter file, List<RegistroC116> lr)
        {
            try
            {
                // C116 lines come out in list order.
                foreach (RegistroC116 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N075;
                        sb.writeSPEDField(reg.COD_MOD_002);//N076;
                        sb.writeSPEDField(reg.NR_SAT_003);//N077;
                        sb.writeSPEDField(reg.CHV_CFE_004);//N078;
                        sb.writeSPEDField(reg.NUM_CFE_005);//N079;
                        sb.writeSPEDField(reg.DT_DOC_006);//N080;

                        file.WriteLine(sb);                                          
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /*Texto fixo contendo "C120".
        Código de documento de importação (Tabela 4.6.1). 
        Número do Documento de Importação (DI, DSI, DA, DIRE)
        Valor do PIS/PASEP vinculado na DI
        Valor da COFINS vinculado na DI
        Número do Ato Concessório de Drawback suspenção*/
        public static void writeRegistroC120(StreamWriter file, List<RegistroC120> lr)
        {
            try
            {
                // C120 records have no children, so each one is a single line.
                foreach (RegistroC120 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N081;
                        sb.writeSPEDField(reg.COD_DOC_IMP_002);//N082;
                        sb.writeSPEDField(reg.NUM_DOC_IMP_003);//N083;
                        sb.writeSPEDField(reg.PIS_IMP_004);//N084;
                        sb.writeSPEDField(reg.COFINS_IMP_005);//N085;
                        sb.writeSPEDField(reg.NUM_ACDRAW_006);//N086;

                        file.WriteLine(sb);                                           
                    }

                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /*Registro REG: C130
        Texto fixo contendo "C130".
        Valor total do serviços não-tributados pelo ICMS 
        Valor total BC ISSQN
        Valor total do ISSQN
        Valor total BC IRRF
        Valor total IRRF
        Valor total BC Retenção previdenciária
        Valor total da retenção previdenciária
        */
        public static void writeRegistroC130(StreamWriter file, RegistroC130 reg)
        {
            try
            {
                // C130 is a single optional record. An empty type code leaves no line.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.writeSPEDField(reg.REG_001, true, 4);//N087;
                    sb.writeSPEDField(reg.VL_SERV_NT_002);//N088;
                    sb.writeSPEDField(reg.VL_BC_ISSQN_003);//N089;
                    sb.writeSPEDField(reg.VL_ISSQN_004);//N090;
                    sb.writeSPEDField(reg.VL_BC_IRRF_005);//N091;
                    sb.writeSPEDField(reg.VL_IRRF_006);//N092;
                    sb.writeSPEDField(reg.VL_BC_PREV_007);//N093;
                    sb.writeSPEDField(reg.VL_PREV_008);//N094;

                    file.WriteLine(sb);                                              
                }

            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /*Texto fixo contendo "C140".
        Indicador do emitente do título: 0- Emissão própria; 1- Terceiros 
        Indicador do tipo de título de crédito, conforme tabela abaixo: 01- Duplicata; 02- Cheque; 03- Promissória; 04- Recibo; 99- Outros; 
        Descrição quando o campo 04 for 99
        Número do título de crédito
        Quantidade de Parcelas do Título
        Corresponde ao valor a ser pago caso não opte por nenhuma parcela do título
        */
        public static void writeRegistroC140(StreamWriter file, RegistroC140 reg)
        {
            try
            {
                // When the C140 is skipped, its C141 installments are skipped too, because the
                // child call is inside this branch.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.writeSPEDField(reg.REG_001, true, 4);//N095;
                    sb.writeSPEDField(reg.IND_EMIT_002);//N096;
                    sb.writeSPEDField(reg.IND_TIT_003);//N097;
                    sb.writeSPEDField(reg.DESC_TIT_004);//N098;
                    sb.writeSPEDField(reg.NUM_TIT_005);//N099;
                    sb.writeSPEDField(reg.QTD_PARC_006);//N100;
                    sb.writeSPEDField(reg.VL_TIT_007);//N101;

                    // The title line is written before its installments, so the C141 lines follow
                    // the C140 they belong to.
                    file.WriteLine(sb);

                    // Any failure in the installments is caught inside writeRegistroC141. The
                    // title line already written stays in the file.
                    writeRegistroC141(file, reg.C141);//N102;                                                
                }

            }
            catch (Exception ex)
            {
                // An exception before WriteLine leaves neither the C140 line nor its installments
                // in the output.
                SpedBLL.customException(reg, ex);
            }
        }

        /*|Texto fixo contendo "C141".|NUM_PARC|N|-|-|   |Número sequencial da parcela.|
|DT_VCTO|N|-|-|   |Informar a data de vencimento de cada parcela, conforme numeração na nota fiscal.|
|VL_PARC|N|V|-|   |Valor da parcela a ser paga.*/
        public static void writeRegistroC141(StreamWriter file, List<RegistroC141> lr)
        {
            try
            {
                // The installments are written in list order. NUM_PARC_002 is written as given and
                // is neither renumbered nor checked against QTD_PARC_006.
                foreach (RegistroC141 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N102;
                        sb.writeSPEDField(reg.NUM_PARC_002);//N103;
                        sb.writeSPEDField(reg.DT_VCTO_003);//N104;
                        sb.writeSPEDField(reg.VL_PARC_004);//N105;

                        file.WriteLine(sb);                                                              
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /*
       Registro REG: C160
        Texto fixo contendo "C160".
        Código do participante
        Placa de Identificação do Veículo
        Quantidade de Volumes Transportados
        Peso Bruto
        Peso Líquido
        Sigla da UF da anotação desse veículo
        */
        public static void writeRegistroC160(StreamWriter file, RegistroC160 reg)
        {
            try
            {
                // C160 is a single optional record for each document.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.writeSPEDField(reg.REG_001, true, 4);//N106;
                    sb.writeSPEDField(reg.COD_PART_002);//N107;
                    sb.writeSPEDField(reg.VEIC_ID_003);//N108;
                    sb.writeSPEDField(reg.QTD_VOL_004);//N109;
                    sb.writeSPEDField(reg.PESO_BRT_005);//N110;
                    sb.writeSPEDField(reg.PESO_LIQ_006);//N111;
                    sb.writeSPEDField(reg.UF_ID_007);//N112;

                    file.WriteLine(sb);                                         
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        /*Registro REG: C165
        Texto fixo contendo "C165". 
        Código do participante
        Placa de Identificação do Veículo
        Código de autorização da SEFAZ da UF em que o veículo está registrado (726 - Escrituração e Emissão de DFe própria)
        Número da passagem pelo ponto de fiscalização
        Hora da passagem pelo ponto de fiscalização
        Temperatura de Controle da Carga
        Quantidade de Volumes Transportados
        Peso Bruto
        Peso Líquido
        Nome do Motorista 
        CPF do Motorista
        Sigla da UF da anotação desse veículo ou UF de licenciamento, quando for o caso
        */
        public static void writeRegistroC165(StreamWriter file, List<RegistroC165> lr)
        {
            try
            {
                // Each C165 becomes one line, in list order.
                foreach (RegistroC165 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N113;
                        sb.writeSPEDField(reg.COD_PART_002);//N114;
                        sb.writeSPEDField(reg.VEIC_ID_003);//N115;
                        sb.writeSPEDField(reg.COD_AUT_004);//N116;
                        sb.writeSPEDField(reg.NR_PASSE_005);//N117;
                        sb.writeSPEDField(reg.HORA_006);//N118;
                        sb.writeSPEDField(reg.TEMPER_007);//N119;
                        sb.writeSPEDField(reg.QTD_VOL_008);//N120;
                        sb.writeSPEDField(reg.PESO_BRT_009);//N121;
                        sb.writeSPEDField(reg.PESO_LIQ_010);//N122;
                        sb.writeSPEDField(reg.NOM_MOT_011);//N123;
                        sb.writeSPEDField(reg.CPF_012);//N124;
                        sb.writeSPEDField(reg.UF_ID_013);//N125;

                        file.WriteLine(sb);                                              
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /*
            Texto fixo contendo "C170".
            Número do item (Campo 02 do Registro 0150)
            Código do item (campo 02 do Registro 0200)
            Descrição complementar do item como adotado no documento fiscal
            Quantidade do item
            Unidade do item (Campo 02 do registro 0190)
            Valor total do item (mercadorias ou serviços)
            Valor do desconto
            Movimentação física do ITEM/PRODUTO: 0- SIM; 1- NÃO 0 = SIM
            Código da Situação Tributária referente ao ICMS, conforme a Tabela indicada no item 4.3.1
            Código Fiscal de Operação e Prestação
            Código da natureza da operação (Campo 02 do Registro 0400)
            Valor da base de cálculo do ICMS.
            Alíquota do ICMS
            Valor do ICMS creditado/debitado.
            Valor da base de cálculo referente à substituição tributária.
            Aliquota do ICMS da substituição tributária na unidade da federação de destino
            Valor do ICMS referente à substituição tributária.
            Indicador do período de apuração do IPI: 0- Mensal; 1- Decendial;
            Código da Situação Tributária referente ao IPI, conforme a Tabela indicada no item 4.3.2.
            Código de Enquadramento Legal do IPI, conforme tabela indicada no item 4.5.3.
            Valor da base de cálculo do IPI.
            Alíquota do IPI.
            Valor do IPI creditado/debitado.
            Código da Situação Tributária referente ao PIS, conforme a Tabela indicada no item 4.3.3
            Valor da base de cálculo do PIS.
            Alíquota do PIS (em percentual).
            Quantidade - Base de cálculo do PIS.
            Alíquota do PIS (em reais).
            Valor do PIS.
            Código da Situação Tributária referente ao COFINS, conforme a Tabela indicada no item 4.3.4.
            Valor da base de cálculo da COFINS.
            Alíquota do COFINS (em percentual).
            Quantidade - Base de cálculo da COFINS.
            Alíquota da COFINS (em reais).
            Valor da COFINS.
            Código da conta analítica contábil debitada/creditada
            Valor do abatimento não tributado e não comercial Ex.: desconto do Valor da Mercadoria Entregue ao Destinatário (Frete Incluso).
        */
        public static void writeRegistroC170(StreamWriter file, List<RegistroC170> lr)
        {
            try
            {
                // Each item line is written before its C171 to C181 detail records. A skipped
                // item, one with an empty type code, takes all of its detail records with it.
                foreach (RegistroC170 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        // The type code and the item number come first. Reordering the calls below
                        // shifts every later field.
                        sb.writeSPEDField(reg.REG_001, true, 4);//N126;
                        sb.writeSPEDField(reg.NUM_ITEM_002);//N127;
                        sb.writeSPEDField(reg.COD_ITEM_003, false, 60);//N128;
                        sb.writeSPEDField(reg.DESCR_COMPL_004, false, 255);//N129;
                        // QTD_005 is given 5 while the money fields in this record carry no extra
                        // argument. It is formatted differently from the value fields.
                        sb.writeSPEDField(reg.QTD_005,5);//N130;
                        sb.writeSPEDField(reg.UNID_006, false, 6);//N131;
                        sb.writeSPEDField(reg.VL_ITEM_007);//N132;
                        sb.writeSPEDField(reg.VL_DESC_008);//N133;
                        sb.writeSPEDField(reg.IND_MOV_009,1);//N134;
                        sb.writeSPEDField(reg.CST_ICMS_010, false, 3);//N135;
                        sb.writeSPEDField(reg.CFOP_011, 4);//N136;
                        sb.writeSPEDField(reg.COD_NAT_012);//N137;
                        sb.writeSPEDField(reg.VL_BC_ICMS_013);//N138;
                        sb.writeSPEDField(reg.ALIQ_ICMS_014);//N139;
                        sb.writeSPEDField(reg.VL_ICMS_015);//N140;
                        sb.writeSPEDField(reg.VL_BC_ICMS_ST_016);//N141;
                        sb.writeSPEDField(reg.ALIQ_ST_017);//N142;
                        sb.writeSPEDField(reg.VL_ICMS_ST_018);//N143;
                        sb.writeSPEDField(reg.IND_APUR_019,1);//N144;
                        sb.writeSPEDField(reg.CST_IPI_020,false,2);//N145;
                        sb.writeSPEDField(reg.COD_ENQ_021, false,3);//N146;
                        sb.writeSPEDField(reg.VL_BC_IPI_022);//N147;
                        sb.writeSPEDField(reg.ALIQ_IPI_023);//N148;
                        sb.writeSPEDField(reg.VL_IPI_024);//N149;
                        sb.writeSPEDField(reg.CST_PIS_025, false,2);//N150;
                        sb.writeSPEDField(reg.VL_BC_PIS_026);//N151;
                        // The PIS and COFINS rate fields are given 4 and their quantity bases are
                        // given 3, while the other value fields here have no extra argument.
                        sb.writeSPEDField(reg.ALIQ_PIS_027,4);//N152;
                        sb.writeSPEDField(reg.QUANT_BC_PIS_028,3);//N153;
                        sb.writeSPEDField(reg.ALIQ_PIS_029,4);//N154;

                        sb.writeSPEDField(reg.VL_PIS_030);//N155;
                        // The COFINS tax-situation code is passed without the width argument that
                        // the CST_PIS_025 call above supplies.
                        sb.writeSPEDField(reg.CST_COFINS_031, false);//N156;
                        sb.writeSPEDField(reg.VL_BC_COFINS_032);//N157;
                        sb.writeSPEDField(reg.ALIQ_COFINS_033,4);//N158;
                        sb.writeSPEDField(reg.QUANT_BC_COFINS_034,3);//N159;
                        sb.writeSPEDField(reg.ALIQ_COFINS_035,4);//N160;
                        sb.writeSPEDField(reg.VL_COFINS_036);//N161;
                        sb.writeSPEDField(reg.COD_CTA_037, false, 255);//N162;
                        sb.writeSPEDField(reg.VL_ABAT_NT_038);//N163;

                        // The item line must be written before the calls below. Each of them
                        // writes detail that belongs to this item.
                        file.WriteLine(sb);//N163;

                        // Each detail writer catches its own exception, so one bad detail record
                        // does not stop the other detail types or the next item.
                        writeRegistroC171(file, reg.C171);//N164;
                        
                        writeRegistroC172(file, reg.C172);//N165,166,167,168;
                        
                        writeRegistroC173(file, reg.C173);//N169,170,171,172,173,174,175,176;

                        writeRegistroC174(file, reg.C174);//N177,178,179,180;

                        writeRegistroC175(file, reg.C175);//N181,182,183,184,185;

                        writeRegistroC176(file, reg.C176);//N186,187,188,189,190,191,192,193,194,195,196,197,198,199,200,201,202,203,204,205,206,207,208,209,210,211;

                        writeRegistroC177(file, reg.C177);//N212,213,414,415,216;

                        writeRegistroC178(file, reg.C178);//N217,218,219,220,221,222,223,224,225,226;
                        
                        writeRegistroC179(file, reg.C179);//N227,228,229,230;
                        
                        writeRegistroC180(file, reg.C180);//N231,232,233,234,235,236,237,238,239,240,241,242,243,244,245,246;
                        
                        writeRegistroC181(file, reg.C181);//N247,248,249,250;
                    }
                }
            }
            catch (Exception ex)
            {
                // A throw while formatting one item stops every remaining item of this document,
                // and no line is written for the item that failed.
                SpedBLL.customException(lr, ex);
            }

        }

        /*Registro REG: C171
        Texto fixo contendo "C171".
        Número do tanque onde foi armazenado o combustível
        Quantidade de combustível faturada, em litros (l) na temperatura de 20ºC.
        */
        public static void writeRegistroC171(StreamWriter file, List<RegistroC171> lr)
        {
            try
            {
                // The tank records are written in list order, under the current item.
                foreach (RegistroC171 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N164;
                        sb.writeSPEDField(reg.NUM_TANQUE_002);//N165;
                        sb.writeSPEDField(reg.QTDE_003);//N166;                       

                        file.WriteLine(sb);                                          
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        /*Registro REG: C172
        Valor da base de cálculo do ISSQN
        Alíquota do ISSQN
        Valor do ISSQN
        */
        public static void writeRegistroC172(StreamWriter file, RegistroC172 reg)
        {
            try
            {
                // C172 is a single optional record for each item.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();

                    sb.writeSPEDField(reg.REG_001, true, 4);//N165;
                    sb.writeSPEDField(reg.VL_BC_ISSQN_002);//N166;
                    sb.writeSPEDField(reg.ALIQ_ISSQN_003);//N167;
                    sb.writeSPEDField(reg.VL_ISSQN_004);//N168;

                    file.WriteLine(sb);                                               
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }


        /*
        Registro REG: C173
        Texto fixo contendo "C173"
        Lote do medicamento
        Quantidade de item
        Data de fabricação
        Data de validade
        Indicador de medicamento 0 = Medicamento novo 1 = Medicamento usado
        Tipo de Produto 0 = Medicamento,1 = Substância ativa,2 = Matéria-prima farmacêutica,3 = Correlato
        Valor máximo permitido para comercialização do medicamento, informado pela CMED/ANVISA.
        */
        public static void writeRegistroC173(StreamWriter file, List<RegistroC173> lr)
        {
            try
            {
                // The medicine records are written in list order, under the current item.
                foreach (RegistroC173 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N169;
                        sb.writeSPEDField(reg.LOTE_MED_002);//N170;
                        sb.writeSPEDField(reg.QTD_ITEM_003);//N171;
                        sb.writeSPEDField(reg.DT_FAB_004);//N172;
                        sb.writeSPEDField(reg.DT_VAL_005);//N173;
                        sb.writeSPEDField(reg.IND_MED_006);//N174;
                        sb.writeSPEDField(reg.TP_PROD_007);//N175;
                        sb.writeSPEDField(reg.VL_TAB_MAX_008);//N176;

                        file.WriteLine(sb);                                             
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }

        }

        /*
        Registro REG: C174
        Texto fixo contendo "C174"
        Código do Fabricante. = Origem: Registro 0500
        Número do arma = Número da arma de fogo (cano longo ou arma de porte) foi registrado no Comando do Exército
        Descrição Complementar . = Descrição complementar do campo 04.
        */
        public static void writeRegistroC174(StreamWriter file, List<RegistroC174> lr)
        {
            try
            {
                // The firearm records are written in list order, under the current item.
                foreach (RegistroC174 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N177;
                        sb.writeSPEDField(reg.IND_ARM_002);//N178;
                        sb.writeSPEDField(reg.NUM_ARM_003);//N179;
                        sb.writeSPEDField(reg.DESCR_COMPL_004);//N180;

                        file.WriteLine(sb);                                               
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }

        }

        /*
        Registro REG: C175
        Texto fixo contendo "C175"
        Indicador de veículo a venda:0 = Veículos Novos;1 = Veículos usados
        CNPJ = CNPJ da concessionária
        UF
        Número do chassi do veículo
        */
        public static void writeRegistroC175(StreamWriter file, List<RegistroC175> lr)
        {
            try
            {
                // The vehicle records are written in list order, under the current item.
                foreach (RegistroC175 reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.writeSPEDField(reg.REG_001, true, 4);//N181;
                        sb.writeSPEDField(reg.IND_VEIC_OPER_002);//N182;
                        sb.writeSPEDField(reg.CNPJ_003);//N183;
                        sb.writeSPEDField(reg.UF_004);//N184;
                        sb.writeSPEDField(reg.CHASSI_VEIC_005);//N185;

                        file.WriteLine(sb);                                             
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here ends the C175 lines for this item only. The caller then goes on
                // with C176.
                SpedBLL.customException(lr, ex);
            }
        }

    }
}
