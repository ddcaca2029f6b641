/*
 * Holds one outgoing mail server's settings. The constructor leaves the strings empty, with no
 * authentication, no SSL and port 0. VR_System builds a preset with authentication and SSL on port
 * 465, and getServidorPadrao builds a bare entry that carries only a configuration label. Senha
 * holds the password in readable form, and CryptoSenha converts it to and from Crypto's encrypted
 * form.
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity {
    [Serializable]
    public class Servidor_Email {
        public int Codigo { get; set; }
        public string Configuracao { get; set; }
        public string Servidor { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
        public string Cc { get; set; }
        public string Bcc { get; set; }
        public bool Autenticacao { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
        public bool SSL { get; set; }
        public int Porta { get; set; }
        public int Status { get; set; }

        public Servidor_Email() {
            Codigo = 0;
            Configuracao = string.Empty;
            Servidor = string.Empty;
            Nome = string.Empty;
            Email = string.Empty;
            Cc = string.Empty;
            Bcc = string.Empty;
            Autenticacao = false;
            Usuario = string.Empty;
            Senha = string.Empty;
            SSL = false;
            Porta = 0;
            Status = (int)Registro.Status.ATIVO;
        }

        #region ESTATICOS
        /// <summary>
        /// Each access builds a new instance and reads Login.get.Filial.Fantasia at that moment, so
        /// the sender name follows the current branch.
        /// </summary>
        public static Servidor_Email VR_System
            =>
            new Servidor_Email {
                Codigo = 0,
                Configuracao = string.Empty,
                Servidor = "smtp.mandrillapp.com",
                Nome = Login.get.Filial.Fantasia,
                Email = "noreply@mailer.example",
                Cc = string.Empty,
                Bcc = string.Empty,
                Autenticacao = true,
                Usuario = "<SMTP_USER>",
                Senha = "<SMTP_PASSWORD>",
                SSL = true,
                Porta = 465,
                Status = (int)Registro.Status.ATIVO
            };
        #endregion

        #region AUXILIARES
        /// <summary>
        /// The getter returns Senha encrypted, and assigning an encrypted value stores it
        /// decrypted, so a round trip through CryptoSenha leaves Senha unchanged.
        /// </summary>
        public string CryptoSenha {
            get { return Crypto.Criptografar(Senha); }
            set { Senha = Crypto.Descriptografar(value); }
        }
        #endregion

        /// <summary>
        /// Only Codigo and Configuracao are set, and every other field keeps the constructor's
        /// defaults.
        /// </summary>
        public static Servidor_Email getServidorPadrao => new Servidor_Email {
            Codigo = 0,
            Configuracao = "Padrão do E-Trade"
        };
    }
}
