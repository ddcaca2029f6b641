using System;
using Util;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Classe de Tipo de Ordem de Serviço
    /// </summary>
    [Serializable]
    public class OS_Tipo
    {
        /// <summary>
        /// Exceção referente ao não preenchimento do identificador
        /// </summary>
        public const string EXCEPTION_OS_TIPO_IDE = "Não foi gerado identificador para o tipo de OS.";

        /// <summary>
        /// Exceção referente a utilização do tipo da ordem de serviço
        /// </summary>
        public const string EXCEPTION_OS_TIPO_UTILIZADA = "Não é possível apagar o tipo de OS pois existe(m) OS(s) relacionada(as)";

        /// <summary>
        /// Exceção referente ao não preenchimento do nome
        /// </summary>
        public const string EXCEPTION_OS_TIPO_NOME = "Nome é obrigatório.";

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
        /// Data da última alteração
        /// </summary>
        public DateTime Data_Alteracao { get; set; }

        /// <summary>
        /// Status do registro
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Classe zero 
        /// </summary>
        public OS_Tipo()
        {
            // New records start with an empty Ide. The identifier is generated when the record is
            // saved, and EXCEPTION_OS_TIPO_IDE covers the case where that does not happen.
            Ide = Guid.Empty;
            Id = 0;
            Nome = string.Empty;
            Data_Alteracao = new DateTime(1900, 01, 01);
            // New types start active, so they are listed until they are marked otherwise.
            Status = Util.Enumerators.Registro.Status.ATIVO.toInt();
        }
    }
}
