/*
 * Serializable garden record with a numeric code, a name, an Ossuario flag and a status, owning a
 * list of Jazigo records. The message constants are only declared here, ready for callers to raise
 * when validating or deleting a garden.
 */
using System;
using System.Collections.Generic;

namespace Entity
{
    [Serializable]
    public class Jardim
    {
        public const string EXCEPTION_JARDIM_CODIGO = "Código do jardim é obrigatório.";
        public const string EXCEPTION_JARDIM_NOME = "Nome do jardim é obrigatório.";
        public const string EXCEPTION_CODIGO = "Código do jardim deve ser maior que 0.";
        public const string EXCEPTION_DELET_JARDIM = "Não é possível apagar o Jardim, pois existem jazigos relacionados.";

        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public Boolean Ossuario { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add or count without a check.
        /// Jazigo_Jardim is left null by the constructor.
        /// </summary>
        public List<Jazigo> Jazigo { get; set; }
        public Jazigo Jazigo_Jardim { get; set; }

        public Jardim()
        {
            Nome = string.Empty;
            Codigo = 0;
            Data_Alteracao = DateTime.Now;
            Ossuario = false;
            Status = 0;
            Jazigo = new List<Jazigo>();
        }
    }
}
