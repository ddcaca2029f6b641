/*
 * Runs a TEF administrative operation by one of two routes chosen from the branch's TEF model. The
 * file-based route writes a request into the manager's REQ folder and polls RESP for a status file
 * whose command and identification match the request. It then waits for the response file, writes
 * a confirmation request and checks that its status matches before printing. The PayGo API route
 * reads the operation code from the returned info list and prints either a plain receipt from one
 * info field or a four-copy TEF receipt. Any failed check throws ExceptionFP.
 */
#region

using Entity.Enumerators;
using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Entity.Enumerators.Tef;
using Entity;
using Util.Extensions;
using Muxx.Lib.ValueObjects.Enums;

#endregion

namespace BLL.Tef
{
    public class TransacaoAdministrativaTefBLL
    {
        /// <summary>
        /// Any ModeloTEF other than PAY_E_GO_API, including unknown values, takes the file-exchange
        /// route.
        /// </summary>
        public static void efetuar()
        {
            if (Login.get.Filial.ModeloTEF.Equals(ModeloTef.PAY_E_GO_API.toInt()))
            {
                efetuarTefApiPayGo();
            }
            else
            {
                efetuarTefGerenciadorPadrao();
            }
        }
        private static void efetuarTefGerenciadorPadrao()
        {
            // Counts polling rounds, not seconds: each round sleeps 500 ms, so 14 rounds give the
            // manager about 7 s to produce the status file.
            var timeout = 14;

            // Validation, manager check and folder cleanup all run before a request is written, so
            // a leftover intpos.sts cannot be taken for this request's status.
            TefBLL.isValidTEF();
            TefBLL.verificaGerenciadorTEF();
            TefBLL.emptyDirectoryTEF();

            // Kept so the status file can be matched against this exact request further down.
            var numIdentificacao = TefBLL.genNumIdentificacao();
            var cTransacao = ArquivoTransacaoAdministrativaTefBLL.gerar(numIdentificacao);

            var respState = false;

            // The request is written under a temporary name and only renamed afterwards, so it
            // appears as intpos.001 only once it is complete.
            var q1 = new StreamWriter(new FileStream(Login.get.Filial.Caminho_TEF + @"\REQ\intpos.tmp", FileMode.OpenOrCreate, FileAccess.ReadWrite),
                Encoding.Default);
            q1.Write(cTransacao);
            q1.Close();

            File.Move(Login.get.Filial.Caminho_TEF + @"\REQ\intpos.tmp", Login.get.Filial.Caminho_TEF + @"\REQ\intpos.001");

            // Stops early once RESP\intpos.sts exists; if it never appears respState stays false
            // and the outer else throws.
            for (var i = 1; i <= timeout; i++)
            {
                if (File.Exists(Login.get.Filial.Caminho_TEF + @"\RESP\intpos.sts"))
                {
                    respState = true;
                    break;
                }

                //Aguarda 0,5s para repetir o procedimento
                Thread.Sleep(500);
            }

            if (respState)
            {
                //Le o arquivo que contem informações do gerenciador TEF.
                var statusAdministrativo = ArquivoStatusTefBLL.ler(Login.get.Filial.Caminho_TEF + @"\RESP\intpos.sts");

                // Both the command and the identification must match; a status left by another
                // request or another command type is treated as the manager being inactive.
                if (!(statusAdministrativo.Comando_000000 == "ADM" && statusAdministrativo.Identificacao_001000 == numIdentificacao))
                {
                    throw new Util.Exceptions.ExceptionFP("Gerenciador TEF não se encontra ativo.");
                }
                // Shared flag on the login object: the wait below ends either when the response
                // file exists or when this flag is set false, and the response is read in both
                // cases.
                Login.get.Executando_TEF = true;

                while (!File.Exists(Login.get.Filial.Caminho_TEF + @"\RESP\intpos.001") && Login.get.Executando_TEF)
                {
                    Thread.Sleep(500);
                }

                var retornoAdministrativo = ArquivoRetornoTefBLL.lerRetornoGerenciadorPadrao(Login.get.Filial.Caminho_TEF + @"\RESP\intpos.001", "");

                // Only "0" counts as success; "77" returns quietly without confirming or printing,
                // and any other status throws with the manager's operator message appended.
                if (retornoAdministrativo.Status_009000 == "77")
                {
                    //77 - Cancelado operador
                    return;
                }
                else if (retornoAdministrativo.Status_009000 != "0")
                {
                    throw new Util.Exceptions.ExceptionFP("Erro na transação TEF." + Environment.NewLine + retornoAdministrativo.MensagemOperador_030000);
                }
                //Limpa o diretorio TEF
                TefBLL.emptyDirectoryTEF();
                //Gera confirmação da transação
                numIdentificacao = TefBLL.genNumIdentificacao();
                // The amount is passed as integer division of ValorTotal by 100; for a ValorTotal
                // whose toInt() is 1050 this passes 10.
                var cTransacaoConfirm = ArquivoConfirmacaoTransacaoTefBLL.gerar(numIdentificacao,
                    retornoAdministrativo.RedeAdquirente_010000,
                    retornoAdministrativo.NSU_012000,
                    retornoAdministrativo.CodControle_027000,
                    (retornoAdministrativo.ValorTotal_003000.toInt() / 100));

                // Reset so the second poll reports only the confirmation's own status file.
                respState = false;

                var q2 = new StreamWriter(new FileStream(Login.get.Filial.Caminho_TEF + @"\REQ\intpos.tmp", FileMode.OpenOrCreate, FileAccess.ReadWrite),
                    Encoding.Default);
                q2.Write(cTransacaoConfirm);
                q2.Close();

                File.Move(Login.get.Filial.Caminho_TEF + @"\REQ\intpos.tmp", Login.get.Filial.Caminho_TEF + @"\REQ\intpos.001");

                // Same 14-round window as the first request, about 7 s.
                for (var i = 1; i <= timeout; i++)
                {
                    if (File.Exists(Login.get.Filial.Caminho_TEF + @"\RESP\intpos.sts"))
                    {
                        respState = true;
                        break;
                    }

                    //Aguarda 0,5s para repetir o procedimento
                    Thread.Sleep(500);
                }

                if (respState)
                {
                    statusAdministrativo = ArquivoStatusTefBLL.ler(Login.get.Filial.Caminho_TEF + @"\RESP\intpos.sts");

                    // Matches against the new identification generated for the confirmation, not
                    // the one from the ADM request.
                    if (!(statusAdministrativo.Comando_000000 == "CNF" && statusAdministrativo.Identificacao_001000 == numIdentificacao))
                    {
                        throw new Util.Exceptions.ExceptionFP("Não foi possível confirmar a operação administrativa.");
                    }

                    // The receipt is printed only after the manager has confirmed the operation.
                    TefBLL.printAdministrativoTEF(retornoAdministrativo);
                }
                else
                {
                    throw new Util.Exceptions.ExceptionFP("Não foi possível confirmar a operação TEF.");
                }
            }
            else
            {
                throw new Util.Exceptions.ExceptionFP("Não foi possível detectar o gerenciador TEF.");
            }
        }
        /// <summary>
        /// Unlike the file route, no manager check or polling happens here; the whole exchange is
        /// inside ExecuteApiPayGo, which returns the info entries read below.
        /// </summary>
        private static void efetuarTefApiPayGo()
        {
            TefBLL.isValidTEF();
            TefBLL.checkDirectoryTef();

            var arrayArq = TefBLL.ExecuteApiPayGo(PWOPER.PWOPER_ADM);

            // A missing PWINFO_OPERATION entry makes the switch value 0, which is then handled
            // like any other code without a matching case.
            switch (arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_OPERATION)).FirstOrDefault()?.Value.toInt() ?? 0)
            {
                case ((int)PWOPER.PWOPER_INSTALL):
                case ((int)PWOPER.PWOPER_RPTTRUNC):
                case ((int)PWOPER.PWOPER_RPTDETAIL):
                case ((int)PWOPER.PWOPER_RPTSUMMARY):
                case ((int)PWOPER.PWOPER_RPTCONFIG):
                case ((int)PWOPER.PWOPER_RPTPENDING):
                case ((int)PWOPER.PWOPER_TSTKEY):
                case ((int)PWOPER.PWOPER_COMMTEST):
                case ((int)PWOPER.PWOPER_CONFIG):
                    // Report, install, test and configuration operations print the full receipt
                    // field, split on line breaks with empty lines dropped, and print nothing when
                    // that field is absent or empty.
                    if (arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_RCPTFULL)).FirstOrDefault()?.Value.isNotEmpty() ?? false)
                    {
                        var comprovante = arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_RCPTFULL)).FirstOrDefault()?.Value.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                            .
                            ToList() ?? new List<string>();

                        TicketBLL.printTermica_ComprovanteTEF(comprovante, 1);
                    }
                    break;
                case ((int)PWOPER.PWOPER_PREAUTH):
                case ((int)PWOPER.PWOPER_PREAUTVOID):
                case ((int)PWOPER.PWOPER_SHOWPDC):
                case ((int)PWOPER.PWOPER_VERSION):
                case ((int)PWOPER.PWOPER_MAINTENANCE):
                    // These operations print the result message instead of a receipt, again only
                    // when it is present and not empty.
                    if (arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_RESULTMSG)).FirstOrDefault()?.Value.isNotEmpty() ?? false)
                    {
                        var comprovante = arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_RESULTMSG)).FirstOrDefault()?.Value.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                            .
                            ToList() ?? new List<string>();

                        TicketBLL.printTermica_ComprovanteTEF(comprovante, 1);
                    }
                    break;
                case ((int)PWOPER.PWOPER_REPRINT):
                case ((int)PWOPER.PWOPER_SALEVOID):
                case ((int)PWOPER.PWOPER_VOID):
                    // Reprint and voids go through the regular TEF printer; each copy list becomes
                    // empty when its field is missing, so printTEF always receives non-null lists.
                    var infoTef = new Movimento_TEF();
                    infoTef.Ide = Guid.NewGuid();
                    infoTef.Via_Unica_Comprovante = arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_RCPTFULL)).FirstOrDefault()?.Value?.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
                    infoTef.Via_Reduzida_Comprovante = arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_RCPTCHSHORT)).FirstOrDefault()?.Value?.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
                    infoTef.Via_Cliente_Comprovante = arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_RCPTCHOLDER)).FirstOrDefault()?.Value?.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();
                    infoTef.Via_Estabelecimento_Comprovante = arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_RCPTMERCH)).FirstOrDefault()?.Value?.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList() ?? new List<string>();

                    PrintTefBLL.printTEF(infoTef, 1, false);
                    break;
                default:
                    // Unlisted operation codes fall back to printing the result message, as the
                    // second group does.
                    if (arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_RESULTMSG)).FirstOrDefault()?.Value.isNotEmpty() ?? false)
                    {
                        var comprovante = arrayArq.Where(i => i.PwInfo.Equals(PWINFO.PWINFO_RESULTMSG)).FirstOrDefault()?.Value.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                            .
                            ToList() ?? new List<string>();
                        TicketBLL.printTermica_ComprovanteTEF(comprovante, 1);
                    }
                    break;
            }
        }
    }
}
