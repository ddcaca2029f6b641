/*
 * Builds an EFD ICMS/IPI SPED text file from movements, inventory products, financial accounts and
 * payment forms. gerarSPED first fills one SpedEFD object through the per-block BLL classes, then
 * writes that object's blocks to a new file in a fixed order. Before block 9 is loaded,
 * ajustaRegistrosAnteriores drops C170 items from some documents and one of C800 or C860,
 * depending on the branch's profile. It then cuts the block 0 catalogs down to codes still
 * referenced elsewhere and refreshes the C and 0 line counts. Progress of 10 is reported to the
 * BackgroundWorker after every loading step.
 */
using Entity;
using Entity.Sped;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Util;
using Util.Collections;
using Util.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    public class Sped_Icms_IpiBLL
    {
        /// <summary>
        /// Loading finishes before writeSped runs, so an exception thrown out of loadSped leaves no
        /// directory or file created.
        /// </summary>
        public static void gerarSPED(List<Entity.Movimento> movimentos, String caminho, DateRange periodo, List<Produto> loProdInventario,
            DateTime dataInventario, int motivoInventario, List<Financeiro_Conta> contas, List<Movimento_Financeiro> formasPagamento, System.ComponentModel.BackgroundWorker worker)
        {
            try
            {
                SpedEFD sped = new SpedEFD();
                loadSped(movimentos, sped, periodo, loProdInventario, dataInventario, motivoInventario, contas, formasPagamento, worker);
                writeSped(caminho, sped);
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Order matters: ajustaRegistrosAnteriores reads blocks C, D, H and 1, so it must follow
        /// their loaders, and the block 9 load comes only after that pruning.
        /// </summary>
        private static void loadSped(List<Entity.Movimento> movimentos, SpedEFD sped, DateRange periodo, List<Produto> loProdInventario,
            DateTime dataInventario, int motivoInventario, List<Financeiro_Conta> contas, List<Movimento_Financeiro> formasPagamento, System.ComponentModel.BackgroundWorker worker)
        {
            try
            {
                Bloco0BLL.loadBloco0(sped, periodo, movimentos, contas,loProdInventario, formasPagamento);
                worker.ReportProgress(10);
                BlocoBBLL.loadBlocoB(sped);
                worker.ReportProgress(10);
                BlocoCBLL.loadBlocoC(sped, periodo, movimentos);
                worker.ReportProgress(10);
                BlocoDBLL.loadBlocoD(sped, contas);
                worker.ReportProgress(10);
                BlocoEBLL.loadBlocoE(sped, periodo, movimentos);
                worker.ReportProgress(10);
                BlocoGBLL.loadBlocoG(sped);
                worker.ReportProgress(10);
                BlocoHBLL.loadBlocoH(sped, dataInventario, motivoInventario, loProdInventario);
                worker.ReportProgress(10);
                BlocoKBLL.loadBlocoK(sped);
                worker.ReportProgress(10);
                Bloco1BLL.loadBloco1(sped, movimentos, formasPagamento);
                worker.ReportProgress(10);
                ajustaRegistrosAnteriores(sped);
                worker.ReportProgress(10);
                Bloco9BLL.loadBloco9(sped);
                worker.ReportProgress(10);
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// The file goes into caminho as SPED_ICMS_IPI_ plus a yyMMddHHmmss stamp, written with the
        /// system default ANSI encoding. Blocks are written in file order 0, B, C, D, E, G, H, K,
        /// 1, 9.
        /// </summary>
        private static void writeSped(String caminho, SpedEFD sped)
        {
            try
            {
                caminho.createDirectory();
                String pathArq = caminho + @"\SPED_ICMS_IPI_" + DateTime.Now.ToString("yyMMddHHmmss") + ".txt";

                // Create truncates a file that already has this name. The time-stamped name to the
                // second keeps each run in its own new file.
                StreamWriter arq = new StreamWriter(new FileStream(pathArq, FileMode.Create, FileAccess.ReadWrite), Encoding.Default);

                Bloco0BLL.writeBloco0(arq, sped.Bloco0);
                BlocoBBLL.writeBlocoB(arq, sped.BlocoB);
                BlocoCBLL.writeBlocoC(arq, sped.BlocoC);
                BlocoDBLL.writeBlocoD(arq, sped.BlocoD);
                BlocoEBLL.writeBlocoE(arq, sped.BlocoE);
                BlocoGBLL.writeBlocoG(arq, sped.BlocoG);
                BlocoHBLL.writeBlocoH(arq, sped.BlocoH);
                BlocoKBLL.writeBlocoK(arq, sped.BlocoK);
                // Block 1's writer also receives the version code held in register 0000.
                Bloco1BLL.writeBloco1(arq, sped.Bloco1, sped.Bloco0.b0000.COD_VER_002);
                Bloco9BLL.writeBloco9(arq, sped);


                // Closing flushes the writer's buffered text to disk and releases the file handle.
                arq.Close();
            }
            catch (Exception ex) { throw ex; }
        }

        private static void ajustaRegistrosAnteriores(SpedEFD sped)
        {
            try
            {
                Filial filial = Entity.Login.get.Filial;

                // NFC-e documents (model 65), and NF-e documents (model 55) with IND_EMIT 0, lose
                // their C170 item lists. Their items are then neither written nor counted as used
                // codes by the pruning below.
                foreach (RegistroC100 r100 in sped.BlocoC.C100)
                    if (r100.COD_MOD_005.Equals(65)
                        || (r100.IND_EMIT_003.Equals(0)
                        && r100.COD_MOD_005.Equals(55)))
                        r100.C170 = new List<RegistroC170>();

                // Profile A empties C860 and profile B empties C800. Any other profile value keeps
                // both.
                if (filial.Ind_Perfil.Equals(Filial.PERFIL_APRESENTACAO_SPED.A.toInt()))
                    sped.BlocoC.C860 = new List<RegistroC860>();
                else if (filial.Ind_Perfil.Equals(Filial.PERFIL_APRESENTACAO_SPED.B.toInt()))
                    sped.BlocoC.C800 = new List<RegistroC800>();


                // opr is a deferred query, evaluated again for each b0400 entry, and it sees the
                // C170 lists already cleared above. Nature codes are turned into strings to match
                // COD_NAT_002.
                var opr = sped.BlocoC.C100.SelectMany(i => i.C170.Select(j => j.COD_NAT_012.ToString()));
                sped.Bloco0.b0400.RemoveAll(i => !opr.Contains(i.COD_NAT_002));

                // A participant in 0150 survives only if a C100, D100 or 1600 record names it.
                List<String> cli = new List<String>();
                cli.AddRange(sped.BlocoC.C100.Select(i => i.COD_PART_004));
                cli.AddRange(sped.BlocoD.d100.Select(i => i.COD_PART_004));
                cli.AddRange(sped.Bloco1.R1600.Select(i => i.COD_PART_002));
                sped.Bloco0.b0150.RemoveAll(i => !cli.Contains(i.COD_PART_002));

                // An item in 0200 survives only if it appears in C170, C810, C870 or H010.
                List<String> produtosUtilizados = new List<String>();
                produtosUtilizados.AddRange(sped.BlocoC.C100.SelectMany(i => i.C170.Select(j => j.COD_ITEM_003)));
                produtosUtilizados.AddRange(sped.BlocoC.C800.SelectMany(i => i.C810.Select(j => j.COD_ITEM_003)));
                produtosUtilizados.AddRange(sped.BlocoC.C860.SelectMany(i => i.C870.Select(j => j.COD_ITEM_002)));
                produtosUtilizados.AddRange(sped.BlocoH.H005.SelectMany(i => i.H010.Select(j => j.COD_ITEM_002)));
                sped.Bloco0.b0200.RemoveAll(i => !produtosUtilizados.Contains(i.COD_ITEM_002));

                // Units are gathered from the 0200 items that are left, so this step must come
                // after the item pruning. A unit kept only by a removed item is dropped too.
                List<String> unidadesUtilizadas = new List<String>();
                unidadesUtilizadas.AddRange(sped.Bloco0.b0200.Select(i => i.UNID_INV_006));
                unidadesUtilizadas.AddRange(sped.Bloco0.b0200.SelectMany(i => i.Lista_Registro0220.Select(j => j.UNID_CONV_002)));
                unidadesUtilizadas.AddRange(sped.BlocoC.C100.SelectMany(i => i.C170.Select(j => j.UNID_006)));
                unidadesUtilizadas.AddRange(sped.BlocoC.C800.SelectMany(i => i.C810.Select(j => j.UNID_005)));
                unidadesUtilizadas.AddRange(sped.BlocoC.C860.SelectMany(i => i.C870.Select(j => j.UNID_004)));

                sped.Bloco0.b0190.RemoveAll(i => !unidadesUtilizadas.Contains(i.UNID_002));

                // 0450 and 0460 keep only the codes referenced by C110 and C195 respectively.
                var obsMov = sped.BlocoC.C100.SelectMany(i => i.C110.Select(j => j.COD_INF_002));
                sped.Bloco0.b0450.RemoveAll(i => !obsMov.Contains(i.COD_INF_002));
                var obsProd = sped.BlocoC.C100.SelectMany(i => i.C195.Select(j => j.COD_OBS_002));
                sped.Bloco0.b0460.RemoveAll(i => !obsProd.Contains(i.COD_OBS_002));

                // Line counts are set after every removal so that C990 and 0990 match the records
                // actually written.
                sped.BlocoC.C990.QTD_LIN_C_002 = sped.BlocoC.QuantRegistros;
                sped.Bloco0.b0990.QTD_LIN_0_002 = sped.Bloco0.QuantRegistros;
            }
            catch (Exception ex)
            {
                // Any failure here is passed to SpedBLL.customException together with the C001
                // record.
                SpedBLL.customException(sped.BlocoC.C001, ex);
            }
        }
    }
}
