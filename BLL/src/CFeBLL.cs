/*
 * Builds the XML documents for a CF-e sale and its cancellation, passes them to the Sat layer, and
 * prints the receipt on a thermal printer. The XML builders read a Movimento plus the logged-in
 * branch settings. They write elements in a fixed order with an XmlTextWriter over a string writer
 * and return the text. Printing runs through a PrintDocument whose PrintPage handler calls small
 * helpers that share static drawing state: the current Graphics, the margin left and width, and a
 * vertical cursor that every helper advances. The header helper resets that cursor, so it must run
 * first on each page; the barcode and QR code helpers read the access keys and QR signatures
 * stored in the movement's Dados_NFe.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml;
using Entity;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using Util;
using Util.CustomClasses;
using Util.Extensions;
using Zen.Barcode;

namespace BLL
{
    /// <summary>
    /// Every member is static, and the printing helpers pass layout information to each other only
    /// through the static fields declared below, so no instance is ever needed.
    /// </summary>
    public class CFeBLL
    {
        public const string VALIDADOR_CFE = "http://bematechpartners.com.br/wp01/validador_XML_Web/index2.html";

        #region Controle Impressora

        /// <summary>
        /// Vertical drawing cursor in page units. printCabecalho sets it to 10 and every other
        /// helper only adds to it, so the order of calls decides where each line lands on the page.
        /// </summary>
        private static int height;
        /// <summary>
        /// Graphics of the page being printed, assigned at the start of each PrintPage event;
        /// printDash, printCenter and printDefault draw through it and would throw
        /// NullReferenceException if it were still null.
        /// </summary>
        private static Graphics g;
        /// <summary>
        /// Left edge and width of the page's margin bounds; printCenter uses left plus half the
        /// width as the horizontal centre of every centred line.
        /// </summary>
        private static int marginLeft;
        private static int marginWidth;

        /// <summary>
        /// Hands the sale XML produced by getXMLEnvioDadosVenda to the Sat layer and returns its
        /// response; the catch rethrows with the original stack, so this method adds no handling of
        /// its own.
        /// </summary>
        public static CFeRespostaSat EmissaoCFe(string xml)
        {
            try
            {
                return Sat.Sat.enviarDadosCFeToSat(xml);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same pattern for cancellation: pcChaveCf travels alongside the XML from
        /// getXML_Cancelamento, and any exception reaches the caller unchanged.
        /// </summary>
        public static CFeRespostaSat CancelamentoCFe(string xml, string pcChaveCf)
        {
            try
            {
                return Sat.Sat.cancelarDadosCFe(xml, pcChaveCf);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Expects date with at least eight digits and time with at least six: characters 0–3, 4–5
        /// and 6–7 of date and 0–1, 2–3 and 4–5 of time are converted with toInt and passed in that
        /// order as year, month, day, hour, minute and second to the DateTime constructor.
        /// </summary>
        public static DateTime retornaDataEmissao(string date, string time)
        {
            try
            {
                var linha = date.Substring(0, 4).toInt();
                var coluna = date.Substring(4, 2).toInt();
                var area = date.Substring(6, 2).toInt();
                var hora = time.Substring(0, 2).toInt();
                var minuto = time.Substring(2, 2).toInt();
                var segundo = time.Substring(4, 2).toInt();
                return new DateTime(linha, coluna, area, hora, minuto, segundo);
            }
            catch
            {
                // Any failure, such as a string too short for Substring or a component DateTime
                // rejects like month 13, is replaced by this one message; the original exception
                // is not attached as inner exception.
                throw new Exception("Não foi possível identificar a data de emissão da CF-e");
            }
        }

        /// <summary>
        /// Builds the cancellation request: a CFeCanc root whose infCFe carries the sale key in
        /// chCanc, an ide block with the software-house CNPJ, signAC and cash-register number, and
        /// empty emit, dest and total elements. No XML declaration is written because
        /// WriteStartDocument is never called.
        /// </summary>
        public static string getXML_Cancelamento(Movimento o)
        {
            try
            {
                using (TextWriter stringWriter = new Utf8StringWriter())
                {
                    using (var writer = new XmlTextWriter(stringWriter))
                    {
                        /*Inicio CF-e*/
                        writer.WriteStartElement("CFeCanc"); /*Menssagem Canelada*/
                        writer.WriteStartElement("infCFe");
                        // The stored access key is prefixed with the literal letters CFe, so
                        // chCanc never holds the bare key.
                        writer.WriteAttributeString("chCanc", "CFe" + o.Dados_NFe.Chave_Acesso);

                        /*Identificação do Emitente do CF-e*/
                        writer.WriteStartElement("ide");
                        writer.WriteStartElement("CNPJ");
                        // Software-house CNPJ from the logged-in branch with special characters
                        // removed, the same value the sale XML writes in its ide block.
                        writer.WriteString(Entity.Login.get.Filial.CnpjSoftwareHouse.clearCaracteresEspeciais());
                        writer.WriteEndElement();

                        writer.WriteStartElement("signAC");
                        writer.WriteString(o.Filial.CFeCodigoVinculacaoSat);
                        writer.WriteEndElement();

                        writer.WriteStartElement("numeroCaixa");
                        // Padded to three digits, e.g. series 1 becomes 001. Here the
                        // cash-register number comes from the movement's own Dados_NFe.Serie,
                        // whereas the sale XML reads the logged-in branch's CFeSerie.
                        writer.WriteString(o.Dados_NFe.Serie.ToString().PadLeft(3, '0'));
                        writer.WriteEndElement();

                        writer.WriteEndElement(); /*Identificação do Emitente do CF-e*/

                        /*Identificação do Emitente do CF-e*/
                        writer.WriteStartElement("emit");
                        // emit, dest and total are opened and closed at once, producing empty
                        // elements in the output.
                        writer.WriteEndElement(); /*Identificação do Emitente do CF-e*/

                        /*Dados do Destinatário/favorecido*/
                        writer.WriteStartElement("dest");
                        writer.WriteEndElement(); /*Dados do Destinatário/favorecido*/

                        /*Totais do CF-e*/
                        writer.WriteStartElement("total");
                        writer.WriteEndElement(); /*Totais do CF-e*/

                        // These two calls close infCFe and then the CFeCanc root, in that order.
                        writer.WriteEndElement(); /*Finaliza o corpo da mensagem*/
                        writer.WriteEndElement(); /*Mensagem canelada*/

                        writer.Close();
                    }

                    // Read only after the XmlTextWriter has been closed, so everything it buffered
                    // is already in the string writer.
                    return stringWriter.ToString();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the sale request from the movement o. Sections are written inside infCFe in the
        /// order ide, emit, dest, optional entrega, one det per item, total, pgto and optional
        /// infAdic. Numbers go through toNFeDecimal and free text through toNFeRemoveEspeciais
        /// before being written.
        /// </summary>
        public static string getXMLEnvioDadosVenda(Movimento o)
        {
            try
            {
                using (TextWriter stringWriter = new Utf8StringWriter())
                {
                    using (var writer = new XmlTextWriter(stringWriter))
                    {
                        /*Inicio CF-e*/
                        writer.WriteStartElement("CFe");
                        writer.WriteStartElement("infCFe");
                        // Layout version from the branch settings; the same value later decides
                        // how CEST is written per item: 0.08 as a CEST element, 0.07 as an
                        // obsFiscoDet note, any other value not at all.
                        writer.WriteAttributeString("versaoDadosEnt", Login.get.Filial.CfeVersaoLayout);

                        /*Identificação do Emitente do CF-e*/
                        writer.WriteStartElement("ide");
                        writer.WriteStartElement("CNPJ");
                        writer.WriteString(Entity.Login.get.Filial.CnpjSoftwareHouse.clearCaracteresEspeciais());
                        writer.WriteEndElement();

                        writer.WriteStartElement("signAC");
                        // signAC comes from the movement's branch, while the CNPJ just above comes
                        // from the logged-in branch.
                        writer.WriteString(o.Filial.CFeCodigoVinculacaoSat);
                        writer.WriteEndElement();

                        writer.WriteStartElement("numeroCaixa");
                        // Cash-register number from the logged-in branch's CFeSerie, padded left
                        // to three digits.
                        writer.WriteString(Login.get.Filial.CFeSerie.ToString().PadLeft(3, '0'));
                        writer.WriteEndElement();

                        writer.WriteEndElement(); /*Identificação do Emitente do CF-e*/

                        /*Identificação do Emitente do CF-e*/
                        writer.WriteStartElement("emit");
                        writer.WriteStartElement("CNPJ");
                        // The emitter CNPJ is read from the logged-in branch, while IE, IM and
                        // signAC are read from o.Filial, so the emit block mixes two objects.
                        writer.WriteString(Entity.Login.get.Filial.CNPJ.clearCaracteresEspeciais());
                        writer.WriteEndElement(); //CNPJ

                        writer.WriteStartElement("IE");
                        var ie = o.Filial.getFormatInscricaoEstadual();
                        // An inscription shorter than 12 characters is padded on the right with
                        // spaces, e.g. 12345 becomes 12345 followed by seven spaces; 12 or more
                        // characters are written unchanged.
                        writer.WriteString(ie.Length < 12 ? ie.PadRight(12, ' ') : ie);
                        writer.WriteEndElement(); //IE

                        // IM is optional: the element is left out entirely when the municipal
                        // inscription is empty.
                        if (o.Filial.Inscricao_Municipal.isNotEmpty())
                        {
                            writer.WriteStartElement("IM");
                            writer.WriteString(o.Filial.Inscricao_Municipal.clearCaracteresEspeciais());
                            writer.WriteEndElement(); //IM
                        }

                        writer.WriteStartElement("indRatISSQN");
                        writer.WriteString("S");
                        writer.WriteEndElement();

                        writer.WriteEndElement(); /*Identificação do Emitente do CF-e*/

                        /*Dados do Destinatário/favorecido*/
                        writer.WriteStartElement("dest");
                        // The dest element is always written; it gets a document only when the
                        // customer is not code 1 and nfeExigeDestinatario returns true, otherwise
                        // it stays empty.
                        if (o.Cli_For.Codigo != 1 && o.nfeExigeDestinatario())
                        {
                            // FisicaJuridica F writes the document as CPF padded to 11 digits; any
                            // other value writes it as CNPJ padded to 14, e.g. a 13-digit number
                            // gains one leading zero.
                            if (o.Cli_For.FisicaJuridica.Equals("F"))
                            {
                                writer.WriteStartElement("CPF");
                                writer.WriteString(o.Cli_For.getFormatCNPJ.PadLeft(11, '0'));
                                writer.WriteEndElement();
                            }
                            else
                            {
                                writer.WriteStartElement("CNPJ");
                                writer.WriteString(o.Cli_For.getFormatCNPJ.PadLeft(14, '0'));
                                writer.WriteEndElement();
                            }

                            // The name is added only when nfeExigeDestinatarioNome also returns
                            // true, and only inside the branch that already wrote a document.
                            if (o.nfeExigeDestinatarioNome())
                            {
                                writer.WriteStartElement("xNome");
                                writer.WriteString(o.Cli_For.Nome.toNFeRemoveEspeciais());
                                writer.WriteEndElement();
                            }
                        }

                        writer.WriteEndElement(); /*Dados do Destinatário/favorecido*/

                        /*Dados do endereço de entrega*/
                        if (o.isNotDeliverySemCpf() && o.Frete_Tipo != Movimento.TIPO_FRETE.CTe.toInt())
                        {
                            // Reached only when isNotDeliverySemCpf is true and the freight type
                            // is not CTe; every address part comes from the customer's
                            // EnderecoPrincipal.
                            writer.WriteStartElement("entrega");

                            /*Logradouro*/
                            writer.WriteStartElement("xLgr");
                            writer.WriteString(o.Cli_For.EnderecoPrincipal.Logradouro.toNFeRemoveEspeciais());
                            writer.WriteEndElement();

                            /*Número*/
                            writer.WriteStartElement("nro");
                            writer.WriteString(o.Cli_For.EnderecoPrincipal.Numero.toNFeRemoveEspeciais());
                            writer.WriteEndElement();

                            /*Complemento*/
                            if(!string.IsNullOrEmpty(o.Cli_For.EnderecoPrincipal.Complemento))
                            {
                                // xCpl is written only for a non-empty complement; the other
                                // address elements have no such check.
                                writer.WriteStartElement("xCpl");
                                writer.WriteString(o.Cli_For.EnderecoPrincipal.Complemento.toNFeRemoveEspeciais());
                                writer.WriteEndElement();
                            }

                            /*Bairro*/
                            writer.WriteStartElement("xBairro");
                            writer.WriteString(o.Cli_For.EnderecoPrincipal.Bairro.toNFeRemoveEspeciais());
                            writer.WriteEndElement();

                            /*Cidade*/
                            if(o.Cli_For.EnderecoPrincipal.Cidades.Cod_Cidade.isZero())
                                o.Cli_For.EnderecoPrincipal.Cidades = CidadesBLL.get(o.Cli_For.EnderecoPrincipal.Uf, 
                                                                                     o.Cli_For.EnderecoPrincipal.Cidade);
                            // When the address had no city code, the lookup just above by UF and
                            // city name replaced its Cidades object, so the movement passed in is
                            // changed as a side effect; xMun is then filled from getCodCidadeNFe.
                            writer.WriteStartElement("xMun");
                            writer.WriteString(o.Cli_For.EnderecoPrincipal.Cidades.getCodCidadeNFe.toNFeRemoveEspeciais());
                            writer.WriteEndElement();

                            /*UF*/
                            writer.WriteStartElement("UF");
                            // UF is upper-cased, e.g. sp becomes SP.
                            writer.WriteString(o.Cli_For.EnderecoPrincipal.Uf.ToUpper());
                            writer.WriteEndElement();

                            writer.WriteEndElement(); //Endereço de Entrega
                        }

                        // nItem starts at 1 and rises by one per entry of
                        // ProdutosOnlyEntradaSaida, so three items are numbered 1, 2 and 3
                        // regardless of any other numbering on the movement.
                        var count = 1;
                        foreach (var item in o.ProdutosOnlyEntradaSaida)
                        {
                            writer.WriteStartElement("det");
                            writer.WriteAttributeString("nItem", count.ToString());
                            count++;

                            writer.WriteStartElement("prod");

                            /*Código Produto*/
                            writer.WriteStartElement("cProd");
                            // Inside prod the elements follow a fixed sequence: cProd, optional
                            // cEAN, xProd, optional NCM, CEST for layout 0.08, CFOP, uCom, qCom,
                            // vUnCom, indRegra, optional vDesc and vOutro, then the obsFiscoDet
                            // notes.
                            writer.WriteString(item.Produto.getCodigo_PadraoFilial.toNFeRemoveEspeciais());
                            writer.WriteEndElement(); //Código do Produto

                            /* Código EAN */
                            if (item.Produto.Codigo_EAN.isNotEmpty())
                            {
                                writer.WriteStartElement("cEAN");
                                writer.WriteString(item.Produto.Codigo_EAN.toNFeRemoveEspeciais());
                                writer.WriteEndElement();
                            }

                            /*Nome do produto*/
                            writer.WriteStartElement("xProd");
                            writer.WriteString(item.Produto.getNome.toNFeRemoveEspeciais());
                            writer.WriteEndElement(); //Nome do Produto

                            /*Codigo NCM*/
                            if (item.Produto.NCM.isNotEmpty())
                            {
                                writer.WriteStartElement("NCM");
                                // Dots and hyphens are stripped after the special-character
                                // cleanup, e.g. 2202.10-00 becomes 22021000.
                                writer.WriteString(item.Produto.NCM.toNFeRemoveEspeciais().Replace(".", string.Empty)
                                                                                          .Replace("-", string.Empty));
                                writer.WriteEndElement();
                            }

                            /*CEST*/
                            if (Login.get.Filial.CfeVersaoLayout.Equals("0.08")
                             && Util.Extensions.GuidExtension.isNotEmpty(item.Produto.CESTobj.Ide))
                            {
                                writer.WriteStartElement("CEST");
                                writer.WriteString(item.Produto.CESTobj.Codigo);
                                writer.WriteEndElement(); //CEST
                            }

                            /*CFOP*/
                            writer.WriteStartElement("CFOP");
                            writer.WriteString(item.CFOP.ToString());
                            writer.WriteEndElement(); //CFOP

                            /*Unidade Comercial*/
                            writer.WriteStartElement("uCom");
                            writer.WriteString(item.Produto.Unidade.Unidade.toNFeRemoveEspeciais());
                            writer.WriteEndElement(); //Unidade Comercial

                            /*Quantidade Comercial*/
                            writer.WriteStartElement("qCom");
                            // Quantity always takes four decimals, while the unit price below uses
                            // the product's own Preco_Decimal precision.
                            writer.WriteString(item.Qtde.toNFeDecimal(4));
                            writer.WriteEndElement(); //Quantidade Comercial

                            /*Vlor Unitário Comercial*/
                            writer.WriteStartElement("vUnCom");
                            writer.WriteString(item.Valor_Unit.toNFeDecimal(item.Produto.Preco_Decimal));
                            writer.WriteEndElement(); //Unidade Comercial

                            writer.WriteStartElement("indRegra");
                            // Produto_Especifico equal to 1 writes T; any other value writes A.
                            writer.WriteString(item.Produto.Produto_Especifico.Equals(1) ? "T" : "A");
                            writer.WriteEndElement(); //IndRegra

                            // vDesc and vOutro are omitted when zero; getValorOutroNfe is
                            // evaluated twice with the same delivery flag, once for the test and
                            // once for the written value.
                            if (item.getValorDescontoTotal > 0)
                            {
                                writer.WriteStartElement("vDesc");
                                writer.WriteString(item.getValorDescontoTotal.toNFeDecimal());
                                writer.WriteEndElement();
                            }

                            if (item.getValorOutroNfe(o.isDeliverySemCpf()).isNotZero())
                            {
                                writer.WriteStartElement("vOutro");
                                writer.WriteString(item.getValorOutroNfe(o.isDeliverySemCpf()).toNFeDecimal());
                                writer.WriteEndElement();
                            }

                            /*ANP*/
                            if (item.Produto.Produto_Especifico
                             .Equals(Entity.Produto.PRODUTO_ESPECIFICO.Combustivel.toInt()))
                            {
                                // Fuel items get an obsFiscoDet note whose text is the product's
                                // CProdANP, or 999999999 when that field is empty.
                                writer.WriteStartElement("obsFiscoDet");
                                writer.WriteAttributeString("xCampoDet", "Cod. Produto ANP");
                                writer.WriteStartElement("xTextoDet");
                                writer.WriteString(item.Produto.CProdANP.isEmpty() ? "999999999" : item.Produto.CProdANP);
                                writer.WriteEndElement();
                                writer.WriteEndElement();
                            }

                            /*CEST*/
                            if (Login.get.Filial.CfeVersaoLayout.Equals("0.07")
                             && GuidExtension.isNotEmpty(item.Produto.CESTobj.Ide))
                            {
                                // With layout 0.07 the CEST code travels as an obsFiscoDet note
                                // instead of its own element; a fuel item can carry both notes.
                                writer.WriteStartElement("obsFiscoDet");
                                writer.WriteAttributeString("xCampoDet", "Cod. CEST");
                                writer.WriteStartElement("xTextoDet");
                                writer.WriteString(item.Produto.CESTobj.Codigo);
                                writer.WriteEndElement();
                                writer.WriteEndElement();
                            }
                            // Closes prod; imposto follows as its sibling inside det.
                            writer.WriteEndElement();

                            writer.WriteStartElement("imposto");

                            #region NOVO D&S - 201907 - OBRIGATORIO

                            writer.WriteStartElement("vItem12741");
                            // vItem12741 is written for every item, carrying the item's
                            // Valor_Aprox_Trib.
                            writer.WriteString(item.Valor_Aprox_Trib.toNFeDecimal());
                            writer.WriteEndElement();

                            #endregion NOVO D&S - 201907 - OBRIGATORIO

                            /*ICMS*/
                            writer.WriteStartElement("ICMS");

                            // The group tag, e.g. ICMS00 or ICMSSN900, is chosen by the item from
                            // the document model and the partilha check; the same string later
                            // decides whether pICMS is written.
                            var strTagIcms = item.getICMS_CST_Tag_Grupo(o.Dados_NFe.Modelo, o.checkExigePartilhaICMS());
                            writer.WriteStartElement(strTagIcms);

                            writer.WriteStartElement("Orig");
                            writer.WriteString(item.Origem_Mercadoria.ToString());
                            writer.WriteEndElement();

                            // CSOSN takes precedence: when it is set, the CST element is not
                            // written at all.
                            if (item.CSOSN.isNotEmpty())
                            {
                                writer.WriteStartElement("CSOSN");
                                writer.WriteString(item.CSOSN.ToString());
                                writer.WriteEndElement();
                            }
                            else
                            {
                                writer.WriteStartElement("CST");
                                writer.WriteString(item.ICMS_CST.ToString());
                                writer.WriteEndElement();
                            }

                            // Only these two groups carry a rate; any other group ends after Orig
                            // and CST or CSOSN.
                            if (strTagIcms.Equals("ICMS00") || strTagIcms.Equals("ICMSSN900"))
                            {
                                writer.WriteStartElement("pICMS");
                                writer.WriteString(item.ICMS_Perc.toNFeDecimal());
                                writer.WriteEndElement();
                            }

                            writer.WriteEndElement(); //Termina ICMSxx
                            writer.WriteEndElement(); //Termina ICMS

                            /*PIS*/
                            writer.WriteStartElement("PIS");

                            // Group name supplied by the item; the close marked PISOutr ends
                            // whatever group was opened here, whatever its name.
                            writer.WriteStartElement(item.getGrupo_PIS_TipoSat);
                            writer.WriteStartElement("CST");
                            writer.WriteString(item.PIS_CST);
                            writer.WriteEndElement(); //CST

                            // List of CSTs that get only the CST element, built by joining
                            // cstPISCOFINS_NT_Sat and cstPISCOFINS_SN_Sat; it is rebuilt for each
                            // item and reused for COFINS below.
                            var cstNT_SN_PIS_COFINS =
                            ClasseImpostoOperacao.cstPISCOFINS_NT_Sat.ToList<string>();
                            cstNT_SN_PIS_COFINS.AddRange(ClasseImpostoOperacao.cstPISCOFINS_SN_Sat.ToList<string>());

                            // Three outcomes: a CST in the joined list writes nothing more; a CST
                            // in cstPISCOFINS_Qtde_Sat writes quantity and per-unit amount; any
                            // other CST writes base and rate.
                            if (!cstNT_SN_PIS_COFINS.Any(i => i.Equals(item.PIS_CST)))
                            {
                                if (!ClasseImpostoOperacao.cstPISCOFINS_Qtde_Sat.Any(i => i.Equals(item.PIS_CST)))
                                {
                                    writer.WriteStartElement("vBC");
                                    writer.WriteString(item.Base_PIS.toNFeDecimal());
                                    writer.WriteEndElement(); //Base de Calculo

                                    writer.WriteStartElement("pPIS");
                                    // The stored rate is a percentage written as a fraction with
                                    // four decimals, e.g. 1.65 becomes 0.0165; zero or negative
                                    // rates are written as 0.
                                    writer.WriteString((item.PIS_Perc > 0 ? (item.PIS_Perc / 100) : 0).toNFeDecimal(4));
                                    writer.WriteEndElement(); //Percentual
                                }
                                else
                                {
                                    /*DIRETO D&S*/
                                    writer.WriteStartElement("qBCProd");
                                    writer.WriteString(item.Qtde.toNFeDecimal());
                                    writer.WriteEndElement();

                                    writer.WriteStartElement("vAliqProd");
                                    // Per-unit amount is Valor_PIS divided by Qtde, e.g. 1.30 over
                                    // 2 units gives 0.65, written with four decimals.
                                    writer.WriteString((item.Valor_PIS / item.Qtde).toNFeDecimal(4));
                                    writer.WriteEndElement();
                                }
                            }

                            writer.WriteEndElement(); //PISOutr

                            writer.WriteEndElement(); //PIS

                            /*COFINS*/
                            writer.WriteStartElement("COFINS");

                            // COFINS repeats the PIS structure with the COFINS fields, reusing the
                            // joined CST list built for PIS.
                            writer.WriteStartElement(item.getGrupo_COFINS_TipoSat);
                            writer.WriteStartElement("CST");
                            writer.WriteString(item.COFINS_CST);
                            writer.WriteEndElement(); //CST

                            // This test and the inner test both read COFINS_CST, so the COFINS
                            // detail follows its own classification.
                            if (!cstNT_SN_PIS_COFINS.Any(i => i.Equals(item.COFINS_CST)))
                            {
                                if (!ClasseImpostoOperacao.cstPISCOFINS_Qtde_Sat.Any(i => i.Equals(item.COFINS_CST)))
                                {
                                    writer.WriteStartElement("vBC");
                                    writer.WriteString(item.Base_COFINS.toNFeDecimal());
                                    writer.WriteEndElement(); //Base de Calculo

                                    writer.WriteStartElement("pCOFINS");
                                    // Same percent-to-fraction conversion as pPIS, e.g. 7.6
                                    // becomes 0.076, written with four decimals.
                                    writer.WriteString((item.COFINS_Perc > 0 ? (item.COFINS_Perc / 100) : 0).toNFeDecimal(4));
                                    writer.WriteEndElement(); //Percentual
                                }
                                else
                                {
                                    /*DIRETO D&S*/
                                    writer.WriteStartElement("qBCProd");
                                    writer.WriteString(item.Qtde.toNFeDecimal());
                                    writer.WriteEndElement();

                                    writer.WriteStartElement("vAliqProd");
                                    // Per-unit COFINS amount, Valor_COFINS divided by Qtde,
                                    // written with four decimals.
                                    writer.WriteString((item.Valor_COFINS / item.Qtde).toNFeDecimal(4));
                                    writer.WriteEndElement();
                                }
                            }

                            writer.WriteEndElement(); //COFINSOutr

                            writer.WriteEndElement(); //COFINS

                            writer.WriteEndElement(); //imposto

                            // The element is gated on Complemento, but its text comes from
                            // getInfAdProd, cut to 500 characters before the special-character
                            // cleanup.
                            if (item.Complemento.isNotEmpty())
                            {
                                writer.WriteStartElement("infAdProd");
                                writer.WriteString(item.getInfAdProd.formatMaxLenght(500).toNFeRemoveEspeciais());
                                writer.WriteEndElement();
                            }

                            writer.WriteEndElement(); //det
                        }

                        /*Totais do CF-e*/
                        writer.WriteStartElement("total");
                        // total is always written; it holds the freight, as vAcresSubtot inside
                        // DescAcrEntr with two decimals, only when getValorFreteNfe is not zero.
                        if(o.getValorFreteNfe.isNotZero())
                        {
                            writer.WriteStartElement("DescAcrEntr");
                            writer.WriteStartElement("vAcresSubtot");
                            writer.WriteString(o.getValorFreteNfe.toNFeDecimal(2));
                            writer.WriteEndElement();
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement(); //Totais do CF-e

                        /* Forma de Pagamento */
                        writer.WriteStartElement("pgto");
                        // One MP entry per payment field with a positive amount, in fixed order:
                        // 01 Recebido_Dinheiro, 02 Recebido_Cheques, 99 Recebido_Parcelamento, 03
                        // Recebido_CartaoCredito, 04 Recebido_CartaoDebito, 99 Recebido_Outro_NFe.
                        // Two separate code-99 entries can appear, and pgto stays empty when no
                        // amount is positive.
                        if (o.Recebido_Dinheiro > 0)
                        {
                            writer.WriteStartElement("MP");
                            writer.WriteElementString("cMP", "01");
                            writer.WriteElementString("vMP", o.Recebido_Dinheiro.toNFeDecimal());
                            writer.WriteEndElement();
                        }

                        if (o.Recebido_Cheques > 0)
                        {
                            writer.WriteStartElement("MP");
                            writer.WriteElementString("cMP", "02");
                            writer.WriteElementString("vMP", o.Recebido_Cheques.toNFeDecimal());
                            writer.WriteEndElement();
                        }

                        if (o.Recebido_Parcelamento > 0)
                        {
                            writer.WriteStartElement("MP");
                            writer.WriteElementString("cMP", "99");
                            writer.WriteElementString("vMP", o.Recebido_Parcelamento.toNFeDecimal());
                            writer.WriteEndElement();
                        }

                        if (o.Recebido_CartaoCredito > 0)
                        {
                            writer.WriteStartElement("MP");
                            writer.WriteElementString("cMP", "03");
                            writer.WriteElementString("vMP", o.Recebido_CartaoCredito.toNFeDecimal());
                            // cAdmC with 999 is added to card entries only when the logged-in
                            // branch's UF is not SP.
                            if(!Login.get.Filial.UF.Equals("SP"))
                                writer.WriteElementString("cAdmC", "999");
                            writer.WriteEndElement();
                        }

                        if (o.Recebido_CartaoDebito > 0)
                        {
                            writer.WriteStartElement("MP");
                            writer.WriteElementString("cMP", "04");
                            writer.WriteElementString("vMP", o.Recebido_CartaoDebito.toNFeDecimal());
                            if(!Login.get.Filial.UF.Equals("SP"))
                                writer.WriteElementString("cAdmC", "999");
                            writer.WriteEndElement();
                        }

                        if (o.Recebido_Outro_NFe > 0)
                        {
                            writer.WriteStartElement("MP");
                            writer.WriteElementString("cMP", "99");
                            writer.WriteElementString("vMP", o.Recebido_Outro_NFe.toNFeDecimal());
                            writer.WriteEndElement();
                        }

                        // Closes pgto.
                        writer.WriteEndElement();

                        /*Informações Adicionais do CF-e*/
                        if (o.Informacoes_Complementares.isNotEmpty())
                        {
                            writer.WriteStartElement("infAdic");
                            writer.WriteStartElement("infCpl");
                            writer.WriteString(o.Informacoes_Complementares.toNFeRemoveEspeciais());
                            writer.WriteEndElement();
                            writer.WriteEndElement(); //InfAdic
                        }


                        // This closes infCFe; the CFe root is still open and is ended by
                        // writer.Close, which closes any elements left open.
                        writer.WriteEndElement(); //Finaliza o corpo da mensagem

                        writer.Close();
                    }

                    return stringWriter.ToString();
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion Controle Impressora
        
        #region Controle de Impressão CFe
        
        /// <summary>
        /// Draws a rule at the left edge in a 6-point font, moving the cursor down 2 before and 2
        /// after, so a rule takes 4 units against the 10 of a text line.
        /// </summary>
        private static void printDash(string value)
        {
            height = height + 2;
            var font = new Font("Courier New", 6, FontStyle.Bold);
            g.DrawString(value, font,
                         Brushes.Black,
                         1f, height);

            height = height + 2;
        }

        /// <summary>
        /// Moves the cursor down 10, then draws the text centred both ways on the point formed by
        /// the margin's horizontal centre and the new cursor.
        /// </summary>
        private static void printCenter(string value, Font font, float width)
        {
            height = height + 10;
            using(var drawFormat = new StringFormat())
            {
                drawFormat.LineAlignment = StringAlignment.Center;
                drawFormat.Alignment = StringAlignment.Center;

                g.DrawString(value, font, Brushes.Black,
                            marginLeft + (marginWidth / 2),
                            height, drawFormat);
            }  
        }
        
        /// <summary>
        /// Draws text left-aligned in 56-character slices, one line per slice, each moving the
        /// cursor down 10. A 100-character value gives slices 0–55 and 56–99 and stops when i
        /// reaches 112; anything shorter than 56 is drawn once, whole.
        /// </summary>
        private static void printDefault(string value)
        {
            for(var i = 0; i <= value.Length; i = i + 56)
            {
                height = height + 10;
                var fontValor = new Font("Courier New", 6, FontStyle.Bold);
                var lineImprimir = string.Empty;
                if(value.Length < 56)
                    lineImprimir = value;
                else if(i + 56 < value.Length)
                    lineImprimir = value.Substring(i, 56);
                else if(i + 56 >= value.Length)
                    lineImprimir = value.Substring(i, value.Length - i);
                else 
                    lineImprimir = value;

                g.DrawString(lineImprimir, fontValor,
                             Brushes.Black,
                             1f, height);
            }
        }

        /// <summary>
        /// Fits a value into exactly max characters: longer text keeps its first max characters,
        /// shorter text is padded with spaces on the right when alignLeft and on the left
        /// otherwise, e.g. 12,50 with max 7 and right alignment becomes two spaces then 12,50.
        /// </summary>
        private static string formatStringPrint(string value, int max, bool alignLeft)
        {
            if(value.Length > max) return value.Substring(0, max);
            else {
                if(alignLeft)
                    return value.PadRight(max);
                else
                    return value.PadLeft(max);
            }
        }


        /// <summary>
        /// Prints selObj's receipt on the printer named by Impressoras.printCfe as one very tall
        /// page. The handler sets the shared state, prints the header, then a short body or the
        /// full item, total, payment and consumer sections, and finishes with SAT number, emission
        /// time, key, barcodes and QR code, plus a second such block when Dados_NFe.Cancelado is
        /// set.
        /// </summary>
        public static void printTermicaCFe(Movimento selObj)
        {
            var pd = new PrintDocument();

            // papel de 80mm
            var ps = new PaperSize { Width = 290, Height = 90000 };
            // PaperSize is in hundredths of an inch, so 290 is about 74 mm of width, and the 90000
            // height keeps the whole receipt on a single page.
            pd.DefaultPageSettings.PaperSize = ps;
            pd.PrinterSettings.PrinterName = Entity.Impressoras.printCfe;

            // tipos de fontes utilizadas
            var printFont = new Font("Courier New", 12);
            var printFontTitulo1 = new Font("Courier New", 6);
            var printFontTitulo2 = new Font("Arial", 9, FontStyle.Bold);
            var printFontNormal = new Font("Courier New", 6, FontStyle.Bold);

            pd.PrintPage += (sender1, e) =>
                            {
                                // These must be set before any helper runs, since all of them draw
                                // through g and centre on the margins.
                                g = e.Graphics;
                                marginWidth = e.MarginBounds.Width;
                                marginLeft = e.MarginBounds.Left;
                                var value = string.Empty;

                                printCabecalho(e, selObj, printFontTitulo1);

                                var numnota = string.Empty;
                                // A cancelled CF-e shows its cancellation number as the extract
                                // number; either number is padded to six digits, e.g. 42 becomes
                                // 000042.
                                if(selObj.CFe.Cancelado)
                                    numnota = selObj.CFe.NumeroCupomCancelamento.ToString().PadLeft(6, '0');
                                else
                                    numnota = selObj.CFe.Numero_Nota.ToString().PadLeft(6, '0');
                                value = "Extrato No. " + numnota;
                                printCenter(value, printFontTitulo2, e.Graphics.MeasureString(value, printFontTitulo2).Width);

                                // Extra 5 units of gap on top of the 10 that printCenter adds
                                // itself.
                                height = height + 5;
                                value = "CUPOM FISCAL ELETRÔNICO - SAT";
                                printCenter(
                                value, printFontTitulo2, e.Graphics.MeasureString(value, printFontTitulo2).Width);
                                if(selObj.CFe.Cancelado)
                                {
                                    height = height + 5;
                                    value = "CANCELAMENTO";
                                    printCenter(
                                    value, printFontTitulo2, e.Graphics.MeasureString(value, printFontTitulo2).Width);
                                }

                                height = height + 5;
                                printDash(new string('_', 56));

                                if(selObj.CFe.Cancelado)
                                {
                                    height = height + 10;
                                    value = "DADOS DO CUPOM FISCAL ELETRÔNICO";
                                    printCenter(
                                    value, printFontTitulo2, e.Graphics.MeasureString(value, printFontTitulo2).Width);
                                    height = height + 5;
                                    value = "CANCELADO";
                                    printCenter(
                                    value, printFontTitulo2, e.Graphics.MeasureString(value, printFontTitulo2).Width);
                                    height = height + 10;
                                }

                                // Cnpj ou CPF de destinatario caso possua
                                printDefault("CPF/CNPJ do Consumidor: " + selObj.Cli_For.CNPJ);

                                // The short layout prints only the total; it applies to cancelled
                                // documents and to branches whose CFeModeloImpressao equals the
                                // Menor model, and everything else gets the detailed layout.
                                if(selObj.CFe.Cancelado || Entity.Login.get.Filial.CFeModeloImpressao
                                 .Equals(Util.Extensions.EnumExtension.toInt(Entity.Filial.MODELO_IMPRESSAO_CFE.Menor)))
                                {
                                    printDefault("TOTAL R$ " + selObj.Total_Final.ToString("n"));
                                    height = height + 5;

                                }
                                else
                                {
                                    printDash(new string('_', 56));

                                    // Produtos
                                    printDefault("Cod.          Descrição");
                                    printDefault(" Qtd Un            V.Uni.        Desc.          V.Final");
                                    printDash(new string('_', 56));

                                    foreach (var p in selObj.ProdutosOnlyEntradaSaida)
                                    {
                                        // Each item takes two lines: a 13-character code, a space
                                        // and a 40-character name (54 columns), then quantity,
                                        // unit, unit price, discount and final value fitted to 7,
                                        // 2, 5, 5 and 15 columns with fixed gaps (55 columns), so
                                        // neither line reaches the 56-character wrap in
                                        // printDefault.
                                        printDefault(formatStringPrint(p.Produto.getCodigo_PadraoFilial, 13, true) + " " + 
                                                     formatStringPrint(p.Produto.getNome, 40, true));
                                        printDefault(  formatStringPrint(p.getQtde_str, 7, false)
                                                     + formatStringPrint(p.Produto.Unidade.Unidade, 2, true) + "           "
                                                     + formatStringPrint(p.getValor_UnitToNFCe.ToString(p.Produto.getMaskValor), 5, true) + "       "
                                                     + formatStringPrint(p.getValorDescontoTotal.ToString("n"), 5, false) + "   "
                                                     + formatStringPrint(p.Valor_Final.ToString("n"), 15, false));
                                    }

                                    printDash(new string('_', 56));

                                    // Each label plus its padded value adds up to 55 columns, here
                                    // 20 plus 35, which right-aligns every figure in the same
                                    // column under the 56-character line width.
                                    printDefault("QTD. TOTAL DE ITENS " + formatStringPrint(selObj.ProdutosOnlyEntradaSaida.Count()
                                                                                                 .ToString(), 35, false));
                                    printDefault("VALOR TOTAL R$ " + formatStringPrint(selObj.Total_Produtos.ToString("n"),
                                                                                        40, false));

                                    if(selObj.getValorOutroNfe.isNotZero())
                                        printDefault("VALOR OUTRO R$ " + formatStringPrint(selObj.getValorOutroNfe.ToString("n"),
                                                                                           40, false));

                                    if(selObj.getTotalDescontoAndPromocao.isNotZero())
                                        printDefault("VALOR DESCONTO R$ " + formatStringPrint(selObj.getTotalDescontoAndPromocao.ToString("n"),
                                                                                              37, false));

                                    if(selObj.getValorFreteNfe.isNotZero())
                                        printDefault("VALOR FRETE R$ " + formatStringPrint(selObj.getValorFreteNfe.ToString("n"),
                                                                                        40, false));                                                            

                                    printDefault("VALOR FINAL R$ " + formatStringPrint(selObj.Total_Final.ToString("n"),
                                                                                        40, false));

                                    // Forma de Pagamento
                                    printDefault("FORMA DE PAGAMENTO" + formatStringPrint("Valor pago R$", 37, false));

                                    // The payment lines keep the same 55-column sum: the heading
                                    // is 18 plus 37, Dinheiro 8 plus 47, Crédito Loja 12 plus 43,
                                    // and so on for each label.
                                    if(selObj.Recebido_Dinheiro > 0)
                                        printDefault("Dinheiro" + formatStringPrint(selObj.Recebido_Dinheiro.ToString("n"),
                                                                                        47, false));

                                    if(selObj.Recebido_Cheques > 0)
                                        printDefault("Cheque" + formatStringPrint(selObj.Recebido_Cheques.ToString("n"),
                                                                                        49, false));

                                    if(selObj.Recebido_Parcelamento > 0)
                                        printDefault("Crédito Loja" + formatStringPrint(selObj.Recebido_Parcelamento.ToString("n"),
                                                                                        43, false));

                                    if(selObj.Recebido_CartaoCredito > 0)
                                        printDefault("Cartão Crédito" + formatStringPrint(selObj.Recebido_CartaoCredito.ToString("n"),
                                                                                        41, false));

                                    if(selObj.Recebido_CartaoDebito > 0)
                                        printDefault("Cartão Débito" + formatStringPrint(selObj.Recebido_CartaoDebito.ToString("n"),
                                                                                        42, false));

                                    if(selObj.Recebido_OutroPrintNFe > 0)
                                        printDefault("Outros" + formatStringPrint(selObj.Recebido_OutroPrintNFe.ToString("n"),
                                                                                        49, false));

                                    if(selObj.Recebido_Troco > 0)
                                        printDefault("Troco R$" + formatStringPrint(selObj.Recebido_Troco.ToString("n"),
                                                                                        47, false));

                                    // This line runs past 56 characters, so printDefault wraps it
                                    // over several lines; each amount is fitted to 9 columns.
                                    printDefault("Trib Totais Incid. (Lei Fed. 12.741/2012) Federal: R$ " +
                                        formatStringPrint(selObj.Valor_Aprox_Trib.ToString("n"), 9, false) + " , Estadual: R$ " +
                                        formatStringPrint(selObj.ValorAproximadoTributosEstadual.ToString("n"), 9, false) + " , Municipal: " +
                                        formatStringPrint(selObj.ValorAproximadoTributosMunicipal.ToString("n"), 9, false));

                                    printDash(new string('_', 56));

                                    // The sequence line appears only when Sequencia is positive.
                                    if(selObj.Sequencia > 0)
                                        printDefault("Seq: " + selObj.Sequencia.ToString());

                                    printDash(new string('_', 56));

                                    height = height + 10;
                                    // From here the consumer lines are centred with DrawString at
                                    // a single point, so long texts such as the address are drawn
                                    // on one line without wrapping.
                                    printCenter("CONSUMIDOR", printFontTitulo2, e.Graphics.MeasureString(value, printFontTitulo2).Width);
                                    height = height + 5;
                                    // Consumer details use nfeExigeDestinatario, as the dest
                                    // element of the sale XML does, but without the customer-code
                                    // check made there; the address line also needs
                                    // nfeExigeEndereco.
                                    if(selObj.nfeExigeDestinatario())
                                    {
                                        var txtType = selObj.Cli_For.FisicaJuridica.Equals("F") ? "CPF: " : "CNPJ: ";
                                        printCenter(selObj.Cli_For.Nome, printFontNormal,
                                                    e.Graphics.MeasureString(value, printFontNormal).Width);
                                        printCenter(txtType + selObj.Cli_For.CNPJ, printFontNormal,
                                                    e.Graphics.MeasureString(value, printFontNormal).Width);
                                        if(selObj.nfeExigeEndereco())
                                        {
                                            printCenter(selObj.Cli_For.Endereco + ", " + selObj.Cli_For.Numero + " - " +
                                                        selObj.Cli_For.Bairro + " - " + selObj.Cli_For.Cidade + " - " + selObj.Cli_For.UF,
                                                        printFontNormal, e.Graphics.MeasureString(value, printFontNormal).Width);
                                        }
                                    }
                                    else
                                        printCenter("Consumidor não identificado", printFontNormal, e.Graphics.MeasureString(value, printFontNormal).Width);

                                    printDash(new string('_', 56));

                                    // The observations block appears only when
                                    // Observacoes_Nota_Print has text, and that text is wrapped at
                                    // 56 characters by printDefault.
                                    if(!string.IsNullOrEmpty(selObj.Observacoes_Nota_Print))
                                    {

                                        height = height + 10;
                                        value = "OBSERVAÇÕES DO CONTRIBUINTE";
                                        printCenter(value, printFontTitulo2, e.Graphics.MeasureString(value, printFontTitulo2).Width);
                                        height = height + 5;

                                        printDefault(selObj.Observacoes_Nota_Print);

                                        printDash(new string('_', 56));

                                    }

                                    height = height + 10;
                                }

                                // N0 formatting follows the current culture and may insert group
                                // separators before the left padding to nine characters, e.g.
                                // 123456 becomes 123.456 and then 00123.456 under dot grouping.
                                printCenter("SAT No: " + selObj.Dados_NFe.NumeroSerieSatEmissao.ToString("N0").PadLeft(9, '0'), printFontNormal,
                                                e.Graphics.MeasureString(value, printFontNormal).Width);
                                printCenter(selObj.Dados_NFe.Data_Emissao.ToString("dd/MM/yyyy - HH:mm:ss"), printFontNormal,
                                                e.Graphics.MeasureString(value, printFontNormal).Width);

                                // Barcode dimenssao
                                height = height + 10;
                                // Key text, the two barcode halves and the QR code are drawn in
                                // this order, each moving the cursor below itself.
                                printChaveAcessoFormatada(e, selObj, printFontNormal);
                                printBarCode(e, selObj);

                                // Imprimi QrCode
                                printQRCode(e, selObj);

                                // This second block checks Dados_NFe.Cancelado rather than
                                // CFe.Cancelado and repeats the key, barcodes and QR code using
                                // the cancellation key and the cancellation signature.
                                if(selObj.Dados_NFe.Cancelado)
                                {
                                    printDash(new string('_', 56));

                                    height = height + 10;
                                    value = "DADOS DO CUPOM FISCAL ELETRÔNICO";
                                    printCenter(value, printFontTitulo2, e.Graphics.MeasureString(value, printFontTitulo2).Width);
                                    height = height + 5;
                                    value = "DE CANCELAMENTO";
                                    printCenter(value, printFontTitulo2, e.Graphics.MeasureString(value, printFontTitulo2).Width);
                                    height = height + 10;

                                    value = "SAT No: " + selObj.Dados_NFe.NumeroSerieSatCancelamento.ToString("N0").PadLeft(9, '0');
                                    printCenter(value, printFontNormal, e.Graphics.MeasureString(value, printFontNormal).Width);
                                    // The cancellation time is appended exactly as stored, without
                                    // reformatting.
                                    value = selObj.Dados_NFe.Data_Cancelamento.ToString("dd/MM/yyyy") + " - " + selObj.Dados_NFe.Hora_Cancelamento;
                                    printCenter(value, printFontNormal, e.Graphics.MeasureString(value, printFontNormal).Width);
                                    height = height + 10;

                                    printChaveAcessoFormatada(e, selObj, printFontNormal, true);
                                    printBarCode(e, selObj, true);

                                    // Imprimi QrCode
                                    printQRCode(e, selObj, true);
                                }

                                // Se nao for mais pagina faz:
                                e.HasMorePages = false;
                            };

            // imprimi documento
            pd.Print();
        }

        /// <summary>
        /// Draws the header and resets the cursor, so it has to be the first drawing call on a
        /// page. The branch logo is scaled to 80 by 80 and centred at y 10; the cursor then jumps
        /// to 10 + 50 + 40 + 15 = 115 before the centred name, address and registration lines,
        /// ending with a rule and a 10-unit gap.
        /// </summary>
        private static void printCabecalho(PrintPageEventArgs e, Movimento mov, Font printFontTitulo1)
        {
            marginWidth = e.MarginBounds.Width;
            marginLeft = e.MarginBounds.Left;
            var marginTop = e.MarginBounds.Top;
            var img = FilialBLL.getLogo(mov.Filial.Codigo);
            img = new Bitmap(img,new Size(80,80));

            height = 10;
            e.Graphics.DrawImage(img, e.MarginBounds.Left + e.MarginBounds.Width / 2 - img.Width / 2, height);
            height = height + 50 + img.Height / 2 + 15;
            printCenter(mov.Filial.Fantasia, printFontTitulo1, e.Graphics.MeasureString(mov.Filial.Fantasia, printFontTitulo1).Width);
            printCenter(mov.Filial.Razao, printFontTitulo1, e.Graphics.MeasureString(mov.Filial.Razao, printFontTitulo1).Width);
            var value = mov.Filial.Endereco + "," + mov.Filial.Num + " - " + mov.Filial.Cidade + " - " + mov.Filial.UF;
            printCenter(value, printFontTitulo1, e.Graphics.MeasureString(value, printFontTitulo1).Width);
            height = height + 5;

            value = "CNPJ " + mov.Filial.CNPJ;
            printCenter(value, printFontTitulo1, e.Graphics.MeasureString(value, printFontTitulo1).Width);
            value = "IE " + mov.Filial.Inscricao_Estadual;
            printCenter(value, printFontTitulo1, e.Graphics.MeasureString(value, printFontTitulo1).Width);
			// The IM line appears only when the municipal inscription is not empty, matching the
			// IM rule of the sale XML.
			if (mov.Filial.Inscricao_Municipal.isNotEmpty())
            {
                value = "IM " + mov.Filial.Inscricao_Municipal;
                printCenter(value, printFontTitulo1, e.Graphics.MeasureString(value, printFontTitulo1).Width);
            }

            printDash(new string('_', 56));
            height = height + 10;
        }

        /// <summary>
        /// Prints a centred test banner followed by three rows of &gt; characters, advancing the
        /// cursor by the same fixed steps on every call.
        /// </summary>
        private static void printImpressaoTeste(PrintPageEventArgs e, Movimento mov, Font printFontTitulo2)
        {
            // IMPRESSÃO TESTE
            height = height + 10;
            var value = string.Empty;
            value = "=  T E S T E  =";
            printCenter(value, printFontTitulo2, e.Graphics.MeasureString(value, printFontTitulo2).Width);

            height = height + 15;
            printDash(new string('>', 56));
            height = height + 5;
            printDash(new string('>', 56));
            height = height + 5;
            printDash(new string('>', 56));
            height = height + 5;
        }

        /// <summary>
        /// Splits the formatted key into two centred lines: characters 0–28 and 24 characters from
        /// index 30, leaving out the character at index 29. The formatted key must be at least 54
        /// characters long or Substring throws; isCancelamento picks the cancellation key.
        /// </summary>
        private static void printChaveAcessoFormatada(PrintPageEventArgs e, Movimento mov, Font printFontNormal, bool isCancelamento = false)
        {
            var strChave = string.Empty;
            if(!isCancelamento)
                strChave = mov.Dados_NFe.getChave_Acesso_Formatada;
            else
                strChave = mov.Dados_NFe.getChave_Acesso_CancelamentoFormatada;

            var strCod1 = strChave.Substring(0,29);
            var strCod2 = strChave.Substring(30,24);
            printCenter(strCod1, printFontNormal , e.Graphics.MeasureString(strCod1, printFontNormal).Width);
            printCenter(strCod2, printFontNormal , e.Graphics.MeasureString(strCod2, printFontNormal).Width);
        }

        /// <summary>
        /// Draws the raw key as two Code128 barcodes with 30 as the height argument: first 22
        /// characters, then the rest, each centred. The cursor moves 15 before, 40 between and 55
        /// after, 110 units in all; a key shorter than 22 characters makes Substring throw.
        /// </summary>
        private static void printBarCode(PrintPageEventArgs e, Movimento mov, bool isCancelamento = false)
        {
            var textoBarCode = string.Empty;
            if(!isCancelamento)
                textoBarCode = mov.Dados_NFe.Chave_Acesso;
            else
                textoBarCode = mov.Dados_NFe.ChaveAcessoCancelamento;

            height = height + 15;
            /*Barcode primeira linha*/
            Code128BarcodeDraw barcode = BarcodeDrawFactory.Code128WithChecksum;
            System.Drawing.Image img = barcode.Draw(textoBarCode.Substring(0, 22), 30);
            e.Graphics.DrawImage(img, 
                e.MarginBounds.Left + e.MarginBounds.Width / 2 - img.Width / 2, height, img.Width, img.Height);

            height = height + 40;
            /*Barcode segunda linha*/
            barcode = BarcodeDrawFactory.Code128WithChecksum;
            img = barcode.Draw(textoBarCode.Substring(22), 30);
            e.Graphics.DrawImage(img, 
                e.MarginBounds.Left + e.MarginBounds.Width / 2 - img.Width / 2, height, img.Width, img.Height);
            height = height + 55;
        }

        /// <summary>
        /// Returns the QR content as a pipe-joined string, not a web address: key, CFe-formatted
        /// emission time, total, customer document and signature. The document is empty for
        /// customer code 1. In the total, dots become spaces and commas become dots, so a culture
        /// rendering 12,50 yields 12.50.
        /// </summary>
        public static string getURL_QRCode(Movimento selObj, bool isCancelamento = false)
        {
            var strfinal = string.Empty;
            var strEmissao = selObj.Dados_NFe.Data_Emissao.toCFeDateTime();
            var strChave = isCancelamento ? selObj.Dados_NFe.ChaveAcessoCancelamento : selObj.Dados_NFe.Chave_Acesso;
            var strValorFinal = selObj.Total_Final.ToString().Replace('.', ' ').Replace(',', '.');
            var codigoDocFav = !selObj.Cli_For.Codigo.Equals(1) ? selObj.Cli_For.getFormatCNPJ : string.Empty;
            var assQrcode = isCancelamento ? selObj.Dados_NFe.AssinaturaQRCodeCupomCancelado : selObj.Dados_NFe.AssinaturaQRCodeCupom;
            strfinal = strChave + "|" + strEmissao + "|"
                           + strValorFinal + "|" + codigoDocFav + "|" + assQrcode;

            return strfinal;
        }

        /// <summary>
        ///     Imprimi o qrCode, gerado no final do documento para leitura ótica.
        ///     <para>Exemplo de formação do QRCODE:
        ///         <para>
        ///             http://portalfiscal.cidadesaopaulo.sp.gov.br/qrcode/qrcode.aspx?
        ///             chCFe=35160123456789012345612345678912365498765982&amp;
        ///             dhEmi=20160108133324&amp;
        ///             vCFe=1.99&amp;CNPJ12345678912345&amp;
        ///             signQRCODE=ABCD1234567QWERT8998655==
        ///         </para>
        ///     </para>
        /// </summary>
        private static void printQRCode(PrintPageEventArgs e, Movimento mov, bool isCancelamento = false)
        {
            // Renders the QR code through a throwaway report: an XRBarCode on a detail band, with
            // byte compaction, error level L and version 2, sized from the branch's CFeTamQrCode,
            // is turned into an image and drawn centred at the cursor.
            var urlCFe = getURL_QRCode(mov, isCancelamento);
            var report = new XtraReport();
            report.Bands.Add(new DetailBand());

            var bcode = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator
            {
                CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte,
                ErrorCorrectionLevel = DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel.L,
                Version = DevExpress.XtraPrinting.BarCode.QRCodeVersion.Version2
            };

			// One size serves as width, height and cursor advance, so changing CFeTamQrCode moves
			// everything drawn after the QR code, such as the cancellation block.
			var size = Entity.Login.get.Filial.CFeTamQrCode;

            var QRCode = new XRBarCode();

            report.Bands[0].Controls.Add(QRCode);
            QRCode.Width = size; // 180
            QRCode.Height = size; // 180
            QRCode.AutoModule = true;
            QRCode.ShowText = false;
            QRCode.Symbology = bcode;
            QRCode.Text = urlCFe;

            Image image = QRCode.ToImage();
            // Centred by subtracting half the control width from the margin's horizontal centre;
            // the cursor then moves down by the size plus 20.
            e.Graphics.DrawImage(image, e.MarginBounds.Left + e.MarginBounds.Width / 2 - QRCode.Width / 2, height, QRCode.Width, QRCode.Height);
            height = height + size + 20;
        }
        
        #endregion
    }
}
