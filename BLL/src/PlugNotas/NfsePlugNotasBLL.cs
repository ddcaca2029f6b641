/*
 * Sends a movement to the NFS-e provider as a service invoice and keeps its stored invoice data in
 * step with the provider. createNfseRequest builds one request from the movement, its branch, its
 * customer and its service items; sendNfse posts it, and getJsonNfse serializes the same request
 * without sending it. Later calls rely on the NfseId stored on Dados_NFe. getNfseStatus fills RPS,
 * number and status fields and then calls getNfseStatusResumido, and the XML, PDF and cancellation
 * calls each pass that id as idIntegracao.
 */
using ApiPlugNotas;
using ApiPlugNotas.Entities;
using ApiPlugNotas.Providers;
using ApiPlugNotas.Requests;
using ApiPlugNotas.Responses;
using Entity;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System;
using Util.Extensions;

namespace BLL.PlugNotas
{
    public class NfsePlugNotasBLL
    {
        /// <summary>
        /// Posts the request built from mov. On success it writes the protocol and the id of the
        /// first returned document into mov.Dados_NFe, which the later status, XML, PDF and cancel
        /// calls read. The caller gets only the success flag and must save mov itself.
        /// </summary>
        public static bool sendNfse(Movimento mov)
        {
            var apiPlugNotas = new NfseProvider();
            var response = apiPlugNotas.postNfse(createNfseRequest(mov));

            if (response.success)
            {
                mov.Dados_NFe.NfseProtocolo = response.protocol;
                // Only the first document is kept, which matches the single request that
                // createNfseRequest builds.
                mov.Dados_NFe.NfseId = response.documents.FirstOrDefault().id;
            }

            return response.success;
        }

        /// <summary>
        /// Builds a one-element list holding one request with one Servico that folds all of the
        /// movement's service items together. Quantity, ISS value, service value, discount and each
        /// retention value are summed over every item, while codes, rates and deduction data come
        /// from the first item only. For example, two items with Valor_Final 100 and 50 give
        /// servico and baseCalculo 150, and the ISS rate is the first item's IssPerc.
        /// </summary>
        private static List<NfseRequest> createNfseRequest(Movimento mov)
        {
            // Runs before any field of mov is read, so every value copied below is the one present
            // after the ISS recalculation.
            MovimentoBLL.recalculateImpostoIssAntesEnviarNfse(mov);

            var request = new NfseRequest();

            // The movement's Ide is the integration id, and getNfseStatus looks the note up by it
            // when no NfseId is stored yet.
            request.idIntegracao = mov.Ide.ToString();
            request.cidadePrestacao = new CidadePrestacao
            {
                codigo = mov.CidadePrestacao.Cod_Cidade.ToString(),
                descricao = mov.CidadePrestacao.Cidade
            };
            request.prestador = new Prestador() { cpfCnpj = mov.Filial.getFormatCNPJ() };
            request.tomador = new Tomador
            {
                cpfCnpj = mov.Cli_For.getFormatCNPJ,
                razaoSocial = mov.Cli_For.Nome,
                nomeFantasia = mov.Cli_For.Fantasia,
                inscricaoEstadual = mov.Cli_For.getFormatInscricaoEstadual,
                inscricaoMunicipal = mov.Cli_For.InscricaoMunicipal,
                email = mov.Cli_For.Email,
                endereco = new Endereco
                {
                    logradouro = mov.Cli_For.Endereco,
                    numero = mov.Cli_For.Numero,
                    complemento = mov.Cli_For.Complemento,
                    bairro = mov.Cli_For.Bairro,
                    codigoCidade = mov.Cli_For.Cidades.Cod_Cidade.ToString(),
                    descricaoCidade = mov.Cli_For.Cidades.Cidade,
                    estado = mov.Cli_For.UF,
                    cep = mov.Cli_For.CEP
                }
            };

            request.servico = new List<Servico>();

            // IBPT rates are looked up by the NCM of the first service item's product and go into
            // the ibpt block at the end of the Servico.
            var carga = Carga_TributariaBLL.get(mov.ServicosOnlyEntradaSaida.FirstOrDefault().Produto.NCM);

            // baseCalculo is the same sum as the service total, deducoes and descontoCondicionado
            // are always sent as 0, and unitario comes from the movement as a whole rather than
            // from one item.
            var servico = new Servico()
            {
                codigo = mov.ServicosOnlyEntradaSaida.FirstOrDefault().Produto.CodigoServico,
                discriminacao = mov.getDescricaoServicos(),
                codigoTributacao = mov.ServicosOnlyEntradaSaida.FirstOrDefault().Produto.IssCodTributacao,
                cnae = mov.ServicosOnlyEntradaSaida.FirstOrDefault().Produto.IssCnae,
                codigoCidadeIncidencia = mov.CidadePrestacao.Cod_Cidade.ToString(),
                descricaoCidadeIncidencia = mov.CidadePrestacao.Cidade,
                unidade = mov.ServicosOnlyEntradaSaida.FirstOrDefault().Produto.Unidade.Unidade,
                quantidade = mov.ServicosOnlyEntradaSaida.Sum(i => i.Qtde),
                iss = new Iss()
                {
                    tipoTributacao = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssCst,
                    exigibilidade = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssExigibilidade,
                    retido = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssRetido,
                    aliquota = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssPerc,
                    valor = mov.ServicosOnlyEntradaSaida.Sum(i => i.IssValor),
                    processoSuspensao = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssProcessoSuspensao
                },
                valor = new Valor()
                {
                    servico = mov.ServicosOnlyEntradaSaida.Sum(i => i.Valor_Final),
                    baseCalculo = mov.ServicosOnlyEntradaSaida.Sum(i => i.Valor_Final),
                    deducoes = 0,
                    descontoCondicionado = 0,
                    descontoIncondicionado = mov.ServicosOnlyEntradaSaida.Sum(i => i.Desc_Valor),
                    unitario = mov.getValorUnitarioServico()
                },
                deducao = new Deducao()
                {
                    tipo = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssCodigoDeducao,
                    descricao = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssDeducao
                },
                retencao = new Retencao()
                {
                    pis = new Pis()
                    {
                        aliquota = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssPisPerc,
                        valor = mov.ServicosOnlyEntradaSaida.Sum(i => i.IssPisValor)
                    },
                    cofins = new Cofins()
                    {
                        aliquota = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssCofinsPerc,
                        valor = mov.ServicosOnlyEntradaSaida.Sum(i => i.IssCofinsValor)
                    },
                    csll = new Csll()
                    {
                        aliquota = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssCsllPerc,
                        valor = mov.ServicosOnlyEntradaSaida.Sum(i => i.IssCsllValor)
                    },
                    inss = new Inss()
                    {
                        aliquota = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssInssPerc,
                        valor = mov.ServicosOnlyEntradaSaida.Sum(i => i.IssInssValor)
                    },
                    irrf = new Irrf()
                    {
                        aliquota = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssIrPerc,
                        valor = mov.ServicosOnlyEntradaSaida.Sum(i => i.IssIrValor)
                    },
                    outrasRetencoes = mov.ServicosOnlyEntradaSaida.Sum(i => i.IssOutrasValor),
                    cpp = new Cpp()
                    {
                        aliquota = mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssCppPerc,
                        valor = mov.ServicosOnlyEntradaSaida.Sum(i => i.IssCppValor)
                    }
                },
                ibpt = new Ibpt()
                {
                    detalhado = new IbptDetalhado()
                    {
                        aliquota = new IbptDetalhadoAliquota()
                        {
                            municipal = carga.AliqMunicipal,
                            estadual = carga.AliqEstadual,
                            federal = carga.Aliq_Nacional
                        }
                    }
                }
            };

            request.servico.Add(servico);

            // Returned as a list because postNfse takes a list, and getJsonNfse serializes this
            // same list.
            return new List<NfseRequest>() { request };
        }

        /// <summary>
        /// Refreshes status and XML, then saves the movement. When no NfseId is stored yet, a first
        /// status call finds the note by the movement's Ide and stores the returned id. The
        /// movement is saved before the second status call and the XML request, which then run with
        /// that id.
        /// </summary>
        public static void atualizaStatusCompletoXmlNfse(Movimento nfse)
        {
            if (nfse.Dados_NFe.NfseId.isEmpty())
            {
                getNfseStatus(nfse.Dados_NFe);

                MovimentoBLL.saveNfeTransaction(nfse, false);
            }

            getNfseStatus(nfse.Dados_NFe);

            getNfseXml(nfse.Dados_NFe);

            MovimentoBLL.saveNfeTransaction(nfse, false);
        }

        /// <summary>
        /// Copies RPS data, the note number and the status text from the full status response onto
        /// nfse. Codigo_Status becomes 100 only when the status text equals the authorized
        /// description; otherwise it keeps its value. It ends with the summary call, which needs
        /// NfseId already set above.
        /// </summary>
        public static void getNfseStatus(Movimento_NFe nfse)
        {
            var apiPlugNotas = new NfseProvider();
            // Without a stored NFS-e id the note is looked up by the integration id it was sent
            // with (the movement's Ide), and keeps the id the service returns.
            var response = apiPlugNotas.getStatusNfseById(new NfseRequest() { idIntegracao = nfse.NfseId.isEmpty() ? nfse.Movimento__Ide.ToString() : nfse.NfseId });
            if (nfse.NfseId.isEmpty()) nfse.NfseId = response.id ?? string.Empty;

            // This date may be replaced by getNfseStatusResumido at the end of this method.
            nfse.Data_Autorizacao = response.rps.dataEmissao;
            nfse.RpsTipo = response.rps.tipo;
            nfse.RpsLote = response.rps.lote;
            nfse.RpsSerie = response.rps.serie;
            nfse.RpsNumero = response.rps.numero;

            nfse.Numero_Nota = response.numeroNfse.toInt();

            nfse.Descricao_Status = response.status;
            if (nfse.Descricao_Status.Equals(Movimento_NFe.STATUS_NFSE.NfseAutorizado.toStringDescription())) nfse.Codigo_Status = 100;

            getNfseStatusResumido(nfse);
        }

        /// <summary>
        /// Reads only the first entry of the summary response. An empty autorizacao resets
        /// Data_Autorizacao to the default date; otherwise the value set by getNfseStatus is kept.
        /// A null verification code is stored as an empty string.
        /// </summary>
        public static void getNfseStatusResumido(Movimento_NFe nfse)
        {
            var apiPlugNotas = new NfseProvider();
            var response = apiPlugNotas.getStatusResumidoNfseById(new NfseRequest() { idIntegracao = nfse.NfseId });

            nfse.Data_Autorizacao = response.FirstOrDefault().autorizacao.isEmpty() ? Util.Tool.getDefaultDateTime() : nfse.Data_Autorizacao;
            nfse.Protocolo_Autorizacao = response.FirstOrDefault().codigoVerificacao ?? string.Empty;
            nfse.strMensagemRetorno = response.FirstOrDefault().mensagem;
        }

        /// <summary>
        /// Returns the XML text for the stored NfseId without writing it into nfse.
        /// </summary>
        public static string getNfseXml(Movimento_NFe nfse)
        {
            var apiPlugNotas = new NfseProvider();
            var response = apiPlugNotas.getXmlNfseById(new NfseRequest() { idIntegracao = nfse.NfseId });

            return response.arquivoTexto;
        }

        /// <summary>
        /// Returns the PDF bytes for the stored NfseId; nfse is not changed.
        /// </summary>
        public static byte[] getNfsePdf(Movimento_NFe nfse)
        {
            var apiPlugNotas = new NfseProvider();
            var response = apiPlugNotas.getPdfNfseById(new NfseRequest() { idIntegracao = nfse.NfseId });

            return response.arquivoBytes;
        }

        /// <summary>
        /// Sends the cancellation with motivo as justification, then marks nfse as canceled locally
        /// with the protocol, the canceled status text, the flag and the current local time.
        /// Nothing is saved here.
        /// </summary>
        public static void sendCancelamentoNfse(Movimento_NFe nfse, string motivo)
        {
            var apiPlugNotas = new NfseProvider();
            var response = apiPlugNotas.postCancelarNfseById(new NfseRequest() { idIntegracao = nfse.NfseId, justificativa = motivo });

            nfse.Protocolo_Cancelamento = response.data.protocol.ToString();
            nfse.Descricao_Status = Movimento_NFe.STATUS_NFSE.NfseCancelado.toStringDescription();
            nfse.Cancelado = true;
            nfse.Data_Cancelamento = DateTime.Now;
        }

        /// <summary>
        /// Produces the exact request sendNfse would post, compact and with null members left out,
        /// without calling the provider. Building it still runs the ISS recalculation on mov.
        /// </summary>
        public static string getJsonNfse(Movimento mov)
        {
            var formatting = Formatting.None;
            var jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
            var request = createNfseRequest(mov);
            return JsonConvert.SerializeObject(request, formatting, jsonSerializerSettings);
        }
    }
}
