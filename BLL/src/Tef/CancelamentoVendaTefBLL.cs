/*
 * Cancels TEF payments, choosing by the branch's configured model between the PayGo API path and a
 * file exchange with an external manager in the REQ and RESP folders under Caminho_TEF. The file
 * path runs a fixed sequence: check that the manager is active, send the cancellation, wait for
 * its status and response, then send a confirmation and wait for its status. Each status file must
 * echo the request's command and identification number. On success the record is saved and queued
 * in PrintTefBLL.cancelamentosImprimir.
 */
using BLL.Tef.Paygo;
using Entity;
using System;
using System.IO;
using System.Threading;
using Util.Exceptions;
using Util.Extensions;
using Enumerators = Entity.Enumerators;

namespace BLL.Tef
{
    public class CancelamentoVendaTefBLL
    {
        /// <summary>
        /// The payment is handled before the entrada, so a failure on the payment throws before the
        /// entrada is touched; entries without a TEF Ide are skipped.
        /// </summary>
        public static void cancelarTEF(Movimento_Financeiro pagamento, Movimento_Financeiro entrada)
        {
            if (pagamento != null && pagamento.Movimento_TEF.Ide.isNotEmpty())
                cancelarTEF(pagamento);

            if (entrada != null && entrada.Movimento_TEF.Ide.isNotEmpty())
                cancelarTEF(entrada);
        }

        /// <summary>
        /// The route is chosen by the current branch's ModeloTEF, not by the model stored on the
        /// record.
        /// </summary>
        public static void cancelarTEF(Movimento_Financeiro financeiro)
        {
            if (Login.get.Filial.ModeloTEF.Equals((int)Enumerators.Tef.ModeloTef.ApiPayGo))
                CancelamentoVendaPaygoBLL.cancelarTefApiPayGo(financeiro);
            else
                cancelarTefGerenciadorPadrao(financeiro);
        }

        private static void cancelarTefGerenciadorPadrao(Movimento_Financeiro financeiro)
        {
            // Order matters: validate the configuration, run the ATV handshake, then empty the
            // folders again so that the handshake's intpos.sts is not taken for the cancellation's
            // reply.
            TefBLL.isValidTEF();
            TefBLL.verificaGerenciadorTEF();
            TefBLL.emptyDirectoryTEF();

            String identificacao = TefBLL.genNumIdentificacao();
            String arquivo = ArquivoCancelamentoVendaTefBLL.gerar(identificacao, financeiro);

            var respState = false;
            // OpenOrCreate does not truncate, so this relies on REQ having just been emptied;
            // writing to .tmp and renaming makes intpos.001 appear only once it is fully written.
            var stream = new StreamWriter(new FileStream(Login.get.Filial.Caminho_TEF + "\\REQ\\intpos.tmp", FileMode.OpenOrCreate, FileAccess.ReadWrite), System.Text.Encoding.Default);
            stream.Write(arquivo);
            stream.Close();

            File.Move(Login.get.Filial.Caminho_TEF + "\\REQ\\intpos.tmp", Login.get.Filial.Caminho_TEF + "\\REQ\\intpos.001");

            // Up to 14 polls at 500 ms, about 7 seconds; on timeout respState stays false and the
            // method throws at the end.
            for (var i = 1; i <= 14; i++)
            {
                if (File.Exists(Login.get.Filial.Caminho_TEF + "\\RESP\\intpos.sts"))
                {
                    respState = true;
                    break;
                }

                Thread.Sleep(500);
            }

            if (respState)
            {
                var status = ArquivoStatusTefBLL.ler(Login.get.Filial.Caminho_TEF + "\\RESP\\intpos.sts");
                // The status must echo CNC with the same id, so a leftover reply fails here.
                if (status.Comando_000000 != "CNC" || status.Identificacao_001000 != identificacao)
                    throw new ExceptionFP("Gerenciador TEF não se encontra ativo.");

                Login.get.Executando_TEF = true;

                // This wait has no time limit: it ends when the response appears or when the
                // shared Login.get.Executando_TEF flag is cleared.
                while (!File.Exists(Login.get.Filial.Caminho_TEF + "\\RESP\\intpos.001")
                    && Login.get.Executando_TEF)
                    Thread.Sleep(500);

                var retorno = ArquivoRetornoTefBLL.lerRetornoGerenciadorPadrao(Login.get.Filial.Caminho_TEF + "\\RESP\\intpos.001", "");
                // Only status "0" counts as success; otherwise the operator message from the
                // response goes into the exception.
                if (retorno.Status_009000 != "0")
                    throw new ExceptionFP("Erro na transação TEF." + Environment.NewLine + retorno.MensagemOperador_030000);

                financeiro.Movimento_TEF.Codigo_Controle = retorno.CodControle_027000;
                financeiro.Movimento_TEF.Arq_Solicitacao_Cancelamento = arquivo;
                financeiro.Movimento_TEF.Arq_Status_Cancelamento = status.Arquivo;
                financeiro.Movimento_TEF.Arq_Resposta_Cancelamento = retorno.Arquivo;

                financeiro.Movimento_TEF.Via_Unica_Comprovante = retorno.ViaUnicaComprovante_029XXX;
                financeiro.Movimento_TEF.Via_Reduzida_Comprovante = retorno.CupomReduzido_711XXX;
                financeiro.Movimento_TEF.Via_Cliente_Comprovante = retorno.ViaClienteComprovante_713XXX;
                financeiro.Movimento_TEF.Via_Estabelecimento_Comprovante = retorno.ViaEstabelecimentoComprovante_715XXX;

                // Clears the cancellation's files so that the confirmation's replies are the only
                // ones present.
                TefBLL.emptyDirectoryTEF();

                identificacao = TefBLL.genNumIdentificacao();
                arquivo = ArquivoConfirmacaoTransacaoTefBLL.gerar(identificacao, financeiro.Movimento_TEF.Rede_Adquirente, financeiro.Movimento_TEF.NSU, financeiro.Movimento_TEF.Codigo_Controle, financeiro.Valor);

                respState = false;
                stream = new StreamWriter(new FileStream(Login.get.Filial.Caminho_TEF + "\\REQ\\intpos.tmp", FileMode.OpenOrCreate, FileAccess.ReadWrite), System.Text.Encoding.Default);
                stream.Write(arquivo);
                stream.Close();

                File.Move(Login.get.Filial.Caminho_TEF + "\\REQ\\intpos.tmp", Login.get.Filial.Caminho_TEF + "\\REQ\\intpos.001");

                for (var i = 1; i <= 14; i++)
                {
                    if (File.Exists(Login.get.Filial.Caminho_TEF + "\\RESP\\intpos.sts"))
                    {
                        respState = true;
                        break;
                    }

                    Thread.Sleep(500);
                }

                if (respState)
                {
                    status = ArquivoStatusTefBLL.ler(Login.get.Filial.Caminho_TEF + "\\RESP\\intpos.sts");
                    if (status.Comando_000000 != "CNF" || status.Identificacao_001000 != identificacao)
                        throw new ExceptionFP("Não foi possível confirmar a operação de cancelamento.");

                    financeiro.Movimento_TEF.Arq_Confirmacao_Cancelamento = arquivo;
                    financeiro.Movimento_TEF.Arq_Status_Confirmacao_Cancelamento = status.Arquivo;
                }
                else
                    throw new ExceptionFP("Não foi possível confirmar a operação TEF.");
            }
            else
                throw new ExceptionFP("Não foi possível detectar o gerenciador TEF.");

            // Reached only when every step succeeded; the queued record is printed and then
            // dropped by PrintTefBLL.printCancelamentoTEF.
            Movimento_FinanceiroBLL.save(financeiro, false, false);
            PrintTefBLL.cancelamentosImprimir.Add(financeiro.Movimento_TEF);
        }
    }
}
