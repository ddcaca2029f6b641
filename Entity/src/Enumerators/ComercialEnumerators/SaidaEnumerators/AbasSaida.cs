using System.ComponentModel;
namespace Entity.Enumerators.ComercialEnumerators.SaidaEnumerators {
    /// <summary>
    /// Nomes das abas em comercial -> Saida
    /// </summary>
    public enum AbasSaida {

        /// <summary>
        /// Aba de opções
        /// </summary>
        [Description("OPÇÕES")]
        Opcoes = 0,

        /// <summary>
        /// Aba da Nfe (Nota fiscal eletronica)
        /// </summary>
        [Description("NF-e")]
        Nfe = 1,

        /// <summary>
        /// Aba da Nfce (Nota fiscal eletronica do consumidor)
        /// </summary>
        [Description("NFC-e")]
        Nfce = 2,

        /// <summary>
        /// Aba do CFe (Cupom fiscal eletronico SAT)
        /// </summary>
        [Description("CF-e")]
        Cfe = 3,

        /// <summary>
        /// Aba do Nfse (Nota fiscal eletronica de serviço)
        /// </summary>
        [Description("NFS-e")]
        Nfse = 4,

        /// <summary>
        /// Aba de informações de transportes
        /// </summary>
        [Description("TRANSPORTE")]
        Transporte = 5,

        /// <summary>
        /// The Description is the tab header shown in the UI.
        /// </summary>
        [Description("OUTROS")]
        Outros = 6,

        [Description("OS")]
        Os = 7,

    }
}
