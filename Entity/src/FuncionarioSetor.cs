/*
 * Employee sector record with code, name, change time and status.
 */
using System;
using Util;
using Util.Enumerators;
using Util.Extensions;

namespace Entity
{
    [Serializable]
    public class FuncionarioSetor
    {
        public Guid Ide { get; set; }
        public int Id { get; set; }
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public DateTime DataAlteracao { get; set; }
        public int Status { get; set; }

        public FuncionarioSetor()
        {
            Ide = Guid.Empty;
            Id = default(int);
            Codigo = default(int);
            Nome = string.Empty;
            // Stamped with the local current time at construction, not the Util default date other
            // entities use; a new sector starts Ativo.
            DataAlteracao = DateTime.Now;
            Status = (int)Registro.Status.Ativo.toInt();
        }

    }
}
