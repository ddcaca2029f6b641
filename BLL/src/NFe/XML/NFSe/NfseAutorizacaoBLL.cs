/*
 * Builds and sends an NFS-e RPS batch using the ISSNet ABRASF schemas. getXmlAutorizacao first
 * recalculates the ISS values on the Movimento, then writes an EnviarLoteRpsEnvio document that
 * holds exactly one RPS. Amounts are summed over ServicosOnlyEntradaSaida, while the rate, the
 * retention flag, the nature of operation and the service codes come from the first service item.
 * The provider block comes from the branch and the tomador block from mov.Cli_For. sendAutorizacao
 * posts the XML already held in mov.Dados_NFe.XML_Documento to the city web service. It writes
 * either the returned error code and message or the reception time and protocol back into
 * mov.Dados_NFe.
 */
using System;
using System.IO;
using System.Net;
using Entity;
using BLL.NFe.SOAP.NFSe;
using System.Linq;
using System.Xml;
using Util.CustomClasses;
using static Entity.NFe_WebService;
using Util.Exceptions;
using Util.Enumerators;
using Util.Extensions;

namespace BLL.NFe.XML.NFSe
{
    public class NfseAutorizacaoBLL
    {
        /// <summary>
        /// The complex-types namespace is bound to the tc prefix once on the root, so every tc
        /// element below resolves to it without redeclaring it.
        /// </summary>
        const string tpComplexos = "http://www.issnetonline.com.br/webserviceabrasf/vsd/tipos_complexos.xsd";
        const string tpSimples = "http://www.issnetonline.com.br/webserviceabrasf/vsd/tipos_simples.xsd";
        const string prefixTC = "tc";
        const string prefixTS = "ts";

        public static string getXmlAutorizacao(Movimento mov)
        {
            var carga_Trib = Carga_TributariaBLL.get(mov.ServicosOnlyEntradaSaida.FirstOrDefault().Produto.NCM);
            try
            {
                // The recalculation must run before any value is read, because every Iss amount
                // summed below comes from the updated items.
                MovimentoBLL.recalculateImpostoIssAntesEnviarNfse(mov); // OTIMIZAÇÃO NA GERAÇÃO DOS IMPOSTOS ESPECIFICO DA NFSE.

                using (TextWriter writer = new Utf8StringWriter())
                {
                    using (XmlTextWriter xml = new XmlTextWriter(writer))
                    {
                        // Unlike the MDF-e event builder, this output is indented and starts with
                        // an XML declaration.
                        xml.Formatting = Formatting.Indented;
                        xml.WriteStartDocument();
                        xml.WriteStartElement("EnviarLoteRpsEnvio");
                        xml.WriteAttributeString("xmlns", "http://www.issnetonline.com.br/webserviceabrasf/vsd/servico_enviar_lote_rps_envio.xsd");
                        xml.WriteAttributeString("xmlns", prefixTC, null, tpComplexos);
                        // LoteRps stays in the default envelope namespace, while everything inside
                        // it is written with the tc prefix.
                        xml.WriteStartElement("LoteRps");

                        xml.WriteElementString(prefixTC, "NumeroLote", null, mov.Dados_NFe.RpsLote.ToString());
                        xml.WriteStartElement(prefixTC, "CpfCnpj", null);
                        xml.WriteElementString(prefixTC, "Cnpj", null, mov.Filial.getFormatCNPJ());
                        xml.WriteEndElement();
                        xml.WriteElementString(prefixTC, "InscricaoMunicipal", null, mov.Filial.getFormatInscricaoMunicipal());
                        // The count is fixed at 1, matching the single Rps written inside
                        // ListaRps.
                        xml.WriteElementString(prefixTC, "QuantidadeRps", null, "1");

                        xml.WriteStartElement(prefixTC, "ListaRps", null);
                        xml.WriteStartElement(prefixTC, "Rps", null);
                        xml.WriteStartElement(prefixTC, "InfRps", null);
                        xml.WriteStartElement(prefixTC, "IdentificacaoRps", null);

                        xml.WriteElementString(prefixTC, "Numero", null, mov.Dados_NFe.RpsNumero.ToString());
                        xml.WriteElementString(prefixTC, "Serie", null, mov.Dados_NFe.RpsSerie);
                        xml.WriteElementString(prefixTC, "Tipo", null, mov.Dados_NFe.RpsTipo);

                        xml.WriteEndElement();

                        xml.WriteElementString(prefixTC, "DataEmissao", null, mov.Dados_NFe.Data_Emissao.toNFSeDateTime());
                        // The nature of operation is taken from the first service item only.
                        xml.WriteElementString(prefixTC, "NaturezaOperacao", null, mov.ServicosOnlyEntradaSaida.FirstOrDefault().getIssCstWebService().ToString());
                        xml.WriteElementString(prefixTC, "OptanteSimplesNacional", null, (mov.Filial.OptanteSimples ? EnumExtension.toStringDescription(SimNao.Sim) : EnumExtension.toStringDescription(SimNao.Não)));
                        xml.WriteElementString(prefixTC, "IncentivadorCultural", null, EnumExtension.toStringDescription(SimNao.Não));
                        xml.WriteElementString(prefixTC, "Status", null, EnumExtension.toStringDescription(Movimento_NFe.STATUS_RPS.Normal));

                        xml.WriteStartElement(prefixTC, "Servico", null);
                        xml.WriteStartElement(prefixTC, "Valores", null);
                        // Each total sums all service items; for example, items with Valor_Total
                        // 100 and 50 give 150, formatted by toNFeDecimal.
                        xml.WriteElementString(prefixTC, "ValorServicos", null, mov.ServicosOnlyEntradaSaida.Sum(i => i.Valor_Total).toNFeDecimal());
                        xml.WriteElementString(prefixTC, "ValorDeducoes", null, 0M.toNFeDecimal());
                        xml.WriteElementString(prefixTC, "ValorPis", null, mov.ServicosOnlyEntradaSaida.Sum(i => i.IssPisValor).toNFeDecimal());
                        xml.WriteElementString(prefixTC, "ValorCofins", null, mov.ServicosOnlyEntradaSaida.Sum(i => i.IssCofinsValor).toNFeDecimal());
                        xml.WriteElementString(prefixTC, "ValorInss", null, mov.ServicosOnlyEntradaSaida.Sum(i => i.IssInssValor).toNFeDecimal());
                        xml.WriteElementString(prefixTC, "ValorIr", null, mov.ServicosOnlyEntradaSaida.Sum(i => i.IssIrValor).toNFeDecimal());
                        xml.WriteElementString(prefixTC, "ValorCsll", null, mov.ServicosOnlyEntradaSaida.Sum(i => i.IssCsllValor).toNFeDecimal());
                        // The retention flag of the first item decides the whole note.
                        xml.WriteElementString(prefixTC, "IssRetido", null, EnumExtension.toStringDescription((mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssRetido ? SimNao.Sim : SimNao.Não)));
                        // If the ISS is retained, ValorIss is 0 and the sum moves to
                        // ValorIssRetido below. For example, items with IssValor 5 and 2.5 give
                        // ValorIss 0 and ValorIssRetido 7.5 when retained, and the reverse when
                        // not, so exactly one field carries the total.
                        xml.WriteElementString(prefixTC, "ValorIss", null, (mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssRetido ? 0M : mov.ServicosOnlyEntradaSaida.Sum(i => i.IssValor)).toNFeDecimal());
                        xml.WriteElementString(prefixTC, "OutrasRetencoes", null, mov.ServicosOnlyEntradaSaida.Sum(i => i.IssOutrasValor).toNFeDecimal());
                        // The base is the sum of Valor_Final, not of Valor_Total as used for
                        // ValorServicos.
                        xml.WriteElementString(prefixTC, "BaseCalculo", null, mov.ServicosOnlyEntradaSaida.Sum(i => i.Valor_Final).toNFeDecimal());
                        // The rate comes from the first item only, even when several items are
                        // summed above.
                        xml.WriteElementString(prefixTC, "Aliquota", null, mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssPerc.toNFeDecimal());
                        xml.WriteElementString(prefixTC, "ValorLiquidoNfse", null, mov.getValorLiquidoNfse().toNFeDecimal());
                        xml.WriteElementString(prefixTC, "ValorIssRetido", null, (mov.ServicosOnlyEntradaSaida.FirstOrDefault().IssRetido ? mov.ServicosOnlyEntradaSaida.Sum(i => i.IssValor) : 0M).toNFeDecimal());
                        xml.WriteElementString(prefixTC, "DescontoIncondicionado", null, mov.ServicosOnlyEntradaSaida.Sum(i => i.Desc_Valor).toNFeDecimal());
                        xml.WriteElementString(prefixTC, "DescontoCondicionado", null, 0M.toNFeDecimal());

                        // Closes Valores; the service code and description elements that follow
                        // belong to Servico.
                        xml.WriteEndElement();

                        // The list item, CNAE and municipal tax codes all come from the first
                        // item's product.
                        xml.WriteElementString(prefixTC, "ItemListaServico", null, mov.ServicosOnlyEntradaSaida.FirstOrDefault().Produto.CodigoServico);
                        xml.WriteElementString(prefixTC, "CodigoCnae", null, mov.ServicosOnlyEntradaSaida.FirstOrDefault().Produto.IssCnae);
                        xml.WriteElementString(prefixTC, "CodigoTributacaoMunicipio", null, mov.ServicosOnlyEntradaSaida.FirstOrDefault().Produto.IssCodTributacao);
                        xml.WriteElementString(prefixTC, "Discriminacao", null, (mov.getDescricaoServicos()));
                        // The place of service uses mov.CidadePrestacao's raw city code, while the
                        // tomador city below uses getCodCidadeNFe.
                        xml.WriteElementString(prefixTC, "MunicipioPrestacaoServico", null, mov.CidadePrestacao.Cod_Cidade.ToString());

                        // Closes Servico.
                        xml.WriteEndElement();

                        // The provider repeats the same CNPJ and municipal registration written in
                        // the batch header.
                        xml.WriteStartElement(prefixTC, "Prestador", null);
                        xml.WriteStartElement(prefixTC, "CpfCnpj", null);
                        xml.WriteElementString(prefixTC, "Cnpj", null, mov.Filial.getFormatCNPJ());
                        xml.WriteEndElement();
                        xml.WriteElementString(prefixTC, "InscricaoMunicipal", null, mov.Filial.getFormatInscricaoMunicipal());
                        xml.WriteEndElement();

                        xml.WriteStartElement(prefixTC, "Tomador", null);
                        xml.WriteStartElement(prefixTC, "IdentificacaoTomador", null);
                        xml.WriteStartElement(prefixTC, "CpfCnpj", null);
                        // Only "F" selects the Cpf element; any other value writes Cnpj. Both take
                        // the same formatted document from getFormatCNPJ.
                        if (mov.Cli_For.FisicaJuridica.Equals("F"))
                            xml.WriteElementString(prefixTC, "Cpf", null, mov.Cli_For.getFormatCNPJ);
                        else
                            xml.WriteElementString(prefixTC, "Cnpj", null, mov.Cli_For.getFormatCNPJ);
                        xml.WriteEndElement();
                        // The tomador's municipal registration is written only when it is filled.
                        if (mov.Cli_For.InscricaoMunicipal.isNotEmpty()) xml.WriteElementString(prefixTC, "InscricaoMunicipal", null, mov.Cli_For.getFormatInscricaoMunicipal());
                        xml.WriteEndElement();

                        xml.WriteElementString(prefixTC, "RazaoSocial", null, mov.Cli_For.Nome);
                        // The whole address block is left out unless isValidaEnderecoNFSe accepts
                        // the address; inside it, each field is written only when present.
                        if (mov.Cli_For.EnderecoPrincipal.isValidaEnderecoNFSe())
                        {
                            xml.WriteStartElement(prefixTC, "Endereco", null);
                            if (mov.Cli_For.EnderecoPrincipal.Logradouro.isNotEmpty()) xml.WriteElementString(prefixTC, "Endereco", null, mov.Cli_For.EnderecoPrincipal.Logradouro);
                            if (mov.Cli_For.EnderecoPrincipal.Numero.isNotEmpty()) xml.WriteElementString(prefixTC, "Numero", null, mov.Cli_For.EnderecoPrincipal.Numero);
                            if (mov.Cli_For.EnderecoPrincipal.Complemento.isNotEmpty()) xml.WriteElementString(prefixTC, "Complemento", null, mov.Cli_For.EnderecoPrincipal.Complemento);
                            if (mov.Cli_For.EnderecoPrincipal.Bairro.isNotEmpty()) xml.WriteElementString(prefixTC, "Bairro", null, mov.Cli_For.EnderecoPrincipal.Bairro);
                            // When the stored city has code zero, it is looked up again by UF and
                            // city name and assigned back to the client's address, so the
                            // Movimento is changed as a side effect.
                            if (mov.Cli_For.EnderecoPrincipal.Cidades.Cod_Cidade.isZero()) mov.Cli_For.EnderecoPrincipal.Cidades = BLL.CidadesBLL.get(mov.Cli_For.EnderecoPrincipal.Uf, mov.Cli_For.EnderecoPrincipal.Cidade);
                            // Cidade is written only if the code is still positive after that
                            // lookup.
                            if (mov.Cli_For.EnderecoPrincipal.Cidades.Cod_Cidade.isGreaterThanZero()) xml.WriteElementString(prefixTC, "Cidade", null, mov.Cli_For.EnderecoPrincipal.Cidades.getCodCidadeNFe.ToString());
                            if (mov.Cli_For.EnderecoPrincipal.Uf.isNotEmpty()) xml.WriteElementString(prefixTC, "Estado", null, mov.Cli_For.EnderecoPrincipal.Uf);
                            // The CEP is reduced to its digits before being checked and written.
                            if (mov.Cli_For.EnderecoPrincipal.Cep.removeCaracteresExcetoOnlyNumero().isNotEmpty()) xml.WriteElementString(prefixTC, "Cep", null, mov.Cli_For.EnderecoPrincipal.Cep.removeCaracteresExcetoOnlyNumero());

                            xml.WriteEndElement();

                        }

                        // Contato is written only when there is a phone or an e-mail; the phone is
                        // cut to 11 characters and the e-mail to 80.
                        if (mov.Cli_For.getTelefones.isNotEmpty() || mov.Cli_For.Email.isNotEmpty())
                        {
                            xml.WriteStartElement(prefixTC, "Contato", null);
                            if (mov.Cli_For.getTelefones.isNotEmpty()) xml.WriteElementString(prefixTC, "Telefone", null, mov.Cli_For.getFone.filterNumbers().formatMaxLenght(11));
                            if (mov.Cli_For.Email.isNotEmpty()) xml.WriteElementString(prefixTC, "Email", null, mov.Cli_For.Email.formatMaxLenght(80));
                            xml.WriteEndElement();
                        }
                        // Closes Tomador.
                        xml.WriteEndElement();

                        // These five calls close InfRps, Rps, ListaRps, LoteRps and the root, in
                        // that order.
                        xml.WriteEndElement();
                        xml.WriteEndElement();
                        xml.WriteEndElement();
                        xml.WriteEndElement();
                        xml.WriteEndElement();
                    }

                    // The text is read after the inner using has disposed the XML writer, which
                    // flushes its output into writer.
                    return writer.ToString();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Envia xml assinado ao webservice da prefeitura
        /// </summary>
        /// <param name="mov">Objeto nfe utilizado para referenciar os dados gerados no retorno</param>
        public static void sendAutorizacao(Movimento mov)
        {
            // Every failure below, including the ExceptionFP for an unsupported model, passes
            // through the catch at the end, which rethrows it.
            try
            {
                //PEGA OS DADOS DA FILIAL////////
                Filial filialNfe = Login.get.copyFilial;
                var x509 = filialNfe.getCertificado();
                Servico_ID servico;
                //URL DEDICADA A FILIAL
                if (mov.Dados_NFe.getModelo.Equals(Movimento_NFe.MODELO.NFSe))
                    servico = Servico_ID.NFSe_Autorizacao_Email;
                else
                    throw new ExceptionFP("Não foi possível identificar o tipo de serviço para a URL de envio da NFSe");
                // Unlike the MDF-e lookup, this URL is chosen by the branch's city code as well as
                // its UF and environment.
                string url = NFe_WebServicesBLL.get(filialNfe.UF, filialNfe.Cidades.Cod_Cidade, filialNfe.getNFe_Ambiente(mov.Dados_NFe.getModelo), servico).URL;
                ServicePointManager.Expect100Continue = true;
                // TimeoutEnvioNota is used both as the process-wide connection limit and as the
                // client timeout passed below.
                ServicePointManager.DefaultConnectionLimit = Login.get.Filial.TimeoutEnvioNota;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //CHAMA O WEBSERVICE/////
                var nfeAutorizacao = new SoapAutorizacaoNfseBLL(url, x509, Login.get.Filial.TimeoutEnvioNota);
                var xmlAutorizacao = nfeAutorizacao.RecepcionarLoteRps(mov.Dados_NFe.XML_Documento);
                var xml = new XmlDocument { PreserveWhitespace = false };
                // The reply is parsed from the node's InnerText, so the service's response
                // document is expected inside that node as text.
                xml.LoadXml(xmlAutorizacao.InnerText);
                // The reply must contain EnviarLoteRpsResposta; otherwise the send is treated as
                // failed.
                if (xml.GetElementsByTagName("EnviarLoteRpsResposta").Count.isZero()) throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado o XML de retorno!");

                // A ListaMensagemRetorno means the batch was not accepted. The first Codigo is
                // reduced to a number and stored in both Codigo_Status and cMsg, and a missing
                // Codigo is read as an empty string.
                if(xml.GetElementsByTagName("ListaMensagemRetorno").Count.isGreaterThanZero())
                {
                    mov.Dados_NFe.Codigo_Status = mov.Dados_NFe.cMsg = (xml.GetElementsByTagName("Codigo").Item(0)?.InnerText ?? string.Empty).filterNumbers().toInt();
                    mov.Dados_NFe.Descricao_Status = Movimento_NFe.STATUS_NFSE.Recebida.toStringDescription();
                    mov.Dados_NFe.strMensagemRetorno = xml.GetElementsByTagName("Mensagem").Item(0)?.InnerText ?? string.Empty;
                }
                else if(xml.GetElementsByTagName("NumeroLote").Count.isGreaterThanZero())
                {
                    // On acceptance, the reception time and protocol are stored, and the protocol
                    // is converted to a Guid.
                    mov.Dados_NFe.Data_Hora_Recebimento = xml.GetElementsByTagName("DataRecebimento").Item(0).InnerText;
                    mov.Dados_NFe.NfseProtocolo = xml.GetElementsByTagName("Protocolo").Item(0).InnerText.toGuid();
                }
                else throw new ExceptionFP("Erro ao recuperar dados, não foi encontrado o XML de retorno!");

            }
            catch (System.Exception e)
            {
                // As in the MDF-e sender, only this exact English TLS message is replaced by the
                // certificate message.
                if (e.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new ExceptionFP("Não foi encontrado um certificado válido!");
                throw;
            }
        }

    }
}
