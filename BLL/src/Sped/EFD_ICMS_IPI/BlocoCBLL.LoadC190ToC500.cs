/*
 * Builds child records for block C of an EFD ICMS/IPI bookkeeping file and attaches each one to
 * its parent record or to the block. Only C190 and C195 are filled from data. C190 totals the C170
 * item lines of a C100 by tax situation, CFOP and ICMS rate, and C195 copies complement text from
 * the movement's products. Every other loader adds one record whose text fields are empty strings
 * and whose decimal fields are 0. A parent loader fills its children before it adds the parent to
 * its list. Each method wraps its body in try/catch and passes the target collection and the
 * exception to SpedBLL.customException.
 */
using System;
using System.Linq;
using Entity;
using Entity.Sped.EFD_ICMS_IPI;
using Util;
using Util.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    internal partial class BlocoCBLL
    {
        #region --> Static Methods
        /// <summary>
        /// Registro Pai é o Registro C100.
        /// Carrega somente os Registros do tipo C190 de acordo com o agrupamento definido no parâmetro "rC".
        /// Este carregamento esta separado em outro método, pois é que primeiro vai ser realizada a leitura dos Registros C170, para depois os agrupar.
        /// </summary>
        /// <param rC="RegistroC100"></param>
        private static void loadRegistroC190(RegistroC100 rC)
        {
            // rC.C170 must already hold the item records, because this method only regroups them.
            // If C170 is empty, C190 becomes an empty list. If reading C170 throws, the exception
            // is handed to customException together with rC.C190.
            try
            {
                // The grouping key is an anonymous type, so items fall into the same group only
                // when CST, CFOP and rate all match by value. Each later Select wraps the previous
                // object in a new one under the name "a". That is why the final projection needs
                // seven ".a" hops to reach the group and fewer hops for each newer total. Every
                // Sum runs over the same group. For example, items (CST 00, CFOP 5102, 18, VL_ITEM
                // 100) and (00, 5102, 18, 50) give one C190 with VL_OPR_005 = 150. A third item
                // with CFOP 5405 gives a second C190. COD_OBS_012 is always left empty.
                var registrosC190 = rC.C170
                                     .GroupBy(aliquotas => new { aliquotas.CST_ICMS_010, aliquotas.CFOP_011, aliquotas.ALIQ_ICMS_014 }, 
                                              aliquotas => new { aliquotas })
                                     .Select(gp => new { gp,
                                                         VL_OPR = gp.Sum(i => i.aliquotas.VL_ITEM_007) })
                                     .Select(a => new { a,
                                                        VL_BC_ICMS = a.gp.Sum(i => i.aliquotas.VL_BC_ICMS_013) })
                                     .Select(a => new { a,
                                                        VL_ICMS = a.a.gp.Sum(i => i.aliquotas.VL_ICMS_015) })
                                     .Select(a => new { a,
                                                        VL_BC_ICMS_ST = a.a.a.gp.Sum(i => i.aliquotas.VL_BC_ICMS_ST_016) })
                                     .Select(a => new { a,
                                                        VL_ICMS_ST = a.a.a.a.gp.Sum(i => i.aliquotas.VL_ICMS_ST_018) })
                                     .Select(a => new { a,
                                                        VL_RED_BC = a.a.a.a.a.gp.Sum(i => i.aliquotas.VL_RED_BC) })
                                     .Select(a => new { a,
                                                        VL_IPI = a.a.a.a.a.a.gp.Sum(i => i.aliquotas.VL_IPI_024) })
                                     .Select(a => new RegistroC190()
                                     {
                                         REG_001 = "C190",
                                         CST_ICMS_002 = a.a.a.a.a.a.a.gp.Key.CST_ICMS_010,
                                         CFOP_003 = a.a.a.a.a.a.a.gp.Key.CFOP_011,
                                         ALIQ_ICMS_004 = a.a.a.a.a.a.a.gp.Key.ALIQ_ICMS_014,
                                         VL_OPR_005 = a.a.a.a.a.a.a.VL_OPR,
                                         VL_BC_ICMS_006 = a.a.a.a.a.a.VL_BC_ICMS,
                                         VL_ICMS_007 = a.a.a.a.a.VL_ICMS,
                                         VL_BC_ICMS_ST_008 = a.a.a.a.VL_BC_ICMS_ST,
                                         VL_ICMS_ST_009 = a.a.a.VL_ICMS_ST,
                                         VL_RED_BC_010 = a.a.VL_RED_BC,
                                         VL_IPI_011 = a.VL_IPI,
                                         COD_OBS_012 = string.Empty
                                     });
                // The LINQ query is deferred, so the grouping and every Sum actually run here,
                // still inside the try. Assigning the list replaces any C190 records already on rC
                // rather than appending to them.
                rC.C190 = registrosC190.ToList();
            }
            catch (Exception ex) { SpedBLL.customException(rC.C190, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C100.
        /// Carrega o Registro C195 somente se o mesmo for uma operação de entrada/saída.
        /// </summary>
        /// <param rC="RegistroC100"></param>
        /// <param mov="Movimento"></param>
        private static void loadRegistroC195(RegistroC100 rC, Movimento mov)
        {
            // Records are appended to rC.C195, so that collection must already exist. Calling this
            // method twice for the same C100 adds the complements twice.
            try
            {
                //Produtos de um movimento do tipo de operação entrada/saída
                foreach (Movimento_Produto prod in mov.ProdutosOnlyEntradaSaida)
                {
                    // Only products with a positive Indice_Complemento produce a record. A value
                    // of zero or below is skipped.
                    if (prod.Indice_Complemento > 0)
                    {
                        // The complement index becomes COD_OBS_002. The text goes through
                        // removeCaracteresEspeciaisSPED before it is stored in TXT_COMPL_003.
                        RegistroC195 C195 = new RegistroC195()
                        {
                            REG_001 = "C195",
                            COD_OBS_002 = prod.Indice_Complemento,
                            TXT_COMPL_003 = prod.Complemento.removeCaracteresEspeciaisSPED()
                        };
                        // No check for duplicates is made. Two products that share the same
                        // Indice_Complemento produce two C195 records with the same COD_OBS_002.
                        rC.C195.Add(C195);
                    }
                }
            }
            catch (Exception ex) { SpedBLL.customException(rC.C195, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C195.
        /// </summary>
        /// <param rC="RegistroC195"></param>
        private static void loadRegistroC197(RegistroC195 rC)
        {
            // Nothing is read from the C195 parent. A single C197 is built with empty text fields
            // and VL_ICMS_007 set to 0.
            try
            {
                RegistroC197 C197 = new RegistroC197()
                {
                    REG_001 = "C197",
                    COD_AJ_002 = String.Empty,
                    DESCR_COMPL_AJ_003 = String.Empty,
                    COD_ITEM_004 = String.Empty,
                    VL_BC_ICMS_005 = String.Empty,
                    ALIQ_ICMS_006 = String.Empty,
                    VL_ICMS_007 = 0m,
                    VL_OUTROS_008 = String.Empty
                };
                // The record is appended rather than assigned, so each call adds one more
                // identical C197 to the parent.
                rC.C197.Add(C197);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C197, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro Bloco C.
        /// </summary>
        /// <param bC="BlocoC"></param>
        private static void loadRegistroC300(BlocoC bC)
        {
            // This builds a C300 whose fields are all empty. It attaches one C310 and one C320
            // (which carries one C321), then adds the C300 to the block.
            try
            {
                RegistroC300 C300 = new RegistroC300()
                {
                    REG_001 = "C300",
                    COD_MOD_002 = String.Empty,
                    SER_003 = String.Empty,
                    SUB_004 = String.Empty,
                    NUM_DOC_INI_005 = String.Empty,
                    NUM_DOC_FIN_006 = String.Empty,
                    DT_DOC_007 = String.Empty,
                    VL_DOC_008 = String.Empty,
                    VL_PIS_009 = String.Empty,
                    VL_COFINS_010 = String.Empty,
                    COD_CTA_011 = String.Empty
                };
                // The children are attached to the new C300 before it is added to bC.C300. An
                // exception inside either child loader is caught by that child's own try block,
                // with its own collection.
                loadRegistroC310(C300); //6.2.2 - Documentos Cancelados
                loadRegistroC320(C300);//6.2.3 - Documento Regulares
                // The parent is appended only after both child loaders return.
                bC.C300.Add(C300);
            }
            catch (Exception ex) { SpedBLL.customException(bC.C300, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C300.
        /// </summary>
        /// <param rC="RegistroC300"></param>
        private static void loadRegistroC310(RegistroC300 rC)
        {
            // This adds one C310 whose cancelled-document number is empty.
            try
            {
                RegistroC310 C310 = new RegistroC310()
                {
                    REG_001 = "C310",
                    NUM_DOC_CANC_002 = String.Empty
                };
                rC.C310.Add(C310);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C310, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C300.
        /// </summary>
        /// <param rC="RegistroC300"></param>
        private static void loadRegistroC320(RegistroC300 rC)
        {
            // This builds a C320 with empty fields and VL_ICMS_007 set to 0, then nests one empty
            // C321 under it before appending it to the C300.
            try
            {
                RegistroC320 C320 = new RegistroC320()
                {
                    REG_001 = "C320",
                    CST_ICMS_002 = String.Empty,
                    CFOP_003 = String.Empty,
                    ALIQ_ICMS_004 = String.Empty,
                    VL_OPR_005 = String.Empty,
                    VL_BC_ICMS_006 = String.Empty,
                    VL_ICMS_007 = 0m,
                    VL_RED_BC_008 = String.Empty,
                    COD_OBS_009 = String.Empty
                };
                //ItensDoc 6.2.3.1
                loadRegistroC321(C320);
                // C321 is already attached at this point, because loadRegistroC321 runs before the
                // append.
                rC.C320.Add(C320);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C320, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C320.
        /// </summary>
        /// <param rC="RegistroC320"></param>
        private static void loadRegistroC321(RegistroC320 rC)
        {
            // This adds one C321 whose fields are all empty strings.
            try
            {
                RegistroC321 C321 = new RegistroC321()
                {
                    REG_001 = "C321",
                    COD_ITEM_002 = String.Empty,
                    QTD_003 = String.Empty,
                    UNID_004 = String.Empty,
                    VL_ITEM_005 = String.Empty,
                    VL_DESC_006 = String.Empty,
                    VL_BC_ICMS_007 = String.Empty,
                    VL_ICMS_008 = String.Empty,
                    VL_PIS_009 = String.Empty,
                    VL_COFINS_010 = String.Empty
                };
                rC.C321.Add(C321);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C321, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro Bloco C.
        /// </summary>
        /// <param bC="BlocoC"></param>
        private static void loadRegistroC350(BlocoC bC)
        {
            // This builds an empty C350, loads one C370 and one C390 into it, and then appends it
            // to the block.
            try
            {
                RegistroC350 C350 = new RegistroC350()
                {
                    REG_001 = "C350",
                    SER_002 = String.Empty,
                    SUB_SER_003 = String.Empty,
                    NUM_DOC_004 = String.Empty,
                    DT_DOC_005 = String.Empty,
                    CNPJ_CPF_006 = String.Empty,
                    VL_MERC_007 = String.Empty,
                    VL_DOC_008 = String.Empty,
                    VL_DESC_009 = String.Empty,
                    VL_PIS_010 = String.Empty,
                    VL_COFINS_011 = String.Empty,
                    COD_CTA_012 = String.Empty
                };
                // The C370 and C390 records go into separate collections on C350, so their
                // relative order only affects the sequence of calls.
                loadRegistroC370(C350);//6.2.6 - Cupom Fiscal (Modelo 2) – Itens do Documento
                loadRegistroC390(C350);//6.2.7 - Cupom Fiscal (Modelo 2) – Analítico do Documento
                // The C350 is appended after both children are attached.
                bC.C350.Add(C350);
            }
            catch (Exception ex) { SpedBLL.customException(bC.C350, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C350.
        /// </summary>
        /// <param rC="RegistroC350"></param>
        private static void loadRegistroC370(RegistroC350 rC)
        {
            // This adds one C370 item record with empty number, code, quantity, unit and values.
            try
            {
                RegistroC370 C370 = new RegistroC370()
                {
                    REG_001 = "C370",
                    NUM_ITEM_002 = String.Empty,
                    COD_ITEM_003 = String.Empty,
                    QTD_004 = String.Empty,
                    UNID_005 = String.Empty,
                    VL_ITEM_006 = String.Empty,
                    VL_DESC_007 = String.Empty
                };
                rC.C370.Add(C370);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C370, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C350.
        /// </summary>
        /// <param rC="RegistroC350"></param>
        private static void loadRegistroC390(RegistroC350 rC)
        {
            // This adds one C390 with empty fields and VL_ICMS_007 set to 0.
            try
            {
                RegistroC390 C390 = new RegistroC390()
                {
                    REG_001 = "C390",
                    CST_ICMS_002 = String.Empty,
                    CFOP_003 = String.Empty,
                    ALIQ_ICMS_004 = String.Empty,
                    VL_OPR_005 = String.Empty,
                    VL_BC_ICMS_006 = String.Empty,
                    VL_ICMS_007 = 0m,
                    VL_RED_BC_008 = String.Empty,
                    COD_OBS_009 = String.Empty
                };
                rC.C390.Add(C390);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C390, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro Bloco C.
        /// </summary>
        /// <param bC="BlocoC"></param>
        private static void loadRegistroC400(BlocoC bC)
        {
            // This builds an empty C400 and fills one C405 beneath it before appending the C400 to
            // the block. C405 in turn carries the C410, C420/C425, C460/C465/C470 and C490
            // records.
            try
            {
                RegistroC400 C400 = new RegistroC400()
                {
                    REG_001 = "C400",
                    COD_MOD_002 = String.Empty,
                    ECF_MOD_003 = String.Empty,
                    ECF_FAB_004 = String.Empty
                    ,ECF_CX_005 = String.Empty
                };
                // The whole C405 subtree is built before the C400 is added to bC.C400.
                loadRegistroC405(C400); //6.2.10 - Cupom Fiscal Emitido por ECF (Códigos 2B e 2D) – Redução Z
                bC.C400.Add(C400);
            }
            catch (Exception ex) { SpedBLL.customException(bC.C400, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C400.
        /// </summary>
        /// <param rC="RegistroC400"></param>
        private static void loadRegistroC405(RegistroC400 rC)
        {
            // This builds an empty C405 and attaches one record of each child kind to it before
            // appending it to the C400.
            try
            {
                RegistroC405 C405 = new RegistroC405()
                 {
                     REG_001 = "C405",
                     DT_DOC_002 = String.Empty,
                     CRO_003 = String.Empty,
                     CRZ_004 = String.Empty,
                     NUM_COO_FIN_005 = String.Empty,
                     GT_FIN_006 = String.Empty,
                     VL_BRT_007 = String.Empty
                 };
                // C410 is stored in a single property and is not appended to a list. Every other
                // child loader of C405 appends to a collection.
                loadRegistroC410(C405);//6.2.11 - Cupom Fiscal Emitido por ECF (Códigos 2B e 2D) PIS e Cofins Totalizados no Dia
                loadRegistroC420(C405);//6.2.12 - Cupom Fiscal Emitido por ECF (Códigos 2B e 2D) – Registro dos Totalizadores Parciais da Redução Z
                loadRegistroC460(C405); //6.2.14 - Documento Fiscal Emitido por ECF Diferente do Cupom Fiscal (Código 2C)
                loadRegistroC490(C405); //Registro Analítico do Movimento Diário
                // The C405 is appended only after all four child loaders have run.
                rC.C405.Add(C405);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C405, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C405.
        /// </summary>
        /// <param rC="RegistroC405"></param>
        private static void loadRegistroC410(RegistroC405 rC)
        {
            // This creates a C410 with empty PIS and COFINS values.
            try
            {
                RegistroC410 C410 = new RegistroC410()
                {
                    REG_001 = "C410",
                    VL_PIS_002 = String.Empty,
                    VL_COFINS_003 = String.Empty
                };
                // This is an assignment, so calling the method again replaces the existing C410
                // instead of adding a second one.
                rC.C410 = C410;
            }
            catch (Exception ex) { SpedBLL.customException(rC.C410, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C405.
        /// </summary>
        /// <param rC="RegistroC405"></param>
        private static void loadRegistroC420(RegistroC405 rC)
        {
            // This builds an empty C420 and nests one empty C425 under it before appending it to
            // the C405.
            try
            {
                RegistroC420 C420 = new RegistroC420()
                {
                    REG_001 = "C420",
                    COD_TOT_PAR_002 = String.Empty,
                    VLR_ACUM_TOT_003 = String.Empty,
                    NR_TOT_004 = String.Empty,
                    DESCR_NR_TOT_005 = String.Empty
                };
                // The child C425 is loaded first so the C420 is complete when it joins rC.C420.
                loadRegistroC425(C420);
                rC.C420.Add(C420);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C420, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C420.
        /// </summary>
        /// <param rC="RegistroC420"></param>
        private static void loadRegistroC425(RegistroC420 rC)
        {
            // This adds one C425 with empty item code, quantity, unit and values.
            try
            {
                RegistroC425 C425 = new RegistroC425()
                {
                    REG_001 = "C425",
                    COD_ITEM_002 = String.Empty,
                    QTD_003 = String.Empty,
                    UNID_004 = String.Empty,
                    VL_ITEM_005 = String.Empty,
                    VL_PIS_006 = String.Empty,
                    VL_COFINS_007 = String.Empty
                };
                rC.C425.Add(C425);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C425, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C405.
        /// </summary>
        /// <param rC="RegistroC405"></param>
        private static void loadRegistroC460(RegistroC405 rC)
        {
            // This builds an empty C460, attaches one C465 and one C470, and then appends it to
            // the C405.
            try
            {
                RegistroC460 C460 = new RegistroC460()
                {
                    REG_001 = "C460",
                    COD_MOD_002 = String.Empty,
                    COD_SIT_003 = String.Empty,
                    NUM_DOC_004 = String.Empty,
                    DT_DOC_005 = String.Empty,
                    VL_DOC_006 = String.Empty,
                    VL_PIS_007 = String.Empty,
                    VL_COFINS_008 = String.Empty,
                    CPF_CNPJ_009 = String.Empty,
                    NOM_ADQ_010 = String.Empty
                };
                // C465 is set as a single property, while C470 is appended to a list.
                loadRegistroC465(C460); // 6.2.15 - Complemento do Cupom Fiscal Eletrônico - CF-e (Código 60)
                loadRegistroC470(C460); // Itens do Documento
                // The C460 is appended after both of its children are attached.
                rC.C460.Add(C460);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C460, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C460.
        /// </summary>
        /// <param rC="RegistroC460"></param>
        private static void loadRegistroC465(RegistroC460 rC)
        {
            // This creates a C465 with an empty key and an empty CCF number.
            try
            {
                RegistroC465 C465 = new RegistroC465()
                {
                    REG_001 = "C465",
                    CHV_CFE_002 = String.Empty,
                    NUM_CCF_003 = String.Empty
                };
                // This is an assignment, so a repeated call replaces the existing C465.
                rC.C465 = C465;
            }
            catch (Exception ex) { SpedBLL.customException(rC.C465, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro C460.
        /// </summary>
        /// <param rC="RegistroC460"></param>
        private static void loadRegistroC470(RegistroC460 rC)
        {
            // This adds one C470 whose fields are all empty strings.
            try
            {
                RegistroC470 C470 = new RegistroC470()
                {
                    REG_001 = "C470",
                    COD_ITEM_002 = String.Empty,
                    QTD_003 = String.Empty,
                    QTD_CANC_004 = String.Empty,
                    UNID_005 = String.Empty,
                    VL_ITEM_006 = String.Empty,
                    CST_ICMS_007 = String.Empty,
                    CFOP_008 = String.Empty,
                    ALIQ_ICMS_009 = String.Empty,
                    VL_PIS_010 = String.Empty,
                    VL_COFINS_011 = String.Empty
                };
                rC.C470.Add(C470);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C470, ex); }
        }
        /// <summary>
        /// 6.2.17 - Registro Analítico do Movimento Diário (Código 2D)
        /// Registro Pai é o Registro C405.
        /// </summary>
        /// <param rC="RegistroC405"></param>
        private static void loadRegistroC490(RegistroC405 rC)
        {
            // This adds one C490 with empty fields and VL_ICMS_007 set to 0.
            try
            {
                RegistroC490 C490 = new RegistroC490()
                {
                    REG_001 = "C490",
                    CST_ICMS_002 = String.Empty,
                    CFOP_003 = String.Empty,
                    ALIQ_ICMS_004 = String.Empty,
                    VL_OPR_005 = String.Empty,
                    VL_BC_ICMS_006 = String.Empty,
                    VL_ICMS_007 = 0m,
                    COD_OBS_008 = String.Empty
                };
                // The record is appended to rC.C490, so each call adds another C490.
                rC.C490.Add(C490);
            }
            catch (Exception ex) { SpedBLL.customException(rC.C490, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro Bloco C.
        /// </summary>
        /// <param bC="BlocoC"></param>
        private static void loadRegistroC495(BlocoC bC)
        {
            // C495 hangs directly on the block. It is built with empty fields and has no child
            // loaders.
            try
            {
                RegistroC495 C495 = new RegistroC495()
                {
                    REG_001 = "C495",
                    ALIQ_ICMS_002 = String.Empty,
                    COD_ITEM_003 = String.Empty,
                    QTD_004 = String.Empty,
                    QTD_CANC_005 = String.Empty,
                    UNID_006 = String.Empty,
                    VL_ITEM_007 = String.Empty,
                    VL_DESC_008 = String.Empty,
                    VL_CANC_009 = String.Empty,
                    VL_ACMO_010 = String.Empty,
                    VL_BC_ICMS_011 = String.Empty,
                    VL_ICMS_012 = String.Empty,
                    VL_ISEN_013 = String.Empty,
                    VL_NT_014 = String.Empty,
                    VL_ICMS_ST_015 = String.Empty
                };
                // This appends one C495 to bC.C495.
                bC.C495.Add(C495);
            }
            catch (Exception ex) { SpedBLL.customException(bC.C495, ex); }
        }
        /// <summary>
        /// Registro Pai é o Registro Bloco C.
        /// O registro C500 é o Pai para os registros C510 e C590.
        /// </summary>
        /// <param bC="BlocoC"></param>
        private static void loadRegistroC500(BlocoC bC)
        {
            // This builds a C500 with empty text fields and COD_SIT_006 set to 0, loads its C510
            // and C590 children, and then appends it to the block.
            try
            {
                RegistroC500 C500 = new RegistroC500()
                {
                    REG_001 = "C500",
                    IND_OPER_002 = String.Empty,
                    IND_EMIT_003 = String.Empty,
                    COD_PART_004 = String.Empty,
                    COD_MOD_005 = String.Empty,
                    COD_SIT_006 = 0,
                    SER_007 = String.Empty,
                    SUB_008 = String.Empty,
                    COD_CONS_009 = String.Empty,
                    NUM_DOC_010 = String.Empty,
                    DT_DOC_011 = String.Empty,
                    DT_E_S_012 = String.Empty,
                    VL_DOC_013 = String.Empty,
                    VL_DESC_014 = String.Empty,
                    VL_FORN_015 = String.Empty,
                    VL_SERV_NT_016 = String.Empty,
                    VL_TERC_017 = String.Empty,
                    VL_DA_018 = String.Empty,
                    VL_BC_ICMS_019 = String.Empty,
                    VL_ICMS_020 = String.Empty,
                    VL_BC_ICMS_ST_021 = String.Empty,
                    VL_ICMS_ST_022 = String.Empty,
                    COD_INF_023 = String.Empty,
                    VL_PIS_024 = String.Empty,
                    VL_COFINS_025 = String.Empty,
                    TP_LIGACAO_026 = String.Empty,
                    COD_GRUPO_TENSAO_027 = String.Empty
                };
                // The C510 and C590 children are attached to the new C500 before it is added to
                // bC.C500.
                loadRegistroC510(C500);
                loadRegistroC590(C500);
                // The C500 is appended only after both child loaders return.
                bC.C500.Add(C500);
            }
            catch (Exception ex) { SpedBLL.customException(bC.C500, ex); }
        }
        #endregion
    }
}
