/*
 * A serializable CEST record tied to an NCM. A new instance starts with empty text, an empty Guid,
 * a fixed placeholder change date and active status, so none of its fields is null.
 */
using System;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class CEST
    {
        public Guid Ide { get; set; }
        public string Codigo { get; set; }
        public string NCM { get; set; }
        public string Nome { get; set; }
        public bool Inativo { get; set; }
        public DateTime Data_Alteracao { get; set; }
        public int Status { get; set; }

        public CEST()
        {
            this.Ide = Guid.Empty;
            this.Codigo = string.Empty;
            this.NCM = string.Empty;
            this.Nome = string.Empty;
            this.Inativo = false;
            this.Data_Alteracao = new DateTime(1900, 1, 1);
            this.Status = Util.Enumerators.Registro.Status.Ativo.toInt();
        }
    }
}
