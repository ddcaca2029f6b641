/*
 * Writes SPED EFD ICMS/IPI block C records C176 through C400 to a text stream, one line per
 * record. Each writer starts a fresh StringBuilder, passes the record's fields to the
 * writeSPEDField extension in the order of their numeric suffixes, and emits the result with
 * WriteLine. A record whose REG_001 fails isNotEmpty produces no line. The writers for C195, C300,
 * C320, C350 and C400 call their child writers right after their own line, so child lines sit
 * directly beneath their parent. Every method catches any exception and passes it, with the list
 * or record being written, to SpedBLL.customException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Entity.Sped.EFD_ICMS_IPI;
using Util;
using Util.Extensions;
using Entity;

namespace BLL.Sped.EFD_ICMS_IPI
{
    partial class BlocoCBLL
    {

        #region WriteRegistro

        /// <summary>
        /// Writes one C176 line per element of lr, in list order. The try block encloses the whole
        /// loop, so an exception on one element jumps to the catch and the remaining elements are
        /// not written. Lines already sent to the stream stay there. A null lr throws at the
        /// foreach and reaches the same handler.
        /// </summary>
        public static void writeRegistroC176(StreamWriter file, List<RegistroC176> lr)
        {
            //C176 Ressarcimento de ICMS e Fundo de Combate à Pobreza em Operações com ST.
            try
            {

                foreach (RegistroC176 r in lr)
                {
                    // REG_001 acts as the presence check for the whole record. An element that
                    // fails isNotEmpty is skipped without writing anything, and its other fields
                    // are never read.
                    if (r.REG_001.isNotEmpty())
                    {
                        // A new builder for each record keeps one record's fields from carrying
                        // over into the next line.
                        StringBuilder registro = new StringBuilder();

                        // The register code is always written first, with the extra arguments true
                        // and 4; every REG_001 call in these writers uses that same pair. The 25
                        // data fields that follow use the plain overload, in suffix order 002 to
                        // 026, and that call order sets their order on the line.
                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.COD_MOD_ULT_E_002);
                        registro.writeSPEDField(r.NUM_DOC_ULT_E_003);
                        registro.writeSPEDField(r.SER_ULT_E_004);
                        registro.writeSPEDField(r.DT_ULT_E_005);
                        registro.writeSPEDField(r.COD_PART_ULT_E_006);
                        registro.writeSPEDField(r.QUANT_ULT_E_007);
                        registro.writeSPEDField(r.VL_UNIT_ULT_E_008);
                        registro.writeSPEDField(r.VL_UNIT_BC_ST_009);
                        registro.writeSPEDField(r.CHAVE_NFE_ULT_E_010);
                        registro.writeSPEDField(r.NUM_ITEM_ULT_E_011);
                        registro.writeSPEDField(r.VL_UNIT_BC_ICMS_ULT_E_012);
                        registro.writeSPEDField(r.ALIQ_ICMS_ULT_E_013);
                        registro.writeSPEDField(r.VL_UNIT_LIMITE_BC_ICMS_ULT_E_014);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_ULT_E_015);
                        registro.writeSPEDField(r.ALIQ_ST_ULT_E_016);
                        registro.writeSPEDField(r.VL_UNIT_RES_017);
                        registro.writeSPEDField(r.COD_RESP_RET_018);
                        registro.writeSPEDField(r.COD_MOT_RES_019);
                        registro.writeSPEDField(r.CHAVE_NFE_RET_020);
                        registro.writeSPEDField(r.COD_PART_NFE_RET_021);
                        registro.writeSPEDField(r.SER_NFE_RET_022);
                        registro.writeSPEDField(r.NUM_NFE_RET_023);
                        registro.writeSPEDField(r.ITEM_NFE_RET_024);
                        registro.writeSPEDField(r.COD_DA_025);
                        registro.writeSPEDField(r.NUM_DA_026);


                        // WriteLine writes the builder's text followed by the writer's line
                        // terminator, so each record ends up as exactly one line of the file.
                        file.WriteLine(registro);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                // The handler receives the whole list rather than the failing element, so it gets
                // lr but not the position of the element that raised the exception.
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Writes a single C177 record rather than a list, so at most one line comes out. A null
        /// reg throws when REG_001 is read, and that exception goes to customException together
        /// with reg.
        /// </summary>
        public static void writeRegistroC177(StreamWriter file, RegistroC177 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder registro = new StringBuilder();

                    // The register code comes first, then the two data fields 002 and 003 in
                    // suffix order.
                    registro.writeSPEDField(reg.REG_001, true, 4);
                    registro.writeSPEDField(reg.COD_SELO_IPI_002);
                    registro.writeSPEDField(reg.QT_SELO_IPI_003);


                    file.WriteLine(registro);
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(reg, exEspecifica);
            }
        }

        /// <summary>
        /// Same single-record pattern as writeRegistroC177, with three data fields, 002 to 004,
        /// after the register code. At most one line is written per call.
        /// </summary>
        public static void writeRegistroC178(StreamWriter file, RegistroC178 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder registro = new StringBuilder();

                    registro.writeSPEDField(reg.REG_001, true, 4);
                    registro.writeSPEDField(reg.CL_ENQ_002);
                    registro.writeSPEDField(reg.VL_UNID_003);
                    registro.writeSPEDField(reg.QUANT_PAD_004);


                    file.WriteLine(registro);
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(reg, exEspecifica);
            }
        }

        /// <summary>
        /// Single-record writer for C179 with five data fields, 002 to 006, all using the plain
        /// writeSPEDField overload.
        /// </summary>
        public static void writeRegistroC179(StreamWriter file, RegistroC179 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder registro = new StringBuilder();

                    registro.writeSPEDField(reg.REG_001, true, 4);
                    registro.writeSPEDField(reg.BC_ST_ORIG_DEST_002);
                    registro.writeSPEDField(reg.ICMS_ST_REP_003);
                    registro.writeSPEDField(reg.ICMS_ST_COMPL_004);
                    registro.writeSPEDField(reg.BC_RET_005);
                    registro.writeSPEDField(reg.ICMS_RET_006);


                    file.WriteLine(registro);
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(reg, exEspecifica);
            }
        }

        /// <summary>
        /// Single-record writer for C180 with ten data fields, 002 to 011. If REG_001 fails
        /// isNotEmpty, the call writes nothing.
        /// </summary>
        public static void writeRegistroC180(StreamWriter file, RegistroC180 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder registro = new StringBuilder();

                    registro.writeSPEDField(reg.REG_001, true, 4);
                    registro.writeSPEDField(reg.COD_RESP_RET_002);
                    registro.writeSPEDField(reg.QUANT_CONV_003);
                    registro.writeSPEDField(reg.UNID_004);
                    registro.writeSPEDField(reg.VL_UNIT_CONV_005);
                    registro.writeSPEDField(reg.VL_UNIT_ICMS_OP_CONV_006);
                    registro.writeSPEDField(reg.VL_UNIT_BC_ICMS_ST_CONV_007);
                    registro.writeSPEDField(reg.VL_UNIT_ICMS_ST_CONV_008);
                    registro.writeSPEDField(reg.VL_UNIT_FCP_ST_CONV_009);
                    registro.writeSPEDField(reg.COD_DA_010);
                    registro.writeSPEDField(reg.NUM_DA_011);

                    // One line per call; the caller decides where in the file this line lands.
                    file.WriteLine(registro);
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(reg, exEspecifica);
            }
        }

        /// <summary>
        /// List writer for C181. It follows the same loop as writeRegistroC176: skip elements with
        /// an empty REG_001, and stop the whole list at the first exception.
        /// </summary>
        public static void writeRegistroC181(StreamWriter file, List<RegistroC181> lr)
        {
            try
            {

                foreach (RegistroC181 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        // After the register code come twenty data fields, 002 to 021, all through
                        // the plain overload. A new field must be inserted at its suffix position
                        // to keep the line order.
                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.COD_MOT_REST_COMPL_002);
                        registro.writeSPEDField(r.QUANT_CONV_003);
                        registro.writeSPEDField(r.UNID_004);
                        registro.writeSPEDField(r.COD_MOD_SAIDA_005);
                        registro.writeSPEDField(r.SERIE_SAIDA_006);
                        registro.writeSPEDField(r.ECF_FAB_SAIDA_007);
                        registro.writeSPEDField(r.NUM_DOC_SAIDA_008);
                        registro.writeSPEDField(r.CHV_DFE_SAIDA_009);
                        registro.writeSPEDField(r.DT_DOC_SAIDA_010);
                        registro.writeSPEDField(r.NUM_ITEM_SAIDA_011);
                        registro.writeSPEDField(r.VL_UNIT_CONV_SAIDA_012);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA_013);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA_014);
                        registro.writeSPEDField(r.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA_015);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA_016);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_OP_CONV_SAIDA_017);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_ST_CONV_REST_018);
                        registro.writeSPEDField(r.VL_UNIT_FCP_ST_CONV_REST_019);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_ST_CONV_COMPL_020);
                        registro.writeSPEDField(r.VL_UNIT_FCP_ST_CONV_COMPL_021);

                        file.WriteLine(registro);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// List writer for C185 with fifteen data fields, 002 to 016. Elements are written in the
        /// list's own order, with no sorting.
        /// </summary>
        public static void writeRegistroC185(StreamWriter file, List<RegistroC185> lr)
        {
            try
            {

                foreach (RegistroC185 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.NUM_ITEM_002);
                        registro.writeSPEDField(r.COD_ITEM_003);
                        registro.writeSPEDField(r.CST_ICMS_004);
                        registro.writeSPEDField(r.CFOP_005);
                        registro.writeSPEDField(r.COD_MOT_REST_COMPL_006);
                        registro.writeSPEDField(r.QUANT_CONV_007);
                        registro.writeSPEDField(r.UNID_008);
                        registro.writeSPEDField(r.VL_UNIT_CONV_009);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_NA_OPERACAO_CONV_010);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_OP_CONV_011);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_OP_ESTOQUE_CONV_012);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_ST_ESTOQUE_CONV_013);
                        registro.writeSPEDField(r.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_014);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_ST_CONV_REST_015);
                        registro.writeSPEDField(r.VL_UNIT_FCP_ST_CONV_REST_016);

                        file.WriteLine(registro);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// List writer for C186 with eighteen data fields, 002 to 019. It has the same skip and
        /// stop-on-exception behaviour as the other list writers.
        /// </summary>
        public static void writeRegistroC186(StreamWriter file, List<RegistroC186> lr)
        {
            try
            {

                foreach (RegistroC186 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.NUM_ITEM_002);
                        registro.writeSPEDField(r.COD_ITEM_003);
                        registro.writeSPEDField(r.CST_ICMS_004);
                        registro.writeSPEDField(r.CFOP_005);
                        registro.writeSPEDField(r.COD_MOT_REST_COMPL_006);
                        registro.writeSPEDField(r.QUANT_CONV_007);
                        registro.writeSPEDField(r.UNID_008);
                        registro.writeSPEDField(r.COD_MOD_ENTRADA_009);
                        registro.writeSPEDField(r.SERIE_ENTRADA_010);
                        registro.writeSPEDField(r.NUM_DOC_ENTRADA_011);
                        registro.writeSPEDField(r.CHV_DFE_ENTRADA_012);
                        registro.writeSPEDField(r.DT_DOC_ENTRADA_013);
                        registro.writeSPEDField(r.NUM_ITEM_ENTRADA_014);
                        registro.writeSPEDField(r.VL_UNIT_CONV_ENTRADA_015);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_OP_CONV_ENTRADA_016);
                        registro.writeSPEDField(r.VL_UNIT_BC_ICMS_ST_CONV_ENTRADA_017);
                        registro.writeSPEDField(r.VL_UNIT_ICMS_ST_CONV_ENTRADA_018);
                        registro.writeSPEDField(r.VL_UNIT_FCP_ST_CONV_ENTRADA_019);

                        file.WriteLine(registro);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Unlike the writers above, most C190 fields pass extra numeric arguments, so they go
        /// through other writeSPEDField overloads.
        /// </summary>
        public static void writeRegistroC190(StreamWriter file, List<RegistroC190> lr)
        {
            //C190 Registro Analítico
            try
            {

                foreach (RegistroC190 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        // CST_ICMS_002 and COD_OBS_012 pass false with 3 and 6. CFOP_003 passes 4,
                        // and the eight rate and amount fields pass 2. Each number belongs to its
                        // field, so keep it paired with that field when calls are moved or added.
                        registro.writeSPEDField(r.CST_ICMS_002, false, 3);
                        registro.writeSPEDField(r.CFOP_003, 4);
                        registro.writeSPEDField(r.ALIQ_ICMS_004, 2);
                        registro.writeSPEDField(r.VL_OPR_005, 2);
                        registro.writeSPEDField(r.VL_BC_ICMS_006, 2);
                        registro.writeSPEDField(r.VL_ICMS_007, 2);
                        registro.writeSPEDField(r.VL_BC_ICMS_ST_008, 2);
                        registro.writeSPEDField(r.VL_ICMS_ST_009, 2);
                        registro.writeSPEDField(r.VL_RED_BC_010, 2);
                        registro.writeSPEDField(r.VL_IPI_011, 2);
                        registro.writeSPEDField(r.COD_OBS_012, false, 6);

                        file.WriteLine(registro);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// For each C195 that passes the REG_001 check, its line is written first and then its own
        /// C197 children. All adjustments for one observation therefore come before the next C195
        /// line.
        /// </summary>
        public static void writeRegistroC195(StreamWriter file, List<RegistroC195> lr)
        {
            //C195 Observações do Lançamento Fiscal (código 01)
            try
            {

                foreach (RegistroC195 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        // COD_OBS_002 passes 0 and TXT_COMPL_003 passes false and 255, which
                        // selects two further writeSPEDField overloads.
                        registro.writeSPEDField(r.COD_OBS_002, 0);
                        registro.writeSPEDField(r.TXT_COMPL_003, false, 255);


                        file.WriteLine(registro);

                        // r.C197 is read without a null check. A null list throws at the foreach
                        // inside writeRegistroC197 and is handled first by that method's own
                        // catch. Whether this loop then goes on to the next C195 depends on what
                        // SpedBLL.customException does.
                        writeRegistroC197(file, r.C197);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Writes the C197 lines for one C195 parent. Among its fields, only VL_ICMS_007 passes 2;
        /// the rest, including the base and rate fields, use the plain overload.
        /// </summary>
        public static void writeRegistroC197(StreamWriter file, List<RegistroC197> lr)
        {
            //C197 Outras Obrigações Tributárias, Ajustes e Informações de Valores Provenientes de Documento Fiscal
            try
            {

                foreach (RegistroC197 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.COD_AJ_002);
                        registro.writeSPEDField(r.DESCR_COMPL_AJ_003);
                        registro.writeSPEDField(r.COD_ITEM_004);
                        registro.writeSPEDField(r.VL_BC_ICMS_005);
                        registro.writeSPEDField(r.ALIQ_ICMS_006);
                        registro.writeSPEDField(r.VL_ICMS_007, 2);
                        registro.writeSPEDField(r.VL_OUTROS_008);

                        file.WriteLine(registro);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Each C300 line is followed by all of its C310 lines and then all of its C320 lines. The
        /// C321 lines of each C320 appear under that C320.
        /// </summary>
        public static void writeRegistroC300(StreamWriter file, List<RegistroC300> lr)
        {
            //C300 Resumo Diário das Notas Fiscais de Venda a Consumidor (Códigos 02 e 2D)
            try
            {

                foreach (RegistroC300 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.COD_MOD_002);
                        registro.writeSPEDField(r.SER_003);
                        registro.writeSPEDField(r.SUB_004);
                        registro.writeSPEDField(r.NUM_DOC_INI_005);
                        registro.writeSPEDField(r.NUM_DOC_FIN_006);
                        registro.writeSPEDField(r.DT_DOC_007);
                        registro.writeSPEDField(r.VL_DOC_008);
                        registro.writeSPEDField(r.VL_PIS_009);
                        registro.writeSPEDField(r.VL_COFINS_010);
                        registro.writeSPEDField(r.COD_CTA_011);

                        file.WriteLine(registro);

                        // The C310 call must stay ahead of the C320 call. Swapping them would put
                        // the C320 and C321 lines before the C310 lines under the same C300.
                        writeRegistroC310(file, r.C310);
                        writeRegistroC320(file, r.C320);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Writes the C310 children of one C300, each holding a single data field after the
        /// register code.
        /// </summary>
        public static void writeRegistroC310(StreamWriter file, List<RegistroC310> lr)
        {
            //C310 Documentos Cancelados de Nota Fiscal de Venda a Consumidor (Código 02, 2D ou 60)
            try
            {

                foreach (RegistroC310 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.NUM_DOC_CANC_002);

                        file.WriteLine(registro);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Writes the C320 children of one C300. Each C320 line is immediately followed by its C321
        /// item lines, which gives three levels of nesting: C300, then C320, then C321.
        /// </summary>
        public static void writeRegistroC320(StreamWriter file, List<RegistroC320> lr)
        {
            //C320 Resumo Diário das Notas Fiscais de Venda a Consumidor (Códigos 02, 2D e 60)
            try
            {

                foreach (RegistroC320 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.CST_ICMS_002);
                        registro.writeSPEDField(r.CFOP_003);
                        registro.writeSPEDField(r.ALIQ_ICMS_004);
                        registro.writeSPEDField(r.VL_OPR_005);
                        registro.writeSPEDField(r.VL_BC_ICMS_006);
                        // VL_ICMS_007 is the only field in C320 that passes 2. The other rates and
                        // amounts use the plain overload, unlike the matching fields in C190.
                        registro.writeSPEDField(r.VL_ICMS_007, 2);
                        registro.writeSPEDField(r.VL_RED_BC_008);
                        registro.writeSPEDField(r.COD_OBS_009);

                        file.WriteLine(registro);
                        // This call comes after WriteLine, so the C321 items appear below their
                        // C320 line rather than above it.
                        writeRegistroC321(file, r.C321);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Writes the item lines for one C320: nine data fields, 002 to 010, all through the plain
        /// overload.
        /// </summary>
        public static void writeRegistroC321(StreamWriter file, List<RegistroC321> lr)
        {
            //C321 Registro dos itens do resumo diário das notas fiscais de consumidor (códigos 02, 2D e 60).
            try
            {

                foreach (RegistroC321 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.COD_ITEM_002);
                        registro.writeSPEDField(r.QTD_003);
                        registro.writeSPEDField(r.UNID_004);
                        registro.writeSPEDField(r.VL_ITEM_005);
                        registro.writeSPEDField(r.VL_DESC_006);
                        registro.writeSPEDField(r.VL_BC_ICMS_007);
                        registro.writeSPEDField(r.VL_ICMS_008);
                        registro.writeSPEDField(r.VL_PIS_009);
                        registro.writeSPEDField(r.VL_COFINS_010);

                        file.WriteLine(registro);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Each C350 line is followed by its C370 item lines and then its C390 analytic lines, in
        /// that order.
        /// </summary>
        public static void writeRegistroC350(StreamWriter file, List<RegistroC350> lr)
        {
            //C350 Nota Fiscal de Venda a Consumidor (Código 02)
            try
            {

                foreach (RegistroC350 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.SER_002);
                        registro.writeSPEDField(r.SUB_SER_003);
                        registro.writeSPEDField(r.NUM_DOC_004);
                        // DT_DOC_005 passes false and 0. It is the only date field in these
                        // writers that uses the three-argument overload; the other date fields use
                        // the plain call.
                        registro.writeSPEDField(r.DT_DOC_005,false,0);
                        registro.writeSPEDField(r.CNPJ_CPF_006);
                        registro.writeSPEDField(r.VL_MERC_007);
                        registro.writeSPEDField(r.VL_DOC_008);
                        registro.writeSPEDField(r.VL_DESC_009);
                        registro.writeSPEDField(r.VL_PIS_010);
                        registro.writeSPEDField(r.VL_COFINS_011);
                        registro.writeSPEDField(r.COD_CTA_012);

                        file.WriteLine(registro);

                        // The C370 call comes before the C390 call, so the items of one C350 come
                        // before its analytic lines.
                        writeRegistroC370(file, r.C370);
                        writeRegistroC390(file, r.C390);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Writes the item lines for one C350: six data fields, 002 to 007, all through the plain
        /// overload. These lines have no children.
        /// </summary>
        public static void writeRegistroC370(StreamWriter file, List<RegistroC370> lr)
        {
            //C370 Itens da Nota Fiscal de Venda a Consumidor (Código 02)
            try
            {

                foreach (RegistroC370 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.NUM_ITEM_002);
                        registro.writeSPEDField(r.COD_ITEM_003);
                        registro.writeSPEDField(r.QTD_004);
                        registro.writeSPEDField(r.UNID_005);
                        registro.writeSPEDField(r.VL_ITEM_006);
                        registro.writeSPEDField(r.VL_DESC_007);
                        

                        file.WriteLine(registro);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Same field layout and overload choices as writeRegistroC320, with VL_ICMS_007 passing 2,
        /// but this writer calls no child writer.
        /// </summary>
        public static void writeRegistroC390(StreamWriter file, List<RegistroC390> lr)
        {
            //C390 Registro Analítico das Notas Fiscais Eletrônicas (Códigos 02 e 2D)
            try
            {

                foreach (RegistroC390 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.CST_ICMS_002);
                        registro.writeSPEDField(r.CFOP_003);
                        registro.writeSPEDField(r.ALIQ_ICMS_004);
                        registro.writeSPEDField(r.VL_OPR_005);
                        registro.writeSPEDField(r.VL_BC_ICMS_006);
                        registro.writeSPEDField(r.VL_ICMS_007, 2);
                        registro.writeSPEDField(r.VL_RED_BC_008);
                        registro.writeSPEDField(r.COD_OBS_009);

                        file.WriteLine(registro);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                SpedBLL.customException(lr, exEspecifica);
            }
        }

        /// <summary>
        /// Writes each C400 line and then hands that record's C405 list to writeRegistroC405.
        /// Everything that writer produces sits under the matching C400.
        /// </summary>
        public static void writeRegistroC400(StreamWriter file, List<RegistroC400> lr)
        {
            //C400 Equipamento ECF (Código 02 e 2D)
            try
            {

                foreach (RegistroC400 r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        StringBuilder registro = new StringBuilder();

                        registro.writeSPEDField(r.REG_001, true, 4);
                        registro.writeSPEDField(r.COD_MOD_002);
                        registro.writeSPEDField(r.ECF_MOD_003);
                        registro.writeSPEDField(r.ECF_FAB_004);
                        registro.writeSPEDField(r.ECF_CX_005);

                        file.WriteLine(registro);
                        // The call runs only for records that passed the REG_001 check, so a
                        // skipped C400 also skips its C405 list.
                        writeRegistroC405(file, r.C405);
                    }
                }
            }
            catch (Exception exEspecifica)
            {
                // As in the other list writers, the handler gets the whole C400 list. Exceptions
                // raised inside writeRegistroC405 are reported there first if that method catches
                // them.
                SpedBLL.customException(lr, exEspecifica);
            }
        }
        #endregion

    }
}
