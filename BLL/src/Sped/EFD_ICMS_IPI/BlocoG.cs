using Entity.Enumerators;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using Util.Extensions;
using Entity;
using System.Text;
using System.IO;

namespace BLL.Sped.EFD_ICMS_IPI
{
    /// <summary>
    /// Builds and writes the G section, which always holds only the opening record G001 (flagged as
    /// having no data) and the closing record G990.
    /// </summary>
    public class BlocoGBLL
    {
        public static void loadBlocoG(SpedEFD sped)
        {
            try
            {
                var blocoG = new BlocoG();

                // G990 must load after G001, because its line count is read from the section once
                // both records are set.
                loadRegistroG001(blocoG);
                loadRegistroG990(blocoG);

                sped.BlocoG = blocoG;
            }
            catch (Exception e)
            {
                // On failure sped.BlocoG is never assigned, and the handler receives a fresh,
                // empty section instead of the partly built one.
                SpedBLL.customException(new BlocoG(), e);
            }
        }

        private static void loadRegistroG001(BlocoG blocoG)
        {
            try
            {
                blocoG.g001 = new RegistroG001
                {
                    REG_001 = "G001",
                    IND_MOV_002 = IndicadorMovimento.BlocoSemDados.toInt()
                };
            }
            catch (Exception e)
            {
                // If the record's construction threw, g001 is still unassigned here.
                SpedBLL.customException(blocoG.g001, e);
            }
        }

        private static void loadRegistroG990(BlocoG blocoG)
        {
            try
            {
                blocoG.g990 = new RegistroG990
                {
                    REG_001 = "G990"
                };

                // The count is taken after g990 is assigned, so the closing record is counted
                // along with G001.
                blocoG.g990.QTD_LIN_G_002 = blocoG.QuantRegistros;
            }
            catch (Exception e)
            {
                SpedBLL.customException(blocoG.g990, e);
            }
        }

        public static StreamWriter writeBlocoG(StreamWriter file, BlocoG blocoG)
        {
            try
            {
                // Records go out in opening-then-closing order, one line each.
                writeRegistroG001(file, blocoG.g001);
                writeRegistroG990(file, blocoG.g990);

                return file;
            }
            catch
            {
                throw;
            }
        }

        private static StreamWriter writeRegistroG001(StreamWriter file, RegistroG001 r)
        {
            try
            {
                var sb = new StringBuilder();

                sb.writeSPEDField(r.REG_001, true, 4);
                sb.writeSPEDField(r.IND_MOV_002, 1);
                file.WriteLine(sb);

                return file;
            }
            catch
            {
                throw;
            }
        }

        private static StreamWriter writeRegistroG990(StreamWriter file, RegistroG990 r)
        {
            try
            {
                var sb = new StringBuilder();

                sb.writeSPEDField(r.REG_001, true, 4);
                sb.writeSPEDField(r.QTD_LIN_G_002, 0);
                file.WriteLine(sb);

                return file;
            }
            catch
            {
                throw;
            }
        }
    }
}
