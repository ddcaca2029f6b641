/*
 * Runs a card sale for a financial movement, either through the PayGo API class or through the
 * file exchange with the standard TEF manager. The file route writes a CRT request, polls for a
 * matching status file, waits for the response and copies its fields into a new Movimento_TEF. It
 * then sends a confirmation and checks its status too. Only when every check passes is the record
 * attached to the financial movement; each failure throws ExceptionFP and leaves the movement
 * unchanged.
 */
#region

using BLL.Tef.Paygo;
using Entity.Enumerators;
using System;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Text;
using Entity.Enumerators.Tef;
using Util.Extensions;

#endregion

namespace BLL.Tef
{
    public class TransacaoVendaTefBLL
    {
        public static void efetuar(Entity.Movimento_Financeiro financeiro)
        {
            if (Entity.Login.get.Filial.ModeloTEF.Equals(ModeloTef.PAY_E_GO_API.toInt()))
            {
                TransacaoVendaPaygoBLL.efetuarTefPayGoApi(financeiro);
            }
            else
            {
                efetuarTefGerenciadorPadrao(financeiro);
            }
        }
        private static void efetuarTefGerenciadorPadrao(Entity.Movimento_Financeiro financeiro)
        {
            // Both values are polling rounds of 500 ms: 30 rounds allow about 15 s for the sale's
            // status file, 120 rounds about 60 s for the confirmation's.
            var timeout = 30;
            var timeout_ConfirmacaoTransacao = 120;

            TefBLL.isValidTEF();
            TefBLL.verificaGerenciadorTEF();
            TefBLL.emptyDirectoryTEF();

            var infoTef = new Entity.Movimento_TEF();
            var numIdentificacao = TefBLL.genNumIdentificacao();
            // The request text is kept in cTransacao because it is later stored on the TEF record.
            var cTransacao = ArquivoTransacaoVendaTefBLL.gerar(numIdentificacao, financeiro);

            var respState = false;

            var q1 = new StreamWriter(new FileStream(Entity.Login.get.Filial.Caminho_TEF + @"\REQ\intpos.tmp", FileMode.OpenOrCreate, FileAccess.ReadWrite),
                Encoding.Default);
            q1.Write(cTransacao);
            q1.Close();

            File.Move(Entity.Login.get.Filial.Caminho_TEF + @"\REQ\intpos.tmp", Entity.Login.get.Filial.Caminho_TEF + @"\REQ\intpos.001");

            for (var i = 1; i <= timeout; i++)
            {
                if (File.Exists(Entity.Login.get.Filial.Caminho_TEF + @"\RESP\intpos.sts"))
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
                var statusTransacao = ArquivoStatusTefBLL.ler(Entity.Login.get.Filial.Caminho_TEF + @"\RESP\intpos.sts");

                // The status must carry the CRT command and this request's identification;
                // anything else is reported as the manager not being active.
                if (!(statusTransacao.Comando_000000 == "CRT" && statusTransacao.Identificacao_001000 == numIdentificacao))
                {
                    throw new Util.Exceptions.ExceptionFP("Gerenciador TEF não se encontra ativo.");
                }
                Entity.Login.get.Executando_TEF = true;

                // Exits when the response exists or when another part of the program clears
                // Executando_TEF; the response is read either way.
                while (!File.Exists(Entity.Login.get.Filial.Caminho_TEF + @"\RESP\intpos.001") && Entity.Login.get.Executando_TEF)
                {
                    Thread.Sleep(500);
                }

                var retornoTransacao = ArquivoRetornoTefBLL.lerRetornoGerenciadorPadrao(Entity.Login.get.Filial.Caminho_TEF + @"\RESP\intpos.001", "");
                
                // Any status other than "0" throws here, so no TEF record is built for a declined
                // or cancelled sale.
                if (retornoTransacao.Status_009000 != "0")
                {
                    throw new Util.Exceptions.ExceptionFP("Erro na transação TEF." + Environment.NewLine + retornoTransacao.MensagemOperador_030000);
                }

                infoTef.Ide = Guid.NewGuid();
                infoTef.ModeloTEF = Entity.Login.get.Filial.ModeloTEF;
                infoTef.Movimento_Financeiro__Ide = financeiro.Ide;
                infoTef.Status_TEF = retornoTransacao.StatusConfirmacao_729000;
                infoTef.Rede_Adquirente = retornoTransacao.RedeAdquirente_010000;
                infoTef.Tipo_Transacao = retornoTransacao.TipoTransacao_011000.toInt();
                infoTef.NSU = retornoTransacao.NSU_012000;
                infoTef.Codigo_Autorizacao = retornoTransacao.CodAutorizacao_013000;
                infoTef.Tipo_Parcelamento = retornoTransacao.TipoParcelamento_017000.toInt();
                infoTef.Qtd_Parcelas = retornoTransacao.QtdeParcelas_018000.toInt();
                // Date and time are joined into one 14-digit ddMMyyyyHHmmss string; if the parse
                // fails, for example because either part is missing, a fixed year-1900 value is
                // stored instead, and the two following dates use the same fallback.
                infoTef.Data_Comprovante = (DateTime.TryParseExact((retornoTransacao.DataComprovante_022000 + retornoTransacao.HoraComprovante_023000), "ddMMyyyyHHmmss", new CultureInfo("pt-BR").DateTimeFormat, DateTimeStyles.None, out var DateFormat) ? DateFormat : new DateTime(1900, 1, 1));
                infoTef.Data_Pre_Datado = (DateTime.TryParseExact(retornoTransacao.DataPreDatado_024000, "ddMMyyyy", new CultureInfo("pt-BR").DateTimeFormat, DateTimeStyles.None, out var dataPreDatado_024000) ? dataPreDatado_024000 : new DateTime(1900, 1, 1));
                infoTef.NSU_Original = retornoTransacao.NSUoriginal_025000;
                infoTef.Data_Rede_Original = (DateTime.TryParseExact(retornoTransacao.DataHoraOriginal_026000, "yyMMddHHmmss", new CultureInfo("pt-BR").DateTimeFormat, DateTimeStyles.None, out var dataHoraOriginal_026000) ? dataHoraOriginal_026000 : new DateTime(1900, 1, 1));
                infoTef.Codigo_Controle = retornoTransacao.CodControle_027000;
                infoTef.Versao_Interface = "210".toInt();
                infoTef.Versao_MibeVio = Entity.Login.get.AppVersion;
                // The raw request, status and response texts are kept on the record alongside the
                // parsed fields.
                infoTef.Arq_Solicitacao_Venda = cTransacao;
                infoTef.Arq_Status_Venda = statusTransacao.Arquivo;
                infoTef.Arq_Resposta_Venda = retornoTransacao.Arquivo;
                infoTef.Via_Unica_Comprovante = retornoTransacao.ViaUnicaComprovante_029XXX;
                infoTef.Via_Reduzida_Comprovante = retornoTransacao.CupomReduzido_711XXX;
                infoTef.Via_Cliente_Comprovante = retornoTransacao.ViaClienteComprovante_713XXX;
                infoTef.Via_Estabelecimento_Comprovante = retornoTransacao.ViaEstabelecimentoComprovante_715XXX;

                //Limpa o diretorio TEF
                TefBLL.emptyDirectoryTEF();
                //Gera confirmação da transação
                numIdentificacao = TefBLL.genNumIdentificacao();
                // Confirms with the acquirer, NSU and control code just copied from the response,
                // and with financeiro.Valor as the amount rather than the response's total.
                var cTransacaoConfirm = ArquivoConfirmacaoTransacaoTefBLL.gerar(numIdentificacao,
                    infoTef.Rede_Adquirente,
                    infoTef.NSU,
                    infoTef.Codigo_Controle,
                    financeiro.Valor);

                respState = false;

                var q2 = new StreamWriter(new FileStream(Entity.Login.get.Filial.Caminho_TEF + @"\REQ\intpos.tmp", FileMode.OpenOrCreate, FileAccess.ReadWrite),
                    Encoding.Default);
                q2.Write(cTransacaoConfirm);
                q2.Close();

                File.Move(Entity.Login.get.Filial.Caminho_TEF + @"\REQ\intpos.tmp", Entity.Login.get.Filial.Caminho_TEF + @"\REQ\intpos.001");

                // The longer 120-round window applies only to the confirmation.
                for (var i = 1; i <= timeout_ConfirmacaoTransacao; i++)
                {
                    if (File.Exists(Entity.Login.get.Filial.Caminho_TEF + @"\RESP\intpos.sts"))
                    {
                        respState = true;
                        break;
                    }

                    //Aguarda 0,5s para repetir o procedimento
                    Thread.Sleep(500);
                }

                if (respState)
                {
                    statusTransacao = ArquivoStatusTefBLL.ler(Entity.Login.get.Filial.Caminho_TEF + @"\RESP\intpos.sts");

                    if (!(statusTransacao.Comando_000000 == "CNF" && statusTransacao.Identificacao_001000 == numIdentificacao))
                    {
                        throw new Util.Exceptions.ExceptionFP("Não foi possível confirmar a operação de venda.");
                    }

                    // The confirmation files are recorded only after its CNF status matched the
                    // new identification.
                    infoTef.Arq_Confirmacao_Venda = cTransacaoConfirm;
                    infoTef.Arq_Status_Confirmacao_Venda = statusTransacao.Arquivo;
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

            // Reached only when every check above passed, since each failure path throws before
            // this assignment.
            financeiro.Movimento_TEF = infoTef;
        }
    }
}
