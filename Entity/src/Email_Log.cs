using System;
using System.Collections.Generic;
using System.ComponentModel;
using Util;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class Email_Log
    {
        /// <summary>
        /// Contains {placeholder} tokens meant to be replaced before sending; the whole table is
        /// hidden with display: none.
        /// </summary>
        public const string DEFAULT_RODAPE = "<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" align=\"center\" width=\"100%\" style=\"display: none; font-size: 15px; font-family: 'Helvetica Neue', Arial, Helvetica, Geneva, sans-serif; line-height: 1.4em;\"><tr><td style=\"color: #777; background: #ddd; font-size: 11px; padding: 0 10px; line-height: 1.3em;\"><p style=\"margin: 10px 0\">E-mail enviado por: <a style=\"color: #555;\" href=\"http://melletia.info\">{accountcompany}</a></p><p style=\"margin: 10px 0\">{accountaddress1} - {accountcity} - {accountstate} - {accountzip} - {accountcountry} {accountphone}</p><p style=\"margin: 10px 0; \"><center><img src=\"http://melletia.info/assets/images/logo_tiny.png\" /></center></p></td></tr></table><p hidden><a href=\"{unsubscribe:http://redirect-to-your-own-unsubscribe}\">Unsubscribe</a></p>";

        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Filial { get; set; }
        public int Relacionado_Tipo { get; set; }
        public Guid Relacionado_Ide { get; set; }
        public int Servico { get; set; }
        public Guid Transaction_ID { get; set; }
        public DateTime Email_Data { get; set; }
        public string Email_De { get; set; }
        public string Email_Para { get; set; }
        public string Assunto { get; set; }
        public string Mensagem { get; set; }
        public string Mensagem_TXT { get; set; }
        public DateTime Data_Envio { get; set; }
        public int Usuario_Envio { get; set; }
        public Guid Usuario_Envio__Ide { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public int Status { get; set; }
        public List<Email_Log_Status> Status_Email { get; set; }
        public Email_Log()
        {
            Ide = Guid.Empty;
            Id = 0;
            // Defaults to MOVIMENTO rather than NONE, so a new log counts as linked to a movement
            // until it is told otherwise.
            Relacionado_Tipo = Email_Log.RELACIONADO_TIPO.MOVIMENTO.toInt();
            Relacionado_Ide = Guid.Empty;
            Servico = Email_Log.SERVICO.ELASTIC.toInt();
            Transaction_ID = Guid.Empty;
            Email_Data = new DateTime(1900, 1, 1);
            Email_De = string.Empty;
            Email_Para = string.Empty;
            Assunto = string.Empty;
            Mensagem = string.Empty;
            Mensagem_TXT = string.Empty;
            Data_Envio = new DateTime(1900, 1, 1);
            Usuario_Envio = 0;
            Data_Alteracao = new DateTime(1900, 1, 1);
            // 0 is ALL in STATUS_EMAIL, which is only meant for searches, not a real delivery
            // state.
            Status = 0;
            // Funcionario is created up front so callers can read its members without a null
            // check; Movimento and Cliente stay null.
            Funcionario = new Funcionario();
            Status_Email = new List<Email_Log_Status>();
            Usuario_Envio__Ide = Guid.Empty;
        }

        // Outros
        public Movimento Movimento { get; set; }
        public Cli_For Cliente { get; set; }
        public Funcionario Funcionario { get; set; }

        /// <summary>
        /// NONE is 0 and the rest count up from it; the int is stored, so inserting a member shifts
        /// every later value.
        /// </summary>
        public enum RELACIONADO_TIPO
        {
            NONE,
            XML,
            MOVIMENTO,
            CLIENTE,
            NF,
            NFE = NF,
            CB = CLIENTE,
            // The XML bot's mails to the accountant.
            Partner = XML,
            // A bank slip's mail; the e-mail log opens the slip's sale.
            BOLETO,
        }

        public enum SERVICO
        {
            ELASTIC = 0,
            MANDRIL,
        }

        /// <summary>
        /// The numeric values are stored and do not follow declaration order; 1 to 10 give the life
        /// cycle from ready to delivered, and 0 is reserved for searches.
        /// </summary>
        public enum STATUS_EMAIL
        {
            [Description("ALL")]
            ALL = 0, //Usado somente para pesquisas
            [Description("CLICOU")]
            CLICKED = 7, //The recipient clicked on one or more links in the message.
            [Description("ABUSO")]
            ABUSE_REPORT = 9, //The email message was hit with a spam complaint.
            [Description("ERROR")]
            ERROR = 4, //A temporary error occurred while attempting to send the message, and delivery will be retried.
            [Description("ABERTO")]
            OPENED = 6, //The message has been opened.
            [Description("PRONTO")]
            READY_TO_SEND = 1, //The message is ready to be sent.
            [Description("ENVIANDO")]
            SENDING = 3, //Mailchimp is trying to deliver the campaign to the recipient right now.
            [Description("ENVIADO")]
            SENT = 5, //Message has been successfully delivered to the recipient's mail server.
            [Description("SAIU")]
            UNSUBSCRIBED = 8, //The recipient opted out of communications through either a one-click unsubscribe or by replying with ‘unsubscribe.’
            [Description("AGUARDANDO")]
            WAITING_TO_RETRY = 2, //Retry a failed email (this is likely because of a temporary issue with the technological infra-structure that cannot deliver the email)
            [Description("ENTREGUE")]
            DELIVERED = 10, //called “DELIVERED”. This status means the requested email is delivered to your recipient's email box.
        }
    }

    [Serializable]
    public class Email_Log_Status
    {
        public string Para { get; set; }
        public int Status_Email { get; set; }
        public DateTime Status_Alteracao { get; set; }

        public Email_Log_Status()
        {
            Para = string.Empty;
            Status_Email = 0;
            Status_Alteracao = new DateTime(1900, 1, 1);
        }

        public string getStatus_Email_Name
        {
            get
            {
                // A stored value outside the enum still casts without error; what
                // toStringDescription returns for it depends on that extension.
                Email_Log.STATUS_EMAIL status = (Email_Log.STATUS_EMAIL)Status_Email;
                return status.toStringDescription();
            }
        }
    }
}
