/*
 * A serializable cost center record with a Guid and integer identity, a numeric code, a name and
 * an inactive flag. A new instance starts with empty identity, zero code, the default change date
 * and active status.
 */
using System;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class CentroCusto
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public bool Inativo { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public CentroCusto()
        {
            Ide = Guid.Empty;
            Id = 0;
            Codigo = 0;
            Nome = string.Empty;
            Inativo = false;
            DataAlteracao = Util.Tool.getDefaultDateTime();
            Status = Util.Enumerators.Registro.Status.Ativo.toInt();
        }
    }
}
