/*
 * Builds the minimal BlocoF record set for an SpedEFD and writes it out as text lines. Loading
 * creates an opening F001 with the SemDadosPeriodo movement indicator, then a closing F990 holding
 * the block's record count, and attaches the block to sped.BlocoF. Writing emits F001 and then
 * F990, one line each, and skips any record whose REG_001 is empty.
 */
using System.Windows;
using System;
using System.Text;
using System.IO;
using Util;
using Util.Extensions;
using Entity;
using Entity.Sped.EFD_Contribuicoes;
using Enumerators = Entity.Enumerators;

namespace BLL.Sped.EFD_Contribuicoes
{
    public class BlocoFBLL
    {
        public static void loadBlocoF(SpedEFD sped)
        {
            BlocoF blocoF = new BlocoF();

            try
            {
                // F001 must exist before F990 is built, because loadRegistroF990 reads
                // bF.QuantRegistros when it runs.
                loadRegistroF001(blocoF);
                //Registros filhos
                loadRegistroF990(blocoF);

                // Reached only if no exception escapes the two loads; otherwise sped.BlocoF keeps
                // its previous value.
                sped.BlocoF = blocoF;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(blocoF, ex);
            }
        }

        private static void loadRegistroF001(BlocoF bF)
        {
            try
            {
                RegistroF001 registroF001 = new RegistroF001()
                {
                    REG_001 = "F001",
                    IND_MOV_002 = Enumerators.IndicadorMovimento.SemDadosPeriodo.toInt()
                };

                bF.F001 = registroF001;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bF.F001, ex);
            }
        }

        private static void loadRegistroF990(BlocoF bF)
        {
            try
            {
                RegistroF990 registroF990 = new RegistroF990()
                {
                    REG_001 = "F990"
                };

                bF.F990 = registroF990;

                // Read once here; writeRegistroF990 writes this stored value and does not recount.
                bF.F990.QTD_LIN_1_002 = bF.QuantRegistros;

            }
            catch (Exception ex)
            {
                SpedBLL.customException(bF.F990, ex);
            }
        }

        #region Inicio - Write - Bloco F
        /// <summary>
        /// Unlike writeBloco1, this returns nothing; the caller keeps its own reference to the same
        /// writer, and the F001 then F990 order is fixed.
        /// </summary>
        public static void writeBlocoF(StreamWriter file, BlocoF bF)
        {
            try
            {
                writeRegistroF001(file, bF.F001);
                //Registros filhos
                writeRegistroF990(file, bF.F990);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(bF, ex);
            }
        }

        private static void writeRegistroF001(StreamWriter file, RegistroF001 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder line = new StringBuilder();

                    // The record code goes first, and only it uses the extra arguments;
                    // IND_MOV_002 follows as the second field.
                    line.writeSPEDField(reg.REG_001, true, 4);
                    line.writeSPEDField(reg.IND_MOV_002);

                    file.WriteLine(line);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }


        private static void writeRegistroF990(StreamWriter file, RegistroF990 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder line = new StringBuilder();

                    line.writeSPEDField(reg.REG_001, true, 4);
                    // Writes the count stored during loading, not the number of lines this method
                    // produced.
                    line.writeSPEDField(reg.QTD_LIN_1_002);

                    file.WriteLine(line);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        #endregion
    }
}
