/*
 * Builds the closing summary records for C860 equipment in block C of the EFD ICMS/IPI file from
 * the C800 documents already loaded, and writes block C to a text stream. loadRegistroC870 and
 * loadRegistroC890 both select the non-cancelled C800 documents that share a C860's SAT number,
 * model and date, flatten their C810 items and total them, one by item code and the other by CST,
 * CFOP and rate. loadRegistroC880 gives a C870 a C880 child with empty fields, and
 * loadRegistroC990 closes the block with its line count. writeBlocoC emits the registers in a
 * fixed order from C001 to C990, and every method hands its exceptions to SpedBLL.customException.
 */
using Entity;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Util.Extensions;
using Entity.Enumerators;

namespace BLL.Sped.EFD_ICMS_IPI
{
    internal partial class BlocoCBLL
    {
        #region Load

        #region Registro C870
        /// <summary>
        /// Fills rC.C870 with one record per distinct COD_ITEM_003 among the C810 items of the
        /// matching C800 documents, or with an empty list when no document matches.
        /// </summary>
        private static void loadRegistroC870(BlocoC bC, RegistroC860 rC)
        {
            try
            {
                // Documents whose COD_SIT_003 is any of these four cancelled situations are left
                // out of the totals.
                var canceladas = new[] { CodigoSituacaoDfe.Cancelado.toInt(), CodigoSituacaoDfe.Autorizada_Cancelada.toInt(), CodigoSituacaoDfe.Emitida_Cancelada.toInt(), CodigoSituacaoDfe.Denegada_Cancelada.toInt() };

                // The filter already fixes SAT number, model and date, so the first GroupBy yields
                // at most one group and the real aggregation is the second GroupBy on item code.
                // For example, item A with quantity 2 in one document and 3 in another gives one
                // C870 with QTD_003 of 5, whose UNID, CST and CFOP come from the first A item met.
                // A null UNID or CST becomes an empty string, but a null CFOP stays null. A
                // document with a null DT_DOC_005 throws and goes to the catch.
                var c870 = bC.C800
                    .Where(i => !canceladas.Contains(i.COD_SIT_003)
                    && i.NR_SAT_010.Equals(rC.NR_SAT_003)
                    && i.COD_MOD_002.Equals(rC.COD_MOD_002)
                    && i.DT_DOC_005.Value.Date.Equals(rC.DT_DOC_004)).GroupBy(
                    equipamentos => new { equipamentos.NR_SAT_010, equipamentos.COD_MOD_002, DT_DOC_005 = equipamentos.DT_DOC_005.Value.Date },
                    equipamentos => new { equipamentos }).SelectMany(gp => gp.SelectMany(i => i.equipamentos.C810), (gp, produtos) => new { gp, produtos }).GroupBy(a => new { a.produtos.COD_ITEM_003 }, a => new { a.produtos })
                    .Select(gp2 => new
                    {
                        gp2,
                        QTD = gp2.Sum(i => i.produtos.QTD_004)
                    }).Select(a => new { a, UNID = (a.gp2.Select(i => i.produtos.UNID_005).FirstOrDefault() ?? string.Empty) }).Select(a => new { a, CST_ICMS = (a.a.gp2.Select(i => i.produtos.CST_ICMS_007).FirstOrDefault() ?? string.Empty) }).Select(a => new { a, CFOP = (a.a.a.gp2.Select(i => i.produtos.CFOP_008).FirstOrDefault()) })
                    .Select(a => new RegistroC870
                    {
                        REG_001 = "C870",
                        COD_ITEM_002 = a.a.a.a.gp2.Key.COD_ITEM_003,
                        QTD_003 = a.a.a.a.QTD,
                        UNID_004 = a.a.a.UNID,
                        CST_ICMS_005 = a.a.CST_ICMS,
                        CFOP_006 = a.CFOP,
                    });

                // ToList runs the deferred query here inside the try, so errors raised while
                // querying are caught below.
                rC.C870 = c870.ToList();
            }
            catch (Exception ex)
            {
                // If the query failed, rC.C870 still holds its earlier value, and that is what
                // goes to the handler.
                SpedBLL.customException(rC.C870, ex);
            }
        }
        #endregion

        #region Registro C880
        /// <summary>
        /// Attaches one C880 to the C870 with REG_001 set and every other field an empty string.
        /// </summary>
        private static void loadRegistroC880(RegistroC870 rC)
        {
            try
            {
                var c880 = new RegistroC880
                {
                    REG_001 = "C880",
                    COD_MOT_REST_COMPL_002 = String.Empty,
                    QUANT_CONV_003 = String.Empty,
                    UNID_004 = String.Empty,
                    VL_UNIT_CONV_005 = String.Empty,
                    VL_UNIT_ICMS_NA_OPERACAO_CONV_006 = String.Empty,
                    VL_UNIT_ICMS_OP_CONV_007 = String.Empty,
                    VL_UNIT_ICMS_OP_ESTOQUE_CONV_008 = String.Empty,
                    VL_UNIT_ICMS_ST_ESTOQUE_CONV_009 = String.Empty,
                    VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_010 = String.Empty,
                    VL_UNIT_ICMS_ST_CONV_REST_011 = String.Empty,
                    VL_UNIT_FCP_ST_CONV_REST_012 = String.Empty,
                    VL_UNIT_ICMS_ST_CONV_COMPL_013 = String.Empty,
                    VL_UNIT_FCP_ST_CONV_COMPL_014 = String.Empty
                };

                rC.C880 = c880;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C880, ex);
            }
        }
        #endregion

        #region Registro C890
        /// <summary>
        /// Uses the same selection as loadRegistroC870 but groups items by CST_ICMS_007, CFOP_008
        /// and ALIQ_ICMS. It sums VL_ITEM_006, VL_BC_ICMS and VL_ICMS within each group. For
        /// example, two items with the same CST, CFOP and rate and item values of 10 and 5 give one
        /// C890 with VL_OPR_005 of 15.
        /// </summary>
        private static void loadRegistroC890(BlocoC bC, RegistroC860 rC)
        {
            try
            {
                var canceladas = new[] { CodigoSituacaoDfe.Cancelado.toInt(), CodigoSituacaoDfe.Autorizada_Cancelada.toInt(), CodigoSituacaoDfe.Emitida_Cancelada.toInt(), CodigoSituacaoDfe.Denegada_Cancelada.toInt() };

                var c890 = bC.C800
                    .Where(i => !canceladas.Contains(i.COD_SIT_003)
                    && i.NR_SAT_010.Equals(rC.NR_SAT_003)
                    && i.COD_MOD_002.Equals(rC.COD_MOD_002)
                    && i.DT_DOC_005.Value.Date.Equals(rC.DT_DOC_004)).GroupBy(
                    equipamentos => new { equipamentos.NR_SAT_010, equipamentos.COD_MOD_002, DT_DOC_005 = equipamentos.DT_DOC_005.Value.Date },
                    equipamentos => new { equipamentos }).SelectMany(gp => gp.SelectMany(i => i.equipamentos.C810), (gp, produtos) => new { gp, produtos }).GroupBy(a => new { a.produtos.CST_ICMS_007, a.produtos.CFOP_008, a.produtos.ALIQ_ICMS }, a => new { a.produtos })
                    .Select(gp2 => new
                    {
                        gp2,
                        VL_OPR = gp2.Sum(i => i.produtos.VL_ITEM_006)
                    }).Select(a => new { a, VL_BC_ICMS = a.gp2.Sum(i => i.produtos.VL_BC_ICMS) }).Select(a => new { a, VL_ICMS = a.a.gp2.Sum(i => i.produtos.VL_ICMS) })
                    .Select(a => new RegistroC890
                    {
                        REG_001 = "C890",
                        CST_ICMS_002 = a.a.a.gp2.Key.CST_ICMS_007,
                        CFOP_003 = a.a.a.gp2.Key.CFOP_008,
                        ALIQ_ICMS_004 = a.a.a.gp2.Key.ALIQ_ICMS,
                        VL_OPR_005 = a.a.a.VL_OPR,
                        VL_BC_ICMS_006 = a.a.VL_BC_ICMS,
                        VL_ICMS_007 = a.VL_ICMS,
                        COD_OBS_008 = String.Empty,
                    });

                // The deferred query is materialized inside the try, so any failure reaches the
                // catch.
                rC.C890 = c890.ToList();
            }
            catch (Exception ex)
            {
                SpedBLL.customException(rC.C890, ex);
            }
        }
        #endregion

        #region Registro C990
        /// <summary>
        /// Creates the block's closing register and copies bC.QuantRegistros into it at the time of
        /// the call. Later changes to that count are not carried over.
        /// </summary>
        private static void loadRegistroC990(BlocoC bC)
        {
            try
            {
                var C990 = new RegistroC990
                {
                    REG_001 = "C990"
                };

                bC.C990 = C990;

                bC.C990.QTD_LIN_C_002 = bC.QuantRegistros;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bC.C990, ex);
            }
        }
        #endregion

        #endregion

        #region Escrever
        /// <summary>
        /// Writes the registers in the listed order. Any exception that escapes one writer skips
        /// every writer after it, C990 included.
        /// </summary>
        public static void writeBlocoC(StreamWriter file, BlocoC blocoC)
        {
            try
            {
                writeRegistroC001(file, blocoC.C001);

                writeRegistroC100(file, blocoC.C100);

                writeRegistroC300(file, blocoC.C300);

                writeRegistroC350(file, blocoC.C350);

                writeRegistroC400(file, blocoC.C400);

                writeRegistroC495(file, blocoC.C495);

                writeRegistroC500(file, blocoC.C500);

                writeRegistroC600(file, blocoC.C600);
                writeRegistroC700(file, blocoC.C700);
                writeRegistroC800(file, blocoC.C800);
                writeRegistroC860(file, blocoC.C860);

                writeRegistroC990(file, blocoC.C990);

            }
            catch (Exception ex)
            {
                SpedBLL.customException(blocoC, ex);
            }
        }

        #region Registro C001
        /// <summary>
        /// Writes REG_001 and IND_MOV_002 into one StringBuilder with writeSPEDField and then
        /// writes it to the file as a single line.
        /// </summary>
        public static void writeRegistroC001(StreamWriter file, RegistroC001 reg)
        {
            try
            {
                // An empty REG_001 means nothing is written, not even an empty line.
                if (reg.REG_001.isNotEmpty())
                {
                    var line = new StringBuilder();

                    line.writeSPEDField(reg.REG_001, true, 4);

                    line.writeSPEDField(reg.IND_MOV_002, 1);

                    file.WriteLine(line);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }
        #endregion

        #endregion
    }
}
