/*
 * Builds and sends the e-mail that carries a fiscal document's XML, and for some document types a
 * PDF, to one or more recipients. sendEmailNf first asks preencheTipoDanfeNota for the
 * printed-form label and the document label, passes both to the two body builders to get an HTML
 * and a plain-text version, attaches the XML and any PDF as in-memory streams, then sends through
 * either the default server or the given own server. Only the default-server path writes an
 * Email_Log, and only when the send returns text that parses as a Guid.
 */
using Entity;
using Util;
using Util.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Util.Extensions;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Data;

namespace BLL
{
    public static class EmailNFeBLL
    {
        /// <summary>
        /// Checks the movement type in a fixed order: MDFe first, then CFe, NFCe and NFSe, and
        /// anything else falls back to NFe with DANFE. For CFe, NFCe and NFSe the printed-form
        /// label is left empty, which makes the body builders drop the "da ... e" phrase. Example:
        /// an NFCe movement gives danfe "" and nota "NFCe".
        /// </summary>
        public static void preencheTipoDanfeNota(Movimento mov, out string danfe, out string nota)
        {
            if (mov.isMdfe())
            {
                danfe = "DAMDFE";
                nota = "MDFe";
            }
            else if (mov.isCfe())
            {
                danfe = "";
                nota = "CFe";
            }
            else if (mov.isNfce())
            {
                danfe = "";
                nota = "NFCe";
            }
            else if (mov.isNFSe())
            {
                danfe = "";
                nota = "NFSe";
            }
            else
            {
                danfe = "DANFE";
                nota = "NFe";
            }
        }

        /// <summary>
        /// Preenche o message do email e messagem do txt
        /// </summary>
        public static string preencheBodyEmail(Movimento mov, string danfe, string nota)
        {
            // Optional lines are chosen by comparing Dados_NFe.Modelo with the enum values: access
            // key and authorization protocol are left out for NFSe, recipient and total are left
            // out for MDFe. The "###,###,###" format groups thousands with the current culture's
            // separator, so 1234567 shows as 1.234.567 under a Brazilian culture, and a number of
            // zero renders as an empty string.
            string message = @"Segue em anexo copia " + (danfe.isNotEmpty() ? " da " + danfe + " e" : "do") + @" XML da " + nota + @". <br><br><br>
                             <b>Num. " + nota + ":</b> " + mov.Dados_NFe.Numero_Nota.ToString("###,###,###") + @" <br>
                             " + (!mov.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFSe.toInt()) ? "<b> Chave " + nota + ":</b> " + mov.Dados_NFe.Chave_Acesso + @" <br>" : string.Empty) + @"
                             " + (!mov.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.MDFE.toInt()) ? "<b>Destinatário:</b> " + mov.Cli_For.Nome + @"<br>" : string.Empty) + @"
                             " + (!mov.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.NFSe.toInt()) ? "<b>Protocolo autorização:</b> " + mov.Dados_NFe.Protocolo_Autorizacao + @" <br>" : string.Empty) + @"
                             " + (!mov.Dados_NFe.Modelo.Equals(Movimento_NFe.MODELO.MDFE.toInt()) ? "<b>Valor total:</b> R$ " + mov.Total_Final.ToString("n") + @" <br>" : string.Empty) + @"
                             <br><br> 
                             Cordialmente,<br>
                             Departamento Comercial <br><br> 
                             ps.E-mail enviado rallenormente pelo sistema, favor nao responder.<br><br><br> ";
            return message;
        }

        /// <summary>
        /// Plain-text counterpart of preencheBodyEmail, with Environment.NewLine in place of
        /// &lt;br&gt;. It leaves lines out by calling mov.isNFSe() and mov.isMdfe() rather than
        /// comparing the model number. The verbatim strings also carry their source indentation and
        /// line breaks into the output.
        /// </summary>
        public static string preencheBody_txtEmail(Movimento mov, string danfe, string nota)
        {
            string message = @"Segue em anexo copia " + (danfe.isNotEmpty() ? " da " + danfe + " e" : "do") + @" XML da " + nota + @". " + Environment.NewLine + @" 
                                     Num. " + nota + ": " + mov.Dados_NFe.Numero_Nota.ToString("###,###,###") + @" " + Environment.NewLine + @"
                                     " + (!mov.isNFSe() ? "Chave " + nota + ": " + mov.Dados_NFe.Chave_Acesso + @" " + Environment.NewLine : string.Empty) + @"
                                     " + (!mov.isMdfe() ? "Destinatário: " + mov.Cli_For.Nome + @" " + Environment.NewLine : string.Empty) + @"
                                     " + (!mov.isNFSe() ? "Protocolo autorização: " + mov.Dados_NFe.Protocolo_Autorizacao + @" " + Environment.NewLine : string.Empty) + @"
                                     " + (!mov.isMdfe() ? "Valor total: R$ " + mov.Total_Final.ToString("n") + @" " + Environment.NewLine : string.Empty) + @"
                                     " + Environment.NewLine + Environment.NewLine + @"
                                     Cordialmente, " + Environment.NewLine + @"
                                     Departamento Comercial " + Environment.NewLine + @" " + Environment.NewLine + @"
                                     ps.E-mail enviado rallenormente pelo sistema, favor nao responder." + Environment.NewLine;
            return message;
        }

        /// <summary>
        /// For NFe, MDFe and NFSe the report is exported to PDF, so callers must pass a report for
        /// those types. enviarPdfBool only matters for NFCe. A null servEmail, or one whose Codigo
        /// is zero, selects the default server.
        /// </summary>
        public static void sendEmailNf(Movimento mov, string destinatario, bool enviarPdfBool = false, DevExpress.XtraReports.UI.XtraReport report = null, Servidor_Email servEmail = null)
        {

            string danfe = String.Empty, nota = String.Empty;
            EmailNFeBLL.preencheTipoDanfeNota(mov, out danfe, out nota);

            string message, message_txt;

            //// monta o message
            message = EmailNFeBLL.preencheBodyEmail(mov, danfe, nota);
            message_txt = EmailNFeBLL.preencheBody_txtEmail(mov, danfe, nota);
            // Any type other than MDFe, including NFCe and NFSe, gets the "NFe " prefix before the
            // branch's trade name.
            string assunto = String.Concat(mov.isMdfe() ? "MDFe " : "NFe ", mov.Filial.Fantasia);

            // monta o message
            string noReplyTxt = "noreply@mailer.example";
            // Appends a footer table styled display:none and a hidden unsubscribe paragraph, so
            // neither shows in normal rendering. The brace placeholders are left unchanged by this
            // code.
            message = message + @"<table cellpadding=""0"" cellspacing=""0"" border=""0"" align=""center"" width=""100%"" style=""display: none; font-size: 15px; font-family: 'Helvetica Neue', Arial, Helvetica, Geneva, sans-serif; line-height: 1.4em;""><tr><td style=""color: #777; background: #ddd; font-size: 11px; padding: 0 10px; line-height: 1.3em;""><p style=""margin: 10px 0"">E-mail enviado por: <a style=""color: #555;"" href=""http://mailer.example"">{accountcompany}</a></p><p style=""margin: 10px 0"">{accountaddress1} - {accountcity} - {accountstate} - {accountzip} - {accountcountry} {accountphone}</p><p style=""margin: 10px 0; ""><center><img src=""http://mailer.example/assets/images/logo_tiny.png"" /></center></p></td></tr></table><p hidden><a href=""{unsubscribe:http://redirect-to-your-own-unsubscribe}"">Unsubscribe</a></p>";
            #region Anexos
            List<Attachment> attachment_list = new List<Attachment>();
            string xmlFull = mov.Dados_NFe.getXML_Full;

            // The XML is encoded as UTF-8, so accented characters are kept in the
            // attachment.
            MemoryStream ms_xml = new MemoryStream(Encoding.UTF8.GetBytes(xmlFull));
            // The attachment name comes from the movement's export file name with ".xml" added.
            attachment_list.Add(new Attachment(ms_xml, mov.getNomeXmlFileExport() + ".xml", "application/xml"));

            // PDF pode ser nota, nfse ou mdfe
            if (mov.Dados_NFe.isNfe() || mov.Dados_NFe.isMdfe() || mov.Dados_NFe.isNFSe())
            {
                // ExportToPdf leaves the stream positioned at its end, so it is rewound to the
                // start before the Attachment reads from it. The file is named DANFE.pdf for NFe,
                // MDFe and NFSe alike.
                MemoryStream ms_pdf = new MemoryStream();
                report.ExportToPdf(ms_pdf);
                ms_pdf.Seek(0, SeekOrigin.Begin);
                attachment_list.Add(new Attachment(ms_pdf, "DANFE.pdf", "application/pdf"));
            }
            else if (mov.Dados_NFe.isNfce() && enviarPdfBool == true)
            {
                // amostra nota fiscal
                MemoryStream msPdf = Tool.genMemoryStream(TicketBLL.printTermicaNfce(mov, true, true), true);
                // The thermal NFCe print is rewound in the same way before attaching. No PDF is
                // added for NFCe unless enviarPdfBool is true.
                msPdf.Seek(0, SeekOrigin.Begin);
                attachment_list.Add(new Attachment(msPdf, "NFCe.pdf", "application/pdf"));
            }
            #endregion Anexos

            #region Configuração servidor proprio
            if (servEmail == null || servEmail.Codigo.isZero())
            {
                // When the returned text is empty, nothing is logged.
                string result = Servidor_EmailBLL.sendMailServidorPadrao(message, message_txt, assunto, destinatario, mov.Filial, attachment_list);

                #region Log do e-mail
                if (result.isNotEmpty())
                {
                    // Email_Para joins the parts split on commas with ", ", so "a,b" becomes "a,
                    // b". Spaces that were already in the list are kept.
                    Email_Log email_Log = new Email_Log()
                    {
                        Ide = Guid.NewGuid(),
                        Filial = Entity.Login.get.Filial.Codigo,
                        Relacionado_Tipo = Email_Log.RELACIONADO_TIPO.MOVIMENTO.toInt(),
                        Relacionado_Ide = mov.Ide,
                        Email_Data = DateTime.Now,
                        Email_De = noReplyTxt,
                        Email_Para = String.Join(", ", destinatario.Split(',')),
                        Assunto = assunto,
                        Mensagem = message,
                        Mensagem_TXT = message_txt,
                        Usuario_Envio = Entity.Login.get.User.Codigo,
                        Usuario_Envio__Ide = Entity.Login.get.User.Ide
                    };

                    // A non-empty result that is not a Guid builds the log object but never saves
                    // it. The saved Transaction_ID is what Email_LogBLL.fillList later uses to
                    // query delivery status.
                    if (result.isNotEmpty() && Guid.TryParse(result, out Guid ide))
                    {
                        email_Log.Transaction_ID = ide;
                        Email_LogBLL.save(email_Log);
                    }
                }
                #endregion Log do e-mail
            }
            else
                Servidor_EmailBLL.sendMailServidorProprio(servEmail, message, assunto, destinatario, attachment_list);
            #endregion Configuração servidor proprio
        }
    }
}
