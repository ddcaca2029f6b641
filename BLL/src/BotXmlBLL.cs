/*
 * Packs exported fiscal-document XML folders and PDF reports into a dated zip and e-mails it,
 * either attached or as a link to a backup copy. It also schedules the recurring export and the
 * pending-document alert for the branch in the Login.get session. zipExportXML writes the zip that
 * sendMailXML reads back, so zipping must run first, with the same path. Scheduling state is two
 * per-branch configuration dates: the export date, advanced by upLastDateExportXML, and the last
 * alert date, written by upLastDateVerificarPendencias. checkPendencias finds pending, contingency
 * and missing-number documents, reports the totals to a web service and mails the partner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Entity;
using Util;
using Util.Extensions;
using static Entity.Movimento;
using static Entity.Movimento_NFe;
using static Entity.Tela;
using System.Data.Entity;
using DevExpress.Compression;

namespace BLL
{
    public class BotXmlBLL
    {
        /// <summary>
        /// Computed once, when the class is first used, and shared by the zip writer and the
        /// mailer. A process that keeps running past midnight therefore keeps the earlier day's
        /// name. The name has no directory, so callers prefix it with the export folder path.
        /// </summary>
        private static string ZipFileName = "xml" + DateTime.Now.ToString("yyyyMMdd") + ".zip";
        /// <summary>
        /// Zips unless the branch forces link delivery and has zipping turned off. With the link
        /// forced and zipping on, both steps happen. Passes modelo 0, which selects the branch
        /// whose MODELO code is 0, or else the final branch that packs every folder.
        /// </summary>
        public static void zipBotFiles(string path)
        {
            if ((Login.get.Filial.ForcarEnvioLink && Login.get.Filial.BotZiparArquivos) || Login.get.Filial.ForcarEnvioLink == false)
                zipExportXML(path, 0);
        }
        /// <summary>
        /// Only checks that the file exists, not its size. Reports that were never generated are
        /// skipped instead of making the archive fail.
        /// </summary>
        private static void addFileInZipIfNotEmpty(DevExpress.Compression.ZipArchive archive, string path)
        {
            if (File.Exists(path))
                archive.AddFile(path);
        }
        /// <summary>
        /// Builds every entry by plain string concatenation, so path must already end with a
        /// directory separator. A file such as rel_NFe.pdf is looked for directly under path. The
        /// zip is saved into path itself, which is also the folder that sendMailXML copies and
        /// clearTempFiles empties. tipoRelatorio only decides whether the PDF reports are added.
        /// The XML folders are added in every case.
        /// </summary>
        public static void zipExportXML(string path, int modelo, TIPO_RELATORIO_EXPORT_NF tipoRelatorio = TIPO_RELATORIO_EXPORT_NF.Completo)
        {
            using (ZipArchive archive = new ZipArchive())
            {
                if (modelo.Equals(MODELO.NFe.toInt()))
                {
                    // NFe exports also carry the folder of received NFe documents next to the
                    // issued ones.
                    archive.AddDirectory(path + MODELO.NFe.ToString());
                    archive.AddDirectory(path + "NFeRecebida");

                    if (tipoRelatorio.Equals(TIPO_RELATORIO_EXPORT_NF.Completo))
                    {
                        addFileInZipIfNotEmpty(archive, path + "rel_" + MODELO.NFe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorRecebimento_" + MODELO.NFe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorCFOP_" + TIPO_MOVIMENTO.SAIDA.ToString() + "_" + MODELO.NFe.ToString() + ".pdf");
                    }
                }
                else if (modelo.Equals(MODELO.NFCe.toInt()))
                {
                    archive.AddDirectory(path + MODELO.NFCe.ToString());

                    if (tipoRelatorio.Equals(TIPO_RELATORIO_EXPORT_NF.Completo))
                    {
                        addFileInZipIfNotEmpty(archive, path + "rel_" + MODELO.NFCe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorRecebimento_" + MODELO.NFCe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorCFOP_" + TIPO_MOVIMENTO.SAIDA.ToString() + "_" + MODELO.NFCe.ToString() + ".pdf");
                    }
                }
                else if (modelo.Equals(MODELO.CFe.toInt()))
                {
                    archive.AddDirectory(path + MODELO.CFe.ToString());

                    if (tipoRelatorio.Equals(TIPO_RELATORIO_EXPORT_NF.Completo))
                    {
                        addFileInZipIfNotEmpty(archive, path + "rel_" + MODELO.CFe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorRecebimento_" + MODELO.CFe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorCFOP_" + TIPO_MOVIMENTO.SAIDA.ToString() + "_" + MODELO.CFe.ToString() + ".pdf");
                    }
                }
                else if (modelo.Equals(MODELO.NFSe.toInt()))
                {
                    archive.AddDirectory(path + MODELO.NFSe.ToString());

                    if (tipoRelatorio.Equals(TIPO_RELATORIO_EXPORT_NF.Completo))
                    {
                        addFileInZipIfNotEmpty(archive, path + "rel_" + MODELO.NFSe.ToString() + ".pdf");
                        // Only NFSe has the extra listing report, and its name has no underscore
                        // before the model name.
                        addFileInZipIfNotEmpty(archive, path + "relListagem" + MODELO.NFSe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorRecebimento_" + MODELO.NFSe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorCFOP_" + TIPO_MOVIMENTO.SAIDA.ToString() + "_" + MODELO.NFSe.ToString() + ".pdf");
                    }
                }
                else
                {
                    // Any other modelo value exports every model plus the Entrada folder. Entrada
                    // keeps its own NFe reports in a subfolder, whose CFOP report uses the ENTRADA
                    // movement type instead of SAIDA.
                    archive.AddDirectory(path + "Entrada");
                    archive.AddDirectory(path + "NFeRecebida");
                    archive.AddDirectory(path + MODELO.NFe.ToString());
                    archive.AddDirectory(path + MODELO.NFCe.ToString());
                    archive.AddDirectory(path + MODELO.CFe.ToString());
                    archive.AddDirectory(path + MODELO.NFSe.ToString());

                    if (tipoRelatorio.Equals(TIPO_RELATORIO_EXPORT_NF.Completo))
                    {
                        addFileInZipIfNotEmpty(archive, path + "Entrada" + @"\" + "rel_" + MODELO.NFe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "Entrada" + @"\" + "relPorCFOP_" + TIPO_MOVIMENTO.ENTRADA.ToString() + "_" + MODELO.NFe.ToString() + ".pdf");

                        addFileInZipIfNotEmpty(archive, path + "rel_" + MODELO.NFe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorRecebimento_" + MODELO.NFe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorCFOP_" + TIPO_MOVIMENTO.SAIDA.ToString() + "_" + MODELO.NFe.ToString() + ".pdf");

                        addFileInZipIfNotEmpty(archive, path + "rel_" + MODELO.NFCe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorRecebimento_" + MODELO.NFCe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorCFOP_" + TIPO_MOVIMENTO.SAIDA.ToString() + "_" + MODELO.NFCe.ToString() + ".pdf");

                        addFileInZipIfNotEmpty(archive, path + "rel_" + MODELO.CFe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorRecebimento_" + MODELO.CFe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorCFOP_" + TIPO_MOVIMENTO.SAIDA.ToString() + "_" + MODELO.CFe.ToString() + ".pdf");

                        addFileInZipIfNotEmpty(archive, path + "rel_" + MODELO.NFSe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relListagem" + MODELO.NFSe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorRecebimento_" + MODELO.NFSe.ToString() + ".pdf");
                        addFileInZipIfNotEmpty(archive, path + "relPorCFOP_" + TIPO_MOVIMENTO.SAIDA.ToString() + "_" + MODELO.NFSe.ToString() + ".pdf");
                    }
                }

                // Overwrites any zip of the same name already in path.
                archive.Save(path + ZipFileName);
            }
        }
        /// <summary>
        /// Mails the zip built by zipExportXML from the same path. Files of 9 MB or less are
        /// attached. Larger files, or any file when the branch forces link delivery, are copied to
        /// the branch backup folder, and only the backup URL goes in the mail. The HTML and text
        /// bodies are built in parallel from the same facts. The send is logged only when the
        /// service returns a transaction ID that parses as a Guid.
        /// </summary>
        public static void sendMailXML(string path, Filial selFilial, TIPO_RELATORIO_EXPORT_NF tipoRelatorio = TIPO_RELATORIO_EXPORT_NF.Completo
            , DateTime? datain = default, DateTime? datafn = default, bool botSend = true, Guid transactionID = default)
        {
            string fileName = ZipFileName;
            string zipPath = $"{path}{fileName}";
            // Integer division truncates to whole megabytes, and a missing zip counts as 0.
            // Example: 10,485,759 bytes gives 10,485,759 / 1024 = 10,239, then 10,239 / 1024 = 9.
            // The file is just under 10 MB, yet it still counts as 9 and is attached.
            var fileSize = File.Exists(zipPath) ? new FileInfo(zipPath).Length / 1024 / 1024 : 0;
            const int maxFileSizeMb = 9;
            // Mailing also goes ahead with no zip at all when a backup URL is configured. In that
            // case the message carries the link instead of an attachment.
            var canSendMailFile = File.Exists(zipPath) && fileSize <= maxFileSizeMb || Login.get.Filial.XmlBackupUrl.isNotEmpty();
            // Forcing link delivery overrides the size test, so a small zip is also sent by link.
            var sendMailByUpload = File.Exists(zipPath) && fileSize > maxFileSizeMb || Login.get.Filial.ForcarEnvioLink;

            // Copies the whole export folder, the zip included, to the backup location that the
            // XmlBackupUrl link is expected to expose.
            if (sendMailByUpload)
                Tool.copyAll(path, Login.get.Filial.XmlPathBackup);

            if (canSendMailFile)
            {
                string mensagem = string.Empty;

                // The partner record supplies the support contact block and the signature in both
                // bodies.
                var p = PartnerBLL.getOrDefaultVr();

                List<string> toEmails = selFilial.getDestinatariosForElastic();

                var subject = string.Empty;
                var from = "noreply@softvendor.example";

                // Link mode puts the backup URL in the mail twice, as an anchor and as plain text
                // to paste.
                if (sendMailByUpload)
                {
                    mensagem = "Segue <a href='" + Login.get.Filial.XmlBackupUrl + "'>LINK</a> do arquivo \"" + fileName + "\" para acessar os XMLs das Notas Fiscais emitidas ";

                    if (tipoRelatorio.Equals(TIPO_RELATORIO_EXPORT_NF.Completo))
                        mensagem += "e os Relatórios no formato PDF";

                    mensagem += ".<br>Caso o link não abra cole esse endereço no seu navegador: " + Login.get.Filial.XmlBackupUrl;
                    mensagem += $"<br><br>O arquivo possui mais de {maxFileSizeMb}MB ou o sistema foi configurado para enviar o link. Por isso, foi disponibilizado em nuvem para download.";
                    mensagem += "<br>Obs: O tempo de upload pode variar de acordo com a conexão de internet do cliente. Caso o arquivo ainda não esteja no diretório, tentar novamente em alguns minutos";
                }
                else
                {
                    mensagem = "Segue em anexo XML das Notas Fiscais emitidas ";

                    if (tipoRelatorio.Equals(TIPO_RELATORIO_EXPORT_NF.Completo))
                        mensagem += "e os Relatórios no formato PDF.";
                }

                mensagem += "<br><br>";
                mensagem += "Razão Social: " + selFilial.Razao;

                if (!string.IsNullOrEmpty(selFilial.Fantasia))
                    mensagem += "<br>Fantasia: " + selFilial.Fantasia;

                mensagem += "<br>CNPJ: " + selFilial.CNPJ;
                // datain and datafn may be missing here; a missing date is shown as empty, and the
                // later subject check handles both being missing.
                mensagem += "<br>Período: " + datain?.ToShortDateString() + " até " + datafn?.ToShortDateString();
                mensagem += "<br>Usuário : " + Login.get.User.Apelido;
                mensagem += "<br>Nome do computador: " + Login.get.Machine_Name;
                // The doubled braces in this interpolated verbatim string come out as literal
                // single-brace placeholders, such as {accountcompany}, in the hidden footer table.
                // They are left for the mail service to fill.
                mensagem += $@"<br><br>
                Em caso de dúvidas ou problemas na leitura dos arquivos ou relatórios entre em contato com o suporte:
                <br><br>
                <br>
                - Nome: {p.Nome}
                <br>
                - Email: {p.Email}
                <br>
                - Telefone: {p.Fone1}
                <br><br>
                Atenciosamente,
                <br><br>
                {p.Nome}
                <br><br>
                ps. E-mail enviado rallenormente pelo sistema E-Trade by <a href='http://softvendor.example'>Softvendor</a>, favor não responder.
                <br><br><br><table cellpadding=""0"" cellspacing=""0"" border=""0"" align=""center"" width=""100%"" style=""display: none; font-size: 15px; font-family: 'Helvetica Neue', Arial, Helvetica, Geneva, sans-serif; line-height: 1.4em;""><tr><td style=""color: #777; background: #ddd; font-size: 11px; padding: 0 10px; line-height: 1.3em;""><p style=""margin: 10px 0"">E-mail enviado por: <a style=""color: #555;"" href=""http://softvendor.example"">{{accountcompany}}</a></p><p style=""margin: 10px 0"">{{accountaddress1}} - {{accountcity}} - {{accountstate}} - {{accountzip}} - {{accountcountry}} {{accountphone}}</p><p style=""margin: 10px 0; ""><center><img src=""http://softvendor.example/assets/images/logo_tiny.png"" /></center></p></td></tr></table><p hidden><a href=""{{unsubscribe:http://redirect-to-your-own-unsubscribe}}"">Unsubscribe</a></p>";

                // Plain-text counterpart of mensagem. Unlike the HTML body, it always includes the
                // Fantasia line, even when that name is empty.
                var bodyTXT = string.Empty;

                if (sendMailByUpload)
                {
                    bodyTXT = "Segue LINK do arquivo \"" + fileName + "\" para acessar os XMLs das Notas Fiscais emitidas ";

                    if (tipoRelatorio.Equals(TIPO_RELATORIO_EXPORT_NF.Completo))
                        bodyTXT += "e os Relatórios no formato PDF";

                    bodyTXT += "." + Environment.NewLine + "Cole esse endereço no seu navegador: " + Login.get.Filial.XmlBackupUrl;
                    bodyTXT += $"{Environment.NewLine}{Environment.NewLine}O arquivo possui mais de {maxFileSizeMb}MB ou o sistema foi configurado para enviar o link. Por isso, foi disponibilizado em nuvem para download.";
                    bodyTXT += Environment.NewLine + "Obs: O tempo de upload pode variar de acordo com a conexão de internet do cliente. Caso o arquivo ainda não esteja no diretório, tentar novamente em alguns minutos";
                }
                else
                {
                    bodyTXT = "Segue em anexo XML das Notas Fiscais emitidas ";

                    if (tipoRelatorio.Equals(TIPO_RELATORIO_EXPORT_NF.Completo))
                        bodyTXT += "e os Relatórios no formato PDF.";
                }
                bodyTXT += Environment.NewLine;
                bodyTXT += $"Razão Social: {selFilial.Razao}{Environment.NewLine}Fantasia: {selFilial.Fantasia}{Environment.NewLine}CNPJ: {selFilial.CNPJ}{Environment.NewLine}Período: "
                    + datain?.ToShortDateString() + " até " + datafn?.ToShortDateString()
                    + $"{Environment.NewLine}Usuário: {Login.get.User.Apelido}{Environment.NewLine}Nome do computador: {Login.get.Machine_Name}{Environment.NewLine}{Environment.NewLine}Em caso de dúvidas ou problemas na leitura dos arquivos ou relatórios entre em contato com o suporte:{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}- Nome: {p.Nome}{Environment.NewLine}- Email: {p.Email}{Environment.NewLine}"
                    + "-Telefone: " + p.Fone1 + $"{Environment.NewLine}{Environment.NewLine}Atenciosamente,{Environment.NewLine}{Environment.NewLine}{p.Nome}{Environment.NewLine}{Environment.NewLine}ps. E-mail enviado rallenormente pelo sistema E-Trade by Softvendor (softvendor.example), favor não responder.";

                // A missing period gives a subject with only the branch name. Otherwise the
                // subject shows the start and end dates before the name.
                if (!datain.HasValue && !datafn.HasValue)
                    subject = "XML NFs - " + selFilial.getFantasiaOrRazao();
                else
                    subject = "XML NFs - " + datain.Value.ToShortDateString() + " até " + datafn.Value.ToShortDateString() + " - " + selFilial.getFantasiaOrRazao();

                // The zip is read into memory only for attachment mode. In link mode the
                // attachment list stays empty, so nothing is uploaded with the mail.
                var fileData = new ElasticEmail.ApiTypes.FileData();
                if (!sendMailByUpload)
                    fileData.ReadFrom(zipPath);

                var attachmentsFile = !sendMailByUpload ? new List<ElasticEmail.ApiTypes.FileData>() { fileData } : new List<ElasticEmail.ApiTypes.FileData>();

                // Recipients come from the branch's recipient list, and the sender display name is
                // the branch fantasy or company name.
                var resp = ElasticEmail.Api.Email.Send(subject, from, selFilial.getFantasiaOrRazao(), null, null, null, null, selFilial.Email, selFilial.Fantasia, toEmails, null, null, null, null, null, null, null, mensagem, bodyTXT, null, null, null, ElasticEmail.ApiTypes.EncodingType.None, null, attachmentsFile, null, null, null, null, null, true);

                // Runs without a logged-in user when botSend is true, so the sender is recorded as
                // user -1 with an empty Guid instead of the session user.
                Email_Log e = new Email_Log
                {
                    Ide = Guid.NewGuid(),
                    Filial = Login.get.Filial.Codigo,
                    Relacionado_Tipo = (int)Email_Log.RELACIONADO_TIPO.Partner,
                    Email_Data = DateTime.Now,
                    Email_De = from,
                    Email_Para = String.Join(", ", toEmails.ToArray()),
                    Assunto = subject,
                    Mensagem = mensagem,
                    Mensagem_TXT = bodyTXT,
                    Usuario_Envio = botSend ? -1 : Login.get.User.Codigo,
                    Usuario_Envio__Ide = botSend ? Guid.Empty : Login.get.User.Ide
                };

                // A null response, an empty ID or an ID that is not a Guid leaves the send
                // unlogged, without raising an error.
                if (resp != null && resp.TransactionID.isNotEmpty() && Guid.TryParse(resp.TransactionID, out Guid idE))
                {
                    e.Transaction_ID = Guid.Parse(resp.TransactionID);
                    Email_LogBLL.save(e);
                }
            }
        }
        /// <summary>
        /// Reports an export period to the remote service. Each query value is encrypted with
        /// Crypto.Criptografar and then URL-formatted, so the service receives no plain text. The
        /// values are the serial, both accountant e-mails, the accountant name, the branch e-mail,
        /// the two dates and the transaction ID. It is a blocking GET, and a network or HTTP
        /// failure throws from DownloadString to the caller.
        /// </summary>
        public static void syncBotExportXML(DateTime datain, DateTime datafn, Guid transactionID)
        {
            string s = KeysBLL.getSerial(Keys.TIPO.zero).Serie;
            string ec = Login.get.Filial.Contador_Email;
            string ec2 = Login.get.Filial.Contador_Email2;
            string nc = Login.get.Filial.Contador_Nome;
            string em = Login.get.Filial.Email;
            string serial = Tool.formataURL(Crypto.Criptografar(s));
            string email_contador = Tool.formataURL(Crypto.Criptografar(ec));
            string email_contador2 = Tool.formataURL(Crypto.Criptografar(ec2));
            string nome_contador = Tool.formataURL(Crypto.Criptografar(nc));
            string email_cliente = Tool.formataURL(Crypto.Criptografar(em));
            string data_inicial = Tool.formataURL(Crypto.Criptografar(datain.ToShortDateString()));
            string data_final = Tool.formataURL(Crypto.Criptografar(datafn.ToShortDateString()));
            string transaction_ID = Tool.formataURL(Crypto.Criptografar(transactionID.ToString()));
            string url = Keys.URL_WERBSERVICE + @"/Service.svc/setExportXML2?s=" + serial + "&ec=" + email_contador + "&ec2=" + email_contador2 + "&nc=" + nome_contador + "&em=" + email_cliente + "&di=" + data_inicial + "&df=" + data_final + "&ei=" + transaction_ID;
            using (WebClient wc = new WebClient())
            {
                // The response body is read but not used.
                string result = wc.DownloadString(url);
            }
        }
        /// <summary>
        /// Empties destino but keeps the folder itself. Subfolders are deleted recursively. A
        /// missing folder is a no-op. The zip saved by zipExportXML is removed as well if it sits
        /// in this folder.
        /// </summary>
        public static void clearTempFiles(string destino)
        {
            if (Directory.Exists(destino))
            {
                DirectoryInfo directory = new DirectoryInfo(destino);

                foreach (FileInfo file in directory.GetFiles())
                    file.Delete();

                foreach (DirectoryInfo subDirectory in directory.GetDirectories())
                    subDirectory.Delete(true);
            }
        }
        /// <summary>
        /// Se for config.Bot_Periodo = 0 então é mensal
        /// </summary>    
        public static DateTime getDataINForExportXML()
        {
            // Monthly mode always restarts at the first day of the previous month.
            var firstDayLastMonth = DateTimeExtension.startLastMonth(DateTime.Now);

            if (Login.get.Filial.Bot_Periodo.Equals((int)Entity.Filial.BOT_PERIODO.Mensal))
                return firstDayLastMonth;

            // The stored value is the day after the last exported period, as written by
            // upLastDateExportXML.
            DateTime LastUpload = ConfiguracaoBLL.getValor__String(Login.get.Filial.Codigo, CONFIGS.EXPORT_XML.ToString()).toDateTime();
            // Example: the stored date is the 5th and today is the 20th of the same month. That
            // gives 15 days, so export resumes from the 5th. After more than 30 days, it falls
            // back to the first day of last month.
            TimeSpan ts = DateTime.Today.Date - LastUpload;

            //se for mais que 30 dias tem q dar o upload do primeiro dia do mês passado, se for menos pega a data do upload pra n ter conflito c primeiro upload de XML on-line
            if (ts.TotalDays > 30)
                return firstDayLastMonth;
            else
                return LastUpload;
        }
        /// <summary>
        /// Se for config.Bot_Periodo = 0 então é mensal
        /// </summary>   
        public static DateTime getDataFNForExportXML(DateTime datain)
        {
            // Ends at the last day of datain's month when the mode is monthly or datain lies in an
            // earlier month. Within the current month it ends yesterday, so today's still-open
            // documents are left out. Example: datain is the 3rd of this month and the mode is not
            // monthly, so the period runs from the 3rd to yesterday.
            if (Login.get.Filial.Bot_Periodo.Equals((int)Entity.Filial.BOT_PERIODO.Mensal) || DateTime.Today.Month != datain.Month || DateTime.Today.Year != datain.Year)
                return DateTimeExtension.endOfMonth(datain);
            else
                return DateTime.Today.AddDays(-1).Date;
        }
        /// <summary>
        /// Stores the day after the exported period's end. The next getDataINForExportXML call then
        /// starts there and does not repeat the last day.
        /// </summary>
        public static void upLastDateExportXML(DateTime dataUltimaExportacao)
        {
            var c = new Configuracao { Filial = Login.get.Filial.Codigo, Tela = TELA.ConfigRapida.ToString(), Config = CONFIGS.EXPORT_XML.ToString() };
            c.Valor = dataUltimaExportacao.AddDays(1).ToShortDateString();
            ConfiguracaoBLL.save(c, true);
        }
        /// <summary>
        /// Stamps today as the last alert date that checkValidVerificarPendencias compares against.
        /// </summary>
        public static void upLastDateVerificarPendencias()
        {
            var c = new Configuracao { Filial = Login.get.Filial.Codigo, Tela = TELA.ConfigRapida.ToString(), Config = CONFIGS.BOT_VERIFICAR_PENDENCIAS.ToString() };
            c.Valor = DateTime.Now.ToShortDateString();
            ConfiguracaoBLL.save(c, true);
        }
        /// <summary>
        /// Verifica se é possível enviar os arquivos para o contador
        /// se a filial tem a opção de bot ligada e emails e nome do contador
        /// se houve atualização do mês, se for > é cordado para enviar
        /// </summary>   
        public static bool checkValidExportXML()
        {
            // The export needs the bot to be active, at least one accountant e-mail, a branch
            // e-mail and an accountant name. Missing any of these blocks the export before any
            // configuration is read.
            if (!(Login.get.Filial.Bot_Ativo
                && (!String.IsNullOrEmpty(Login.get.Filial.Contador_Email) || !String.IsNullOrEmpty(Login.get.Filial.Contador_Email2))
                && !String.IsNullOrEmpty(Login.get.Filial.Email)
                && !String.IsNullOrEmpty(Login.get.Filial.Contador_Nome)))
                return false;

            DateTime LastUpload = Tool.getDefaultDateTime();
            string valor = ConfiguracaoBLL.getValor__String(Login.get.Filial.Codigo, CONFIGS.EXPORT_XML.ToString());

            // First run: seeds the stored date one month back and allows the export at once. The
            // next checks then have a reference date.
            if (valor.isEmpty())
            {
                var c = new Configuracao { Filial = Login.get.Filial.Codigo, Tela = TELA.ConfigRapida.ToString(), Config = CONFIGS.EXPORT_XML.ToString(), Valor = DateTime.Now.AddMonths(-1).ToShortDateString() };
                ConfiguracaoBLL.save(c, true);

                return true;
            }

            LastUpload = valor.toDateTime();

            // A new year or a later month than the stored date allows the export in every mode.
            // The month test compares only month numbers, apart from the year test above.
            if (DateTime.Now.Year > LastUpload.Year)
                return true;

            if (DateTime.Now.Month > LastUpload.Month)
                return true;

            // In non-monthly modes Bot_Periodo is a day count. Example: with Bot_Periodo 7 and a
            // stored date of the 10th, the export is allowed from the 17th of the same month.
            if (!Login.get.Filial.Bot_Periodo.Equals((int)Entity.Filial.BOT_PERIODO.Mensal))
            {
                TimeSpan ts = DateTime.Today.Date - LastUpload;
                return ts.TotalDays >= Login.get.Filial.Bot_Periodo;
            }

            return false;
        }
        /// <summary>
        /// Verifica se é possível enviar os arquivos para pendencias
        /// se a filial tem a opção de bot ligada, e-mail e se tem a qtd de dias configurada
        /// se houve atualização do dia, se for > é cordado para enviar
        /// </summary>   
        public static bool checkValidVerificarPendencias(bool runExport)
        {
            // Runs the pending check unconditionally whenever an export is running in the same
            // cycle.
            if (runExport)
                return true;

            var partner = PartnerBLL.get();

            // Requires an active bot, a branch e-mail and a non-zero alert window in days
            // (BotVerificaPendencias), along with the partner condition below.
            if (!(Login.get.Filial.Bot_Ativo
                && !String.IsNullOrEmpty(Login.get.Filial.Email)
                && (!partner.Ide.isNotEmpty() || !partner.Email.isEmpty())) || Login.get.Filial.BotVerificaPendencias.isZero())
                return false;

            DateTime LastUploadXml = ConfiguracaoBLL.getValor__String(Login.get.Filial.Codigo, CONFIGS.EXPORT_XML.ToString()).toDateTime();
            DateTime LastUploadMsg = ConfiguracaoBLL.getValor__String(Login.get.Filial.Codigo, CONFIGS.BOT_VERIFICAR_PENDENCIAS.ToString()).toDateTime();

            // Without a stored export date, seeds one a month back, as checkValidExportXML does,
            // so the next-export estimate has a base.
            if (LastUploadXml.isDefaultDate())
            {
                var c = new Configuracao { Filial = Login.get.Filial.Codigo, Tela = TELA.ConfigRapida.ToString(), Config = CONFIGS.EXPORT_XML.ToString(), Valor = DateTime.Now.AddMonths(-1).ToShortDateString() };
                ConfiguracaoBLL.save(c, true);
                LastUploadXml = c.Valor.toDateTime();
            }

            // dateIn is the expected next export date: the stored date plus Bot_Periodo days, or,
            // in monthly mode, the first day of the following month.
            DateTime dateIn;
            if (!Login.get.Filial.Bot_Periodo.Equals((int)Entity.Filial.BOT_PERIODO.Mensal))
                dateIn = LastUploadXml.AddDays(Login.get.Filial.Bot_Periodo).Date;
            else
                dateIn = new DateTime(LastUploadXml.AddMonths(1).Year, LastUploadXml.AddMonths(1).Month, 1);

            // Days from today until the next export. A negative value means that date has already
            // passed.
            TimeSpan tsXml = dateIn.Date - DateTime.Now.Date;
            TimeSpan tsMsg = dateIn.Date - LastUploadMsg;

            // Alerts only in the BotVerificaPendencias days before the next export, and only once
            // per window. Example: window 3, next export on the 1st and today three days earlier,
            // so tsXml is 3. If the last alert was 25 days before the 1st, then 25 > 3 and the
            // alert fires. After upLastDateVerificarPendencias stamps today, tsMsg becomes 3, and
            // repeat alerts stop.
            return tsXml.TotalDays >= 0 && tsXml.TotalDays <= Login.get.Filial.BotVerificaPendencias && tsMsg.TotalDays > Login.get.Filial.BotVerificaPendencias;
        }
        /// <summary>
        /// Lists gaps in the note numbering of each series as "serie-numero" strings. An empty list
        /// gives an empty result. Range(min, max - min) covers min up to max - 1, and max is
        /// present anyway. Example: series 1 holds 10, 11 and 14, so Range(10, 4) gives 10 to 13,
        /// and the result is "1-12" and "1-13". Numbers below the lowest or above the highest
        /// present note are not reported.
        /// </summary>
        private static List<string> formatDfeNaoEncontradas(List<Movimento> listDfe)
        {
            var series = listDfe.Select(i => i.Dados_NFe.Serie).Distinct().ToList();
            var formatReturn = new List<string>();

            foreach (int serie in series)
            {
                int min = listDfe.Any() ? listDfe.Where(i => i.Dados_NFe.Serie.Equals(serie)).Min(i => i.Dados_NFe.Numero_Nota) : 0;
                int max = listDfe.Any() ? listDfe.Where(i => i.Dados_NFe.Serie.Equals(serie)).Max(i => i.Dados_NFe.Numero_Nota) : 0;
                // For each candidate number the series is filtered again, so the cost grows with
                // the list size times the range width.
                var faltantes = Enumerable.Range(min, max - min).Where(i => !listDfe.Where(j => j.Dados_NFe.Serie.Equals(serie)).Select(j => j.Dados_NFe.Numero_Nota).Contains(i)).ToList();

                foreach (var faltante in faltantes)
                    formatReturn.Add($"{serie}-{faltante}");
            }

            return formatReturn;
        }
        private static String sendPendenciasToBo(Partner partner, List<Movimento> listNfePendentes, List<Movimento> listNfcePendentes, List<Movimento> listNfsePendentes, List<Movimento> listNfceContingencia, List<string> nfeNaoEncontradas, List<string> nfceNaoEncontradas, List<string> cfeNaoEncontradas, List<string> nfseNaoEncontradas, DateTime dataInicial, DateTime dataFinal)
        {
            // Reports to the remote service only for one specific partner address. For any other
            // partner it returns an empty string, and the caller then adds no reference link.
            if (partner.Email.isEmpty() || !partner.Email.Equals("xml@softvendor.example"))
                return string.Empty;

            string serial = Tool.formataURL(Crypto.Criptografar(KeysBLL.getSerial(Keys.TIPO.zero).Serie));
            string email_cliente = Tool.formataURL(Crypto.Criptografar(partner.Email));
            // The second e-mail parameter is always the encrypted empty string.
            string email_cliente2 = Tool.formataURL(Crypto.Criptografar(String.Empty));
            // Only counts are sent, not the note numbers. Pending totals add NFe, NFCe and NFSe,
            // contingency covers NFCe only, and missing numbers add all four models.
            string totalNotasPendentes = Tool.formataURL(Crypto.Criptografar((listNfePendentes.Count() + listNfcePendentes.Count() + listNfsePendentes.Count()).ToString()));
            string totalNotasContigencia = Tool.formataURL(Crypto.Criptografar(listNfceContingencia.Count().ToString()));
            string totalNotasNaoEncontradas = Tool.formataURL(Crypto.Criptografar((nfeNaoEncontradas.Count() + nfceNaoEncontradas.Count() + cfeNaoEncontradas.Count() + nfseNaoEncontradas.Count()).ToString()));
            string data_inicial = Tool.formataURL(Crypto.Criptografar(dataInicial.ToString("dd/MM/yyyy")));
            string data_final = Tool.formataURL(Crypto.Criptografar(dataFinal.ToString("dd/MM/yyyy")));
            // The pe flag is always sent as encrypted "True".
            string msgPartner = Tool.formataURL(Crypto.Criptografar(true.ToString()));

            string url = Keys.URL_WERBSERVICE + @"/Service.svc/savePendenciaNfe?s=" + serial + "&e1=" + email_cliente + "&e2=" + email_cliente2 + "&tnp=" + totalNotasPendentes + "&tnc=" + totalNotasContigencia + "&tnn=" + totalNotasNaoEncontradas + "&di=" + data_inicial + "&df=" + data_final + "&pe=" + msgPartner;

            string result;
            using (WebClient wc = new WebClient())
            {
                result = wc.DownloadString(url);
            }

            // The raw response is returned. checkPendencias strips it to digits and treats an
            // empty result or "0" as no reference number.
            return result;
        }
        /// <summary>
        /// Classifies each model's documents and mails the partner a summary, but only when at
        /// least one category is non-empty. NFe pending status is matched by comparing situation
        /// description text, while NFCe and NFSe use isPendente. CFe is checked only for numbering
        /// gaps, and contingency only for NFCe. The NFSe section lists gaps but not the pending
        /// NFSe notes, although those notes still count toward the service totals and toward
        /// showing the section.
        /// </summary>
        public static void checkPendencias(List<Movimento> listNfe, List<Movimento> listNfce, List<Movimento> listCfe, List<Movimento> listNfse, DateTime dataInicial, DateTime dataFinal)
        {
            var nfePendentes = listNfe.Where(i => i.Dados_NFe.NFe_Situacao.Equals(SITUACAO.PENDENTE.toStringDescription())).ToList();
            var nfeNaoEncontradas = formatDfeNaoEncontradas(listNfe);
            var nfcePendentes = listNfce.Where(i => i.Dados_NFe.isPendente()).ToList();
            var nfceContingencia = listNfce.Where(i => i.Dados_NFe.isContingencia()).ToList();
            var nfceNaoEncontradas = formatDfeNaoEncontradas(listNfce);
            var cfeNaoEncontradas = formatDfeNaoEncontradas(listCfe);
            var nfseNaoEncontradas = formatDfeNaoEncontradas(listNfse);
            var nfsePendentes = listNfse.Where(i => i.Dados_NFe.isPendente()).ToList();

            bool mostrarNfe = nfePendentes.Any() || nfeNaoEncontradas.Any();
            bool mostrarNfce = nfcePendentes.Any() || nfceContingencia.Any() || nfceNaoEncontradas.Any();
            bool mostrarCfe = cfeNaoEncontradas.Any();
            bool mostrarNfse = nfsePendentes.Any() || nfseNaoEncontradas.Any();

            if (mostrarNfe || mostrarNfce || mostrarCfe || mostrarNfse)
            {
                var partner = PartnerBLL.getOrDefaultVr();
                // Called before the message is built so that a returned reference number can be
                // linked near the top of the mail.
                string notaBo = sendPendenciasToBo(partner, nfePendentes, nfcePendentes, nfsePendentes, nfceContingencia, nfeNaoEncontradas, nfceNaoEncontradas, cfeNaoEncontradas, nfseNaoEncontradas, dataInicial, dataFinal).removeCaracteresExcetoOnlyNumero();
                string msgBo = (notaBo.isNotEmpty() && !notaBo.Equals("0")) ? "Já abri um ticket no Back Office, acesse aqui: <a href=https://softvendor.example/ovo/tickets/ticket_os.aspx?id=" + notaBo + ">#" + notaBo + " </a><br><br>" : String.Empty;
                var subject = string.Empty;
                var mensagem = string.Empty;
                var bodytxt = string.Empty;
                // The alert goes to the partner's address only, not to the branch or the
                // accountant.
                var toEmails = new List<string> { partner.Email };
                var from = "noreply@softvendor.example";

                subject = "Alerta df-e de " + dataInicial.ToString("dd/MM/yyyy") + " até " + dataFinal.ToString("dd/MM/yyyy") + ": " + Login.get.Filial.Fantasia;

                mensagem += $@"Olá!<br><br>
                Detectei algumas notas com problemas no cliente abaixo, veja o resumo que consegui capturar:<br><br>
                Cliente: {Login.get.Filial.Fantasia}<br>
                {Login.get.Filial.Razao}<br>
                {Login.get.Filial.CNPJ}<br><br>
                {msgBo}";

                if (mostrarNfe)
                {
                    mensagem += "<h3>NFe</h3>";


                    foreach (var p in nfePendentes)
                        mensagem += $@"{p.Dados_NFe.Serie}-{p.Dados_NFe.Numero_Nota} - {p.Dados_NFe.getNFe_Situacao} - {p.Dados_NFe.Data_Emissao.ToString("dd/MM/yyyy")} - seq.: {p.Sequencia}<br>";

                    foreach (var p in nfeNaoEncontradas)
                        mensagem += p + " - Não encontrado<br>";
                }

                if (mostrarNfce)
                {
                    mensagem += "<h3>NFCe</h3>";

                    foreach (var p in nfcePendentes)
                        mensagem += $@"{p.Dados_NFe.Serie}-{p.Dados_NFe.Numero_Nota} - {p.Dados_NFe.getNFe_Situacao} - {p.Dados_NFe.Data_Emissao.ToString("dd/MM/yyyy")} - seq.: {p.Sequencia}<br>";

                    foreach (var p in nfceContingencia)
                        mensagem += $@"{p.Dados_NFe.Serie}-{p.Dados_NFe.Numero_Nota} - {p.Dados_NFe.getNFe_Situacao} - {p.Dados_NFe.Data_Emissao.ToString("dd/MM/yyyy")} - seq.: {p.Sequencia}<br>";

                    foreach (var p in nfceNaoEncontradas)
                        mensagem += p + " - Não encontrado<br>";
                }

                if (mostrarCfe)
                {
                    mensagem += "<h3>CFe</h3>";

                    foreach (var p in cfeNaoEncontradas)
                        mensagem += p + " - Não encontrado<br>";
                }

                if (mostrarNfse)
                {
                    mensagem += "<h3>NFSe</h3>";

                    foreach (var p in nfseNaoEncontradas)
                        mensagem += p + " - Não encontrado<br>";
                }

                mensagem += $"<br>";
                mensagem += $@"Organize na sua agenda para realizar o acesso ao cliente e ajustar essas notas até o prazo limite exigido pelo contador.<br><br>
                Cordialmente, <br>
                Bot Jorge :)";

                // Sent with an HTML body only, since bodytxt stays empty, and with no attachments.
                var resp = ElasticEmail.Api.Email.Send(subject, from, "Bot Jorge", null, null, null, null, null, null, toEmails, null, null, null, null, null, null, null, mensagem, bodytxt, null, null, null, ElasticEmail.ApiTypes.EncodingType.None, null, null, null, null, null, null, null, true);

                // Logged as a bot send (user -1, empty Guid), with a fixed placeholder instead of
                // a text body. As with the export mail, the log is saved only when the returned
                // transaction ID parses as a Guid.
                Email_Log e = new Email_Log
                {
                    Ide = Guid.NewGuid(),
                    Filial = Login.get.Filial.Codigo,
                    Relacionado_Tipo = (int)Email_Log.RELACIONADO_TIPO.Partner,
                    Email_Data = DateTime.Now,
                    Email_De = from,
                    Email_Para = String.Join(", ", toEmails.ToArray()),
                    Assunto = subject,
                    Mensagem = mensagem,
                    Mensagem_TXT = "no_body_txt",
                    Usuario_Envio = -1,
                    Usuario_Envio__Ide = Guid.Empty
                };

                if (resp != null && resp.TransactionID.isNotEmpty() && Guid.TryParse(resp.TransactionID, out Guid idE))
                {
                    e.Transaction_ID = Guid.Parse(resp.TransactionID);
                    Email_LogBLL.save(e);
                }
            }
        }
    }
}
