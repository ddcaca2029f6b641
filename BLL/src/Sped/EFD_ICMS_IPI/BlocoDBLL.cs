using Entity;
using Entity.Enumerators;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Util.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Builds and writes block D (transport and communication services). The movements the
    /// program records hold no transport documents (CT-e), so the block holds only D001, flagged
    /// as having no data, and D990.
    /// </summary>
    public class BlocoDBLL
    {
        public static void loadBlocoD(SpedEFD sped, List<Financeiro_Conta> contas)
        {
            try
            {
                var blocoD = new BlocoD();

                // D990 is loaded after D001 because its line count is read from the block.
                loadRegistroD001(blocoD);
                loadRegistroD990(blocoD);

                sped.BlocoD = blocoD;
            }
            catch (Exception e)
            {
                SpedBLL.customException(new BlocoD(), e);
            }
        }

        private static void loadRegistroD001(BlocoD blocoD)
        {
            try
            {
                blocoD.d001 = new RegistroD001
                {
                    REG_001 = "D001",
                    IND_MOV_002 = blocoD.d100.Count > 0 ? IndicadorMovimento.BlocoComDadosInformado.toInt() : IndicadorMovimento.BlocoSemDadosInformado.toInt()
                };
            }
            catch (Exception e)
            {
                SpedBLL.customException(blocoD.d001, e);
            }
        }

        private static void loadRegistroD990(BlocoD blocoD)
        {
            try
            {
                blocoD.d990 = new RegistroD990
                {
                    REG_001 = "D990"
                };

                // Taken after the trailer is set, so D990 counts itself.
                blocoD.d990.LineCount = blocoD.QuantRegistros;
            }
            catch (Exception e)
            {
                SpedBLL.customException(blocoD.d990, e);
            }
        }

        public static StreamWriter writeBlocoD(StreamWriter file, BlocoD blocoD)
        {
            writeRegistroD001(file, blocoD.d001);
            writeRegistroD990(file, blocoD.d990);
            return file;
        }

        private static StreamWriter writeRegistroD001(StreamWriter file, RegistroD001 r)
        {
            var sb = new StringBuilder();

            sb.writeSPEDField(r.REG_001, true, 4);
            sb.writeSPEDField(r.IND_MOV_002, 1);
            file.WriteLine(sb);

            return file;
        }

        private static StreamWriter writeRegistroD990(StreamWriter file, RegistroD990 r)
        {
            var sb = new StringBuilder();

            sb.writeSPEDField(r.REG_001, true, 4);
            sb.writeSPEDField(r.LineCount, 0);
            file.WriteLine(sb);

            return file;
        }
    }
}
