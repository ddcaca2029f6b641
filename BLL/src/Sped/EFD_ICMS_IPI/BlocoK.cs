/*
 * Builds and writes block K of an EFD ICMS/IPI SPED file, which here holds only its opening K001
 * record and closing K990 record. loadBlocoK builds a BlocoK, fills K001 then K990, and attaches
 * it to the SpedEFD. writeBlocoK later emits both records, one text line each and in that order.
 * Load failures go to SpedBLL.customException, while write failures reach the caller.
 */
using Entity.Enumerators;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using Util.Extensions;
using Entity;
using System.Text;
using System.IO;

namespace BLL.Sped.EFD_ICMS_IPI
{
    public class BlocoKBLL
    {
        /// <summary>
        /// K001 is loaded before K990 because K990 reads blocoK.QuantRegistros while being built.
        /// If a step throws, sped.BlocoK is never assigned and customException receives a fresh
        /// BlocoK, not the partly filled one.
        /// </summary>
        public static void loadBlocoK(SpedEFD sped)
        {
            try
            {
                var blocoK = new BlocoK();

                loadRegistroK001(blocoK);
                loadRegistroK990(blocoK);

                sped.BlocoK = blocoK;
            }
            catch (Exception e)
            {
                SpedBLL.customException(new BlocoK(), e);
            }
        }

        private static void loadRegistroK001(BlocoK blocoK)
        {
            try
            {
                // The movement indicator comes from IndicadorMovimento.BlocoSemDados, stored as
                // its int value.
                blocoK.k001 = new RegistroK001
                {
                    REG_001 = "K001",
                    IND_MOV_002 = IndicadorMovimento.BlocoSemDados.toInt()
                };
            }
            catch (Exception e)
            {
                SpedBLL.customException(blocoK.k001, e);
            }
        }

        private static void loadRegistroK990(BlocoK blocoK)
        {
            try
            {
                blocoK.k990 = new RegistroK990
                {
                    REG_001 = "K990"
                };

                // QuantRegistros is read only at load time, after k001 has been set.
                blocoK.k990.QTD_LIN_K_002 = blocoK.QuantRegistros;
            }
            catch (Exception e)
            {
                SpedBLL.customException(blocoK.k990, e);
            }
        }

        /// <summary>
        /// Writes K001 before K990, giving the block's opening and closing lines. It returns the
        /// same writer so calls can be chained.
        /// </summary>
        public static StreamWriter writeBlocoK(StreamWriter file, BlocoK blocoK)
        {
            try
            {
                writeRegistroK001(file, blocoK.k001);
                writeRegistroK990(file, blocoK.k990);

                return file;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The record becomes a single line through WriteLine. A null record fails on r.REG_001,
        /// and like any other exception it is rethrown unchanged.
        /// </summary>
        private static StreamWriter writeRegistroK001(StreamWriter file, RegistroK001 r)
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

        /// <summary>
        /// Writes the register code and the QTD_LIN_K_002 value set at load time, as one line.
        /// </summary>
        private static StreamWriter writeRegistroK990(StreamWriter file, RegistroK990 r)
        {
            try
            {
                var sb = new StringBuilder();

                sb.writeSPEDField(r.REG_001, true, 4);
                sb.writeSPEDField(r.QTD_LIN_K_002, 0);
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
