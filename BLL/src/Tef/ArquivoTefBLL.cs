/*
 * Turns a TEF request kind into the text of a request file, and reads the manager's answer files
 * back into objects. Each Arquivo...TefBLL class switches on the TEF model set on the logged-in
 * branch and hands the work to that model's builder. Any other model value throws ExceptionFP.
 * ArquivoTefLeitor parses "NNN-MMM = value" lines into a dictionary and assigns them by reflection
 * to properties whose names end in the field number. ArquivoStatusTefBLL and ArquivoRetornoTefBLL
 * use that reader for the status file and for the answer, and the answer reader also refills a
 * Movimento_TEF's receipt copies from an answer stored on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using BLL.Tef.Cappta;
using BLL.Tef.GetCard;
using BLL.Tef.Multiplus;
using BLL.Tef.Paygo;
using Entity;
using Entity.Enumerators.Tef;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.Tef
{
    /// <summary>
    /// Request files of the file-exchange TEF manager (intpos.001), written in the format of the
    /// manager chosen on the branch (Filial.ModeloTEF).
    /// </summary>
    public class ArquivoTransacaoVendaTefBLL
    {
        public static string gerar(string numIdentificacao, Movimento_Financeiro financeiro)
        {
            // The model is read from the logged-in branch on every call rather than held here, so
            // all request kinds follow the current branch setting.
            switch ((ModeloTef)Login.get.Filial.ModeloTEF)
            {
                case ModeloTef.GetCard: return TransacaoVendaGetCardBLL.gerarSolicitacao(numIdentificacao, financeiro);
                case ModeloTef.Cappta: return TransacaoVendaCapptaBLL.gerarSolicitacao(numIdentificacao, financeiro);
                case ModeloTef.Multiplus: return TransacaoVendaMultiplusBLL.gerarSolicitacao(numIdentificacao, financeiro);
                case ModeloTef.Paygo: return TransacaoVendaPaygoBLL.gerarSolicitacao(numIdentificacao, financeiro);
                // Any value not listed, including an unset model, stops the request with
                // ExceptionFP, so no request text is produced.
                default: throw new ExceptionFP("Modelo de TEF não configurado na filial.");
            }
        }
    }

    public class ArquivoTransacaoAdministrativaTefBLL
    {
        /// <summary>
        /// Administrative requests carry no transaction data, so every model's builder receives
        /// only the identification.
        /// </summary>
        public static string gerar(string numIdentificacao)
        {
            switch ((ModeloTef)Login.get.Filial.ModeloTEF)
            {
                case ModeloTef.GetCard: return TransacaoAdministrativaGetCardBLL.gerarSolicitacao(numIdentificacao);
                case ModeloTef.Cappta: return TransacaoAdministrativaCapptaBLL.gerarSolicitacao(numIdentificacao);
                case ModeloTef.Multiplus: return TransacaoAdministrativaMultiplusBLL.gerarSolicitacao(numIdentificacao);
                case ModeloTef.Paygo: return TransacaoAdministrativaPaygoBLL.gerarSolicitacao(numIdentificacao);
                default: throw new ExceptionFP("Modelo de TEF não configurado na filial.");
            }
        }
    }

    public class ArquivoStatusMonitorTefBLL
    {
        public static string gerar(string numIdentificacao)
        {
            switch ((ModeloTef)Login.get.Filial.ModeloTEF)
            {
                case ModeloTef.GetCard: return StatusMonitorGetCardBLL.gerarSolicitacao(numIdentificacao);
                case ModeloTef.Cappta: return StatusMonitorCapptaBLL.gerarSolicitacao(numIdentificacao);
                case ModeloTef.Multiplus: return StatusMonitorMultiplusBLL.gerarSolicitacao(numIdentificacao);
                case ModeloTef.Paygo: return StatusMonitorPaygoBLL.gerarSolicitacao(numIdentificacao);
                default: throw new ExceptionFP("Modelo de TEF não configurado na filial.");
            }
        }
    }

    public class ArquivoCancelamentoVendaTefBLL
    {
        public static string gerar(string numIdentificacao, Movimento_Financeiro financeiro)
        {
            switch ((ModeloTef)Login.get.Filial.ModeloTEF)
            {
                case ModeloTef.GetCard: return CancelamentoVendaGetCardBLL.gerarSolicitacao(numIdentificacao, financeiro);
                // This model's cancellation builder takes only the identification, so the
                // financial movement passed in is not used for it.
                case ModeloTef.Cappta: return CancelamentoVendaCapptaBLL.gerarSolicitacao(numIdentificacao);
                case ModeloTef.Multiplus: return CancelamentoVendaMultiplusBLL.gerarSolicitacao(numIdentificacao, financeiro);
                case ModeloTef.Paygo: return CancelamentoVendaPaygoBLL.gerarSolicitacao(numIdentificacao, financeiro);
                default: throw new ExceptionFP("Modelo de TEF não configurado na filial.");
            }
        }
    }

    public class ArquivoConfirmacaoTransacaoTefBLL
    {
        /// <summary>
        /// The parameters are the union of what the models need: nsu reaches only one builder and
        /// valorTotal only another, while every builder receives the identification, the acquirer
        /// network and the control code.
        /// </summary>
        public static string gerar(string numIdentificacao, string redeAdquirente, string nsu, string codControle, decimal valorTotal)
        {
            switch ((ModeloTef)Login.get.Filial.ModeloTEF)
            {
                case ModeloTef.GetCard: return ConfirmacaoTransacaoGetCardBLL.gerarSolicitacao(numIdentificacao, redeAdquirente, codControle);
                case ModeloTef.Cappta: return ConfirmacaoTransacaoCapptaBLL.gerarSolicitacao(numIdentificacao, redeAdquirente, codControle, valorTotal);
                case ModeloTef.Multiplus: return ConfirmacaoTransacaoMultiplusBLL.gerarSolicitacao(numIdentificacao, redeAdquirente, nsu, codControle);
                case ModeloTef.Paygo: return ConfirmacaoTransacaoPaygoBLL.gerarSolicitacao(numIdentificacao, redeAdquirente, codControle);
                default: throw new ExceptionFP("Modelo de TEF não configurado na filial.");
            }
        }
    }

    /// <summary>
    /// Reads the manager's files: lines "NNN-MMM = value". A property whose name ends in _NNNMMM
    /// takes that field; one ending in _NNNXXX takes the lines NNN-001, NNN-002, ... in order.
    /// </summary>
    public static class ArquivoTefLeitor
    {
        /// <summary>
        /// Groups 1 and 2 are the three-digit field and sub-field numbers and group 3 is the value
        /// after "=", with at most one whitespace character dropped after the sign; lines that do
        /// not match, such as blank ones, are ignored.
        /// </summary>
        private static readonly Regex linha = new Regex(@"^(\d{3})-(\d{3})\s*=\s?(.*)$");

        public static T ler<T>(string conteudo) where T : new()
        {
            T obj = new T();
            // Keys are the two numbers joined, so "029-001 = x" is stored under "029001"; every
            // key is therefore exactly six digits.
            var campos = new Dictionary<string, string>();
            // Splitting on both CRLF and LF accepts either line ending; "\r\n" is listed first so
            // a CRLF pair is consumed as one separator.
            foreach (string l in conteudo.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                Match m = linha.Match(l);
                // Only the first occurrence of a key is kept and later duplicates are skipped;
                // leading and trailing double quotes are stripped from the value.
                if (m.Success && !campos.ContainsKey(m.Groups[1].Value + m.Groups[2].Value))
                    campos[m.Groups[1].Value + m.Groups[2].Value] = m.Groups[3].Value.Trim('"');
            }

            // Only writable public properties are considered, and a property whose name or type
            // does not fit either pattern keeps its default value.
            foreach (PropertyInfo p in typeof(T).GetProperties().Where(i => i.CanWrite))
            {
                // For a name such as X_029001 simples captures "029001"; for X_029XXX lista
                // captures "029". A name ending in XXX never matches simples, because X is not a
                // digit.
                Match simples = Regex.Match(p.Name, @"_(\d{6})$");
                Match lista = Regex.Match(p.Name, @"_(\d{3})XXX$");
                // A single field missing from the file becomes an empty string, not null. A list
                // takes every key starting with the three-digit prefix except sub-field 000,
                // ordered by key; because keys are fixed-width digits, text order equals numeric
                // order. Example: "029-001 = A" and "029-002 = B" give [A, B], and with no such
                // lines the list is empty.
                if (simples.Success && p.PropertyType == typeof(string))
                    p.SetValue(obj, campos.TryGetValue(simples.Groups[1].Value, out string v) ? v : string.Empty);
                else if (lista.Success && p.PropertyType == typeof(List<string>))
                    p.SetValue(obj, campos.Where(i => i.Key.StartsWith(lista.Groups[1].Value) && i.Key != lista.Groups[1].Value + "000")
                        .OrderBy(i => i.Key).Select(i => i.Value).ToList());
            }
            // The raw text is also kept on T when it has a property named Arquivo; the
            // null-conditional skips this when there is none.
            typeof(T).GetProperty("Arquivo")?.SetValue(obj, conteudo);
            return obj;
        }

        /// <summary>
        /// Encoding.Default is used instead of a fixed encoding, so accented text decodes according
        /// to the runtime's default encoding.
        /// </summary>
        public static string lerArquivo(string caminho) => File.ReadAllText(caminho, Encoding.Default);
    }

    public class ArquivoStatusTefBLL
    {
        /// <summary>
        /// The status file (intpos.sts) the manager writes when it takes a request.
        /// </summary>
        public static ArquivoTEF_Resp_Status ler(string caminho) => ArquivoTefLeitor.ler<ArquivoTEF_Resp_Status>(ArquivoTefLeitor.lerArquivo(caminho));
    }

    public class ArquivoRetornoTefBLL
    {
        /// <summary>
        /// The manager's answer: read from the file at caminho, or from conteudo when no path is given.
        /// </summary>
        public static ArquivoTEF_Resposta lerRetornoGerenciadorPadrao(string caminho, string conteudo)
        {
            // A non-empty path always wins; conteudo is parsed only when caminho is empty, which
            // is how stored answer text is parsed again below.
            return ArquivoTefLeitor.ler<ArquivoTEF_Resposta>(caminho.isNotEmpty() ? ArquivoTefLeitor.lerArquivo(caminho) : conteudo);
        }

        /// <summary>
        /// Rebuilds the stored receipt copies from the saved answer, the cancellation first.
        /// </summary>
        public static void carregarComprovantesTefGerenciadorPadrao(Movimento_TEF tef)
        {
            // A stored cancellation answer, when present, replaces the sale answer entirely, so
            // the receipts rebuilt are those of the cancellation.
            string resposta = tef.Arq_Resposta_Cancelamento.isNotEmpty() ? tef.Arq_Resposta_Cancelamento : tef.Arq_Resposta_Venda;
            // With neither answer stored, the receipt fields on tef are left exactly as they were.
            if (resposta.isEmpty()) return;

            ArquivoTEF_Resposta retorno = lerRetornoGerenciadorPadrao(string.Empty, resposta);
            // All four copies are overwritten from the same parsed answer, so nothing from an
            // earlier answer survives on tef.
            tef.Via_Unica_Comprovante = retorno.ViaUnicaComprovante_029XXX;
            tef.Via_Reduzida_Comprovante = retorno.CupomReduzido_711XXX;
            tef.Via_Cliente_Comprovante = retorno.ViaClienteComprovante_713XXX;
            tef.Via_Estabelecimento_Comprovante = retorno.ViaEstabelecimentoComprovante_715XXX;
        }
    }
}
