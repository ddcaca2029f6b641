using System;
using Util;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Classe de Empresa Parceira
    /// </summary>
    [Serializable]
    public class Partner
    {
        /// <summary>
        /// Telefone
        /// </summary>
        public const string TEL = "11 5555-0100";
        /// <summary>
        /// Nome
        /// </summary>
        public const string VR = "NOVATEC";
        /// <summary>
        /// Site
        /// </summary>
        public const string SITE_VR = "https://novatec.example";

        /// <summary>
        /// Support e-mail address kept with the partner contact constants.
        /// </summary>
        public const string EMAIL_SUPORTE_XML = "xml@novatec.example";

        /// <summary>
        /// Identificador
        /// </summary>
        public Guid Ide { get; set; }

        /// <summary>
        /// Identificador
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Nome
        /// </summary>
        public String Nome { get; set; }

        /// <summary>
        /// Endereco
        /// </summary>
        public String Endereco { get; set; }

        /// <summary>
        /// Numero
        /// </summary>
        public String Numero { get; set; }

        /// <summary>
        /// Complemento
        /// </summary>
        public String Complemento { get; set; }

        /// <summary>
        /// Bairro 
        /// </summary>
        public String Bairro { get; set; }

        /// <summary>
        /// Cidade
        /// </summary>
        public String Cidade { get; set; }

        /// <summary>
        /// UF
        /// </summary>
        public String UF { get; set; }

        /// <summary>
        /// CEP
        /// </summary>
        public String CEP { get; set; }

        /// <summary>
        /// CNPJ
        /// </summary>
        public String CNPJ { get; set; }

        /// <summary>
        /// Telefone 1
        /// </summary>
        public String Fone1 { get; set; }

        /// <summary>
        /// E-mail
        /// </summary>
        public String Email { get; set; }

        /// <summary>
        /// Logo
        /// </summary>
        public Byte[] Logo { get; set; }

        /// <summary>
        /// Data da última alteração
        /// </summary>
        public DateTime Data_Alteracao { get; set; }

        /// <summary>
        /// Status do registro
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Bloquear boleto que excede o limite de crédito
        /// </summary>
        public Boolean Bloquear_Boleto { get; set; }

        /// <summary>
        /// Classe zero
        /// </summary>
        public Partner()
        {
            // Id is not set here and stays at its default of 0.
            Ide = Guid.Empty;
            Nome = string.Empty;
            Endereco = string.Empty;
            Numero = string.Empty;
            Complemento = string.Empty;
            Bairro = string.Empty;
            Cidade = string.Empty;
            UF = string.Empty;
            CEP = string.Empty;
            CNPJ = string.Empty;
            Fone1 = string.Empty;
            Email = string.Empty;
            // An empty array rather than null, so code reading Logo can check its Length directly.
            Logo = new Byte[0];
            Data_Alteracao = new DateTime(1900, 01, 01);
            Status = Util.Enumerators.Registro.Status.ATIVO.toInt();
            // Boletos over the credit limit are not blocked unless this is turned on.
            Bloquear_Boleto = false;
        }

    }
}
