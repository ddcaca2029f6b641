/*
 * Builds and writes the inventory block (block H) of an EFD ICMS/IPI SPED file from a list of
 * products. loadBlocoH reads the layout version from the already loaded 0000 record and refreshes
 * the shared config. It then builds H001, which, when products exist, builds one H005 holding H010
 * items with optional H020 or H030 children, and builds H990 last so the line count covers the
 * finished block. writeBlocoH emits the records in the same nesting order, each child line right
 * after its parent. Each method catches its own exceptions and hands them, with a record, to
 * SpedBLL.customException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Entity;
using Entity.Configs;
using Entity.Sped.EFD_ICMS_IPI;
using Util.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    internal class BlocoHBLL
    {
        #region Properties

        /// <summary>
        /// Static and shared by every call; it is replaced at the start of each loadBlocoH, so it
        /// holds whatever SPED_ConfigBLL returned most recently.
        /// </summary>
        private static SPED_Config config = new SPED_Config();

        #endregion Properties

        #region Methods

        public static void loadBlocoH(SpedEFD sped, DateTime dataInventario, int motivoInventario, List<Produto> loProd)
        {
            // This is read outside the try block, so a sped without a loaded Bloco0.b0000 throws
            // before this method's handler is reached.
            var versao = sped.Bloco0.b0000.COD_VER_002;

            var bloco = new BlocoH();

            try
            {
                config = Configs.SPED_ConfigBLL.get();

                // The order matters: H990 stores bloco.QuantRegistros, so it must run after the
                // H001 subtree exists for the count to include it.
                loadRegistroH001(bloco, loProd, dataInventario, motivoInventario, versao);

                loadRegistroH990(bloco);

                // The block is attached only after both load steps have returned.
                sped.BlocoH = bloco;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bloco, ex);
            }
        }

        private static void loadRegistroH001(BlocoH bH, List<Produto> lo, DateTime dataInventario, int motivoInventario,
            int versao)
        {
            try
            {
                // IND_MOV_002 is 0 when the list has products and 1 when it is empty; with an
                // empty list the block holds only H001 and H990.
                bH.H001 = new RegistroH001
                {
                    REG_001 = "H001",
                    IND_MOV_002 = lo.Any() ? 0 : 1
                };

                // A null list throws at the Any() above and is reported against H001.
                if (lo.Any()) loadRegistroH005(bH, lo, dataInventario, motivoInventario, versao);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bH.H001, ex);
            }
        }

        private static void loadRegistroH005(BlocoH bH, List<Produto> lo, DateTime dataInventario, int motivoInventario,
            int versao)
        {
            try
            {
                // Only products with positive stock add to the total, the same filter
                // loadRegistroH010 uses for its H010 lines. For stock 5 at cost 2.00, stock 0 at
                // cost 9 and stock -3 at cost 4, the total is 10.00. A list with no positive stock
                // still yields an H005, with total 0 and no H010 lines.
                var h005 = new RegistroH005
                {
                    REG_001 = "H005",
                    DT_INV_002 = dataInventario,
                    VL_INV_003 = lo.Sum(i => i.Estoque_Atual.isGreaterThanZero() ? i.Custo1 * i.Estoque_Atual : 0),
                    MOT_INV_004 = motivoInventario
                };

                // Children are loaded before the H005 is added. loadRegistroH010 handles its own
                // exceptions, so the H005 is still added when an item fails.
                loadRegistroH010(h005, lo, versao);

                bH.H005.Add(h005);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroH005(), ex);
            }
        }

        /// <summary>
        /// Each positive-stock product becomes one H010 line, and its value is computed as quantity
        /// times Custo1. The inventory reason stored on the H005 decides which child records each
        /// item gets.
        /// </summary>
        private static void loadRegistroH010(RegistroH005 h005, List<Produto> lo, int versao)
        {
            try
            {
                foreach (var prod in lo.Where(i => i.Estoque_Atual.isGreaterThanZero()))
                {
                    // IND_PROP_007 is always the informant's own property, so the third-party
                    // code, complement and account fields are left empty.
                    var h010 = new RegistroH010
                    {
                        REG_001 = "H010",
                        COD_ITEM_002 = prod.Codigo,
                        UNID_003 = prod.Unidade.Unidade,
                        QTD_004 = prod.Estoque_Atual,
                        VL_UNIT_005 = prod.Custo1,
                        VL_ITEM_006 = prod.Estoque_Atual * prod.Custo1,
                        IND_PROP_007 = RegistroH010.PROPRIEDADE.INFORMANTE.toInt().ToString(),
                        COD_PROP_008 = string.Empty,
                        TXT_COMP_009 = string.Empty,
                        COD_CTA_010 = string.Empty,
                        VL_ITEM_IR_011 = decimal.Zero
                    };

                    var motivos = new List<int>
                    {
                        RegistroH005.MOTIVO.SAIDA.toInt(),
                        RegistroH005.MOTIVO.PROPRIEDADE.toInt(),
                        RegistroH005.MOTIVO.POSSE.toInt(),
                        RegistroH005.MOTIVO.REGIME.toInt()
                    };

                    // An H020 is added for every item only when the inventory reason is one of the
                    // four listed above.
                    if (motivos.Contains(h005.MOT_INV_004))
                        loadRegistroH020(prod, h010);

                    // An H030 requires both a layout version at or above _201 and the
                    // end-of-activity reason; older versions never get one.
                    if (versao >= Registro0000.CODIGO_VERSAO._201.toInt() &&
                        h005.MOT_INV_004.Equals(RegistroH005.MOTIVO.FIMATIVIDADE.toInt()))
                        loadRegistroH030(prod, h010);


                    h005.H010.Add(h010);
                }
            }
            catch (Exception ex)
            {
                // The catch is outside the loop, so an exception on one product stops the
                // remaining products, while items already added stay in the H005.
                SpedBLL.customException(new RegistroH010(), ex);
            }
        }

        /// <summary>
        /// Each H020 is built from the first operation of the product's tax class only.
        /// </summary>
        private static void loadRegistroH020(Produto prod, RegistroH010 h010)
        {
            try
            {
                // An empty Operacoes or a null ClasseImposto throws here. The exception is handled
                // in this method, so the item's H010 is kept without an H020.
                var cst = prod.ClasseImposto.Operacoes[0].IcmsCst;

                var h020 = new RegistroH020
                {
                    REG_001 = "H020",
                    CST_ICMS_002 = !cst.Length.Equals(3)
                        ? prod.Origem_Mercadoria + cst
                        : cst,
                    BC_ICMS_003 = prod.Custo1,
                    VL_ICMS_004 = prod.Custo1 * prod.ClasseImposto.Operacoes[0].IcmsPerc / 100
                };

                h010.H020.Add(h020);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroH020(), ex);
            }
        }

        private static void loadRegistroH030(Produto prod, RegistroH010 h010)
        {
            try
            {
                // Every amount in the H030 is written as zero, and it is attached as a single
                // record rather than added to a list.
                var h030 = new RegistroH030
                {
                    REG_001 = "H030",
                    VL_ICMS_OP_002 = decimal.Zero,
                    VL_BC_ICMS_ST_003 = decimal.Zero,
                    VL_ICMS_ST_004 = decimal.Zero,
                    VL_FCP_005 = decimal.Zero
                };

                h010.H030 = h030;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(new RegistroH020(), ex);
            }
        }

        private static void loadRegistroH990(BlocoH bh)
        {
            try
            {
                var reg = new RegistroH990
                {
                    REG_001 = "H990"
                };

                bh.H990 = reg;

                // The count is read after H990 is attached to the block.
                bh.H990.QTD_LIN_H_002 = bh.QuantRegistros;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bh.H990, ex);
            }
        }

        /// <summary>
        /// The writers call one another in order: H001, then each H005 followed by its H010 lines,
        /// each H010 followed by its H020 and H030 lines, and H990 last.
        /// </summary>
        public static void writeBlocoH(StreamWriter file, BlocoH bH)
        {
            try
            {
                writeRegistroH001(file, bH.H001);
                writeRegistroH005(file, bH.H005);
                writeRegistroH990(file, bH.H990);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bH, ex);
            }
        }

        private static void writeRegistroH001(StreamWriter file, RegistroH001 reg)
        {
            try
            {
                // Records whose REG_001 is empty are not written. For H005 and H010, skipping a
                // record also skips its children.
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

        private static void writeRegistroH005(StreamWriter file, List<RegistroH005> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();

                        line.writeSPEDField(r.REG_001, true, 4);
                        line.writeSPEDField(r.DT_INV_002);
                        line.writeSPEDField(r.VL_INV_003, 2);
                        line.writeSPEDField(r.MOT_INV_004, 2);

                        file.WriteLine(line);

                        // The H010 lines are written immediately after their H005 line so that
                        // each child follows its parent.
                        writeRegistroH010(file, r.H010);
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other list writers, one failing record ends the loop, and later
                // records in the list are not written.
                SpedBLL.customException(lr, ex);
            }
        }

        private static void writeRegistroH010(StreamWriter file, List<RegistroH010> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();

                        line.writeSPEDField(r.REG_001, true, 4);
                        line.writeSPEDField(r.COD_ITEM_002, false, 0);
                        line.writeSPEDField(r.UNID_003, false, 0);
                        line.writeSPEDField(r.QTD_004, 2);
                        line.writeSPEDField(r.VL_UNIT_005, 2);
                        line.writeSPEDField(r.VL_ITEM_006, 2);
                        line.writeSPEDField(r.IND_PROP_007, false, 0);
                        line.writeSPEDField(r.COD_PROP_008, false, 0);
                        line.writeSPEDField(r.TXT_COMP_009, false, 0);
                        line.writeSPEDField(r.COD_CTA_010, false, 0);
                        line.writeSPEDField(r.VL_ITEM_IR_011, 2);

                        file.WriteLine(line);

                        // The H020 and H030 children of each item follow its H010 line in that
                        // order.
                        writeRegistroH020(file, r.H020);
                        writeRegistroH030(file, r.H030);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        private static void writeRegistroH020(StreamWriter file, List<RegistroH020> lr)
        {
            try
            {
                foreach (var r in lr)
                {
                    if (r.REG_001.isNotEmpty())
                    {
                        var line = new StringBuilder();

                        line.writeSPEDField(r.REG_001, true, 4);
                        line.writeSPEDField(r.CST_ICMS_002, false, 0);
                        line.writeSPEDField(r.BC_ICMS_003, 2);
                        line.writeSPEDField(r.VL_ICMS_004, 2);

                        file.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        private static void writeRegistroH030(StreamWriter file, RegistroH030 reg)
        {
            try
            {
                // Only a single H030 per item is written, matching the single record attached by
                // loadRegistroH030.
                if (reg.REG_001.isNotEmpty())
                {
                    var line = new StringBuilder();

                    line.writeSPEDField(reg.REG_001, true, 4);
                    line.writeSPEDField(reg.VL_ICMS_OP_002, 6);
                    line.writeSPEDField(reg.VL_BC_ICMS_ST_003, 6);
                    line.writeSPEDField(reg.VL_ICMS_ST_004, 6);
                    line.writeSPEDField(reg.VL_FCP_005, 6);

                    file.WriteLine(line);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        private static void writeRegistroH990(StreamWriter file, RegistroH990 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    var line = new StringBuilder();

                    line.writeSPEDField(reg.REG_001, true, 4);
                    // This writes the block line count stored during loadRegistroH990, so the
                    // count is not recomputed from the lines actually written.
                    line.writeSPEDField(reg.QTD_LIN_H_002, 0);

                    file.WriteLine(line);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        #endregion Methods
    }
}
