/*
 * Builds an EFD-Contribuições file from a list of Movimento records. gerarSPED first fills a new
 * SpedEFD block by block through loadSped. Then writeSped writes the blocks in the order 0, C, F,
 * M, 1, 9 to a new timestamped text file under caminho. Loading must finish before writing,
 * because writing reads values set during loading, such as the Bloco0 R0000 version passed to the
 * Bloco C writer.
 */
using DevExpress.XtraReports.UI;
using Entity;
using Entity.Sped;
using Entity.Sped.EFD_Contribuicoes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Util.Collections;

namespace BLL.Sped.EFD_Contribuicoes
{
    public class Sped_ContribuicoesBLL
    {
        public static void gerarSPED(List<Movimento> movimentos, string caminho, DateRange periodo, BackgroundWorker worker)
        {
            try
            {
                //carrega sped
                var sped = new SpedEFD();
                // Everything is loaded into memory first, so no file is created if loading throws.
                loadSped(movimentos, sped, periodo, worker);

                //grava sped
                writeSped(caminho, sped);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static void loadSped(List<Movimento> movimentos, SpedEFD sped, DateRange periodo, BackgroundWorker w)
        {
            try
            {
                // Blocks load in the same order they are written. Bloco0 and BlocoC use the
                // logged-in branch and the period, while BlocoF, Bloco1 and Bloco9 take only the
                // sped object. ReportProgress throws InvalidOperationException unless the worker
                // has WorkerReportsProgress set.
                Bloco0BLL.loadBloco0(sped, movimentos, Login.get.Filial, periodo);
                w.ReportProgress(10);
                BlocoCBLL.loadBlocoC(sped, movimentos, Login.get.Filial, periodo);
                w.ReportProgress(10);
                BlocoFBLL.loadBlocoF(sped);
                w.ReportProgress(10);
                BlocoMBLL.loadBlocoM(sped, movimentos);
                w.ReportProgress(10);
                Bloco1BLL.loadBloco1(sped);
                w.ReportProgress(10);
                Bloco9BLL.loadBloco9(sped);
                w.ReportProgress(10);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static void writeSped(string caminho, SpedEFD sped)
        {
            try
            {
                Util.Tool.createDirectory(caminho);
                // The name ends with a 12-digit stamp of two-digit year, month, day, hour, minute
                // and second, so two runs within the same second target the same file name.
                var caminhoFull = caminho + @"\SPED_Contribuicoes_" + DateTime.Now.ToString("yyMMddHHmmss") + ".txt";
                // FileMode.Create truncates an existing file, so a shorter new file keeps none of
                // the old file's leftover bytes at the end. Encoding.Default is the
                // system's ANSI code page.
                System.IO.StreamWriter file = new System.IO.StreamWriter(new System.IO.FileStream(caminhoFull, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite), Encoding.Default);

                //Bloco0
                Bloco0BLL.writeBloco0(file, sped.Bloco0);

                //BlocoC
                BlocoCBLL.writeBlocoC(file, sped.BlocoC, sped.Bloco0.R0000.COD_VER_002);

                //BlocoF
                BlocoFBLL.writeBlocoF(file, sped.BlocoF);

                //BlocoM
                BlocoMBLL.writeBlocoM(file, sped.BlocoM);

                //Bloco1
                Bloco1BLL.writeBloco1(file, sped.Bloco1);

                //Bloco9
                Bloco9BLL.writeBloco9(file, sped.Bloco9);

                //Fecha arquivo
                file.Close();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
    }
}
