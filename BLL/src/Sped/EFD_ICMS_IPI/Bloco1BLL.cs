/*
 * Assembles block 1 of the EFD ICMS/IPI SPED file from movements and their payments, then writes
 * it as text lines. loadBloco1 keeps only the card payments of movements marked for SPED totals.
 * It builds records 1001, 1010 and 1600 from that list, then 1990 last, and stores the block on
 * the SpedEFD. writeBloco1 emits the records in that same order through writeSPEDField. Every step
 * catches its own exceptions and passes them to SpedBLL.customException.
 */
using Entity;
using Entity.Enumerators;
using Entity.Sped.EFD_ICMS_IPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Util.Extensions;

namespace BLL.Sped.EFD_ICMS_IPI
{
    public class Bloco1BLL
    {
        /// <summary>
        /// The filtered list is assigned to the parameter, so the caller's own list is left as it
        /// was. sped.Bloco1 is set only when the whole load succeeds. On failure a fresh empty
        /// Bloco1 goes to customException.
        /// </summary>
        public static void loadBloco1(SpedEFD sped, List<Movimento> movimentos, List<Movimento_Financeiro> formasPagamento)
        {
            try
            {
                //INSTANCIANDO O BLOCO
                Bloco1 b1 = new Bloco1();

                //INSTANCIANDO A LISTA DE FORMAS DE PAGAMENTO UTILIZADAS
                formasPagamento = filterFromasPagamentoUtilizadas(movimentos, formasPagamento);
                #region DEMAIS REGISTROS

                loadRegistro1001(b1);
                loadRegistro1010(b1, formasPagamento);
                loadRegistro1600(b1, formasPagamento);

                #endregion

                loadRegistro1990(b1);

                sped.Bloco1 = b1;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(new Bloco1(), ex);
            }
        }

        /// <summary>
        /// Keeps a payment only if its Tipo equals the card type's description and its
        /// Movimento__Ide matches the Ide of a movement with TotalizaSPED set. For example, with
        /// movement 1 marked and movement 2 not, card payments of both become only movement 1's.
        /// The inner movement query runs again for each payment.
        /// </summary>
        private static List<Movimento_Financeiro> filterFromasPagamentoUtilizadas(List<Movimento> movimentos, List<Movimento_Financeiro> formasPagamento)
        {
            return formasPagamento.Where(i => i.Tipo.Equals(Financeiro_Conta.TIPO.CARTAO.toStringDescription()) &&
            movimentos.Where(j => j.TotalizaSPED).Select(k => k.Ide).Contains(i.Movimento__Ide)).ToList<Movimento_Financeiro>();
        }

        private static void loadRegistro1001(Bloco1 b1)
        {
            try
            {
                // The movement indicator is always COM_DADOS, even when no card payments remain.
                var r1001 = new Registro1001
                {
                    REG_001 = "1001",
                    IND_MOV_002 = IndicadorMovimento.COM_DADOS.toInt(),
                };
                b1.R1001 = r1001;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b1.R1001, ex);
            }
        }

        private static void loadRegistro1010(Bloco1 b1, List<Movimento_Financeiro> formasPagamento)
        {
            try
            {
                var r1010 = new Registro1010
                {
                    REG_001 = "1010",
                    IND_EXP_002 = "N", // Nao se aplica
                    IND_CCRF_003 = "N", // Nao se aplica
                    IND_COMB_004 = "N", // Nao se aplica
                    IND_USINA_005 = "N", // Nao se aplica
                    IND_VA_006 = "N", // Nao se aplica
                    IND_EE_007 = "N", // Nao se aplica
                    IND_CART_008 = formasPagamento.Any() ? "S" : "N",
                    IND_FORM_009 = "N", // Nao se aplica
                    IND_AER_010 = "N", // Nao se aplica
                    IND_GIAF1_011 = "N", // Nao se aplica
                    IND_GIAF3_012 = "N", // Nao se aplica
                    IND_GIAF4_013 = "N", // Nao se aplica
                    IND_REST_RESSARC_COMPL_ICMS_014 = "N", // Nao se aplica
                };
                b1.R1010 = r1010;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b1.R1010, ex);
            }
        }

        private static void loadRegistro1600(Bloco1 b1, List<Movimento_Financeiro> formasPagamento)
        {
            try
            {
                // Produces one 1600 record per distinct administrator Cli_For__Ide among the
                // filtered payments.
                foreach (var cli in formasPagamento.Select(i => i.AdministradoraCartao.Cli_For__Ide).Distinct())
                {
                    var r1600 = new Registro1600
                    {
                        REG_001 = "1600",
                        COD_PART_002 = formasPagamento.Where(i => i.AdministradoraCartao.Cli_For__Ide.Equals(cli)).FirstOrDefault().AdministradoraCartao.Cli_For.Codigo.ToString(),
                        TOT_CREDITO_003 = formasPagamento.Where(i => i.AdministradoraCartao.Cli_For__Ide.Equals(cli) && i.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.CREDITO.toStringDescription())).Sum(j => j.Valor),
                        TOT_DEBITO_004 = formasPagamento.Where(i => i.AdministradoraCartao.Cli_For__Ide.Equals(cli) && i.AdministradoraCartao.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.DEBITO.toStringDescription())).Sum(j => j.Valor),
                    };
                    b1.R1600.Add(r1600);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b1.R1010, ex);
            }
        }
        private static void loadRegistro1990(Bloco1 b1)
        {
            try
            {
                // Runs after the other loads, so QuantRegistros is read once 1001, 1010 and 1600
                // are already set on the block.
                b1.R1990 = new Registro1990 { REG_001 = "1990" };
                b1.R1990.QTD_LIN_1_002 = b1.QuantRegistros;
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b1.R1990, ex);
            }
        }

        /// <summary>
        /// Writes the records in the fixed order 1001, 1010, 1600, 1990. Only the 1010 writer
        /// depends on the layout version.
        /// </summary>
        public static void writeBloco1(StreamWriter file, Bloco1 b1, int versao)
        {
            try
            {
                writeRegistro1001(file, b1.R1001);
                writeRegistro1010(file, b1.R1010, versao);
                writeRegistro1600(file, b1.R1600);
                writeRegistro1990(file, b1.R1990);
            }
            catch (Exception ex)
            {
                SpedBLL.customException(b1, ex);
            }

        }

        private static void writeRegistro1001(StreamWriter file, Registro1001 reg)
        {
            try
            {
                // A record whose REG_001 is empty produces no line.
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.IND_MOV_002, 1);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        private static void writeRegistro1010(StreamWriter file, Registro1010 reg, int versao)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    sb.writeSPEDField(reg.IND_EXP_002, false, 1);
                    sb.writeSPEDField(reg.IND_CCRF_003, false, 1);
                    sb.writeSPEDField(reg.IND_COMB_004, false, 1);
                    sb.writeSPEDField(reg.IND_USINA_005, false, 1);
                    sb.writeSPEDField(reg.IND_VA_006, false, 1);
                    sb.writeSPEDField(reg.IND_EE_007, false, 1);
                    sb.writeSPEDField(reg.IND_CART_008, false, 1);
                    sb.writeSPEDField(reg.IND_FORM_009, false, 1);
                    sb.writeSPEDField(reg.IND_AER_010, false, 1);
                    sb.writeSPEDField(reg.IND_GIAF1_011, false, 1);
                    sb.writeSPEDField(reg.IND_GIAF3_012, false, 1);
                    sb.writeSPEDField(reg.IND_GIAF4_013, false, 1);
                    // Field 014 is appended only when the layout version is VERSAO_014 or later.
                    // Older layouts get the register code plus twelve indicators, newer ones
                    // thirteen.
                    if (versao >= Registro0000.CODIGO_VERSAO.VERSAO_014.toInt())
                        sb.writeSPEDField(reg.IND_REST_RESSARC_COMPL_ICMS_014, false, 1);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }

        private static void writeRegistro1600(StreamWriter file, List<Registro1600> lr)
        {
            try
            {
                // Writes one line per loaded 1600 record, in list order, skipping any with an
                // empty REG_001.
                foreach (var reg in lr)
                {
                    if (reg.REG_001.isNotEmpty())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.writeSPEDField(reg.REG_001, true, 4);
                        sb.writeSPEDField(reg.COD_PART_002, false, 0);
                        sb.writeSPEDField(reg.TOT_CREDITO_003, 2);
                        sb.writeSPEDField(reg.TOT_DEBITO_004, 2);
                        file.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(lr, ex);
            }
        }

        private static void writeRegistro1990(StreamWriter file, Registro1990 reg)
        {
            try
            {
                if (reg.REG_001.isNotEmpty())
                {
                    StringBuilder sb = new StringBuilder();
                    sb.writeSPEDField(reg.REG_001, true, 4);
                    // Writes the block line count that loadRegistro1990 copied from the block.
                    sb.writeSPEDField(reg.QTD_LIN_1_002, 0);
                    file.WriteLine(sb);
                }
            }
            catch (Exception ex)
            {
                SpedBLL.customException(reg, ex);
            }
        }
    }
}
