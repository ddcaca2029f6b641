using System;
using Util;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Classe de País
    /// </summary>
    [Serializable]
    public class Pais
    {
        /// <summary>
        /// Exceção referente ao não preenchimento do código do país
        /// </summary>
        public const string EXCEPTION_PAIS_CODIGO = "Código do país é obrigatório.";

        /// <summary>
        /// Exceção referente ao não preenchimento do nome do país
        /// </summary>
        public const string EXCEPTION_PAIS_NOME = "Nome do país é obrigatório.";

        /// <summary>
        /// Exceção referente ao não preenchimento do código
        /// </summary>
        public const string EXCEPTION_CODIGO = "Código é obrigatório.";

        /// <summary>
        /// Fallback country code and name used by the NFe helpers when no country is linked.
        /// </summary>
        public const string getCodigoBrasil = "1058";
        public const string getNomeBrasil = "BRASIL";

        /// <summary>
        /// Identificador
        /// </summary>
        public Guid Ide { get; set; }

        /// <summary>
        /// Identificador
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Código do país
        /// </summary>
        public Int32 Codigo { get; set; }

        /// <summary>
        /// Código do país String
        /// </summary>
        public String Codigo__Pais { get; set; }

        /// <summary>
        /// Nome do país
        /// </summary>
        public String Nome { get; set; }
        
        /// <summary>
        /// Data da última alteração
        /// </summary>
        public DateTime Data_Alteracao { get; set; }

        /// <summary>
        /// Status do registro
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Classe Zera
        /// </summary>
        public Pais()
        {
            Ide = Guid.Empty;
            Id = 0;
            Codigo = 0;
            // Codigo is numeric while Codigo__Pais is the text form. The NFe helpers return only
            // the text form.
            Codigo__Pais = string.Empty;
            Nome = string.Empty;
            Data_Alteracao = new DateTime(1900, 01, 01);
            Status = Util.Enumerators.Registro.Status.ATIVO.toInt();
        }

        #region "Helper"
        public string getCodigoPaisNfe()
        {
            // A record without an Ide counts as "no country chosen" and falls back to Brazil's
            // code. A saved record returns Codigo__Pais even if it is empty.
            return (Ide.isEmpty()) ? getCodigoBrasil : Codigo__Pais;
        }

        public string getNomeNfe()
        {
            // Same fallback rule as getCodigoPaisNfe, applied to the name.
            return (Ide.isEmpty()) ? getNomeBrasil : Nome;
        }
        #endregion
    }
}
