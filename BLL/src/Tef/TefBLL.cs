/*
 * Shared TEF helpers that prepare the REQ and RESP exchange folders, generate request
 * identification numbers, check the branch configuration, and run an ATV handshake proving that
 * the file-based manager answers. ExecuteApiPayGo instead drives a whole operation through the
 * PayGo library: it registers fixed parameters, initialises with the branch's TEF path, runs the
 * main flow, settles any earlier pending transaction through an operator menu, and confirms the
 * current one or leaves it pending. It returns the library results on success and throws with the
 * library's messages otherwise.
 */
using Entity;
using Muxx.Lib.Entities;
using Muxx.Lib.Helpers;
using Muxx.Lib.Services;
using Muxx.Lib.ValueObjects.Enums;
using Muxx.UI.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Util;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Tef
{
    public class TefBLL
    {
        /// <summary>
        /// Creates the base folder before its Req and Resp subfolders and empties both, so files
        /// left by an earlier exchange cannot be read as the next reply.
        /// </summary>
        public static void emptyDirectoryTEF()
        {
            checkDirectoryTef();
            Tool.createDirectory(Login.get.Filial.Caminho_TEF + "\\Req");
            Tool.createDirectory(Login.get.Filial.Caminho_TEF + "\\Resp");
            Tool.emptyDirectory(Login.get.Filial.Caminho_TEF + "\\Req");
            Tool.emptyDirectory(Login.get.Filial.Caminho_TEF + "\\Resp");
        }

        public static void checkDirectoryTef() => Tool.createDirectory(Login.get.Filial.Caminho_TEF);

        public static String genNumIdentificacao()
        {
            var numIdentificacao = new Random();
            // The upper bound of Next is exclusive, so values run from 1 to 2147483646, at most
            // ten digits; padding gives a fixed ten-character id, so 12345 becomes 0000012345.
            return numIdentificacao.Next(1, int.MaxValue).ToString().PadLeft(10, '0');
        }

        public static void printAdministrativoTEF(ArquivoTEF_Resposta tef)
        {
            // The size field is compared as text, so the single copy prints unless the field is
            // exactly "0".
            if (tef.TamanhoViaUnica_028000 != "0")
                TicketBLL.printTermica_ComprovanteTEF(tef.ViaUnicaComprovante_029XXX, 1);
        }

        /// <summary>
        /// Empties the folders before writing but leaves the ATV reply in RESP, so callers empty
        /// them again before sending their own request.
        /// </summary>
        public static void verificaGerenciadorTEF()
        {
            emptyDirectoryTEF();

            var identificacao = genNumIdentificacao();
            var arquivo = ArquivoStatusMonitorTefBLL.gerar(identificacao);

            var respState = false;
            var stream = new System.IO.StreamWriter(new System.IO.FileStream(Login.get.Filial.Caminho_TEF + "\\REQ\\intpos.tmp", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite), Encoding.Default);
            stream.Write(arquivo);
            stream.Close();

            System.IO.File.Move(Login.get.Filial.Caminho_TEF + "\\REQ\\intpos.tmp", Login.get.Filial.Caminho_TEF + "\\REQ\\intpos.001");

            // Waits up to 14 × 500 ms, about 7 seconds, for the status file; no file means the
            // manager was not detected.
            for (var i = 1; i <= 14; i++)
            {
                if (System.IO.File.Exists(Login.get.Filial.Caminho_TEF + "\\RESP\\intpos.sts"))
                {
                    respState = true;
                    break;
                }

                System.Threading.Thread.Sleep(500);
            }

            if (respState)
            {
                var status = ArquivoStatusTefBLL.ler(Login.get.Filial.Caminho_TEF + "\\RESP\\intpos.sts");
                // A reply counts only if it echoes ATV with the same id.
                if (status.Comando_000000 != "ATV" || status.Identificacao_001000 != identificacao)
                    throw new ExceptionFP("Gerenciador TEF não se encontra ativo.");
            }
            else
                throw new ExceptionFP("Não foi possível detectar o gerenciador TEF.");
        }

        public static void isValidTEF()
        {
            if (!Login.get.Filial.Ativar_TEF)
                throw new ExceptionFP("TEF não habilitado para esta filial.");

            if (Login.get.Filial.Caminho_TEF.isEmpty())
                throw new ExceptionFP("Caminho para os arquivos do TEF não especificado.");
        }

        public static List<Info> ExecuteApiPayGo(PWOPER pwOper, List<Param> parametros)
        {
            var success = false;

            try
            {
                Log.PrintThread("Iniciando...");

                // The shared TefWindow instance has its timeout cleared here and is hidden in the
                // finally block whatever the outcome.
                TefWindow.Instance.TimeOut = null;
                TefWindow.Instance.BindMuxxLib();

                PGWebLib.DebugType = DebugType.FileSession;

                // The registered callback is Cancelar, which always returns false.
                Fluxos.CancelarOperacaoFunc = Cancelar;

                // Inserindo informacoes obrigatorias
                Fluxos.Clear();
                Fluxos.ParamsAdd(PWINFO.AUTFACILITADOR, "E-TRADE", true);
                Fluxos.ParamsAdd(PWINFO.VERSAOFACILITADOR, Login.get.AppVersion, true);
                Fluxos.ParamsAdd(PWINFO.AUTRAZAOSOCIAL, "ALFA INFORMATICA LTDA", true);
                Fluxos.ParamsAdd(PWINFO.TOPMENUDISPLAY, 408.ToString(), true);
                Fluxos.ParamsAdd(PWINFO.DSPQRPREF, PWINFO_DSPQRPREF.FRIDENT.toStringDescription(), false);

                Log.PrintThread($"Operação: [{pwOper.ToString()}]");

                // <<<< PASSO 1: Inicializar com os parametros necessários
                success = Fluxos.FluxoInit(Login.get.Filial.Caminho_TEF, true);

                // A failed initialisation stops before any transaction flow runs, while the
                // finally block still hides the window.
                if (!success)
                {
                    Log.PrintThread("Não foi possível inicializar a biblioteca");
                    throw new ExceptionFP("Não foi possível inicializar a biblioteca");
                }

                // <<<< PASSO 2: Executar fluxo principal transacional
                success = Fluxos.FluxoPrincipal(pwOper, parametros);

                // Only a successful flow is confirmed rallenorlly; otherwise the transaction is
                // left pending.
                var confirmacao = PWCNF.MANTERPENDENTE;
                // The confirmation type chosen here is sent later only if RequerConfirmacao
                // reports that one is needed.
                if (success)
                {
                    Log.PrintThread($"Transação: realizada com sucesso");
                    confirmacao = PWCNF.CONFIRMACAORALLENOR;
                }
                else
                {
                    Log.PrintThread($"Transação: Não foi possível concluir sua transação");
                    confirmacao = PWCNF.MANTERPENDENTE;
                }

                // <<<< Verifica se não possui pendencia ao final do fluxo
                if (Fluxos.PossuiPendencia())
                {
                    Log.PrintThread($"Existe alguma transação pendente de confirmação no PayGoWeb...");
                    var escolha = TefWindow.Instance.BindCapturaMenu(TefWindow.Instance.MenuConfirmarCancelar("TRANSAÇÃO ANTERIOR PENDENTE"));
                    // A pending transaction left from an earlier run is handled first: menu value
                    // "1" cancels it manually, and any other choice keeps it pending.
                    PWCNF pw = escolha.Valor.Equals("1") ? PWCNF.CANCELAMANUAL : PWCNF.MANTERPENDENTE;

                    if (Fluxos.FluxoConfirmacaoPendencia(pw))
                    {
                        Log.PrintThread($"Confirmada!!!");
                    }
                    else
                    {
                        Log.PrintThread($"Não Confirmada!!!");
                    }
                }

                TefWindow.Instance.BindDisplayAguarde();

                Log.PrintThread($"Resultados:");

                // Fills ResultsEnviadosComSucesso, which the log loop, the return value and the
                // failure message all read.
                Fluxos.FluxoGetResultPwInfos();

                foreach (var res in Fluxos.ResultsEnviadosComSucesso)
                {
                    Log.PrintThread(res.ToString());
                }

                if (Fluxos.RequerConfirmacao())
                {
                    Log.PrintThread($"Confirmando a transação...");

                    if (Fluxos.FluxoConfirmacao(confirmacao))
                    {
                        Log.PrintThread($"Confirmada!!!");
                    }
                    else
                    {
                        Log.PrintThread($"Não Confirmada!!!");
                    }
                }

                Log.PrintThread($"Operação Finalizada!");

                // On failure the message joins the CONFIRMACAOTRANSACAO and DSPMSG values, each
                // empty when absent, as "A - B" on one line; with neither present it is just " -
                // ".
                if (success)
                    return Fluxos.ResultsEnviadosComSucesso;
                else
                    throw new ExceptionFP($"{ Fluxos.ResultsEnviadosComSucesso.Where(i => i.PwInfo.Equals(PWINFO.CONFIRMACAOTRANSACAO)).FirstOrDefault()?.ValueFormatado ?? string.Empty } - { Fluxos.ResultsEnviadosComSucesso.Where(i => i.PwInfo.Equals(PWINFO.DSPMSG)).FirstOrDefault()?.ValueFormatado ?? string.Empty }".removeQuebraLinhas());

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                TefWindow.Instance.Hide();
                // Runs on every exit, including exceptions, and leaves the pinpad showing a fixed
                // idle text.
                PGWebLib.PW_iPPDisplay("   ALFA INFORMATICA\r   AUTOMAÇÃO");
            }
        }

        /// <summary>
        /// Overload for operations that need no extra parameters; it passes an empty list.
        /// </summary>
        public static List<Info> ExecuteApiPayGo(PWOPER pwOper) => ExecuteApiPayGo(pwOper, new List<Param>());

        private static bool Cancelar() => false;
    }
}
