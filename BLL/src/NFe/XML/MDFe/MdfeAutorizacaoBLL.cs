/*
 * Builds the XML of an MDF-e from a Movimento and runs its asynchronous authorization against the
 * web services looked up through NFe_WebServicesBLL. getXMLAutorizacao writes the infMDFe tree. It
 * pulls the road-modal block from getXMLModal as raw text and the QR code URL from
 * getQrCodeUrlMdfe. MDFeEnviarAutorizacaoAssincrona sends the XML already stored in
 * Dados_NFe.XML_Documento inside a SOAP envelope. When the first reply has status 103, it waits,
 * queries the receipt with the request built by getXmlRetMDFe, and copies status, protocol and the
 * protMDFe rewrapped by getXMLAutorizacaoFormat back onto the same Movimento. Several values come
 * from the session branch in Login.get rather than from the movement's own Filial.
 */
using Entity;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Util.CustomClasses;
using Util.Extensions;
using static Entity.NFe_WebService;

namespace BLL.NFe.XML.MDFe
{
    public class MdfeAutorizacaoBLL
    {
        /// <summary>
        /// Returns the whole MDFe element as a string, with no XML declaration because
        /// WriteStartDocument is never called. Dados_NFe.Chave_Acesso must be non-empty: it feeds
        /// the Id, cDV, hashCSRT and the QR code URL.
        /// </summary>
        public static string getXMLAutorizacao(Movimento o)
        {
            try
            {
                using (TextWriter textWriter = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlw = new XmlTextWriter(textWriter))
                    {
                        xmlw.WriteStartElement("MDFe");
                        xmlw.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe");

                        #region: MDFe
                        xmlw.WriteStartElement("infMDFe");
                        // The Id is "MDFe" followed by the access key, and cDV takes the last
                        // character of the same key. For example, a key ending in "7" gives cDV
                        // "7"; an empty key makes the Substring call throw.
                        xmlw.WriteAttributeString("Id", "MDFe" + o.Dados_NFe.Chave_Acesso);
                        xmlw.WriteAttributeString("versao", "3.00");

                        #region: tag ide - Identificação do MDF-e
                        xmlw.WriteStartElement("ide");
                        xmlw.WriteElementString("cUF", o.Filial.Cidades.Cod_UF.ToString());
                        xmlw.WriteElementString("tpAmb", o.Dados_NFe.Tipo_Ambiente.ToString());
                        // tpEmit and tpTransp are read from the logged-in branch
                        // (Login.get.Filial), not from o.Filial. A manifest built for another
                        // branch still carries the session branch's values.
                        xmlw.WriteElementString("tpEmit", Login.get.Filial.TipoEmitente.ToString());
                        // tpTransp is written only for transporter types 1 and 3; for any other
                        // value the element is left out.
                        if (Login.get.Filial.TipoTransportador.Equals(1) || Login.get.Filial.TipoTransportador.Equals(3))
                            xmlw.WriteElementString("tpTransp", Login.get.Filial.TipoTransportador.ToString());
                        xmlw.WriteElementString("mod", o.Dados_NFe.Modelo.ToString());
                        xmlw.WriteElementString("serie", o.Dados_NFe.Serie.ToString());
                        xmlw.WriteElementString("nMDF", o.Dados_NFe.Numero_Nota.ToString());
                        // cMDF concatenates getCodigo_SistemaNF with the branch code padded to two
                        // digits, so Codigo 5 contributes "05".
                        xmlw.WriteElementString("cMDF", o.Filial.getCodigo_SistemaNF + o.Filial.Codigo.ToString("00"));
                        xmlw.WriteElementString("cDV", o.Dados_NFe.Chave_Acesso.Substring(o.Dados_NFe.Chave_Acesso.Length - 1, 1));
                        xmlw.WriteElementString("modal", o.Veiculo.Modalidade.ToString());
                        // The emission time is formatted with the session branch's time zone.
                        xmlw.WriteElementString("dhEmi", o.Dados_NFe.Data_Emissao.toNFeDateTime(Login.get.Filial.Fuso_Horario));
                        xmlw.WriteElementString("tpEmis", o.Dados_NFe.Tipo_Emissao.ToString());
                        xmlw.WriteElementString("procEmi", "0");
                        xmlw.WriteElementString("verProc", "1.0");
                        xmlw.WriteElementString("UFIni", o.UFIniMDFe);
                        xmlw.WriteElementString("UFFim", o.UFFimMDFe);

                        // Writes one infMunCarrega per active loading entry, in the collection's
                        // order.
                        foreach (MovimentoMDFe item in o.MDFeOnlyAtivosCarregamentos)
                        {
                            xmlw.WriteStartElement("infMunCarrega");
                            xmlw.WriteElementString("cMunCarrega", item.CidadeCarregamento.Cod_Cidade.ToString());
                            xmlw.WriteElementString("xMunCarrega", item.CidadeCarregamento.Cidade);
                            xmlw.WriteEndElement();
                        }

                        // Writes one infPercurso per active route entry, carrying only its UF.
                        foreach (Entity.MovimentoMDFe item in o.MDFeOnlyAtivosPercursos)
                        {
                            xmlw.WriteStartElement("infPercurso");
                            xmlw.WriteElementString("UFPer", item.getUFPercurso.ToString());
                            xmlw.WriteEndElement();
                        }

                        xmlw.WriteEndElement();
                        #endregion: tag ide - Identificação do MDF-e

                        #region: tag emit - Identificação do emitente do MDF-e 
                        xmlw.WriteStartElement("emit");
                        xmlw.WriteElementString("CNPJ", o.Filial.getFormatCNPJ());
                        xmlw.WriteElementString("IE", o.Filial.getFormatInscricaoEstadual());
                        xmlw.WriteElementString("xNome", o.Filial.Razao.toNFeRemoveEspeciais());
                        xmlw.WriteElementString("xFant", o.Filial.Nome.toNFeRemoveEspeciais());

                        xmlw.WriteStartElement("enderEmit"); // início do grupo enderEmit  
                        xmlw.WriteElementString("xLgr", o.Filial.Endereco.toNFeRemoveEspeciais());
                        xmlw.WriteElementString("nro", o.Filial.Num.toNFeRemoveEspeciais());
                        // xCpl is omitted when the complement is null or empty; fone below is
                        // omitted the same way when the formatted phone is empty.
                        if (!string.IsNullOrEmpty(o.Filial.Comp))
                            xmlw.WriteElementString("xCpl", o.Filial.Comp.toNFeRemoveEspeciais());
                        xmlw.WriteElementString("xBairro", o.Filial.Bairro.toNFeRemoveEspeciais());
                        xmlw.WriteElementString("cMun", o.Filial.Cidades.Cod_Cidade.ToString());
                        xmlw.WriteElementString("xMun", o.Filial.Cidade.toNFeRemoveEspeciais());
                        xmlw.WriteElementString("CEP", o.Filial.getFormatCEP());
                        xmlw.WriteElementString("UF", o.Filial.UF);

                        if (!string.IsNullOrEmpty(o.Filial.getFormatTelefone()))
                            xmlw.WriteElementString("fone", o.Filial.getFormatTelefone());

                        xmlw.WriteEndElement(); // fim do grupo enderEmit
                        xmlw.WriteEndElement();
                        #endregion: tag emit - Identificação do emitente do MDF-e

                        #region: tag infModal - Informações do modal acordo com o modal escolhido
                        xmlw.WriteStartElement("infModal");
                        xmlw.WriteAttributeString("versaoModal", "3.00");
                        // WriteRaw inserts the rodo fragment unescaped. Because getXMLModal
                        // declares no namespace, rodo and its children fall under the default
                        // namespace declared on MDFe.
                        xmlw.WriteRaw(getXMLModal(o));
                        xmlw.WriteEndElement();
                        #endregion: tag infModal - Informações do modal acordo com o modal escolhido

                        #region: tag infDoc - Informações de Documentos Fiscais
                        xmlw.WriteStartElement("infDoc");
                        // Counts CT-e children across all discharge cities; the total becomes qCTe
                        // in tot.
                        int qtdeCTe = 0;

                        // Writes one infMunDescarga per active discharge city, holding the
                        // documents unloaded there.
                        foreach (var cid in o.MDFeOnlyAtivosDescarregamentos)
                        {
                            xmlw.WriteStartElement("infMunDescarga");
                            xmlw.WriteElementString("cMunDescarga", cid.CidadeDescarregamento.Cod_Cidade.ToString());
                            xmlw.WriteElementString("xMunDescarga", cid.CidadeDescarregamento.Cidade);

                            // A note belongs to a city when both UF and city name match under the
                            // current culture, ignoring case and accents, so "São Paulo" matches
                            // "SAO PAULO". The OrderBy key sorts CT-e entries (key 0) before all
                            // others (key 1), and being stable it keeps the original order inside
                            // each group. A note matching no discharge entry is not written, and
                            // one matching two entries with the same UF and name is written under
                            // both.
                            foreach (var item in o.MDFeOnlyAtivosNotas.Where(i => string.Compare(i.UFDescarregamento, cid.UFDescarregamento, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CompareOptions.IgnoreNonSpace | System.Globalization.CompareOptions.IgnoreCase) == 0 &&
                                                                                  string.Compare(i.CidadeNomeDescarregamento, cid.CidadeNomeDescarregamento, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CompareOptions.IgnoreNonSpace | System.Globalization.CompareOptions.IgnoreCase) == 0)
                                                                         .OrderBy(i => i.Tipo.Equals(MovimentoMDFe.TIPO.CTe.toInt()) ? 0 : 1))
                            {
                                // For CT-e entries the key comes from the related movement's
                                // access key and is written inside infCTe/chCTe. All other entries
                                // use their own ChaveNFe inside infNFe/chNFe.
                                if (item.Tipo.Equals(MovimentoMDFe.TIPO.CTe.toInt()))
                                {
                                    qtdeCTe++;
                                    xmlw.WriteStartElement("infCTe");
                                    xmlw.WriteElementString("chCTe", item.MovimentoRelacionado.NFe__Chave_Acesso);
                                }
                                else
                                {
                                    xmlw.WriteStartElement("infNFe");
                                    xmlw.WriteElementString("chNFe", item.ChaveNFe);
                                }

                                // Closes whichever of infCTe or infNFe the branch above opened.
                                xmlw.WriteEndElement();
                            }
                            xmlw.WriteEndElement();
                        }
                        xmlw.WriteEndElement();
                        #endregion: tag infDoc - Informações de Documentos Fiscais

                        #region: tag tot - Totalizadores da Carga
                        xmlw.WriteStartElement("tot");
                        // qCTe counts the CT-e entries written above and qMDFe is always "0". qNFe
                        // comes from the movement, and QtdeNFeRelMDFe is not derived from the notes
                        // written above.
                        xmlw.WriteElementString("qCTe", qtdeCTe.ToString());
                        xmlw.WriteElementString("qNFe", o.QtdeNFeRelMDFe.ToString());
                        xmlw.WriteElementString("qMDFe", "0");
                        // vCarga uses the default decimal formatting of toNFeDecimal, while qCarga
                        // asks for 4 decimal places.
                        xmlw.WriteElementString("vCarga", o.getTotalValorCargaMDFe.toNFeDecimal());
                        // cUnid is padded to two digits, so unit code 1 is written as "01".
                        xmlw.WriteElementString("cUnid", o.CodUnidMedidaCargaMDFe.ToString("00"));
                        xmlw.WriteElementString("qCarga", o.getTotalPesoCargaMDFe.toNFeDecimal(4));
                        xmlw.WriteEndElement();
                        #endregion: tag tot - Totalizadores da Carga

                        #region: tag autXml - Autorizados a acessar o XML do DF-e
                        // The accountant's CNPJ and CPF are checked after
                        // clearCaracteresEspeciais, so a value made only of punctuation counts as
                        // empty. When both are filled, two separate autXML blocks are written.
                        if (!string.IsNullOrEmpty(o.Filial.CNPJ_Contador.clearCaracteresEspeciais()))
                        {
                            xmlw.WriteStartElement("autXML");
                            xmlw.WriteElementString("CNPJ", o.Filial.CNPJ_Contador.clearCaracteresEspeciais());
                            xmlw.WriteEndElement();
                        }
                        if (!string.IsNullOrEmpty(o.Filial.CPF_Contador.clearCaracteresEspeciais()))
                        {
                            xmlw.WriteStartElement("autXML");
                            xmlw.WriteElementString("CPF", o.Filial.CPF_Contador.clearCaracteresEspeciais());
                            xmlw.WriteEndElement();
                        }
                        #endregion: tag autXml - Autorizados a acessar o XML do DF-e

                        #region: tag infAdic - Informações adicionais
                        if (!string.IsNullOrEmpty(o.Informacoes_Complementares))
                        {
                            xmlw.WriteStartElement("infAdic");
                            xmlw.WriteElementString("infCpl", o.Informacoes_Complementares.toNFeRemoveEspeciais());
                            xmlw.WriteEndElement();
                        }
                        #endregion: tag infAdic - Informações adicionais

                        #region: tag infRespTec - Dados do Responsável
                        // infRespTec is written only when the branch is flagged as having a
                        // technical responsible.
                        if (o.Filial.isResponsavelTecnico)
                        {
                            xmlw.WriteStartElement("infRespTec");
                            xmlw.WriteStartElement("CNPJ");
                            xmlw.WriteString(o.Filial.ResponsavelCnpj.toNFeRemoveEspeciais());
                            xmlw.WriteEndElement();
                            xmlw.WriteStartElement("xContato");
                            xmlw.WriteString(o.Filial.ResponsavelNome.toNFeRemoveEspeciais());
                            xmlw.WriteEndElement();
                            xmlw.WriteStartElement("email");
                            xmlw.WriteString(o.Filial.ResponsavelEmail);
                            xmlw.WriteEndElement();
                            xmlw.WriteStartElement("fone");
                            // The phone has special characters removed and then all spaces, so
                            // only the remaining characters are sent.
                            xmlw.WriteString(o.Filial.ResponsavelFone.toNFeRemoveEspeciais().Replace(" ", string.Empty));
                            xmlw.WriteEndElement();
                            // idCSRT and hashCSRT are checked independently, so either can be
                            // written without the other. idCSRT is left-padded to two digits, so 3
                            // becomes "03". The hash is computed by NfBLL.createHashCsrt from the
                            // access key and the CSRT.
                            if (!o.Filial.ResponsavelIdCsrt.Equals(0))
                            {
                                xmlw.WriteStartElement("idCSRT");
                                xmlw.WriteString(o.Filial.ResponsavelIdCsrt.ToString().PadLeft(2, char.Parse("0")));
                                xmlw.WriteEndElement();
                            }
                            if (!string.IsNullOrEmpty(o.Filial.ResponsavelCsrt))
                            {
                                xmlw.WriteStartElement("hashCSRT");
                                xmlw.WriteString(NfBLL.createHashCsrt(o.Dados_NFe.Chave_Acesso, o.Filial.ResponsavelCsrt));
                                xmlw.WriteEndElement();
                            }
                            xmlw.WriteEndElement();
                        }
                        #endregion: tag infRespTec - Dados do Responsável

                        // Closes infMDFe; infMDFeSupl is then written as its sibling inside MDFe.
                        xmlw.WriteEndElement();
                        #endregion: MDFe

                        #region: tag infMDFeSupl - informações de suporte do QRCode
                        xmlw.WriteStartElement("infMDFeSupl");
                        xmlw.WriteStartElement("qrCodMDFe");
                        // The URL is wrapped in CDATA through WriteRaw, so the "&" between its
                        // query parameters is kept literally instead of being escaped as "&amp;".
                        xmlw.WriteRaw("<![CDATA[" + getQrCodeUrlMdfe(o) + "]]>");
                        xmlw.WriteEndElement();
                        xmlw.WriteEndElement();
                        #endregion: tag infMDFeSupl - informações de suporte do QRCode

                        xmlw.WriteEndElement();
                    }
                    // Read after the XmlTextWriter's using block has disposed and flushed it;
                    // reading inside that block could miss buffered output.
                    return textWriter.ToString();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns the rodo element as a string fragment, used raw inside infModal by
        /// getXMLAutorizacao.
        /// </summary>
        private static string getXMLModal(Movimento o)
        {
            try
            {
                using (TextWriter textWriter = new Utf8StringWriter())
                {
                    using (XmlTextWriter xmlw = new XmlTextWriter(textWriter))
                    {
                        xmlw.WriteStartElement("rodo");

                        #region: Informação de Serviço de Transporte
                        xmlw.WriteStartElement("infANTT");
                        // RNTRC is left-padded with zeros to eight characters, so "12345" becomes
                        // "00012345"; longer values are kept unchanged.
                        xmlw.WriteElementString("RNTRC", o.Veiculo.RNTC.PadLeft(8, char.Parse("0")));
                        xmlw.WriteEndElement();
                        #endregion: Informação de Serviço de Transporte

                        #region: Informações da Unidade de Tração (Cavalo/Truck)
                        xmlw.WriteStartElement("veicTracao");
                        if (!string.IsNullOrEmpty(o.Veiculo.CodigoInternoVeiculo))
                            xmlw.WriteElementString("cInt", o.Veiculo.CodigoInternoVeiculo);
                        // Hyphens are removed from the plate, so "ABC-1234" becomes "ABC1234".
                        xmlw.WriteElementString("placa", o.Veiculo.Placa.Replace("-", ""));
                        if (!string.IsNullOrEmpty(o.Veiculo.Renavam))
                            xmlw.WriteElementString("RENAVAM", o.Veiculo.Renavam);
                        // Tare and capacities are formatted with zero decimal places.
                        xmlw.WriteElementString("tara", o.Veiculo.Tara.toNFeDecimal(0));
                        xmlw.WriteElementString("capKG", o.Veiculo.CapacidadeKG.toNFeDecimal(0));
                        xmlw.WriteElementString("capM3", o.Veiculo.CapacidadeM3.toNFeDecimal(0));
                        #endregion: Informações da Unidade de Tração (Cavalo/Truck)

                        #region: Informações do Condutor/Motorista do cavalo/truck
                        // Drivers are written inside veicTracao, one condutor per active driver
                        // entry.
                        foreach (Entity.MovimentoMDFe item in o.MDFeOnlyAtivosCondutor)
                        {
                            xmlw.WriteStartElement("condutor");
                            xmlw.WriteElementString("xNome", item.CondutorNome.toNFeRemoveEspeciais());
                            xmlw.WriteElementString("CPF", item.getFormatCondutorCPF.toNFeRemoveEspeciais());
                            xmlw.WriteEndElement();
                        }
                        #endregion: Informações do Condutor/Motorista do cavalo/truck

                        // tpRod and tpCar are padded to two digits and, together with UF, still
                        // belong to veicTracao, which stays open until the first WriteEndElement
                        // below.
                        xmlw.WriteElementString("tpRod", o.Veiculo.TipoRodado.ToString("00"));
                        xmlw.WriteElementString("tpCar", o.Veiculo.TipoCarroceria.ToString("00"));
                        xmlw.WriteElementString("UF", o.Veiculo.Placa_UF);

                        // The first end closes veicTracao and the second closes rodo.
                        xmlw.WriteEndElement();
                        xmlw.WriteEndElement();
                    }

                    return textWriter.ToString();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Sends the stored XML of selObj for authorization and writes the outcome into
        /// selObj.Dados_NFe. Every status path leaves Codigo_Status and Descricao_Status set;
        /// protocol data is set only on statuses 100 or 150 of the receipt query.
        /// </summary>
        public static void MDFeEnviarAutorizacaoAssincrona(Movimento selObj)
        {
            try
            {
                // The certificate and the web service URLs come from a copy of the session branch,
                // not from selObj.Filial.
                var filial = Login.get.copyFilial;

                X509Certificate2 certificate = filial.getCertificado();
                Servico_ID servico = Servico_ID.MDFeAutorizacaoAssincrona;
                string link = NFe_WebServicesBLL.get(filial.UF, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), servico).URL;

                string strRetorno = string.Empty;

                // The envelope wraps Dados_NFe.XML_Documento and its Lote, so both must be filled
                // before this method is called.
                string soap = SOAP.SoapAutorizacaoBLL.soapXmlAutorizacao(selObj, filial.Cidades.Cod_UF, selObj.Dados_NFe.XML_Documento, selObj.Dados_NFe.Lote, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), "1");

                // These ServicePointManager settings are process-wide and affect every later HTTP
                // connection, not only this call; the protocol is restricted to TLS 1.2.
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.DefaultConnectionLimit = 9999;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                BLL.NFe.Evento.MDFe.Recepcao.MDFeRecepcao cabec = new BLL.NFe.Evento.MDFe.Recepcao.MDFeRecepcao(link, certificate, 9999, filial.Cidades.Cod_UF.ToString(), "3.00");
                XmlDocument envio = new XmlDocument();
                envio.LoadXml(soap);
                XmlNode result = cabec.mdfeRecepcaoLote(envio);

                if (result == null)
                    throw new Util.Exceptions.ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");

                strRetorno = result.OuterXml;

                XmlDocument e = new XmlDocument()
                {
                    PreserveWhitespace = false
                };
                e.LoadXml(strRetorno);

                // The first reply's status is stored on the movement before the 103 check, so on
                // any other status the method returns with only that status and reason recorded.
                if (e.GetElementsByTagName("cStat").Count == 0)
                    throw new Exception("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");

                selObj.Dados_NFe.Codigo_Status = int.Parse(e.GetElementsByTagName("cStat").Item(0).InnerText);
                selObj.Dados_NFe.Descricao_Status = e.GetElementsByTagName("xMotivo").Item(0).InnerText;

                if (selObj.Dados_NFe.Codigo_Status == 103)
                {
                    selObj.Dados_NFe.Numero_Recibo = e.GetElementsByTagName("nRec").Item(0).InnerText;

                    // Blocks the calling thread for a fixed three seconds, then makes a single
                    // receipt query with no retry.
                    System.Threading.Thread.Sleep(3000);

                    Servico_ID servico1 = Servico_ID.MDFeRetAutorizacaoAssincrona;
                    link = NFe_WebServicesBLL.get(filial.UF, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo), servico1).URL;

                    // getXmlRetMDFe builds a consReciMDFe request holding the receipt number just
                    // stored.
                    string xmlRet = getXmlRetMDFe(filial.Cidades.Cod_UF, selObj.Dados_NFe.Numero_Recibo, filial.getNFe_Ambiente(selObj.Dados_NFe.getModelo));

                    System.Net.ServicePointManager.Expect100Continue = true;
                    System.Net.ServicePointManager.DefaultConnectionLimit = 9999;
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                    BLL.NFe.Evento.MDFe.RetRecepcao.MDFeRetRecepcao cab = new BLL.NFe.Evento.MDFe.RetRecepcao.MDFeRetRecepcao(link, certificate, 9999, filial.Cidades.Cod_UF.ToString(), "3.00");

                    envio = new XmlDocument();
                    envio.LoadXml(xmlRet);

                    result = cab.mdfeRetRecepcao(envio);

                    if (result == null)
                        throw new Util.Exceptions.ExceptionFP("Erro de comunicação, o E-Trade não conseguiu retorno da Sefaz.");

                    string xmlRetorno = string.Empty;

                    xmlRetorno = result.OuterXml;

                    XmlDocument e1 = new XmlDocument()
                    {
                        PreserveWhitespace = false
                    };

                    e1.LoadXml(xmlRetorno);

                    if (e1.GetElementsByTagName("cStat").Count == 0)
                        throw new Exception("Erro ao recuperar dados, não foi encontrado Tag de Status no XML de retorno!");

                    // When the receipt reply's first cStat is 104, the second cStat and xMotivo in
                    // document order are read instead. Item(1) assumes the reply carries at least
                    // two of each.
                    if (int.Parse(e1.GetElementsByTagName("cStat").Item(0).InnerText) == 104)
                    {
                        selObj.Dados_NFe.Codigo_Status = int.Parse(e1.GetElementsByTagName("cStat").Item(1).InnerText);
                        selObj.Dados_NFe.Descricao_Status = e1.GetElementsByTagName("xMotivo").Item(1).InnerText;

                        if (new int[2] { 100, 150 }.Contains(selObj.Dados_NFe.Codigo_Status))
                        {
                            selObj.Dados_NFe.Data_Hora_Recebimento = e1.GetElementsByTagName("dhRecbto").Item(0).InnerText;
                            selObj.Dados_NFe.Digest_Value = e1.GetElementsByTagName("digVal").Item(0).InnerText;
                            selObj.Dados_NFe.Tipo_Ambiente = int.Parse(e1.GetElementsByTagName("tpAmb").Item(0).InnerText);
                            selObj.Dados_NFe.Protocolo_Autorizacao = e1.GetElementsByTagName("nProt").Item(0).InnerText;
                            // The inner XML of protMDFe is rewrapped by getXMLAutorizacaoFormat,
                            // which adds a fresh versao attribute.
                            selObj.Dados_NFe.XML_Autorizacao = getXMLAutorizacaoFormat(e1.GetElementsByTagName("protMDFe").Item(0).InnerXml);

                            // dhRecbto is cut at fixed positions in the form yyyy-MM-ddTHH:mm:ss.
                            // Year, month, day, hour, minute and second are read from offsets 0,
                            // 5, 8, 11, 14 and 17, and any time zone suffix after them is ignored.
                            selObj.Dados_NFe.Data_Autorizacao = new DateTime(int.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(0, 4)),
                                                                             int.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(5, 2)),
                                                                             int.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(8, 2)),
                                                                             int.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(11, 2)),
                                                                             int.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(14, 2)),
                                                                             int.Parse(selObj.Dados_NFe.Data_Hora_Recebimento.Substring(17, 2)));
                        }
                    }
                    else
                    {
                        // For any receipt status other than 104, the first cStat and xMotivo
                        // replace those of the first reply.
                        selObj.Dados_NFe.Codigo_Status = int.Parse(e1.GetElementsByTagName("cStat").Item(0).InnerText);
                        selObj.Dados_NFe.Descricao_Status = e1.GetElementsByTagName("xMotivo").Item(0).InnerText;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Only this exact English framework message is mapped to the certificate error
                // text; every other exception, including a localized message, is rethrown
                // unchanged.
                if (Ex.Message.Equals("The request was aborted: Could not create SSL/TLS secure channel."))
                    throw new Exception("Não foi encontrado um certificado válido!");

                throw;
            }
        }

        /// <summary>
        /// Wraps an already-serialized fragment in a protMDFe element with versao 3.00. The
        /// fragment is inserted raw, so it must be well-formed XML and is not escaped.
        /// </summary>
        public static string getXMLAutorizacaoFormat(string xml)
        {
            string strRetorno = string.Empty;
            using (TextWriter textWriter = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlw = new XmlTextWriter(textWriter))
                {
                    xmlw.WriteStartElement("protMDFe");
                    xmlw.WriteAttributeString("versao", "3.00");
                    xmlw.WriteRaw(xml);
                    xmlw.WriteEndElement();
                    xmlw.Close();
                }
                strRetorno = textWriter.ToString();
            }
            return strRetorno;
        }

        /// <summary>
        /// Builds the consReciMDFe request, in the MDF-e namespace, that asks for the result of a
        /// receipt number in the given environment.
        /// </summary>
        private static string getXmlRetMDFe(int uf, string nRec, int ambiente)
        {
            string strRetorno = string.Empty;
            using (TextWriter textWriter = new Utf8StringWriter())
            {
                using (XmlTextWriter xmlw = new XmlTextWriter(textWriter))
                {
                    xmlw.WriteStartElement("consReciMDFe");
                    xmlw.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe");
                    xmlw.WriteAttributeString("versao", "3.00");
                    xmlw.WriteElementString("tpAmb", ambiente.ToString());
                    xmlw.WriteElementString("nRec", nRec);
                    xmlw.WriteEndElement();
                    xmlw.Close();
                }
                strRetorno = textWriter.ToString();
            }
            return strRetorno;
        }

        /// <summary>
        /// The base URL comes from the QrCode service entry for the branch's UF and MDF-e
        /// environment. chMDFe and tpAmb are appended as query parameters, with tpAmb taken from
        /// the branch's environment rather than from Dados_NFe.Tipo_Ambiente.
        /// </summary>
        public static string getQrCodeUrlMdfe(Movimento obj) =>
            $"{NFe_WebServicesBLL.get(obj.Filial.UF, obj.Filial.getNFe_Ambiente(Movimento_NFe.MODELO.MDFE), Servico_ID.QrCode).URL}?chMDFe={obj.Dados_NFe.Chave_Acesso}&tpAmb={obj.Filial.getNFe_Ambiente(Movimento_NFe.MODELO.MDFE)}";
    }
}
