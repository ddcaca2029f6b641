using System;
using System.Collections.Generic;
using Util;
using Util.Extensions;

namespace Entity
{
    /// <summary>
    /// Entidade referente a tabela Moeda
    /// </summary>
    [Serializable()]
    public class Moeda
    {
        /// <summary>
        /// Ide identificador da moeda
        /// </summary>
        public Guid Ide { get; set; }

        /// <summary>
        /// Id chave primaria sequencial da moeda
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Codigo do sistema da moeda
        /// </summary>
        public String Codigo { get; set; }

        /// <summary>
        /// Nome da moeda
        /// </summary>
        public String Nome { get; set; }

        /// <summary>
        /// Public field, not a property, created empty so callers can add quotes without a null
        /// check.
        /// </summary>
        public List<MoedaCotacao> MoedaCotacao = new List<MoedaCotacao>();

        /// <summary>
        /// Codigo de referencia da moeda
        /// </summary>
        public String Currency__Code { get; set; }

        /// <summary>
        /// Data da ultima alteração da moeda
        /// </summary>
        public DateTime DataAlteracao { get; set; }

        /// <summary>
        /// Status da moeda
        /// </summary>
        public Int32 Status { get; set; }

        /// <summary>
        /// Construtor padrão para moeda
        /// Ide Guid.Empty
        /// Id 0
        /// Codigo string.Empty
        /// Nome string.Empty
        /// Currency__Code string.Empty
        /// DataAlteracao Data atual
        /// Status Incluido
        /// MoedaCotacao Inicia vazio
        /// </summary>
        public Moeda()
        {
            Ide = Guid.Empty;
            Id = 0;
            Codigo = string.Empty;
            Nome = string.Empty;
            Currency__Code = string.Empty;
            // The change date is taken from the local clock when the object is built, not when it
            // is saved.
            DataAlteracao = DateTime.Now;
            // A new currency starts with the Incluido record status.
            Status = (int)Util.Enumerators.Registro.Status.Incluido.toInt();
        }
    }
}
